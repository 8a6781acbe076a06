/*
 * Builds the easyThreads module's View menu entries and handles their clicks. CreateMenuItems runs
 * InitializeComponent, which takes the suite's panel item and first separator from the parent menu
 * and creates the rest. It then assigns merge orders, attaches click handlers and hands back the
 * item array, while the toolbar and context contributions stay empty. Each click handler refreshes
 * the current chart's MDI parent, and goes on only when isMenuItemAvailable confirms the item is
 * shown, enabled and the MDI parent is tagged with the easyThreads module ID. It then acts and
 * asks the open charts manager's module to re-evaluate menu states, with Inventory and Favorites
 * opening or closing their chart using window defaults loaded from preferences at construction.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility {
    /// <summary>
    /// Contains menu utilities of the View menu
    /// </summary>
    public class ViewMenu : QuanoLix.easySuite.easyModules.Controllers.MenuUtility.IViewMenu {

        //public member variables
        public MenuImage                _moduleMenuImages;
        /// <summary>
        /// Created by InitializeHandler in every constructor; InitializeComponent calls
        /// FindMenuItem on it without a null check, so it must exist before CreateMenuItems runs.
        /// </summary>
        public MenuUtility_Handler      moduleHandler;
        /// <summary>
        /// Used to open and close the Inventory and Favorites charts, to resize the current chart
        /// view and to reach the module whose EnableMenuItems re-evaluates menu states; every use
        /// is null-checked.
        /// </summary>
        public OpenChartsManager        openChartsManager;
        public EditMenu                 moduleEditMenuUtility;
        public ToolsMenu                moduleToolsMenuUtility;
        /// <summary>
        /// Only the seven-argument constructor sets this, and it does so before InitializeHandler,
        /// so that is the only constructor whose handler is built with a module; the other two pass
        /// null.
        /// </summary>
        public easyModule               currentModule;

        /// <summary>
        /// These items are created anew by each InitializeComponent call, whereas the panel item
        /// and first separator are base members taken from the parent menu.
        /// </summary>
        public MenuItem                 menuItemViewInventory;
        public MenuItem                 menuItemViewSeparator2;
        public MenuItem                 menuItemViewFavorites;
        public MenuItem                 menuItemViewSeparator3;
        public MenuItem                 menuItemViewErrorLog;
        public MenuItem                 menuItemViewSeparator4;
        public MenuItem                 menuItemViewToolbars;
        public MenuItem                 menuItemViewToolbars_File;
        public MenuItem                 menuItemViewToolbars_Edit;
        public MenuItem                 menuItemViewToolbars_Tools;

        #region constructors
        public ViewMenu()
        {
            InitializeHandler();
            SetDefaultWindowSettings();
            this.methodsPreviouslyAppended = false;
        }//ViewMenu

        public ViewMenu(MenuItem              parentMenuItem,
                        ToolBar               parenttoolbar,
                        Form                  mdiparent,
                        OpenChartsManager     openchartsmanager,
                        EditMenu              editmenuutility,
                        ToolsMenu             toolsmenuutility)
        {
            this.parentMenuItem = parentMenuItem;
            parentToolBar = parenttoolbar;
            mdiParent = mdiparent;
            openChartsManager = openchartsmanager;
            moduleEditMenuUtility = editmenuutility;
            moduleToolsMenuUtility = toolsmenuutility;
            InitializeHandler();
            SetDefaultWindowSettings();
            this.methodsPreviouslyAppended = false;
        }//ViewMenu

        public ViewMenu(MenuItem              parentMenuItem,
                        ToolBar               parenttoolbar,
                        Form                  mdiparent,
                        OpenChartsManager     openchartsmanager,
                        EditMenu              editmenuutility,
                        ToolsMenu             toolsmenuutility,
                        easyModule            currentmodule)
        {
            this.parentMenuItem = parentMenuItem;
            parentToolBar = parenttoolbar;
            mdiParent = mdiparent;
            openChartsManager = openchartsmanager;
            moduleEditMenuUtility = editmenuutility;
            moduleToolsMenuUtility = toolsmenuutility;
            currentModule = currentmodule;
            InitializeHandler();
            SetDefaultWindowSettings();
            this.methodsPreviouslyAppended = false;
        }//ViewMenu
        #endregion

        #region methods
        /// <summary>
        /// Requires moduleHandler. The panel item comes from the base lookup and is relabelled for
        /// this module, and separator 1 is whatever FindMenuItem returns for "-" under
        /// parentMenuItem, so either may be null. Every new item gets Index 0, OwnerDraw and a null
        /// image through MenuImage. The error-log item, the Toolbars submenu and separators 3 and 4
        /// start hidden, so isMenuItemAvailable rejects their clicks until they are shown.
        /// </summary>
        public override void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ViewMenu));

            menuItemViewOptionsPanel = base.FindAvailablePanelMenuItem();
            if (menuItemViewOptionsPanel != null) {
                menuItemViewOptionsPanel.Text = "View &Available Threads Panel";
            }//if
            menuItemViewSeparator1 = moduleHandler.FindMenuItem(parentMenuItem, "-");

            menuItemViewInventory = new MenuItem();
            menuItemViewSeparator2 = new MenuItem();
            menuItemViewFavorites = new MenuItem();
            menuItemViewSeparator3 = new MenuItem();
            menuItemViewErrorLog = new MenuItem();
            menuItemViewSeparator4 = new MenuItem();
            menuItemViewToolbars = new MenuItem();
            menuItemViewToolbars_File = new MenuItem();
            menuItemViewToolbars_Edit = new MenuItem();
            menuItemViewToolbars_Tools = new MenuItem();

            _moduleMenuImages = new MenuImage(components);
            _moduleMenuImages.SetImages();

            // menuItemViewInventory
            menuItemViewInventory.Checked = false;
            menuItemViewInventory.Index = 0;
            _moduleMenuImages.SetMenuImage(menuItemViewInventory, null);
            menuItemViewInventory.OwnerDraw = true;
            menuItemViewInventory.Text = "My &Inventory";

            // menuItemViewSeparator2
            menuItemViewSeparator2.Index = 0;
            _moduleMenuImages.SetMenuImage(menuItemViewSeparator2, null);
            menuItemViewSeparator2.OwnerDraw = true;
            menuItemViewSeparator2.Text = "-";

            // menuItemViewFavorites
            menuItemViewFavorites.Checked = false;
            menuItemViewFavorites.Index = 0;
            _moduleMenuImages.SetMenuImage(menuItemViewFavorites, null);
            menuItemViewFavorites.OwnerDraw = true;
            menuItemViewFavorites.Text = "My &Favorites";

            // menuItemViewSeparator3
            menuItemViewSeparator3.Index = 0;
            _moduleMenuImages.SetMenuImage(menuItemViewSeparator3, null);
            menuItemViewSeparator3.OwnerDraw = true;
            menuItemViewSeparator3.Text = "-";
            menuItemViewSeparator3.Visible = false;

            // menuItemViewErrorLog
            menuItemViewErrorLog.Checked = false;
            menuItemViewErrorLog.Index = 0;
            _moduleMenuImages.SetMenuImage(menuItemViewErrorLog, null);
            menuItemViewErrorLog.OwnerDraw = true;
            menuItemViewErrorLog.Text = "&Error Log";
            menuItemViewErrorLog.Visible = false;

            // menuItemViewSeparator4
            menuItemViewSeparator4.Index = 0;
            _moduleMenuImages.SetMenuImage(menuItemViewSeparator4, null);
            menuItemViewSeparator4.OwnerDraw = true;
            menuItemViewSeparator4.Text = "-";
            menuItemViewSeparator4.Visible = false;

            // menuItemViewToolbars
            menuItemViewToolbars.Checked = false;
            menuItemViewToolbars.Index = 0;
            _moduleMenuImages.SetMenuImage(menuItemViewToolbars, null);
            menuItemViewToolbars.OwnerDraw = true;
            menuItemViewToolbars.Text = "&Toolbars";
            menuItemViewToolbars.MenuItems.AddRange(new MenuItem[] {
                menuItemViewToolbars_File,
                menuItemViewToolbars_Edit,
                menuItemViewToolbars_Tools});
            menuItemViewToolbars.Visible = false;

            // menuItemViewToolbars_File
            menuItemViewToolbars_File.Checked = false;
            menuItemViewToolbars_File.Index = 0;
            _moduleMenuImages.SetMenuImage(menuItemViewToolbars_File, null);
            menuItemViewToolbars_File.OwnerDraw = true;
            menuItemViewToolbars_File.Text = "&File";

            // menuItemViewToolbars_Edit
            menuItemViewToolbars_Edit.Checked = false;
            menuItemViewToolbars_Edit.Index = 0;
            _moduleMenuImages.SetMenuImage(menuItemViewToolbars_Edit, null);
            menuItemViewToolbars_Edit.OwnerDraw = true;
            menuItemViewToolbars_Edit.Text = "&Edit";

            // menuItemViewToolbars_Tools
            menuItemViewToolbars_Tools.Checked = false;
            menuItemViewToolbars_Tools.Index = 0;
            _moduleMenuImages.SetMenuImage(menuItemViewToolbars_Tools, null);
            menuItemViewToolbars_Tools.OwnerDraw = true;
            menuItemViewToolbars_Tools.Text = "&Tools";
        }//InitializeComponent

        /// <summary>
        /// Builds the handler from currentModule as it stands at the call, so currentModule must be
        /// assigned first for the handler to receive a module.
        /// </summary>
        public override void InitializeHandler() {
            moduleHandler = new MenuUtility_Handler(currentModule);
        }//InitializeHandler

        /// <summary>
        /// Copies the new-chart window location, size and state from the loaded easyThreads
        /// preferences into the defaults that the Inventory and Favorites clicks pass to OpenChart.
        /// It runs only at construction, so later preference changes reach a ViewMenu only when a
        /// new one is built.
        /// </summary>
        public override void SetDefaultWindowSettings() {
            QuanoLix.easySuite.easyModules.ConfigDAO.Preference preference = new QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Preference();
            preference.Load();
            defaultWindowLocation = preference.NewChart_Window_Location;
            defaultWindowSize = preference.NewChart_Window_Size;
            defaultWindowState = preference.NewChart_Window_WindowState;
            preference = null;
        }//SetDefaultWindowSettings

        /// <summary>
        /// Rebuilds every item on each call, since InitializeComponent creates new MenuItem objects
        /// that need their handlers attached again.
        /// </summary>
        public override void CreateMenuItems() {
            InitializeComponent();
            SetMergeOrder();

            // SetMergeOrder has already run, so a panel item found only by this retry keeps
            // whatever MergeOrder it already had.
            if (menuItemViewOptionsPanel == null) {
                menuItemViewOptionsPanel = base.FindAvailablePanelMenuItem();
            }//if

            // Array order matches the merge orders 0 to 8; the panel item or separator 1 can still
            // be null here.
            this.menuItems = new MenuItem[] {
                menuItemViewOptionsPanel,
                menuItemViewSeparator1,
                menuItemViewInventory,
                menuItemViewSeparator2,
                menuItemViewFavorites,
                menuItemViewSeparator3,
                menuItemViewErrorLog,
                menuItemViewSeparator4,
                menuItemViewToolbars};
            // The panel item, the suite's own, keeps the handler of the module's first opening (a
            // second would toggle it straight back); the other items are new and start without any.
            SetClickEvents();

            // Passes the array through the handler's null-clearing call so missing parent-menu
            // items don't remain as null entries; without a handler any nulls stay.
            if (moduleHandler != null) {
                menuItems = moduleHandler.ClearNullsFromArray_MenuItems(menuItems);
            }//if
        }//CreateMenuItems

        /// <summary>
        /// Contributes no buttons: the array is empty and the handler is only asked to size
        /// parentToolBar from a 0,0 image offset.
        /// </summary>
        public override void CreateToolBarButtons() {
            toolBarButtons = new ToolBarButton[0];
            int imgLeft = 0;
            int imgTop = 0;
            if (moduleHandler != null) {
                moduleHandler.SetToolBarSize(imgLeft, imgTop, parentToolBar);
                toolBarButtons = moduleHandler.ClearNullsFromArray_ToolBarButtons(toolBarButtons);
            }//if
        }//CreateToolBarButtons

        public override void CreateContextMenuItems() {
            contextMenuItems = new MenuItem[0];
        }//CreateContextMenuItems

        /// <summary>
        /// When menus merge, WinForms orders items by MergeOrder, so 0 to 8 reproduce the array
        /// order built in CreateMenuItems; null items are skipped.
        /// </summary>
        public override void SetMergeOrder() {
            if (menuItemViewOptionsPanel != null) {
                menuItemViewOptionsPanel.MergeOrder = 0;
            }//if
            if (menuItemViewSeparator1 != null) {
                menuItemViewSeparator1.MergeOrder = 1;
            }//if
            if (menuItemViewInventory != null) {
                menuItemViewInventory.MergeOrder = 2;
            }//if
            if (menuItemViewSeparator2 != null) {
                menuItemViewSeparator2.MergeOrder = 3;
            }//if
            if (menuItemViewFavorites != null) {
                menuItemViewFavorites.MergeOrder = 4;
            }//if
            if (menuItemViewSeparator3 != null) {
                menuItemViewSeparator3.MergeOrder = 5;
            }//if
            if (menuItemViewErrorLog != null) {
                menuItemViewErrorLog.MergeOrder = 6;
            }//if
            if (menuItemViewSeparator4 != null) {
                menuItemViewSeparator4.MergeOrder = 7;
            }//if
            if (menuItemViewToolbars != null) {
                menuItemViewToolbars.MergeOrder = 8;
            }//if
        }//SetMergeOrder

        /// <summary>
        /// Calling this twice without CreateMenuItems in between would attach a second handler to
        /// each new item, so a single click would run its action twice.
        /// </summary>
        public override void SetClickEvents() {
            if (menuItemViewOptionsPanel != null && !methodsPreviouslyAppended) {
                menuItemViewOptionsPanel.Click += new EventHandler(menuItemViewOptionsPanel_Click);
            }//if
            if (menuItemViewInventory != null) {
                menuItemViewInventory.Click += new EventHandler(menuItemViewInventory_Click);
            }//if
            if (menuItemViewFavorites != null) {
                menuItemViewFavorites.Click += new EventHandler(menuItemViewFavorites_Click);
            }//if
            if (menuItemViewErrorLog != null) {
                menuItemViewErrorLog.Click += new EventHandler(menuItemViewErrorLog_Click);
            }//if
            if (menuItemViewToolbars_File != null) {
                menuItemViewToolbars_File.Click += new EventHandler(menuItemViewToolbars_File_Click);
            }//if
            if (menuItemViewToolbars_Edit != null) {
                menuItemViewToolbars_Edit.Click += new EventHandler(menuItemViewToolbars_Edit_Click);
            }//if
            if (menuItemViewToolbars_Tools != null) {
                menuItemViewToolbars_Tools.Click += new EventHandler(menuItemViewToolbars_Tools_Click);
            }//if
        }//SetClickEvents

        /// <summary>
        /// Toggles the control named "panelOptions" on the MDI parent with Checked as the state:
        /// unchecked shows it and checks the item, checked hides it and unchecks the item.
        /// </summary>
        public override void menuItemViewOptionsPanel_Click(object sender, EventArgs e) {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemViewOptionsPanel)) {
                if (moduleHandler != null) {
                    Control panelOptions = moduleHandler.FindControl(mdiParent, "panelOptions");
                    if (!menuItemViewOptionsPanel.Checked) {
                        panelOptions.Visible = true;
                        if (menuItemViewOptionsPanel != null) {
                            menuItemViewOptionsPanel.Checked = true;
                        }//if
                    } else {
                        panelOptions.Visible = false;
                        if (menuItemViewOptionsPanel != null) {
                            menuItemViewOptionsPanel.Checked = false;
                        }//if
                    }//else

                    // The resize follows the visibility change so the chart's resize handling sees
                    // the panel's new state.
                    if (openChartsManager != null) {
                        if (openChartsManager.currentChartView != null) {
                            openChartsManager.currentChartView.Form_Resize(sender, e);
                        }//if
                    }//if
                    if (currentModule != null) {
                        if (currentModule.mdiParent != null) {
                            currentModule.mdiParent.Refresh();
                        }//if
                    }//if
                    moduleEnableMenuItems();
                }//if
            }//if
        }//menuItemViewOptionsPanel_Click

        /// <summary>
        /// Checked serves as the open flag: unchecked opens an Inventory chart and checks the item,
        /// checked closes that chart type and unchecks it. The check mark flips even when
        /// openChartsManager is null.
        /// </summary>
        public void menuItemViewInventory_Click(object sender, EventArgs e) {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemViewInventory)) {
                if (!menuItemViewInventory.Checked) {
                    // Parsing the enum value's own name returns that same value, so chartType
                    // equals (int)IChartView.ChartTypes.Inventory.
                    int chartType = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Inventory.ToString());
                    if (openChartsManager != null) {
                        // Opens with an empty string argument and the window defaults set by
                        // SetDefaultWindowSettings.
                        openChartsManager.OpenChart(chartType, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
                    }//if
                    if (menuItemViewInventory != null) {
                        menuItemViewInventory.Checked = true;
                    }//if
                } else {
                    if (openChartsManager != null) {
                        openChartsManager.CloseChart(IChartView.ChartTypes.Inventory);
                    }//if
                    if (menuItemViewInventory != null) {
                        menuItemViewInventory.Checked = false;
                    }//if
                }//else

                if (currentModule != null) {
                    if (currentModule.mdiParent != null) {
                        currentModule.mdiParent.Refresh();
                    }//if
                }//if
                moduleEnableMenuItems();
            }//if
        }//menuItemViewInventory_Click

        /// <summary>
        /// Mirrors the Inventory handler for the Favorites chart type.
        /// </summary>
        public void menuItemViewFavorites_Click(object sender, EventArgs e) {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemViewFavorites)) {
                if (!menuItemViewFavorites.Checked) {
                    int chartType = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Favorites.ToString());
                    if (openChartsManager != null) {
                        openChartsManager.OpenChart(chartType, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
                    }//if
                    if (menuItemViewFavorites != null) {
                        menuItemViewFavorites.Checked = true;
                    }//if
                } else {
                    if (openChartsManager != null) {
                        openChartsManager.CloseChart(IChartView.ChartTypes.Favorites);
                    }//if
                    if (menuItemViewFavorites != null) {
                        menuItemViewFavorites.Checked = false;
                    }//if
                }//else

                if (currentModule != null) {
                    if (currentModule.mdiParent != null) {
                        currentModule.mdiParent.Refresh();
                    }//if
                }//if
                moduleEnableMenuItems();
            }//if
        }//menuItemViewFavorites_Click

        /// <summary>
        /// Beyond the shared refresh and availability check this only triggers menu re-evaluation;
        /// the item starts hidden, so the check fails until it is shown.
        /// </summary>
        public void menuItemViewErrorLog_Click(object sender, EventArgs e) {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemViewErrorLog)) {
                moduleEnableMenuItems();
            }//if
        }//menuItemViewErrorLog_Click

        /// <summary>
        /// The three Toolbars sub-item handlers have no action of their own beyond the refresh and
        /// menu re-evaluation.
        /// </summary>
        public void menuItemViewToolbars_File_Click(object sender, EventArgs e) {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemViewToolbars_File)) {
                moduleEnableMenuItems();
            }//if
        }//menuItemViewToolbars_File_Click

        public void menuItemViewToolbars_Edit_Click(object sender, EventArgs e) {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemViewToolbars_Edit)) {
                moduleEnableMenuItems();
            }//if
        }//menuItemViewToolbars_Edit_Click

        public void menuItemViewToolbars_Tools_Click(object sender, EventArgs e) {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemViewToolbars_Tools)) {
                moduleEnableMenuItems();
            }//if
        }//menuItemViewToolbars_Tools_Click

        public void EnableMenuItems(bool enableViewOptionsPanel,
                                    bool enableViewInventory,
                                    bool enableViewFavorites,
                                    bool enableViewErrorLog,
                                    bool enableViewToolbars) {
            // The panel argument is overwritten, so the panel item is enabled whatever the caller
            // passes.
            enableViewOptionsPanel = true;
            if (moduleHandler != null) {
                moduleHandler.EnableMenuItem(menuItemViewOptionsPanel, enableViewOptionsPanel);
                moduleHandler.EnableMenuItem(menuItemViewInventory, enableViewInventory);
                moduleHandler.EnableMenuItem(menuItemViewFavorites, enableViewFavorites);
                moduleHandler.EnableMenuItem(menuItemViewErrorLog, enableViewErrorLog);
                moduleHandler.EnableMenuItem(menuItemViewToolbars, enableViewToolbars);
            }//if
        }//EnableMenuItems

        /// <summary>
        /// Looks the item up by text under parentMenuItem; an unmatched text or a missing handler
        /// leaves every item unchanged.
        /// </summary>
        public override void SetCheckedStatus(string menuItemText, bool isChecked) {
            if (moduleHandler != null) {
                MenuItem menuItem = moduleHandler.FindMenuItem(parentMenuItem, menuItemText);
                if (menuItem != null) {
                    menuItem.Checked = isChecked;
                }//if
            }//if
        }//SetCheckedStatus

        /// <summary>
        /// Refreshes the MDI parent of the open charts manager's current chart view, not this
        /// menu's own mdiParent; a null anywhere along that chain skips the refresh.
        /// </summary>
        private void mdiParentRefresh() {
            if (openChartsManager != null) {
                if (openChartsManager.currentChartView != null) {
                    if (openChartsManager.currentChartView.mdiParent != null) {
                        openChartsManager.currentChartView.mdiParent.Refresh();
                    }//if
                }//if
            }//if
        }//mdiParentRefresh

        /// <summary>
        /// Delegates to the module held by openChartsManager, not to currentModule.
        /// </summary>
        private void moduleEnableMenuItems() {
            if (openChartsManager != null) {
                if (openChartsManager.currentModule != null) {
                    openChartsManager.currentModule.EnableMenuItems();
                }//if
            }//if
        }//moduleEnableMenuItems

        /// <summary>
        /// True only when the item exists, is enabled and visible, and mdiParent.Tag converts to
        /// easyThreadsModuleID. With easyThreadsModuleID 5, a Tag of "5" passes while "7", null or
        /// "" fail. A Tag string that is not an integer makes Convert.ToInt32 throw FormatException
        /// instead of returning false.
        /// </summary>
        private bool isMenuItemAvailable(MenuItem menuItem) {
            bool result = false;

            if (menuItem != null) {
                if (menuItem.Enabled && menuItem.Visible) {
                    if (mdiParent != null) {
                        if (mdiParent.Tag != null) {
                            if (!string.IsNullOrEmpty(mdiParent.Tag.ToString())) {
                                if (Convert.ToInt32(mdiParent.Tag.ToString()) == easyThreadsModuleID) {
                                    result = true;
                                }//if
                            }//if
                        }//if
                    }//if
                }//if
            }//if

            return result;
        }//isMenuItemAvailable
        #endregion

    }//ViewMenu
}//namespace
