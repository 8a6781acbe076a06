namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	/// <summary>
	/// An example of a dynamically-generated "master" class for an object managed by the easyDALController.  Should you
	/// elect to dynamically generate a master class, you should name it this format as shown and put "master" as an
	/// XML attribute in the business layer XML.
	/// </summary>
	public class ThreadSetThread
	{
		/// <summary>
		/// Besides its own ids, a thread row keeps copies of the names of its set, brand and
		/// thread.
		/// </summary>
		private int		threadSetThreadID;
		private int		threadSetThreadThreadSetID;
		private string		threadSetThreadThreadSetName;
		private int		threadSetThreadBrandID;
		private string		threadSetThreadBrandName;
		private int		threadSetThreadThreadID;
		private string		threadSetThreadThreadName;
		/// <summary>
		/// Amount is a string, so no numeric format is enforced here.
		/// </summary>
		private string	threadSetThreadAmount;
		private string	threadSetThreadLocation;
		/// <summary>
		/// This flag marks the entry as deleted; the row itself is kept.
		/// </summary>
		private bool		threadSetThreadIsDeleted;

		/// <summary>
		/// The parameterless constructor leaves the ints at 0, the strings null and the flag false
		/// until the properties are set.
		/// </summary>
		public ThreadSetThread()
		{
		}



		/// <summary>
		/// ThreadSetThreadID get and set.
		/// </summary>
		public int ThreadSetThreadID
		{
			get{return threadSetThreadID;}
			set{threadSetThreadID = value;}
		}

		/// <summary>
		/// ThreadSetThreadThreadSetID get and set.
		/// </summary>
		public int ThreadSetThreadThreadSetID
		{
			get{return threadSetThreadThreadSetID;}
			set{threadSetThreadThreadSetID = value;}
		}

		/// <summary>
		/// ThreadSetThreadThreadSetName get and set.
		/// </summary>
		public string ThreadSetThreadThreadSetName
		{
			get{return threadSetThreadThreadSetName;}
			set{threadSetThreadThreadSetName = value;}
		}

		/// <summary>
		/// ThreadSetThreadBrandID get and set.
		/// </summary>
		public int ThreadSetThreadBrandID
		{
			get{return threadSetThreadBrandID;}
			set{threadSetThreadBrandID = value;}
		}

		/// <summary>
		/// ThreadSetThreadBrandName get and set.
		/// </summary>
		public string ThreadSetThreadBrandName
		{
			get{return threadSetThreadBrandName;}
			set{threadSetThreadBrandName = value;}
		}

		/// <summary>
		/// ThreadSetThreadThreadID get and set.
		/// </summary>
		public int ThreadSetThreadThreadID
		{
			get{return threadSetThreadThreadID;}
			set{threadSetThreadThreadID = value;}
		}

		/// <summary>
		/// ThreadSetThreadThreadName get and set.
		/// </summary>
		public string ThreadSetThreadThreadName
		{
			get{return threadSetThreadThreadName;}
			set{threadSetThreadThreadName = value;}
		}

		/// <summary>
		/// ThreadSetThreadAmount get and set.
		/// </summary>
		public string ThreadSetThreadAmount
		{
			get{return threadSetThreadAmount;}
			set{threadSetThreadAmount = value;}
		}


		/// <summary>
		/// ThreadSetThreadLocation get and set.
		/// </summary>
		public string ThreadSetThreadLocation
		{
			get{return threadSetThreadLocation;}
			set{threadSetThreadLocation = value;}
		}

		/// <summary>
		/// ThreadSetThreadIsDeleted get and set.
		/// </summary>
		public bool ThreadSetThreadIsDeleted
		{
			get{return threadSetThreadIsDeleted;}
			set{threadSetThreadIsDeleted = value;}
		}
	}
}
