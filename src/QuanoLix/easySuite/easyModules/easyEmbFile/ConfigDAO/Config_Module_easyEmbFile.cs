using System;
using System.Data;

using QuanoLix.easySuite.easyModules.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO
{
	/// <summary>
	/// easyEmbFile's settings: the CONFIG rows of module 2 (KEYNAME/KEYVALUE), read into the
	/// module config the suite's easyModule holds.
	/// </summary>
	public class Config_Module_easyEmbFile : Config_Module
	{
		private const string MODULENAME = "Config_Module_easyEmbFile.cs";

		/// <summary>
		/// easyEmbFile's module id: only CONFIG rows stored under it are read.
		/// </summary>
		private readonly int MODULEID = 2;

		public readonly string FIELD_FILE_USERRATINGSDATA = "FILE_USERRATINGSDATA";
		public readonly string FIELD_FILE_USERKEYWORDSDATA = "FILE_USERKEYWORDSDATA";

		public Config_Module_easyEmbFile() : base()
		{
		}

		/// <summary>
		/// Fills the settings from the module's CONFIG rows. A key that is missing leaves its
		/// setting unchanged; a key that appears twice takes the later row.
		/// </summary>
		public override bool Load()
		{
			Configs configs = new Configs();
			DataTable configsTable = configs.LoadByModule(MODULEID);

			if (configsTable != null)
			{
				foreach (DataRow dataRow in configsTable.Rows)
				{
					string keyName = dataRow[FIELD_KEYNAME].ToString();
					string keyValue = dataRow[FIELD_KEYVALUE].ToString();

					if (keyName == FIELD_PROGRAMNAME)
					{
						this.ProgramName = keyValue;
					}
					if (keyName == FIELD_DIRECTORY_USERDATA)
					{
						this.Directory_UserData = keyValue;
					}
					if (keyName == FIELD_FILE_USERCATEGORYITEMSDATA)
					{
						this.File_UserCategoryItemsData = keyValue;
					}
					if (keyName == FIELD_FILE_USERRATINGSDATA)
					{
						this.File_UserRatingsData = keyValue;
					}
					if (keyName == FIELD_FILE_USERKEYWORDSDATA)
					{
						this.File_UserKeywordsData = keyValue;
					}
					if (keyName == FIELD_ROWLIMIT_TRIAL_FAVORITES)
					{
						this.RowLimit_Trial_Favorites = Convert.ToInt32(keyValue);
					}
					if (keyName == FIELD_ROWLIMIT_MESSAGE)
					{
						this.RowLimit_Message = keyValue;
					}
				}
			}

			configs = null;
			configsTable = null;

			return true;
		}
	}
}
