/*
 * Wires the easyThreads module into the suite's existing Window menu instead of adding items.
 * InitializeComponent looks up the New Window, first separator, tile, cascade and arrange-icons
 * items by text under parentMenuItem, SetClickEvents attaches handlers to them once, and
 * CreateMenuItems returns an empty array. Each handler refreshes the current chart's MDI parent
 * and goes on only when isMenuItemAvailable confirms the item is enabled, visible and the MDI
 * parent is tagged with the easyThreads module ID. It then performs its action and asks the open
 * charts manager's module to re-evaluate menu states, and every action except Arrange Icons is
 * followed by resizeCurrentChart.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility {
    /// <summary>
    /// Contains menu utilities of the Window
    /// </summary>
    public class WindowMenu : QuanoLix.easySuite.easyModules.Controllers.MenuUtility.IWindowMenu {

        //public member variables
        public MenuImage                _moduleMenuImages;
        /// <summary>
        /// Built by InitializeHandler in both constructors; InitializeComponent and EnableMenuItems
        /// call it without a null check.
        /// </summary>
        public MenuUtility_Handler      moduleHandler;

        public OpenChartsManager        openChartsManager;
        /// <summary>
        /// Neither constructor sets this, so InitializeHandler builds the handler with null unless
        /// currentModule is assigned and InitializeHandler is called again.
        /// </summary>
        public easyModule                                         currentModule;

        #region constructors
        public WindowMenu()
        {
            InitializeHandler();
            this.methodsPreviouslyAppended = false;
        }//WindowMenu

        public WindowMenu(MenuItem              parentMenuItem, 
                          ToolBar               parenttoolbar,
                          FileMenu              filemenuutility,
                          OpenChartsManager     openchartsmanager,
                          Form                  mdiparent)
        {
            this.parentMenuItem = parentMenuItem;
            parentToolBar = parenttoolbar;
            fileMenuUtility = filemenuutility;
            openChartsManager = openchartsmanager;
            mdiParent = mdiparent;
            InitializeHandler();
            this.methodsPreviouslyAppended = false;
        }//WindowMenu
        #endregion

        #region methods
        /// <summary>
        /// Requires moduleHandler. A lookup that finds nothing leaves its item null, and the null
        /// checks in SetClickEvents then skip it.
        /// </summary>
        public override void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WindowMenu));

            menuItemWindowNewWindow = moduleHandler.FindMenuItem(parentMenuItem, "&New Window");
            menuItemWindowSeparator1 = moduleHandler.FindMenuItem(parentMenuItem, "-");
            menuItemWindowTileHorizontal = moduleHandler.FindMenuItem(parentMenuItem, "Tile &Horizontal");
            menuItemWindowTileVertical = moduleHandler.FindMenuItem(parentMenuItem, "Tile &Vertical");
            menuItemWindowCascade = moduleHandler.FindMenuItem(parentMenuItem, "&Cascade");
            menuItemWindowArrangeIcons = moduleHandler.FindMenuItem(parentMenuItem, "Arrange &Icons");

            _moduleMenuImages = new MenuImage(components);
            _moduleMenuImages.SetImages();
        }//InitializeComponent

        public override void InitializeHandler() {
            moduleHandler = new MenuUtility_Handler(currentModule);
        }//InitializeHandler

        /// <summary>
        /// Contributes no items of its own; the suite's Window items stay where they are and only
        /// gain handlers.
        /// </summary>
        public override void CreateMenuItems() {
            InitializeComponent();
            menuItems = new MenuItem[0];
            SetClickEvents();

            if (moduleHandler != null) {
                menuItems = moduleHandler.ClearNullsFromArray_MenuItems(menuItems);
            }//if
        }//CreateMenuItems

        /// <summary>
        /// No buttons either: the handler is only asked to size parentToolBar from a 0,0 offset.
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
        /// The whole block is guarded because these are the parent menu's own items, found again on
        /// each InitializeComponent rather than recreated, so attaching a second time would run
        /// each action twice per click.
        /// </summary>
        public override void SetClickEvents() {
            if (!methodsPreviouslyAppended) {
                if (menuItemWindowNewWindow != null) {
                    menuItemWindowNewWindow.Click += new EventHandler(menuItemWindowNewWindow_Click);
                }//if
                if (menuItemWindowTileHorizontal != null) {
                    menuItemWindowTileHorizontal.Click += new EventHandler(menuItemWindowTileHorizontal_Click);
                }//if
                if (menuItemWindowTileVertical != null) {
                    menuItemWindowTileVertical.Click += new EventHandler(menuItemWindowTileVertical_Click);
                }//if
                if (menuItemWindowCascade != null) {
                    menuItemWindowCascade.Click += new EventHandler(menuItemWindowCascade_Click);
                }//if
                if (menuItemWindowArrangeIcons != null) {
                    menuItemWindowArrangeIcons.Click += new EventHandler(menuItemWindowArrangeIcons_Click);
                }//if
            }//if
        }//SetClickEvents

        /// <summary>
        /// Forwards the same sender and args to the file menu's New handler and then resizes the
        /// opened charts; without fileMenuUtility nothing opens, but the resize still runs.
        /// </summary>
        public override void menuItemWindowNewWindow_Click(object sender, EventArgs e) {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemWindowNewWindow)) {
                if (fileMenuUtility != null) {
                    fileMenuUtility.menuItemFileNew_Click(sender, e);
                }//if
                resizeCurrentChart(sender, e);
                moduleEnableMenuItems();
            }//if
        }//menuItemWindowNewWindow_Click

        /// <summary>
        /// Tiles the MDI children through Form.LayoutMdi, then has each opened chart re-run its
        /// resize, move and height handling for its new bounds.
        /// </summary>
        public override void menuItemWindowTileHorizontal_Click(object sender, EventArgs e) {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemWindowTileHorizontal)) {
                if (mdiParent != null) {
                    mdiParent.LayoutMdi(MdiLayout.TileHorizontal);
                }//if
                resizeCurrentChart(sender, e);
                moduleEnableMenuItems();
            }//if
        }//menuItemWindowTileHorizontal_Click

        /// <summary>
        /// Same steps as horizontal tiling, with MdiLayout.TileVertical.
        /// </summary>
        public override void menuItemWindowTileVertical_Click(object sender, EventArgs e) {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemWindowTileVertical)) {
                if (mdiParent != null) {
                    mdiParent.LayoutMdi(MdiLayout.TileVertical);
                }//if
                resizeCurrentChart(sender, e);
                moduleEnableMenuItems();
            }//if
        }//menuItemWindowTileVertical_Click

        public override void menuItemWindowCascade_Click(object sender, EventArgs e) {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemWindowCascade)) {
                if (mdiParent != null) {
                    mdiParent.LayoutMdi(MdiLayout.Cascade);
                }//if
                resizeCurrentChart(sender, e);
                moduleEnableMenuItems();
            }//if
        }//menuItemWindowCascade_Click

        /// <summary>
        /// Arranges only the icons of minimized children, so the opened charts are not resized
        /// afterwards.
        /// </summary>
        public override void menuItemWindowArrangeIcons_Click(object sender, EventArgs e) {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemWindowArrangeIcons)) {
                if (mdiParent != null) {
                    mdiParent.LayoutMdi(MdiLayout.ArrangeIcons);
                }//if
                moduleEnableMenuItems();
            }//if
        }//menuItemWindowArrangeIcons_Click

        /// <summary>
        /// Guards on mdiParent rather than moduleHandler before using the handler; Arrange Icons
        /// has no parameter here and keeps its enabled state.
        /// </summary>
        public void EnableMenuItems(bool enableWindowNewWindow,
                                    bool enableWindowTileHorizontal,
                                    bool enableWindowTileVertical,
                                    bool enableWindowCascade) {
            if (mdiParent != null) {
                moduleHandler.EnableMenuItem(menuItemWindowNewWindow, enableWindowNewWindow);
                moduleHandler.EnableMenuItem(menuItemWindowTileHorizontal, enableWindowTileHorizontal);
                moduleHandler.EnableMenuItem(menuItemWindowTileVertical, enableWindowTileVertical);
                moduleHandler.EnableMenuItem(menuItemWindowCascade, enableWindowCascade);
            }//if
        }//EnableMenuItems

        /// <summary>
        /// Walks every chart in openedCharts, skipping nulls, and calls Form_Resize, Form_Move and
        /// then SetHeight on each with the caller's sender and args.
        /// </summary>
        public void resizeCurrentChart(object sender, EventArgs e) {
            if (openChartsManager != null) {
                if (openChartsManager.openedCharts != null) {
                    foreach (IChartView chartview in openChartsManager.openedCharts) {
                        if (chartview != null) {
                            chartview.Form_Resize(sender, e);
                            chartview.Form_Move(sender, e);
                            chartview.SetHeight();
                        }//if
                    }//foreach
                }//if
            }//if
        }//resizeCurrentChart

        /// <summary>
        /// Refreshes the current chart view's MDI parent, which may differ from this menu's
        /// mdiParent; a null anywhere along the chain skips it.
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
        /// Lets the module held by openChartsManager re-evaluate every menu's enabled state.
        /// </summary>
        private void moduleEnableMenuItems() {
            if (openChartsManager != null) {
                if (openChartsManager.currentModule != null) {
                    openChartsManager.currentModule.EnableMenuItems();
                }//if
            }//if
        }//moduleEnableMenuItems

        /// <summary>
        /// True only for an existing, enabled and visible item while mdiParent.Tag converts to
        /// easyThreadsModuleID. With an ID of 5, a Tag of "5" passes while null, "" or "7" fail,
        /// and a non-integer Tag makes Convert.ToInt32 throw FormatException.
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

    }//WindowMenu
}//namespace
