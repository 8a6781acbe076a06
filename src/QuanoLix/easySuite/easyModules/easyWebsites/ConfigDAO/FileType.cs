namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO
{
	/// <summary>
	/// Plain holder of file type values with no validation.
	/// </summary>
	public class FileType
	{
		private int fileTypeID;
		private string fileTypeName;
		private string fileTypeDescription;
		
		public FileType()
		{
		}

		#region Accessors
		public int FileTypeID
		{
			get{return fileTypeID;}
			set{fileTypeID = value;}
		}

		public string FileTypeName
		{
			get{return fileTypeName;}
			set{fileTypeName = value;}
		}

		public string FileTypeDescription
		{
			get{return fileTypeDescription;}
			set{fileTypeDescription = value;}
		}
		#endregion
	}
}
