/*
 * Carries one design record as plain get/set properties with no logic or checks, pairing IDs with
 * display values such as the category item name and the rating image. Fields that are never set
 * keep the language defaults: zero for IDs, null for strings, false for the deleted flag and
 * DateTime.MinValue for the update time.
 */
namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
    using System;
    using System.Data.OleDb;

    public class Design
    {
        // Fields
        private int designCategoryItemID;
        private string designCategoryItemName;
        private string designCompanyName;
        private string designDescription;
        private string designDesignedBy;
        /// <summary>
        /// Width, height and stitch count are kept as strings, so nothing here parses or checks
        /// them. The unit is stored separately in the measurement field.
        /// </summary>
        private string designDesignSize_Height;
        private string designDesignSize_Measurement;
        private string designDesignSize_Width;
        private string designEmbeddedImage;
        private string designFileLocation;
        private int designID;
        /// <summary>
        /// Only a flag: setting it removes nothing and changes no other field.
        /// </summary>
        private bool designIsDeleted;
        /// <summary>
        /// Stays DateTime.MinValue until a caller sets it, since nothing in this class updates it.
        /// </summary>
        private DateTime designLastUpdated;
        private string designKeywords;
        private string designName;
        /// <summary>
        /// The rating and the category item each hold an ID and a display value that are set
        /// independently, so nothing keeps the pair in step.
        /// </summary>
        private int designRatingID;
        private string designRatingEmbeddedImage;
        private string designStitchCount;

        // Properties
        public int DesignID { get { return this.designID; } set { this.designID = value; } }
        /// <summary>
        /// Each property reads and writes its backing field directly, with no conversion and no
        /// change notification.
        /// </summary>
        public int DesignCategoryItemID { get { return this.designCategoryItemID; } set { this.designCategoryItemID = value; } }
        public string DesignCategoryItemName { get { return this.designCategoryItemName; } set { this.designCategoryItemName = value; } }
        public string DesignName { get { return this.designName; } set { this.designName = value; } }
        public string DesignFileLocation { get { return this.designFileLocation; } set { this.designFileLocation = value; } }
        public string DesignStitchCount { get { return this.designStitchCount; } set { this.designStitchCount = value; } }
        public string DesignDesignSize_Width { get { return this.designDesignSize_Width; } set { this.designDesignSize_Width = value; } }
        public string DesignDesignSize_Height { get { return this.designDesignSize_Height; } set { this.designDesignSize_Height = value; } }
        public string DesignDesignSize_Measurement { get { return this.designDesignSize_Measurement; } set { this.designDesignSize_Measurement = value; } }
        public string DesignDesignedBy { get { return this.designDesignedBy; } set { this.designDesignedBy = value; } }
        public string DesignCompanyName { get { return this.designCompanyName; } set { this.designCompanyName = value; } }
        public string DesignDescription { get { return this.designDescription; } set { this.designDescription = value; } }
        public int DesignRatingID { get { return this.designRatingID; } set { this.designRatingID = value; } }
        public string DesignRatingEmbeddedImage { get { return this.designRatingEmbeddedImage; } set { this.designRatingEmbeddedImage = value; } }
        public string DesignEmbeddedImage { get { return this.designEmbeddedImage; } set { this.designEmbeddedImage = value; } }
        public DateTime DesignLastUpdated { get { return this.designLastUpdated; } set { this.designLastUpdated = value; } }
        public string DesignKeywords { get { return this.designKeywords; } set { this.designKeywords = value; } }
        public bool DesignIsDeleted { get { return this.designIsDeleted; } set { this.designIsDeleted = value; } }
    }
}
