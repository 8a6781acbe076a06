/*
 * Carries one category item's values as plain get/set properties, including the owning category's
 * id and name, an image file name and an embedded-image string. It does no loading, saving or
 * checking of any value.
 */
using System;

namespace QuanoLix.easySuite.UpdateDAO
{
    public class CategoryItem
    {
        private int categoryItemID;
        private int categoryItemCategoryID;
        /// <summary>
        /// Stored beside categoryItemCategoryID, and nothing here keeps the two consistent. Setting
        /// one leaves the other unchanged.
        /// </summary>
        private string categoryItemCategoryName;
        private string categoryItemName;
        private string categoryItemDescription;
        private int categoryItemParentID;
        /// <summary>
        /// DateTime is a value type, so an item whose time was never assigned reports
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime categoryItemLastUpdated;
        private string categoryItemImageFileName;
        /// <summary>
        /// Kept as an opaque string; this class neither encodes nor decodes it.
        /// </summary>
        private string categoryItemEmbeddedImage;
        /// <summary>
        /// Defaults to false, so a new item counts as not deleted until the flag is set.
        /// </summary>
        private bool categoryItemIsDeleted;

        public CategoryItem(){}

        public int CategoryItemID
        {
            get { return categoryItemID; }
            set { categoryItemID = value; }
        }

        public int CategoryItemCategoryID
        {
            get { return categoryItemCategoryID; }
            set { categoryItemCategoryID = value; }
        }

        public string CategoryItemCategoryName
        {
            get { return categoryItemCategoryName; }
            set { categoryItemCategoryName = value; }
        }

        public string CategoryItemName
        {
            get { return categoryItemName; }
            set { categoryItemName = value; }
        }

        public string CategoryItemDescription
        {
            get { return categoryItemDescription; }
            set { categoryItemDescription = value; }
        }

        public int CategoryItemParentID
        {
            get { return categoryItemParentID; }
            set { categoryItemParentID = value; }
        }

        public DateTime CategoryItemLastUpdated
        {
            get { return categoryItemLastUpdated; }
            set { categoryItemLastUpdated = value; }
        }

        public string CategoryItemImageFileName
        {
            get { return categoryItemImageFileName; }
            set { categoryItemImageFileName = value; }
        }

        public string CategoryItemEmbeddedImage
        {
            get { return categoryItemEmbeddedImage; }
            set { categoryItemEmbeddedImage = value; }
        }

        public bool CategoryItemIsDeleted
        {
            get { return categoryItemIsDeleted; }
            set { categoryItemIsDeleted = value; }
        }
    }
}
