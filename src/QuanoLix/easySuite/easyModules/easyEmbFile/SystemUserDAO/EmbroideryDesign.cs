/*
 * Holds one embroidery design as a set of private fields, each exposed through a public property
 * whose getter and setter pass the value straight through with no check or conversion. Callers
 * create an instance with the empty constructor and then set properties in any order; none depends
 * on another. A property never assigned keeps its type's default value.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
    /// <summary>
    /// As a class with no Equals override, two instances holding the same values still compare
    /// unequal with ==, since comparison is by reference.
    /// </summary>
    public class EmbroideryDesign
    {

        /// <summary>
        /// Defaults to 0 until set, so code reading it cannot tell an unassigned ID from a real ID
        /// of 0.
        /// </summary>
        private int embroideryDesignID;
        private int embroideryDesignCategoryItemID;
        /// <summary>
        /// Stored independently of the category item ID above, so nothing keeps this name matching
        /// that ID when either one changes.
        /// </summary>
        private string embroideryDesignCategoryItemName;
        private string embroideryDesignName;
        private string embroideryDesignFileLocation;
        /// <summary>
        /// Any int is accepted, including zero and negative counts.
        /// </summary>
        private int embroideryDesignStitchCount;
        /// <summary>
        /// Width and height are decimals with no range check, and the unit they are measured in is
        /// only a free-form string, so a value such as 4.5 means nothing without the measurement
        /// text.
        /// </summary>
        private decimal embroideryDesignDesignSize_Width;
        private decimal embroideryDesignDesignSize_Height;
        /// <summary>
        /// Null unless assigned, and never compared against a fixed list of units.
        /// </summary>
        private string embroideryDesignDesignSize_Measurement;
        private string embroideryDesignDesignedBy;
        private string embroideryDesignCompanyName;
        private string embroideryDesignDescription;
        /// <summary>
        /// Like the category pair, this rating ID and the rating image string below are separate
        /// fields that nothing keeps consistent.
        /// </summary>
        private int embroideryDesignRatingID;
        private string embroideryDesignRatingEmbeddedImage;
        private string embroideryDesignEmbeddedImage;
        /// <summary>
        /// If never assigned, this reads as DateTime.MinValue, and the setter keeps whatever
        /// DateTimeKind the caller supplies.
        /// </summary>
        private DateTime embroideryDesignLastUpdated;
        /// <summary>
        /// Kept as one unsplit string; any splitting or searching of keywords is done outside this
        /// class.
        /// </summary>
        private string embroideryDesignKeywords;
        /// <summary>
        /// Only a flag: setting it to true deletes nothing and leaves every other property readable
        /// and writable.
        /// </summary>
        private bool embroideryDesignIsDeleted;

        /// <summary>
        /// Assigns nothing, so every field starts at its default: 0 for ints and decimals, null for
        /// strings, false for the flag.
        /// </summary>
        public EmbroideryDesign() { }


        public int EmbroideryDesignID
        {
            get
            {
                return embroideryDesignID;
            }
            set
            {
                embroideryDesignID = value;
            }
        }

        public int EmbroideryDesignCategoryItemID
        {
            get
            {
                return embroideryDesignCategoryItemID;
            }
            set
            {
                embroideryDesignCategoryItemID = value;
            }
        }


        public string EmbroideryDesignCategoryItemName
        {
            get
            {
                return embroideryDesignCategoryItemName;
            }
            set
            {
                embroideryDesignCategoryItemName = value;
            }
        }

        public string EmbroideryDesignName
        {
            get
            {
                return embroideryDesignName;
            }
            set
            {
                embroideryDesignName = value;
            }
        }


        public string EmbroideryDesignFileLocation
        {
            get
            {
                return embroideryDesignFileLocation;
            }
            set
            {
                embroideryDesignFileLocation = value;
            }
        }


        public int EmbroideryDesignStitchCount
        {
            get
            {
                return embroideryDesignStitchCount;
            }
            set
            {
                embroideryDesignStitchCount = value;
            }
        }


        public decimal EmbroideryDesignDesignSize_Width
        {
            get
            {
                return embroideryDesignDesignSize_Width;
            }
            set
            {
                embroideryDesignDesignSize_Width = value;
            }
        }


        public decimal EmbroideryDesignDesignSize_Height
        {
            get
            {
                return embroideryDesignDesignSize_Height;
            }
            set
            {
                embroideryDesignDesignSize_Height = value;
            }
        }


        public string EmbroideryDesignDesignSize_Measurement
        {
            get
            {
                return embroideryDesignDesignSize_Measurement;
            }
            set
            {
                embroideryDesignDesignSize_Measurement = value;
            }
        }


        public string EmbroideryDesignDesignedBy
        {
            get
            {
                return embroideryDesignDesignedBy;
            }
            set
            {
                embroideryDesignDesignedBy = value;
            }
        }

        public string EmbroideryDesignCompanyName
        {
            get
            {
                return embroideryDesignCompanyName;
            }
            set
            {
                embroideryDesignCompanyName = value;
            }
        }

        public string EmbroideryDesignDescription
        {
            get
            {
                return embroideryDesignDescription;
            }
            set
            {
                embroideryDesignDescription = value;
            }
        }


        public int EmbroideryDesignRatingID
        {
            get
            {
                return embroideryDesignRatingID;
            }
            set
            {
                embroideryDesignRatingID = value;
            }
        }

        public string EmbroideryDesignRatingEmbeddedImage
        {
            get
            {
                return embroideryDesignRatingEmbeddedImage;
            }
            set
            {
                embroideryDesignRatingEmbeddedImage = value;
            }
        }


        public string EmbroideryDesignEmbeddedImage
        {
            get
            {
                return embroideryDesignEmbeddedImage;
            }
            set
            {
                embroideryDesignEmbeddedImage = value;
            }
        }


        public DateTime EmbroideryDesignLastUpdated
        {
            get
            {
                return embroideryDesignLastUpdated;
            }
            set
            {
                // Stores the value exactly as given, with no conversion to local or universal
                // time.
                embroideryDesignLastUpdated = value;
            }
        }


        public string EmbroideryDesignKeywords
        {
            get
            {
                return embroideryDesignKeywords;
            }
            set
            {
                embroideryDesignKeywords = value;
            }
        }

        public bool EmbroideryDesignIsDeleted
        {
            get
            {
                return embroideryDesignIsDeleted;
            }
            // Setting the flag back to false is allowed and restores nothing else, since no other
            // field changes with it.
            set
            {
                embroideryDesignIsDeleted = value;
            }
        }
    }
}
