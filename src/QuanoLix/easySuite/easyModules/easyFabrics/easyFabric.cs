/*
 * Hosts the fabrics module as an MDI container form. During Form_Load it builds its panels, chart
 * manager, menus and tool bars, and afterwards it forwards requests such as opening, closing and
 * reloading charts to a ModuleManager created in the constructor. Form_Load runs a fixed sequence
 * under a splash screen: config and preferences, user directories, the fabrics and associations
 * panels, the open-charts manager, the menus, the start options, then the service-agreement and
 * panel checks. The panel views, chart manager and menu helpers are shared by reference between
 * this form, the manager and the fabrics panel's module, so the loaders copy their results into
 * the other holders. Window events keep the current chart, its info panel and the File menu in
 * step with whichever MDI child is in front.
 */
using System;
using System.Data;
using System.Drawing; // for Point
using System.Windows.Forms;
using System.ComponentModel;

using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.ThreadedSplashView;

using QuanoLix.easySuite.easyModules.easyFabrics.Controllers;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ModuleController;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.MenuUtility;

using QuanoLix.easySuite.easyModules.easyFabrics.ConfigDAO;
using Preference = QuanoLix.easySuite.easyModules.easyFabrics.ConfigDAO.Preference;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.PanelView;
using QuanoLix.easySuite.Views.PanelView;

namespace QuanoLix.easySuite.easyModules.easyFabrics
{
	/// <summary>
	/// Summary description for Form_easyFabrics.
	/// </summary>
	public class easyFabric : easyModule
	{
		#region constants

		/// <summary>
		/// Tag passed as the source name to every ErrorLogger call in this class, alongside the
		/// calling method's name.
		/// </summary>
		private const string MODULENAME = "easyFabrics.cs";

		#endregion

		#region controllers

        /// <summary>
        /// Status bar handed in by the constructor; besides going to the File and Tools helpers,
        /// its height is subtracted when the associations panel is sized.
        /// </summary>
        public SuiteStatusBar suiteStatusBar ;
        /// <summary>
        /// Created fresh in LoadMenu_Edit around the open-charts manager and given to both EditMenu
        /// and ModuleManager, so the two work through the same handler.
        /// </summary>
        public UndoRedoHandler undoRedoHandler ;
        /// <summary>
        /// Not created here: LoadOpenChartsManager copies it from ModuleManager. LoadMenus and
        /// Form_Load dereference it without a null check, so it must be loaded before them.
        /// </summary>
        public OpenChartsManager openChartsManager ;

		#endregion

		#region views

        /// <summary>
        /// Copied from ModuleManager by LoadOptionPanel; the menu loaders, panelOptions_Resize and
        /// Form_Load's context-menu step read it afterwards.
        /// </summary>
        public AvailableFabricsPanelView availableFabricsPanelView ;
        /// <summary>
        /// Copied from ModuleManager by LoadAssociationsPanel and sized by
        /// panelAssociations_Resize.
        /// </summary>
        public AvailableAssociationsPanelView availableAssociationsPanel ;

        private DateTime timer_AutoSave ;

		#endregion

		#region data access objects

        /// <summary>
        /// Does the module's real work. It is created in the constructor, and the wrappers below
        /// call it only when it is not null, otherwise returning false, 0, an empty string or null.
        /// </summary>
        public ModuleManager moduleManager ;

        /// <summary>
        /// These three tables come from the constructor and go on to ModuleManager and HelpMenu;
        /// the modules and licenses tables also go to the splash screen.
        /// </summary>
        public DataTable modulesDataTable ;
        public DataTable licensesDataTable ;
        public DataTable usersDataTable ;
		
		#endregion

		#region properties

        /// <summary>
        /// Built by the LoadMenu_ methods. Each helper creates its own menu items, tool bar buttons
        /// and context menu items, which are then merged into the main window and this form's
        /// context menu.
        /// </summary>
        public FileMenu fileMenuUtility ;
        public EditMenu editMenuUtility ;
        public ViewMenu viewMenuUtility ;
        public ToolsMenu toolsMenuUtility ;
        public WindowMenu windowMenuUtility ;
        public HelpMenu helpMenuUtility ;

        /// <summary>
        /// Main window's menu, captured in the constructor; the loaders look up top-level items
        /// such as "&amp;File" through mdiParent.Menu instead.
        /// </summary>
        public Menu parentMenu ;
         
        public ToolBar parentToolBar ;
        /// <summary>
        /// Panel holding the main window's tool bars, copied from ModuleManager in
        /// LoadOpenChartsManager. Its height is subtracted from both side panels when they are
        /// resized, so it must be set before either resize handler runs.
        /// </summary>
        public Panel parentToolBarPanel ;

		#endregion

		#region variables

        private ErrorLogger errorLogger = new ErrorLogger() ;

        /// <summary>
        /// Start of the span that StopTimer reports; set by StartTimer in Form_Load.
        /// </summary>
        private DateTime timerStart ;

		#endregion

		#region constructors
        /// <summary>
        /// InitializeComponent runs first, so the Activated, Closing, MdiChildActivate and Resize
        /// handlers are hooked before anything else. mdiparent must not be null, because its Menu
        /// is read straight away. The ModuleManager gets this form as its module plus every
        /// argument, including the splash form that Form_Load later drives through it.
        /// </summary>
        public easyFabric( SuiteStatusBar suitestatusbar, Form mdiparent, int currentsessionid, DataTable modulesdatatable, DataTable licensesdatatable, DataTable usersdatatable, ThreadedSplashForm threadedSplashForm )
        {
            InitializeComponent() ;

            this.suiteStatusBar = suitestatusbar ;

            this.mdiParent = mdiparent ;
            this.parentMenu = mdiParent.Menu ;

            this.currentSessionID = currentsessionid ;
            // Fixes this module's identity; Form_Load passes it to the config, preference, splash
            // and version look-ups.
            this.currentModuleID = (int)ModuleEnum.easyFabrics ;

            this.modulesDataTable = modulesdatatable ;
            this.licensesDataTable = licensesdatatable ;
            this.usersDataTable = usersdatatable ;

            this.moduleManager = new ModuleManager( suitestatusbar, mdiparent, currentsessionid, this, modulesdatatable, licensesdatatable, usersdatatable, threadedSplashForm ) ;
        }
		#endregion

		#region initializecomponent function

        /// <summary>
        /// Sets size, icon and name, keeps the form off the task bar, and wires four window events
        /// to the handlers below, with layout suspended while it does so.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(easyFabric));
            this.SuspendLayout();
            // 
            // easyFabrics
            // 
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "easyFabric";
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
		/// Handles the loading of the form ( easyFabrics ).
		/// </summary>
		/// <param name="sender">Object - The calling object.</param>
		/// <param name="e">EventArgs - The event arguments.</param>
        public override void Form_Load( object sender, EventArgs e )
		{
            // Each loader's result is stored here but never stops the sequence, so every later
            // step runs whatever the earlier ones returned.
            bool blnSuccess = false ;

            System.Windows.Forms.FormWindowState mdiState ;

            try
            {
                // Without a manager the whole load is skipped, but the finally block still runs.
                if ( this.moduleManager != null )
                {
                    // Status text goes to the splash form before ShowSplashScreen is called
                    // further down.
                    moduleManager.threadedSplashForm.updateSplashScreen("Loading config ...");

                    // The module config is loaded first, then the system config is handed to the
                    // manager, then preferences are loaded.
                    blnSuccess = moduleManager.LoadModuleConfig( this.currentModuleID ) ;
                    moduleManager.config_System = this.systemConfig_System ;

                    moduleManager.threadedSplashForm.updateSplashScreen("Loading preferences ...");

                    blnSuccess = moduleManager.LoadModulePreferences( this.currentModuleID ) ;

                    // Needed before any child form can use this form as its MdiParent, and that is
                    // what makes the MdiChildActivate handler fire.
                    this.IsMdiContainer = true;

                    // Maximized is the fallback. When there is a main window, its current state is
                    // captured here, before the splash screen and loading, and restored near the
                    // end.
                    mdiState = FormWindowState.Maximized ;

                    if ( this.mdiParent != null )
                    {
                        mdiState = mdiParent.WindowState ;
                    }

                    // Sets up the progress bar with a range of 0 to 100.
                    moduleManager.threadedProgressView.InitializeProgressBar( "Loading...", 0, 100, 10 );

                    // The splash form is given the main window before it is shown.
                    moduleManager.threadedSplashForm.mdiParent = this.mdiParent ;
                    moduleManager.threadedSplashForm.ShowSplashScreen( this.currentModuleID, this.modulesDataTable, this.licensesDataTable );

                    // Timing starts once the splash screen is up and stops after CheckPanels, so
                    // the logged "Loading Data" time covers directories, panels, menus, start
                    // options and both checks.
                    StartTimer() ;

                    // Start a timer for the auto saving of data ...
                    timer_AutoSave = DateTime.Now;

                    // Checked after the splash appears and before any panel loads.
                    blnSuccess = moduleManager.CheckUserDirectories() ;

                    if ( this.mdiParent != null )
                    {
                        try
                        {
                            // Makes the main window visible before the panels and menus are built
                            // into it.
                            mdiParent.Visible = true ;
                        }
                        catch ( System.Exception error )
                        {
                            string errorMessage = error.Message ;
                            string errorStackTrace = error.StackTrace ;
                        }
                    }

                    // Populate the available categories and category items panel ....
                    moduleManager.threadedSplashForm.updateSplashScreen("Loading available fabrics ... ");

                    // Order matters here. LoadOptionPanel and LoadOpenChartsManager fill
                    // availableFabricsPanelView, openChartsManager and parentToolBarPanel, and
                    // LoadMenus and the context-menu step dereference these without null checks.
                    blnSuccess = LoadOptionPanel() ;

                    // Populate the associated patterns panel ....
                    moduleManager.threadedSplashForm.updateSplashScreen("Loading available links ... ");

                    blnSuccess = LoadAssociationsPanel() ;

                    moduleManager.threadedSplashForm.updateSplashScreen("Loading open charts manager ... ");

                    blnSuccess = LoadOpenChartsManager() ;

                    moduleManager.threadedSplashForm.updateSplashScreen("Loading menu ...");

                    // Menus are built only once both panels and the charts manager exist, because
                    // the helpers take them as constructor arguments.
                    blnSuccess = LoadMenus() ;

                    // LoadOpenChartsManager copied moduleManager.openChartsManager into this
                    // field, so these two lines normally reach the same manager; setting both
                    // means either reference sees the View helper.
                    openChartsManager.currentModule.viewMenuUtility = this.viewMenuUtility ;

                    moduleManager.openChartsManager.currentModule.viewMenuUtility = this.viewMenuUtility ;

                    // Calls the manager's enable pass directly, without first copying
                    // currentModeNumber the way this class's EnableMenuItems wrapper does;
                    // LoadMenus has already run that wrapper.
                    moduleManager.EnableMenuItems() ;

                    // I have added a context menu to the tree view, because if I add an item to the tool bar,
                    // the tool bar becomes bigger, and all the items in the tool bar get resized - the tool bar
                    // button images stay the same size, but the buttons get wider].
                    availableFabricsPanelView.currentTreeViewView.ContextMenu = this.ContextMenu ;

                    if ( this.mdiParent != null )
                    {
                        moduleManager.threadedSplashForm.updateSplashScreen("Setting window state ...");

                        // Restores the state captured before loading to both the main window and
                        // this form.
                        mdiParent.WindowState = mdiState ;
                        this.WindowState = mdiState ;

                        // Growing the main window by one pixel and shrinking it back leaves its
                        // size unchanged, but it raises two size changes, so Resize handlers and
                        // docked layout run again after the state change.
                        mdiParent.Size = new System.Drawing.Size( mdiParent.Width, mdiParent.Height + 1 ) ;
                        mdiParent.Size = new System.Drawing.Size( mdiParent.Width, mdiParent.Height - 1 ) ;
                    }

				    // Open last opened charts ....
                    moduleManager.threadedSplashForm.updateSplashScreen("Loading your charts ... ");

                    // Opens the charts stored as start options. This calls the manager directly
                    // and has the same effect as this class's LoadModuleStartOptions wrapper.
                    blnSuccess = moduleManager.LoadModuleStartOptions() ;

                    // The splash screen is closed here on success and again in finally, which also
                    // covers exits by exception.
                    moduleManager.threadedSplashForm.CloseSplashScreen() ;

                    // getControlIndex returns 0 when there is no manager, so the Count checks
                    // below keep the index inside the main window's controls.
                    int intPanelOptionsIndex = getControlIndex( "panelOptions" ) ;

                    if ( this.mdiParent != null )
                    {
                        // Shows the panel only when the index exists; for example, with 3 controls
                        // an index of 3 is skipped.
                        if ( this.mdiParent.Controls.Count > intPanelOptionsIndex )
                        {
                            mdiParent.Controls[intPanelOptionsIndex].Visible = true ;
                        }
                    }

                    // This form's SetMdiParent forwards only to the manager, so the manager's main
                    // window can differ from this form's; each one gets its panel shown.
                    if ( moduleManager.mdiParent != null )
                    {
                        if ( moduleManager.mdiParent.Controls.Count > intPanelOptionsIndex )
                        {
                            moduleManager.mdiParent.Controls[intPanelOptionsIndex].Visible = true ;
                        }
                    }

                    // Make sure the client has a valid service agreement in terms with this version of the software
                    moduleManager.threadedSplashForm.updateSplashScreen("Checking Service Agreement ... ");

                    blnSuccess = moduleManager.CheckServiceAgreement() ;

                    // Make sure the panels weren't moved off the screen for some odd reason ..
                    moduleManager.threadedSplashForm.updateSplashScreen("Checking Panels ... ");

                    blnSuccess = moduleManager.CheckPanels() ;

                    StopTimer( "Loading Data" ) ;

                    #region log information about the user

                    string[] arrVersionBuild = new string[2] ;
                    // The array from GetVersionAndBuild replaces the two-slot one; index 0 is
                    // logged as the version and index 1 as the build.
                    arrVersionBuild = moduleManager.GetVersionAndBuild( this.currentModuleID ) ;

                    this.errorLogger.LogInfo( MODULENAME, "Form_Load()", "System Information", "Version: " + arrVersionBuild[0] + System.Environment.NewLine
                                                                                               + "                Build: " + arrVersionBuild[1] + System.Environment.NewLine
                                                                                               + "                Operating system: " + System.Environment.OSVersion ) ;
                    #endregion
                }
            }
            catch ( System.Data.DataException error )
            {
                // A DataException is logged and swallowed, so a data error leaves the module open
                // with whatever had loaded; any other exception is logged and rethrown.
                errorLogger.LogError( MODULENAME, "Form_Load()", error.Message, error.StackTrace, error ) ;
            }
            catch ( System.Exception error )
            {
                errorLogger.LogError( MODULENAME, "Form_Load()", error.Message, error.StackTrace, error ) ;
                throw ;
            }
            finally
            {
                // Runs on success and failure alike. It closes the splash screen if one remains,
                // then clears the manager's reference to it, so later code sees null there.
                if ( this.moduleManager != null )
                {
                    if ( this.moduleManager.threadedSplashForm != null )
                    {
                        this.moduleManager.threadedSplashForm.CloseSplashScreen();
                    }

                    this.moduleManager.threadedSplashForm = null;
                }
            }
        }

		/// <summary>
		/// Handles the form activation ( easyFabrics ).
		/// </summary>
		/// <param name="sender">Object - The calling object.</param>
		/// <param name="e">EventArgs - The event arguments.</param>
        public override void Form_Activate(object sender, EventArgs e)
        {
            try
            {
                int intIndex = 0 ;
                int index = 0 ;

                IChartView chartView ;

                // Runs only when there is a chart manager. Every activation first triggers the
                // manager's AutoSave, then makes the current chart match the MDI child that is
                // really in front.
                if ( this.openChartsManager != null )
                {
                    if ( this.moduleManager != null )
                    {
                        moduleManager.AutoSave() ;
                    }

                    intIndex = 0;

                        if ( this.openChartsManager.currentChart != null )
                        {
                            // The ActiveMdiChild property is recalculated on an Activate event. So if you want the
                            // absolute latest value while in the event handler of an Activate, use mdiParent.ActiveMdiChild.
                            if ( mdiParent != null )
                            {
                                if ( mdiParent.ActiveMdiChild != null )
                                {
                                    if ( mdiParent.ActiveMdiChild != openChartsManager.currentChart )
                                    {
                                        // Searches openedCharts for the active child and skips
                                        // null slots; with [A, null, B] and B in front, intIndex
                                        // becomes 2. If no slot matches, intIndex stays 0 and
                                        // chart 0 becomes current.
                                        for ( index=0; index<openChartsManager.openedCharts.Length; index++ )
                                        {
                                            chartView = openChartsManager.openedCharts[index];
                                            if ( chartView != null )
                                            {
                                                if ( chartView == mdiParent.ActiveMdiChild )
                                                {
                                                    intIndex = index;
                                                    break ;
                                                }
                                            }
                                        }

                                        openChartsManager.SetCurrentChart(intIndex);
                                    }
                                }
                            }

                            // Re-reads currentChart because SetCurrentChart above may have changed
                            // it. The chart's info panel enables its buttons before it handles the
                            // activation.
                            if ( openChartsManager != null )
                            {
                                if ( openChartsManager.currentChart != null )
                                {
                                    if ( openChartsManager.currentChart.currentInfoPanelView != null )
                                    {
                                        openChartsManager.currentChart.currentInfoPanelView.EnableButtons() ;
                                        openChartsManager.currentChart.currentInfoPanelView.Form_Activated( sender, e ) ;
                                    }
                                }
                            }
                        }
                }

                // The fabrics panel's info panel gets the activation too; it handles the
                // activation first and then enables its buttons, the reverse of the chart's order.
                if ( availableFabricsPanelView != null )
                {
                    if ( availableFabricsPanelView.currentInfoPanelView != null )
                    {
                        availableFabricsPanelView.currentInfoPanelView.Form_Activated( sender, e ) ;
                        availableFabricsPanelView.currentInfoPanelView.EnableButtons() ;
                    }
                }

                // The panel's Form_Activated hands its own dirty flag to File > Save: the chart in front sets the File
                // menu again, Save lit while its form (or chart) holds changes.
                EnableMenuItems_File() ;
            }
            catch ( System.Exception error )
            {
                // Logged, then rethrown to whoever raised the activation.
                errorLogger.LogError( MODULENAME, "Form_Activate()", error.Message, error.StackTrace, error ) ;
                throw ;
            }
        }

		/// <summary>
		/// Handles the form resizing ( easyFabrics ).
		/// </summary>
		/// <param name="sender">Object - The calling object.</param>
		/// <param name="e">EventArgs - The event arguments.</param>
        public override void Form_Resize(object sender, EventArgs e)
        {
            try
            {
                // Only the current chart is told of the resize; the other open charts are not.
                if ( openChartsManager != null && openChartsManager.currentChart != null )
                {
                    openChartsManager.currentChart.Form_Resize( sender, e ) ;
                }
            }
            catch ( System.Exception error )
            {
                errorLogger.LogError( MODULENAME, "Form_Resize()", error.Message, error.StackTrace, error ) ;
                throw ;
            }
        }

        /// <summary>
        /// Records the chart that just became active in both chart managers. It then tells the
        /// current chart it was activated, using a new dummy sender and empty arguments, even when
        /// the activated child was not a chart.
        /// </summary>
        public override void Form_MdiChildActivate(object sender, EventArgs e)
        {
            // Type.GetType with a namespace-qualified name looks only in this assembly and the
            // core library and returns null if the type is not found, in which case nothing is
            // updated. The comparison is on the exact runtime type, so subclasses do not match.
            if ( sender.GetType() == Type.GetType( "QuanoLix.easySuite.easyModules.easyFabrics.Controllers.Chart" ) )
            {
                if ( openChartsManager != null )
                {
                    openChartsManager.currentChart = (IChartView)sender ;
                }

                if ( moduleManager != null && moduleManager.openChartsManager != null )
                {
                    moduleManager.openChartsManager.currentChart = (IChartView)sender ;
                }
            }

            if ( openChartsManager != null && openChartsManager.currentChart != null )
            {
                openChartsManager.currentChart.Form_Activated( new object(), new EventArgs() ) ;
            }
        }
        
        /// <summary>
        /// Fits the fabrics panel to the main window's panelOptions control, minus the tool bar
        /// panel's height; for example, a 250x700 panelOptions with a 40-pixel tool bar panel gives
        /// 250x660. It needs mdiParent and parentToolBarPanel to be set, and it assigns only when
        /// the size differs, so the panel is not resized when nothing changed.
        /// </summary>
        public override void panelOptions_Resize(object sender, EventArgs e)
        {
            int intControlIndex ;
            Size sizeNow ;

            if ( availableFabricsPanelView != null )
            {
                intControlIndex = getControlIndex( "panelOptions" ) ;
                sizeNow = new System.Drawing.Size( mdiParent.Controls[intControlIndex].Width, mdiParent.Controls[intControlIndex].Height - parentToolBarPanel.Height ) ;

                if ( availableFabricsPanelView.Size != sizeNow )
                {
                    availableFabricsPanelView.Size = sizeNow ;
                }
            }
        }

        /// <summary>
        /// Handles the associations panel resize event.
        /// </summary>
        /// <param name="sender">Object - The calling object.</param>
        /// <param name="e">EventArgs - The event arguments.</param>
        public override void panelAssociations_Resize(object sender, EventArgs e)
        {
            // Works like panelOptions_Resize, but the status bar height is taken off as well: 700
            // high, with a 40-pixel tool bar panel and a 22-pixel status bar, gives 638.
            int intControlIndex ;
            Size sizeNow ;

            if ( availableAssociationsPanel != null )
            {
                intControlIndex = getControlIndex( "panelAssociations" ) ;
                sizeNow = new System.Drawing.Size( mdiParent.Controls[intControlIndex].Width, mdiParent.Controls[intControlIndex].Height - parentToolBarPanel.Height - suiteStatusBar.Height ) ;

                if ( availableAssociationsPanel.Size != sizeNow )
                {
                    availableAssociationsPanel.Size = sizeNow ;
                }
            }
        }
		#endregion

		#region event functions

        /// <summary>
        /// Method to do something when the easySuite form closes.
        /// </summary>
        /// <param name="e">CancelEventArgs</param>
        public override void Form_Closing(object sender, CancelEventArgs e)
        {
            // Saves preferences through the manager. OnClosing also calls SetPreferences before
            // raising Closing, and raising Closing runs this handler, so one close saves twice.
            if ( moduleManager != null )
            {
                moduleManager.SetPreferences() ;
            }
        }
		#endregion

		#region public methods

        /// <summary>
        /// Like the wrappers below, a thin pass-through that does nothing when the constructor's
        /// manager is missing.
        /// </summary>
        public override void OpenModule( int moduleID, int moduleItemID )
        {
            if ( moduleManager != null )
            {
                moduleManager.OpenModule( moduleID, moduleItemID ) ;
            }
        }

        public override void CloseModule()
        {
            if ( moduleManager != null )
            {
                moduleManager.CloseModule() ;
            }
        }

        /// <summary>
        /// Builds a new context menu for this form, clears the main window's, then loads the six
        /// menus in File, Edit, View, Tools, Window, Help order and stops at the first that reports
        /// failure. The tool bar panel and module wiring, the enable pass and
        /// RenewMaximizedMenuCopies still run after such a stop. Each loader's result is its last
        /// AddMenuItems call, the context-menu one.
        /// </summary>
        protected bool LoadMenus()
        {
            // By default create a context menu ...
            // Context menus in general should only contain items likely to be used by beginners.
            // The purpose of the easySuite context menu is to give icons (from the easySuite side)
            // for common actions, and make the correct actions enabled.
            this.ContextMenu = new System.Windows.Forms.ContextMenu() ;

            // mdiParent must be set here, since its context menu is read without a check.
            ClearContextMenu( mdiParent.ContextMenu ) ;

            bool blnSuccess = LoadMenu_File() ;

            if ( blnSuccess )
            {
                blnSuccess = LoadMenu_Edit() ;
            }

            if ( blnSuccess )
            {
                blnSuccess = LoadMenu_View() ;
            }

            if ( blnSuccess )
            {
                blnSuccess = LoadMenu_Tools() ;
            }

            if ( blnSuccess )
            {
                blnSuccess = LoadMenu_Window() ;
            }

            if ( blnSuccess )
            {
                blnSuccess = LoadMenu_Help() ;
            }

            // Gives the charts manager and the fabrics panel the tool bar panel, and the charts
            // manager this module, on both this form's references and the manager's.
            openChartsManager.parentToolBarPanel = this.parentToolBarPanel ;
            openChartsManager.currentModule = this ;

            availableFabricsPanelView.parentToolBarPanel = this.parentToolBarPanel ;

            if ( moduleManager != null )
            {
                moduleManager.openChartsManager.parentToolBarPanel = this.parentToolBarPanel ;
                moduleManager.openChartsManager.currentModule = this ;

                moduleManager.availableFabricsPanelView.parentToolBarPanel = this.parentToolBarPanel ;
            }

            // The enable pass comes after all six menus have been merged, so it can reach every
            // item they added.
            EnableMenuItems() ;

            RenewMaximizedMenuCopies() ;

            return blnSuccess ;
        }

		#endregion

        #region LoadMenu_?

        /// <summary>
        /// Finds the main window's "&amp;File" item and File tool bar through the manager, builds a
        /// FileMenu around them, and merges its items into the menu, the tool bar and this form's
        /// context menu. The helper is then shared with the fabrics panel's module and the manager.
        /// With no manager, both parents are null.
        /// </summary>
        protected bool LoadMenu_File( )
        {
            bool blnSuccess = false ;

            MenuItem parentMenuItem = null ;
            System.Windows.Forms.ToolBar parentToolBar = null ;

            if ( moduleManager != null )
            {
                parentMenuItem = moduleManager.GetMainMenuItem( mdiParent.Menu, "&File" ) ;
                parentToolBar = moduleManager.FindToolBar( this.mdiParent, "toolBarFile" ) ;
            }

            this.fileMenuUtility = new FileMenu( parentMenuItem, parentToolBar, mdiParent, suiteStatusBar, availableFabricsPanelView, openChartsManager, this ) ;
            // Set before the three Create calls, so the helper has the flag while it builds its
            // items.
            this.fileMenuUtility.methodsPreviouslyAppended = this.modulePreviouslyOpened;
            this.fileMenuUtility.CreateMenuItems();
            this.fileMenuUtility.CreateToolBarButtons();
            this.fileMenuUtility.CreateContextMenuItems();

            if ( this.fileMenuUtility != null )
            {
                // The three calls overwrite blnSuccess in turn, so the value returned is the
                // context-menu result alone.
                blnSuccess = base.AddMenuItems( parentMenuItem, this.fileMenuUtility.menuItems ) ;
                blnSuccess = base.AddMenuItems( parentToolBar, this.fileMenuUtility.toolBarButtons ) ;
                blnSuccess = base.AddMenuItems( this.ContextMenu, this.fileMenuUtility.contextMenuItems ) ;
            }

            if ( availableFabricsPanelView != null )
            {
                if ( availableFabricsPanelView.currentModule != null )
                {
                    availableFabricsPanelView.currentModule.fileMenuUtility = this.fileMenuUtility ;
                }
            }

            if ( moduleManager != null )
            {
                moduleManager.fileMenuUtility = this.fileMenuUtility ;
            }

            return blnSuccess ;
        }

        /// <summary>
        /// Builds a new UndoRedoHandler on the open-charts manager each time it runs, then the Edit
        /// helper around it. It places the Edit tool bar just right of the File tool bar: File at
        /// Left 0 and Width 120 puts Edit at x 120, y 0.
        /// </summary>
        protected bool LoadMenu_Edit( )
        {
            bool blnSuccess = false ;

            MenuItem parentMenuItem = null ;
            System.Windows.Forms.ToolBar parentToolBar = null, fileToolBar = null ;

            if ( moduleManager != null )
            {
                parentMenuItem = moduleManager.GetMainMenuItem( mdiParent.Menu, "&Edit" ) ;
                parentToolBar = moduleManager.FindToolBar( this.mdiParent, "toolBarEdit" ) ;
            }

            this.undoRedoHandler = new UndoRedoHandler( openChartsManager ) ;
            this.editMenuUtility = new EditMenu( parentMenuItem, parentToolBar, openChartsManager, this.undoRedoHandler, this.mdiParent ) ;
            this.editMenuUtility.methodsPreviouslyAppended = this.modulePreviouslyOpened;
            this.editMenuUtility.CreateMenuItems();
            this.editMenuUtility.CreateToolBarButtons();
            this.editMenuUtility.CreateContextMenuItems();

            if ( this.editMenuUtility != null )
            {
                blnSuccess = base.AddMenuItems( parentMenuItem, this.editMenuUtility.menuItems ) ;
                blnSuccess = base.AddMenuItems( parentToolBar, this.editMenuUtility.toolBarButtons ) ;
                blnSuccess = base.AddMenuItems( this.ContextMenu, this.editMenuUtility.contextMenuItems ) ;
            }

            if ( moduleManager != null )
            {
                // The File tool bar is looked up again here for the placement below.
                fileToolBar = moduleManager.FindToolBar( this.mdiParent, "toolBarFile" ) ;
            }

            if ( fileToolBar != null )
            {
                if ( parentToolBar != null )
                {
                    parentToolBar.Location = new Point( fileToolBar.Left + fileToolBar.Width, 0 ) ;
                }
            }

            if ( availableFabricsPanelView != null )
            {
                if ( availableFabricsPanelView.currentModule != null )
                {
                    availableFabricsPanelView.currentModule.editMenuUtility = this.editMenuUtility ;
                }
            }

            if ( moduleManager != null )
            {
                moduleManager.editMenuUtility = this.editMenuUtility ;
                // The manager gets the same handler the Edit helper uses, so undo entries added
                // through AddToUndoRedoList reach the Edit buttons.
                moduleManager.undoRedoHandler = this.undoRedoHandler ;
            }

            return blnSuccess ;
        }

        /// <summary>
        /// ViewMenu receives the Edit helper built just before, plus whatever toolsMenuUtility
        /// holds at this point, because LoadMenus runs LoadMenu_Tools after this.
        /// </summary>
        protected bool LoadMenu_View()
        {
            bool blnSuccess = false ;

            MenuItem parentMenuItem = null ;
            System.Windows.Forms.ToolBar parentToolBar = null ;

            if ( moduleManager != null )
            {
                parentMenuItem = moduleManager.GetMainMenuItem( mdiParent.Menu, "&View" ) ;
                parentToolBar = moduleManager.FindToolBar( this.mdiParent, "toolBarView" ) ;
            }

            viewMenuUtility = new ViewMenu( parentMenuItem, parentToolBar, this.mdiParent, openChartsManager, this.editMenuUtility, this.toolsMenuUtility, this ) ;
            viewMenuUtility.methodsPreviouslyAppended = this.modulePreviouslyOpened;
            viewMenuUtility.CreateMenuItems();
            viewMenuUtility.CreateToolBarButtons();
            viewMenuUtility.CreateContextMenuItems();

            // The View menu is emptied after the helper builds its items but before they are
            // added, so it ends up holding only this module's items.
            ClearMenu( parentMenuItem ) ;

            if ( this.viewMenuUtility != null )
            {
                blnSuccess = base.AddMenuItems( parentMenuItem, this.viewMenuUtility.menuItems ) ;
                blnSuccess = base.AddMenuItems( parentToolBar, this.viewMenuUtility.toolBarButtons ) ;
                blnSuccess = base.AddMenuItems( this.ContextMenu, this.viewMenuUtility.contextMenuItems ) ;
            }

            if ( availableFabricsPanelView != null )
            {
                if ( availableFabricsPanelView.currentModule != null )
                {
                    availableFabricsPanelView.currentModule.editMenuUtility = this.editMenuUtility ;
                    availableFabricsPanelView.currentModule.viewMenuUtility = this.viewMenuUtility ;
                }
            }

            if ( moduleManager != null )
            {
                moduleManager.viewMenuUtility = this.viewMenuUtility ;
            }

            return blnSuccess ;
        }

        /// <summary>
        /// Clears the Tools tool bar and menu before adding, then chains positions: the Tools tool
        /// bar goes right of the one named "toolBarEdit", and "toolBarModules" goes right of Tools.
        /// Edit at Left 120 and Width 90 puts Tools at 210; with Tools 150 wide, Modules moves to
        /// 360.
        /// </summary>
        protected bool LoadMenu_Tools( )
        {
            bool blnSuccess = false ;

            MenuItem parentMenuItem = null ;
            System.Windows.Forms.ToolBar parentToolBar = null ;
            System.Windows.Forms.ToolBar viewToolBar = null, modulesToolBar = null ;

            if ( moduleManager != null )
            {
                parentMenuItem = moduleManager.GetMainMenuItem( mdiParent.Menu, "&Tools" ) ;
                parentToolBar = moduleManager.FindToolBar( this.mdiParent, "toolBarTools" ) ;
            }

            if ( parentToolBar != null )
            {
                ClearToolBar( parentToolBar );
            }

            this.toolsMenuUtility = new ToolsMenu( parentMenuItem, parentToolBar, openChartsManager, this.availableFabricsPanelView,
                                                   mdiParent, this.suiteStatusBar ) ;
            this.toolsMenuUtility.methodsPreviouslyAppended = this.modulePreviouslyOpened;
            this.toolsMenuUtility.CreateMenuItems();
            this.toolsMenuUtility.CreateToolBarButtons();
            this.toolsMenuUtility.CreateContextMenuItems();

            ClearMenu( parentMenuItem ) ;

            if ( this.toolsMenuUtility != null )
            {
                blnSuccess = base.AddMenuItems( parentMenuItem, this.toolsMenuUtility.menuItems ) ;
                blnSuccess = base.AddMenuItems( parentToolBar, this.toolsMenuUtility.toolBarButtons ) ;
                blnSuccess = base.AddMenuItems( this.ContextMenu, this.toolsMenuUtility.contextMenuItems ) ;
            }

            if ( moduleManager != null )
            {
                viewToolBar = moduleManager.FindToolBar( this.mdiParent, "toolBarEdit" ) ;
            }

            if ( parentToolBar != null )
            {
                if ( viewToolBar != null )
                {
                    parentToolBar.Location = new Point( viewToolBar.Left + viewToolBar.Width, 0 ) ;
                }
            }

            if ( moduleManager != null )
            {
                modulesToolBar = moduleManager.FindToolBar( this.mdiParent, "toolBarModules" ) ;
            }

            if ( modulesToolBar != null )
            {
                if ( parentToolBar != null )
                {
                    modulesToolBar.Location = new Point( parentToolBar.Left + parentToolBar.Width, 0 ) ;
                }
            }

            if ( availableFabricsPanelView != null )
            {
                if ( availableFabricsPanelView.currentModule != null )
                {
                    availableFabricsPanelView.currentModule.toolsMenuUtility = this.toolsMenuUtility ;
                }
            }

            if ( moduleManager != null )
            {
                moduleManager.toolsMenuUtility = this.toolsMenuUtility ;
            }

            return blnSuccess ;
        }

        /// <summary>
        /// Needs the File helper from LoadMenu_File, so it must run after it. The Window helper is
        /// handed only to the manager, not to the fabrics panel's module.
        /// </summary>
        protected bool LoadMenu_Window( )
        {
            bool blnSuccess = false ;

            MenuItem parentMenuItem = null ;
            System.Windows.Forms.ToolBar parentToolBar = null ;

            if ( moduleManager != null )
            {
                parentMenuItem = moduleManager.GetMainMenuItem( mdiParent.Menu, "&Window" ) ;
                parentToolBar = moduleManager.FindToolBar( this.mdiParent, "toolBarWindow" ) ;
            }

            windowMenuUtility = new WindowMenu( parentMenuItem, parentToolBar, this.fileMenuUtility, openChartsManager, mdiParent ) ;
            windowMenuUtility.methodsPreviouslyAppended = this.modulePreviouslyOpened;
            windowMenuUtility.CreateMenuItems();
            windowMenuUtility.CreateToolBarButtons();
            windowMenuUtility.CreateContextMenuItems();

            if ( this.windowMenuUtility != null )
            {
                blnSuccess = base.AddMenuItems( parentMenuItem, this.windowMenuUtility.menuItems ) ;
                blnSuccess = base.AddMenuItems( parentToolBar, this.windowMenuUtility.toolBarButtons ) ;
                blnSuccess = base.AddMenuItems( this.ContextMenu, this.windowMenuUtility.contextMenuItems ) ;
            }

            if ( moduleManager != null )
            {
                moduleManager.windowMenuUtility = this.windowMenuUtility ;
            }

            return blnSuccess ;
        }

        /// <summary>
        /// Receives this form and all three tables from the constructor; like the Window helper, it
        /// goes only to the manager.
        /// </summary>
        protected bool LoadMenu_Help( )
        {
            bool blnSuccess = false ;

            MenuItem parentMenuItem = null ;
            System.Windows.Forms.ToolBar parentToolBar = null ;

            if ( moduleManager != null )
            {
                parentMenuItem = moduleManager.GetMainMenuItem( mdiParent.Menu, "&Help" ) ;
                parentToolBar = moduleManager.FindToolBar( this.mdiParent, "toolBarHelp" ) ;
            }

            helpMenuUtility = new HelpMenu( parentMenuItem, parentToolBar, mdiParent, this, this.modulesDataTable, this.licensesDataTable, this.usersDataTable ) ;
            helpMenuUtility.methodsPreviouslyAppended = this.modulePreviouslyOpened;
            helpMenuUtility.CreateMenuItems();
            helpMenuUtility.CreateToolBarButtons();
            helpMenuUtility.CreateContextMenuItems();

            if ( this.helpMenuUtility != null )
            {
                blnSuccess = base.AddMenuItems( parentMenuItem, this.helpMenuUtility.menuItems ) ;
                blnSuccess = base.AddMenuItems( parentToolBar, this.helpMenuUtility.toolBarButtons ) ;
                blnSuccess = base.AddMenuItems( this.ContextMenu, this.helpMenuUtility.contextMenuItems ) ;
            }

            if ( moduleManager != null )
            {
                moduleManager.helpMenuUtility = this.helpMenuUtility ;
            }

            return blnSuccess ;
        }

        #endregion
        
        /// <summary>
        /// The manager builds the panel and this form keeps a reference to the same view. The field
        /// is copied whatever the result.
        /// </summary>
        public bool LoadOptionPanel()
        {
            bool blnSuccess = false ;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.LoadOptionPanel() ;
                this.availableFabricsPanelView = moduleManager.availableFabricsPanelView ;
            }

            return blnSuccess ;
        }

        public bool LoadAssociationsPanel()
        {
            bool blnSuccess = false;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.LoadAssociationsPanel();
                this.availableAssociationsPanel = moduleManager.availableAssociationsPanel;
            }

            return blnSuccess ;
        }

        /// <summary>
        /// Copies both the charts manager and the tool bar panel, which the resize handlers and
        /// menu loaders rely on.
        /// </summary>
        public bool LoadOpenChartsManager()
        {
            bool blnSuccess = false;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.LoadOpenChartsManager();
                this.openChartsManager = moduleManager.openChartsManager;
                this.parentToolBarPanel = moduleManager.parentToolBarPanel;
            }

            return blnSuccess ;
        }

        public bool LoadModuleStartOptions()
        {
            bool blnSuccess = false ;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.LoadModuleStartOptions() ;
            }

            return blnSuccess ;
        }

        private void StartTimer()
        {
            this.timerStart = DateTime.Now ;
        }

        private void StopTimer( string timedObject )
        {
            DateTime end = DateTime.Now ;
            string minutes = "" ;
            // Uses the total whole minutes and the two-digit seconds of the span. For
            // example, 75 s logs as "1:15", 65 s as "1:05", and 3675 s as "61:15".
            minutes = ( (int)end.Subtract( this.timerStart ).TotalMinutes ).ToString() + ":" + ( end.Subtract( this.timerStart ).Seconds ).ToString( "00" ) ;

            // Logged as information, for example "The elapsed time for Loading Data is : 1:15.".
            this.errorLogger.LogInfo( MODULENAME, "StopTimer", "", "The elapsed time for " + timedObject + " is : " + minutes + "." ) ;
        }
        /// <summary>
        /// Only the manager's main window changes; this form's mdiParent and parentMenu keep the
        /// constructor's values.
        /// </summary>
        public override void SetMdiParent( Form mdiparent )
        {
            if ( moduleManager != null )
            {
                moduleManager.SetMdiParent( mdiparent ) ;
            }
        }

        /// <summary>
        /// Returns 0 without a manager, and 0 is a valid index, which is why Form_Load checks Count
        /// before using it.
        /// </summary>
        public override int getControlIndex(string controlName)
        {
            int intIndex = 0 ;

            if ( moduleManager != null )
            {
               intIndex = moduleManager.GetControlIndex( controlName ) ;
            }

            return intIndex ;
        }

        /// <summary>
        /// Null without a manager.
        /// </summary>
        public override System.Windows.Forms.MenuItem getMenuItem(string menuItemName)
        {
            MenuItem menuItem = null ;

            if ( moduleManager != null )
            {
                menuItem = moduleManager.GetMenuItem( menuItemName ) ;
            }

            return menuItem ;
        }

        public override void SetCurrentMdiChild( int index )
        {
            if ( moduleManager != null )
            {
               moduleManager.SetCurrentMdiChild( index ) ;
            }
        }

        public override void CloseCurrentMdiChild( int index )
        {
            if ( moduleManager != null )
            {
               moduleManager.CloseCurrentMdiChild( index ) ;
            }
        }

        public override void CloseCurrentMdiChild( int index, int previousIndex )
        {
            if ( moduleManager != null )
            {
               moduleManager.CloseCurrentMdiChild( index, previousIndex ) ;
            }
        }

        protected override void OnClosing( CancelEventArgs e )
        {
            if ( moduleManager != null )
            {
                moduleManager.SetPreferences() ;
            }

            base.OnClosing(e);
        }

        public override void ClearOpenedChartsItem( int index )
        {
            if ( moduleManager != null )
            {
               moduleManager.ClearOpenedChartsItem( index ) ;
            }
        }

        public override void EnableEditButtons()
        {
            if ( moduleManager != null )
            {
               moduleManager.EnableEditButtons() ;
            }
        }

        /// <summary>
        /// Each EnableMenuItems wrapper copies this form's currentModeNumber into the manager
        /// first, so the manager works from the mode the form is in at the time of the call.
        /// </summary>
        public override void EnableMenuItems()
        {
            if ( moduleManager != null )
            {
                moduleManager.currentModeNumber = this.currentModeNumber ;
                moduleManager.EnableMenuItems() ;
            }
        }

        public override void EnableMenuItems_File()
        {
            if ( moduleManager != null )
            {
                moduleManager.currentModeNumber = this.currentModeNumber ;
                moduleManager.EnableMenuItems_File() ;
            }
        }

        /// <summary>
        /// The flag overloads pass every flag through unchanged and in the same order.
        /// </summary>
        public override void EnableMenuItems_File( bool blnEnableFileClose, bool blnEnableFileSave, bool blnEnableFileSaveAll, bool blnEnableFileSaveAs, bool blnEnableFilePrintPreview, bool blnEnableFilePrint, bool blnEnableFileInformation, bool blnEnableFileImport, bool blnEnableFileExport )
        {
            if ( moduleManager != null )
            {
                moduleManager.currentModeNumber = this.currentModeNumber ;
                moduleManager.EnableMenuItems_File( blnEnableFileClose, blnEnableFileSave, blnEnableFileSaveAll, blnEnableFileSaveAs, blnEnableFilePrintPreview, blnEnableFilePrint, blnEnableFileInformation, blnEnableFileImport, blnEnableFileExport ) ;
            }
        }

        public override void EnableMenuItems_Edit()
        {
            if ( moduleManager != null )
            {
                moduleManager.currentModeNumber = this.currentModeNumber ;
                moduleManager.EnableMenuItems_Edit() ;
            }
        }

        public override void EnableMenuItems_View()
        {
            if ( moduleManager != null )
            {
                moduleManager.currentModeNumber = this.currentModeNumber ;
                moduleManager.EnableMenuItems_View() ;
            }
        }

        public override void EnableMenuItems_Tools()
        {
            if ( moduleManager != null )
            {
                moduleManager.currentModeNumber = this.currentModeNumber ;
                moduleManager.EnableMenuItems_Tools() ;
            }
        }

        public override void EnableMenuItems_Tools( bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory, bool enableToolsAddFabric, bool enableToolsEditFabric, bool enableToolsDeleteFabric, bool blnEnableToolsViewCategoryItemFabrics, bool blnEnableToolsViewKeywordFabrics, bool blnEnableToolsDeleteRow, bool blnEnableToolsReorderColorStops, bool blnEnableToolsMoveThreads, bool blnEnableToolsCustomizeColumns, bool blnEnableToolsHideColumn, bool blnEnableToolsSort )
        {
            if ( moduleManager != null )
            {
                moduleManager.currentModeNumber = this.currentModeNumber ;
                moduleManager.EnableMenuItems_Tools( enableToolsAddCategory, enableToolsEditCategory, enableToolsDeleteCategory, enableToolsAddFabric, enableToolsEditFabric, enableToolsDeleteFabric, blnEnableToolsViewCategoryItemFabrics, blnEnableToolsViewKeywordFabrics, blnEnableToolsDeleteRow, blnEnableToolsReorderColorStops, blnEnableToolsMoveThreads, blnEnableToolsCustomizeColumns, blnEnableToolsHideColumn, blnEnableToolsSort ) ;
            }
        }

        public override void EnableMenuItems_Tools( bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory, bool enableToolsAddFabric, bool enableToolsEditFabric, bool enableToolsDeleteFabric, bool blnEnableToolsViewCategoryItemFabrics, bool blnEnableToolsViewKeywordFabrics, bool blnEnableToolsDeleteRow, bool blnEnableToolsReorderColorStops, bool blnEnableToolsMoveThreads, bool blnEnableToolsCustomizeColumns, bool blnEnableToolsHideColumn, bool blnEnableToolsSort, bool blnEnableToolsSystemTablesCategoryItems, bool blnEnableToolsSystemTablesKeywords, bool blnEnableToolsSystemTablesRatings, bool blnEnableToolsSystemTablesColumns, bool blnEnableToolsSystemTablesManufacturers, bool blnEnableToolsSystemTablesLines, bool blnEnableToolsSystemTablesFabrics )
        {
            if ( moduleManager != null )
            {
                moduleManager.currentModeNumber = this.currentModeNumber ;
                moduleManager.EnableMenuItems_Tools( enableToolsAddCategory, enableToolsEditCategory, enableToolsDeleteCategory, enableToolsAddFabric, enableToolsEditFabric, enableToolsDeleteFabric, blnEnableToolsViewCategoryItemFabrics, blnEnableToolsViewKeywordFabrics, blnEnableToolsDeleteRow, blnEnableToolsReorderColorStops, blnEnableToolsMoveThreads, blnEnableToolsCustomizeColumns, blnEnableToolsHideColumn, blnEnableToolsSort, blnEnableToolsSystemTablesCategoryItems, blnEnableToolsSystemTablesKeywords, blnEnableToolsSystemTablesRatings, blnEnableToolsSystemTablesColumns, blnEnableToolsSystemTablesManufacturers, blnEnableToolsSystemTablesLines, blnEnableToolsSystemTablesFabrics ) ;
            }
        }

        /// <summary>
        /// This six-flag overload has no Columns flag; the seven-flag one below adds it between
        /// Ratings and Manufacturers.
        /// </summary>
        public override void EnableMenuItems_Tools( bool blnEnableToolsSystemTablesCategoryItems, bool blnEnableToolsSystemTablesKeywords, bool blnEnableToolsSystemTablesRatings, bool blnEnableToolsSystemTablesManufacturers, bool blnEnableToolsSystemTablesLines, bool blnEnableToolsSystemTablesFabrics )
        {
            if ( moduleManager != null )
            {
                moduleManager.currentModeNumber = this.currentModeNumber ;
                moduleManager.EnableMenuItems_Tools( blnEnableToolsSystemTablesCategoryItems, blnEnableToolsSystemTablesKeywords, blnEnableToolsSystemTablesRatings, blnEnableToolsSystemTablesManufacturers, blnEnableToolsSystemTablesLines, blnEnableToolsSystemTablesFabrics ) ;
            }
        }

        public override void EnableMenuItems_Tools( bool blnEnableToolsSystemTablesCategoryItems, bool blnEnableToolsSystemTablesKeywords, bool blnEnableToolsSystemTablesRatings, bool blnEnableToolsSystemTablesColumns, bool blnEnableToolsSystemTablesManufacturers, bool blnEnableToolsSystemTablesLines, bool blnEnableToolsSystemTablesFabrics )
        {
            if ( moduleManager != null )
            {
                moduleManager.currentModeNumber = this.currentModeNumber ;
                moduleManager.EnableMenuItems_Tools( blnEnableToolsSystemTablesCategoryItems, blnEnableToolsSystemTablesKeywords, blnEnableToolsSystemTablesRatings, blnEnableToolsSystemTablesColumns, blnEnableToolsSystemTablesManufacturers, blnEnableToolsSystemTablesLines, blnEnableToolsSystemTablesFabrics ) ;
            }
        }

        public override void EnableMenuItems_Window()
        {
            if ( moduleManager != null )
            {
                moduleManager.currentModeNumber = this.currentModeNumber ;
                moduleManager.EnableMenuItems_Window() ;
            }
        }

        public override void EnableMenuItems_Help()
        {
            if ( moduleManager != null )
            {
                moduleManager.currentModeNumber = this.currentModeNumber ;
                moduleManager.EnableMenuItems_Help() ;
            }
        }

        public override bool EnableOptionsPanelButtons()
        {
            bool blnSuccess = false;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.EnableOptionsPanelButtons();
            }

            return blnSuccess ;
        }

        public override bool findReplaceEligibleOpenCharts()
        {
            bool blnSuccess = false;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.FindReplaceEligibleOpenCharts();
            }

            return blnSuccess ;
        }

        /// <summary>
        /// Routes File &gt; New through the File helper and does nothing before LoadMenu_File has
        /// run.
        /// </summary>
        public override void menuItemFileNew_Click(object sender, System.EventArgs e)
        {
            if ( this.fileMenuUtility != null )
            {
                this.fileMenuUtility.menuItemFileNew_Click( sender, e );
            }
        }

        public override void AddToUndoRedoList( int actionTypeNumber, string undoData, string redoData )
        {
            if ( moduleManager != null )
            {
                moduleManager.AddToUndoRedoList( actionTypeNumber, undoData, redoData ) ;
            }
        }

        public override void addMRUMenuItem( string mruFileName, int mruChartTypeID )
        {
            if ( moduleManager != null )
            {
                moduleManager.AddMRUMenuItem( mruFileName, mruChartTypeID ) ;
            }
        }

        /// <summary>
        /// True only when a chart is open, the mouse's main window X is within the fabrics panel's
        /// width, and that panel's tree view has focus. Otherwise false.
        /// </summary>
        public override bool IsPanelOptionsClick()
        {
            bool blnSuccess = false ;
            bool blnChart = false ;

            int intX ;

            if ( this.openChartsManager != null )
            {
                if ( this.openChartsManager.currentChart != null )
                {
                    blnChart = true ;
                }

                if ( blnChart )
                {
                    // Control.MousePosition is in screen coordinates, so it is converted to the
                    // main window's client coordinates before comparing with the panel width.
                    intX = mdiParent.PointToClient( Control.MousePosition ).X ;

                    // Uses the fabrics panel held by the charts manager, not this form's field.
                    // With a 250-wide panel, a mouse at client X 180 passes and one at 300 fails;
                    // a point left of the window has a negative X and also passes.
                    if ( this.openChartsManager.availableFabricsPanelView != null )
                    {
                        if ( intX <= this.openChartsManager.availableFabricsPanelView.Width )
                        {
                            if ( this.openChartsManager.availableFabricsPanelView.currentTreeViewView != null )
                            {
                                if ( this.openChartsManager.availableFabricsPanelView.currentTreeViewView.Focused )
                                {
                                    blnSuccess = true ;
                                }
                                else
                                {
                                    blnSuccess = false ;
                                }
                            }
                        }
                    }
                }
            }

            return blnSuccess ;
        }

        /// <summary>
        /// Empty string without a manager.
        /// </summary>
        public override string GetDefaultDirectory()
        {
            string defaultDirectory = "" ;

            if ( moduleManager != null )
            {
                defaultDirectory = moduleManager.GetDefaultDirectory() ;
            }

            return defaultDirectory ;
        }

        public override void SetDragIDs( int parentDragID, int dragID )
        {
            if ( moduleManager != null )
            {
                moduleManager.SetDragIDs( parentDragID, dragID ) ;
            }
        }

        public override bool UpdateInventoryInOpenCharts( System.Data.DataRow dataRow, bool addToInventory )
        {
            bool blnSuccess = false ;

            return blnSuccess ;
        }

        public override bool UpdateOpenCharts()
        {
            bool blnSuccess = false ;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.UpdateOpenCharts() ;
            }

            return blnSuccess ;
        }

        public override bool CloseDeletedCharts( int fabricID )
        {
            bool blnSuccess = false;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.CloseDeletedCharts( fabricID );
            }

            return blnSuccess ;
        }

        public override bool AddToAvailablePanel( int chartTypeID, int id )
        {
            bool blnSuccess = false ;

            if ( moduleManager  != null )
            {
                blnSuccess = moduleManager.AddToAvailablePanel( chartTypeID, id ) ;
            }

            return blnSuccess ;
        }

        public override bool AddToAvailablePanel( DataRow dataRow, int chartTypeID, int id )
        {
            bool blnSuccess = false ;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.AddToAvailablePanel( dataRow, chartTypeID, id );
            }

            return blnSuccess ;
        }

        public override bool ClearAvailablePanelTables()
        {
            bool blnSuccess = false ;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.ClearAvailablePanelTables() ;
            }

            return blnSuccess ;
        }

        public override bool UpdateAvailablePanel()
        {
            bool blnSuccess = false ;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.UpdateAvailablePanel() ;
            }

            return blnSuccess ;
        }

        public override bool UpdateAvailablePanel( int chartTypeID, int id )
        {
            bool blnSuccess = false ;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.UpdateAvailablePanel( chartTypeID, id ) ;
            }

            return blnSuccess ;
        }

        public override bool UpdateAvailablePanel( DataRow dataRow, int chartTypeID, int id )
        {
            bool blnSuccess = false ;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.UpdateAvailablePanel( dataRow, chartTypeID, id ) ;
            }

            return blnSuccess ;
        }

        public override bool DeleteFromAvailablePanel( string tableName, int id )
        {
            bool blnSuccess = false ;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.DeleteFromAvailablePanel( tableName, id ) ;
            }

            return blnSuccess ;
        }

        public override bool ExpandTreeNodes( string[] names )
        {
            bool blnSuccess = false ;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.ExpandTreeNodes( names );
            }

            return blnSuccess ;
        }

        public override bool UpdateAssociationsPanel( int moduleItemID )
        {
            bool blnSuccess = false;

            if ( moduleManager != null )
            {
                blnSuccess = moduleManager.UpdateAssociationsPanel( moduleItemID ) ;
            }

            return blnSuccess ;
        }

        public override void UpdateTitles( string newTitle )
        {
            if ( moduleManager != null )
            {
                moduleManager.UpdateTitles( newTitle ) ;
            }
        }

        public override void AddBrandToAvailableThreads( string brandName )
        {
            if ( moduleManager != null )
            {
                moduleManager.AddBrandToAvailableThreads( brandName ) ;
            }
        }

        public override void OpenChart( int id )
        {
            if ( moduleManager != null )
            {
                moduleManager.OpenChart( id ) ;
            }
        }

        public override void OpenChart( int chartTypeID, int id )
        {
            if ( moduleManager != null )
            {
                moduleManager.OpenChart( chartTypeID, id ) ;
            }
        }

        public override void OpenChart( int chartTypeID, int id, int categoryItemID )
        {
            if ( moduleManager != null )
            {
                moduleManager.OpenChart( chartTypeID, id, categoryItemID ) ;
            }
        }

        public override void CloseCurrentChart()
        {
            if ( moduleManager != null )
            {
                moduleManager.CloseCurrentChart() ;
            }
        }

        public override void CloseCurrentChart( bool closeChart )
        {
            if ( moduleManager != null )
            {
                moduleManager.CloseCurrentChart( closeChart ) ;
            }
        }

        public override void CloseCurrentChart( bool closeChart, bool isDeleting )
        {
            if ( moduleManager != null )
            {
                moduleManager.CloseCurrentChart( closeChart, isDeleting ) ;
            }
        }

        public override void CloseChart( int chartIndex )
        {
            if ( moduleManager != null )
            {
                moduleManager.CloseChart( chartIndex ) ;
            }
        }

        public override void CloseChart( int chartIndex, bool closeChart )
        {
            if ( moduleManager != null )
            {
                moduleManager.CloseChart( chartIndex, closeChart ) ;
            }
        }

        public override void CloseChart( int chartTypeID, string chartTitle )
        {
            if ( moduleManager != null )
            {
                moduleManager.CloseChart( chartTypeID, chartTitle ) ;
            }
        }

        public override void CloseChart( int chartTypeID, string chartTitle, bool closeChart )
        {
            if ( moduleManager != null )
            {
                moduleManager.CloseChart( chartTypeID, chartTitle, closeChart ) ;
            }
        }

        public override void CloseChart( int chartTypeID, string chartTitle, bool closeChart, bool isDeleting )
        {
            if ( moduleManager != null )
            {
                moduleManager.CloseChart( chartTypeID, chartTitle, closeChart, isDeleting ) ;
            }
        }

        public override void ReloadAvailablePanel()
        {
            if ( moduleManager != null )
            {
                moduleManager.ReloadAvailablePanel() ;
            }
        }

        public override void ReloadCategoryItemsInOpenCharts()
        {
            if ( moduleManager != null )
            {
                moduleManager.ReloadCategoryItemsInOpenCharts() ;
            }
        }

        public override void ReloadCategoryItemsInOpenCharts( System.Data.DataView currentDataView )
        {
            if ( moduleManager != null )
            {
                moduleManager.ReloadCategoryItemsInOpenCharts( currentDataView ) ;
            }
        }

        /// <summary>
        /// Passes null as the view; the other parameterless reload wrappers call the manager's own
        /// parameterless overload instead.
        /// </summary>
        public override void ReloadKeywordsInOpenCharts()
        {
            ReloadKeywordsInOpenCharts( null ) ;
        }

        public override void ReloadKeywordsInOpenCharts( System.Data.DataView currentDataView )
        {
            if ( moduleManager != null )
            {
                moduleManager.ReloadKeywordsInOpenCharts( currentDataView ) ;
            }
        }

        public override void ReloadRatingsInOpenCharts()
        {
            if ( moduleManager != null )
            {
                moduleManager.ReloadRatingsInOpenCharts() ;
            }
        }

        public override void ReloadRatingsInOpenCharts( System.Data.DataView currentDataView )
        {
            if ( moduleManager != null )
            {
                moduleManager.ReloadRatingsInOpenCharts( currentDataView ) ;
            }
        }

        public override void ReloadLinesInOpenCharts()
        {
            if ( moduleManager != null )
            {
                moduleManager.ReloadLinesInOpenCharts() ;
            }
        }

        public override void ReloadLinesInOpenCharts( System.Data.DataView currentDataView )
        {
            if ( moduleManager != null )
            {
                moduleManager.ReloadLinesInOpenCharts( currentDataView ) ;
            }
        }

        public override void ReloadFabricsInOpenCharts()
        {
            if ( moduleManager != null )
            {
                moduleManager.ReloadFabricsInOpenCharts() ;
            }
        }

        /// <summary>
        /// 0 without a manager.
        /// </summary>
        public override int GetAvailablePanelSelectedID()
        {
            int id = 0 ;

            if ( moduleManager != null )
            {
                id = moduleManager.GetAvailablePanelSelectedID() ;
            }

            return id ;
        }

        public override void setCursor( Cursor cursor, string currentProcessText )
        {
            if ( moduleManager  != null )
            {
                moduleManager.setCursor( cursor, currentProcessText ) ;
            }
        }

        /// <summary>
        /// moduleID is not read. A new Preference replaces modulePreference and loads with the
        /// all-records flag set.
        /// </summary>
        public override bool LoadModulePreferences( int moduleID )
        {
            bool blnSuccess = false ;

            this.modulePreference = new Preference();

            bool blnAllRecords = true ;
            blnSuccess = this.modulePreference.LoadByModule( blnAllRecords ) ;

            return blnSuccess ;
        }

        /// <summary>
        /// moduleID is not read. A new fabrics module config replaces moduleConfig_Module and loads
        /// itself.
        /// </summary>
        public override bool LoadModuleConfig( int moduleID )
        {
            bool blnSuccess = false ;

            this.moduleConfig_Module = new easyFabrics.ConfigDAO.Config_Module_easyFabrics( ) ;

            blnSuccess = this.moduleConfig_Module.Load() ;

            return blnSuccess ;
        }

    }
}
