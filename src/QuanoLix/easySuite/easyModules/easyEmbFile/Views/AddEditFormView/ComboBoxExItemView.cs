namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditFormView
{
	#region Class - ComboBoxExItemView
	/// <summary>
	/// An entry for ComboBoxExView: the text to draw and the ImageList position of its icon.
	/// </summary>
	public class ComboBoxExItemView
	{
		#region Constants
		private const string MODULENAME = "ComboBoxExItemView.cs";
		#endregion Constants

		#region Fields
		private string _text;
		/// <summary>
		/// -1 means the entry has no icon and its text is drawn from the left edge.
		/// </summary>
		private int _imageIndex;
		#endregion Fields

		#region Properties
		/// <summary>
		/// The text value of a ComboBoxExItem object.
		/// </summary>
		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		/// <summary>
		/// The image index for a ComboBoxExItem object.
		/// </summary>
		public int ImageIndex
		{
			get { return _imageIndex; }
			set { _imageIndex = value; }
		}
		#endregion Properties

		#region Constructors
		/// <summary>
		/// Defines a new ComboBoxExItem instance for use within
		/// the ComboBoxEx control.
		/// </summary>
		/// <param name="text">
		/// The text associated with the ComboBox Item
		/// </param>
		public ComboBoxExItemView(string text)
			: this(text, -1)
		{
		}

		/// <summary>
		/// Defines a new ComboBoxExItem instance for use within
		/// the ComboBoxEx control.
		/// </summary>
		/// <param name="text">
		/// The text associated with the ComboBox Item
		/// </param>
		/// <param name="imageIndex">
		/// The index value associated with the ImageList index value.
		/// </param>
		public ComboBoxExItemView(string text, int imageIndex)
		{
			_text = text;
			_imageIndex = imageIndex;
		}
		#endregion Constructors

		#region Methods - ToString
		/// <summary>
		/// Overriden to return the textual representation of an 
		/// Items object.
		/// </summary>
		/// <returns>string</returns>
		public override string ToString()
		{
			return _text;
		}
		#endregion Methods - ToString
	}
	#endregion Class - ComboBoxExItemView
}
