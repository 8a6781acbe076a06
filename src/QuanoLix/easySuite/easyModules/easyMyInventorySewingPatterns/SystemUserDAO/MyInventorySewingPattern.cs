/*
 * Holds the values of one inventory sewing-pattern entry as plain get/set properties over private
 * fields. It has no validation or behavior of its own. Besides the entry's keys, amount,
 * description, timestamp and deleted flag, it carries a size name, rating name and image values
 * next to their IDs. Category-item and keyword IDs and names are held as arrays.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyMyInventorySewingPatterns.SystemUserDAO
{
	/// <summary>
	/// Summary description for MyInventorySewingPattern.
	/// </summary>
    public class MyInventorySewingPattern
	{
		// Constructor
        public MyInventorySewingPattern()
		{
		}

		#region MyInventorySewingPattern
		/// <summary>
		/// Scalar fields keep the language defaults (0, 0m, false, DateTime.MinValue, null strings)
		/// until a caller sets them, so an unset ID looks the same as an ID of zero.
		/// </summary>
		private int myInventorySewingPatternID;
		private int myInventorySewingPatternSewingPatternID;
		private decimal myInventorySewingPatternAmount;
		private int myInventorySewingPatternSewingSizeID;
		private string myInventorySewingPatternSewingSizeName;

		/// <summary>
		/// Category-item IDs and names are two separate arrays; the class never checks that their
		/// lengths match, so code that pairs them by index must keep them aligned itself.
		/// </summary>
		private int[] myInventorySewingPatternCategoryItemID;
		private string[] myInventorySewingPatternCategoryItemName;

		/// <summary>
		/// Keyword IDs and names use the same two-array layout as the category items, with no
		/// length check either.
		/// </summary>
		private int[] myInventorySewingPatternKeywordID;
		private string[] myInventorySewingPatternKeywordName;

		/// <summary>
		/// The rating is kept as an ID plus its display values; setting the ID does not refresh the
		/// name or image fields, so those must be set alongside it.
		/// </summary>
		private int myInventorySewingPatternRatingID;
		private string myInventorySewingPatternRatingName;
		private string myInventorySewingPatternRatingImageFileName;
		private string myInventorySewingPatternRatingEmbeddedImage;

		private string myInventorySewingPatternDescription;
		private DateTime myInventorySewingPatternLastUpdated;
		/// <summary>
		/// The deleted flag is a plain value here; nothing in this class hides or filters an entry
		/// when it is true.
		/// </summary>
		private bool myInventorySewingPatternIsDeleted;

		public int MyInventorySewingPatternID
		{
			get
			{
				return myInventorySewingPatternID;
			}
			set
			{
				myInventorySewingPatternID = value;
			}
		}

		public int MyInventorySewingPatternSewingPatternID
		{
			get
			{
				return myInventorySewingPatternSewingPatternID;
			}
			set
			{
				myInventorySewingPatternSewingPatternID = value;
			}
		}

		public decimal MyInventorySewingPatternAmount
		{
			get
			{
				return myInventorySewingPatternAmount;
			}
			set
			{
				myInventorySewingPatternAmount = value;
			}
		}

		public int MyInventorySewingPatternSewingSizeID
		{
			get
			{
				return myInventorySewingPatternSewingSizeID;
			}
			set
			{
                myInventorySewingPatternSewingSizeID = value;
			}
		}

        public string MyInventorySewingPatternSewingSizeName
		{
			get
			{
                return myInventorySewingPatternSewingSizeName;
			}
			set
			{
                myInventorySewingPatternSewingSizeName = value;
			}
		}

		/// <summary>
		/// The getter returns and the setter stores the array reference itself, so changes made
		/// through the caller's array show up here and the reverse.
		/// </summary>
		public int[] MyInventorySewingPatternCategoryItemID
		{
			get
			{
                return myInventorySewingPatternCategoryItemID;
			}
			set
			{
                myInventorySewingPatternCategoryItemID = value;
			}
		}

		public string[] MyInventorySewingPatternCategoryItemName
		{
			get
			{
                return myInventorySewingPatternCategoryItemName;
			}
			set
			{
                myInventorySewingPatternCategoryItemName = value;
			}
		}

		public int[] MyInventorySewingPatternKeywordID
		{
			get
			{
                return myInventorySewingPatternKeywordID;
			}
			set
			{
                myInventorySewingPatternKeywordID = value;
			}
		}

		public string[] MyInventorySewingPatternKeywordName
		{
			get
			{
                return myInventorySewingPatternKeywordName;
			}
			set
			{
                myInventorySewingPatternKeywordName = value;
			}
		}

		public int MyInventorySewingPatternRatingID
		{
			get
			{
                return myInventorySewingPatternRatingID;
			}
			set
			{
                myInventorySewingPatternRatingID = value;
			}
		}

        public string MyInventorySewingPatternRatingName
		{
			get
			{
                return myInventorySewingPatternRatingName;
			}
			set
			{
                myInventorySewingPatternRatingName = value;
			}
		}

        public string MyInventorySewingPatternRatingImageFileName
		{
			get
			{
                return myInventorySewingPatternRatingImageFileName;
			}
			set
			{
                myInventorySewingPatternRatingImageFileName = value;
			}
		}

        public string MyInventorySewingPatternRatingEmbeddedImage
		{
			get
			{
                return myInventorySewingPatternRatingEmbeddedImage;
			}
			set
			{
                myInventorySewingPatternRatingEmbeddedImage = value;
			}
		}

		public string MyInventorySewingPatternDescription
		{
			get
			{
				return myInventorySewingPatternDescription;
			}
			set
			{
				myInventorySewingPatternDescription = value;
			}
		}

		public DateTime MyInventorySewingPatternLastUpdated
		{
			get
			{
				return myInventorySewingPatternLastUpdated;
			}
			set
			{
				myInventorySewingPatternLastUpdated = value;
			}
		}

		public bool MyInventorySewingPatternIsDeleted
		{
			get
			{
				return myInventorySewingPatternIsDeleted;
			}
			set
			{
				myInventorySewingPatternIsDeleted = value;
			}
		}
		#endregion MyInventorySewingPattern
	}
}
