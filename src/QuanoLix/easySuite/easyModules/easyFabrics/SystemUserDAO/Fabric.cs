/*
 * Holds the values of one fabric record in plain get/set properties, one per private field, with
 * no checks or logic of its own. Its members line up with most of the FABRIC columns that Fabrics
 * reads and writes.
 */
namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    using System;

    public class Fabric
    {
        /// <summary>
        /// Numeric IDs start at 0 until set, so nothing here tells an unset ID apart from a real 0.
        /// </summary>
        private int fabricID;
        private string fabricName;
        private string fabricUrl;
        private string fabricDescription;
        private int fabricManufacturerID;
        private int fabricLineID;
        private int fabricColorFamilyID;
        private int fabricRatingID;
        private string fabricImageFileName;
        /// <summary>
        /// Kept as a string, in the same way that Fabrics.Add and Fabrics.Change take the embedded
        /// image as a string.
        /// </summary>
        private string fabricEmbeddedImage;
        /// <summary>
        /// Defaults to DateTime.MinValue until a value is assigned.
        /// </summary>
        private DateTime fabricLastUpdated;
        /// <summary>
        /// A new instance starts at false, meaning not deleted.
        /// </summary>
        private bool fabricIsDeleted;

        public Fabric()
        { }

        public int FabricID
        {
            get { return fabricID; }
            set { fabricID = value; }
        }

        public string FabricName
        {
            get { return fabricName; }
            set { fabricName = value; }
        }

        public string FabricUrl
        {
            get { return fabricUrl; }
            set { fabricUrl = value; }
        }

        public string FabricDescription
        {
            get { return fabricDescription; }
            set { fabricDescription = value; }
        }

        public int FabricManufacturerID
        {
            get { return fabricManufacturerID; }
            set { fabricManufacturerID = value; }
        }

        /// <summary>
        /// Reads and writes fabricLineID, the value that Fabrics stores under the FABRICLINEID
        /// column.
        /// </summary>
        public int FabricLIneID
        {
            get { return fabricLineID; }
            set { fabricLineID = value; }
        }

        public int FabricColorFamilyID
        {
            get { return fabricColorFamilyID; }
            set { fabricColorFamilyID = value; }
        }

        public int FabricRatingID
        {
            get { return fabricRatingID; }
            set { fabricRatingID = value; }
        }

        public string FabricImageFileName
        {
            get { return fabricImageFileName; }
            set { fabricImageFileName = value; }
        }

        public string FabricEmbeddedImage
        {
            get { return fabricEmbeddedImage; }
            set { fabricEmbeddedImage = value; }
        }

        public DateTime FabricLastUpdated
        {
            get { return fabricLastUpdated; }
            set { fabricLastUpdated = value; }
        }

        public bool FabricIsDeleted
        {
            get { return fabricIsDeleted; }
            set { fabricIsDeleted = value; }
        }
    }
}
