/*
 * Holds one brand record as a plain mutable object: its id, manufacturer id and name, name,
 * display name, type, weight and spool ids, description, and included and deleted flags, each
 * behind a get/set property with no checks.
 */
namespace QuanoLix.easySuite.UpdateDAO
{
    public class Brand
    {
        private int brandID;
        private int brandManufacturerID;
        /// <summary>
        /// Stored separately from brandManufacturerID; nothing here keeps the name in step with the
        /// id.
        /// </summary>
        private string brandManufacturerName;
        private string brandName;
        /// <summary>
        /// Stored apart from brandName; no code here derives one from the other, so either may be
        /// null while the other is set.
        /// </summary>
        private string brandDisplayName;
        private int brandTypeID;
        private int brandWeightID;
        private int brandSpoolID;
        private string brandDescription;
        /// <summary>
        /// Both flags start false, so a new Brand is neither included nor deleted until one is set.
        /// </summary>
        private bool brandIsIncluded;
        private bool brandIsDeleted;

        /// <summary>
        /// Sets nothing, so ids start at 0 and strings at null.
        /// </summary>
        public Brand()
        {
        }

        public int BrandID
        {
            get { return brandID; }
            set { brandID = value; }
        }

        public int BrandManufacturerID
        {
            get { return brandManufacturerID; }
            set { brandManufacturerID = value; }
        }

        public string BrandManufacturerName
        {
            get { return brandManufacturerName; }
            set { brandManufacturerName = value; }
        }

        public string BrandName
        {
            get { return brandName; }
            set { brandName = value; }
        }

        public string BrandDisplayName
        {
            get { return brandDisplayName; }
            set { brandDisplayName = value; }
        }

        public int BrandTypeID
        {
            get { return brandTypeID; }
            set { brandTypeID = value; }
        }

        public int BrandWeightID
        {
            get { return brandWeightID; }
            set { brandWeightID = value; }
        }

        public int BrandSpoolID
        {
            get { return brandSpoolID; }
            set { brandSpoolID = value; }
        }

        public string BrandDescription
        {
            get { return brandDescription; }
            set { brandDescription = value; }
        }

        public bool BrandIsIncluded
        {
            get { return brandIsIncluded; }
            set { brandIsIncluded = value; }
        }

        public bool BrandIsDeleted
        {
            get { return brandIsDeleted; }
            set { brandIsDeleted = value; }
        }
    }
}
