/*
 * Controls the View menu by finding the left-panel toggle and the first separator among the parent
 * menu item's existing children, matched by text. It wires that toggle to show or hide the MDI
 * form's control named panelOptions. CreateMenuItems runs InitializeComponent, which does the
 * lookups, before SetMergeOrder, because that method and SetClickEvents do nothing while the
 * toggle field is null. CreateMenuItems does not call SetClickEvents, so it has to be called
 * separately. The edit and tools menu controllers passed to the constructor are only stored.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

namespace QuanoLix.easySuite.easyModules.Controllers.MenuUtility
{
	public class IViewMenu
    {
        public MenuImage _menuImages;

		public string defaultWindowLocation				= "";
        public string defaultWindowSize					= "";
        public string defaultWindowState				= "";

        public IMenuUtility_Handler handler;

        public MenuItem parentMenuItem;
        public ToolBar parentToolBar;
        public MenuItem[] menuItems;
        public MenuItem[] contextMenuItems;
        public ToolBarButton[] toolBarButtons;
        public Form mdiParent;
        public IEditMenu editMenuUtility;
        public IToolsMenu toolsMenuUtility;

        #region Module IDs
        
        public int easyThreadsModuleID				= 1;
        public int easyWebsitesModuleID				= 7;
        public int easyEmbFileModuleID				= 2;
        public int zalteRexModuleID				= 3;
        public int easyPeopleModuleID				= 4;
        public int easyFabricsModuleID				= 5;
        public int easyQuiltPatternsModuleID		= 6;
        public int easyNotionsModuleID				= 7;
        public int easyBooksModuleID				= 8;
        public int easyMagazinesModuleID			= 9;
        public int easyNotesModuleID				= 10;
        public int easyListsModuleID				= 11;
        public int easyTasksModuleID				= 12;
        public int easyPasswordsModuleID = 14;
        public int easyRecipesModuleID = 15;
        public int easyMealsModuleID = 16;
        public int easyGroceryListsModuleID = 17;
        public int easySewingPatternsModuleID = 19;
        #endregion

		public System.ComponentModel.IContainer components = null;
        public bool methodsPreviouslyAppended = false;

        /// <summary>
        /// Filled by InitializeComponent from existing children. It stays null when no known panel
        /// text matches, and the merge, click and enable steps then do nothing.
        /// </summary>
        public System.Windows.Forms.MenuItem menuItemViewOptionsPanel;
        /// <summary>
        /// The first direct child whose text is "-", that is, the first separator; null if there is
        /// none.
        /// </summary>
        public System.Windows.Forms.MenuItem menuItemViewSeparator1;

		#region Constructors and Destructors

		public IViewMenu()
        {
            handler = new IMenuUtility_Handler();
        }

        public IViewMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, Form mdiparent, IEditMenu editmenuutility, IToolsMenu toolsmenuutility)
        {
            handler = new IMenuUtility_Handler();
            this.parentMenuItem = parentMenuItem;
            parentToolBar = parenttoolbar;
            mdiParent = mdiparent;
            editMenuUtility = editmenuutility;
            toolsMenuUtility = toolsmenuutility;
        }

        #endregion

        /// <summary>
        /// handler must be non-null here because the separator lookup calls it directly;
        /// parentMenuItem should be set first, or both lookups return null.
        /// </summary>
        public virtual void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( IViewMenu ) );

            //Old Menu Items
            this.menuItemViewOptionsPanel			= FindAvailablePanelMenuItem();
            this.menuItemViewSeparator1				= handler.FindMenuItem(parentMenuItem, "-");

            _menuImages = new MenuImage(this.components);
            _menuImages.SetImages();
        }

        #region Initializations

        public virtual void InitializeHandler()
        {
            this.handler = new IMenuUtility_Handler();
        }

        public virtual void SetDefaultWindowSettings()
        {

        }

        #endregion

        #region Create and Initialize Controls on the Menubar

        /// <summary>
        /// If no panel item was found, menuItems still gets one null element;
        /// IMenuUtility_Handler.ClearNullsFromArray_MenuItems removes such entries.
        /// </summary>
        public virtual void CreateMenuItems()
        {
            InitializeComponent();

            SetMergeOrder();

            // The panel item is the suite's one item: the View menu is emptied before these are added, so it goes back.
            menuItems = new MenuItem[] { menuItemViewOptionsPanel };
        }

        /// <summary>
        /// Zero buttons and zero separators add nothing to the toolbar width, and no ButtonClick
        /// handler is attached here.
        /// </summary>
        public virtual void CreateToolBarButtons()
        {
            toolBarButtons = new ToolBarButton[0];

            int buttonCount = 0;
            int separatorCount = 0;

            //set the ToolBar float
            if (handler != null)
            {
                handler.SetToolBarSize(buttonCount, separatorCount, parentToolBar);
            }
        }

        public virtual void CreateContextMenuItems()
        {
            contextMenuItems = new MenuItem[0];
        }

        /// <summary>
        /// Gives the panel item merge order 0, the key used to position it when this menu is
        /// merged.
        /// </summary>
        public virtual void SetMergeOrder()
        {
            if(menuItemViewOptionsPanel != null)
            {
                menuItemViewOptionsPanel.MergeOrder = 0;
            }
        }

        #endregion

        #region Set Click Events

        /// <summary>
        /// Each call adds another Click subscription, so after two calls one click toggles twice
        /// and the panel ends up unchanged.
        /// </summary>
        public virtual void SetClickEvents()
        {
            if(menuItemViewOptionsPanel != null)
            {
                menuItemViewOptionsPanel.Click 						+= new System.EventHandler(menuItemViewOptionsPanel_Click);
            }
        }

        #endregion

        #region Event Handlers for MenuItem click Events

        /// <summary>
        /// Toggles by the menu item's Checked flag, not by the panel's Visible: an unchecked item
        /// shows the panel and becomes checked, and a checked one hides it and becomes unchecked.
        /// If the two drift apart, a click sets Visible to the opposite of Checked. A missing
        /// panelOptions or a null menu item leaves both unchanged.
        /// </summary>
        public virtual void menuItemViewOptionsPanel_Click(object sender, System.EventArgs e)
        {
            Control optionsAvailableControl = null;

            if(handler != null)
            {
                // FindControl looks only at the form's top-level controls, so panelOptions must
                // sit directly on mdiParent; a null mdiParent gives null.
                optionsAvailableControl	= handler.FindControl(mdiParent, "panelOptions");
            }


            if (optionsAvailableControl != null)
            {
                if (menuItemViewOptionsPanel != null)
                {
                    if (menuItemViewOptionsPanel.Checked == false)
                    {

                        optionsAvailableControl.Visible = true;
                        menuItemViewOptionsPanel.Checked = true;
                    }
                    else
                    {
                        optionsAvailableControl.Visible = false;
                        menuItemViewOptionsPanel.Checked = false;
                    }
                }
            }
        }

        #endregion

        #region Enable and Disable Tool Bar Buttons and MenuItems

        /// <summary>
        /// Goes through the handler, which accepts a null item and swallows exceptions from setting
        /// Enabled.
        /// </summary>
        public virtual void EnableMenuItems(bool enableViewOptionsPanel)
        {
            if (handler != null)
            {
                handler.EnableMenuItem(menuItemViewOptionsPanel, enableViewOptionsPanel);
            }
        }

        /// <summary>
        /// The three-flag and six-flag overloads do nothing here; the one-flag form is the only one
        /// with behaviour in this class.
        /// </summary>
        public virtual void EnableMenuItems(bool enableViewOptionsPanel, bool enableViewErrorLog, bool enableViewToolbars)
        {
            //Not Implemented here
        }

        public virtual void EnableMenuItems(bool enableViewOptionsPanel, bool enableViewErrorLog, bool enableViewToolbars, bool enableViewMyFabricsByCategory, bool enableViewMyFabricsByKeyword, bool enableViewFabricsByCategory)
        {
            //Not Implemented here
        }

        #endregion


        public virtual void SetCheckedStatus(string menuItemText, bool isChecked)
        {

        }


        /// <summary>
        /// Tries the generic "&amp;Left Panel" text first and then each module-specific panel text
        /// in a fixed order, stopping at the first hit. Texts must match exactly, including the
        /// '&amp;'. Returns null when handler is null or no text matches.
        /// </summary>
        public MenuItem FindAvailablePanelMenuItem()
        {
            MenuItem menuItem = null;

            if (handler != null)
            {
                menuItem = handler.FindMenuItem(parentMenuItem, "&Left Panel");
            }

            if (menuItem == null)
            {
                if (handler != null)
                {
                    menuItem = handler.FindMenuItem(parentMenuItem, "View &Available Threads Panel");
                    if (menuItem == null)
                    {
                        menuItem = handler.FindMenuItem(parentMenuItem, "View &Available Websites Panel");
                    }
                    if (menuItem == null)
                    {
                        menuItem = handler.FindMenuItem(parentMenuItem, "View &Available Fabrics Panel");
                    }

                    if (menuItem == null)
                    {
                        menuItem = handler.FindMenuItem(parentMenuItem, "View &Available Projects Panel");
                    }
                    if (menuItem == null)
                    {
                        menuItem = handler.FindMenuItem(parentMenuItem, "View &Available Quilt Patterns Panel");
                    }

                    if (menuItem == null)
                    {
                        menuItem = handler.FindMenuItem(parentMenuItem, "View &Available Sewing Patterns Panel");
                    }

                    if (menuItem == null)
                    {
                        menuItem = handler.FindMenuItem(parentMenuItem, "View &Available Embroidery Files Panel");
                    }
                }
            }

            return menuItem;
        }
	}
}
