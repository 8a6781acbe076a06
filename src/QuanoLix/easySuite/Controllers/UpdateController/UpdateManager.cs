using System;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Data;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.DALController;
using QuanoLix.easySuite.Controllers.InternetController;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.UserDataConvertController;
using QuanoLix.easySuite.UpdateDAO;
using DesignChartColumns = QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignChartColumns;

namespace QuanoLix.easySuite.Controllers.UpdateController
{
    ///<summary>
    ///Will be used by the entire <see cref="easySuite"/> Internet Update Manager.
    ///</summary>
    public class UpdateManager
    {
        /// <summary>
        /// Module name passed as the first argument of the logging calls in this class, so that
        /// every logged entry can be traced back to this code whichever step wrote it.
        /// </summary>
        private const string MODULENAME = "UpdateManager.cs";
        /// <summary>
        /// Character-array forms of the delimiter strings further down; they stay null until
        /// setDelimiters runs, which each of the three constructors does before returning.
        /// </summary>
        public char[] charDashDelimiter = null;
        /// <summary>
        /// Built with ToCharArray, so it holds the three separate characters x, semicolon and x; a
        /// Split on it breaks text at any single x or semicolon, not at the three-character
        /// sequence as a whole.
        /// </summary>
        public char[] charSpecialDelimiter = null;
        /// <summary>
        /// Used by getDaysSinceActivation to split the stored activation date into its month, day
        /// and year parts.
        /// </summary>
        public char[] charSlashDelimiter = null;
        /// <summary>
        /// Shared logger for the error and info messages of the class; most catch blocks log
        /// through it and return a failure value instead of rethrowing the exception to the caller.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Optional window whose title and repainting are driven by UpdateProgressBar and
        /// UpdateCurrentProcess; it stays null when one of the two shorter constructors is used.
        /// </summary>
        public Form updateWizardForm = null;
        /// <summary>
        /// Optional bar that InitializeProgressBar sets up, UpdateProgressBar advances and
        /// TerminateProgressBar resets and hides.
        /// </summary>
        public ProgressBar progressBar = null;
        /// <summary>
        /// Optional label that receives the status text of every step; when it is null,
        /// UpdateCurrentProcess does nothing at all, not even the repaint of the form or the
        /// DoEvents message pumping.
        /// </summary>
        public Label labelCurrentProcess = null;

        public enum UpdateType		{ Product = 1, Edition = 2, ServiceAgreement = 3, EditionUpgrade = 4 };
        /// <summary>
        /// Member values match the package numbers stored with a license: getServiceAgreementType
        /// parses the stored package text through these values, so renumbering a member changes
        /// which stored package maps to it. Zero, also used for an empty package string, means no
        /// agreement.
        /// </summary>
        public enum ServiceAgreementType		{ None = 0, Gold = 1, Silver = 2, Bronze = 3 };

        /// <summary>
        /// Read from the application base directory by loadConfigFile; this file has to produce
        /// text before anything at all is loaded into dataSet.
        /// </summary>
        public string updateConfigFileName          = "update.ini";
        /// <summary>
        /// Read only when update.ini produced text, and its text is appended to update.ini's text
        /// as it is, so both are parsed together as one XML document.
        /// </summary>
        public string updateSPConfigFileName        = "update_sp.ini";
        /// <summary>
        /// ShouldRunInstall looks for this file next to the running program to decide whether the
        /// installer should be launched.
        /// </summary>
        public string installFileName               = "setup.exe";
        /// <summary>
        /// Appended under the program directory by UpdateSystemDataFile to form the copy target for
        /// data files.
        /// </summary>
        public string dataFileDirectory             = "/data";
        /// <summary>
        /// Appended under the program directory by UpdateSystemImageFile to form the copy target
        /// for image files.
        /// </summary>
        public string imagesFileDirectory           = "/images";

        /// <summary>
        /// Subfolder of the application base directory holding the new system and data files that
        /// UpdateSystemFile and UpdateSystemDataFile copy from.
        /// </summary>
        private readonly string DIRECTORY_SYSTEMFILES           = "/systemfiles";
        /// <summary>
        /// Subfolder of the application base directory holding the new image files that
        /// UpdateSystemImageFile copies from.
        /// </summary>
        private readonly string DIRECTORY_SYSTEMIMAGEFILES      = "/systemimagefiles";
        /// <summary>
        /// Table in dataSet whose first row names the upgrade program in the column below. ReadXml
        /// names tables and columns after the XML element names, so these strings have to match the
        /// element names in update.ini exactly, including case.
        /// </summary>
        private readonly string TABLE_NAME_UPDATECONFIG         = "UPDATE";
        private readonly string FIELD_UPGRADEPROGRAMNAME        = "UPGRADEPROGRAMNAME";
        /// <summary>
        /// Table and columns of the legacy configuration read by loadVersion2ConfigFile;
        /// isUpgradeNeeded and loadVersion2LicenseFile read only the first row of this table.
        /// </summary>
        private readonly string TABLE_NAME_V2SYSTEMFILE         = "EASYTHREADS";
        /// <summary>
        /// Table of the legacy license data set holding the service agreement key, package and
        /// activation date columns named just below.
        /// </summary>
        private readonly string TABLE_NAME_V2LICENSEFILE        = "LICENSEINFO";
        private readonly string FIELD_PROGRAMNAME               = "PROGRAMNAME";
        private readonly string FIELD_DIRECTORY_USERDATA        = "DIRECTORY_USERDATA";
        private readonly string FIELD_FILE_USERLICENSE          = "FILE_USERLICENSE";
        private readonly string FIELD_SERVICEAGREEMENTKEY       = "SERVICEAGREEMENTKEY";
        private readonly string FIELD_SERVICEAGREEMENTACTIVATIONDATE    = "SERVICEAGREEMENTACTIVATIONDATE";
        private readonly string FIELD_SERVICEAGREEMENTPACKAGE   = "SERVICEAGREEMENTPACKAGE";
        /// <summary>
        /// Each of these update tables holds one row per file or folder name, read from its
        /// FILENAME or DIRECTORYNAME column by the matching Update, Delete or Register method.
        /// </summary>
        private readonly string TABLE_NAME_SYSTEMFILE           = "SYSTEMFILE";
        private readonly string TABLE_NAME_DELETESYSTEMFILE     = "DELETESYSTEMFILE";
        private readonly string TABLE_NAME_REGISTERSYSTEMFILE   = "REGISTERSYSTEMFILE";
        private readonly string TABLE_NAME_SYSTEMDATAFILE       = "SYSTEMDATAFILE";
        private readonly string TABLE_NAME_SYSTEMIMAGEFILE      = "SYSTEMIMAGEFILE";
        private readonly string TABLE_NAME_SYSTEMDIRECTORY      = "SYSTEMDIRECTORY";
        /// <summary>
        /// Despite the FIELD prefix, each of these names a table in dataSet; UpdateUserDataFiles
        /// passes them as the tableName argument of the schema, preference, stored procedure and
        /// registry steps. ADDFIELD is also read by addTable to build the column list of each new
        /// table.
        /// </summary>
        private readonly string FIELD_NAME_ADDTABLES            = "ADDTABLE";
        private readonly string FIELD_NAME_REMOVETABLES         = "REMOVETABLE";
        private readonly string FIELD_NAME_ADDFIELDS            = "ADDFIELD";
        private readonly string FIELD_NAME_UPDATEFIELDS         = "UPDATEFIELD";
        private readonly string FIELD_NAME_REMOVEFIELDS         = "REMOVEFIELD";
        private readonly string FIELD_NAME_ADDPREFERENCERECORDS = "ADDPREFERENCERECORD";
        private readonly string FIELD_NAME_ADDSPROCS            = "ADDSPROC";
        private readonly string FIELD_NAME_DELETESPROCS         = "DELETESPROC";
        private readonly string FIELD_NAME_UPDATEREGISTRYKEYS   = "UPDATEREGISTRYKEY";
        private readonly string FIELD_FILENAME                  = "FILENAME";
        private readonly string FIELD_DIRECTORYNAME             = "DIRECTORYNAME";

        /// <summary>
        /// Filled once per instance from the legacy configuration file by loadVersion2ConfigFile.
        /// </summary>
        public DataSet v2DataSet            = new DataSet("V2CONFIG");
        /// <summary>
        /// Filled once from the legacy license file by loadVersion2LicenseFile, which needs
        /// v2DataSet loaded first because the license file's path comes from it.
        /// </summary>
        public DataSet v2LicenseDataSet     = new DataSet("V2LICENSE");
        /// <summary>
        /// Holds every table of update.ini and update_sp.ini after loadConfigFile; the step methods
        /// read it without reloading, and ReadXml merges into this same object, so it is never
        /// replaced.
        /// </summary>
        public DataSet dataSet              = new DataSet("Update");
        /// <summary>
        /// Key passed to the Modules and Licenses lookups for version, build and license data; it
        /// stays 0 when the parameterless constructor is used.
        /// </summary>
        public int currentModuleID          = 0;
        /// <summary>
        /// One-shot load flags: once set, the matching loader returns without reading again, even
        /// when the file was absent or empty, so a fresh instance is needed to pick up a changed
        /// file. A parse exception leaves the flag unset, so the next call reads again.
        /// </summary>
        private bool v2ConfigLoaded         = false;
        private bool v2LicenseLoaded        = false;
        private bool configLoaded           = false;
        public int invalidPackageID     = 999;
        /// <summary>
        /// Filled by setServiceAgreementInfo from either the legacy license file or the current
        /// license row; they keep their earlier values when neither source yields a row.
        /// </summary>
        public string serviceAgreementActivationKey     = "";
        public string serviceAgreementActivationDate    = "";
        /// <summary>
        /// Parsed by getServiceAgreementType as an integer; an empty string counts as package 0,
        /// which is no agreement.
        /// </summary>
        public string serviceAgreementActivationPackage = "";

        /// <summary>
        /// setDelimiters turns these strings into the char arrays at the top of the class; after
        /// changing a string, setDelimiters must run again for the array to follow it.
        /// </summary>
        public string dashDelimiter = "-";
        public string specialDelimiter = "x;x";
        public string slashDelimiter = "/";

        /// <summary>
        /// Outputs of UpdateViaInternet. errorCode and errorMessage are reset at the start of every
        /// call; the update flags and latest build fields are not, so they keep an earlier reply's
        /// values when a later reply omits the element.
        /// </summary>
        public int errorCode = 0;
        public string errorMessage = "";
        public bool isUpdateNeeded = false;
        public bool isUpdateAllowed = false;
        public string latestBuildDate = "";
        public string latestBuild = "";
        public string latestVersion = "";
        /// <summary>
        /// Set to true by isUpdateAvailable when the server check fails; nothing in the class sets
        /// it back to false, so it stays true for the rest of the instance's life.
        /// </summary>
        public bool hasProblem = false;

        /// <summary>
        /// Day count returned when no activation date is stored; it exceeds both the 366-day and
        /// the 731-day limits, so an unactivated Bronze or Silver agreement is always ineligible.
        /// </summary>
        public int neverActivated = 999999;

        /// <summary>
        /// Next free IDs, each at least 500001, computed by updateDesignCharts; addDesignChartFiles
        /// increments nextDesignChartID after each chart it saves, so charts added in one run get
        /// consecutive IDs.
        /// </summary>
        public int nextDesignChartID = 0;
        public int nextDesignChartThreadID = 0;
        public int nextDesignChartColumnID = 0;

        //**********************************************************
        // Constructor
        //**********************************************************
        public UpdateManager ()
        {
            // Delimiters are prepared in every constructor because getDaysSinceActivation splits
            // with charSlashDelimiter and would fail on a null array.
            setDelimiters();
        }

        //**********************************************************
        // Constructor with parameters
        //**********************************************************
        public UpdateManager (int moduleid)
        {
            // The module ID chosen here selects the module, license and build rows used by the
            // query string, the eligibility checks and the version lookups.
            currentModuleID = moduleid;
            setDelimiters();
        }
        //**********************************************************
        // Constructor with parameters
        //**********************************************************
        public UpdateManager (int moduleid
            , Form updatewizardform
            , ProgressBar progressbar
            , Label labelcurrentprocess)
        {
            currentModuleID = moduleid;
            // Keeps references to the caller's wizard controls; the progress methods write to them
            // on the calling thread and pump messages with DoEvents so they repaint during long
            // steps.
            updateWizardForm= updatewizardform;
            progressBar     = progressbar;
            labelCurrentProcess = labelcurrentprocess;
            setDelimiters();
        }

        //**********************************************************
        // InitializeVariables -
        // Currently, this function does nothing.  It's strictly
        // used to put the updateManager into a retry mode.
        //**********************************************************
        public virtual void InitializeVariables ()
        {
        }

        //**********************************************************
        // UpdateViaInternet -
        // This function sends a URL containing the version
        // information of the user's installed version to the
        // easySuite server.  The easySuite server responds with
        // an XML file with a response of whether an upgrade is
        // needed, and other information, such as error codes or
        // error messages.
        //**********************************************************
        public bool UpdateViaInternet ()
        {
            // Declared outside the try block so that the catch can log the request URL that was
            // being sent when the failure happened.
            string dataString = "";
            try {               
                bool rv = false;
                // Only the two error fields are cleared here; isUpdateNeeded, isUpdateAllowed and
                // the latest build fields keep their earlier values unless this reply supplies
                // them.
                errorCode = 0;
                errorMessage = "";

                XmlDocument XMLDoc = new XmlDocument();
                XmlNode nodeErrorCode = null;
                XmlNode nodeErrorMessage = null;
                XmlNode nodeUpdateNeeded = null;
                XmlNode nodeUpdateAllowed = null;
                XmlNode nodeLatestBuildDate = null;
                XmlNode nodeLatestVersion = null;
                XmlNode nodeLatestBuild = null;

                // Full request URL including the query string, built from the module, license and
                // first user records.
                dataString              = GetQueryString();
                InternetManager internetManager =   new InternetManager();

                // The whole URL is passed as the first argument with an empty second argument; the
                // reply text is then treated as XML.
                string result = internetManager.HttpPost(dataString, "");
                // An empty reply is reported as error 404 with a fixed message, which makes the
                // method return false without parsing anything.
                if (result == "")
                {
                    errorCode = 404;
                    errorMessage = "Page not found.";
                }
                else
                {
                    // Malformed XML throws here; the catch logs the error together with the URL
                    // and returns false, leaving the output fields as they were before the call.
                    XMLDoc.LoadXml(result);
                    // The // prefix makes each XPath find its element anywhere in the reply; an
                    // absent element yields null and the matching field is skipped below.
                    nodeErrorCode           = XMLDoc.SelectSingleNode("//error/errorcode");
                    nodeErrorMessage        = XMLDoc.SelectSingleNode("//error/errormessage");
                    nodeUpdateNeeded        = XMLDoc.SelectSingleNode("//updates/updateneeded");
                    nodeUpdateAllowed       = XMLDoc.SelectSingleNode("//updates/updateallowed");
                    nodeLatestBuildDate     = XMLDoc.SelectSingleNode("//updates/latestbuilddate");
                    nodeLatestVersion       = XMLDoc.SelectSingleNode("//updates/latestversion");
                    nodeLatestBuild         = XMLDoc.SelectSingleNode("//updates/latestbuild");
                    if (nodeErrorCode != null)
                    {
                        // A non-numeric error code is ignored and errorCode stays 0, so such a
                        // reply still counts as success.
                        if (isNumber(nodeErrorCode.InnerText))
                        {
                            errorCode           = Convert.ToInt32(nodeErrorCode.InnerText);
                        }
                    }
                    if (nodeErrorMessage != null)
                    {
                        errorMessage        = nodeErrorMessage.InnerText;
                    }
                    if (nodeUpdateNeeded != null)
                    {
                        if (isNumber(nodeUpdateNeeded.InnerText))
                        {
                            // The text goes to an integer and then to a boolean: 0 gives false and
                            // any other integer, such as 1 or 2, gives true. Non-numeric text
                            // leaves the previous flag untouched.
                            isUpdateNeeded      = Convert.ToBoolean(Convert.ToInt32(nodeUpdateNeeded.InnerText));
                        }
                    }
                    if (nodeUpdateAllowed != null)
                    {
                        if (isNumber(nodeUpdateAllowed.InnerText))
                        {
                            // Same integer-to-boolean rule as updateneeded; a non-numeric value
                            // leaves the previous isUpdateAllowed in place.
                            isUpdateAllowed     = Convert.ToBoolean(Convert.ToInt32(nodeUpdateAllowed.InnerText));
                        }
                    }
                    if (nodeLatestBuildDate != null)
                    {
                        // Build date, version and build are copied as plain text with no
                        // validation of their form.
                        latestBuildDate     = nodeLatestBuildDate.InnerText;
                    }
                    if (nodeLatestVersion != null)
                    {
                        latestVersion       = nodeLatestVersion.InnerText;
                    }
                    if (nodeLatestBuild != null)
                    {
                        latestBuild         = nodeLatestBuild.InnerText;
                    }
                }
                XMLDoc =            null;
                nodeErrorCode =     null;
                nodeErrorMessage =  null;
                nodeUpdateNeeded =  null;
                nodeUpdateAllowed = null;   
                nodeLatestBuildDate = null;
                nodeLatestVersion =   null;
                nodeLatestBuild =   null;
                internetManager = null;

                // Success depends only on errorCode: a reply with errorcode 0 and updateneeded 1
                // returns true with isUpdateNeeded set, while any nonzero code, including the
                // local 404 for an empty reply, returns false.
                if (errorCode == 0)     {   rv = true;  }
                else                    {   rv = false; }
                return rv;
            }
            catch (System.Exception ex) {
                // The logged message carries the URI, so a failed request can be reproduced from
                // the log.
                errorLogger.LogError(MODULENAME, "UpdateViaInternet()", 
                    ex.Message + Environment.NewLine + "URI = " + dataString, ex.StackTrace, ex);
                return false;
            }
        }
        //**********************************************************
        // GetQueryString -
        //**********************************************************
        public string GetQueryString ()
        {
            // Builds the check-for-updates URL by appending name=value pairs to the configured
            // address, each pair followed by an ampersand.
            string dataString       = "";
            string amp      = "&";

            Modules modules         = new Modules();
            Licenses licenses       = new Licenses();
            Users users             = new Users(); 

            // Both lookups use currentModuleID and may return null; the parameters drawn from a
            // missing row are then left out entirely.
            DataRow moduleDR        = modules.Find(currentModuleID);
            DataRow licenseDR       = licenses.Find(currentModuleID);
            DataRow userDR          = null;
            // Only the first user row supplies the e-mail address; further rows are ignored.
            DataTable userDT        = users.Load();
            if(userDT != null)
            {
                if(userDT.Rows.Count > 0)
                {
                    userDR          = userDT.Rows[0];
                }
            }

            // The configured check-for-updates address forms the base of the URL.
            dataString             = GetWebsite_CheckForUpdates();
            // Chooses the joiner so the pairs extend any existing query: a base already holding a
            // question mark gets an ampersand, any other base gets a question mark.
            if (dataString.Contains("?")) {
                dataString      = dataString + "&";
            }
            else {
                dataString      = dataString + "?";
            }

            // Version and build are sent only when the module row exists.
            if (moduleDR != null)
            {
                dataString      = dataString + "version=" + moduleDR[modules.FIELD_MODULEVERSION].ToString() + amp;
                dataString      = dataString + "build=" + moduleDR[modules.FIELD_MODULEBUILD].ToString() + amp;
            }
            // productid is always sent, with an empty value.
            dataString          = dataString + "productid=" + amp;

            if (licenseDR != null)
            {
                dataString      = dataString + "ProductActivationKey=" + licenseDR[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() + amp;
            }
            // The Email key is always present; with no user row its value is empty, giving Email=&
            // in the URL.
            dataString          = dataString + "Email=";
            if (userDR != null)
            {
                dataString      = dataString + userDR[users.FIELD_USEREMAIL].ToString();
            }
            dataString          = dataString + amp;

            // Edition key, service agreement key and activation date are sent only with a license
            // row. Example: base B, module version 5.1 build 7, no license and no user give
            // B?version=5.1&build=7&productid=&Email=&.
            if (licenseDR != null)
            {
                dataString              = dataString + "EditionActivationKey=" + licenseDR[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() + amp;
                dataString              = dataString + "ServiceAgreementActivationKey=" + licenseDR[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString() + amp;
                dataString              = dataString + "ServiceAgreementActivationDate=" + licenseDR[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].ToString() + amp;
            } 

            modules         = null;
            licenses        = null;
            users           = null; 
            moduleDR        = null;
            licenseDR       = null;
            userDR          = null;
            userDT          = null;

            // The result always ends with an ampersand, because every pair, including the last one
            // appended, is followed by one.
            return dataString;
        }

        //**********************************************************
        // IsEOSInstalled - Determines if Easy Organizer Suite is
        // installed on the user's system.
        //**********************************************************
        public bool IsEOSInstalled ()
        {
            bool rv = false;
            // An empty program directory short-circuits to false without loading the system
            // configuration.
            string directory = GetProgramDirectory(); 
            if (directory != "")
            {
                // The program's file is the one the configuration names (FILE_PROGRAM).
                Config_System config_System = new Config_System();
                config_System.Load();
                // The program directory and the configured program file name are joined with no
                // separator added, so the directory value decides whether the tested path is well
                // formed.
                rv = IsExistingFile(directory + config_System.File_Program);
            }
            return rv;
        }

        //**********************************************************
        // CloseEOS - Closes the open instances of Easy Organizer
        // Suite currently open.
        //**********************************************************
        public void CloseEOS ()
        {
            // Finds running processes by image name, given without the .exe extension; when none
            // runs, the array is empty and nothing happens.
            Process[] prog = Process.GetProcessesByName("EasyOrganizerSuite");
            if (prog.Length != 0)
            {
                foreach (Process p in prog)
                {
                    // CloseMainWindow only asks each process to close its main window and returns
                    // at once; it neither waits for exit nor kills the process, so a caller may
                    // still find it running afterwards.
                    p.CloseMainWindow();
                }
            }
        }

        //**********************************************************
        // ShouldRunInstall - Determines if the user's system
        // recently updated via the Upgrade Program.  If so, the
        // installer, which launches the actual EOS program, should
        // be launched.
        //**********************************************************
        public bool ShouldRunInstall ()
        {
            bool rv = false;
            string currentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Logs the folder and file name being checked, so a wrong install location shows up in
            // the log.
            errorLogger.LogInfo(MODULENAME, "ShouldRunInstall()", "currentDirectory = " + currentDirectory, "");
            errorLogger.LogInfo(MODULENAME, "ShouldRunInstall()", "this.installFileName = " + installFileName, "");
            // True exactly when the installer file exists in the running program's base directory;
            // nothing else affects the result.
            if (IsExistingFile(currentDirectory + "\\" + installFileName))
            {
                rv = true;
            }
            else
            {
                rv = false;
            }
            return rv;
        }

        //**********************************************************
        // getUpgradeProgramFileName -
        // Retrieves the name of the Upgrade Program File Name as
        // set in the update.ini file.
        //**********************************************************
        public string getUpgradeProgramFileName ()
        {
            string rv = "";
            // loadConfigFile reports true even when no file was read, so the table check below is
            // what decides whether a name is found.
            bool loaded = loadConfigFile();
            if (loaded)
            {
                if (this.dataSet != null)
                {
                    // The DataTableCollection indexer returns null for an unknown table name, so
                    // an update.ini without this table gives an empty result.
                    if (this.dataSet.Tables[this.TABLE_NAME_UPDATECONFIG] != null)
                    {
                        DataView dv = new DataView(this.dataSet.Tables[this.TABLE_NAME_UPDATECONFIG], "", "", DataViewRowState.CurrentRows);
                        // Only the first row is read; a table with no rows throws
                        // IndexOutOfRangeException, which nothing in this method catches.
                        rv = dv[0][this.FIELD_UPGRADEPROGRAMNAME].ToString();
                        dv = null;
                    }
                }
            }
            return rv;
        }

        //**********************************************************
        // RunUpgradeProgram -
        // Runs the Upgrade Program as set in the update.ini file.
        // Normally, the Upgrade Program will start with the
        // .UPG file extension, which will run the downloaded
        // file and show a dialog of "are you sure you want to run
        // this downloaded file?" to the user.
        // The upgrade program downloads the new installation files
        // and loads the calling program so that the user can
        // continue his/her session.
        // The calling programs runs the installer when it
        // shuts down.
        // So, the RunUpgradeProgram function runs the Upgrade
        // program and waits for the completion of the file
        // download and program launch.
        //**********************************************************
        public bool RunUpgradeProgram ()
        {
            try
            {
                bool rv = false;
                rv = loadConfigFile();	//	Loads any data sets from the XML definition file.
                if (rv)
                {
                    if (this.dataSet != null)
                    {
                        if (this.dataSet.Tables[this.TABLE_NAME_UPDATECONFIG] != null)
                        {
                            DataView dv = new DataView(this.dataSet.Tables[this.TABLE_NAME_UPDATECONFIG], "", "", DataViewRowState.CurrentRows);
                            // Same first-row rule as getUpgradeProgramFileName; here an empty
                            // table throws into the catch below, which returns false.
                            string upgradeProgramName = dv[0][this.FIELD_UPGRADEPROGRAMNAME].ToString();
 
                            // Launch the upgrade program.
                            // The upgrade program launches the .NET networking software needed to 
                            // download the latest version on the easySuite patch servers.
                            Process process     = new Process();
                            // The configured name is appended straight to the base directory, so
                            // update.ini names the program relative to the running program's
                            // folder.
                            process.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + upgradeProgramName;
                            process.StartInfo.Arguments = "";
                            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                            process.Start();
                            // Blocks the calling thread until the started process exits; if called
                            // from the UI thread the window does not repaint or respond meanwhile,
                            // and no progress is reported.
                            process.WaitForExit();
                            rv = true;
                        }
                    }
                }
                return rv;
            }
            catch (System.Exception ex)
            {   
                errorLogger.LogError(MODULENAME, "RunUpgradeProgram()", ex.Message, ex.StackTrace, ex);
                // The exception text is appended to any earlier errorMessage rather than replacing
                // it, so messages from several failures accumulate.
                errorMessage    = errorMessage + Environment.NewLine + ex.Message;
                return false;
            }
        }

        //**********************************************************
        // isEligibleForUpdate -
        // Determines if the user is currently eligible for downloading
        // a version update, such as from version 5.0 to 5.1.  If
        // the user's service agreement has expired they will not be
        // available to download the latest update.  This function
        // determines if the users' service agrement has expired.
        // If not, they are eligible to update.
        //**********************************************************
        public bool isEligibleForUpdate ()
        {
            bool rv = false;
            // Starts at the never-activated value, so a tier that needs a date fails unless
            // getDaysSinceActivation returns a smaller count.
            int daysSinceActivation = neverActivated;

            // Refreshes the key, package and date fields first; its return value is always true
            // and is not checked here.
            setServiceAgreementInfo(); 
            // A package string that is not an integer throws FormatException out of
            // getServiceAgreementType, and nothing in this method catches it.
            switch (getServiceAgreementType())
            {
                case ServiceAgreementType.None: 
                    rv = false; 
                    break;
                case ServiceAgreementType.Bronze: 
                    daysSinceActivation = getDaysSinceActivation();
                    // Bronze allows up to 366 days, inclusive: activation 300 days ago gives true,
                    // 367 days ago gives false, and no stored date gives 999999 and false.
                    if (daysSinceActivation <= 366) { rv = true; } 
                    break;
                case ServiceAgreementType.Silver: 
                    daysSinceActivation = getDaysSinceActivation();
                    // Silver allows up to 731 days, inclusive; for example 700 days gives true and
                    // 800 days gives false.
                    if (daysSinceActivation <= 731) { rv = true; } 
                    break;
                case ServiceAgreementType.Gold: 
                    // Gold is eligible without any check of the activation date.
                    rv = true; 
                    break;
                default: 
                    // Reached by package numbers with no enum member, such as 7, which Enum.Parse
                    // accepts as a numeric value; these are treated as ineligible.
                    rv = false; 
                    break;
            }

            return rv;
        }

        //**********************************************************
        // isEligibleForUpgrade -
        // Determines if the user is currently eligible for downloading
        // an edition upgrade, such as from Basic edition to Standard edition.
        // If the user's service agreement has expired they will not be
        // available to download the latest edition upgrade.  This function
        // determines if the users' service agrement has expired.
        // If not, they are eligible to upgrade.
        //**********************************************************
        public bool isEligibleForUpgrade ()
        {
            // Applies the same tiers and day limits as isEligibleForUpdate, case for case, so a
            // change to a limit has to be made in both methods to keep their answers in agreement.
            bool rv = false;
            int daysSinceActivation = neverActivated;

            // Loads the agreement fields fresh from whichever license source isUpgradeNeeded
            // selects, just as isEligibleForUpdate does.
            setServiceAgreementInfo(); 
            switch (getServiceAgreementType())
            {
                case ServiceAgreementType.None: 
                    rv = false; 
                    break;
                case ServiceAgreementType.Bronze: 
                    daysSinceActivation = getDaysSinceActivation();
                    // Bronze: eligible up to and including day 366 after activation.
                    if (daysSinceActivation <= 366) { rv = true; } 
                    break;
                case ServiceAgreementType.Silver: 
                    daysSinceActivation = getDaysSinceActivation();
                    // Silver: eligible up to and including day 731 after activation.
                    if (daysSinceActivation <= 731) { rv = true; } 
                    break;
                case ServiceAgreementType.Gold: 
                    // Gold: eligible whatever the activation date.
                    rv = true; 
                    break;
                default: 
                    rv = false; 
                    break;
            }

            return rv;
        }

        //**********************************************************
        // setServiceAgreementInfo -
        // Retrieves the service agreement information from the
        // appropriate files and sets it internally.
        // Version 2.x keps the service agreement info in the
        // easythreads.ini file.
        // Version 5.x keeps the service agreement info in the
        // easyorganizersuite.ini file.
        //**********************************************************
        public bool setServiceAgreementInfo ()
        {
            bool rv = false;

            // isUpgradeNeeded also loads v2DataSet, which loadVersion2LicenseFile needs to locate
            // the legacy license file, so this check has to stay ahead of that call.
            if (isUpgradeNeeded())
            {
                // The load result is overwritten at the end of the method; the table check below
                // is what decides whether the three fields change.
                rv = loadVersion2LicenseFile();
                if(this.v2LicenseDataSet != null)
                {
                    // The legacy license table exists only if the legacy license file was found
                    // and parsed.
                    if(this.v2LicenseDataSet.Tables[this.TABLE_NAME_V2LICENSEFILE] != null)
                    {
                        DataView dv = new DataView(this.v2LicenseDataSet.Tables[this.TABLE_NAME_V2LICENSEFILE], "", "", DataViewRowState.CurrentRows);
                        // Key, package and activation date come from the first row of the legacy
                        // license table.
                        this.serviceAgreementActivationKey = dv[0][this.FIELD_SERVICEAGREEMENTKEY].ToString();
                        this.serviceAgreementActivationPackage = dv[0][this.FIELD_SERVICEAGREEMENTPACKAGE].ToString();
                        this.serviceAgreementActivationDate = dv[0][this.FIELD_SERVICEAGREEMENTACTIVATIONDATE].ToString(); 
                    }
                }
            }
            else
            {
                // Overridable hook called before the current license lookup; the base
                // implementation does nothing, so a derived class can reset its own state here.
                this.InitializeVariables();
                Licenses licenses       = new Licenses();
                // Current license row for this module; when there is none, the three fields keep
                // their earlier values.
                DataRow licenseDR       = licenses.Find(this.currentModuleID);
                if(licenseDR != null)
                {
                    this.serviceAgreementActivationKey  = licenseDR[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString();
                    this.serviceAgreementActivationPackage  = licenseDR[licenses.FIELD_LICENSESERVICEAGREEMENTPACKAGE].ToString();
                    this.serviceAgreementActivationDate = licenseDR[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].ToString();
                }
                licenseDR               = null;
                licenses                = null;
            }
            // Always reports true, whichever source was used and even when no row was found.
            rv                          = true;
            return rv;
        }

        //**********************************************************
        // getServiceAgreementType -
        // Checks what package the user purchased.
        //**********************************************************
        public ServiceAgreementType getServiceAgreementType ()
        {
            int iPackage    = 0;
            // An empty package string maps to 0, which is ServiceAgreementType.None.
            if (this.serviceAgreementActivationPackage != "")
            {
                // Throws FormatException for text such as Gold; only digit strings map to a tier.
                iPackage        = Convert.ToInt32(this.serviceAgreementActivationPackage);
            }
            // Enum.Parse on the numeric text: 2 gives Silver, and a number with no member, such as
            // 9, still parses to an unnamed value that the eligibility switches send to their
            // default case.
            ServiceAgreementType serviceType = (ServiceAgreementType) Enum.Parse(typeof(ServiceAgreementType), iPackage.ToString());
            return serviceType;
        }

        //**********************************************************
        // getDaysSinceActivation -
        // The date of when the user purchased the service 
        // agreement.
        //**********************************************************
        public int getDaysSinceActivation ()
        {
            int daysSinceActivation = neverActivated;
            // No stored date yields neverActivated, which fails every day-limited tier.
            if (this.serviceAgreementActivationDate != "")
            {
                // The date is split on slashes and read as month, day, year: part 0 is the month,
                // part 1 the day and part 2 the year. Fewer than three parts throws
                // IndexOutOfRangeException and non-numeric parts throw FormatException; neither is
                // caught here.
                string[] date       = this.serviceAgreementActivationDate.Split(this.charSlashDelimiter);
                // An impossible date, such as month 13 or day 32, makes the DateTime constructor
                // throw ArgumentOutOfRangeException.
                DateTime dateA      = new DateTime( Convert.ToInt32(date[2]), Convert.ToInt32(date[0]), Convert.ToInt32(date[1])); 
                TimeSpan span       = DateTime.Now.Subtract( dateA );	//	Time span since installed.
                // Days counts whole days only, so an activation 36 hours ago gives 1; a date in
                // the future gives a negative count, which passes the Bronze and Silver limits.
                daysSinceActivation = span.Days;
            }
            return daysSinceActivation;
        }

        //**********************************************************
        // isUpgradeNeeded -
        // Assumes that a version 2.x upgrade is needed unless
        // we are able to find the version 2.x folder for user
        // data.
        // This function is only needed for the auto update feature
        // to decide if it needs to look for an upgrade 
        // definition fle.
        //**********************************************************
        public bool isUpgradeNeeded ()
        {
            bool rv = false;
            // loadVersion2ConfigFile always returns true, so this branch always runs; whether
            // legacy data was actually found is decided by the table check.
            bool loaded = loadVersion2ConfigFile();
            if (loaded)
            {
                bool v2FileExists   = false; 
                if(this.v2DataSet != null)
                {
                    // With no legacy configuration there are no tables, the flag stays false and
                    // the method returns false, meaning no legacy upgrade is needed.
                    if(this.v2DataSet.Tables.Count > 0)
                    {
                        if(this.v2DataSet.Tables[this.TABLE_NAME_V2SYSTEMFILE] != null)
                        {
                            v2FileExists = true; 
                        }
                    }
                }
                if (v2FileExists)
                {
                    DataView dv = new DataView(this.v2DataSet.Tables[this.TABLE_NAME_V2SYSTEMFILE], "", "", DataViewRowState.CurrentRows);
                    // The legacy program name, with (TM) removed, is searched for inside the
                    // legacy user data path.
                    string programName  = dv[0][this.FIELD_PROGRAMNAME].ToString().Replace("(TM)", "");

                    //  Determine which path to the files user data exists.  Must change the
                    //      C:\ to the appropriate drive letter first.
                    string user_database_directory  = dv[0][this.FIELD_DIRECTORY_USERDATA].ToString();
                    string directory_userdata     = "";
                    // The search is case-insensitive by upper-casing both sides. An empty program
                    // name gives index 0, so the derived path becomes the fixed new folder name
                    // alone.
                    int index                       = user_database_directory.ToUpper().IndexOf(programName.ToUpper());

                    if (index >= 0)
                    {
                        // The path is cut where the program name starts and the fixed new folder
                        // name is added. Example: user data path D:/Apps/OldName/Data/ with
                        // program name OldName gives D:/Apps/ followed by the new folder name.
                        directory_userdata      = user_database_directory.Substring(0, index) + "EASYORGANIZERSUITE/";
                    }

                    if (directory_userdata != "")
                    {
                        // An existing new user data folder means the data has already moved and no
                        // upgrade is needed; an absent one means an upgrade is needed.
                        if (this.IsExistingDirectory(directory_userdata))
                        {
                            rv = false;
                        }
                        else
                        {
                            rv = true;
                        }
                    }
                    else
                    {
                        // When the program name does not occur in the path, no new path can be
                        // derived and the method reports that an upgrade is needed.
                        rv = true;
                    }
                }
            }
            return rv;
        }

        //**********************************************************
        // isUpdateAvailable -
        // Checks the patches servers at easySuite to see if an
        // update is needed.  An upgrade is NOT needed if the user
        // is currently using the latest product version.
        //**********************************************************
        public bool isUpdateAvailable ()
        {
            bool rv = false;
            // Contacts the server; false covers an empty reply, malformed XML, any exception and a
            // nonzero error code from the server.
            bool connected = UpdateViaInternet();
            if (connected)
            {
                // On success the answer is the updateneeded flag from the reply, or its earlier
                // value if the reply left that element out.
                rv = isUpdateNeeded;
            }
            else
            {
                // A failed check returns false just as no update would, so callers tell the two
                // apart through hasProblem.
                this.hasProblem = true;
            }
            return rv;
        }

        //**********************************************************
        // purchase -
        // Takes the user to a web browser to purchase a service
        // agreement.
        //**********************************************************
        public void purchase ()
        {
            Config_System config_System = new Config_System();
            // The load result is not checked; the address is read whatever the outcome of the
            // load.
            bool loadConfig             = config_System.Load();                

            // Hands the configured address to Process.Start, which passes it to the shell to open.
            Process.Start(config_System.Website_PurchaseServiceAgreement);
            config_System               = null;
        }

        //**********************************************************
        // GetWebsite_DownloadUpgrade
        // This retrives the web address, or URL, of the easySuite
        // website where the user could download upgrades.
        //**********************************************************
        public string GetWebsite_DownloadUpgrade()
        {
            string sql      = "";
            Config_System config_system = new Config_System();
            // Each call builds and loads a fresh Config_System, so the value reflects the
            // configuration as stored at the moment of the call; the load result is ignored.
            bool bConfigSystem              = config_system.Load();

            sql             = config_system.Website_DownloadUpgrade;
            config_system   = null;
            return sql;
        }

        //**********************************************************
        // GetProgramName
        // Retrieves the name of the program from the configuration.
        //**********************************************************
        public string GetProgramName()
        {
            string sql      = "";
            Config_System config_system = new Config_System();
            // Same fresh load per call as the other configuration getters; the configured program
            // name is returned as stored.
            bool bConfigSystem              = config_system.Load();

            sql             = config_system.ProgramName;
            config_system   = null;
            return sql;
        }

        //**********************************************************
        // GetWebsite_CheckForUpdates
        // This retrives the web address, or URL, of the easySuite
        // website where the user could check for updates.
        //**********************************************************
        public string GetWebsite_CheckForUpdates()
        {
            string sql      = "";
            Config_System config_system = new Config_System();
            bool bConfigSystem              = config_system.Load();

            // Supplies the base address to which GetQueryString appends the query pairs.
            sql             = config_system.Website_CheckForUpdates;
            config_system   = null;
            return sql;
        }

        //**********************************************************
        // setDelimiters -
        //**********************************************************
        public void setDelimiters ()
        {
            // Rebuilds all three arrays from the current delimiter strings, replacing any earlier
            // arrays.
            this.charDashDelimiter      = this.dashDelimiter.ToCharArray();
            this.charSpecialDelimiter   = this.specialDelimiter.ToCharArray(); 
            this.charSlashDelimiter     = this.slashDelimiter.ToCharArray();
        }

        //**********************************************************
        // loadVersion2ConfigFile - Loads the configuration file for
        // the version 2.x program into the v2DataSet for future
        // use and analysis of the xml file settings.
        //**********************************************************
        public bool loadVersion2ConfigFile ()
        {
            bool rv = false;
            if (!this.v2ConfigLoaded)
            {
                // The legacy configuration is looked for at a fixed path in the root of the C
                // drive, not relative to any configured folder.
                string base_directory           = "C:\\";
                string file_name_ini            = "easythreads.ini";

                // Read with the encrypted flag set; an empty result leaves v2DataSet without
                // tables, which the callers read as no legacy installation.
                string fileText                 = this.OpenFile(base_directory + file_name_ini, true);
                if (fileText != "")
                {
                    XmlDocument XMLDoc          = new XmlDocument();
                    // Invalid XML throws here and is not caught in this method; the loaded flag
                    // then stays false, so the next call reads the file again.
                    XMLDoc.LoadXml(fileText);
                    XmlNodeReader xmlReader     = new XmlNodeReader(XMLDoc);
                    // ReadXml infers tables and columns from the element names, which is how the
                    // legacy table and column names above are found.
                    this.v2DataSet.ReadXml(xmlReader);
                    // AcceptChanges marks the loaded rows as unchanged; they still appear in the
                    // CurrentRows views the readers build.
                    this.v2DataSet.AcceptChanges();
                    XMLDoc                      = null;
                    xmlReader                   = null;
                }
                // Set even when the file gave no text, so this instance does not look for an
                // absent legacy file again.
                this.v2ConfigLoaded             = true;
            }
            // Always true; callers check for the tables themselves.
            rv                                  = true;
            return rv;
        }

        //**********************************************************
        // loadVersion2LicenseFile - Loads the configuration file
        // that contains the license settings for the version 2.x
        // program into the licenseDataSet for future
        // use and analysis of the xml file settings.
        //**********************************************************
        public bool loadVersion2LicenseFile ()
        {
            bool rv = false;
            if (!this.v2LicenseLoaded)
            {
                // Needs the legacy configuration already loaded. Without its table the flag is
                // left unset, so a later call made after loadVersion2ConfigFile can still load the
                // license.
                if (this.v2DataSet.Tables[this.TABLE_NAME_V2SYSTEMFILE] != null)
                {
                    DataView dv                 = new DataView(this.v2DataSet.Tables[this.TABLE_NAME_V2SYSTEMFILE], "", "", DataViewRowState.CurrentRows);
                    // The license file path is the user data folder and the license file name from
                    // the first row, joined with no separator added.
                    string user_directory       = dv[0][this.FIELD_DIRECTORY_USERDATA].ToString();
                    string user_license_file    = dv[0][this.FIELD_FILE_USERLICENSE].ToString();

                    // Read with decryption, like the legacy configuration file.
                    string fileText             = this.OpenFile(user_directory + user_license_file, true);
                    if (fileText != "")
                    {
                        XmlDocument XMLDoc          = new XmlDocument();
                        XMLDoc.LoadXml(fileText);
                        XmlNodeReader xmlReader     = new XmlNodeReader(XMLDoc);
                        if (this.v2LicenseDataSet != null)
                        {
                            // Rows are merged into v2LicenseDataSet, whose license table
                            // setServiceAgreementInfo then reads.
                            this.v2LicenseDataSet.ReadXml(xmlReader);
                            this.v2LicenseDataSet.AcceptChanges(); 
                        }
                        XMLDoc                      = null;
                        xmlReader                   = null;
                    }
                    // Set once the path was known, whether or not the file produced any text.
                    this.v2LicenseLoaded    = true;
                }
            }
            rv                          = true;
            return rv;
        }

        //**********************************************************
        // loadConfigFile - Loads the configuration files (update.ini
        // and update_sp.ini) into the dataSet for future use and
        // analysis of the xml file settings.
        //**********************************************************
        public bool loadConfigFile ()
        {
            bool rv = false;
            if (!this.configLoaded)
            {
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                string fileName     = this.updateConfigFileName;
                // Read as plain, unencrypted text from the running program's folder.
                string fileText     = this.OpenFile(baseDirectory + "\\" + fileName, false);
                // The service pack file is read only when update.ini gave text, and its text is
                // appended as it is. LoadXml accepts one root element, so the combined text parses
                // only when the second part adds no second root, as when it reads as an empty
                // string.
                if (fileText != "")
                {
                    fileName        = this.updateSPConfigFileName;
                    fileText        += this.OpenFile(baseDirectory + "\\" + fileName, false);
                }
                if (fileText != "")
                {
                    XmlDocument XMLDoc          = new XmlDocument();
                    // A parse failure throws out of this method before the flag is set, so the
                    // next call reads both files again.
                    XMLDoc.LoadXml(fileText);
                    XmlNodeReader xmlReader     = new XmlNodeReader(XMLDoc);
                    if(this.dataSet != null)
                    {
                        // ReadXml adds the tables and rows to dataSet; each step method later
                        // finds its list by the element name used as table name.
                        this.dataSet.ReadXml(xmlReader);
                        this.dataSet.AcceptChanges();
                    }
                    XMLDoc                      = null;
                    xmlReader                   = null;
                }
                // Set even when both files were empty, so later calls do not retry and every step
                // then sees no tables and reports success.
                this.configLoaded               = true;
            }
            // Always true, so callers that test the result always go on to their own table checks.
            rv                                  = true;
            return rv;
        }

        //**********************************************************
        // OpenFile -
        //**********************************************************
        public string OpenFile (string filePath, bool encrypted)
        {
            FileFunctions fileFunctions = new FileFunctions();
            // Delegates to FileFunctions with the caller's encryption flag and true as third
            // argument; callers treat an empty string as no content.
            string rv = fileFunctions.OpenFile(filePath, encrypted, true);
            fileFunctions = null;
            return rv;
        }

        //**********************************************************
        // SaveFile -
        //**********************************************************
        public bool SaveFile (string filePath, string xmlText, bool encrypted)
        {
            FileFunctions fileFunctions = new FileFunctions();
            // Delegates the write to FileFunctions and returns its result unchanged.
            bool rv = fileFunctions.SaveFile(filePath, xmlText, encrypted);
            fileFunctions = null;
            return rv;
        }

        //**********************************************************
        // getFileNamesIndex -
        //**********************************************************
        private int getFileNamesIndex(string name)
        {
            int index = 0;
            FileNames fileNames = new FileNames();
            DataTable dt        = fileNames.Load();
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i][fileNames.FIELD_FILENAMENAME].ToString() == name)
                    {
                        index = i; 
                        break;
                    }
                }
            }
            dt = null;
            fileNames = null;
            return index;
        }

        //**********************************************************
        // getFileNameFromPath -
        //**********************************************************
        private string getFileNameFromPath(string filePath)
        {
            string rv = "";
            int index = filePath.LastIndexOf("/");
            if (index == -1)
            {
                index = filePath.LastIndexOf("\\");
            }
            if (index != -1)
            {
                rv = filePath.Substring(index);
            }
            return rv;
        }

        //**********************************************************
        // BackupUserDataFiles -
        // QA19838 - This quite possibly may be the answer to all
        // user data loss claims.
        //**********************************************************
        public bool BackupUserDataFiles ()
        {
            bool rv = false;
            Config_System config_System = new Config_System();
            // The configuration load result is overwritten by the backup result on the next line.
            rv                  = config_System.Load();
            // Only the configured user database file is backed up by this method.
            rv                  = BackupUserDataFile(config_System.File_UserDB);
            config_System       = null;
            return rv;
        }

        //**********************************************************
        // BackupUserDataFile -
        // QA19838 - This quite possibly may be the answer to all
        // user data loss claims.
        //**********************************************************
        public bool BackupUserDataFile (string fileName)
        {
            bool rv = false;
            // User data folder followed by the data subfolder name, both from the system
            // configuration.
            string userDataDirectory = getUserDataDirectory();
            // A configured but absent source folder ends the backup with false; an empty
            // configured value skips this check and carries on.
            if (userDataDirectory != "")
            {
                if (!this.IsExistingDirectory(userDataDirectory))
                {
                    return false;
                }
            }

            // The backup target comes from the user's preferences; an empty value leaves the
            // result false and nothing is copied.
            string autoBackupDirectory  = this.GetAutoBackupDirectory();
            errorLogger.LogInfo(MODULENAME, "BackupUserDataFile()", "autoBackupDirectory = " + autoBackupDirectory, "");
            if (autoBackupDirectory != "")
            {
                // An absent backup folder is created first; if creation throws, the error is
                // logged and the backup is abandoned with false.
                if (!this.IsExistingDirectory(autoBackupDirectory))
                {
                    errorLogger.LogInfo(MODULENAME, "BackupUserDataFile()", "autoBackupDirectory (" + autoBackupDirectory + ") DOES NOT exist", "");
                    try
                    {
                        DirectoryInfo directoryInfo = this.CreateDirectory(autoBackupDirectory);
                    }
                    catch (System.Exception ex) 
                    {
                        errorLogger.LogError(MODULENAME, "BackupUserDataFile()", ex.Message + Environment.NewLine + "autoBackupDirectory = " + autoBackupDirectory, ex.StackTrace, ex);
                        return false;
                    }
                }
            }

            if (autoBackupDirectory != "")
            {
                // Checked again because creation may not have produced the folder; if it still
                // does not exist the result is false.
                if (this.IsExistingDirectory(autoBackupDirectory))
                {
                    errorLogger.LogInfo(MODULENAME, "BackupUserDataFile()", "autoBackupDirectory (" + autoBackupDirectory + ") exists", "");
                    // Copies the file without overwriting an existing target; the copy result
                    // becomes the method's result.
                    rv = this.CopyTo(userDataDirectory + "\\", autoBackupDirectory + "\\", fileName);
                }
                else
                {
                    rv = false;
                }
            }
            return rv;
        }

        //**********************************************************
        // UpdateSystemDirectories -
        //**********************************************************
        public bool UpdateSystemDirectories()
        {
            bool rv = false;
            // Each step method loads the update configuration itself; after the first load in this
            // instance, the call returns at once.
            rv              = loadConfigFile();	//	Loads any data sets from the XML definition file.
            if (rv)
            {
                // With no SYSTEMDIRECTORY table rv stays true, so having no folders to create
                // counts as success.
                if (this.dataSet.Tables[this.TABLE_NAME_SYSTEMDIRECTORY] != null)
                {
                    DataView dv         = new DataView(this.dataSet.Tables[this.TABLE_NAME_SYSTEMDIRECTORY], "", "", DataViewRowState.CurrentRows);
                    for (int i = 0; i < dv.Count; i++)
                    {
                        // Once one folder fails the remaining rows are skipped: with rows A, B and
                        // C and B failing, C is never attempted and the method returns false.
                        if (rv)
                        {
                            rv = UpdateSystemDirectory(dv[i][this.FIELD_DIRECTORYNAME].ToString());
                        }
                    }
                    dv          = null;
                }
            }
            return rv;
        }

        //**********************************************************
        // UpdateSystemDirectory -
        //**********************************************************
        public bool UpdateSystemDirectory(string directoryName)
        {
            bool rv = false;
            //  The updates should always be from the app running location directory.
            string appDirectory         = AppDomain.CurrentDomain.BaseDirectory + "\\" + this.DIRECTORY_SYSTEMFILES;
            // New folders are created under the configured program directory, joined with a
            // backslash.
            string programDirectory     = this.GetProgramDirectory();
            // An existing folder counts as success; otherwise success means CreateDirectory
            // returned a DirectoryInfo rather than null.
            if (!this.IsExistingDirectory(programDirectory + "\\" + directoryName))
            {
                DirectoryInfo directoryInfo = this.CreateDirectory(programDirectory + "\\" + directoryName);
                if (directoryInfo != null)
                {
                    rv = true;
                }
                else
                {
                    rv = false;
                }
            }
            else
            {
                rv = true;
            }
            return rv;
        }

        //**********************************************************
        // UpdateSystemFiles -
        //**********************************************************
        public bool UpdateSystemFiles()
        {
            bool rv             = false;
            // Prefix of every status line shown while this step runs.
            string stSillyText  = "Please wait while your system files are being updated ... ";
            rv                  = loadConfigFile();	//	Loads any data sets from the XML definition file.
            if (rv)
            {
                if (this.dataSet != null)
                {
                    if (this.dataSet.Tables[this.TABLE_NAME_SYSTEMFILE] != null)
                    {
                        DataView dv         = new DataView(this.dataSet.Tables[this.TABLE_NAME_SYSTEMFILE], "", "", DataViewRowState.CurrentRows);
                        string fileName     = "";
                        for (int i = 0; i < dv.Count; i++)
                        {
                            // After the first failed copy the rest of the list is skipped, though
                            // the loop itself still runs to the end.
                            if (rv)
                            {
                                // ReadXml already decodes entities, so this only affects names
                                // written double-escaped, as "&amp;amp;", in the file.
                                fileName    = dv[i][this.FIELD_FILENAME].ToString().Replace("&amp;", "&"); 

                                // Shows a running count such as 3 of 10 together with the file
                                // name being copied.
                                this.UpdateCurrentProcess(stSillyText + "\n" + 
                                    "Updating system files ... " + "\n" + 
                                    (i+1) + " of " + dv.Count + " ... " + "\n" + 
                                    fileName + " ... ");
                                // The result of the last attempted copy becomes the method's
                                // result.
                                rv  = this.UpdateSystemFile(fileName);
                            }
                        }
                        dv          = null;
                    }
                }
            }
            // The finished message is shown even when a copy failed or nothing was loaded.
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished updating system files ... ");
            return rv;
        }

        //**********************************************************
        // UpdateSystemFile -
        //**********************************************************
        public bool UpdateSystemFile(string fileName)
        {
            bool rv = false;
            //  The updates should always be from the app running location directory.
            string appDirectory         = AppDomain.CurrentDomain.BaseDirectory + "\\" + this.DIRECTORY_SYSTEMFILES;
            string programDirectory     = this.GetProgramDirectory();
            // The source is the systemfiles subfolder of the running program's folder; a file not
            // present there gives false without any logging, which stops UpdateSystemFiles at that
            // row.
            if (this.IsExistingFile(appDirectory + "\\" + fileName))
            {
                bool deleteExistingTargetFile = true;
                // Overwrites any existing copy of the file in the program directory.
                rv = this.CopyTo(appDirectory + "\\", programDirectory + "\\", fileName, deleteExistingTargetFile);
            }
            return rv;
        }

        //**********************************************************
        // UpdateSystemFile -
        //**********************************************************
        public bool UpdateSystemFile(string fileName, int moduleID)
        {
            bool rv = false;
            //  The updates should always be from the app running location directory.
            string appDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string programDirectory     = this.GetProgramDirectory();
            // The module's subfolder name, or an empty string when the module is unknown or its
            // folder does not exist under the program directory; with an empty string no copy is
            // made.
            string moduleProgramDirectory        = GetModuleProgramDirectory(moduleID);
            if (moduleProgramDirectory != "")
            {
                bool deleteExistingTargetFile = true;
                // Unlike the one-argument overload, the source is the running program's folder
                // itself rather than its systemfiles subfolder, and the target is the module's own
                // folder.
                rv = this.CopyTo(appDirectory, programDirectory + moduleProgramDirectory, fileName, deleteExistingTargetFile);
            }
            rv = true;
            return rv;
        }
        //**********************************************************
        // UpdateSystemDataFiles -
        //**********************************************************
        public bool UpdateSystemDataFiles()
        {
            bool rv = false;
            rv              = loadConfigFile();	//	Loads any data sets from the XML definition file.
            if (rv)
            {
                if (this.dataSet.Tables[this.TABLE_NAME_SYSTEMDATAFILE] != null)
                {
                    DataView dv         = new DataView(this.dataSet.Tables[this.TABLE_NAME_SYSTEMDATAFILE], "", "", DataViewRowState.CurrentRows);
                    string fileName     = "";
                    // Each row is copied into the program's data folder, then its per-user
                    // virtualized copy is deleted; both steps stop once rv turns false, so a
                    // failure at row 2 skips row 2's delete and every later row.
                    for (int i = 0; i < dv.Count; i++)
                    {
                        // Same decoding of double-escaped "&amp;" as in UpdateSystemFiles.
                        fileName        = dv[i][this.FIELD_FILENAME].ToString().Replace("&amp;", "&");
                        if (rv)
                        {
                            rv = this.UpdateSystemDataFile(fileName);
                        }
                        if (rv)
                        {
                            // Under Windows file virtualization a virtualized process reads the
                            // VirtualStore copy in place of the program folder's file, so that
                            // copy is removed after each successful copy.
                            rv = this.DeleteSystemDataFileFromAppData(fileName);
                        }
                    }
                    dv          = null;
                }
            }
            return rv;
        }

        //**********************************************************
        // UpdateSystemDataFile -
        //**********************************************************
        public bool UpdateSystemDataFile(string fileName)
        {
            bool rv = false;
            //  The updates should always be from the app running location directory.
            string appDirectory         = AppDomain.CurrentDomain.BaseDirectory + "\\" + this.DIRECTORY_SYSTEMFILES;
            string programDirectory     = this.GetProgramDirectory();
            // Copies from the systemfiles subfolder into the data subfolder under the program
            // directory, without overwriting an existing target file.
            rv = this.CopyTo(appDirectory + "\\", programDirectory + "\\" + this.dataFileDirectory + "\\", fileName);
            return rv;
        }

        //**********************************************************
        // UpdateSystemImageFiles -
        //**********************************************************
        public bool UpdateSystemImageFiles()
        {
            bool rv = false;
            rv              = loadConfigFile();	//	Loads any data sets from the XML definition file.
            if (rv)
            {
                if (this.dataSet.Tables[this.TABLE_NAME_SYSTEMIMAGEFILE] != null)
                {
                    DataView dv         = new DataView(this.dataSet.Tables[this.TABLE_NAME_SYSTEMIMAGEFILE], "", "", DataViewRowState.CurrentRows);
                    // Stops at the first failed image copy, like the other file lists.
                    for (int i = 0; i < dv.Count; i++)
                    {
                        if (rv)
                        {
                            // Unlike system and data file names, image file names are used without
                            // the "&amp;" decoding step.
                            rv = this.UpdateSystemImageFile(dv[i][this.FIELD_FILENAME].ToString());
                        }
                    }
                    dv          = null;
                }
            }
            return rv;
        }

        //**********************************************************
        // UpdateSystemImageFile -
        //**********************************************************
        public bool UpdateSystemImageFile(string fileName)
        {
            bool rv = false;
            //  The updates should always be from the app running location directory.
            string appDirectory         = AppDomain.CurrentDomain.BaseDirectory + "\\" + DIRECTORY_SYSTEMIMAGEFILES;
            string programDirectory     = this.GetProgramDirectory();
            // Copies from the systemimagefiles subfolder into the images subfolder under the
            // program directory, without overwriting an existing file.
            rv = this.CopyTo(appDirectory + "\\", programDirectory + "\\" + this.imagesFileDirectory + "\\", fileName);
            return rv;
        }

        //**********************************************************
        // DeleteSystemFiles -
        //**********************************************************
        public bool DeleteSystemFiles()
        {
            bool rv = false;
            string stSillyText  = "Please wait while your unused system files are being deleted ... ";
            rv                  = loadConfigFile();	//	Loads any data sets from the XML definition file.
            if (rv)
            {
                if (this.dataSet != null)
                {
                    if (this.dataSet.Tables[this.TABLE_NAME_DELETESYSTEMFILE] != null)
                    {
                        // Each listed name is deleted from the program directory; unlike
                        // UpdateSystemFiles, these names are used without the &amp; decoding step.
                        DataView dv         = new DataView(this.dataSet.Tables[this.TABLE_NAME_DELETESYSTEMFILE], "", "", DataViewRowState.CurrentRows);
                        for (int i = 0; i < dv.Count; i++)
                        {
                            // The first failed delete skips all later rows and becomes the
                            // method's result.
                            if (rv)
                            {
                                this.UpdateCurrentProcess(stSillyText + "\n" + 
                                    "Deleting unused system files ... " + "\n" + 
                                    (i+1) + " of " + dv.Count + " ... " + "\n" + 
                                    dv[i][this.FIELD_FILENAME].ToString() + " ... ");
                                rv = this.DeleteSystemFile(dv[i][this.FIELD_FILENAME].ToString()); 
                            }
                        }
                        dv          = null;
                    }
                }
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished deleting unused system files ... ");
            return rv;
        }

        //**********************************************************
        // DeleteSystemFile -
        //**********************************************************
        public bool DeleteSystemFile(string fileName)
        {
            bool rv = false;
            string programDirectory     = this.GetProgramDirectory();
            FileFunctions fileFunctions = new FileFunctions();
            // The name is joined under the program directory with a backslash; DeleteFile logs any
            // exception and returns false for it.
            rv = this.DeleteFile(programDirectory + "\\" + fileName);
            fileFunctions = null;
            return rv;
        }


        //**********************************************************
        // DeleteSystemDataFileFromAppData -
        // Deletes the virtualized copy of a system data file
        // from the user's path of:
        //   AppData\Local\VirtualStore\Program Files\programName\data
        //**********************************************************
        public bool DeleteSystemDataFileFromAppData(string fileName)
        {
            bool rv                 = false;
            // Drops the first three characters of the program directory. Example: C:\Program
            // Files\App\ becomes Program Files\App\; a directory shorter than three characters
            // throws ArgumentOutOfRangeException.
            string driveAndFolder   = this.GetProgramDirectory().Substring(3);
            string dataDirectory    = this.GetDataDirectory();
            // Example: program directory C:\Program Files\App\ and data folder data give the local
            // application data folder followed by \VirtualStore\Program Files\App\data.
            string programDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData)
                + "\\VirtualStore\\" + driveAndFolder + dataDirectory;
            rv = this.DeleteFile(programDirectory + "\\" + fileName);
            return rv;
        }

        //**********************************************************
        // Once we know the fileTypeID (whether it's a database or
        //      a preference file, we can run the following functions
        //      that will make the appropriate changes.
        //**********************************************************
        public string UpdateUserDataFile(string fileText, int fileTypeID)
        {
            string rv           = "";
            // loadConfigFile always returns true, so the text is always passed on to the
            // converter.
            bool loaded         = loadConfigFile();	//	Loads any data sets from the XML definition file.
            if (loaded)
            {
                rv              = fileText;
                //	Databases.
                UserDataConvertManager userDataConvert  = new UserDataConvertManager(currentModuleID);
                // The integer type ID is turned into the converter's FileType through its number;
                // an ID with no member still parses as a bare numeric value.
                UserDataConvertManager.FileType FILETYPE = (UserDataConvertManager.FileType) Enum.Parse(typeof(UserDataConvertManager.FileType), fileTypeID.ToString());
                // Renames run first, then additions, then removals, each working on the text
                // produced by the step before it.
                rv  = userDataConvert.ReplaceFieldNames(FILETYPE, rv);
                rv  = userDataConvert.AddFields(FILETYPE, rv);
                rv  = userDataConvert.RemoveFields(FILETYPE, rv);
                userDataConvert      = null;
            }
            return rv;
        }

        //**********************************************************
        // UpdateUserDataFiles -
        //**********************************************************
        public bool UpdateUserDataFiles()
        {
            bool rv = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            rv              = loadConfigFile();	//	Loads any data sets from the XML definition file.
            if (rv)
            {
                // Measured before any schema change runs, so it reflects whether the row number
                // columns were present before this update began.
                bool shouldAddRowNumbers    = this.shouldAddRowNumbers();

                this.UpdateCurrentProcess(stSillyText + "\n" + "Setting ANSI_PADDING ... ");
                // rv is overwritten by each step, so earlier failures do not stop later steps and
                // only the license move at the end decides the result.
                rv                          = this.setAnsiPadding(false);
                this.UpdateCurrentProcess(stSillyText + "\n" + "Adding tables ... ");
                // Tables are created before fields are added: addTable builds each new table from
                // its ADDFIELD rows, so addFields afterwards finds those columns present and skips
                // them.
                rv                          = this.addTables(FIELD_NAME_ADDTABLES);
                this.UpdateCurrentProcess(stSillyText + "\n" + "Removing tables ... ");
                // Removals run after additions, so a table listed in both ADDTABLE and REMOVETABLE
                // is first created and then dropped.
                rv                          = this.removeTables(FIELD_NAME_REMOVETABLES);
                this.UpdateCurrentProcess(stSillyText + "\n" + "Adding fields ... ");
                rv                          = this.addFields(FIELD_NAME_ADDFIELDS);
                this.UpdateCurrentProcess(stSillyText + "\n" + "Updating fields ... ");
                rv                          = this.updateFields(FIELD_NAME_UPDATEFIELDS);
                this.UpdateCurrentProcess(stSillyText + "\n" + "Removing fields ... ");
                rv                          = this.removeFields(FIELD_NAME_REMOVEFIELDS);
                this.UpdateCurrentProcess(stSillyText + "\n" + "Adding preference records ... ");
                // Missing preference keys are added; existing values are left as they are.
                rv                          = this.addPreferenceRecords(FIELD_NAME_ADDPREFERENCERECORDS);
                this.UpdateCurrentProcess(stSillyText + "\n" + "Updating registry ... ");
                rv                          = this.updateRegistryKeys(FIELD_NAME_UPDATEREGISTRYKEYS);
                this.UpdateCurrentProcess(stSillyText + "\n" + "Copying user files ... ");
                // CopyUserFiles reads the same UPDATEREGISTRYKEY rows as the registry step,
                // treating each key value as a folder to populate; it relies on the configuration
                // already loaded at the start of this method.
                rv                          = this.CopyUserFiles(this.FIELD_NAME_UPDATEREGISTRYKEYS);
                // Row numbering and the hidden ID columns are applied only when one of the row
                // number columns did not exist before this update.
                if (shouldAddRowNumbers)
                {
                    this.UpdateCurrentProcess(stSillyText + "\n" + "Adding row numbers ... ");
                    rv                          = this.addRowNumbers();
                    this.UpdateCurrentProcess(stSillyText + "\n" + "Hiding ID columns ... ");
                    rv                          = this.hideIDColumns();
                }
                this.UpdateCurrentProcess(stSillyText + "\n" + "Deleting stored procedures ... ");
                rv                          = this.removeStoredProcedures(FIELD_NAME_DELETESPROCS);
                this.UpdateCurrentProcess(stSillyText + "\n" + "Adding stored procedures ... ");
                rv                          = this.addStoredProcedures(FIELD_NAME_ADDSPROCS);
                this.UpdateCurrentProcess(stSillyText + "\n" + "Deleting user design chart column settings ... ");
                // Clears the saved chart column settings only for stored builds of 108 or lower;
                // other builds pass through unchanged.
                rv                          = this.deleteUserThreadChartColumns();
                //  Updates the license module to move the entire license agreement information
                //      to the registry, and no longer keep it in the file system.
                this.UpdateCurrentProcess(stSillyText + "\n" + "Updating license ... ");
                rv                          = this.MoveLicenseFromFileToRegistry();
            }
            return rv;
        }

        //**********************************************************
        // UpdateThreadCharts
        //**********************************************************
        public bool UpdateThreadCharts()
        {
            bool rv = false;
            // Scans the user's default chart folder and its subfolders and adds chart files not
            // yet in the database.
            rv  = this.updateDesignCharts();
            return rv;
        }

        //**********************************************************
        // setAnsiPadding -
        //**********************************************************
        private bool setAnsiPadding(bool isAnsiPaddingOn)
        {
            bool rv = false;
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            string stSillyText  = "Please wait while your data files are being updated ... ";
            this.UpdateCurrentProcess(stSillyText + "\n" + "Setting ANSI_PADDING " + isAnsiPaddingOn.ToString() + " ... ");
            string onOrOffString    = "ON";
            // Maps the flag to the keyword: false gives SET ANSI_PADDING OFF; GO as the statement
            // text.
            if (!isAnsiPaddingOn)
            {
                onOrOffString    = "OFF";
            }
            string query        = "SET ANSI_PADDING " + onOrOffString + "; GO"; 
            // Runs against the user database connection; the handler's result is returned.
            rv                  = handler.ExecuteScript (query, handler.UserConnectionString);
            handler             = null;
            this.UpdateCurrentProcess(stSillyText + "\n" + "Setting ANSI_PADDING " + isAnsiPaddingOn.ToString() + " ... ");
            return rv;
        }

        //**********************************************************
        // addTables -
        //**********************************************************
        private bool addTables(string tableName)
        {
            bool rv = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            if (this.dataSet.Tables.Contains(tableName))
            {
                DataView dv                 = new DataView(this.dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
                bool thereWereTablesToAdd   = false;
                // Each listed table is checked and created only when absent, so running the update
                // again does not recreate existing tables.
                for (int i = 0; i < dv.Count; i++)
                {
                    DataRowView DV              = dv[i];
                    this.UpdateCurrentProcess(stSillyText + "\n" + 
                        "Adding tables ... " + "\n" + 
                        (i+1) + " of " + dv.Count + " ... " + "\n" + 
                        DV["TABLENAME"].ToString() + " ... ");
                    if (!this.tableExists(DV["TABLENAME"].ToString()))
                    {
                        // rv holds the result of the last table created: with T1 present, T2
                        // failing and T3 succeeding, the method returns true.
                        rv = this.addTable(DV["TABLENAME"].ToString());
                        thereWereTablesToAdd = true;
                    }
                }
                // When every listed table already exists nothing is created and the step reports
                // success.
                if (!thereWereTablesToAdd)
                {
                    //	There were no tables to add so return true.
                    rv = true;
                }
                dv  = null;
            } 
            else
            {
                //	Nothing to add, so return true.
                rv  = true;
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished adding tables ... ");
            return rv;
        }

        //**********************************************************
        // addTable -
        //**********************************************************
        private bool addTable(string tableName)
        {
            bool rv = false;

            if (!tableExists(tableName))
            {
                //	create define string to the data base.
                string query        = "CREATE TABLE " + tableName + " ";
                string comma        = ",";

                // Column definitions come from the ADDFIELD table; without that table no statement
                // is run and the result stays false.
                if (this.dataSet.Tables.Contains(this.FIELD_NAME_ADDFIELDS))
                {
                    DataView dv     = new DataView(this.dataSet.Tables[this.FIELD_NAME_ADDFIELDS], "", "", DataViewRowState.CurrentRows);
                    easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                    if (dv.Count > 0)
                    {
                        query	+= "(";
                        for (int i = 0; i < dv.Count; i++)
                        {
                            DataRowView DV          = dv[i];
                            // Only ADDFIELD rows whose TABLENAME equals this table contribute
                            // columns.
                            if (DV["TABLENAME"].ToString() == tableName)
                            {
                                query   = query + DV["COLUMNNAME"].ToString() + " " + DV["COLUMNDATATYPE"].ToString();
                                // A column flagged with PRIMARYKEY set to YES gets a PRIMARY KEY
                                // clause.
                                if (DV["PRIMARYKEY"].ToString() == "YES")
                                {
                                    query   += " PRIMARY KEY";
                                }
                                // Fixed-length char columns get WITH COMPRESSION appended after
                                // the type.
                                if (DV["COLUMNDATATYPE"].ToString().StartsWith("char("))
                                {
                                    query   += " WITH COMPRESSION";
                                }
                                query   += comma;
                            }
                        }
                        // Removes the trailing comma of the last column before closing the list.
                        // Example: rows ID INTEGER YES and NAME char(50) give CREATE TABLE T (ID
                        // INTEGER PRIMARY KEY,NAME char(50) WITH COMPRESSION).
                        query		= query.Substring(0,query.Length-1);
                        query		+= ")";

                        rv          = handler.ExecuteQueryScript(	query, handler.UserConnectionString);
                    }
                    else
                    {
                        // An empty ADDFIELD table is treated as success with no table created.
                        rv = true; 
                    }
                    dv      = null;
                    handler = null;
                }
            }
            else
            {
                rv = true;
            }
            return rv;
        }

        //**********************************************************
        // removeTables -
        //**********************************************************
        private bool removeTables(string tableName)
        {
            bool rv = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            if (this.dataSet.Tables.Contains(tableName))
            {
                DataView dv     = new DataView(this.dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                if (dv.Count > 0)
                {
                    for (int i = 0; i < dv.Count; i++)
                    {
                        DataRowView DV          = dv[i];
                        this.UpdateCurrentProcess(stSillyText + "\n" + 
                            "Removing tables ... " + "\n" + 
                            (i+1) + " of " + dv.Count + " ... " + "\n" + 
                            DV["TABLENAME"].ToString() + " ... ");
                        // Only tables that currently exist are dropped.
                        if (this.tableExists(DV["TABLENAME"].ToString()))
                        {
                            rv = this.removeTable(DV["TABLENAME"].ToString()); 
                        }
                    }
                }
                else
                {
                    rv = true; 
                }
                dv      = null;
                handler = null;
            }
            else
            {
                rv = true;
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished removing tables ... ");
            return rv;
        }

        //**********************************************************
        // removeTable -
        //**********************************************************
        private bool removeTable(string tableName)
        {
            bool rv                 = false;
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            // The table name from the update file is placed directly into the DROP statement.
            string query            = "DROP TABLE " + tableName; 
            rv                      = handler.ExecuteScript (query, handler.UserConnectionString);
            handler                 = null;
            return rv;
        }

        //**********************************************************
        // tableExists -
        //**********************************************************
        private bool tableExists(string tableName)
        {
            bool rv         = false;
            // Existence is probed by selecting one row; any failure of the probe counts as absent.
            string query    = "SELECT TOP 1 * FROM " + tableName; 
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            try
            {
                DataTable dt        = handler.GetUserDataTable(query, tableName);
                // A null result, or one with neither columns nor rows, counts as absent; an
                // existing empty table still has columns and counts as present.
                if (dt == null || (dt.Columns.Count == 0 && dt.Rows.Count == 0))
                {
                    rv = false; 
                }
                else 
                { 
                    rv = true; 
                }
                dt      = null;
            }
            catch (System.Exception ex)
            {
                // The exception, such as the one an unknown table raises, is swallowed and the
                // table is reported as absent.
                string message      = ex.Message;
                string stackTrace   = ex.StackTrace;
                rv = false;
            }
            handler = null;
            return rv;
        }

        //**********************************************************
        // addFields -
        //**********************************************************
        private bool addFields(string tableName)
        {
            bool rv = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            if (this.dataSet.Tables.Contains(tableName))
            {
                DataView dv         = new DataView(this.dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                for (int i = 0; i < dv.Count; i++)
                {
                    DataRowView DV  = dv[i];
                    this.UpdateCurrentProcess(stSillyText + "\n" + 
                        "Adding fields ... " + "\n" + 
                        (i+1) + " of " + dv.Count + " ... " + "\n" + 
                        DV["TABLENAME"].ToString() + "." + DV["COLUMNNAME"].ToString() + " ... ");
                    // Only absent columns are added, so the step can run again on a database that
                    // already has them.
                    if (!this.fieldExists(DV["TABLENAME"].ToString(), DV["COLUMNNAME"].ToString()))
                    {
                        // Example: TABLENAME T, COLUMNNAME C and COLUMNDATATYPE char(10) give
                        // ALTER TABLE T ADD COLUMN C char(10) WITH COMPRESSION.
                        string query    = "ALTER TABLE " + DV["TABLENAME"].ToString(); 
                        query       = query + " ADD COLUMN " + DV["COLUMNNAME"].ToString() + " " + DV["COLUMNDATATYPE"].ToString();
                        if (DV["COLUMNDATATYPE"].ToString().StartsWith("char("))
                        {
                            query   += " WITH COMPRESSION";
                        }
                        rv = handler.ExecuteScript (query, handler.UserConnectionString);
                    }
                    rv = true;
                }
                dv      = null;
                handler = null;
            }
            else
            {
                rv = true;
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished adding fields ... ");
            return rv;
        }

        //**********************************************************
        // updateFields -
        //**********************************************************
        private bool updateFields(string tableName)
        {
            bool rv = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            if (this.dataSet.Tables.Contains(tableName))
            {
                DataView dv         = new DataView(this.dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                for (int i = 0; i < dv.Count; i++)
                {
                    DataRowView DV  = dv[i];
                    this.UpdateCurrentProcess(stSillyText + "\n" + 
                        "Updating fields ... " + "\n" + 
                        (i+1) + " of " + dv.Count + " ... " + "\n" + 
                        DV["TABLENAME"].ToString() + "." + DV["COLUMNNAME"].ToString() + " ... ");
                    // Only existing columns are altered to the listed data type; absent ones are
                    // skipped without error.
                    if (this.fieldExists(DV["TABLENAME"].ToString(), DV["COLUMNNAME"].ToString()))
                    {
                        string query    = "ALTER TABLE " + DV["TABLENAME"].ToString(); 
                        // Example: a row for T.C with type char(20) gives ALTER TABLE T ALTER
                        // COLUMN C char(20) WITH COMPRESSION.
                        query       = query + " ALTER COLUMN " + DV["COLUMNNAME"].ToString() + " " + DV["COLUMNDATATYPE"].ToString();
                        if (DV["COLUMNDATATYPE"].ToString().StartsWith("char("))
                        {
                            query   += " WITH COMPRESSION";
                        }
                        rv = handler.ExecuteScript (query, handler.UserConnectionString);
                    }
                    rv = true;
                }
                dv      = null;
                handler = null;
            } 
            else
            {
                rv = true;
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished updating fields ... ");
            return rv;
        }

        //**********************************************************
        // removeFields -
        //**********************************************************
        private bool removeFields(string tableName)
        {
            bool rv = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            if (this.dataSet.Tables.Contains(tableName))
            {
                DataView dv         = new DataView(this.dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                for (int i = 0; i < dv.Count; i++)
                {
                    DataRowView DV  = dv[i];
                    this.UpdateCurrentProcess(stSillyText + "\n" + 
                        "Removing fields ... " + "\n" + 
                        (i+1) + " of " + dv.Count + " ... " + "\n" + 
                        DV["TABLENAME"].ToString() + "." + DV["COLUMNNAME"].ToString() + " ... ");
                    // Only existing columns are dropped; absent ones are skipped.
                    if (this.fieldExists(DV["TABLENAME"].ToString(), DV["COLUMNNAME"].ToString()))
                    {
                        string query    = "ALTER TABLE " + DV["TABLENAME"].ToString(); 
                        // Example: a row for T.C gives ALTER TABLE T DROP COLUMN C.
                        query       = query + " DROP COLUMN " + DV["COLUMNNAME"].ToString();
                        rv = handler.ExecuteScript (query, handler.UserConnectionString);
                    }
                    rv = true;
                }
                dv      = null;
                handler = null;
            }
            else
            {
                rv = true;
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished removing fields ... ");
            return rv;
        }

        //**********************************************************
        // fieldExists -
        //**********************************************************
        private bool fieldExists(string tableName, string columnName)
        {
            bool rv         = false;

            // Reads the column list from a one-row probe of the table.
            string query    = "SELECT TOP 1 * FROM " + tableName;
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            // Unlike tableExists there is no try block here, so a probe that throws propagates to
            // the caller.
            DataTable dt        = handler.GetUserDataTable(query, tableName);
            if (dt != null)
            {
                // Decided purely by whether the probe's column set contains the name.
                if (dt.Columns.Contains(columnName))
                {
                    rv = true;
                }
            }
            dt      = null;
            handler = null;
            return rv;
        }

        //**********************************************************
        // addPreferenceRecords -
        //**********************************************************
        private bool addPreferenceRecords(string tableName)
        {
            bool rv = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            if (this.dataSet.Tables.Contains(tableName))
            {
                DataView dv         = new DataView(this.dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
                Preferences pref   = new Preferences();
                DataTable dt        = pref.Load();
                for (int i = 0; i < dv.Count; i++)
                {
                    DataRowView DV  = dv[i];
                    this.UpdateCurrentProcess(stSillyText + "\n" + 
                        "Adding preference records ... " + "\n" + 
                        (i+1) + " of " + dv.Count + " ... " + "\n" + 
                        DV["KEYNAME"].ToString() + " ... ");
                    // MODULEID has to be integer text; anything else throws FormatException, which
                    // is not caught here.
                    int moduleId        = Convert.ToInt32(DV["MODULEID"].ToString());
                    string keyName      = DV["KEYNAME"].ToString();
                    string keyValue     = DV["KEYVALUE"].ToString();
                    // A record is added only when the module has no entry for that key, so this
                    // step leaves every existing user setting unchanged.
                    DataRow dr         = pref.FindByModuleID(moduleId, keyName);
                    if (dr == null)
                    {
                        pref.Add(moduleId, keyName, keyValue);
                    }
                    rv = true;
                }
                this.UpdateCurrentProcess(stSillyText + "\n" + 
                    "Saving preference records ... " + "\n");
                // All additions are written in one save after the loop.
                pref.Save();
                dv  = null;
                dt  = null;
            } 
            else
            {
                rv = true;
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished adding preference records ... ");
            return rv;
        }

        //**********************************************************
        // removePreferenceRecords -
        //**********************************************************
        private bool removePreferenceRecords(string tableName)
        {
            bool rv = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            if (this.dataSet.Tables.Contains(tableName))
            {
                DataView dv         = new DataView(this.dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
                Preferences pref   = new Preferences();
                for (int i = 0; i < dv.Count; i++)
                {
                    DataRowView DV  = dv[i];
                    this.UpdateCurrentProcess(stSillyText + "\n" + 
                        "Removinging preference records ... " + "\n" + 
                        (i+1) + " of " + dv.Count + " ... " + "\n" + 
                        DV["KEYNAME"].ToString() + " ... ");
                    int moduleId        = Convert.ToInt32(DV["MODULEID"].ToString());
                    string keyName      = DV["KEYNAME"].ToString();
                    string keyValue     = DV["KEYVALUE"].ToString();
                    pref.Remove(moduleId, keyName);
                    rv = true;
                }
                pref.Save();
                dv  = null;
            } 
            else
            {
                rv = true;
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished removing preference records ... ");
            return rv;
        }

        //**********************************************************
        // addStoredProcedures -
        //**********************************************************
        private bool addStoredProcedures(string tableName)
        {
            bool rv = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            if (this.dataSet.Tables.Contains(tableName))
            {
                DataView dv         = new DataView(this.dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                // An empty list counts as success.
                if (dv.Count == 0)
                {
                    rv = true; 
                }
                else
                { 
                    for (int i = 0; i < dv.Count; i++)
                    {
                        DataRowView DV  = dv[i];
                        // Rows with an empty procedure name are skipped.
                        if (DV["SPROCNAME"].ToString() != "")
                        {
                            this.UpdateCurrentProcess(stSillyText + "\n" + 
                                "Adding stored procedures ... " + "\n" + 
                                (i+1) + " of " + dv.Count + " ... " + "\n" + 
                                DV["SPROCNAME"].ToString() + " ... ");

                            // Procedures that already exist are left untouched, so a changed body
                            // is not applied to an existing procedure by this step.
                            if (!this.sprocExists(DV["SPROCNAME"].ToString()))
                            {
                                // Example: SPROCNAME P with body SELECT 1 gives CREATE PROCEDURE P
                                // followed by two spaces, AS and SELECT 1.
                                string query    = "CREATE PROCEDURE " + DV["SPROCNAME"].ToString() + " ";
                                // The body is decoded for &lt; and &gt; before it is sent.
                                query               = query + " AS " + replaceSpecialCharacters(DV["SPROC"].ToString());
                                rv = handler.ExecuteQueryScript (query, handler.UserConnectionString);
                            }
                        }
                    }
                }
                dv  = null;
                handler = null;
            } 
            else
            {
                rv = true;
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished adding stored procedures ... ");
            return rv;
        }

        //**********************************************************
        // removeStoredProcedures -
        //**********************************************************
        private bool removeStoredProcedures(string tableName)
        {
            bool rv = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            if (this.dataSet.Tables.Contains(tableName))
            {
                DataView dv         = new DataView(this.dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                if (dv.Count == 0)
                {
                    rv = true; 
                }
                else
                { 
                    for (int i = 0; i < dv.Count; i++)
                    {
                        DataRowView DV  = dv[i];
                        this.UpdateCurrentProcess(stSillyText + "\n" + 
                            "Removing stored procedures ... " + "\n" + 
                            (i+1) + " of " + dv.Count + " ... " + "\n" + 
                            DV["SPROCNAME"].ToString() + " ... ");
                        // Only names found by sprocExists are acted on; an absent procedure counts
                        // as success for its row.
                        if (this.sprocExists(DV["SPROCNAME"].ToString()))
                        {
                            string query    = "DROP TABLE [" + DV["SPROCNAME"].ToString() + "];";
                            rv = handler.ExecuteQueryScript (query, handler.UserConnectionString);
                        }
                        else
                        {
                            rv = true; 
                        }
                    }
                }
                dv      = null;
                handler = null;
            }
            else
            {
                rv = true;
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished removing stored procedures ... ");
            return rv;
        }

        //**********************************************************
        // sprocExists -
        //**********************************************************
        private bool sprocExists(string sprocName)
        {
            bool rv         = false;

            // Looks the name up in the database's system object table with Type 5; single quotes
            // are doubled, so a'b becomes 'a''b', and a null name becomes an empty string.
            string query    = "SELECT * FROM [MSysObjects] WHERE [Type] = 5 AND [Name] = '" + (sprocName ?? "").Replace("'", "''") + "'"; 
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            try
            {
                DataTable dt        = handler.GetUserDataTable(query, "[MSysObjects]");
                if (dt != null)
                {
                    // Exactly one matching row means the procedure exists; none, or more than one,
                    // gives false.
                    if (dt.Rows.Count == 1)
                    {
                        rv = true; 
                    }
                }
                dt      = null;
            } 
            catch (System.Exception ex)
            {
                // Any error is swallowed and the procedure is reported as absent.
                string message      = ex.Message;
                string stackTrace   = ex.StackTrace;
            }
            handler = null;
            return rv;
        }

        //**********************************************************
        // replaceSpecialCharacters -
        //**********************************************************
        private string replaceSpecialCharacters(string text)
        {
            string rv               = text;
            // Two rows of entity text and replacement character, applied in order by the loop
            // below.
            int numberOfSpecialStrings  = 2; 
            string[,] specialStrings    = new string[numberOfSpecialStrings, 2];
            specialStrings[0, 0]    = "&lt;";
            specialStrings[0, 1]    = "<";
            specialStrings[1, 0]    = "&gt;";
            specialStrings[1, 1]    = ">";

            for (int i = 0; i < numberOfSpecialStrings; i++)
            {
                // Only &lt; and &gt; are turned back into < and >; "&amp;" and other entities stay
                // as written. Example: "x &lt;= 5" becomes "x <= 5". ReadXml already decoded the
                // file once, so this handles bodies written double-escaped.
                rv      = rv.Replace(specialStrings[i, 0], specialStrings[i, 1]);
            }
            return rv;
        }

        //**********************************************************
        // addRegistryKeys -
        //**********************************************************
        private bool addRegistryKeys(string tableName)
        {
            bool rv = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            if (this.dataSet.Tables.Contains(tableName))
            {
                DataView dv         = new DataView(this.dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
                for (int i = 0; i < dv.Count; i++)
                {
                    DataRowView DV  = dv[i];
                    this.UpdateCurrentProcess(stSillyText + "\n" + 
                        "Adding registry keys ... " + "\n" + 
                        (i+1) + " of " + dv.Count + " ... " + "\n" + 
                        DV["KEYNAME"].ToString() + " ... ");
                    string subKeyName   = DV["SUBKEYNAME"].ToString();
                    string keyName      = DV["KEYNAME"].ToString();
                    string keyValue     = DV["KEYVALUE"].ToString();
                    if (keyValue.StartsWith("/My Documents"))
                    {
                        keyValue    = keyValue.Replace("/My Documents", System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments));
                    }
                    this.SetRegistryKeyValue(keyName, keyValue);
                    rv = true;
                }
                dv  = null;
            } 
            else
            {
                rv = true;
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished adding registry keys ... ");
            return rv;
        }

        //**********************************************************
        // updateRegistryKeys -
        //**********************************************************
        private bool updateRegistryKeys(string tableName)
        {
            bool rv = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            if (this.dataSet.Tables.Contains(tableName))
            {
                DataView dv         = new DataView(this.dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
                for (int i = 0; i < dv.Count; i++)
                {
                    DataRowView DV  = dv[i];
                    this.UpdateCurrentProcess(stSillyText + "\n" + 
                        "Updating registry keys ... " + "\n" + 
                        (i+1) + " of " + dv.Count + " ... " + "\n" + 
                        DV["KEYNAME"].ToString() + " ... ");
                    string subKeyName   = DV["SUBKEYNAME"].ToString();
                    string keyName      = DV["KEYNAME"].ToString();
                    string keyValue     = DV["KEYVALUE"].ToString();
                    // A value starting with /My Documents has that text replaced by the user's
                    // Documents folder path; Replace changes every occurrence, not only the
                    // leading one.
                    if (keyValue.StartsWith("/My Documents"))
                    {
                        keyValue    = keyValue.Replace("/My Documents", System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments));
                    }
                    // The value is written only when it differs from what the registry already
                    // holds, so unchanged keys are not rewritten.
                    string registryKeyValue = this.GetRegistryKeyValue(keyName);
                    if (registryKeyValue != keyValue)
                    {
                        this.SetRegistryKeyValue(keyName, keyValue);
                    }
                    rv = true;
                }
                dv  = null;
            } 
            else
            {
                rv = true;
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished updating registry keys ... ");
            return rv;
        }

        //**********************************************************
        // removeRegistryKeys -
        //**********************************************************
        private bool removeRegistryKeys(string tableName)
        {
            bool rv = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            if (this.dataSet.Tables.Contains(tableName))
            {
                DataView dv         = new DataView(this.dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
                for (int i = 0; i < dv.Count; i++)
                {
                    DataRowView DV  = dv[i];
                    this.UpdateCurrentProcess(stSillyText + "\n" + 
                        "Removing registry keys ... " + "\n" + 
                        (i+1) + " of " + dv.Count + " ... " + "\n" + 
                        DV["KEYNAME"].ToString() + " ... ");
                    string subKeyName   = DV["SUBKEYNAME"].ToString();
                    string keyName      = DV["KEYNAME"].ToString();
                    string keyValue     = DV["KEYVALUE"].ToString();
                    this.SetRegistryKeyValue(keyName, "");
                    rv = true;
                }
                dv  = null;
            } 
            else
            {
                rv = true;
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished removing registry keys ... ");
            return rv;
        }

        //**********************************************************
        // updateDesignCharts -
        //**********************************************************
        private bool updateDesignCharts()
        {
            bool rv                     = false;
            // Each next ID is one above the larger of the current maximum and 500000: with an
            // empty table or a maximum of 12 it is 500001.
            this.nextDesignChartID          = this.GetNextDesignChartID();
            this.nextDesignChartThreadID    = this.GetNextDesignChartThreadID();
            this.nextDesignChartColumnID    = this.GetNextDesignChartColumnID();

            string folderPath           = getDefaultFolder();
            string myDocumentsPrefix    = "/My Documents";
            // Only the leading /My Documents is replaced: /My Documents/Charts becomes the
            // Documents folder path followed by /Charts.
            if (folderPath.StartsWith(myDocumentsPrefix))
            {
                string folderPath2      = folderPath.Substring(myDocumentsPrefix.Length);
                folderPath              = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + folderPath2; 
            }
            // The expanded folder is then walked recursively for chart files.
            rv = this.addDesignCharts(folderPath);
            return rv;
        }

        //**********************************************************
        // addDesignCharts -
        //**********************************************************
        private bool addDesignCharts(string folderPath)
        {
            bool rv = false;

            // An absent chart folder counts as success with nothing added.
            if (this.IsExistingDirectory(folderPath))
            {
                DirectoryInfo dInfo = this.GetFolder(folderPath);
                if (dInfo != null)
                {
                    // Files directly inside the folder are added first.
                    rv = this.addDesignChartFiles(dInfo);

                    DirectoryInfo[] dInfos  =   dInfo.GetDirectories();
                    // Then each subfolder's files; a subfolder with its own subfolders is passed
                    // back to this method, so every depth of the tree is reached.
                    foreach (DirectoryInfo dInfoSubDir in dInfos)
                    {
                        rv = this.addDesignChartFiles(dInfoSubDir);

                        DirectoryInfo[]     dInfos2 = dInfoSubDir.GetDirectories(); 
                        if (dInfos2.Length != 0)
                        {
                            // rv is overwritten by each call, so the result reflects the last
                            // folder processed.
                            rv = this.addDesignCharts(dInfoSubDir.FullName);
                        }
                    }
                }
            }
            else
            {
                rv = true;
            }
            return rv;
        }

        //**********************************************************
        // addDesignChartFiles -
        //**********************************************************
        private bool addDesignChartFiles(DirectoryInfo folder)
        {
            bool rv     = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            DesignCharts designChart = new DesignCharts();
            FileInfo[] finfos   = folder.GetFiles();
            // A folder with no files counts as success.
            if (finfos.Length == 0)
            {
                rv = true;
            }
            else
            {
                // The bar runs from 0 to the number of files in the folder, counting every file,
                // not only chart files.
                this.InitializeProgressBar("Adding Design Charts to the database for " + folder.FullName, 0, finfos.Length, 1);
                // Counts files handled rather than a percentage: for three files the bar shows 1,
                // 2 and 3, and since the value is set before the increment it never passes the
                // maximum.
                int percentDone     = 1;
                int localDesignChartID  = 0;

                designChart.currentDataTable    = null;
                DataTable dt        = designChart.Load();
                localDesignChartID  = dt.Rows.Count + 1; 

                foreach (FileInfo finfo in finfos)
                {
                    string ext  = GetExtension(finfo.Name);
                    // Only files with the etc extension are treated as charts; GetExtension
                    // already lowercases, so ETC matches too.
                    if (ext.ToLower() == "etc")
                    {
                        string filePath         = finfo.FullName;
                        this.UpdateProgressBar("Updating Design Charts to the database for " + folder.FullName + "\\" + finfo.Name, percentDone);
                        // First check to see if  it already exists
                        designChart.currentDataTable    = null;
                        DataRow threadChartDR = designChart.FindByFilePath(filePath, false);
                        // A chart whose file path is already stored is skipped, so running again
                        // does not add it twice.
                        if (threadChartDR == null)
                        {
                            // A new chart is built from the file under the next free ID and saved,
                            // and only then is the ID advanced; a null table leaves the ID free
                            // for the next file.
                            DataTable dataTable = designChart.Load(this.nextDesignChartID, filePath, false);
                            if (dataTable != null)
                            {
                                rv  = designChart.Save(dataTable, false);
                                this.nextDesignChartID++;
                            }
                        }
                        else
                        {
                            rv = true;
                        }
                    }
                    percentDone++;
                }
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished updating design charts ... ");
            return rv;
        }

        //**********************************************************
        // getDefaultFolder -
        //**********************************************************
        private string getDefaultFolder()
        {
            string folderName       = "";
            Preference user_settings = new Preference();
            bool loaded             = user_settings.Load();

            // The stored default chart folder, which may start with /My Documents for
            // updateDesignCharts to expand.
            folderName              = user_settings.DefaultThreadChartsDirectory;
            user_settings           = null;

            return folderName;
        }

        //**********************************************************
        // CopyUserFiles -
        //**********************************************************
        public bool CopyUserFiles(string tableName)
        {
            bool rv = false;
            string stSillyText  = "Please wait while your data files are being updated ... ";

            // Does not call loadConfigFile, so dataSet has to hold the table already, as it does
            // when called from UpdateUserDataFiles.
            if (this.dataSet.Tables.Contains(tableName))
            {
                DataView dv         = new DataView(this.dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
                for (int i = 0; i < dv.Count; i++)
                {
                    DataRowView DV  = dv[i];
                    this.UpdateCurrentProcess(stSillyText + "\n" + 
                        "Copying user files ... " + "\n" + 
                        (i+1) + " of " + dv.Count + " ... ");
                    string subKeyName   = DV["SUBKEYNAME"].ToString();
                    string keyName      = DV["KEYNAME"].ToString();
                    string keyValue     = DV["KEYVALUE"].ToString();
                    // Expands /My Documents to the Documents folder path, every occurrence.
                    if (keyValue.StartsWith("/My Documents"))
                    {
                        keyValue    = keyValue.Replace("/My Documents", System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments));
                    }
                    // Only a folder that does not exist yet is created and filled with the
                    // database, license and trial license copies; an existing folder is left
                    // alone, so data already there is not overwritten.
                    if (!this.IsExistingDirectory(keyValue))
                    {
                        this.CreateNewDirectories(keyValue);
                        this.CopyUserDatabaseFile(keyValue);
                        this.CopyLicenseFile();
                        this.CopyTrialLicenseFiles();
                    }
                    // Each row counts as success; the results of the folder creation and copies
                    // are not used.
                    rv = true;
                }
                dv  = null;
            } 
            else
            {
                rv = true;
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished copying user files ... ");
            return rv;
        }

        //**********************************************************
        // CreateNewDirectories -
        //**********************************************************
        public bool CreateNewDirectories(string newFilePath)
        {
            bool rv     = false;

            // Nothing is created when the root folder exists; otherwise the root, then its data
            // and logs subfolders are created.
            if (!IsExistingDirectory(newFilePath))
            {
                DirectoryInfo dInfo2        = this.CreateDirectory(newFilePath);
                string userDataDirectory    = GetDataDirectory();
                string userLogsDirectory    = this.GetLogsDirectory();

                // Subfolder names from the configuration are appended directly to the root path,
                // with no separator added.
                if (!IsExistingDirectory(newFilePath + userDataDirectory))
                {
                    DirectoryInfo dInfo3    = this.CreateDirectory(newFilePath + userDataDirectory);
                }
                if (!IsExistingDirectory(newFilePath + userLogsDirectory))
                {
                    DirectoryInfo dInfo3    = this.CreateDirectory(newFilePath + userLogsDirectory);
                }
            }
            // Reports success without checking the created folders.
            rv  = true;
            return rv;
        }

        //**********************************************************
        // CopyUserDatabaseFile -
        //**********************************************************
        public bool CopyUserDatabaseFile(string newFilePath)
        {
            bool rv     = false;
            string programDirectory     = GetProgramDirectory();
            string dataDirectory        = GetDataDirectory();
            string userDataDirectory    = GetFile_UserDB();
            // Source is the program's data folder and target the new root's data folder; the
            // configured database file name is copied between them without overwriting.
            string databaseFilePath     = programDirectory + dataDirectory;
            string newDatabaseFilePath  = newFilePath + dataDirectory;
            rv  = this.CopyTo(databaseFilePath, newDatabaseFilePath, userDataDirectory);
            return rv;
        }


        //**********************************************************
        // CopyTrialLicenseFiles -
        //  This will copy the eo trial license file over.  It is 
        //  assumed that there is only one eo trial license file in
        //  the directory, so copying this file over to the user will
        //  save them that step.
        //**********************************************************
        public bool CopyTrialLicenseFiles()
        {
            bool rv = false;

            //  The license directory.
            string userLicenseDirectory = GetUserLicenseDirectory();
            //  The common directory.
            string programDirectory     = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + "\\";

            string newLicenseDirectory  = userLicenseDirectory;

            // Every module row is scanned for its trial file name.
            Modules modules    = new Modules();
            DataTable dt        = modules.Load();
            if (dt != null)
            {
                // Each module's trial file is copied into the user license folder when present in
                // the common program files folder; rv is the last copy's result and stays false
                // when no trial file exists.
                foreach (DataRow dr in dt.Rows)
                {
                    string fileName     = dr[modules.FIELD_MODULETRIALFILENAME].ToString();
                    if (this.IsExistingFile(programDirectory + fileName))
                    {
                        rv              = this.CopyTo(programDirectory, newLicenseDirectory, fileName);
                    }
                }
            }
            modules                = null;
            return rv;
        }

        //**********************************************************
        // CopyLicenseFile -
        //**********************************************************
        public bool CopyLicenseFile()
        {
            bool rv                     = false;
            string userLicenseFileName  = GetUserLicenseFileName();
            Licenses licenses   = new Licenses();
            DataTable dt        = licenses.Load();
            // The configured license setting name is mapped to an actual file name through
            // Licenses.GetFileName.
            string licenseFileName  = licenses.GetFileName(userLicenseFileName);

            //  The common directory.
            string programDirectory     = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + "\\";
            //  The license directory.
            string userLicenseDirectory = GetUserLicenseDirectory();

            string newLicenseDirectory  = userLicenseDirectory;
            // The file is copied from the common program files folder into the user license folder
            // only when present there; otherwise the result is false.
            if (this.IsExistingFile(programDirectory + licenseFileName))
            {
                rv                      = this.CopyTo(programDirectory, newLicenseDirectory, licenseFileName);
            }
            return rv;
        }


        //**********************************************************
        // shouldAddRowNumbers -
        //**********************************************************
        public bool shouldAddRowNumbers()
        {
            bool rv = false;

            InventoryThreads inventoryThreads               = new InventoryThreads();
            FavoriteThreads favoriteThreads     = new FavoriteThreads();
            // True when either the inventory or the favorite thread table lacks its row number
            // column.
            if (!this.fieldExists(inventoryThreads.TABLE_NAME, inventoryThreads.FIELD_INVENTORYTHREADROWNUMBER))
            {
                rv = true;
            }
            else if (!this.fieldExists(favoriteThreads.TABLE_NAME, favoriteThreads.FIELD_FAVORITETHREADROWNUMBER))
            {
                rv = true;
            }
            inventoryThreads    = null;
            favoriteThreads     = null;
            return rv;
        }

        //**********************************************************
        // addRowNumbers -
        //**********************************************************
        public bool addRowNumbers()
        {
            bool rv = false;
            // Both tables are numbered; each helper always returns true, so the result is always
            // true.
            rv  = this.addRowNumbers_Inventory();
            rv  = this.addRowNumbers_Favorites();
            return rv;
        }

        //**********************************************************
        // addRowNumbers_Inventory -
        //**********************************************************
        public bool addRowNumbers_Inventory()
        {
            bool rv             = false;

            Inventories inventories         = new Inventories();
            InventoryThreads inventoryThreads               = new InventoryThreads();
            DataTable dtInventories             = inventories.Load();
            if (dtInventories != null)
            {
                int inventoryID     = 0; 
                for (int i = 0; i < dtInventories.Rows.Count; i++)
                {
                    // Inventory IDs are read as text and converted; a non-integer ID throws
                    // FormatException.
                    inventoryID         = Convert.ToInt32(dtInventories.Rows[i][inventories.FIELD_INVENTORYID].ToString());
                    DataTable dtInventoryThreads            = inventoryThreads.LoadByInventory(inventoryID);
                    if (dtInventoryThreads != null)
                    {
                        for (int j = 0; j < dtInventoryThreads.Rows.Count; j++)
                        {
                            DataRow dr                      = dtInventoryThreads.Rows[j];
                            // Threads of each inventory are numbered from 1 in the order returned:
                            // three threads get 1, 2 and 3.
                            dr[inventoryThreads.FIELD_INVENTORYTHREADROWNUMBER] = j + 1;
                        }  
                    }
                    // Saved after each inventory, including one with no thread table.
                    inventoryThreads.Save();
                    dtInventoryThreads          = null;
                }
            }
            inventories                 = null;
            inventoryThreads                = null;

            rv  = true;
            return rv;
        }

        //**********************************************************
        // addRowNumbers_Favorites -
        //**********************************************************
        public bool addRowNumbers_Favorites()
        {
            bool rv             = false;

            Favorites favorites         = new Favorites();
            FavoriteThreads favoriteThreads     = new FavoriteThreads();
            DataTable dtFavorites               = favorites.Load();
            if (dtFavorites != null)
            {
                int favoriteID      = 0; 
                for (int i = 0; i < dtFavorites.Rows.Count; i++)
                {
                    // Same scheme as addRowNumbers_Inventory, applied per favorite.
                    favoriteID             = Convert.ToInt32(dtFavorites.Rows[i][favorites.FIELD_FAVORITEID].ToString());
                    DataTable dtFavoriteThreads         = favoriteThreads.LoadByFavorite(favoriteID);
                    if (dtFavoriteThreads != null)
                    {
                        for (int j = 0; j < dtFavoriteThreads.Rows.Count; j++)
                        {
                            DataRow dr                      = dtFavoriteThreads.Rows[j];
                            // Numbered from 1 in load order within each favorite.
                            dr[favoriteThreads.FIELD_FAVORITETHREADROWNUMBER]   = j + 1;
                        }
                    }
                    // Saved after each favorite.
                    favoriteThreads.Save();
                    dtFavoriteThreads           = null;
                }
            }
            favorites                   = null;
            favoriteThreads                 = null;

            rv  = true;
            return rv;
        }

        //**********************************************************
        // hideIDColumns -
        //**********************************************************
        private bool hideIDColumns()
        {
            bool rv = false;

            InventoryThreads inventoryThreads               = new InventoryThreads();
            int columnIDInventoryID             = 21;
            // Applies the column change to the INVENTORY chart type, keyed by the inventory row
            // number column name.
            rv = this.setIDColumn("INVENTORY", columnIDInventoryID, inventoryThreads.FIELD_INVENTORYTHREADROWNUMBER);
            inventoryThreads                = null;

            FavoriteThreads favoriteThreads     = new FavoriteThreads();
            int columnIDFavoriteID              = 35;
            // Then to the FAVORITE chart type, keyed by the favorite row number column name; the
            // later call's result is returned.
            rv = this.setIDColumn("FAVORITE", columnIDFavoriteID, favoriteThreads.FIELD_FAVORITETHREADROWNUMBER);
            favoriteThreads                 = null;

            return rv;
        }

        //**********************************************************
        // setIDColumn -
        //**********************************************************
        private bool setIDColumn(string chartTypeName, int columnID, string columnMappingName)
        {
            bool rv = false;
            // Chart type ID 0 is used when the named type is not found.
            int chartTypeID = this.getChartTypeID(chartTypeName); 

            InventoryThreads inventoryThreads               = new InventoryThreads();
            Columns columns     = new Columns();
            // Looks up the column settings row by mapping name; with no row nothing changes and
            // the method still returns true.
            DataRow dr          = columns.Find(columnMappingName);
            if (dr != null)
            {
                // Keeps the found row's width and alignment, sets that row's width to 0, and adds
                // a new row for the chart type with the same mapping name, the text ID, and the
                // kept width and alignment.
                int columnWidth             = Convert.ToInt32(dr[columns.FIELD_COLUMNWIDTH].ToString());
                string columnAlignment      = dr[columns.FIELD_COLUMNALIGNMENT].ToString();
                dr[columns.FIELD_COLUMNWIDTH]   = 0;
                columns.Add(chartTypeID, columnMappingName, "ID", columnWidth, columnAlignment);
                // Both changes are written in one save.
                columns.Save();
            }
            columns             = null;
            rv = true;
            return rv;
        }

        //**********************************************************
        // getChartTypeID -
        //**********************************************************
        private int getChartTypeID(string chartTypeName)
        {
            int chartTypeID     = 0;

            ChartTypes chartTypes       = new ChartTypes();
            DataTable dt        = chartTypes.Load(); 
            // Finds the chart type by name; its ID is read as text and converted to an integer.
            DataRow dr          = chartTypes.Find(chartTypeName);
            if (dr != null)
            {
                chartTypeID     =  Convert.ToInt32(dr[chartTypes.FIELD_CHARTTYPEID].ToString());
            }
            dr                  = null;
            dt                  = null;
            chartTypes              = null;
           
            return chartTypeID;
        }

        //**********************************************************
        // deleteUserThreadChartColumns -
        //**********************************************************
        private bool deleteUserThreadChartColumns()
        {
            bool rv = false;
            bool upgButton      = false;

            // The user's build as stored for the current module.
            string applicationBuildText = this.GetUserBuild();
            if (this.isNumber(applicationBuildText))
            {
                // Only a numeric build of 108 or lower clears the settings: build 100 clears them,
                // while 109 or a non-numeric build leaves them and reports success.
                if (Convert.ToInt32(applicationBuildText) <= 108) 
                {
                    upgButton           = true; 
                }
            }

            if (upgButton)
            {
               Columns columns                 = new Columns();
                try
                {
                    int chartTypeID                 = 0;
                    // Loads the column rows for chart type 0 and removes them all from the table
                    // before saving.
                    DataTable dt                    = columns.LoadByChartType(chartTypeID);
                    dt.Rows.Clear();
                    rv                      = columns.Save();
                }
                catch (System.Exception ex)
                {
                    // A null table or a failed save is logged and reported as false.
                    errorLogger.LogError(MODULENAME, "deleteUserThreadChartColumns()", ex.Message, ex.StackTrace, ex);
                    rv                              = false;
                }
                columns                 = null;
            }
            else
            {
                rv  = true; 
            }
            return rv;
        }

        //**********************************************************
        // GetProgramDirectory -
        //**********************************************************
        public string GetProgramDirectory()
        {
            string directoryName        = "";
            Config_System config_system = new Config_System();
            // Loads a fresh system configuration on every call; the load result is not checked.
            bool loaded                 = config_system.Load();

            directoryName               = config_system.Directory_Program;
            config_system               = null;

            return directoryName;
        }

        //**********************************************************
        // GetModuleProgramDirectory -
        //**********************************************************
        public string GetModuleProgramDirectory(int moduleID)
        {
            string directoryName        = "";
            string programDirectory     = this.GetProgramDirectory();
            Modules module              = new Modules();

            DataRow dr                  = module.Find(moduleID);
            if (dr != null)
            {
                // The module name plus a forward slash forms the subfolder name.
                directoryName               = dr[module.FIELD_MODULENAME].ToString() + "/";
            }
            // The subfolder is accepted only if it exists under the program directory. Example:
            // module Tools gives Tools/ when the program directory contains Tools/, otherwise an
            // empty string.
            if (!this.IsExistingDirectory(programDirectory + directoryName))
            {
                directoryName               = "";
            }
            return directoryName;
        }

        //**********************************************************
        // GetDataDirectory -
        //**********************************************************
        public string GetDataDirectory()
        {
            string directoryName        = "";
            Config_System config_system = new Config_System();

            directoryName               = config_system.Directory_Data;
            config_system               = null;

            return directoryName;
        }

        //**********************************************************
        // GetLogsDirectory -
        //**********************************************************
        public string GetLogsDirectory()
        {
            string directoryName        = "";
            Config_System config_system = new Config_System();

            directoryName               = config_system.Directory_Logs;
            config_system               = null;

            return directoryName;
        }

        //**********************************************************
        // GetUserLicenseDirectory -
        //**********************************************************
        public string GetUserLicenseDirectory()
        {
            string directoryName        = "";
            Config_System config_system = new Config_System();
            // Fresh configuration load per call, as in the other configuration getters.
            bool loaded                 = config_system.Load();

            directoryName               = config_system.Directory_UserLicense;
            config_system               = null;

            return directoryName;
        }

        //**********************************************************
        // GetUserLicenseFileName -
        //**********************************************************
        public string GetUserLicenseFileName()
        {
            string userLicenseFileName  = "";
            Config_System config_system = new Config_System();
            bool loaded                 = config_system.Load();

            userLicenseFileName         = config_system.File_UserLicense;
            config_system               = null;

            return userLicenseFileName;
        }

        //**********************************************************
        // GetFile_UserDB -
        //**********************************************************
        public string GetFile_UserDB()
        {
            string dbPath               = "";
            Config_System config_system = new Config_System();
            bool loaded                 = config_system.Load();

            // The database file name used by BackupUserDataFiles and CopyUserDatabaseFile.
            dbPath                      = config_system.File_UserDB;
            config_system               = null;

            return dbPath;
        }

        #region File Utility functions.

        //**********************************************************
        // IsExistingDirectory - Determines if file directory exists.
        //**********************************************************
        public bool IsExistingDirectory(string path)
        {
            bool rv = false;
            FolderFunctions folderFunctions = new FolderFunctions();
            // Delegates to FolderFunctions, creating a new helper object per call.
            rv              = folderFunctions.IsExistingDirectory(path);
            folderFunctions = null;
            return rv;
        }

        //**********************************************************
        // CreateDirectory - Create the  file directory.
        //**********************************************************
        public DirectoryInfo CreateDirectory(string filePath)
        {
            FolderFunctions folderFunctions = new FolderFunctions();
            // May throw; BackupUserDataFile catches that, while UpdateSystemDirectory relies on a
            // null return to signal failure.
            DirectoryInfo rv = folderFunctions.CreateDirectory(filePath);
            folderFunctions = null;
            return rv;
        }

        //**********************************************************
        // GetFolder - Get the folder.
        //**********************************************************
        public DirectoryInfo GetFolder (string path)
        {
            FolderFunctions folderFunctions = new FolderFunctions();
            // Delegates to FolderFunctions; addDesignCharts treats a null result as nothing to
            // scan.
            DirectoryInfo rv = folderFunctions.GetFolder(path);
            folderFunctions = null;
            return rv;
        }

        //**********************************************************
        // getUserDataDirectory - Get the folder where the database is.
        //**********************************************************
        private string getUserDataDirectory()
        {
            string rv = "";
            Config_System config_System = new Config_System();
            // User data folder followed by the data subfolder name, joined with no separator.
            rv                      = config_System.Directory_UserData + config_System.Directory_Data;
            config_System           = null;
            return rv;
        }

        //**********************************************************
        // getUserLogsDirectory - Get the folder where the logs are.
        //**********************************************************
        private string getUserLogsDirectory()
        {
            string rv = "";
            Config_System config_System = new Config_System();
            // User data folder followed by the logs subfolder name, joined with no separator.
            rv                      = config_System.Directory_UserData + config_System.Directory_Logs;
            config_System           = null;
            return rv;
        }

        //**********************************************************
        // getOldUserDataDirectory - Get the folder where the database is.
        //**********************************************************
        private string getOldUserDataDirectory()
        {
            string rv = "";
            Config_System config_System = new Config_System();
            rv                      = config_System.Directory_Program + config_System.Directory_Data;
            config_System           = null;
            return rv;
        }

        //**********************************************************
        // GetProductCode -
        // productCodeType 0 = Prod; 1 = Ed.
        //**********************************************************
        public string GetProductCode(int productCodeType)
        {
            string errorText            = "";
            if (!this.loadConfigFile())	//	Loads any data sets from the XML definition file.
            {
                return errorText;
            }
            else
            {
                // PRODUCTCODES needs at least two rows: row 0, column 0 is the product code and
                // row 1, column 0 the edition code; fewer rows throw IndexOutOfRangeException.
                DataTable temp_dt	= this.dataSet.Tables["PRODUCTCODES"];
                if (temp_dt != null)
                {
                    string prodCode = temp_dt.Rows[0][0].ToString();
                    string editCode = temp_dt.Rows[1][0].ToString();
                    // 0 selects the product code; any other value, such as 5, selects the edition
                    // code.
                    if (productCodeType == 0)
                    {
                        errorText   = prodCode;
                    }
                    else
                    {
                        errorText   = editCode;
                    }
                }
            }
            // An absent PRODUCTCODES table gives an empty string.
            return errorText;
        }

        //**********************************************************
        // RemoveFiles -
        //**********************************************************
        public bool RemoveFiles()
        {
            bool rv = false;

            FolderFunctions folderFunctions = new FolderFunctions();
            string directory_currentDirectory       = AppDomain.CurrentDomain.BaseDirectory + "\\";
            string directory_systemFiles            = directory_currentDirectory + DIRECTORY_SYSTEMFILES;

            folderFunctions                     = null;
            rv  = true; 
            return rv;
        }

        //**********************************************************
        // SetPermissions -
        //**********************************************************
        public bool SetPermissions()
        {
            bool rv = false;

            NTAccount accountEveryone   = new NTAccount("Everyone"); 
            // NTAccount.ToString gives the account name as given, which the permission checks then
            // search for in rule identities.
            string userEveryone = accountEveryone.ToString(); 
            string programDirectory     = GetProgramDirectory();
            string userDataDir          = this.getUserDataDirectory();
            string userLogsDir          = this.getUserLogsDirectory();
            string databaseDataDir      = GetDataDirectory();
            string databaseLogsDir      = GetLogsDirectory();

            //  Directories to give "Everyone" full control.  
            //  *These must be done first:
            string directory            = userDataDir;
            string fileName             = "EOSUser.accdb";
            // Grants Everyone full control of the user database file only when FileHasPermission
            // finds no such rule; a check that throws is logged and treated as no permission, so
            // the grant is then attempted.
            bool hasPermission          = this.FileHasPermission(directory + "/" + fileName , userEveryone, FileSystemRights.FullControl);
            if (!hasPermission)
            {
                this.AddFileSecurity(directory + "/" + fileName, userEveryone, FileSystemRights.FullControl, AccessControlType.Allow);
            }
            directory                   = userLogsDir;
            fileName                    = "EasyOrganizerSuite.log";
            // Same check and grant for the log file in the user logs folder.
            hasPermission               = this.FileHasPermission(directory + "/" + fileName , userEveryone, FileSystemRights.FullControl);
            if (!hasPermission)
            {
                this.AddFileSecurity(directory + "/" + fileName, userEveryone, FileSystemRights.FullControl, AccessControlType.Allow);
            }
           

            //  Directories to give "Administrators" full control.
            NTAccount accountAdmin      = new NTAccount("administrators"); 
            string userAdministrators   = accountAdmin.ToString(); 
            // The common program files folder is checked for an Administrators full control rule
            // and given one if none is found.
            directory                   = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles);
            hasPermission               = this.HasPermission(directory , userAdministrators, FileSystemRights.FullControl);
            if (!hasPermission)
            {
                this.AddDirectorySecurity(directory, userAdministrators, FileSystemRights.FullControl, AccessControlType.Allow);
            }

            accountAdmin                = null;
            accountEveryone             = null;
            // Always true; failures are only logged by the helpers.
            rv                          = true; 
            return rv;
        }

        //**********************************************************
        //  HasPermission(string FileName, string Account, FileSystemRights Rights)
        //**********************************************************
        public bool HasPermission (string FileName, string Account, FileSystemRights Rights)
        {
            bool rv = false; 
            // Treats the path as a directory and reads its rules, explicit and inherited, with
            // identities as account names.
            DirectoryInfo dinfo         = new DirectoryInfo(FileName);
            DirectorySecurity dSecurity = dinfo.GetAccessControl();
            foreach (FileSystemAccessRule fsAccessRule in dSecurity.GetAccessRules(true, true, typeof(NTAccount)))
            {
                // Matches when the account name appears after the first character of the identity:
                // BUILTIN\Administrators contains administrators at index 8 and matches, while an
                // identity exactly equal to the account gives index 0 and does not;
                // FileHasPermission adds an equality test for that case.
                if (fsAccessRule.IdentityReference.ToString().ToLower().IndexOf(Account.ToLower()) > 0)
                {
                    // The rights must equal the requested value exactly; a rule granting only
                    // Modify does not count as FullControl.
                    if (fsAccessRule.FileSystemRights == Rights)
                    {
                        rv = true;
                        break;
                    }
                }
            }
            return rv;
        }


        //**********************************************************
        // AddDirectorySecurity -
        //  This function will add the file right rule to the specified
        //  file name.
        //  Example of caller usage of this function:
        //      NTAccount account   = new NTAccount("administrator"); 
        //      AddDirectorySecurity("C:\\myfile.txt", account.ToString(), 
        //          FileSystemRights.FullControl, AccessControlType.Allow)
        // AccessControlType.Allow | AccessControlType.Deny
        // FileSystemRights.AppendData Enables backward compatibility with legacy applications. 
        //      This value is no longer used, but is retained for backward compatibility.
        // FileSystemRights.ChangePermissions The right to change the security and audit rules associated 
        //      with a file or folder.
        // FileSystemRights.CreateDirectories The right to create a folder.
        // FileSystemRights.CreateFiles The right to create a file.
        // FileSystemRights.Delete The right to delete a folder or file.
        // FileSystemRights.DeleteSubdirectoriesAndFiles The right to delete a folder and any files 
        //      contained within that folder.
        // FileSystemRights.ExecuteFile Permission to execute a file. If the file is a .NET Framework 
        //      assembly, ExecuteFile cannot execute the assembly. 
        // FileSystemRights.FullControl Reads and writes files or folders and executes programs. 
        //      Includes the ability to delete subfolders and files and to change permissions.
        // FileSystemRights.ListDirectory The right to read the contents of a folder.
        // FileSystemRights.Modify The right to read, overwrite, execute, and delete a file or folder.
        // FileSystemRights.Read The right to read a file.
        // FileSystemRights.ReadAndExecute The right to read and execute a file.
        // FileSystemRights.ReadAttributes The right to read the attributes of a file or folder.
        // FileSystemRights.ReadData The right to read and write from a file.
        // FileSystemRights.ReadExtendedAttributes The right to read the extended attributes of a 
        //      file or folder, such as what encryption methods are in place.
        // FileSystemRights.ReadPermissions The right to read the permissions associated with a file or folder.
        // FileSystemRights.Synchronize The right to open a file or folder to perform 
        //      synchronization, such as if it is in use. 
        //**********************************************************
        public void AddDirectorySecurity (string FileName, string Account, FileSystemRights Rights, 
            AccessControlType ControlType)
        {
            DirectoryInfo dInfo         = new DirectoryInfo(FileName);
            if (dInfo != null)
            {
                try
                {
                    // Reads the current security descriptor, adds the rule in memory and writes it
                    // back; each stage that fails is logged separately and the method returns
                    // normally, so callers cannot tell success from failure.
                    DirectorySecurity dSecurity = dInfo.GetAccessControl();
                    if (dSecurity != null)
                    {
                        try
                        {
                            // The rule is built without inheritance flags, so it applies to the
                            // directory itself and not to the files or subfolders inside it.
                            dSecurity.AddAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));
                            try
                            {
                                dInfo.SetAccessControl(dSecurity);
                            }
                            catch (System.Exception ex)
                            {
                                errorLogger.LogError(MODULENAME, "AddDirectorySecurity()", ex.Message
                                    + Environment.NewLine + "Directory: " + FileName
                                    + Environment.NewLine + "Account: " + Account
                                    + Environment.NewLine + "Rights: " + Rights
                                    , ex.StackTrace, ex);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            errorLogger.LogError(MODULENAME, "AddDirectorySecurity()", ex.Message
                                + Environment.NewLine + "File: " + FileName
                                + Environment.NewLine + "Account: " + Account
                                + Environment.NewLine + "Rights: " + Rights
                                , ex.StackTrace, ex);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    errorLogger.LogError(MODULENAME, "AddDirectorySecurity()", ex.Message
                        + Environment.NewLine + "File: " + FileName
                        + Environment.NewLine + "Account: " + Account
                        + Environment.NewLine + "Rights: " + Rights
                        , ex.StackTrace, ex);
                }
            }
        }

        //**********************************************************
        // RemoveDirectorySecurity -
        //  This function will remove the file right rule from the
        //  specified directory.
        //**********************************************************
        public void RemoveDirectorySecurity (string FileName, string Account, FileSystemRights Rights, 
            AccessControlType ControlType)
        {
            DirectoryInfo dInfo         = new DirectoryInfo(FileName);
            if (dInfo != null)
            {
                try
                {
                    DirectorySecurity dSecurity = dInfo.GetAccessControl();
                    if (dSecurity != null)
                    {
                        try
                        {
                            // RemoveAccessRule takes the given rights away from a matching rule
                            // for the account and control type; the change takes effect only when
                            // written back on the next line.
                            dSecurity.RemoveAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));
                            dInfo.SetAccessControl(dSecurity);
                        }
                        catch (System.Exception ex)
                        {
                            errorLogger.LogError(MODULENAME, "RemoveDirectorySecurity(string FileName, string Account, FileSystemRights Rights, AccessControlType ControlType)", ex.Message
                                + Environment.NewLine + "Directory: " + FileName
                                + Environment.NewLine + "Account: " + Account
                                + Environment.NewLine + "Rights: " + Rights
                                , ex.StackTrace, ex);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    errorLogger.LogError(MODULENAME, "RemoveDirectorySecurity(string FileName, string Account, FileSystemRights Rights, AccessControlType ControlType)", ex.Message
                        + Environment.NewLine + "Directory: " + FileName
                        + Environment.NewLine + "Account: " + Account
                        + Environment.NewLine + "Rights: " + Rights
                        , ex.StackTrace, ex);
                }
            }
        }

        //**********************************************************
        //  FileHasPermission(string FileName, string Account, FileSystemRights Rights)
        //**********************************************************
        public bool FileHasPermission (string FileName, string Account, FileSystemRights Rights)
        {
            bool rv = false; 
            try
            {
                FileInfo fInfo          = new FileInfo(FileName);
                // Reads the file's rules, explicit and inherited, as account names; a file that
                // cannot be read throws, which is logged and gives false.
                FileSecurity fAccessRule = fInfo.GetAccessControl();
                foreach (FileSystemAccessRule fsAccessRule in fAccessRule.GetAccessRules(true, true, typeof(NTAccount)))
                {
                    // Accepts an identity holding the account after its first character, or one
                    // equal to it: both BUILTIN\Users and a bare Users match the account Users.
                    if (fsAccessRule.IdentityReference.ToString().ToLower().IndexOf(Account.ToLower()) > 0 || 
                        fsAccessRule.IdentityReference.ToString() == Account)
                    {
                        // Rights must equal the requested value exactly.
                        if (fsAccessRule.FileSystemRights == Rights)
                        {
                            rv              = true;
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                errorLogger.LogError(MODULENAME, "FileHasPermission(string FileName, string Account, FileSystemRights Rights)", ex.Message
                    + Environment.NewLine + "Directory: " + FileName
                    + Environment.NewLine + "Account: " + Account
                    + Environment.NewLine + "Rights: " + Rights
                    , ex.StackTrace, ex);
            }
            return rv;
        }

        //**********************************************************
        // AddFileSecurity -
        //  This function will add the file right rule to the specified
        //  file name.
        //  Example of caller usage of this function:
        //      NTAccount account   = new NTAccount("administrator"); 
        //      AddFileSecurity("C:\\myfile.txt", account.ToString(), 
        //          FileSystemRights.FullControl, AccessControlType.Allow)
        //  AccessControlType.Allow | AccessControlType.Deny
        // FileSystemRights.AppendData Enables backward compatibility with legacy applications. 
        //      This value is no longer used, but is retained for backward compatibility.
        // FileSystemRights.ChangePermissions The right to change the security and audit rules associated 
        //      with a file or folder.
        // FileSystemRights.CreateDirectories The right to create a folder.
        // FileSystemRights.CreateFiles The right to create a file.
        // FileSystemRights.Delete The right to delete a folder or file.
        // FileSystemRights.DeleteSubdirectoriesAndFiles The right to delete a folder and any files 
        //      contained within that folder.
        // FileSystemRights.ExecuteFile Permission to execute a file. If the file is a .NET Framework 
        //      assembly, ExecuteFile cannot execute the assembly. 
        // FileSystemRights.FullControl Reads and writes files or folders and executes programs. 
        //      Includes the ability to delete subfolders and files and to change permissions.
        // FileSystemRights.ListDirectory The right to read the contents of a folder.
        // FileSystemRights.Modify The right to read, overwrite, execute, and delete a file or folder.
        // FileSystemRights.Read The right to read a file.
        // FileSystemRights.ReadAndExecute The right to read and execute a file.
        // FileSystemRights.ReadAttributes The right to read the attributes of a file or folder.
        // FileSystemRights.ReadData The right to read and write from a file.
        // FileSystemRights.ReadExtendedAttributes The right to read the extended attributes of a 
        //      file or folder, such as what encryption methods are in place.
        // FileSystemRights.ReadPermissions The right to read the permissions associated with a file or folder.
        // FileSystemRights.Synchronize The right to open a file or folder to perform 
        //      synchronization, such as if it is in use. 
        //**********************************************************
        public void AddFileSecurity (string FileName, string Account, FileSystemRights Rights, 
            AccessControlType ControlType)
        {
            FileInfo fInfo          = new FileInfo(FileName);
            if (fInfo != null)
            {
                try
                {
                    // Same three-stage read, add and write as AddDirectorySecurity, for a single
                    // file; every failure is logged and swallowed.
                    FileSecurity fSecurity = fInfo.GetAccessControl();
                    if (fSecurity != null)
                    {
                        try
                        {
                            // A rule without inheritance flags, applied to the file alone.
                            fSecurity.AddAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));
                            try
                            {
                                fInfo.SetAccessControl(fSecurity);
                            }
                            catch (System.Exception ex)
                            {
                                errorLogger.LogError(MODULENAME, "AddFileSecurity()", ex.Message
                                    + Environment.NewLine + "File: " + FileName
                                    + Environment.NewLine + "Account: " + Account
                                    + Environment.NewLine + "Rights: " + Rights
                                    , ex.StackTrace, ex);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            errorLogger.LogError(MODULENAME, "AddFileSecurity()", ex.Message
                                + Environment.NewLine + "File: " + FileName
                                + Environment.NewLine + "Account: " + Account
                                + Environment.NewLine + "Rights: " + Rights
                                , ex.StackTrace, ex);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    errorLogger.LogError(MODULENAME, "AddFileSecurity()", ex.Message
                        + Environment.NewLine + "File: " + FileName
                        + Environment.NewLine + "Account: " + Account
                        + Environment.NewLine + "Rights: " + Rights
                        , ex.StackTrace, ex);
                }
            }
        }

        //**********************************************************
        // RemoveFileSecurity -
        //  This function will remove the file right rule from the
        //  specified file name.
        //**********************************************************
        public void RemoveFileSecurity (string FileName, string Account, FileSystemRights Rights, 
            AccessControlType ControlType)
        {
            FileInfo fInfo          = new FileInfo(FileName);
            if (fInfo != null)
            {
                try
                {
                    FileSecurity fSecurity = fInfo.GetAccessControl();
                    if (fSecurity != null)
                    {
                        try
                        {
                            // Removes the given rights from a matching file rule and writes the
                            // descriptor back; errors are only logged.
                            fSecurity.RemoveAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));
                            fInfo.SetAccessControl(fSecurity);
                        }
                        catch (System.Exception ex)
                        {
                            errorLogger.LogError(MODULENAME, "RemoveFileSecurity(string FileName, string Account, FileSystemRights Rights, AccessControlType ControlType)", ex.Message
                                + Environment.NewLine + "File: " + FileName
                                + Environment.NewLine + "Account: " + Account
                                + Environment.NewLine + "Rights: " + Rights
                                , ex.StackTrace, ex);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    errorLogger.LogError(MODULENAME, "RemoveFileSecurity(string FileName, string Account, FileSystemRights Rights, AccessControlType ControlType)", ex.Message
                        + Environment.NewLine + "File: " + FileName
                        + Environment.NewLine + "Account: " + Account
                        + Environment.NewLine + "Rights: " + Rights
                        , ex.StackTrace, ex);
                }
            }
        }

        //**********************************************************
        // SetRegistryKeyValue -
        // Saves the value in the registry.  Always returns blank.
        //**********************************************************
        public string SetRegistryKeyValue(string valuename, string value)
        {
            string message		= "";
            RegistryManager registryManager = new RegistryManager();
            // The save result is discarded; callers always get an empty string back.
            bool rv             =registryManager.SaveRegistryKeyValue(valuename, value); 
            registryManager     = null;
            return message;
        }
        //**********************************************************
        // GetRegistryKeyValue -
        // Returns the value of the regsettinfile.  
        //  If error, returns blank
        //**********************************************************
        public string GetRegistryKeyValue(string valuename)
        {
            string message      = "";
            RegistryManager registryManager = new RegistryManager();
            // Returns whatever RegistryManager reads for the value name.
            message             = registryManager.GetRegistryKeyValue(valuename);
            registryManager     = null;
            return message;
        }

        //**********************************************************
        // GetCurrentBuildNumber -
        //**********************************************************
        public int GetCurrentBuildNumber()
        {
            int currentBuild                = 0;
            Modules modules      = new Modules();
            // Logs the module ID so an unexpected build can be traced to the row read.
            errorLogger.LogInfo(MODULENAME, "GetCurrentBuildNumber()", "this.currentModuleID = " + this.currentModuleID, "");
            DataTable dt        = modules.Load(this.currentModuleID);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // The stored build is converted to an integer; no row gives 0 and non-numeric
                    // text throws FormatException.
                    currentBuild    = Convert.ToInt32(dt.Rows[0][modules.FIELD_MODULEBUILD].ToString());
                }
            }
            modules              = null;
            return currentBuild;
        }

        //**********************************************************
        // GetCurrentVersionNumber -
        //**********************************************************
        public decimal GetCurrentVersionNumber()
        {
            decimal currentVersion          = 0.0m;
            Modules modules      = new Modules();
            errorLogger.LogInfo(MODULENAME, "GetCurrentVersionNumber()", "this.currentModuleID = " + this.currentModuleID, "");
            DataTable dt        = modules.Load(this.currentModuleID);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // Parsed with the current culture's number format; no row gives 0.
                    currentVersion  = Convert.ToDecimal(dt.Rows[0][modules.FIELD_MODULEVERSION].ToString());
                }
            }
            modules              = null;
            return currentVersion;
        }

        #endregion


        //**********************************************************
        // GetAutoBackupDirectory -
        //**********************************************************
        public string GetAutoBackupDirectory()
        {
            string directoryName        = "";
            Preference pref             = new Preference();
            bool loaded                 = pref.Load();

            // The user's auto-backup folder from preferences, as stored.
            directoryName               = pref.AutoBackup_Directory;
            pref                = null;

            return directoryName;
        }

        //**********************************************************
        // GetExtension -
        //**********************************************************
        public string GetExtension(string filePath)
        {
            string rv = "";
            if (filePath != "")
            {
                // Text after the last dot, lowercased: a.b.ETC gives etc, and a name with no dot
                // gives an empty string.
                int iExt = filePath.LastIndexOf(".");
                if (iExt >= 0)
                {
                    rv = filePath.Substring(iExt+1).ToLower();
                }
            }
            return rv;
        }

        //**********************************************************
        // GetNextDesignChartID -
        //**********************************************************
        private int GetNextDesignChartID()
        {
            int nextDesignChartID   = 0;

            DesignCharts designCharts       = new DesignCharts();
            DataTable dt        = designCharts.Load();
            // Finds the largest stored chart ID.
            foreach (DataRow dr in dt.Rows)
            {
                int designChartID       = Convert.ToInt32(dr[designCharts.FIELD_DESIGNCHARTID].ToString());
                if (designChartID > nextDesignChartID)
                {
                    nextDesignChartID       = designChartID;
                }
            }
            // Raises the base to 500000 so new IDs start above it: maximum 12 gives 500001,
            // maximum 500010 gives 500011.
            if (nextDesignChartID < 500000)
            {
                nextDesignChartID       = 500000;
            }
            nextDesignChartID++;
            designCharts            = null;

            return nextDesignChartID;
        }

        //**********************************************************
        // GetNextDesignChartThreadID -
        //**********************************************************
        private int GetNextDesignChartThreadID()
        {
            int nextDesignChartThreadID = 0;

            DesignChartThreads designChartThreads   = new DesignChartThreads();
            DataTable dt        = designChartThreads.Load();
            foreach (DataRow dr in dt.Rows)
            {
                int designChartThreadID = Convert.ToInt32(dr[designChartThreads.FIELD_DESIGNCHARTTHREADID].ToString());
                if (designChartThreadID > nextDesignChartThreadID)
                {
                    nextDesignChartThreadID     = designChartThreadID;
                }
            }
            // Same floor and increment for design chart thread IDs.
            if (nextDesignChartThreadID < 500000)
            {
                nextDesignChartThreadID     = 500000;
            }
            nextDesignChartThreadID++;
            designChartThreads                  = null;

            return nextDesignChartThreadID;
        }

        //**********************************************************
        // GetNextDesignChartColumnID -
        //**********************************************************
        private int GetNextDesignChartColumnID()
        {
            int nextColumnID            = 0;

            DesignChartColumns columns      = new DesignChartColumns();
            DataTable dt        = columns.Load();
            foreach (DataRow dr in dt.Rows)
            {
                int columnID            = Convert.ToInt32(dr[columns.FIELD_COLUMNID].ToString());
                if (columnID > nextColumnID)
                {
                    nextColumnID        = columnID;
                }
            }
            // Same floor and increment for design chart column IDs.
            if (nextColumnID < 500000)
            {
                nextColumnID            = 500000;
            }
            nextColumnID++;
            columns              = null;

            return nextColumnID;
        }

        //**********************************************************
        // RenumberDesignChartThreadIDs -
        //**********************************************************
        private DataTable RenumberDesignChartThreadIDs(DataTable dataTable)
        {
            DesignChartThreads designChartThreads   = new DesignChartThreads();
            DataTable dt        = dataTable;
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                     dr[designChartThreads.FIELD_DESIGNCHARTTHREADID]    = this.nextDesignChartThreadID;
                     this.nextDesignChartThreadID++;
                }
            }
            designChartThreads                  = null;

            return dt;
        }

        //**********************************************************
        // RenumberDesignChartColumnIDs -
        //**********************************************************
        private DataTable RenumberDesignChartColumnIDs(DataTable dataTable)
        {
            DesignChartColumns columns      = new DesignChartColumns();
            DataTable dt        = dataTable;
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                     dr[columns.FIELD_COLUMNID]          = this.nextDesignChartColumnID;
                     this.nextDesignChartColumnID++;
                }
            }
            columns             = null;

            return dt;
        }

#region CommonControl Functions Calls ------
        /*
        *The following functions are calls from the commoncontrols+++++++++++++++++
        */

        //**********************************************************
        // ProgressBarInit -
        //**********************************************************
        public void InitializeProgressBar(string text, int minimum, int maximum, int step)
        {
            if(this.progressBar != null)
            {
                this.progressBar.Minimum    = minimum;
                this.progressBar.Maximum    = maximum;
                this.progressBar.Step       = step;
                // Value starts at the minimum; later values given to UpdateProgressBar have to
                // stay between minimum and maximum, or the ProgressBar throws
                // ArgumentOutOfRangeException.
                this.progressBar.Value      = minimum;
                this.progressBar.Visible    = true;
            }
            if(this.labelCurrentProcess != null)
            {
                // The label is resized to 376 by 32 while the bar is shown; TerminateProgressBar
                // sets it back to 376 by 104.
                this.labelCurrentProcess.Size   = new Size(376, 16*2);
                this.labelCurrentProcess.Text   = text;
            }
        }

        //**********************************************************
        // ProgressBarSet -
        //**********************************************************
        public void UpdateProgressBar (string text, int percentDone)
        {
            string subString    = "(Not Responding)";
            if(this.updateWizardForm != null) 
            {
                // If the form title contains (Not Responding), that text is replaced with
                // (Processing ... ).
                int substringIndex  = this.updateWizardForm.Text.IndexOf(subString);
                if (substringIndex != -1)
                {
                    this.updateWizardForm.Text  = this.updateWizardForm.Text.Replace(subString, "(Processing ... )");
                }
            }
            if(this.labelCurrentProcess != null) 
            {
                this.labelCurrentProcess.Text   = text;
                // Label and form are repainted at once instead of waiting for the message loop.
                this.labelCurrentProcess.Refresh();
            }
            if(this.updateWizardForm != null) 
            {
                this.updateWizardForm.Refresh();
            }
            if(this.progressBar != null) 
            {
                // Sets the bar to the given value; despite the parameter name, addDesignChartFiles
                // passes a file count within the range set by InitializeProgressBar.
                this.progressBar.Value   = percentDone;
            }
            // DoEvents processes pending window messages so the UI repaints and responds during
            // long work on its own thread; event handlers can run during this call.
            System.Windows.Forms.Application.DoEvents();
        }

        //**********************************************************
        // UpdateCurrentProcess -
        //**********************************************************
        public void UpdateCurrentProcess(string text)
        {
            // With no label nothing happens, not even message pumping; with a label, the text is
            // set, label and form are repainted and pending messages are processed.
            if(this.labelCurrentProcess != null) 
            {
                this.labelCurrentProcess.Text   = text;
                this.labelCurrentProcess.Refresh();
                if(this.updateWizardForm != null) 
                {
                    this.updateWizardForm.Refresh();
                }
                System.Windows.Forms.Application.DoEvents();
            }
        }
        //**********************************************************
        // ProgressBarStop -
        //**********************************************************
        public void TerminateProgressBar()
        {
            if(this.progressBar != null)
            {
                // Zeroes the range and value and hides the bar.
                this.progressBar.Minimum = 0;
                this.progressBar.Maximum = 0;
                this.progressBar.Step = 0;
                this.progressBar.Value = 0;
                this.progressBar.Visible = false;
            }
            if(this.labelCurrentProcess != null)
            {
                this.labelCurrentProcess.Size   = new Size(376, 104);
            }
        }
#endregion


        //**********************************************************
        // IsExistingFile - Determines if file exists.
        //**********************************************************
        public bool IsExistingFile(string filePath)
        {
            bool rv = false;
            FileFunctions fileFunctions = new FileFunctions();
            // Delegates to FileFunctions, creating a new helper per call.
            rv              = fileFunctions.IsExistingFile(filePath);
            fileFunctions   = null;
            return rv;
        }

        //**********************************************************
        // CopyTo - copies a single file from one directory to
        // another.
        //**********************************************************
        public bool CopyTo (string sourceDirectory, string targetDirectory, string fileName)
        {
            bool rv                     = false;
            bool deleteExistingTargetFile = false;
            // Copies without deleting an existing target first.
            rv              = this.CopyTo(sourceDirectory, targetDirectory, fileName, deleteExistingTargetFile); 
            return rv;
        }
        //**********************************************************
        // CopyTo - copies a single file from one directory to
        // another.
        //**********************************************************
        public bool CopyTo (string sourceDirectory, string targetDirectory, string fileName, bool deleteExistingTargetFile)
        {
            bool rv = false;
            FileFunctions fileFunctions = new FileFunctions();
            // Source existence is checked first; an absent source is logged with a message naming
            // update.ini, whichever caller asked for the copy, and gives false.
            if (this.IsExistingFile(sourceDirectory + "\\" + fileName))
            {
                try
                {
                    // A backslash is appended to both directory arguments before FileFunctions
                    // does the copy.
                    fileFunctions.CopyTo(sourceDirectory + "\\", targetDirectory + "\\", fileName, deleteExistingTargetFile);
                    rv = true;
                }
                catch(System.UnauthorizedAccessException ex)
                {
                    // Access-denied failures and all other exceptions are logged with the full
                    // arguments and give false.
                    errorLogger.LogError(MODULENAME, "CopyTo(string sourceDirectory, string targetDirectory, string fileName, bool deleteExistingTargetFile)", ex.Message
                        + Environment.NewLine + "sourceDirectory = " + sourceDirectory
                        + Environment.NewLine + "targetDirectory = " + targetDirectory
                        + Environment.NewLine + "fileName = " + fileName
                        + Environment.NewLine + "deleteExistingTargetFile = " + deleteExistingTargetFile
                        , ex.StackTrace, ex);
                }
                catch(System.Exception ex)
                {
                    errorLogger.LogError(MODULENAME, "CopyTo(string sourceDirectory, string targetDirectory, string fileName, bool deleteExistingTargetFile)", ex.Message
                        + Environment.NewLine + "sourceDirectory = " + sourceDirectory
                        + Environment.NewLine + "targetDirectory = " + targetDirectory
                        + Environment.NewLine + "fileName = " + fileName
                        + Environment.NewLine + "deleteExistingTargetFile = " + deleteExistingTargetFile
                        , ex.StackTrace, ex);
                }
            }
            else
            {
                rv = false; 
                string text = "File is missing in update.ini" + Environment.NewLine + "FILE NAME:  " + fileName;
                string stackTrace = "Stack Trace does not exist.";
                errorLogger.LogError(MODULENAME, "CopyTo(string sourceDirectory, string targetDirectory, string fileName, bool deleteExistingTargetFile)", text
                    + Environment.NewLine + "sourceDirectory = " + sourceDirectory
                    + Environment.NewLine + "targetDirectory = " + targetDirectory
                    + Environment.NewLine + "fileName = " + fileName
                    + Environment.NewLine + "deleteExistingTargetFile = " + deleteExistingTargetFile
                    , stackTrace, null);
            }
            fileFunctions = null;
            return rv;
        }

        //**********************************************************
        // DeleteFile - deletes the specified file path.
        //**********************************************************
        public bool DeleteFile (string filePath)
        {
            bool rv = false;
            try
            {
                FileFunctions fileFunctions = new FileFunctions();

                // Any exception, including access denied, is logged and gives false; otherwise the
                // delete counts as success.
                fileFunctions.DeleteFile( filePath, true);
                rv = true;
                fileFunctions = null;
            }
            catch (System.UnauthorizedAccessException ex)
            {
                errorLogger.LogError(MODULENAME, "DeleteFile(string filePath)", ex.Message + Environment.NewLine + "fileName = " + filePath, ex.StackTrace, ex);
            }
            catch (System.Exception ex)
            {
                errorLogger.LogError(MODULENAME, "DeleteFile(string filePath)", ex.Message + Environment.NewLine + "fileName = " + filePath, ex.StackTrace, ex);
            }
            return rv;
        }

        //**********************************************************
        // GetUserVersion - This is the user's current version.
        //**********************************************************
        public string GetUserVersion()
        {
            string userVersion          = "";
            Modules modules      = new Modules();

            DataTable dt        = modules.Load(this.currentModuleID);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    DataRow dr          = dt.Rows[0]; 
                    // Version text as stored for the current module; empty when no row exists.
                    userVersion         = dr[modules.FIELD_MODULEVERSION].ToString();
                }
            }
            modules              = null;

            return userVersion;
        }

        //**********************************************************
        // GetUserBuild - This is the user's current build.
        //**********************************************************
        public string GetUserBuild()
        {
            string userBuild            = "";
            Modules modules      = new Modules();

            DataTable dt        = modules.Load(this.currentModuleID);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    DataRow dr          = dt.Rows[0]; 
                    // Build text as stored; deleteUserThreadChartColumns tests it with isNumber
                    // before comparing.
                    userBuild           = dr[modules.FIELD_MODULEBUILD].ToString();
                }
            }
            modules              = null;

            return userBuild;
        }

        //**********************************************************
        // RegisterSystemFiles -
        //**********************************************************
        public bool RegisterSystemFiles()
        {
            bool rv         = false;
            string stSillyText  = "Please wait while the system files are being updated ... ";
            rv              = loadConfigFile();	//	Loads any data sets from the XML definition file.
            if (rv)
            {
                if (this.dataSet != null)
                {
                    if (this.dataSet.Tables[this.TABLE_NAME_REGISTERSYSTEMFILE] != null)
                    {
                        DataView dv         = new DataView(this.dataSet.Tables[this.TABLE_NAME_REGISTERSYSTEMFILE], "", "", DataViewRowState.CurrentRows);
                        // Files to register are found under the program directory, with their
                        // names appended directly.
                        string programDirectory     = this.GetProgramDirectory();
                        for (int i = 0; i < dv.Count; i++)
                        {
                            DataRowView DV  = dv[i];
                            this.UpdateCurrentProcess(stSillyText + "\n" + 
                                "Registering files ... " + "\n" + 
                                (i+1) + " of " + dv.Count + " ... " + "\n" + 
                                DV["FILENAME"].ToString() + " ... ");
                            string filePath = programDirectory + DV["FILENAME"].ToString();
                            // Unlike the copy lists, every row is attempted even after a failure;
                            // the last file's result is returned.
                            rv              = registerFile(filePath);
                        }
                        dv                  = null;
                    }
                    else
                    {
                        // No REGISTERSYSTEMFILE table counts as success.
                        rv              = true;
                    }
                }
            }
            this.UpdateCurrentProcess(stSillyText + "\n" + 
                "Finished registering files ... ");
            return rv;
        }

        //**********************************************************
        // registerFile -
        //**********************************************************
        private bool registerFile(string filePath)
        {
            bool rv                     = false;
            // An absent file gives false without starting anything.
            if (this.IsExistingFile(filePath))
            {
                try
                {
                    // The /s switch runs regsvr32 silently; the path is quoted so folders with
                    // spaces are passed as one argument.
                    string arg			= "/s " + "\"" + filePath + "\"";
                    Process process		= new Process();
                    process.StartInfo.FileName = "regsvr32.exe";
                    process.StartInfo.Arguments = arg;
                    // No shell and no window; standard output is redirected and not read.
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.RedirectStandardOutput = true;			
                    process.Start();
                    // Waits for regsvr32 to finish; the exit code is not read, so success means it
                    // started and exited.
                    process.WaitForExit();
                    process.Close();
                    rv              = true;
                }
                catch (System.Exception ex)
                {
                    errorLogger.LogError(MODULENAME, "registerFile(string filePath)", ex.Message + Environment.NewLine + "filePath = " + filePath, ex.StackTrace, ex);
                    rv              = false;
                }
            }
            else
            {
                rv = false; 
            }
            return rv;
        }


        //**********************************************************
        // isNumber - Determins if a string can be converted to
        // an integer.  If so, we can safely assume it is a number.
        //**********************************************************
        private bool isNumber ( string numberText )
        {
            try
            {
                // Accepts anything Convert.ToInt32 parses: " 12 " and "-3" give true, "12.5" and
                // "99999999999" give false, and a null string converts to 0 and gives true.
                int numero = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }


        // moduleData
        //**********************************************************
        // GetModuleDataRow - 
        //**********************************************************
        public DataRow GetModuleDataRow(int moduleID)
        {
            DataRow dr              = null;
            Modules modules      = new Modules();
            // Looks up the module row by ID; null when absent.
            dr                  = modules.Find(moduleID);
            modules              = null;
            return dr;
        }

        //**********************************************************
        // GetModuleName - 
        //**********************************************************
        public string GetModuleName(int moduleID)
        {
            string rv                   = "";
            Modules modules      = new Modules();
            // Empty string when the module does not exist.
            DataRow dr                  = this.GetModuleDataRow(moduleID);
            if(dr != null)
            {
                rv = dr[modules.FIELD_MODULENAME].ToString();
            }
            modules              = null;
            dr                  = null;
            return rv;
        }

        //**********************************************************
        // GetModuleDescription - 
        //**********************************************************
        public string GetModuleDescription(int moduleID)
        {
            string rv                   = "";
            Modules modules      = new Modules();
            // Empty string when the module does not exist.
            DataRow dr                  = this.GetModuleDataRow(moduleID);
            if(dr != null)
            {
                rv = dr[modules.FIELD_MODULEDESCRIPTION].ToString();
            }
            modules              = null;
            dr                  = null;
            return rv;
        }

        // licenseData

        //**********************************************************
        // getLicenseDataRow - 
        //**********************************************************
        private DataRow getLicenseDataRow(int moduleID)
        {
            DataRow dr                  = null;
            Licenses license    = new Licenses();
            // Uses FindByModule, while GetQueryString and setServiceAgreementInfo use
            // Licenses.Find with the module ID.
            dr                  = license.FindByModule(moduleID);
            license              = null;
            return dr;
        }

        //**********************************************************
        // GetServiceAgreementActivationKey -  
        //**********************************************************
        public string GetServiceAgreementActivationKey(int moduleID)
        {
            string rv                   = "";
            Licenses license    = new Licenses();

            // Key of the license row for the given module, or an empty string.
            DataRow dr                  = this.getLicenseDataRow(moduleID);
            if(dr != null)
            {
                rv = dr[license.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString();
            }
            dr                  = null;
            license              = null;
            return rv;
        }


        //**********************************************************
        // getUserDataRow - 
        //**********************************************************
        private DataRow getUserDataRow()
        {
            DataRow dr          = null;
            Users users      = new Users(); 
            DataTable dt        = users.Load();
            if(dt != null)
            {
                if(dt.Rows.Count > 0)
                {
                    dr          = dt.Rows[0];
                }
            }
            users                        = null;
            return dr;
        }


        //**********************************************************
        // GetWebsiteHomeUrl
        // This retrives the web address, or URL, of the easySuite
        // website.  Backcasting for older packages.
        //**********************************************************
        public string GetWebsiteHomeUrl()
        {
            string sql      = "";
            Config_System config_system = new Config_System();
            // Fresh configuration load per call; the load result is ignored.
            bool bConfigSystem              = config_system.Load();

            sql             = config_system.Website_Home;
            config_system   = null;
            return sql;
        }

        //**********************************************************
        // DisplayMessage - 
        //**********************************************************
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
        {
            DialogResult rv = DialogResult.Cancel;
            // An empty message shows nothing and returns Cancel; otherwise the box is shown with
            // no owner and an empty caption.
            if (message != "")
            {
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                rv              = commonFormFunctions.MsgBox(null, message, "", messageBoxButtons);
                commonFormFunctions = null;
            }
            return rv;
        }


        // License data

        //**********************************************************
        // GetFileName - 
        //**********************************************************
        public string GetFileName(string valueName)
        {
            string rv = "";
            FileNames fileNames = new FileNames();
            // Maps a setting name to its stored file name through the FileNames table; empty when
            // not found.
            DataRow dr          = fileNames.Find(valueName);
            if (dr != null)
            {
                rv              = dr[fileNames.FIELD_FILENAMEVALUE].ToString();
            }
            fileNames           = null;
            dr                  = null;
            return rv;
        }

        //**********************************************************
        // MoveLicenseFromFileToRegistry - 
        //**********************************************************
        public bool MoveLicenseFromFileToRegistry()
        {
            bool rv = false;
            Licenses licenses   = new Licenses();
            string filePath     = licenses.GetFilePath();
            // No license file means nothing is left to move, which counts as success.
            bool fileExists     = this.IsExistingFile(filePath);
            if (fileExists)
            {
                DataTable Licenses    = licenses.Load();
                if (Licenses != null)
                {
                    NewUserLicenses newUserLicenses = new NewUserLicenses();
                    // All license rows are handed to NewUserLicenses in one save.
                    rv  = newUserLicenses.Save(Licenses);
                    // The file is deleted only after a successful save, so a failed save keeps it
                    // and the move is tried again by a later update.
                    if (rv)
                    {
                        filePath    = licenses.GetFilePath();
                        rv          = this.DeleteFile(filePath);
                    }
                    newUserLicenses     = null;
                }
                else
                {
                    // A null license table counts as success and leaves the file in place.
                    rv = true; 
                }
                Licenses        = null;
            }
            else
            {
                rv = true; 
            }
            licenses             = null;
            return rv;
        }

    }
}
