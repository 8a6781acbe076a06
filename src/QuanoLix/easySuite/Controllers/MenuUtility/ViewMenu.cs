/*
 * Builds a View menu holding a Left Panel item and a separator, plus empty toolbar-button and
 * context-menu arrays for a host to merge. CreateMenuItems is the only path that creates the
 * items, so it must run before SetClickEvents or EnableMenuItems can reach them.
 * CreateToolBarButtons works on parentToolBar, which only the ToolBar constructor sets.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

namespace QuanoLix.easySuite.Controllers.MenuUtility
{
	#region ViewMenu
	/// <summary>
	/// Manages easySuite.Controllers.MenuUtility View Menu and ToolBarButtons
	/// </summary>
	public class ViewMenu
	{
		#region Begin Base Code

		private QuanoLix.easySuite.easyModules.easyModule currentModule;
		private MenuImageLib.MenuImage _menuImages;

		#region MenuItems

		public ToolBar parentToolBar;
		public MenuItem[] menuItems;
		private MenuItem menuItemViewOptionsPanel;
		private MenuItem menuItemViewSeparator1;
		public MenuItem[] contextMenuItems;
		public ToolBarButton[] toolBarButtons;

		#endregion
		#region Constructors
		private System.ComponentModel.IContainer components; 

		public ViewMenu()
		{
		}
		public ViewMenu(System.Windows.Forms.ToolBar parenttoolbar)
		{
			this.parentToolBar = parenttoolbar;
		}
		public ViewMenu(QuanoLix.easySuite.easyModules.easyModule currentmodule)
		{
			currentModule = currentmodule;
		}

		#endregion
		#region InitializeComponent

		/// <summary>
		/// Creates fresh items on every call, so a second CreateMenuItems drops the earlier items
		/// and any Click handlers on them. Text "-" makes an item draw as a separator, and "&amp;"
		/// marks its access-key letter.
		/// </summary>
		private void InitializeComponent(){
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HelpMenu));
			this.menuItemViewOptionsPanel = new System.Windows.Forms.MenuItem();
			this.menuItemViewSeparator1 = new System.Windows.Forms.MenuItem();
			this._menuImages = new MenuImage(this.components);
			this._menuImages.SetImages();

			// 
			// menuItemViewOptionsPanel
			// 
			this.menuItemViewOptionsPanel.Checked = true;
			this.menuItemViewOptionsPanel.Index = 0;
            this._menuImages.SetMenuImage(this.menuItemViewOptionsPanel, null);
			this.menuItemViewOptionsPanel.OwnerDraw = true;
			this.menuItemViewOptionsPanel.Text = "&Left Panel";
			// 
			// menuItemViewSeparator1
			// 
			this.menuItemViewSeparator1.Checked = true;
			this.menuItemViewSeparator1.Index = 0;
            this._menuImages.SetMenuImage(this.menuItemViewSeparator1, null);
			this.menuItemViewSeparator1.OwnerDraw = true;
			this.menuItemViewSeparator1.Text = "-";
		}

		#endregion
		#region CreateMenuItems

		/// <summary>
		/// Creates easySuite.Controllers.MenuUtility View MenuItems & MenuItems Array
		/// </summary>
		public virtual void CreateMenuItems(){
			this.InitializeComponent(); 

			menuItems =new MenuItem[]{
										 menuItemViewOptionsPanel,									 
										 menuItemViewSeparator1									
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
		///  Creates easySuite.Controllers.MenuUtility View ToolBarButtons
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
		///  Creates easySuite.Controllers.MenuUtility View ContextMenuItems
		/// </summary>
		public virtual void CreateContextMenuItems(){
			// Left empty rather than null, so callers can loop over it without a check.
			contextMenuItems=new MenuItem[0];
		}

		#endregion
		#endregion
		#region Event Handlers							

		/// <summary>
		///  Sets easySuite.Controllers.MenuUtility View Menu, ContextMenu & ToolBarButton Click and MouseInput Events
		/// </summary>
		public void SetClickEvents()
		{
			// The null check lets this run before CreateMenuItems without error, but then nothing
			// is attached; calling it twice attaches the handler twice.
			if(menuItemViewOptionsPanel != null)
				menuItemViewOptionsPanel.Click += new System.EventHandler(this.menuItemViewOptionsPanel_Click);
		}

		public void menuItemViewOptionsPanel_Click(object sender, System.EventArgs e)
		{
		}

		#endregion
		#region MenuUtility Support Routines

		#region EnableMenuItems

		/// <summary>
		/// Reads the field at call time, so CreateMenuItems must have run for this to reach the
		/// live item.
		/// </summary>
		public void EnableMenuItems(bool enableViewOptionsPanel)
		{
			MenuUtility_Handler h = new MenuUtility_Handler();
			h.EnableMenuItem(menuItemViewOptionsPanel, enableViewOptionsPanel);
			h = null;
		}
		#endregion				
		#endregion
	}
	#endregion
}
