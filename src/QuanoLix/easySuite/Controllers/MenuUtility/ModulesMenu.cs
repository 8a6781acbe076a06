using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;

using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.ConfigDAO;

namespace QuanoLix.easySuite.Controllers.MenuUtility
{
	/// <summary>
	/// Builds the module selector: a root item followed by one entry per included and active row of
	/// modulesDataTable.
	/// </summary>
	public class ModulesMenu
	{
		easyModule currentModule;
		MenuImage _menuImages;

		public ToolBar parentToolBar;
		public MenuItem[] menuItems = null;
		public MenuItem[] contextMenuItems = null;
		public ToolBarButton[] toolBarButtons = null;
		public DataTable modulesDataTable = null;
		private IContainer components;

		private MenuItem menuItemSeparator;
		private ToolBarButton toolBarButtonSeparator;

		// ##########################################################################################
		public ModulesMenu()
		{
		}

		public ModulesMenu(easyModule currentmodule)
		{
			currentModule = currentmodule;
		}
		
		public ModulesMenu(ToolBar parenttoolbar)
		{
			parentToolBar = parenttoolbar;
		}

		public ModulesMenu(easyModule currentmodule, DataTable modulesdatatable)
		{
			currentModule = currentmodule;
			modulesDataTable = modulesdatatable;
		}

		public ModulesMenu(ToolBar parenttoolbar, DataTable modulesdatatable)
		{
			parentToolBar = parenttoolbar;
			modulesDataTable = modulesdatatable;
		}


		// ##########################################################################################
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ModulesMenu));
            			
			menuItemSeparator = new MenuItem();

			toolBarButtonSeparator = new ToolBarButton();

			_menuImages = new MenuImage(components);
			_menuImages.SetImages();
					
			
			//Adds action to images for menus.
			if (parentToolBar != null)
			{
				// Assign the ImageList of the Buttons
				parentToolBar.ImageList = _menuImages.ImageListToolbars;
			}

			/////////////////////////////////////////////////////////////////////
			/////////////// Setup Default MenuItems /////////////////////////////
			_menuImages.SetMenuImage(menuItemSeparator, null);
			menuItemSeparator.OwnerDraw = true;
			menuItemSeparator.Text = "-";


			/////////////////////////////////////////////////////////////////////
			/////////////// Setup Default Toolbar Buttons ///////////////////////
			//ImageIndex allows a blank (no images) for the space between the buttons
			toolBarButtonSeparator.ImageIndex = 20;

			toolBarButtonSeparator.Tag = "-";
			toolBarButtonSeparator.Style = ToolBarButtonStyle.Separator;
		}

		// ##########################################################################################
		public virtual void CreateMenuItems()
		{
			// Call the class initialize to set the MenuImage object.
			// This takes care of the ROOT MENU ITEMS
			InitializeComponent();

			MenuUtility_Handler menuUtilities = new MenuUtility_Handler();

			// This count uses the same included and active filter as the loops below, so the array
			// sizes match the rows that are added.
			int numberOfModules = GetNumberOfModules();

			// Need extra MenuItem space for the Menus.
			// Add one to adjust for the last line separator that is not needed.
			int paddingForMenus = 1;

			///////////////////////////////////////////////////////////////
			///////////////////// MenuItems - Root Menu Item  /////////////
			// Create the array of MenuItems.
			// Double the menu items array because of the separators for each MenuItem.
			menuItems = new MenuItem[(numberOfModules * 2) + paddingForMenus];
			// displayOrderCounter is both the array slot and the item Index, while menuItemCounter
			// counts only module entries, for the last-separator check.
			int displayOrderCounter = 0;
			int menuItemCounter = 0;
			
			// "17" is the image value for the root selector item, and Alt0 leaves it without a
			// shortcut.
			MenuItem menuItemModule = menuUtilities.CreateMenuItem(displayOrderCounter, "Module Selector", "17", Shortcut.Alt0);
			if (menuItems.Length > displayOrderCounter)
			{
				menuItems[displayOrderCounter] = menuItemModule;
			}
            displayOrderCounter++;

			// Create and assign the MenuItem separator for the "Module Selector" root MenuItem.
			menuItemSeparator = createMenuItemSeparator(displayOrderCounter);

			if (menuItems.Length > displayOrderCounter)
			{
				menuItems[displayOrderCounter] = menuItemSeparator;
			}
            displayOrderCounter++;


			/////////////////////////////////////////////////////////////////
			//////////////// MenuItems - Submenu of root menu item //////////
			Modules modulesTable = new Modules(); 

			if (modulesDataTable != null)
			{
				// Each flag is parsed from its string form, so a value that is not "True" or
				// "False" throws a FormatException.
				foreach (DataRow drModule in modulesDataTable.Rows)
				{
					// Don't include excluded and inactive modules.
					if (Convert.ToBoolean(drModule[modulesTable.FIELD_MODULEISINCLUDED].ToString()) == true)
					{

					if (Convert.ToBoolean(drModule[modulesTable.FIELD_MODULEISACTIVE].ToString()) == true)
					{
						MenuItem menuItemModuleValue = menuUtilities.CreateMenuItem(displayOrderCounter, drModule[modulesTable.FIELD_MODULENAME].ToString(), drModule[modulesTable.FIELD_MODULEIMAGEINDEXVALUE].ToString(), Shortcut.Alt0);
						menuItemModuleValue.Enabled = Convert.ToBoolean(drModule[modulesTable.FIELD_MODULEISACTIVE].ToString());
						menuItemModuleValue.Enabled = true;

						if (menuItems.Length > displayOrderCounter)
						{
							menuItems[displayOrderCounter] = menuItemModuleValue;
						}
                        displayOrderCounter++;

						// Do not add a separator for the last item.
						if (menuItemCounter < (numberOfModules) - 1)
						{
							// Create and assign the MenuItem separator for this module MenuItem.
							menuItemSeparator = createMenuItemSeparator(displayOrderCounter);

							if (menuItems.Length > displayOrderCounter)
							{
								menuItems[displayOrderCounter] = menuItemSeparator;
							}
                            displayOrderCounter++;

						}

						menuItemCounter++;
						
					}	// drModule[modulesTable.FIELD_MODULEISACTIVE].ToString()
						
					}	// drModule[modulesTable.FIELD_MODULEISINCLUDED].ToString()

				}	// foreach

			}	// modulesDataTable

			
			// Remove nulls from the menu items array.
			menuItems = menuUtilities.ClearNullsFromArray_MenuItems(menuItems);


			menuUtilities = null;
			modulesTable = null;

		}

		// ##########################################################################################
		private MenuItem createMenuItemSeparator(int menuCounter)
		{
			// A new item is needed for each separator, because one MenuItem can sit in only one
			// menu.
			menuItemSeparator = new MenuItem();
			menuItemSeparator.Index = menuCounter;

			_menuImages.SetMenuImage(menuItemSeparator, null);
			menuItemSeparator.OwnerDraw = true;
			menuItemSeparator.Text = "-";

			return menuItemSeparator;
		}

		// ########################################################################################## 
		public virtual void CreateToolBarButtons()
		{
			MenuUtility_Handler menuUtilities = new MenuUtility_Handler();

			// _menuImages is only set by CreateMenuItems, so if that has not run first the toolbar
			// keeps its current image list.
			if (parentToolBar != null && _menuImages != null)
			{
				// Assign the ImageList of the Buttons
				parentToolBar.ImageList = _menuImages.ImageList;
			}


			int displayOrderCounter = 0;
			int separatorCounter = 0;
			int numberOfModules = GetNumberOfModules();
            
			// Create the array of ModuleToolbarButons.
			toolBarButtons = new ToolBarButton[numberOfModules + 1];
			int numberOfButtonObjects = 0;
			ToolBarButton toolBarButtonModule = menuUtilities.CreateToolbarButton(numberOfButtonObjects, "Module Selector", 17, "Module Selector");
			
			//Add to Toolbar Button[] array
			toolBarButtons[displayOrderCounter] = toolBarButtonModule;
			 displayOrderCounter++;


			/////////////////////////////////////////////////////////////////
			//////////////// ModuleToolbarButtons - Module(s) ///////////
			Modules modulesTable = new Modules();

			if (modulesDataTable != null)
			{
			foreach (DataRow drModule in modulesDataTable.Rows)
			{
				// Don't include excluded and inactive modules.
                if (Convert.ToBoolean(drModule[modulesTable.FIELD_MODULEISINCLUDED].ToString()) == true)
				{
                    if (Convert.ToBoolean(drModule[modulesTable.FIELD_MODULEISACTIVE].ToString()) == true)
					{
						if (modulesDataTable != null)
						{

							// The image value column must parse as an integer here, while the menu
							// path passes it on as a string.
							ToolBarButton moduleToolBarButtonValue = menuUtilities.CreateToolbarButton(numberOfButtonObjects, drModule[modulesTable.FIELD_MODULENAME].ToString(), Convert.ToInt32(drModule[modulesTable.FIELD_MODULEIMAGEINDEXVALUE].ToString()), drModule[modulesTable.FIELD_MODULENAME].ToString());
							toolBarButtons[displayOrderCounter] = moduleToolBarButtonValue;
							toolBarButtons[displayOrderCounter].Enabled = Convert.ToBoolean(drModule[modulesTable.FIELD_MODULEISACTIVE].ToString());
							toolBarButtons[displayOrderCounter].Enabled = true;
							displayOrderCounter++;

							numberOfButtonObjects++;

						}
						
					}

				}
				
			}
			}

			// Calculate total separation
			int totalCount = displayOrderCounter;
			// No separators are added to this toolbar, so this count stays zero.
			int totalSeparatorCount = separatorCounter;
			
            
			// Set ToolBar size.
			menuUtilities.SetToolBarSize(totalCount, totalSeparatorCount, parentToolBar);


            // Clean up nulls in the array.
            toolBarButtons = menuUtilities.ClearNullsFromArray_ToolBarButtons(toolBarButtons);
            
			
			menuUtilities = null;
            modulesTable = null;
		}

		// ##########################################################################################
		public virtual void CreateContextMenuItems()
		{
			contextMenuItems = new MenuItem[0];
		}

		// ##########################################################################################
		public void SetClickEvents()
		{
		}

		// ##########################################################################################
		public void menuItemModules_Click(object sender, EventArgs e)
		{
		}

		// ##########################################################################################
		public void EnableMenuItems(bool enableModulesModule)
		{
			MenuUtility_Handler menuUtilities = new MenuUtility_Handler();

			menuUtilities = null;
		}

		// ##########################################################################################
		public virtual int GetNumberOfModules()
		{
			// Create a blank counter for getting the appropriate amount of modules.
			int numberOfModules = 0;

			Modules modulesTable = new Modules();

			if (modulesDataTable != null)
			{
				foreach (DataRow drModule in modulesDataTable.Rows)
				{
					// Don't include excluded and inactive modules.
					if (Convert.ToBoolean(drModule[modulesTable.FIELD_MODULEISINCLUDED].ToString()) == true)
					{
						if (Convert.ToBoolean(drModule[modulesTable.FIELD_MODULEISACTIVE].ToString()) == true)
						{
							numberOfModules++;
						}
					}
				}
			}

			modulesTable = null;

			return numberOfModules;
		}

		// ##########################################################################################
		public virtual int GetNumberOfModulesWithSeparators()
		{
			// In this case we know that the parent item on the menu bar needs to be counted, so
			// assume 1 less item and apply separators to all others.

			// Create a blank counter for getting the appropriate amount of modules.
			int numberOfModules = 0;

			Modules modulesTable = new Modules();

			if (modulesDataTable != null)
			{
				foreach (DataRow drModule in modulesDataTable.Rows)
				{
					// A value compared with itself is always equal, but Convert.ToInt32 still
					// throws if the id is not numeric.
					if (Convert.ToInt32(drModule[modulesTable.FIELD_MODULEID].ToString()) == Convert.ToInt32(drModule[modulesTable.FIELD_MODULEID].ToString()))
					{
						// Don't include excluded and inactive modules.
						if (Convert.ToBoolean(drModule[modulesTable.FIELD_MODULEISINCLUDED].ToString()) == true)
						{
							if (Convert.ToBoolean(drModule[modulesTable.FIELD_MODULEISACTIVE].ToString()) == true)
							{
								numberOfModules++;
							}
						}
					}                     
				}
			}

			// Assume menu item padding on the menu bar.
			numberOfModules++;

			return numberOfModules - 1;
		}
		
		// ##########################################################################################
	}
}
