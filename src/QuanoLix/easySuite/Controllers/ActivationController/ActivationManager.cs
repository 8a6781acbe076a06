using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using QuanoLix.easySuite.UpdateDAO;

namespace QuanoLix.easySuite.Controllers.ActivationController
{
	/// <summary>
	/// Asks the activation server to activate a key. The server's answer is lines of name=value:
	/// Activated (true/false), ErrorCode, ErrorMessage, NumberAllowed, ComputerNames and
	/// ActivationDates; anything but Activated=true is a refusal, with the server's error kept in
	/// the public fields for the wizard to show.
	/// </summary>
	public class ActivationManager
	{
		/// <summary>
		/// Activation types, numbered as the wizard's activation type IDs (1 product, 2 edition,
		/// 3 service agreement, 4 edition upgrade, 5 deactivation); the other names are the same
		/// types under the names some callers use.
		/// </summary>
		public enum ActivationType
		{
			Product = 1,
			Standard = 1,
			StandardVersion = 1,
			Edition = 2,
			Pro = 2,
			ProVersion = 2,
			ServiceAgreement = 3,
			ActivateServiceAgreement = 3,
			EditionUpgrade = 4,
			ProUpgrade = 4,
			ProVersion_Upgrade = 4,
			UPGRADE = 4,
			editionupgradeactivation = 4,
			Deactivate = 5
		}

		public enum KeyType
		{
			InvalidKeyType,
			StandardEdition,
			ProEdition,
			ProEditionUpgrade,
			GoldServiceAgreement,
			SilverServiceAgreement,
			BronzeServiceAgreement
		}

		public enum ServiceAgreementType
		{
			Gold = 1,
			Silver = 2,
			Bronze = 3
		}

		/// <summary>
		/// The package number read from a key that has none.
		/// </summary>
		public readonly int invalidPackageID = 0;

		public int currentModuleID = 0;
		public int errorCode = 0;
		public string errorMessage = "";
		public int numberAllowed = 0;
		public string computerNames = "";
		public string activationDates = "";

		// ---------------------------------------------------------------------------
		#region "Constructor"
		public ActivationManager()
		{}

		public ActivationManager(int moduleid)
		{
			currentModuleID = moduleid;
		}
		#endregion
		// ---------------------------------------------------------------------------
		#region "class methods"
		/// <summary>
		/// Sends the key and the user's details to the activation address in the system config.
		/// </summary>
		public bool ActivateViaWebService(string activationKey, string email, string ipAddress, string computerName,
			string moduleVersion, string moduleBuild, string address, string city, string company, string country,
			string phone, string purchasedFrom, string state, string zip)
		{
			NameValueCollection fields = new NameValueCollection();
			fields["ActivationKey"] = activationKey;
			fields["ModuleID"] = currentModuleID.ToString();
			fields["Email"] = email;
			fields["IPAddress"] = ipAddress;
			fields["ComputerName"] = computerName;
			fields["ModuleVersion"] = moduleVersion;
			fields["ModuleBuild"] = moduleBuild;
			fields["Address"] = address;
			fields["City"] = city;
			fields["Company"] = company;
			fields["Country"] = country;
			fields["Phone"] = phone;
			fields["PurchasedFrom"] = purchasedFrom;
			fields["State"] = state;
			fields["Zip"] = zip;

			using (WebClient webClient = new WebClient())
			{
				byte[] answer = webClient.UploadValues(getWebsiteActivate(), "POST", fields);
				return readAnswer(Encoding.UTF8.GetString(answer));
			}
		}

		/// <summary>
		/// Sends an activation query string (as the wizard builds it) to the activation address.
		/// </summary>
		public bool ActivateViaInternet(string queryString)
		{
			return activateViaInternet(getWebsiteActivate() + "&QS=" + queryString);
		}

		/// <summary>
		/// Requests the complete activation address and reads the server's answer. A server that
		/// can't be reached counts as a refusal.
		/// </summary>
		public bool activateViaInternet(string completeActivateUrl)
		{
			try
			{
				using (WebClient webClient = new WebClient())
				{
					return readAnswer(webClient.DownloadString(completeActivateUrl));
				}
			}
			catch (WebException ex)
			{
				errorCode = -1;
				errorMessage = ex.Message;
				return false;
			}
		}
		#endregion
		// ---------------------------------------------------------------------------
		#region "private methods"
		private string getWebsiteActivate()
		{
			Config_System configSystem = new Config_System();
			configSystem.Load();
			return configSystem.Website_Activate;
		}

		private bool readAnswer(string answer)
		{
			bool activated = false;
			errorCode = 0;
			errorMessage = "";
			numberAllowed = 0;
			computerNames = "";
			activationDates = "";

			using (StringReader reader = new StringReader(answer))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					int equalsAt = line.IndexOf('=');
					if (equalsAt <= 0)
					{
						continue;
					}
					string name = line.Substring(0, equalsAt).Trim();
					string value = line.Substring(equalsAt + 1).Trim();
					switch (name)
					{
						case "Activated":
							activated = value.ToLower() == "true";
							break;
						case "ErrorCode":
							Int32.TryParse(value, out errorCode);
							break;
						case "ErrorMessage":
							errorMessage = value;
							break;
						case "NumberAllowed":
							Int32.TryParse(value, out numberAllowed);
							break;
						case "ComputerNames":
							computerNames = value;
							break;
						case "ActivationDates":
							activationDates = value;
							break;
					}
				}
			}
			return activated;
		}
		#endregion
	}
}
