using System;
using System.Data;

using QuanoLix.easySuite.easyModules.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO
{
    /// <summary>
    /// Settings of module 3 (zalteRex, the projects module), read from its CONFIG rows and exposed through the
    /// Config_Module properties.
    /// </summary>
    public class Config_Module_zalteRex : Config_Module
    {
        #region Private Members
        private const string MODULENAME = "Config_Module_zalteRex.cs";

        /// <summary>
        /// Passed to LoadByModule; only keys stored under this module id are read.
        /// </summary>
        private readonly int MODULEID = 3;

        #endregion

        public Config_Module_zalteRex()
        {
        }

        /// <summary>
        /// Fills the properties from every CONFIG row of module 3. A key that is not found leaves
        /// its property unchanged; if a key appears twice, the later row wins. A value that is
        /// not a number for a numeric key throws, as in Config_Module.Load.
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

                    if (keyName == FIELD_PROGRAMNAME) { this.ProgramName = keyValue; }
                    if (keyName == FIELD_DIRECTORY_PROGRAM) { this.Directory_Program = keyValue; }
                    if (keyName == FIELD_DIRECTORY_USERDATA) { this.Directory_UserData = keyValue; }
                    if (keyName == FIELD_DIRECTORY_DATA) { this.Directory_Data = keyValue; }
                    if (keyName == FIELD_FILE_ERRORLOG) { this.File_ErrorLog = keyValue; }
                    if (keyName == FIELD_FILE_HELP) { this.File_Help = keyValue; }
                    if (keyName == FIELD_EXTENSION_DATAFILES) { this.Extension_DataFiles = keyValue; }
                    if (keyName == FIELD_LICENSEFORMAT_STANDARD) { this.LicenseFormat_Standard = keyValue; }
                    if (keyName == FIELD_LICENSEFORMAT_PRO) { this.LicenseFormat_Pro = keyValue; }
                    if (keyName == FIELD_LICENSEFORMAT_EDITIONUPGRADE) { this.LicenseFormat_EditionUpgrade = keyValue; }
                    if (keyName == FIELD_CONFIRMATIONCODEFORMAT_PRODUCT) { this.ConfirmationCodeFormat_Product = keyValue; }
                    if (keyName == FIELD_CONFIRMATIONCODEFORMAT_EDITION) { this.ConfirmationCodeFormat_Edition = keyValue; }
                    if (keyName == FIELD_CONFIRMATIONCODEFORMAT_EDITIONUPGRADE) { this.ConfirmationCodeFormat_EditionUpgrade = keyValue; }
                    if (keyName == FIELD_ROWLIMIT_TRIAL_FAVORITES) { this.RowLimit_Trial_Favorites = Convert.ToInt32(keyValue); }
                    if (keyName == FIELD_ROWLIMIT_MESSAGE) { this.RowLimit_Message = keyValue; }
                    if (keyName == FIELD_DEFAULTIMAGE) { this.DefaultImage = keyValue; }
                }
            }

            configs = null;
            configsTable = null;

            return true;
        }
    }
}
