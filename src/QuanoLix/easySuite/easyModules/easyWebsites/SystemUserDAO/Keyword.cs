namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
	/// <summary>
	/// This class is used to hold all information for current or for specified KEYWORD
	/// </summary>
	public class Keyword
	{
		#region private variables declared locally
		/// <summary>
		/// Plain record with no behaviour of its own; the three fields are the id, the name and the
		/// soft-delete flag that the Keywords list works with.
		/// </summary>
		private int keywordID;
		private string keywordName;
		private bool keywordIsDeleted;
		#endregion

		#region constructors
		public Keyword()
		{
			
		}
		#endregion
	
		#region public properties
		public int KeywordID
		{
			get
			{
                return keywordID;
			}
			
			set
			{
                keywordID = value;
			}
		}

		public string KeywordName
		{
			get
			{
				return keywordName;
			}

			set
			{
				keywordName = value;
			}
		}

		/// <summary>
		/// True means the keyword is only marked deleted; the Remove methods in Keywords set this
		/// flag rather than dropping the row.
		/// </summary>
		public bool KeywordIsDeleted
		{
			get
			{
				return keywordIsDeleted;
			}

			set
			{
				keywordIsDeleted = value;
			}
		}
		#endregion
	}
}
