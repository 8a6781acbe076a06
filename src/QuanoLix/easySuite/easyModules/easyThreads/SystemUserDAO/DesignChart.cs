/*
 * Holds the descriptive data of one design chart as get/set properties over private fields, with
 * no validation and no logic between them. The System import is there for DateTime.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	public class DesignChart
	{
		public DesignChart() { }

		/// <summary>
		/// Two path fields are kept, this one and designFilePath at the end. They are independent,
		/// and setting one property never changes the other.
		/// </summary>
		private string designChartFilePath;
		/// <summary>
		/// The ID is zero until assigned; nothing here generates it.
		/// </summary>
		private int designChartID;
		private string designChartName;
		private string designChartPatternName;
		private string designChartDesignedBy;
		private string designChartCompany;
		private string designChartCopyright;
		private string designChartImageFileName;
		/// <summary>
		/// The embedded image is held as a string, not as bytes, so any encoding is left to the
		/// code that fills and reads it.
		/// </summary>
		private string designChartEmbeddedImage;
		private string designChartNotes;
		/// <summary>
		/// A DateTime cannot be null, so an unset value reads as DateTime.MinValue rather than as
		/// missing.
		/// </summary>
		private DateTime designChartLastUpdated;
		private string designChartSort;
		private string designFilePath;

		public string DesignChartFilePath
		{
			get
			{
				return this.designChartFilePath;
			}
			set
			{
				this.designChartFilePath = value;
			}
		}

		public int DesignChartID
		{
			get
			{
				return this.designChartID;
			}
			set
			{
				this.designChartID = value;
			}
		}

		public string DesignChartName
		{
			get
			{
				return this.designChartName;
			}
			set
			{
				this.designChartName = value;
			}
		}

		public string DesignChartPatternName
		{
			get
			{
				return this.designChartPatternName;
			}
			set
			{
				this.designChartPatternName = value;
			}
		}

		public string DesignChartDesignedBy
		{
			get
			{
				return this.designChartDesignedBy;
			}
			set
			{
				this.designChartDesignedBy = value;
			}
		}

		public string DesignChartCompany
		{
			get
			{
				return this.designChartCompany;
			}
			set
			{
				this.designChartCompany = value;
			}
		}

		public string DesignChartCopyright
		{
			get
			{
				return this.designChartCopyright;
			}
			set
			{
				this.designChartCopyright = value;
			}
		}

		public string DesignChartImageFileName
		{
			get
			{
				return this.designChartImageFileName;
			}
			set
			{
				this.designChartImageFileName = value;
			}
		}

		public string DesignChartEmbeddedImage
		{
			get
			{
				return this.designChartEmbeddedImage;
			}
			set
			{
				this.designChartEmbeddedImage = value;
			}
		}

		public DateTime DesignChartLastUpdated
		{
			get
			{
				return this.designChartLastUpdated;
			}
			set
			{
				this.designChartLastUpdated = value;
			}
		}

		public string DesignChartNotes
		{
			get
			{
				return this.designChartNotes;
			}
			set
			{
				this.designChartNotes = value;
			}
		}

		public string DesignChartSort
		{
			get
			{
				return this.designChartSort;
			}
			set
			{
				this.designChartSort = value;
			}
		}

		public string DesignFilePath
		{
			get
			{
				return this.designFilePath;
			}
			set
			{
				this.designFilePath = value;
			}
		}
	}
}
