/*
 * Checks a remote source for program updates and keeps the result in public fields, and defines
 * event arguments that report download progress. CallCheckForUpdates posts an empty form through
 * HttpPost, parses the XML reply and copies the error and update values into the fields.
 * CallCheckForUpdatesViaWebService gets the same values from a web service and uses setNeedsUpdate
 * to compare the user's version and build with the latest ones. Both reset errorCode and
 * errorMessage first and return true only when errorCode ends as zero, so callers read the fields
 * after the call; exceptions are logged and turned into a false result rather than thrown.
 */
using System;
using System.Data;
using System.Text;
using System.IO;
using System.Xml;
using System.Net;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.InternetController.com.easyorganizersuite.www;


namespace QuanoLix.easySuite.Controllers.InternetController
{
    /// <summary>
    /// Carries either byte counts, a state text, or a percentage with a state, depending on which
    /// constructor built it; fields that constructor does not set keep their defaults (0 or null).
    /// </summary>
    public class DownloadEventArgs : System.EventArgs
    {
        private int percentDone;
        private string downloadState;

        private long totalFileSize;
        private long currentFileSize;

        public long TotalFileSize
        {
            set { totalFileSize = value; }
            get { return totalFileSize; }
        }

        public long CurrentFileSize
        {
            set { currentFileSize = value; }
            get { return currentFileSize; }
        }

        public DownloadEventArgs(long totalFileSize, long currentFileSize)
        {
            this.totalFileSize = totalFileSize;
            this.currentFileSize = currentFileSize;

            // Truncates toward zero after scaling: 50 of 200 bytes gives 25, and 1 of 3 bytes
            // gives 33. The value is only meaningful when totalFileSize is positive.
            percentDone = (int)(((double)currentFileSize / (double)totalFileSize) * (double)100);
        }

        /// <summary>
        /// Leaves PercentDone at 0 and both sizes at 0.
        /// </summary>
        public DownloadEventArgs(string state)
        {
            downloadState = state;
        }

        /// <summary>
        /// Leaves both sizes at 0, so PercentDone is not derived from sizes here.
        /// </summary>
        public DownloadEventArgs(int percentDone, string state)
        {
            this.percentDone = percentDone;
            downloadState = state;
        }

        public int PercentDone
        {
            get { return percentDone; }
        }
        public string DownloadState
        {
            get { return downloadState; }
        }
    }

    public class InternetManager
    {
        /// <summary>
        /// Passed as the module name in every error log entry from this class.
        /// </summary>
        private const string MODULENAME = "InternetManager.cs";

        /// <summary>
        /// The error and update fields are shared result state: each check method writes them, and
        /// callers read them after it returns.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        public int errorCode = 0;
        public string errorMessage = "";
        /// <summary>
        /// The update fields are only overwritten when a reply supplies them, so they keep older
        /// values across calls otherwise.
        /// </summary>
        public bool isUpdateNeeded = false;
        public bool isUpdateAllowed = false;
        public string latestBuildDate = "";
        public string latestVersion = "";
        public string latestBuild = "";


        public InternetManager()
        {
        }


        /// <summary>
        /// Sends Parameters as a URL-encoded form body and returns the trimmed response text, or an
        /// empty string after logging when anything throws.
        /// </summary>
        public string HttpPost(string URI, string Parameters)
        {
            try
            {
                System.Net.WebRequest req = System.Net.WebRequest.Create(URI);

                req.ContentType = "application/x-www-form-urlencoded";
                req.Method = "POST";
                // ASCII encoding means characters outside that range are not sent as given.
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(Parameters);

                // ContentLength must be set before the request stream is opened.
                req.ContentLength = bytes.Length;
                System.IO.Stream os = req.GetRequestStream();
                os.Write(bytes, 0, bytes.Length);
                // The body stream is closed before GetResponse so the request is finished before
                // the reply is read.
                os.Close();

                using (System.Net.WebResponse resp = req.GetResponse())
                {
                    // A null response returns null rather than an empty string, so callers that
                    // only test for "" treat it as content.
                    if (resp == null)
                        return null;

                    using (System.IO.StreamReader sr = new System.IO.StreamReader(resp.GetResponseStream()))
                    {
                        return sr.ReadToEnd().Trim();
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                // The message is also kept in errorMessage, though CallCheckForUpdates replaces it
                // when it sees the empty result.
                errorLogger.LogError(MODULENAME, "HttpPost()", ex.Message + System.Environment.NewLine + "URI = " + URI, ex.StackTrace, ex);
                errorMessage = ex.Message;

                // Logs up to three nested inner exceptions, one entry each, all with the outer
                // exception attached.
                if (ex.InnerException != null)
                {
                    errorLogger.LogError(MODULENAME, "HttpPost()", "INNER EXCEPTION: " + ex.InnerException.Message + System.Environment.NewLine + "URI = " + URI, ex.InnerException.StackTrace, ex);

                    if (ex.InnerException.InnerException != null)
                    {
                        errorLogger.LogError(MODULENAME, "HttpPost()", "INNER EXCEPTION: " + ex.InnerException.InnerException.Message + System.Environment.NewLine + "URI = " + URI, ex.InnerException.InnerException.StackTrace, ex);

                        if (ex.InnerException.InnerException.InnerException != null)
                        {
                            errorLogger.LogError(MODULENAME, "HttpPost()", "INNER EXCEPTION: " + ex.InnerException.InnerException.InnerException.Message + System.Environment.NewLine + "URI = " + URI, ex.InnerException.InnerException.InnerException.StackTrace, ex);
                        }
                    }
                }

                return "";
            }
            catch (System.Exception ex)
            {
                errorLogger.LogError(MODULENAME, "HttpPost()", ex.Message + System.Environment.NewLine + "URI = " + URI, ex.StackTrace, ex);
                errorMessage = ex.Message;

                return "";
            }
        }

        /// <summary>
        /// Returns true only when the reply carries no error code or an error code of 0.
        /// </summary>
        public bool CallCheckForUpdates(string URI)
        {
            try
            {
                bool bReturnVal = false;

                errorCode = 0;
                errorMessage = "";

                string XMLResponse = "";

              
                System.Xml.XmlDocument xmlResponse = new System.Xml.XmlDocument();
                // A null resolver stops the parser from fetching external resources referenced by
                // the reply.
                xmlResponse.XmlResolver = null;
                System.Xml.XmlNode ecNode = null;
                System.Xml.XmlNode msgNode = null;
                System.Xml.XmlNode unNode = null;
                System.Xml.XmlNode uaNode = null;
                System.Xml.XmlNode latestBuildDateNode = null;
                System.Xml.XmlNode latestVNode = null;
                System.Xml.XmlNode latestBNode = null;
                string parameters = "";

                // An empty body is posted, so the server decides the reply without input from this
                // call.
                XMLResponse = HttpPost(URI, parameters);
                // HttpPost returns "" on any failure, so every request failure is reported here as
                // code 404.
                if (XMLResponse == "")
                {
                    errorCode = 404;
                    errorMessage = "Page not found.";
                }
                else
                {
                    // Malformed XML, or a null reply from HttpPost, throws and ends in the catch
                    // block with a false result.
                    xmlResponse.LoadXml(XMLResponse);

                    // Nodes are searched anywhere in the document, and a missing node leaves the
                    // matching field unchanged.
                    ecNode = xmlResponse.SelectSingleNode("//error/errorcode");
                    msgNode = xmlResponse.SelectSingleNode("//error/errormessage");

                    unNode = xmlResponse.SelectSingleNode("//updates/updateneeded");
                    uaNode = xmlResponse.SelectSingleNode("//updates/updateallowed");
                    latestBuildDateNode = xmlResponse.SelectSingleNode("//updates/latestbuilddate");
                    latestVNode = xmlResponse.SelectSingleNode("//updates/latestversion");
                    latestBNode = xmlResponse.SelectSingleNode("//updates/latestbuild");

                    if (ecNode != null)
                    {
                        errorCode = Convert.ToInt32(ecNode.InnerText);
                    }

                    if (msgNode != null)
                    {
                        errorMessage = msgNode.InnerText;
                    }

                    if (unNode != null)
                    {
                        // The flag text must be an integer: "1" gives true, "0" false, and text
                        // such as "true" throws and makes the method return false.
                        isUpdateNeeded = Convert.ToBoolean(Convert.ToInt32(unNode.InnerText));
                    }

                    if (uaNode != null)
                    {
                        isUpdateAllowed = Convert.ToBoolean(Convert.ToInt32(uaNode.InnerText));
                    }

                    if (latestBuildDateNode != null)
                    {
                        latestBuildDate = latestBuildDateNode.InnerText;
                    }

                    if (latestVNode != null)
                    {
                        latestVersion = latestVNode.InnerText;
                    }

                    if (latestBNode != null)
                    {
                        latestBuild = latestBNode.InnerText;
                    }
                }

                xmlResponse = null;
                ecNode = null;
                msgNode = null;
                unNode = null;
                uaNode = null;
                latestBuildDateNode = null;

                if (errorCode == 0)
                {
                    bReturnVal = true;
                }
                else
                {
                    bReturnVal = false;
                }

                return bReturnVal;
            }
            catch (System.Exception ex)
            {
                errorLogger.LogError(MODULENAME, "CallCheckForUpdates()", ex.Message + System.Environment.NewLine + "URI = " + URI, ex.StackTrace, ex);
                // Appends to any message already set, so a reply's error text and the exception
                // text are both kept.
                errorMessage = errorMessage + System.Environment.NewLine + ex.Message; 

                return false;
            }
        }

        /// <summary>
        /// Takes the latest version and build from the service but works out the update-needed flag
        /// locally from the user's version and build.
        /// </summary>
        public bool CallCheckForUpdatesViaWebService(string userCurrentVersion, string userCurrentBuild)
        {
            try
            {
                bool bReturnVal = false;

                errorCode = 0;
                errorMessage = "";

                string systemCurrentV = "";
                string systemCurrentB = "";

                string userName = "admin@updates.example";
                string userPwd = "PASSWORD_PLACEHOLDER";

                //Populate web service
                NopService ws = new NopService();

                BuildError err = ws.CheckForUpdates(userName, userPwd);
                // When the service returns null, the fields stay as reset, errorCode is 0 and the
                // method returns true.
                if (err != null)
                {
                    systemCurrentV = err.LatestVersion;
                    systemCurrentB = err.LatestBuild;

                    // A non-numeric version part or build in either pair throws inside
                    // setNeedsUpdate and leads to a false result.
                    bool bNeedUpdate = setNeedsUpdate(systemCurrentV, systemCurrentB, userCurrentVersion, userCurrentBuild);

                    // The service's own flag is replaced by the local result, stored as "0" or "1"
                    // so it parses the same way as the XML path.
                    err.UpdateNeeded = "0";
                    if (bNeedUpdate == true)
                    {
                        err.UpdateNeeded = "1";
                    }

                    // The allowed flag comes from setUpdateAllowed, not from the service reply.
                    bool bUpdateAllowed = setUpdateAllowed();

                    err.UpdateAllowed = "0";
                    if (bUpdateAllowed == true)
                    {
                        err.UpdateAllowed = "1";
                    }

                    errorCode = Convert.ToInt32(err.ErrorCode);
                    errorMessage = err.ErrorMessage;
                    isUpdateNeeded = Convert.ToBoolean(Convert.ToInt32(err.UpdateNeeded));
                    isUpdateAllowed = Convert.ToBoolean(Convert.ToInt32(err.UpdateAllowed));
                    latestBuildDate = err.LatestBuildDate;
                    latestVersion = err.LatestVersion;
                    latestBuild = err.LatestBuild;
                }

                if (errorCode == 0)
                {
                    bReturnVal = true;
                }
                else
                {
                    bReturnVal = false;
                }

                return bReturnVal;
            }
            catch (System.Exception ex)
            {
                errorLogger.LogError(MODULENAME, "CallCheckForUpdatesViaWebService()", ex.Message + System.Environment.NewLine + "userCurrentVersion = " + userCurrentVersion + System.Environment.NewLine + "userCurrentBuild = " + userCurrentBuild, ex.StackTrace, ex);
                errorMessage = errorMessage + System.Environment.NewLine + ex.Message; 

                return false;
            }
        }

        /// <summary>
        /// Compares dotted versions part by part, then builds only when every version part matches,
        /// returning true when the user's side is lower.
        /// </summary>
        private bool setNeedsUpdate(string systemCurrentVersion, string systemCurrentBuild, string userCurrentVersion, string userCurrentBuild)
        {
            bool bReturnVal = false;
            bool bEqualVersions = false;

            string systemCompareVersion = "";
            string userCompareVersion = "";

            // Split always returns at least one element, so the loop runs at least once.
            string[] systemVersion = systemCurrentVersion.Split('.');
            string[] userVersion = userCurrentVersion.Split('.');

            if (userVersion != null)
            {
                // The loop runs over the system's parts; missing user parts count as 0 and extra
                // user parts are ignored, so user "2" against system "2.0" compares as equal.
                for (int i = 0; i < systemVersion.Length; i++)
                {
                    // Despite the names, systemCompareVersion collects the user's parts and
                    // userCompareVersion the system's, as concatenated number text.
                    systemCompareVersion = systemCompareVersion + (i < userVersion.Length ? Convert.ToInt32(userVersion[i]) : 0);
                    userCompareVersion = userCompareVersion + Convert.ToInt32(systemVersion[i]);

                    // Both strings grow by one part per pass, so they differ first at the first
                    // differing part: user "2.0" against system "2.1" gives "2"/"2", then
                    // "20"/"21".
                    if (systemCompareVersion == userCompareVersion)
                    {
                        bEqualVersions = true;
                    }
                    else
                    {
                        bEqualVersions = false;
                    }

                    if (!bEqualVersions)
                    {
                        // At that first differing part, a lower user value means an update is
                        // needed; in the example 0 < 1 gives true.
                        if ((i < userVersion.Length ? Convert.ToInt32(userVersion[i]) : 0) < Convert.ToInt32(systemVersion[i]))
                        {
                            bReturnVal = true;
                        }
                        else
                        {
                            bReturnVal = false;
                        }

                        break;
                    }
                }
            }

            // The build is checked only when every version part matched: versions "2.1" on both
            // sides with user build 5 and system build 7 gives true.
            if (bEqualVersions)
            {
                if (!bReturnVal)
                {
                    if (Convert.ToInt32(userCurrentBuild) < Convert.ToInt32(systemCurrentBuild))
                    {
                        bReturnVal = true;
                    }
                }
            }

            return bReturnVal;
        }

        private bool setUpdateAllowed()
        {
            bool bReturnVal = false;

            return bReturnVal;
        }
    }
}
