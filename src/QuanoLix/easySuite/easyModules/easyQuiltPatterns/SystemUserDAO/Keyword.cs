/*
 * Holds one keyword record in memory as an integer ID, a name and a deleted flag. Each property
 * reads and writes its field directly with no checks, so a new instance holds zero, null and false
 * until set.
 */
using System.Windows.Forms;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
	/// <summary>
	/// Summary description for Keyword.
	/// </summary>
	public class Keyword
	{
		#region|  Private  |

		private int keywordID;
		private string keywordName;
		private bool keywordIsDeleted;

		#endregion

		#region | Constructors |
		public Keyword()
		{}
		#endregion

		#region | Public |

		public int KeywordID
		{ 
			get { return keywordID; } 
			set { keywordID = value; }
		}

		public string KeywordName
		{ 
			get { return keywordName; } 
			set { keywordName = value; }
		}

		public bool KeywordIsDeleted
		{
			get { return keywordIsDeleted; }
			set { keywordIsDeleted = value; }
		}
		
		#endregion
	}
}
