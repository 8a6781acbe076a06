/*
 * Draws menu items by hand with an optional image from a list, and holds two image lists of equal
 * size. SetMenuImage records an image index per item and attaches the measure and draw handlers.
 * The measure handler sizes each item from its text plus the image width, and the draw handler
 * paints the background, image, label and a right-aligned shortcut. SetImages fills both lists in
 * step on its first call only.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib
{
	/// <summary>
	/// Draws owner-drawn menu items with an image from its image list beside the text, and holds
	/// the image lists that the menus' toolbars use. The menu and toolbar images are blank
	/// placeholders of the list's size.
	/// </summary>
	public class MenuImage : Component
	{
		/// <summary>
		/// How many blank images SetImages adds to each list.
		/// </summary>
		private const int IMAGE_COUNT = 68;
		private const int IMAGE_MARGIN = 4;
		private ImageList imageList;
		private ImageList imageListToolbars;
		/// <summary>
		/// Maps each MenuItem to its image index string. A null value means text only, and entries
		/// are never removed.
		/// </summary>
		private Hashtable menuItemImageIndexes = new Hashtable();

		public MenuImage(IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}
			// ImageSize is set before any image is added, since changing it later empties the
			// list.
			imageList = new ImageList();
			imageList.ImageSize = new Size(16, 16);
			imageListToolbars = new ImageList();
			imageListToolbars.ImageSize = new Size(16, 16);
		}

		public ImageList ImageList
		{
			get { return imageList; }
		}

		public ImageList ImageListToolbars
		{
			get { return imageListToolbars; }
		}

		/// <summary>
		/// Fills both image lists, once.
		/// </summary>
		public void SetImages()
		{
			// Both lists are filled together, so checking one list's count is enough to make later
			// calls do nothing.
			if (imageList.Images.Count > 0)
			{
				return;
			}
			for (int i = 0; i < IMAGE_COUNT; i++)
			{
				imageList.Images.Add(new Bitmap(16, 16));
				imageListToolbars.Images.Add(new Bitmap(16, 16));
			}
		}

		/// <summary>
		/// Makes the item owner-drawn with the image at imageIndex; a null index draws the text
		/// only (separators draw as a line).
		/// </summary>
		public void SetMenuImage(MenuItem menuItem, string imageIndex)
		{
			menuItemImageIndexes[menuItem] = imageIndex;
			menuItem.OwnerDraw = true;
			// Removing the handlers before adding them keeps repeated calls for one item from
			// attaching them twice.
			menuItem.MeasureItem -= new MeasureItemEventHandler(menuItem_MeasureItem);
			menuItem.DrawItem -= new DrawItemEventHandler(menuItem_DrawItem);
			menuItem.MeasureItem += new MeasureItemEventHandler(menuItem_MeasureItem);
			menuItem.DrawItem += new DrawItemEventHandler(menuItem_DrawItem);
		}

		private string getItemText(MenuItem menuItem)
		{
			string text = menuItem.Text.Replace("&", "");
			if (menuItem.ShowShortcut && menuItem.Shortcut != Shortcut.None)
			{
				// The tab marks where the shortcut text starts, and the draw handler splits on it.
				text += "\t" + TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)menuItem.Shortcut);
			}
			return text;
		}

		private void menuItem_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;
			if (menuItem.Text == "-")
			{
				e.ItemHeight = 8;
				e.ItemWidth = 16;
				return;
			}
			SizeF textSize = e.Graphics.MeasureString(getItemText(menuItem), SystemInformation.MenuFont);
			// With 13-pixel text and 16-pixel images, the height is 16 + 4 = 20. Text 60 wide
			// gives a width of 60 + 16 + 16 = 92.
			e.ItemHeight = Math.Max(imageList.ImageSize.Height, (int)textSize.Height) + IMAGE_MARGIN;
			e.ItemWidth = (int)textSize.Width + imageList.ImageSize.Width + IMAGE_MARGIN * 4;
		}

		private void menuItem_DrawItem(object sender, DrawItemEventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;
			Rectangle bounds = e.Bounds;
			bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
			e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Menu, bounds);
			if (menuItem.Text == "-")
			{
				int y = bounds.Top + bounds.Height / 2;
				e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Left + IMAGE_MARGIN, y, bounds.Right - IMAGE_MARGIN, y);
				return;
			}
			string imageIndex = menuItemImageIndexes[menuItem] as string;
			int index;
			// An index that is not a number, or is past the list's end, skips the image but still
			// draws the text.
			if (imageIndex != null && Int32.TryParse(imageIndex, out index) && index < imageList.Images.Count)
			{
				// Centres the image vertically. A 20-pixel item with a 16-pixel image draws it 2
				// pixels from the top.
				imageList.Draw(e.Graphics, bounds.Left + IMAGE_MARGIN / 2, bounds.Top + (bounds.Height - imageList.ImageSize.Height) / 2, index);
			}
			Brush textBrush = !menuItem.Enabled ? SystemBrushes.GrayText : (selected ? SystemBrushes.HighlightText : SystemBrushes.MenuText);
			string[] parts = getItemText(menuItem).Split('\t');
			// The label starts after the image plus two margins, 24 pixels in from the left.
			float textLeft = bounds.Left + imageList.ImageSize.Width + IMAGE_MARGIN * 2;
			float textTop = bounds.Top + IMAGE_MARGIN / 2;
			e.Graphics.DrawString(parts[0], SystemInformation.MenuFont, textBrush, textLeft, textTop);
			if (parts.Length > 1)
			{
				SizeF shortcutSize = e.Graphics.MeasureString(parts[1], SystemInformation.MenuFont);
				// The shortcut is right-aligned, one margin in from the item's right edge.
				e.Graphics.DrawString(parts[1], SystemInformation.MenuFont, textBrush, bounds.Right - shortcutSize.Width - IMAGE_MARGIN, textTop);
			}
		}
	}
}
