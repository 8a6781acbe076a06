using System;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility
{
    #region Class ViewMenu
    /// <summary>
    /// The View menu of the easyEmbFile module: the suite's left panel item becomes "View
    /// Available Embroidery Files Panel" and shows or hides the available designs panel.
    /// </summary>
    public class ViewMenu : IViewMenu
    {
        private const string MODULENAME = "ViewMenu.cs";

        #region Public data fields
        public MenuUtility_Handler moduleHandler;
        public OpenChartsManager openChartsManager = null;
        public EditMenu moduleEditMenuUtility = null;
        public ToolsMenu moduleToolsMenuUtility = null;
        public easyModule currentModule = null;
        #endregion //Public data fields

        #region (Constructors)
        public ViewMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, Form mdiparent, OpenChartsManager openchartsmanager, EditMenu editmenuutility, ToolsMenu toolsmenuutility, easyModule currentmodule)
        {
            this.parentMenuItem = parentMenuItem;
            this.parentToolBar = parenttoolbar;
            this.mdiParent = mdiparent;
            this.openChartsManager = openchartsmanager;
            this.moduleEditMenuUtility = editmenuutility;
            this.editMenuUtility = editmenuutility;
            this.moduleToolsMenuUtility = toolsmenuutility;
            this.toolsMenuUtility = toolsmenuutility;
            this.currentModule = currentmodule;
            InitializeHandler();
            SetDefaultWindowSettings();
            methodsPreviouslyAppended = false;
        }//End constructor
        #endregion //Constructors

        #region (Initialization)
        /// <summary>
        /// Finds the suite's left panel item (under whichever name the last module gave it) and
        /// names it for this module.
        /// </summary>
        public override void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            menuItemViewOptionsPanel = FindAvailablePanelMenuItem();
            if (menuItemViewOptionsPanel != null)
            {
                menuItemViewOptionsPanel.Text = "View &Available Embroidery Files Panel";
            }
            if (moduleHandler != null)
            {
                menuItemViewSeparator1 = moduleHandler.FindMenuItem(parentMenuItem, "-");
            }

            _menuImages = new QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib.MenuImage(this.components);
            _menuImages.SetImages();
        }//End InitializeComponent

        public override void InitializeHandler()
        {
            moduleHandler = new MenuUtility_Handler(mdiParent, currentModule);
            handler = moduleHandler;
        }//End InitializeHandler

        public override void SetDefaultWindowSettings()
        {
            if (currentModule != null && currentModule.modulePreference != null)
            {
                defaultWindowLocation = currentModule.modulePreference.NewChart_Window_Location;
                defaultWindowSize = currentModule.modulePreference.NewChart_Window_Size;
                defaultWindowState = currentModule.modulePreference.NewChart_Window_WindowState;
            }
        }//End SetDefaultWindowSettings
        #endregion //Initialization

        #region (Create methods)
        /// <summary>
        /// The View menu is emptied before the module adds its items, so the panel item is added
        /// back as the menu's own.
        /// </summary>
        public override void CreateMenuItems()
        {
            InitializeComponent();
            SetMergeOrder();
            menuItems = new MenuItem[] { menuItemViewOptionsPanel };
            SetClickEvents();
        }//End CreateMenuItems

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
        /// Shows or hides the available designs panel, then lays the current chart out again.
        /// </summary>
        public override void menuItemViewOptionsPanel_Click(object sender, System.EventArgs e)
        {
            if (isMenuItemAvailable(menuItemViewOptionsPanel))
            {
                base.menuItemViewOptionsPanel_Click(sender, e);

                if (openChartsManager != null && openChartsManager.currentChart != null)
                {
                    openChartsManager.currentChart.Form_Resize(sender, e);
                }
                if (mdiParent != null)
                {
                    mdiParent.Refresh();
                }
                moduleEnableMenuItems();
            }
        }//End menuItemViewOptionsPanel_Click
        #endregion //Event handlers

        #region (EnableMenuItems)
        /// <summary>
        /// The module manager's values for the information panel, the slider and the tree view
        /// panel; only the tree view panel (the available designs panel) has an item here.
        /// </summary>
        public override void EnableMenuItems(bool enableViewInformationPanel, bool enableViewSliderControl, bool enableViewTreeViewPanel)
        {
            if (moduleHandler != null)
            {
                moduleHandler.EnableMenuItem(menuItemViewOptionsPanel, enableViewTreeViewPanel);
            }
        }//End EnableMenuItems

        /// <summary>
        /// Sets the check mark of the View item with the given text.
        /// </summary>
        public override void SetCheckedStatus(string menuItemText, bool isChecked)
        {
            if (moduleHandler != null)
            {
                MenuItem menuItem = moduleHandler.FindMenuItem(parentMenuItem, menuItemText);
                if (menuItem != null)
                {
                    menuItem.Checked = isChecked;
                }
            }
        }//End SetCheckedStatus
        #endregion //EnableMenuItems

        #region (Private methods)
        private void moduleEnableMenuItems()
        {
            if (openChartsManager != null && openChartsManager.currentModule != null)
            {
                openChartsManager.currentModule.EnableMenuItems();
            }
        }//End moduleEnableMenuItems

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
    #endregion //Class ViewMenu
}
