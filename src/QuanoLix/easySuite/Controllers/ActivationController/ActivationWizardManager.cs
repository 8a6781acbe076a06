/*
 * Backs an activation wizard by reading and writing a module's license and user records, which sit
 * in DataTables handed in by the caller, and by building the delimited key=value strings sent for
 * activation, service agreement and deactivation requests. The license row for currentModuleID is
 * the shared hub: the mode, package and query builders each look it up again on every call, so
 * edits made through one method are seen by the others without reloading. Package numbers come
 * from a single digit inside each dash-separated activation key and are compared with Mode values.
 * Website addresses come from one lazily loaded Config_System. Messages and menu clicks go to the
 * hosting Windows Forms parent.
 */
#region Using directives

using System;

using System.Windows;
using System.Windows.Forms;

using Microsoft.Win32;
using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;

using System.Data;
using System.Net;
using System.Net.Sockets;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;

#endregion

namespace QuanoLix.easySuite.Controllers.ActivationController
{
    /// <summary>
    /// Keeps the wizard's state in public fields that a wizard form reads and sets between steps;
    /// most methods take no arguments and work on currentModuleID and the three tables.
    /// </summary>
    public class ActivationWizardManager
    {
        #region Enums

        /// <summary>
        /// The numeric values matter: GetPackage returns a digit from a key and callers compare it
        /// with these values, so digit 1 means Standard, 2 means Pro and 4 means ProUpgrade in
        /// SetUserLicenseInfo and GetQueryStringPart_ModuleActivationKeys.
        /// </summary>
        public enum Mode
        {
            Trial = 0,
            Standard = 1,
            Pro = 2,
            Demo = 3,
            ProUpgrade = 4,
            Special = 5
        }

        /// <summary>
        /// GetQueryStringPart_CurrentActivationType picks one of these by which key is present, and
        /// SetUserLicenseInfo tests currentActivationTypeID against ServiceAgreement to choose its
        /// service agreement branch.
        /// </summary>
        public enum ActivationType
        {
            Product = 1,
            Edition = 2,
            ServiceAgreement = 3,
            EditionUpgrade = 4,
            Deactivate = 5
        }

        public enum KeyType
        {
            GoldServiceAgreement = 1,
            SilverServiceAgreement = 2,
            BronzeServiceAgreement = 3,
            StandardEdition = 4,
            ProEditionUpgrade = 5,
            ProEdition = 6,
            InvalidKeyType = 7
        }

        public enum ServiceAgreementType
        {
            Gold = 1,
            Silver = 2,
            Bronze = 3
        }

        #endregion
        
        /// <summary>
        /// Created and loaded on first use by the GetWebsite_ methods, GetProgramName and
        /// getUpdatesWebsitePage, then reused; a caller that assigns it beforehand makes those
        /// methods skip the Load call entirely.
        /// </summary>
        public Config_System config_System;

        /// <summary>
        /// Host form whose main menu OpenModuleSelecter searches; when it is null no menu click
        /// happens and no window is shown.
        /// </summary>
        public Form mdiParent;

        #region Variables

        /// <summary>
        /// GetMode computes a mode from the license row and returns it, but does not store it here.
        /// </summary>
        public Mode currentMode = Mode.Trial;
        
        /// <summary>
        /// Module whose license and module rows most methods act on; the parameterless constructor
        /// leaves it at 0, so set it before any lookup.
        /// </summary>
        public int currentModuleID = 0;
        public int invalidPackageID = 999;

        public int errorCode = 0;
        public string errorMessage = "";
        public int numberAllowed = 0;
        public string computerNames = "";
        public string activationDates = "";
        /// <summary>
        /// specialDelimiter ends every key=value pair in the query strings; for example a user name
        /// of Ann becomes Name=Annx;x.
        /// </summary>
        public string dashDelimiter = "-";
        public string specialDelimiter = "x;x";
        /// <summary>
        /// Filled by SetDelimiters from the two strings above; if a delimiter string is reassigned
        /// later, these arrays keep the old characters until SetDelimiters runs again.
        /// </summary>
        public char[] charDashDelimiter;
        public char[] charSpecialDelimiter;
        public string currentActivationKey = "";
        public string currentProEditionUpgradeActivationKey = "";
        public string currentProEditionActivationKey = "";
        public string currentServiceAgreementActivationKey = "";
        public string currentConfirmationCode = "";
        /// <summary>
        /// Set by GetSAQueryString and read by GetQueryString() and SetUserLicenseInfo, where it
        /// chooses between the product/edition branch and the service agreement branch when saving.
        /// </summary>
        public int currentActivationTypeID = 0;
        public string currentUserName = "";
        public string currentUserCompany = "";
        public string currentUserComputerName = "";
        public string currentUserAddress = "";
        public string currentUserCity = "";
        public string currentUserState = "";
        public string currentUserZip = "";
        public string currentUserCountry = "";
        public string currentUserPhone = "";
        public string currentUserEmail = "";
        public string currentUserPurchasedFrom = "";
        public string currentComputerName = "";

        /// <summary>
        /// Supplied by the five-argument constructor or assigned by the caller; module, license and
        /// user lookups all search these tables. SetUserInfo loads usersDataTable itself if it is
        /// still null.
        /// </summary>
        public DataTable modulesDataTable = null;
        public DataTable licensesDataTable = null;
        public DataTable usersDataTable = null;

        // Logger
        private const string
            MODULENAME = "ActivationWizardManager.cs";
        /// <summary>
        /// Receives the failures caught in SetUserInfo and GetMode, tagged with MODULENAME and the
        /// method signature.
        /// </summary>
        public ErrorLogger errorLogger =
            new ErrorLogger();

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves currentModuleID at 0 and every table null, so the caller must fill them before
        /// any module, license or user lookup.
        /// </summary>
        public ActivationWizardManager()
        {
            SetDelimiters();
        }

        public ActivationWizardManager(int moduleid)
        {
            currentModuleID = moduleid;
            SetDelimiters();
        }

        /// <summary>
        /// Full setup for running inside the main window: stores the module, the host form and the
        /// three tables that every lookup reads.
        /// </summary>
        public ActivationWizardManager(int moduleid, Form mdiparent, DataTable modulesdatatable, DataTable licensesdatatable, DataTable usersdatatable)
        {
            currentModuleID = moduleid;
            SetDelimiters();
            modulesDataTable = modulesdatatable;
            licensesDataTable = licensesdatatable;
            usersDataTable = usersdatatable;
            mdiParent = mdiparent;
        }
        #endregion

        #region Methods

        #region Setup/Config

        /// <summary>
        /// Every GetWebsite_ method shares the same lazy load: the first one called creates and
        /// loads config_System, and later calls read properties of that same object without calling
        /// Load again.
        /// </summary>
        public string GetWebsite_Home()
        {
            string websiteHome = "";
            if (config_System == null )
            {
                config_System = new Config_System();
                config_System.Load();
            }
            websiteHome = config_System.Website_Home;
            return websiteHome;
        }

        public string GetWebsite_Activate()
        {
            string websiteActivate = "";
            if (config_System == null )
            {
                config_System = new Config_System();
                config_System.Load();
            }
            websiteActivate = config_System.Website_Activate;
            return websiteActivate;
        }

        public string GetWebsite_Purchase()
        {
            string websitePurchase = "";
            if (config_System == null )
            {
                config_System = new Config_System();
                config_System.Load();
            }
            websitePurchase = config_System.Website_Purchase;
            return websitePurchase;
        }

        public string GetWebsite_PurchaseEditionUpgrade()
        {
            string websitePurchaseEditionUpgrade = "";
            if (config_System == null )
            {
                config_System = new Config_System();
                config_System.Load();
            }
            websitePurchaseEditionUpgrade = config_System.Website_PurchaseEditionUpgrade;
            return websitePurchaseEditionUpgrade;
        }

        public string GetWebsite_PurchaseServiceAgreement()
        {
            string websitePurchaseEditionServiceAgreement = "";
            if (config_System == null )
            {
                config_System = new Config_System();
                config_System.Load();
            }
            websitePurchaseEditionServiceAgreement = config_System.Website_PurchaseServiceAgreement;
            return websitePurchaseEditionServiceAgreement;
        }

        public string GetWebsite_Updates()
        {
            string websiteUpdates = "";
            if (config_System == null )
            {
                config_System = new Config_System();
                config_System.Load();
            }
            websiteUpdates = config_System.Website_Updates;
            return websiteUpdates;
        }

        /// <summary>
        /// Hands the address to Process.Start, which opens it with the shell's default handler; a
        /// null or empty address does nothing.
        /// </summary>
        public void OpenWebsite(string websiteUrl)
        {
            if (!string.IsNullOrEmpty(websiteUrl))
            {
                System.Diagnostics.Process.Start(websiteUrl);
            }
        }

        /// <summary>
        /// Same lazy config load as the website getters.
        /// </summary>
        public string GetProgramName()
        {
            string programName = "";
            if (config_System == null )
            {
                config_System = new Config_System();
                config_System.Load();
            }
            programName = config_System.ProgramName;
            return programName;
        }

        #endregion

        #region Module Info

        /// <summary>
        /// Looks up the module row for currentModuleID through Modules.Find; null means no match.
        /// </summary>
        public DataRow GetModuleDataRow()
        {
            DataRow dataRow = null;
            Modules modules = new Modules();
            dataRow = modules.Find(modulesDataTable, currentModuleID);
            modules = null;
            return dataRow;
        }


        /// <summary>
        /// Uses the moduleID argument rather than currentModuleID; a missing row yields an empty
        /// string, which GetQueryStringPart_Module then sends as ModuleName= with nothing after it.
        /// </summary>
        public string GetModuleName(int moduleID)
        {
            string moduleName = "";
            Modules modules = new Modules();
            DataRow dataRow = modules.Find(modulesDataTable, moduleID);
            if (dataRow != null)
            {
                moduleName = dataRow[modules.FIELD_MODULENAME].ToString();
            }
            modules = null;
            dataRow = null;
            return moduleName;
        }

        public string GetModuleDescription(int moduleID)
        {
            string moduleDescription = "";
            Modules modules = new Modules();
            DataRow dataRow = modules.Find(modulesDataTable, moduleID);
            if (dataRow != null)
            {
                moduleDescription = dataRow[modules.FIELD_MODULEDESCRIPTION].ToString();
            }
            modules = null;
            dataRow = null;
            return moduleDescription;
        }

        /// <summary>
        /// The stored value is turned into text and parsed by Convert.ToBoolean, so it must read
        /// True or False in any letter case; other text, such as 1 or an empty value, throws
        /// FormatException. A missing row gives false.
        /// </summary>
        public Boolean GetModuleIsIncluded(int moduleID)
        {
            Boolean moduleIsIncluded = false;
            Modules modules = new Modules();
            DataRow dataRow = modules.Find(modulesDataTable, moduleID);
            if (dataRow != null)
            {
                moduleIsIncluded = Convert.ToBoolean(dataRow[modules.FIELD_MODULEISINCLUDED].ToString());
            }
            modules = null;
            dataRow = null;
            return moduleIsIncluded;
        }

        /// <summary>
        /// Same parsing rule as GetModuleIsIncluded, applied to the active flag.
        /// </summary>
        public Boolean GetModuleIsActive(int moduleID)
        {
            Boolean moduleIsActive = false;
            Modules modules = new Modules();
            DataRow dataRow = modules.Find(modulesDataTable, moduleID);
            if (dataRow != null)
            {
                moduleIsActive = Convert.ToBoolean(dataRow[modules.FIELD_MODULEISACTIVE].ToString());
            }
            modules = null;
            dataRow = null;
            return moduleIsActive;
        }

        /// <summary>
        /// Feeds GetQueryStringPart_VersionBuild; a missing row gives an empty string.
        /// </summary>
        public string GetModuleVersion(int moduleID)
        {
            string moduleVersion = "";
            Modules modules = new Modules();
            DataRow dataRow = modules.Find(modulesDataTable, moduleID);
            if (dataRow != null)
            {
                moduleVersion = dataRow[modules.FIELD_MODULEVERSION].ToString();
            }
            modules = null;
            dataRow = null;
            return moduleVersion;
        }

        public string GetModuleBuild(int moduleID)
        {
            string moduleBuild = "";
            Modules modules = new Modules();
            DataRow dataRow = modules.Find(modulesDataTable, moduleID);
            if (dataRow != null)
            {
                moduleBuild = dataRow[modules.FIELD_MODULEBUILD].ToString();
            }
            modules = null;
            dataRow = null;
            return moduleBuild;
        }

        #endregion

        #region System Info

        /// <summary>
        /// Resolves the local host name and walks every address; each IPv4 match overwrites the
        /// previous one, so with two IPv4 addresses the later one in AddressList is returned. A
        /// host with only IPv6 addresses gives an empty string, and a failed name lookup throws
        /// from Dns.GetHostEntry.
        /// </summary>
        public string GetIPAddress()
        {
            string localIPAddress = "";
            IPHostEntry host;
            host = Dns.GetHostEntry(Dns.GetHostName());
            string sIPAddress = string.Empty;

            foreach (IPAddress hostAddress in host.AddressList)
            {
                if (hostAddress.AddressFamily == AddressFamily.InterNetwork)
                {
                    localIPAddress = hostAddress.ToString();
                }
            }
            return localIPAddress;
        }

        #endregion

        #region Licenses

        /// <summary>
        /// Finds the license row for currentModuleID in licensesDataTable; almost every license
        /// method below starts here.
        /// </summary>
        public DataRow GetLicenseDataRow()
        {
            DataRow dataRow = null;
            Licenses licenses = new Licenses();
            dataRow = licenses.FindByModule(licensesDataTable, currentModuleID);
            licenses = null;
            return dataRow;
        }

        public DataRow GetLicenseDataRow(DataTable dataTable)
        {
            DataRow dataRow = null;
            Licenses licenses = new Licenses();
            licenses.currentDataTable = dataTable;
            dataRow = licenses.FindByModule(licensesDataTable, currentModuleID);
            licenses = null;
            return dataRow;
        }

        /// <summary>
        /// Same lookup for an explicit module ID; the product and edition key and confirmation code
        /// getters use it.
        /// </summary>
        public DataRow GetLicenseDataRow(int moduleid)
        {
            DataRow dataRow = null;
            Licenses licenses = new Licenses();
            dataRow = licenses.FindByModule(licensesDataTable, moduleid);
            licenses = null;
            return dataRow;
        }
        
        /// <summary>
        /// Returns the stored product key, or an empty string when the module has no license row;
        /// GetQueryString_Deactivate sends this value.
        /// </summary>
        public string GetProductActivationKey(int moduleid)
        {
            string productActivationKey = "";
            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow(moduleid);
            if (dataRow != null)
            {
                productActivationKey = dataRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString();
            }
            dataRow = null;
            licenses = null;
            return productActivationKey;
        }

        public string GetEditionUpgradeActivationKey(int moduleid)
        {
            string editionUpgradeActivationKey = "";
            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow(moduleid);
            if (dataRow != null)
            {
                editionUpgradeActivationKey = dataRow[licenses.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString();
            }
            dataRow = null;
            licenses = null;
            return editionUpgradeActivationKey;
        }

        public string GetEditionActivationKey(int moduleid)
        {
            string editionActivationKey = "";
            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow(moduleid);
            if (dataRow != null)
            {
                editionActivationKey = dataRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString();
            }
            dataRow = null;
            licenses = null;
            return editionActivationKey;
        }

        /// <summary>
        /// Takes no module argument and always reads the row for currentModuleID.
        /// </summary>
        public string GetServiceAgreementActivationKey()
        {
            string serviceAgreementActivationKey = "";
            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow();
            if (dataRow != null)
            {
                serviceAgreementActivationKey = dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString();
            }
            dataRow = null;
            licenses = null;
            return serviceAgreementActivationKey;
        }


        /// <summary>
        /// Empty string when the module has no license row.
        /// </summary>
        public string GetProductConfirmationCode(int moduleid)
        {
            string productConfirmationCode = "";
            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow(moduleid);
            if (dataRow != null)
            {
                productConfirmationCode = dataRow[licenses.FIELD_LICENSEPRODUCTCONFIRMATIONCODE].ToString();
            }
            dataRow = null;
            licenses = null;
            return productConfirmationCode;
        }

        public string GetEditionConfirmationCode(int moduleid)
        {
            string editionConfirmationCode = "";
            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow(moduleid);
            if (dataRow != null)
            {
                editionConfirmationCode = dataRow[licenses.FIELD_LICENSEEDITIONCONFIRMATIONCODE].ToString();
            }
            dataRow = null;
            licenses = null;
            return editionConfirmationCode;
        }

        /// <summary>
        /// Reads from the row of currentModuleID, like GetServiceAgreementActivationKey.
        /// </summary>
        public string GetServiceAgreementConfirmationCode()
        {
            string serviceAgreementConfirmationCode = "";
            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow(currentModuleID);
            if (dataRow != null)
            {
                serviceAgreementConfirmationCode = dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE].ToString();
            }
            dataRow = null;
            licenses = null;
            return serviceAgreementConfirmationCode;
        }

        #endregion

        #region User

        /// <summary>
        /// Only the first row of usersDataTable counts as the user; a null or empty table gives
        /// null, and every user getter then returns an empty string.
        /// </summary>
        public DataRow GetUserDataRow()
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

        public string GetUserName()
        {
            string userName = "";
            Users users = new Users();
            DataRow dataRow = GetUserDataRow();
            if (dataRow != null)
            {
                userName = dataRow[users.FIELD_USERNAME].ToString();
            }
            dataRow = null;
            users = null;
            return userName;
        }


        public string GetUserEmail()
        {
            string userEmail = "";
            Users users = new Users();
            DataRow dataRow = GetUserDataRow();
            if (dataRow != null)
            {
                userEmail = dataRow[users.FIELD_USEREMAIL].ToString();
            }
            dataRow = null;
            users = null;
            return userEmail;
        }

        public string GetUserState()
        {
            string userState = "";
            Users users = new Users();
            DataRow dataRow = GetUserDataRow();
            if (dataRow != null)
            {
                userState = dataRow[users.FIELD_USERSTATE].ToString();
            }
            dataRow = null;
            users = null;
            return userState;
        }

        public string GetUserCountry()
        {
            string userCountry = "";
            Users users = new Users();
            DataRow dataRow = GetUserDataRow();
            if (dataRow != null)
            {
                userCountry = dataRow[users.FIELD_USERCOUNTRY].ToString();
            }
            dataRow = null;
            users = null;
            return userCountry;
        }

        public string GetUserPurchasedFrom()
        {
            string userPurchasedFrom = "";
            Users users = new Users();
            DataRow dataRow = GetUserDataRow();
            if (dataRow != null)
            {
                userPurchasedFrom = dataRow[users.FIELD_USERPURCHASEDFROM].ToString();
            }
            dataRow = null;
            users = null;
            return userPurchasedFrom;
        }

        /// <summary>
        /// Writes the given fields onto the single user row, creating it when the table is empty,
        /// then saves the whole table. PurchasedFrom is not among the parameters, so an existing
        /// value is kept and a new row leaves it unset.
        /// </summary>
        public void SetUserInfo(string name, string company, string email, string address, string city, string state, string zip, string country, string phone, string computerName)
        {
            Users users = new Users();
            bool isNew = false;
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            DataRow dataRow = GetUserDataRow();
            // No row in memory: load the table if none was supplied, then reuse its first row or
            // start a new one.
            if (dataRow == null)
            {
                if (usersDataTable == null)
                {
                    usersDataTable = users.Load();
                }
                if (usersDataTable.Rows.Count > 0)
                {
                    dataRow = usersDataTable.Rows[0];
                }
                else
                {
                    // A new row takes its ID from users.GetNextID and is added to the table only
                    // after its fields are filled.
                    dataRow = usersDataTable.NewRow();
                    isNew = true;
                    dataRow[users.FIELD_USERID] = users.GetNextID();
                }
            }
            // Each value passes through FormatStringForSave before it is stored.
            dataRow[users.FIELD_USERNAME] = commonFormatFunctions.FormatStringForSave(name);
            dataRow[users.FIELD_USERCOMPANY] = commonFormatFunctions.FormatStringForSave(company);
            dataRow[users.FIELD_USEREMAIL] = commonFormatFunctions.FormatStringForSave(email);
            dataRow[users.FIELD_USERADDRESS] = commonFormatFunctions.FormatStringForSave(address);
            dataRow[users.FIELD_USERCITY] = commonFormatFunctions.FormatStringForSave(city);
            dataRow[users.FIELD_USERSTATE] = commonFormatFunctions.FormatStringForSave(state);
            dataRow[users.FIELD_USERZIP] = commonFormatFunctions.FormatStringForSave(zip);
            dataRow[users.FIELD_USERCOUNTRY] = commonFormatFunctions.FormatStringForSave(country);
            dataRow[users.FIELD_USERPHONE] = commonFormatFunctions.FormatStringForSave(phone);
            dataRow[users.FIELD_USERCOMPUTERNAME] = commonFormatFunctions.FormatStringForSave(computerName);
            // Only a row made by NewRow needs adding; a reused first row already belongs to the
            // table.
            if (isNew)
            {
                if (usersDataTable != null)
                {
                    usersDataTable.Rows.Add(dataRow);
                }
            }

            // An EvaluateException from Save is logged and the user is sent to the Update Wizard
            // download page taken from config; any other exception is logged and a message box is
            // shown.
            try
            {
                users.Save(usersDataTable);
            }
            catch (EvaluateException ee)
            {
                errorLogger.LogError(MODULENAME, "SetUserInfo(string name, string company, string email, string address, string city, string state, string zip, string country, string phone, string computerName)", ee.Message, ee.StackTrace, ee);
                string updatesWebsitePage = getUpdatesWebsitePage();
                string caption = "User Database Not Updated";
                string message = "There is a problem with your user database.  Please run the Update Wizard to update your user database.  You can download the Update Wizard at " + updatesWebsitePage;
                DisplayMessage(message, caption);
            }
            catch (Exception e)
            {
                errorLogger.LogError(MODULENAME, "SetUserInfo(string name, string company, string email, string address, string city, string state, string zip, string country, string phone, string computerName)", e.Message, e.StackTrace, e);
                string caption = "";
                string message = "";
                DisplayMessage(message, caption);
            }
            dataRow = null;
            users = null;
        }

        #endregion

        #region Module Select

        /// <summary>
        /// Compares top-level item text exactly, including the ampersand that marks the access key,
        /// so callers pass names such as &amp;Modules; the first match wins and null means none.
        /// </summary>
        protected MenuItem GetMainMenuItem(MainMenu mainMenu, string menuItemName)
        {
            MenuItem document = null;

            // Step through the MenuItems of the MainMenu
            foreach (MenuItem item in mainMenu.MenuItems)
            {
                if (item.Text == menuItemName)
                {
                    document = item;
                    break;
                }
            }

            return document;
        }

        /// <summary>
        /// Searches only the direct children of the given item, not deeper submenus.
        /// </summary>
        protected MenuItem GetMenuItem(MenuItem mainMenuItem, string menuItemName)
        {
            MenuItem menuItem = null;

            foreach (MenuItem item in mainMenuItem.MenuItems)
            {
                if (item.Text == menuItemName)
                {
                    menuItem = item;
                    break;
                }
            }

            return menuItem;
        }

        /// <summary>
        /// Triggers the Module Selector command as if the user clicked it in the host's Modules
        /// menu, then shows and repaints the host. Each lookup step is skipped quietly when the
        /// host, the menu or the item is missing, but an existing host is still made visible.
        /// </summary>
        public void OpenModuleSelecter()
        {
            MenuItem mainMenuItem = null;
            MenuItem menuItem = null;

            if (mdiParent != null)
            {
                mainMenuItem = GetMainMenuItem(mdiParent.Menu, "&Modules");
            }

            if (mainMenuItem != null)
            {
                menuItem = GetMenuItem(mainMenuItem, "Module Selector");
            }

            if (menuItem != null)
            {
                menuItem.PerformClick();
            }
            if (mdiParent != null)
            {
                mdiParent.Visible = true;
                mdiParent.Refresh();
            }

        }

        #endregion

        #region Package

        /// <summary>
        /// Brings the stored package columns in line with the keys: for the service agreement key
        /// and the edition key, the package digit is recomputed and written only when it differs
        /// from the stored text. Save runs only if at least one column changed, and its result is
        /// not used.
        /// </summary>
        public void SetPackage()
        {
            bool isOK = false;
            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow();
            if (dataRow != null)
            {
                string currentServiceAgreementPackage = dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTPACKAGE].ToString();
                string currentServiceAgreementActivationKey = dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString();
                // An empty key leaves its package column untouched. Example: an edition package
                // stored as 0 while the edition key yields 2 sets the column to 2 and triggers a
                // save.
                if (currentServiceAgreementActivationKey != "")
                {
                    string serviceAgreementPackage = Convert.ToString(GetPackage(currentServiceAgreementActivationKey));
                    if (currentServiceAgreementPackage != serviceAgreementPackage)
                    {
                        dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTPACKAGE] = serviceAgreementPackage;
                        isOK = true;
                    }
                }

                string currentEditionPackage = dataRow[licenses.FIELD_LICENSEEDITIONPACKAGE].ToString();
                string currentEditionActivationKey = dataRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString();
                if (currentEditionActivationKey != "")
                {
                    string editionPackage = Convert.ToString(GetPackage(currentEditionActivationKey));
                    if (currentEditionPackage != editionPackage)
                    {
                        dataRow[licenses.FIELD_LICENSEEDITIONPACKAGE] = editionPackage;
                        isOK = true;
                    }
                }

                if (isOK)
                {
                    bool success = licenses.Save(licensesDataTable);
                }

            }
            licenses = null;
            dataRow = null;
        }

        /// <summary>
        /// Reads the package number from a dash-separated activation key: keys with six or more
        /// segments use the fourth segment from the end, shorter keys with at least two segments
        /// use the second from the end, and in both cases the second character of that segment must
        /// be a digit. An empty key, a key with no dash or a non-digit character gives 0.
        /// </summary>
        public int GetPackage(string key)
        {
            int packageTypeID = 0;

            if (key != "")
            {
                string[] keyParts = key.Split('-');
                string typePart = "";
                string typePart1 = "";
                // Example: A1B2-C3D4-E2F6-G7H8-J9K1-L2M3 has six segments, so segment index 2,
                // E2F6, is taken and its second character 2 is returned, matching Mode.Pro.
                if (keyParts.Length >= 6)
                {
                    typePart = keyParts[keyParts.Length - 4];
                    typePart1 = typePart.Substring(1, 1);
                    if (IsNumber(typePart1))
                    {
                        packageTypeID = Convert.ToInt32(typePart1);
                    }
                }
                else
                {
                    // Example: AB12-C4DE-FG56 has three segments, so C4DE is taken and 4,
                    // Mode.ProUpgrade, is returned. The chosen segment needs at least two
                    // characters, or Substring throws ArgumentOutOfRangeException.
                    if (keyParts.Length >= 2)
                    {
                        typePart = keyParts[keyParts.Length - 2];
                        typePart1 = typePart.Substring(1, 1);
                        if (IsNumber(typePart1))
                        {
                            packageTypeID = Convert.ToInt32(typePart1);
                        }
                    }
                }
            }

            return packageTypeID;
        }

        /// <summary>
        /// Uses the first non-empty key in the order product, upgrade, edition; when the first two
        /// are empty the edition key is parsed as given, and an empty edition key gives 0.
        /// </summary>
        public int GetPackageTypeID(string productActivationKey, string upgradeActivationKey, string editionActivationKey)
        {
            int packageTypeID = 0;

            if (!string.IsNullOrEmpty(productActivationKey))
            {
                packageTypeID = GetPackage(productActivationKey);
            }
            else
            {
                if (!string.IsNullOrEmpty(upgradeActivationKey))
                {
                    packageTypeID = GetPackage(upgradeActivationKey);
                }
                else
                {
                    packageTypeID = GetPackage(editionActivationKey);
                }
            }
            return packageTypeID;
        }

        #endregion

        #region String Stuff

        /// <summary>
        /// Called by every constructor so the char-array forms exist from the start.
        /// </summary>
        public void SetDelimiters()
        {
            charDashDelimiter = dashDelimiter.ToCharArray();
            charSpecialDelimiter = specialDelimiter.ToCharArray();
        }

        /// <summary>
        /// Reports whether Convert.ToInt32 succeeds; GetPackage passes a single character, so
        /// digits 0 to 9 return true and letters or symbols return false. A null string converts to
        /// 0 and returns true.
        /// </summary>
        public bool IsNumber(string strNumber)
        {
            try
            {
                int myNumber = Convert.ToInt32(strNumber);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Activate Query

        /// <summary>
        /// Builds the activation request from the stored user and license rows plus
        /// currentActivationTypeID; the parts are joined in a fixed order, each pair ending in
        /// specialDelimiter, and unlike the other builders it adds no ModuleName or ModuleID pair.
        /// </summary>
        public virtual string GetQueryString()
        {
            string activateQueryString = "";
            activateQueryString += GetQueryStringPart_User();
            activateQueryString += GetQueryStringPart_ModuleActivationKeys();
            activateQueryString += GetQueryStringPart_ServiceAgreementActivationKey();
            activateQueryString += GetQueryStringPart_VersionBuild();
            activateQueryString += GetQueryStringPart_CurrentActivationType(currentActivationTypeID);
            return activateQueryString;
        }

        /// <summary>
        /// Same layout built from wizard inputs instead of stored rows, with the module pair placed
        /// between the service agreement and version parts. activationKey, upgradeActivationKey and
        /// proEditionActivationKey map onto the product, upgrade and edition keys.
        /// </summary>
        public virtual string GetQueryString(string name, string companyName, string emailAddress, string address, string city, string state, string zipCode, string country, string phone, string purchasedFrom, string computerName,
            string activationKey, string upgradeActivationKey, string proEditionActivationKey, string serviceAgreementActivationKey, int activationTypeID)
        {
            string activateQueryString = "";
            activateQueryString = GetQueryStringPart_User(name, companyName, emailAddress, address, city, state,
                zipCode, country, phone, purchasedFrom, computerName);
            activateQueryString += GetQueryStringPart_ModuleActivationKeys(activationKey, upgradeActivationKey, proEditionActivationKey);
            activateQueryString += GetQueryStringPart_ServiceAgreementActivationKey(serviceAgreementActivationKey);
            activateQueryString += GetQueryStringPart_Module();
            activateQueryString += GetQueryStringPart_VersionBuild();
            activateQueryString += GetQueryStringPart_CurrentActivationType(activationTypeID);
            return activateQueryString;
        }

        /// <summary>
        /// Builds the deactivation request from stored data: user, the product and edition keys of
        /// currentModuleID tagged Deactivate, the stored service agreement key, module, version and
        /// build, and finally Deactivate as CurrentActivationType.
        /// </summary>
        public virtual string GetQueryString_Deactivate()
        {
            string deactivateQueryString = "";
            deactivateQueryString += GetQueryStringPart_User();
            string productActivationKey = GetProductActivationKey(currentModuleID);
            string editionActivationKey = GetEditionActivationKey(currentModuleID);
            deactivateQueryString += GetQueryStringPart_ModuleActivationKeys_Deactivate(productActivationKey, editionActivationKey);
            deactivateQueryString += GetQueryStringPart_ServiceAgreementActivationKey();
            deactivateQueryString += GetQueryStringPart_Module();
            deactivateQueryString += GetQueryStringPart_VersionBuild();
            // Parsing the enum's own name back with Enum.Parse gives the same integer as a direct
            // cast.
            int serviceAgreementType = (int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.Deactivate.ToString());
            deactivateQueryString += GetQueryStringPart_CurrentActivationType(serviceAgreementType);
            return deactivateQueryString;
        }

        /// <summary>
        /// Builds the user, key, service agreement and module parts from stored rows, without
        /// version, build or activation type pairs.
        /// </summary>
        public virtual string GetQueryString(int trialPackageTypeID, int proPackageTypeID)
        {
            string demoQueryString = "";
            demoQueryString = GetQueryStringPart_User();
            demoQueryString += GetQueryStringPart_ModuleActivationKeys();
            demoQueryString += GetQueryStringPart_ServiceAgreementActivationKey();
            demoQueryString += GetQueryStringPart_Module();
            return demoQueryString;
        }

        /// <summary>
        /// As a side effect it stores the key and the ServiceAgreement type in the current fields,
        /// so later methods that read them, such as GetQueryString(), see the service agreement
        /// state.
        /// </summary>
        public string GetSAQueryString(string activationKey)
        {
            string serviceAgreementQueryString = "";
            currentServiceAgreementActivationKey = activationKey;
            currentActivationTypeID = (int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.ServiceAgreement.ToString());

            serviceAgreementQueryString += GetQueryStringPart_User();
            serviceAgreementQueryString += GetQueryStringPart_ModuleActivationKeys();
            serviceAgreementQueryString += GetQueryStringPart_ServiceAgreementActivationKey(currentServiceAgreementActivationKey);
            serviceAgreementQueryString += GetQueryStringPart_VersionBuild();
            serviceAgreementQueryString += GetQueryStringPart_CurrentActivationType(currentActivationTypeID);
            return serviceAgreementQueryString;
        }

        /// <summary>
        /// Reads all user fields from the first user row and falls back to empty strings when there
        /// is none, so the string always carries all eleven pairs.
        /// </summary>
        public virtual string GetQueryStringPart_User()
        {
            string activateQueryString = "";

            string userName = "";
            string userCompanyName = "";
            string userEmail = "";
            string userAddress = "";
            string userCity = "";
            string userState = "";
            string userZip = "";
            string userCountry = "";
            string userPhone = "";
            string userPurchasedFrom = "";
            string userComputerName = "";

            Users users = new Users();
            DataRow dataRow = GetUserDataRow();
            if (dataRow != null)
            {
                userName = dataRow[users.FIELD_USERNAME].ToString();
                userCompanyName = dataRow[users.FIELD_USERCOMPANY].ToString();
                userEmail = dataRow[users.FIELD_USEREMAIL].ToString();
                userAddress = dataRow[users.FIELD_USERADDRESS].ToString();
                userCity = dataRow[users.FIELD_USERCITY].ToString();
                userState = dataRow[users.FIELD_USERSTATE].ToString();
                userZip = dataRow[users.FIELD_USERZIP].ToString();
                userCountry = dataRow[users.FIELD_USERCOUNTRY].ToString();
                userPhone = dataRow[users.FIELD_USERPHONE].ToString();
                userPurchasedFrom = dataRow[users.FIELD_USERPURCHASEDFROM].ToString();
                userComputerName = dataRow[users.FIELD_USERCOMPUTERNAME].ToString();
            }

            activateQueryString = GetQueryStringPart_User(userName, userCompanyName, userEmail, userAddress,
                userCity, userState, userZip, userCountry,
                userPhone, userPurchasedFrom, userComputerName);
            dataRow = null;
            users = null;
            return activateQueryString;
        }

        /// <summary>
        /// Emits eleven Name=value pairs in fixed order. Example: name Ann and address 12 Elm #4
        /// give Name=Annx;x ... Address=12 Elm No. 4x;x.
        /// </summary>
        public virtual string GetQueryStringPart_User(string name, string companyName, string emailAddress, string address, string city, string state, string zipCode, string country,
            string phone, string purchasedFrom, string computerName)
        {
            string activateQueryString = "";
            activateQueryString = "Name=" + name + specialDelimiter +
                "CompanyName=" + companyName + specialDelimiter +
                "Email=" + emailAddress + specialDelimiter +
                "Address=" + address + specialDelimiter +
                "City=" + city + specialDelimiter +
                "State=" + state + specialDelimiter +
                "Zip=" + zipCode + specialDelimiter +
                "Country=" + country + specialDelimiter +
                "Phone=" + phone + specialDelimiter +
                "PurchasedFrom=" + purchasedFrom + specialDelimiter +
                "ComputerName=" + computerName + specialDelimiter;
            // Every # in any value becomes No., so Suite #4 turns into Suite No. 4.
            activateQueryString = activateQueryString.Replace("#", "No. ");
            return activateQueryString;
        }

        /// <summary>
        /// When the stored edition key's package digit is 4 (ProUpgrade), the same key is passed as
        /// the upgrade key, so the edition pair is labelled as an upgrade; otherwise it goes out as
        /// a plain edition key. With no license row the result is an empty string.
        /// </summary>
        public virtual string GetQueryStringPart_ModuleActivationKeys()
        {
            string activateQueryString = "";
            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow();
            if (dataRow != null)
            {
                string productActivationKey = dataRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString();
                string editionActivationKey = dataRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString();
                string upgradeActivationKey = "";
                int currentPackageType = GetPackage(editionActivationKey);
                if (currentPackageType == (int)ActivationWizardManager.Mode.ProUpgrade)
                {
                    upgradeActivationKey = editionActivationKey;
                }
                activateQueryString += GetQueryStringPart_ModuleActivationKeys(productActivationKey, upgradeActivationKey, editionActivationKey);
            }
            dataRow = null;
            licenses = null;
            return activateQueryString;
        }

        /// <summary>
        /// The product pair always comes first, dated today, followed by one edition pair whose key
        /// and type depend on whether an upgrade key is given. Example: an empty upgrade key and
        /// edition key E send EditionActivationKey=E with the Edition type.
        /// </summary>
        public virtual string GetQueryStringPart_ModuleActivationKeys(string productActivationKey, string upgradeActivationKey, string editionActivationKey)
        {
            string activateQueryString = "";
            activateQueryString = activateQueryString +
                "ProductActivationKey=" + productActivationKey + specialDelimiter +
                "ProductActivationDate=" + FormatDate(DateTime.Today) + specialDelimiter +
                "ActivationType=" + Convert.ToString((int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.Product.ToString())) + specialDelimiter;

            if (!string.IsNullOrEmpty(upgradeActivationKey))
            {
                activateQueryString = activateQueryString +
                "EditionActivationKey=" + upgradeActivationKey + specialDelimiter +
                "EditionActivationDate=" + FormatDate(DateTime.Today) + specialDelimiter +
                "EditionType=" + Convert.ToString((int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.EditionUpgrade.ToString())) + specialDelimiter;
            }
            else
            {
                activateQueryString = activateQueryString +
                "EditionActivationKey=" + editionActivationKey + specialDelimiter +
                "EditionActivationDate=" + FormatDate(DateTime.Today) + specialDelimiter +
                "EditionType=" + Convert.ToString((int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.Edition.ToString())) + specialDelimiter;
            }
            activateQueryString = activateQueryString.Replace("#", "No. ");
            return activateQueryString;
        }

        /// <summary>
        /// Same layout as the activation key part, but the product pair is tagged Deactivate and
        /// the edition key always goes out with the Edition type.
        /// </summary>
        public virtual string GetQueryStringPart_ModuleActivationKeys_Deactivate(string productActivationKey, string editionActivationKey)
        {
            string activateQueryString = "";

            activateQueryString = activateQueryString +
                "ProductActivationKey=" + productActivationKey + specialDelimiter +
                "ProductActivationDate=" + FormatDate(DateTime.Today) + specialDelimiter +
                "ActivationType=" + Convert.ToString((int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.Deactivate.ToString())) + specialDelimiter;

            activateQueryString = activateQueryString +
                "EditionActivationKey=" + editionActivationKey + specialDelimiter +
                "EditionActivationDate=" + FormatDate(DateTime.Today) + specialDelimiter +
                "EditionType=" + Convert.ToString((int)Enum.Parse(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.Edition.ToString())) + specialDelimiter;
            activateQueryString = activateQueryString.Replace("#", "No. ");
            return activateQueryString;
        }

        /// <summary>
        /// Sends the stored service agreement key of currentModuleID; with no license row nothing
        /// is added, and the request then has no service agreement pairs.
        /// </summary>
        public virtual string GetQueryStringPart_ServiceAgreementActivationKey()
        {
            string activateQueryString = "";
            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow();
            if (dataRow != null)
            {
                string serviceAgreementActivationKey = dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString();
                activateQueryString += GetQueryStringPart_ServiceAgreementActivationKey(serviceAgreementActivationKey);
            }
            dataRow = null;
            licenses = null;
            return activateQueryString;
        }

        /// <summary>
        /// ServiceAgreementType carries the package digit parsed from the key, or 0 for an empty
        /// key.
        /// </summary>
        public virtual string GetQueryStringPart_ServiceAgreementActivationKey(string serviceAgreementActivationKey)
        {
            string activateQueryString = "";

            int serviceAgreementPackageID = GetPackage(serviceAgreementActivationKey);

            activateQueryString = activateQueryString +
                "ServiceAgreementActivationKey=" + serviceAgreementActivationKey + specialDelimiter +
                "ServiceAgreementActivationDate=" + FormatDate(DateTime.Today) + specialDelimiter +
                "ServiceAgreementType=" + serviceAgreementPackageID + specialDelimiter;
            activateQueryString = activateQueryString.Replace("#", "No. ");
            return activateQueryString;
        }

        /// <summary>
        /// Module name comes from the module table; the ID is currentModuleID as it stands.
        /// </summary>
        public virtual string GetQueryStringPart_Module()
        {
            string activateQueryString = "";
            string moduleName = GetModuleName(currentModuleID);
            activateQueryString += GetQueryStringPart_Module(moduleName, currentModuleID);
            return activateQueryString;
        }

        public virtual string GetQueryStringPart_Module(string moduleName, int moduleID)
        {
            string activateQueryString = "";
            activateQueryString = activateQueryString +
                "ModuleName=" + moduleName + specialDelimiter +
                "ModuleID=" + moduleID + specialDelimiter;
            return activateQueryString;
        }

        /// <summary>
        /// Version and build come from the module row of currentModuleID, or empty strings without
        /// one.
        /// </summary>
        public virtual string GetQueryStringPart_VersionBuild()
        {
            string activateQueryString = "";
            string moduleVersion = GetModuleVersion(currentModuleID);
            string moduleBuild = GetModuleBuild(currentModuleID);
            activateQueryString += GetQueryStringPart_VersionBuild(moduleVersion, moduleBuild);
            return activateQueryString;
        }

        public virtual string GetQueryStringPart_VersionBuild(string version, string build)
        {
            string activateQueryString = "";
            activateQueryString = activateQueryString +
                "Version=" + version + specialDelimiter +
                "Build=" + build + specialDelimiter;
            return activateQueryString;
        }

        /// <summary>
        /// Picks the first non-empty key in the order product, upgrade, edition, service agreement
        /// and sends that type; with every key empty the type is 0. Example: an empty product key
        /// and a non-empty upgrade key give 4, EditionUpgrade.
        /// </summary>
        public virtual string GetQueryStringPart_CurrentActivationType(string productActivationKey, string upgradeActivationKey, string editionActivationKey, string serviceAgreementActivationKey)
        {
            string activateQueryString = "";

            //Static
            //ActivationType.Product = 1
            //ActivationType.Edition = 2
            //ActivationType.ServiceAgreement = 3
            //ActivationType.EditionUpgrade = 4

            int activationType = 0;
            if (!string.IsNullOrEmpty(productActivationKey))
            {
                activationType = (int)Enum.Parse(typeof(ActivationType), ActivationType.Product.ToString());
            }
            else
            {
                if (!string.IsNullOrEmpty(upgradeActivationKey))
                {
                    activationType = (int)Enum.Parse(typeof(ActivationType), ActivationType.EditionUpgrade.ToString());
                }
                else
                {
                    if (!string.IsNullOrEmpty(editionActivationKey))
                    {
                        activationType = (int)Enum.Parse(typeof(ActivationType), ActivationType.Edition.ToString());
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(serviceAgreementActivationKey))
                        {
                            activationType = (int)Enum.Parse(typeof(ActivationType), ActivationType.ServiceAgreement.ToString());
                        }
                    }
                }
            }

            activateQueryString += GetQueryStringPart_CurrentActivationType(activationType);
            return activateQueryString;
        }

        /// <summary>
        /// Each request builder appends this pair last.
        /// </summary>
        public virtual string GetQueryStringPart_CurrentActivationType(int activationTypeID)
        {
            string activateQueryString = "";
            activateQueryString = activateQueryString +
                "CurrentActivationType=" + activationTypeID + specialDelimiter;
            return activateQueryString;
        }

        /// <summary>
        /// True when either a product or an edition key is stored for currentModuleID; a service
        /// agreement key alone does not count, and a missing license row gives false.
        /// </summary>
        public bool IsModuleActivated()
        {
            bool moduleIsActive = false;
            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow();
            if (dataRow != null)
            {
                if (dataRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() != "")
                {
                    moduleIsActive = true;
                }
                else
                {
                    if (dataRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() != "")
                    {
                        moduleIsActive = true;
                    }
                }
            }
            dataRow = null;
            licenses = null;
            return moduleIsActive;
        }

        #endregion

        #region User License


        /// <summary>
        /// Passes false, so keys and confirmation codes stay as stored and only dates and package
        /// columns are refreshed.
        /// </summary>
        public void SetUserLicenseInfo(string activationKey, string confirmationCode)
        {
            SetUserLicenseInfo(false, activationKey, confirmationCode);
        }

        /// <summary>
        /// Writes an activation result onto the license row of currentModuleID, creating one when
        /// none exists, and returns the result of Licenses.Save. Which columns change depends on
        /// currentActivationTypeID and on the package digit of activationKey; setActivationKey
        /// decides whether the key and confirmation code are stored or only the dates refreshed.
        /// </summary>
        public bool SetUserLicenseInfo(bool setActivationKey, string activationKey, string confirmationCode)
        {
            bool isSaved = false;
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow();
            licenses.currentDataTable = licensesDataTable;
            bool isNew = false;
            // A new row takes its schema from licensesDataTable and is added only after it is
            // filled.
            if (dataRow == null)
            {
                dataRow = licenses.currentDataTable.NewRow();
                isNew = true;
            }
            if (dataRow != null)
            {
                // Save works on licenses.currentDataTable, so it is pointed at the table that owns
                // the row.
                licenses.currentDataTable = dataRow.Table;
                dataRow[licenses.FIELD_LICENSEMODULEID] = currentModuleID;
                int packageTypeID = GetPackage(activationKey);
                // Any activation type other than ServiceAgreement is handled as a product or
                // edition activation.
                if (currentActivationTypeID != (int)Enum.Parse(typeof(ActivationWizardManager.ActivationType), ActivationWizardManager.ActivationType.ServiceAgreement.ToString()))
                {
                    // Package 1 (Standard) touches only the product key columns and the product
                    // date.
                    if (packageTypeID == (int)Enum.Parse(typeof(ActivationWizardManager.Mode), ActivationWizardManager.Mode.Standard.ToString()))
                    {
                        if (setActivationKey)
                        {
                            dataRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY] = activationKey;
                            dataRow[licenses.FIELD_LICENSEPRODUCTCONFIRMATIONCODE] = confirmationCode;
                        }
                        // Timestamps are stored as the formatted date, a space, then the formatted
                        // current time.
                        dataRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONDATE] = FormatDate(DateTime.Today) + " " + commonFormatFunctions.FormatTime(DateTime.Now);
                    }
                    else
                    {
                        // Package 2 (Pro): the key fills both the product and the edition columns,
                        // and the edition package is stored as 2.
                        if (packageTypeID == (int)Enum.Parse(typeof(ActivationWizardManager.Mode), ActivationWizardManager.Mode.Pro.ToString()))
                        {
                            if (setActivationKey)
                            {
                                dataRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY] = activationKey;
                                dataRow[licenses.FIELD_LICENSEPRODUCTCONFIRMATIONCODE] = confirmationCode;
                            }
                            dataRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONDATE] = FormatDate(DateTime.Today) + " " + commonFormatFunctions.FormatTime(DateTime.Now);

                            if (setActivationKey)
                            {
                                dataRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY] = activationKey;
                                dataRow[licenses.FIELD_LICENSEEDITIONCONFIRMATIONCODE] = confirmationCode;
                            }
                            dataRow[licenses.FIELD_LICENSEEDITIONPACKAGE] = Convert.ToString(packageTypeID);
                            dataRow[licenses.FIELD_LICENSEEDITIONACTIVATIONDATE] = FormatDate(DateTime.Today) + " " + commonFormatFunctions.FormatTime(DateTime.Now);
                        }
                        else
                        {
                            // Package 4 (ProUpgrade): the key goes to the edition and upgrade
                            // columns, the edition package is stored as Pro (2) and the upgrade
                            // package keeps 4. Any other digit, such as 0 for an unreadable key,
                            // changes nothing but the module ID.
                            if (packageTypeID == (int)Enum.Parse(typeof(ActivationWizardManager.Mode), ActivationWizardManager.Mode.ProUpgrade.ToString()))
                            {
                                if (setActivationKey)
                                {
                                    dataRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY] = activationKey;
                                    dataRow[licenses.FIELD_LICENSEEDITIONCONFIRMATIONCODE] = confirmationCode;
                                    dataRow[licenses.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY] = activationKey;
                                    dataRow[licenses.FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE] = confirmationCode;
                                }
                                int editionPackageTypeID = (int)Enum.Parse(typeof(ActivationWizardManager.Mode), ActivationWizardManager.Mode.Pro.ToString());
                                dataRow[licenses.FIELD_LICENSEEDITIONPACKAGE] = editionPackageTypeID.ToString();
                                dataRow[licenses.FIELD_LICENSEEDITIONACTIVATIONDATE] = FormatDate(DateTime.Today) + " " + commonFormatFunctions.FormatTime(DateTime.Now);

                                dataRow[licenses.FIELD_LICENSEEDITIONUPGRADEPACKAGE] = Convert.ToString(packageTypeID);
                                dataRow[licenses.FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE] = FormatDate(DateTime.Today) + " " + commonFormatFunctions.FormatTime(DateTime.Now);

                            }
                        }
                    }
                }
                else
                {
                    // This path ignores activationKey and confirmationCode and reparses the
                    // service agreement key already in the row, so that key must be stored first,
                    // for example by SetUserSALicenseInfo with setActivationKey true.
                    if (dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString() != "")
                    {
                        int serviceAgreementPackageTypeID = GetPackage(dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString());
                        dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTPACKAGE] = Convert.ToString(serviceAgreementPackageTypeID);
                        dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE] = FormatDate(DateTime.Today) + " " + commonFormatFunctions.FormatTime(DateTime.Now);
                    }

                }
                if (isNew)
                {
                    licenses.currentDataTable.Rows.Add(dataRow);
                }
                // Save takes no table here and writes licenses.currentDataTable.
                isSaved = licenses.Save();
            }
            licenses = null;
            dataRow = null;
            commonFormatFunctions = null;
            return isSaved;
        }

        /// <summary>
        /// Passes false, so the row is left unchanged and only Save runs.
        /// </summary>
        public void SetUserSALicenseInfo(string activationKey, string confirmationCode)
        {
            SetUserSALicenseInfo(false, activationKey, confirmationCode);
        }

        /// <summary>
        /// Stores a service agreement key, its package digit, the confirmation code and a timestamp
        /// on the existing license row when setActivationKey is true; it never creates a row, and
        /// Save is called whether or not anything changed.
        /// </summary>
        public void SetUserSALicenseInfo(bool setActivationKey, string activationKey, string confirmationCode)
        {
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow();
            licenses.currentDataTable = licensesDataTable;
            if (dataRow != null)
            {
                licenses.currentDataTable = dataRow.Table;
            }
            bool isNew = false;
            if (dataRow != null)
            {
                if (licenses.currentDataTable != null)
                {
                    if (setActivationKey)
                    {
                        dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTPACKAGE] = GetPackage(activationKey);
                        dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY] = activationKey;
                        dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE] = confirmationCode;
                        dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE] = FormatDate(DateTime.Today) + " " + commonFormatFunctions.FormatTime(DateTime.Now);
                    }
                }
            }
            if (isNew)
            {
                if (licenses.currentDataTable != null)
                {
                    licenses.currentDataTable.Rows.Add(dataRow);
                }
            }
            bool isSaved = licenses.Save();
            licenses = null;
            dataRow = null;
            commonFormatFunctions = null;
        }

        /// <summary>
        /// Resets the product, edition and service agreement keys to empty, their dates to 1/1/1970
        /// and the packages to 0, then saves; confirmation codes and the edition upgrade columns
        /// are left as they are. Afterwards IsModuleActivated returns false.
        /// </summary>
        public virtual void ClearUserLicenseInfo()
        {
            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow();
            licenses.currentDataTable = licensesDataTable;
            if (dataRow != null)
            {
                dataRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY] = "";
                dataRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONDATE] = "1/1/1970";
                dataRow[licenses.FIELD_LICENSEEDITIONPACKAGE] = "0";
                dataRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY] = "";
                dataRow[licenses.FIELD_LICENSEEDITIONACTIVATIONDATE] = "1/1/1970";
                dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTPACKAGE] = "0";
                dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY] = "";
                dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE] = "1/1/1970";
                bool isSaved = licenses.Save();
            }
            licenses = null;
            dataRow = null;
        }


        /// <summary>
        /// Empties all four service agreement columns, date and package included, and saves;
        /// nothing happens when there is no license row.
        /// </summary>
        public void ClearUserSALicenseInfo()
        {
            Licenses licenses = new Licenses();
            DataRow dataRow = GetLicenseDataRow();
            licenses.currentDataTable = licensesDataTable;
            if (dataRow != null)
            {
                dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE] = "";
                dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY] = "";
                dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTPACKAGE] = "";
                dataRow[licenses.FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE] = "";
                bool isSaved = licenses.Save();
            }
            dataRow = null;
            licenses = null;
        }
        #endregion

        /// <summary>
        /// Derives the mode from which keys are stored. The checks run in order and each later
        /// match overrides the earlier one, so Pro (edition or upgrade key) beats Standard (product
        /// key), which beats Special (non-empty special edition list), which beats Trial. Example:
        /// product and edition keys both set give Pro. Any exception, such as a missing column, is
        /// logged and Trial is returned.
        /// </summary>
        public ActivationWizardManager.Mode GetMode()
        {
            ActivationWizardManager.Mode mode = ActivationWizardManager.Mode.Trial;
            try
            {
                Licenses licenses = new Licenses();
                DataRow dataRow = GetLicenseDataRow();
                licenses.currentDataTable = licensesDataTable;
                mode = ActivationWizardManager.Mode.Trial;
                if (dataRow != null)
                {

                    if (dataRow[licenses.FIELD_LICENSESPECIALEDITIONIDLIST].ToString() != "")
                    {
                        mode = ActivationWizardManager.Mode.Special;
                    }

                    if (dataRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() != "")
                    {
                        mode = ActivationWizardManager.Mode.Standard;
                    }

                    if (dataRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() != "")
                    {
                        mode = ActivationWizardManager.Mode.Pro;
                    }
                    if (dataRow[licenses.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString() != "")
                    {
                        mode = ActivationWizardManager.Mode.Pro;
                    }
                }
                licenses = null;
                dataRow = null;
                return mode;
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "GetMode()", ex.Message, ex.StackTrace, ex);
                return ActivationWizardManager.Mode.Trial;
            }
        }

        #region Messages

        /// <summary>
        /// Shortcut with an empty caption and an OK button.
        /// </summary>
        public DialogResult DisplayMessage(string message)
        {
            string caption = "";
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            DialogResult result = DisplayMessage(message, caption, buttons);
            return result;
        }

        /// <summary>
        /// Shortcut with the given caption and an OK button.
        /// </summary>
        public DialogResult DisplayMessage(string message, string caption)
        {
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            DialogResult result = DisplayMessage(message, caption, buttons);
            return result;
        }

        /// <summary>
        /// Shows the box through CommonFormFunctions.MsgBox with no owner form and returns the
        /// button the user chose.
        /// </summary>
        public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons buttons)
        {
            DialogResult result = DialogResult.None;
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            result = commonFormFunctions.MsgBox(null, message, caption, buttons);
            commonFormFunctions = null;
            return result;
        }

        #endregion

        #region Date

        /// <summary>
        /// Every date written to the query strings and license columns goes through these wrappers,
        /// so CommonFormatFunctions sets its text form.
        /// </summary>
        public string FormatDate(string dateText)
        {
            string dateFormatted = "";
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            dateFormatted = commonFormatFunctions.FormatDate(dateText);
            commonFormatFunctions = null;
            return dateFormatted;
        }

        public string FormatDate(DateTime dateTime)
        {
            string dateFormatted = "";
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            dateFormatted = commonFormatFunctions.FormatDate(dateTime);
            commonFormatFunctions = null;
            return dateFormatted;
        }
        #endregion

        #region URL

        /// <summary>
        /// Same lazy config lookup as GetWebsite_Updates; it supplies the Update Wizard address in
        /// the SetUserInfo error message.
        /// </summary>
        private string getUpdatesWebsitePage()
        {
            string websiteUpdates = "";
            if (config_System == null )
            {
                config_System = new Config_System();
                config_System.Load();
            }
            websiteUpdates = config_System.Website_Updates;
            return websiteUpdates;
        }

        #endregion
        #endregion
    }
}
