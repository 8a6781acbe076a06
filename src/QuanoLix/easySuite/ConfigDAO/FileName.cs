/*
 * Holds one row's ID, name and value as unchecked get/set properties; a new instance starts with 0
 * and two nulls.
 */
namespace QuanoLix.easySuite.ConfigDAO
{
	public class FileName
	{
		private	int	fileNameID;
		private	string	fileNameName;
		private	string	fileNameValue;

		public FileName()
		{
		}

		public int FileNameID
		{ get { return fileNameID; }
			set	{ fileNameID	= value; } }

		public string FileNameName
		{ get { return fileNameName; }
			set { fileNameName = value; } }

		public string FileNameValue
		{ get { return fileNameValue; }
			set { fileNameValue = value; } }
		}
}
