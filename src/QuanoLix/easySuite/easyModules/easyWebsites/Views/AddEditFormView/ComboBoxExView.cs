/*
 * Extends ComboBox with owner drawing, so that each ComboBoxExItemView is painted with its image
 * from the assigned ImageList followed by its text. OnDrawItem draws only when an ImageList is
 * set; otherwise it leaves the drawing to the base class. Items that are not ComboBoxExItemView,
 * or have no valid index, are drawn as plain text through the catch fallback.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditFormView
{
    /// <summary>
    /// Description résumée de comboBoxEx1.
    /// </summary>
    public class ComboBoxExView : ComboBox
    {
		#region Variables
        //Constants
        private const string MODULENAME = "ComboBoxExView.cs";

        //module variables
        ImageList imageList;
        #endregion ///End Of Variables
        #region Constructors
        public ComboBoxExView() : base()
        {
            // Switching to owner drawing makes the control raise DrawItem for each item, which is
            // routed to the OnDrawItem override below.
            this.DrawMode = DrawMode.OwnerDrawFixed;
            MeasureItem += new MeasureItemEventHandler(OnMeasureItem);
        }
        #endregion ///End Of Constructors
        #region Procedures and Functions

        protected override void OnDrawItem(DrawItemEventArgs ea)
        {
            ea.DrawBackground();
            ea.DrawFocusRectangle();
            // Without an ImageList nothing is drawn here beyond the background and focus
            // rectangle.
            if (imageList != null)
            {
                Size imageSize = this.imageList.ImageSize;
                Rectangle rect = ea.Bounds;
                // The brush wraps the whole try/catch, so it is disposed after either the normal
                // path or the fallback has drawn.
                using (SolidBrush foreBrush = new SolidBrush(ea.ForeColor))
                try
                {
                    // The cast fails for items of another type, and the index lookup fails for -1
                    // (the edit area); both go to the catch.
                    ComboBoxExItemView item = (ComboBoxExItemView)this.Items[ea.Index];
                    if (item.ImageIndex != -1)
                    {
                        ea.Graphics.DrawImage(imageList.Images[item.ImageIndex], rect.Left, rect.Top);
                        // The text starts one image width to the right of the left edge, e.g. 16
                        // pixels for 16x16 images, so it sits beside the picture.
                        ea.Graphics.DrawString(item.Text, ea.Font, foreBrush, rect.Left + imageSize.Width, rect.Top);
                    }
                    else
                    {
                        ea.Graphics.DrawString(item.Text, ea.Font, foreBrush, rect.Left, rect.Top);
                    }
                }
                catch
                {
                    // Index -1 means the edit portion is being drawn, so the control's own Text is
                    // shown instead of an item.
                    if (ea.Index != -1)
                    {
                        ea.Graphics.DrawString(Items[ea.Index].ToString(), ea.Font, foreBrush, rect.Left, rect.Top);
                    }
                    else
                    {
                        ea.Graphics.DrawString(Text, ea.Font, foreBrush, rect.Left, rect.Top);
                    }
                }

            }
            // The base call raises the DrawItem event, so outside handlers still run after this
            // drawing.
            base.OnDrawItem(ea);
        }

        /// <summary>
        /// adjust the ItemHeight to the current imageList
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        protected void OnMeasureItem(object sender, MeasureItemEventArgs ea)
        {
            // Item height and width are set to the ImageList's image size, so each row is tall
            // enough for one image.
            ea.ItemHeight = this.imageList.ImageSize.Height;
            ea.ItemWidth = this.imageList.ImageSize.Width;
        }
        #endregion ///End Of Sub-Procedures and Functions
        #region Properties

        /// <summary>
        /// Summary description for ImageList property.
        /// 'assigns' the current Images ImageList object (perhaps a bit redundant since we already have the Images property?)
        /// </summary>
        public ImageList ImageList
        {
            // Must be set before items are drawn with images; ImageIndex values refer to positions
            // in this list.
            get { return imageList; }
            set { imageList = value; }
        }

        #endregion ///End Of Properties

    }

} // end ComboBoxEx namespace
