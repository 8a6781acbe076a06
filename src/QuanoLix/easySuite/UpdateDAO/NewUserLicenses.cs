/*
 * Turns a table of license rows into one XML-like text, encrypts it and saves it through
 * easySuiteUpdateDAO_Handler.SaveRegistry under a key name built from the configured user-license
 * file name and the first user's name. Save calls SaveData, which wraps the getXML output of each
 * row in a plural root element and passes it through encrypt. GetDefaultKeyName and GetKeyName
 * build that key name. getFilePath and getFileName build a file path the same way. All of these
 * read a Config_System object that setConfig_System loads on first use and keeps in config_System,
 * and they call getUserName each time a name is built.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using QuanoLix.easySuite.IOFunctions.EncryptDecrypt;
using QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Saves the whole users licenses table in the registry
    /// </summary>
    public class NewUserLicenses
    {
        public DataTable currentDataTable;
        /// <summary>
        /// Stays null until setConfig_System first runs; from then on every key-name and file-path
        /// method uses the same loaded object.
        /// </summary>
        public Config_System config_System = null;
        #region Private Declarations
        /// <summary>
        /// TABLE_NAME is the element name of each row, and PLURAL_TABLE_NAME is the root element
        /// that wraps all rows.
        /// </summary>
        public readonly string TABLE_NAME = "LICENSE";
        public readonly string PLURAL_TABLE_NAME = "LICENSES";

        /// <summary>
        /// Column names read from each DataRow by getXML, so the table passed to Save must have
        /// every column that getXML reads or the row indexer throws. LICENSEID is declared but
        /// getXML never writes it.
        /// </summary>
        public readonly string FIELD_LICENSEID = "LICENSEID";
        public readonly string FIELD_LICENSEMODULEID = "MODULEID";
        public readonly string FIELD_LICENSEPRODUCTACTIVATIONKEY = "PRODUCTACTIVATIONKEY";
        public readonly string FIELD_LICENSEPRODUCTACTIVATIONDATE = "PRODUCTACTIVATIONDATE";
        public readonly string FIELD_LICENSEPRODUCTCONFIRMATIONCODE = "PRODUCTCONFIRMATIONCODE";

        public readonly string FIELD_LICENSEEDITIONPACKAGE = "EDITIONPACKAGE";
        public readonly string FIELD_LICENSEEDITIONACTIVATIONKEY = "EDITIONACTIVATIONKEY";
        public readonly string FIELD_LICENSEEDITIONACTIVATIONDATE = "EDITIONACTIVATIONDATE";
        public readonly string FIELD_LICENSEEDITIONCONFIRMATIONCODE = "EDITIONCONFIRMATIONCODE";

        public readonly string FIELD_LICENSEEDITIONUPGRADEPACKAGE = "EDITIONUPGRADEPACKAGE";
        public readonly string FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY = "EDITIONUPGRADEACTIVATIONKEY";
        public readonly string FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE = "EDITIONUPGRADEACTIVATIONDATE";
        public readonly string FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE = "EDITIONUPGRADECONFIRMATIONCODE";

        public readonly string FIELD_LICENSESERVICEAGREEMENTPACKAGE = "SERVICEAGREEMENTPACKAGE";
        public readonly string FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY = "SERVICEAGREEMENTACTIVATIONKEY";
        public readonly string FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE = "SERVICEAGREEMENTACTIVATIONDATE";
        public readonly string FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE = "SERVICEAGREEMENTCONFIRMATIONCODE";

        public readonly string FIELD_LICENSESPECIALEDITIONNAME = "SPECIALEDITIONNAME";
        public readonly string FIELD_LICENSESPECIALEDITIONIDLIST = "SPECIALEDITIONIDLIST";

        /// <summary>
        /// getXML writes neither of these two columns, so the deleted flag and change code are not
        /// kept in the saved text.
        /// </summary>
        public readonly string FIELD_LICENSEISDELETED = "LICENSEISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// Names in the LICENSE_ form, declared for callers of this class and not used by any
        /// method shown here.
        /// </summary>
        public readonly string SP_SELECT = "LICENSE_SELECT";
        public readonly string SP_SELECT_ALL = "LICENSE_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "LICENSE_SELECT_BYNAME";

        public readonly string SP_SELECT_BYMODULE = "LICENSE_SELECT_BYMODULE";
        public readonly string SP_SELECT_BYPRODUCTACTIVATIONKEY = "LICENSE_SELECT_BYPRODUCTACTIVATIONKEY";
        public readonly string SP_SELECT_MAXID = "LICENSE_SELECT_MAXID";

        public readonly string SP_INSERT = "LICENSE_INSERT";
        public readonly string SP_UPDATE = "LICENSE_UPDATE";
        public readonly string SP_DELETE = "LICENSE_DELETE";

        /// <summary>
        /// Positions 0 to 20, in the same order as the FIELD_ constants above, with LICENSEID first
        /// and CHANGECODE last.
        /// </summary>
        public readonly int LICENSEID_INDEX = 0;
        public readonly int LICENSEMODULEID_INDEX = 1;
        public readonly int LICENSEPRODUCTACTIVATIONKEY_INDEX = 2;
        public readonly int LICENSEPRODUCTACTIVATIONDATE_INDEX = 3;
        public readonly int LICENSEPRODUCTCONFIRMATIONCODE_INDEX = 4;
        public readonly int LICENSEEDITIONPACKAGE_INDEX = 5;
        public readonly int LICENSEEDITIONACTIVATIONKEY_INDEX = 6;
        public readonly int LICENSEEDITIONACTIVATIONDATE_INDEX = 7;
        public readonly int LICENSEEDITIONCONFIRMATIONCODE_INDEX = 8;
        public readonly int LICENSEEDITIONUPGRADEPACKAGE_INDEX = 9;
        public readonly int LICENSEEDITIONUPGRADEACTIVATIONKEY_INDEX = 10;
        public readonly int LICENSEEDITIONUPGRADEACTIVATIONDATE_INDEX = 11;
        public readonly int LICENSEEDITIONUPGRADECONFIRMATIONCODE_INDEX = 12;
        public readonly int LICENSESERVICEAGREEMENTPACKAGE_INDEX = 13;
        public readonly int LICENSESERVICEAGREEMENTACTIVATIONKEY_INDEX = 14;
        public readonly int LICENSESERVICEAGREEMENTACTIVATIONDATE_INDEX = 15;
        public readonly int LICENSESERVICEAGREEMENTCONFIRMATIONCODE_INDEX = 16;
        public readonly int LICENSESPECIALEDITIONNAME_INDEX = 17;
        public readonly int LICENSESPECIALEDITIONIDLIST_INDEX = 18;
        public readonly int LICENSEISDELETED_INDEX = 19;
        public readonly int LICENSECHANGECODE_INDEX = 20;

        /// <summary>
        /// Parameter names with the @ prefix, one for each of the 21 indexed columns, declared for
        /// callers of this class.
        /// </summary>
        public readonly string LICENSEID_PARAMETERNAME = "@LicenseID";
        public readonly string LICENSEMODULEID_PARAMETERNAME = "@LicenseModuleID";
        public readonly string LICENSEPRODUCTACTIVATIONKEY_PARAMETERNAME = "@LicenseProductActivationKey";
        public readonly string LICENSEPRODUCTACTIVATIONDATE_PARAMETERNAME = "@LicenseProductActivationDate";
        public readonly string LICENSEPRODUCTCONFIRMATIONCODE_PARAMETERNAME = "@LicenseProductConfirmationCode";
        public readonly string LICENSEEDITIONPACKAGE_PARAMETERNAME = "@LicenseEditionPackage";
        public readonly string LICENSEEDITIONACTIVATIONKEY_PARAMETERNAME = "@LicenseEditionActivationKey";
        public readonly string LICENSEEDITIONACTIVATIONDATE_PARAMETERNAME = "@LicenseEditionActivationDate";
        public readonly string LICENSEEDITIONCONFIRMATIONCODE_PARAMETERNAME = "@LicenseEditionConfirmationCode";
        public readonly string LICENSEEDITIONUPGRADEPACKAGE_PARAMETERNAME = "@LicenseEditionUpgradePackage";
        public readonly string LICENSEEDITIONUPGRADEACTIVATIONKEY_PARAMETERNAME = "@LicenseEditionUpgradeActivationKey";
        public readonly string LICENSEEDITIONUPGRADEACTIVATIONDATE_PARAMETERNAME = "@LicenseEditionUpgradeActivationDate";
        public readonly string LICENSEEDITIONUPGRADECONFIRMATIONCODE_PARAMETERNAME = "@LicenseEditionUpgradeConfirmationCode";
        public readonly string LICENSESERVICEAGREEMENTPACKAGE_PARAMETERNAME = "@LicenseServiceAgreementPackage";
        public readonly string LICENSESERVICEAGREEMENTACTIVATIONKEY_PARAMETERNAME = "@LicenseServiceAgreementActivationKey";
        public readonly string LICENSESERVICEAGREEMENTACTIVATIONDATE_PARAMETERNAME = "@LicenseServiceAgreementActivationDate";
        public readonly string LICENSESERVICEAGREEMENTCONFIRMATIONCODE_PARAMETERNAME = "@LicenseServiceAgreementConfirmationCode";
        public readonly string LICENSESPECIALEDITIONNAME_PARAMETERNAME = "@LicenseSpecialEditionName";
        public readonly string LICENSESPECIALEDITIONIDLIST_PARAMETERNAME = "@LicenseSpecialEditionIDList";
        public readonly string LICENSEISDELETED_PARAMETERNAME = "@LicenseIsDeleted";
        public readonly string LICENSECHANGECODE_PARAMETERNAME = "@ChangeCode";
        #endregion


        #region Constructors
        public NewUserLicenses()
        {
        }

        #endregion
        #region Public Functions


        /// <summary>
        /// Returns the result of SaveData. When the table is not null, AcceptChanges runs whether
        /// or not the save succeeded, so every row is marked unchanged either way.
        /// </summary>
        public bool Save(System.Data.DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler objeasySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();
            bool isSaveOK = SaveData(systemDataTable);
            if (systemDataTable != null)
            {
                systemDataTable.AcceptChanges();
            }
            objeasySuiteUpdateDAO_Handler = null;

            return isSaveOK;
        }


        /// <summary>
        /// Returns false without writing anything when the table is null. Otherwise the returned
        /// value is whatever SaveRegistry reports.
        /// </summary>
        private bool SaveData(System.Data.DataTable userDataTable)
        {
            bool isSaveRegistryOK = false;
            easySuiteUpdateDAO_Handler objeasySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();
            
            // An empty table still produces and saves text, but only the opening and closing root
            // tags.
            if (userDataTable != null)
            {
                string reg_value_text = "";
                // For two rows the text becomes the opening root tag, then one row element per
                // line, then the closing root tag, each followed by Environment.NewLine.
                reg_value_text = "<" + PLURAL_TABLE_NAME + ">" + System.Environment.NewLine;
                foreach (DataRow currentrow in userDataTable.Rows)
                {
                    reg_value_text = reg_value_text + getXML(currentrow);
                }
                reg_value_text = reg_value_text + "</" + PLURAL_TABLE_NAME + ">" + System.Environment.NewLine;

                // The whole document is encrypted as one string, so the stored value holds no
                // readable XML.
                reg_value_text = encrypt(reg_value_text);

                // GetDefaultKeyName already returns an encrypted name with its slashes replaced.
                // Passing that name through GetKeyName again changes it only if it holds a dot
                // after its first character; otherwise the name comes back unchanged.
                string defaultKey = GetKeyName(GetDefaultKeyName());
                isSaveRegistryOK = objeasySuiteUpdateDAO_Handler.SaveRegistry(defaultKey, reg_value_text);
            }
            objeasySuiteUpdateDAO_Handler = null;
            return isSaveRegistryOK;
        }

        /// <summary>
        /// Builds one self-closing element such as &lt;LICENSE MODULEID='…' …/&gt;. Each value is
        /// written between single quotes and followed by a space, in a fixed column order.
        /// </summary>
        private string getXML(System.Data.DataRow dataRow)
        {
            string reg_value_text = "";
            string SPACEBAR = " ";
            string EQUALS = "=";
            string QUOTEMARK = "'";

            // The four activation dates are compared as text to this value, so the match depends
            // on the form DataRow.ToString gives under the current culture. A date that prints
            // exactly like this is written as an empty attribute.
            string dummyDateMSSQL = "1/1/1970 12:00:00 AM";
            string temporaryDateTime = "";

            // MODULEID is the first attribute; LICENSEID is never written.
            reg_value_text = reg_value_text + "<" + TABLE_NAME + SPACEBAR;
            reg_value_text = reg_value_text + FIELD_LICENSEMODULEID + EQUALS + QUOTEMARK + dataRow[FIELD_LICENSEMODULEID].ToString() + QUOTEMARK + SPACEBAR;
            
            reg_value_text = reg_value_text + FIELD_LICENSEPRODUCTACTIVATIONKEY + EQUALS + QUOTEMARK + dataRow[FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() + QUOTEMARK + SPACEBAR;
            // Date rule, repeated for the product, edition, edition-upgrade and service-agreement
            // groups: the date is blanked if it equals the placeholder, and also if that group's
            // activation key is empty, whatever the date holds.
            temporaryDateTime = dataRow[FIELD_LICENSEPRODUCTACTIVATIONDATE].ToString();
            if (temporaryDateTime == dummyDateMSSQL)
            {
                temporaryDateTime = "";
            }
            // The check is on the key's text, so both a DBNull and an empty string make the date
            // blank.
            if (dataRow[FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() == "")
            {
                temporaryDateTime = "";
            }

            reg_value_text = reg_value_text + FIELD_LICENSEPRODUCTACTIVATIONDATE + EQUALS + QUOTEMARK + temporaryDateTime + QUOTEMARK + SPACEBAR;
            
            reg_value_text = reg_value_text + FIELD_LICENSEPRODUCTCONFIRMATIONCODE + EQUALS + QUOTEMARK + dataRow[FIELD_LICENSEPRODUCTCONFIRMATIONCODE].ToString() + QUOTEMARK + SPACEBAR;
            
            reg_value_text = reg_value_text + FIELD_LICENSEEDITIONPACKAGE + EQUALS + QUOTEMARK + dataRow[FIELD_LICENSEEDITIONPACKAGE].ToString() + QUOTEMARK + SPACEBAR;
            
            reg_value_text = reg_value_text + FIELD_LICENSEEDITIONACTIVATIONKEY + EQUALS + QUOTEMARK + dataRow[FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() + QUOTEMARK + SPACEBAR;
            temporaryDateTime = dataRow[FIELD_LICENSEEDITIONACTIVATIONDATE].ToString();
            if (temporaryDateTime == dummyDateMSSQL)
            {
                temporaryDateTime = "";
            }
            if (dataRow[FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() == "")
            {
                temporaryDateTime = "";
            }

            reg_value_text = reg_value_text + FIELD_LICENSEEDITIONACTIVATIONDATE + EQUALS + QUOTEMARK + temporaryDateTime + QUOTEMARK + SPACEBAR;
            
            reg_value_text = reg_value_text + FIELD_LICENSEEDITIONCONFIRMATIONCODE + EQUALS + QUOTEMARK + dataRow[FIELD_LICENSEEDITIONCONFIRMATIONCODE].ToString() + QUOTEMARK + SPACEBAR;
            
            reg_value_text = reg_value_text + FIELD_LICENSEEDITIONUPGRADEPACKAGE + EQUALS + QUOTEMARK + dataRow[FIELD_LICENSEEDITIONUPGRADEPACKAGE].ToString() + QUOTEMARK + SPACEBAR;
            
            reg_value_text = reg_value_text + FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY + EQUALS + QUOTEMARK + dataRow[FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString() + QUOTEMARK + SPACEBAR;
            temporaryDateTime = dataRow[FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE].ToString();
            if (temporaryDateTime == dummyDateMSSQL)
            {
                temporaryDateTime = "";
            }
            if (dataRow[FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString() == "")
            {
                temporaryDateTime = "";
            }

            reg_value_text = reg_value_text + FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE + EQUALS + QUOTEMARK + temporaryDateTime + QUOTEMARK + SPACEBAR;
            
            reg_value_text = reg_value_text + FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE + EQUALS + QUOTEMARK + dataRow[FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE].ToString() + QUOTEMARK + SPACEBAR;
            
            reg_value_text = reg_value_text + FIELD_LICENSESERVICEAGREEMENTPACKAGE + EQUALS + QUOTEMARK + dataRow[FIELD_LICENSESERVICEAGREEMENTPACKAGE].ToString() + QUOTEMARK + SPACEBAR;
            
            reg_value_text = reg_value_text + FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY + EQUALS + QUOTEMARK + dataRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString() + QUOTEMARK + SPACEBAR;
            temporaryDateTime = dataRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].ToString();
            if (temporaryDateTime == dummyDateMSSQL)
            {
                temporaryDateTime = "";
            }
            if (dataRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString() == "")
            {
                temporaryDateTime = "";
            }

            reg_value_text = reg_value_text + FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE + EQUALS + QUOTEMARK + temporaryDateTime + QUOTEMARK + SPACEBAR;
            
            reg_value_text = reg_value_text + FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE + EQUALS + QUOTEMARK + dataRow[FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE].ToString() + QUOTEMARK + SPACEBAR;
            
            reg_value_text = reg_value_text + FIELD_LICENSESPECIALEDITIONNAME + EQUALS + QUOTEMARK + dataRow[FIELD_LICENSESPECIALEDITIONNAME].ToString() + QUOTEMARK + SPACEBAR;
            
            reg_value_text = reg_value_text + FIELD_LICENSESPECIALEDITIONIDLIST + EQUALS + QUOTEMARK + dataRow[FIELD_LICENSESPECIALEDITIONIDLIST].ToString() + QUOTEMARK + SPACEBAR;
            
            // The newline after each row element puts one row on each line of the saved text.
            reg_value_text = reg_value_text + "/>" + System.Environment.NewLine;
            return reg_value_text;
        }


        /// <summary>
        /// Returns the configured user-license directory joined directly to the encrypted file
        /// name, with no separator added. The directory value must therefore already end with one.
        /// </summary>
        private string getFilePath()
        {
            string filePath = "";
            setConfig_System();
            if (config_System != null)
            {
                string fileDirectory = config_System.Directory_UserLicense;
                // getFileName cuts at the first dot. For "lic.dat" the root is "lic" and the
                // extension ".dat". For "a.b.c" the root is "a" and the extension ".b.c".
                string fileName = getFileName(config_System.File_UserLicense);
                filePath = fileDirectory + fileName;
            }
            return filePath;
        }
        /// <summary>
        /// Encrypts the root plus "_" plus the user name and keeps the original extension in clear
        /// text. A name with no dot makes IndexOf return -1, and Substring then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string getFileName(string defaultFileName)
        {
            string fileExtension = defaultFileName.Substring(defaultFileName.IndexOf("."));
            string fileNameRoot = defaultFileName.Substring(0, defaultFileName.IndexOf("."));
            string fileName = getUserName();
            string strippedFileName = encrypt(fileNameRoot + "_" + fileName) + fileExtension;
            // Slashes and backslashes act as path separators, so they are replaced with words. The
            // name then stays a single path part.
            strippedFileName = strippedFileName.Replace("/", "fslash");
            strippedFileName = strippedFileName.Replace(@"\", "bslash");
            return strippedFileName;
        }

        /// <summary>
        /// Takes the user name from the first row of Users.Load and returns an empty string when
        /// the table has no rows. The key or file name then ends in "_" with nothing after it.
        /// </summary>
        private string getUserName()
        {
            string userName = "";
            Users users = new Users();
            System.Data.DataTable dataTable = users.Load();
            if (dataTable.Rows.Count > 0)
            {
                userName = dataTable.Rows[0][users.FIELD_USERNAME].ToString();
            }
            dataTable = null;
            users = null;
            return userName;
        }
        /// <summary>
        /// Sets the "Text" entry of a new SecureFileText and returns its ToString result. Both key
        /// names and the saved license text go through this one method.
        /// </summary>
        private string encrypt(string strText)
        {
            SecureFileText sft = new SecureFileText();
            sft["Text"] = strText;
            string secureText = sft.ToString();
            sft = null;
            return secureText;
        }

        /// <summary>
        /// Returns an empty string when the configured file name is null or empty, because
        /// GetKeyName returns such input unchanged.
        /// </summary>
        public string GetDefaultKeyName()
        {
            string defaultKeyName = "";
            setConfig_System();
            if (config_System != null)
            {
                defaultKeyName = GetKeyName(config_System.File_UserLicense);
            }
            return defaultKeyName;
        }
        /// <summary>
        /// Builds a name from the part before the first dot, then "_", then the current user name,
        /// encrypts it and replaces slashes. For "lic.dat" with user "u1", the text "lic_u1" is
        /// encrypted.
        /// </summary>
        public string GetKeyName(string defaultKeyName)
        {
            string keyName = defaultKeyName;
            if (!(string.IsNullOrEmpty(defaultKeyName)))
            {
                string fileNameRoot = defaultKeyName;
                int fileRootIndex = defaultKeyName.IndexOf(".");
                // A name with no dot (IndexOf gives -1) or one that starts with a dot (index 0) is
                // returned exactly as passed in, with no encryption.
                if (fileRootIndex > 0)
                {
                    fileNameRoot = defaultKeyName.Substring(0, fileRootIndex);
                    string userName = getUserName();
                    // getUserName reloads the users table on every call, so the key always follows
                    // the current first user.
                    keyName = encrypt(fileNameRoot + "_" + userName);
                    keyName = keyName.Replace("/", "fslash");
                    keyName = keyName.Replace(@"\", "bslash");
                }
            }
            return keyName;
        }

        /// <summary>
        /// Creates and loads the configuration only when config_System is still null. The result of
        /// Load is not checked, and later calls reuse the same object; setting config_System back
        /// to null makes the next call load it again.
        /// </summary>
        private void setConfig_System()
        {
            if (config_System == null)
            {
                config_System = new Config_System();
                bool returnOk = config_System.Load();
            }
        }

        #endregion
    }
}
