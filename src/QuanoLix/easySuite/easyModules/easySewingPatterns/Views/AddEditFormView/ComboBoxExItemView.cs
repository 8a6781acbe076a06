/*
 * Holds a display text and an image-list index for one combo box entry; ToString returns the text,
 * so a plain combo box shows it, and an index of -1 means the entry has no image.
 */
using System.Windows.Forms;


namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditFormView
{
    /// <summary>
    /// Description résumée de comboBoxExItemView.
    /// </summary>
    public class ComboBoxExItemView
    {

		#region Variables
        //Constants
        private const string MODULENAME = "ComboBoxExItemView.cs";


        //Module variables
        // Data
        private string _text;

        private int _imageIndex;

        #endregion ///End Of Variables



        #region Methods

        /// <summary>
        /// Text-only entry: chains to the two-argument constructor with -1.
        /// </summary>
        public ComboBoxExItemView(string text)
            : this(text, -1)
        {
        }

        public ComboBoxExItemView(string text, int imageIndex)
        {
            _text = text;
            _imageIndex = imageIndex;
        }

        /// <summary>
        /// ComboBoxExView falls back to this text when drawing an entry with its image fails.
        /// </summary>
        public override string ToString()
        {
            return _text;
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        public int ImageIndex
        {
            get
            {
                return _imageIndex;
            }
            set
            {
                _imageIndex = value;
            }
        }

        #endregion ///End Of Methods
    }
}
