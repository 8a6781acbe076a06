using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditItemView
{
    #region Class - ComboBoxExView
    /// <summary>
    /// Combo box that draws, left of each entry's text, the image of the same index in ImageList
    /// when there is one (the ratings' pictures beside the rating names).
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
        #endregion Properties

        #region Constructors
        public ComboBoxExView()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Paints the entry's image, when the image list holds one for its index, and then its text
        /// beside it.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs ea)
        {
            ea.DrawBackground();
            ea.DrawFocusRectangle();

            Rectangle bounds = ea.Bounds;
            string text = Text;
            int left = bounds.Left;

            if ((ea.Index >= 0) && (ea.Index < Items.Count))
            {
                text = Items[ea.Index].ToString();

                if ((imageList != null) && (ea.Index < imageList.Images.Count))
                {
                    ea.Graphics.DrawImage(imageList.Images[ea.Index], bounds.Left, bounds.Top);
                    left = bounds.Left + imageList.ImageSize.Width;
                }
            }

            using (SolidBrush brush = new SolidBrush(ea.ForeColor))
            {
                ea.Graphics.DrawString(text, ea.Font, brush, left, bounds.Top);
            }

            base.OnDrawItem(ea);
        }
        #endregion Methods
    }
    #endregion Class - ComboBoxExView

}
