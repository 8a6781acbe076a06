/*
 * Holds one quilt pattern record in memory: integer IDs for the pattern, its manufacturer and its
 * rating; name, URL, description, image file name and embedded image as strings; a last-updated
 * time; and a deleted flag. Each property reads and writes its field directly, with no validation
 * or change tracking. A new instance holds zero IDs, null strings, DateTime.MinValue and false
 * until each value is set.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
	/// <summary>
	/// Summary description for QuiltPattern.
	/// </summary>
	public class QuiltPattern
	{
		#region|  Private  |

		private int quiltPatternID;
		private string quiltPatternName;
		private string quiltPatternUrl;
		private string quiltPatternDescription;
		/// <summary>
		/// Only the manufacturer's ID is held here; no name is looked up.
		/// </summary>
		private int quiltPatternManufacturerID;
		private int quiltPatternRatingID;
		private string quiltPatternImageFileName;
		private string quiltPatternEmbeddedImage;
		/// <summary>
		/// Stays DateTime.MinValue until assigned, because no setter here stamps it when another
		/// field changes.
		/// </summary>
		private DateTime quiltPatternLastUpdated;
		private bool quiltPatternIsDeleted;

		#endregion

		#region | Constructors |
		public QuiltPattern()
		{}
		#endregion

		#region | Public |

		public int QuiltPatternID
		{ 
			get { return quiltPatternID; } 
			set { quiltPatternID = value; }
		}

		public string QuiltPatternName
		{ 
			get { return quiltPatternName; } 
			set { quiltPatternName = value; }
		}

		public string QuiltPatternUrl
		{
			get { return quiltPatternUrl; }
			set { quiltPatternUrl = value; }
		}

		public string QuiltPatternDescription
		{ 
			get { return quiltPatternDescription; } 
			set { quiltPatternDescription = value; }
		}

		public int QuiltPatternManufacturerID
		{
			get { return quiltPatternManufacturerID; }
			set { quiltPatternManufacturerID = value; }
		}

		public int QuiltPatternRatingID
		{ 
			get { return quiltPatternRatingID; } 
			set { quiltPatternRatingID = value; }
		}

		public string QuiltPatternImageFileName
		{
			get { return quiltPatternImageFileName; }
			set { quiltPatternImageFileName = value; }
		}

		public string QuiltPatternEmbeddedImage
		{
			get { return quiltPatternEmbeddedImage; }
			set { quiltPatternEmbeddedImage = value; }
		}

		public DateTime QuiltPatternLastUpdated
		{
			get { return quiltPatternLastUpdated; }
			set { quiltPatternLastUpdated = value; }
		}

		public bool QuiltPatternIsDeleted
		{
			get { return quiltPatternIsDeleted; }
			set { quiltPatternIsDeleted = value; }
		}
		
		#endregion
	}
}
