namespace QuanoLix.easySuite.UpdateDAO
{
	/// <summary>
	/// Representative of a filename of a kind of file.
	/// </summary>
	public class FileName
	{
		
		/// <summary>
		/// Plain holder for one FILENAME row: the id, the NAME column and the VALUE column.
		/// </summary>
		private int fileNameID;
		private string fileNameName;
		private string fileNameValue;



		
		#region Constructor(s)

		/// <summary>
		/// Create a new <FileName> object.
		/// </summary>
		public FileName()
		{
			
		}

		#endregion
		#region Property-get and Property-set methods (fields of the object)
		/// <summary>
		/// Property to get the fileNameID.
		/// </summary>
		public int FileNameID
		{
			get
			{
				return this.fileNameID;
			}
			set
			{
				this.fileNameID = value;
			}

		}

		/// <summary>
		/// Property to get the fileNameName.
		/// </summary>
		public string FileNameName
		{
			get
			{
				return this.fileNameName;
			}
			set
			{
				this.fileNameName = value;
			}

		}

		/// <summary>
		/// Property to get the fileNameValue.
		/// </summary>
		public string FileNameValue
		{
			get
			{
				return this.fileNameValue;
			}
			set
			{
				this.fileNameValue = value;
			}

		}

		
		
		#endregion
	}
}
