/*
 * Holds the Window menu for the easyEmbFile module. Each layout item's click runs only when the
 * item is enabled and visible and the MDI parent's Tag names this module. It then runs the base
 * layout, resizes the current chart and refreshes the module's menu states. The constructor builds
 * the handler; CreateMenuItems must then run so the items exist before their clicks are wired. New
 * Window skips the resize and only refreshes the menus.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility
{
    #region Class WindowMenu
    /// <summary>
    /// The Window menu of the easyEmbFile module: New Window opens a new design, the others lay
    /// the open charts out and fit the current chart to its new window.
    /// </summary>
    public class WindowMenu : IWindowMenu
    {
        private const string MODULENAME = "WindowMenu.cs";

        #region Public data fields
        public MenuUtility_Handler moduleHandler;
        public easyModule currentModule = null;
        public OpenChartsManager openChartsManager = null;
        #endregion //Public data fields

        #region (Constructors)
        public WindowMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, FileMenu filemenuutility, OpenChartsManager openchartsmanager, Form mdiparent)
        {
            this.parentMenuItem = parentMenuItem;
            this.parentToolBar = parenttoolbar;
            this.fileMenuUtility = filemenuutility;
            this.openChartsManager = openchartsmanager;
            this.mdiParent = mdiparent;
            // The module reference is taken from the chart manager once, here. With no manager,
            // currentModule stays null and the handler is built without a module.
            if (this.openChartsManager != null)
            {
                this.currentModule = this.openChartsManager.currentModule;
            }
            InitializeHandler();
            // SetClickEvents wires the clicks only while this flag is false.
            methodsPreviouslyAppended = false;
        }//End constructor
        #endregion //Constructors

        #region (Create methods)
        public override void InitializeHandler()
        {
            moduleHandler = new MenuUtility_Handler(mdiParent, currentModule);
            // The same handler object is stored in the base field, so base-class code and this
            // class share one handler.
            handler = moduleHandler;
        }//End InitializeHandler

        public override void CreateMenuItems()
        {
            // The base call builds the menu items first; any item it leaves null is skipped when
            // the clicks are wired.
            base.CreateMenuItems();
            SetClickEvents();
        }//End CreateMenuItems

        /// <summary>
        /// The clicks are wired only the first time the module is opened.
        /// </summary>
        public override void SetClickEvents()
        {
            // Every handler is attached with +=, so wiring the same item twice would run its click
            // twice.
            if (!methodsPreviouslyAppended)
            {
                if (menuItemWindowNewWindow != null)
                    menuItemWindowNewWindow.Click += new EventHandler(menuItemWindowNewWindow_Click);
                if (menuItemWindowTileHorizontal != null)
                    menuItemWindowTileHorizontal.Click += new EventHandler(menuItemWindowTileHorizontal_Click);
                if (menuItemWindowTileVertical != null)
                    menuItemWindowTileVertical.Click += new EventHandler(menuItemWindowTileVertical_Click);
                if (menuItemWindowCascade != null)
                    menuItemWindowCascade.Click += new EventHandler(menuItemWindowCascade_Click);
                if (menuItemWindowArrangeIcons != null)
                    menuItemWindowArrangeIcons.Click += new EventHandler(menuItemWindowArrangeIcons_Click);
            }
        }//End SetClickEvents
        #endregion //Create methods

        #region (Event handlers)
        public override void menuItemWindowNewWindow_Click(object sender, System.EventArgs e)
        {
            if (isMenuItemAvailable(menuItemWindowNewWindow))
            {
                // The New Window item itself is passed as the sender, not the sender of the event.
                base.menuItemWindowNewWindow_Click(menuItemWindowNewWindow, e);
                moduleEnableMenuItems();
            }
        }

        public override void menuItemWindowTileHorizontal_Click(object sender, System.EventArgs e)
        {
            if (isMenuItemAvailable(menuItemWindowTileHorizontal))
            {
                base.menuItemWindowTileHorizontal_Click(sender, e);
                // Tiling changes the chart windows' sizes, so the current chart refits its grid
                // and panels to its new window.
                resizeCurrentChart(sender, e);
            }
        }

        public override void menuItemWindowTileVertical_Click(object sender, System.EventArgs e)
        {
            if (isMenuItemAvailable(menuItemWindowTileVertical))
            {
                base.menuItemWindowTileVertical_Click(sender, e);
                resizeCurrentChart(sender, e);
            }
        }

        public override void menuItemWindowCascade_Click(object sender, System.EventArgs e)
        {
            if (isMenuItemAvailable(menuItemWindowCascade))
            {
                base.menuItemWindowCascade_Click(sender, e);
                resizeCurrentChart(sender, e);
            }
        }

        public override void menuItemWindowArrangeIcons_Click(object sender, System.EventArgs e)
        {
            if (isMenuItemAvailable(menuItemWindowArrangeIcons))
            {
                base.menuItemWindowArrangeIcons_Click(sender, e);
                resizeCurrentChart(sender, e);
            }
        }
        #endregion //Event handlers

        #region (Private methods)
        /// <summary>
        /// Fits the current chart's grid and panels to its window after a layout.
        /// </summary>
        private void resizeCurrentChart(object sender, System.EventArgs e)
        {
            // With no chart manager or no current chart the resize is skipped, but the menu states
            // are still refreshed.
            if (openChartsManager != null && openChartsManager.currentChart != null)
            {
                openChartsManager.currentChart.Form_Resize(sender, e);
            }
            moduleEnableMenuItems();
        }

        private void moduleEnableMenuItems()
        {
            if (openChartsManager != null && openChartsManager.currentModule != null)
            {
                // Every menu's enabled state is recomputed through the module, because the active
                // chart may have changed.
                openChartsManager.currentModule.EnableMenuItems();
            }
        }

        private bool isMenuItemAvailable(MenuItem menuItem)
        {
            bool isAvailable = false;

            // A null, disabled or hidden item makes the click do nothing.
            if (menuItem != null && menuItem.Enabled && menuItem.Visible)
            {
                // An empty or null Tag means no module is marked active, so the click is ignored.
                if (mdiParent != null && mdiParent.Tag != null && mdiParent.Tag.ToString() != "")
                {
                    // Tag text that is not an integer makes Convert.ToInt32 throw instead of
                    // returning false.
                    if (Convert.ToInt32(mdiParent.Tag.ToString()) == easyEmbFileModuleID)
                    {
                        isAvailable = true;
                    }
                }
            }

            return isAvailable;
        }
        #endregion //Private methods
    }
    #endregion //Class WindowMenu
}
