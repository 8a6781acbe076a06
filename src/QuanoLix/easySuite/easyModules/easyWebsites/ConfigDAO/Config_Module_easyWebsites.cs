using System;
using System.Data;

using QuanoLix.easySuite.easyModules.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO
{
	/// <summary>
	/// Module settings for easyWebsites, filled by Load from the config rows whose module id is
	/// MODULEID.
	/// </summary>
	public class Config_Module_easyWebsites : Config_Module
	{		
		/// <summary>
		/// Identifies this source file; it is not used in the code shown.
		/// </summary>
		private	const	string MODULENAME																				=	"Config_Module_easyWebsites.cs";

		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_KEYNAME																			=	"KEYNAME";
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_KEYVALUE																			=	"KEYVALUE";
		
		/// <summary>Contains the unique program module id in the database</summary>
		private readonly int MODULEID																					=	7;
		
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_PROGRAMNAME																		=	"PROGRAMNAME";

		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_DIRECTORY_PROGRAM																	=	"DIRECTORY_PROGRAM";
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_DIRECTORY_USERDATA																	=	"DIRECTORY_USERDATA";
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_DIRECTORY_DATA																		=	"DIRECTORY_DATA";

		//
		// User Data
		//
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_FILE_USERCATEGORYITEMSDATA															=	"FILE_USERCATEGORYITEMSDATA";
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_FILE_USERRATINGSDATA																=	"FILE_USERRATINGSDATA";
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_FILE_USERKEYWORDSDATA																=	"FILE_USERKEYWORDSDATA";
		//
		// Development-related
		//
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_FILE_ERRORLOG																		=	"FILE_ERRORLOG";
		//
		// Documentation
		//
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_FILE_HELP																			=	"FILE_HELP";

		
		//
		// Data Extensions
		//
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_EXTENSION_THREADCHARTS																=	"EXTENSION_THREADCHARTS";
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_EXTENSION_DATAFILES																=	"EXTENSION_DATAFILES";
		
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_LICENSEFORMAT_STANDARD																=	"LICENSEFORMAT_STANDARD";
		
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_LICENSEFORMAT_PRO																	=	"LICENSEFORMAT_PRO";
		
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_LICENSEFORMAT_EDITIONUPGRADE														=	"LICENSEFORMAT_EDITIONUPGRADE";
		
		//
		// Confirmation Code Formats
		//
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_CONFIRMATIONCODEFORMAT_PRODUCT														=	"CONFIRMATIONCODEFORMAT_PRODUCT";
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_CONFIRMATIONCODEFORMAT_EDITION														=	"CONFIRMATIONCODEFORMAT_EDITION";
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_CONFIRMATIONCODEFORMAT_EDITIONUPGRADE												=	"CONFIRMATIONCODEFORMAT_EDITIONUPGRADE";
		
		//
		// Row limits
		//
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_ROWLIMIT_TRIAL_DESIGNCHARTS														=	"ROWLIMIT_TRIAL_THREADCHARTS";
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_ROWLIMIT_TRIAL_FAVORITES															=	"ROWLIMIT_TRIAL_FAVORITES";
		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_ROWLIMIT_MESSAGE																	=	"ROWLIMIT_MESSAGE";

		/// <summary>Contains any dynamic values, or those entries that need unique identifiers</summary>
		public readonly string FIELD_DEFAULTIMAGE																		=	"DEFAULTIMAGE";
		
		
		
		/// <summary>
		/// Backing fields stay null (or 0 for the integer) until Load finds a row with the matching
		/// key name.
		/// </summary>
		private string programName;
		private string directory_Program;
		private string directory_UserData;
		private string directory_Data;
		private string file_UserCategoryItemsData;
		private string file_UserRatingsData;
		private string file_UserKeywordsData;
		private string file_ErrorLog;
		private string file_Help;
		private string licenseFormat_Standard;
		private string licenseFormat_Pro;
		private string licenseFormat_EditionUpgrade;
		private string confirmationCodeFormat_Product;
		private string confirmationCodeFormat_Edition;
		private string confirmationCodeFormat_EditionUpgrade;
		private int rowLimit_Trial_Favorites;
		private string rowLimit_Message;
		private string defaultImage;


		/// <summary>
		/// No key is read into this field by Load, so it changes only through the WebsiteWelcome
		/// setter.
		/// </summary>
		private string website_Welcome;


		public Config_Module_easyWebsites()
		{
				
		}
		
		
		// trappings
		public override string ProgramName
		{
			get
			{
				// The "(TM)" replacement is written back into the field, so it happens on the
				// first read and later reads find nothing to replace.
				if( null != this.programName && ! string.IsNullOrEmpty (programName) )
					programName = programName.Replace ( "(TM)" , "™" );
				return this.programName;
			}
			set { this.programName = value; }
		}
		
		public override string Directory_Program
		{
			get { return this.directory_Program; }
			set { this.directory_Program = value; }
		}
		
		public override string Directory_UserData
		{
			get 
			{
				// Values stored with this legacy hard-coded path are remapped at read time to the
				// current machine's CommonApplicationData folder.
				string baseFolder = "C:\\Documents and Settings\\All Users\\Application Data";
				// The rewrite is saved into the field and adds a trailing backslash; since the
				// remapped value no longer starts with the legacy base, the rewrite runs only
				// once.
				if ( null != this.directory_UserData && ! string.IsNullOrEmpty(directory_UserData) )
					if ( this.directory_UserData.StartsWith ( baseFolder ) )
						directory_UserData = directory_UserData.Replace ( baseFolder , System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) ) + "\\";
				return this.directory_UserData; 
			}
			set { this.directory_UserData = value; }
		}
		
		public override string Directory_Data
		{
			get { return this.directory_Data; }
			set { this.directory_Data = value; }
		}

		public override string File_UserCategoryItemsData
		{
			get { return this.file_UserCategoryItemsData; }
			set { this.file_UserCategoryItemsData = value; }
		}
		public override string File_UserRatingsData
		{
			get { return this.file_UserRatingsData; }
			set { this.file_UserRatingsData = value; }
		}
		public override string File_UserKeywordsData
		{
			get { return this.file_UserKeywordsData; }
			set { this.file_UserKeywordsData = value; }
		}
		public override string File_ErrorLog
		{
			get { return this.file_ErrorLog; }
			set { this.file_ErrorLog = value; }
		}
		public override string File_Help
		{
			get { return this.file_Help; }
			set { this.file_Help = value; }
		}
		
		public override string LicenseFormat_Standard
		{
			get { return this.licenseFormat_Standard; }
			set { this.licenseFormat_Standard = value; }
		}

		public override string LicenseFormat_Pro
		{
			get { return this.licenseFormat_Pro; }
			set { this.licenseFormat_Pro = value; }
		}
		
		public override string LicenseFormat_EditionUpgrade
		{
			get { return this.licenseFormat_EditionUpgrade; }
			set { this.licenseFormat_EditionUpgrade = value; }
		}

		public override string ConfirmationCodeFormat_Product
		{
			get { return this.confirmationCodeFormat_Product; }
			set { this.confirmationCodeFormat_Product = value; }
		}

		public override string ConfirmationCodeFormat_Edition
		{
			get { return this.confirmationCodeFormat_Edition; }
			set { this.confirmationCodeFormat_Edition = value; }
		}

		public override string ConfirmationCodeFormat_EditionUpgrade
		{
			get { return this.confirmationCodeFormat_EditionUpgrade; }
			set { this.confirmationCodeFormat_EditionUpgrade = value; }
		}
		
		public override int RowLimit_Trial_Favorites
		{
			get { return this.rowLimit_Trial_Favorites; }
			set { this.rowLimit_Trial_Favorites = value; }
		}

		public override string RowLimit_Message
		{
			get { return this.rowLimit_Message; }
			set { this.rowLimit_Message = value; }
		}
		
		public override string DefaultImage
		{
			get { return this.defaultImage; }
			set { this.defaultImage = value; }
		}
		
		public override string WebsiteWelcome
		{
			get { return this.website_Welcome; }
			set { this.website_Welcome = value; }
		}
						
		
		/// <summary>
		/// Returns true even when nothing loads; keys that are missing leave their earlier values
		/// in place.
		/// </summary>
		public override bool Load()
		{
			//
			// setup objects
			//

			// database retrieval object
			Configs sysConfig = new Configs();

			// containers and related
			DataTable containerDataTable;

			//
			// perform database retreival
			//
			containerDataTable = sysConfig.LoadByModule ( this.MODULEID );			// returns DataTable (since we pretty much always use it as such, and It's a happy medium between XML and DataSet
			// A null table from the handler leaves every setting unchanged, and the method still
			// reports success.
			if ( null != containerDataTable )
			{
				// Each row is checked against every key, so when a key name appears more than
				// once, the last row read wins.
				foreach ( DataRow currentDataRow in containerDataTable.Rows )
				{
					//
					// perform assignments
					//
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_PROGRAMNAME )
						this.programName = currentDataRow[FIELD_KEYVALUE].ToString();
					// Comparisons are exact and case-sensitive ordinal string equality on KEYNAME.
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_PROGRAM )
						this.directory_Program = currentDataRow[FIELD_KEYVALUE].ToString();
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_USERDATA )
						this.directory_UserData = currentDataRow[FIELD_KEYVALUE].ToString();
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_DIRECTORY_DATA )
						this.directory_Data = currentDataRow[FIELD_KEYVALUE].ToString();
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_FILE_ERRORLOG )
						this.file_ErrorLog = currentDataRow[FIELD_KEYVALUE].ToString();
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_FILE_HELP )
						this.file_Help = currentDataRow[FIELD_KEYVALUE].ToString();
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_FILE_USERCATEGORYITEMSDATA )
						this.file_UserCategoryItemsData = currentDataRow[FIELD_KEYVALUE].ToString();
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_FILE_USERRATINGSDATA )
						this.file_UserRatingsData = currentDataRow[FIELD_KEYVALUE].ToString();
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_FILE_USERKEYWORDSDATA )
						this.file_UserKeywordsData = currentDataRow[FIELD_KEYVALUE].ToString();
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_LICENSEFORMAT_STANDARD )
						this.licenseFormat_Standard = currentDataRow[FIELD_KEYVALUE].ToString();				
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_LICENSEFORMAT_PRO )
						this.licenseFormat_Pro = currentDataRow[FIELD_KEYVALUE].ToString();				
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_LICENSEFORMAT_EDITIONUPGRADE )
						this.licenseFormat_EditionUpgrade = currentDataRow[FIELD_KEYVALUE].ToString();				
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_CONFIRMATIONCODEFORMAT_PRODUCT )
						this.confirmationCodeFormat_Product = currentDataRow[FIELD_KEYVALUE].ToString();	
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_CONFIRMATIONCODEFORMAT_EDITION )
						this.confirmationCodeFormat_Edition = currentDataRow[FIELD_KEYVALUE].ToString();						
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_CONFIRMATIONCODEFORMAT_EDITIONUPGRADE )
						this.confirmationCodeFormat_EditionUpgrade = currentDataRow[FIELD_KEYVALUE].ToString();				
					// Convert.ToInt32 throws on a non-numeric value and stops the load part-way,
					// so later rows are never applied.
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_ROWLIMIT_TRIAL_FAVORITES )
						this.rowLimit_Trial_Favorites = System.Convert.ToInt32 ( currentDataRow[FIELD_KEYVALUE].ToString() );
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_ROWLIMIT_MESSAGE )
						this.rowLimit_Message = currentDataRow[FIELD_KEYVALUE].ToString();
					// Keys such as EXTENSION_* and ROWLIMIT_TRIAL_THREADCHARTS have name constants
					// but are not assigned anywhere in this loop.
					if ( currentDataRow[this.FIELD_KEYNAME].ToString() == FIELD_DEFAULTIMAGE )
						this.defaultImage = currentDataRow[FIELD_KEYVALUE].ToString();
				}
			}
			

			//
			// free memory
			//

			// remove any references for garbage collection
			sysConfig = null;
			containerDataTable = null;
			
			
			// return results
			return true;			
		}
		
		
	}
}
