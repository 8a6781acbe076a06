/*
 * Builds an empty tools menu. CreateMenuItems loads the menu images and, when a toolbar was given,
 * points that toolbar's image list at the toolbar images. CreateMenuItems, CreateToolBarButtons
 * and CreateContextMenuItems all leave their arrays empty, and the toolbar is sized for no
 * buttons.
 */
using System.Windows.Forms;
using System.ComponentModel;

using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.Controllers.MenuUtility
{
	public class ToolsMenu
	{
		easyModule currentModule;
		/// <summary>
		/// Set only in InitializeComponent, which CreateMenuItems calls first.
		/// </summary>
		MenuImage _menuImages;

		public ToolBar parentToolBar;
		public MenuItem[] menuItems = null;
		public MenuItem[] contextMenuItems = null;
		public ToolBarButton[] toolBarButtons = null;
		private IContainer components;

		// ##########################################################################################
		public ToolsMenu()
		{
		}

		public ToolsMenu(easyModule currentmodule)
		{
			currentModule = currentmodule;
		}
		
		public ToolsMenu(ToolBar parenttoolbar)
		{
			parentToolBar = parenttoolbar;
		}


		// ##########################################################################################
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditMenu));
            			
			_menuImages = new MenuImage(components);
			_menuImages.SetImages();
					
			//Adds action to images for menus.
			if (parentToolBar != null)
			{
				// Assign the ImageList of the Buttons
				parentToolBar.ImageList = _menuImages.ImageListToolbars;
			}
		}

		// ##########################################################################################
		public virtual void CreateMenuItems()
		{
			// Call the class initialize to set the MenuImage object.
			// This takes care of the ROOT MENU ITEMS
			InitializeComponent();

			// Left as an empty array rather than null after the images are set up.
			menuItems = new MenuItem[0];
		}

		// ##########################################################################################
		public virtual void CreateToolBarButtons()
		{
			MenuUtility_Handler menuUtilities = new MenuUtility_Handler();
			
			toolBarButtons = new ToolBarButton[0];

			int numberOfButtons = 0;
			int numberOfSeparators = 0;

            // With zero buttons and zero separators, the toolbar height becomes the image height
            // plus 6 (3 px padding on each side). The width becomes (w+0)*(0-0)+9*0+9 = 9 px, just
            // the trailing separator width. Nothing changes when parentToolBar is null.
            menuUtilities.SetToolBarSize(numberOfButtons, numberOfSeparators, parentToolBar);


			// Clean up nulls in the array.
			toolBarButtons = menuUtilities.ClearNullsFromArray_ToolBarButtons(toolBarButtons);
            
			menuUtilities = null;
		}

		// ##########################################################################################
		public virtual void CreateContextMenuItems()
		{
			contextMenuItems = new MenuItem[0];
		}

		// ##########################################################################################
		public void EnableMenuItems()
		{
		}

		// ##########################################################################################
	}
}
