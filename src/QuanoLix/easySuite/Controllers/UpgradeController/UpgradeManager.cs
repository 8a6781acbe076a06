/*
 * Drives an in-place program upgrade. It first asks a web endpoint or web service whether a newer
 * build exists, and checks service-agreement eligibility from a legacy config and license file or
 * from the license store. It then applies the steps listed in XML config files beside the running
 * executable: copying, deleting and registering system files, creating folders, altering the user
 * database schema with SQL built from config rows, adding preference and registry values,
 * numbering rows and importing chart files. Each config source is read once per instance and
 * cached in dataSet, v2DataSet and v2LicenseDataSet, guarded by private loaded flags. Progress
 * goes to an optional form, progress bar and label, pumping the message loop between steps.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using QuanoLix.easySuite.DALController;
using QuanoLix.easySuite.Controllers.UserDataConvertController;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.ActivationController;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.InternetController;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.UpdateDAO;
using DesignChartColumns = QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignChartColumns;


namespace QuanoLix.easySuite.Controllers.UpgradeController
{
  /// <summary>
  /// Results of the update check (errorCode, errorMessage, the upgrade flags, latest version and
  /// build) live in public fields so a wizard can read them after a check method returns. Loaded
  /// config is not re-read by this class, so a fresh instance is needed to pick up changed config
  /// files.
  /// </summary>
  public class UpgradeManager
  {
    #region CONSTANTS
    /// <summary>
    /// Source label passed as the first argument of each ErrorLogger call in this class.
    /// </summary>
    private const string MODULENAME = "UpgradeManager.cs";
    #endregion

    #region PUBLIC VARIABLES
    public Mode currentMode;
    public ErrorLogger errorLogger = new ErrorLogger();
    /// <summary>
    /// Both upgrade config files are looked up in the application base directory by loadConfigFile;
    /// the second is read only when the first one produced text.
    /// </summary>
    public string upgradeConfigFileName = "upgrade.ini";
    public string upgradeSPConfigFileName = "upgrade_sp.ini";
    /// <summary>
    /// ShouldRunInstall reports true when a file with this name sits in the application base
    /// directory.
    /// </summary>
    public string installFileName = "setup.exe";
    /// <summary>
    /// Subfolder names appended under the program directory when data and image files are copied;
    /// the copy code adds backslashes around them.
    /// </summary>
    public string dataFileDirectory = "/data";
    public string imagesFileDirectory = "/images";
    /// <summary>
    /// v2DataSet holds the legacy config tables, v2LicenseDataSet the legacy license table, and
    /// dataSet every table of the upgrade config, such as SYSTEMFILE or ADDFIELD.
    /// </summary>
    public DataSet v2DataSet = new DataSet("V2CONFIG");
    public DataSet v2LicenseDataSet = new DataSet("V2LICENSE");
    public DataSet dataSet = new DataSet("Upgrade");
    /// <summary>
    /// Module whose license, version and build rows are looked up; 0 by default, which
    /// GetUserVersion(int) and GetUserBuild(int) treat as module 1.
    /// </summary>
    public int currentModuleID = 0;
    /// <summary>
    /// Character arrays built from the delimiter strings by setDelimiters, which each constructor
    /// calls; they are not rebuilt if the strings are reassigned later.
    /// </summary>
    public char[] charDashDelimiter;
    public char[] charSpecialDelimiter;
    public char[] charSlashDelimiter;
    public Form upgradeWizardForm;
    public ProgressBar progressBar;
    public Label labelCurrentProcess;
    public string activationKey;
    public string confirmationCode;
    /// <summary>
    /// Once-only guards for the three loaders. Once set they stay true for the life of the
    /// instance, so a file that was missing on the first call is not looked for again.
    /// </summary>
    private bool v2ConfigLoaded = false;
    private bool v2LicenseLoaded = false;
    private bool configLoaded = false;
    /// <summary>
    /// Created on first use by CheckForUpdatesViaWebService and reused after that;
    /// UpgradeViaInternet creates its own local instance instead.
    /// </summary>
    public InternetController.InternetManager internetManager;
    public int invalidPackageID = 999;
    /// <summary>
    /// Service agreement data filled by setServiceAgreementInfo. The package text must be empty or
    /// an integer, because getServiceAgreementType converts it with Convert.ToInt32.
    /// </summary>
    public bool serviceAgreementAvailable = false;
    public string serviceAgreementActivationKey = "";
    public string serviceAgreementActivationDate = "";
    public string serviceAgreementActivationPackage = "";
    public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

    /// <summary>
    /// specialDelimiter closes each name=value pair in GetQueryString(string) and
    /// GetQueryStringPart_Module; GetQueryString() shadows it with a local '&amp;'.
    /// </summary>
    public string dashDelimiter = "-";
    public string specialDelimiter = "x;x";
    public string slashDelimiter = "/";

    /// <summary>
    /// Outcome of the last update check. For UpgradeViaInternet, errorCode 0 means success. The
    /// other fields copy the server's answer and keep their earlier values when the answer lacks a
    /// node.
    /// </summary>
    public int errorCode = 0;
    public string errorMessage = "";
    public bool isUpgradeNeeded = false;
    public bool isUpgradeAllowed = false;
    public string latestBuildDate = "";
    public string latestBuild = "";
    public string latestVersion = "";
    /// <summary>
    /// Set to true by isUpgradeAvailable when the web service call fails; nothing in this class
    /// resets it.
    /// </summary>
    public bool hasProblem = false;

    /// <summary>
    /// Day count that getDaysSinceActivation returns when no activation date is stored. It is
    /// larger than both the Bronze and Silver limits in isEligibleForUpgrade, so an undated Bronze
    /// or Silver agreement is not eligible.
    /// </summary>
    public int neverActivated = 999999;
    /// <summary>
    /// Next free IDs for design chart rows. upgradeDesignCharts seeds them from the database, and
    /// addDesignChartFiles advances nextDesignChartID after each saved chart.
    /// </summary>
    public int nextDesignChartID = 0;
    public int nextDesignChartThreadID = 0;
    public int nextDesignChartColumnID = 0;
    #endregion

    #region CONSTANTS
    /// <summary>
    /// Subfolders under the application base directory that hold the new system files and image
    /// files to be copied.
    /// </summary>
    private readonly string DIRECTORY_SYSTEMFILES = "/systemfiles";
    private readonly string DIRECTORY_SYSTEMIMAGEFILES = "/systemimagefiles";
    /// <summary>
    /// Element names expected in the XML read into the datasets; they must match the config files
    /// exactly, because DataSet.ReadXml names each table after its element.
    /// </summary>
    private readonly string TABLE_NAME_UPDATECONFIG = "UPDATE";
    private readonly string FIELD_UPGRADEPROGRAMNAME = "UPGRADEPROGRAMNAME";
    private readonly string TABLE_NAME_V2SYSTEMFILE = "EASYTHREADS";
    private readonly string TABLE_NAME_V2LICENSEFILE = "LICENSEINFO";
    private readonly string FIELD_PROGRAMNAME = "PROGRAMNAME";
    private readonly string FIELD_DIRECTORY_USERDATA = "DIRECTORY_USERDATA";
    private readonly string FIELD_FILE_USERLICENSE = "FILE_USERLICENSE";
    private readonly string FIELD_SERVICEAGREEMENTKEY = "SERVICEAGREEMENTKEY";
    private readonly string FIELD_SERVICEAGREEMENTACTIVATIONDATE = "SERVICEAGREEMENTACTIVATIONDATE";
    private readonly string FIELD_SERVICEAGREEMENTPACKAGE = "SERVICEAGREEMENTPACKAGE";

    /// <summary>
    /// Upgrade config tables that each list the items one step works on. When such a table is
    /// missing, the step that reads it does nothing and reports success.
    /// </summary>
    private readonly string TABLE_NAME_SYSTEMFILE = "SYSTEMFILE";
    private readonly string TABLE_NAME_DELETESYSTEMFILE = "DELETESYSTEMFILE";
    private readonly string TABLE_NAME_REGISTERSYSTEMFILE = "REGISTERSYSTEMFILE";
    private readonly string TABLE_NAME_SYSTEMDATAFILE = "SYSTEMDATAFILE";
    private readonly string TABLE_NAME_SYSTEMIMAGEFILE = "SYSTEMIMAGEFILE";
    private readonly string TABLE_NAME_SYSTEMDIRECTORY = "SYSTEMDIRECTORY";
    private readonly string FIELD_NAME_ADDTABLES = "ADDTABLE";
    private readonly string FIELD_NAME_REMOVETABLES = "REMOVETABLE";
    private readonly string FIELD_NAME_ADDFIELDS = "ADDFIELD";
    private readonly string FIELD_NAME_UPDATEFIELDS = "UPDATEFIELD";
    private readonly string FIELD_NAME_REMOVEFIELDS = "REMOVEFIELD";
    private readonly string FIELD_NAME_ADDPREFERENCERECORDS = "ADDPREFERENCERECORD";
    private readonly string FIELD_NAME_ADDSPROCS = "ADDSPROC";
    private readonly string FIELD_NAME_DELETESPROCS = "DELETESPROC";
    private readonly string FIELD_NAME_UPDATEREGISTRYKEYS = "UPDATEREGISTRYKEY";
    private readonly string FIELD_FILENAME = "FILENAME";
    private readonly string FIELD_DIRECTORYNAME = "DIRECTORYNAME";
    #endregion



    #region CONSTRUCTORS
    /// <summary>
    /// Each constructor calls setDelimiters so the char arrays exist before any code splits on
    /// them.
    /// </summary>
    public UpgradeManager()
	  {
      setDelimiters();
    }
    public UpgradeManager(int moduleid)
	  {
      currentModuleID = moduleid;
      setDelimiters();
    }
    /// <summary>
    /// Constructor for use under the upgrade wizard. The form, bar and label feed the progress
    /// methods, and each of those methods skips a control that is null.
    /// </summary>
    public UpgradeManager(
        int moduleid
      , Form upgradewizardform
      , ProgressBar progressbar
      , Label labelcurrentprocess)
	  {
      currentModuleID = moduleid;
      upgradeWizardForm = upgradewizardform;
      progressBar = progressbar;
      labelCurrentProcess = labelcurrentprocess;
      setDelimiters();
    }
    #endregion



    #region VIRTUAL METHODS
    /// <summary>
    /// Hook for subclasses, empty here. setServiceAgreementInfo calls it just before it reads the
    /// license store.
    /// </summary>
    public virtual void InitializeVariables()
    {
    }
    #endregion



    #region BASE METHODS
    /// <summary>
    /// Posts the GetQueryString() URL and reads the XML reply into the public result fields. It
    /// returns true only when errorCode is 0 at the end, so a reply without an error node counts as
    /// success. An empty reply or any exception returns false.
    /// </summary>
    public bool UpgradeViaInternet()
    {
      string strUri = "";
      try
      {
        bool returnValue = false;
        // Initialize
        this.errorCode = 0;
        this.errorMessage = "";

        // Xml
        XmlDocument xmlDoc = new XmlDocument();
        XmlNode errorCodeNode = null;
        XmlNode errorMessageNode = null;
        XmlNode isUpgradeNeededNode = null;
        XmlNode isUpgradeAllowedNode = null;
        XmlNode latestBuildDateNode = null;
        XmlNode latestVersionNode = null;
        XmlNode latestBuildNode = null;

        strUri = GetQueryString();
        InternetManager internetManager = new InternetManager();
        string xmlText = internetManager.HttpPost(strUri, "");
        // An empty reply is treated as an unreachable page: errorCode becomes 404 and the method
        // returns false.
        if (xmlText != "")
        {
          xmlDoc.LoadXml(xmlText);
          // error message and code
          errorCodeNode = xmlDoc.SelectSingleNode("//error/errorcode");
          errorMessageNode = xmlDoc.SelectSingleNode("//error/errormessage");
          isUpgradeNeededNode = xmlDoc.SelectSingleNode("//updates/updateneeded");
          isUpgradeAllowedNode = xmlDoc.SelectSingleNode("//updates/updateallowed");
          latestBuildDateNode = xmlDoc.SelectSingleNode("//updates/latestbuilddate");
          latestVersionNode = xmlDoc.SelectSingleNode("//updates/latestversion");
          latestBuildNode = xmlDoc.SelectSingleNode("//updates/latestbuild");

          // Non-numeric errorcode text is ignored, which leaves errorCode at 0 and the result
          // true.
          if (errorCodeNode != null)
          {
            if (IsNumber(errorCodeNode.InnerText))
            {
              this.errorCode = Convert.ToInt32(errorCodeNode.InnerText);
            }
          }
          if (errorMessageNode != null)
          {
            this.errorMessage = errorMessageNode.InnerText;
          }
          // Flags arrive as integer text: "1" or any other nonzero integer becomes true, "0"
          // becomes false. Non-numeric text makes Convert.ToInt32 throw, and the catch block then
          // returns false.
          if (isUpgradeNeededNode != null)
          {
            this.isUpgradeNeeded = Convert.ToBoolean(Convert.ToInt32(isUpgradeNeededNode.InnerText));
          }
          if (isUpgradeAllowedNode != null)
          {
            this.isUpgradeAllowed = Convert.ToBoolean(Convert.ToInt32(isUpgradeAllowedNode.InnerText));
          }
          if (latestBuildDateNode != null)
          {
            this.latestBuildDate = latestBuildDateNode.InnerText;
          }
          if (latestVersionNode != null)
          {
            this.latestVersion = latestVersionNode.InnerText;
          }
          if (latestBuildNode != null)
          {
            this.latestBuild = latestBuildNode.InnerText;
          }
        }
        else
        {
          this.errorCode = 404;
          this.errorMessage = "Page not found.";
        }



        xmlDoc = null;
        errorCodeNode = null;
        errorMessageNode = null;
        isUpgradeNeededNode = null;
        isUpgradeAllowedNode = null;
        latestBuildDateNode = null;
        latestVersionNode = null;
        latestBuildNode = null;
        internetManager = null;

        if (errorCode == 0)
        {
          returnValue = true;
        }
        else
        {
          returnValue = false;
        }
        return returnValue;
      }
      catch (Exception ex)
      {
        // Only the part before the first '&' is logged. That keeps the page address and drops the
        // parameters, which carry keys and the email address.
        string loggedUri = (strUri ?? "").Split('&')[0];
        errorLogger.LogError(MODULENAME, "UpgradeViaInternet()", ex.Message + Environment.NewLine + "URI = " + loggedUri, ex.StackTrace, ex);
        return false;
      }
    }
    /// <summary>
    /// Sends the current module's version and build to the web service. Only on a true result does
    /// it copy the service's error and update fields into this instance; on false the earlier field
    /// values stay.
    /// </summary>
    public bool CheckForUpdatesViaWebService()
    {
      bool returnValue = false;

      if (internetManager == null)
      {
        internetManager = new InternetManager();
      }
      if (internetManager != null)
      {
        // Both helpers map module ID 0 to 1, so a manager built with the parameterless constructor
        // reports module 1's version and build.
        string currentVersion = GetUserVersion(currentModuleID);
        string currentBuild = GetUserBuild(currentModuleID);
        returnValue = internetManager.CallCheckForUpdatesViaWebService(currentVersion, currentBuild);
        if (returnValue)
        {
          errorCode = internetManager.errorCode;
          errorMessage = internetManager.errorMessage;
          isUpgradeNeeded = internetManager.isUpdateNeeded;
          isUpgradeAllowed = internetManager.isUpdateAllowed;
          latestBuildDate = internetManager.latestBuildDate;
          latestVersion = internetManager.latestVersion;
          latestBuild = internetManager.latestBuild;
        }
      }

      return returnValue;
    }
    /// <summary>
    /// Builds the update-check URL: the activate page address, then '&amp;', then name=value pairs
    /// each followed by '&amp;'. Example with version 3.1, build 120 and a license row:
    /// "&lt;page&gt;&amp;version=3.1&amp;build=120&amp;productid=&amp;ProductActivationKey=…&amp;Email=…&amp;EditionActivationKey=…&amp;".
    /// Version, build and the license pairs are left out when their row is missing; productid and
    /// Email are always present.
    /// </summary>
    public string GetQueryString()
    {
      // This local '&' hides the "x;x" field, so this URL uses standard query separators.
      string specialDelimiter = "&";
      string returnValue = "";

      // SQL Server
      Modules modules = new Modules();
      Licenses licenses = new Licenses();
      Users users = new Users();
      DataRow moduleRow = modules.Find(currentModuleID);
      DataRow licenseRow = licenses.FindByModule(currentModuleID);
      DataRow userRow = null;
      DataTable userDataTable = users.Load();
      if (userDataTable != null)
      {
        if (userDataTable.Rows.Count > 0)
        {
          // Only the first user row supplies the email address.
          userRow = userDataTable.Rows[0];
        }
      }

      returnValue += GetWebsite_Activate();
      returnValue += specialDelimiter;

      if (moduleRow != null)
      {
        returnValue += "version=" + moduleRow[modules.FIELD_MODULEVERSION].ToString() + specialDelimiter;
        returnValue += "build=" + moduleRow[modules.FIELD_MODULEBUILD].ToString() + specialDelimiter;
      }
      returnValue += "productid=" + specialDelimiter;
      if (licenseRow != null)
      {
        returnValue += "ProductActivationKey=" + licenseRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() + specialDelimiter;
      }
      returnValue += "Email=";
      if (userRow != null)
      {
        returnValue += userRow[users.FIELD_USEREMAIL].ToString();
      }
      returnValue += specialDelimiter;
      if (licenseRow != null)
      {
        returnValue += "EditionActivationKey=" + licenseRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() + specialDelimiter;
        // The service agreement key and code come from the fields set by Activate, not from the
        // license row; until Activate runs they add empty text.
        returnValue += "ServiceAgreementActivationKey=" + this.activationKey + specialDelimiter;
        returnValue += "ServiceAgreementConfirmationCode=" + this.confirmationCode + specialDelimiter;
        returnValue += "ServiceAgreementActivationDate=" + licenseRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].ToString() + specialDelimiter;
      }


      modules = null;
      licenses = null;
      users = null;
      moduleRow = null;
      licenseRow = null;
      userRow = null;
      userDataTable = null;
      return returnValue;
    }
    /// <summary>
    /// Builds the activation payload for a service agreement key. Pairs are joined with the "x;x"
    /// delimiter rather than '&amp;', and the ModuleName and ModuleID pairs are added at the end.
    /// Example: a key whose package digit is 2 produces "ServiceAgreementType=2x;x".
    /// </summary>
    public string GetQueryString(string activationKey)
    {
      string returnValue = "";

      // GetPackage reads the package digit out of the dash-separated key; it returns 0 for a key
      // without dashes or when that character is not a digit.
      int activationKeyPackage = this.GetPackage(activationKey);

      // SQL Server
      Licenses licenses = new Licenses();
      Users users = new Users();
      CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
      DataRow licenseRow = licenses.FindByModule(currentModuleID);
      DataRow userRow = GetUserDataRow();

      if (licenseRow != null)
      {
        returnValue += "ProductActivationKey=" + licenseRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() + specialDelimiter;
      }
      returnValue += "ServiceAgreementActivationKey=" + activationKey + specialDelimiter;
      // Today's date, formatted by CommonFormatFunctions, is sent as the activation date.
      returnValue += "ServiceAgreementActivationDate=" + commonFormatFunctions.FormatDate(DateTime.Today) + specialDelimiter;
      returnValue += "ServiceAgreementType=" + activationKeyPackage.ToString() + specialDelimiter;
      // Parsing the enum member's own name back gives the same member, so this pair carries the
      // integer value of ActivationType.UPGRADE.
      returnValue += "ActivationType=" + Convert.ToString((int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.UPGRADE.ToString())) + specialDelimiter;
      if (userRow != null)
      {
        returnValue += "Email=" + userRow[users.FIELD_USEREMAIL].ToString() + specialDelimiter;
      }

      returnValue += GetQueryStringPart_Module();

      licenses = null;
      licenseRow = null;
      users = null;
      userRow = null;

      return returnValue;
    }
    /// <summary>
    /// ModuleName is empty when no module row matches currentModuleID; ModuleID is always the raw
    /// field value.
    /// </summary>
    public string GetQueryStringPart_Module()
    {
      string moduleName = GetModuleName(currentModuleID);
      string returnValue = "ModuleName=" + moduleName + specialDelimiter
                         + "ModuleID=" + currentModuleID + specialDelimiter;
      return returnValue;
    }
    /// <summary>
    /// True only when a program directory is configured and the fixed main executable name exists
    /// directly inside it. The directory and file name are joined without a separator, so the
    /// configured directory has to end with one.
    /// </summary>
    public bool IsEOSInstalled()
    {
      bool returnValue = false;
      string programDirectory = GetProgramDirectory();
      if (programDirectory != "")
      {
        returnValue = IsExistingFile(programDirectory + "EasyOrganizerSuite.exe");
      }
      return returnValue;
    }
    /// <summary>
    /// Asks each running process with this name to close by sending a close message to its main
    /// window. It neither waits nor kills, so the processes may still be running when this returns.
    /// </summary>
    public void CloseEOS()
    {
      Process[] processes = Process.GetProcessesByName("EasyOrganizerSuite");
      if (processes.Length > 0)
      {
        foreach (Process process in processes)
        {
          process.CloseMainWindow();
        }
      }
    }
    /// <summary>
    /// Reports whether the installer named by installFileName exists in the application base
    /// directory; the directory and file name are logged first to help diagnose a false result.
    /// </summary>
    public bool ShouldRunInstall()
    {
      bool returnValue = false;
      string currentDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
      errorLogger.LogInfo(MODULENAME, "ShouldRunInstall()", "currentDirectory = " + currentDirectory, "");
      errorLogger.LogInfo(MODULENAME, "ShouldRunInstall()", "this.installFileName = " + this.installFileName, "");
      if (IsExistingFile(currentDirectory + "\\" + this.installFileName))
      {
        returnValue = true;
      }
      else
      {
        returnValue = false;
      }

      return returnValue;
    }
    /// <summary>
    /// Returns UPGRADEPROGRAMNAME from the first row of the UPDATE table, or empty text when that
    /// table is missing. An UPDATE table with no rows makes the indexer throw.
    /// </summary>
    public string getUpgradeProgramFileName()
    {
      string returnValue = "";

      bool filesLoaded = loadConfigFile();
      if (filesLoaded)
      {
        if (dataSet != null)
        {
          if (dataSet.Tables[TABLE_NAME_UPDATECONFIG] != null)
          {
            DataView installTable = new DataView(dataSet.Tables[TABLE_NAME_UPDATECONFIG], "", "", DataViewRowState.CurrentRows);
            returnValue = installTable[0][FIELD_UPGRADEPROGRAMNAME].ToString();
            installTable = null;
          }
        }
      }

      return returnValue;
    }
    /// <summary>
    /// Starts the program named in the UPDATE table from the application base directory and blocks
    /// until it exits. Any exception, such as a missing executable, is logged, appended to
    /// errorMessage and returns false. When the UPDATE table is absent, the true from
    /// loadConfigFile is what gets returned.
    /// </summary>
    public bool RunUpgradeProgram()
    {
      try
      {
        bool returnValue = false;
        returnValue = loadConfigFile();
        if (returnValue)
        {
          if (dataSet != null)
          {
            if (dataSet.Tables[TABLE_NAME_UPDATECONFIG] != null)
            {
              DataView installTable = new DataView(dataSet.Tables[TABLE_NAME_UPDATECONFIG], "", "", DataViewRowState.CurrentRows);
              string upgradeProgramName = installTable[0][FIELD_UPGRADEPROGRAMNAME].ToString();
              Process process = new Process();
              process.StartInfo.FileName = System.AppDomain.CurrentDomain.BaseDirectory + upgradeProgramName;
              process.StartInfo.Arguments = "";
              process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
              process.Start();

              // WaitForExit blocks the calling thread, so a wizard form calling this from its UI
              // thread stops repainting until the upgrade program ends.
              process.WaitForExit();

              returnValue = true;
            }
          }
        }

        return returnValue;
      }
      catch (Exception ex)
      {
        errorLogger.LogError(MODULENAME, "RunUpgradeProgram()", ex.Message, ex.StackTrace, ex);
        this.errorMessage += Environment.NewLine + ex.Message;
        return false;
      }
    }
    /// <summary>
    /// Decides eligibility from the agreement package and its age. None is not eligible, Bronze is
    /// eligible while at most 366 days have passed since activation, Silver up to 731, and Gold
    /// regardless of date. Example: an agreement activated 400 days ago gives true for Silver and
    /// false for Bronze. serviceAgreementAvailable is set to true for Bronze, Silver and Gold.
    /// </summary>
    public bool isEligibleForUpgrade()
    {
      bool returnValue = false;
      int daysSinceActivation = this.neverActivated;

      // Get Service Agreement Info
      setServiceAgreementInfo();
      switch (getServiceAgreementType())
      {
        case ServiceAgreementType.None:
          returnValue = false;
          this.serviceAgreementAvailable = false;
          break;
        case ServiceAgreementType.Bronze:
          this.serviceAgreementAvailable = true;
          daysSinceActivation = getDaysSinceActivation();
          if (daysSinceActivation <= 366)
          {
            returnValue = true;
          }
          break;
        case ServiceAgreementType.Silver:
          this.serviceAgreementAvailable = true;
          daysSinceActivation = getDaysSinceActivation();
          if (daysSinceActivation <= 731)
          {
            returnValue = true;
          }
          break;
        case ServiceAgreementType.Gold:
          this.serviceAgreementAvailable = true;
          returnValue = true;
          break;
        default:
          this.serviceAgreementAvailable = false;
          returnValue = false;
          break;
      }

      return returnValue;
    }
    /// <summary>
    /// Loads the agreement key, package and date only when IsUpgradeNeeded is true. They come from
    /// the first row of the legacy LICENSEINFO table when that table was loaded, otherwise from
    /// this module's row in the license store. Returns true whenever it completes.
    /// </summary>
    public bool setServiceAgreementInfo()
    {
      bool returnValue = false;

      bool upgradeNeeded = this.IsUpgradeNeeded();
      if (upgradeNeeded)
      {
        // The result is not used; the test below checks for the table itself, so a missing legacy
        // license file falls through to the license store.
        bool licenseFileLoaded = loadVersion2LicenseFile();
        if (v2LicenseDataSet != null && v2LicenseDataSet.Tables[TABLE_NAME_V2LICENSEFILE] != null)
        {
          DataView v2LicenseTable = new DataView(v2LicenseDataSet.Tables[TABLE_NAME_V2LICENSEFILE], "", "", DataViewRowState.CurrentRows);
          this.serviceAgreementActivationKey = v2LicenseTable[0][FIELD_SERVICEAGREEMENTKEY].ToString();
          this.serviceAgreementActivationPackage = v2LicenseTable[0][FIELD_SERVICEAGREEMENTPACKAGE].ToString();
          this.serviceAgreementActivationDate = v2LicenseTable[0][FIELD_SERVICEAGREEMENTACTIVATIONDATE].ToString();
        }
        else
        {
          this.InitializeVariables();
          Licenses licenses = new Licenses();
          DataTable licenseTable = licenses.Load();
          DataRow licenseRow = licenses.FindByModule(currentModuleID);
          if (licenseRow != null)
          {
            this.serviceAgreementActivationKey = licenseRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString();
            this.serviceAgreementActivationPackage = licenseRow[licenses.FIELD_LICENSESERVICEAGREEMENTPACKAGE].ToString();
            this.serviceAgreementActivationDate = licenseRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].ToString();
          }

          licenseRow = null;
          licenses = null;
        }
      }
      returnValue = true;

      return returnValue;
    }
    /// <summary>
    /// Empty package text maps to 0, None; "2" gives Silver. Non-numeric text makes Convert.ToInt32
    /// throw. An integer with no enum member, such as 7, still parses and reaches the default
    /// branch of isEligibleForUpgrade.
    /// </summary>
    public ServiceAgreementType getServiceAgreementType()
    {
      int serviceAgreementActivationIndex = 0;
      if (this.serviceAgreementActivationPackage != "")
      {
        serviceAgreementActivationIndex = Convert.ToInt32(this.serviceAgreementActivationPackage);
      }
      ServiceAgreementType serviceAgreementType = (ServiceAgreementType)Enum.Parse(typeof(ServiceAgreementType), serviceAgreementActivationIndex.ToString());
      return serviceAgreementType;
    }
    /// <summary>
    /// Whole days from the stored activation date to now, truncated: an activation 30 days and 20
    /// hours ago gives 30. The date text is parsed by Convert.ToDateTime with the current culture;
    /// with no date the method returns neverActivated.
    /// </summary>
    public int getDaysSinceActivation()
    {
      int daysSinceActivation = this.neverActivated;
      if (! String.IsNullOrEmpty(this.serviceAgreementActivationDate))
      {
        System.DateTime activationDate = Convert.ToDateTime(this.serviceAgreementActivationDate);
        TimeSpan dateDifference = System.DateTime.Now.Subtract(activationDate);
        daysSinceActivation = dateDifference.Days;
      }

      return daysSinceActivation;
    }
    /// <summary>
    /// With a legacy config table present, an upgrade is needed unless the new suite's user-data
    /// folder already exists. That folder is found by cutting the legacy user-data path where the
    /// legacy program name begins and appending a fixed folder name. Example: name "Prog(TM)" and
    /// path "C:/Docs/PROG/data/" give "C:/Docs/" plus that folder name. Without the legacy table,
    /// the answer comes from the web service through isUpgradeAvailable.
    /// </summary>
    public bool IsUpgradeNeeded()
    {
      bool returnValue = false;
      // This local variable shares the private field's name but is a separate variable.
      // loadVersion2ConfigFile returns true whenever it completes, so the table test below is what
      // picks the path.
      bool v2ConfigLoaded = loadVersion2ConfigFile();
      if (v2ConfigLoaded)
      {
        bool isV2SystemFileTable = false;
        if (v2DataSet != null)
        {
          if (v2DataSet.Tables.Count > 0)
          {
            if (v2DataSet.Tables[TABLE_NAME_V2SYSTEMFILE] != null)
            {
              isV2SystemFileTable = true;
            }
          }
        }
        if (isV2SystemFileTable)
        {
          DataView v2SystemFileTable = new DataView(v2DataSet.Tables[TABLE_NAME_V2SYSTEMFILE], "", "", DataViewRowState.CurrentRows);
          // "(TM)" is stripped before matching, and both sides are upper-cased, so the search
          // ignores case.
          string v2Version2ProgramName = v2SystemFileTable[0][FIELD_PROGRAMNAME].ToString().Replace("(TM)", "");
          string v2UserDataDirectory = v2SystemFileTable[0][FIELD_DIRECTORY_USERDATA].ToString();

          string userDataDirectory = "";
          int userDataDirectoryIndex = v2UserDataDirectory.ToUpper().IndexOf(v2Version2ProgramName.ToUpper());
          // When the name is not found in the path, userDataDirectory stays empty and the result
          // is true.
          if (userDataDirectoryIndex >= 0)
          {
            userDataDirectory = v2UserDataDirectory.Substring(0, userDataDirectoryIndex) + "EASYORGANIZERSUITE/";
          }

          if (userDataDirectory != "")
          {
            if (IsExistingDirectory(userDataDirectory))
            {
              returnValue = false;
            }
            else
            {
              returnValue = true;
            }
          }
          else
          {
            returnValue = true;
          }
        }
        else
        {
          returnValue = isUpgradeAvailable();
        }

      }
      return returnValue;
    }
    /// <summary>
    /// Returns the server's isUpgradeNeeded flag when the web service answered. Otherwise it sets
    /// hasProblem and returns false, so a caller has to check hasProblem to tell "offline" from "no
    /// upgrade".
    /// </summary>
    public bool isUpgradeAvailable()
    {
      bool returnValue = false;
      bool connected = CheckForUpdatesViaWebService();
      if (connected)
      {
        returnValue = this.isUpgradeNeeded;
      }
      else
      {
        this.hasProblem = true;
        // Not Connected
      }
      return returnValue;
    }

    public void Purchase()
    {
      string websitePageUrl = GetWebsite_PurchaseServiceAgreement();
      OpenWebsitePage(websitePageUrl);
    }
    /// <summary>
    /// Hands the URL to the shell with Process.Start, which opens it in the default handler;
    /// exceptions from Process.Start are not caught here.
    /// </summary>
    public void OpenWebsitePage(string websitePageUrl)
    {
      Process.Start(websitePageUrl);
    }


    #region GETTERS

    /// <summary>
    /// Each getter in this region builds a fresh Config_System, calls Load, ignores its result and
    /// returns one property.
    /// </summary>
    public string GetWebsite_PurchaseServiceAgreement()
    {
      string returnValue = "";
      Config_System configSystem = new Config_System();
      bool returnBoolean = configSystem.Load();
      returnValue = configSystem.Website_PurchaseServiceAgreement;
      configSystem = null;
      return returnValue;
    }
    public string GetWebsite_DownloadUpgrade()
    {
      string returnValue = "";
      Config_System configSystem = new Config_System();
      bool returnBoolean = configSystem.Load();
      returnValue = configSystem.Website_DownloadUpgrade;
      configSystem = null;
      return returnValue;
    }
    public string GetWebsiteHomeUrl()
    {
      string returnValue = "";
      Config_System configSystem = new Config_System();
      bool returnBoolean = configSystem.Load();
      returnValue = configSystem.Website_Home;
      configSystem = null;
      return returnValue;
    }
    /// <summary>
    /// Returns the same Website_Activate property as GetWebsite_Activate below.
    /// </summary>
    public string GetWebsiteActivateUrl()
    {
      string returnValue = "";
      Config_System configSystem = new Config_System();
      bool returnBoolean = configSystem.Load();
      returnValue = configSystem.Website_Activate;
      configSystem = null;
      return returnValue;
    }
    public string GetProgramName()
    {
      string returnValue = "";
      Config_System configSystem = new Config_System();
      bool returnBoolean = configSystem.Load();
      returnValue = configSystem.ProgramName;
      configSystem = null;
      return returnValue;
    }
    public string GetWebsite_CheckForUpgrades()
    {
      string returnValue = "";
      Config_System configSystem = new Config_System();
      bool returnBoolean = configSystem.Load();
      returnValue = configSystem.Website_CheckForUpdates;
      configSystem = null;
      return returnValue;
    }
    public string GetWebsite_Activate()
    {
      string returnValue = "";
      Config_System configSystem = new Config_System();
      bool returnBoolean = configSystem.Load();
      returnValue = configSystem.Website_Activate;
      configSystem = null;
      return returnValue;
    }
    #endregion GETTERS

    /// <summary>
    /// Shows a message box only for non-empty text and returns the button chosen; empty text skips
    /// the dialog and returns Cancel.
    /// </summary>
    public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
    {
      DialogResult returnValue = DialogResult.Cancel;
      if (message != "")
      {
        CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
        returnValue = commonFormFunctions.MsgBox(null, message, "", messageBoxButtons);
        commonFormFunctions = null;
      }
      return returnValue;
    }
    public void setDelimiters()
    {
      charDashDelimiter = dashDelimiter.ToCharArray();
      charSpecialDelimiter = specialDelimiter.ToCharArray();
      charSlashDelimiter = slashDelimiter.ToCharArray();
    }
    /// <summary>
    /// Reads the legacy config file at the root of drive C into v2DataSet once per instance,
    /// passing OpenFile's encrypted flag as true. A missing or empty file leaves v2DataSet without
    /// tables but still marks it loaded and returns true; malformed XML throws to the caller.
    /// </summary>
    public bool loadVersion2ConfigFile()
    {
      bool returnValue = false;

      if (!v2ConfigLoaded)
      {
        String v2ConfigFileDir = "C:\\";
        String v2ConfigFileName = "easythreads.ini";
        string configXmlText = OpenFile(v2ConfigFileDir + v2ConfigFileName, true);
        if (configXmlText != "")
        {
          XmlDocument configXmlDoc = new XmlDocument();
          configXmlDoc.LoadXml(configXmlText);
          XmlNodeReader configXmlReader = new XmlNodeReader(configXmlDoc);
          // Without a schema, ReadXml infers tables from element names, so EASYTHREADS exists only
          // if the file contains such elements. AcceptChanges then marks the rows as unchanged.
          v2DataSet.ReadXml(configXmlReader);
          v2DataSet.AcceptChanges();
          configXmlDoc = null;
          configXmlReader = null;
        }
        v2ConfigLoaded = true;
      }

      returnValue = true;
      return returnValue;
    }
    /// <summary>
    /// Needs loadVersion2ConfigFile to have run first. It joins the user-data folder and license
    /// file name from the first EASYTHREADS row with no separator. When that table is absent
    /// nothing is read and the loaded flag stays false, so a later call tries again.
    /// </summary>
    public bool loadVersion2LicenseFile()
    {
      bool returnValue = false;

      if (!v2LicenseLoaded)
      {
        if (v2DataSet.Tables[TABLE_NAME_V2SYSTEMFILE] != null)
        {
          DataView v2SystemFileTable = new DataView(v2DataSet.Tables[TABLE_NAME_V2SYSTEMFILE], "", "", DataViewRowState.CurrentRows);
          string v2UserDataDirectory = v2SystemFileTable[0][FIELD_DIRECTORY_USERDATA].ToString();
          string v2UserLicenseFileName = v2SystemFileTable[0][FIELD_FILE_USERLICENSE].ToString();
          string xmlText = OpenFile(v2UserDataDirectory + v2UserLicenseFileName, true);

          if (xmlText != "")
          {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlText);
            XmlNodeReader xmlReader = new XmlNodeReader(xmlDoc);
            if (v2LicenseDataSet != null)
            {
              this.v2LicenseDataSet.ReadXml(xmlReader);
              this.v2LicenseDataSet.AcceptChanges();
            }
            xmlDoc = null;
            xmlReader = null;
          }

          this.v2LicenseLoaded = true;
        }
      }

      returnValue = true;
      return returnValue;
    }
    /// <summary>
    /// Reads upgrade.ini from the application base directory, appends the text of upgrade_sp.ini
    /// when the first produced text, and loads the result into dataSet once per instance. It
    /// returns true whenever it completes, so the callers' success checks pass even without config,
    /// leaving dataSet with no tables.
    /// </summary>
    public bool loadConfigFile()
    {
      bool returnValue = false;

      if (!configLoaded)
      {
        string currentDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
        string fileName = upgradeConfigFileName;
        string xmlText = OpenFile(currentDirectory + "\\" + fileName, false);
        if (xmlText != "")
        {
          fileName = upgradeSPConfigFileName;
          xmlText += OpenFile(currentDirectory + "\\" + fileName, false);
        }
        if (xmlText != "")
        {
          XmlDocument xmlDoc = new XmlDocument();
          xmlDoc.LoadXml(xmlText);
          XmlNodeReader xmlReader = new XmlNodeReader(xmlDoc);
          if (dataSet != null)
          {
            dataSet.ReadXml(xmlReader);
            dataSet.AcceptChanges();
          }
          xmlDoc = null;
          xmlReader = null;
        }

        configLoaded = true;
      }

      returnValue = true;
      return returnValue;
    }
    /// <summary>
    /// Passes the encrypted flag and a third argument of true to FileFunctions; callers treat an
    /// empty result as "no file".
    /// </summary>
    public string OpenFile(string filePath, bool encrypted)
    {
      FileFunctions fileFunctions = new FileFunctions();
      string xmlText = fileFunctions.OpenFile(filePath, encrypted, true);
      fileFunctions = null;
      return xmlText;
    }
    public bool SaveFile(string filePath, string xmlText, bool encrypted)
    {
      FileFunctions fileFunctions = new FileFunctions();
      bool success = fileFunctions.SaveFile(filePath, xmlText, encrypted);
      fileFunctions = null;
      return success;
    }

    private int getFileNamesIndex(string name)
    {
      int returnValue = 0;

      FileNames fileNames = new FileNames();
      DataTable fileNamesDataTable = fileNames.Load();
      if (fileNamesDataTable != null)
      {
        for (int i = 0; i < fileNamesDataTable.Rows.Count; i++)
        {
          if (fileNamesDataTable.Rows[i][fileNames.FIELD_FILENAMENAME].ToString() == name)
          {
            returnValue = i;
            break;
          }
        }
      }

      fileNamesDataTable = null;
      fileNames = null;
      return returnValue;
    }
    private string getFileNameFromPath(string filePath)
    {
      string fileName = "";

      int directoryIndex = filePath.LastIndexOf("/");
      if (directoryIndex == -1)
      {
        directoryIndex = filePath.LastIndexOf("\\");
      }
      if (directoryIndex != -1)
      {
        fileName = filePath.Substring(directoryIndex);
      }
      return fileName;
    }
    #endregion



    #region PROCESSES
    /// <summary>
    /// Backs up only the user database file named by File_UserDB. The result of the config load is
    /// overwritten by the backup result.
    /// </summary>
    public bool BackupUserDataFiles()
    {
      bool success = false;

      Config_System configSystem = new Config_System();
      success = configSystem.Load();

      // Backup Existing Files
      success = BackupUserDataFile(configSystem.File_UserDB);
      configSystem = null;


      return success;
    }
    /// <summary>
    /// Copies fileName from the user data folder into the auto-backup folder from preferences,
    /// creating that folder when it is missing. It returns false when the user data folder is
    /// configured but missing, when the backup folder cannot be created, or when no backup folder
    /// is configured.
    /// </summary>
    public bool BackupUserDataFile(string fileName)
    {
      bool success = false;

      string userDataDirectory = getUserDataDirectory();
      if (userDataDirectory != "")
      {
        if (!IsExistingDirectory(userDataDirectory))
        {
          return false;
        }
      }

      string autoBackupDirectory = GetAutoBackupDirectory();
      errorLogger.LogInfo(MODULENAME, "BackupUserDataFile()", "autoBackupDirectory = " + autoBackupDirectory, "");
      if (autoBackupDirectory != "")
      {
        if (!IsExistingDirectory(autoBackupDirectory))
        {
          errorLogger.LogInfo(MODULENAME, "BackupUserDataFile()", "autoBackupDirectory (" + autoBackupDirectory + ") DOES NOT exist", "");
          try
          {
            DirectoryInfo createDirectoryResult = CreateDirectory(autoBackupDirectory);
          }
          catch (Exception ex)
          {
            errorLogger.LogError(MODULENAME, "BackupUserDataFile()", ex.Message + Environment.NewLine + "autoBackupDirectory = " + autoBackupDirectory, ex.StackTrace, ex);
            return false;
          }
        }
      }

      if (autoBackupDirectory != "")
      {
        if (IsExistingDirectory(autoBackupDirectory))
        {
          errorLogger.LogInfo(MODULENAME, "BackupUserDataFile()", "autoBackupDirectory (" + autoBackupDirectory + ") exists", "");
          // CopyTo returns false when the source file is absent, and it is called with
          // deleteExistingTargetFile false.
          success = CopyTo(userDataDirectory + "\\", autoBackupDirectory + "\\", fileName);
        }
        else
        {
          success = false;
        }
      }


      return success;
    }
    /// <summary>
    /// Creates each DIRECTORYNAME listed in SYSTEMDIRECTORY under the program directory. After the
    /// first failure the loop keeps running but skips the remaining rows, and false is returned.
    /// </summary>
    public bool UpgradeSystemDirectories()
    {
      bool success = false;

      success = this.loadConfigFile();
      if (success)
      {
        if (this.dataSet.Tables[TABLE_NAME_SYSTEMDIRECTORY] != null)
        {
          DataView systemfileTable = new DataView(this.dataSet.Tables[TABLE_NAME_SYSTEMDIRECTORY], "", "", DataViewRowState.CurrentRows);
          for (int i = 0; i < systemfileTable.Count; i++)
          {
            if (success)
            {
              success = this.UpgradeSystemDirectory(systemfileTable[i][FIELD_DIRECTORYNAME].ToString());
            }
          }
          systemfileTable = null;
        }
      }

      return success;
    }
    /// <summary>
    /// Succeeds when the folder already exists or when CreateDirectory returns a non-null
    /// DirectoryInfo.
    /// </summary>
    public bool UpgradeSystemDirectory(string directoryName)
    {
      bool returnValue = false;
      string sourceDirectory = System.AppDomain.CurrentDomain.BaseDirectory + "\\" + this.DIRECTORY_SYSTEMFILES;
      string targetDirectory = GetProgramDirectory();

      if (!IsExistingDirectory(targetDirectory + "\\" + directoryName))
      {
        DirectoryInfo createDirectoryResult = CreateDirectory(targetDirectory + "\\" + directoryName);
        if (createDirectoryResult != null)
        {
          returnValue = true;
        }
        else
        {
          returnValue = false;
        }
      }
      else
      {
        returnValue = true;
      }

      return returnValue;
    }
    /// <summary>
    /// Copies each SYSTEMFILE entry from the systemfiles folder over the program directory and
    /// shows "i of n" progress. Once a file fails, the remaining rows are skipped and false is
    /// returned. A missing source file counts as a failure, because UpgradeSystemFile returns false
    /// for it.
    /// </summary>
    public bool UpgradeSystemFiles()
    {
      bool success = false;

      string upgradeStartText = "Please wait while your system files are being upgraded ... ";

      // set up data tables
      success = loadConfigFile();
      if (success)
      {
        if (dataSet != null)
        {
          if (dataSet.Tables[TABLE_NAME_SYSTEMFILE] != null)
          {
            DataView systemfileTable = new DataView(dataSet.Tables[TABLE_NAME_SYSTEMFILE], "", "", DataViewRowState.CurrentRows);
            for (int i = 0; i < systemfileTable.Count; i++)
            {
              if (success)
              {
                // Example label text for the second of five rows: the heading, "Updating system
                // files …", "2 of 5 …" and then the file name, each on its own line.
                UpdateCurrentProcess(upgradeStartText
                                   + "\nUpdating system files ... \n"
                                   + (i + 1) + " of " + systemfileTable.Count + " ... \n"
                                   + systemfileTable[i][FIELD_FILENAME].ToString() + " ... ");
                success = UpgradeSystemFile(systemfileTable[i][FIELD_FILENAME].ToString());
              }
            }
            systemfileTable = null;
          }
        }
      }

      return success;
    }
    /// <summary>
    /// Returns false when the systemfiles folder or the named file in it is missing; otherwise it
    /// copies with deleteExistingTargetFile true so the new file replaces the installed one.
    /// </summary>
    public bool UpgradeSystemFile(string fileName)
    {
      bool returnValue = false;
      string sourceDirectory = System.AppDomain.CurrentDomain.BaseDirectory + "\\" + this.DIRECTORY_SYSTEMFILES;
      string targetDirectory = GetProgramDirectory();
      if (IsExistingDirectory(sourceDirectory))
      {
        if (IsExistingFile(sourceDirectory + "\\" + fileName))
        {
          bool deleteExistingTargetFile = true;
          returnValue = CopyTo(sourceDirectory + "\\", targetDirectory + "\\", fileName, deleteExistingTargetFile);
        }
      }

      return returnValue;
    }
    /// <summary>
    /// Copies from the application base directory into the module's subfolder of the program
    /// directory, but only when GetModuleProgramDirectory found that subfolder. The copy result is
    /// replaced by true before returning.
    /// </summary>
    public bool UpgradeSystemFile(string fileName, int moduleID)
    {
      bool returnValue = false;
      string sourceDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
      string targetDirectory = GetProgramDirectory();
      string subDirectory = GetModuleProgramDirectory(moduleID);
      if (subDirectory != "")
      {
        bool deleteExistingTargetFile = true;
        returnValue = CopyTo(sourceDirectory, targetDirectory + subDirectory, fileName, deleteExistingTargetFile);
      }

      returnValue = true;
      return returnValue;
    }
    /// <summary>
    /// For each SYSTEMDATAFILE row, copies the file into the program's data subfolder and then
    /// deletes any copy with the same name from the per-user VirtualStore tree. A failed copy skips
    /// that delete and all later rows.
    /// </summary>
    public bool UpgradeSystemDataFiles()
    {
      bool success = false;

      success = loadConfigFile();
      if (success)
      {
        if (dataSet.Tables[TABLE_NAME_SYSTEMDATAFILE] != null)
        {
          DataView systemdatafileTable = new DataView(dataSet.Tables[TABLE_NAME_SYSTEMDATAFILE], "", "", DataViewRowState.CurrentRows);
          for (int i = 0; i < systemdatafileTable.Count; i++)
          {
            if (success)
            {
              success = this.UpgradeSystemDataFile(systemdatafileTable[i][FIELD_FILENAME].ToString());
            }
            if (success)
            {
              success = this.DeleteSystemDataFileFromAppData(systemdatafileTable[i][FIELD_FILENAME].ToString());
            }
          }
          systemdatafileTable = null;
        }
      }

      return success;
    }
    /// <summary>
    /// Copies from systemfiles into the dataFileDirectory subfolder of the program directory with
    /// deleteExistingTargetFile false.
    /// </summary>
    public bool UpgradeSystemDataFile(string fileName)
    {
      bool returnValue = false;
      string sourceDirectory = System.AppDomain.CurrentDomain.BaseDirectory + "\\" + this.DIRECTORY_SYSTEMFILES;
      string targetDirectory = GetProgramDirectory();

      returnValue = CopyTo(sourceDirectory + "\\", targetDirectory + "\\" + this.dataFileDirectory + "\\", fileName);
      return returnValue;
    }
    /// <summary>
    /// Same pattern as UpgradeSystemDataFiles for SYSTEMIMAGEFILE rows, but without a VirtualStore
    /// delete; the first failure skips the remaining rows.
    /// </summary>
    public bool UpgradeSystemImageFiles()
    {
      bool success = false;

      success = loadConfigFile();
      if (success)
      {
        if (dataSet.Tables[TABLE_NAME_SYSTEMIMAGEFILE] != null)
        {
          DataView systemimagefileTable = new DataView(dataSet.Tables[TABLE_NAME_SYSTEMIMAGEFILE], "", "", DataViewRowState.CurrentRows);
          for (int i = 0; i < systemimagefileTable.Count; i++)
          {
            if (success)
            {
              success = this.UpgradeSystemImageFile(systemimagefileTable[i][FIELD_FILENAME].ToString());
            }
          }
          systemimagefileTable = null;
        }
      }

      return success;
    }
    /// <summary>
    /// Source is the systemimagefiles folder and target is the imagesFileDirectory subfolder of the
    /// program directory.
    /// </summary>
    public bool UpgradeSystemImageFile(string fileName)
    {
      bool returnValue = false;
      string sourceDirectory = System.AppDomain.CurrentDomain.BaseDirectory + "\\" + this.DIRECTORY_SYSTEMIMAGEFILES;
      string targetDirectory = GetProgramDirectory();

      returnValue = CopyTo(sourceDirectory + "\\", targetDirectory + "\\" + this.imagesFileDirectory + "\\", fileName);
      return returnValue;
    }
    /// <summary>
    /// Deletes each DELETESYSTEMFILE entry from the program directory with progress text.
    /// DeleteSystemFile returns true once DeleteFile returns, so rows are skipped only if an
    /// exception escapes.
    /// </summary>
    public bool DeleteSystemFiles()
    {
      bool success = false;

      string deleteStartText = "Please wait while your unused system files are being deleted ... ";

      // set up data tables
      success = loadConfigFile();
      if (success)
      {
        if (dataSet != null)
        {
          if (dataSet.Tables[TABLE_NAME_DELETESYSTEMFILE] != null)
          {
            DataView deletesystemfileTable = new DataView(dataSet.Tables[TABLE_NAME_DELETESYSTEMFILE], "", "", DataViewRowState.CurrentRows);
            for (int i = 0; i < deletesystemfileTable.Count; i++)
            {
              if (success)
              {
                UpdateCurrentProcess(deleteStartText
                                   + "\nDeleting unused system files ... \n"
                                   + (i + 1) + " of " + deletesystemfileTable.Count + " ... \n"
                                   + deletesystemfileTable[i][FIELD_FILENAME].ToString() + " ... ");

                success = DeleteSystemFile(deletesystemfileTable[i][FIELD_FILENAME].ToString());
              }
            }
            deletesystemfileTable = null;
          }
        }
      }

      return success;
    }
    public bool DeleteSystemFile(string fileName)
    {
      bool returnValue = false;
      string targetDirectory = GetProgramDirectory();

      FileFunctions fileFunctions = new FileFunctions();
      returnValue = DeleteFile(targetDirectory + "\\" + fileName);
      fileFunctions = null;


      return returnValue;
    }
    public bool DeleteSystemDataFileFromAppData(string fileName)
    {
      bool returnValue = false;
      string fileTargetDirectory = this.GetProgramDirectory().Substring(3);
      string fileSubDirectory = GetDataDirectory();
      string appDataDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\VirtualStore\\" + fileTargetDirectory + fileSubDirectory;

      returnValue = DeleteFile(appDataDirectory + "\\" + fileName);
      return returnValue;
    }
    /// <summary>
    /// Converts one user data file's text through UserDataConvertManager in a fixed order: field
    /// renames, then additions, then removals. fileTypeID must be the integer value of a
    /// UserDataConvertManager.FileType member.
    /// </summary>
    public string UpgradeUserDataFile(string fileText, int fileTypeID)
    {
      string returnValue = "";
      bool success = loadConfigFile();
      if (success)
      {
        returnValue = fileText;

        UserDataConvertManager.FileType fileType = (UserDataConvertManager.FileType)Enum.Parse(typeof(UserDataConvertManager.FileType), fileTypeID.ToString());
        UserDataConvertManager userDataConvertManager = new UserDataConvertManager(this.currentModuleID);

        returnValue = userDataConvertManager.ReplaceFieldNames(fileType, returnValue);
        returnValue = userDataConvertManager.AddFields(fileType, returnValue);
        returnValue = userDataConvertManager.RemoveFields(fileType, returnValue);

        userDataConvertManager = null;
      }

      return returnValue;
    }
    /// <summary>
    /// Runs the user database upgrade steps in a fixed order. Tables are added before fields, and
    /// addTable builds its columns from the ADDFIELD rows. Fields are then updated and removed,
    /// preferences and registry values written, and user files copied. Row numbering follows when
    /// needed, stored procedures are removed and then added, old chart columns are deleted, and the
    /// license is moved last. Each step assigns success, so the value returned is the result of
    /// MoveLicenseFromFileToRegistry.
    /// </summary>
    public bool UpgradeUserDataFiles()
    {
      bool success = false;
      string upgradeStartText = "Please wait while your data files are being upgraded ... ";

      // set up data tables
      success = loadConfigFile();
      if (success)
      {
        // This check runs before any field is added. addFields may create the row-number columns
        // the check looks for, and if it ran later it would find them and skip numbering.
        bool shouldAddRowNumbers = this.shouldAddRowNumbers();
        UpdateCurrentProcess(upgradeStartText + "\nAdding tables ... ");
        success = this.addTables(FIELD_NAME_ADDTABLES);
        UpdateCurrentProcess(upgradeStartText + "\nRemoving tables ... ");
        success = this.removeTables(FIELD_NAME_REMOVETABLES);
        UpdateCurrentProcess(upgradeStartText + "\nAdding fields ... ");
        success = this.addFields(FIELD_NAME_ADDFIELDS);
        UpdateCurrentProcess(upgradeStartText + "\nUpdating fields ... ");
        success = this.upgradeFields(FIELD_NAME_UPDATEFIELDS);
        UpdateCurrentProcess(upgradeStartText + "\nRemoving fields ... ");
        success = this.removeFields(FIELD_NAME_REMOVEFIELDS);
        UpdateCurrentProcess(upgradeStartText + "\nAdding preference records ... ");
        success = this.addPreferenceRecords(FIELD_NAME_ADDPREFERENCERECORDS);
        UpdateCurrentProcess(upgradeStartText + "\nUpdating registry ... ");
        success = this.upgradeRegistryKeys(FIELD_NAME_UPDATEREGISTRYKEYS);
        UpdateCurrentProcess(upgradeStartText + "\nCopying user files ... ");
        // CopyUserFiles reads the same UPDATEREGISTRYKEY table as the registry step, using each
        // KEYVALUE as a folder path.
        success = this.CopyUserFiles(FIELD_NAME_UPDATEREGISTRYKEYS);
        if (shouldAddRowNumbers)
        {
          UpdateCurrentProcess(upgradeStartText + "\nAdding row numbers ... ");
          success = addRowNumbers();
          UpdateCurrentProcess(upgradeStartText + "\nHiding ID columns ... ");
          success = hideIDColumns();
        }
        UpdateCurrentProcess(upgradeStartText + "\nDeleting stored procedures ... ");
        // Removal runs before addition, and addStoredProcedures skips names that still exist
        // afterwards.
        success = this.removeStoredProcedures(FIELD_NAME_DELETESPROCS);
        UpdateCurrentProcess(upgradeStartText + "\nAdding stored procedures ... ");
        success = this.addStoredProcedures(FIELD_NAME_ADDSPROCS);

        // This step shows no progress message; it acts only when module 1's build is 108 or lower.
        success = this.deleteUserThreadChartColumns();
        UpdateCurrentProcess(upgradeStartText + "\nUpdating license ... ");
        success = MoveLicenseFromFileToRegistry();
      }

      return success;
    }
    public bool UpgradeThreadCharts()
    {
      bool success = false;
      success = upgradeDesignCharts();
      return success;
    }
    /// <summary>
    /// Creates each table listed in the given config table that the user database lacks, with
    /// progress per row. Returns true when nothing needed creating; otherwise it returns the result
    /// of the last addTable call.
    /// </summary>
    private bool addTables(string tableName)
    {
      bool success = false;
      string upgradeStartText = "Please wait while your data files are being upgraded ... ";

      if (dataSet.Tables.Contains(tableName))
      {
        DataView tablesTable = new DataView(dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
        bool anyAdded = false;
        for (int i = 0; i < tablesTable.Count; i++)
        {
          DataRowView tableRow = tablesTable[i];
          UpdateCurrentProcess(upgradeStartText
                             + "\nAdding tables ... \n"
                             + (i + 1) + " of " + tablesTable.Count + " ... \n"
                             + tableRow["TABLENAME"].ToString() + " ... ");
          // tableExists runs a probe query per row, so a table that is already present is skipped
          // without error.
          if (! tableExists(tableRow["TABLENAME"].ToString()))
          {
            success = addTable(tableRow["TABLENAME"].ToString());
            anyAdded = true;
          }
        }
        if (!anyAdded)
        {
          success = true;
        }
        tablesTable = null;
      }
      else
      {
        success = true;
      }

      return success;
    }
    /// <summary>
    /// Builds CREATE TABLE from every ADDFIELD row whose TABLENAME matches. Example: rows (ID,
    /// INTEGER, YES) and (NAME, TEXT(50), NO) give "CREATE TABLE T (ID INTEGER PRIMARY KEY,NAME
    /// TEXT(50))". The ADDFIELD table is required: without it the method returns false.
    /// </summary>
    private bool addTable(string tableName)
    {
      bool returnValue = false;

      if (! tableExists(tableName))
      {
        DataView addFieldsTable = null;
        string sqlQuery = "CREATE TABLE " + tableName + " ";
        string strComma = ",";
        if (dataSet.Tables.Contains(FIELD_NAME_ADDFIELDS))
        {
          addFieldsTable = new DataView(dataSet.Tables[FIELD_NAME_ADDFIELDS], "", "", DataViewRowState.CurrentRows);
          easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();
          if (addFieldsTable.Count > 0)
          {
            sqlQuery += "(";
            for (int i = 0; i < addFieldsTable.Count; i++)
            {
              DataRowView columnRow = addFieldsTable[i];
              if (columnRow["TABLENAME"].ToString() == tableName)
              {
                sqlQuery += columnRow["COLUMNNAME"].ToString() + " " + columnRow["COLUMNDATATYPE"].ToString();
                if (columnRow["PRIMARYKEY"].ToString() == "YES")
                {
                  sqlQuery +=  " PRIMARY KEY";
                }
                sqlQuery += strComma;
              }
            }
            // Drops the comma left after the last column before the closing parenthesis is added.
            sqlQuery = sqlQuery.Substring(0, (sqlQuery.Length - 1));
            sqlQuery += ")";
            returnValue = updateDAO_Handler.ExecuteQueryScript(sqlQuery, updateDAO_Handler.UserConnectionString);
          }
          else
          {
            returnValue = true;
          }
          addFieldsTable = null;
          updateDAO_Handler = null;
        }
      }
      else
      {
        returnValue = true;
      }

      return returnValue;
    }
    /// <summary>
    /// Drops each listed table that tableExists finds. Returns true for a missing or empty list;
    /// otherwise it returns the result of the last DROP that ran.
    /// </summary>
    private bool removeTables(string tableName)
    {
      bool success = false;
      string upgradeStartText = "Please wait while your data files are being upgraded ... ";

      if (dataSet.Tables.Contains(tableName))
      {
        DataView removeTablesTable = new DataView(dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
        easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();
        if (removeTablesTable.Count > 0)
        {
          for (int i = 0; i < removeTablesTable.Count; i++)
          {
            DataRowView tableRow = removeTablesTable[i];
            UpdateCurrentProcess(upgradeStartText
                               + "\nRemoving tables ... \n"
                               + (i + 1) + " of " + removeTablesTable.Count + " ... \n"
                               + tableRow["TABLENAME"].ToString() + " ... ");
            if (tableExists(tableRow["TABLENAME"].ToString()))
            {
              success = removeTable(tableRow["TABLENAME"].ToString());
            }
          }
        }
        else
        {
          success = true;
        }
        removeTablesTable = null;
        updateDAO_Handler = null;
      }
      else
      {
        success = true;
      }

      return success;
    }
    /// <summary>
    /// Runs the DROP TABLE statement through ExecuteScript on the user connection.
    /// </summary>
    private bool removeTable(string tableName)
    {
      bool returnValue = false;

      easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();
      string sqlQuery = "DROP TABLE " + tableName;
      returnValue = updateDAO_Handler.ExecuteScript(sqlQuery, updateDAO_Handler.UserConnectionString);
      updateDAO_Handler = null;

      return returnValue;
    }
    /// <summary>
    /// Probes the table with SELECT TOP 1 *. A non-null result means the table exists, and any
    /// exception from the query is taken to mean it does not.
    /// </summary>
    private bool tableExists(string tableName)
    {
      bool returnValue = false;
      easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();
      string sqlQuery = "SELECT TOP 1 * FROM " + tableName;
      try
      {
        DataTable results = updateDAO_Handler.GetUserDataTable(sqlQuery, tableName);
        if (results != null)
        {
          returnValue = true;
        }
        results = null;
      }
      catch (Exception ex)
      {
        string exMessage = ex.Message;
        string exTrace = ex.StackTrace;
        returnValue = false;
      }

      updateDAO_Handler = null;

      return returnValue;
    }
    /// <summary>
    /// Adds each listed column that fieldExists does not find, using ALTER TABLE … ADD COLUMN with
    /// the name and data type from the row. The script result is overwritten with true for every
    /// row, so the method reports true whenever it completes.
    /// </summary>
    private bool addFields(string tableName)
    {
      bool success = false;
      string upgradeStartText = "Please wait while your data files are being upgraded ... ";

      if (dataSet.Tables.Contains(tableName))
      {
        DataView addFieldsTable = new DataView(dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
        easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();

        for (int i = 0; i < addFieldsTable.Count; i++)
        {
          DataRowView columnRow = addFieldsTable[i];
          UpdateCurrentProcess(upgradeStartText
                             + "\nAdding fields ... \n"
                             + (i + 1) + " of " + addFieldsTable.Count + " ... \n"
                             + columnRow["TABLENAME"].ToString() + "." + columnRow["COLUMNNAME"].ToString() + " ... ");


          // Checking first lets the step run again on a database that already has some of the
          // columns.
          if (!fieldExists(columnRow["TABLENAME"].ToString(), columnRow["COLUMNNAME"].ToString()))
          {
            string sqlQuery = "ALTER TABLE " + columnRow["TABLENAME"].ToString();
            sqlQuery += " ADD COLUMN " + columnRow["COLUMNNAME"].ToString() + " " + columnRow["COLUMNDATATYPE"].ToString();
            success = updateDAO_Handler.ExecuteScript(sqlQuery, updateDAO_Handler.UserConnectionString);
          }
          success = true;
        }
        addFieldsTable = null;
        updateDAO_Handler = null;
      }
      else
      {
        success = true;
      }

      return success;
    }
    /// <summary>
    /// Changes the data type of each listed column that exists, using ALTER COLUMN; absent columns
    /// are skipped. This step adds no per-row progress text beyond the caller's heading.
    /// </summary>
    private bool upgradeFields(string tableName)
    {
      bool success = false;

      if (dataSet.Tables.Contains(tableName))
      {
        DataView updateFieldsTable = new DataView(dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
        easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();

        for (int i = 0; i < updateFieldsTable.Count; i++)
        {
          DataRowView columnRow = updateFieldsTable[i];
          if (fieldExists(columnRow["TABLENAME"].ToString(), columnRow["COLUMNNAME"].ToString()))
          {
            string sqlQuery = "ALTER TABLE " + columnRow["TABLENAME"].ToString();
            sqlQuery += " ALTER COLUMN " + columnRow["COLUMNNAME"].ToString() + " " + columnRow["COLUMNDATATYPE"].ToString();
            success = updateDAO_Handler.ExecuteScript(sqlQuery, updateDAO_Handler.UserConnectionString);
          }
          success = true;
        }
        updateFieldsTable = null;
        updateDAO_Handler = null;
      }
      else
      {
        success = true;
      }

      return success;
    }
    /// <summary>
    /// Drops each listed column that fieldExists finds; like addFields, it reports true whenever it
    /// completes.
    /// </summary>
    private bool removeFields(string tableName)
    {
      bool success = false;
      string upgradeStartText = "Please wait while your data files are being upgraded ... ";

      if (dataSet.Tables.Contains(tableName))
      {
        DataView addFieldsTable = new DataView(dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
        easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();

        for (int i = 0; i < addFieldsTable.Count; i++)
        {
          DataRowView columnRow = addFieldsTable[i];
          UpdateCurrentProcess(upgradeStartText
                             + "\nRemoving fields ... \n"
                             + (i + 1) + " of " + addFieldsTable.Count + " ... \n"
                             + columnRow["TABLENAME"].ToString() + "." + columnRow["COLUMNNAME"].ToString() + " ... ");
          if (fieldExists(columnRow["TABLENAME"].ToString(), columnRow["COLUMNNAME"].ToString()))
          {
            string sqlQuery = "ALTER TABLE " + columnRow["TABLENAME"].ToString();
            sqlQuery += " DROP COLUMN " + columnRow["COLUMNNAME"].ToString();
            success = updateDAO_Handler.ExecuteScript(sqlQuery, updateDAO_Handler.UserConnectionString);
          }
          success = true;
        }
        addFieldsTable = null;
        updateDAO_Handler = null;
      }
      else
      {
        success = true;
      }

      return success;
    }
    /// <summary>
    /// Reads one row with SELECT TOP 1 * and checks the returned column names. Unlike tableExists,
    /// exceptions from the query are not caught here.
    /// </summary>
    private bool fieldExists(string tableName, string columnName)
    {
      bool returnValue = false;

      easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();
      string sqlQuery = "SELECT TOP 1 * FROM " + tableName;
      DataTable dataTable = updateDAO_Handler.GetUserDataTable(sqlQuery, tableName);
      if (dataTable != null)
      {
        if (dataTable.Columns.Contains(columnName))
        {
          returnValue = true;
        }
      }
      dataTable = null;
      updateDAO_Handler = null;

      return returnValue;
    }
    /// <summary>
    /// Adds each MODULEID/KEYNAME/KEYVALUE row only when no preference with that module and key
    /// exists, so existing user values are kept. Everything is saved once after the loop. MODULEID
    /// must be integer text, or Convert.ToInt32 throws.
    /// </summary>
    private bool addPreferenceRecords(string tableName)
    {
      bool success = false;
      string upgradeStartText = "Please wait while your data files are being upgraded ... ";

      if (dataSet.Tables.Contains(tableName))
      {
        DataView addFieldsTable = new DataView(dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);

        Preferences preferences = new Preferences();
        DataTable userPreferencesTable = preferences.Load();
        for (int i = 0; i < addFieldsTable.Count; i++)
        {
          DataRowView preferenceRow = addFieldsTable[i];
          UpdateCurrentProcess(upgradeStartText
                             + "\nAdding preference records ... \n"
                             + (i + 1) + " of " + addFieldsTable.Count + " ... \n"
                             + preferenceRow["KEYNAME"].ToString() + " ... ");

          int moduleID = Convert.ToInt32(preferenceRow["MODULEID"].ToString());
          string keyName = preferenceRow["KEYNAME"].ToString();
          string keyValue = preferenceRow["KEYVALUE"].ToString();

          DataRow searchRow = preferences.FindByModuleID(moduleID, keyName);
          if (searchRow == null)
          {
            preferences.Add(moduleID, keyName, keyValue);
          }

          success = true;
        }
        preferences.Save();
        addFieldsTable = null;
        userPreferencesTable = null;
      }
      else
      {
        success = true;
      }

      return success;
    }
    private bool removePreferenceRecords(string tableName)
    {
      bool success = false;
      string upgradeStartText = "Please wait while your data files are being upgraded ... ";

      if (dataSet.Tables.Contains(tableName))
      {
        DataView removeFieldsTable = new DataView(dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);

        Preferences preferences = new Preferences();
        for (int i = 0; i < removeFieldsTable.Count; i++)
        {
          DataRowView preferenceRow = removeFieldsTable[i];
          UpdateCurrentProcess(upgradeStartText
                             + "\nRemovinging preference records ... \n"
                             + (i + 1) + " of " + removeFieldsTable.Count + " ... \n"
                             + preferenceRow["KEYNAME"].ToString() + " ... ");

          int moduleID = Convert.ToInt32(preferenceRow["MODULEID"].ToString());
          string keyName = preferenceRow["KEYNAME"].ToString();
          string keyValue = preferenceRow["KEYVALUE"].ToString();

          preferences.Remove(moduleID, keyName);

          success = true;
        }
        preferences.Save();
        removeFieldsTable = null;
      }
      else
      {
        success = true;
      }

      return success;
    }
    /// <summary>
    /// Creates each named procedure that sprocExists does not find as "CREATE PROCEDURE name AS
    /// body", with the body taken from SPROC. Rows with an empty SPROCNAME are skipped without
    /// progress text. Returns true for an empty list; otherwise it returns the result of the last
    /// CREATE that ran.
    /// </summary>
    private bool addStoredProcedures(string tableName)
    {
      bool success = false;
      string upgradeStartText = "Please wait while your data files are being upgraded ... ";

      if (dataSet.Tables.Contains(tableName))
      {
        DataView storedProceduresTable = new DataView(dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
        easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();

        if (storedProceduresTable.Count == 0)
        {
          success = true;
        }
        else
        {
          for (int i = 0; i < storedProceduresTable.Count; i++)
          {
            DataRowView sprocNameRow = storedProceduresTable[i];
            if (sprocNameRow["SPROCNAME"].ToString() != "")
            {
              UpdateCurrentProcess(upgradeStartText
                                 + "\nAdding stored procedures ... \n"
                                 + (i + 1) + " of " + storedProceduresTable.Count + " ... \n"
                                 + sprocNameRow["SPROCNAME"].ToString() + " ... ");
              // The existence check lets the step run again without trying to recreate procedures
              // that are already present.
              if (!sprocExists(sprocNameRow["SPROCNAME"].ToString()))
              {
                string sqlQuery = "CREATE PROCEDURE " + sprocNameRow["SPROCNAME"].ToString() + " ";
                sqlQuery += " AS " + sprocNameRow["SPROC"].ToString();

                success = updateDAO_Handler.ExecuteQueryScript(sqlQuery, updateDAO_Handler.UserConnectionString);
              }
            }
          }
        }

        storedProceduresTable = null;
        updateDAO_Handler = null;
      }
      else
      {
        success = true;
      }

      return success;
    }
    /// <summary>
    /// For each listed name that sprocExists finds, runs the statement built below; names not found
    /// count as success, and true is returned for an empty or missing list.
    /// </summary>
    private bool removeStoredProcedures(string tableName)
    {
      bool success = false;
      string upgradeStartText = "Please wait while your data files are being upgraded ... ";

      if (dataSet.Tables.Contains(tableName))
      {
        DataView removeStoredProceduresTable = new DataView(dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
        easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();

        if (removeStoredProceduresTable.Count == 0)
        {
          success = true;
        }
        else
        {
          for (int i = 0; i < removeStoredProceduresTable.Count; i++)
          {
            DataRowView sprocNameRow = removeStoredProceduresTable[i];
            UpdateCurrentProcess(upgradeStartText
                                + "\nRemoving stored procedures ... \n"
                                + (i + 1) + " of " + removeStoredProceduresTable.Count + " ... \n"
                                + sprocNameRow["SPROCNAME"].ToString() + " ... ");
            if (sprocExists(sprocNameRow["SPROCNAME"].ToString()))
            {
              String sqlQuery = "DROP TABLE [" + sprocNameRow["SPROCNAME"].ToString() + "];";
              success = updateDAO_Handler.ExecuteQueryScript(sqlQuery, updateDAO_Handler.UserConnectionString);
            }
            else
            {
              success = true;
            }
          }
        }

        removeStoredProceduresTable = null;
        updateDAO_Handler = null;
      }
      else
      {
        success = true;
      }

      return success;
    }
    /// <summary>
    /// Looks the name up in the MSysObjects system table with Type 5. Single quotes are doubled so
    /// that a name such as a'b becomes a''b inside the literal. Exactly one matching row means it
    /// exists; query errors are swallowed and give false.
    /// </summary>
    private bool sprocExists(string sprocName)
    {
      bool returnValue = false;

      easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();
      string escapedSprocName = (sprocName ?? "").Replace("'", "''");
      string sqlQuery = "SELECT * FROM [MSysObjects] WHERE [Type] = 5 AND [Name] = '" + escapedSprocName + "'";
      try
      {
        DataTable sprocTable = updateDAO_Handler.GetUserDataTable(sqlQuery, "[MSysObjects]");
        if (sprocTable != null)
        {
          if (sprocTable.Rows.Count == 1)
          {
            returnValue = true;
          }
        }
        sprocTable = null;
      }
      catch (Exception ex)
      {
        string exMessage = ex.Message;
        string exTrace = ex.StackTrace;
      }
      updateDAO_Handler = null;

      return returnValue;
    }
    private bool addRegistryKeys(string tableName)
    {
      bool success = false;

      if (dataSet.Tables.Contains(tableName))
      {
        DataView registryKeysTable = new DataView(dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
        for (int i = 0; i < registryKeysTable.Count; i++)
        {
          DataRowView registryKeyRow = registryKeysTable[i];
          string subKeyName = registryKeyRow["SUBKEYNAME"].ToString();
          string keyName = registryKeyRow["KEYNAME"].ToString();
          string keyValue = registryKeyRow["KEYVALUE"].ToString();
          if (keyValue.StartsWith("/My Documents"))
          {
            keyValue = keyValue.Replace("/My Documents", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
          }
          SetRegistryKeyValue(keyName, keyValue);
          success = true;
        }
        registryKeysTable = null;
      }
      else
      {
        success = true;
      }

      return success;
    }
    /// <summary>
    /// Writes each KEYNAME/KEYVALUE pair through RegistryManager, but only when the current value
    /// differs. When a value starts with "/My Documents", that text is replaced by the user's
    /// Personal folder, e.g. "/My Documents/Charts" becomes "&lt;Personal&gt;/Charts". Returns true
    /// whenever it completes.
    /// </summary>
    private bool upgradeRegistryKeys(string tableName)
    {
      bool success = false;
      string upgradeStartText = "Please wait while your data files are being upgraded ... ";

      if (dataSet.Tables.Contains(tableName))
      {
        DataView registryKeysTable = new DataView(dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
        for (int i = 0; i < registryKeysTable.Count; i++)
        {
          DataRowView registryKeyRow = registryKeysTable[i];
          UpdateCurrentProcess(upgradeStartText
                             + "\nUpdating registry keys ... \n"
                             + (i + 1) + " of " + registryKeysTable.Count + " ... \n"
                             + registryKeyRow["KEYNAME"].ToString() + " ... ");
          string subKeyName = registryKeyRow["SUBKEYNAME"].ToString();
          string keyName = registryKeyRow["KEYNAME"].ToString();
          string keyValue = registryKeyRow["KEYVALUE"].ToString();
          if (keyValue.StartsWith("/My Documents"))
          {
            keyValue = keyValue.Replace("/My Documents", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
          }

          string registryKey = GetRegistryKeyValue(keyName);
          // Comparing before writing leaves matching values untouched.
          if (registryKey != keyValue)
          {
            SetRegistryKeyValue(keyName, keyValue);
          }
          success = true;
        }
        registryKeysTable = null;
      }
      else
      {
        success = true;
      }

      return success;
    }
    private bool removeRegistryKeys(string tableName)
    {
      bool success = false;

      if (dataSet.Tables.Contains(tableName))
      {
        DataView registryKeysTable = new DataView(dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
        for (int i = 0; i < registryKeysTable.Count; i++)
        {
          DataRowView registryKeyRow = registryKeysTable[i];
          string subKeyName = registryKeyRow["SUBKEYNAME"].ToString();
          string keyName = registryKeyRow["KEYNAME"].ToString();
          string keyValue = registryKeyRow["KEYVALUE"].ToString();

          SetRegistryKeyValue(keyName, "");
          success = true;
        }
        registryKeysTable = null;
      }
      else
      {
        success = true;
      }

      return success;
    }
    /// <summary>
    /// Seeds the three next-ID counters from the database, expands a "/My Documents" prefix in the
    /// default chart folder to the Personal folder, then imports chart files from that folder tree.
    /// </summary>
    private bool upgradeDesignCharts()
    {
      bool success = false;

      nextDesignChartID = GetNextDesignChartID();
      nextDesignChartThreadID = GetNextDesignChartThreadID();
      nextDesignChartColumnID = GetNextDesignChartColumnID();

      string defaultFolder = getDefaultFolder();
      if (defaultFolder.StartsWith("/My Documents"))
      {
        string defaultFolderParts = defaultFolder.Substring("/My Documents".Length);
        defaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + defaultFolderParts;
      }
      success = addDesignCharts(defaultFolder);

      return success;
    }
    /// <summary>
    /// Imports the folder's own files, then each immediate subfolder's files, and recurses into a
    /// subfolder only when it has subfolders of its own. Example: root/A/B imports root and A in
    /// the loop, then the recursion on A imports A again and then B. The repeat does no harm,
    /// because addDesignChartFiles skips paths already stored. A missing folder returns true;
    /// otherwise the result of the last call is returned.
    /// </summary>
    private bool addDesignCharts(string folderPath)
    {
      bool success = false;

      if (IsExistingDirectory(folderPath))
      {
        DirectoryInfo designChartsFileFolder = GetFolder(folderPath);
        if (designChartsFileFolder != null)
        {
          success = addDesignChartFiles(designChartsFileFolder);
          DirectoryInfo[] designChartsFileFolder_DirectoryInfo = designChartsFileFolder.GetDirectories();
          for (int i = 0; i < designChartsFileFolder_DirectoryInfo.Length; i++)
          {
            DirectoryInfo designChartsFileFolder_Files_DirectoryInfo = designChartsFileFolder_DirectoryInfo[i];
            success = addDesignChartFiles(designChartsFileFolder_Files_DirectoryInfo);

            if (designChartsFileFolder_Files_DirectoryInfo != null)
            {
              DirectoryInfo[] designChartsFileFolder_Files_DirectoryInfoDirectories = designChartsFileFolder_Files_DirectoryInfo.GetDirectories();
              if (designChartsFileFolder_Files_DirectoryInfoDirectories != null)
              {
                if (designChartsFileFolder_Files_DirectoryInfoDirectories.Length > 0)
                {
                  success = addDesignCharts(designChartsFileFolder_Files_DirectoryInfo.FullName);
                }
              }
            }
          }
        }
      }
      else
      {
        success = true;
      }

      return success;
    }
    /// <summary>
    /// Sets up the progress bar for the folder's file count and imports each file whose extension
    /// is "etc" in any case and whose path is not yet stored in DesignCharts. Each new chart gets
    /// nextDesignChartID, which is then incremented. An empty folder returns true; a folder without
    /// any .etc file returns false.
    /// </summary>
    private bool addDesignChartFiles(DirectoryInfo folder)
    {
      bool returnValue = false;


      DesignCharts designCharts = new DesignCharts();
      FileInfo[] fileInfos = folder.GetFiles();
      if (fileInfos.Length == 0)
      {
        returnValue = true;
      }
      else
      {
        InitializeProgressBar("Adding Design Charts to the database for " + folder.FullName, 0, fileInfos.Length, 1);
        if (this.labelCurrentProcess != null)
        {
          // InitializeProgressBar has just made the label 32 pixels high; here it is made taller
          // for the long folder text.
          this.labelCurrentProcess.Height = 70;
        }
        int fileCount = 1;


        designCharts.currentDataTable = null;
        DataTable dt = designCharts.Load();
        foreach (FileInfo fileInfo in fileInfos)
        {
          string extension = GetExtension(fileInfo.Name);
          if (extension.ToLower() == "etc")
          {
            string filePath = fileInfo.FullName;
            // fileCount counts every file, not only .etc files, so the bar can reach its Maximum,
            // which is the total file count.
            UpgradeProgressBar("Updating Design Charts to the database for " + folder.FullName + "\\" + fileInfo.Name, fileCount);
            designCharts.currentDataTable = null;


            // The lookup by full path makes a repeat import of the same folder add nothing.
            DataRow alreadyLoadedRow = designCharts.FindByFilePath(filePath, false);
            if (alreadyLoadedRow == null)
            {
              DataTable newRow = designCharts.Load(this.nextDesignChartID, filePath, false);
              if (newRow != null)
              {
                returnValue = designCharts.Save(newRow, false);
                this.nextDesignChartID++;
              }
            }
            else
            {
              returnValue = true;
            }
          }

          fileCount++;
        }
      }


      return returnValue;
    }
    private string getDefaultFolder()
    {
      string returnValue = "";
      Preference preference = new Preference();
      bool returnBoolean = preference.Load();
      returnValue = preference.DefaultThreadChartsDirectory;
      preference = null;
      return returnValue;
    }
    /// <summary>
    /// For each row, expands a "/My Documents" prefix in KEYVALUE. When that folder does not exist
    /// yet, it creates the folder with its data and logs subfolders and copies in the user
    /// database, license file and trial license files. A folder that already exists is left
    /// untouched, so files already in it are not replaced.
    /// </summary>
    public bool CopyUserFiles(string tableName)
    {
      bool success = false;
      string upgradeStartText = "Please wait while your data files are being upgraded ... ";

      if (dataSet.Tables.Contains(tableName))
      {
        DataView locationsTable = new DataView(dataSet.Tables[tableName], "", "", DataViewRowState.CurrentRows);
        for (int i = 0; i < locationsTable.Count; i++)
        {
          DataRowView locationRow = locationsTable[i];
          UpdateCurrentProcess(upgradeStartText
                             + "\nCopying user files ... \n"
                             + (i + 1) + " of " + locationsTable.Count + " ... ");
          string subKeyName = locationRow["SUBKEYNAME"].ToString();
          string keyName = locationRow["KEYNAME"].ToString();
          string keyValue = locationRow["KEYVALUE"].ToString();
          if (keyValue.StartsWith("/My Documents"))
          {
            keyValue = keyValue.Replace("/My Documents", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
          }
          if (!this.IsExistingDirectory(keyValue))
          {
            CreateNewDirectories(keyValue);
            CopyUserDatabaseFile(keyValue);
            CopyLicenseFile();
            CopyTrialLicenseFiles();
          }
          success = true;
        }
        locationsTable = null;
      }
      else
      {
        success = true;
      }

      return success;
    }
    /// <summary>
    /// Creates the folder, then its data and logs subfolders by joining the strings from
    /// GetDataDirectory and GetLogsDirectory with no separator. Returns true whenever it completes.
    /// </summary>
    public bool CreateNewDirectories(string newFilePath)
    {
      bool success = false;

      if (!this.IsExistingDirectory(newFilePath))
      {
        this.CreateDirectory(newFilePath);

        string dataFileDirectory = this.GetDataDirectory();
        string logsFileDirectory = this.GetLogsDirectory();
        if (!this.IsExistingDirectory(newFilePath + dataFileDirectory))
        {
          this.CreateDirectory(newFilePath + dataFileDirectory);
        }
        if (!this.IsExistingDirectory(newFilePath + logsFileDirectory))
        {
          this.CreateDirectory(newFilePath + logsFileDirectory);
        }
      }
      success = true;

      return success;
    }
    /// <summary>
    /// Copies the user database named by File_UserDB from the program's data folder into the same
    /// data subfolder of the new location, with deleteExistingTargetFile false.
    /// </summary>
    public bool CopyUserDatabaseFile(string newFilePath)
    {
      bool returnValue = false;

      string sourcePath = this.GetProgramDirectory();
      string subDirectory = this.GetDataDirectory();
      string userFileName = GetFile_UserDB();
      string sourceDirectory = sourcePath + subDirectory;
      string targetDirectory = newFilePath + subDirectory;
      returnValue = this.CopyTo(sourceDirectory, targetDirectory, userFileName);

      return returnValue;
    }
    /// <summary>
    /// Copies each module's trial license file that exists in the Common Program Files folder into
    /// the user license directory. Returns the result of the last copy, or false when no trial file
    /// exists.
    /// </summary>
    public bool CopyTrialLicenseFiles()
    {
      bool success = false;

      string userLicenseDirectory = GetUserLicenseDirectory();
      string licenseSourcePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + "\\";
      string licenseTargetPath = userLicenseDirectory;
      Modules modules = new Modules();
      DataTable modulesTable = modules.Load();
      if (modulesTable != null)
      {
        foreach (DataRow moduleRow in modulesTable.Rows)
        {
          string moduleTrialLicenseFileName = moduleRow[modules.FIELD_MODULETRIALFILENAME].ToString();
          if (IsExistingFile(licenseSourcePath + moduleTrialLicenseFileName))
          {
            success = this.CopyTo(licenseSourcePath, licenseTargetPath, moduleTrialLicenseFileName);
          }
        }
      }
      modules = null;


      return success;
    }
    /// <summary>
    /// Maps the configured license file name through Licenses.GetFileName and copies that file from
    /// Common Program Files to the user license directory when it exists there; otherwise returns
    /// false.
    /// </summary>
    public bool CopyLicenseFile()
    {
      bool returnValue = false;

      string fileName = GetUserLicenseFileName();
      Licenses licenses = new Licenses();
      DataTable licensesTable = licenses.Load();
      string licenseFileName = licenses.GetFileName(fileName);

      string licenseSourcePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + "\\";
      string licenseTargetPath = this.GetUserLicenseDirectory();
      if (IsExistingFile(licenseSourcePath + licenseFileName))
      {
        returnValue = this.CopyTo(licenseSourcePath, licenseTargetPath, licenseFileName);
      }

      return returnValue;
    }
    /// <summary>
    /// True when either the inventory-thread table or the favorite-thread table lacks its
    /// row-number column.
    /// </summary>
    public bool shouldAddRowNumbers()
    {
      bool success = false;

      InventoryThreads inventoryThreads = new InventoryThreads();
      FavoriteThreads favoriteThreads = new FavoriteThreads();

      if (!fieldExists(inventoryThreads.TABLE_NAME, inventoryThreads.FIELD_INVENTORYTHREADROWNUMBER))
      {
        success = true;
      }
      else if (!fieldExists(favoriteThreads.TABLE_NAME, favoriteThreads.FIELD_FAVORITETHREADROWNUMBER))
      {
        success = true;
      }


      inventoryThreads = null;
      favoriteThreads = null;
      return success;
    }
    /// <summary>
    /// Numbers both tables; only the favorites result is returned, and both helpers return true
    /// whenever they complete.
    /// </summary>
    public bool addRowNumbers()
    {
      bool success = false;

      // Inventory
      success = addRowNumbers_Inventory();

      // Favorites
      success = addRowNumbers_Favorites();

      return success;
    }

    /// <summary>
    /// For each inventory, loads its thread rows and numbers them 1 to n in the order loaded, then
    /// saves. Example: an inventory with three threads gets 1, 2 and 3. Save runs once per
    /// inventory through the shared InventoryThreads object.
    /// </summary>
    public bool addRowNumbers_Inventory()
    {
      bool returnValue = false;

      Inventories inventories = new Inventories();
      InventoryThreads inventoryThreads = new InventoryThreads();

      DataTable inventoriesTable = inventories.Load();
      if (inventoriesTable != null)
      {
        for (int i = 0; i < inventoriesTable.Rows.Count; i++)
        {
          int inventoryID = Convert.ToInt32(inventoriesTable.Rows[i][inventories.FIELD_INVENTORYID].ToString());
          DataTable inventoryThreadsTable = inventoryThreads.LoadByInventory(inventoryID);
          if (inventoryThreadsTable != null)
          {
            for (int j = 0; j < inventoryThreadsTable.Rows.Count; j++)
            {
              DataRow inventoryThreadRow = inventoryThreadsTable.Rows[j];
              inventoryThreadRow[inventoryThreads.FIELD_INVENTORYTHREADROWNUMBER] = j + 1;
            }
          }
          inventoryThreads.Save();
          inventoryThreadsTable = null;
        }
      }

      inventories = null;
      inventoryThreads = null;

      returnValue = true;
      return returnValue;
    }
    /// <summary>
    /// Same numbering as the inventory version, applied to each favorite's thread rows.
    /// </summary>
    public bool addRowNumbers_Favorites()
    {
      bool returnValue = false;

      Favorites favorites = new Favorites();
      FavoriteThreads favoriteThreads = new FavoriteThreads();

      DataTable favoritesTable = favorites.Load();
      if (favoritesTable != null)
      {
        for (int i = 0; i < favoritesTable.Rows.Count; i++)
        {
          int favoriteID = Convert.ToInt32(favoritesTable.Rows[i][favorites.FIELD_FAVORITEID].ToString());
          DataTable favoriteThreadsTable = favoriteThreads.LoadByFavorite(favoriteID);
          if (favoriteThreadsTable != null)
          {
            for (int j = 0; j < favoriteThreadsTable.Rows.Count; j++)
            {
              DataRow favoriteThreadRow = favoriteThreadsTable.Rows[j];
              favoriteThreadRow[favoriteThreads.FIELD_FAVORITETHREADROWNUMBER] = j + 1;
            }
          }
          favoriteThreads.Save();
          favoriteThreadsTable = null;
        }
      }

      favorites = null;
      favoriteThreads = null;

      returnValue = true;
      return returnValue;
    }

    /// <summary>
    /// Calls setIDColumn for the INVENTORY and FAVORITE chart types, each with its row-number
    /// column as the mapping name; the result is that of the favorite call.
    /// </summary>
    private bool hideIDColumns()
    {
      bool success = false;

      // Inventory
      InventoryThreads inventoryThreads = new InventoryThreads();
      int transferThreadInventoryChartType = 21;
      success = setIDColumn("INVENTORY", transferThreadInventoryChartType, inventoryThreads.FIELD_INVENTORYTHREADROWNUMBER);
      inventoryThreads = null;


      // Favorite
      FavoriteThreads favoriteThreads = new FavoriteThreads();
      int threadFavoriteThreadChartType = 35;
      success = setIDColumn("FAVORITE", threadFavoriteThreadChartType, favoriteThreads.FIELD_FAVORITETHREADROWNUMBER);
      favoriteThreads = null;

      return success;
    }
    /// <summary>
    /// Finds the column definition mapped to columnMappingName, sets its width to 0, adds an "ID"
    /// column for the named chart type with the old width and alignment, then saves. Example: a
    /// width of 60 becomes 0 on the found row and 60 on the new row. Nothing changes when no column
    /// matches, and true is returned in every completed case.
    /// </summary>
    private bool setIDColumn(string chartTypeName, int columnID, string columnMappingName)
    {
      bool success = false;

      int transferThreadInventoryChartTypeID = getChartTypeID(chartTypeName);
      InventoryThreads inventoryThreads = new InventoryThreads();
      Columns columns = new Columns();

      DataRow columnsRow = columns.Find(columnMappingName);
      if (columnsRow != null)
      {
        int columnWidthInt = Convert.ToInt32(columnsRow[columns.FIELD_COLUMNWIDTH].ToString());
        string columnAlignment = columnsRow[columns.FIELD_COLUMNALIGNMENT].ToString();
        columnsRow[columns.FIELD_COLUMNWIDTH] = 0;
        columns.Add(transferThreadInventoryChartTypeID, columnMappingName, "ID", columnWidthInt, columnAlignment);
        columns.Save();
      }

      columns = null;
      success = true;

      return success;
    }
    /// <summary>
    /// Returns the CHARTTYPEID of the chart type found by name, or 0 when none matches.
    /// </summary>
    private int getChartTypeID(string chartTypeName)
    {
      int returnValue = 0;

      ChartTypes chartTypes = new ChartTypes();
      DataTable dataTable = chartTypes.Load();
      DataRow searchRow = chartTypes.Find(chartTypeName);
      if (searchRow != null)
      {
        returnValue = Convert.ToInt32(searchRow[chartTypes.FIELD_CHARTTYPEID].ToString());
      }
      searchRow = null;
      dataTable = null;
      chartTypes = null;

      return returnValue;
    }
    /// <summary>
    /// When module 1's build is 108 or lower, deletes every column row with chart type 0 and saves.
    /// A non-numeric or later build skips the delete and returns true.
    /// </summary>
    private bool deleteUserThreadChartColumns()
    {
      bool success = false;
      bool shouldDeleteColumns = false;

      string currentBuild = GetUserBuild();

      if (IsNumber(currentBuild))
      {
        if (System.Convert.ToInt32(currentBuild) <= 108)
        {
          shouldDeleteColumns = true;
        }
      }

      if (shouldDeleteColumns)
      {
        Columns columns = new Columns();
        int noChartType = 0;
        DataTable columnsTable = columns.LoadByChartType(noChartType);
        // Deleting from the last index down keeps the remaining indexes valid in case Delete
        // removes a row from the collection.
        for (int i = columnsTable.Rows.Count - 1; i >= 0; i--)
        {
          columnsTable.Rows[i].Delete();
        }
        success = columns.Save();
      }
      else
      {
        success = true;
      }

      return success;
    }
    #endregion



    #region GETTERS
    /// <summary>
    /// Unlike the getters that call Load, this reads Directory_Program straight from a new
    /// Config_System; GetDataDirectory, GetLogsDirectory and the user-directory helpers do the
    /// same.
    /// </summary>
    public string GetProgramDirectory()
    {
      string returnValue = "";
      Config_System configSystem = new Config_System();

      returnValue = configSystem.Directory_Program;

      configSystem = null;
      return returnValue;
    }
    public string GetFile_Program()
    {
      string returnValue = "";
      Config_System configSystem = new Config_System();
      bool returnBoolean = configSystem.Load();
      returnValue = configSystem.File_Program;
      configSystem = null;
      return returnValue;
    }
    /// <summary>
    /// Returns the module name followed by "/" when that folder exists under the program directory,
    /// otherwise empty text, which callers take as "skip". Example: module "Reports" with an
    /// existing folder gives "Reports/".
    /// </summary>
    public string GetModuleProgramDirectory(int moduleID)
    {
      string returnValue = "";

      string programDirectory = GetProgramDirectory();

      Modules module = new Modules();
      DataRow moduleRow = module.Find(moduleID);
      if (moduleRow != null)
      {
        returnValue = moduleRow[module.FIELD_MODULENAME].ToString() + "/";
      }

      if (! IsExistingDirectory(programDirectory + returnValue))
      {
        returnValue = "";
      }

      return returnValue;
    }
    public string GetDataDirectory()
    {
      string returnValue = "";
      Config_System configSystem = new Config_System();
      returnValue = configSystem.Directory_Data;
      configSystem = null;
      return returnValue;
    }
    public string GetLogsDirectory()
    {
      string returnValue = "";
      Config_System configSystem = new Config_System();
      returnValue = configSystem.Directory_Logs;
      configSystem = null;
      return returnValue;
    }
    public string GetUserLicenseDirectory()
    {
      string returnValue = "";
      Config_System configSystem = new Config_System();
      bool returnBoolean = configSystem.Load();
      returnValue = configSystem.Directory_UserLicense;
      configSystem = null;
      return returnValue;
    }
    public string GetUserLicenseFileName()
    {
      string returnValue = "";
      Config_System configSystem = new Config_System();
      bool returnBoolean = configSystem.Load();
      returnValue = configSystem.File_UserLicense;
      configSystem = null;
      return returnValue;
    }
    public DataRow GetUserDataRow()
    {
      DataRow returnValue = null;
      Users users = new Users();
      DataTable userDataTable = users.Load();
      if (userDataTable != null)
      {
        if (userDataTable.Rows.Count > 0)
        {
          returnValue = userDataTable.Rows[0];
        }
      }
      users = null;
      userDataTable = null;
      return returnValue;
    }
    public string GetUserName()
    {
      string returnValue = "";
      Users users = new Users();
      DataRow userRow = GetUserDataRow();

      if (userRow != null)
      {
        returnValue = userRow[users.FIELD_USERNAME].ToString();
      }

      userRow = null;
      users = null;
      return returnValue;
    }
    public string GetUserEmail()
    {
      string returnValue = "";
      Users users = new Users();
      DataRow userRow = GetUserDataRow();

      if (userRow != null)
      {
        returnValue = userRow[users.FIELD_USEREMAIL].ToString();
      }

      userRow = null;
      users = null;
      return returnValue;
    }
    public string GetFile_UserDB()
    {
      string returnValue = "";
      Config_System configSystem = new Config_System();
      bool returnBoolean = configSystem.Load();
      returnValue = configSystem.File_UserDB;
      configSystem = null;
      return returnValue;
    }
    public bool IsExistingDirectory(string path)
    {
      bool returnValue = false;
      FolderFunctions folderFunctions = new FolderFunctions();
      returnValue = folderFunctions.IsExistingDirectory(path);
      folderFunctions = null;
      return returnValue;
    }
    public DirectoryInfo CreateDirectory(string filePath)
    {
      FolderFunctions folderFunctions = new FolderFunctions();
      DirectoryInfo directoryInfo = folderFunctions.CreateDirectory(filePath);
      folderFunctions = null;
      return directoryInfo;
    }
    public DirectoryInfo GetFolder(string path)
    {
      FolderFunctions folderFunctions = new FolderFunctions();
      DirectoryInfo directoryInfo = folderFunctions.GetFolder(path);
      folderFunctions = null;
      return directoryInfo;
    }
    /// <summary>
    /// User data root and data subfolder joined without a separator; an empty result makes
    /// BackupUserDataFile skip its folder check.
    /// </summary>
    private string getUserDataDirectory()
    {
      string returnValue = "";

      Config_System configSystem = new Config_System();
      returnValue = configSystem.Directory_UserData + configSystem.Directory_Data;
      configSystem = null;

      return returnValue;
    }
    private string getUserLogsDirectory()
    {
      string returnValue = "";

      Config_System configSystem = new Config_System();
      returnValue = configSystem.Directory_UserData + configSystem.Directory_Logs;
      configSystem = null;

      return returnValue;
    }
    private string getOldUserDataDirectory()
    {
      string returnValue = "";

      Config_System configSystem = new Config_System();
      returnValue = configSystem.Directory_Program + configSystem.Directory_Data;
      configSystem = null;

      return returnValue;
    }

    /// <summary>
    /// Reads PRODUCTCODES from the upgrade config. Type 0 returns the first row's first column, any
    /// other type the second row's. The table must have at least two rows, or indexing throws.
    /// </summary>
    public string GetProductCode(int productCodeType)
    {
      string returnValue = "";

      bool filesLoaded = loadConfigFile();
      if (filesLoaded)
      {
        DataTable productCodesTable = dataSet.Tables["PRODUCTCODES"];
        if (productCodesTable != null)
        {
          string eascipherProductCode = productCodesTable.Rows[0][0].ToString();
          string easciphertrialProductCode = productCodesTable.Rows[1][0].ToString();

          if (productCodeType == 0)
          {
            returnValue = eascipherProductCode;
          }
          else
          {
            returnValue = easciphertrialProductCode;
          }
        }
      }

      return returnValue;
    }
    #endregion



    #region SETUP METHODS
    public bool RemoveFiles()
    {
      bool returnValue = false;
      FolderFunctions folderFunctions = new FolderFunctions();
      string sourceDirectory = System.AppDomain.CurrentDomain.BaseDirectory + "\\";
      string targetDirectory = sourceDirectory + this.DIRECTORY_SYSTEMFILES;
      folderFunctions = null;
      returnValue = true;

      return returnValue;
    }
    /// <summary>
    /// Grants the Everyone account Full Control on the fixed user database and log files in the
    /// user data folders. It also grants the administrators group Full Control on Common Program
    /// Files. Each grant happens only when the check finds no matching rule. Errors from the file
    /// helpers are logged, but HasPermission is not wrapped. Returns true when it completes.
    /// </summary>
    public bool SetPermissions()
    {
      bool returnValue = false;
      NTAccount users = new NTAccount("Everyone");
      // The account name is kept as given, and the permission checks below match it against rule
      // identities.
      string usersAccount1 = users.ToString();

      string programDirectory = GetProgramDirectory();
      string userDataDirectory = getUserDataDirectory();
      string userLogDirectory = getUserLogsDirectory();
      string userAppDataDirectory = GetDataDirectory();
      string userAppLogDirectory = GetLogsDirectory();


      bool directorySecurityExists = false;
      string fileName = userDataDirectory;
      string safetyLastName = "EOSUser.accdb";
      directorySecurityExists = FileHasPermission(fileName + @"/" + safetyLastName, usersAccount1, FileSystemRights.FullControl);
      if (!directorySecurityExists)
      {
        AddFileSecurity(fileName + @"/" + safetyLastName, usersAccount1, FileSystemRights.FullControl, AccessControlType.Allow);
      }

      fileName = userLogDirectory;
      safetyLastName = "EasyOrganizerSuite.log";
      directorySecurityExists = FileHasPermission(fileName + @"/" + safetyLastName, usersAccount1, FileSystemRights.FullControl);
      if (!directorySecurityExists)
      {
        AddFileSecurity(fileName + @"/" + safetyLastName, usersAccount1, FileSystemRights.FullControl, AccessControlType.Allow);
      }

      users = new NTAccount("administrators");
      usersAccount1 = users.ToString();
      fileName = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
      directorySecurityExists = HasPermission(fileName, usersAccount1, FileSystemRights.FullControl);
      if (!directorySecurityExists)
      {
        AddDirectorySecurity(fileName, usersAccount1, FileSystemRights.FullControl, AccessControlType.Allow);
      }

      users = null;
      returnValue = true;

      return returnValue;
    }
    /// <summary>
    /// Looks for a rule whose identity contains the account name beyond position 0 and whose rights
    /// equal Rights exactly. Example: "BUILTIN\Administrators" contains "administrators" at index 8
    /// and matches, while an identity that is exactly the account name (index 0) does not. Rules
    /// with other rights combinations do not count.
    /// </summary>
    public bool HasPermission(string FileName, string Account, FileSystemRights Rights)
    {
      bool Result = false;

      // Getting an instance of DirectoryInfo for the directories
      DirectoryInfo DirInfo = new DirectoryInfo(FileName);

      // Getting the collection of access rules -> the path of the file and the type
      DirectorySecurity DirSec = DirInfo.GetAccessControl();

      // Getting the collection of rules for the concrete account
      foreach (FileSystemAccessRule Rule in DirSec.GetAccessRules(true, true, typeof(NTAccount)))
      {
        if ((Rule.IdentityReference.ToString().ToLower().IndexOf(Account.ToLower()) > 0))
        {
          // Evaluating permissions
          if ((int)Rule.FileSystemRights == (int)Rights)
          {
            Result = true;
            break;
          }
        }
      }
      return Result;
    }
    /// <summary>
    /// Adds a rule for the account to the directory's access control list and writes the list back.
    /// A failure at any stage is logged with the path, account and rights instead of being thrown.
    /// </summary>
    public void AddDirectorySecurity(string FileName, string Account,
    FileSystemRights Rights, AccessControlType ControlType)
    {
      DirectoryInfo DirInfo = new DirectoryInfo(FileName);
      if (DirInfo != null)
      {
        try
        {
          DirectorySecurity DirSec = DirInfo.GetAccessControl();
          if (DirSec != null)
          {
            try
            {
              DirSec.AddAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));
              try
              {
                DirInfo.SetAccessControl(DirSec);
              }
              catch (Exception ex)
              {
                errorLogger.LogError(MODULENAME, "AddDirectorySecurity()", ex.Message + Environment.NewLine + "Directory: " + FileName + Environment.NewLine + "Account: " + Account + Environment.NewLine + "Rights: " + Rights, ex.StackTrace, ex);
              }
            }
            catch (Exception ex)
            {
              errorLogger.LogError(MODULENAME, "AddDirectorySecurity()", ex.Message + Environment.NewLine + "File: " + FileName + Environment.NewLine + "Account: " + Account + Environment.NewLine + "Rights: " + Rights, ex.StackTrace, ex);
            }
          }
        }
        catch (Exception ex)
        {
          errorLogger.LogError(MODULENAME, "AddDirectorySecurity()", ex.Message + Environment.NewLine + "File: " + FileName + Environment.NewLine + "Account: " + Account + Environment.NewLine + "Rights: " + Rights, ex.StackTrace, ex);
        }
      }
    }
    /// <summary>
    /// Removes a rule matching the account, rights and control type and writes the list back;
    /// errors are logged, not thrown.
    /// </summary>
    public void RemoveDirectorySecurity(string FileName, string Account,
    FileSystemRights Rights, AccessControlType ControlType)
    {
      // Getting an instance of DirectoryInfo for the directory
      DirectoryInfo DirInfo = new DirectoryInfo(FileName);
      if (DirInfo != null)
      {
        try
        {
          // Getting the current access rules of the directory
          DirectorySecurity DirSec = DirInfo.GetAccessControl();
          if (DirSec != null)
          {
            try
            {
              // Removing the rule from the directory
              DirSec.RemoveAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));
              // Setting the access control of the directory
              DirInfo.SetAccessControl(DirSec);
            }
            catch (Exception ex)
            {
              errorLogger.LogError(MODULENAME, "RemoveDirectorySecurity(string FileName, string Account, FileSystemRights Rights, AccessControlType ControlType)",
                ex.Message + Environment.NewLine
                + "Directory: " + FileName + Environment.NewLine
                + "Account: " + Account + Environment.NewLine
                + "Rights: " + Rights,
                ex.StackTrace, ex);
            }
          }
        }
        catch (Exception ex)
        {
          errorLogger.LogError(MODULENAME, "RemoveDirectorySecurity(string FileName, string Account, FileSystemRights Rights, AccessControlType ControlType)",
            ex.Message + Environment.NewLine
            + "Directory: " + FileName + Environment.NewLine
            + "Account: " + Account + Environment.NewLine
            + "Rights: " + Rights,
            ex.StackTrace, ex);
        }
      }
    }

    /// <summary>
    /// Same test as HasPermission but for a file, and it also accepts an identity exactly equal to
    /// the account name. Any exception is logged and gives false.
    /// </summary>
    public bool FileHasPermission(string FileName, string Account, FileSystemRights Rights)
    {
      bool Result = false;

      // Getting an instance of FileInfo for the file
      FileInfo fileInfo = new FileInfo(FileName);
      try
      {
        // Getting the collection of access rules -> the path of the file and the type
        FileSecurity FileSec = fileInfo.GetAccessControl();

        // Getting the collection of rules for the concrete account
        foreach (FileSystemAccessRule Rule in FileSec.GetAccessRules(true, true, typeof(NTAccount)))
        {
          if ((Rule.IdentityReference.ToString().ToLower().IndexOf(Account.ToLower()) > 0) || (Rule.IdentityReference.ToString() == Account))
          {
            // Evaluating permissions
            if ((int)Rule.FileSystemRights == (int)Rights)
            {
              Result = true;
              break;
            }
          }
        }
      }
      catch (Exception ex)
      {
        errorLogger.LogError(MODULENAME, "FileHasPermission(string FileName, string Account, FileSystemRights Rights)",
          ex.Message + Environment.NewLine
          + "File Name: " + FileName + Environment.NewLine
          + "Account: " + Account + Environment.NewLine
          + "Rights: " + Rights,
          ex.StackTrace, ex);

      }
      return Result;
    }
    /// <summary>
    /// Adds a rule for the account to the file's access control list and writes it back; a failure
    /// at each stage is logged, not thrown.
    /// </summary>
    public void AddFileSecurity(string FileName, string Account,
      FileSystemRights Rights, AccessControlType ControlType)
    {
      // Getting an instance of FileInfo for the files
      FileInfo FileInfo = new FileInfo(FileName);
      if (FileInfo != null)
      {
        try
        {
          // Getting the current access rules of the file
          FileSecurity FileSec = FileInfo.GetAccessControl();
          if (FileSec != null)
          {
            try
            {
              // Adding the new rule to the file
              FileSec.AddAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));
              try
              {
                // Setting the access control of the file
                FileInfo.SetAccessControl(FileSec);
              }
              catch (Exception ex)
              {
                errorLogger.LogError(MODULENAME, "AddFileSecurity()",
                  ex.Message + Environment.NewLine
                  + "File: " + FileName + Environment.NewLine
                  + "Account: " + Account + Environment.NewLine
                  + "Rights: " + Rights,
                  ex.StackTrace, ex);
              }
            }
            catch (Exception ex)
            {
              errorLogger.LogError(MODULENAME, "AddFileSecurity()",
                ex.Message + Environment.NewLine
                + "File: " + FileName + Environment.NewLine
                + "Account: " + Account + Environment.NewLine
                + "Rights: " + Rights,
                ex.StackTrace, ex);
            }
          }
        }
        catch (Exception ex)
        {
          errorLogger.LogError(MODULENAME, "AddFileSecurity()",
            ex.Message + Environment.NewLine
            + "File: " + FileName + Environment.NewLine
            + "Account: " + Account + Environment.NewLine
            + "Rights: " + Rights,
            ex.StackTrace, ex);
        }
      }
    }
    /// <summary>
    /// Removes a matching rule from the file's access control list; errors are logged, not thrown.
    /// </summary>
    public void RemoveFileSecurity(string FileName, string Account,
    FileSystemRights Rights, AccessControlType ControlType)
    {
      // Getting an instance of FileInfo for the file
      FileInfo FileInfo = new FileInfo(FileName);
      if (FileInfo != null)
      {
        try
        {
          // Getting the current access rules of the file
          FileSecurity FileSec = FileInfo.GetAccessControl();
          if (FileSec != null)
          {
            try
            {
              // Removing the rule from the file
              FileSec.RemoveAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));
              // Setting the access control of the file
              FileInfo.SetAccessControl(FileSec);
            }
            catch (Exception ex)
            {
              errorLogger.LogError(MODULENAME, "RemoveFileSecurity(string FileName, string Account, FileSystemRights Rights, AccessControlType ControlType)",
                ex.Message + Environment.NewLine
                + "File: " + FileName + Environment.NewLine
                + "Account: " + Account + Environment.NewLine
                + "Rights: " + Rights,
                ex.StackTrace, ex);
            }
          }
        }
        catch (Exception ex)
        {
          errorLogger.LogError(MODULENAME, "RemoveFileSecurity(string FileName, string Account, FileSystemRights Rights, AccessControlType ControlType)",
            ex.Message + Environment.NewLine
            + "File: " + FileName + Environment.NewLine
            + "Account: " + Account + Environment.NewLine
            + "Rights: " + Rights,
            ex.StackTrace, ex);
        }
      }
    }

    /// <summary>
    /// Saves through RegistryManager and returns empty text whatever the outcome; the boolean
    /// result of the save is discarded.
    /// </summary>
    public string SetRegistryKeyValue(string valuename, string value)
    {
      string returnValue = "";

      RegistryManager registryManager = new RegistryManager();
      bool returnBoolean = registryManager.SaveRegistryKeyValue(valuename, value);
      registryManager = null;

      return returnValue;
    }
    public string GetRegistryKeyValue(string valuename)
    {
      string returnValue = "";

      RegistryManager registryManager = new RegistryManager();
      returnValue = registryManager.GetRegistryKeyValue(valuename);
      registryManager = null;

      return returnValue;
    }

    /// <summary>
    /// Build of currentModuleID as an integer, or 0 when there is no row; non-numeric build text
    /// makes Convert.ToInt32 throw.
    /// </summary>
    public int GetCurrentBuildNumber()
    {
      int returnValue = 0;
      Modules modules = new Modules();
      errorLogger.LogInfo(MODULENAME, "GetCurrentBuildNumber()", "this.currentModuleID = " + this.currentModuleID, "");
      DataTable moduleTable = modules.Load(this.currentModuleID);
      if (moduleTable != null)
      {
        if (moduleTable.Rows.Count > 0)
        {
          returnValue = Convert.ToInt32(moduleTable.Rows[0][modules.FIELD_MODULEBUILD].ToString());
        }
      }
      modules = null;

      return returnValue;
    }
    /// <summary>
    /// Version of currentModuleID parsed as a decimal with the current culture, so "2.5" gives 2.5;
    /// 0 when there is no row.
    /// </summary>
    public decimal GetCurrentVersionNumber()
    {
      decimal returnValue = 0;

      Modules modules = new Modules();
      errorLogger.LogInfo(MODULENAME, "GetCurrentVersionNumber()", "this.currentModuleID = " + this.currentModuleID, "");
      DataTable moduleTable = modules.Load(this.currentModuleID);
      if (moduleTable != null)
      {
        if (moduleTable.Rows.Count > 0)
        {
          returnValue = Convert.ToDecimal(moduleTable.Rows[0][modules.FIELD_MODULEVERSION].ToString());
        }
      }
      modules = null;

      return returnValue;
    }
    public string GetAutoBackupDirectory()
    {
      string returnValue = "";

      Preference preference = new Preference();
      bool returnBoolean = preference.Load();
      returnValue = preference.AutoBackup_Directory;
      preference = null;

      return returnValue;
    }
    /// <summary>
    /// Returns the text after the last period, lower-cased: "Chart.Backup.ETC" gives "etc". Empty
    /// input or a name without a period gives empty text.
    /// </summary>
    public string GetExtension(string filePath)
    {
      string returnValue = "";

      if (filePath != "")
      {
        int filePathPeriodIndex = filePath.LastIndexOf(".");
        if (filePathPeriodIndex >= 0)
        {
          returnValue = filePath.Substring((filePathPeriodIndex + 1)).ToLower();
        }
      }

      return returnValue;
    }
    /// <summary>
    /// One more than the highest stored design chart ID, with 500000 as the floor. Example: a
    /// highest ID of 120 gives 500001, 500010 gives 500011, and an empty table gives 500001.
    /// </summary>
    private int GetNextDesignChartID()
    {
      int returnValue = 0;

      DesignCharts designCharts = new DesignCharts();
      DataTable newDesignChartsTable = designCharts.Load();
      foreach (DataRow tableRow in newDesignChartsTable.Rows)
      {
        int tableRowDesignChartID = Convert.ToInt32(tableRow[designCharts.FIELD_DESIGNCHARTID].ToString());
        if (tableRowDesignChartID > returnValue)
        {
          returnValue = tableRowDesignChartID;
        }
      }

      if (returnValue < 500000)
      {
        returnValue = 500000;
      }
      returnValue++;

      designCharts = null;

      return returnValue;
    }
    /// <summary>
    /// Same rule as GetNextDesignChartID, applied to design chart thread IDs.
    /// </summary>
    private int GetNextDesignChartThreadID()
    {
      int returnValue = 0;

      DesignChartThreads designChartThreads = new DesignChartThreads();
      DataTable designChartThreadsTable = designChartThreads.Load();
      foreach (DataRow tableRow in designChartThreadsTable.Rows)
      {
        int tableRowDesignChartThreadID = Convert.ToInt32(tableRow[designChartThreads.FIELD_DESIGNCHARTTHREADID].ToString());
        if (tableRowDesignChartThreadID > returnValue)
        {
          returnValue = tableRowDesignChartThreadID;
        }
      }

      if (returnValue < 500000)
      {
        returnValue = 500000;
      }
      returnValue++;

      designChartThreads = null;

      return returnValue;
    }
    /// <summary>
    /// Same rule as GetNextDesignChartID, applied to design chart column IDs.
    /// </summary>
    private int GetNextDesignChartColumnID()
    {
      int returnValue = 0;

      DesignChartColumns designChartColumns = new DesignChartColumns();
      DataTable designChartColumnsTable = designChartColumns.Load();
      foreach (DataRow tableRow in designChartColumnsTable.Rows)
      {
        int tableRowDesignChartID = Convert.ToInt32(tableRow[designChartColumns.FIELD_COLUMNID].ToString());
        if (tableRowDesignChartID > returnValue)
        {
          returnValue = tableRowDesignChartID;
        }
      }

      if (returnValue < 500000)
      {
        returnValue = 500000;
      }
      returnValue++;

      designChartColumns = null;

      return returnValue;
    }

    private DataTable RenumberDesignChartThreadIDs(DataTable dataTable)
    {
      DesignChartThreads designChartThreads = new DesignChartThreads();

      DataTable returnValue = dataTable;
      if (returnValue != null)
      {
        foreach (DataRow dataRow in returnValue.Rows)
        {
          dataRow[designChartThreads.FIELD_DESIGNCHARTTHREADID] = this.nextDesignChartThreadID;
          this.nextDesignChartThreadID++;
        }
      }
      designChartThreads = null;

      return returnValue;
    }
    private DataTable RenumberDesignChartColumnIDs(DataTable dataTable)
    {
      DesignChartColumns designChartColumns = new DesignChartColumns();
      DataTable returnValue = dataTable;
      if (returnValue != null)
      {
        foreach (DataRow dataRow in returnValue.Rows)
        {
          dataRow[designChartColumns.FIELD_COLUMNID] = this.nextDesignChartColumnID;
          this.nextDesignChartColumnID++;
        }
      }
      designChartColumns = null;

      return returnValue;
    }
    #endregion



    #region SETTERS
    /// <summary>
    /// Resets the bar's Value to minimum and shows it. The label is resized to 376×32;
    /// TerminateProgressBar gives it back its 376×104 size.
    /// </summary>
    public void InitializeProgressBar(string text, int minimum, int maximum, int step)
    {
      if (progressBar != null)
      {
        progressBar.Minimum = minimum;
        progressBar.Maximum = maximum;
        progressBar.Step = step;
        progressBar.Value = minimum;
        progressBar.Visible = true;
      }
      if (labelCurrentProcess != null)
      {
        labelCurrentProcess.Size = new Size(376, 32);
        labelCurrentProcess.Text = text;
      }
    }
    /// <summary>
    /// Sets Value directly to percentDone, so callers pass a position between Minimum and Maximum
    /// rather than a percentage; addDesignChartFiles passes the file index. A value outside that
    /// range makes ProgressBar throw. It also replaces "(Not Responding)" in the form title,
    /// repaints, and calls Application.DoEvents so the UI keeps updating during long work.
    /// </summary>
    public void UpgradeProgressBar(string text, int percentDone)
    {
      string notRespondingText = "(Not Responding)";
      if (upgradeWizardForm != null)
      {
        if (upgradeWizardForm.Text.IndexOf(notRespondingText) != -1)
        {
          upgradeWizardForm.Text = upgradeWizardForm.Text.Replace(notRespondingText, "(Processing ... )");
        }
      }
      if (labelCurrentProcess != null)
      {
        labelCurrentProcess.Text = text;
        labelCurrentProcess.Refresh();
      }
      if (upgradeWizardForm != null)
      {
        upgradeWizardForm.Refresh();
      }
      if (progressBar != null)
      {
        progressBar.Value = percentDone;
      }
      Application.DoEvents();
    }
    /// <summary>
    /// Does nothing without a label, DoEvents included. With a label it sets the text, repaints the
    /// label and the form, and processes pending messages.
    /// </summary>
    public void UpdateCurrentProcess(string text)
    {
      if (labelCurrentProcess != null)
      {
        labelCurrentProcess.Text = text;
        labelCurrentProcess.Refresh();
        if (upgradeWizardForm != null)
        {
          upgradeWizardForm.Refresh();
        }
        Application.DoEvents();
      }
    }
    /// <summary>
    /// Hides the bar with all its values reset to 0 and gives the label back its 376×104 size.
    /// </summary>
    public void TerminateProgressBar()
    {
      if (progressBar != null)
      {
        progressBar.Minimum = 0;
        progressBar.Maximum = 0;
        progressBar.Step = 0;
        progressBar.Value = 0;
        progressBar.Visible = false;
      }
      if (labelCurrentProcess != null)
      {
        labelCurrentProcess.Size = new Size(376, 104);
      }
    }
    public bool IsExistingFile(string filePath)
    {
      bool returnValue = false;
      FileFunctions fileFunctions = new FileFunctions();
      returnValue = fileFunctions.IsExistingFile(filePath);
      fileFunctions = null;
      return returnValue;
    }
    /// <summary>
    /// Overload that passes deleteExistingTargetFile false.
    /// </summary>
    public bool CopyTo(string sourceDirectory, string targetDirectory, string fileName)
    {
      bool deleteExistingTargetFile = false;
      bool success = CopyTo(sourceDirectory, targetDirectory, fileName, deleteExistingTargetFile);
      return success;
    }
    /// <summary>
    /// Checks for the source at sourceDirectory + "\" + fileName and returns false without copying
    /// when it is absent. Otherwise it delegates with a backslash added to both directories and
    /// returns true; the outcome of FileFunctions.CopyTo is not examined.
    /// </summary>
    public bool CopyTo(string sourceDirectory, string targetDirectory, string fileName, bool deleteExistingTargetFile)
    {
      bool returnValue = false;
      FileFunctions fileFunctions = new FileFunctions();
      if (IsExistingFile(sourceDirectory + "\\" + fileName))
      {
        fileFunctions.CopyTo(sourceDirectory + "\\", targetDirectory + "\\", fileName, deleteExistingTargetFile);
        returnValue = true;
      }
      fileFunctions = null;
      return returnValue;
    }
    /// <summary>
    /// Returns true once FileFunctions.DeleteFile returns; its outcome is not examined.
    /// </summary>
    public bool DeleteFile(string filePath)
    {
      bool returnValue = false;
      FileFunctions fileFunctions = new FileFunctions();
      fileFunctions.DeleteFile(filePath, true);
      returnValue = true;
      fileFunctions = null;
      return returnValue;
    }
    /// <summary>
    /// Reads module 1 whatever currentModuleID is; the overload below takes a module ID and treats
    /// 0 as 1.
    /// </summary>
    public string GetUserVersion()
    {
      string returnValue = "";

      Modules modules = new Modules();
      DataTable modulesTable = modules.Load(1);
      if (modulesTable != null)
      {
        if (modulesTable.Rows.Count > 0)
        {
          DataRow moduleRow = modulesTable.Rows[0];
          returnValue = moduleRow[modules.FIELD_MODULEVERSION].ToString();
        }
      }
      modules = null;

      return returnValue;
    }
    public string GetUserVersion(int moduleID)
    {
      string returnValue = "";

      if (moduleID == 0)
      {
        moduleID = 1;
      }
      Modules modules = new Modules();
      DataTable modulesTable = modules.Load(moduleID);
      if (modulesTable != null)
      {
        if (modulesTable.Rows.Count > 0)
        {
          DataRow moduleRow = modulesTable.Rows[0];
          returnValue = moduleRow[modules.FIELD_MODULEVERSION].ToString();
        }
      }
      modules = null;

      return returnValue;
    }
    /// <summary>
    /// Reads module 1's build whatever currentModuleID is; deleteUserThreadChartColumns relies on
    /// this value.
    /// </summary>
    public string GetUserBuild()
    {
      string returnValue = "";

      Modules modules = new Modules();
      DataTable modulesTable = modules.Load(1);
      if (modulesTable != null)
      {
        if (modulesTable.Rows.Count > 0)
        {
          DataRow moduleRow = modulesTable.Rows[0];
          returnValue = moduleRow[modules.FIELD_MODULEBUILD].ToString();
        }
      }
      modules = null;

      return returnValue;
    }
    public string GetUserBuild(int moduleID)
    {
      string returnValue = "";

      if (moduleID == 0)
      {
        moduleID = 1;
      }
      Modules modules = new Modules();
      DataTable modulesTable = modules.Load(moduleID);
      if (modulesTable != null)
      {
        if (modulesTable.Rows.Count > 0)
        {
          DataRow moduleRow = modulesTable.Rows[0];
          returnValue = moduleRow[modules.FIELD_MODULEBUILD].ToString();
        }
      }
      modules = null;

      return returnValue;
    }
    /// <summary>
    /// Compares only the integer before the first period: current "3.9" against latest "4.0" gives
    /// true, "3.1" against "3.9" gives false. latestVersion must already be filled by an update
    /// check; an empty or non-numeric part gives false.
    /// </summary>
    public bool IsNewerVersionAvailable(int moduleID)
    {
      bool returnValue = false;

      char[] charPeriod = ".".ToCharArray();
      int indexPosition = 0;
      string moduleVersion = GetUserVersion(moduleID);
      string[] currentVersionParts = moduleVersion.Split(charPeriod);
      string[] latestVersionParts = this.latestVersion.Split(charPeriod);
      if (this.IsNumber(currentVersionParts[indexPosition]) && this.IsNumber(latestVersionParts[indexPosition]))
      {
        if (Convert.ToInt32(currentVersionParts[indexPosition]) < Convert.ToInt32(latestVersionParts[indexPosition]))
        {
          returnValue = true;
        }
      }

      return returnValue;
    }
    public DataRow GetModuleDataRow(int moduleID)
    {
      DataRow returnValue = null;

      Modules modules = new Modules();
      returnValue = modules.Find(moduleID);

      modules = null;

      return returnValue;
    }
    public string GetModuleName(int moduleID)
    {
      string returnValue = "";

      Modules modules = new Modules();
      DataRow moduleRow = GetModuleDataRow(moduleID);
      if (moduleRow != null)
      {
        returnValue = moduleRow[modules.FIELD_MODULENAME].ToString();
      }

      modules = null;
      moduleRow = null;

      return returnValue;
    }
    public string GetModuleDescription(int moduleID)
    {
      string returnValue = "";

      Modules modules = new Modules();
      DataRow moduleRow = GetModuleDataRow(moduleID);
      if (moduleRow != null)
      {
        returnValue = moduleRow[modules.FIELD_MODULEDESCRIPTION].ToString();
      }

      modules = null;
      moduleRow = null;

      return returnValue;
    }
    private DataRow GetLicenseDataRow(int moduleID)
    {
      DataRow returnValue = null;

      Licenses licenses = new Licenses();
      returnValue = licenses.FindByModule(moduleID);

      licenses = null;

      return returnValue;
    }
    public string GetServiceAgreementActivationKey(int moduleID)
    {
      string returnValue = "";

      Licenses licenses = new Licenses();
      DataRow licenseRow = GetLicenseDataRow(moduleID);
      if (licenseRow != null)
      {
        returnValue = licenseRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString();
      }

      licenseRow = null;
      licenses = null;

      return returnValue;
    }
    public string GetServiceAgreementConfirmationCode(int moduleID)
    {
      string returnValue = "";

      Licenses licenses = new Licenses();
      DataRow licenseRow = GetLicenseDataRow(moduleID);
      if (licenseRow != null)
      {
        returnValue = licenseRow[licenses.FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE].ToString();
      }

      licenseRow = null;
      licenses = null;

      return returnValue;
    }
    /// <summary>
    /// Verifies the code against the package digit that GetPackage reads from the code itself. On
    /// success it stores the code through SetUserLicenseInfo with setActivationKey true and an
    /// empty key. That key's package is 0, Trial, so no product or edition fields are written and
    /// only the service agreement block can change.
    /// </summary>
    public bool VerifyConfirmationCode(string confirmationCode)
    {
      bool success = false;
      ConfirmationCodeManager confirmationCodeManager = new ConfirmationCodeManager(this.currentModuleID);
      int activationKeyPackage = this.GetPackage(confirmationCode);

      success = confirmationCodeManager.verifyConfirmationCode(confirmationCode, activationKeyPackage);
      if (success)
      {
        string unusedActivationKey = "";
        SetUserLicenseInfo(true, unusedActivationKey, confirmationCode);
        success = true;
      }

      confirmationCodeManager = null;

      return success;
    }

    /// <summary>
    /// Registers each REGISTERSYSTEMFILE entry silently with regsvr32, using the program directory
    /// plus FILENAME with no separator added. Every row is attempted even after a failure, and the
    /// last registration's result is returned. A missing table gives true.
    /// </summary>
    public bool RegisterSystemFiles()
    {
      bool success = false;
      string upgradeStartText = "Please wait while the system files are being updated ... ";

      // set up data tables
      success = loadConfigFile();
      if (success)
      {
        if (dataSet != null)
        {
          if (dataSet.Tables[TABLE_NAME_REGISTERSYSTEMFILE] != null)
          {
            DataView registerFileTable = new DataView(dataSet.Tables[TABLE_NAME_REGISTERSYSTEMFILE], "", "", DataViewRowState.CurrentRows);
            String currentDirectory = GetProgramDirectory();
            for (int i = 0; i < registerFileTable.Count; i++)
            {
              DataRowView outFile = registerFileTable[i];
              UpdateCurrentProcess(upgradeStartText
                                 + "\nRegistering files ... \n"
                                 + (i + 1) + " of " + registerFileTable.Count + " ... \n"
                                 + outFile["FILENAME"].ToString() + " ... ");
              String outFilePath = currentDirectory + outFile["FILENAME"].ToString();
              success = registerFile(outFilePath);
            }
            registerFileTable = null;
          }
          else
          {
            success = true;
          }
        }
      }

      UpdateCurrentProcess(upgradeStartText
                         + "\nFinished registering files ... ");

      return success;
    }
    /// <summary>
    /// Runs regsvr32.exe /s with the quoted path in a hidden window and waits for it. True means
    /// the process ran, not that registration succeeded, because the exit code is not read. A
    /// missing file gives false.
    /// </summary>
    private bool registerFile(string filePath)
    {
      bool returnValue = false;

      if (IsExistingFile(filePath))
      {
        try
        {
          string registerCommand = "/s " + "\"" + filePath + "\"";
          Process process1 = new Process();
          process1.StartInfo.FileName = "regsvr32.exe";
          process1.StartInfo.Arguments = registerCommand;
          process1.StartInfo.UseShellExecute = false;
          process1.StartInfo.CreateNoWindow = true;
          process1.StartInfo.RedirectStandardOutput = true;
          process1.Start();
          process1.WaitForExit();
          process1.Close();
          returnValue = true;
        }
        catch (Exception ex)
        {
          errorLogger.LogError(MODULENAME, "registerFile(string filePath)", ex.Message + Environment.NewLine + "filePath = " + filePath, ex.StackTrace, ex);
          returnValue = false;
        }
      }
      else
      {
        returnValue = false;
      }

      return returnValue;
    }
    /// <summary>
    /// Returns FILENAMEVALUE of the FileNames row found by valueName, or empty text when there is
    /// none.
    /// </summary>
    public string GetFileName(string valueName)
    {
      string returnValue = "";

      FileNames fileNames = new FileNames();
      DataRow fileNameRow = fileNames.Find(valueName);
      if (fileNameRow != null)
      {
        returnValue = fileNameRow[fileNames.FIELD_FILENAMEVALUE].ToString();
      }
      fileNames = null;
      fileNameRow = null;

      return returnValue;
    }

    /// <summary>
    /// Passes setActivationKey false, so dates and packages are updated but no key or code is
    /// stored.
    /// </summary>
    public virtual void SetUserLicenseInfo(string currentActivationKey, string currentConfirmationCode)
    {
      bool setActivationKey = false;
      this.SetUserLicenseInfo(setActivationKey, currentActivationKey, currentConfirmationCode);
    }
    /// <summary>
    /// Updates this module's license row, creating it when absent, according to the package digit
    /// of currentActivationKey. Standard (1) sets the product fields. Pro (2) sets the product and
    /// edition fields, with edition package 2. ProUpgrade (4) sets the edition fields with package
    /// Pro, plus upgrade fields with package 4. Keys and codes are written only when
    /// setActivationKey is true. Other packages change no product or edition field. The row is
    /// saved once at the end.
    /// </summary>
    public virtual void SetUserLicenseInfo(bool setActivationKey, string currentActivationKey, string currentConfirmationCode)
    {
      Licenses licenses = new Licenses();
      DataTable licensesTable = licenses.Load();
      DataRow licensesRow = licenses.FindByModule(this.currentModuleID);
      bool mustAddNewRow = false;
      if (licensesRow == null)
      {
        licensesRow = licenses.currentDataTable.NewRow();
        mustAddNewRow = true;
      }


      licensesRow[licenses.FIELD_LICENSEMODULEID] = this.currentModuleID;

      int package = this.GetPackage(currentActivationKey);
      // Parsing an enum name back gives its ordinal: Standard is 1, Pro 2, ProUpgrade 4.
      if (package == (int)Enum.Parse(typeof(UpgradeManager.Mode), UpgradeManager.Mode.Standard.ToString()))
      {
        if (setActivationKey)
        {
          licensesRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY] = currentActivationKey;
          licensesRow[licenses.FIELD_LICENSEPRODUCTCONFIRMATIONCODE] = currentConfirmationCode;
        }
        // Stored timestamps are the formatted date, a space, then the formatted time.
        licensesRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONDATE] = commonFormatFunctions.FormatDate(DateTime.Today) + " " + commonFormatFunctions.FormatTime(DateTime.Now);
      }
      else if (package == (int)Enum.Parse(typeof(UpgradeManager.Mode), UpgradeManager.Mode.Pro.ToString()))
      {
        if (setActivationKey)
        {
          licensesRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY] = currentActivationKey;
          licensesRow[licenses.FIELD_LICENSEPRODUCTCONFIRMATIONCODE] = currentConfirmationCode;
        }
        licensesRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONDATE] = commonFormatFunctions.FormatDate(DateTime.Today) + " " + commonFormatFunctions.FormatTime(DateTime.Now);

        if (setActivationKey)
        {
          licensesRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY] = currentActivationKey;
          licensesRow[licenses.FIELD_LICENSEEDITIONCONFIRMATIONCODE] = currentConfirmationCode;
        }
        licensesRow[licenses.FIELD_LICENSEEDITIONPACKAGE] = Convert.ToString(package);
        licensesRow[licenses.FIELD_LICENSEEDITIONACTIVATIONDATE] = commonFormatFunctions.FormatDate(DateTime.Today) + " " + commonFormatFunctions.FormatTime(DateTime.Now);
      }
      else if (package == (int)Enum.Parse(typeof(UpgradeManager.Mode), UpgradeManager.Mode.ProUpgrade.ToString()))
      {
        if (setActivationKey)
        {
          licensesRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY] = currentActivationKey;
          licensesRow[licenses.FIELD_LICENSEEDITIONCONFIRMATIONCODE] = currentConfirmationCode;
          licensesRow[licenses.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY] = currentActivationKey;
          licensesRow[licenses.FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE] = currentConfirmationCode;
        }
        int upgradePackageIndex = (int)Enum.Parse(typeof(Mode), Mode.Pro.ToString());
        licensesRow[licenses.FIELD_LICENSEEDITIONPACKAGE] = upgradePackageIndex.ToString();
        licensesRow[licenses.FIELD_LICENSEEDITIONACTIVATIONDATE] = commonFormatFunctions.FormatDate(DateTime.Today) + " " + commonFormatFunctions.FormatTime(DateTime.Now);
        licensesRow[licenses.FIELD_LICENSEEDITIONUPGRADEPACKAGE] = Convert.ToString(package);
        licensesRow[licenses.FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE] = commonFormatFunctions.FormatDate(DateTime.Today) + " " + commonFormatFunctions.FormatTime(DateTime.Now);
      }

      // A DBNull key column gives empty text through ToString and skips this block; otherwise the
      // package and date are recomputed from the key already stored.
      if (licensesRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString() != "")
      {
        licensesRow[licenses.FIELD_LICENSESERVICEAGREEMENTPACKAGE] = Convert.ToString(GetPackage(licensesRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString()));
        licensesRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE] = commonFormatFunctions.FormatDate(DateTime.Today) + " " + commonFormatFunctions.FormatTime(DateTime.Now);
      }

      // A row from NewRow is not in the table until added, so Save would not include it.
      if (mustAddNewRow)
      {
        licenses.currentDataTable.Rows.Add(licensesRow);
      }
      bool success = licenses.Save();

      licenses = null;
      licensesRow = null;
    }
    public virtual void SetUserSALicenseInfo(string currentActivationKey, string currentConfirmationCode)
    {
      bool setActivationKey = false;
      SetUserSALicenseInfo(setActivationKey, currentActivationKey, currentConfirmationCode);
    }
    /// <summary>
    /// Writes the service agreement package, key, code and timestamp only when setActivationKey is
    /// true; otherwise it only makes sure a row exists and saves. Activate passes its activation
    /// result here, so a failed activation writes no agreement data.
    /// </summary>
    public virtual void SetUserSALicenseInfo(bool setActivationKey, string currentActivationKey, string currentConfirmationCode)
    {
      Licenses licenses = new Licenses();
      DataTable licensesTable = licenses.Load();
      DataRow licensesRow = licenses.FindByModule(this.currentModuleID);
      bool mustAddNewRow = false;
      if (licensesRow == null)
      {
        licensesRow = licenses.currentDataTable.NewRow();
        mustAddNewRow = true;
      }

      if (setActivationKey)
      {
        licensesRow[licenses.FIELD_LICENSESERVICEAGREEMENTPACKAGE] = GetPackage(currentActivationKey);
        licensesRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY] = currentActivationKey;
        licensesRow[licenses.FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE] = currentConfirmationCode;
        licensesRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE] = commonFormatFunctions.FormatDate(DateTime.Today) + " " + commonFormatFunctions.FormatTime(DateTime.Now);
      }

      if (mustAddNewRow)
      {
        licenses.currentDataTable.Rows.Add(licensesRow);
      }
      bool success = licenses.Save();

      licenses = null;
      licensesRow = null;
    }
    /// <summary>
    /// Needs an existing license row for currentModuleID; a null row throws when indexed.
    /// </summary>
    public void SetServiceAgreementConfirmationCode(string confirmationCode)
    {
      Licenses licenses = new Licenses();
      DataRow licensesRow = licenses.FindByModule(this.currentModuleID);
      licensesRow[licenses.FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE] = confirmationCode;

      licenses = null;
      licensesRow = null;
    }
    public void ClearServiceAgreementConfirmationCode()
    {
      Licenses licenses = new Licenses();
      DataRow licensesRow = licenses.FindByModule(this.currentModuleID);
      licensesRow[licenses.FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE] = "";

      licenses = null;
      licensesRow = null;
    }

    /// <summary>
    /// Blanks the product, edition and service agreement keys, packages and dates, then saves;
    /// confirmation codes are not touched. Needs an existing license row for currentModuleID.
    /// </summary>
    public virtual void ClearUserLicenseInfo()
    {
      Licenses licenses = new Licenses();
      DataTable licensesTable = licenses.Load();
      DataRow licensesRow = licenses.FindByModule(currentModuleID);
      licensesRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY] = "";
      licensesRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONDATE] = "";
      licensesRow[licenses.FIELD_LICENSEEDITIONPACKAGE] = "";
      licensesRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY] = "";
      licensesRow[licenses.FIELD_LICENSEEDITIONACTIVATIONDATE] = "";
      licensesRow[licenses.FIELD_LICENSESERVICEAGREEMENTPACKAGE] = "";
      licensesRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY] = "";
      licensesRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE] = "";
      bool success = licenses.Save();

      licenses = null;
      licensesRow = null;
    }

    /// <summary>
    /// Reads the second character of one dash-separated group: with more than 7 groups, the fourth
    /// from the end; otherwise the second from the end. Example: "AAAA-BBBB-C3CC-DDDD" has 4
    /// groups, so group "C3CC" gives 3. An empty or dash-free key, or a non-digit character, gives
    /// 0. A chosen group shorter than two characters makes Substring throw.
    /// </summary>
    public int GetPackage(string key)
    {
      int returnValue = 0;

      if (key != "")
      {
        string[] keyArray = key.Split('-');
        if (keyArray.Length != 1)
        {
          string packagePart;
          string packageValue;
          if (keyArray.Length > 7)
          {
            packagePart = keyArray[keyArray.Length - 4];
            packageValue = packagePart.Substring(1, 1);
            if (IsNumber(packageValue))
            {
              returnValue = Convert.ToInt32(packageValue);
            }
          }
          else
          {
            packagePart = keyArray[keyArray.Length - 2];
            packageValue = packagePart.Substring(1, 1);
            if (IsNumber(packageValue))
            {
              returnValue = Convert.ToInt32(packageValue);
            }
          }
        }
      }

      return returnValue;
    }
    #endregion



    #region ACTIVATION HELPER METHODS
    /// <summary>
    /// Checks the key as an UPGRADE activation through ActivationKeyManager and returns its
    /// verdict.
    /// </summary>
    public bool Verify(string activationkey, string confirmationcode)
    {
      bool returnValue = false;
      ActivationKeyManager activationKeyManager = new ActivationKeyManager();

      returnValue = activationKeyManager.verifyActivationKey(activationkey, (int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.UPGRADE.ToString()));

      activationKeyManager = null;

      return returnValue;
    }
    /// <summary>
    /// Stores the key and code in the public fields that GetQueryString() sends, builds the service
    /// agreement query through ActivationWizardManager and activates online. The agreement data is
    /// then recorded only if activation succeeded.
    /// </summary>
    public bool Activate(string activationkey, string confirmationcode)
    {
      bool returnValue = false;

      ActivationManager activationManager = new ActivationManager();
      ActivationWizardManager activationWizardManager = new ActivationWizardManager();

      activationKey = activationkey;
      confirmationCode = confirmationcode;
      string queryString = activationWizardManager.GetSAQueryString(activationkey);
      returnValue = activationManager.ActivateViaInternet(queryString);

      SetUserSALicenseInfo(returnValue, activationkey, confirmationcode);

      activationManager = null;
      activationWizardManager = null;


      return returnValue;
    }
    /// <summary>
    /// Appends "&amp;QS=" and the query string to the activate page address and passes the result
    /// to an ActivationManager built for currentModuleID.
    /// </summary>
    public bool ActivateViaInternet(string queryString)
    {
      bool returnValue = false;

      string websiteActivateUrl = GetWebsiteActivateUrl();
      string completeActivateUrl = websiteActivateUrl + "&QS=" + queryString;
      int schedulerEmailSendURLLength = completeActivateUrl.Length;

      ActivationManager activationManager = new ActivationManager(this.currentModuleID);
      returnValue = activationManager.activateViaInternet(completeActivateUrl);

      return returnValue;
    }
    public string GetModuleVersion(int moduleID)
    {
      string returnValue = "";
      Modules modules = new Modules();
      DataRow moduleRow = modules.Find(moduleID);
      if (moduleRow != null)
      {
        returnValue = moduleRow[modules.FIELD_MODULEVERSION].ToString();
      }
      modules = null;
      moduleRow = null;
      return returnValue;
    }
    public string GetModuleBuild(int moduleID)
    {
      string returnValue = "";
      Modules modules = new Modules();
      DataRow moduleRow = modules.Find(moduleID);
      if (moduleRow != null)
      {
        returnValue = moduleRow[modules.FIELD_MODULEBUILD].ToString();
      }
      modules = null;
      moduleRow = null;
      return returnValue;
    }
    #endregion ACTIVATION HELPER METHODS



    #region HELPER METHODS
    /// <summary>
    /// Month/day/year without zero padding: month 3 and day 5 give "3/5/" followed by the year.
    /// </summary>
    public string FormatDate(DateTime dateTime)
    {
      string month = dateTime.Month.ToString();
      string day = dateTime.Day.ToString();
      string year = dateTime.Year.ToString();
      string formattedDate = ""
        + month
        + "/"
        + day
        + "/"
        + year;
      return formattedDate;
    }
    /// <summary>
    /// True when Convert.ToInt32 accepts the text: "42" and " 7" pass, while "", "4.5" and values
    /// outside Int32 fail. A null string returns true, because Convert.ToInt32 turns null into 0.
    /// </summary>
    public bool IsNumber(string numberText)
    {
      try
      {
        int tempNumber = Convert.ToInt32(numberText);
        return true;
      }
      catch
      {
        return false;
      }
    }
    /// <summary>
    /// When the license XML file exists, loads it, saves the rows through NewUserLicenses, and
    /// deletes the file only after that save succeeds. No file, or a null table from Load, counts
    /// as success, so running it again after the move returns true.
    /// </summary>
    public bool MoveLicenseFromFileToRegistry()
    {
      bool success = false;

      Licenses licenses = new Licenses();
      string licenseXmlFilePath = licenses.GetFilePath();
      bool isExistingLicenseXml = IsExistingFile(licenseXmlFilePath);
      if (isExistingLicenseXml)
      {
        DataTable licensesTable = licenses.Load();

        if (licensesTable != null)
        {
          NewUserLicenses newUserLicenses = new NewUserLicenses();
          success = newUserLicenses.Save(licensesTable);
          if (success)
          {
            licenseXmlFilePath = licenses.GetFilePath();
            success = DeleteFile(licenseXmlFilePath);
          }
          newUserLicenses = null;
        }
        else
        {
          success = true;
        }

        licensesTable = null;
      }
      else
      {
        success = true;
      }

      licenses = null;

      return success;
    }
    #endregion



    #region ENUMERATORS
    /// <summary>
    /// Ordinals are the package digits that GetPackage returns and SetUserLicenseInfo compares
    /// against: Trial 0, Standard 1, Pro 2, Demo 3, ProUpgrade 4, Special 5.
    /// </summary>
    public enum Mode
    {
      Trial,
      Standard,
      Pro,
      Demo,
      ProUpgrade,
      Special
    }
    public enum UpgradeType
    {
      Product = 1,
      Edition = 2,
      ServiceAgreement = 3,
      EditionUpgrade = 4
    }
    /// <summary>
    /// Values match the stored package text: "1" Gold, "2" Silver, "3" Bronze, with empty text
    /// treated as 0, None.
    /// </summary>
    public enum ServiceAgreementType
    {
      None = 0,
      Gold = 1,
      Silver = 2,
      Bronze = 3
    }
    #endregion

  }
}
