/*
 * Holds one thread record in private fields behind get/set properties that store and return each
 * value unchanged, with no validation, loading or saving of its own.
 */
using System.Data.OleDb;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	public class Thread
	{
		#region ~ Class Members ~
		private int threadID;
		private int threadBrandID;
		private string threadBrandName;
		private int threadColorFamilyID;
		private string threadColorFamilyName;
		private string threadName;
		private string threadColor;
		/// <summary>
		/// Red, Green and Blue are plain ints with no range check, so any value a caller sets,
		/// negatives included, is kept as given.
		/// </summary>
		private int red;
		private int green;
		private int blue;
		/// <summary>
		/// Both flags start false, so a new instance counts as not variegated and not deleted until
		/// a caller sets them.
		/// </summary>
		private bool threadIsVariegated;
		private string threadSwatch;
		private bool threadIsDeleted;
		#endregion
		#region ~ Constructor(s) ~
		/// <summary>
		/// Leaves every field at its default (0 for ints, false for bools, null for strings), so
		/// callers must set each property they rely on before reading it.
		/// </summary>
		public Thread()
		{
		}
		#endregion
		#region ~ Properties ~
		public int ThreadID
		{
			get { return this.threadID; }
			set { this.threadID = value; }
		}
		public int ThreadBrandID
		{
			get { return this.threadBrandID; }
			set { this.threadBrandID = value; }
		}
		public string ThreadBrandName
		{
			get { return this.threadBrandName; }
			set { this.threadBrandName = value; }
		}
		public int ThreadColorFamilyID
		{
			get { return this.threadColorFamilyID; }
			set { this.threadColorFamilyID = value; }
		}
		public string ThreadColorFamilyName
		{
			get { return this.threadColorFamilyName; }
			set { this.threadColorFamilyName = value; }
		}
		public string ThreadName
		{
			get { return this.threadName; }
			set { this.threadName = value; }
		}
		public string ThreadColor
		{
			get { return this.threadColor; }
			set { this.threadColor = value; }
		}
		public int Red
		{
			get { return this.red; }
			set { this.red = value; }
		}
		public int Green
		{
			get { return this.green; }
			set { this.green = value; }
		}
		public int Blue
		{
			get { return this.blue; }
			set { this.blue = value; }
		}
		public bool ThreadIsVariegated
		{
			get { return this.threadIsVariegated; }
			set { this.threadIsVariegated = value; }
		}
		public string ThreadSwatch
		{
			get { return this.threadSwatch; }
			set { this.threadSwatch = value; }
		}
		public bool ThreadIsDeleted
		{
			get { return this.threadIsDeleted; }
			set { this.threadIsDeleted = value; }
		}
		#endregion
	}
}
