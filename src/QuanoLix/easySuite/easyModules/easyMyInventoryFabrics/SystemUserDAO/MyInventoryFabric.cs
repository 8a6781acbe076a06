/*
 * Holds one inventory fabric record as a plain object. Each value sits in a private field behind a
 * get/set property that stores and returns it unchanged, with no validation, conversion or link
 * between members.
 */
namespace QuanoLix.easySuite.easyModules.easyMyInventoryFabrics.SystemUserDAO
{
    using System;

    /// <summary>
	/// Summary description for MyInventoryFabric.
	/// </summary>
    public class MyInventoryFabric
    {
        /// <summary>
        /// Numeric IDs start at 0 because the constructor sets nothing, so 0 here means either
        /// unset or a stored zero.
        /// </summary>
        private int myInventoryFabricID;
        private int myInventoryFabricFabricID;
        private System.Decimal myInventoryFabricAmount;
        private int myInventoryFabricMeasurementID;
        /// <summary>
        /// The name strings are separate from their IDs: setting an ID never fills or clears the
        /// matching name, and each name stays null until assigned.
        /// </summary>
        private string myInventoryFabricMeasurementName;
        private int myInventoryFabricPreCutID;
        private string myInventoryFabricPreCutName;
        /// <summary>
        /// The ID and name arrays are null until set, and nothing checks that paired arrays have
        /// the same length.
        /// </summary>
        private int[] myInventoryFabricCategoryItemID;
        private string[] myInventoryFabricCategoryItemName;
        private int[] myInventoryFabricKeywordID;
        private string[] myInventoryFabricKeywordName;
        private int myInventoryFabricRatingID;
        private string myInventoryFabricRatingName;
        private string myInventoryFabricRatingImageFileName;
        private string myInventoryFabricRatingEmbeddedImage;
        private string myInventoryFabricDescription;
        /// <summary>
        /// Stays DateTime.MinValue until assigned, because no code here stamps the current time.
        /// </summary>
        private System.DateTime myInventoryFabricLastUpdated;
        /// <summary>
        /// False until set, so a new object reads as not deleted.
        /// </summary>
        private bool myInventoryFabricIsDeleted;

        /// <summary>
        /// Empty constructor, so every field keeps the language default: 0 for numbers, false,
        /// DateTime.MinValue, and null for strings and arrays.
        /// </summary>
        public MyInventoryFabric()
        {

        }

        public int MyInventoryFabricID
        {
            get
            {
                return myInventoryFabricID;
            }
            set
            {
                myInventoryFabricID = value;
            }
        }

        public int MyInventoryFabricFabricID
        {
            get
            {
                return myInventoryFabricFabricID;
            }
            set
            {
                myInventoryFabricFabricID = value;
            }
        }

        public System.Decimal MyInventoryFabricAmount
        {
            get
            {
                return myInventoryFabricAmount;
            }
            set
            {
                myInventoryFabricAmount = value;
            }
        }

        public int MyInventoryFabricMeasurementID
        {
            get
            {
                return myInventoryFabricMeasurementID;
            }
            set
            {
                myInventoryFabricMeasurementID = value;
            }
        }

        public string MyInventoryFabricMeasurementName
        {
            get
            {
                return myInventoryFabricMeasurementName;
            }
            set
            {
                myInventoryFabricMeasurementName = value;
            }
        }

        public int MyInventoryFabricPreCutID
        {
            get
            {
                return myInventoryFabricPreCutID;
            }
            set
            {
                myInventoryFabricPreCutID = value;
            }
        }

        public string MyInventoryFabricPreCutName
        {
            get
            {
                return myInventoryFabricPreCutName;
            }
            set
            {
                myInventoryFabricPreCutName = value;
            }
        }

        /// <summary>
        /// Arrays are reference types, so this getter hands out the stored array itself; a caller
        /// that writes into it changes this object's data.
        /// </summary>
        public int[] MyInventoryFabricCategoryItemID
        {
            get
            {
                return myInventoryFabricCategoryItemID;
            }
            // Stores the caller's array reference without copying, so later edits to that array by
            // the caller also show through this property.
            set
            {
                myInventoryFabricCategoryItemID = value;
            }
        }

        public string[] MyInventoryFabricCategoryItemName
        {
            get
            {
                return myInventoryFabricCategoryItemName;
            }
            set
            {
                myInventoryFabricCategoryItemName = value;
            }
        }

        public int[] MyInventoryFabricKeywordID
        {
            get
            {
                return myInventoryFabricKeywordID;
            }
            set
            {
                myInventoryFabricKeywordID = value;
            }
        }

        public string[] MyInventoryFabricKeywordName
        {
            get
            {
                return myInventoryFabricKeywordName;
            }
            set
            {
                myInventoryFabricKeywordName = value;
            }
        }

        public int MyInventoryFabricRatingID
        {
            get
            {
                return myInventoryFabricRatingID;
            }
            set
            {
                myInventoryFabricRatingID = value;
            }
        }

        public string MyInventoryFabricRatingName
        {
            get
            {
                return myInventoryFabricRatingName;
            }
            set
            {
                myInventoryFabricRatingName = value;
            }
        }

        public string MyInventoryFabricRatingImageFileName
        {
            get
            {
                return myInventoryFabricRatingImageFileName;
            }
            set
            {
                myInventoryFabricRatingImageFileName = value;
            }
        }

        public string MyInventoryFabricRatingEmbeddedImage
        {
            get
            {
                return myInventoryFabricRatingEmbeddedImage;
            }
            set
            {
                myInventoryFabricRatingEmbeddedImage = value;
            }
        }

        public string MyInventoryFabricDescription
        {
            get
            {
                return myInventoryFabricDescription;
            }
            set
            {
                myInventoryFabricDescription = value;
            }
        }

        /// <summary>
        /// Set only by callers; the getter returns whatever was last assigned, or DateTime.MinValue
        /// if nothing was.
        /// </summary>
        public System.DateTime MyInventoryFabricLastUpdated
        {
            get
            {
                return myInventoryFabricLastUpdated;
            }
            set
            {
                myInventoryFabricLastUpdated = value;
            }
        }

        public bool MyInventoryFabricIsDeleted
        {
            get
            {
                return myInventoryFabricIsDeleted;
            }
            set
            {
                myInventoryFabricIsDeleted = value;
            }
        }
    }
}
