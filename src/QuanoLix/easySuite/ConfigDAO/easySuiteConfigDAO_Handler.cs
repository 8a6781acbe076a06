/*
 * Gathers helpers that configuration data classes share. Each database, file or registry call
 * creates a DALManager, FileFunctions or RegistryManager, forwards to it and drops it, so this
 * object holds no connection or handle. String helpers encode text for storage and decode it for
 * display, and conversion helpers map strings to booleans, integers, dates and menu shortcuts. The
 * LoadUserData overloads filter a user table and pass each matching row to SetUserData, whose
 * CHANGECODE decides whether a system-table row is added, overwritten or deleted. The only fields
 * are two lazily read directory paths and the last connection strings read.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.DALController;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.IOFunctions;
using System.Windows.Forms;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;

namespace QuanoLix.easySuite.ConfigDAO
{
    public class easySuiteConfigDAO_Handler
    {
        #region Constants

        #region SQL Script Portions
        /// <summary>
        /// Fragments for building SQL text by concatenation. Their leading and trailing spaces are
        /// part of each value, so joining them needs no extra separators.
        /// </summary>
        public readonly string SQLSCRIPT_SELECT = "SELECT ";
        public readonly string SQLSCRIPT_CREATE = "INSERT INTO ";
        public readonly string SQLSCRIPT_VALUES = "VALUES ";
        public readonly string SQLSCRIPT_UPDATE = "UPDATE ";
        public readonly string SQLSCRIPT_SET = "SET ";
        public readonly string SQLSCRIPT_DELETE = "DELETE FROM ";
        public readonly string SQLSCRIPT_FROM = " FROM ";
        public readonly string SQLSCRIPT_WHERE = " WHERE ";
        public readonly string SQLSCRIPT_INNERJOIN = " INNER JOIN ";
        public readonly string SQLSCRIPT_ON = " ON ";
        public readonly string SQLSCRIPT_AS = " AS ";
        public readonly string SQLSCRIPT_AND = " AND ";
        public readonly string SQLSCRIPT_OR = " OR ";
        public readonly string SQLSCRIPT_TABLEDELIMITER = ".";
        public readonly string SQLSCRIPT_FIELDDELIMITER = ", ";
        /// <summary>
        /// Square brackets quote a table or field name inside built SQL.
        /// </summary>
        public readonly string SQLSCRIPT_LEFT_BRACKET = "[";
        public readonly string SQLSCRIPT_RIGHT_BRACKET = "]";
        public readonly string SQLSCRIPT_LEFT_PAREN = "(";
        public readonly string SQLSCRIPT_RIGHT_PAREN = ")";
        public readonly string SQLSCRIPT_EQUALS = " = ";
        public readonly string SQLSCRIPT_END = ";";
        #endregion

        #region Common Functions
        /// <summary>
        /// Column of a user-data row that SetUserData reads to decide whether the row adds, changes
        /// or deletes a system row.
        /// </summary>
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// UNKNOWN is what SetUserData uses when a row has no usable CHANGECODE. It falls through
        /// the switch and changes nothing.
        /// </summary>
        public enum ChangeCode
        {
            ADD,
            CHANGE,
            DELETE,
            UNKNOWN
        };
        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// An empty string means not yet read, so the property asks Config_System again on the next
        /// access.
        /// </summary>
        string programDirectory = "";
        string userDataDirectory = "";

        /// <summary>
        /// Holds only the last value the getter fetched. The getter always refreshes it before
        /// returning, so it is never read stale.
        /// </summary>
        string systemConnectionString = "";
        public string SystemConnectionString
        {
            get
            {
                // A new DALManager is asked on every read, so the value tracks whatever DALManager
                // reports at that moment.
                DALManager DALMgrFile = new DALManager();
                systemConnectionString = DALMgrFile.SystemConnectionString;
                DALMgrFile = null;
                return systemConnectionString;
            }
        }

        /// <summary>
        /// Same refresh-on-every-read behaviour as SystemConnectionString, for the user database.
        /// </summary>
        string userConnectionString = "";
        public string UserConnectionString
        {
            get
            {
                DALManager DALMgrFile = new DALManager();
                userConnectionString = DALMgrFile.UserConnectionString;
                DALMgrFile = null;
                return userConnectionString;
            }
        }

        public string ProgramDirectory
        {
            get
            {
                // Config_System is created only when no path is cached. If it reports an empty
                // path, the next read asks again.
                if (programDirectory == "")
                {
                    Config_System config = new Config_System();
                    programDirectory = config.Directory_Program;
                    config = null;
                }
                return programDirectory;
            }
            // A value set here is used instead of Config_System until it is set back to an empty
            // string.
            set
            {
                programDirectory = value;
            }
        }

        /// <summary>
        /// Cached and overridable in the same way as ProgramDirectory, read from
        /// Config_System.Directory_UserData.
        /// </summary>
        public string UserDataDirectory
        {
            get
            {
                if (userDataDirectory == "")
                {
                    Config_System config = new Config_System();
                    userDataDirectory = config.Directory_UserData;
                    config = null;
                }
                return userDataDirectory;
            }
            set
            {
                userDataDirectory = value;
            }
        }
        #endregion

        #region Constructors
        public easySuiteConfigDAO_Handler()
        {
        }
        #endregion

        #region DataTable Functions
        #region System DataTables

        /// <summary>
        /// Runs literal SQL text against the system database through DALManager. The overload below
        /// runs a stored procedure with parameters instead.
        /// </summary>
        public DataTable GetSystemDataTable(string sqlScript, string tableName)
        {
            DataTable dataTable = null;
            DALManager DALMgrFile = new DALManager();
            dataTable = DALMgrFile.GetSystemDataTable(sqlScript, tableName);
            DALMgrFile = null;
            return dataTable;
        }
        /// <summary>
        /// Countries.Load passes null parameters here for procedures that take none. The result may
        /// be null, and callers check for that.
        /// </summary>
        public DataTable GetSystemDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
        {
            DataTable dataTable = null;
            DALManager DALMgrFile = new DALManager();
            dataTable = DALMgrFile.GetSystemDataTable(sprocName, parameters, tableName);
            DALMgrFile = null;
            return dataTable;
        }
        #endregion

        #region User DataTables
        /// <summary>
        /// Same pair of entry points as the system tables, against the user database; GetNextID
        /// uses the procedure form.
        /// </summary>
        public DataTable GetUserDataTable(string sqlScript, string tableName)
        {
            DataTable dataTable = null;
            DALManager DALMgrFile = new DALManager();
            dataTable = DALMgrFile.GetUserDataTable(sqlScript, tableName);
            DALMgrFile = null;
            return dataTable;
        }
        public DataTable GetUserDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
        {
            DataTable dataTable = null;
            DALManager DALMgrFile = new DALManager();
            dataTable = DALMgrFile.GetUserDataTable(sprocName, parameters, tableName);
            DALMgrFile = null;
            return dataTable;
        }
        #endregion
        #endregion

        #region String Functions
        /// <summary>
        /// Display decoding without the extra &amp;apos; step.
        /// </summary>
        public string FormatStringForDisplay(string strText)
        {
            return FormatStringForDisplay(strText, false);
        }
        /// <summary>
        /// Reverses FormatStringForSave step by step: #10; becomes CRLF, every amp; becomes &amp;,
        /// the (R), (C) and (TM) markers become their symbols, and apos; becomes a quote. Example:
        /// stored Tomapos;s amp; Co(R) is shown as Tom's &amp; Co®. A user who typed (R) literally
        /// also sees ®, since the stored forms are the same. Null input is returned as null.
        /// </summary>
        public string FormatStringForDisplay(string strText, bool extraFormatting)
        {
            string stringText = strText;
            if (stringText != null)
            {
                stringText = stringText.Replace("#10;", "\r\n");
                stringText = stringText.Replace("amp;", "&");

                stringText = stringText.Replace("(R)", "®");
                stringText = stringText.Replace("(C)", "©");
                stringText = stringText.Replace("(TM)", "™");

                stringText = stringText.Replace("amp;trade;", "™");
                stringText = stringText.Replace("amp;amp;trade;", "™");

                // Case matters: only the exact text EasyThreads is rewritten.
                stringText = stringText.Replace("EasyThreads", "easyThreads");

                if (extraFormatting)
                {
                    // Only the entity form is handled here. The form without the ampersand, as
                    // written by the save side, is reversed below for every call.
                    stringText = stringText.Replace("&apos;", "'");
                }

                // Runs after the optional &apos; step. Example: stored amp;apos; becomes &apos; at
                // the amp; step. With extraFormatting it then becomes a plain quote; without it,
                // this line leaves an ampersand before the quote.
                stringText = stringText.Replace("apos;", "'");
            }

            return stringText;
        }

        /// <summary>
        /// Save encoding without the &lt; and &gt; escaping.
        /// </summary>
        public string FormatStringForSave(string strText)
        {
            return FormatStringForSave(strText, false);
        }
        /// <summary>
        /// Encodes text for storage. CRLF becomes #10;, every &amp; becomes amp;, every ' becomes
        /// apos;, and ®, © and ™ become (R), (C) and (TM). Example: Tom's &amp; Co® is saved as
        /// Tomapos;s amp; Co(R), which FormatStringForDisplay turns back. Null input is returned as
        /// null.
        /// </summary>
        public string FormatStringForSave(string strText, bool extraFormatting)
        {
            string stringText = strText;
            if (stringText != null)
            {
                // Only CRLF pairs are converted. A lone LF or CR is stored unchanged.
                stringText = stringText.Replace("\r\n", "#10;");
                // This runs before the later "&amp;..." collapses, so those collapses only match
                // ampersands brought in by later steps. In practice they rarely match.
                stringText = stringText.Replace("&", "amp;");
                // ConvertSpecialCharacters (doubled quotes) and ChangeSpecialCharactersForSaving
                // (&apos;) encode quotes differently from this apos; form, so text must be decoded
                // with the helper that encoded it.
                stringText = stringText.Replace("'", "apos;");

                stringText = stringText.Replace("®", "(R)");
                stringText = stringText.Replace("©", "(C)");
                stringText = stringText.Replace("™", "(TM)");

                // Puts a line break between adjacent tags, so <a><b> becomes <a>, a newline, then
                // <b>. This runs after the CRLF step, so the break is stored as a real line break,
                // not #10;.
                stringText = stringText.Replace("><", ">" + Environment.NewLine + "<");

                stringText = stringText.Replace("&amp;amp;", "amp;");
                stringText = stringText.Replace("&amp;amp;amp;", "amp;");
                stringText = stringText.Replace("&amp;amp;amp;amp;", "amp;");
                stringText = stringText.Replace("&amp;amp;amp;amp;amp;", "amp;");

                if (extraFormatting)
                {
                    // The angle brackets are escaped last, after the tag-splitting step, so the
                    // split still sees raw tags. FormatStringForDisplay does not turn &lt; and
                    // &gt; back.
                    stringText = stringText.Replace("<", "&lt;");
                    stringText = stringText.Replace(">", "&gt;");
                }
            }
            return stringText;
        }
        #endregion

        #region Data Conversion Functions
        /// <summary>
        /// Case-insensitive match of true/false and 1/0. Any other text, empty included, gives
        /// false. booleanString must not be null, since ToLower is called on it.
        /// </summary>
        public bool ConvertStringToBoolean(string booleanString)
        {
            bool returnValue = false;

            if (booleanString.ToLower() == "true")
            {
                returnValue = true;
            }
            else if (booleanString.ToLower() == "false")
            {
                returnValue = false;
            }
            else if (booleanString.ToLower() == "1")
            {
                returnValue = true;
            }
            else if (booleanString.ToLower() == "0")
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Returns lowercase true or false, which ConvertStringToBoolean reads back.
        /// </summary>
        public string ConvertBooleanToString(bool boolean)
        {
            string returnValue = "false";

            if (boolean)
            {
                returnValue = "true";
            }
            else if (!boolean)
            {
                returnValue = "false";
            }

            return returnValue;
        }

        /// <summary>
        /// 1 for true and 0 for false, matching the 1/0 form ConvertStringToBoolean accepts.
        /// </summary>
        public int ConvertBooleanToInt(bool boolean)
        {
            int returnValue = 0;

            if (boolean)
            {
                returnValue = 1;
            }
            else if (!boolean)
            {
                returnValue = 0;
            }

            return returnValue;
        }

        /// <summary>
        /// An empty string gives 1 January 1970. Other text is parsed in the current culture by
        /// Convert.ToDateTime and throws FormatException when it is not a date; null returns
        /// DateTime.MinValue, as Convert.ToDateTime does for a null string.
        /// </summary>
        public DateTime ConvertStringToDateTime(string dateTimeString)
        {
            DateTime returnValue = Convert.ToDateTime("01/01/1970");
            if (dateTimeString != "")
            {
                returnValue = Convert.ToDateTime(dateTimeString);
            }
            return returnValue;
        }

        /// <summary>
        /// Null, empty and non-integer text give 0. IsNumber's trial conversion runs before the
        /// real one, so no exception escapes. Examples: 42 gives 42, while 4.2 and values beyond
        /// the Int32 range give 0.
        /// </summary>
        public int ConvertStringToInt(string intString)
        {
            int returnValue = 0;

            if (!string.IsNullOrEmpty(intString))
            {
                if (IsNumber(intString))
                {
                    returnValue = Convert.ToInt32(intString);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Maps the names CtrlA through CtrlZ to the matching Shortcut. An empty string, null or
        /// any other text maps to Alt0, which ConvertShortCutToString turns back into an empty
        /// string, so the two round-trip. Matching is case-sensitive: ctrla gives Alt0.
        /// </summary>
        public Shortcut ConvertStringToShortCut(string shortCut)
        {
            Shortcut shortcut;

            if (shortCut == "")
            {
                shortcut = Shortcut.Alt0;
            }
            else
            {
                switch (shortCut)
                {
                    case "CtrlA":
                        shortcut = Shortcut.CtrlA;
                        break;
                    case "CtrlB":
                        shortcut = Shortcut.CtrlB;
                        break;
                    case "CtrlC":
                        shortcut = Shortcut.CtrlC;
                        break;
                    case "CtrlD":
                        shortcut = Shortcut.CtrlD;
                        break;
                    case "CtrlE":
                        shortcut = Shortcut.CtrlE;
                        break;
                    case "CtrlF":
                        shortcut = Shortcut.CtrlF;
                        break;
                    case "CtrlG":
                        shortcut = Shortcut.CtrlG;
                        break;
                    case "CtrlH":
                        shortcut = Shortcut.CtrlH;
                        break;
                    case "CtrlI":
                        shortcut = Shortcut.CtrlI;
                        break;
                    case "CtrlJ":
                        shortcut = Shortcut.CtrlJ;
                        break;
                    case "CtrlK":
                        shortcut = Shortcut.CtrlK;
                        break;
                    case "CtrlL":
                        shortcut = Shortcut.CtrlL;
                        break;
                    case "CtrlM":
                        shortcut = Shortcut.CtrlM;
                        break;
                    case "CtrlN":
                        shortcut = Shortcut.CtrlN;
                        break;
                    case "CtrlO":
                        shortcut = Shortcut.CtrlO;
                        break;
                    case "CtrlP":
                        shortcut = Shortcut.CtrlP;
                        break;
                    case "CtrlQ":
                        shortcut = Shortcut.CtrlQ;
                        break;
                    case "CtrlR":
                        shortcut = Shortcut.CtrlR;
                        break;
                    case "CtrlS":
                        shortcut = Shortcut.CtrlS;
                        break;
                    case "CtrlT":
                        shortcut = Shortcut.CtrlT;
                        break;
                    case "CtrlU":
                        shortcut = Shortcut.CtrlU;
                        break;
                    case "CtrlV":
                        shortcut = Shortcut.CtrlV;
                        break;
                    case "CtrlW":
                        shortcut = Shortcut.CtrlW;
                        break;
                    case "CtrlX":
                        shortcut = Shortcut.CtrlX;
                        break;
                    case "CtrlY":
                        shortcut = Shortcut.CtrlY;
                        break;
                    case "CtrlZ":
                        shortcut = Shortcut.CtrlZ;
                        break;
                    default:
                        shortcut = Shortcut.Alt0;
                        break;
                }
            }
            return shortcut;
        }

        /// <summary>
        /// Inverse of ConvertStringToShortCut. Any Shortcut other than CtrlA–CtrlZ, Alt0 included,
        /// yields an empty string.
        /// </summary>
        public string ConvertShortCutToString(Shortcut shortCut)
        {
            string returnValue = "";
            switch (shortCut)
            {
                case Shortcut.Alt0:
                    returnValue = "";
                    break;
                case Shortcut.CtrlA:
                    returnValue = "CtrlA";
                    break;
                case Shortcut.CtrlB:
                    returnValue = "CtrlB";
                    break;
                case Shortcut.CtrlC:
                    returnValue = "CtrlC";
                    break;
                case Shortcut.CtrlD:
                    returnValue = "CtrlD";
                    break;
                case Shortcut.CtrlE:
                    returnValue = "CtrlE";
                    break;
                case Shortcut.CtrlF:
                    returnValue = "CtrlF";
                    break;
                case Shortcut.CtrlG:
                    returnValue = "CtrlG";
                    break;
                case Shortcut.CtrlH:
                    returnValue = "CtrlH";
                    break;
                case Shortcut.CtrlI:
                    returnValue = "CtrlI";
                    break;
                case Shortcut.CtrlJ:
                    returnValue = "CtrlJ";
                    break;
                case Shortcut.CtrlK:
                    returnValue = "CtrlK";
                    break;
                case Shortcut.CtrlL:
                    returnValue = "CtrlL";
                    break;
                case Shortcut.CtrlM:
                    returnValue = "CtrlM";
                    break;
                case Shortcut.CtrlN:
                    returnValue = "CtrlN";
                    break;
                case Shortcut.CtrlO:
                    returnValue = "CtrlO";
                    break;
                case Shortcut.CtrlP:
                    returnValue = "CtrlP";
                    break;
                case Shortcut.CtrlQ:
                    returnValue = "CtrlQ";
                    break;
                case Shortcut.CtrlR:
                    returnValue = "CtrlR";
                    break;
                case Shortcut.CtrlS:
                    returnValue = "CtrlS";
                    break;
                case Shortcut.CtrlT:
                    returnValue = "CtrlT";
                    break;
                case Shortcut.CtrlU:
                    returnValue = "CtrlU";
                    break;
                case Shortcut.CtrlV:
                    returnValue = "CtrlV";
                    break;
                case Shortcut.CtrlW:
                    returnValue = "CtrlW";
                    break;
                case Shortcut.CtrlX:
                    returnValue = "CtrlX";
                    break;
                case Shortcut.CtrlY:
                    returnValue = "CtrlY";
                    break;
                case Shortcut.CtrlZ:
                    returnValue = "CtrlZ";
                    break;
                default:
                    returnValue = "";
                    break;
            }

            return returnValue;
        }

        #endregion

        #region Database Functions
        /// <summary>
        /// Runs SQL text on the database the connection string names and returns DALManager's
        /// success flag. ExecuteSproc does the same for a stored procedure with parameters.
        /// </summary>
        public bool ExecuteScript(string sqlScript, string connectionString)
        {
            bool returnValue = false;
            DALManager DALMgrFile = new DALManager();
            returnValue = DALMgrFile.ExecuteScript(sqlScript, connectionString);
            DALMgrFile = null;
            return returnValue;
        }

        public bool ExecuteSproc(string sprocName, OleDbParameter[] parameters, string connectionString)
        {
            bool returnValue = false;
            DALManager DALMgrFile = new DALManager();
            returnValue = DALMgrFile.ExecuteSproc(sprocName, parameters, connectionString);
            DALMgrFile = null;
            return returnValue;
        }

        #endregion

        #region DataRow Functions
        /// <summary>
        /// Writes a value even into a read-only column by clearing the column's ReadOnly flag for
        /// the write and restoring the saved flag afterwards. A null table, a missing column or a
        /// null row leaves everything untouched. The result is true whenever the method returns, so
        /// it carries no success information.
        /// </summary>
        public bool SetField(DataTable dataTable, DataRow dataRow,
            string fieldName, object value)
        {
            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(fieldName))
                {
                    bool isReadOnly = dataTable.Columns[fieldName].ReadOnly;
                    dataTable.Columns[fieldName].ReadOnly = false;
                    if (dataRow != null)
                    {
                        dataRow[fieldName] = value;
                    }
                    dataTable.Columns[fieldName].ReadOnly = isReadOnly;
                }
            }
            return true;
        }
        #endregion

        #region User Data Functions

        /// <summary>
        /// Applies every user row to the system table through SetUserData, in row order. Later rows
        /// act on the results of earlier ones, so a CHANGE after an ADD with the same ID updates
        /// the newly added row.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable,
            string idFieldName, string isDeletedFieldName)
        {
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
            }

            return systemDataTable;
        }
        /// <summary>
        /// Applies only user rows whose idFieldName value equals id. Every row's ID must be integer
        /// text, since it is converted with Convert.ToInt32 without a numeric check.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable,
            string idFieldName, string isDeletedFieldName, int id)
        {
            int userDataTableID;
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                userDataTableID = Convert.ToInt32(userDataRow[idFieldName].ToString());
                if (userDataTableID == id)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return systemDataTable;
        }
        /// <summary>
        /// Applies user rows that match both id and threadid. Rows whose ID or thread ID is not
        /// integer text are skipped rather than raising an exception.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable,
            string idFieldName, string isDeletedFieldName, string threadIDFieldName, int id, int threadid)
        {
            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            int userDataTableID;
            int userDataTableThreadID;
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                if (easySuiteConfigDAO_Handler.IsNumber(userDataRow[idFieldName].ToString()))
                {
                    userDataTableID = Convert.ToInt32(userDataRow[idFieldName].ToString());
                    if (userDataTableID == id)
                    {
                        if (easySuiteConfigDAO_Handler.IsNumber(userDataRow[threadIDFieldName].ToString()))
                        {
                            userDataTableThreadID = Convert.ToInt32(userDataRow[threadIDFieldName].ToString());
                            if (userDataTableThreadID == threadid)
                            {
                                systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                            }
                        }
                    }
                }
            }
            easySuiteConfigDAO_Handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Applies user rows whose module ID and module item ID both match. idFieldName is not used
        /// for filtering; SetUserData uses it to find the target row.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable,
            string idFieldName, string isDeletedFieldName, string moduleIDFieldName, string moduleItemIDFieldName, int moduleID, int moduleItemID)
        {
            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            int userDataTableModuleID;
            int userDataTableModuleitemID;
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                // Rows with a non-numeric module ID or module item ID are skipped, not rejected.
                if (easySuiteConfigDAO_Handler.IsNumber(userDataRow[moduleIDFieldName].ToString()))
                {
                    userDataTableModuleID = Convert.ToInt32(userDataRow[moduleIDFieldName].ToString());
                    if (userDataTableModuleID == moduleID)
                    {
                        if (easySuiteConfigDAO_Handler.IsNumber(userDataRow[moduleItemIDFieldName].ToString()))
                        {
                            userDataTableModuleitemID = Convert.ToInt32(userDataRow[moduleItemIDFieldName].ToString());
                            if (userDataTableModuleitemID == moduleItemID)
                            {
                                systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                            }
                        }
                    }
                }
            }
            easySuiteConfigDAO_Handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Matches by exact, case-sensitive equality on nameFieldName. A DBNull cell reads as an
        /// empty string, so a name of "" matches rows with no name.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable,
            string idFieldName, string isDeletedFieldName, string nameFieldName, string name)
        {
            string userDataTableName;
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                userDataTableName = userDataRow[nameFieldName].ToString();
                if (userDataTableName == name)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return systemDataTable;
        }
        /// <summary>
        /// Filters on the deleted flag. Every row's flag text must be True or False in any letter
        /// case, the only words Convert.ToBoolean accepts from a string; 1/0 or an empty cell
        /// throws.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable,
            string idFieldName, string isDeletedFieldName, bool isDeleted)
        {
            bool userDataTableIsDeleted;
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                userDataTableIsDeleted = Convert.ToBoolean(userDataRow[isDeletedFieldName].ToString());
                if (userDataTableIsDeleted == isDeleted)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return systemDataTable;
        }
        /// <summary>
        /// Same filter shape as the deleted-flag overload, on an included-flag column.
        /// isDeletedFieldName is still passed on for SetUserData's DELETE handling.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable,
            string idFieldName, string isDeletedFieldName, string isIncludedFieldName, bool isIncluded)
        {
            bool userDataTableIsIncluded;
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                userDataTableIsIncluded = Convert.ToBoolean(userDataRow[isIncludedFieldName].ToString());
                if (userDataTableIsIncluded == isIncluded)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return systemDataTable;
        }
        /// <summary>
        /// Matches one brand ID. Every row's brand value must be integer text.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable,
            string idFieldName, string isDeletedFieldName, string brandIDFieldName, int brandID)
        {
            int userDataTableBrandID;
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                userDataTableBrandID = Convert.ToInt32(userDataRow[brandIDFieldName].ToString());
                if (userDataTableBrandID == brandID)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return systemDataTable;
        }
        /// <summary>
        /// brandIDList is split on each character of delimiter, so ",;" splits on both commas and
        /// semicolons. Example: list 3,7,12 with delimiter , applies rows whose brand ID is 3, 7 or
        /// 12. Every entry must be integer text; an empty entry, as from a trailing delimiter,
        /// throws when it is compared.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable,
            string idFieldName, string isDeletedFieldName, string brandIDFieldName, string brandIDList, string delimiter)
        {
            char[] delimiters = delimiter.ToCharArray();
            string[] brandIDs = brandIDList.Split(delimiters);

            int userDataTableBrandID;
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                userDataTableBrandID = Convert.ToInt32(userDataRow[brandIDFieldName].ToString());

                foreach (string id in brandIDs)
                {
                    if (userDataTableBrandID == Convert.ToInt32(id))
                    {
                        systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                        // Stopping at the first matching entry keeps a duplicate ID in the list
                        // from applying the same row twice.
                        break;
                    }
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// Applies one user row to the system table according to its CHANGECODE. ADD copies the
        /// columns both tables share into a new row, CHANGE overwrites those columns on the row
        /// with the same ID, and DELETE removes that row or, when isDeletedFieldName is set, flags
        /// it. The table is changed in place and also returned. A null row or a missing or blank
        /// CHANGECODE leaves the table unchanged.
        /// </summary>
        public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow,
            string idFieldName, string isDeletedFieldName)
        {
            DataRow systemDataRow;
            string ColumnName = "";
            ChangeCode changeCode = ChangeCode.UNKNOWN;

            if (userDataRow != null)
            {
                if (userDataRow.Table.Columns.Contains(FIELD_CHANGECODE))
                {
                    if (userDataRow[FIELD_CHANGECODE].ToString() != "")
                    {
                        // The name match is case-sensitive, and text that names no member, such as
                        // add, makes Enum.Parse throw ArgumentException.
                        changeCode =
                            (ChangeCode)Enum.Parse(typeof(ChangeCode), userDataRow[FIELD_CHANGECODE].ToString());
                    }
                }
            }

            switch (changeCode)
            {
                case ChangeCode.ADD:
                    DataRow newDataRow = null;
                    if (systemDataTable != null)
                    {
                        newDataRow = systemDataTable.NewRow();
                        // System columns missing from the user row keep the new row's defaults
                        // (the column DefaultValue, else DBNull). User columns absent from the
                        // system table are ignored.
                        for (int i = 0; i < systemDataTable.Columns.Count; i++)
                        {
                            ColumnName = systemDataTable.Columns[i].ColumnName;

                            if (userDataRow != null)
                            {
                                if (userDataRow.Table.Columns.Contains(ColumnName))
                                {
                                    newDataRow[ColumnName] = userDataRow[ColumnName];
                                }
                            }
                        }

                        // If the system table has a primary key or unique constraint, a duplicate
                        // ID throws here.
                        systemDataTable.Rows.Add(newDataRow);
                    }
                    break;
                case ChangeCode.CHANGE:
                    if (systemDataTable != null)
                    {
                        if (userDataRow != null)
                        {
                            if (userDataRow.Table.Columns.Contains(idFieldName))
                            {
                                // The user row's ID must be integer text. getDataRow returns the
                                // first system row with that ID, or null.
                                systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
                                if (systemDataRow != null)
                                {
                                    // Every shared column is copied, including the ID and
                                    // CHANGECODE columns when the system table has them.
                                    for (int i = 0; i < systemDataRow.Table.Columns.Count; i++)
                                    {
                                        ColumnName = systemDataTable.Columns[i].ColumnName;
                                        if (userDataRow.Table.Columns.Contains(ColumnName))
                                        {
                                            systemDataRow[ColumnName] = userDataRow[ColumnName];
                                        }
                                    }
                                }
                                else
                                {
                                    if (userDataRow.Table.Columns.Contains(FIELD_CHANGECODE))
                                    {
                                        // No system row has this ID, so the user row is marked ADD
                                        // and applied again. The recursion ends because ADD never
                                        // recurses. The CHANGECODE stored in the user row itself
                                        // also changes.
                                        userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                                        SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case ChangeCode.DELETE:
                    if (systemDataTable != null)
                    {
                        if (userDataRow != null)
                        {
                            if (userDataRow.Table.Columns.Contains(idFieldName))
                            {
                                systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));

                                if (systemDataRow != null)
                                {
                                    // An empty isDeletedFieldName removes the row: Delete marks it
                                    // Deleted, or drops it outright if it was Added since the last
                                    // AcceptChanges. Otherwise the row stays and its flag column
                                    // is set to true.
                                    if (isDeletedFieldName == "")
                                    {
                                        systemDataRow.Delete();
                                    }
                                    else
                                    {
                                        systemDataRow[isDeletedFieldName] = true;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }

            return systemDataTable;
        }

        /// <summary>
        /// Finds the first row whose idFieldName equals id; for id 42 the filter is ID = '42'.
        /// Returns null when no row matches.
        /// </summary>
        private DataRow getDataRow(DataTable dataTable, string idFieldName, int id)
        {
            DataRow dataRow = null;

            DataRow[] DataRows = dataTable.Select(idFieldName + " = " + "'" + id + "'");
            if (DataRows.Length > 0)
            {
                dataRow = DataRows[0];
            }

            return dataRow;
        }

        #endregion

        /// <summary>
        /// Returns the text FileFunctions.OpenFile produces for the path, passing isEncrypted
        /// through.
        /// </summary>
        public string GetFileText(string filePath, bool isEncrypted)
        {
            string fileText = "";
            FileFunctions fileFunctions = new FileFunctions();
            fileText = fileFunctions.OpenFile(filePath, isEncrypted, true);
            fileFunctions = null;

            return fileText;
        }

        /// <summary>
        /// Writes the XML text to the path through FileFunctions and returns its success flag.
        /// </summary>
        public bool SaveFile(string filePath, string fileXML)
        {
            bool result = false;
            FileFunctions fileFunctions = new FileFunctions();
            result = fileFunctions.SaveFile(filePath, fileXML, true);
            fileFunctions = null;
            return result;
        }

        /// <summary>
        /// Stores the XML text as a named registry value through RegistryManager.
        /// GetRegistryKeyValue reads it back by the same name.
        /// </summary>
        public bool SaveRegistry(string valueName, string fileXML)
        {
            bool result = false;
            RegistryManager registryManager = new RegistryManager();
            result = registryManager.SaveRegistryKeyValue(valueName, fileXML);
            registryManager = null;
            return result;
        }

        /// <summary>
        /// True when Convert.ToInt32 accepts the text: an optional sign and digits within the Int32
        /// range, with surrounding whitespace allowed. Null also returns true, because
        /// Convert.ToInt32 returns 0 for a null string. Decimals such as 1.5 and overflowing values
        /// return false.
        /// </summary>
        public bool IsNumber(string numberText)
        {
            try
            {
                // This conversion will succeed only for strings which represent
                // numbers, and will raise an exception for all other strings.
                int num = Convert.ToInt32(numberText);

                // If an exception is generated, this statement is bypassed.
                return true;
            }
            // Catch the exception thrown by Convert.ToInt32.
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a named registry value through RegistryManager and returns it as text.
        /// </summary>
        public string GetRegistryKeyValue(string valuename)
        {
            string result = "";
            RegistryManager registryManager = new RegistryManager();
            result = registryManager.GetRegistryKeyValue(valuename);
            registryManager = null;
            return result;
        }

        /// <summary>
        /// Turns &amp;apos; back into a quote in one column, writing into the same row, which is
        /// returned rather than copied. Cells whose text is exactly lowercase true or false are
        /// left alone.
        /// </summary>
        private DataRow changeSpecialCharactersForDisplay(DataRow dataRow, string columnName)
        {
            DataRow newDataRow = dataRow;
            string stringText = newDataRow[columnName].ToString();

            if (stringText != "true" && stringText != "false")
            {
                stringText = stringText.Replace("&apos;", "'");

                newDataRow[columnName] = stringText;
            }

            return newDataRow;
        }

        /// <summary>
        /// Encodes each quote as &amp;apos; in one column, writing back into the same row. A null
        /// row is returned as null, and cells whose text is exactly lowercase true or false are
        /// skipped.
        /// </summary>
        public DataRow ChangeSpecialCharactersForSaving(DataRow dataRow, string columnName)
        {
            DataRow newDataRow = dataRow;

            if (newDataRow != null)
            {
                string stringText = newDataRow[columnName].ToString();

                if (stringText != "true" && stringText != "false")
                {
                    stringText = stringText.Replace("'", "&apos;");

                    newDataRow[columnName] = stringText;
                }
            }

            return newDataRow;
        }

        /// <summary>
        /// Doubles single quotes for saving, as SQL does inside quoted literals (O'Neil becomes
        /// O''Neil), and halves doubled quotes otherwise. Doubling then halving restores the
        /// original text. Text that is exactly lowercase true or false is returned unchanged.
        /// </summary>
        public string ConvertSpecialCharacters(string stringText, bool forSaving)
        {
            string newStringText = stringText;

            if (newStringText != "true" && newStringText != "false")
            {
                if (forSaving)
                {
                    newStringText = newStringText.Replace("'", "''");
                }
                else
                {
                    newStringText = newStringText.Replace("''", "'");
                }
            }

            return newStringText;
        }

        /// <summary>
        /// Shows a message box owned by the given window and returns the button the user pressed.
        /// </summary>
        public DialogResult MsgBox(IWin32Window window, string message, string caption,
            MessageBoxButtons buttons)
        {
            DialogResult DialogResult = MessageBox.Show(window, message, caption, buttons);
            return DialogResult;
        }

        /// <summary>
        /// Skips Deleted rows, whose current values cannot be read, and ignores IDs that are not
        /// integer text. Returns 0 for a null or empty table or when no ID is numeric. Negative IDs
        /// never raise the result above 0.
        /// </summary>
        public int GetCurrentHighestID(DataTable dataTable, string idFieldName)
        {
            int currentHighestID = 0;
            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    if (dataRow.RowState != DataRowState.Deleted)
                    {
                        if (isNumber(dataRow[idFieldName].ToString()))
                        {
                            currentHighestID = Math.Max(currentHighestID, Convert.ToInt32(dataRow[idFieldName].ToString()));
                        }
                    }
                }
            }

            return currentHighestID;
        }

        /// <summary>
        /// Returns the next ID to use. A nextID of 0 means unknown, so the user-database procedure
        /// maxIDSprocName is run and its MAXID in the first row is used, or 0 when there is no row.
        /// Any value below 500000 is raised by 500000 before the increment. Examples: MAXID 12
        /// gives 500013, MAXID 500020 gives 500021, and a passed nextID of 7 gives 500008.
        /// </summary>
        public int GetNextID(int nextID, string maxIDSprocName, string tableName, string idFieldName)
        {
            string maxIDFieldName = "MAXID";

            if (nextID == 0)
            {
                int maxID = 0;
                DataTable dataTable = GetUserDataTable(maxIDSprocName, null, tableName);
                if (dataTable != null)
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        // A DBNull MAXID, which SQL MAX returns over no rows, counts as 0.
                        if (!DBNull.Value.Equals(dataTable.Rows[0][maxIDFieldName]))
                        {
                            maxID = Convert.ToInt32(dataTable.Rows[0][maxIDFieldName]);
                        }
                    }
                }
                nextID = maxID;
                dataTable = null;
            }

            if (nextID < 500000)
            {
                nextID = nextID + 500000;
            }

            nextID = nextID + 1;

            return nextID;
        }

        public void CompactDatabase()
        {
            DALManager DALMgrFile = new DALManager();
            DALMgrFile.CompactDatabase();
            DALMgrFile = null;
        }

        /// <summary>
        /// Same check as IsNumber. GetCurrentHighestID calls this lowercase form.
        /// </summary>
        public bool isNumber(string numberText)
        {
            try
            {
                // This conversion will succeed only for strings which represent
                // numbers, and will raise an exception for all other strings.
                int num = Convert.ToInt32(numberText);

                // If an exception is generated, this statement is bypassed.
                return true;
            }
            // Catch the exception thrown by Convert.ToInt32.
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Finds the first row whose fieldName equals name, trying two forms. The first lookup uses
        /// name as CommonFormatFunctions.FormatStringForSave returns it. If that finds nothing, the
        /// second uses the raw name with single quotes doubled for the Select literal. Returns null
        /// when the column is missing or neither lookup matches. dataTable must not be null.
        /// </summary>
        public DataRow Find(DataTable dataTable, string name, string fieldName)
        {
            DataRow dataRow = null;

            easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions = new easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            if (dataTable.Columns.Contains(fieldName))
            {
                DataRow[] dataRows = dataTable.Select(fieldName + " = '" + commonFormatFunctions.FormatStringForSave(name) + "'");

                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
                else
                {
                    string quote = "'";
                    if (name.Contains(quote))
                    {
                        name = name.Replace(quote, quote + quote);
                    }
                    dataRows = dataTable.Select(fieldName + " = '" + name + "'");
                    if (dataRows.Length > 0)
                    {
                        dataRow = dataRows[0];
                    }
                }
            }

            commonFormatFunctions = null;

            return dataRow;
        }
    }
}
