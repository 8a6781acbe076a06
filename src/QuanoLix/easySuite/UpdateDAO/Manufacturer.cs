/*
 * Holds one manufacturer's id, name, description, website URL and deleted flag as a plain mutable
 * object with no logic, where each property reads or writes only its own backing field.
 */
namespace QuanoLix.easySuite.UpdateDAO
{
    public class Manufacturer
    {
        private int manufacturerID;
        private string manufacturerName;
        private string manufacturerDescription;
        private string manufacturerWebsiteURL;
        private bool manufacturerIsDeleted;

        /// <summary>
        /// A new instance starts with id 0, null strings and a false deleted flag until the
        /// properties are set.
        /// </summary>
        public Manufacturer() { }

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
