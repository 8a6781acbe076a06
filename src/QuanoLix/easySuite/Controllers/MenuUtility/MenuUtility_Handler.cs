using System;
using System.Windows.Forms;
using System.ComponentModel;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

namespace QuanoLix.easySuite.Controllers.MenuUtility
{
	/// <summary>
	/// Helper that builds menu items and toolbar buttons, loading the shared image set on first use
	/// and sizing toolbars from their image size.
	/// </summary>
	public class MenuUtility_Handler
	{
		MenuImage _menuImages;
		private IContainer components;
		int buttonWidth = 24;
		int separatorWidth = 9;
		
		// ##########################################################################################
		public MenuUtility_Handler()
		{
		}

		// ##########################################################################################
		public MenuItem CreateMenuItem(int index, string text, string imageIndexValue, Shortcut newShortCut)
		{
			// The image set is built lazily, so the first call on a fresh handler pays for loading
			// it.
			if (_menuImages == null)
			{
				SetImages();
			}
						
			// Create the MenuItem.
			MenuItem newMenuItem = new MenuItem();
			newMenuItem.Text = text;
			newMenuItem.Checked = false;

			// Owner drawing is what lets the image set paint an icon beside the text, so every
			// item is flagged this way.
			newMenuItem.OwnerDraw = true;

			// If this is a line separator then do not assign the image id to the MenuItem
			if (imageIndexValue != "")
			{
				// An empty image value marks a line separator, which gets no image id.
				_menuImages.SetMenuImage(newMenuItem, imageIndexValue);
			}
			else
			{
				_menuImages.SetMenuImage(newMenuItem, null);
			}
			
			// Alt0 is used by callers as "no shortcut", so it can never be assigned as a real
			// shortcut here.
			if (newShortCut != Shortcut.Alt0)
			{
				newMenuItem.Shortcut = newShortCut;
			}
						
			// Index sets the position of the item once it belongs to a parent menu.
			newMenuItem.Index = index;

			return newMenuItem;
		}

		// ##########################################################################################
		public ToolBarButton CreateToolbarButton(int index, string tag, int imageIndex, string toolTipText)
		{
			// This check and SetImages run for every button, but the returned button only carries
			// an image index into whatever list the toolbar already has.
			if (_menuImages == null)
			{
				SetImages();
			}
			
			// Create the ToolBarButton.
			ToolBarButton newToolBarButton = new ToolBarButton();
			newToolBarButton.ImageIndex = imageIndex;
			newToolBarButton.Tag = tag;
			newToolBarButton.ToolTipText = toolTipText; 
			newToolBarButton.Style = ToolBarButtonStyle.PushButton;

			return newToolBarButton;
		}


		// ##########################################################################################
		public void EnableMenuItem(MenuItem menuItem, bool enableMenuItem)
		{
			// Failures while enabling are swallowed, so a caller never sees an exception from this
			// method.
			try
			{
				if (menuItem != null)
				{
					menuItem.Enabled = enableMenuItem;
				}
			}
			catch(Exception ex)
			{
				string errorMsg = ex.Message;
				string errorTrace = ex.StackTrace;
			}
		}

		// ##########################################################################################
		public void EnableToolbarButton(ToolBarButton toolBarButton, bool enable)
		{
			// A null button is ignored rather than reported.
			if (toolBarButton != null)
			{
				toolBarButton.Enabled = enable;
			}
		}

		// ##########################################################################################
		public void EnableContextMenuItem(MenuItem contextMenuItem, bool enable)
		{
			if (contextMenuItem != null)
			{
				contextMenuItem.Enabled = enable;
			}
		}

		// ##########################################################################################
		public void SetImages()
		{
			// Each call replaces the container and the image set, so calling it again drops the
			// earlier images held by this handler.
			components = new System.ComponentModel.Container();
			
			_menuImages = new MenuImage(components);
			
			_menuImages.SetImages();
		}

		// ##########################################################################################
		// ------------------------------------------------------------------------------------------
		// This method is created to format dates in order to be consistent.
		// ------------------------------------------------------------------------------------------
		private string formatDate(DateTime dateTime)
		{
			// Produces month/day/year without zero padding, e.g. 3 March 2024 becomes "3/3/2024".
			string month, day, year;
			
			// Assign the date values.
			month = dateTime.Month.ToString();
			day = dateTime.Day.ToString();
			year = dateTime.Year.ToString();
			
			// Create the date format.
			string finalDateValue = month + "/" + day + "/" + year;
			
			return finalDateValue;
		}

		// ##########################################################################################		
		public void SetToolBarSize(int numberOfButtons, int numberOfSeparators, ToolBar parentToolBar)
		{
			// With no toolbar nothing is sized and the field buttonWidth keeps its last value.
			if (parentToolBar != null)
			{
				// Get the height of the button.
				// The rule is height = 3px + 'buttonHeight' + 3px 
				int paddingHeight = 3;
				// Height is the image height plus 3 pixels above and below, e.g. 16 + 6 = 22.
				int buttonHeight = parentToolBar.ImageSize.Height;
				int gapHeight = paddingHeight + buttonHeight + paddingHeight;
				
				// Set the height of the ToolBar only if it is not equal to the desired height.
				if (parentToolBar.Height != gapHeight)
					parentToolBar.Height = gapHeight; 

				// Get the width of the button.
				buttonWidth = parentToolBar.ImageSize.Width;

				// Calculate the total width for the buttons; separators are 9 pixels wide.
				int containerWidth = (buttonWidth + numberOfButtons) * (numberOfButtons - (numberOfSeparators)) + (separatorWidth * numberOfSeparators) + separatorWidth;

				// Set the width of the ToolBar only if it is not equal to the desired width.
				if (parentToolBar.Width != containerWidth)
				{
					// Example with 16-pixel images, 3 buttons and no separators: (16 + 3) * 3 + 0
					// + 9 = 66. The trailing separatorWidth is added even when there are no
					// separators.
					parentToolBar.Width = containerWidth; 
				}
			}
		}

		// ##########################################################################################
		/// <summary>
		/// Removes nulls from a menu items array and returns the new array.
		/// </summary>
		/// <param name="menuItems"></param>
		/// <returns></returns>
		public MenuItem[] ClearNullsFromArray_MenuItems(MenuItem[] menuItems)
		{
			// This first allocation is replaced once the count is known; a null input array throws
			// here.
			MenuItem[] cleanedMenuItems = new MenuItem[menuItems.Length];

			int numberOfNonNullMenuItems = 0;

			// Get the number of non-null MenuItem objects from the array.
			foreach (MenuItem menuItem in menuItems)
			{
				// Is the MenuItem object not null?
				if (menuItem != null)
				{
					// It's not null, so increment the counter.
					numberOfNonNullMenuItems++;
				}

			}

			// Create an array of the non-null MenuItem objects to return.
			cleanedMenuItems = new MenuItem[numberOfNonNullMenuItems];

			// Count them again while assigning the correct values back into the array.
			int tempCounter = 0;
			// The second pass keeps the original order of the non-null items.
			foreach (MenuItem menuItem in menuItems)
			{
				// Is the MenuItem object not null?
				if (menuItem != null)
				{
					// Assign the MenuItem to the array.
					cleanedMenuItems[tempCounter] = menuItem;

					tempCounter++;
				}
			}

			// An all-null or empty input gives an empty array, never null.
			return cleanedMenuItems;
		}

		// ##########################################################################################
		/// <summary>
		/// Removes nulls from a toolbar button array and returns the new array.
		/// </summary>
		/// <param name="toolBarButtons"></param>
		/// <returns></returns>
		public ToolBarButton[] ClearNullsFromArray_ToolBarButtons(ToolBarButton[] toolBarButtons)
		{
			// This first allocation is replaced once the count is known; a null input array throws
			// here.
			ToolBarButton[] cleanedToolBarButtons = new ToolBarButton[toolBarButtons.Length];

			int numberOfNonNullToolBarButtons = 0;

			// Get the number of non-null ToolBarButton objects from the array.
			foreach (ToolBarButton toolBarButton in toolBarButtons)
			{
				// Is the ToolBarButton object not null?
				if (toolBarButton != null)
				{
					// It's not null, so increment the counter.
					numberOfNonNullToolBarButtons++;
				}
			}

			// Create an array of the non-null ToolBarButton objects to return.
			cleanedToolBarButtons = new ToolBarButton[numberOfNonNullToolBarButtons];

			// Count them again while assigning the correct values back into the array.
			int tempCounter = 0;
			// The second pass keeps the original order of the non-null buttons.
			foreach (ToolBarButton toolBarButton in toolBarButtons)
			{
				// Is the ToolBarButton object not null?
				if (toolBarButton != null)
				{
					// Assign the ToolBarButton to the array.
					cleanedToolBarButtons[tempCounter] = toolBarButton;

					tempCounter++;
				}
			}

			// An all-null or empty input gives an empty array, never null.
			return cleanedToolBarButtons;
		}

		// ##########################################################################################
	}
}
