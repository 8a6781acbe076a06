/*
 * Plain data holder for one fabric record: each value has a private field and a read/write
 * property, and the class has no logic of its own. The Serializable and XmlRoot attributes let it
 * travel as binary or XML. XmlSerializer needs the public parameterless constructor and the public
 * get/set properties to rebuild an instance.
 */
using System;
using System.Data.OleDb;
using System.Xml.Serialization;
using QuanoLix.easySuite.easyModules.easyMyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyMyFabrics.SystemUserDAO
{
	/// <summary>
	/// The XML root element is myfabric in namespace myfabric. IsNullable false means a null root
	/// is not written as an xsi:nil element.
	/// </summary>
	[Serializable]
    [XmlRootAttribute("myfabric", Namespace = "myfabric", IsNullable = false)]
    public class MyFabric
	{
        private int myFabricID;
        private int myFabricFabricID;
        private decimal myFabricAmount;
        private int myFabricMeasurementID;
        private string myFabricMeasurementName;
        private int myFabricPreCutID;
        private string myFabricPreCutName;
        /// <summary>
        /// Category item IDs and names are kept in separate arrays. Nothing here keeps their
        /// lengths or order matched, and both stay null until set.
        /// </summary>
        private int[] myFabricCategoryItemID;
        private string[] myFabricCategoryItemName;
        private int[] myFabricKeywordID;
        private string[] myFabricKeywordName;
        /// <summary>
        /// A rating carries an ID, a name and two image strings, each stored as given with no check
        /// that they belong together.
        /// </summary>
        private int myFabricRatingID;
        private string myFabricRatingName;
        private string myFabricRatingImageFileName;
        private string myFabricRatingEmbeddedImage;
        private string myFabricDescription;
        /// <summary>
        /// Until set, numbers default to zero, the timestamp to DateTime.MinValue, IsDeleted to
        /// false, and strings and arrays to null.
        /// </summary>
        private System.DateTime myFabricLastUpdated;
        private Boolean myFabricIsDeleted;

        /// <summary>
		/// Initializes a new instance of the <see cref="MyFabric"/> class.
		/// </summary>
		public MyFabric()
		{
		}

        public int MyFabricID
        {
            get { return myFabricID; }
            set { myFabricID = value; }
        }

        public int MyFabricFabricID
        {
            get { return myFabricFabricID; }
            set { myFabricFabricID = value; }
        }

        public Decimal MyFabricAmount
        {
            get { return myFabricAmount; }
            set { myFabricAmount = value; }
        }

        public int MyFabricMeasurementID
        {
            get { return myFabricMeasurementID; }
            set { myFabricMeasurementID = value; }
        }

        public string MyFabricMeasurementName
        {
            get { return myFabricMeasurementName; }
            set { myFabricMeasurementName = value; }
        }

        public int MyFabricPreCutID
        {
            get { return myFabricPreCutID; }
            set { myFabricPreCutID = value; }
        }

        public string MyFabricPreCutName
        {
            get { return myFabricPreCutName; }
            set { myFabricPreCutName = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, not a copy, so edits to its elements change
        /// this object.
        /// </summary>
        public int[] MyFabricCategoryItemID
        {
            get { return myFabricCategoryItemID; }
            set { myFabricCategoryItemID = value; }
        }

        public string[] MyFabricCategoryItemName
        {
            get { return myFabricCategoryItemName; }
            set { myFabricCategoryItemName = value; }
        }

        public int[] MyFabricKeywordID
        {
            get { return myFabricKeywordID; }
            set { myFabricKeywordID = value; }
        }

        public string[] MyFabricKeywordName
        {
            get { return myFabricKeywordName; }
            set { myFabricKeywordName = value; }
        }

        public int MyFabricRatingID
        {
            get { return myFabricRatingID; }
            set { myFabricRatingID = value; }
        }

        public string MyFabricRatingName
        {
            get { return myFabricRatingName; }
            set { myFabricRatingName = value; }
        }

        public string MyFabricRatingImageFileName
        {
            get { return myFabricRatingImageFileName; }
            set { myFabricRatingImageFileName = value; }
        }

        public string MyFabricRatingEmbeddedImage
        {
            get { return myFabricRatingEmbeddedImage; }
            set { myFabricRatingEmbeddedImage = value; }
        }

        public string MyFabricDescription
        {
            get { return myFabricDescription; }
            set { myFabricDescription = value; }
        }

        public DateTime MyFabricLastUpdated
        {
            get { return myFabricLastUpdated; }
            set { myFabricLastUpdated = value; }
        }

        public Boolean MyFabricIsDeleted
        {
            get { return myFabricIsDeleted; }
            set { myFabricIsDeleted = value; }
        }


    }
}
