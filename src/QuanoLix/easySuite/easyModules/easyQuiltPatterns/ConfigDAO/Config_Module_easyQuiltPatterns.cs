/*
 * Reads the quilt patterns module's settings from the suite's config rows and exposes them through
 * overridden string properties. Load asks Configs for the rows of module id 6, compares each row's
 * key name with five known names and copies the matching value into a backing field. The
 * properties return those fields, except ProgramName, which also replaces "(TM)" with the
 * trademark sign. Until Load runs or a setter is called, every setting is null.
 */
using System;
using System.Data;

using QuanoLix.easySuite.easyModules.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.ConfigDAO
{
    /// <summary>
    /// Module settings for easyQuiltPatterns, filled by Load from the config rows whose module id
    /// is MODULEID.
    /// </summary>
    public class Config_Module_easyQuiltPatterns : Config_Module
    {
        private const string MODULENAME = "Config_Module_easyQuiltPatterns.cs";

        /// <summary>
        /// Column names within a config row: KEYNAME holds the setting's name and KEYVALUE holds
        /// its text. Load reads both from every row.
        /// </summary>
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";

        /// <summary>Contains the unique program module id in the database</summary>
        private readonly int MODULEID = 6;

        /// <summary>
        /// Key names compared against each row's KEYNAME. Load ignores any row whose name is none
        /// of these five.
        /// </summary>
        public readonly string FIELD_PROGRAMNAME = "PROGRAMNAME";
        public readonly string FIELD_FILE_USERCATEGORYITEMSDATA = "FILE_USERCATEGORYITEMSDATA";
        public readonly string FIELD_FILE_USERRATINGSDATA = "FILE_USERRATINGSDATA";
        public readonly string FIELD_FILE_USERKEYWORDSDATA = "FILE_USERKEYWORDSDATA";
        public readonly string FIELD_ROWLIMIT_MESSAGE = "ROWLIMIT_MESSAGE";

        private string programName;
        private string file_UserCategoryItemsData;
        private string file_UserRatingsData;
        private string file_UserKeywordsData;
        private string rowLimit_Message;

        public Config_Module_easyQuiltPatterns()
        {
        }

        public override string ProgramName
        {
            get
            {
                // The replaced text is written back into the field, so every later read returns
                // the converted name. For example, "Quilt(TM)" becomes "Quilt™". A null or empty
                // name is returned unchanged.
                if (null != this.programName && !string.IsNullOrEmpty(programName))
                    programName = programName.Replace("(TM)", "™");
                return this.programName;
            }
            set { this.programName = value; }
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

        public override string RowLimit_Message
        {
            get { return this.rowLimit_Message; }
            set { this.rowLimit_Message = value; }
        }

        /// <summary>
        /// Reads this module's config rows. A null table leaves every setting unchanged and still
        /// reports success; when a key name appears more than once the last row read wins.
        /// </summary>
        public override bool Load()
        {
            Configs sysConfig = new Configs();

            // Only rows stored under this module's id are returned, so settings kept for other
            // modules never reach these fields.
            DataTable containerDataTable = sysConfig.LoadByModule(this.MODULEID);

            if (null != containerDataTable)
            {
                foreach (DataRow currentDataRow in containerDataTable.Rows)
                {
                    // ToString turns a DBNull cell into an empty string, so a missing value sets
                    // the field to "" rather than null.
                    string keyName = currentDataRow[this.FIELD_KEYNAME].ToString();
                    string keyValue = currentDataRow[this.FIELD_KEYVALUE].ToString();

                    // These are separate ifs rather than else-if, so each row is tested against
                    // all five names and at most one of them matches.
                    if (keyName == FIELD_PROGRAMNAME)
                        this.programName = keyValue;
                    if (keyName == FIELD_FILE_USERCATEGORYITEMSDATA)
                        this.file_UserCategoryItemsData = keyValue;
                    if (keyName == FIELD_FILE_USERRATINGSDATA)
                        this.file_UserRatingsData = keyValue;
                    if (keyName == FIELD_FILE_USERKEYWORDSDATA)
                        this.file_UserKeywordsData = keyValue;
                    if (keyName == FIELD_ROWLIMIT_MESSAGE)
                        this.rowLimit_Message = keyValue;
                }
            }

            sysConfig = null;
            containerDataTable = null;

            // Returned in every case, including when the table had rows but none of them matched a
            // known key.
            return true;
        }
    }
}
