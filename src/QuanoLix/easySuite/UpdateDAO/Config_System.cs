/*
 * Holds the program's configuration as strings. SetFields copies each KEYNAME/KEYVALUE row of a
 * DataTable into the private field whose FIELD_ constant matches the key, and Load or LoadByModule
 * get that table from Configs.LoadByModule. Most properties then return those stored values
 * unchanged. Some getters work out their result on each read instead: the program, user-data, data
 * and logs directories come from easySuiteUpdateDAO_Handler.GetRegistryKeyValue, the trial-file
 * and user-license directories come from the Personal folder, and the backup directory and program
 * name are rewritten from their stored text. Call Load or LoadByModule before reading; until then
 * the plain getters return null.
 */
using System;

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Each instance keeps its own copy of the loaded values, and a later load overwrites only the
    /// keys that appear in the new table.
    /// </summary>
    public class Config_System
    {
        #region class members

        private const string MODULENAME = "Config_System.cs";

        //// Company Info ////
        private string companyName;
        /// <summary>
        /// Stored as read from the table. The ProgramName getter fills in a default when this is
        /// empty, and it turns the trademark marker into a symbol only in the copy it returns.
        /// </summary>
        private string programName;
        private string copyright;
        private string warning;
        private string phone_CustomerService;
        /// <summary>
        /// Kept as text exactly as the table holds it and never parsed here, so callers that turn
        /// it into a number must handle empty or non-numeric text.
        /// </summary>
        private string trialPeriodDays;

        //// DIRECTORY ////
        private string directory_Program;
        /// <summary>
        /// Like directory_Program, this field and directory_Data and directory_Logs are overwritten
        /// by their getters on every read, so a value assigned earlier does not last past the next
        /// get.
        /// </summary>
        private string directory_UserData;
        /// <summary>
        /// SetFields and the setter write this field, but the Directory_TrialFile getter never
        /// reads it; directory_UserLicense works the same way with its getter.
        /// </summary>
        private string directory_TrialFile;
        private string directory_Temp;
        private string directory_UserLicense;
        /// <summary>
        /// May begin with the marker "/My Documents", which the Directory_Default_Backup getter
        /// expands into the Personal folder path.
        /// </summary>
        private string directory_Default_Backup;
        /// GetRegistryKeyValue(subkeyValueName) ///
        private string directory_Data;
        private string directory_Logs;

        //// EMAIL ////
        private string email_Activation; // Email_Activate
        private string email_CustomerService;
        private string email_Sales;
        private string email_SMTPServer;
        private string email_Support;
        private string email_Unknown;
        /// <summary>
        /// Kept as a string; nothing in this class checks that it is a valid port number.
        /// </summary>
        private string email_Port;
        private string email_UserName;
        private string email_Password;

        //// EXTENSION ////
        private string extension_ImageFiles;
        /// <summary>
        /// Both extension fields hold the table text word for word; this class does not split them
        /// into separate extensions.
        /// </summary>
        private string extension_EmbroideryFiles;

        //// FILE ////
        private string file_Program;
        /// <summary>
        /// The file_ fields hold whatever text the table has for each FILE_ key; no path is joined
        /// with a directory here.
        /// </summary>
        private string file_Help;
        private string file_ErrorLog;
        private string file_RepairErrorLog;
        private string file_UpdateConfig;
        private string file_UpdateErrorLog;
        private string file_UpgradeConfig;
        private string file_UpgradeErrorLog;
        private string file_UserLicense;
        private string file_DefaultUserLicense;
        private string file_UserDB;
        private string file_SystemDB;

        //// WEBSITES ////
        private string website_Activate;
        /// <summary>
        /// Website fields are plain text copies of the WEBSITE_ rows; nothing here checks their
        /// format.
        /// </summary>
        private string website_CheckForUpdates;
        private string website_CheckForUpgrade;
        private string website_DataCollectionPolicy;
        private string website_DownloadUpdate;
        private string website_DownloadUpgrade;
        private string website_Home;
        private string website_Purchase;
        private string website_PurchaseEditionUpgrade;
        private string website_PurchaseServiceAgreement;
        private string website_Register;
        private string website_Updates;
        private string website_Welcome;
        private string defaultImage;

        //// SUBKEYVALUE ////
        private readonly string SUBKEY_VALUE_INSTALLDIRECTORY = "InstallDirectory";
        /// <summary>
        /// The directory getters pass these names to GetRegistryKeyValue, so changing one of these
        /// strings changes which stored value that getter returns.
        /// </summary>
        private readonly string SUBKEY_VALUE_USERDATADIRECTORY = "UserDataDirectory";
		
        private readonly string SUBKEY_VALUE_DATASUBDIRECTORY = "DataSubDirectory";
        private readonly string SUBKEY_VALUE_LOGSSUBIRECTORY = "LogsSubDirectory";

        /// <summary>
        /// SetFields reads these two column names from each row; if the table lacks either column,
        /// the DataRow indexer throws ArgumentException.
        /// </summary>
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";

        /////////////////
        //// CONFIGS ////
        /////////////////
        public readonly string FIELD_COMPANYNAME = "COMPANYNAME";
        /// <summary>
        /// Key names are compared with == against the KEYNAME text, so matching is exact and
        /// case-sensitive. A key spelled any other way in the table matches no field and is
        /// skipped.
        /// </summary>
        public readonly string FIELD_PROGRAMNAME = "PROGRAMNAME";
        public readonly string FIELD_COPYRIGHT = "COPYRIGHT";
        public readonly string FIELD_WARNING = "WARNING";
        public readonly string FIELD_PHONE_CUSTOMERSERVICE = "PHONE_CUSTOMERSERVICE";
        public readonly string FIELD_TRIALPERIODDAYS = "TRIALPERIODDAYS";

        ///////////////////
        //// DIRECTORY ////
        ///////////////////

        public readonly string FIELD_DIRECTORY_TRIALFILE = "DIRECTORY_TRIALFILE";
        /// <summary>
        /// No keys exist for the program, user-data, data or logs directories, because those come
        /// only from their getters.
        /// </summary>
        public readonly string FIELD_DIRECTORY_TEMP = "DIRECTORY_TEMP";
        public readonly string FIELD_DIRECTORY_USERLICENSE = "DIRECTORY_USERLICENSE";
        public readonly string FIELD_DIRECTORY_DEFAULT_BACKUP = "DIRECTORY_DEFAULT_BACKUP";

        /////////////////
        //// EMAIL ////
        /////////////////
        public readonly string FIELD_EMAIL_ACTIVATION = "EMAIL_ACTIVATION";
        public readonly string FIELD_EMAIL_CUSTOMERSERVICE = "EMAIL_CUSTOMERSERVICE";
        public readonly string FIELD_EMAIL_SALES = "EMAIL_SALES";
        public readonly string FIELD_EMAIL_SMTPSERVER = "EMAIL_SMTPSERVER";
        public readonly string FIELD_EMAIL_SUPPORT = "EMAIL_SUPPORT";
        public readonly string FIELD_EMAIL_UNKNOWN = "EMAIL_UNKNOWN";
        public readonly string FIELD_EMAIL_PORT = "EMAIL_PORT";
        public readonly string FIELD_EMAIL_USERNAME = "EMAIL_USERNAME";
        public readonly string FIELD_EMAIL_PASSWORD = "EMAIL_PASSWORD";

        //////////////////
        //// EXTENSION ////
        //////////////////
        public readonly string FIELD_EXTENSION_IMAGEFILES = "EXTENSION_IMAGEFILES";
        public readonly string FIELD_EXTENSION_EMBROIDERYFILES = "EXTENSION_EMBROIDERYFILES";

        ///////////////
        //// FILES ////
        ///////////////
        public readonly string FIELD_FILE_PROGRAM = "FILE_PROGRAM";
        public readonly string FIELD_FILE_HELP = "FILE_HELP";
        public readonly string FIELD_FILE_ERRORLOG = "FILE_ERRORLOG";
        public readonly string FIELD_FILE_REPAIRERRORLOG = "FILE_REPAIRERRORLOG";
        public readonly string FIELD_FILE_UPDATECONFIG = "FILE_UPDATECONFIG";
        public readonly string FIELD_FILE_UPDATEERRORLOG = "FILE_UPDATEERRORLOG";
        public readonly string FIELD_FILE_UPGRADECONFIG = "FILE_UPGRADECONFIG";
        public readonly string FIELD_FILE_UPGRADEERRORLOG = "FILE_UPGRADEERRORLOG";
        public readonly string FIELD_FILE_USERLICENSE = "FILE_USERLICENSE";
        public readonly string FIELD_FILE_DEFAULTUSERLICENSE = "FILE_DEFAULTUSERLICENSE";
        public readonly string FIELD_FILE_USERDB = "FILE_USERDB";
        public readonly string FIELD_FILE_SYSTEMDB = "FILE_SYSTEMDB";

        /////////////////
        //// WEBSITE ////
        /////////////////
        public readonly string FIELD_WEBSITE_ACTIVATE = "WEBSITE_ACTIVATE";
        public readonly string FIELD_WEBSITE_CHECKFORUPDATES = "WEBSITE_CHECKFORUPDATES";
        public readonly string FIELD_WEBSITE_CHECKFORUPGRADE = "WEBSITE_CHECKFORUPGRADE";
        public readonly string FIELD_WEBSITE_DATACOLLECTIONPOLICY = "WEBSITE_DATACOLLECTIONPOLICY";
        public readonly string FIELD_WEBSITE_DOWNLOADUPDATE = "WEBSITE_DOWNLOADUPDATE";
        public readonly string FIELD_WEBSITE_DOWNLOADUPGRADE = "WEBSITE_DOWNLOADUPGRADE";
        public readonly string FIELD_WEBSITE_HOME = "WEBSITE_HOME";
        public readonly string FIELD_WEBSITE_PURCHASE = "WEBSITE_PURCHASE";
        public readonly string FIELD_WEBSITE_PURCHASEEDITIONUPGRADE = "WEBSITE_PURCHASEEDITIONUPGRADE";
        public readonly string FIELD_WEBSITE_PURCHASESERVICEAGREEMENT = "WEBSITE_PURCHASESERVICEAGREEMENT";
        public readonly string FIELD_WEBSITE_REGISTER = "WEBSITE_REGISTER";
        public readonly string FIELD_WEBSITE_UPDATES = "WEBSITE_UPDATES";
        public readonly string FIELD_WEBSITE_WELCOME = "WEBSITE_WELCOME";
        public readonly string FIELD_DEFAULTIMAGE = "DEFAULTIMAGE";

        #endregion

        #region class properties


        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }
        public string ProgramName
        {
            get
            {
                // A null or empty value is replaced by the default and written back to the field,
                // so later reads and the field itself both see it.
                if (programName == null || programName == "")
                {
                    programName = "Easy Organizer Suite(TM)";
                }
                // Example: a stored "Easy Organizer Suite(TM)" is returned as "Easy Organizer
                // Suite™". Replace builds a new string on each read, so the field keeps the "(TM)"
                // form.
                return programName.Replace("(TM)", "™");
            }
            set { programName = value; }
        }
        public string Copyright
        {
            get { return copyright; }
            set { copyright = value; }
        }
        public string Warning
        {
            get { return warning; }
            set { warning = value; }
        }
        public string Phone_CustomerService
        {
            get { return phone_CustomerService; }
            set { phone_CustomerService = value; }
        }
        public string TrialPeriodDays
        {
            get { return trialPeriodDays; }
            set { trialPeriodDays = value; }
        }

        //// DIRECTORY ////
        public string Directory_Program
        {
            get
            {
                // A new handler is made on each read, and its result replaces directory_Program.
                // The getter therefore always returns the freshly fetched value, not one assigned
                // earlier through the setter.
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                directory_Program = handler.GetRegistryKeyValue(SUBKEY_VALUE_INSTALLDIRECTORY);
                handler = null;
                return directory_Program;
            }
            set { directory_Program = value; }
        }
        public string Directory_UserData
        {
            get
            {
                // Follows the same steps as Directory_Program, using the UserDataDirectory name.
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                directory_UserData = handler.GetRegistryKeyValue(SUBKEY_VALUE_USERDATADIRECTORY);
                handler = null;
                return directory_UserData;
            }
            set { directory_UserData = value; }
        }
        public string Directory_TrialFile
        {
            get
            {
                // Returns the Personal special folder with a trailing backslash, worked out again
                // on each read; directory_TrialFile is not used.
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\";
            }
            set { directory_TrialFile = value; }
        }
        public string Directory_Temp
        {
            get { return directory_Temp; }
            set { directory_Temp = value; }
        }
        public string Directory_UserLicense
        {
            // Gives the same result as Directory_TrialFile: the Personal folder plus a backslash,
            // whatever directory_UserLicense holds.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\"; }
            set { directory_UserLicense = value; }
        }
        public string Directory_Default_Backup
        {
            get
            {
                // Only this exact prefix is expanded: forward slash first, capitals as shown. The
                // single-argument StartsWith compares culture-sensitively and case-sensitively.
                string sMyDocuments = "/My Documents";
                // If no DIRECTORY_DEFAULT_BACKUP row was loaded and the setter was never called,
                // the field is null and calling StartsWith throws NullReferenceException.
                if (directory_Default_Backup.StartsWith(sMyDocuments))
                {
                    // Example: "/My Documents/Backups" becomes the Personal folder path, then
                    // "/Backups", then a backslash. The result is stored back, so it no longer
                    // starts with the marker and is not expanded again. Replace swaps every
                    // occurrence of the marker, not just the prefix, and leaves the forward
                    // slashes after it as they are.
                    directory_Default_Backup = directory_Default_Backup.Replace(sMyDocuments, Environment.GetFolderPath(Environment.SpecialFolder.Personal)) + "\\";
                }
                return directory_Default_Backup;
            }
            set { directory_Default_Backup = value; }
        }
        public string Directory_Data
        {
            get
            {
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                // Forward slashes in the fetched value become backslashes before it is stored and
                // returned, so "Data/Images" turns into "Data\Images". If GetRegistryKeyValue
                // returned null, the Replace call would throw.
                directory_Data = handler.GetRegistryKeyValue(SUBKEY_VALUE_DATASUBDIRECTORY).Replace("/", "\\");
                handler = null;
                return directory_Data;
            }
            set { directory_Data = value; }
        }
        public string Directory_Logs
        {
            get
            {
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                // Unlike Directory_Data, the fetched value is returned with its slashes unchanged.
                directory_Logs = handler.GetRegistryKeyValue(SUBKEY_VALUE_LOGSSUBIRECTORY);
                handler = null;
                return directory_Logs;
            }
            set { directory_Logs = value; }
        }

        public string Email_Activation
        {
            get { return email_Activation; }
            set { email_Activation = value; }
        }
        public string Email_CustomerService
        {
            get { return email_CustomerService; }
            set { email_CustomerService = value; }
        }
        public string Email_Sales
        {
            get { return email_Sales; }
            set { email_Sales = value; }
        }
        public string Email_SMTPServer
        {
            get { return email_SMTPServer; }
            set { email_SMTPServer = value; }
        }
        public string Email_Support
        {
            get { return email_Support; }
            set { email_Support = value; }
        }
        public string Email_Unknown
        {
            get { return email_Unknown; }
            set { email_Unknown = value; }
        }
        public string Email_Port
        {
            get { return email_Port; }
            set { email_Port = value; }
        }
        public string Email_UserName
        {
            get { return email_UserName; }
            set { email_UserName = value; }
        }
        public string Email_Password
        {
            get { return email_Password; }
            set { email_Password = value; }
        }

        public string Extension_ImageFiles
        {
            get { return extension_ImageFiles; }
            set { extension_ImageFiles = value; }
        }
        public string Extension_EmbroideryFiles
        {
            get { return extension_EmbroideryFiles; }
            set { extension_EmbroideryFiles = value; }
        }

        public string File_Program
        {
            get { return file_Program; }
            set { file_Program = value; }
        }
        public string File_Help
        {
            get { return file_Help; }
            set { file_Help = value; }
        }
        public string File_ErrorLog
        {
            get { return file_ErrorLog; }
            set { file_ErrorLog = value; }
        }
        public string File_RepairErrorLog
        {
            get { return file_RepairErrorLog; }
            set { file_RepairErrorLog = value; }
        }
        public string File_UpdateConfig
        {
            get { return file_UpdateConfig; }
            set { file_UpdateConfig = value; }
        }
        public string File_UpdateErrorLog
        {
            get { return file_UpdateErrorLog; }
            set { file_UpdateErrorLog = value; }
        }
        public string File_UpgradeConfig
        {
            get { return file_UpgradeConfig; }
            set { file_UpgradeConfig = value; }
        }
        public string File_UpgradeErrorLog
        {
            get { return file_UpgradeErrorLog; }
            set { file_UpgradeErrorLog = value; }
        }
        public string File_UserLicense
        {
            get { return file_UserLicense; }
            set { file_UserLicense = value; }
        }
        public string File_DefaultUserLicense
        {
            get { return file_DefaultUserLicense; }
            set { file_DefaultUserLicense = value; }
        }
        public string File_UserDB
        {
            get { return file_UserDB; }
            set { file_UserDB = value; }
        }
        public string File_SystemDB
        {
            get { return file_SystemDB; }
            set { file_SystemDB = value; }
        }

        public string Website_Activate
        {
            get { return website_Activate; }
            set { website_Activate = value; }
        }
        public string Website_CheckForUpdates
        {
            get { return website_CheckForUpdates; }
            set { website_CheckForUpdates = value; }
        }
        public string Website_CheckForUpgrade
        {
            get { return website_CheckForUpgrade; }
            set { website_CheckForUpgrade = value; }
        }
        public string Website_DataCollectionPolicy
        {
            get { return website_DataCollectionPolicy; }
            set { website_DataCollectionPolicy = value; }
        }
        public string Website_DownloadUpdate
        {
            get { return website_DownloadUpdate; }
            set { website_DownloadUpdate = value; }
        }
        public string Website_DownloadUpgrade
        {
            get { return website_DownloadUpgrade; }
            set { website_DownloadUpgrade = value; }
        }
        public string Website_Home
        {
            get { return website_Home; }
            set { website_Home = value; }
        }
        public string Website_Purchase
        {
            get { return website_Purchase; }
            set { website_Purchase = value; }
        }
        public string Website_PurchaseEditionUpgrade
        {
            get { return website_PurchaseEditionUpgrade; }
            set { website_PurchaseEditionUpgrade = value; }
        }
        public string Website_PurchaseServiceAgreement
        {
            get { return website_PurchaseServiceAgreement; }
            set { website_PurchaseServiceAgreement = value; }
        }
        public string Website_Register
        {
            get { return website_Register; }
            set { website_Register = value; }
        }
        public string Website_Updates
        {
            get { return website_Updates; }
            set { website_Updates = value; }
        }
        public string Website_Welcome
        {
            get { return website_Welcome; }
            set { website_Welcome = value; }
        }
        public string DefaultImage
        {
            get { return defaultImage; }
            set { defaultImage = value; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Loads the rows of module 0 through Configs.LoadByModule and applies them. It returns
        /// true once SetFields finishes, and any exception from the query or from SetFields reaches
        /// the caller.
        /// </summary>
        public bool Load()
        {
            Configs configs = new Configs();
            // A new Configs object is used, so its cached table is not shared with other callers.
            System.Data.DataTable dtConfig = configs.LoadByModule(0);
            bool  bSetFields = SetFields(dtConfig);
            configs = null;
            dtConfig = null;
            return true;
        }
        /// <summary>
        /// Follows the same steps as Load, for any module id. SetFields assigns only the keys it
        /// finds, so calling this after Load lays the module's values over the module-0 ones. Keys
        /// missing from the later table keep their earlier values.
        /// </summary>
        public bool LoadByModule(int moduleID)
        {
            Configs configs = new Configs();
            System.Data.DataTable dtConfig = configs.LoadByModule(moduleID);
            bool bSetFields = SetFields(dtConfig);
            configs = null;
            dtConfig = null;
            return true;
        }

        /// <summary>
        /// Walks every row and compares its KEYNAME with each FIELD_ constant in turn; on a match
        /// it copies KEYVALUE.ToString() into that field. If a key appears in several rows, the
        /// last row wins; unknown keys are skipped, and fields whose key is absent keep their
        /// current value. A DBNull KEYVALUE becomes an empty string. A null table throws
        /// NullReferenceException, and an empty table changes nothing.
        /// </summary>
        public bool SetFields(System.Data.DataTable dataTable)
        {

            foreach (System.Data.DataRow dataRow in dataTable.Rows)
            {
                // company
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_COMPANYNAME) { companyName = dataRow[FIELD_KEYVALUE].ToString(); }
                // Stored with any "(TM)" left in place; ProgramName converts it only when read.
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_PROGRAMNAME) { programName = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_COPYRIGHT) { copyright = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_WARNING) { warning = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_PHONE_CUSTOMERSERVICE) { phone_CustomerService = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_TRIALPERIODDAYS) { trialPeriodDays = dataRow[FIELD_KEYVALUE].ToString(); }

                /// directory ///
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_TRIALFILE) { directory_TrialFile = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_TEMP) { directory_Temp = dataRow[FIELD_KEYVALUE].ToString(); }
                // DIRECTORY_TRIALFILE and DIRECTORY_USERLICENSE are stored, but their getters
                // return the Personal folder instead of these values.
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_USERLICENSE) { directory_UserLicense = dataRow[FIELD_KEYVALUE].ToString(); }
                // Kept unexpanded; the "/My Documents" prefix is resolved only when
                // Directory_Default_Backup is read.
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_DEFAULT_BACKUP) { directory_Default_Backup = dataRow[FIELD_KEYVALUE].ToString(); }

                /// email
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EMAIL_ACTIVATION) { email_Activation = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EMAIL_CUSTOMERSERVICE) { email_CustomerService = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EMAIL_SALES) { email_Sales = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EMAIL_SMTPSERVER) { email_SMTPServer = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EMAIL_SUPPORT) { email_Support = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EMAIL_UNKNOWN) { email_Unknown = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EMAIL_PORT) { email_Port = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EMAIL_USERNAME) { email_UserName = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EMAIL_PASSWORD) { email_Password = dataRow[FIELD_KEYVALUE].ToString(); }

                /// extension
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EXTENSION_IMAGEFILES) { extension_ImageFiles = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EXTENSION_EMBROIDERYFILES) { extension_EmbroideryFiles = dataRow[FIELD_KEYVALUE].ToString(); }

                /// files
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_PROGRAM) { file_Program = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_HELP) { file_Help = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_ERRORLOG) { file_ErrorLog = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_REPAIRERRORLOG) { file_RepairErrorLog = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_UPDATECONFIG) { file_UpdateConfig = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_UPDATEERRORLOG) { file_UpdateErrorLog = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_UPGRADECONFIG) { file_UpgradeConfig = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_UPGRADEERRORLOG) { file_UpgradeErrorLog = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_USERLICENSE) { file_UserLicense = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_DEFAULTUSERLICENSE) { file_DefaultUserLicense = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_USERDB) { file_UserDB = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_SYSTEMDB) { file_SystemDB = dataRow[FIELD_KEYVALUE].ToString(); }

                /// web site
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_WEBSITE_ACTIVATE) { website_Activate = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_WEBSITE_CHECKFORUPDATES) { website_CheckForUpdates = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_WEBSITE_CHECKFORUPGRADE) { website_CheckForUpgrade = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_WEBSITE_DATACOLLECTIONPOLICY) { website_DataCollectionPolicy = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_WEBSITE_DOWNLOADUPDATE) { website_DownloadUpdate = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_WEBSITE_DOWNLOADUPGRADE) { website_DownloadUpgrade = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_WEBSITE_HOME) { website_Home = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_WEBSITE_PURCHASE) { website_Purchase = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_WEBSITE_PURCHASEEDITIONUPGRADE) { website_PurchaseEditionUpgrade = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_WEBSITE_PURCHASESERVICEAGREEMENT) { website_PurchaseServiceAgreement = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_WEBSITE_REGISTER) { website_Register = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_WEBSITE_UPDATES) { website_Updates = dataRow[FIELD_KEYVALUE].ToString(); }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_WEBSITE_WELCOME) { website_Welcome = dataRow[FIELD_KEYVALUE].ToString(); }

                /// default image file name, not the full path
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTIMAGE) { defaultImage = dataRow[FIELD_KEYVALUE].ToString(); }
            }

            // Reached whenever the loop finishes. Problems surface as exceptions, never as a false
            // result.
            return true;
        }

        #endregion

    }

}
