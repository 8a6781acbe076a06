/*
 * Holds one category item's values as a plain object: ten private fields, each read and written
 * through a matching public property with no checks or side effects, so any value a caller assigns
 * comes back unchanged.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
    /// <summary>
    /// The constructor assigns nothing, so a new instance starts with ints at 0, strings at null,
    /// the flag at false and the date at DateTime.MinValue.
    /// </summary>
    public class CategoryItem
    {

        #region declarations

        // internal variables
		private int categoryItemID;
        /// <summary>
        /// The category ID and the category name below are stored separately, and nothing here
        /// keeps them consistent, so a caller changing one must set the other itself.
        /// </summary>
        private int categoryItemCategoryID;
        private string categoryItemCategoryName;
        private string categoryItemName;
        private string categoryItemDescription;
        /// <summary>
        /// The parent ID is a plain int, so this class cannot tell an unset parent from one set to
        /// 0.
        /// </summary>
        private int categoryItemParentID;
        /// <summary>
        /// As a value type this date never holds null; a date that was never set reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime categoryItemLastUpdated;
        private string categoryItemImageFileName;
        /// <summary>
        /// The embedded image is kept as a string exactly as given, with no format or length
        /// checks.
        /// </summary>
        private string categoryItemEmbeddedImage;
        /// <summary>
        /// Setting this flag only changes the field; it removes nothing from any table.
        /// </summary>
        private bool categoryItemIsDeleted;

        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the Category Item class
        /// </summary>
        public CategoryItem()
        {

        }
        #endregion

        #region properties
        /// <summary>
        /// The categoryitemid element
        /// </summary>
        public int CategoryItemID
        {
            get { return this.categoryItemID; }
            set { this.categoryItemID = value; }
        }

        /// <summary>
        /// The categoryitemcategoryid element
        /// </summary>
        public int CategoryItemCategoryID
        {
            get { return this.categoryItemCategoryID; }
            set { this.categoryItemCategoryID = value; }
        }

        /// <summary>
        /// The categoryitemcategoryname element
        /// </summary>
        public string CategoryItemCategoryName
        {
            get { return this.categoryItemCategoryName; }
            set { this.categoryItemCategoryName = value; }
        }

        /// <summary>
        /// The categoryitemname element
        /// </summary>
        public string CategoryItemName
        {
            get { return this.categoryItemName; }
            set { this.categoryItemName = value; }
        }

        /// <summary>
        /// The categoryitemdescription element
        /// </summary>
        public string CategoryItemDescription
        {
            get { return this.categoryItemDescription; }
            set { this.categoryItemDescription = value; }
        }

        /// <summary>
        /// The categoryitemparentid element
        /// </summary>
        public int CategoryItemParentID
        {
            get { return this.categoryItemParentID; }
            set { this.categoryItemParentID = value; }
        }

        /// <summary>
        /// The categoryitemlastupdated element
        /// </summary>
        public DateTime CategoryItemLastUpdated
        {
            get { return this.categoryItemLastUpdated; }
            set { this.categoryItemLastUpdated = value; }
        }

        /// <summary>
        /// The categoryitemimagefilename element
        /// </summary>
        public string CategoryItemImageFileName
        {
            get { return this.categoryItemImageFileName; }
            set { this.categoryItemImageFileName = value; }
        }

        /// <summary>
        /// The categoryitemembeddedimage element
        /// </summary>
        public string CategoryItemEmbeddedImage
        {
            get { return this.categoryItemEmbeddedImage; }
            set { this.categoryItemEmbeddedImage = value; }
        }

		/// <summary>
		/// The categoryitemisdeleted element
		/// </summary>
		public bool CategoryItemIsDeleted
		{
			get { return this.categoryItemIsDeleted; }
			set { this.categoryItemIsDeleted = value; }
		}

        #endregion
    }
}
