/*
 * Locates the items of an existing window menu by their caption text, gives them images, and
 * routes their clicks to the MDI parent's layout or to the file menu's new-item handler. The
 * constructor stores the parent menu, toolbar, file menu and MDI form. CreateMenuItems runs
 * InitializeComponent, which fills the item fields, so it must run before EnableMenuItems can act
 * on real items. One handler object does the lookup, the toolbar sizing and the enabling; Dispose
 * sets it to null. The create methods make empty arrays, so this menu adds no new items, buttons
 * or context items.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;
using System.Windows.Forms.Design;
using System.Windows.Forms.ComponentModel;
using System.ComponentModel.Design;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

namespace QuanoLix.easySuite.easyModules.Controllers.MenuUtility
{
	/// <summary>
	/// Summary description for IWindowMenu.
	/// </summary>
	public class IWindowMenu 
	{
		/// <summary>
		/// Created in InitializeComponent from the components container, and SetImages is called on
		/// it there.
		/// </summary>
		public MenuImage _menuImages;
		/// <summary>
		/// Created by both constructors, cleared by Dispose, and created again by
		/// InitializeHandler.
		/// </summary>
		public IMenuUtility_Handler handler;

		/// <summary>
		/// Its child items are searched by caption text in InitializeComponent.
		/// </summary>
		public MenuItem parentMenuItem;
		public ToolBar parentToolBar;
		public MenuItem[] menuItems;
		public MenuItem[] contextMenuItems;
		public ToolBarButton[] toolBarButtons;

		public IFileMenu fileMenuUtility;

		/// <summary>
		/// Its LayoutMdi is called by the tile, cascade and arrange handlers; when null, those
		/// handlers do nothing.
		/// </summary>
		public Form mdiParent;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		public System.ComponentModel.IContainer components = null; 
				
		public int easyThreadsModuleID = 1; 
		public int easyWebsitesModuleID = 7;
		public int easyEmbFileModuleID = 2; 
		public int zalteRexModuleID = 3; 
		public int easyPeopleModuleID = 4; 
		public int easyFabricsModuleID = 5; 
		public int easyQuiltPatternsModuleID = 6; 
		public int easyNotionsModuleID = 7; 
		public int easyBooksModuleID = 8; 
		public int easyMagazinesModuleID = 9; 
		public int easyNotesModuleID = 10; 
		public int easyListsModuleID = 11; 
		public int easyTasksModuleID = 12;
		public int easyPasswordsModuleID = 14;
		public int easyRecipesModuleID = 15;
		public int easyMealsModuleID = 16;
		public int easyGroceryListsModuleID = 17;
		public int easySewingPatternsModuleID = 19; 


		public bool methodsPreviouslyAppended = false;


		/// <summary>
		/// Only creates the handler, so parentMenuItem, parentToolBar, fileMenuUtility and
		/// mdiParent stay null and the click handlers do nothing until these fields are set.
		/// </summary>
		public IWindowMenu():base()
		{
			handler = new IMenuUtility_Handler();
		}

		public IWindowMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, IFileMenu filemenuutility, Form mdiparent)
		{
			handler = new IMenuUtility_Handler();
			this.parentMenuItem =parentMenuItem;
			this.parentToolBar = parenttoolbar;
			this.fileMenuUtility = filemenuutility;
			this.mdiParent = mdiparent;
		}
		/// <summary>
		/// The designer container is disposed only when disposing is true, but the handler is
		/// cleared in both cases.
		/// </summary>
		protected void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// After this, CreateToolBarButtons and EnableMenuItems skip their handler calls until
			// InitializeHandler runs; InitializeComponent does not check for null.
			this.handler = null;
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Handles locating controls from the menu item and 
		///	setting the images for them
		/// </summary>
		public virtual void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container(); //Leave this as default

			System.Resources.ResourceManager res = new System.Resources.ResourceManager(typeof(IWindowMenu));

			//locate menu items
			
			this.menuItemWindowNewWindow = handler.FindMenuItem(parentMenuItem,"&New Window");
			this.menuItemWindowSeparator1 = handler.FindMenuItem(parentMenuItem,"-");
			this.menuItemWindowTileHorizontal = handler.FindMenuItem(parentMenuItem,"Tile &Horizontal");
			this.menuItemWindowTileVertical = handler.FindMenuItem(parentMenuItem,"Tile &Vertical");
			this.menuItemWindowCascade = handler.FindMenuItem(parentMenuItem,"&Cascade");
			this.menuItemWindowArrangeIcons = handler.FindMenuItem(parentMenuItem,"Arrange &Icons");

			//set images for menu items
			this._menuImages = new MenuImage(components); 
			this._menuImages.SetImages();
		}
		#endregion
		
		public virtual void InitializeHandler()
		{
			this.handler = new IMenuUtility_Handler();
		}

		#region Menu Item Methods
		/// <summary>
		/// Each holds what FindMenuItem returns for its caption, such as "&amp;New Window", and
		/// stays null until InitializeComponent runs.
		/// </summary>
		public System.Windows.Forms.MenuItem menuItemWindowNewWindow;
		public System.Windows.Forms.MenuItem menuItemWindowSeparator1;
		public System.Windows.Forms.MenuItem menuItemWindowTileHorizontal;
		public System.Windows.Forms.MenuItem menuItemWindowTileVertical;
		public System.Windows.Forms.MenuItem menuItemWindowCascade;
		public System.Windows.Forms.MenuItem menuItemWindowArrangeIcons;

		/// <summary>
		/// Sets up the MenuItems to be added to the interface
		/// </summary>
		public virtual void CreateMenuItems()
		{
			// Runs the lookup and the image setup first, so EnableMenuItems only acts on real
			// items after this call.
			InitializeComponent();
			// Empty array: the window items already exist under parentMenuItem and are only
			// located, not added.
			menuItems  = new MenuItem[]{};

		}
		/// <summary>
		/// Sets up the toolbar buttons to be added to the interface
		/// </summary>
		public virtual void CreateToolBarButtons()
		{
			toolBarButtons  = new ToolBarButton[]{};
			// With index 0 and count 0, the toolbar gets no buttons from this menu.
			int newBtnIndx = 0;
			int buttonCount = 0; //Window has no toolbar buttons
			if(handler != null)
				handler.SetToolBarSize(newBtnIndx,buttonCount,this.parentToolBar); //add toolbar buttons to the end
		}
		/// <summary>
		/// Sets up the context MenuItems to be added to the interface
		/// </summary>
		public virtual void CreateContextMenuItems()
		{
			contextMenuItems  = new MenuItem[]{};
		}
		/// <summary>
		/// Sets up the event handlers for any menu controls
		/// </summary>
		public virtual void SetClickEvents()
		{
		}

		/// <summary>
		/// Passes the same sender and args on, so New Window does the same as the file menu's
		/// new-item handler; nothing happens when fileMenuUtility is null.
		/// </summary>
		public virtual void menuItemWindowNewWindow_Click(object sender, System.EventArgs e)
		{
			if(this.fileMenuUtility != null)
			this.fileMenuUtility.menuItemFileNew_Click(sender, e);

		}
	
		public virtual void menuItemWindowTileHorizontal_Click(object sender, System.EventArgs e)
		{
			if(this.mdiParent != null)
				mdiParent.LayoutMdi(System.Windows.Forms.MdiLayout.TileHorizontal);
		}
	
		public virtual void menuItemWindowTileVertical_Click(object sender, System.EventArgs e)
		{
			if(this.mdiParent != null)
				mdiParent.LayoutMdi(System.Windows.Forms.MdiLayout.TileVertical);
		}
	
		public virtual void menuItemWindowCascade_Click(object sender, System.EventArgs e)
		{
			if(this.mdiParent != null)
				mdiParent.LayoutMdi(System.Windows.Forms.MdiLayout.Cascade);
		}

		public virtual void menuItemWindowArrangeIcons_Click(object sender, System.EventArgs e)
		{
			if(this.mdiParent != null)
				mdiParent.LayoutMdi(System.Windows.Forms.MdiLayout.ArrangeIcons);
		}

		/// <summary>
		/// Enables or disables the menu items
		/// </summary>
		public virtual void EnableMenuItems(bool enableWindowNewWindow, bool enableWindowTileHorizontal,bool enableWindowTileVertical, bool enableWindowCascade, bool enableWindowArrangeIcons) 
		{
			//
			//toggle the availability of menu items:
			//
			if(this.handler != null)
			{
				// Each flag maps to one item; the separator has no flag and is left unchanged.
				handler.EnableMenuItem(this.menuItemWindowNewWindow, enableWindowNewWindow);
				handler.EnableMenuItem(this.menuItemWindowTileHorizontal, enableWindowTileHorizontal);
				handler.EnableMenuItem(this.menuItemWindowTileVertical, enableWindowTileVertical);
				handler.EnableMenuItem(this.menuItemWindowCascade, enableWindowCascade);
				handler.EnableMenuItem(this.menuItemWindowArrangeIcons, enableWindowArrangeIcons);
			}
		}
		#endregion
	}
}
