namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	/// <summary>
	/// An example of a dynamically-generated "master" class for an object managed by the easyDALController.  Should you
	/// elect to dynamically generate a master class, you should name it this format as shown and put "master" as an
	/// XML attribute in the business layer XML.
	/// </summary>
	public class ThreadSet
	{
		/// <summary>
		/// The fields keep their C# defaults until set: 0 for the ints, null for the strings and
		/// false for the deleted flag.
		/// </summary>
		private int		threadSetID;
		private int		threadSetBrandID;
		private string		threadSetBrandName;
		private string	threadSetName;
		private string	threadSetDisplayName;
		private string	threadSetDescription;
		/// <summary>
		/// This flag marks the set as deleted; the row itself is kept.
		/// </summary>
		private bool		threadSetIsDeleted;

		/// <summary>
		/// The parameterless constructor leaves every field at its default, so callers fill the
		/// object through the properties.
		/// </summary>
		public ThreadSet()
		{
		}



		/// <summary>
		/// ThreadSetID get and set.
		/// </summary>
		public int ThreadSetID
		{
			get{return threadSetID;}
			set{threadSetID = value;}
		}

		/// <summary>
		/// ThreadSetBrandID get and set.
		/// </summary>
		public int ThreadSetBrandID
		{
			get{return threadSetBrandID;}
			set{threadSetBrandID = value;}
		}

		/// <summary>
		/// ThreadSetBrandName get and set.
		/// </summary>
		public string ThreadSetBrandName
		{
			get{return threadSetBrandName;}
			set{threadSetBrandName = value;}
		}


		/// <summary>
		/// ThreadSetName get and set.
		/// </summary>
		public string ThreadSetName
		{
			get{return threadSetName;}
			set{threadSetName = value;}
		}

		/// <summary>
		/// ThreadSetDisplayName get and set.
		/// </summary>
		public string ThreadSetDisplayName
		{
			get{return threadSetDisplayName;}
			set{threadSetDisplayName = value;}
		}

		/// <summary>
		/// ThreadSetDescription get and set.
		/// </summary>
		public string ThreadSetDescription
		{
			get{return threadSetDescription;}
			set{threadSetDescription = value;}
		}

		/// <summary>
		/// ThreadSetIsDeleted get and set.
		/// </summary>
		public bool ThreadSetIsDeleted
		{
			get{return threadSetIsDeleted;}
			set{threadSetIsDeleted = value;}
		}
	}
}
