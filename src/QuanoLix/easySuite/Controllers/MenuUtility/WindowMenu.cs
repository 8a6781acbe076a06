/*
 * Builds a Window menu of New Window, a separator, Tile Horizontal, Tile Vertical, Cascade and a
 * hidden Arrange Icons item, plus empty toolbar-button and context-menu arrays. CreateMenuItems
 * creates all six items, so it must run before SetClickEvents or EnableMenuItems can reach them,
 * since both read the same private fields. CreateToolBarButtons sizes parentToolBar, which only
 * the ToolBar constructor sets.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

namespace QuanoLix.easySuite.Controllers.MenuUtility
{
	#region WindowMenu
	/// <summary>
	/// Manages easySuite.Controllers.MenuUtility Window Menu and ToolBarButtons
	/// </summary>
	public class WindowMenu
	{
		#region Begin Base Code

		private QuanoLix.easySuite.easyModules.easyModule currentModule;
		private MenuImageLib.MenuImage _menuImages;

		#region MenuItems

		public ToolBar parentToolBar;
		public MenuItem[] menuItems;
		private MenuItem menuItemWindowNewWindow;
		private MenuItem menuItemWindowSeparator1;
		private MenuItem menuItemWindowTileHorizontal;
		private MenuItem menuItemWindowTileVertical;
		private MenuItem menuItemWindowCascade;
		private MenuItem menuItemWindowArrangeIcons;
		public MenuItem[] contextMenuItems;
		public ToolBarButton[] toolBarButtons;

		#endregion
		#region Constructors
		private System.ComponentModel.IContainer components; 

		public WindowMenu()
		{
		}
		public WindowMenu(System.Windows.Forms.ToolBar parenttoolbar)
		{
			this.parentToolBar = parenttoolbar;
		}
		public WindowMenu(QuanoLix.easySuite.easyModules.easyModule currentmodule)
		{
			currentModule = currentmodule;
		}

		#endregion
		#region InitializeComponent

		/// <summary>
		/// Each call makes new items with Index 0 to 5, matching their order in the menuItems
		/// array. Ampersands mark access keys, and Text "-" draws the second item as a separator.
		/// Arrange Icons gets Visible = false, yet it stays in the array, is wired in
		/// SetClickEvents and is switched by EnableMenuItems, so showing it needs only its Visible
		/// flag.
		/// </summary>
		private void InitializeComponent(){
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HelpMenu));
			this.menuItemWindowNewWindow = new System.Windows.Forms.MenuItem();
			this.menuItemWindowSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuItemWindowTileHorizontal = new System.Windows.Forms.MenuItem();
			this.menuItemWindowTileVertical = new System.Windows.Forms.MenuItem();
			this.menuItemWindowCascade = new System.Windows.Forms.MenuItem();
			this.menuItemWindowArrangeIcons = new System.Windows.Forms.MenuItem();

			this._menuImages = new MenuImage(this.components);
			this._menuImages.SetImages();

			// 
			// menuItemWindowNewWindow
			// 
			this.menuItemWindowNewWindow.Index = 0;
			this._menuImages.SetMenuImage(this.menuItemWindowNewWindow, null);
			this.menuItemWindowNewWindow.OwnerDraw = true;
			this.menuItemWindowNewWindow.Text = "&New Window";
			// 
			// menuItemWindowSeparator1
			// 
			this.menuItemWindowSeparator1.Index = 1;
			this._menuImages.SetMenuImage(this.menuItemWindowSeparator1, null);
			this.menuItemWindowSeparator1.OwnerDraw = true;
			this.menuItemWindowSeparator1.Text = "-";
			// 
			// menuItemWindowTileHorizontal
			// 
			this.menuItemWindowTileHorizontal.Index = 2;
			this._menuImages.SetMenuImage(this.menuItemWindowTileHorizontal, null);
			this.menuItemWindowTileHorizontal.OwnerDraw = true;
			this.menuItemWindowTileHorizontal.Text = "Tile &Horizontal";
			// 
			// menuItemWindowTileVertical
			// 
			this.menuItemWindowTileVertical.Index = 3;
			this._menuImages.SetMenuImage(this.menuItemWindowTileVertical, null);
			this.menuItemWindowTileVertical.OwnerDraw = true;
			this.menuItemWindowTileVertical.Text = "Tile &Vertical";
			// 
			// menuItemWindowCascade
			// 
			this.menuItemWindowCascade.Index = 4;
			this._menuImages.SetMenuImage(this.menuItemWindowCascade, null);
			this.menuItemWindowCascade.OwnerDraw = true;
			this.menuItemWindowCascade.Text = "&Cascade";
			// 
			// menuItemWindowArrangeIcons
			// 
			this.menuItemWindowArrangeIcons.Index = 5;
			this._menuImages.SetMenuImage(this.menuItemWindowArrangeIcons, null);
			this.menuItemWindowArrangeIcons.OwnerDraw = true;
			this.menuItemWindowArrangeIcons.Text = "Arrange &Icons";
			this.menuItemWindowArrangeIcons.Visible = false;
		}

		#endregion
		#region CreateMenuItems

		/// <summary>
		/// Creates easySuite.Controllers.MenuUtility Window MenuItems & MenuItems Array
		/// </summary>
		public virtual void CreateMenuItems(){
			this.InitializeComponent(); 

			// The order here is the order shown in the menu, with the separator between New Window
			// and the arranging commands.
			menuItems =new MenuItem[]{
										 menuItemWindowNewWindow,									 
										 menuItemWindowSeparator1,									 
										 menuItemWindowTileHorizontal,									 
										 menuItemWindowTileVertical,									 
										 menuItemWindowCascade,									 
										 menuItemWindowArrangeIcons									
									 };

			// 
			// ClearNullsFromArray
			// 
			MenuUtility_Handler h = new MenuUtility_Handler();
			// menuItems is replaced by the array the handler returns, so read the field after this
			// call rather than keeping the literal array above.
			menuItems = h.ClearNullsFromArray_MenuItems(menuItems);
			h = null;
		}

		#endregion
		#region CreateToolBarButtons

		/// <summary>
		///  Creates easySuite.Controllers.MenuUtility Window ToolBarButtons
		/// </summary>
		public virtual void CreateToolBarButtons(){
			// 
			// Reset toolBarButtons
			// 
			toolBarButtons=new ToolBarButton[0];

			// 
			// Set ToolBar Buttons
			// 
			int new_width=0;
			int new_height=0;
			MenuUtility_Handler h = new MenuUtility_Handler();
			// Both sizes are 0, and parentToolBar is null unless the ToolBar constructor was used.
			h.SetToolBarSize(new_width, new_height, parentToolBar);

			// 
			// ClearNullsFromArray
			// 
			toolBarButtons = h.ClearNullsFromArray_ToolBarButtons(toolBarButtons);
			h = null;
		}

		#endregion
		#region CreateContextMenuItems

		/// <summary>
		///  Creates easySuite.Controllers.MenuUtility Window ContextMenuItems
		/// </summary>
		public virtual void CreateContextMenuItems(){
			// Left empty rather than null, so callers can loop over it without a check.
			contextMenuItems=new MenuItem[0];
		}

		#endregion
		#endregion
		#region Event Handlers							

		/// <summary>
		///  Sets easySuite.Controllers.MenuUtility Window Menu, ContextMenu & ToolBarButton Click and MouseInput Events
		/// </summary>
		public void SetClickEvents()
		{
			// Each check lets this run before CreateMenuItems without error, but then nothing is
			// attached. The separator gets no handler, and calling this twice subscribes each
			// handler twice.
			if(menuItemWindowNewWindow != null)
				menuItemWindowNewWindow.Click += new System.EventHandler(this.menuItemWindowNewWindow_Click);
			if(menuItemWindowTileHorizontal != null)
				menuItemWindowTileHorizontal.Click += new System.EventHandler(this.menuItemWindowTileHorizontal_Click);
			if(menuItemWindowTileVertical != null)
				menuItemWindowTileVertical.Click += new System.EventHandler(this.menuItemWindowTileVertical_Click);
			if(menuItemWindowCascade != null)
				menuItemWindowCascade.Click += new System.EventHandler(this.menuItemWindowCascade_Click);
			if(menuItemWindowArrangeIcons != null)
				menuItemWindowArrangeIcons.Click += new System.EventHandler(this.menuItemWindowArrangeIcons_Click);
		}


		/// <summary>
		/// Each handler is attached to one item by SetClickEvents, and for a Click event the sender
		/// is that MenuItem.
		/// </summary>
		public void menuItemWindowNewWindow_Click(object sender, System.EventArgs e){}
		public void menuItemWindowTileHorizontal_Click(object sender, System.EventArgs e){}
		public void menuItemWindowTileVertical_Click(object sender, System.EventArgs e){}
		public void menuItemWindowCascade_Click(object sender, System.EventArgs e){}
		public void menuItemWindowArrangeIcons_Click(object sender, System.EventArgs e){}

		#endregion
		#region MenuUtility Support Routines

		#region EnableMenuItems

		/// <summary>
		/// The flags map in order to the five clickable items, and the separator has none. Fields
		/// are read at call time, so CreateMenuItems must have run for this to reach the live
		/// items.
		/// </summary>
		public void EnableMenuItems(bool enableWindowNewWindow,bool enableWindowTileHorizontal,bool enableWindowTileVertical,bool enableWindowCascade,bool enableWindowArrangeIcons)
		{
			MenuUtility_Handler h = new MenuUtility_Handler();
			h.EnableMenuItem(menuItemWindowNewWindow, enableWindowNewWindow);
			h.EnableMenuItem(menuItemWindowTileHorizontal, enableWindowTileHorizontal);
			h.EnableMenuItem(menuItemWindowTileVertical, enableWindowTileVertical);
			h.EnableMenuItem(menuItemWindowCascade, enableWindowCascade);
			h.EnableMenuItem(menuItemWindowArrangeIcons, enableWindowArrangeIcons);
			h = null;
		}

		#endregion				
		#endregion
	}
	#endregion
}
