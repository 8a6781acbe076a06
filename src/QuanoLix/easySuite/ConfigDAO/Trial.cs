/*
 * A plain holder for one trial record: an id, its module, a remaining-day count, a file name and
 * three flags. Each is a get/set property over its own field, with no validation. Nothing here
 * reads or writes the TRIAL table; fields start at 0, null or false until they are set.
 */
namespace QuanoLix.easySuite.ConfigDAO
{
	/// <summary>
	/// Trial objects.
	/// </summary>
	public class Trial
	{
		private int				trialID;
		private	int				trialModuleID;
		private bool			trialIsExpired;
		private string			trialFileName;
		private int				trialDaysLeft;
		private bool			trialExtended;
		private bool			trialIsDeleted;

		public Trial()
		{
		}
		
		#region Properties
		public int TrialID
		{
			get{return trialID;}
			set{trialID=value;}
		}
		
		public int TrialModuleID
		{
			get{return trialModuleID;}
			set{trialModuleID=value;}
		}

		public bool TrialIsExpired
		{
			get{return trialIsExpired;}
			set{trialIsExpired=value;}
		}
		
		public int TrialDaysLeft
		{
			get{return trialDaysLeft;}
			set{trialDaysLeft=value;}
		}

		public string TrialFileName
		{
			get{return trialFileName;}
			set{trialFileName=value;}
		}

		public bool TrialExtended
		{
			get{return trialExtended;}
			set{trialExtended=value;}
		}

		public bool TrialIsDeleted
		{
			get{return trialIsDeleted;}
			set{trialIsDeleted=value;}
		}
		#endregion
	}
}
