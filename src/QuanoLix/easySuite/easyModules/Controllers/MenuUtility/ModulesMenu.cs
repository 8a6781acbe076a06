using System;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;


namespace QuanoLix.easySuite.easyModules.Controllers.MenuUtility
{
	/// <summary>
	/// Summary description for ModulesMenu.
	/// </summary>
	public class ModulesMenu
	{
		/// <summary>
		/// This class keeps the same public fields as the other menu controllers, so callers can
		/// set them the same way.
		/// </summary>
		public MenuImage _menuImages;
		public IMenuUtility_Handler handler;

		public MenuItem parentMenuItem;
		public ToolBar parentToolBar;
		public MenuItem[] menuItems;
		public MenuItem[] contextMenuItems;
		public ToolBarButton[] toolBarButtons;

		public IFileMenu fileMenuUtility;

		public Form mdiParent;

		public bool methodsPreviouslyAppended = false;
	

		/// <summary>
		/// Unlike IWindowMenu, this constructor creates no handler and sets no parent references.
		/// Every field stays null until the caller assigns it.
		/// </summary>
		public ModulesMenu()
		{
		}
		
		/// <summary>
		/// Can hook in code at appropriate time
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public virtual void menuItemModulesOpen_Click(System.Object sender, System.EventArgs e)
		{
		
		}
	
	}
}
