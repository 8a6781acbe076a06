/*
 * Holds the easyThreads module's settings behind the properties it overrides from Config_Module
 * and fills them from the shared config table. Load asks Configs.LoadByModule for module 1's
 * key/value rows and copies each KEYVALUE into the field whose key constant equals the row's
 * KEYNAME. Values stay as text, except the two trial row limits, which are parsed as integers.
 * Most getters return their field unchanged, but a few rework it on read. ProgramName swaps (TM)
 * for ™, two directory getters swap a fixed path prefix for a Windows special folder, and
 * Directory_DefaultThreadCharts reads the registry each time; these getters store their result
 * back in the field.
 */
using System;
using System.Data;

using QuanoLix.easySuite.easyModules.ConfigDAO;



namespace QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO
{
    public class Config_Module_easyThreads : Config_Module
    {
        #region Private Members
        private const string MODULENAME = "Config_Module_easyThreads.cs";
        /// <summary>
        /// Backing fields start null, or 0 for the two row limits, until Load finds their key or a
        /// setter runs. Several getters below call string methods on them and so need a value
        /// first.
        /// </summary>
        private string programName;
        private string directory_Program;
        private string directory_UserData;
        private string directory_Data;
        private string directory_DefaultThreadCharts;
        private string directory_SystemDefaultThreadCharts;
        private string file_UserManufacturersData;
        private string file_UserBrandsData;
        private string file_UserThreadSetsData;
        private string file_UserCategoriesData;
        private string file_UserCategoryItemsData;
        private string file_UserColumnsData;
        private string file_UserThreadsData;
        private string file_UserThreadSetThreadsData;
        private string file_Inventory;
        private string file_Favorites;
        private string file_ErrorLog;
        private string file_Help;
        private string extension_ThreadCharts;
        private string extension_DataFiles;
        /// <summary>
        /// License and confirmation code formats are kept as the raw text from the config table;
        /// nothing here parses or checks them.
        /// </summary>
        private string licenseFormat_Standard;
        private string licenseFormat_Pro;
        private string licenseFormat_EditionUpgrade;
        private string confirmationCodeFormat_Product;
        private string confirmationCodeFormat_Edition;
        private string confirmationCodeFormat_EditionUpgrade;
        /// <summary>
        /// Filled by Load through Convert.ToInt32; stays 0 when the key is absent.
        /// </summary>
        private int rowLimit_Trial_DesignCharts;
        private int rowLimit_Trial_Favorites;
        private string rowLimit_Message;
        private string defaultImage;
        /// <summary>
        /// No branch in Load assigns this field, so WebsiteWelcome returns only what its setter
        /// stored, or null.
        /// </summary>
        private string website_Welcome;
        #endregion
        #region Registry Subkey Values
        /// <summary>
        /// Registry value name the Directory_DefaultThreadCharts getter asks
        /// easyThreadsConfigDAO_Handler for on every read.
        /// </summary>
        private readonly string SUBKEY_VALUE_DEFAULTDIRECTORYTHREADCHARTS = "DefaultThreadChartDirectory";
        #endregion
        #region Public declarations for SPROCS
        /// <summary>
        /// Column names Load reads from each config row. They are the same text as
        /// Configs.FIELD_KEYNAME and Configs.FIELD_KEYVALUE, and a table lacking either column
        /// makes the row indexer throw.
        /// </summary>
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";
        #endregion
        #region Declarations for config fields
        /// <summary>
        /// Module ID that Load passes to Configs.LoadByModule, so Load works only on the rows that
        /// procedure returns for module 1.
        /// </summary>
        private readonly int MODULEID = 1;
        /// <summary>
        /// Key names Load compares with each row's KEYNAME by exact, case-sensitive string
        /// equality. A key stored in another case or with extra spaces matches nothing and leaves
        /// its field unset.
        /// </summary>
        public readonly string FIELD_PROGRAMNAME = "PROGRAMNAME";
        public readonly string FIELD_DIRECTORY_PROGRAM = "DIRECTORY_PROGRAM";
        public readonly string FIELD_DIRECTORY_USERDATA = "DIRECTORY_USERDATA";
        public readonly string FIELD_DIRECTORY_DATA = "DIRECTORY_DATA";
        public readonly string FIELD_DIRECTORY_DEFAULTTHREADCHARTS = "DIRECTORY_DEFAULTTHREADCHARTS";
        public readonly string FIELD_DIRECTORY_SYSTEMDEFAULTTHREADCHARTS = "DIRECTORY_SYSTEMDEFAULTTHREADCHARTS";
        public readonly string FIELD_FILE_ERRORLOG = "FILE_ERRORLOG";
        public readonly string FIELD_FILE_HELP = "FILE_HELP";
        public readonly string FIELD_EXTENSION_THREADCHARTS = "EXTENSION_THREADCHARTS";
        public readonly string FIELD_EXTENSION_DATAFILES = "EXTENSION_DATAFILES";
        public readonly string FIELD_LICENSEFORMAT_STANDARD = "LICENSEFORMAT_STANDARD";
        public readonly string FIELD_LICENSEFORMAT_PRO = "LICENSEFORMAT_PRO";
        public readonly string FIELD_LICENSEFORMAT_EDITIONUPGRADE = "LICENSEFORMAT_EDITIONUPGRADE";
        public readonly string FIELD_CONFIRMATIONCODEFORMAT_PRODUCT = "CONFIRMATIONCODEFORMAT_PRODUCT";
        public readonly string FIELD_CONFIRMATIONCODEFORMAT_EDITION = "CONFIRMATIONCODEFORMAT_EDITION";
        public readonly string FIELD_CONFIRMATIONCODEFORMAT_EDITIONUPGRADE = "CONFIRMATIONCODEFORMAT_EDITIONUPGRADE";
        /// <summary>
        /// The key text is ROWLIMIT_TRIAL_THREADCHARTS, so that config row, not one named after the
        /// field, fills rowLimit_Trial_DesignCharts.
        /// </summary>
        public readonly string FIELD_ROWLIMIT_TRIAL_DESIGNCHARTS = "ROWLIMIT_TRIAL_THREADCHARTS";
        public readonly string FIELD_ROWLIMIT_TRIAL_FAVORITES = "ROWLIMIT_TRIAL_FAVORITES";
        public readonly string FIELD_ROWLIMIT_MESSAGE = "ROWLIMIT_MESSAGE";
        public readonly string FIELD_DEFAULTIMAGE = "DEFAULTIMAGE";
        #endregion

        #region Constructors
#pragma warning disable 169, 414, 219
        /// <summary>
        /// Sets nothing; the instance holds no settings until Load runs or setters are used.
        /// </summary>
        public Config_Module_easyThreads() : base()
        {
            ; // empty block
        }
#pragma warning restore 169, 414, 219
        #endregion
        #region Properties
        /// <summary>
        /// Each read replaces every (TM) with the trademark sign and stores the result back, so
        /// easyThreads(TM) reads as easyThreads™ and later reads find nothing more to replace.
        /// Reading before Load or the setter gives a null field and throws NullReferenceException.
        /// </summary>
        public override string ProgramName
        {
            get 
            {
                programName = programName.Replace("(TM)", "™");

                return programName; 
            }
            set { programName = value; }
        }
        public override string Directory_Program
        {
            get {
                return directory_Program; 
            }
            set { directory_Program = value; }
        }
        /// <summary>
        /// When the stored path begins with the fixed all-users application data path, that text is
        /// replaced by this machine's CommonApplicationData folder, a backslash is appended, and
        /// the result is written back to the field. For example, with that folder at
        /// C:\ProgramData, C:\Documents and Settings\All Users\Application Data\Threads becomes
        /// C:\ProgramData\Threads\. The StartsWith test is case-sensitive, so a differently cased
        /// path is returned as stored.
        /// </summary>
        public override string Directory_UserData
        {
            get
            {
                string search = @"C:\Documents and Settings\All Users\Application Data";
                
                if(directory_UserData.StartsWith(search))
                {
                    // The folder is looked up only on reads that need rewriting, so the result
                    // depends on the machine running the program.
                    Environment.SpecialFolder commonApplicationData = Environment.SpecialFolder.CommonApplicationData;
                    string commonApplicationDataFolderName = Environment.GetFolderPath(commonApplicationData);

                    directory_UserData = directory_UserData.Replace(search, commonApplicationDataFolderName) + (@"\");
                }

                return directory_UserData;
            }
            set { directory_UserData = value; }
        }
        public override string Directory_Data
        {
            get { return directory_Data; }
            set { directory_Data = value; }
        }
        /// <summary>
        /// The getter ignores the value Load copied and any value given to the setter. Every read
        /// overwrites the field with the registry value fetched through
        /// easyThreadsConfigDAO_Handler, so a set value lasts only until the next read.
        /// </summary>
        public override string Directory_DefaultThreadCharts
        {
            get {
                easyThreadsConfigDAO_Handler o = new easyThreadsConfigDAO_Handler();
                directory_DefaultThreadCharts = o.GetRegistryKeyValue(SUBKEY_VALUE_DEFAULTDIRECTORYTHREADCHARTS);
                o = null;
                
                return directory_DefaultThreadCharts; 
            }
            set { directory_DefaultThreadCharts = value; }
        }
        /// <summary>
        /// A path stored as starting with \My Documents gets that prefix replaced by the Personal
        /// special folder, which the local variable holds despite its name, plus a trailing
        /// backslash, and the result is kept in the field. For example, \My Documents\Charts with
        /// Personal at D:\Docs becomes D:\Docs\Charts\. A path that does not start with exactly
        /// that text, such as one with a drive letter in front, is returned unchanged.
        /// </summary>
        public override string Directory_SystemDefaultThreadCharts
        {
            get
            {
                string search = @"\My Documents";

                if (directory_SystemDefaultThreadCharts.StartsWith(search))
                {
                    Environment.SpecialFolder commonApplicationData = Environment.SpecialFolder.Personal;
                    string commonApplicationDataFolderName = Environment.GetFolderPath(commonApplicationData);

                    directory_SystemDefaultThreadCharts = directory_SystemDefaultThreadCharts.Replace(search, commonApplicationDataFolderName) + (@"\");
                }

                return directory_SystemDefaultThreadCharts;
            }
            set { directory_SystemDefaultThreadCharts = value; }
        }
        /// <summary>
        /// This and the following file, extension, format, limit and image properties pass their
        /// field straight through. They return whatever Load copied or a caller set, with no path
        /// or format rewriting.
        /// </summary>
        public override string File_UserManufacturersData
        {
            get { return file_UserManufacturersData; }
            set { file_UserManufacturersData = value; }
        }
        public override string File_UserBrandsData
        {
            get { return file_UserBrandsData; }
            set { file_UserBrandsData = value; }
        }
        public override string File_UserThreadSetsData
        {
            get { return file_UserThreadSetsData; }
            set { file_UserThreadSetsData = value; }
        }
        public override string File_UserCategoriesData
        {
            get { return file_UserCategoriesData; }
            set { file_UserCategoriesData = value; }
        }
        public override string File_UserCategoryItemsData
        {
            get { return file_UserCategoryItemsData; }
            set { file_UserCategoryItemsData = value; }
        }
        public override string File_UserColumnsData
        {
            get { return file_UserColumnsData; }
            set { file_UserColumnsData = value; }
        }
        public override string File_UserThreadsData
        {
            get { return file_UserThreadsData; }
            set { file_UserThreadsData = value; }
        }
        public override string File_UserThreadSetThreadsData
        {
            get { return file_UserThreadSetThreadsData; }
            set { file_UserThreadSetThreadsData = value; }
        }
        public override string File_Inventory
        {
            get { return file_Inventory; }
            set { file_Inventory = value; }
        }
        public override string File_Favorites
        {
            get { return file_Favorites; }
            set { file_Favorites = value; }
        }
        public override string File_ErrorLog
        {
            get { return file_ErrorLog; }
            set { file_ErrorLog = value; }
        }
        public override string File_Help
        {
            get { return file_Help; }
            set { file_Help = value; }
        }
        public override string Extension_ThreadCharts
        {
            get { return extension_ThreadCharts; }
            set { extension_ThreadCharts = value; }
        }
        public override string Extension_DataFiles
        {
            get { return extension_DataFiles; }
            set { extension_DataFiles = value; }
        }
        public override string LicenseFormat_Standard
        {
            get { return licenseFormat_Standard; }
            set { licenseFormat_Standard = value; }
        }
        public override string LicenseFormat_Pro
        {
            get { return licenseFormat_Pro; }
            set { licenseFormat_Pro = value; }
        }
        public override string LicenseFormat_EditionUpgrade
        {
            get { return licenseFormat_EditionUpgrade; }
            set { licenseFormat_EditionUpgrade = value; }
        }
        public override string ConfirmationCodeFormat_Product
        {
            get { return confirmationCodeFormat_Product; }
            set { confirmationCodeFormat_Product = value; }
        }
        public override string ConfirmationCodeFormat_Edition
        {
            get { return confirmationCodeFormat_Edition; }
            set { confirmationCodeFormat_Edition = value; }
        }
        public override string ConfirmationCodeFormat_EditionUpgrade
        {
            get { return confirmationCodeFormat_EditionUpgrade; }
            set { confirmationCodeFormat_EditionUpgrade = value; }
        }
        /// <summary>
        /// Returns 0 when Load found no ROWLIMIT_TRIAL_THREADCHARTS row.
        /// </summary>
        public override int RowLimit_Trial_DesignCharts
        {
            get { return rowLimit_Trial_DesignCharts; }
            set { rowLimit_Trial_DesignCharts = value; }
        }
        public override int RowLimit_Trial_Favorites
        {
            get { return rowLimit_Trial_Favorites; }
            set { rowLimit_Trial_Favorites = value; }
        }
        public override string RowLimit_Message
        {
            get { return rowLimit_Message; }
            set { rowLimit_Message = value; }
        }
        public override string DefaultImage
        {
            get { return defaultImage; }
            set { defaultImage = value; }
        }
        public override string WebsiteWelcome
        {
            get { return website_Welcome; }
            set { website_Welcome = value; }
        }
        #endregion

        /// <summary>
        /// Fetches the module's rows through Configs.LoadByModule, then tests each row's KEYNAME
        /// against every known key in turn. The tests are independent ifs, so when a key appears in
        /// several rows the last one in table order wins. Unknown keys are ignored, and keys with
        /// no row keep whatever the field held before. LoadByModule can return null, and the loop
        /// needs a table. The method returns true whenever it finishes, so failures surface as
        /// exceptions, not as false.
        /// </summary>
        public override bool Load()
        {
            Configs o = new Configs();
            DataTable dataTable = o.LoadByModule(MODULEID);

            foreach (DataRow dataRow in dataTable.Rows)
            {
                // ToString turns a DBNull key into an empty string, which matches no key, so such
                // rows are skipped.
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_PROGRAMNAME)
                {
                    // Values are copied as text; a DBNull value becomes an empty string, not null.
                    this.programName = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_PROGRAM)
                {
                    this.directory_Program = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_USERDATA)
                {
                    this.directory_UserData = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_DATA)
                {
                    this.directory_Data = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_DEFAULTTHREADCHARTS)
                {
                    this.directory_DefaultThreadCharts = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_SYSTEMDEFAULTTHREADCHARTS)
                {
                    this.directory_SystemDefaultThreadCharts = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_USERMANUFACTURERSDATA)
                {
                    this.file_UserManufacturersData = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_USERBRANDSDATA)
                {
                    this.file_UserBrandsData = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_USERTHREADSETSDATA)
                {
                    this.file_UserThreadSetsData = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_USERCATEGORIESDATA)
                {
                    this.file_UserCategoriesData = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_USERCATEGORYITEMSDATA)
                {
                    this.file_UserCategoryItemsData = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_USERCOLUMNSDATA)
                {
                    this.file_UserColumnsData = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_USERTHREADS)
                {
                    this.file_UserThreadsData = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_USERTHREADSETTHREADS)
                {
                    this.file_UserThreadSetThreadsData = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_INVENTORY)
                {
                    this.file_Inventory = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_FAVORITES)
                {
                    this.file_Favorites = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_ERRORLOG)
                {
                    this.file_ErrorLog = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FILE_HELP)
                {
                    this.file_Help = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EXTENSION_THREADCHARTS)
                {
                    this.extension_ThreadCharts = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_EXTENSION_DATAFILES)
                {
                    this.extension_DataFiles = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LICENSEFORMAT_STANDARD)
                {
                    this.licenseFormat_Standard = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LICENSEFORMAT_PRO)
                {
                    this.licenseFormat_Pro = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LICENSEFORMAT_EDITIONUPGRADE)
                {
                    this.licenseFormat_EditionUpgrade = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_CONFIRMATIONCODEFORMAT_PRODUCT)
                {
                    this.confirmationCodeFormat_Product = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_CONFIRMATIONCODEFORMAT_EDITION)
                {
                    this.confirmationCodeFormat_Edition = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_CONFIRMATIONCODEFORMAT_EDITIONUPGRADE)
                {
                    this.confirmationCodeFormat_EditionUpgrade = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_ROWLIMIT_TRIAL_DESIGNCHARTS)
                {
                    // Convert.ToInt32 needs plain integer text: 25 gives 25, empty text throws
                    // FormatException, and a value beyond the Int32 range throws
                    // OverflowException. Such an exception ends Load with earlier rows already
                    // applied and later ones not.
                    this.rowLimit_Trial_DesignCharts = Convert.ToInt32(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_ROWLIMIT_TRIAL_FAVORITES)
                {
                    // Parsed by the same rules as the design chart limit.
                    this.rowLimit_Trial_Favorites = Convert.ToInt32(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_ROWLIMIT_MESSAGE)
                {
                    this.rowLimit_Message = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_DEFAULTIMAGE)
                {
                    this.defaultImage = dataRow[FIELD_KEYVALUE].ToString();
                }
            }

            o = null;
            dataTable = null;

            return true;
        }
    }
}
