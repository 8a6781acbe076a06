/*
 * Coordinates one module's main-window session. Load logs version information, shows the splash
 * and progress forms and makes sure the user directories exist. It then builds three things in a
 * fixed order: the available-threads panel, the associations panel and the open-charts manager,
 * with each panel placed into a named child control of the MDI parent. Most other methods go
 * through the shared openChartsManager and availableThreadsPanelView fields, so they do nothing
 * while those are still null. LoadModuleStartOptions reopens the charts recorded at the last close
 * and reads the auto-save interval. SetPreferences and SetOpenedCharts record those charts again
 * when CloseModule runs.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.ImageController;
using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ModuleController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyThreads.Views.PanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.UpdateDAO;
using QuanoLix.easySuite.Views.SAExpiredView;
using Modules = QuanoLix.easySuite.ConfigDAO.Modules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ModuleController
{
	/// <summary>
	/// 
	/// </summary>
	public class ModuleManager
	{
		#region Constants

		/// <summary>
		/// Passed as the first argument of every log entry this class writes, so entries can be
		/// traced back to this class.
		/// </summary>
		private const string MODULENAME = "ModuleManager.cs";

		#endregion Constants

		#region Fields

		/// <summary>
		/// One logger serves the whole class; Load, setDirectory, StopTimer, CleanUpTempImages and
		/// the image methods all write through it.
		/// </summary>
		private ErrorLogger errorLogger = new ErrorLogger();
		public Config_System config_System;
		public QuanoLix.easySuite.Views.ThreadedSplashView.ThreadedSplashForm threadedSplashForm;
		/// <summary>
		/// Created with the field, so the progress wrappers near the end find it non-null unless a
		/// caller assigns null to it later.
		/// </summary>
		public QuanoLix.easySuite.Views.ThreadedProgressView.ThreadedProgressViewForm threadedProgressView = new QuanoLix.easySuite.Views.ThreadedProgressView.ThreadedProgressViewForm();
		public QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suiteStatusBar;
		public UndoRedoHandler undoRedoHandler;
		public OpenChartsManager openChartsManager;
		public AvailableThreadsPanelView availableThreadsPanelView;
		public QuanoLix.easySuite.Views.PanelView.AvailableAssociationsPanelView availableAssociationsPanel;
		/// <summary>
		/// Form that hosts the charts as MDI children and owns the named panels "panelOptions",
		/// "panelAssociations" and "panelToolBar". Nearly every layout method checks it for null
		/// first. SetMdiParent can replace it later.
		/// </summary>
		public Form mdiParent;
		public easyModule currentModule;
		/// <summary>
		/// Time of the last auto-save. Load sets it, and AutoSave sets it again each time a save
		/// actually starts.
		/// </summary>
		private DateTime timer_AutoSave;
		/// <summary>
		/// Auto-save interval in minutes, copied from preferences in LoadModuleStartOptions. It
		/// stays 0 until then, and a value of 0 or less turns AutoSave off.
		/// </summary>
		private int autoSaveMinutes;
		/// <summary>
		/// Cached preference value read once by ShouldAlterImageColors; the flag on the next line
		/// records whether that read has happened yet.
		/// </summary>
		private bool alterImageColors;
		private bool hasSetAlterImageColors = false;
		/// <summary>
		/// The constructor sets this to 1. It is then used as the key for licenses, modules,
		/// opened-chart records and association filters.
		/// </summary>
		public int currentModuleID;
		public int currentSessionID;
		public OpenFileDialog openFileDialog;
		/// <summary>
		/// Compared with IChartView.Mode.Trial to decide which File and Tools items are turned on.
		/// </summary>
		public int currentModeNumber;
		/// <summary>
		/// Last design chart ID handed out by GetNextDesignChartID; 0 means the counter has not
		/// been seeded yet.
		/// </summary>
		private int nextDesignChartID = 0;

		/// <summary>
		/// Built from commaDelimiter inside LoadOptionPanel. The two panel-size parsers split on
		/// it, so they give correct results only after that assignment.
		/// </summary>
		private char[] charCommaDelimiter;
		private string commaDelimiter = ",";

		public DataTable modulesDataTable;
		public DataTable licensesDataTable;
		public DataTable usersDataTable;

		public FileMenu fileMenuUtility;
		public EditMenu editMenuUtility;
		public ViewMenu viewMenuUtility;
		public ToolsMenu toolsMenuUtility;
		public WindowMenu windowMenuUtility;
		public HelpMenu helpMenuUtility;

		public Menu parentMenu;
		public ToolBar parentToolBar;
		public Panel parentToolBarPanel;

		/// <summary>
		/// Start of the span that StopTimer reports; StartTimer sets it.
		/// </summary>
		private DateTime timerStart;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// 
		/// </summary>
		public ModuleManager(QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar,
			Form mdiparent,
			int currentsessionid,
			OpenFileDialog openfiledialog,
			easyModule currentmodule,
			DataTable modulesdatatable,
			DataTable licensesdatatable,
			DataTable usersdatatable,
			QuanoLix.easySuite.Views.ThreadedSplashView.ThreadedSplashForm threadedsplashform,
			Config_System config_system)
		{
			// Only stores the collaborators handed in. No panel or chart manager is created here;
			// Load does that.
			suiteStatusBar = suitestatusbar;
			mdiParent = mdiparent;
			
			if (mdiParent != null)
			{
				// Keeps the parent's menu so that menu lookups have something to search.
				parentMenu = mdiParent.Menu;
			}
			currentSessionID = currentsessionid;
			openFileDialog = openfiledialog;
			currentModule = currentmodule;

			modulesDataTable = modulesdatatable;
			licensesDataTable = licensesdatatable;
			usersDataTable = usersdatatable;

			// The module ID is fixed to 1, whatever module object was passed in.
			currentModuleID = 1;
			threadedSplashForm = threadedsplashform;
			
			config_System = config_system;
		}

		#endregion Constructors

		#region Methods

		#region Setup Methods

		/// <summary>
		/// Startup sequence; the panel, chart and menu helpers depend on it having run.
		/// LoadOpenChartsManager passes availableThreadsPanelView into the new OpenChartsManager,
		/// so LoadOptionPanel has to run before it. LoadAssociationsPanel runs while
		/// openChartsManager is still null, so during Load it skips setting the link view's item
		/// ID.
		/// </summary>
		public void Load()
		{
			try
			{
				// Element 0 is the version and element 1 the build. A module with no row leaves
				// both null, and they concatenate as empty text in the log entry.
				string[] versionAndBuild = GetVersionAndBuild(currentModuleID);
				
				errorLogger.LogInfo(
					MODULENAME,
					"Form_Load()",
					"System Information",
					"Version: " + versionAndBuild[0] + System.Environment.NewLine +
							"                Build: " + versionAndBuild[1] + System.Environment.NewLine +
							"                Operating system: " + System.Environment.OSVersion);

				FormWindowState formWindowsState = FormWindowState.Maximized;
				if (mdiParent != null)
				{
					formWindowsState = mdiParent.WindowState;
				}

				//***************************
				// prepare for and show the
				//  main window
				//***************************
				InitializeProgressBar("Loading...", 0, 100, 10);
				// The splash uses modulesDataTable and licensesDataTable, which the constructor
				// stored.
				ShowSplashScreen(currentModuleID);
				// Starts the span that a later StopTimer call logs.
				StartTimer();

				// The auto-save clock starts when the module loads. AutoSave is still off, though,
				// until LoadModuleStartOptions reads the interval.
				timer_AutoSave = DateTime.Now;

				// Directories are checked before any panel loads so that the chart and temporary
				// directories exist when they are first used. None of the boolean results in this
				// sequence is inspected; each one overwrites the previous.
				bool success = CheckUserDirectories();
				UpdateSplashScreen("Loading available threads ... ");
				success = LoadOptionPanel();
				UpdateSplashScreen("Loading available links ... ");
				success = LoadAssociationsPanel();
				UpdateSplashScreen("Loading open charts manager ... ");
				success = LoadOpenChartsManager();
			}

			catch (DataException exception)
			{
				// Data errors are logged and swallowed. Load then returns normally with whatever
				// panels were built before the failure.
				errorLogger.LogError(
					MODULENAME,
					"Form_Load()",
					exception.Message,
					exception.StackTrace,
					exception);
			}

			catch (Exception exception)
			{
				// Any other exception is logged and then rethrown, so the caller decides whether
				// the module can continue.
				errorLogger.LogError(
					MODULENAME,
					"Form_Load()",
					exception.Message,
					exception.StackTrace,
					exception);
				throw;
			}
		}

		/// <summary>
		/// Shutdown counterpart of Load: it saves preferences and open charts, closes every chart,
		/// and then detaches the threads panel.
		/// </summary>
		public void CloseModule()
		{
			// Runs first, while the charts are still open, because SetOpenedCharts records the
			// current MDI children; once the charts are closed there would be nothing to record.
			SetPreferences();

			//*******************************************
			// close any open charts
			//*******************************************
			if (openChartsManager != null)
			{
				foreach (IChartView chart in openChartsManager.openedCharts)
				{
					if (chart != null)
					{
						// The flag is set before Close so that each chart can tell a module
						// shutdown from a user closing that chart.
						chart.isModuleClosing = true;
						chart.Close();
					}
				}
			}

			//************************************************
			// clear panels
			//************************************************
			if (availableThreadsPanelView != null)
			{
				// Removes the threads panel's own child controls before the panel itself is
				// detached below.
				availableThreadsPanelView.Controls.Clear();
			}

			if (mdiParent != null)
			{
				// GetControlIndex returns 0 when no child has that name, so in that case the
				// parent's first child is the one used.
				int PanelOptionsIndex = GetControlIndex("panelOptions");
				if (mdiParent.Controls.Count > PanelOptionsIndex)
				{
					// Removes the last child of the options panel, which is the position where
					// LoadOptionPanel added availableThreadsPanelView.
					mdiParent.Controls[PanelOptionsIndex].Controls.Remove(
						mdiParent.Controls[PanelOptionsIndex].Controls[
						mdiParent.Controls[PanelOptionsIndex].Controls.Count - 1]);
				}
			}
		}

		public MenuItem GetMainMenuItem(MainMenu mainMenu, string menuItemName)
		{
			// Searches only the top-level items for an exact Text match, including any mnemonic
			// ampersand, so "File" does not match "&File". Returns null when the menu is null or
			// no item matches.
			MenuItem matchingMenuItem = null;

			if (mainMenu != null)
			{
				foreach (MenuItem currentMenuItem in mainMenu.MenuItems)
				{
					if (currentMenuItem.Text == menuItemName)
					{
						matchingMenuItem = currentMenuItem;
						break;
					}
				}
			}

			return matchingMenuItem;
		}

		/// <summary>
		/// attempt to find the named MenuItem within the menu
		/// </summary>
		/// <returns></returns>
		public MenuItem GetMenuItem(Menu menu, string menuItemName)
		{
			// Same exact, top-level Text search as GetMainMenuItem, but it accepts any Menu.
			// Submenus are not searched, and the first match wins.
			MenuItem matchingMenuItem = null;

			if (menu != null)
			{
				foreach (MenuItem currentMenuItem in menu.MenuItems)
				{
					if (currentMenuItem.Text == menuItemName)
					{
						matchingMenuItem = currentMenuItem;
						break;
					}
				}
			}

			return matchingMenuItem;
		}

		/// <summary>
		/// attempt to find the named ToolBar within the form
		/// </summary>
		/// <param name="form"></param>
		/// <param name="toolBarName"></param>
		/// <returns></returns>
		public ToolBar FindToolBar(Form form, string toolBarName)
		{
			// Looks only inside controls named "panelToolBar". The first child with the requested
			// name is cast to ToolBar, which throws InvalidCastException if that control is some
			// other type. The outer break stops scanning as soon as a match is found.
			ToolBar matchingToolBar = null;

			if (form != null)
			{
				foreach (Control formControl in form.Controls)
				{
					if (formControl.Name.ToString() == "panelToolBar")
					{
						foreach (Control toolBarControl in formControl.Controls)
						{
							if (toolBarControl.Name.ToString() == toolBarName)
							{
								matchingToolBar = (ToolBar)toolBarControl;
								break;
							}
						}
					}

					if (matchingToolBar != null)
					{
						break;
					}
				}
			}

			return matchingToolBar;
		}

		/// <summary>
		/// attempt to find the tool bar panel within the form
		/// </summary>
		/// <param name="form"></param>
		/// <returns></returns>
		public Panel FindParentToolBarPanel(Form form)
		{
			// Returns the first direct child of the form named "panelToolBar", cast to Panel, or
			// null. The three loaders and SetMdiParent use it to find the toolbar offset.
			Panel matchingToolBarPanel = null;

			if (form != null)
			{
				foreach (Control formControl in form.Controls)
				{
					if (formControl.Name.ToString() == "panelToolBar")
					{
						matchingToolBarPanel = (Panel)formControl;
						break;
					}
				}
			}

			return matchingToolBarPanel;
		}

		/// <summary>
		/// resizes the options panel when if the main form is resized
		/// </summary>
		public void panelOptions_Resize(object sender, System.EventArgs e)
		{
			// LoadOptionPanel attaches this handler to the options panel's Resize event.
			int panelOptionsIndex = GetControlIndex("panelOptions");
			if (parentToolBarPanel != null)
			{
				// The threads panel fills the options panel below the toolbar. For example, a
				// 300×600 options panel with a 40-pixel toolbar gives the threads panel 300×560.
				Size panelSize = new Size(mdiParent.Controls[panelOptionsIndex].Width,
										mdiParent.Controls[panelOptionsIndex].Height -
										parentToolBarPanel.Height);

				if (availableThreadsPanelView != null)
				{
					// The size is assigned only when it differs, so an unchanged layout does not
					// trigger another resize pass.
					if (availableThreadsPanelView.Size != panelSize)
					{
						availableThreadsPanelView.Size = panelSize;
					}
				}
			}
		}

		/// <summary>
		/// resizes the associations panel when if the main form is resized
		/// </summary>
		public void panelAssociations_Resize(object sender, System.EventArgs e)
		{
			// LoadAssociationsPanel attaches this handler to the associations panel's Resize
			// event.
			int panelAssociationsIndex = GetControlIndex("panelAssociations");
			if (mdiParent != null)
			{
				if (parentToolBarPanel != null)
				{
					if (suiteStatusBar != null)
					{
						// Both the toolbar and the status bar are subtracted from the height. For
						// example, 600 − 40 − 22 leaves 538 pixels for the associations panel.
						Size panelSize = new Size(mdiParent.Controls[panelAssociationsIndex].Width,
												mdiParent.Controls[panelAssociationsIndex].Height -
												parentToolBarPanel.Height -
												suiteStatusBar.Height);

						if (availableAssociationsPanel != null)
						{
							if (availableAssociationsPanel.Size != panelSize)
							{
								availableAssociationsPanel.Size = panelSize;
							}
						}
					}
				}
			}
		}

		public bool LoadModulePreferences()
		{
			// Reads nothing and always returns true.
			bool success = true;

			return success;
		}

		public bool LoadOptionPanel()
		{
			// Creates the threads panel view, sizes it and adds it to the options panel, then
			// hooks it to resizing. It always returns true. Each call adds another Resize handler,
			// so it is meant to run once per load.
			int panelOptionsIndex = GetControlIndex("panelOptions");

			// Must come before the size fallbacks below, because those parsers split the saved
			// size on this array.
			charCommaDelimiter = commaDelimiter.ToCharArray();
			availableThreadsPanelView = new AvailableThreadsPanelView(
				suiteStatusBar,
				mdiParent,
				currentModule,
				parentToolBarPanel);

			int width = 0;
			int height = 0;
			if (mdiParent != null)
			{
				if (panelOptionsIndex < mdiParent.Controls.Count)
				{
					width = mdiParent.Controls[panelOptionsIndex].Width;
					height = mdiParent.Controls[panelOptionsIndex].Height;
				}
			}
			
			// A width of 0 means there was no parent or no options control. In that case the saved
			// panel width is used, and that falls back to 25.
			if (width == 0)
			{
				width = getMainWindow_PanelSize_Width();
			}

			if (height == 0)
			{
				height = getMainWindow_PanelSize_Height();
			}

			// Reuses a toolbar panel already found; otherwise it looks one up. The later loaders
			// share whatever is found here.
			if (parentToolBarPanel == null)
			{
				parentToolBarPanel = FindParentToolBarPanel(mdiParent);
			}
			// Stays 0 when there is no toolbar panel, so the panel is then laid out from the top.
			int parentToolBarPanelHeight = 0;
			if (parentToolBarPanel != null)
			{
				parentToolBarPanelHeight = parentToolBarPanel.Height;
			}

			//**************************************
			// prepare the Panel Options
			//**************************************
			if (mdiParent != null)
			{
				if (panelOptionsIndex < mdiParent.Controls.Count)
				{
					// The panel is loaded with its size and toolbar offset before it is added to
					// the parent.
					if (availableThreadsPanelView != null)
					{
						((IPanelView)availableThreadsPanelView).LoadPanel(width,
																height,
																parentToolBarPanelHeight,
																parentToolBarPanel);
					}

					// Added as the newest child of the options panel, which is the position
					// CloseModule removes from.
					mdiParent.Controls[panelOptionsIndex].Controls.Add(availableThreadsPanelView);

					if (availableThreadsPanelView != null)
					{
						// The available-threads grid does not allow deletes and shows compact
						// rows.
						if (availableThreadsPanelView.currentDatagridView != null)
						{
							((IPanelView)availableThreadsPanelView).currentDatagridView.SetAllowDelete(false);
							((IPanelView)availableThreadsPanelView).currentDatagridView.setRowsToMinimumHeight();
						}
					}

					// Keeps the threads panel sized to the options panel whenever the main window
					// changes size.
					mdiParent.Controls[panelOptionsIndex].Resize +=
						new EventHandler(panelOptions_Resize);

					//refresh the main window so that the panel list is resized to fit
					mdiParent.Refresh();
				}
			}

			return true;
		}

		public bool LoadAssociationsPanel()
		{
			// Builds the associations panel and tells its link view the module ID and the current
			// chart's item ID. It then adds the panel, brought to the front, inside
			// "panelAssociations". It always returns true.
			int panelAssociationsIndex = GetControlIndex("panelAssociations");

			availableAssociationsPanel = new QuanoLix.easySuite.Views.PanelView.AvailableAssociationsPanelView(
				suiteStatusBar,
				mdiParent,
				currentModule,
				parentToolBarPanel);

			// Looked up again here in case LoadOptionPanel did not find it or did not run.
			if (parentToolBarPanel == null)
			{
				parentToolBarPanel = FindParentToolBarPanel(mdiParent);
			}

			if (availableAssociationsPanel != null)
			{
				if (mdiParent != null)
				{
					if (panelAssociationsIndex < mdiParent.Controls.Count)
					{
						// Width and height come from the associations control, and the toolbar
						// height is passed as the top offset.
						availableAssociationsPanel.LoadPanel(mdiParent.Controls[panelAssociationsIndex].Width,
																			mdiParent.Controls[panelAssociationsIndex].Height,
																			parentToolBarPanel.Height);
					}
				}

				if (availableAssociationsPanel != null)
				{
					if (availableAssociationsPanel.currentLinkView != null)
					{
						// The link view needs the module ID to filter its links.
						availableAssociationsPanel.currentLinkView.CurrentModuleID = currentModuleID;
					}
				}

				//***************
				// set the item id
				//***************
				if (openChartsManager != null)
				{
					// Skipped during Load, since the chart manager is created afterwards; a later
					// call sets the item ID from the current chart.
					if (openChartsManager.currentChartView != null)
					{
						if (availableAssociationsPanel != null)
						{
							if (availableAssociationsPanel.currentLinkView != null)
							{
								availableAssociationsPanel.currentLinkView.CurrentModuleItemID = openChartsManager.currentChartView.currentID;
							}
						}
					}
				}

				if (mdiParent != null)
				{
					if (panelAssociationsIndex < mdiParent.Controls.Count)
					{
						mdiParent.Controls[panelAssociationsIndex].Controls.Add(availableAssociationsPanel);
						// The panel just added is the last child, and bringing it to the front
						// keeps it above the earlier children of the same control.
						mdiParent.Controls[panelAssociationsIndex].Controls[mdiParent.Controls[panelAssociationsIndex].Controls.Count - 1].BringToFront();

						//resize the associations panel if the main window is resized
						mdiParent.Controls[panelAssociationsIndex].Resize +=
							new EventHandler(panelAssociations_Resize);

						//refresh the main window so that the panel list is resized to fit
						mdiParent.Refresh();
					}
				}
			}

			return true;
		}

		public bool LoadOpenChartsManager()
		{
			// Creates the chart manager. It is given the toolbar panel, parent, status bar, module
			// and the threads panel built by LoadOptionPanel. It always returns true.
			if (parentToolBarPanel == null)
			{
				parentToolBarPanel = FindParentToolBarPanel(mdiParent);
			}

			openChartsManager = new OpenChartsManager(
				parentToolBarPanel,
				mdiParent,
				suiteStatusBar,
				availableThreadsPanelView,
				currentModule);

			return true;
		}

		public bool LoadModuleStartOptions()
		{
			// Reads preferences, sets the auto-save interval and reopens the charts saved at the
			// last close. If the rows leave no chart open, or ask for a default, it enables the
			// menus and opens a new design chart through the File menu. It returns the result of
			// the last preference load or OpenChart call.
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			bool success = false;
			bool newModuleDefault = false;
			bool configureModule = false;

			// Holds each path opened so far followed by a comma; a row whose "path," already
			// appears is skipped. After opening "a.thr" the text is "a.thr,", so a second "a.thr"
			// row does not open the chart again.
			string openedChartsDelimited = "";
			string openedChartsDelimiter = ",";

			easySuite.ConfigDAO.Preference preference = new easySuite.ConfigDAO.Preference();
			easyThreads.ConfigDAO.Preference preference_easyThreads = new easyThreads.ConfigDAO.Preference();
			Config_Module_easyThreads config_Module = new Config_Module_easyThreads();

			OpenedCharts openedCharts = new OpenedCharts();
			config_Module.Load();
			success = preference.Load();
			success = preference_easyThreads.Load();

			// AutoSave stays off until this assignment gives it a positive interval.
			autoSaveMinutes = preference.AutoSaveMinutes;

			//***********************************
			// get the previously opened charts
			//***********************************
			DataTable openedChartsDataTable = openedCharts.LoadByModule(currentModuleID);

			// This preference only seeds the flag; any saved chart row below resets it before
			// deciding.
			if (preference_easyThreads.NewChartOnStartup == true)
			{
				newModuleDefault = true;
			}

			if (preference_easyThreads.RememberOpenedChartsAndWindowPlacement == true)
			{
				if (openedChartsDataTable != null)
				{
					foreach (DataRow openedChart in openedChartsDataTable.Rows)
					{
						// Both flags are reset for every row, so whatever the last processed row
						// leaves behind decides whether a new chart is opened at the end.
						newModuleDefault = false;
						configureModule = false;
						// SetOpenedCharts stores paths through FormatStringForSave, and they are
						// read back here through FormatStringForDisplay.
						string currentChartPath = commonFormatFunctions.FormatStringForDisplay(openedChart[openedCharts.FIELD_OPENEDCHARTFILEPATH].ToString());
						string currentWindowLocation = openedChart[openedCharts.FIELD_OPENEDCHARTLOCATION].ToString();
						string currentWindowSize = openedChart[openedCharts.FIELD_OPENEDCHARTSIZE].ToString();
						string currentWindowState = openedChart[openedCharts.FIELD_OPENEDCHARTWINDOWSTATE].ToString();

						// The row's chart type ID selects the case below. Types without a case
						// leave configureModule false and are not reopened.
						int currentModuleItemID = System.Convert.ToInt32(openedChart[openedCharts.FIELD_OPENEDCHARTCHARTTYPEID].ToString());

						switch (currentModuleItemID)
						{
							case ((int)IChartView.ChartTypes.DesignChart):
								// A design chart saved with no file path cannot be reopened, so a
								// new default chart is requested in its place.
								if (string.IsNullOrEmpty(currentChartPath))
								{
									newModuleDefault = true;
									configureModule = false;
								}
								else if (openedChartsDelimited.IndexOf(currentChartPath + openedChartsDelimiter) == -1)
								{
									configureModule = true;
								}

								break;

							case ((int)IChartView.ChartTypes.Inventory):
								if (openedChartsDelimited.IndexOf(currentChartPath + openedChartsDelimiter) == -1)
								{
									configureModule = true;
								}

								// Reopening the inventory also ticks its View menu item, so
								// viewMenuUtility must already be assigned by the caller.
								viewMenuUtility.SetCheckedStatus("My &Inventory", true);
								break;

							case ((int)IChartView.ChartTypes.Favorites):
								if (openedChartsDelimited.IndexOf(currentChartPath + openedChartsDelimiter) == -1)
								{
									configureModule = true;
								}

								viewMenuUtility.SetCheckedStatus("My &Favorites", true);
								break;

							case ((int)IChartView.ChartTypes.Manufacturers):
								// Manufacturer charts are never reopened at startup.
								configureModule = false;

								break;

							case ((int)IChartView.ChartTypes.Brands):
								if (openedChartsDelimited.IndexOf(currentChartPath + openedChartsDelimiter) == -1)
								{
									configureModule = true;
								}
								break;

							case ((int)IChartView.ChartTypes.Threads):
								if (openedChartsDelimited.IndexOf(currentChartPath + openedChartsDelimiter) == -1)
								{
									configureModule = true;
								}
								break;

							case ((int)IChartView.ChartTypes.ThreadSets):
								if (openedChartsDelimited.IndexOf(currentChartPath + openedChartsDelimiter) == -1)
								{
									configureModule = true;
								}
								break;

							case ((int)IChartView.ChartTypes.ThreadSetThreads):
								if (openedChartsDelimited.IndexOf(currentChartPath + openedChartsDelimiter) == -1)
								{
									configureModule = true;
								}
								break;

							case ((int)IChartView.ChartTypes.Categories):
								if (openedChartsDelimited.IndexOf(currentChartPath + openedChartsDelimiter) == -1)
								{
									configureModule = true;
								}
								break;

							case ((int)IChartView.ChartTypes.CategoryItems):
								if (openedChartsDelimited.IndexOf(currentChartPath + openedChartsDelimiter) == -1)
								{
									configureModule = true;
								}
								break;

							case ((int)IChartView.ChartTypes.Columns):
								if (openedChartsDelimited.IndexOf(currentChartPath + openedChartsDelimiter) == -1)
								{
									configureModule = true;
								}
								break;

							case ((int)IChartView.ChartTypes.MatchingThread):
								if (openedChartsDelimited.IndexOf(currentChartPath + openedChartsDelimiter) == -1)
								{
									configureModule = true;
								}
								break;
						}

						if (configureModule == true)
						{
							if (openChartsManager != null)
							{
								// This round trip through Enum.Parse yields the same integer as
								// the cast, namely the MatchingThread type ID. Matching-threads
								// charts are never reopened, and a new default chart is opened in
								// their place.
								int matchingThreadsChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.MatchingThread).ToString());
								if (currentModuleItemID != matchingThreadsChartTypeID)
								{
									// OpenChart receives the saved location, size and window state
									// as the ToString text that SetOpenedCharts stored.
									success = openChartsManager.OpenChart(
											currentModuleItemID,
											currentChartPath,
											currentWindowLocation,
											currentWindowSize,
											currentWindowState);
								}
								else
								{
									newModuleDefault = true;
								}
							}

							// A failed open requests a new default chart. A successful one records
							// the path for the duplicate check and cancels that request.
							if (success == false)
							{
								newModuleDefault = true;
							}
							else
							{
								openedChartsDelimited += currentChartPath + openedChartsDelimiter;
								newModuleDefault = false;

								//bug fix: rectify problem with bad window size
								if (currentWindowState.ToLower() == "maximized")
								{
									if (openChartsManager != null)
									{
										if (openChartsManager.currentChartView != null)
										{
											// Passing through Normal makes the assignment to
											// Maximized an actual state change, so the reopened
											// window is laid out maximized again.
											openChartsManager.currentChartView.WindowState = FormWindowState.Normal;
											openChartsManager.currentChartView.WindowState = FormWindowState.Maximized;
										}
									}
								}
							}
						}
					}
				}
			}

			// Reached when the last row left the flag set: by the startup preference with no rows,
			// a blank design path, a matching-threads row or a failed open.
			if (newModuleDefault == true)
			{
				//************
				// prepare the Programs Menu
				//************

				currentModule.EnableMenuItems();

				//***************
				// open a new Thread Design chart
				//***************
				if (fileMenuUtility != null)
				{
					// Simulates a File > New click to create the default design chart; this is
					// skipped when no File menu helper has been assigned.
					fileMenuUtility.menuItemFileNew_Click(new object(), new EventArgs());
				}
			}

			commonFormatFunctions = null;
			preference = null;
			preference_easyThreads = null;
			openedChartsDataTable = null;
			openedCharts = null;

			return success;
		}

		public bool CheckUserDirectories()
		{
			// Loads configuration and preferences and corrects the two preference directories that
			// still hold the raw system default. It then makes sure the chart directory exists and
			// creates a temporary directory. Its result comes from the last step, createDirectory,
			// which returns true whenever it does not throw.
			bool success = false;

			//***********************************************
			// load the various configuration files
			//***********************************************
			easyThreads.ConfigDAO.Config_Module_easyThreads config_Module_easyThreads = new easyThreads.ConfigDAO.Config_Module_easyThreads();
			easySuite.ConfigDAO.Preference preference = new easySuite.ConfigDAO.Preference();
			easyThreads.ConfigDAO.Preference preferences_easyThreads = new easyThreads.ConfigDAO.Preference();

			if (config_System == null)
			{
				// Loaded only when the constructor received no configuration; the new instance
				// then stays in the field for later calls.
				config_System = new Config_System();
				success = config_System.Load();
			}
			success = config_Module_easyThreads.Load();
			success = preference.Load();
			success = preferences_easyThreads.Load();

			//***************************************
			//*** CHECK AUTO BACKUP DIRECTORY
			//***************************************

			string currentDirectory = preference.AutoBackup_Directory;
			// For the backup directory, the system default serves both as the value compared and
			// as the corrected path that gets saved.
			string systemDirectory = config_System.Directory_Default_Backup;
			string realDirectory = config_System.Directory_Default_Backup;
			string preferencesFieldName = preference.FIELD_AUTOBACKUP_DIRECTORY;
			string friendlyDirectoryName = "Auto Backup";
			success = checkDirectory(currentDirectory, systemDirectory, realDirectory, preferencesFieldName, friendlyDirectoryName);

			//***************************************
			//*** CHECK DEFAULT THREAD CHARTS DIRECTORY
			//***************************************

			currentDirectory = preferences_easyThreads.DefaultThreadChartsDirectory;
			// Collapses doubled backslashes in the configured default into single ones before
			// comparison.
			systemDirectory = config_Module_easyThreads.Directory_SystemDefaultThreadCharts.Replace("\\\\", "\\");
			string myDocumentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\";
			// The real chart directory is the Documents folder plus the configured default with
			// any "/My Documents/" part or Documents path removed. For example, "/My
			// Documents/Charts/" becomes the Documents path, a backslash and "Charts/".
			realDirectory = myDocumentsPath + systemDirectory.Replace("/My Documents/", "").Replace(myDocumentsPath, "").Replace("\\\\", "\\");
			preferencesFieldName = preferences_easyThreads.FIELD_DEFAULTTHREADCHARTSDIRECTORY;
			friendlyDirectoryName = "Default Thread Charts";
			// After any correction, the default chart directory is passed to setDirectory so that
			// it is created if missing.
			success = checkDirectory(currentDirectory, systemDirectory, realDirectory, preferencesFieldName, friendlyDirectoryName);

			//*** set the default

			success = setDirectory(currentDirectory, friendlyDirectoryName);

			//**************************************
			//*** CREATE A TEMPORARY DIRECTORY
			//**************************************

			currentDirectory = @"C:\temp\";
			// C:\temp\ has to exist before CleanUpTempImages lists the files in it.
			success = createDirectory(currentDirectory);


			config_Module_easyThreads = null;
			preference = null;
			preferences_easyThreads = null;

			return success;
		}

		private bool checkDirectory(string currentDirectory,
			string systemDirectory, 
			string realDirectory, 
			string preferencesFieldName,
			string friendlyDirectoryName)
		{
			// When the stored directory equals the system default, the real path is saved to the
			// preference field and created if missing. The comparison is tried as written and then
			// with the default's backslashes turned into forward slashes. Any other stored value
			// is left alone, and the method returns true either way.
			bool success = false;
			
			//***************************************
			//*** CHECK FOR PROPER INITIAL DIRECTORY
			//***************************************
			if (currentDirectory == systemDirectory)
			{
				// if the user's directory is the default directory

				//*** correct the directory path
				currentDirectory = realDirectory;

				success = savePreferenceValue(preferencesFieldName, currentDirectory);

				success = setDirectory(currentDirectory, friendlyDirectoryName);
			}
			else
			{
				// if the user has redefined his or her default directory

				//*** convert to forward slashes
				systemDirectory = systemDirectory.Replace(@"\", "/");
				// The second attempt matches preferences saved with forward slashes, so a stored
				// "C:/Data/" matches a default "C:\Data\".
				if (currentDirectory == systemDirectory)
				{
					//*** correct the directory path
					currentDirectory = realDirectory;

					success = savePreferenceValue(preferencesFieldName, currentDirectory);

					success = setDirectory(currentDirectory, friendlyDirectoryName);
				}
			}

			success = true;
			return success;
		}

		private bool savePreferenceValue(string preferencesFieldName, string newValue)
		{
			// Writes through a new Preference instance. The row is changed and saved only when the
			// field exists and holds a different value; a missing field or an identical value
			// writes nothing. It always returns true.
			bool success = false;
			
			easySuite.ConfigDAO.Preference preference = new easySuite.ConfigDAO.Preference();
			DataRow preferenceDataRow = preference.Find(preferencesFieldName);
			
			if ((preferenceDataRow != null) &&
				(preferenceDataRow[preference.FIELD_KEYVALUE].ToString() != newValue))
			{
				preferenceDataRow[preference.FIELD_KEYVALUE] = newValue;
				preference.Save();
			}

			preference = null;

			success = true;
			return success;
		}

		private bool setDirectory(string currentDirectory, string friendlyDirectoryName)
		{
			// Creates the directory if it is missing, and in that case always logs an info entry,
			// including the exception text when creation fails. Creation errors are caught, and
			// the method always returns true.
			bool success = false;

			//**************************************
			//****** CHECK IF DIRECTORY EXISTS
			//**************************************
			FolderFunctions folderFunctions = new FolderFunctions();
			string imageDirectoryIssues_text = "";
			if (folderFunctions.IsExistingDirectory(currentDirectory) == false)
			{
				imageDirectoryIssues_text += "The easyThreads " + friendlyDirectoryName + " directory (" + currentDirectory +
					") was missing.  The system added the missing directory." + System.Environment.NewLine;

				// ********attempt to create default directory if the default directory doesn't exist

				try
				{
					folderFunctions.CreateDirectory(currentDirectory);
				}
				catch (Exception exception)
				{
					// On failure the message is replaced rather than extended, so the log holds
					// only the failure text.
					imageDirectoryIssues_text = "The easyThreads " + friendlyDirectoryName + " directory (" + currentDirectory +
						") was missing.  The system attempted to add the missing directory, however, it encountered a problem." + 
						System.Environment.NewLine + "ERROR: " + exception.Message + System.Environment.NewLine + "STACK TRACE: " + 
						exception.StackTrace + System.Environment.NewLine;
				}
			}

			if (imageDirectoryIssues_text != "")
			{
				errorLogger.LogInfo(
					MODULENAME,
					"setDirectory()",
					friendlyDirectoryName + " Directory Issue Encountered",
					imageDirectoryIssues_text);
			}

			folderFunctions = null;

			success = true;
			return success;
		}

		private bool createDirectory(string directoryPath)
		{
			// Unlike setDirectory, a failure to create the directory here propagates to the
			// caller.
			bool success = false;

			FolderFunctions folderFunctions = new FolderFunctions();
			if (folderFunctions.IsExistingDirectory(directoryPath) == false)
			{
				folderFunctions.CreateDirectory(directoryPath);
			}

			folderFunctions = null;

			success = true;
			return success;
		}

		#endregion Setup Methods

		#region Service Agreement

		public bool CheckServiceAgreement()
		{
			// Checks only the module's first license row. The expiry check runs only when that row
			// has an activation key and a license ID, and an expired license may show the expiry
			// dialog modally. Every branch ends with true.
			bool success = false;

			//***********************************************
			// ask if the current SA has expired
			//***********************************************
			Licenses licenses = new Licenses(config_System);
			easyThreads.ConfigDAO.Preference preference_easyThreads = new easyThreads.ConfigDAO.Preference();

			// This local table hides the licensesDataTable field that the constructor stored.
			DataTable licensesDataTable = licenses.Load(currentModuleID);

			preference_easyThreads.Load();

			DataRow licenseDataRow = null;
			if (licensesDataTable.Rows.Count > 0)
			{
				licenseDataRow = licensesDataTable.Rows[0];
			}

			if (licenseDataRow == null)
			{
				//*** No license found
				success = true;
			}
			else
			{
				if (licenseDataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString() == "")
				{
					//*** check for a trial program defined by the lack of an activation key
					success = true;
				}
				else
				{
					if (string.IsNullOrEmpty(licenseDataRow[licenses.FIELD_LICENSEID].ToString()) == false)
					{
						// The license ID is read as text and converted; a value that is not
						// numeric would throw FormatException from Convert.ToInt32.
						bool expired = licenses.IsExpired(System.Convert.ToInt32(licenseDataRow[licenses.FIELD_LICENSEID].ToString()));
						if (expired == true)
						{
							// The expiry form is shown only when the AskSAExpired preference is
							// false.
							if (preference_easyThreads.AskSAExpired == false)
							{
								// The using block disposes the dialog after ShowDialog returns.
								using (SAExpiredForm saExpiredForm = new SAExpiredForm(currentModuleID, mdiParent))
								{
									saExpiredForm.ShowDialog();
								}
							}
						}
					}
					success = true;
				}
			}

			licenses = null;
			preference_easyThreads = null;
			licenseDataRow = null;
			licensesDataTable = null;

			return success;
		}

		public string GetServiceAgreementName(int packageTypeID)
		{
			// Maps package IDs 0 to 3 to display names; any other ID gives an empty string.
			string sa = "";

			switch (packageTypeID)
			{
				case 0:
					sa = "None";
					break;
				case 1:
					sa = "Gold";
					break;
				case 2:
					sa = "Silver";
					break;
				case 3:
					sa = "Bronze";
					break;
				default:
					break;
			}

			return sa;
		}

		public string GetServiceAgreementExpirationDate(int packageTypeID, string activationDateText)
		{
			// Package 1 has no expiry date and gives an empty string. Package 2 adds 720 days to
			// the activation date, and every other ID, including 0 and 3, adds 365. A date that
			// cannot be parsed is logged and also gives an empty string.
			string expirationDate = "";

			if (packageTypeID != 1)
			{
				int numberOfdays = 365;

				if (packageTypeID == 2)
				{
					numberOfdays = 720;
				}

				try
				{
					DateTime activationDate = System.Convert.ToDateTime(activationDateText);
					DateTime expireDate = activationDate.AddDays(numberOfdays);
					// Formatted with the current culture's short date pattern.
					expirationDate = expireDate.ToShortDateString();
				}
				catch (Exception exception)
				{
					errorLogger.LogError(MODULENAME, "GetServiceAgreementExpirationDate(int packageTypeID, string activationDateText)",
						exception.Message + System.Environment.NewLine +
						"activationDateText: " + activationDateText, exception.StackTrace, exception);
				}
			}

			return expirationDate;
		}

		#endregion Service Agreement

		#region Refresh Panel

		/// <summary>
		/// refresh the option panel buttons only
		/// </summary>
		/// <returns></returns>
		public bool CheckPanels()
		{
			// Clamps both panels after layout changes. A width of zero or less becomes 20, and the
			// threads panel's top is kept just under the toolbar panel, so parentToolBarPanel must
			// be set whenever that panel exists. It always returns true.
			bool success = false;

			if (availableThreadsPanelView != null)
			{
				if (availableThreadsPanelView.Width <= 0)
				{
					availableThreadsPanelView.Width = 20;
				}
				if (availableThreadsPanelView.Top != parentToolBarPanel.Height)
				{
					availableThreadsPanelView.Top = parentToolBarPanel.Height;
				}
			}

			if (availableAssociationsPanel != null)
			{
				if (availableAssociationsPanel.Width <= 0)
				{
					availableAssociationsPanel.Width = 20;
				}
				// Makes the associations panel recompute its own layout.
				availableAssociationsPanel.Panel_Resize(new object(), new System.EventArgs());
			}

			success = true;
			return success;
		}

		#endregion Refresh Panel

		#region General Purpose Methods

		public string GetFileText(string filePath, bool isEncrypted)
		{
			// Delegates to FileFunctions.OpenFile, passing the encryption flag and true as its
			// third argument.
			string fileText = "";

			FileFunctions fileFunctions = new FileFunctions();
			fileText = fileFunctions.OpenFile(filePath, isEncrypted, true);

			fileFunctions = null;

			return fileText;
		}

		#endregion General Punpose Methods

		#region Timing

		public void StartTimer()
		{
			// Marks the start of the span that the next StopTimer call logs.
			timerStart = DateTime.Now;
		}

		public void StopTimer(string timedObject)
		{
			// Logs the time since StartTimer as minutes and seconds taken from the TimeSpan parts,
			// without padding. For example, 75 seconds logs "1:15" and 5 seconds logs "0:5".
			DateTime timerEnd = DateTime.Now;
			TimeSpan endResult = timerEnd.Subtract(timerStart);
			string totalSec = endResult.Minutes + ":" + endResult.Seconds;
			errorLogger.LogInfo(
				MODULENAME,
				"StopTimer",
				"",
				"The elapsed time for " + timedObject + " is : " + totalSec + ".");
		}

		#endregion Timing

		#region Functionality Calls

		public void SetMdiParent(Form mdiparent)
		{
			// Moves the module to a new parent form: it finds that form's toolbar panel and
			// assigns the form as MdiParent of each open chart.
			mdiParent = mdiparent;
			parentToolBarPanel = FindParentToolBarPanel(mdiParent);

			if (openChartsManager != null)
			{
				int index;
				for (index = 0; index < openChartsManager.openedCharts.Length; index++)
				{
					if (openChartsManager.openedCharts[index] != null)
					{
						((IChartView)openChartsManager.openedCharts[index]).MdiParent = mdiparent;
					}
					else
					{
						// An empty slot 0 is stepped over, but the first empty slot after it ends
						// the loop, so charts are expected to fill the array from the start.
						if (index != 0)
						{
							break;
						}
					}
				}
			}
		}

		public int GetControlIndex(string controlName)
		{
			// Searches the parent's direct children by Name. It returns the first match, or 0 when
			// there is no parent or no match, which callers cannot tell apart from a match at
			// index 0.
			int matchingIndex = 0;

			if (mdiParent != null)
			{
				for (int index = 0; index < mdiParent.Controls.Count; index++)
				{
					Control control = mdiParent.Controls[index];
					if (control.Name == controlName)
					{
						matchingIndex = index;
						break;
					}
				}
			}

			return matchingIndex;
		}

		public void SetCurrentMdiChild(int index)
		{
			// Switches only when the slot holds a different chart, so selecting the active chart
			// again does nothing.
			if (openChartsManager != null)
			{
				if (openChartsManager.currentChartView != openChartsManager.openedCharts[index])
				{
					openChartsManager.SwitchToChart(index);
				}
			}
		}

		public void CloseCurrentMdiChild(int index)
		{
			//resolve bug: MDI child was not highlighted when switched by closing an MDI child
			if (openChartsManager != null)
			{
				// For an occupied slot, the chart is made current and closed, and then the status
				// bar and option buttons are refreshed from whichever view is current afterwards.
				// An empty slot only moves on to the next chart.
				if (openChartsManager.openedCharts[index] != null)
				{
					if (openChartsManager.currentChartView != openChartsManager.openedCharts[index])
					{
						openChartsManager.SetCurrentChart(index);
					}

					// Prevents a second close when this call comes from a close that the manager
					// itself started.
					if (openChartsManager.isClosingCurrentChart == false)
					{
						//resolve bug: MDI child was not highlighted when switched by closing an MDI child
						openChartsManager.CloseChart(index, true);
					}

					// With no chart left, the status bar text comes from the available-threads
					// panel instead.
					if (openChartsManager.currentChartView == null)
					{
						if (availableThreadsPanelView != null)
						{
							if (availableThreadsPanelView.currentInfoPanelView != null)
							{
								availableThreadsPanelView.currentInfoPanelView.SetStatusBar();
							}

							if (availableThreadsPanelView.currentDatagridView != null)
							{
								availableThreadsPanelView.currentDatagridView.SetStatusBar();
							}
						}
					}
					else
					{
						if (openChartsManager.currentChartView.currentInfoPanelView != null)
						{
							openChartsManager.currentChartView.currentInfoPanelView.SetStatusBar();
						}

						if (openChartsManager.currentChartView.currentDatagridView != null)
						{
							openChartsManager.currentChartView.currentDatagridView.SetStatusBar();
						}
					}

					openChartsManager.EnableOptionsPanelButtons();
				}
				else
				{
					openChartsManager.SetNextChart(index);
				}
			}
		}

		public void CloseCurrentMdiChild(int index, int previousIndex)
		{
			// Closes the chart at index and then returns to previousIndex, which must still be a
			// valid slot after the close.
			CloseCurrentMdiChild(index);
			if (openChartsManager != null)
			{
				openChartsManager.SwitchToChart(previousIndex);
			}
		}

		public void EnableButtons()
		{
			// Forwards to the current chart's info panel; nothing happens when there is no current
			// chart or info panel.
			if (openChartsManager != null)
			{
				if (openChartsManager.currentChartView != null)
				{
					if (openChartsManager.currentChartView.currentInfoPanelView != null)
					{
						openChartsManager.currentChartView.currentInfoPanelView.EnableButtons();
					}
				}
			}
		}

		public void EnableEditButtons()
		{
			// Refreshes the edit buttons in three places: the current chart's info panel, the
			// threads panel and the associations panel. The associations panel's link view is
			// first pointed at the current chart's ID.
			if (openChartsManager != null)
			{
				if (openChartsManager.currentChartView != null)
				{
					if (openChartsManager.currentChartView.currentInfoPanelView != null)
					{
						openChartsManager.currentChartView.currentInfoPanelView.EnableEditButtons();
					}
				}
			}

			if (availableThreadsPanelView != null)
			{
				if (availableThreadsPanelView.currentInfoPanelView != null)
				{
					availableThreadsPanelView.currentInfoPanelView.EnableEditButtons();
				}
			}

			if (availableAssociationsPanel != null)
			{
				if (openChartsManager != null)
				{
					if (openChartsManager.currentChartView != null)
					{
						availableAssociationsPanel.currentLinkView.CurrentModuleItemID = openChartsManager.currentChartView.currentID;
					}
				}
				availableAssociationsPanel.EnableEditButtons();
			}
		}

		public void EnableMenuItems()
		{
			// Recomputes all six menus from the mode and the current chart. Each helper skips its
			// menu when the matching menu utility field is unset.
			EnableMenuItems_File();
			EnableMenuItems_Edit();
			EnableMenuItems_View();
			EnableMenuItems_Tools();
			EnableMenuItems_Window();
			EnableMenuItems_Help();
		}

		public void EnableMenuItems_File()
		{
			bool fileNew = true;
			bool fileOpen = true;
			bool fileSave = true;
			bool fileSaveAs = true;
			bool filePrint = true;
			bool fileExport = true;
			bool fileProperties = true;
			bool fileUndo = false;

			bool fileClose = false; //do not enable 'close' until a chart has been selected

			// Undo and Close are offered only in the working mode (the trial's), and Close only for design,
			// inventory and favorites charts.
			if (currentModeNumber == System.Convert.ToInt32(IChartView.Mode.Trial))
			{
				fileUndo = true;

				if (openChartsManager != null)
				{
					if (openChartsManager.currentChartView != null)
					{
						if ((openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.DesignChart) ||
							(openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.Inventory) ||
							(openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.Favorites))
						{
							fileClose = true;
						}
					}
				}
			}

			// A manager with no current chart turns off everything except Undo and Close. Without
			// a manager at all, the defaults above stay on.
			if (openChartsManager != null)
			{
				if (openChartsManager.currentChartView == null)
				{
					fileNew = false;
					fileOpen = false;
					fileSave = false;
					fileSaveAs = false;
					filePrint = false;
					fileExport = false;
					fileProperties = false;
				}
			}

			if (fileMenuUtility != null)
			{
				fileMenuUtility.EnableMenuItems(fileNew, fileOpen, fileSave, fileSaveAs, filePrint, fileExport, fileProperties, fileUndo, fileClose);
			}
		}

		public void EnableMenuItems_Edit()
		{
			bool editUndo = true;
			bool editRedo = true;
			bool editCut = true;
			bool editCopy = true;
			bool editPaste = true;
			bool editPasteSpecial = true;
			// Paste Static and Keep Unique are never turned on by this method.
			bool editPasteStatic = false;
			bool editClear = true;
			bool editSelectAll = true;
			bool editFind = true;
			bool editFindNext = true;
			bool editReplace = true;
			bool editGoTo = true;
			bool editKeepUnique = false;

			if (openChartsManager != null)
			{
				if (openChartsManager.currentChartView == null)
				{
					editUndo = false;
					editRedo = false;
					editCut = false;
					editCopy = false;
					editPaste = false;
					editPasteSpecial = false;
					editPasteStatic = false;
					editClear = false;
					editSelectAll = false;
					editFind = false;
					editFindNext = false;
					editReplace = false;
					editGoTo = false;
					editKeepUnique = false;
				}
				else
				{
					// Go To is not offered in design or favorites charts.
					if ((openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.DesignChart) ||
						(openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.Favorites))
					{
						editGoTo = false;
					}
				}
			}

			if (editMenuUtility != null)
			{
				editMenuUtility.EnableMenuItems(editUndo,
												editRedo,
												editCut,
												editCopy,
												editPaste,
												editPasteSpecial,
												editPasteStatic,
												editClear,
												editSelectAll,
												editFind,
												editFindNext,
												editReplace,
												editGoTo,
												editKeepUnique);
			}
		}

		public void EnableMenuItems_View()
		{
			// Every View item is turned on unconditionally.
			bool viewDesignChart = true;
			bool viewMyInventory = true;
			bool viewMyFavorites = true;
			bool viewManufacturers = true;
			bool viewBrands = true;

			if (viewMenuUtility != null)
			{
				viewMenuUtility.EnableMenuItems(viewDesignChart,
												viewMyInventory,
												viewMyFavorites,
												viewManufacturers,
												viewBrands);
			}
		}

		public void EnableMenuItems_Tools()
		{
			bool toolsFindReplaceThreads = true;
			bool toolsSortThreads = true;
			bool toolsSeekThread = true;
			bool toolsCountThreads = true;
			bool toolsFindReplaceText = true;
			bool toolsViewInventoryStatistics = true;
			bool toolsBrochureWizard = true;
			bool toolsUpdateWizard = true;
			bool toolsUpdateManually = true;
			bool toolsOptions = true;
			bool toolsChangeMode = true;

			bool toolsFindReplaceTextInChart = false;
			bool toolsFindNextTextInChart = false;
			bool toolsRecalculateStitchCount = false;
			bool toolsRecalculateThreadOwnerCount = false;
			bool toolsSuggestEquivalentThreads = false;
			bool toolsResearchOption6 = false;
			bool toolsResearchOption7 = false;

			// The working mode's tools are turned on by mode alone, even with no chart open. Update
			// Manually and Options stay enabled regardless.
			if (currentModeNumber == System.Convert.ToInt32(IChartView.Mode.Trial))
			{
				toolsFindReplaceTextInChart = true;
				toolsFindNextTextInChart = true;
				toolsRecalculateStitchCount = true;
				toolsRecalculateThreadOwnerCount = true;
				toolsSuggestEquivalentThreads = true;
				toolsResearchOption6 = true;
				toolsResearchOption7 = true;
			}

			// No current chart turns off the chart-dependent tools; the mode-based items set above
			// are not affected.
			if (openChartsManager != null)
			{
				if (openChartsManager.currentChartView == null)
				{
					toolsFindReplaceThreads = false;
					toolsSortThreads = false;
					toolsSeekThread = false;
					toolsCountThreads = false;
					toolsFindReplaceText = false;
					toolsViewInventoryStatistics = false;
					toolsBrochureWizard = false;
					toolsUpdateWizard = false;
					toolsChangeMode = false;
				}
			}

			if (toolsMenuUtility != null)
			{
				toolsMenuUtility.EnableMenuItems(toolsFindReplaceThreads,
												toolsSortThreads,
												toolsSeekThread,
												toolsCountThreads,
												toolsFindReplaceText,
												toolsViewInventoryStatistics,
												toolsBrochureWizard,
												toolsUpdateWizard,
												toolsUpdateManually,
												toolsOptions,
												toolsChangeMode,
												toolsFindReplaceTextInChart,
												toolsFindNextTextInChart,
												toolsRecalculateStitchCount,
												toolsRecalculateThreadOwnerCount,
												toolsSuggestEquivalentThreads,
												toolsResearchOption6,
												toolsResearchOption7);
			}
		}

		public void EnableMenuItems_Window()
		{
			// Every Window item is turned on unconditionally.
			bool windowCascade = true;
			bool windowTile = true;
			bool windowArrangeIcons = true;
			bool windowCloseAll = true;
			bool windowOptionsPanel = true;

			if (windowMenuUtility != null)
			{
				windowMenuUtility.EnableMenuItems(windowCascade,
												windowTile,
												windowArrangeIcons,
												windowCloseAll,
												windowOptionsPanel);
			}
		}

		public void EnableMenuItems_Help()
		{
			// Every Help item is turned on unconditionally.
			bool helpHelpTopics = true;
			bool helpSupportPage = true;
			bool helpProductPage = true;
			bool helpBuyPage = true;
			bool helpBuyUpgrade = true;
			bool helpRenewSA = true;
			bool helpManageMySA = true;
			bool helpAbout = true;

			if (helpMenuUtility != null)
			{
				helpMenuUtility.EnableMenuItems(helpHelpTopics,
												helpSupportPage,
												helpProductPage,
												helpBuyPage,
												helpBuyUpgrade,
												helpRenewSA,
												helpManageMySA,
												helpAbout);
			}
		}

		/// <summary>
		/// resets the Option Panel buttons based on the current chart type
		/// </summary>
		/// <returns></returns>
		public bool EnableOptionsPanelButtons()
		{
			bool success = false;

			// Returns false when there is no chart manager; otherwise it returns the manager's own
			// result.
			if (openChartsManager != null)
			{
				success = openChartsManager.EnableOptionsPanelButtons();
			}
			return success;
		}

		public bool findReplaceEligibleOpenCharts()
		{
			bool success = false;
			// Same forwarding pattern: false without a chart manager, otherwise the manager's
			// result.
			if (openChartsManager != null)
			{
				success = openChartsManager.findReplaceEligibleOpenCharts();
			}
			return success;
		}

		/// <summary>
		/// Saves:
		/// 		All Preferences 
		///			All Opened Charts 
		///				Including Window Placement
		/// </summary>
		public void SetPreferences()
		{
			//*****************************************
			// set the module preferences
			//	such as the last window size
			//*****************************************

			easyThreads.ConfigDAO.Preference preferences_easyThreads = new easyThreads.ConfigDAO.Preference();
			bool success = preferences_easyThreads.Load();

			// When placement is remembered, the current chart's size, location and state are
			// stored as ToString text, such as "{Width=800, Height=600}" for a size. The
			// opened-chart list is also rewritten.
			if (preferences_easyThreads.RememberOpenedChartsAndWindowPlacement == true)
			{
				if (openChartsManager != null)
				{
					if (openChartsManager.currentChartView != null)
					{
						preferences_easyThreads.NewChart_Window_Size = openChartsManager.currentChartView.Size.ToString();
						preferences_easyThreads.NewChart_Window_Location = openChartsManager.currentChartView.Location.ToString();
						preferences_easyThreads.NewChart_Window_WindowState = openChartsManager.currentChartView.WindowState.ToString();
					}

					//*****************************************
					// set the open charts
					//*****************************************
					SetOpenedCharts();
				}
			}

			// The preferences are saved even when the remember option is off.
			preferences_easyThreads.Save();

			preferences_easyThreads = null;
		}

		private int getMainWindow_PanelSize_Width()
		{
			// Parses a saved panel size in the form that Size.ToString produces. "{Width=250,
			// Height=700}" splits at the comma into "{Width=250", the prefix is cut off and 250 is
			// returned. A missing module, preference or prefix, or a non-numeric value, gives 0
			// and then the default 25.
			int width = 0;

			string widthField = "{Width=";
			
			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					string panelSize = currentModule.systemPreference.MainWindow_PanelSize;
					// charCommaDelimiter has to be set by LoadOptionPanel before this split runs.
					string[] panelSizeSplit = panelSize.Split(charCommaDelimiter);
					if (panelSizeSplit.Length > 0)
					{
						if (panelSizeSplit[0].StartsWith(widthField))
						{
							string widthText = panelSizeSplit[0].Substring(widthField.Length);
							if (this.isNumber(widthText))
							{
								width = System.Convert.ToInt32(widthText);
							}
						}
					}
				}
			}

			if (width == 0)
			{
				width = 25;
			}

			return width;
		}

		private int getMainWindow_PanelSize_Height()
		{
			// Reads the same saved panel size and checks its second comma-separated part for
			// "Height="; anything that does not parse ends at the default of 25.
			int height = 0;

			string heightField = "Height=";

			if (currentModule != null)
			{
				if (currentModule.systemPreference != null)
				{
					string panelSize = currentModule.systemPreference.MainWindow_PanelSize;
					string[] panelSizeSplit = panelSize.Split(charCommaDelimiter);
					if (panelSizeSplit.Length > 1)
					{
						if (panelSizeSplit[1].StartsWith(heightField))
						{
							string heightText = panelSizeSplit[0].Substring(heightField.Length, panelSizeSplit[1].Length - 1);
							if (this.isNumber(heightText))
							{
								height = System.Convert.ToInt32(heightText);
							}
						}
					}
				}
			}

			if (height == 0)
			{
				height = 25;
			}

			return height;
		}

		public void SetOpenedCharts()
		{
			// Rewrites the module's opened-chart records from the current MDI children. It clears
			// the module's rows, reloads the table, adds one row per qualifying chart and saves
			// everything at the end, so the previous list is replaced, not merged.
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			easyThreads.ConfigDAO.Preference preferences_easyThreads = new easyThreads.ConfigDAO.Preference();
			OpenedCharts openedCharts = new OpenedCharts();
			bool success = preferences_easyThreads.Load();
			//**************************************
			// clear all previously saved charts
			//**************************************
			success = openedCharts.Clear(currentModuleID);

			//load the data table
			openedCharts.Load();

			//***************************************************
			// add each open chart unless it is one of the following:
			//***************************************************
			//	'My Preferences'
			//	Untitled
			//	has no threads
			//***************************************************
			if (mdiParent != null)
			{
				foreach (Form form in mdiParent.MdiChildren)
				{
					// The module selector form is excluded by its full type name.
					if (form.GetType().FullName != "QuanoLix.easySuite.Views.ModuleSelecterView.ModuleSelecterForm")
					{
						// Only forms from the chart view namespace are treated as charts, which is
						// what makes the IChartView cast below valid.
						if (form.GetType().FullName.StartsWith("QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView"))
						{
							IChartView chartView = (IChartView)form;
							if (chartView != null)
							{
								// An untitled chart's title is the default title, a space and its
								// chart index; with default title T and index 3 it is "T 3". Such
								// a chart with no rows is not recorded.
								string untitledChartText = preferences_easyThreads.Title_DefaultThreadChart + " " + chartView.currentChartIndex;
								int rowCount = chartView.GetNumberOfRows();
								if (rowCount <= 0 && chartView.currentChartViewTitle == untitledChartText)
								{
									//do not save chart
								}
								else
								{
									//***************************************************
									// save chart
									//***************************************************
									if (openChartsManager != null)
									{
										int chartTypeID = openChartsManager.GetChartTypeID(chartView);
										string chartFilePath = commonFormatFunctions.FormatStringForSave(chartView.currentFilePath);
										// A blank path falls back to the manager's file path for
										// the chart, which supplies the user data file for chart
										// types that have one.
										if (chartFilePath == "")
										{
											chartFilePath = commonFormatFunctions.FormatStringForSave(openChartsManager.GetChartCurrentFilePath(chartView));
										}
										// Placement is stored as ToString text so that
										// LoadModuleStartOptions can hand it back to OpenChart.
										success = openedCharts.Add(
											currentModuleID,
											chartTypeID,
											chartFilePath,
											chartView.Location.ToString(),
											chartView.Size.ToString(),
											chartView.WindowState.ToString(),
											currentSessionID);
									}
								}
							}
						}
					}
				}
			}

			success = openedCharts.Save();

			commonFormatFunctions = null;

			openedCharts = null;

			preferences_easyThreads = null;
		}

		/// <summary>
		/// must call this method using a timer
		/// </summary>
		public void AutoSave()
		{
			// Meant to be polled by a timer. It saves all charts once autoSaveMinutes have passed
			// since timer_AutoSave, and does nothing while the interval is 0.
			bool performAutoSave = false;

			// see if the autosave is enabled
			if (System.Convert.ToInt32(autoSaveMinutes) > 0)
			{
				//... see if its time to autosave
				TimeSpan elapsedTimeSinceAutoSave = DateTime.Now.Subtract(timer_AutoSave);
				
				int elapsedMinutesSinceAutoSave = elapsedTimeSinceAutoSave.Minutes;
				
				if (elapsedMinutesSinceAutoSave >= System.Convert.ToInt32(autoSaveMinutes))
				{
					performAutoSave = true;
				}
			}

			if (performAutoSave == true)
			{
				string currentProcessStatusText = "Auto saving all open charts ... ";
				if (suiteStatusBar != null)
				{
					suiteStatusBar.UpdateCurrentProcessPanel(currentProcessStatusText);
				}

				// Restarted before saving: saving a chart activates it, and an auto-save begun
				// from there would end by clearing the flag below while this one still runs.
				timer_AutoSave = DateTime.Now;

				if (fileMenuUtility != null)
				{
					// isAutoSaving is true only during the Save All call, so the File menu can
					// tell an automatic save from one the user asked for.
					fileMenuUtility.isAutoSaving = true;
					fileMenuUtility.menuItemFileSaveAll_Click(new object(), new EventArgs());
					fileMenuUtility.isAutoSaving = false;
				}

				if (suiteStatusBar != null)
				{
					suiteStatusBar.UpdateCurrentProcessPanel("");
				}
			}
		}

		public bool CheckIncludedBrandsLimit()
		{
			// Always returns true.
			bool success = false;

			success = true;
			return success;
		}

		public void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
		{
			// The number is converted through its text form; Enum.Parse accepts a numeric string
			// even when no named member has that value.
			IUndoRedoHandler.ActionType actionType = (IUndoRedoHandler.ActionType)Enum.Parse(typeof(IUndoRedoHandler.ActionType),
				actionTypeNumber.ToString());

			// The handler is created on first use and bound to the chart manager that exists at
			// that moment.
			if (undoRedoHandler == null)
			{
				undoRedoHandler = new UndoRedoHandler(openChartsManager);
			}

			if (undoRedoHandler != null)
			{
				undoRedoHandler.AddToUndoList(actionType, undoData);
				undoRedoHandler.AddToRedoList(actionType, redoData);
			}

			if (editMenuUtility != null)
			{
				// Undo and Redo are forced on, and every other argument is taken from the menu
				// item's current Enabled state.
				editMenuUtility.EnableMenuItems(true,
					true,
					editMenuUtility.menuItemEditSeparator1.Enabled,
					editMenuUtility.menuItemEditCut.Enabled,
					editMenuUtility.menuItemEditCopy.Enabled,
					editMenuUtility.menuItemEditPaste.Enabled,
					editMenuUtility.menuItemEditPasteSpecial.Enabled,
					editMenuUtility.menuItemEditSeparator2.Enabled,
					editMenuUtility.menuItemEditClear.Enabled,
					editMenuUtility.menuItemEditSelectAll.Enabled,
					editMenuUtility.menuItemEditSeparator3.Enabled,
					editMenuUtility.menuItemEditFind.Enabled,
					editMenuUtility.menuItemEditReplace.Enabled,
					editMenuUtility.menuItemEditGoTo.Enabled);
			}
		}

		///<summary>
		///adds the file to the most recently used list of the File menu
		///</summary>
		///<param name="mruFileName">
		///user data directory: Inventory.dat, Favorites.dat or the chart's current file name
		///</param>
		///<param name="mruChartTypeID">
		///the chart type ID, see 'IChartView.ChartTypes'
		///</param>
		public void addMRUMenuItem(string mruFileName, int mruChartTypeID)
		{
			// Library charts are stored in the MRU list under their user-data file path, ignoring
			// the name passed in. Design charts keep the name they were given.
			switch ((IChartView.ChartTypes)Enum.Parse(typeof(IChartView.ChartTypes), mruChartTypeID.ToString()))
			{
				case (IChartView.ChartTypes.DesignChart):
					break;

				case (IChartView.ChartTypes.Inventory):
					if (currentModule != null)
					{
						if (currentModule.systemConfig_System != null)
						{
							if (currentModule != null)
							{
								if (currentModule.moduleConfig_Module != null)
								{
									mruFileName = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_Inventory;
								}
							}
						}
					}
					break;

				case (IChartView.ChartTypes.Favorites):
					if (currentModule != null)
					{
						if (currentModule.systemConfig_System != null)
						{
							if (currentModule != null)
							{
								if (currentModule.moduleConfig_Module != null)
								{
									mruFileName = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_Favorites;
								}
							}
						}
					}
					break;

				case (IChartView.ChartTypes.Manufacturers):
					if (currentModule != null)
					{
						if (currentModule.systemConfig_System != null)
						{
							if (currentModule != null)
							{
								if (currentModule.moduleConfig_Module != null)
								{
									mruFileName = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserManufacturersData;
								}
							}
						}
					}
					break;

				case (IChartView.ChartTypes.Brands):
					if (currentModule != null)
					{
						if (currentModule.systemConfig_System != null)
						{
							if (currentModule != null)
							{
								if (currentModule.moduleConfig_Module != null)
								{
									mruFileName = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserBrandsData;
								}
							}
						}
					}
					break;

				case (IChartView.ChartTypes.Threads):
					if (currentModule != null)
					{
						if (currentModule.systemConfig_System != null)
						{
							if (currentModule != null)
							{
								if (currentModule.moduleConfig_Module != null)
								{
									mruFileName = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserThreadsData;
								}
							}
						}
					}
					break;
				case (IChartView.ChartTypes.ThreadSets):
					if (currentModule != null)
					{
						if (currentModule.systemConfig_System != null)
						{
							if (currentModule != null)
							{
								if (currentModule.moduleConfig_Module != null)
								{
									mruFileName = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserThreadSetsData;
								}
							}
						}
					}
					break;
				case (IChartView.ChartTypes.ThreadSetThreads):
					if (currentModule != null)
					{
						if (currentModule.systemConfig_System != null)
						{
							if (currentModule != null)
							{
								if (currentModule.moduleConfig_Module != null)
								{
									mruFileName = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserThreadSetThreadsData;
								}
							}
						}
					}
					break;
				case (IChartView.ChartTypes.Categories):
					if (currentModule != null)
					{
						if (currentModule.systemConfig_System != null)
						{
							if (currentModule != null)
							{
								if (currentModule.moduleConfig_Module != null)
								{
									mruFileName = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserCategoriesData;
								}
							}
						}
					}
					break;
				case (IChartView.ChartTypes.CategoryItems):
					if (currentModule != null)
					{
						if (currentModule.systemConfig_System != null)
						{
							if (currentModule != null)
							{
								if (currentModule.moduleConfig_Module != null)
								{
									mruFileName = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserCategoryItemsData;
								}
							}
						}
					}
					break;
				case (IChartView.ChartTypes.Columns):
					if (currentModule != null)
					{
						if (currentModule.systemConfig_System != null)
						{
							if (currentModule != null)
							{
								if (currentModule.moduleConfig_Module != null)
								{
									mruFileName = currentModule.systemConfig_System.Directory_UserData + currentModule.moduleConfig_Module.File_UserColumnsData;
								}
							}
						}
					}
					break;
			}

			// Registers the final path, the display name the File menu derives from it, and the
			// type ID. Types with no case above, such as MatchingThread, keep the name that was
			// passed in.
			if (fileMenuUtility != null)
			{
				fileMenuUtility.AddMRUMenuItem(mruFileName, fileMenuUtility.GetMRUMenuName(mruFileName), mruChartTypeID);
			}
		}

		/// <summary>
		/// gets the default thread charts directory from the preferences
		/// </summary>
		/// <returns></returns>
		public string GetDefaultDirectory()
		{
			// Reads the preference again on every call, so a directory saved since the last call
			// is picked up.
			string directory = "";

			easyThreads.ConfigDAO.Preference preferences_easyThreads = new easyThreads.ConfigDAO.Preference();
			bool success = preferences_easyThreads.Load();

			directory = preferences_easyThreads.DefaultThreadChartsDirectory;

			preferences_easyThreads = null;

			return directory;
		}

		/// <summary>
		/// used for drag-n-drop to allow the chart control to determine what is being added to the chart
		/// </summary>
		/// <param name="dragID">The unique ID of the object being dragged</param>
		/// <remarks>If the drag ID is set to a negative value, no dobject is being dragged or dropped</remarks>
		public void SetDragIDs(int parentDragID, int dragID)
		{
			// Sends the same IDs to the grid of every open chart, not only the current one.
			if (openChartsManager != null)
			{
				if (openChartsManager.openedCharts != null)
				{
					foreach (IChartView chart in openChartsManager.openedCharts)
					{
						if (chart != null)
						{
							if (chart.currentDatagridView != null)
							{
								chart.currentDatagridView.currentDragID = dragID;
								chart.currentDatagridView.currentParentDragID = parentDragID;
							}
						}
					}
				}
			}
		}

		public DialogResult DisplayMessage(string message, MessageBoxButtons buttons)
		{
			// Shows the message with an empty caption through the overload below.
			string caption = "";
			DialogResult result = DisplayMessage(message, caption, buttons);

			return result;
		}

		public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons buttons)
		{
			// No owner form is passed, so the box is not tied to the MDI parent.
			CommonFormFunctions utility = new CommonFormFunctions();
			DialogResult result = utility.MsgBox(null,
												message,
												caption,
												buttons);
			utility = null;

			return result;
		}

		public bool UpdateInventoryInOpenCharts(DataRow dataRow, bool addToInventory)
		{
			bool success = false;

			// Updates the open charts and then the available-threads list; the returned value
			// reflects only the second call.
			if (openChartsManager != null)
			{
				success = openChartsManager.UpdateInventoryInOpenCharts(dataRow, addToInventory);
				success = openChartsManager.UpdateInventoryInAvailableThreads(dataRow, addToInventory);
			}

			return success;
		}

		/// <summary>
		/// sets the Title and Links DatagridViewFilters with the matching information
		/// </summary>
		/// <param name="moduleItemID">
		/// 
		/// </param>
		/// <returns></returns>
		public bool UpdateAssociationsPanel(int moduleItemID)
		{
			// Reapplies the link filter only when the item ID has changed, but always refreshes
			// buttons, layout and focus. It returns false only when the panel does not exist.
			bool success = false;

			if (availableAssociationsPanel != null)
			{
				if (availableAssociationsPanel.currentLinkView != null)
				{
					if (availableAssociationsPanel.currentLinkView.currentModuleItemID != moduleItemID)
					{
						availableAssociationsPanel.currentLinkView.ApplyFilter(currentModuleID, moduleItemID);	
					}
				}

				availableAssociationsPanel.EnableEditButtons();
				availableAssociationsPanel.Panel_Resize(new object(), new System.EventArgs());
				availableAssociationsPanel.Focus();
				
				success = true;
			}

			return success;
		}

		public bool UpdateInventoryInAvailableThreads(DataRow dataRow, bool addToInventory)
		{
			bool success = false;

			if (openChartsManager != null)
			{
				success = openChartsManager.UpdateInventoryInAvailableThreads(dataRow, addToInventory);
			}

			return success;
		}

		public bool UpdateUnsavedDataInChart(int chartTypeID)
		{
			// Builds a fresh manager for the chart type on each call. It returns false when no
			// manager exists for that type or the threads panel has not been loaded.
			bool success = false;

			IUnsavedDataManager unsavedDataManager = GetUnsavedDataManager(chartTypeID);

			if (unsavedDataManager != null)
			{
				success = unsavedDataManager.UpdateUnsavedDataInChart();
				unsavedDataManager = null;
			}

			return success;
		}

		public bool UpdateUnsavedDataInOpenCharts(int chartTypeID)
		{
			// Same per-call factory use as above, updating every open chart of the type.
			bool success = false;

			IUnsavedDataManager unsavedDataManager = GetUnsavedDataManager(chartTypeID);

			if (unsavedDataManager != null)
			{
				success = unsavedDataManager.UpdateUnsavedDataInOpenCharts();
				unsavedDataManager = null;
			}

			return success;
		}

		public bool UpdateUnsavedDataInOpenCharts(int chartTypeID, int categoryID)
		{
			// Same pattern, with the update limited to the given category.
			bool success = false;

			IUnsavedDataManager unsavedDataManager = GetUnsavedDataManager(chartTypeID);

			if (unsavedDataManager != null)
			{
				success = unsavedDataManager.UpdateUnsavedDataInOpenCharts(categoryID);
				unsavedDataManager = null;
			}

			return success;
		}

		public bool UpdateUnsavedData(int chartTypeID, DataTable dataTable)
		{
			// Same pattern, handing the supplied table to the manager.
			bool success = false;

			IUnsavedDataManager unsavedDataManager = GetUnsavedDataManager(chartTypeID);

			if (unsavedDataManager != null)
			{
				success = unsavedDataManager.UpdateUnsavedData(dataTable);
				unsavedDataManager = null;
			}

			return success;
		}

		public IUnsavedDataManager GetUnsavedDataManager(int chartTypeID)
		{
			// Factory keyed by chart type ID. Every manager gets the chart manager, the status bar
			// and the threads panel's grid, and most also get its info panel. It returns null when
			// the threads panel is not loaded or the ID matches no case.
			IUnsavedDataManager unsavedDataManager = null;

			if (availableThreadsPanelView != null)
			{
				switch (chartTypeID)
				{
					case ((int)IChartView.ChartTypes.DesignChart):
						unsavedDataManager = new DesignChartUnsavedDataManager(openChartsManager,
							suiteStatusBar,
							availableThreadsPanelView.currentDatagridView,
							availableThreadsPanelView.currentInfoPanelView);

						break;

					case ((int)IChartView.ChartTypes.Inventory):
						unsavedDataManager = new InventoryUnsavedDataManager(openChartsManager,
							suiteStatusBar,
							availableThreadsPanelView.currentDatagridView,
							availableThreadsPanelView.currentInfoPanelView);

						break;

					case ((int)IChartView.ChartTypes.Favorites):
						unsavedDataManager = new FavoritesUnsavedDataManager(openChartsManager,
							suiteStatusBar,
							availableThreadsPanelView.currentDatagridView,
							availableThreadsPanelView.currentInfoPanelView);

						break;

					case ((int)IChartView.ChartTypes.Manufacturers):
						// Managers for Manufacturers, Categories, CategoryItems, Columns and
						// MatchingThread are built without the info panel.
						unsavedDataManager = new ManufacturerUnsavedDataManager(openChartsManager,
							suiteStatusBar,
							availableThreadsPanelView.currentDatagridView);

						break;

					case ((int)IChartView.ChartTypes.Brands):
						unsavedDataManager = new BrandUnsavedDataManager(openChartsManager,
							suiteStatusBar,
							availableThreadsPanelView.currentDatagridView,
							availableThreadsPanelView.currentInfoPanelView);

						break;

					case ((int)IChartView.ChartTypes.Threads):
						unsavedDataManager = new ThreadUnsavedDataManager(openChartsManager,
							suiteStatusBar,
							availableThreadsPanelView.currentDatagridView,
							availableThreadsPanelView.currentInfoPanelView);

						break;

					case ((int)IChartView.ChartTypes.ThreadSets):
						unsavedDataManager = new ThreadSetUnsavedDataManager(openChartsManager,
							suiteStatusBar,
							availableThreadsPanelView.currentDatagridView,
							availableThreadsPanelView.currentInfoPanelView);

						break;

					case ((int)IChartView.ChartTypes.ThreadSetThreads):
						unsavedDataManager = new ThreadSetThreadUnsavedDataManager(openChartsManager,
							suiteStatusBar,
							availableThreadsPanelView.currentDatagridView,
							availableThreadsPanelView.currentInfoPanelView);

						break;

					case ((int)IChartView.ChartTypes.Categories):
						unsavedDataManager = new CategoryUnsavedDataManager(openChartsManager,
							suiteStatusBar,
							availableThreadsPanelView.currentDatagridView);

						break;

					case ((int)IChartView.ChartTypes.CategoryItems):
						unsavedDataManager = new CategoryItemUnsavedDataManager(openChartsManager,
							suiteStatusBar,
							availableThreadsPanelView.currentDatagridView);

						break;

					case ((int)IChartView.ChartTypes.Columns):
						unsavedDataManager = new ColumnUnsavedDataManager(openChartsManager,
							suiteStatusBar,
							availableThreadsPanelView.currentDatagridView);

						break;

					case ((int)IChartView.ChartTypes.MatchingThread):
						unsavedDataManager = new MatchingThreadUnsavedDataManager(openChartsManager,
							suiteStatusBar,
							availableThreadsPanelView.currentDatagridView);

						break;

					case ((int)IChartView.ChartTypes.AvailableThreads):
						unsavedDataManager = new AvailableThreadUnsavedDataManager(openChartsManager,
							suiteStatusBar,
							availableThreadsPanelView.currentDatagridView,
							availableThreadsPanelView.currentInfoPanelView);

						break;
				}
			}

			return unsavedDataManager;
		}

		public IChartView GetOpenedChart(IChartView.ChartTypes chartType)
		{
			// Returns the first open chart of the given type in slot order, or null when none is
			// open.
			IChartView openedChart = null;

			if (openChartsManager != null)
			{
				foreach (IChartView chart in openChartsManager.openedCharts)
				{
					if (chart != null)
					{
						if (chart.currentChartType == chartType)
						{
							openedChart = chart;
							break;
						}
					}
				}
			}

			return openedChart;
		}

		public string[] GetFieldNames(IChartView.ChartTypes chartType)
		{
			// Returns five column names in fixed slots: brand ID, thread ID, thread name, color
			// and swatch. Design, inventory, favorites and thread-set-thread charts use their own
			// table's names; every other type falls back to the general threads table.
			string[] fieldNames = new string[5];

			int brandsIDIndex = 0;
			int threadsIDIndex = 1;
			int threadNameIndex = 2;
			int colorTextIndex = 3;
			int swatchTextIndex = 4;

			SystemUserDAO.Threads threads = new SystemUserDAO.Threads();
			SystemUserDAO.DesignChartThreads designThreads = new SystemUserDAO.DesignChartThreads();
			SystemUserDAO.InventoryThreads inventoryThreads = new SystemUserDAO.InventoryThreads();
			SystemUserDAO.FavoriteThreads favoriteThreads = new SystemUserDAO.FavoriteThreads();
			SystemUserDAO.ThreadSetThreads threadSetThreads = new SystemUserDAO.ThreadSetThreads();

			switch (chartType)
			{
				case (IChartView.ChartTypes.DesignChart):
					fieldNames[brandsIDIndex] = designThreads.FIELD_DESIGNCHARTTHREADBRANDID;
					fieldNames[threadsIDIndex] = designThreads.FIELD_DESIGNCHARTTHREADTHREADID;
					fieldNames[threadNameIndex] = designThreads.FIELD_THREADNAME;
					fieldNames[colorTextIndex] = designThreads.FIELD_THREADCOLOR;
					fieldNames[swatchTextIndex] = designThreads.FIELD_THREADSWATCH;
					break;
				case (IChartView.ChartTypes.Inventory):
					fieldNames[brandsIDIndex] = inventoryThreads.FIELD_INVENTORYTHREADBRANDID;
					fieldNames[threadsIDIndex] = inventoryThreads.FIELD_INVENTORYTHREADTHREADID;
					fieldNames[threadNameIndex] = inventoryThreads.FIELD_THREADNAME;
					fieldNames[colorTextIndex] = inventoryThreads.FIELD_THREADCOLOR;
					fieldNames[swatchTextIndex] = inventoryThreads.FIELD_THREADSWATCH;
					break;
				case (IChartView.ChartTypes.Favorites):
					fieldNames[brandsIDIndex] = favoriteThreads.FIELD_FAVORITETHREADBRANDID;
					fieldNames[threadsIDIndex] = favoriteThreads.FIELD_FAVORITETHREADTHREADID;
					fieldNames[threadNameIndex] = favoriteThreads.FIELD_THREADNAME;
					fieldNames[colorTextIndex] = favoriteThreads.FIELD_THREADCOLOR;
					fieldNames[swatchTextIndex] = favoriteThreads.FIELD_THREADSWATCH;
					break;
				case (IChartView.ChartTypes.ThreadSetThreads):
					fieldNames[brandsIDIndex] = threadSetThreads.FIELD_THREADSETTHREADBRANDID;
					fieldNames[threadsIDIndex] = threadSetThreads.FIELD_THREADSETTHREADTHREADID;
					fieldNames[threadNameIndex] = threadSetThreads.FIELD_THREADNAME;
					fieldNames[colorTextIndex] = threadSetThreads.FIELD_THREADCOLOR;
					fieldNames[swatchTextIndex] = threadSetThreads.FIELD_THREADSWATCH;
					break;
				default:
					fieldNames[brandsIDIndex] = threads.FIELD_THREADBRANDID;
					fieldNames[threadsIDIndex] = threads.FIELD_THREADID;
					fieldNames[threadNameIndex] = threads.FIELD_THREADNAME;
					fieldNames[colorTextIndex] = threads.FIELD_THREADCOLOR;
					fieldNames[swatchTextIndex] = threads.FIELD_THREADSWATCH;
					break;
			}

			designThreads = null;
			inventoryThreads = null;
			favoriteThreads = null;
			threadSetThreads = null;

			return fieldNames;
		}

		public DataRow FindDataRow(QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.IDatagridView dataGrid, string idFieldName, int threadid)
		{
			// Returns the first row whose ID column, converted from text to int, equals threadid,
			// or null. A non-numeric or empty value in that column makes Convert.ToInt32 throw
			// FormatException.
			DataRow matchingRow = null;

			if (dataGrid != null)
			{
				if (dataGrid.dataTable != null)
				{
					foreach (DataRow dataRow in dataGrid.dataTable.Rows)
					{
						if (System.Convert.ToInt32(dataRow[idFieldName].ToString()) == threadid)
						{
							matchingRow = dataRow;
							break;
						}
					}
				}
			}

			return matchingRow;
		}

		public DataTable GetDataTable(IChartView chart, string tableName)
		{
			// For a brands chart, the "MANUFACTURER" table comes from the info panel's parent
			// table. Any other name is looked up in the DataSet holding the chart's grid table. It
			// returns null when the chart, grid or named table is missing.
			DataTable currentDataTable = null;

			if (chart != null)
			{
				if (chart.currentChartType == IChartView.ChartTypes.Brands &&
					tableName == "MANUFACTURER")
				{
					if (chart.currentInfoPanelView != null)
					{
						currentDataTable = chart.currentInfoPanelView.parentDataTable;
					}
				}
				else
				{
					if (chart.currentDatagridView != null)
					{
						if (chart.currentDatagridView.dataTable != null)
						{
							if (chart.currentDatagridView.dataTable.DataSet != null)
							{
								if (chart.currentDatagridView.dataTable.DataSet.Tables.Count > 0)
								{
									if (chart.currentDatagridView.dataTable.DataSet.Tables[tableName] != null)
									{
										currentDataTable = chart.currentDatagridView.dataTable.DataSet.Tables[tableName];
									}
								}
							}
						}
					}
				}
			}

			return currentDataTable;
		}

		public DataTable GetInventoryDataTable()
		{
			// The loop does not stop at the first match, so with several inventory charts the last
			// one's table is returned.
			DataTable inventoryDataTable = null;

			if (openChartsManager != null)
			{
				foreach (IChartView chart in openChartsManager.openedCharts)
				{
					if (chart != null)
					{
						if (chart.currentChartType == IChartView.ChartTypes.Inventory)
						{
							if (chart.currentDatagridView != null)
							{
								inventoryDataTable = chart.currentDatagridView.dataTable;
							}
						}
					}
				}
			}

			return inventoryDataTable;
		}

		public bool IsInventoryOpen()
		{
			// Stops at the first open inventory chart it finds.
			bool inventoryIsOpen = false;

			if (openChartsManager != null)
			{
				if (openChartsManager.openedCharts != null)
				{
					foreach (IChartView chart in openChartsManager.openedCharts)
					{
						if (chart != null)
						{
							if (chart.currentChartType == IChartView.ChartTypes.Inventory)
							{
								inventoryIsOpen = true;
								break;
							}
						}
					}
				}
			}

			return inventoryIsOpen;
		}

		public int GetInventoryID()
		{
			// Returns 0 when no inventory chart or info panel exists; like GetInventoryDataTable,
			// the last match wins.
			int inventoryID = 0;

			if (openChartsManager != null)
			{
				if (openChartsManager.openedCharts != null)
				{
					foreach (IChartView chart in openChartsManager.openedCharts)
					{
						if (chart != null)
						{
							if (chart.currentChartType == IChartView.ChartTypes.Inventory)
							{
								if (chart.currentInfoPanelView != null)
								{
									inventoryID = chart.currentInfoPanelView.currentID;
								}
							}
						}
					}
				}
			}

			return inventoryID;
		}

		public void RefreshInventory()
		{
			// Repaints the grid of every open inventory chart.
			if (openChartsManager != null)
			{
				foreach (IChartView chart in openChartsManager.openedCharts)
				{
					if (chart != null)
					{
						if (chart.currentChartType == IChartView.ChartTypes.Inventory)
						{
							if (chart.currentDatagridView != null)
							{
								chart.currentDatagridView.Refresh();
							}
						}
					}
				}
			}
		}

		///<summary>
		///adds the brand name to the brand list of the available threads panel
		///</summary>
		public void AddBrandToAvailableThreads(string brandName)
		{
			// Appends the brand to the combo box without checking whether it is already listed.
			if (availableThreadsPanelView != null)
			{
				if (availableThreadsPanelView.currentInfoPanelView != null)
				{
					if (availableThreadsPanelView.currentInfoPanelView.comboBox != null)
					{
						availableThreadsPanelView.currentInfoPanelView.comboBox.Items.Add(brandName);
					}
				}
			}
		}

		//*** AVAILABLE PANEL METHODS

		/// <summary>
		/// gets the id of the currently selected row in the datagridview of the available thread option panel
		/// </summary>
		/// <returns></returns>
		public int GetAvailablePanelSelectedID()
		{
			// Returns 0 when nothing is selected; otherwise it returns the selected row's ID read
			// through the general threads table's field name.
			int id = 0;

			if (availableThreadsPanelView != null)
			{
				if (availableThreadsPanelView.currentDatagridView != null)
				{
					if (availableThreadsPanelView.currentDatagridView.CurrentDataRow != null)
					{
						DataRow dataRow = availableThreadsPanelView.currentDatagridView.CurrentDataRow;
						if (dataRow != null)
						{
							SystemUserDAO.Threads threads = new SystemUserDAO.Threads();
							id = System.Convert.ToInt32(dataRow[threads.FIELD_THREADID].ToString());
							threads = null;
						}
					}
				}
			}
			return id;
		}

		public void CleanUpTempImages()
		{
			// Same folder that CheckUserDirectories creates; only files named tempImage*.gif are
			// deleted.
			string imageFolderPath = @"C:\temp\";
			string imageFileName = "tempImage";
			string gif = ".gif";

			FileFunctions fileFunctions = new FileFunctions();

			//***** DELETE TEMPORARY IMAGES
			DirectoryInfo directoryInfo = new DirectoryInfo(imageFolderPath);
			if (directoryInfo != null)
			{
				// GetFiles throws DirectoryNotFoundException if the folder is missing, and that
				// exception is not caught here.
				FileInfo[] fileInfos = directoryInfo.GetFiles(imageFileName + "*" + gif);
				foreach (FileInfo fileInfo in fileInfos)
				{
					try
					{
						// Each failed deletion is logged, and the loop moves on to the next file.
						fileInfo.Delete();
					}
					catch(Exception exception)
					{
						errorLogger.LogError(
							MODULENAME,
							"CleanUpTempImages()",
							exception.Message +
							System.Environment.NewLine + "Directory Name: " + imageFolderPath +
							System.Environment.NewLine + "File Name: " + fileInfo.Name,
							exception.StackTrace,
							exception);
					}
				}
			}

			fileFunctions = null;
		}

		public IChartView.ChartTypes GetChartType(int chartTypeID)
		{
			// Enum.Parse on the numeric text returns an enum value even for numbers that no member
			// defines.
			IChartView.ChartTypes chartType = (IChartView.ChartTypes)Enum.Parse(typeof(IChartView.ChartTypes), chartTypeID.ToString());

			return chartType;
		}

		public int GetChartTypeID(IChartView.ChartTypes chartType)
		{
			// Converts through the member name and back, which gives the same integer as a direct
			// cast.
			int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), chartType.ToString());

			return chartTypeID;
		}

		public void InitializeImage(bool makeReallyTransparent)
		{
			// Runs only when image recoloring is on. It rebuilds the current chart's design image
			// and color palette from its thread table through ImageManager and writes both back to
			// the info panel.
			if (ShouldAlterImageColors() == true)
			{
				if (openChartsManager != null)
				{
					if (openChartsManager.currentChartView != null)
					{
						if (openChartsManager.currentChartView.currentInfoPanelView != null)
						{
							DataTable currentDataTable;
							// Uses the info panel's grid table when there is one; otherwise the
							// design chart's thread rows are loaded by ID, chart index and file
							// path.
							if (openChartsManager.currentChartView.currentInfoPanelView.currentDatagridView != null)
							{
								currentDataTable = openChartsManager.currentChartView.currentInfoPanelView.currentDatagridView.dataTable;
							}
							else
							{
								SystemUserDAO.DesignChartThreads designChartThreads_data = new SystemUserDAO.DesignChartThreads();
								currentDataTable = designChartThreads_data.Load(openChartsManager.currentChartView.currentInfoPanelView.currentID,
									openChartsManager.currentChartView.currentInfoPanelView.currentChartIndex,
									openChartsManager.currentChartView.currentInfoPanelView.currentFilePath,
									false);
								designChartThreads_data = null;
							}

							try
							{
								ImageManager imageManager = new ImageManager(
									openChartsManager.currentChartView.currentInfoPanelView.pictureBoxDesignImage.Image,
									openChartsManager.currentChartView.currentInfoPanelView.currentColorPalette,
									currentDataTable,
									currentModule);
								// Passed through to ImageManager before InitializeImage runs.
								imageManager.makeReallyTransparent = makeReallyTransparent;

								openChartsManager.currentChartView.currentInfoPanelView.pictureBoxDesignImage.Image 
									= imageManager.InitializeImage();
								openChartsManager.currentChartView.currentInfoPanelView.currentColorPalette
									= imageManager.currentColorPalette;
								imageManager = null;
							}
							catch (FileNotFoundException exception)
							{
								// A missing component is logged and reported to the user, and then
								// the update instructions page is opened in the default browser.
								errorLogger.LogError(
									MODULENAME,
									"InitializeImage()",
									exception.Message,
									exception.StackTrace,
									exception);

								string updateManuallyWeb = "http://www.organizer-updates.example/HowTo_UpdateManually";
								string messageText = "A component is missing.  To view images, you must run the Update Wizard.  Please see " + updateManuallyWeb + ".";

								DisplayMessage(messageText, MessageBoxButtons.OK);

								Process.Start(updateManuallyWeb);
							}

							catch (Exception exception)
							{
								// Any other error is only logged, and the image keeps its previous
								// state.
								errorLogger.LogError(
									MODULENAME,
									"InitializeImage()",
									exception.Message,
									exception.StackTrace,
									exception);
							}
						}
					}
				}
			}
		}

		public void ChangeCurrentImageColor(int oldRed,
											int oldGreen,
											int oldBlue,
											int newRed,
											int newGreen,
											int newBlue)
		{
			// Runs only when image recoloring is on and the current chart's info panel holds an
			// image. It replaces one RGB color with another, re-centers the picture and stores the
			// updated palette.
			if (ShouldAlterImageColors() == true)
			{
				if (openChartsManager != null)
				{
					if (openChartsManager.currentChartView != null)
					{
						if (openChartsManager.currentChartView.currentInfoPanelView != null)
						{
							if (openChartsManager.currentChartView.currentInfoPanelView.pictureBoxDesignImage != null)
							{
								Image image = openChartsManager.currentChartView.currentInfoPanelView.pictureBoxDesignImage.Image;
								if (image != null)
								{
									// Uses the current chart's own grid table, whereas
									// InitializeImage can fall back to loading rows.
									ImageManager imageManager = new ImageManager(
										openChartsManager.currentChartView.currentInfoPanelView.pictureBoxDesignImage.Image,
										openChartsManager.currentChartView.currentInfoPanelView.currentColorPalette,
										openChartsManager.currentChartView.currentDatagridView.dataTable,
										currentModule);

									openChartsManager.currentChartView.currentInfoPanelView.pictureBoxDesignImage.Image = imageManager.ChangeColor(
										oldRed,
										oldGreen,
										oldBlue,
										newRed,
										newGreen,
										newBlue);

									//...recenter image in ImageBox
									openChartsManager.currentChartView.currentInfoPanelView.SetPictureBounds();
									openChartsManager.currentChartView.currentInfoPanelView.currentColorPalette = imageManager.currentColorPalette;

									imageManager = null;
								}
							}
						}
					}
				}
			}
		}

		public bool ShouldAlterImageColors()
		{

			// The preference is read once and cached, so later changes to it are not seen by this
			// instance.
			if (hasSetAlterImageColors == false)
			{
				//==========================================
				// get system preferences
				//==========================================
				easyThreads.ConfigDAO.Preference preferences_easyThreads = new easyThreads.ConfigDAO.Preference();
				bool success = preferences_easyThreads.Load();

				alterImageColors = preferences_easyThreads.AlterImageColors;

				hasSetAlterImageColors = true;
				preferences_easyThreads = null;
			}
			return alterImageColors;
		}

		public string[] GetVersionAndBuild(int moduleID)
		{

			// Element 0 is the version and element 1 the build; both stay null when no module row
			// is found.
			string[] versionAndBuild = new string[2];

			Modules modules = new Modules();
			DataTable modulesDataTable = modules.Load(currentModuleID);

			if (modulesDataTable != null)
			{
				if (modulesDataTable.Rows.Count > 0)
				{
					versionAndBuild[0] = modulesDataTable.Rows[0][modules.FIELD_MODULEVERSION].ToString();
					versionAndBuild[1] = modulesDataTable.Rows[0][modules.FIELD_MODULEBUILD].ToString();
				}
			}

			return versionAndBuild;
		}

		public bool isNumber(string numberText)
		{
			// True when Convert.ToInt32 accepts the text: "250" passes, while "25px" or a value
			// beyond the Int32 range fails. Convert.ToInt32 returns 0 for a null string, so null
			// counts as a number.
			try
			{
				int number = System.Convert.ToInt32(numberText);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// gets the users datafile path for the current chart type if the current chart's path is blank
		/// </summary>
		/// <param name="currentFilePath"></param>
		/// <param name="currentChartType"></param>
		/// <returns></returns>
		public string GetChartCurrentFilePath(string currentFilePath, string currentChartType)
		{
			// Only a blank path, or one equal to the bare user data directory, is replaced; any
			// other path is returned unchanged.
			if ((currentFilePath == "") ||
				(currentFilePath == GetUserDataDirectory()))
			{
				//************************************
				// EMPTY CHART
				//************************************
				Config_Module_easyThreads config_Module = new Config_Module_easyThreads();
				if (config_System == null)
				{
					config_System = new Config_System();
					config_System.Load();
				}

				config_Module.Load();

				// currentChartType is the enum member name or its number as text; an unknown name
				// makes Enum.Parse throw ArgumentException.
				int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), currentChartType);

				switch (this.GetChartType(chartTypeID))
				{
					case (IChartView.ChartTypes.DesignChart):
						// Design charts have no default data file, so their path becomes empty.
						// Types with no case here keep the path that was passed in.
						currentFilePath = "";
						break;
					case (IChartView.ChartTypes.Inventory):
						currentFilePath = config_System.Directory_UserData + config_Module.File_Inventory;
						break;
					case (IChartView.ChartTypes.Favorites):
						currentFilePath = config_System.Directory_UserData + config_Module.File_Favorites;
						break;
					case (IChartView.ChartTypes.Manufacturers):
						currentFilePath = config_System.Directory_UserData + config_Module.File_UserManufacturersData;
						break;
					case (IChartView.ChartTypes.Brands):
						currentFilePath = config_System.Directory_UserData + config_Module.File_UserBrandsData;
						break;
					case (IChartView.ChartTypes.Threads):
						currentFilePath = config_System.Directory_UserData + config_Module.File_UserThreadsData;
						break;
					case (IChartView.ChartTypes.ThreadSets):
						currentFilePath = config_System.Directory_UserData + config_Module.File_UserThreadSetsData;
						break;
					case (IChartView.ChartTypes.ThreadSetThreads):
						currentFilePath = config_System.Directory_UserData + config_Module.File_UserThreadSetThreadsData;
						break;
					case (IChartView.ChartTypes.Categories):
						currentFilePath = config_System.Directory_UserData + config_Module.File_UserCategoriesData;
						break;
					case (IChartView.ChartTypes.CategoryItems):
						currentFilePath = config_System.Directory_UserData + config_Module.File_UserCategoryItemsData;
						break;
					case (IChartView.ChartTypes.Columns):
						currentFilePath = config_System.Directory_UserData + config_Module.File_UserColumnsData;
						break;
				}
				config_Module = null;
			}
			return currentFilePath;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetUserDataDirectory()
		{
			// Loads the system configuration when it is first needed and keeps it in the field for
			// later calls.
			string userDataDirectory = "";

			if (config_System == null)
			{
				config_System = new Config_System();
				config_System.Load();
			}

			userDataDirectory = config_System.Directory_UserData;

			return userDataDirectory;
		}

		public int GetNextDesignChartID(int currentDesignChartID)
		{
			// The first call seeds the counter from its argument and returns it; later calls
			// ignore the argument and return one more than before. For example, calls with 5, 9
			// and 2 return 5, 6 and 7. Seeding with 0 leaves the counter unseeded, so the next
			// call seeds it again.
			int newDesignChartID = 0;

			if (nextDesignChartID == 0)
			{
				//***************************
				// in case this was never initialized
				//***************************
				nextDesignChartID = currentDesignChartID;
			}
			else
			{
				nextDesignChartID = nextDesignChartID + 1;
			}

			newDesignChartID = nextDesignChartID;

			return newDesignChartID;
		}

		#region Thread Methods

		//*** THREAD PROGRESS
		public bool OpenProgress(int minimum, int maximum, int step, string description)
		{
			// Forwards to the progress form and returns false only if that field has been set to
			// null.
			bool success = false;

			if (threadedProgressView != null)
			{
				threadedProgressView.OpenProgress(minimum, step, maximum, description);
				success = true;
			}

			return success;
		}

		public bool InitializeProgressBar(string description, int minimum, int maximum, int step)
		{
			// Load calls this with a range of 0 to 100 and a step of 10 before the splash appears.
			bool success = false;

			if (threadedProgressView != null)
			{
				threadedProgressView.InitializeProgressBar(description, minimum, maximum, step);
				success = true;
			}

			return success;
		}

		public bool UpdateProgress(string description)
		{
			// Forwards the new description to the progress form.
			bool success = false;

			if (threadedProgressView != null)
			{
				threadedProgressView.UpdateProgress(description);
				success = true;
			}

			return success;
		}

		public bool CloseProgress()
		{
			bool success = false;

			if (threadedProgressView != null)
			{
				threadedProgressView.CloseProgress();
				success = true;
			}

			return success;
		}

		public bool TerminateProgressBar()
		{
			bool success = false;

			if (threadedProgressView != null)
			{
				threadedProgressView.TerminateProgressBar();
				success = true;
			}

			return success;
		}

		//*** THREAD SPLASH 

		public bool ShowSplashScreen(int moduleID)
		{
			// Before showing, the splash gets the current parent together with the module and
			// license tables stored by the constructor.
			bool success = false;
			if (threadedSplashForm != null)
			{
				threadedSplashForm.mdiParent = mdiParent;
				threadedSplashForm.ShowSplashScreen(moduleID, modulesDataTable, licensesDataTable);
				success = true;
			}

			return success;
		}

		public bool UpdateSplashScreen(string description)
		{
			// Updates the splash text; Load calls it before each panel-loading step.
			bool success = false;
			if (threadedSplashForm != null)
			{
				threadedSplashForm.updateSplashScreen(description);
				success = true;
			}

			return success;
		}

		public bool CloseSplashScreen()
		{
			// Closes the splash if one was supplied; nothing in this class closes it.
			bool success = false;
			if (threadedSplashForm != null)
			{
				threadedSplashForm.CloseSplashScreen();
				success = true;
			}

			return success;
		}

		#endregion Threads

		public FormWindowState GetWindowState()
		{
			// Returns Maximized when there is no parent form.
			FormWindowState windowState = FormWindowState.Maximized;
			if (mdiParent != null)
			{
				windowState = mdiParent.WindowState;
			}
			return windowState;
		}

		public int GetCurrentChartIndex()
		{
			// currentIndex also counts empty slots, so the result is the active chart's index in
			// openedCharts. It is 0 when no chart is active, which is the same value as slot 0.
			int returnIndex = 0;
			int currentIndex = 0;
			if (openChartsManager != null)
			{
				foreach (IChartView chart in openChartsManager.openedCharts)
				{
					if (chart != null)
					{
						if (mdiParent != null)
						{
							if (chart == mdiParent.ActiveMdiChild)
							{
								returnIndex = currentIndex;
								break;
							}
						}
					}
					currentIndex++;
				}
			}
			return returnIndex;
		}

		public void SetCurrentChart()
		{
			// Makes the manager's current chart match the active MDI child, except while a
			// matching-threads chart is current; mdiParent is dereferenced without a null check.
			if (openChartsManager != null)
			{
				if (openChartsManager.currentChartView != null)
				{
					if (openChartsManager.currentChartView.currentChartType != IChartView.ChartTypes.MatchingThread)
					{
						if (mdiParent.ActiveMdiChild != openChartsManager.currentChartView)
						{
							int index = GetCurrentChartIndex();
							openChartsManager.SetCurrentChart(index);
						}
					}
				}
			}
		}

		#endregion Functionality Calls
		#endregion Methods
	}
}
