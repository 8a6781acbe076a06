/*
 * Holds one inventory entry as plain data: the project and size it refers to, an amount, category
 * and keyword ID/name arrays, rating details, a description, a last-updated time and a deleted
 * flag. Every property is a direct get/set over its own private field, with no validation,
 * defaulting or change tracking, so whatever a caller assigns is exactly what later readers get
 * back. A new instance has zero IDs and amount, null strings and arrays, DateTime.MinValue for the
 * update time and false for the deleted flag until a caller fills them in.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyMyInventoryProjects.SystemUserDAO
{
    public class MyInventoryProject
    {
        private int myInventoryProjectID;
        private int myInventoryProjectProjectID;
        /// <summary>
        /// Decimal holds the amount exactly in base ten, so a value such as 0.1 keeps no binary
        /// rounding error when it is stored and read back.
        /// </summary>
        private decimal myInventoryProjectAmount;
        private int myInventoryProjectProjectSizeID;
        private string myInventoryProjectProjectSizeName;
        /// <summary>
        /// The category ID array and the category name array are separate fields; nothing in this
        /// class keeps them the same length or in matching order, so a caller that pairs element i
        /// of one with element i of the other must fill both together.
        /// </summary>
        private int[] myInventoryProjectCategoryItemID;
        private string[] myInventoryProjectCategoryItemName;
        /// <summary>
        /// Keyword IDs and names follow the same rule as the category arrays: each is set on its
        /// own, and no length or order match is enforced here.
        /// </summary>
        private int[] myInventoryProjectKeywordID;
        private string[] myInventoryProjectKeywordName;
        private int myInventoryProjectRatingID;
        private string myInventoryProjectRatingName;
        private string myInventoryProjectRatingImageFileName;
        private string myInventoryProjectRatingEmbeddedImage;
        private string myInventoryProjectDescription;
        /// <summary>
        /// Stays DateTime.MinValue until assigned; the setter stores the given value and never
        /// stamps the current time itself.
        /// </summary>
        private DateTime myInventoryProjectLastUpdated;
        /// <summary>
        /// Only a flag: setting it to true changes no other field and leaves the object otherwise
        /// intact.
        /// </summary>
        private bool myInventoryProjectIsDeleted;


        public MyInventoryProject()
        {
        }


        public int MyInventoryProjectID
        {
            get
            {
                return myInventoryProjectID;
            }
            set
            {
                myInventoryProjectID = value;
            }
        }


        public int MyInventoryProjectProjectID
        {
            get
            {
                return myInventoryProjectProjectID;
            }
            set
            {
                myInventoryProjectProjectID = value;
            }
        }


        public decimal MyInventoryProjectAmount
        {
            get
            {
                return myInventoryProjectAmount;
            }
            set
            {
                myInventoryProjectAmount = value;
            }
        }


        public int MyInventoryProjectProjectSizeID
        {
            get
            {
                return myInventoryProjectProjectSizeID;
            }
            set
            {
                myInventoryProjectProjectSizeID = value;
            }
        }


        public string MyInventoryProjectProjectSizeName
        {
            get
            {
                return myInventoryProjectProjectSizeName;
            }
            set
            {
                myInventoryProjectProjectSizeName = value;
            }
        }


        /// <summary>
        /// The getter returns the stored array itself, not a copy, so a caller that changes its
        /// elements changes what this object holds, and a null set here comes back as null.
        /// </summary>
        public int[] MyInventoryProjectCategoryItemID
        {
            get
            {
                return myInventoryProjectCategoryItemID;
            }
            set
            {
                myInventoryProjectCategoryItemID = value;
            }
        }


        public string[] MyInventoryProjectCategoryItemName
        {
            get
            {
                return myInventoryProjectCategoryItemName;
            }
            set
            {
                myInventoryProjectCategoryItemName = value;
            }
        }


        public int[] MyInventoryProjectKeywordID
        {
            get
            {
                return myInventoryProjectKeywordID;
            }
            set
            {
                myInventoryProjectKeywordID = value;
            }
        }


        public string[] MyInventoryProjectKeywordName
        {
            get
            {
                return myInventoryProjectKeywordName;
            }
            set
            {
                myInventoryProjectKeywordName = value;
            }
        }


        public int MyInventoryProjectRatingID
        {
            get
            {
                return myInventoryProjectRatingID;
            }
            set
            {
                myInventoryProjectRatingID = value;
            }
        }


        public string MyInventoryProjectRatingName
        {
            get
            {
                return myInventoryProjectRatingName;
            }
            set
            {
                myInventoryProjectRatingName = value;
            }
        }


        public string MyInventoryProjectRatingImageFileName
        {
            get
            {
                return myInventoryProjectRatingImageFileName;
            }
            set
            {
                myInventoryProjectRatingImageFileName = value;
            }
        }


        public string MyInventoryProjectRatingEmbeddedImage
        {
            get
            {
                return myInventoryProjectRatingEmbeddedImage;
            }
            set
            {
                myInventoryProjectRatingEmbeddedImage = value;
            }
        }


        public string MyInventoryProjectDescription
        {
            get
            {
                return myInventoryProjectDescription;
            }
            set
            {
                myInventoryProjectDescription = value;
            }
        }


        public DateTime MyInventoryProjectLastUpdated
        {
            get
            {
                return myInventoryProjectLastUpdated;
            }
            set
            {
                myInventoryProjectLastUpdated = value;
            }
        }


        public bool MyInventoryProjectIsDeleted
        {
            get
            {
                return myInventoryProjectIsDeleted;
            }
            set
            {
                myInventoryProjectIsDeleted = value;
            }
        }
    }
}
