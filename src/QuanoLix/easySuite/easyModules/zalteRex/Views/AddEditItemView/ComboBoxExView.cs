/*
 * Provides a combo box that draws each entry with an optional icon from an ImageList. Entries are
 * ComboBoxExItemView objects holding a text and an image index, where -1 means no icon. The
 * control paints them itself and draws plain text for any other entry or when no ImageList is set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView
{
    public class ComboBoxExItemView
    {
        // Error Logger Module Name
        private const string MODULENAME = "ComboBoxExItemView.cs";

        private string _text;
        private int _imageIndex;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        /// <summary>
        /// Chains with -1, so an entry built from text alone is drawn without an icon.
        /// </summary>
        public ComboBoxExItemView(string text):this(text, -1)
        {
        }

        public ComboBoxExItemView(string text, int imageIndex)
        {
            _text = text;
            _imageIndex = imageIndex;
        }

        /// <summary>
        /// Returning the text lets a plain listing, and the drawing fallback, show the entry's
        /// text.
        /// </summary>
        public override string ToString()
        {
            return _text;
        }
    }


    public class ComboBoxExView:ComboBox
    {
        // Error Logger Module Name
        private const string MODULENAME = "ComboBoxExView.cs";

        private ImageList imageList;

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
                // Because the property is declared with new, this logic runs only when the control
                // is used through a ComboBoxExView reference. A null value clears the selection.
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

        public ComboBoxExView()
        {
            // With owner drawing, the control's OnDrawItem paints every entry instead of the
            // system drawing the text.
            DrawMode = DrawMode.OwnerDrawFixed;
            MeasureItem += OnMeasureItem;
        }

        /// <summary>
        /// Paints the background and focus first, then the icon at the entry's top-left, then the
        /// text shifted right by the image width. With 16x16 images and bounds starting at x 0, for
        /// example, the text starts at x 16. The brush uses the event's ForeColor, so selected
        /// entries get the highlight text colour.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs ea)
        {
            ea.DrawBackground();
            ea.DrawFocusRectangle();
            SolidBrush brush = new SolidBrush(ea.ForeColor);
            // With no ImageList, only the entry's text is drawn, with no icon.
            if (imageList != null)
            {
                Size imageSize = imageList.ImageSize;
                Rectangle bounds = ea.Bounds;
                try
                {
                    ComboBoxExItemView cmbExItem = (ComboBoxExItemView)Items[ea.Index];
                    if (cmbExItem.ImageIndex != -1)
                    {
                        ea.Graphics.DrawImage(imageList.Images[cmbExItem.ImageIndex], bounds.Left, bounds.Top);
                        ea.Graphics.DrawString(cmbExItem.Text, ea.Font, brush, bounds.Left + imageSize.Width, bounds.Top);
                    }
                    else
                    {
                        ea.Graphics.DrawString(cmbExItem.Text, ea.Font, brush, bounds.Left, bounds.Top);
                    }
                }
                catch
                {
                    // This runs when the entry is not a ComboBoxExItemView, when its image index
                    // is outside the list, or when the index is -1 (the edit area with no
                    // selection). The text is then drawn without an icon.
                    if (ea.Index != -1)
                    {
                        ea.Graphics.DrawString(Items[ea.Index].ToString(), ea.Font, brush, bounds.Left, bounds.Top);
                    }
                    else
                    {
                        ea.Graphics.DrawString(Text, ea.Font, brush, bounds.Left, bounds.Top);
                    }
                }
            }
            else
            {
                ea.Graphics.DrawString(ea.Index != -1 ? Items[ea.Index].ToString() : Text, ea.Font, brush, ea.Bounds.Left, ea.Bounds.Top);
            }
            brush.Dispose();
            // Calling the base raises the DrawItem event for any subscribers.
            base.OnDrawItem(ea);
        }

        /// <summary>
        /// Sets each entry's height and width from the ImageList's image size.
        /// </summary>
        protected void OnMeasureItem(object sender, MeasureItemEventArgs ea)
        {
            ea.ItemHeight = imageList.ImageSize.Height;
            ea.ItemWidth = imageList.ImageSize.Width;
        }
    }
}
