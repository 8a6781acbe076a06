/*
 * Plain data holder for one wish-list fabric entry, with the same shape as a fabric record: each
 * value has a private field and a read/write property, and the class has no logic. The
 * Serializable and XmlRoot attributes allow binary or XML transport. XmlSerializer rebuilds an
 * instance through the public parameterless constructor and the public get/set properties.
 */
using System;
using System.Data.OleDb;
using System.Xml.Serialization;
using QuanoLix.easySuite.easyModules.easyMyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyMyWishListFabrics.SystemUserDAO
{
	/// <summary>
	/// The XML root element is mywishlistfabric in namespace mywishlistfabric. IsNullable false
	/// means a null root is not written as an xsi:nil element.
	/// </summary>
	[Serializable]
    [XmlRootAttribute("mywishlistfabric", Namespace = "mywishlistfabric", IsNullable = false)]
    public class MyWishListFabric
	{
        private int myWishListFabricID;
        private int myWishListFabricFabricID;
        /// <summary>
        /// Amount is decimal, so fractional quantities keep exact values.
        /// </summary>
        private decimal myWishListFabricAmount;
        private int myWishListFabricMeasurementID;
        private string myWishListFabricMeasurementName;
        private int myWishListFabricPreCutID;
        private string myWishListFabricPreCutName;
        /// <summary>
        /// Category item IDs and names are kept in separate arrays. Nothing here keeps their
        /// lengths or order matched, and both stay null until set.
        /// </summary>
        private int[] myWishListFabricCategoryItemID;
        private string[] myWishListFabricCategoryItemName;
        /// <summary>
        /// Keyword IDs and names follow the same pattern, with separate arrays that are null until
        /// assigned.
        /// </summary>
        private int[] myWishListFabricKeywordID;
        private string[] myWishListFabricKeywordName;
        /// <summary>
        /// A rating carries an ID, a name and two image strings, each stored as given with no check
        /// that they agree.
        /// </summary>
        private int myWishListFabricRatingID;
        private string myWishListFabricRatingName;
        private string myWishListFabricRatingImageFileName;
        private string myWishListFabricRatingEmbeddedImage;
        private string myWishListFabricDescription;
        /// <summary>
        /// Until set, numbers default to zero, the timestamp to DateTime.MinValue, IsDeleted to
        /// false, and strings and arrays to null.
        /// </summary>
        private System.DateTime myWishListFabricLastUpdated;
        private Boolean myWishListFabricIsDeleted;

        /// <summary>
		/// Initializes a new instance of the <see cref="MyWishListFabric"/> class.
		/// </summary>
		public MyWishListFabric()
		{
		}

        public int MyWishListFabricID
        {
            get { return myWishListFabricID; }
            set { myWishListFabricID = value; }
        }

        public int MyWishListFabricFabricID
        {
            get { return myWishListFabricFabricID; }
            set { myWishListFabricFabricID = value; }
        }

        public Decimal MyWishListFabricAmount
        {
            get { return myWishListFabricAmount; }
            set { myWishListFabricAmount = value; }
        }

        public int MyWishListFabricMeasurementID
        {
            get { return myWishListFabricMeasurementID; }
            set { myWishListFabricMeasurementID = value; }
        }

        public string MyWishListFabricMeasurementName
        {
            get { return myWishListFabricMeasurementName; }
            set { myWishListFabricMeasurementName = value; }
        }

        public int MyWishListFabricPreCutID
        {
            get { return myWishListFabricPreCutID; }
            set { myWishListFabricPreCutID = value; }
        }

        public string MyWishListFabricPreCutName
        {
            get { return myWishListFabricPreCutName; }
            set { myWishListFabricPreCutName = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, not a copy, so edits to its elements change
        /// this object.
        /// </summary>
        public int[] MyWishListFabricCategoryItemID
        {
            get { return myWishListFabricCategoryItemID; }
            set { myWishListFabricCategoryItemID = value; }
        }

        public string[] MyWishListFabricCategoryItemName
        {
            get { return myWishListFabricCategoryItemName; }
            set { myWishListFabricCategoryItemName = value; }
        }

        public int[] MyWishListFabricKeywordID
        {
            get { return myWishListFabricKeywordID; }
            set { myWishListFabricKeywordID = value; }
        }

        public string[] MyWishListFabricKeywordName
        {
            get { return myWishListFabricKeywordName; }
            set { myWishListFabricKeywordName = value; }
        }

        public int MyWishListFabricRatingID
        {
            get { return myWishListFabricRatingID; }
            set { myWishListFabricRatingID = value; }
        }

        public string MyWishListFabricRatingName
        {
            get { return myWishListFabricRatingName; }
            set { myWishListFabricRatingName = value; }
        }

        public string MyWishListFabricRatingImageFileName
        {
            get { return myWishListFabricRatingImageFileName; }
            set { myWishListFabricRatingImageFileName = value; }
        }

        public string MyWishListFabricRatingEmbeddedImage
        {
            get { return myWishListFabricRatingEmbeddedImage; }
            set { myWishListFabricRatingEmbeddedImage = value; }
        }

        public string MyWishListFabricDescription
        {
            get { return myWishListFabricDescription; }
            set { myWishListFabricDescription = value; }
        }

        public DateTime MyWishListFabricLastUpdated
        {
            get { return myWishListFabricLastUpdated; }
            set { myWishListFabricLastUpdated = value; }
        }

        /// <summary>
        /// A plain flag that this class only stores; nothing here filters on it.
        /// </summary>
        public Boolean MyWishListFabricIsDeleted
        {
            get { return myWishListFabricIsDeleted; }
            set { myWishListFabricIsDeleted = value; }
        }


    }
}
