/*
 * Holds one bundle pack's settings as plain values: an id, name, image index and shortcut,
 * inclusion and active flags, and license and confirmation code format strings for the standard,
 * edition upgrade and pro editions. Each private field is read and written only through its
 * matching property, with no checks, so a caller gets back exactly what was assigned.
 */
using System.Windows.Forms;

namespace QuanoLix.easySuite.UpdateDAO
{
	/// <summary>
	/// Does nothing beyond storing values. A new instance has 0 for the ints, false for the flags
	/// and null for every string until each is set.
	/// </summary>
	public class BundlePack
	{
		#region "Class Variables"

        private int bundlePackID;
        
        private string bundlePackName;
        private int bundlePackImageIndexValue;
        private string bundlePackShortcut;

        private bool bundlePackIsIncluded;
        private bool bundlePackIsActive;

        /// <summary>
        /// One license format string per edition; this class only stores them and never reads or
        /// applies them.
        /// </summary>
        private string bundlePackLicenseFormat_Standard;
        private string bundlePackLicenseFormat_EditionUpgrade;
        private string bundlePackLicenseFormat_Pro;

        /// <summary>
        /// Confirmation code formats, paired with the license formats above by edition suffix.
        /// </summary>
        private string bundlePackConfirmationCodeFormat_Standard;
        private string bundlePackConfirmationCodeFormat_EditionUpgrade;
        private string bundlePackConfirmationCodeFormat_Pro;

		#endregion


		#region "Constructors"

		public BundlePack()
		{
		}
		
		#endregion


		#region "Property Setters and Getters"

        /// <summary>
        /// This getter and setter, like the rest below, pass values straight through, with no range
        /// or null checks and no change notification.
        /// </summary>
        public int BundlePackID
        {
            get { return bundlePackID; }
            set { bundlePackID = value; }
        }

        public string BundlePackName
        {
            get { return bundlePackName; }
            set { bundlePackName = value; }
        }

        public int BundlePackImageIndexValue
        {
            get { return bundlePackImageIndexValue; }
            set { bundlePackImageIndexValue = value; }
        }

        public string BundlePackShortcut
        {
            get { return bundlePackShortcut; }
            set { bundlePackShortcut = value; }
        }

        
        public bool BundlePackIsIncluded
        {
            get { return bundlePackIsIncluded; }
            set { bundlePackIsIncluded = value; }
        }

        public bool BundlePackIsActive
        {
            get { return bundlePackIsActive; }
            set { bundlePackIsActive = value; }
        }

        public string BundlePackLicenseFormat_Standard
        {
            get { return bundlePackLicenseFormat_Standard; }
            set { bundlePackLicenseFormat_Standard = value; }
        }

        public string BundlePackLicenseFormat_EditionUpgrade
        {
            get { return bundlePackLicenseFormat_EditionUpgrade; }
            set { bundlePackLicenseFormat_EditionUpgrade = value; }
        }

        public string BundlePackLicenseFormat_Pro
        {
            get { return bundlePackLicenseFormat_Pro; }
            set { bundlePackLicenseFormat_Pro = value; }
        }

        public string BundlePackConfirmationCodeFormat_Standard
        {
            get { return bundlePackConfirmationCodeFormat_Standard; }
            set { bundlePackConfirmationCodeFormat_Standard = value; }
        }

        public string BundlePackConfirmationCodeFormat_EditionUpgrade
        {
            get { return bundlePackConfirmationCodeFormat_EditionUpgrade; }
            set { bundlePackConfirmationCodeFormat_EditionUpgrade = value; }
        }

        public string BundlePackConfirmationCodeFormat_Pro
        {
            get { return bundlePackConfirmationCodeFormat_Pro; }
            set { bundlePackConfirmationCodeFormat_Pro = value; }
        }
		
		#endregion


	}
}
