using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Xml;
using QuanoLix.easySuite.UpdateDAO;

namespace QuanoLix.easySuite.Controllers.InternetController.com.easyorganizersuite.www
{
	/// <summary>
	/// Client of the updates web service: posts the account to the check-for-updates address that
	/// the system config names, and reads the latest version and build from the answer, the same
	/// XML (error/errorcode, error/errormessage, updates/...) that the plain check reads.
	/// </summary>
	public class NopService
	{
		private string url;

		public NopService()
		{
			Config_System configSystem = new Config_System();
			configSystem.Load();
			url = configSystem.Website_CheckForUpdates;
		}

		public string Url
		{
			get { return url; }
			set { url = value; }
		}

		public BuildError CheckForUpdates(string userName, string password)
		{
			NameValueCollection fields = new NameValueCollection();
			fields["UserName"] = userName;
			fields["Password"] = password;
			string answer;
			using (WebClient webClient = new WebClient())
			{
				answer = Encoding.UTF8.GetString(webClient.UploadValues(url, "POST", fields));
			}

			XmlDocument xmlAnswer = new XmlDocument();
			xmlAnswer.XmlResolver = null;
			xmlAnswer.LoadXml(answer);
			BuildError buildError = new BuildError();
			buildError.ErrorCode = readNode(xmlAnswer, "//error/errorcode", "0");
			buildError.ErrorMessage = readNode(xmlAnswer, "//error/errormessage", "");
			buildError.UpdateNeeded = readNode(xmlAnswer, "//updates/updateneeded", "0");
			buildError.UpdateAllowed = readNode(xmlAnswer, "//updates/updateallowed", "0");
			buildError.LatestBuildDate = readNode(xmlAnswer, "//updates/latestbuilddate", "");
			buildError.LatestVersion = readNode(xmlAnswer, "//updates/latestversion", "");
			buildError.LatestBuild = readNode(xmlAnswer, "//updates/latestbuild", "");
			return buildError;
		}

		private string readNode(XmlDocument xmlAnswer, string path, string defaultText)
		{
			XmlNode node = xmlAnswer.SelectSingleNode(path);
			return node == null ? defaultText : node.InnerText;
		}
	}

	/// <summary>
	/// The updates web service's answer.
	/// </summary>
	public class BuildError
	{
		public string ErrorCode;
		public string ErrorMessage;
		public string UpdateNeeded;
		public string UpdateAllowed;
		public string LatestBuildDate;
		public string LatestVersion;
		public string LatestBuild;
	}
}
