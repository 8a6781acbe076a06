/*
 * Holds one manufacturer's ID, name, description, website URL and deleted flag as plain get/set
 * properties, with no validation.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// Until they are set, the fields keep their defaults: an ID of 0, null strings and false.
    /// </summary>
    public class Manufacturer
    {
        private int manufacturerID;
        private string manufacturerName;
        private string manufacturerDescription;
        private string manufacturerWebsiteURL;
        /// <summary>
        /// The deleted flag is only stored here. Nothing in this class checks it or filters on it.
        /// </summary>
        private bool manufacturerIsDeleted;

        public Manufacturer()
        {
        }

        public int ManufacturerID
        {
            get { return manufacturerID; }
            set { manufacturerID = value; }
        }
        public string ManufacturerName
        {
            get { return manufacturerName; }
            set { manufacturerName = value; }
        }
        public string ManufacturerDescription
        {
            get { return manufacturerDescription; }
            set { manufacturerDescription = value; }
        }
        public string ManufacturerWebsiteURL
        {
            get { return manufacturerWebsiteURL; }
            set { manufacturerWebsiteURL = value; }
        }
        public bool ManufacturerIsDeleted
        {
            get { return manufacturerIsDeleted; }
            set { manufacturerIsDeleted = value; }
        }
    }
}
