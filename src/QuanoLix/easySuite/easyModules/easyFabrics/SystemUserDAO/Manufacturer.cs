/*
 * Plain data holder for one manufacturer: id, name, description, website URL and a deleted flag.
 * Each value lives in a private field behind a get/set property with no checks, so any id and null
 * strings are accepted.
 */
namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    /// <summary>
    /// A new instance starts with id 0, null strings and the flag false until its properties are
    /// set.
    /// </summary>
    public class Manufacturer
    {
        private int manufacturerID;
        private string manufacturerName;
        private string manufacturerDescription;
        private string manufacturerWebsiteURL;
        private bool manufacturerIsDeleted;

        public Manufacturer()
        { }

        public int ManufacturerID
        {
            get
            {
                return manufacturerID;
            }
            set
            {
                manufacturerID = value;
            }
        }

        public string ManufacturerName
        {
            get
            {
                return manufacturerName;
            }
            set
            {
                manufacturerName = value;
            }
        }

        public string ManufacturerDescription
        {
            get
            {
                return manufacturerDescription;
            }
            set
            {
                manufacturerDescription = value;
            }
        }

        public string ManufacturerWebsiteURL
        {
            get
            {
                return manufacturerWebsiteURL;
            }
            set
            {
                manufacturerWebsiteURL = value;
            }
        }

        /// <summary>
        /// The flag is only stored here; nothing in this class hides or filters a manufacturer
        /// marked deleted.
        /// </summary>
        public bool ManufacturerIsDeleted
        {
            get
            {
                return manufacturerIsDeleted;
            }
            set
            {
                manufacturerIsDeleted = value;
            }
        }
    }
}
