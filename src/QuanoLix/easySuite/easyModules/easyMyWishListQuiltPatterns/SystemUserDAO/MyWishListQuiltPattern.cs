/*
 * Holds one wish-list quilt pattern entry as plain values with no logic of its own: the pattern,
 * amount, quilt size, category and keyword lists, rating and its image, description, last-updated
 * time and deleted flag. Each property reads or writes its backing field directly, with no checks,
 * defaults or change tracking.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyMyWishListQuiltPatterns.SystemUserDAO
{
    public class MyWishListQuiltPattern
    {
        private int myWishListQuiltPatternID;
        private int myWishListQuiltPatternQuiltPatternID;
        /// <summary>
        /// Stored as decimal, so a fractional amount such as 0.1 is kept exactly rather than
        /// picking up binary floating-point rounding.
        /// </summary>
        private decimal myWishListQuiltPatternAmount;
        private int myWishListQuiltPatternQuiltSizeID;
        private string myWishListQuiltPatternQuiltSizeName;
        /// <summary>
        /// Category and keyword IDs and names live in four separate arrays; nothing in this class
        /// keeps an ID array and its name array the same length or in the same order, so any
        /// pairing by index rests on the code that fills them.
        /// </summary>
        private int[] myWishListQuiltPatternCategoryItemID;
        private string[] myWishListQuiltPatternCategoryItemName;
        private int[] myWishListQuiltPatternKeywordID;
        private string[] myWishListQuiltPatternKeywordName;
        private int myWishListQuiltPatternRatingID;
        private string myWishListQuiltPatternRatingName;
        /// <summary>
        /// The rating image can be held as a file name, as an embedded image string, or both; the
        /// class neither prefers one nor checks that either is set.
        /// </summary>
        private string myWishListQuiltPatternRatingImageFileName;
        private string myWishListQuiltPatternRatingEmbeddedImage;
        private string myWishListQuiltPatternDescription;
        /// <summary>
        /// Not stamped automatically; unless a caller assigns it, it stays at DateTime.MinValue.
        /// </summary>
        private DateTime myWishListQuiltPatternLastUpdated;
        /// <summary>
        /// A plain flag that defaults to false; nothing here hides or filters an instance when it
        /// is true.
        /// </summary>
        private bool myWishListQuiltPatternIsDeleted;

        /// <summary>
        /// The constructor sets nothing, so IDs and amount start at 0, strings and arrays at null,
        /// LastUpdated at DateTime.MinValue and IsDeleted at false; callers must fill every value
        /// they later read.
        /// </summary>
        public MyWishListQuiltPattern()
        {
        }

        public int MyWishListQuiltPatternID
        {
            get
            {
                return myWishListQuiltPatternID;
            }
            set
            {
                myWishListQuiltPatternID = value;
            }
        }

        public int MyWishListQuiltPatternQuiltPatternID
        {
            get
            {
                return myWishListQuiltPatternQuiltPatternID;
            }
            set
            {
                myWishListQuiltPatternQuiltPatternID = value;
            }
        }

        public decimal MyWishListQuiltPatternAmount
        {
            get
            {
                return myWishListQuiltPatternAmount;
            }
            set
            {
                myWishListQuiltPatternAmount = value;
            }
        }

        public int MyWishListQuiltPatternQuiltSizeID
        {
            get
            {
                return myWishListQuiltPatternQuiltSizeID;
            }
            set
            {
                myWishListQuiltPatternQuiltSizeID = value;
            }
        }

        public string MyWishListQuiltPatternQuiltSizeName
        {
            get
            {
                return myWishListQuiltPatternQuiltSizeName;
            }
            set
            {
                myWishListQuiltPatternQuiltSizeName = value;
            }
        }

        /// <summary>
        /// The getter returns the stored array itself rather than a copy, so changing an element
        /// through it changes this object's data, and the setter likewise keeps a reference to the
        /// caller's array instead of copying it.
        /// </summary>
        public int[] MyWishListQuiltPatternCategoryItemID
        {
            get
            {
                return myWishListQuiltPatternCategoryItemID;
            }
            set
            {
                myWishListQuiltPatternCategoryItemID = value;
            }
        }

        public string[] MyWishListQuiltPatternCategoryItemName
        {
            get
            {
                return myWishListQuiltPatternCategoryItemName;
            }
            set
            {
                myWishListQuiltPatternCategoryItemName = value;
            }
        }

        public int[] MyWishListQuiltPatternKeywordID
        {
            get
            {
                return myWishListQuiltPatternKeywordID;
            }
            set
            {
                myWishListQuiltPatternKeywordID = value;
            }
        }

        public string[] MyWishListQuiltPatternKeywordName
        {
            get
            {
                return myWishListQuiltPatternKeywordName;
            }
            set
            {
                myWishListQuiltPatternKeywordName = value;
            }
        }

        public int MyWishListQuiltPatternRatingID
        {
            get
            {
                return myWishListQuiltPatternRatingID;
            }
            set
            {
                myWishListQuiltPatternRatingID = value;
            }
        }

        public string MyWishListQuiltPatternRatingName
        {
            get
            {
                return myWishListQuiltPatternRatingName;
            }
            set
            {
                myWishListQuiltPatternRatingName = value;
            }
        }

        public string MyWishListQuiltPatternRatingImageFileName
        {
            get
            {
                return myWishListQuiltPatternRatingImageFileName;
            }
            set
            {
                myWishListQuiltPatternRatingImageFileName = value;
            }
        }

        public string MyWishListQuiltPatternRatingEmbeddedImage
        {
            get
            {
                return myWishListQuiltPatternRatingEmbeddedImage;
            }
            set
            {
                myWishListQuiltPatternRatingEmbeddedImage = value;
            }
        }
        public string MyWishListQuiltPatternDescription
        {
            get
            {
                return myWishListQuiltPatternDescription;
            }
            set
            {
                myWishListQuiltPatternDescription = value;
            }
        }

        public DateTime MyWishListQuiltPatternLastUpdated
        {
            get
            {
                return myWishListQuiltPatternLastUpdated;
            }
            set
            {
                myWishListQuiltPatternLastUpdated = value;
            }
        }

        public bool MyWishListQuiltPatternIsDeleted
        {
            get
            {
                return myWishListQuiltPatternIsDeleted;
            }
            set
            {
                myWishListQuiltPatternIsDeleted = value;
            }
        }
  }
}
