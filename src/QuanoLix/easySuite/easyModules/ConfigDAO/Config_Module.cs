/*
 * Holds the settings of one module, read from the key/value CONFIG table and exposed as
 * properties. Load asks Configs.LoadByModule for the rows of module id 1 and copies each row's
 * KEYVALUE into the field whose FIELD_ constant equals its KEYNAME, converting the two row limits
 * to int. Most getters return their field as stored, but a few rework it on read: ProgramName
 * swaps "(TM)" for the trademark sign, two directory getters expand a fixed path prefix into a
 * special folder, and Directory_DefaultThreadCharts reads the registry on every call. Load should
 * run before those reworking getters, since they call string methods on fields that are null until
 * set.
 */
using System;
using System.ComponentModel; // used for ISupportInitialize
using System.Data; // used for DataTable, DataRow, DataSet
using System.Data.OleDb; // used for OleDbConnection, OleDbCommand, OleDbDataReader, OleDbParameter, OleDbException
using Microsoft.Win32;
using System.IO; // Used for File Open and I/O Operations.
using System.Resources;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.ConfigDAO
{
	public class Config_Module
	{
		// ******************************
		// **** Module Variables
		// ******************************
		private const string MODULENAME = "Config_Module.cs";

		/// <summary>
		/// Backing fields for the properties. Load fills those that have a matching FIELD_ key
		/// name. The ratings, keywords and six welcome fields have no key, so only their setters
		/// change them. String fields stay null until something sets them.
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
		private string file_UserRatingsData;
		private string file_UserKeywordsData;
		private string file_ErrorLog;
		private string file_Help;
		private string extension_ThreadCharts;
		private string extension_DataFiles;
		private string licenseFormat_Standard;
		private string licenseFormat_Pro;
		private string licenseFormat_EditionUpgrade;
		private string confirmationCodeFormat_Product;
		private string confirmationCodeFormat_Edition;
		private string confirmationCodeFormat_EditionUpgrade;
		/// <summary>
		/// The trial row limits stay 0 until Load finds their keys, since int fields start at zero.
		/// </summary>
		private int rowLimit_Trial_DesignCharts;
		private int rowLimit_Trial_Favorites;
		private string rowLimit_Message;
		private string defaultImage;
		private string website_Welcome;
		private string embroideryDesign_Welcome;
		private string fabric_Welcome;
		private string quiltPattern_Welcome;
		private string project_Welcome;
		private string sewingPattern_Welcome;

		private readonly string SUBKEY_EOS						= @"SOFTWARE\Contoso\Easy Organizer Suite\easyModules";
		/// <summary>
		/// Registry value name that the Directory_DefaultThreadCharts getter passes to
		/// easyModulesConfigDAO_Handler.GetRegistryKeyValue.
		/// </summary>
		private readonly string SUBKEY_VALUE_DEFAULTDIRECTORYTHREADCHARTS = "DefaultThreadChartDirectory";

		// **************************************
		// **** CONFIG Table Declarations
		// **************************************
		public readonly string FIELD_KEYNAME					= "KEYNAME";
		/// <summary>
		/// Column names Load reads from each CONFIG row: KEYNAME picks the setting and KEYVALUE
		/// carries its text. They are the same strings as the column constants declared in Configs.
		/// </summary>
		public readonly string FIELD_KEYVALUE					= "KEYVALUE";

		/// <summary>
		/// Module id handed to Configs.LoadByModule, so only CONFIG rows selected for module 1
		/// reach Load.
		/// </summary>
		private readonly int MODULEID							= 1;
		/// <summary>
		/// Each FIELD_ constant below is a KEYNAME value that Load compares exactly, case included,
		/// with the rows. A row whose KEYNAME matches none of them is ignored. Renaming a constant
		/// stops its field from loading unless the stored rows are renamed too.
		/// </summary>
		public readonly string FIELD_PROGRAMNAME				= "PROGRAMNAME";
		public readonly string FIELD_DIRECTORY_PROGRAM			= "DIRECTORY_PROGRAM";
		public readonly string FIELD_DIRECTORY_USERDATA			= "DIRECTORY_USERDATA";
		public readonly string FIELD_DIRECTORY_DATA				= "DIRECTORY_DATA";
		public readonly string FIELD_DIRECTORY_DEFAULTTHREADCHARTS = "DIRECTORY_DEFAULTTHREADCHARTS";
		public readonly string FIELD_DIRECTORY_SYSTEMDEFAULTTHREADCHARTS = "DIRECTORY_SYSTEMDEFAULTTHREADCHARTS";
		public readonly string FIELD_FILE_USERMANUFACTURERSDATA	= "FILE_USERMANUFACTURERSDATA";
		public readonly string FIELD_FILE_USERBRANDSDATA		= "FILE_USERBRANDSDATA";
        public readonly string FIELD_FILE_USERTHREADSETSDATA	= "FILE_USERTHREADSETSDATA";
		public readonly string FIELD_FILE_USERCATEGORIESDATA	= "FILE_USERCATEGORIESDATA";
		public readonly string FIELD_FILE_USERCATEGORYITEMSDATA	= "FILE_USERCATEGORYITEMSDATA";
		public readonly string FIELD_FILE_USERCOLUMNSDATA		= "FILE_USERCOLUMNSDATA";
		public readonly string FIELD_FILE_USERTHREADS			= "FILE_USERTHREADS";
		public readonly string FIELD_FILE_USERTHREADSETTHREADS	= "FILE_USERTHREADSETTHREADS";
		public readonly string FIELD_FILE_INVENTORY				= "FILE_INVENTORY";
		public readonly string FIELD_FILE_FAVORITES				= "FILE_FAVORITES";
		public readonly string FIELD_FILE_ERRORLOG				= "FILE_ERRORLOG";
		public readonly string FIELD_FILE_HELP					= "FILE_HELP";
		public readonly string FIELD_EXTENSION_THREADCHARTS		= "EXTENSION_THREADCHARTS";
		public readonly string FIELD_EXTENSION_DATAFILES		= "EXTENSION_DATAFILES";
		public readonly string FIELD_LICENSEFORMAT_STANDARD		= "LICENSEFORMAT_STANDARD";
		public readonly string FIELD_LICENSEFORMAT_PRO			= "LICENSEFORMAT_PRO";
		public readonly string FIELD_LICENSEFORMAT_EDITIONUPGRADE= "LICENSEFORMAT_EDITIONUPGRADE";
		public readonly string FIELD_CONFIRMATIONCODEFORMAT_PRODUCT	= "CONFIRMATIONCODEFORMAT_PRODUCT";
		public readonly string FIELD_CONFIRMATIONCODEFORMAT_EDITION	= "CONFIRMATIONCODEFORMAT_EDITION";
		public readonly string FIELD_CONFIRMATIONCODEFORMAT_EDITIONUPGRADE	= "CONFIRMATIONCODEFORMAT_EDITIONUPGRADE";
		/// <summary>
		/// The property is named for design charts, but the key string it matches is
		/// ROWLIMIT_TRIAL_THREADCHARTS, so that is the KEYNAME the row must carry.
		/// </summary>
		public readonly string FIELD_ROWLIMIT_TRIAL_DESIGNCHARTS = "ROWLIMIT_TRIAL_THREADCHARTS";
		public readonly string FIELD_ROWLIMIT_TRIAL_FAVORITES	= "ROWLIMIT_TRIAL_FAVORITES";
		public readonly string FIELD_ROWLIMIT_MESSAGE			= "ROWLIMIT_MESSAGE";
		public readonly string FIELD_DEFAULTIMAGE				= "DEFAULTIMAGE";

		/// <summary>
		/// A new instance has every string field null and both limits 0 until Load or the setters
		/// fill them.
		/// </summary>
		public Config_Module(){}
#region Properties
		public virtual string ProgramName
		{
			get 
			{
				// The replaced text is written back to the field, so later reads find the sign
				// already in place; for example "Suite(TM)" becomes "Suite™" on the first read and
				// stays that way. If the field is null, as before Load or when no PROGRAMNAME row
				// exists, Replace throws NullReferenceException.
				programName = programName.Replace("(TM)", "™");
				return this.programName;
			}
			set { this.programName = value; }
		}

		public virtual string Directory_Program
		{
			get { return this.directory_Program; }
			set { this.directory_Program = value; }
		}

		public virtual string Directory_UserData
		{
			get
			{
				// A stored path may begin with this fixed all-users folder as a literal prefix.
				// The getter swaps it for whatever CommonApplicationData resolves to on the
				// running machine.
				string pathFlag = @"C:\Documents and Settings\All Users\Application Data";
				if (directory_UserData.StartsWith(pathFlag))
				{
					// Replace acts on every occurrence of the prefix, not only the leading one,
					// and a backslash is appended to the whole result. For example, a stored
					// "C:\Documents and Settings\All Users\Application Data\Data" becomes the
					// CommonApplicationData path followed by "\Data\". The rewritten path is saved
					// back into the field.
					directory_UserData = directory_UserData.Replace(pathFlag, Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)) + @"\";
				}
				return directory_UserData;
			}
			set { this.directory_UserData = value; }
		}

		public virtual string Directory_Data
		{
			get { return this.directory_Data; }
			set { this.directory_Data = value; }
		}

		public virtual string Directory_DefaultThreadCharts
		{
			get
			{
				// The registry is read on every call and the result overwrites the field, so a
				// value stored by Load or by the setter is never the one this getter returns.
				easyModulesConfigDAO_Handler dao = new easyModulesConfigDAO_Handler();
				directory_DefaultThreadCharts = dao.GetRegistryKeyValue(SUBKEY_VALUE_DEFAULTDIRECTORYTHREADCHARTS);
				dao = null;
				return this.directory_DefaultThreadCharts;
			}
			set { this.directory_DefaultThreadCharts = value; }
		}

		public virtual string Directory_SystemDefaultThreadCharts
		{
			get 
			{
				// A stored value beginning with "/My Documents", forward slash included, is
				// rewritten to start at the user's Personal folder. For example, "/My Documents"
				// alone becomes that folder path plus a trailing backslash. Values without the
				// prefix come back unchanged, and a null field throws on StartsWith.
				string pathFlag = @"/My Documents";
				if (this.directory_SystemDefaultThreadCharts.StartsWith(pathFlag))
				{
					// As in Directory_UserData, the rewritten path is stored back into the field,
					// so it becomes the starting point for later reads.
					directory_SystemDefaultThreadCharts = this.directory_SystemDefaultThreadCharts.Replace(pathFlag, Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)) + @"\";
				}
				return this.directory_SystemDefaultThreadCharts;
			}
			set { this.directory_SystemDefaultThreadCharts = value; }
		}

		public virtual string File_UserManufacturersData
		{
			get
			{ return this.file_UserManufacturersData; }
			set { this.file_UserManufacturersData = value; }
		}

        public virtual string File_UserBrandsData
		{
            get
            { return this.file_UserBrandsData; }
            set { this.file_UserBrandsData = value; }
		}

        public virtual string File_UserThreadSetsData
		{
			get
            { return this.file_UserThreadSetsData; }
            set { this.file_UserThreadSetsData = value; }
		}

		public virtual string File_UserCategoriesData
		{
			get { return this.file_UserCategoriesData; }
			set { this.file_UserCategoriesData = value; }
		}

		public virtual string File_UserCategoryItemsData
		{
			get { return this.file_UserCategoryItemsData; }
			set { this.file_UserCategoryItemsData = value; }
		}

		public virtual string File_UserColumnsData
		{
			get { return this.file_UserColumnsData; }
			set { this.file_UserColumnsData = value; }
		}

		public virtual string File_UserThreadsData
		{
			get
			{ return this.file_UserThreadsData; }
			set { this.file_UserThreadsData = value; }
		}

		public virtual string File_UserThreadSetThreadsData
		{
			get
			{ return this.file_UserThreadSetThreadsData; }
			set { this.file_UserThreadSetThreadsData = value; }
		}

		public virtual string File_Inventory
		{
			get { return this.file_Inventory; }
			set { this.file_Inventory = value; }
		}

		public virtual string File_Favorites
		{
			get { return this.file_Favorites; }
			set { this.file_Favorites = value; }
		}

		public virtual string File_UserRatingsData
		{
			get { return this.file_UserRatingsData; }
			set { this.file_UserRatingsData = value; }
		}

		public virtual string File_UserKeywordsData
		{
			get { return this.file_UserKeywordsData; }
			set { this.file_UserKeywordsData = value; }
		}

        public virtual string File_ErrorLog
		{
			get { return this.file_ErrorLog; }
			set { this.file_ErrorLog = value; }
		}

        public virtual string File_Help
		{
			get { return this.file_Help; }
			set { this.file_Help = value; }
		}

		public virtual string Extension_ThreadCharts
		{
            get { return this.extension_ThreadCharts; }
            set { this.extension_ThreadCharts = value; }
		}

		public virtual string Extension_DataFiles
		{
			get { return this.extension_DataFiles; }
			set { this.extension_DataFiles = value; }
		}

        public virtual string LicenseFormat_Standard
		{
			get { return this.licenseFormat_Standard; }
			set { this.licenseFormat_Standard = value; }
		}

        public virtual string LicenseFormat_Pro
		{
			get { return this.licenseFormat_Pro; }
			set { this.licenseFormat_Pro = value; }
		}

        public virtual string LicenseFormat_EditionUpgrade
		{
			get { return this.licenseFormat_EditionUpgrade; }
			set { this.licenseFormat_EditionUpgrade = value; }
		}

		public virtual string ConfirmationCodeFormat_Product
		{
			get { return this.confirmationCodeFormat_Product; }
			set { this.confirmationCodeFormat_Product = value; }
		}

		public virtual string ConfirmationCodeFormat_Edition
		{
			get { return this.confirmationCodeFormat_Edition; }
			set { this.confirmationCodeFormat_Edition = value; }
		}

		public virtual string ConfirmationCodeFormat_EditionUpgrade
		{
			get { return this.confirmationCodeFormat_EditionUpgrade; }
			set { this.confirmationCodeFormat_EditionUpgrade = value; }
		}

		public virtual int RowLimit_Trial_DesignCharts
		{
			get { return this.rowLimit_Trial_DesignCharts; }
			set { this.rowLimit_Trial_DesignCharts = value; }
		}

		public virtual int RowLimit_Trial_Favorites
		{
			get { return this.rowLimit_Trial_Favorites; }
			set { this.rowLimit_Trial_Favorites = value; }
		}

		public virtual string RowLimit_Message
		{
			get { return this.rowLimit_Message; }
			set { this.rowLimit_Message = value; }
		}

		public virtual string DefaultImage
		{
			get { return this.defaultImage; }
			set { this.defaultImage = value; }
		}

		public virtual string WebsiteWelcome
		{
			get { return this.website_Welcome; }
			set { this.website_Welcome = value; }
		}

		public virtual string EmbroideryDesignWelcome
		{
			get { return this.embroideryDesign_Welcome; }
			set { this.embroideryDesign_Welcome = value; }
		}

		public virtual string FabricWelcome
		{
			get { return this.fabric_Welcome; }
			set { this.fabric_Welcome = value; }
		}

		public virtual string QuiltPatternWelcome
		{
			get { return this.quiltPattern_Welcome; }
			set { this.quiltPattern_Welcome = value; }
		}

		public virtual string ProjectWelcome
		{
			get { return this.project_Welcome; }
			set { this.project_Welcome = value; }
		}

		public virtual string SewingPatternWelcome
		{
			get { return this.sewingPattern_Welcome; }
			set { this.sewingPattern_Welcome = value; }
		}
#endregion

		/// <summary>
		/// Fills the fields from module 1's CONFIG rows. A setting whose key is absent from the
		/// rows keeps whatever the field already held: null or 0 on a fresh instance, or the
		/// earlier value on a repeat call.
		/// </summary>
		public virtual bool Load()
		{
			// Each call creates a new Configs, so nothing is cached between loads, and the
			// handler's query decides which rows come back.
			Configs configs = new Configs();
			DataTable configsTable = configs.LoadByModule(this.MODULEID);
			// Each row is tested against every key below rather than stopping at the first match,
			// so when two rows share a KEYNAME the later row's value wins. Configs.LoadByModule
			// returns null when the handler does, and reading Rows then throws.
			foreach (DataRow drFoundConfig in configsTable.Rows)
			{
				// KEYNAME is read through ToString, so a DBNull key gives an empty string and
				// matches no constant.
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_PROGRAMNAME)
				{
					this.programName = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_PROGRAM)
				{
					this.directory_Program = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_USERDATA)
				{
					this.directory_UserData = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_DATA)
				{
					this.directory_Data = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_DEFAULTTHREADCHARTS)
				{
					this.directory_DefaultThreadCharts = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_SYSTEMDEFAULTTHREADCHARTS)
				{
					this.directory_SystemDefaultThreadCharts = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_FILE_USERMANUFACTURERSDATA)
				{
					this.file_UserManufacturersData = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_FILE_USERBRANDSDATA)
				{
					this.file_UserBrandsData = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_FILE_USERTHREADSETSDATA)
				{
					this.file_UserThreadSetsData = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_FILE_USERCATEGORIESDATA)
				{
					this.file_UserCategoriesData = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_FILE_USERCATEGORYITEMSDATA)
				{
					this.file_UserCategoryItemsData = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_FILE_USERCOLUMNSDATA)
				{
					this.file_UserColumnsData = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_FILE_USERTHREADS)
				{
					this.file_UserThreadsData = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_FILE_USERTHREADSETTHREADS)
				{
					this.file_UserThreadSetThreadsData = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_FILE_INVENTORY)
				{
					this.file_Inventory = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_FILE_FAVORITES)
				{
					this.file_Favorites = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_FILE_ERRORLOG)
				{
					this.file_ErrorLog = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_FILE_HELP)
				{
					this.file_Help = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_EXTENSION_THREADCHARTS)
				{
					this.extension_ThreadCharts = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_EXTENSION_DATAFILES)
				{
					this.extension_DataFiles = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_LICENSEFORMAT_STANDARD)
				{
					this.licenseFormat_Standard = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_LICENSEFORMAT_PRO)
				{
					this.licenseFormat_Pro = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_LICENSEFORMAT_EDITIONUPGRADE)
				{
					this.licenseFormat_EditionUpgrade = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_CONFIRMATIONCODEFORMAT_PRODUCT)
				{
					this.confirmationCodeFormat_Product = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_CONFIRMATIONCODEFORMAT_EDITION)
				{
					this.confirmationCodeFormat_Edition = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_CONFIRMATIONCODEFORMAT_EDITIONUPGRADE)
				{
					this.confirmationCodeFormat_EditionUpgrade = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_ROWLIMIT_TRIAL_DESIGNCHARTS)
				{
					// Convert.ToInt32 throws FormatException for empty or non-numeric text and
					// OverflowException outside the Int32 range. Load then stops partway, with the
					// fields from earlier rows already set. For example, a KEYVALUE of "25" sets
					// the limit to 25.
					this.rowLimit_Trial_DesignCharts = Convert.ToInt32(drFoundConfig[FIELD_KEYVALUE].ToString());
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_ROWLIMIT_TRIAL_FAVORITES)
				{
					// Same conversion and the same failure cases as the design-chart limit above.
					this.rowLimit_Trial_Favorites = Convert.ToInt32(drFoundConfig[FIELD_KEYVALUE].ToString());
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_ROWLIMIT_MESSAGE)
				{
					this.rowLimit_Message = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
				if (drFoundConfig[FIELD_KEYNAME].ToString() == FIELD_DEFAULTIMAGE)
				{
					this.defaultImage = drFoundConfig[FIELD_KEYVALUE].ToString();
				}
			}
			configs = null;
			configsTable = null;
			
			// Returns true whenever the loop finishes. Failures surface only as exceptions from
			// the query or the conversions.
			return true;
		}

		public virtual bool LoadByModule()
		{
			bool retVal = this.LoadByModule(true);
			return retVal;
		}

		public virtual bool LoadByModule(bool doSetFields)
		{
			bool retVal = false;
			return retVal;
		}
	}	
}
