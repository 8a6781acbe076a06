/*
 * Brand holds the values of one brand in private fields behind plain get/set properties, with no
 * validation and no database access. The constructor sets nothing, so a new instance starts with 0
 * for every ID, null for every string and false for both flags. Brands in the same namespace does
 * its loading, finding and saving on DataTable rows, not on instances of this class.
 */
using System.Data.OleDb;
using System.Data.Odbc;
using System.Windows.Forms;


using QuanoLix.easySuite.Controllers.CommonFunctions;  // used for functions in modCommonFormatFunctions module

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// Each property reads or writes only its own field, so any combination of values can be
    /// stored, including a manufacturer ID that does not match the manufacturer name.
    /// </summary>
    public class Brand
    {
        /// <summary>
        /// Defaults to 0 until set; nothing here checks for a valid or unique ID.
        /// </summary>
        private int brandID;
        private int brandManufacturerID;
        /// <summary>
        /// Kept separately from brandManufacturerID; nothing in this class keeps the two in step.
        /// </summary>
        private string brandManufacturerName;
        private string brandName;
        private string brandDisplayName;
        private int brandTypeID;
        private int brandWeightID;
        private int brandSpoolID;
        private string brandDescription;
        /// <summary>
        /// Both flags default to false.
        /// </summary>
        private bool brandIsIncluded;
        private bool brandIsDeleted;

        /// <summary>
        /// Leaves every field at its type default.
        /// </summary>
        public Brand()
        {
        }


        // Properties
        public int BrandID
        {
            get
            {
                return brandID;
            }
            set
            {
                brandID = value;
            }
        }
        public int BrandManufacturerID
        {
            get
            {
                return brandManufacturerID;
            }
            set
            {
                brandManufacturerID = value;
            }
        }
        public string BrandManufacturerName
        {
            get
            {
                return brandManufacturerName;
            }
            set
            {
                brandManufacturerName = value;
            }
        }
        public string BrandName
        {
            get
            {
                return brandName;
            }
            set
            {
                brandName = value;
            }
        }
        public string BrandDisplayName
        {
            get
            {
                return brandDisplayName;
            }
            set
            {
                brandDisplayName = value;
            }
        }
        public int BrandTypeID
        {
            get
            {
                return brandTypeID;
            }
            set
            {
                brandTypeID = value;
            }
        }
        public int BrandWeightID
        {
            get
            {
                return brandWeightID;
            }
            set
            {
                brandWeightID = value;
            }
        }
        public int BrandSpoolID
        {
            get
            {
                return brandSpoolID;
            }
            set
            {
                brandSpoolID = value;
            }
        }
        public string BrandDescription
        {
            get
            {
                return brandDescription;
            }
            set
            {
                brandDescription = value;
            }
        }
        public bool BrandIsIncluded
        {
            get
            {
                return brandIsIncluded;
            }
            set
            {
                brandIsIncluded = value;
            }
        }
        /// <summary>
        /// Setting this changes only the field; Brands.Remove marks a row by writing its
        /// BRANDISDELETED column instead.
        /// </summary>
        public bool BrandIsDeleted
        {
            get
            {
                return brandIsDeleted;
            }
            set
            {
                brandIsDeleted = value;
            }
        }
    }
}
