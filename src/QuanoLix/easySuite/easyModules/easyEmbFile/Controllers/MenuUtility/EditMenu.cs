using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility
{
    #region Class EditMenu
    /// <summary>
    /// The Edit menu of the easyEmbFile module. It works the suite's Edit items through the base
    /// menu (cut, copy and paste on the focused text box, undo and redo through the module's
    /// handler); Select All selects the rows of the current chart's grid.
    /// </summary>
    public class EditMenu : IEditMenu
    {
        private const string MODULENAME = "EditMenu.cs";

        #region Public data fields
        public MenuUtility_Handler moduleHandler;
        public easyModule currentModule = null;
        public OpenChartsManager openChartsManager = null;
        public UndoRedoHandler moduleUndoRedoHandler = null;
        #endregion //Public data fields

        #region (Constructors)
        /// <summary>
        /// Constructs the Edit menu of the module; undo and redo go to the module's handler.
        /// </summary>
        public EditMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager, UndoRedoHandler moduleundoredohandler, Form mdiparent)
        {
            this.parentMenuItem = parentMenuItem;
            this.parentToolBar = parenttoolbar;
            this.openChartsManager = openchartsmanager;
            this.mdiParent = mdiparent;
            if (this.openChartsManager != null)
            {
                this.currentModule = this.openChartsManager.currentModule;
            }

            this.moduleUndoRedoHandler = moduleundoredohandler;
            if (this.moduleUndoRedoHandler != null)
            {
                this.undoRedoHandler = this.moduleUndoRedoHandler;
            }

            // The handler is built after currentModule is known; the base menu finds and enables
            // its items through it.
            InitializeHandler();
            this.editMenuFunctions = new EditMenuFunctions(this, (this.currentModule != null) ? this.currentModule.toolsMenuUtility : null);
            methodsPreviouslyAppended = false;
        }//End constructor
        #endregion //Constructors

        #region (InitializeHandler)
        public override void InitializeHandler()
        {
            moduleHandler = new MenuUtility_Handler(mdiParent, currentModule);
            handler = moduleHandler;
        }//End InitializeHandler
        #endregion //InitializeHandler

        #region (Create methods)
        /// <summary>
        /// Finds the suite's Edit items and wires them; the module adds no items of its own.
        /// </summary>
        public override void CreateMenuItems()
        {
            base.CreateMenuItems();
            menuItems = new MenuItem[0];
        }//End CreateMenuItems

        /// <summary>
        /// Adds no buttons; the suite's Edit buttons are dispatched once through toolBar_ButtonClick.
        /// </summary>
        public override void CreateToolBarButtons()
        {
            toolBarButtons = new ToolBarButton[0];

            if (moduleHandler != null)
            {
                moduleHandler.SetToolBarSize(0, 0, parentToolBar);
            }

            if (parentToolBar != null && !methodsPreviouslyAppended)
            {
                parentToolBar.ButtonClick += new ToolBarButtonClickEventHandler(toolBar_ButtonClick);
            }
        }//End CreateToolBarButtons

        /// <summary>
        /// The clicks are wired only the first time the module is opened, so a click never runs
        /// twice.
        /// </summary>
        public override void SetClickEvents()
        {
            if (!methodsPreviouslyAppended)
            {
                base.SetClickEvents();
            }
        }//End SetClickEvents
        #endregion //Create methods

        #region (Event handlers)
        /// <summary>
        /// Select All selects every row of the current chart's grid.
        /// </summary>
        public override void menuItemEditSelectAll_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditSelectAll))
            {
                if (openChartsManager != null && openChartsManager.currentChart != null)
                {
                    IDatagridView currentGrid = openChartsManager.currentChart.currentGrid;
                    if (currentGrid != null && currentGrid.CurrentDataView != null)
                    {
                        for (int i = 0; i < currentGrid.CurrentDataView.Count; i++)
                        {
                            currentGrid.Select(i);
                        }
                    }
                }

                moduleEnableMenuItems();
            }
        }//End menuItemEditSelectAll_Click

        public override void menuItemEditUndo_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditUndo))
            {
                base.menuItemEditUndo_Click(sender, e);
                moduleEnableMenuItems();
            }
        }//End menuItemEditUndo_Click

        public override void menuItemEditRedo_Click(object sender, EventArgs e)
        {
            mdiParentRefresh();
            if (isMenuItemAvailable(menuItemEditRedo))
            {
                base.menuItemEditRedo_Click(sender, e);
                moduleEnableMenuItems();
            }
        }//End menuItemEditRedo_Click
        #endregion //Event handlers

        #region (Private methods)
        private void mdiParentRefresh()
        {
            if (openChartsManager != null && openChartsManager.currentChart != null)
            {
                if (openChartsManager.currentChart.mdiParent != null)
                {
                    openChartsManager.currentChart.mdiParent.Refresh();
                }
            }
        }//End mdiParentRefresh

        private void moduleEnableMenuItems()
        {
            if (openChartsManager != null && openChartsManager.currentModule != null)
            {
                openChartsManager.currentModule.EnableMenuItems();
            }
        }//End moduleEnableMenuItems

        /// <summary>
        /// An item acts only while it is enabled and visible and the suite's window shows this
        /// module.
        /// </summary>
        private bool isMenuItemAvailable(MenuItem menuItem)
        {
            bool isAvailable = false;

            if (menuItem != null && menuItem.Enabled && menuItem.Visible)
            {
                if (mdiParent != null && mdiParent.Tag != null && mdiParent.Tag.ToString() != "")
                {
                    if (Convert.ToInt32(mdiParent.Tag.ToString()) == easyEmbFileModuleID)
                    {
                        isAvailable = true;
                    }
                }
            }

            return isAvailable;
        }//End isMenuItemAvailable
        #endregion //Private methods
    }
    #endregion //Class EditMenu
}
