/*
 * Checks whether a newer build of an installed module is available, decides whether the user's
 * service agreement still allows updates, and downloads the update file while driving a wizard's
 * progress bar and labels. Module, license, user and configuration data arrive through constructor
 * arguments or public fields. The update check itself is handed to an InternetManager, and on
 * success its results are copied into this object's public fields, which IsFileDownloaded and
 * IsNewerVersionAvailable later read. Eligibility combines the stored service agreement package
 * with the days elapsed since its activation date. The progress bar, labels and Next button must
 * be assigned before DownloadFile runs, because the download event handlers write to them
 * directly.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Drawing;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.InternetController;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;

namespace QuanoLix.easySuite.Controllers.CheckForUpdatesController
{
    public class CheckForUpdatesManager
    {
        public enum CheckForUpdatesType { Product = 1, Edition = 2, ServiceAgreement = 3, EditionUpgrade = 4 };
        /// <summary>
        /// Numeric values match the integer text stored as a license's service agreement package:
        /// "1" parses to Gold, "3" to Bronze, and "0" or no package to None.
        /// </summary>
        public enum ServiceAgreementType { None = 0, Gold = 1, Silver = 2, Bronze = 3 };

        private const string MODULENAME="CheckForUpdatesManager.cs";

        public ErrorLogger errorLogger=new ErrorLogger();

        /// <summary>
        /// Null when the parameterless constructor is used; every method here that calls it checks
        /// for null first and then returns an empty or false result.
        /// </summary>
        public InternetManager internetManager;

        /// <summary>
        /// Character arrays built from the string delimiters below by SetDelimiters; they stay null
        /// until that runs, which both module constructors do.
        /// </summary>
        public char[] charDashDelimiter;
        public char[] charSpecialDelimiter;
        public char[] charSlashDelimiter;

        public int currentModuleID = 0;

        public int invalidPackageID = 999;

        /// <summary>
        /// Separates key=value pairs in GetQueryString; it also follows the website address, so the
        /// query begins with the address and then this character.
        /// </summary>
        private string fieldDelimiter = @"&";

        /// <summary>
        /// These result fields are filled from internetManager only after a successful check; a
        /// failed check leaves whatever values they held before.
        /// </summary>
        public int errorCode = 0;
        public string errorMessage = "";
        public bool isUpdateNeeded = false;
        public bool isUpdateAllowed = false;
        public string latestBuildDate = "";
        public string latestVersion = "";
        public string latestBuild = "";
        public bool hasProblem = false;

        /// <summary>
        /// Sentinel day count returned by GetDaysSinceActivation when there is no activation date;
        /// being far above 731, it makes Bronze and Silver agreements ineligible.
        /// </summary>
        public int neverActivated = 999999;

        public string dashDelimiter = "-";
        /// <summary>
        /// ToCharArray turns this into three separate split characters, so splitting on
        /// charSpecialDelimiter breaks at every 'x' and every ';', not at the three-character
        /// sequence.
        /// </summary>
        public string specialDelimiter = "x;x";
        /// <summary>
        /// GetDaysSinceActivation splits the stored activation date on this text, so stored dates
        /// must use it between month, day and year.
        /// </summary>
        public string slashDelimiter = "-";

        /// <summary>
        /// The trailing separator lets file names be appended by plain string concatenation, as
        /// ValidateFileExistence and IsFileDownloaded do with their folder argument.
        /// </summary>
        public string defaultDownloadFolderName = Path.Combine(Path.GetTempPath(), "easythreads") + Path.DirectorySeparatorChar;

        /// <summary>
        /// Controls owned by the hosting wizard form; they must be assigned before DownloadFile or
        /// the progress bar methods run, since those use them without null checks.
        /// </summary>
        public ProgressBar progressBar;
        public Label labelDescription;
        public Label labelCurrentProcess;
        public Button buttonNext;

        /// <summary>
        /// Checked on every progress event; once true, each event replaces the progress display
        /// with the aborted message.
        /// </summary>
        public bool isCancelling=false;

        public UpdateDAO.Config_System config_System;

        public ConfigDAO.Preference systemPreference;

        /// <summary>
        /// No constructor sets modulesDataTable, so until a caller assigns it, GetModuleDataRow
        /// returns null and the query string carries no version or build.
        /// </summary>
        public DataTable modulesDataTable;
        public DataTable licensesDataTable;
        public DataTable usersDataTable;

        public string buttonText_Finish = "&Finish";

        public CheckForUpdatesManager()
        {

        }

        /// <summary>
        /// A module ID of 0 is replaced with 1, the same default GetUserVersion and GetUserBuild
        /// apply.
        /// </summary>
        public CheckForUpdatesManager(int moduleid)
        {
            currentModuleID = moduleid;
            if(currentModuleID==0)
            {
                currentModuleID = 1;
            }

            SetDelimiters();

            internetManager = new InternetManager();
        }

        /// <summary>
        /// Same as the one-argument constructor, but it also stores the configuration, preference
        /// and data tables that the query string and auto-check methods read.
        /// </summary>
        public CheckForUpdatesManager(int moduleid, UpdateDAO.Config_System config_system, ConfigDAO.Preference systempreference,
            DataTable licensesdatatable, DataTable usersdatatable)
        {
            currentModuleID = moduleid;
            if (currentModuleID == 0)
            {
                currentModuleID = 1;
            }

            SetDelimiters();

            this.config_System = config_system;
            this.systemPreference = systempreference;
            this.licensesDataTable = licensesdatatable;
            this.usersDataTable = usersdatatable;

            internetManager = new InternetManager();
        }

        /// <summary>
        /// Passes straight through to internetManager and returns an empty string when there is
        /// none.
        /// </summary>
        public string HttpPost(string URI, string Parameters)
        {
            string result = "";

            if (internetManager != null)
            {
                result = internetManager.HttpPost(URI, Parameters);
            }

            return result;
        }

        /// <summary>
        /// Sends the query string from GetQueryString through internetManager. Result fields are
        /// copied only when the call reports success, so after a failure isUpdateNeeded and
        /// latestVersion still hold earlier values.
        /// </summary>
        public bool CheckForUpdatesViaInternet()
        {
            bool success = false;

            string queryString = "";

            queryString = GetQueryString();

            if (internetManager != null)
            {
                success = internetManager.CallCheckForUpdates(queryString);
                if (success)
                {
                    errorCode = internetManager.errorCode;
                    errorMessage = internetManager.errorMessage;
                    isUpdateNeeded = internetManager.isUpdateNeeded;
                    isUpdateAllowed = internetManager.isUpdateAllowed;
                    latestBuildDate = internetManager.latestBuildDate;
                    latestVersion = internetManager.latestVersion;
                    latestBuild = internetManager.latestBuild;
                }
            }

            return success;
        }

        /// <summary>
        /// Unlike CheckForUpdatesViaInternet, this sends only the installed version and build for
        /// currentModuleID. Both are read freshly through ConfigDAO.Modules.Load rather than from
        /// modulesDataTable.
        /// </summary>
        public bool CheckForUpdatesViaWebService()
        {
            bool success = false;

            string userVersionText;
            string userBuildText;

            if (internetManager != null)
            {
                userVersionText = GetUserVersion(currentModuleID);
                userBuildText = GetUserBuild(currentModuleID);

                success = internetManager.CallCheckForUpdatesViaWebService(userVersionText, userBuildText);
                if (success)
                {
                    errorCode = internetManager.errorCode;
                    errorMessage = internetManager.errorMessage;
                    isUpdateNeeded = internetManager.isUpdateNeeded;
                    isUpdateAllowed = internetManager.isUpdateAllowed;
                    latestBuildDate = internetManager.latestBuildDate;
                    latestVersion = internetManager.latestVersion;
                    latestBuild = internetManager.latestBuild;
                }
            }

            return success;
        }

        /// <summary>
        /// Concatenates the check-for-updates address with the module, license and user parts. With
        /// all data present the result reads
        /// address&amp;version=V&amp;build=B&amp;ProductActivationKey=...&amp;ServiceAgreementActivationDate=D&amp;Email=E.
        /// A missing module or license row drops its pairs, while Email is always appended,
        /// possibly with no value.
        /// </summary>
        public string GetQueryString()
        {
            string queryString = "";

            string website = getWebsite_CheckForUpdates();

            queryString = queryString + website + fieldDelimiter;
            queryString = queryString + getQueryString_Module();
            queryString = queryString + getQueryString_License();
            queryString = queryString + getQueryString_User();

            return queryString;
        }

        private string getQueryString_Module()
        {
            string queryString = "";

            ConfigDAO.Modules modules = new ConfigDAO.Modules();

            // Looked up in modulesDataTable, so this part is empty when that table is unset or has
            // no row for the module.
            DataRow dataRow=this.GetModuleDataRow(currentModuleID);

            if (dataRow != null)
            {
                queryString = queryString + "version=" + dataRow[modules.FIELD_MODULEVERSION].ToString() + fieldDelimiter;
                queryString = queryString + "build=" + dataRow[modules.FIELD_MODULEBUILD].ToString() + fieldDelimiter;
            }

            modules = null;
            dataRow = null;

            return queryString;
        }

        private string getQueryString_License()
        {
            string queryString = "";

            UpdateDAO.Licenses licenses = new UpdateDAO.Licenses();

            // Searches licensesDataTable by module, unlike GetServiceAgreementPackage, which calls
            // Licenses.Find with the ID alone.
            DataRow dataRow = this.getLicenseDataRow(currentModuleID);

            if (dataRow != null)
            {
                queryString = queryString + "ProductActivationKey=" + dataRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() + fieldDelimiter;
                queryString = queryString + "EditionActivationKey=" + dataRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() + fieldDelimiter;
                queryString = queryString + "ServiceAgreementActivationKey=" + dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString() + fieldDelimiter;
                queryString = queryString + "ServiceAgreementActivationDate=" + dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].ToString() + fieldDelimiter;
            }

            licenses = null;
            dataRow = null;

            return queryString;
        }

        private string getQueryString_User()
        {
            string queryString = "";

            ConfigDAO.Users users = new ConfigDAO.Users();

            // Only the first row of usersDataTable is used; an empty or unset table yields Email=
            // with no value.
            DataRow dataRow = this.getUserDataRow();

            string email = "";

            if (dataRow != null)
            {
                email = dataRow[users.FIELD_USEREMAIL].ToString();
            }

            queryString = queryString + "Email=" + email;

            users = null;
            dataRow = null;

            return queryString;
        }

        private string getWebsite_CheckForUpdates()
        {
            string website = "";

            if (this.config_System != null)
            {
                website = this.config_System.Website_CheckForUpdates;
            }
            return website;
        }

        /// <summary>
        /// Loads a fresh Config_System when none was supplied and keeps it in config_System.
        /// Calling this or GetWebsite_DownloadUpdate first therefore also makes later
        /// GetWebsite_Home and GetWebsite_DownloadUpgrade calls return configured values instead of
        /// empty strings.
        /// </summary>
        public string GetProgramName()
        {
            string programName = "";

            if (this.config_System == null)
            {
                this.config_System = new Config_System();
                this.config_System.Load();
            }

            if (this.config_System != null)
            {
                programName = this.config_System.ProgramName;
            }

            return programName;
        }

        /// <summary>
        /// Does not load configuration itself and returns an empty string while config_System is
        /// null.
        /// </summary>
        public string GetWebsite_Home()
        {
            string website = "";

            if (this.config_System != null)
            {
                website = this.config_System.Website_Home;
            }

            return website;
        }

        public string GetWebsite_DownloadUpdate()
        {
            string website = "";

            if (this.config_System == null)
            {
                this.config_System = new Config_System();
                this.config_System.Load();
            }

            if (this.config_System != null)
            {
                website = this.config_System.Website_DownloadUpdate;
            }

            return website;
        }

        /// <summary>
        /// Like GetWebsite_Home, this depends on config_System having been supplied or loaded by an
        /// earlier call.
        /// </summary>
        public string GetWebsite_DownloadUpgrade()
        {
            string website = "";

            if (this.config_System != null)
            {
                website = this.config_System.Website_DownloadUpgrade;
            }

            return website;
        }

        public DataRow GetModuleDataRow(int moduleID)
        {
            DataRow dataRow=null;

            ConfigDAO.Modules modules = new ConfigDAO.Modules();

            if (modulesDataTable != null)
            {
                dataRow=modules.Find(modulesDataTable,moduleID);
            }

            modules = null;

            return dataRow;
        }

        public string GetModuleDescription(int moduleID)
        {
            string description = "";

            ConfigDAO.Modules modules = new ConfigDAO.Modules();

            DataRow dataRow = this.GetModuleDataRow(moduleID);

            if (dataRow != null)
            {
                description = dataRow[modules.FIELD_MODULEDESCRIPTION].ToString();
            }

            modules = null;
            dataRow = null;

            return description;
        }

        private DataRow getLicenseDataRow(int moduleID)
        {
            DataRow dataRow = null;

            UpdateDAO.Licenses licenses = new UpdateDAO.Licenses();

            dataRow = licenses.FindByModule(this.licensesDataTable, moduleID);

            licenses = null;

            return dataRow;
        }

        private DataRow getUserDataRow()
        {
            DataRow dataRow = null;

            if (usersDataTable != null)
            {
                if (usersDataTable.Rows.Count > 0)
                {
                    dataRow = usersDataTable.Rows[0];
                }
            }

            return dataRow;
        }

        /// <summary>
        /// Reads a configured file name by key through ConfigDAO.FileNames; an unknown key gives an
        /// empty string.
        /// </summary>
        public string GetFileName(string valueName)
        {
            string fileName = "";

            ConfigDAO.FileNames fileNames = new ConfigDAO.FileNames();

            DataRow dataRow = fileNames.Find(valueName);

            if (dataRow != null)
            {
                fileName = dataRow[fileNames.FIELD_FILENAMEVALUE].ToString();
            }

            fileNames = null;

            return fileName;
        }

        /// <summary>
        /// Looks for the file directly in the given folder, then in its update subfolder, joined
        /// with a backslash. The folder argument must end with a separator because paths are built
        /// by concatenation.
        /// </summary>
        public bool ValidateFileExistence(string fileName, string defaultDownloadFolderName)
        {
            bool wasFound = false;

            FileFunctions fileFunctions = new FileFunctions();

            if (!fileFunctions.IsExistingFile(defaultDownloadFolderName+ fileName))
            {
                // check for the 'update' folder
                if (fileFunctions.IsExistingFile(defaultDownloadFolderName + @"update\" + fileName))
                {
                    wasFound = true;
                }
            }
            else
            {
                wasFound = true;
            }
            
            return wasFound;
        }

        /// <summary>
        /// Empties the download folder by deleting it recursively and recreating it, or creates the
        /// folder when it does not exist.
        /// </summary>
        public bool InitializeDefaultDownloadFolder(string defaultDownloadFolderName)
        {
            bool success = false;
            FolderFunctions folderFunctions = new FolderFunctions();

            if (folderFunctions.IsExistingDirectory(defaultDownloadFolderName))
            {
                try
                {
                    DirectoryInfo directoryInfo = folderFunctions.GetFolder(defaultDownloadFolderName);
                    directoryInfo.Delete(true);
                    // Recreating right after the recursive delete leaves an empty folder at the
                    // same path.
                    folderFunctions.CreateDirectory(defaultDownloadFolderName);
                    success = true;
                }
                catch (UnauthorizedAccessException x)
                {
                    // An access failure during the delete or the recreate is logged, and the
                    // method still returns true.
                    errorLogger.LogError(MODULENAME, "InitializeDefaultDownloadFolder()", x.Message + Environment.NewLine +
                        "defaultDownloadFolderName = " + defaultDownloadFolderName, x.StackTrace, x);
                    success = true;
                }
                catch (Exception x)
                {
                    // Any other exception, including one from CreateDirectory after a successful
                    // delete, is logged and returns false.
                    errorLogger.LogError(MODULENAME, "InitializeDefaultDownloadFolder()", x.Message + Environment.NewLine +
                        "defaultDownloadFolderName = " + defaultDownloadFolderName, x.StackTrace, x);
                    success = false;
                }
            }
            else
            {
                // This call is outside the try, so a failure to create a missing folder propagates
                // to the caller.
                folderFunctions.CreateDirectory(defaultDownloadFolderName);
                success = true;
            }

            return success;
        }

        /// <summary>
        /// When no latest build date is known, an existing file counts as downloaded. When a date
        /// is known, the file must also have been written on or after that date and be larger than
        /// 8,000,000 bytes. For example, a 5,000,000-byte file written today fails the size test
        /// and returns false.
        /// </summary>
        public bool IsFileDownloaded(string fileName, string defaultDownloadFolderName)
        {
            bool success = false;

            FileFunctions fileFunctions = new FileFunctions();
            FileInfo fileInfo = new FileInfo(defaultDownloadFolderName + fileName);

            if (fileFunctions.IsExistingFile(defaultDownloadFolderName + fileName))
            {
                if (!String.IsNullOrEmpty(this.latestBuildDate))
                {
                    CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                    string latestBuildDate_Formatted=commonFormatFunctions.FormatDate(this.latestBuildDate);

                    // If the date cannot be formatted, today's date is used, so only a file
                    // written since the start of today passes the date test.
                    if (String.IsNullOrEmpty(latestBuildDate_Formatted))
                    {
                        latestBuildDate_Formatted = System.DateTime.Now.ToShortDateString();
                    }

                    // Convert.ToDateTime parses with the current culture, so the formatted date
                    // text must be readable in it.
                    if (fileInfo.LastWriteTime >= Convert.ToDateTime(latestBuildDate_Formatted) &&
                        fileInfo.Length > 8000000)
                    {
                        success = true;
                    }
                    commonFormatFunctions = null;
                }
                else
                {
                    success = true;
                }
            }

            fileFunctions = null;
            fileInfo = null;

            return success;
        }

        /// <summary>
        /// Asks the user through DisplayMessage; only a Yes answer returns true.
        /// </summary>
        public bool ShouldRedownloadFile()
        {
            bool shouldRedownload=false;
            string message = "It appears the file is already downloaded.  " + Environment.NewLine +
                "Would you like to download it again?";

            DialogResult dialogResult = this.DisplayMessage(message, MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.Yes)
            {
                shouldRedownload = true;
            }

            return shouldRedownload;
        }

        /// <summary>
        /// Returns the raw package text for the module, or an empty string when the license row is
        /// missing; GetServiceAgreementType converts this text into the enum.
        /// </summary>
        public string GetServiceAgreementPackage(int moduleID)
        {
            string servicePackage = "";

            UpdateDAO.Licenses licenses = new UpdateDAO.Licenses();

            DataRow dataRow=licenses.Find(moduleID);
            if (dataRow != null)
            {
                servicePackage = dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTPACKAGE].ToString();
            }

            licenses = null;
            dataRow = null;

            return servicePackage;
        }

        public string GetServiceAgreementActivationKey(int moduleID)
        {
            string serviceActivationKey = "";

            UpdateDAO.Licenses licenses = new UpdateDAO.Licenses();

            DataRow dataRow = licenses.Find(moduleID);
            if (dataRow != null)
            {
                serviceActivationKey = dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString();
            }

            licenses = null;
            dataRow = null;

            return serviceActivationKey;
        }

        /// <summary>
        /// Records today in month/day/year form as the last automatic check and saves preferences.
        /// Nothing happens for a manual check or when no preference object was given.
        /// </summary>
        public virtual void ResetAutoCheckDate(bool isAutoChecking)
        {
            // auto check for updates if required
            if (isAutoChecking)
            {
                if (this.systemPreference != null)
                {
                    systemPreference.AutoUpdateLastChecked = FormatDate(DateTime.Now);
                    systemPreference.Save();
                }             
            }            
        }

        /// <summary>
        /// Stores the interval for automatic checks, under the same conditions as
        /// ResetAutoCheckDate.
        /// </summary>
        public virtual void ResetAutoCheckDays(bool isAutoChecking, int numberOfDays)
        {
            // auto check for updates if required
            if (isAutoChecking)
            {
                if (this.systemPreference != null)
                {
                    systemPreference.AutoUpdateDays = numberOfDays;
                    systemPreference.Save();
                }
            }
        }

        /// <summary>
        /// Bronze allows 366 days and Silver 731 days after activation, Gold never expires, and
        /// None never qualifies. For example, a Bronze agreement 366 days old is eligible and one
        /// 367 days old is not. A missing activation date gives neverActivated, 999999, which fails
        /// both limits.
        /// </summary>
        public bool IsEligibleForUpdates(int moduleID)	// set update = false if trial period has expired
        {
            bool isEligible = false;
            int daysSinceActivation = this.neverActivated;

            switch (this.GetServiceAgreementType(moduleID))
            {
                case ServiceAgreementType.None:     // no service agreement
                    isEligible = false;
                    break;
                case ServiceAgreementType.Bronze:	// check for 1 year since service agreement purchase
                    daysSinceActivation = this.GetDaysSinceActivation(moduleID);
                    if (daysSinceActivation <= 366)    // 1 year + 1 day grace period
                    {
                        isEligible = true;
                    }
                    break;
                case ServiceAgreementType.Silver:	// check for 2 years since service agreement purchase
                    daysSinceActivation = this.GetDaysSinceActivation(moduleID);
                    if (daysSinceActivation <= 731)	// 2 years + 1 day grace period
                    {
                        isEligible = true;
                    }
                    break;
                case ServiceAgreementType.Gold:		// not expired
                    isEligible = true;
                    break;
                // Package numbers outside the named values, which Enum.Parse still accepts, reach
                // this branch and are ineligible.
                default:
                    isEligible = false;
                    break;
            }

            return isEligible;
        }

        /// <summary>
        /// An empty package counts as 0, which is None. Enum.Parse accepts any integer text, so a
        /// package such as "7" yields an unnamed value rather than an error, while non-numeric text
        /// makes Convert.ToInt32 throw a FormatException.
        /// </summary>
        public ServiceAgreementType GetServiceAgreementType(int moduleID)
        {
            int packageType = 0;
            string servicePackage=GetServiceAgreementPackage(moduleID);
            if (servicePackage != "")
            {
                packageType = Convert.ToInt32(servicePackage);
            }

            ServiceAgreementType serviceAgreementType = (QuanoLix.easySuite.Controllers.CheckForUpdatesController.CheckForUpdatesManager.ServiceAgreementType)Enum.Parse(typeof(QuanoLix.easySuite.Controllers.CheckForUpdatesController.CheckForUpdatesManager.ServiceAgreementType), packageType.ToString());
            
            return serviceAgreementType;
        }

        /// <summary>
        /// Splits the stored activation date on charSlashDelimiter, reads the parts as month, day
        /// and year in that order, and counts whole days up to now. Fewer than three parts throws
        /// IndexOutOfRangeException, non-numeric parts throw FormatException, and a future date
        /// gives a negative count.
        /// </summary>
        public int GetDaysSinceActivation(int moduleID)	// get day count for determining trial expiration, or 
        {										// subscription expiration
            int daysSinceActivation = neverActivated;

            UpdateDAO.Licenses licenses = new UpdateDAO.Licenses();
            DataRow dataRow = licenses.Find(moduleID);
            if (dataRow != null)
            {
                string activationDate = dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].ToString();
                if (activationDate != "")
                {
                    string[] dateFields = activationDate.Split(charSlashDelimiter);
                    DateTime activatedDate = new DateTime(Convert.ToInt32(dateFields[2]), Convert.ToInt32(dateFields[0]), Convert.ToInt32(dateFields[1]));

                    TimeSpan timeSpan = DateTime.Now.Subtract(activatedDate);

                    daysSinceActivation = timeSpan.Days;
                }
            }

            licenses = null;
            dataRow = null;

            return daysSinceActivation;
        }

        /// <summary>
        /// Runs the web-service check, which reads the installed version and build for
        /// currentModuleID. A failed call returns false and sets hasProblem, so "no update" can be
        /// told apart from "could not check".
        /// </summary>
        public bool IsUpdateAvailable(int moduleID)	// Invoke WebService to look for newer build or version
        {
            bool isAvailable = false;

            bool success = CheckForUpdatesViaWebService();
            if (success)
            {
                isAvailable = this.isUpdateNeeded;
            }
            else
            {
                this.hasProblem = true;
            }

            return isAvailable;
        }

        /// <summary>
        /// Opens the purchase address from a newly loaded configuration with the shell's default
        /// handler, independent of config_System.
        /// </summary>
        public void Purchase()
        {
            Config_System config_System = new Config_System();
            bool success = config_System.Load();

            System.Diagnostics.Process.Start(config_System.Website_PurchaseServiceAgreement);

            config_System = null;
        }

        /// <summary>
        /// A module ID of 0 is read as module 1; a missing module yields an empty string.
        /// </summary>
        public string GetUserVersion(int moduleID)
        {
            string version="";

            if (moduleID == 0)
            {
                moduleID = 1;
            }

            ConfigDAO.Modules modules = new ConfigDAO.Modules();
            DataTable dataTable = modules.Load(moduleID);
            if (dataTable != null)
            {
                if (dataTable.Rows.Count > 0)
                {
                    DataRow dataRow = dataTable.Rows[0];
                    version = dataRow[modules.FIELD_MODULEVERSION].ToString();
                }
            }

            modules = null;

            return version;
        }

        /// <summary>
        /// Same lookup as GetUserVersion, but it returns the build field.
        /// </summary>
        public string GetUserBuild(int moduleID)
        {
            string build = "";

            if (moduleID == 0)
            {
                moduleID = 1;
            }

            ConfigDAO.Modules modules = new ConfigDAO.Modules();
            DataTable dataTable = modules.Load(moduleID);
            if (dataTable != null)
            {
                if (dataTable.Rows.Count > 0)
                {
                    DataRow dataRow = dataTable.Rows[0];
                    build = dataRow[modules.FIELD_MODULEBUILD].ToString(); ;
                }
            }

            modules = null;

            return build;
        }

        /// <summary>
        /// Compares only the first dot-separated part of the installed version and latestVersion,
        /// as integers. For example, 2.9 against 3.0 gives true, while 2.9 against 2.10 gives false
        /// because both first parts are 2. A non-numeric or empty first part on either side gives
        /// false.
        /// </summary>
        public bool IsNewerVersionAvailable(int moduleID)
        {
            bool isNewer = false;

            string delimiter=".";
            char[] charDelimiter=delimiter.ToCharArray();
            int fieldCount=0;

            string userVersion = GetUserVersion(moduleID);

            string[] userVersionParts = userVersion.Split(charDelimiter);
            string[] newVersionParts = this.latestVersion.Split(charDelimiter);

            if (IsNumber(userVersionParts[fieldCount]) && IsNumber(newVersionParts[fieldCount]))
            {
                if (Convert.ToInt32(userVersionParts[fieldCount]) < Convert.ToInt32(newVersionParts[fieldCount]))
                {
                    isNewer = true;
                }
            }

            return isNewer;
        }

        public void SetDelimiters()
        {
            charDashDelimiter = dashDelimiter.ToCharArray();
            charSpecialDelimiter = specialDelimiter.ToCharArray();
            charSlashDelimiter = slashDelimiter.ToCharArray();
        }

        /// <summary>
        /// An empty message shows nothing and returns Cancel, which ShouldRedownloadFile treats as
        /// a No. The caption is the same error title for every message, questions included.
        /// </summary>
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
        {
            DialogResult returnValue = DialogResult.Cancel;

            if (message != "")
            {
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                returnValue = commonFormFunctions.MsgBox(null, message, "Check For Updates Error", messageBoxButtons);
                commonFormFunctions = null;
            }

            return returnValue;
        }

        /// <summary>
        /// Builds month/day/year without zero padding; month 3 and day 5 give "3/5/" followed by
        /// the year.
        /// </summary>
        public string FormatDate(DateTime dateTime)
        {
            string month=dateTime.Month.ToString();
            string day=dateTime.Day.ToString();
            string year=dateTime.Year.ToString();

            string formattedDateText = month + @"/" + day + @"/" + year;
            return formattedDateText;
        }

        /// <summary>
        /// Any exception from Convert.ToInt32, such as on empty text, non-digits or values beyond
        /// the int range, returns false. Null text counts as a number, since Convert.ToInt32
        /// returns 0 for it.
        /// </summary>
        public bool IsNumber(string numberText)
        {
            try
            {
                int number = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs for each progress event from FileDownloader. Once isCancelling is set, every
        /// further event hides the bar again, rewrites the aborted text and relabels Next as
        /// Finish. This handler does not stop the download itself.
        /// </summary>
        public void downloader_ProgressChanged(object sender, DownloadEventArgs e)
        {
            if (isCancelling)
            {
                this.TerminateProgressBar();
                this.labelDescription.Text = "Download aborted.";
                this.labelCurrentProcess.Text = "The download has been aborted.  The Update Wizard cannot be completed.  Click Finish to close the Update Wizard.";
                this.buttonNext.Text = buttonText_Finish;
            }
            else
            {
                // e.PercentDone serves as both the label text and the bar value; UpdateProgressBar
                // clamps it to 0 through 100.
                this.UpdateProgressBar(e.PercentDone + "% complete", e.PercentDone);
            }
        }

        /// <summary>
        /// Hides the bar and re-enables Next, which the new label text tells the user to click to
        /// unzip.
        /// </summary>
        public void downloader_DownloadedComplete(object sender, EventArgs e)
        {
            this.TerminateProgressBar();
            this.labelDescription.Text = "Download complete.";
            this.labelCurrentProcess.Text = "The download has completed.  Please click on the Next button to unzip the update program.";
            this.buttonNext.Enabled = true; 
        }

        /// <summary>
        /// Attaches both handlers to a new FileDownloader and downloads from the given address into
        /// defaultDownloadFolderName. An exception stores a readable message in errorMessage,
        /// cancels the downloader and returns false.
        /// </summary>
        public bool DownloadFile(string downloadUpdateWebsitePage)
        {
            bool success = false;

            FileDownloader downloader = new FileDownloader();
            downloader.DownloadComplete += new EventHandler(downloader_DownloadedComplete);
            downloader.ProgressChanged += new DownloadProgressHandler(downloader_ProgressChanged);

            try
            {
                downloader.Download(downloadUpdateWebsitePage, this.defaultDownloadFolderName);
                success = true;
            }
            catch (Exception downloaderEx)
            {
                this.errorMessage = "There was a problem downloading the file.  " + Environment.NewLine +
                    Environment.NewLine + "ERROR:  " + downloaderEx.Message;
                downloader.Cancel();
                success = false;
            }

            downloader = null;

            return success;
        }

        /// <summary>
        /// Must run before UpdateProgressBar with minimum 0 and maximum 100. That method clamps
        /// values to 0 through 100, and a value outside the bar's range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void InitializeProgressBar(string text, int minimum, int maximum, int step)
        {
            progressBar.Minimum = minimum;
            progressBar.Maximum = maximum;
            progressBar.Step = step;
            // Value is set after the limits so that it falls inside the new range.
            progressBar.Value = minimum;
            progressBar.Visible = true;
            // The label is reduced to 16 pixels high while the bar is shown; TerminateProgressBar
            // restores it to 104.
            labelCurrentProcess.Size = new Size(376, 16);
            labelCurrentProcess.Text = text;
        }

        public void UpdateProgressBar(string text, int percentDone)
        {
            labelCurrentProcess.Text = text;
            if (percentDone < 0)
            {
                percentDone = 0;
            }
            if (percentDone > 100)
            {
                percentDone = 100;
            }
            progressBar.Value = percentDone;
            // Application.DoEvents processes pending window messages, so the bar and label repaint
            // and clicks are handled while the caller's work continues.
            Application.DoEvents();
        }

        public void TerminateProgressBar()
        {
            // Minimum is zeroed before Maximum so the range stays valid at each step, leaving the
            // bar with an empty range and a value of 0.
            progressBar.Minimum = 0;
            progressBar.Maximum = 0;
            progressBar.Step = 0;
            progressBar.Value = 0;
            progressBar.Visible = false;
            labelCurrentProcess.Size = new Size(376, 104);
        }

        /// <summary>
        /// Picks the download address: the configured update address, or the upgrade address when
        /// displayNewerVersionText is set and one is returned. For the chosen address, the file
        /// name after the last '/' and the last three characters are also worked out; an address
        /// ending in /setup.zip gives setup.zip and zip.
        /// </summary>
        public string GetUpdateWebsitePage(bool displayNewerVersionText)
        {
            string downloadFileName = "";
            string extension = "";

            string downloadUpdateWebsitePage = this.GetWebsite_DownloadUpdate();
            downloadFileName = downloadUpdateWebsitePage.Substring(downloadUpdateWebsitePage.LastIndexOf("/") + 1);
            extension = downloadUpdateWebsitePage.Substring(downloadUpdateWebsitePage.Length - 3);

            // check for website download for new version
            if (displayNewerVersionText)
            {
                // The earlier GetWebsite_DownloadUpdate call has already loaded config_System if
                // needed, so this reads the configured upgrade address.
                string downloadUpgradeWebsitePage = GetWebsite_DownloadUpgrade();
                if (downloadUpgradeWebsitePage != null)
                {
                    downloadFileName = downloadUpgradeWebsitePage.Substring(
                        downloadUpgradeWebsitePage.LastIndexOf("/") + 1);
                    extension = downloadUpgradeWebsitePage.Substring(downloadUpgradeWebsitePage.Length - 3);
                    downloadUpdateWebsitePage = downloadUpgradeWebsitePage;
                }
            }

            return downloadUpdateWebsitePage;
        }
    }
}
