using System;

namespace QuanoLix.easySuite.UpdateDAO
{
	/// <summary>
	/// This is a data transfer class that can be used to represent a license.
	/// </summary>
	public class License
	{
		/// <summary>
		/// The constructor sets nothing, so every field keeps its .NET default: the IDs are 0, the
		/// keys, codes and names are null, the dates are DateTime.MinValue and the deleted flag is
		/// false. A fresh instance therefore reads as a live license with ID 0 until the caller
		/// fills it in.
		/// </summary>
		public License()
		{}

		private int licenseID;
		/// <summary>
		/// Gets or sets the license ID.
		/// </summary>
		/// <value>The license ID.</value>
		public int LicenseID
		{
			get
			{
				return licenseID;
			}
			set
			{
				licenseID=value;
			}
		}

		/// <summary>
		/// The module ID is a plain int with no link to a module object. Nothing here checks that
		/// the ID exists.
		/// </summary>
		private int licenseModuleID;
		/// <summary>
		/// Gets or sets the module ID to which the license is assigned.
		/// </summary>
		/// <value>The module ID.</value>
		public int LicenseModuleID
		{
			get
			{
				return licenseModuleID;
			}
			set
			{
				licenseModuleID=value;
			}
		}

		/// <summary>
		/// Setters here do no checks. Null, empty or malformed keys are stored exactly as given, so
		/// any validation has to happen before assignment.
		/// </summary>
		private string licenseProductActivationKey;
		/// <summary>
		/// Gets or sets the product activation key.
		/// </summary>
		/// <value>The product activation key.</value>
		public string LicenseProductActivationKey
		{
			get
			{
				return licenseProductActivationKey;
			}
			set
			{
				licenseProductActivationKey=value;
			}
		}

		/// <summary>
		/// The date is a non-nullable DateTime, so "never activated" cannot be null. An unset value
		/// reads as DateTime.MinValue, and callers that test for activation must compare against
		/// that value.
		/// </summary>
		private DateTime licenseProductActivationDate;
		/// <summary>
		/// Gets or sets the product activation date.
		/// </summary>
		/// <value>The product activation date.</value>
		public DateTime LicenseProductActivationDate
		{
			get
			{
				return licenseProductActivationDate;
			}
			set
			{
				licenseProductActivationDate=value;
			}
		}

		private string licenseProductConfirmationCode;
		/// <summary>
		/// Gets or sets the product confirmation code.
		/// </summary>
		/// <value>The product confirmation code.</value>
		public string LicenseProductConfirmationCode
		{
			get
			{
				return licenseProductConfirmationCode;
			}
			set
			{
				licenseProductConfirmationCode=value;
			}
		}

		/// <summary>
		/// The package IDs default to 0, so 0 here cannot tell "no package" apart from an ID that
		/// really is 0 unless the data source never uses 0.
		/// </summary>
		private int licenseEditionPackageID;
		/// <summary>
		/// Gets or sets the ID of the license edition package.
		/// </summary>
		/// <value>The license edition package ID.</value>
		public int LicenseEditionPackageID
		{
			get
			{
				return licenseEditionPackageID;
			}
			set
			{
				licenseEditionPackageID=value;
			}
		}

		private string licenseEditionActivationKey;
		/// <summary>
		/// Gets or sets the license edition activation key.
		/// </summary>
		/// <value>The license edition activation key.</value>
		public string LicenseEditionActivationKey
		{
			get
			{
				return licenseEditionActivationKey;
			}
			set
			{
				licenseEditionActivationKey=value;
			}
		}

		/// <summary>
		/// Same rule as the product activation date: if the edition was never activated, this holds
		/// DateTime.MinValue rather than null.
		/// </summary>
		private DateTime licenseEditionActivationDate;
		/// <summary>
		/// Gets or sets the license edition activation date.
		/// </summary>
		/// <value>The license edition activation date.</value>
		public DateTime LicenseEditionActivationDate
		{
			get
			{
				return licenseEditionActivationDate;
			}
			set
			{
				licenseEditionActivationDate=value;
			}
		}

		private string licenseEditionConfirmationCode;
		/// <summary>
		/// Gets or sets the license edition confirmation code.
		/// </summary>
		/// <value>The license edition confirmation code.</value>
		public string LicenseEditionConfirmationCode
		{
			get
			{
				return licenseEditionConfirmationCode;
			}
			set
			{
				licenseEditionConfirmationCode=value;
			}
		}

		private int licenseServiceAgreementPackageID;
		/// <summary>
		/// Gets or sets the license service agreement package ID.
		/// </summary>
		/// <value>The license service agreement package ID.</value>
		public int LicenseServiceAgreementPackageID
		{
			get
			{
				return licenseServiceAgreementPackageID;
			}
			set
			{
				licenseServiceAgreementPackageID=value;
			}
		}

		private string licenseServiceAgreementActivationKey;
		/// <summary>
		/// Gets or sets the license service agreement activation key.
		/// </summary>
		/// <value>The license service agreement activation key.</value>
		public string LicenseServiceAgreementActivationKey
		{
			get
			{
				return licenseServiceAgreementActivationKey;
			}
			set
			{
				licenseServiceAgreementActivationKey=value;
			}
		}

		/// <summary>
		/// Same rule as the other activation dates: an unset value is DateTime.MinValue, not null.
		/// </summary>
		private DateTime licenseServiceAgreementActivationDate;
		/// <summary>
		/// Gets or sets the license service agreement activation date.
		/// </summary>
		/// <value>The license service agreement activation date.</value>
		public DateTime LicenseServiceAgreementActivationDate
		{
			get
			{
				return licenseServiceAgreementActivationDate;
			}
			set
			{
				licenseServiceAgreementActivationDate=value;
			}
		}

		private string licenseServiceAgreementConfirmationCode;
		/// <summary>
		/// Gets or sets the license service confirmation code.
		/// </summary>
		/// <value>The license service confirmation code.</value>
		public string LicenseServiceAgreementConfirmationCode
		{
			get
			{
				return licenseServiceAgreementConfirmationCode;
			}
			set
			{
				licenseServiceAgreementConfirmationCode=value;
			}
		}

		private int licenseEditionUpgradePackageID;
		/// <summary>
		/// Gets or sets the ID of the license edition upgrade package.
		/// </summary>
		/// <value>The license edition upgrade package ID.</value>
		public int LicenseEditionUpgradePackageID
		{
			get
			{
				return licenseEditionUpgradePackageID;
			}
			set
			{
				licenseEditionUpgradePackageID=value;
			}
		}

		private string licenseEditionUpgradeActivationKey;
		/// <summary>
		/// Gets or sets the license edition upgrade activation key.
		/// </summary>
		/// <value>The license edition upgrade activation key.</value>
		public string LicenseEditionUpgradeActivationKey
		{
			get
			{
				return licenseEditionUpgradeActivationKey;
			}
			set
			{
				licenseEditionUpgradeActivationKey=value;
			}
		}

		/// <summary>
		/// Same rule as the other activation dates: an unset value is DateTime.MinValue, not null.
		/// </summary>
		private DateTime licenseEditionUpgradeActivationDate;
		/// <summary>
		/// Gets or sets the license edition upgrade activation date.
		/// </summary>
		/// <value>The license edition upgrade activation date.</value>
		public DateTime LicenseEditionUpgradeActivationDate
		{
			get
			{
				return licenseEditionUpgradeActivationDate;
			}
			set
			{
				licenseEditionUpgradeActivationDate=value;
			}
		}

		private string licenseEditionUpgradeConfirmationCode;
		/// <summary>
		/// Gets or sets the license edition upgrade confirmation code.
		/// </summary>
		/// <value>The license edition upgrade confirmation code.</value>
		public string LicenseEditionUpgradeConfirmationCode
		{
			get
			{
				return licenseEditionUpgradeConfirmationCode;
			}
			set
			{
				licenseEditionUpgradeConfirmationCode=value;
			}
		}

		private string licenseSpecialEditionName;
		/// <summary>
		/// Gets or sets the license special edition name.
		/// </summary>
		/// <value>The license special edition name.</value>
		public string LicenseSpecialEditionName
		{
			get
			{
				return licenseSpecialEditionName;
			}
			set
			{
				licenseSpecialEditionName=value;
			}
		}

		private string licenseSpecialEditionIDList;
		/// <summary>
		/// The list is kept as one string and is never split or checked in this class. Anyone
		/// reading it must parse it, and must handle null and empty as well.
		/// </summary>
		public string LicenseSpecialEditionIDList
		{
			get
			{
				return licenseSpecialEditionIDList;
			}
			set
			{
				licenseSpecialEditionIDList=value;
			}
		}

		/// <summary>
		/// This is only a flag. Setting it to true clears no other field, so a deleted license
		/// still carries its keys, dates and codes.
		/// </summary>
		private bool licenseIsDeleted;
		/// <summary>
		/// Gets or sets a value that indicates whether the license is deleted.
		/// </summary>
		/// <value>A value that indicates whether the license is deleted.</value>
		public bool LicenseIsDeleted
		{
			get
			{
				return licenseIsDeleted;
			}
			set
			{
				licenseIsDeleted=value;
			}
		}
	}
}
