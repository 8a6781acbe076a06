/*
 * Holds one keyword's id, name and deleted flag in private fields, each read and written through a
 * matching property that stores the value as given, with no checks.
 */
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

// Using directives for attributes
using System.Diagnostics;  // for debugger


namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
	/// <summary>
	/// Summary description for Keyword.
	/// </summary>
	public class Keyword {
		private int keywordID;
		private string keywordName;
		private bool keywordIsDeleted;


		/// <summary>
		/// Leaves every field at its default: id 0, name null and deleted false.
		/// </summary>
		public Keyword() {

		}

		public int KeywordID
		{
			get {
				return this.keywordID;
			}
			set {
				this.keywordID = value;
			}
		}

		public string KeywordName
		{
			get {
				return this.keywordName;
			}
			set {
				this.keywordName = value;
			}
		}

		public bool KeywordIsDeleted
		{
			get {
				return this.keywordIsDeleted;
			}
			set {
				this.keywordIsDeleted = value;
			}
		}

	}
}
