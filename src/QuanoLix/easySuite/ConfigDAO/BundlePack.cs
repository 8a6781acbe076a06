/*
 * Holds one bundle pack's settings as plain get and set properties, with no checks and no other
 * logic. Besides name, image index, shortcut and two flags, it keeps a licence format and a
 * confirmation code format for each of the Standard, EditionUpgrade and Pro editions.
 */
namespace QuanoLix.easySuite.ConfigDAO
{
	public class BundlePack
	{
		private int    bundlePackID;
		private string bundlePackName;
		/// <summary>
		/// Stored exactly as given; nothing here checks it against an image list.
		/// </summary>
		private int    bundlePackImageIndexValue;
		private string bundlePackShortcut;
		/// <summary>
		/// Included and active are separate flags, and no property sets one from the other.
		/// </summary>
		private bool   bundlePackIsIncluded;
        private bool   bundlePackIsActive;
        /// <summary>
        /// Each edition has its own licence format string, and a matching confirmation code format
        /// below it. Nothing here relates the two strings of a pair.
        /// </summary>
        private string bundlePackLicenseFormat_Standard;
        private string bundlePackLicenseFormat_EditionUpgrade;
        private string bundlePackLicenseFormat_Pro;
        private string bundlePackConfirmationCodeFormat_Standard;
        private string bundlePackConfirmationCodeFormat_EditionUpgrade;
        private string bundlePackConfirmationCodeFormat_Pro;

		/// <summary>
		/// Leaves every field at its default: the ID and the image index are 0, both flags are
		/// false and every string is null. Callers therefore have to set any value they will read
		/// later.
		/// </summary>
		public BundlePack()
		{
		}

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
        
    }
}
