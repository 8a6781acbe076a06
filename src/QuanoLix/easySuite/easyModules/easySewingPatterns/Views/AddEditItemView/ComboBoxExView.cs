using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView
{
	#region Class - ComboBoxExView
	/// <summary>
	/// Combo box that draws an icon from ImageList to the left of each entry. Entries must be
	/// ComboBoxExItemView for icons to be drawn.
	/// </summary>
	public class ComboBoxExView : ComboBox
	{
		#region Constants
		private const string MODULENAME = "ComboBoxExView.cs";
		#endregion Constants

		#region Fields
		private ImageList imageList;
		#endregion Fields

		#region Properties
		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; }
		}

		/// <summary>
		/// Setting an object the list does not hold leaves the selection as it is (as the
		/// framework's ComboBox does on Windows; Mono's would clear it).
		/// </summary>
		public new object SelectedItem
		{
			get { return base.SelectedItem; }
			set
			{
				if (value == null)
				{
					SelectedIndex = -1;
				}
				else if (Items.IndexOf(value) != -1)
				{
					SelectedIndex = Items.IndexOf(value);
				}
			}
		}
		#endregion Properties

		#region Constructors
		public ComboBoxExView()
		{
			// Owner drawing makes the control call OnDrawItem for every entry. A fixed draw mode
			// uses one height for all entries.
			DrawMode = DrawMode.OwnerDrawFixed;
			MeasureItem += new MeasureItemEventHandler(OnMeasureItem);
		}
		#endregion Constructors

		#region Methods
		#region Methods - OnDrawItem
		/// <summary>
		/// Overrididen for the purpose of painting the image and text
		/// information for the ComboBoxEx items.
		/// </summary>
		/// <param name="ea">
		/// An EventArgs object that describes the event information
		/// for the reoutine.
		/// </param>
		protected override void OnDrawItem(DrawItemEventArgs ea)
		{
			ea.DrawBackground();
			ea.DrawFocusRectangle();

			ComboBoxExItemView cbexItem;
			Size imageSize;
			Rectangle bounds;
			SolidBrush brush = new SolidBrush(ea.ForeColor);

			// With no ImageList set, only the background and focus rectangle are drawn, so no
			// entry text appears.
			if (imageList != null)
			{
				imageSize = imageList.ImageSize;
				bounds = ea.Bounds;
				try
				{
					// An item of another type throws here, and the catch then draws it using
					// ToString.
					cbexItem = (ComboBoxExItemView)Items[ea.Index];

					if (cbexItem.ImageIndex != -1)
					{
						ea.Graphics.DrawImage(imageList.Images[cbexItem.ImageIndex], bounds.Left, bounds.Top);
						ea.Graphics.DrawString(cbexItem.Text, ea.Font,
						   brush,
						   bounds.Left + imageSize.Width, bounds.Top);
					}
					else
					{
						ea.Graphics.DrawString(cbexItem.Text, 
						   ea.Font, brush, 
						   bounds.Left, 
						   bounds.Top);
					}
				}
				catch
				{
					// Because the DropDown event occurs before the Items.Insert routine
					// is called, if the ComboBoxEx is populated by a DropDown event, there
					// may not be an item to reference.
					if (ea.Index != -1)
					{
						ea.Graphics.DrawString(Items[ea.Index].ToString(), ea.Font, brush,
						   bounds.Left, bounds.Top);
					}
					else
					{
						ea.Graphics.DrawString(Text, ea.Font, brush,
						   bounds.Left, bounds.Top);
					}
				}
			}
			brush.Dispose();
			// Lets any DrawItem handlers run after the default drawing.
			base.OnDrawItem(ea);
		}
		#endregion Methods - OnDrawItem

		#region Methods - OnMeasureItem
		/// <summary>
		/// Sets the height associated with an items value that exceeds
		/// the height of an assigned ImageList object.
		/// </summary>
		/// <param name="ea">
		/// A MeasureItemEventArgs object.
		/// </param>
		protected void OnMeasureItem(object sender, MeasureItemEventArgs ea)
		{
			ea.ItemHeight = imageList.ImageSize.Height;
			ea.ItemWidth = imageList.ImageSize.Width;
		}	
		#endregion Methods - OnMeasureItem
		#endregion Methods
	}
	#endregion Class - ComboBoxExView
}
