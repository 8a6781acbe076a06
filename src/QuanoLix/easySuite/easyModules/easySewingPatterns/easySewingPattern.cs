/*
 * Acts as the sewing patterns module's MDI child window. The constructor stores the main window,
 * session and tables and builds a ModuleManager. Form_Load then loads config and preferences, the
 * options and associations panels, the open charts manager and the menus in that order, before
 * reopening saved charts. The panel views, the tool bar panel, the charts manager and the menu
 * utilities are held both here and on the module manager, and the menu utilities also on the base
 * class, so each Load step writes every copy. Window events keep the charts manager's current
 * chart in step with the active window and resize the panel views along with their host panels.
 * Most remaining public members are thin forwarders that do nothing when there is no module
 * manager.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.ThreadedSplashView;

using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ModuleController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PanelView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns
{
    /// <summary>
    /// The easySewingPatterns module (id 19): an MDI child of the suite's main window that puts the
    /// available sewing patterns panel in the main window's options panel, the links of the
    /// current item in its associations panel, and the module's menus and tool bar buttons in
    /// its menus, and that opens the module's charts. Most members forward to the module's
    /// ModuleManager.
    /// </summary>
    public partial class easySewingPattern : easyModule
    {
        #region constants
        /// <summary>
        /// Source name passed to every log entry written in this class.
        /// </summary>
        private const string MODULENAME = "easySewingPattern.cs";
        /// <summary>
        /// Written into currentModuleID by the constructor; Form_Load passes it to the config,
        /// preference and version lookups.
        /// </summary>
        private const int MODULEID = 19;
        #endregion

        #region controllers
        public SuiteStatusBar suiteStatusBar;
        /// <summary>
        /// Hides the base field of the same name; LoadMenu_Edit sets this field, the base field and
        /// the manager's field to one handler built over the charts manager.
        /// </summary>
        public new UndoRedoHandler undoRedoHandler;
        /// <summary>
        /// Taken from the module manager by LoadOpenChartsManager. While it is null, the activation
        /// and resize handlers skip all chart work.
        /// </summary>
        public OpenChartsManager openChartsManager;
        #endregion

        #region views
        /// <summary>
        /// Built by LoadOptionPanel and shared with the module manager; after the menus load,
        /// Form_Load gives its tree view the module's context menu.
        /// </summary>
        public AvailableSewingPatternsPanelView availableSewingPatternsPanelView;
        #endregion

        #region data access objects
        /// <summary>
        /// Created in the constructor; the forwarders below still check it for null before each
        /// call.
        /// </summary>
        public ModuleManager moduleManager;

        public DataTable modulesDataTable;
        public DataTable licensesDataTable;
        public DataTable usersDataTable;
        #endregion

        #region properties
        /// <summary>
        /// Each menu field hides the base class field of the same name. Its LoadMenu method assigns
        /// this field, the base field and the module manager's field to the same instance.
        /// </summary>
        public new FileMenu fileMenuUtility;
        public new EditMenu editMenuUtility;
        public new ViewMenu viewMenuUtility;
        public new ToolsMenu toolsMenuUtility;
        public new WindowMenu windowMenuUtility;
        public new HelpMenu helpMenuUtility;

        /// <summary>
        /// A copy of the main window's menu taken at construction; the LoadMenu methods read
        /// mdiParent.Menu directly instead.
        /// </summary>
        public Menu parentMenu;
        /// <summary>
        /// Panel that holds the main window's tool bars. It is found once through the module
        /// manager, and its height is taken off the panel views' heights.
        /// </summary>
        public Panel parentToolBarPanel;
        #endregion

        #region variables
        private ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// Set by StartTimer and read by StopTimer to time part of Form_Load.
        /// </summary>
        private DateTime timerStart;
        #endregion

        #region constructors
        /// <summary>
        /// Wires the module into the MDI parent and hands the session, tables and splash form to a
        /// new ModuleManager. mdiparent must not be null, because its Menu is read at once.
        /// </summary>
        public easySewingPattern(SuiteStatusBar suitestatusbar, Form mdiparent, int currentsessionid, DataTable modulesdatatable, DataTable licensesdatatable, DataTable usersdatatable, ThreadedSplashForm threadedSplashForm)
        {
            InitializeComponent();

            this.suiteStatusBar = suitestatusbar;

            this.mdiParent = mdiparent;
            this.parentMenu = mdiParent.Menu;

            this.currentSessionID = currentsessionid;
            // Fixed to this module's id before the manager is built.
            this.currentModuleID = MODULEID;

            this.modulesDataTable = modulesdatatable;
            this.licensesDataTable = licensesdatatable;
            this.usersDataTable = usersdatatable;

            // The manager receives this module itself along with the same status bar, main window,
            // session, tables and splash form.
            this.moduleManager = new ModuleManager(suitestatusbar, mdiparent, currentsessionid, this, modulesdatatable, licensesdatatable, usersdatatable, threadedSplashForm);
        }
        #endregion

        #region initializecomponent function
        /// <summary>
        /// Designer layout: sets size, icon and task bar flag, and wires Activated, Closing,
        /// MdiChildActivate and Resize to the handlers below.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(easySewingPattern));
            this.SuspendLayout();
            // 
            // easySewingPattern
            // 
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "easySewingPattern";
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
        /// Loads the module: its config and preferences, the options and associations panels, the
        /// charts manager and the menus, then the charts left open last time, and checks the
        /// service agreement and the panels. The splash screen is closed whatever happens.
        /// </summary>
        public override void Form_Load(object sender, EventArgs e)
        {
            // Each step's result overwrites this flag, and no failure ends the sequence.
            bool blnSuccess = false;
            FormWindowState mdiState;

            try
            {
                if (this.moduleManager != null)
                {
                    moduleManager.threadedSplashForm.updateSplashScreen("Loading config ...");

                    blnSuccess = moduleManager.LoadModuleConfig(this.currentModuleID);
                    // The base class's system config is handed to the manager right after the
                    // module config loads.
                    moduleManager.config_System = this.systemConfig_System;

                    moduleManager.threadedSplashForm.updateSplashScreen("Loading preferences ...");

                    blnSuccess = moduleManager.LoadModulePreferences(this.currentModuleID);

                    this.IsMdiContainer = true;

                    // The main window's state is read before the panels load and put back
                    // afterwards; with no main window it falls back to Maximized.
                    mdiState = FormWindowState.Maximized;
                    if (this.mdiParent != null)
                    {
                        mdiState = mdiParent.WindowState;
                    }

                    moduleManager.threadedProgressView.InitializeProgressBar("Loading...", 0, 100, 10);

                    moduleManager.threadedSplashForm.mdiParent = this.mdiParent;
                    // The splash form is given the main window before it is shown with this
                    // module's id and the module and license tables.
                    moduleManager.threadedSplashForm.ShowSplashScreen(this.currentModuleID, this.modulesDataTable, this.licensesDataTable);

                    // Timing starts here and stops after the panel check, so the logged time
                    // covers directories, panels, menus, saved charts and both checks.
                    StartTimer();

                    blnSuccess = moduleManager.CheckUserDirectories();

                    if (this.mdiParent != null)
                    {
                        try
                        {
                            // Any failure to show the main window is caught and dropped, so
                            // loading goes on.
                            mdiParent.Visible = true;
                        }
                        catch (System.Exception error)
                        {
                            string errorMessage = error.Message;
                        }
                    }

                    // The panel, the charts manager and then the menus, which use both.
                    moduleManager.threadedSplashForm.updateSplashScreen("Loading available sewing patterns ... ");
                    // LoadOptionPanel finds the tool bar panel and stores it on the manager.
                    // LoadAssociationsPanel reuses it, and LoadOpenChartsManager copies the
                    // manager's value back here.
                    blnSuccess = LoadOptionPanel();

                    moduleManager.threadedSplashForm.updateSplashScreen("Loading available links ... ");
                    blnSuccess = LoadAssociationsPanel();

                    moduleManager.threadedSplashForm.updateSplashScreen("Loading open charts manager ... ");
                    blnSuccess = LoadOpenChartsManager();

                    moduleManager.threadedSplashForm.updateSplashScreen("Loading menu ...");
                    blnSuccess = LoadMenus();

                    // Enables through the manager directly. LoadMenus has already called this
                    // module's own EnableMenuItems, which copies the mode number across first.
                    moduleManager.EnableMenuItems();

                    if (availableSewingPatternsPanelView != null)
                    {
                        // The tree shares the context menu that LoadMenus has just filled with
                        // every menu utility's context items, so this must follow LoadMenus.
                        availableSewingPatternsPanelView.currentTreeViewView.ContextMenu = this.ContextMenu;
                    }

                    if (this.mdiParent != null)
                    {
                        moduleManager.threadedSplashForm.updateSplashScreen("Setting window state ...");

                        // The state saved before loading is applied to both the main window and
                        // this form.
                        mdiParent.WindowState = mdiState;
                        this.WindowState = mdiState;

                        // Growing the parent by a pixel and back lays the docked panels out again
                        // at the restored window state.
                        mdiParent.Size = new System.Drawing.Size(mdiParent.Width, mdiParent.Height + 1);
                        mdiParent.Size = new System.Drawing.Size(mdiParent.Width, mdiParent.Height - 1);
                    }

                    moduleManager.threadedSplashForm.updateSplashScreen("Loading your charts ... ");
                    blnSuccess = moduleManager.LoadModuleStartOptions();

                    // Closed here, before the options panel is shown and the two checks run; the
                    // finally block closes it again.
                    moduleManager.threadedSplashForm.CloseSplashScreen();

                    // The options panel is made visible only if its index lies within the main
                    // window's controls.
                    int intPanelOptionsIndex = getControlIndex("panelOptions");
                    if ((this.mdiParent != null) && (this.mdiParent.Controls.Count > intPanelOptionsIndex))
                    {
                        mdiParent.Controls[intPanelOptionsIndex].Visible = true;
                    }

                    moduleManager.threadedSplashForm.updateSplashScreen("Checking Service Agreement ... ");
                    blnSuccess = moduleManager.CheckServiceAgreement();

                    moduleManager.threadedSplashForm.updateSplashScreen("Checking Panels ... ");
                    blnSuccess = moduleManager.CheckPanels();

                    StopTimer("Loading Data");

                    // The first two entries are logged as version and build, together with the OS
                    // version, as one info entry.
                    string[] arrVersionBuild = moduleManager.GetVersionAndBuild(this.currentModuleID);

                    this.errorLogger.LogInfo(MODULENAME, "Form_Load()", "System Information", "Version: " + arrVersionBuild[0] + System.Environment.NewLine
                                                                                               + "                Build: " + arrVersionBuild[1] + System.Environment.NewLine
                                                                                               + "                Operating system: " + System.Environment.OSVersion);
                }
            }
            catch (System.Data.DataException error)
            {
                // Data errors are logged and swallowed, so the module keeps whatever loaded before
                // the failure.
                errorLogger.LogError(MODULENAME, "Form_Load()", error.Message, error.StackTrace, error);
            }
            catch (System.Exception error)
            {
                // Any other error is logged and then rethrown once the finally block has run.
                errorLogger.LogError(MODULENAME, "Form_Load()", error.Message, error.StackTrace, error);
                throw;
            }
            finally
            {
                // Runs on success and failure alike. It closes the splash screen if one is still
                // set and drops the manager's reference, so the manager holds no splash form after
                // loading.
                if (this.moduleManager != null)
                {
                    if (this.moduleManager.threadedSplashForm != null)
                    {
                        this.moduleManager.threadedSplashForm.CloseSplashScreen();
                    }

                    this.moduleManager.threadedSplashForm = null;
                }
            }
        }

        /// <summary>
        /// Saves automatically when it is time, brings the chart the main window shows to the
        /// front of the charts manager, and refreshes the info panels' buttons.
        /// </summary>
        public override void Form_Activate(object sender, EventArgs e)
        {
            try
            {
                if (this.openChartsManager != null)
                {
                    if (this.moduleManager != null)
                    {
                        // Auto-save is tried on every activation, but only when a charts manager
                        // exists.
                        moduleManager.AutoSave();
                    }

                    // The opened charts are searched only when the main window's active child
                    // differs from the current chart. Example: openedCharts holds A, null, B, with
                    // B active and A current; index 2 matches, so SetCurrentChart(2) makes B
                    // current.
                    if ((this.openChartsManager.currentChart != null) && (mdiParent != null) && (mdiParent.ActiveMdiChild != null)
                        && (mdiParent.ActiveMdiChild != openChartsManager.currentChart))
                    {
                        for (int index = 0; index < openChartsManager.openedCharts.Length; index++)
                        {
                            if ((openChartsManager.openedCharts[index] != null) && (openChartsManager.openedCharts[index] == mdiParent.ActiveMdiChild))
                            {
                                openChartsManager.SetCurrentChart(index);
                                break;
                            }
                        }
                    }

                    // Runs after the switch, so the buttons match the chart now in front.
                    if ((openChartsManager.currentChart != null) && (openChartsManager.currentChart.currentInfoPanelView != null))
                    {
                        openChartsManager.currentChart.currentInfoPanelView.EnableButtons();
                    }
                }

                // The available panel's info buttons are refreshed even when no charts manager is
                // loaded.
                if ((availableSewingPatternsPanelView != null) && (availableSewingPatternsPanelView.currentInfoPanelView != null))
                {
                    availableSewingPatternsPanelView.currentInfoPanelView.EnableButtons();
                }
            }
            catch (System.Exception error)
            {
                // Logged, then rethrown to the caller.
                errorLogger.LogError(MODULENAME, "Form_Activate()", error.Message, error.StackTrace, error);
                throw;
            }
        }

        public override void Form_Resize(object sender, EventArgs e)
        {
            // Passes this form's resize on to the current chart only; other open charts are not
            // resized here.
            if ((openChartsManager != null) && (openChartsManager.currentChart != null))
            {
                openChartsManager.currentChart.Form_Resize(sender, e);
            }
        }

        /// <summary>
        /// A chart window that becomes active becomes the charts manager's current chart.
        /// </summary>
        public override void Form_MdiChildActivate(object sender, EventArgs e)
        {
            // A sender that is not a chart view leaves the current chart as it was. Either way,
            // the current chart then gets its own Form_Activated call with a plain object as
            // sender.
            IChartView chart = sender as IChartView;

            if ((chart != null) && (openChartsManager != null))
            {
                openChartsManager.currentChart = chart;
            }

            if ((openChartsManager != null) && (openChartsManager.currentChart != null))
            {
                openChartsManager.currentChart.Form_Activated(new object(), new EventArgs());
            }
        }

        /// <summary>
        /// Keeps the available sewing patterns panel as large as the options panel, less the tool
        /// bar panel above it.
        /// </summary>
        public override void panelOptions_Resize(object sender, EventArgs e)
        {
            if ((availableSewingPatternsPanelView != null) && (mdiParent != null))
            {
                // Example: a 250x600 options panel under a 28 pixel tool bar panel gives the view
                // 250x572, and without a tool bar panel the full height is used. The size is
                // assigned only when it changes.
                int intControlIndex = getControlIndex("panelOptions");
                int toolBarHeight = (parentToolBarPanel != null) ? parentToolBarPanel.Height : 0;
                Size sizeNow = new Size(mdiParent.Controls[intControlIndex].Width, mdiParent.Controls[intControlIndex].Height - toolBarHeight);

                if (availableSewingPatternsPanelView.Size != sizeNow)
                {
                    availableSewingPatternsPanelView.Size = sizeNow;
                }
            }
        }

        /// <summary>
        /// Saves the preferences, and the charts left open, when the module closes.
        /// </summary>
        public override void Form_Closing(object sender, CancelEventArgs e)
        {
            // e.Cancel is never set, so closing always goes on; without a manager nothing is
            // saved.
            if (moduleManager != null)
            {
                moduleManager.SetPreferences();
            }
        }
        #endregion

        #region loading
        /// <summary>
        /// Puts the available sewing patterns panel into the main window's options panel.
        /// </summary>
        public override bool LoadOptionPanel()
        {
            bool blnSuccess = false;

            // Without a manager nothing is built and the result is false.
            if (moduleManager == null)
            {
                return blnSuccess;
            }

            // Found once and copied to the manager; LoadOpenChartsManager later reads it back from
            // there.
            if (parentToolBarPanel == null)
            {
                parentToolBarPanel = moduleManager.FindParentToolBarPanel(mdiParent);
                moduleManager.parentToolBarPanel = parentToolBarPanel;
            }

            // A new view is built on each call and replaces the manager's reference.
            availableSewingPatternsPanelView = new AvailableSewingPatternsPanelView(suiteStatusBar, mdiParent, this, parentToolBarPanel);
            moduleManager.availableSewingPatternsPanelView = availableSewingPatternsPanelView;

            int panelOptionsIndex = getControlIndex("panelOptions");
            if ((mdiParent != null) && (panelOptionsIndex < mdiParent.Controls.Count))
            {
                Control panelOptions = mdiParent.Controls[panelOptionsIndex];
                int toolBarHeight = (parentToolBarPanel != null) ? parentToolBarPanel.Height : 0;

                // The view is added to the options panel before loading. It is then sized to the
                // panel's width and its height less the tool bar, floored at 0: a 20 pixel panel
                // under a 28 pixel tool bar gets height 0, not -8.
                panelOptions.Controls.Add(availableSewingPatternsPanelView);
                availableSewingPatternsPanelView.LoadPanel(panelOptions.Width, Math.Max(panelOptions.Height - toolBarHeight, 0));
                // Hooks panelOptions_Resize so later size changes carry through to the view.
                panelOptions.Resize += new EventHandler(this.panelOptions_Resize);
                blnSuccess = true;
            }

            return blnSuccess;
        }

        public override bool LoadOpenChartsManager()
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                // The manager builds the charts manager. This module then takes both it and the
                // tool bar panel from the manager, whatever result the call returns.
                blnSuccess = moduleManager.LoadOpenChartsManager();
                this.openChartsManager = moduleManager.openChartsManager;
                this.parentToolBarPanel = moduleManager.parentToolBarPanel;
            }

            return blnSuccess;
        }

        /// <summary>
        /// Builds the File, Edit, View, Tools, Window and Help menus in that order, each with its
        /// tool bar buttons and context menu items; the chain stops at the first that fails.
        /// </summary>
        protected bool LoadMenus()
        {
            // A fresh context menu is built for this module, and the main window's one is cleared
            // before the menu utilities add their context items.
            this.ContextMenu = new System.Windows.Forms.ContextMenu();
            ClearContextMenu(mdiParent.ContextMenu);

            // The real order is File, Edit, Tools, View, Window, Help. ViewMenu takes the Edit and
            // Tools utilities, WindowMenu takes the File one, and the Edit and Tools tool bars are
            // placed right of the one loaded before them, so reordering breaks those links.
            bool blnSuccess = LoadMenu_File();
            if (blnSuccess)
            {
                blnSuccess = LoadMenu_Edit();
            }
            if (blnSuccess)
            {
                blnSuccess = LoadMenu_Tools();
            }
            if (blnSuccess)
            {
                blnSuccess = LoadMenu_View();
            }
            if (blnSuccess)
            {
                blnSuccess = LoadMenu_Window();
            }
            if (blnSuccess)
            {
                blnSuccess = LoadMenu_Help();
            }

            // The charts manager is given the tool bar panel and this module once the menus exist.
            if (openChartsManager != null)
            {
                openChartsManager.parentToolBarPanel = this.parentToolBarPanel;
                openChartsManager.currentModule = this;
            }

            // This override copies the mode number to the manager before enabling.
            EnableMenuItems();

            RenewMaximizedMenuCopies();

            // Returns the result of the last menu step that ran.
            return blnSuccess;
        }

        /// <summary>
        /// Adds one menu utility's items, buttons and context items to the main window.
        /// </summary>
        private bool addMenu(MenuItem parentMenuItem, ToolBar parentToolBar, MenuItem[] menuItems, ToolBarButton[] toolBarButtons, MenuItem[] contextMenuItems)
        {
            // The three adds run one after another and each result replaces the last, so only the
            // context menu add decides the returned value.
            bool blnSuccess = base.AddMenuItems(parentMenuItem, menuItems);
            blnSuccess = base.AddMenuItems(parentToolBar, toolBarButtons);
            blnSuccess = base.AddMenuItems(this.ContextMenu, contextMenuItems);

            return blnSuccess;
        }

        protected bool LoadMenu_File()
        {
            // The File item is found by its text, ampersand included, and the tool bar by control
            // name. The utility also gets the panel view and charts manager, so those must be
            // loaded first.
            MenuItem parentMenuItem = moduleManager.GetMainMenuItem(mdiParent.Menu as MainMenu, "&File");
            ToolBar parentToolBar = moduleManager.FindToolBar(this.mdiParent, "toolBarFile");

            this.fileMenuUtility = new FileMenu(parentMenuItem, parentToolBar, mdiParent, suiteStatusBar, availableSewingPatternsPanelView, openChartsManager, this);
            this.fileMenuUtility.methodsPreviouslyAppended = this.modulePreviouslyOpened;
            this.fileMenuUtility.CreateMenuItems();
            this.fileMenuUtility.CreateToolBarButtons();
            this.fileMenuUtility.CreateContextMenuItems();

            // The same utility is stored on the base class and on the manager.
            base.fileMenuUtility = this.fileMenuUtility;
            moduleManager.fileMenuUtility = this.fileMenuUtility;

            return addMenu(parentMenuItem, parentToolBar, fileMenuUtility.menuItems, fileMenuUtility.toolBarButtons, fileMenuUtility.contextMenuItems);
        }

        protected bool LoadMenu_Edit()
        {
            MenuItem parentMenuItem = moduleManager.GetMainMenuItem(mdiParent.Menu as MainMenu, "&Edit");
            ToolBar parentToolBar = moduleManager.FindToolBar(this.mdiParent, "toolBarEdit");

            // Created over the charts manager, so it receives null if LoadOpenChartsManager has
            // not run first.
            this.undoRedoHandler = new UndoRedoHandler(openChartsManager);
            base.undoRedoHandler = this.undoRedoHandler;
            moduleManager.undoRedoHandler = this.undoRedoHandler;

            this.editMenuUtility = new EditMenu(parentMenuItem, parentToolBar, openChartsManager, this.undoRedoHandler, this.mdiParent);
            this.editMenuUtility.methodsPreviouslyAppended = this.modulePreviouslyOpened;
            this.editMenuUtility.CreateMenuItems();
            this.editMenuUtility.CreateToolBarButtons();
            this.editMenuUtility.CreateContextMenuItems();

            ToolBar fileToolBar = moduleManager.FindToolBar(this.mdiParent, "toolBarFile");
            if ((fileToolBar != null) && (parentToolBar != null))
            {
                // Puts the Edit tool bar at the top, right after the File tool bar: a File bar at
                // left 0 and 120 wide puts Edit at x 120.
                parentToolBar.Location = new Point(fileToolBar.Left + fileToolBar.Width, 0);
            }

            base.editMenuUtility = this.editMenuUtility;
            moduleManager.editMenuUtility = this.editMenuUtility;

            return addMenu(parentMenuItem, parentToolBar, editMenuUtility.menuItems, editMenuUtility.toolBarButtons, editMenuUtility.contextMenuItems);
        }

        protected bool LoadMenu_Tools()
        {
            MenuItem parentMenuItem = moduleManager.GetMainMenuItem(mdiParent.Menu as MainMenu, "&Tools");
            ToolBar parentToolBar = moduleManager.FindToolBar(this.mdiParent, "toolBarTools");

            if (parentToolBar != null)
            {
                // The Tools tool bar is emptied before the utility creates its buttons.
                ClearToolBar(parentToolBar);
            }

            this.toolsMenuUtility = new ToolsMenu(parentMenuItem, parentToolBar, openChartsManager, availableSewingPatternsPanelView, mdiParent, suiteStatusBar);
            this.toolsMenuUtility.currentModule = this;
            this.toolsMenuUtility.methodsPreviouslyAppended = this.modulePreviouslyOpened;
            this.toolsMenuUtility.CreateMenuItems();
            this.toolsMenuUtility.CreateToolBarButtons();
            this.toolsMenuUtility.CreateContextMenuItems();

            // ClearMenu runs on the Tools item after the utility builds its items and before
            // addMenu adds them.
            ClearMenu(parentMenuItem);

            ToolBar editToolBar = moduleManager.FindToolBar(this.mdiParent, "toolBarEdit");
            if ((parentToolBar != null) && (editToolBar != null))
            {
                // Same placement as Edit: the Tools tool bar starts where the Edit tool bar ends.
                parentToolBar.Location = new Point(editToolBar.Left + editToolBar.Width, 0);
            }

            base.toolsMenuUtility = this.toolsMenuUtility;
            moduleManager.toolsMenuUtility = this.toolsMenuUtility;

            return addMenu(parentMenuItem, parentToolBar, toolsMenuUtility.menuItems, toolsMenuUtility.toolBarButtons, toolsMenuUtility.contextMenuItems);
        }

        protected bool LoadMenu_View()
        {
            MenuItem parentMenuItem = moduleManager.GetMainMenuItem(mdiParent.Menu as MainMenu, "&View");
            ToolBar parentToolBar = moduleManager.FindToolBar(this.mdiParent, "toolBarView");

            // ViewMenu is given the Edit and Tools utilities, so both must be loaded before it.
            this.viewMenuUtility = new ViewMenu(parentMenuItem, parentToolBar, this.mdiParent, openChartsManager, this.editMenuUtility, this.toolsMenuUtility, this);
            this.viewMenuUtility.methodsPreviouslyAppended = this.modulePreviouslyOpened;
            this.viewMenuUtility.CreateMenuItems();
            this.viewMenuUtility.CreateToolBarButtons();
            this.viewMenuUtility.CreateContextMenuItems();

            // Like Tools, the View item is cleared before the new items are added.
            ClearMenu(parentMenuItem);

            base.viewMenuUtility = this.viewMenuUtility;
            moduleManager.viewMenuUtility = this.viewMenuUtility;

            return addMenu(parentMenuItem, parentToolBar, viewMenuUtility.menuItems, viewMenuUtility.toolBarButtons, viewMenuUtility.contextMenuItems);
        }

        protected bool LoadMenu_Window()
        {
            MenuItem parentMenuItem = moduleManager.GetMainMenuItem(mdiParent.Menu as MainMenu, "&Window");
            ToolBar parentToolBar = moduleManager.FindToolBar(this.mdiParent, "toolBarWindow");

            // WindowMenu is given the File utility that LoadMenu_File set.
            this.windowMenuUtility = new WindowMenu(parentMenuItem, parentToolBar, this.fileMenuUtility, openChartsManager, mdiParent);
            this.windowMenuUtility.methodsPreviouslyAppended = this.modulePreviouslyOpened;
            this.windowMenuUtility.CreateMenuItems();
            this.windowMenuUtility.CreateToolBarButtons();
            this.windowMenuUtility.CreateContextMenuItems();

            base.windowMenuUtility = this.windowMenuUtility;
            moduleManager.windowMenuUtility = this.windowMenuUtility;

            return addMenu(parentMenuItem, parentToolBar, windowMenuUtility.menuItems, windowMenuUtility.toolBarButtons, windowMenuUtility.contextMenuItems);
        }

        protected bool LoadMenu_Help()
        {
            MenuItem parentMenuItem = moduleManager.GetMainMenuItem(mdiParent.Menu as MainMenu, "&Help");
            ToolBar parentToolBar = moduleManager.FindToolBar(this.mdiParent, "toolBarHelp");

            // The Help utility receives the modules, licenses and users tables passed in at
            // construction.
            this.helpMenuUtility = new HelpMenu(parentMenuItem, parentToolBar, mdiParent, this, this.modulesDataTable, this.licensesDataTable, this.usersDataTable);
            this.helpMenuUtility.methodsPreviouslyAppended = this.modulePreviouslyOpened;
            this.helpMenuUtility.CreateMenuItems();
            this.helpMenuUtility.CreateToolBarButtons();
            this.helpMenuUtility.CreateContextMenuItems();

            base.helpMenuUtility = this.helpMenuUtility;
            moduleManager.helpMenuUtility = this.helpMenuUtility;

            return addMenu(parentMenuItem, parentToolBar, helpMenuUtility.menuItems, helpMenuUtility.toolBarButtons, helpMenuUtility.contextMenuItems);
        }

        public override bool LoadModuleStartOptions()
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                // Returns false without a manager, as do the other bool forwarders below.
                blnSuccess = moduleManager.LoadModuleStartOptions();
            }

            return blnSuccess;
        }

        public override bool LoadModulePreferences(int moduleID)
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                blnSuccess = moduleManager.LoadModulePreferences(moduleID);
            }

            return blnSuccess;
        }

        public override bool LoadModuleConfig(int moduleID)
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                blnSuccess = moduleManager.LoadModuleConfig(moduleID);
            }

            return blnSuccess;
        }

        private void StartTimer()
        {
            // Local clock time; StopTimer subtracts it from the current time.
            this.timerStart = DateTime.Now;
        }

        private void StopTimer(string timedObject)
        {
            // Logs whole minutes and zero-padded seconds: 125 seconds gives TotalMinutes 2.08,
            // cast to 2, and Seconds 5, logged as 2:05.
            TimeSpan elapsed = DateTime.Now.Subtract(this.timerStart);
            this.errorLogger.LogInfo(MODULENAME, "StopTimer", "", "The elapsed time for " + timedObject + " is : " + (int)elapsed.TotalMinutes + ":" + elapsed.Seconds.ToString("00") + ".");
        }
        #endregion

        #region forwarded to the module manager
        public override void OpenModule(int moduleID, int moduleItemID)
        {
            // Each forwarder in this region does nothing when the module manager is null.
            if (moduleManager != null)
            {
                moduleManager.OpenModule(moduleID, moduleItemID);
            }
        }

        public override void CloseModule()
        {
            if (moduleManager != null)
            {
                moduleManager.CloseModule();
            }
        }

        public override void SetMdiParent(Form mdiparent)
        {
            if (moduleManager != null)
            {
                moduleManager.SetMdiParent(mdiparent);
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
                // The manager turns the control name into an index in the main window's Controls;
                // the Load methods check it against Controls.Count before use.
                index = moduleManager.GetControlIndex(controlName);
            }

            return index;
        }

        public override MenuItem getMenuItem(string menuItemName)
        {
            MenuItem menuItem = null;

            if (moduleManager != null)
            {
                // Null is returned without a manager.
                menuItem = moduleManager.GetMenuItem(menuItemName);
            }

            return menuItem;
        }

        public override void SetCurrentMdiChild(int index)
        {
            if (moduleManager != null)
            {
                moduleManager.SetCurrentMdiChild(index);
            }
        }

        public override void CloseCurrentMdiChild(int index)
        {
            if (moduleManager != null)
            {
                moduleManager.CloseCurrentMdiChild(index);
            }
        }

        public override void CloseCurrentMdiChild(int index, int previousIndex)
        {
            if (moduleManager != null)
            {
                moduleManager.CloseCurrentMdiChild(index, previousIndex);
            }
        }

        public override void ClearOpenedChartsItem(int index)
        {
            if (moduleManager != null)
            {
                moduleManager.ClearOpenedChartsItem(index);
            }
        }

        public override void EnableEditButtons()
        {
            if (moduleManager != null)
            {
                moduleManager.EnableEditButtons();
            }
        }

        public override void EnableMenuItems()
        {
            if (moduleManager != null)
            {
                // The mode number is copied to the manager before each enable call, so the manager
                // works with this module's current mode. Every EnableMenuItems variant below does
                // the same.
                moduleManager.currentModeNumber = this.currentModeNumber;
                moduleManager.EnableMenuItems();
            }
        }

        public override void EnableMenuItems_File()
        {
            if (moduleManager != null)
            {
                moduleManager.currentModeNumber = this.currentModeNumber;
                moduleManager.EnableMenuItems_File();
            }
        }

        /// <summary>
        /// The forms and grids hand their own states on; the module manager applies its rules
        /// (no chart, mode, the dirty parts of the chart in front) over them.
        /// </summary>
        public override void EnableMenuItems_File(bool enableFileClose, bool enableFileSave, bool enableFileSaveAll, bool enableFileSaveAs,
            bool enableFilePrintPreview, bool enableFilePrint, bool enableFileInformation, bool enableFileImport, bool enableFileExport)
        {
            if (moduleManager != null)
            {
                moduleManager.currentModeNumber = this.currentModeNumber;
                // All nine flags pass through unchanged after the mode number is copied.
                moduleManager.EnableMenuItems_File(enableFileClose, enableFileSave, enableFileSaveAll, enableFileSaveAs, enableFilePrintPreview, enableFilePrint, enableFileInformation, enableFileImport, enableFileExport);
            }
        }

        public override void EnableMenuItems_Edit()
        {
            if (moduleManager != null)
            {
                moduleManager.currentModeNumber = this.currentModeNumber;
                moduleManager.EnableMenuItems_Edit();
            }
        }

        public override void EnableMenuItems_View()
        {
            if (moduleManager != null)
            {
                moduleManager.currentModeNumber = this.currentModeNumber;
                moduleManager.EnableMenuItems_View();
            }
        }

        public override void EnableMenuItems_Tools()
        {
            if (moduleManager != null)
            {
                moduleManager.currentModeNumber = this.currentModeNumber;
                moduleManager.EnableMenuItems_Tools();
            }
        }

        public override void EnableMenuItems_Window()
        {
            if (moduleManager != null)
            {
                moduleManager.currentModeNumber = this.currentModeNumber;
                moduleManager.EnableMenuItems_Window();
            }
        }

        public override void EnableMenuItems_Help()
        {
            if (moduleManager != null)
            {
                moduleManager.currentModeNumber = this.currentModeNumber;
                moduleManager.EnableMenuItems_Help();
            }
        }

        public override bool EnableOptionsPanelButtons()
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                blnSuccess = moduleManager.EnableOptionsPanelButtons();
            }

            return blnSuccess;
        }

        public override bool findReplaceEligibleOpenCharts()
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                blnSuccess = moduleManager.FindReplaceEligibleOpenCharts();
            }

            return blnSuccess;
        }

        public override void menuItemFileNew_Click(object sender, System.EventArgs e)
        {
            if (this.fileMenuUtility != null)
            {
                // Goes to the File utility, not the manager, so it does nothing until
                // LoadMenu_File has run.
                this.fileMenuUtility.menuItemFileNew_Click(sender, e);
            }
        }

        public override void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
        {
            if (moduleManager != null)
            {
                // The action type number and both data strings are handed over unchanged.
                moduleManager.AddToUndoRedoList(actionTypeNumber, undoData, redoData);
            }
        }

        public override void addMRUMenuItem(string mruFileName, int mruChartTypeID)
        {
            if (moduleManager != null)
            {
                moduleManager.AddMRUMenuItem(mruFileName, mruChartTypeID);
            }
        }

        /// <summary>
        /// True only when a chart is open, the mouse is over the available sewing patterns panel
        /// and that panel's tree has the focus.
        /// </summary>
        public override bool IsPanelOptionsClick()
        {
            bool blnSuccess = false;

            if ((this.openChartsManager != null) && (this.openChartsManager.currentChart != null) && (this.availableSewingPatternsPanelView != null))
            {
                // The mouse position is turned into the main window's client coordinates and
                // compared with the panel's width, so any point at or left of that width counts: X
                // 180 with a 250 wide panel passes, X 300 fails.
                if (mdiParent.PointToClient(Control.MousePosition).X <= this.availableSewingPatternsPanelView.Width)
                {
                    if (this.availableSewingPatternsPanelView.currentTreeViewView != null)
                    {
                        // Only after the position test does the tree's focus decide the result.
                        blnSuccess = this.availableSewingPatternsPanelView.currentTreeViewView.Focused;
                    }
                }
            }

            return blnSuccess;
        }

        public override string GetDefaultDirectory()
        {
            string defaultDirectory = "";

            if (moduleManager != null)
            {
                // An empty string is returned without a manager.
                defaultDirectory = moduleManager.GetDefaultDirectory();
            }

            return defaultDirectory;
        }

        public override void SetDragIDs(int parentDragID, int dragID)
        {
            if (moduleManager != null)
            {
                moduleManager.SetDragIDs(parentDragID, dragID);
            }
        }

        public override bool UpdateOpenCharts()
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                blnSuccess = moduleManager.UpdateOpenCharts();
            }

            return blnSuccess;
        }

        public override bool CloseDeletedCharts(int sewingPatternID)
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                // The sewing pattern id is passed on unchanged.
                blnSuccess = moduleManager.CloseDeletedCharts(sewingPatternID);
            }

            return blnSuccess;
        }

        public override bool AddToAvailablePanel(int chartTypeID, int id)
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                blnSuccess = moduleManager.AddToAvailablePanel(chartTypeID, id);
            }

            return blnSuccess;
        }

        public override bool AddToAvailablePanel(DataRow dataRow, int chartTypeID, int id)
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                // This overload also hands the DataRow itself to the manager.
                blnSuccess = moduleManager.AddToAvailablePanel(dataRow, chartTypeID, id);
            }

            return blnSuccess;
        }

        public override bool ClearAvailablePanelTables()
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                blnSuccess = moduleManager.ClearAvailablePanelTables();
            }

            return blnSuccess;
        }

        public override bool UpdateAvailablePanel()
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                blnSuccess = moduleManager.UpdateAvailablePanel();
            }

            return blnSuccess;
        }

        public override bool UpdateAvailablePanel(int chartTypeID, int id)
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                blnSuccess = moduleManager.UpdateAvailablePanel(chartTypeID, id);
            }

            return blnSuccess;
        }

        public override bool UpdateAvailablePanel(DataRow dataRow, int chartTypeID, int id)
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                // As with AddToAvailablePanel, the row overload passes the DataRow along with the
                // chart type and id.
                blnSuccess = moduleManager.UpdateAvailablePanel(dataRow, chartTypeID, id);
            }

            return blnSuccess;
        }

        public override bool DeleteFromAvailablePanel(string tableName, int id)
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                // Takes a table name, not a chart type id, to say where the entry is removed from.
                blnSuccess = moduleManager.DeleteFromAvailablePanel(tableName, id);
            }

            return blnSuccess;
        }

        public override bool ExpandTreeNodes(string[] names)
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                // The names array goes to the manager unchanged.
                blnSuccess = moduleManager.ExpandTreeNodes(names);
            }

            return blnSuccess;
        }

        public override bool UpdateAssociationsPanel(int moduleItemID)
        {
            bool blnSuccess = false;

            if (moduleManager != null)
            {
                blnSuccess = moduleManager.UpdateAssociationsPanel(moduleItemID);
            }

            return blnSuccess;
        }

        public override void UpdateTitles(string newTitle)
        {
            if (moduleManager != null)
            {
                moduleManager.UpdateTitles(newTitle);
            }
        }

        public override void OpenChart(int id)
        {
            if (moduleManager != null)
            {
                // The three OpenChart overloads add a chart type id and then a category item id;
                // each goes to the manager overload with the same parameters.
                moduleManager.OpenChart(id);
            }
        }

        public override void OpenChart(int chartTypeID, int id)
        {
            if (moduleManager != null)
            {
                moduleManager.OpenChart(chartTypeID, id);
            }
        }

        public override void OpenChart(int chartTypeID, int id, int categoryItemID)
        {
            if (moduleManager != null)
            {
                moduleManager.OpenChart(chartTypeID, id, categoryItemID);
            }
        }

        public override void CloseCurrentChart()
        {
            if (moduleManager != null)
            {
                // The overloads add the closeChart and then isDeleting flags; the shorter forms
                // call the manager's shorter overloads.
                moduleManager.CloseCurrentChart();
            }
        }

        public override void CloseCurrentChart(bool closeChart)
        {
            if (moduleManager != null)
            {
                moduleManager.CloseCurrentChart(closeChart);
            }
        }

        public override void CloseCurrentChart(bool closeChart, bool isDeleting)
        {
            if (moduleManager != null)
            {
                moduleManager.CloseCurrentChart(closeChart, isDeleting);
            }
        }

        public override void CloseChart(int chartIndex)
        {
            if (moduleManager != null)
            {
                // Charts can be closed by index or by chart type id and title, with the same
                // optional flags as CloseCurrentChart.
                moduleManager.CloseChart(chartIndex);
            }
        }

        public override void CloseChart(int chartIndex, bool closeChart)
        {
            if (moduleManager != null)
            {
                moduleManager.CloseChart(chartIndex, closeChart);
            }
        }

        public override void CloseChart(int chartTypeID, string chartTitle)
        {
            if (moduleManager != null)
            {
                moduleManager.CloseChart(chartTypeID, chartTitle);
            }
        }

        public override void CloseChart(int chartTypeID, string chartTitle, bool closeChart)
        {
            if (moduleManager != null)
            {
                moduleManager.CloseChart(chartTypeID, chartTitle, closeChart);
            }
        }

        public override void CloseChart(int chartTypeID, string chartTitle, bool closeChart, bool isDeleting)
        {
            if (moduleManager != null)
            {
                moduleManager.CloseChart(chartTypeID, chartTitle, closeChart, isDeleting);
            }
        }

        public override void ReloadAvailablePanel()
        {
            if (moduleManager != null)
            {
                moduleManager.ReloadAvailablePanel();
            }
        }

        public override void ReloadCategoryItemsInOpenCharts()
        {
            if (moduleManager != null)
            {
                // Each reload pair has a form with no argument and one taking a DataView; both are
                // passed straight to the manager.
                moduleManager.ReloadCategoryItemsInOpenCharts();
            }
        }

        public override void ReloadCategoryItemsInOpenCharts(DataView currentDataView)
        {
            if (moduleManager != null)
            {
                moduleManager.ReloadCategoryItemsInOpenCharts(currentDataView);
            }
        }

        public override void ReloadKeywordsInOpenCharts()
        {
            if (moduleManager != null)
            {
                moduleManager.ReloadKeywordsInOpenCharts();
            }
        }

        public override void ReloadKeywordsInOpenCharts(DataView currentDataView)
        {
            if (moduleManager != null)
            {
                moduleManager.ReloadKeywordsInOpenCharts(currentDataView);
            }
        }

        public override void ReloadRatingsInOpenCharts()
        {
            if (moduleManager != null)
            {
                moduleManager.ReloadRatingsInOpenCharts();
            }
        }

        public override void ReloadRatingsInOpenCharts(DataView currentDataView)
        {
            if (moduleManager != null)
            {
                moduleManager.ReloadRatingsInOpenCharts(currentDataView);
            }
        }

        public override void ReloadSewingPatternsInOpenCharts()
        {
            if (moduleManager != null)
            {
                moduleManager.ReloadSewingPatternsInOpenCharts();
            }
        }

        public override void ReloadSewingPatternsInOpenCharts(DataView currentDataView)
        {
            if (moduleManager != null)
            {
                moduleManager.ReloadSewingPatternsInOpenCharts(currentDataView);
            }
        }

        public override int GetAvailablePanelSelectedID()
        {
            int id = 0;

            if (moduleManager != null)
            {
                // 0 is returned without a manager.
                id = moduleManager.GetAvailablePanelSelectedID();
            }

            return id;
        }

        public override void setCursor(Cursor cursor, string currentProcessText)
        {
            if (moduleManager != null)
            {
                // The cursor and the process text are passed on together.
                moduleManager.setCursor(cursor, currentProcessText);
            }
        }
        #endregion
    }
}
