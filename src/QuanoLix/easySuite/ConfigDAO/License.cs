/*
 * A plain data holder for one license record, with every private field exposed through a get/set
 * property that stores and returns the value with no validation. The fields form four groups:
 * product, edition, service agreement and edition upgrade. Each group has an activation key, an
 * activation date and a confirmation code, and every group except product also has a package ID.
 * Nothing in the class checks that a group is complete or that its date matches its key.
 */
using System;

namespace QuanoLix.easySuite.ConfigDAO
{
	public class License
	{
		private int		licenseID;
		private int		licenseModuleID;
		private string	licenseProductActivationKey;
		/// <summary>
		/// DateTime is a value type, so an unset date reads as DateTime.MinValue, not null, and
		/// looks the same as a date that was set to that value.
		/// </summary>
		private DateTime licenseProductActivationDate;
		private string licenseProductConfirmationCode;
		/// <summary>
		/// Package IDs default to 0 when never set, so 0 cannot be told apart from an unassigned
		/// package.
		/// </summary>
		private int		licenseEditionPackageID;
		private string	licenseEditionActivationKey;
		private DateTime licenseEditionActivationDate;
		private string licenseEditionConfirmationCode;
		private int		licenseServiceAgreementPackageID;
		private string	licenseServiceAgreementActivationKey;
		private DateTime licenseServiceAgreementActivationDate;
		private string licenseServiceAgreementConfirmationCode;
		private int		licenseEditionUpgradePackageID;
		private string	licenseEditionUpgradeActivationKey;
		private DateTime licenseEditionUpgradeActivationDate;
		private string licenseEditionUpgradeConfirmationCode;
		/// <summary>
		/// The special edition name and ID list are free strings; the class does not parse the list
		/// or check its format against any other field.
		/// </summary>
		private string licenseSpecialEditionName;
		private string licenseSpecialEditionIDList;
		/// <summary>
		/// This is only a flag and defaults to false; setting it changes nothing else in this
		/// object.
		/// </summary>
		private bool licenseIsDeleted;

		/// <summary>
		/// The empty constructor leaves all fields at their defaults: 0 for the ints, null for the
		/// strings, DateTime.MinValue for the dates and false for the flag.
		/// </summary>
		public License()
		{
		}

		public int LicenseID
		{ get { return licenseID; }
			set { licenseID = value; } }

		public int LicenseModuleID
		{ get { return licenseModuleID; }
			set { licenseModuleID = value; } }

		public string LicenseProductActivationKey
		{ get { return licenseProductActivationKey; }
			set { licenseProductActivationKey = value; } }

		/// <summary>
		/// The product group has an activation date but no package ID, unlike the other three
		/// groups.
		/// </summary>
		public DateTime LicenseProductActivationDate
		{ get { return licenseProductActivationDate; }
			set { licenseProductActivationDate = value; } }

		public string LicenseProductConfirmationCode
		{ get { return licenseProductConfirmationCode; }
			set { licenseProductConfirmationCode = value; } }

		public int LicenseEditionPackageID
		{ get { return licenseEditionPackageID; }
			set { licenseEditionPackageID = value; } }

		public string LicenseEditionActivationKey
		{ get { return licenseEditionActivationKey; }
			set { licenseEditionActivationKey = value; } }

		public DateTime LicenseEditionActivationDate
		{ get { return licenseEditionActivationDate; }
			set { licenseEditionActivationDate = value; } }

		public string LicenseEditionConfirmationCode
		{ get { return licenseEditionConfirmationCode; }
			set { licenseEditionConfirmationCode = value; } }

		public int LicenseServiceAgreementPackageID
		{ get { return licenseServiceAgreementPackageID; }
			set { licenseServiceAgreementPackageID = value; } }

		public string LicenseServiceAgreementActivationKey
		{ get { return licenseServiceAgreementActivationKey; }
			set { licenseServiceAgreementActivationKey = value; } }

		public DateTime LicenseServiceAgreementActivationDate
		{ get { return licenseServiceAgreementActivationDate; }
			set { licenseServiceAgreementActivationDate = value; } }

		public string LicenseServiceAgreementConfirmationCode
		{ get { return licenseServiceAgreementConfirmationCode; }
			set { licenseServiceAgreementConfirmationCode = value; } }

		public int LicenseEditionUpgradePackageID
		{ get { return licenseEditionUpgradePackageID; }
			set { licenseEditionUpgradePackageID = value; } }

		public string LicenseEditionUpgradeActivationKey
		{ get { return licenseEditionUpgradeActivationKey; }
			set { licenseEditionUpgradeActivationKey = value; } }

		/// <summary>
		/// The upgrade group has its own key, date and code, kept apart from the edition group's,
		/// so setting one group never touches the other.
		/// </summary>
		public DateTime LicenseEditionUpgradeActivationDate
		{ get { return licenseEditionUpgradeActivationDate; }
			set { licenseEditionUpgradeActivationDate = value; } }

		public string LicenseEditionUpgradeConfirmationCode
		{ get { return licenseEditionUpgradeConfirmationCode; }
			set { licenseEditionUpgradeConfirmationCode = value; } }

		public string LicenseSpecialEditionName
		{ get { return licenseSpecialEditionName; }
			set { licenseSpecialEditionName = value; } }

		public string LicenseSpecialEditionIDList
		{ get { return licenseSpecialEditionIDList; }
			set { licenseSpecialEditionIDList = value; } }

		public bool LicenseIsDeleted
		{ get { return licenseIsDeleted; }
			set { licenseIsDeleted = value; } }
	}
}
