/*
 * Carries one wish-list entry as plain data in the same shape as the inventory entry: project and
 * size IDs and names, an amount, category and keyword ID/name arrays, rating details, a
 * description, a last-updated time and a deleted flag. Each property only reads or writes its
 * private field, with no checks, so values stay zero, null, DateTime.MinValue and false until
 * assigned.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyMyWishListProjects.SystemUserDAO
{
    public class MyWishListProject
	{
		private int myWishListProjectID;
		private int myWishListProjectProjectID;
		/// <summary>
		/// Decimal keeps the amount exact in base ten rather than approximated in binary.
		/// </summary>
		private decimal myWishListProjectAmount;
		private int myWishListProjectProjectSizeID;
		private string myWishListProjectProjectSizeName;
		/// <summary>
		/// The ID and name arrays for categories, and likewise for keywords, are set independently;
		/// no length or order match between them is enforced.
		/// </summary>
		private int[] myWishListProjectCategoryItemID;
		private string[] myWishListProjectCategoryItemName;
		private int[] myWishListProjectKeywordID;
		private string[] myWishListProjectKeywordName;
		private int myWishListProjectRatingID;
		private string myWishListProjectRatingName;
		private string myWishListProjectRatingImageFileName;
		private string myWishListProjectRatingEmbeddedImage;
		private string myWishListProjectDescription;
		private DateTime myWishListProjectLastUpdated;
		/// <summary>
		/// Setting this flag changes nothing else in the object.
		/// </summary>
		private bool myWishListProjectIsDeleted;

		public MyWishListProject()
		{
		}

		public int MyWishListProjectID
		{
			get
			{
				return myWishListProjectID;
			}
			set
			{
				myWishListProjectID = value;
			}
		}

		public int MyWishListProjectProjectID
		{
			get
			{
				return myWishListProjectProjectID;
			}
			set
			{
				myWishListProjectProjectID = value;
			}
		}

		public decimal MyWishListProjectAmount
		{
			get
			{
				return myWishListProjectAmount;
			}
			set
			{
				myWishListProjectAmount = value;
			}
		}

		public int MyWishListProjectProjectSizeID
		{
			get
			{
				return myWishListProjectProjectSizeID;
			}
			set
			{
				myWishListProjectProjectSizeID = value;
			}
		}

		public string MyWishListProjectProjectSizeName
		{
			get
			{
				return myWishListProjectProjectSizeName;
			}
			set
			{
				myWishListProjectProjectSizeName = value;
			}
		}
				
		/// <summary>
		/// The stored array is returned by reference, so element changes made by a caller show up
		/// in this object as well.
		/// </summary>
		public int[] MyWishListProjectCategoryItemID
		{
			get
			{
				return myWishListProjectCategoryItemID;
			}
			set
			{
				myWishListProjectCategoryItemID = value;
			}
		}

		public string[] MyWishListProjectCategoryItemName
		{
			get
			{
				return myWishListProjectCategoryItemName;
			}
			set
			{
				myWishListProjectCategoryItemName = value;
			}
		}

		public int[] MyWishListProjectKeywordID
		{
			get
			{
				return myWishListProjectKeywordID;
			}
			set
			{
				myWishListProjectKeywordID = value;
			}
		}

		public string[] MyWishListProjectKeywordName
		{
			get
			{
				return myWishListProjectKeywordName;
			}
			set
			{
				myWishListProjectKeywordName = value;
			}
		}

		public int MyWishListProjectRatingID
		{
			get
			{
				return myWishListProjectRatingID;
			}
			set
			{
				myWishListProjectRatingID = value;
			}
		}

		public string MyWishListProjectRatingName
		{
			get
			{
				return myWishListProjectRatingName;
			}
			set
			{
				myWishListProjectRatingName = value;
			}
		}

		public string MyWishListProjectRatingImageFileName
		{
			get
			{
				return myWishListProjectRatingImageFileName;
			}
			set
			{
				myWishListProjectRatingImageFileName = value;
			}
		}

		public string MyWishListProjectRatingEmbeddedImage
		{
			get
			{
				return myWishListProjectRatingEmbeddedImage;
			}
			set
			{
				myWishListProjectRatingEmbeddedImage = value;
			}
		}

		public string MyWishListProjectDescription
		{
			get
			{
				return myWishListProjectDescription;
			}
			set
			{
				myWishListProjectDescription = value;
			}
		}

		public DateTime MyWishListProjectLastUpdated
		{
			get
			{
				return myWishListProjectLastUpdated;
			}
			set
			{
				myWishListProjectLastUpdated = value;
			}
		}

		public bool MyWishListProjectIsDeleted
		{
		get
			{
				return myWishListProjectIsDeleted;
			}
			set
			{
				myWishListProjectIsDeleted = value;
			}
		}
	}
}
