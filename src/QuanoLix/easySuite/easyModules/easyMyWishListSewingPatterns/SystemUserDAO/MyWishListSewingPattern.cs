/*
 * Holds one wish-list sewing pattern entry as plain data: the pattern and size it refers to, an
 * amount, category and keyword IDs with their names, a rating with its name and image, a
 * description, a last-update time and a deleted flag. Every property is a direct get/set
 * pass-through to its private field, with no checks, conversions or change tracking. Whatever code
 * fills an instance therefore decides which values belong together.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyMyWishListSewingPatterns.SystemUserDAO
{
    /// <summary>
    /// A new instance starts at the type defaults: IDs and amount 0, strings and arrays null,
    /// LastUpdated at DateTime.MinValue and IsDeleted false. A reader cannot tell an unset ID from
    /// a real ID of 0.
    /// </summary>
    public class MyWishListSewingPattern
    {
        private int myWishListSewingPatternID;
        private int myWishListSewingPatternSewingPatternID;
        private decimal myWishListSewingPatternAmount;
        private int myWishListSewingPatternSewingSizeID;
        private string myWishListSewingPatternSewingSizeName;
        /// <summary>
        /// The ID arrays and the name arrays are stored independently. Nothing here keeps them the
        /// same length or in matching order, so pairing CategoryItemID[i] with CategoryItemName[i]
        /// relies on whoever filled them.
        /// </summary>
        private int[] myWishListSewingPatternCategoryItemID;
        private string[] myWishListSewingPatternCategoryItemName;
        private int[] myWishListSewingPatternKeywordID;
        private string[] myWishListSewingPatternKeywordName;
        private int myWishListSewingPatternRatingID;
        private string myWishListSewingPatternRatingName;
        private string myWishListSewingPatternRatingImageFileName;
        /// <summary>
        /// Holds the rating image content as a string, separate from the file name above; the class
        /// neither converts nor validates it.
        /// </summary>
        private string myWishListSewingPatternRatingEmbeddedImage;
        private string myWishListSewingPatternDescription;
        /// <summary>
        /// Not stamped automatically; it stays DateTime.MinValue unless a caller sets it.
        /// </summary>
        private DateTime myWishListSewingPatternLastUpdated;
        private bool myWishListSewingPatternIsDeleted;

        public MyWishListSewingPattern()
        {

        }

        public int MyWishListSewingPatternID
        {
            get
            {
                return myWishListSewingPatternID;
            }
            set
            {
                myWishListSewingPatternID = value;
            }
        }
        public int MyWishListSewingPatternSewingPatternID
        {
            get
            {
                return myWishListSewingPatternSewingPatternID;
            }
            set
            {
                myWishListSewingPatternSewingPatternID = value;
            }
        }
        /// <summary>
        /// No range check, so zero or negative amounts are kept exactly as set.
        /// </summary>
        public decimal MyWishListSewingPatternAmount
        {
            get
            {
                return myWishListSewingPatternAmount;
            }
            set
            {
                myWishListSewingPatternAmount = value;
            }
        }
        public int MyWishListSewingPatternSewingSizeID
        {
            get
            {
                return myWishListSewingPatternSewingSizeID;
            }
            set
            {
                myWishListSewingPatternSewingSizeID = value;
            }
        }
        public string MyWishListSewingPatternSewingSizeName
        {
            get
            {
                return myWishListSewingPatternSewingSizeName;
            }
            set
            {
                myWishListSewingPatternSewingSizeName = value;
            }
        }
        /// <summary>
        /// The getter returns the stored array reference itself, so writing into the returned array
        /// changes this object without going through the setter. The same holds for the other three
        /// array properties.
        /// </summary>
        public int[] MyWishListSewingPatternCategoryItemID
        {
            get
            {
                return myWishListSewingPatternCategoryItemID;
            }
            set
            {
                myWishListSewingPatternCategoryItemID = value;
            }
        }
        public string[] MyWishListSewingPatternCategoryItemName
        {
            get
            {
                return myWishListSewingPatternCategoryItemName;
            }
            set
            {
                myWishListSewingPatternCategoryItemName = value;
            }
        }
        public int[] MyWishListSewingPatternKeywordID
        {
            get
            {
                return myWishListSewingPatternKeywordID;
            }
            set
            {
                myWishListSewingPatternKeywordID = value;
            }
        }
        public string[] MyWishListSewingPatternKeywordName
        {
            get
            {
                return myWishListSewingPatternKeywordName;
            }
            set
            {
                myWishListSewingPatternKeywordName = value;
            }
        }
        public int MyWishListSewingPatternRatingID
        {
            get
            {
                return myWishListSewingPatternRatingID;
            }
            set
            {
                myWishListSewingPatternRatingID = value;
            }
        }
        public string MyWishListSewingPatternRatingName
        {
            get
            {
                return myWishListSewingPatternRatingName;
            }
            set
            {
                myWishListSewingPatternRatingName = value;
            }
        }
        public string MyWishListSewingPatternRatingImageFileName
        {
            get
            {
                return myWishListSewingPatternRatingImageFileName;
            }
            set
            {
                myWishListSewingPatternRatingImageFileName = value;
            }
        }
        public string MyWishListSewingPatternRatingEmbeddedImage
        {
            get
            {
                return myWishListSewingPatternRatingEmbeddedImage;
            }
            set
            {
                myWishListSewingPatternRatingEmbeddedImage = value;
            }
        }
        public string MyWishListSewingPatternDescription
        {
            get
            {
                return myWishListSewingPatternDescription;
            }
            set
            {
                myWishListSewingPatternDescription = value;
            }
        }
        public DateTime MyWishListSewingPatternLastUpdated
        {
            get
            {
                return myWishListSewingPatternLastUpdated;
            }
            set
            {
                myWishListSewingPatternLastUpdated = value;
            }
        }
        /// <summary>
        /// Only a flag: setting it removes nothing, and the object stays usable with IsDeleted
        /// true.
        /// </summary>
        public bool MyWishListSewingPatternIsDeleted
        {
            get
            {
                return myWishListSewingPatternIsDeleted;
            }
            set
            {
                myWishListSewingPatternIsDeleted = value;
            }
        }
    }
}
