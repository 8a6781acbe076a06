/*
 * Gives the rest of the program one object for working with two Access databases, a system one and
 * a user one. SetPassword decodes a registry value into the database password, and each connection
 * string is rebuilt on every read. Script reads go through GetDataTable, and commands go through
 * the Execute methods or SaveTable. User change rows are merged into system tables by
 * LoadUserData, which filters rows and hands each to SetUserData, which finds targets with
 * getDataRow. The SetForeignKeys methods add lookup tables, relations and expression columns to a
 * DataSet, and the remaining methods convert or encode text.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Data.SqlTypes;
using System.Text.RegularExpressions;
using QuanoLix.easySuite.DALController;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using Microsoft.Win32;

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// 	easySuite DAO for update functions
    /// </summary>
    public class easySuiteUpdateDAO_Handler
    {
        /// <summary>
        /// SetUserData reads these names from the CHANGECODE column with Enum.Parse, so the column
        /// must hold these exact upper-case names or their numeric values.
        /// </summary>
        public enum ChangeCode
        {
            /// <summary>
            /// Builds a new system row from the columns both tables share.
            /// </summary>
            ADD,
            /// <summary>
            /// Overwrites the shared columns of the system row with the same id, or becomes an ADD
            /// when no such row exists.
            /// </summary>
            CHANGE,
            /// <summary>
            /// Removes the system row with the same id, or sets its deleted flag.
            /// </summary>
            DELETE,
            /// <summary>
            /// An empty change code also becomes UNKNOWN, and SetUserData leaves the system table
            /// untouched for it.
            /// </summary>
            UNKNOWN
        }

        // file name for the access databases
        private static readonly string SYSTEM_DATABASE_FILENAME = "EOSSystem.accdb";
        /// <summary>
        /// The file names are appended straight after the Config_System directory values with no
        /// separator added, so those directory values must end with a path separator.
        /// </summary>
        private static readonly string USER_DATABASE_FILENAME = "EOSUser.accdb";
        // file name for the user security group for the access databases
        private static readonly string USER_SYSTEM_DATABASE_FILENAME = "EOS.mdw";

        /// <summary>
        /// Name of the registry value that getKey reads; Decrypt turns its stored text into the
        /// database password.
        /// </summary>
        private static readonly string SUBKEY_VALUE_AUTHORIZATIONKEY = "tgbtg";

        /// <summary>
        /// Name of this module (for error reporting).
        /// </summary>
        private const string MODULENAME = "easySuiteUpdateDAO_Handler.cs";

        /*
         * SQL Script Strings
         */
        public readonly string SQLSCRIPT_SELECT = "SELECT ";
        /// <summary>
        /// Fragments that join clauses carry their own spaces, so plain concatenation gives valid
        /// text: SQLSCRIPT_SELECT + "*" + SQLSCRIPT_FROM + "T" yields "SELECT * FROM T".
        /// </summary>
        public readonly string SQLSCRIPT_CREATE = "INSERT INTO ";
        public readonly string SQLSCRIPT_VALUES = "VALUES ";
        public readonly string SQLSCRIPT_UPDATE = "UPDATE ";
        public readonly string SQLSCRIPT_SET = "SET ";
        public readonly string SQLSCRIPT_DELETE = "DELETE FROM ";
        public readonly string SQLSCRIPT_FROM = " FROM ";
        public readonly string SQLSCRIPT_WHERE = " WHERE ";
        public readonly string SQLSCRIPT_INNERJOIN = " INNER JOIN ";
        public readonly string SQLSCRIPT_IN = " IN ";
        public readonly string SQLSCRIPT_ON = " ON ";
        public readonly string SQLSCRIPT_AS = " AS ";
        public readonly string SQLSCRIPT_AND = " AND ";
        public readonly string SQLSCRIPT_OR = " OR ";
        /// <summary>
        /// For example, "T" + SQLSCRIPT_TABLEDELIMITER + "F" gives "T.F", and "A" +
        /// SQLSCRIPT_FIELDDELIMITER + "B" gives "A, B".
        /// </summary>
        public readonly string SQLSCRIPT_TABLEDELIMITER = ".";
        public readonly string SQLSCRIPT_FIELDDELIMITER = ", ";
        /// <summary>
        /// The brackets quote names that contain spaces or reserved words, e.g. "[" + "Order Date"
        /// + "]" gives "[Order Date]".
        /// </summary>
        public readonly string SQLSCRIPT_LEFT_BRACKET = "[";
        public readonly string SQLSCRIPT_RIGHT_BRACKET = "]";
        /// <summary>
        /// SQLSCRIPT_LEFT_PARENTHESIS and SQLSCRIPT_LEFT_PAREN hold the same text, as do the two
        /// right forms, so either pair builds the same script.
        /// </summary>
        public readonly string SQLSCRIPT_LEFT_PARENTHESIS = "(";
        public readonly string SQLSCRIPT_RIGHT_PARENTHESIS = ")";
        public readonly string SQLSCRIPT_LEFT_PAREN = "(";
        public readonly string SQLSCRIPT_RIGHT_PAREN = ")";
        /// <summary>
        /// The comparison operators are padded with spaces, so "ID" + SQLSCRIPT_EQUALS + "5" gives
        /// "ID = 5" with no extra spacing needed.
        /// </summary>
        public readonly string SQLSCRIPT_LESSTHANOREQUALTO = " <= ";
        public readonly string SQLSCRIPT_GREATERTHANOREQUALTO = " >= ";
        public readonly string SQLSCRIPT_EQUALS = " = ";
        public readonly string SQLSCRIPT_ISNOTEQUALTO = " <> ";
        /// <summary>
        /// Ends a statement when scripts are assembled from these fragments.
        /// </summary>
        public readonly string SQLSCRIPT_END = ";";

        /*
         * FIELD Strings
         */
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// An empty string means the directory has not been read yet; the ProgramDirectory and
        /// UserDataDirectory getters fill these fields on first use.
        /// </summary>
        private string strProgramDirectory = "";
        private string strUserDataDirectory = "";
        /// <summary>
        /// Each connection string property getter overwrites these fields; nothing else in this
        /// class reads them back.
        /// </summary>
        private string systemConnectionString = "";
        private string userConnectionString = "";
        /// <summary>
        /// An empty password leaves every password and workgroup option out of both connection
        /// strings; SetPassword or the DataBasePassword setter fills it.
        /// </summary>
        private string dataBasePassword = "";

        /// <summary>
        /// Constructor for Access to the easySuite Update Data Access Object class.
        /// </summary>
        public easySuiteUpdateDAO_Handler()
        {
            // Reading the password here means the first connection string built by this instance
            // already carries it.
            SetPassword();
        }

        /// <summary>
        /// Returns the full connection string for the system database.
        /// </summary>
        public string SystemConnectionString
        {
            get
            {
                // The string is rebuilt from a new Config_System on every read, so directory
                // changes show up on the next read; the ProgramDirectory property and its setter
                // play no part here.
                OleDbConnectionStringBuilder oleDbConnectionStringBuilder = new OleDbConnectionStringBuilder();
                Config_System configSystem = new Config_System();

                oleDbConnectionStringBuilder.Provider = "Microsoft.ACE.OLEDB.12.0";
                // For example, with Directory_Program "C:\App\" and Directory_Data "Data\", the
                // source becomes "C:\App\Data\EOSSystem.accdb".
                oleDbConnectionStringBuilder.DataSource = configSystem.Directory_Program + configSystem.Directory_Data + SYSTEM_DATABASE_FILENAME;
                // check if a password should be used
                if (dataBasePassword != "")
                {
                    // With a password, the database is opened as the Admin account, with the
                    // workgroup file taken from the program's data folder.
                    oleDbConnectionStringBuilder["User Id"] = "Admin";
                    oleDbConnectionStringBuilder["Jet OLEDB:Database Password"] = dataBasePassword;
                    oleDbConnectionStringBuilder["Jet OLEDB:System Database"] = configSystem.Directory_Program + configSystem.Directory_Data + USER_SYSTEM_DATABASE_FILENAME;
                    oleDbConnectionStringBuilder["Jet OLEDB:Encrypt Database"] = "True";
                    // With Persist Security Info off, the password is dropped from the
                    // ConnectionString of an opened connection; only the system string sets this
                    // option.
                    oleDbConnectionStringBuilder["Persist Security Info"] = "False";
                }
                systemConnectionString = oleDbConnectionStringBuilder.ConnectionString;
                oleDbConnectionStringBuilder = null;
                configSystem = null;
                return systemConnectionString;
            }
        }

        /// <summary>
        /// Returns the full connection string for the user database.
        /// </summary>
        public string UserConnectionString
        {
            get
            {
                OleDbConnectionStringBuilder oleDbConnectionStringBuilder = new OleDbConnectionStringBuilder();
                Config_System configSystem = new Config_System();

                oleDbConnectionStringBuilder.Provider = "Microsoft.ACE.OLEDB.12.0";
                // The user database lives under the user data directory, while the workgroup file
                // on the System Database option below is still taken from the program directory.
                oleDbConnectionStringBuilder.DataSource = configSystem.Directory_UserData + configSystem.Directory_Data + USER_DATABASE_FILENAME;
                // check if a password should be used
                if (dataBasePassword != "")
                {
                    oleDbConnectionStringBuilder["User Id"] = "Admin";
                    oleDbConnectionStringBuilder["Jet OLEDB:Database Password"] = dataBasePassword;
                    // The same workgroup file serves both databases, so both connection strings
                    // depend on the program directory even when user data sits elsewhere.
                    oleDbConnectionStringBuilder["Jet OLEDB:System Database"] = configSystem.Directory_Program + configSystem.Directory_Data + USER_SYSTEM_DATABASE_FILENAME;
                    oleDbConnectionStringBuilder["Jet OLEDB:Encrypt Database"] = "True";
                }
                userConnectionString = oleDbConnectionStringBuilder.ConnectionString;
                oleDbConnectionStringBuilder = null;
                configSystem = null;
                return userConnectionString;
            }
        }

        /// <summary>
        /// Returns the program directory.
        /// </summary>
        public string ProgramDirectory
        {
            get
            {
                // Lazy load: Config_System is read only while the field is empty, so later reads
                // return the cached or explicitly set value.
                if (strProgramDirectory == "")
                {
                    Config_System configSystem = new Config_System();

                    strProgramDirectory = configSystem.Directory_Program;
                    configSystem = null;
                }
                return strProgramDirectory;
            }
            // Assigning an empty string clears the cache, and the next get reads Config_System
            // again.
            set
            {
                this.strProgramDirectory = value;
            }
        }

        /// <summary>
        /// Returns the user data directory.
        /// </summary>
        public string UserDataDirectory
        {
            get
            {
                // Same lazy rule as ProgramDirectory, reading the user data directory instead.
                if (strUserDataDirectory == "")
                {
                    Config_System configSystem = new Config_System();

                    strUserDataDirectory = configSystem.Directory_UserData;
                    configSystem = null;
                }
                return strUserDataDirectory;
            }
            set
            {
                this.strUserDataDirectory = value;
            }
        }

        /// <summary>
        /// Get/Set methods for strDataBasePassword
        /// </summary>
        public string DataBasePassword
        {
            get
            {
                return dataBasePassword;
            }
            // A value set here lasts only until the next SetPassword call that finds a non-empty
            // registry value; GetSystemDataTable and GetUserDataTable with a script both make that
            // call.
            set
            {
                dataBasePassword = value;
            }
        }

        /// <summary>
        /// Returns the System database data as a System.Data.DataTable object. 
        /// </summary>
        public DataTable GetSystemDataTable(string sqlScript, string tableName)
        {
            // The password is refreshed before SystemConnectionString is read, so the connection
            // string reflects the registry as it is now.
            SetPassword();

            DataTable dataTable = GetDataTable(sqlScript, tableName, SystemConnectionString);
            return dataTable;
        }

        /// <summary>
        /// Returns the System database data as a System.Data.DataTable object. 
        /// </summary>
        public DataTable GetSystemDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
        {
            DataTable tempDataTable = null;
            DALManager dalManager = new DALManager();
            // The stored-procedure overloads go through DALManager and do not use this instance's
            // connection strings or password.
            tempDataTable = dalManager.GetSystemDataTable(sprocName, parameters, tableName);
            dalManager = null;
            return tempDataTable;
        }

        /// <summary>
        /// Returns the User database data as a System.Data.DataTable object. 
        /// </summary>
        public DataTable GetUserDataTable(string sqlScript, string tableName)
        {
            SetPassword();

            // Same order as the system overload: password first, then the user connection string
            // built with it.
            DataTable dataTable = GetDataTable(sqlScript, tableName, UserConnectionString);
            return dataTable;
        }

        /// <summary>
        /// Returns the User database data as a System.Data.DataTable object. 
        /// </summary>
        public DataTable GetUserDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
        {
            DataTable tempDataTable = null;
            DALManager dalManager = new DALManager();
            tempDataTable = dalManager.GetUserDataTable(sprocName, parameters, tableName);
            dalManager = null;
            return tempDataTable;
        }

        /// <summary>
        /// Returns the database data as a System.Data.DataTable object. 
        /// </summary>
        private DataTable GetDataTable(string sqlScript, string tableName, string connectionString)
        {
            // The empty table is returned unchanged on any caught failure, so callers get an empty
            // table rather than null when a query fails.
            DataTable dataTable = new DataTable();
            DataSet dataSet = new DataSet();

            using (OleDbConnection oleDbConnection = new OleDbConnection(connectionString))
            {
                OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter();

                oleDbDataAdapter.SelectCommand = new OleDbCommand(sqlScript, oleDbConnection);
                OleDbCommandBuilder oleDbCommandBuilder = new OleDbCommandBuilder(oleDbDataAdapter);

                try
                {
                    // Errors from opening the connection, such as an OLE DB provider that is not
                    // installed, reach the outer catch blocks; an InvalidOperationException there
                    // goes to displayAccessError.
                    oleDbConnection.Open();
                    try
                    {
                        // Fill errors are caught here so the result check below still runs. For
                        // example, a script with a syntax error leaves dataSet with no tables, and
                        // the empty table is returned.
                        oleDbDataAdapter.Fill(dataSet);
                    }
                    catch (InvalidOperationException ex)
                    {
                        displayAccessError(ex.Message);
                    }
                    catch (Exception ex)
                    {
                        string strErrorMessage = ex.Message;
                        string strStackMessage = ex.StackTrace;
                    }

                    // Only the first result table is kept; any further tables that a batch script
                    // produces are dropped.
                    if (dataSet.Tables.Count > 0)
                    {
                        dataTable = dataSet.Tables[0];
                    }

                    oleDbDataAdapter = null;
                    oleDbCommandBuilder = null;

                    // Close on an already closed connection does nothing, so the second Close in
                    // the finally block does not fail.
                    oleDbConnection.Close();
                }
                catch (InvalidOperationException ex)
                {
                    displayAccessError(ex.Message);
                }
                catch (Exception ex)
                {
                    string strErrorMessage = ex.Message;
                    string strStackMessage = ex.StackTrace;
                }
                finally
                {
                    oleDbConnection.Close();
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Returns the text with codes replaced with characters to display on the screen.
        /// </summary>
        public string FormatStringForDisplay(string strText)
        {
            string returnText = FormatStringForDisplay(strText, false);
            return returnText;
        }

        /// <summary>
        /// Returns the text with codes replaced with characters to display on the screen.
        /// </summary>
        public string FormatStringForDisplay(string strText, bool extraFormatting)
        {
            // Reverses FormatStringForSave. For example, stored "Tom amp; Jerryapos;s" becomes
            // "Tom & Jerry's", and "#10;" becomes a line break.
            string returnText = strText;
            if (returnText != null)
            {
                // Only the "#10;" code turns into a Windows line break, matching
                // FormatStringForSave, which encodes only "\r\n".
                returnText = returnText.Replace("#10;", "\r\n");
                // The lookbehind skips "apos;" when it directly follows "&". So "Jerryapos;s"
                // becomes "Jerry's" while "O&apos;Hara" stays unchanged unless extraFormatting is
                // set.
                returnText = Regex.Replace(returnText, "(?<!&)apos;", "'");
                // This runs after the apos step. Any literal "amp;" in the text becomes "&",
                // whether or not FormatStringForSave produced it.
                returnText = returnText.Replace("amp;", "&");
                // (R) gets converted to the REGISTERED TRADEMARK character
                returnText = returnText.Replace("(R)", "®");
                // (C) gets converted to the COPYRIGHT character
                returnText = returnText.Replace("(C)", "©");
                // (TM) gets converted to the TRADEMARK character
                returnText = returnText.Replace("(TM)", "™");
                returnText = returnText.Replace("amp;trade;", "™");
                returnText = returnText.Replace("amp;amp;trade;", "™");
                // remove typo in V4
                returnText = returnText.Replace("EasyThreads", "easyThreads");
            }

            // Handles the "&apos;" codes that the lookbehind above left in place, e.g.
            // "O&apos;Hara" becomes "O'Hara".
            if (extraFormatting)
            {
                returnText = returnText.Replace("&apos;", "'");
            }

            return returnText;
        }

        /// <summary>
        /// Returns the text with codes replaced with characters to save to the database.
        /// </summary>
        public string FormatStringForSave(string strText)
        {
            string strFormat = FormatStringForSave(strText, false);
            return strFormat;
        }

        /// <summary>
        /// Returns the text with codes replaced with characters to save to the database.
        /// </summary>
        public string FormatStringForSave(string strText, bool extraFormatting)
        {
            // Encodes text for storage. For example, "Tom & Jerry's" becomes "Tom amp;
            // Jerryapos;s", which FormatStringForDisplay turns back.
            string returnText = strText;

            if (returnText != null)
            {
                // Only the "\r\n" pair is encoded; a lone "\n", as in "a\nb", is stored unchanged.
                returnText = returnText.Replace("\r\n", "#10;");
                // "&" becomes "amp;" with no leading ampersand. Text that already contains "amp;"
                // cannot be told apart after saving, and display turns it into "&".
                returnText = returnText.Replace("&", "amp;");
                returnText = returnText.Replace("'", "apos;");
                // the REGISTERED TRADEMARK character gets converted to (R)
                returnText = returnText.Replace("®", "(R)");
                // the COPYRIGHT character gets converted to (C)
                returnText = returnText.Replace("©", "(C)");
                // the TRADEMARK character gets converted to (TM)
                returnText = returnText.Replace("™", "(TM)");
                // replace patterns where only one new line is inserted
                returnText = returnText.Replace("><", ">" + Environment.NewLine + "<");

                // remove multiple amp text
                returnText = returnText.Replace("&amp;amp;", "amp;");
                returnText = returnText.Replace("&amp;amp;amp;", "amp;");
                returnText = returnText.Replace("&amp;amp;amp;amp;", "amp;");
                returnText = returnText.Replace("&amp;amp;amp;amp;amp;", "amp;");

                // This runs after the "&" step, so the ampersands in "&lt;" and "&gt;" are not
                // encoded again. For example, "<b><i>" becomes "&lt;b&gt;" followed by a line
                // break and "&lt;i&gt;".
                if (extraFormatting)
                {
                    returnText = returnText.Replace("<", "&lt;");
                    returnText = returnText.Replace(">", "&gt;");
                }
            }

            return returnText;
        }

        /// <summary>
        /// Returns bool representing the string text
        /// </summary>
        public bool ConvertStringToBoolean(string booleanString)
        {
            // The comparison ignores case through ToLower. "TRUE" and "1" give true, while "yes",
            // "" and "2" fall through to false.
            bool blnReturn = false;
            if (booleanString.ToLower() == "true")
            {
                blnReturn = true;
            }
            else if (booleanString.ToLower() == "false")
            {
                blnReturn = false;
            }
            else if (booleanString.ToLower() == "1")
            {
                blnReturn = true;
            }
            else if (booleanString.ToLower() == "0")
            {
                blnReturn = false;
            }
            return blnReturn;
        }

        /// <summary>
        /// Returns string representing the bool value
        /// </summary>
        public string ConvertBooleanToString(bool boolean)
        {
            // Writes lower-case "true" or "false", which ConvertStringToBoolean reads back into
            // the same value.
            string returnString = "false";
            if (boolean == true)
            {
                returnString = "true";
            }
            else if (boolean == false)
            {
                returnString = "false";
            }
            return returnString;
        }

        /// <summary>
        /// Returns variable text representing the date value
        /// </summary>
        public DateTime ConvertStringToDateTime(string dateTimeString)
        {
            // The default date is 1 January 1970, used for empty or unparsable text; "01/01/1970"
            // reads the same whether the current culture puts the month or the day first.
            DateTime convertedDateTime = System.Convert.ToDateTime("01/01/1970");
            if (dateTimeString != "")
            {
                try
                {
                    // Parsing uses the current culture. Only FormatException is caught, so "not a
                    // date" returns the 1970 default.
                    convertedDateTime = System.Convert.ToDateTime(dateTimeString);
                }
                catch (FormatException ex)
                {
                    string strErrorMessage = ex.Message;
                    string strStackMessage = ex.StackTrace;
                }
            }
            return convertedDateTime;
        }

        /// <summary>
        /// Returns int value
        /// </summary>
        public int ConvertStringToInt(string intString)
        {
            // Returns 0 for "", for non-integers and for out-of-range text. For example, "42"
            // gives 42, "4.2" gives 0, and "3000000000" gives 0 because IsNumber fails on the
            // Int32 overflow.
            int returnValue = 0;
            if (intString != "")
            {
                if (IsNumber(intString) == true)
                {
                    returnValue = System.Convert.ToInt32(intString);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns number value
        /// </summary>
        public long ConvertStringToNumber(string numberString)
        {
            // Starts at 0, which is also the result for null and for text TryParse rejects, such
            // as "12.5" or "9223372036854775808".
            long convertedNumber = System.Convert.ToInt64("0");
            if (numberString != null)
            {
                // The check uses the Int64 range. For example, "3000000000" fits a long and is
                // converted.
                long parsedNumber;
                if (long.TryParse(numberString, out parsedNumber) == true)
                {
                    // TryParse and Convert.ToInt64 both parse integer text with the current
                    // culture, so once TryParse succeeds this conversion accepts the same text.
                    convertedNumber = System.Convert.ToInt64(numberString);
                }
            }
            return convertedNumber;
        }

        /// <summary>
        /// Returns Shortcut value
        /// </summary>
        public Shortcut ConvertStringToShortCut(string shortCut)
        {
            // Matching is exact and case-sensitive on "CtrlA" to "CtrlZ". Empty text and anything
            // else, such as "ctrlA" or "F1", map to Alt0, which ConvertShortCutToString turns back
            // into "".
            Shortcut returnShortCut;
            if (shortCut == "")
            {
                returnShortCut = Shortcut.Alt0;
            }
            else if (shortCut == "CtrlA")
            {
                returnShortCut = Shortcut.CtrlA;
            }
            else if (shortCut == "CtrlB")
            {
                returnShortCut = Shortcut.CtrlB;
            }
            else if (shortCut == "CtrlC")
            {
                returnShortCut = Shortcut.CtrlC;
            }
            else if (shortCut == "CtrlD")
            {
                returnShortCut = Shortcut.CtrlD;
            }
            else if (shortCut == "CtrlE")
            {
                returnShortCut = Shortcut.CtrlE;
            }
            else if (shortCut == "CtrlF")
            {
                returnShortCut = Shortcut.CtrlF;
            }
            else if (shortCut == "CtrlG")
            {
                returnShortCut = Shortcut.CtrlG;
            }
            else if (shortCut == "CtrlH")
            {
                returnShortCut = Shortcut.CtrlH;
            }
            else if (shortCut == "CtrlI")
            {
                returnShortCut = Shortcut.CtrlI;
            }
            else if (shortCut == "CtrlJ")
            {
                returnShortCut = Shortcut.CtrlJ;
            }
            else if (shortCut == "CtrlK")
            {
                returnShortCut = Shortcut.CtrlK;
            }
            else if (shortCut == "CtrlL")
            {
                returnShortCut = Shortcut.CtrlL;
            }
            else if (shortCut == "CtrlM")
            {
                returnShortCut = Shortcut.CtrlM;
            }
            else if (shortCut == "CtrlN")
            {
                returnShortCut = Shortcut.CtrlN;
            }
            else if (shortCut == "CtrlO")
            {
                returnShortCut = Shortcut.CtrlO;
            }
            else if (shortCut == "CtrlP")
            {
                returnShortCut = Shortcut.CtrlP;
            }
            else if (shortCut == "CtrlQ")
            {
                returnShortCut = Shortcut.CtrlQ;
            }
            else if (shortCut == "CtrlR")
            {
                returnShortCut = Shortcut.CtrlR;
            }
            else if (shortCut == "CtrlS")
            {
                returnShortCut = Shortcut.CtrlS;
            }
            else if (shortCut == "CtrlT")
            {
                returnShortCut = Shortcut.CtrlT;
            }
            else if (shortCut == "CtrlU")
            {
                returnShortCut = Shortcut.CtrlU;
            }
            else if (shortCut == "CtrlV")
            {
                returnShortCut = Shortcut.CtrlV;
            }
            else if (shortCut == "CtrlW")
            {
                returnShortCut = Shortcut.CtrlW;
            }
            else if (shortCut == "CtrlX")
            {
                returnShortCut = Shortcut.CtrlX;
            }
            else if (shortCut == "CtrlY")
            {
                returnShortCut = Shortcut.CtrlY;
            }
            else if (shortCut == "CtrlZ")
            {
                returnShortCut = Shortcut.CtrlZ;
            }
            else
            {
                returnShortCut = Shortcut.Alt0;
            }
            return returnShortCut;
        }

        /// <summary>
        /// Returns text value
        /// </summary>
        public string ConvertShortCutToString(Shortcut shortCut)
        {
            // The inverse of ConvertStringToShortCut for CtrlA to CtrlZ. Alt0 and every other
            // Shortcut, such as F1, give "", so an F1 saved through this pair comes back as Alt0.
            string returnText = "";

            if (shortCut == Shortcut.Alt0)
            {
                returnText = "";
            }
            else if (shortCut == Shortcut.CtrlA)
            {
                returnText = "CtrlA";
            }
            else if (shortCut == Shortcut.CtrlB)
            {
                returnText = "CtrlB";
            }
            else if (shortCut == Shortcut.CtrlC)
            {
                returnText = "CtrlC";
            }
            else if (shortCut == Shortcut.CtrlD)
            {
                returnText = "CtrlD";
            }
            else if (shortCut == Shortcut.CtrlE)
            {
                returnText = "CtrlE";
            }
            else if (shortCut == Shortcut.CtrlF)
            {
                returnText = "CtrlF";
            }
            else if (shortCut == Shortcut.CtrlG)
            {
                returnText = "CtrlG";
            }
            else if (shortCut == Shortcut.CtrlH)
            {
                returnText = "CtrlH";
            }
            else if (shortCut == Shortcut.CtrlI)
            {
                returnText = "CtrlI";
            }
            else if (shortCut == Shortcut.CtrlJ)
            {
                returnText = "CtrlJ";
            }
            else if (shortCut == Shortcut.CtrlK)
            {
                returnText = "CtrlK";
            }
            else if (shortCut == Shortcut.CtrlL)
            {
                returnText = "CtrlL";
            }
            else if (shortCut == Shortcut.CtrlM)
            {
                returnText = "CtrlM";
            }
            else if (shortCut == Shortcut.CtrlN)
            {
                returnText = "CtrlN";
            }
            else if (shortCut == Shortcut.CtrlO)
            {
                returnText = "CtrlO";
            }
            else if (shortCut == Shortcut.CtrlP)
            {
                returnText = "CtrlP";
            }
            else if (shortCut == Shortcut.CtrlQ)
            {
                returnText = "CtrlQ";
            }
            else if (shortCut == Shortcut.CtrlR)
            {
                returnText = "CtrlR";
            }
            else if (shortCut == Shortcut.CtrlS)
            {
                returnText = "CtrlS";
            }
            else if (shortCut == Shortcut.CtrlT)
            {
                returnText = "CtrlT";
            }
            else if (shortCut == Shortcut.CtrlU)
            {
                returnText = "CtrlU";
            }
            else if (shortCut == Shortcut.CtrlV)
            {
                returnText = "CtrlV";
            }
            else if (shortCut == Shortcut.CtrlW)
            {
                returnText = "CtrlW";
            }
            else if (shortCut == Shortcut.CtrlX)
            {
                returnText = "CtrlX";
            }
            else if (shortCut == Shortcut.CtrlY)
            {
                returnText = "CtrlY";
            }
            else if (shortCut == Shortcut.CtrlZ)
            {
                returnText = "CtrlZ";
            }
            else
            {
                returnText = "";
            }
            return returnText;
        }

        /// <summary>
        /// Returns variable text changed to replace any single quotes with a code.
        /// </summary>
        public string ChangeSpecialCharactersForSaving(string text)
        {
            // Only the exact lower-case words "true" and "false" are skipped. This encodes quotes
            // as "&apos;", unlike FormatStringForSave, which writes "apos;".
            string returnText = text;
            if (returnText != "true" && returnText != "false")
            {
                // For example, O'Hara becomes O&apos;Hara.
                returnText = returnText.Replace("'", "&apos;");
            }
            return returnText;
        }

        /// <summary>
        /// Returns bool on whether the script executes.
        /// </summary>
        public bool ExecuteScript(string sqlScript, string connectionString)
        {
            // Returns true only when exactly one row was affected. An UPDATE that matches three
            // rows runs but reports false, and so does one that matches none.
            int count = 0;
            bool success = false;
            try
            {
                using (OleDbConnection oleDbConnection = new OleDbConnection(connectionString))
                {
                    OleDbCommand oleDbCommand = new OleDbCommand(sqlScript, oleDbConnection);

                    oleDbConnection.Open();
                    try
                    {
                        // An error while executing leaves count at 0, giving false; connection
                        // errors reach the outer catch, which also gives false.
                        count = oleDbCommand.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        string strErrorMessage = ex.Message;
                        string strStackMessage = ex.StackTrace;
                    }
                    oleDbCommand = null;
                    oleDbConnection.Close();
                }
                if (count == 1)
                {
                    success = true;
                }
            }
            catch (Exception)
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Returns bool on whether the non query script succeded in saving to the database.
        /// </summary>
        public bool ExecuteNonQueryScript(string sqlScript, string connectionString)
        {
            // Same one-row rule as ExecuteScript; here the connection is closed in a finally block
            // right after execution.
            int nonQueryCount = 0;
            bool success = false;
            try
            {
                using (OleDbConnection oleDbConnection = new OleDbConnection(connectionString))
                {
                    OleDbCommand oleDbCommand = new OleDbCommand(sqlScript, oleDbConnection);

                    oleDbConnection.Open();
                    try
                    {
                        nonQueryCount = oleDbCommand.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        string strErrorMessage = ex.Message;
                        string strStackMessage = ex.StackTrace;
                    }
                    finally
                    {
                        oleDbConnection.Close();
                    }
                    oleDbCommand = null;
                }
                if (nonQueryCount == 1)
                {
                    success = true;
                }
            }
            catch (Exception)
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Returns bool on whether the query script succeded in saving to the database.
        /// </summary>
        public bool ExecuteQueryScript(string sqlScript, string connectionString)
        {
            // Success does not depend on the affected count, so a DELETE that matches no rows
            // still returns true.
            bool success = false;
            int queryCount = 0;
            try
            {
                using (OleDbConnection oleDbConnection = new OleDbConnection(connectionString))
                {
                    OleDbCommand oleDbCommand = new OleDbCommand(sqlScript, oleDbConnection);
                    oleDbConnection.Open();
                    try
                    {
                        queryCount = oleDbCommand.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        string strErrorMessage = ex.Message;
                        string strStackMessage = ex.StackTrace;
                        // Rethrowing skips the success assignment below and lets the outer catch
                        // turn any execution error into false.
                        throw;
                    }
                    finally
                    {
                        oleDbConnection.Close();
                    }
                    oleDbCommand = null;
                    success = true;
                }
            }
            catch (Exception)
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Returns bool on whether the field was set on the dataTable for fieldName
        /// </summary>
        public bool SetField(DataTable dataTable, DataRow dataRow, string fieldName, object value)
        {
            // Returns false when the table is null or lacks the column; the row is written by
            // column name, so it should belong to this table.
            bool success = false;
            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(fieldName))
                {
                    // The ReadOnly flag is saved, cleared for the write and then restored, so
                    // read-only columns can be filled while the column keeps its flag afterwards.
                    bool isReadOnly = dataTable.Columns[fieldName].ReadOnly;
                    dataTable.Columns[fieldName].ReadOnly = false;
                    dataRow[fieldName] = value;
                    dataTable.Columns[fieldName].ReadOnly = isReadOnly;
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Returns DataTable setting the data in systemDataTable from userDataTable.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName)
        {
            // User rows are applied in table order, and each sees the effect of the ones before
            // it. An ADD followed by a DELETE for the same id with no deleted-flag field removes
            // the row, because Delete on an Added row drops it.
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
            }
            return systemDataTable;
        }

        /// <summary>
        /// Returns DataTable setting the data in systemDataTable from userDataTable.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, int id)
        {
            // Every user row's id field must hold integer text; an empty or DBNull value makes
            // Convert.ToInt32 throw a FormatException.
            int rowIDFieldName;
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                rowIDFieldName = System.Convert.ToInt32(userDataRow[idFieldName].ToString());
                if (rowIDFieldName == id)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }
            return systemDataTable;
        }

        /// <summary>
        /// Returns DataTable setting the data in systemDataTable from userDataTable.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string threadIDFieldName, int id, int threadid)
        {
            // The thread id is converted only for rows whose id already matches, so other rows may
            // hold any thread id value.
            int rowIDFieldName, rowThreadIDFieldName;
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                rowIDFieldName = System.Convert.ToInt32(userDataRow[idFieldName].ToString());
                if (rowIDFieldName == id)
                {
                    rowThreadIDFieldName = System.Convert.ToInt32(userDataRow[threadIDFieldName].ToString());
                    if (rowThreadIDFieldName == threadid)
                    {
                        systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                    }
                }
            }
            return systemDataTable;
        }

        /// <summary>
        /// Returns DataTable setting the data in systemDataTable from userDataTable.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string nameFieldName, string name)
        {
            // The name match is exact and case-sensitive. A null user table or a missing name
            // column leaves the system table unchanged.
            if (userDataTable != null)
            {
                string userDataName;
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    if (userDataTable.Columns.Contains(nameFieldName))
                    {
                        userDataName = userDataRow[nameFieldName].ToString();
                        if (userDataName == name)
                        {
                            systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                        }
                    }
                }
            }
            return systemDataTable;
        }

        /// <summary>
        /// Returns DataTable setting the data in systemDataTable from userDataTable.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, bool isDeleted)
        {
            // Convert.ToBoolean accepts "True" and "False" in any case, as produced by a boolean's
            // ToString; any other text in the flag column throws.
            bool rowIsDeletedFieldName;
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                rowIsDeletedFieldName = System.Convert.ToBoolean(userDataRow[isDeletedFieldName].ToString());
                if (rowIsDeletedFieldName == isDeleted)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }
            return systemDataTable;
        }

        /// <summary>
        /// Returns DataTable setting the data in systemDataTable from userDataTable.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string isIncludedFieldName, bool isIncluded)
        {
            // Same rule as the isDeleted overload, filtering on the included flag column instead.
            bool rowIsIncludedFieldName;
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                rowIsIncludedFieldName = System.Convert.ToBoolean(userDataRow[isIncludedFieldName].ToString());
                if (rowIsIncludedFieldName == isIncluded)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }
            return systemDataTable;
        }

        /// <summary>
        /// Returns DataTable setting the data in systemDataTable from userDataTable.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string brandIDFieldName, int brandID)
        {
            // Each user row's brand id field must hold integer text; only rows equal to brandID
            // are applied.
            int rowBrandIDFieldName;
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                rowBrandIDFieldName = System.Convert.ToInt32(userDataRow[brandIDFieldName].ToString());
                if (rowBrandIDFieldName == brandID)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }
            return systemDataTable;
        }

        /// <summary>
        /// Returns DataTable setting the data in systemDataTable from userDataTable.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string brandIDFieldName, string brandIDList, string delimiter)
        {
            // Every character of delimiter acts as a separator. For example, with "3,7" and ",",
            // rows with brand 3 or 7 are applied, and every list entry must be integer text.
            char[] delim = delimiter.ToCharArray();
            string[] array = brandIDList.Split(delim);
            int rowBrandIDFieldName;
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                rowBrandIDFieldName = System.Convert.ToInt32(userDataRow[brandIDFieldName].ToString());
                foreach (string strId in array)
                {
                    if (rowBrandIDFieldName == System.Convert.ToInt32(strId))
                    {
                        // The break applies a row once even when its brand id appears twice in the
                        // list, as in "3,3".
                        systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                        break;
                    }
                }
            }
            return systemDataTable;
        }

        /// <summary>
        /// Returns the system DataTable containing contents from the User DataTable.
        /// </summary>
        public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string isDeletedFieldName)
        {
            // A null system table or user row returns the table unchanged, and a user row with no
            // CHANGECODE column is ignored.
            if (systemDataTable != null)
            {
                if (userDataRow != null)
                {
                    string strColumnName = "";

                    // get the applicable change code to determine what to do with the record
                    ChangeCode changeCode = ChangeCode.UNKNOWN;
                    if (userDataRow.Table.Columns.Contains(FIELD_CHANGECODE))
                    {
                        if (!string.IsNullOrEmpty(userDataRow[FIELD_CHANGECODE].ToString()))
                        {
                            // Enum.Parse is case-sensitive, so "add" throws an ArgumentException;
                            // numeric text such as "1" parses to CHANGE.
                            changeCode = (ChangeCode)Enum.Parse(typeof(ChangeCode), userDataRow[FIELD_CHANGECODE].ToString());
                        }

                        DataRow dataRow;
                        switch (changeCode)
                        {
                            case ChangeCode.ADD:
                                // Only columns present in both tables are copied, and the others
                                // keep their NewRow defaults. No existing row with the same id is
                                // looked up first.
                                dataRow = systemDataTable.NewRow();
                                // get all the columns from the system data table and copy that data to new row
                                for (int i = 0; i < systemDataTable.Columns.Count; i++)
                                {
                                    strColumnName = systemDataTable.Columns[i].ColumnName;
                                    if (userDataRow.Table.Columns.Contains(strColumnName))
                                    {
                                        dataRow[strColumnName] = userDataRow[strColumnName];
                                    }
                                }
                                // now add the new rows to the system data table
                                systemDataTable.Rows.Add(dataRow);
                                break;
                            case ChangeCode.CHANGE:
                                // Finds the target by the user row's integer id through
                                // getDataRow, which returns the first current match.
                                dataRow = getDataRow(systemDataTable, idFieldName, System.Convert.ToInt32(userDataRow[idFieldName].ToString()));
                                if (dataRow != null)
                                {
                                    for (int i = 0; i < dataRow.Table.Columns.Count; i++)
                                    {
                                        strColumnName = systemDataTable.Columns[i].ColumnName;
                                        if (userDataRow.Table.Columns.Contains(strColumnName))
                                        {
                                            dataRow[strColumnName] = userDataRow[strColumnName];
                                        }
                                    }
                                }
                                else
                                {
                                    // Writes ADD into the user row itself, which changes the
                                    // caller's user table, and then recurses so a CHANGE for an id
                                    // missing from the system table becomes an insert.
                                    userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                                    SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                                }
                                break;
                            case ChangeCode.DELETE:
                                // A DELETE whose id has no current system row does nothing.
                                dataRow = getDataRow(systemDataTable, idFieldName, System.Convert.ToInt32(userDataRow[idFieldName].ToString()));
                                if (dataRow != null)
                                {
                                    // An empty deleted-field name means a real delete. Otherwise
                                    // the row only gets its flag set to true and stays visible to
                                    // later lookups.
                                    if (isDeletedFieldName == "")
                                    {
                                        // Delete marks an Unchanged or Modified row as Deleted, to
                                        // be removed on the next adapter update, and removes an
                                        // Added row at once.
                                        dataRow.Delete();
                                    }
                                    else
                                    {
                                        dataRow[isDeletedFieldName] = true;
                                    }
                                }
                                break;
                            // UNKNOWN, including an empty change code, leaves the system table
                            // untouched.
                            default:
                                break;
                        }
                    }
                }
            }
            return systemDataTable;
        }

        /// <summary>
        /// Returns Chart XML for the file passed in filePath.
        /// </summary>
        public string GetChartXML(string filePath)
        {
            string xmlText = GetChartXML(filePath, true);
            return xmlText;
        }

        /// <summary>
        /// Returns Chart XML for the file passed in filePath.
        /// </summary>
        public string GetChartXML(string filePath, bool alertOfCorruptedFile)
        {
            // An empty path returns "" without calling UpdateChartXML; a path to a file that does
            // not exist also ends as "".
            string xmlText = "";
            string strMessage = "";
            string strCaption = "";
            if (filePath != "")
            {
                FileFunctions fileFunctions = new FileFunctions();
                if (fileFunctions.IsExistingFile(filePath) == true)
                {
                    // The file is read through FileFunctions.OpenFile with both the encrypted and
                    // the backed-up flags set.
                    bool isEncrypted = true;
                    bool isBackedUp = true;
                    try
                    {
                        xmlText = fileFunctions.OpenFile(filePath, isEncrypted, isBackedUp);
                    }
                    catch (QuanoLix.easySuite.IOFunctions.EncryptDecrypt.InvalidQueryStringException)
                    {
                        // The corrupted-file message depends on alertOfCorruptedFile, but the
                        // message for any other error is always shown.
                        if (alertOfCorruptedFile)
                        {
                            strMessage = "The file (" + filePath + ") has been corrupted and cannot be opened.";
                            strCaption = "Corrupted File";
                            displayMessage(strMessage, strCaption, MessageBoxButtons.OK);
                        }
                        xmlText = "";
                    }
                    catch (Exception)
                    {
                        strMessage = "The file (" + filePath + ") cannot be opened.";
                        strCaption = "Unable to Open File";
                        displayMessage(strMessage, strCaption, MessageBoxButtons.OK);
                        xmlText = "";
                    }
                }

                // This also runs when the file was missing or failed to open; it then works on ""
                // and returns "".
                xmlText = UpdateChartXML(xmlText);
                fileFunctions = null;
            }
            return xmlText;
        }

        public string UpdateChartXML(string chartXML)
        {
            string rtnChartXML = chartXML;
            // Every occurrence is replaced, including one inside a longer token, so chart XML that
            // uses the first name is read with the second.
            rtnChartXML = rtnChartXML.Replace("THREADTYPEDISPLAYNAME", "BRANDDISPLAYNAME");
            return rtnChartXML;
        }

        private DataRow getDataRow(DataTable dataTable, string idFieldName, int id)
        {
            DataRow dataRow = null;
            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(idFieldName))
                {
                    // Builds a filter such as "ID = '42'"; the quoted literal is converted to the
                    // column's type for the comparison. Select leaves out deleted rows, so only
                    // the first current match is returned, or null.
                    DataRow[] dataRows = dataTable.Select(idFieldName + " = '" + id + "'");
                    if (dataRows.Length > 0)
                    {
                        dataRow = dataRows[0];
                    }
                }
            }
            return dataRow;
        }

        /// <summary>
        /// Returns the data table updated in the database, or null when the save failed.
        /// </summary>
        public DataTable SaveTable(DataTable dataTable, string connectionString, OleDbCommand insertCommand, OleDbCommand updateCommand, OleDbCommand deleteCommand)
        {
            // Rows go to the insert, update or delete command by their RowState. Errors are
            // swallowed and null is returned; rows written before the error are accepted, and the
            // row that failed and the rows after it keep their RowState in the caller's table.
            try
            {
                using (OleDbConnection oleDbConnection = new OleDbConnection(connectionString))
                {
                    OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter();

                    // Each command is pointed at the connection opened here; all three must be
                    // non-null, because a null one throws inside the try and the method returns
                    // null.
                    insertCommand.Connection = oleDbConnection;
                    oleDbDataAdapter.InsertCommand = insertCommand;
                    updateCommand.Connection = oleDbConnection;
                    oleDbDataAdapter.UpdateCommand = updateCommand;
                    deleteCommand.Connection = oleDbConnection;
                    oleDbDataAdapter.DeleteCommand = deleteCommand;

                    oleDbConnection.Open();
                    try
                    {
                        // Update sends Added rows to the insert command, Modified rows to update
                        // and Deleted rows to delete. On success the same table object is returned
                        // with its changes accepted.
                        oleDbDataAdapter.Update(dataTable);
                    }
                    catch (Exception ex)
                    {
                        string strErrorMessage = ex.Message;
                        string strStackMessage = ex.StackTrace;
                        dataTable = null;
                    }
                    oleDbDataAdapter = null;
                    oleDbConnection.Close();
                }
            }
            catch (Exception)
            {
                bool blnSuccess = false;
                dataTable = null;
            }
            return dataTable;
        }

        /// <summary>
        /// Returns the file XML from the file on the disk.
        /// </summary>
        public string GetFileText(string filePath, bool isEncrypted)
        {
            // Unlike GetChartXML, nothing is caught here, so errors from OpenFile reach the
            // caller; the backed-up flag is always passed as true.
            string returnText = "";

            FileFunctions fileFunction = new FileFunctions();

            returnText = fileFunction.OpenFile(filePath, isEncrypted, true);
            fileFunction = null;

            return returnText;
        }

        /// <summary>
        /// Returns bool whether the file is saved to the disk.
        /// </summary>
        public bool SaveFile(string filePath, string fileXML)
        {
            bool blnReturn = false;
            FileFunctions fileFunction = new FileFunctions();

            // The flag passed to FileFunctions.SaveFile is always true; the result is whatever
            // that call reports.
            blnReturn = fileFunction.SaveFile(filePath, fileXML, true);
            fileFunction = null;

            return blnReturn;
        }

        /// <summary>
        /// Determines if numberText is a number
        /// </summary>
        public bool IsNumber(string numberText)
        {
            // True for any text Convert.ToInt32 accepts: " 12 " and null give true, while "12.5"
            // and "3000000000" give false.
            try
            {
                int intNumber = System.Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Determines if strNumber is a number
        /// </summary>
        public bool isNumber(string strNumber)
        {
            // Same check as IsNumber; GetCurrentHighestID uses this spelling, while
            // ConvertStringToInt uses the other one.
            try
            {
                int intNumber = Convert.ToInt32(strNumber);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the value of the password used to access the database
        /// </summary>
        public void SetPassword()
        {
            // An empty registry value leaves the current password as it is, whether it came from
            // the setter or from an earlier read.
            string keyValue = getKey();
            if (keyValue != "")
            {
                keyValue = Decrypt(keyValue);
                dataBasePassword = keyValue;
            }
        }

        /// <summary>
        /// Returns the key to access the database
        /// </summary>
        public string getKey()
        {
            // When the first read is empty, the same value name is read once more; the result may
            // still be empty.
            string keyValue = GetRegistryKeyValue(SUBKEY_VALUE_AUTHORIZATIONKEY);
            if (keyValue == "")
            {
                keyValue = GetRegistryKeyValue(SUBKEY_VALUE_AUTHORIZATIONKEY);
            }
            return keyValue;
        }

        /// <summary>
        /// Returns the value from the registry
        /// </summary>
        public string GetRegistryKeyValue(string valuename)
        {
            // A new RegistryManager is created for each call, and its result is returned as given.
            string keyValue = "";
            RegistryManager registryManager = new RegistryManager();
            keyValue = registryManager.GetRegistryKeyValue(valuename);
            registryManager = null;
            return keyValue;
        }

        /// <summary>
        /// Returns String from the encryted strEncodedText string passed into this method
        /// </summary>
        private string Decrypt(string strEncodedText)
        {
            // The encoded text is handed to SecureFileText, and the password is that object's
            // "Text" entry.
            QuanoLix.easySuite.IOFunctions.EncryptDecrypt.SecureFileText fileText = new QuanoLix.easySuite.IOFunctions.EncryptDecrypt.SecureFileText(strEncodedText);
            string strKeyValue = fileText["Text"];
            fileText = null;
            return strKeyValue;
        }

        /// <summary>
        /// Returns DataRow with HTML Character Codes converted.
        /// </summary>
        private DataRow changeSpecialCharactersForDisplay(DataRow dataRow, string columnName)
        {
            // The row passed in is changed in place and returned; a DBNull value reads as "" and
            // is written back as an empty string.
            DataRow returnRow = dataRow;
            string returnText = returnRow[columnName].ToString();
            // Boolean text is skipped. Otherwise &apos; is turned back into a quote and written
            // into the row.
            if (returnText != "true" && returnText != "false")
            {
                returnText = returnText.Replace("&apos;", "'");
                returnRow[columnName] = returnText;
            }
            return returnRow;
        }

        /// <summary>
        /// Returns variable text changed to replace any ' with a code
        /// </summary>
        public DataRow ChangeSpecialCharactersForSaving(DataRow dataRow, string columnName)
        {
            // A null row is returned as null. For any other value, the text is written back even
            // without quotes, so a DBNull becomes an empty string.
            DataRow returnRow = dataRow;
            if (dataRow != null)
            {
                string returnText = dataRow[columnName].ToString();
                if (returnText != "true" && returnText != "false")
                {
                    returnText = returnText.Replace("'", "&apos;");
                    returnRow[columnName] = returnText;
                }
            }
            return returnRow;
        }

        /// <summary>
        /// Returns a reformatted string.  For saving to the database you use two eaxh single quote character.  To
        /// display it on the screen you use only one of each character.
        /// </summary>
        public string ConvertSpecialCharacters(string stringText, bool forSaving)
        {
            // Doubles quotes for SQL string literals and undoes that for display: "O'Hara" becomes
            // "O''Hara" when saving and "O''Hara" becomes "O'Hara" otherwise.
            string returnString = stringText;
            if (returnString != "true" && returnString != "false")
            {
                if (forSaving == true)
                {
                    returnString = returnString.Replace("'", "''");
                }
                else
                {
                    returnString = returnString.Replace("''", "'");
                }
            }
            return returnString;
        }

        /// <summary>
        /// Returns DialogResult
        /// </summary>
        public DialogResult MsgBox(IWin32Window window, string message, string caption, MessageBoxButtons buttons)
        {
            // A null window shows the box with no owner form, as displayAccessError does.
            DialogResult msgResult = MessageBox.Show(window, message, caption, buttons);
            return msgResult;
        }

        /// <summary>
        /// Returns the ID of the category found by searching for the category by name.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            // Returns 0 when Categories.Find finds no row; the SetForeignKeys methods below look
            // up names such as "COLORFAMILY" this way.
            Categories categories = new Categories();
            int categoryId = 0;

            DataRow dataRow = categories.Find(categoryName);
            if (dataRow != null)
            {
                categoryId = Convert.ToInt32(dataRow[categories.FIELD_CATEGORYID].ToString());
            }
            categories = null;
            return categoryId;
        }

        /// <summary>
        /// Returns the ID of the category for the name passed in.
        /// </summary>
        public int GetCategoryItemID(int categoryID, string categoryItemName)
        {
            // Returns 0 when CategoryItems.Find returns no row for this category and item name.
            int categoryItemId = 0;

            CategoryItems categoryItems = new CategoryItems();
            DataRow dataRow = categoryItems.Find( categoryID, categoryItemName);
            if (dataRow != null)
            {
                categoryItemId = Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
            }
            categoryItems = null;
            return categoryItemId;
        }

        // if the 'The 'Microsoft.ACE.OLEDB.12.0' provider is not registered on the local machine."
        // exception occurs, it is because this Access OLE dependency file was not installed to the user's computer
        // because this file is too large to embed in the install file, the app has to do the installation on
        // its own, but if that fails because they haven't given permissions the app can install the file, the user
        // will need to install it manually, so show this message to direct the user to the extrenal website to download
        // and install this external dependency that is necessary for the application to run
        private void displayAccessError(string message)
        {
            // Only this exact English message triggers the help; any other error text reaching
            // here is ignored. It opens a web page with the system's default handler and then
            // shows the instructions.
            if (message == "The 'Microsoft.ACE.OLEDB.12.0' provider is not registered on the local machine.")
            {
                System.Diagnostics.Process.Start("http://www.product-site.example/freetrial.asp#MSDOWNLOADFILES");
                string msg = "A file that is necessary for the program to run was not installed automatically.  Please manually install Microsoft Office Access database engine 2007 (English).  You can find a link to get this file on the Easy Organizer Suite website.  Just click on the Free Trial Version and scroll down the page about half way to the * SPECIAL MICROSOFT DOWNLOAD FILES section.";
                string msgCaption = "Missing Installation File";
                MsgBox(null, msg, msgCaption, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// The order matters: the relation needs the manufacturer table to exist, and the
        /// expression needs the relation name that AddRelation_Manufacturer returns.
        /// </summary>
        public void SetForeignKeys_Manufacturer(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            // add the data table
            AddDataTable_Manufacturer(dataTable);
            // add the relation
            string relationName = AddRelation_Manufacturer(dataTable, childIDFieldName);
            // set expression
            SetExpression_Manufacturer(dataTable, childNameFieldName, relationName);
        }

        // add the data table to the dataset
        public void AddDataTable_Manufacturer(DataTable dataTable)
        {
            // The table is loaded only when dataTable sits in a DataSet without it; a copy is
            // added because a DataTable can belong to only one DataSet.
            Manufacturers manufacturers = new Manufacturers();
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains(manufacturers.TABLE_NAME))
                    {
                        DataTable manufacturersDataTable = manufacturers.Load();
                        if (manufacturersDataTable != null)
                        {
                            dataTable.DataSet.Tables.Add(manufacturersDataTable.Copy());
                        }
                    }
                }
            }
            manufacturers = null;
        }

        // add the data relation
        public string AddRelation_Manufacturer(DataTable dataTable, string childIDFieldName)
        {
            // Returns "" when dataTable has no DataSet. If the manufacturer table is missing it is
            // loaded here, so this also works without AddDataTable_Manufacturer. With
            // createConstraints false, child ids that have no parent are allowed.
            string relationName = "";
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    Manufacturers manufacturers = new Manufacturers();

                    // set up the master-detail relationship
                    DataTable manufacturersDataTable = dataTable.DataSet.Tables[manufacturers.TABLE_NAME];
                    if (manufacturersDataTable == null)
                    {
                        manufacturersDataTable = manufacturers.Load();
                        dataTable.DataSet.Tables.Add(manufacturersDataTable.Copy());
                        manufacturersDataTable = dataTable.DataSet.Tables[manufacturers.TABLE_NAME];
                    }

                    // For a child column "MFGID", the name is FIELD_MANUFACTURERID +
                    // "_MFGID_DataRelation"; a second call with the same name finds it and does
                    // not add the relation again.
                    relationName = manufacturers.FIELD_MANUFACTURERID + "_" + childIDFieldName + "_" + "DataRelation";
                    DataRelation dataRelation = new DataRelation(relationName, manufacturersDataTable.Columns[manufacturers.FIELD_MANUFACTURERID], dataTable.Columns[childIDFieldName], false);
                    if (!dataTable.DataSet.Relations.Contains(dataRelation.RelationName))
                    {
                        dataTable.DataSet.Relations.Add(dataRelation);
                    }
                    manufacturers = null;
                }
            }
            return relationName;
        }

        // set the expression used to display the display name of the foreign key
        public void SetExpression_Manufacturer(DataTable dataTable, string childNameFieldName, string relationName)
        {
            // Nothing happens for an empty or missing name column. The expression turns the column
            // into a computed lookup of the parent's manufacturer name, which is DBNull when no
            // parent matches.
            if (dataTable != null)
            {
                Manufacturers manufacturers = new Manufacturers();

                // set expression
                if (!string.IsNullOrEmpty(childNameFieldName))
                {
                    if (dataTable.Columns.Contains(childNameFieldName))
                    {
                        dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + manufacturers.FIELD_MANUFACTURERNAME;
                    }
                }
                manufacturers = null;
            }
        }

        /// <summary>
        /// Brands are loaded without their own foreign keys when the table is missing. The
        /// expression is always assigned, so childNameFieldName must name an existing column.
        /// </summary>
        public void SetForeignKeys_Brand(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    Brands brands = new Brands();
                    if (dataTable.DataSet != null)
                    {
                        if (dataTable.DataSet.Tables.Count > 0)
                        {
                            // check if the brand table exists in the sent table.  if not, then load it in here.
                            DataTable brandsDataTable;
                            if (!dataTable.DataSet.Tables.Contains(brands.TABLE_NAME))
                            {
                                brandsDataTable = brands.LoadWithoutForeignKeys();
                                if (brandsDataTable != null)
                                {
                                    dataTable.DataSet.Tables.Add(brandsDataTable.Copy());
                                }
                            }

                            // set up the master-detail relationship
                            DataTable dataTable2 = dataTable.DataSet.Tables[brands.TABLE_NAME];

                            string strRelationName = brands.TABLE_NAME + "_" + childIDFieldName + "_" + "DataRelation";
                            // The relation object is built on every call but added only when no
                            // relation with that name exists yet.
                            DataRelation dataRelation = new DataRelation(strRelationName, dataTable2.Columns[brands.FIELD_BRANDID], dataTable.Columns[childIDFieldName], false);
                            if (dataTable.DataSet.Relations[strRelationName] == null)
                            {
                                dataTable.DataSet.Relations.Add(dataRelation);
                            }
                            dataTable.Columns[childNameFieldName].Expression = "Parent(" + strRelationName + ")." + brands.FIELD_BRANDDISPLAYNAME;
                        }
                    }
                    brands = null;
                }
            }
        }

        /// <summary>
        /// The table is looked up by the literal name "THREAD", while the relation name uses
        /// threads.TABLE_NAME. The relation is added without a name check, so this runs once per
        /// DataSet and child column; a repeat throws DuplicateNameException.
        /// </summary>
        public void SetForeignKeys_Thread(DataTable dataTable, string childIDFieldName, string childSwatchFieldName, string childColorFieldName, string childNameFieldName, string childColorFamilyIDFieldName)
        {
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    bool blnSuccess = false;
                    // check if the thread table exists in the sent table.  if not, then load it in here.
                    Threads threads = new Threads();
                    if (!dataTable.DataSet.Tables.Contains("THREAD"))
                    {
                        DataTable threadsDataTable = threads.LoadWithoutForeignValues();
                        if (threadsDataTable != null)
                        {
                            // When the copy or add fails, blnSuccess stays false, and no relation
                            // or expression is set up.
                            try
                            {
                                DataTable dataTable2 = threadsDataTable.Copy();
                                dataTable.DataSet.Tables.Add(dataTable2);
                                blnSuccess = true;
                            }
                            catch (OutOfMemoryException ex)
                            {
                                string strErrorMessage = ex.Message;
                                string strStackMessage = ex.StackTrace;
                            }
                            catch (Exception ex)
                            {
                                string strErrorMessage = ex.Message;
                                string strStackMessage = ex.StackTrace;
                            }
                        }
                    }
                    else
                    {
                        blnSuccess = true;
                    }
                    if (blnSuccess == true)
                    {
                        // set up the master-detail relationship
                        DataTable mappingDataTable = dataTable.DataSet.Tables["THREAD"];

                        string strRelationName = threads.TABLE_NAME + "_" + childIDFieldName + "_" + "DataRelation";
                        DataRelation dataRelation = new DataRelation(strRelationName, mappingDataTable.Columns[threads.FIELD_THREADID], dataTable.Columns[childIDFieldName], false);
                        dataTable.DataSet.Relations.Add(dataRelation);

                        // set expression
                        if (dataTable.Columns.Contains(childSwatchFieldName))
                        {
                            // Each of the four expressions is set only when its column exists, so
                            // callers may pass names of columns they lack.
                            dataTable.Columns[childSwatchFieldName].Expression = "Parent(" + strRelationName + ")." + threads.FIELD_THREADSWATCH;
                        }
                        if (dataTable.Columns.Contains(childColorFieldName))
                        {
                            dataTable.Columns[childColorFieldName].Expression = "Parent(" + strRelationName + ")." + threads.FIELD_THREADCOLOR;
                        }
                        if (dataTable.Columns.Contains(childNameFieldName))
                        {
                            dataTable.Columns[childNameFieldName].Expression = "Parent(" + strRelationName + ")." + threads.FIELD_THREADNAME;
                        }
                        if (dataTable.Columns.Contains(childColorFamilyIDFieldName))
                        {
                            dataTable.Columns[childColorFamilyIDFieldName].Expression = "Parent(" + strRelationName + ")." + threads.FIELD_THREADCOLORFAMILYID;
                        }
                    }
                    threads = null;
                }
            }
        }

        /// <summary>
        /// Color family items are loaded only when no category item table exists yet. A table
        /// already added for another category, for example by the brand type method, is reused as
        /// the parent.
        /// </summary>
        public void SetForeignKeys_ColorFamily(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    CategoryItems categoryItems = new CategoryItems();

                    if (!dataTable.DataSet.Tables.Contains(categoryItems.TABLE_NAME))
                    {
                        int colorFamilyCategoryID = GetCategoryID("COLORFAMILY");
                        DataTable colorFamilyTable = categoryItems.LoadByCategory(colorFamilyCategoryID, false);
                        if (colorFamilyTable != null)
                        {
                            // AcceptChanges makes the loaded rows Unchanged before Copy, which
                            // keeps row states, so the copy does not carry them as Added.
                            colorFamilyTable.AcceptChanges();
                            dataTable.DataSet.Tables.Add(colorFamilyTable.Copy());
                        }
                    }

                    DataTable colorFamilyDataTable = dataTable.DataSet.Tables[categoryItems.TABLE_NAME];
                    string relationName = categoryItems.TABLE_NAME + "_" + childIDFieldName + "_" + "DataRelation";
                    // The relation is created only when both key columns exist; the name
                    // expression below is still set whenever its column exists.
                    if (colorFamilyDataTable.Columns[categoryItems.FIELD_CATEGORYITEMID] != null && dataTable.Columns[childIDFieldName] != null)
                    {
                        DataRelation dataRelation = new DataRelation(relationName, colorFamilyDataTable.Columns[categoryItems.FIELD_CATEGORYITEMID], dataTable.Columns[childIDFieldName], false);

                        if (dataTable.DataSet.Relations[relationName] == null)
                        {
                            dataTable.DataSet.Relations.Add(dataRelation);
                        }
                    }

                    // set expression
                    if (dataTable.Columns.Contains(childNameFieldName))
                    {
                        dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + categoryItems.FIELD_CATEGORYITEMNAME;
                    }
                    categoryItems = null;
                }
            }
        }

        public void SetForeignKeys_Parent(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    // Renaming the table to "PARENT" lets the full category item list sit beside a
                    // category item table that another SetForeignKeys method may have added.
                    string PARENT_TABLENAME = "PARENT";
                    CategoryItems categoryItems = new CategoryItems();

                    if (dataTable.DataSet != null)
                    {
                        if (!dataTable.DataSet.Tables.Contains(PARENT_TABLENAME))
                        {
                            DataTable parentDataTable = categoryItems.Load();
                            if (parentDataTable != null)
                            {
                                parentDataTable.TableName = PARENT_TABLENAME;
                                parentDataTable.AcceptChanges();
                                dataTable.DataSet.Tables.Add(parentDataTable.Copy());
                            }
                        }
                    }

                    DataTable parentDataTable2 = dataTable.DataSet.Tables[PARENT_TABLENAME];
                    string strRelationName = PARENT_TABLENAME + "_" + childIDFieldName + "_" + "DataRelation";
                    DataRelation dataRelation;
                    dataRelation = new DataRelation(strRelationName, parentDataTable2.Columns[categoryItems.FIELD_CATEGORYITEMID], dataTable.Columns[childIDFieldName], false);

                    if (dataTable.DataSet.Relations[strRelationName] == null)
                    {
                        dataTable.DataSet.Relations.Add(dataRelation);
                    }
                    // set expression
                    try
                    {
                        // A DataException from the expression is caught, and the column is left
                        // without an expression.
                        dataTable.Columns[childNameFieldName].Expression = "Parent(" + strRelationName + ")." + categoryItems.FIELD_CATEGORYITEMNAME;
                    }
                    catch (DataException ex)
                    {
                        string strErrorMessage = ex.Message;
                        string strStackMessage = ex.StackTrace;
                    }
                    categoryItems = null;
                }
            }
        }

        /// <summary>
        /// The "_TYPE_" suffix differs from the weight and spool names, so all three relations can
        /// hang off the same child column. This one is added unconditionally, so call once per
        /// DataSet and child column.
        /// </summary>
        public void SetForeignKeys_CategoryItem_BrandType(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    CategoryItems categoryItems = new CategoryItems();

                    if (!dataTable.DataSet.Tables.Contains(categoryItems.TABLE_NAME))
                    {
                        int brandTypeCategoryID = GetCategoryID("THREADTYPE");
                        DataTable brandTypeTable = categoryItems.LoadByCategory(brandTypeCategoryID, false);
                        if (brandTypeTable != null)
                        {
                            brandTypeTable.AcceptChanges();
                            dataTable.DataSet.Tables.Add(brandTypeTable.Copy());
                        }
                    }

                    DataTable categoryItemDataTable = dataTable.DataSet.Tables[categoryItems.TABLE_NAME];
                    string relationName = categoryItems.TABLE_NAME + "_" + childIDFieldName + "_TYPE_" + "DataRelation";
                    DataRelation dataRelation = new DataRelation(relationName, categoryItemDataTable.Columns[categoryItems.FIELD_CATEGORYITEMID], dataTable.Columns[childIDFieldName], false);
                    dataTable.DataSet.Relations.Add(dataRelation);

                    // set expression
                    if (dataTable.Columns.Contains(childNameFieldName))
                    {
                        dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + categoryItems.FIELD_CATEGORYITEMNAME;
                    }
                    categoryItems = null;
                }
            }
        }

        /// <summary>
        /// Same pattern as the brand type method, with the "_WEIGHT_" suffix; the category items
        /// come from "THREADWEIGHT" only when no category item table exists yet.
        /// </summary>
        public void SetForeignKeys_CategoryItem_BrandWeight(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    CategoryItems categoryItems = new CategoryItems();

                    if (!dataTable.DataSet.Tables.Contains(categoryItems.TABLE_NAME))
                    {
                        int brandWeightCategoryID = GetCategoryID("THREADWEIGHT");
                        DataTable brandWeightTable = categoryItems.LoadByCategory(brandWeightCategoryID, false);
                        if (brandWeightTable != null)
                        {
                            brandWeightTable.AcceptChanges();
                            dataTable.DataSet.Tables.Add(brandWeightTable.Copy());
                        }
                    }
                    DataTable categoryItemDataTable = dataTable.DataSet.Tables[categoryItems.TABLE_NAME];
                    string relationName = categoryItems.TABLE_NAME + "_" + childIDFieldName + "_WEIGHT_" + "DataRelation";
                    DataRelation dataRelation = new DataRelation(relationName, categoryItemDataTable.Columns[categoryItems.FIELD_CATEGORYITEMID], dataTable.Columns[childIDFieldName], false);
                    dataTable.DataSet.Relations.Add(dataRelation);

                    // set expression
                    if (dataTable.Columns.Contains(childNameFieldName))
                    {
                        dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + categoryItems.FIELD_CATEGORYITEMNAME;
                    }
                    categoryItems = null;
                }
            }
        }

        /// <summary>
        /// Same pattern with the "_SPOOL_" suffix; an existing category item table is reused as the
        /// parent whatever category it was loaded for.
        /// </summary>
        public void SetForeignKeys_CategoryItem_BrandSpool(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    CategoryItems categoryItems = new CategoryItems();

                    if (!dataTable.DataSet.Tables.Contains(categoryItems.TABLE_NAME))
                    {
                        int threadSpoolCategoryID = GetCategoryID("THREADSPOOL");
                        DataTable threadSpoolTable = categoryItems.LoadByCategory(threadSpoolCategoryID, false);
                        if (threadSpoolTable != null)
                        {
                            threadSpoolTable.AcceptChanges();
                            dataTable.DataSet.Tables.Add(threadSpoolTable.Copy());
                        }
                    }

                    DataTable categoryItemDataTable = dataTable.DataSet.Tables[categoryItems.TABLE_NAME];
                    string relationName = categoryItems.TABLE_NAME + "_" + childIDFieldName + "_SPOOL_" + "DataRelation";
                    DataRelation dataRelation = new DataRelation(relationName, categoryItemDataTable.Columns[categoryItems.FIELD_CATEGORYITEMID], dataTable.Columns[childIDFieldName], false);
                    dataTable.DataSet.Relations.Add(dataRelation);

                    // set expression
                    if (dataTable.Columns.Contains(childNameFieldName))
                    {
                        dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + categoryItems.FIELD_CATEGORYITEMNAME;
                    }
                    categoryItems = null;
                }
            }
        }

        /// <summary>
        /// Two relations run in opposite directions between the same columns: one for Count and Sum
        /// over inventory rows, and one for Parent lookups of location and notes.
        /// </summary>
        public void SetForeignKeys_Inventory(DataTable dataTable, string childIDFieldName, string childIsInInventoryFieldName, string childInventoryAmountFieldName, string childInventoryLocationFieldName, string childInventoryNotesFieldName)
        {
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    InventoryThreads inventoryThreads = new InventoryThreads();
                    // check if the inventory threads table exists in the sent table.  if not, then load it in here.
                    DataTable inventoryThreadsDataTable;
                    if (!dataTable.DataSet.Tables.Contains("INVENTORYTHREAD"))
                    {
                        inventoryThreadsDataTable = inventoryThreads.LoadWithoutDuplicates();
                        if (inventoryThreadsDataTable != null)
                        {
                            dataTable.DataSet.Tables.Add(inventoryThreadsDataTable.Copy());
                        }
                    }

                    // set up the master-detail relationship
                    DataTable dataTable2 = dataTable.DataSet.Tables["INVENTORYTHREAD"];

                    string strRelationName;
                    DataRelation dataRelation;
                    if (dataTable2.Columns.Contains(inventoryThreads.FIELD_INVENTORYTHREADTHREADID))
                    {
                        if (dataTable.Columns.Contains(childIDFieldName))
                        {
                            // Here dataTable is the parent and the inventory table the child,
                            // which is what the Child() aggregates below need.
                            strRelationName = childIDFieldName + "_" + inventoryThreads.FIELD_INVENTORYTHREADTHREADID + "_DataRelation";
                            dataRelation = new DataRelation(strRelationName, dataTable.Columns[childIDFieldName], dataTable2.Columns[inventoryThreads.FIELD_INVENTORYTHREADTHREADID], false);

                            if (dataTable.DataSet.Relations[strRelationName] == null)
                            {
                                dataTable.DataSet.Relations.Add(dataRelation);
                            }

                            // set expression
                            if (dataTable.Columns.Contains(childIsInInventoryFieldName))
                            {
                                // A thread with two inventory rows gets 1, and one with none gets
                                // 0.
                                dataTable.Columns[childIsInInventoryFieldName].Expression = "IIF(Count(Child(" + strRelationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADTHREADID + ") = 0, 0, 1)";
                            }
                            try
                            {
                                if (dataTable.Columns.Contains(childInventoryAmountFieldName))
                                {
                                    // Adds up the amounts of matching inventory rows; a failure
                                    // here is caught, and the column keeps any earlier expression.
                                    dataTable.Columns[childInventoryAmountFieldName].Expression = "Sum(Child(" + strRelationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADAMOUNT + ")";
                                }
                            }
                            catch (Exception ex)
                            {
                                string strErrorMessage = ex.Message;
                                string strStackMessage = ex.StackTrace;
                                bool blnError = false;
                            }
                        }
                    }

                    if (dataTable2.Columns.Contains(inventoryThreads.FIELD_INVENTORYTHREADTHREADID))
                    {
                        if (dataTable.Columns.Contains(childIDFieldName))
                        {
                            // In this relation the inventory table is the parent, so each row can
                            // read location and notes through Parent().
                            string strRelationName2 = inventoryThreads.FIELD_INVENTORYTHREADTHREADID + "_" + childIDFieldName + "_DataRelation";
                            DataRelation dataRelation2 = new DataRelation(strRelationName2, dataTable2.Columns[inventoryThreads.FIELD_INVENTORYTHREADTHREADID], dataTable.Columns[childIDFieldName], false);

                            if (dataTable.DataSet.Relations[strRelationName2] == null)
                            {
                                dataTable.DataSet.Relations.Add(dataRelation2);
                            }

                            try
                            {
                                // set expression
                                if (dataTable.Columns.Contains(childInventoryLocationFieldName))
                                {
                                    dataTable.Columns[childInventoryLocationFieldName].Expression = "Parent(" + strRelationName2 + ")." + inventoryThreads.FIELD_INVENTORYTHREADLOCATION;
                                }
                                if (dataTable.Columns.Contains(childInventoryNotesFieldName))
                                {
                                    dataTable.Columns[childInventoryNotesFieldName].Expression = "Parent(" + strRelationName2 + ")." + inventoryThreads.FIELD_INVENTORYTHREADNOTES;
                                }
                            }
                            catch (Exception ex)
                            {
                                string strErrorMessage = ex.Message;
                                string strStackMessage = ex.StackTrace;
                                bool blnError = false;
                            }
                        }
                    }
                    inventoryThreads = null;
                }
            }
        }

        // to handle thread select in who bought where chart
        public void SetForeignKeys_Inventory(DataTable dataTable, string childIDFieldName, string childIsInInventoryFieldName, string childInventoryAmountFieldName, string childInventoryLocationFieldName, string childInventoryNotesFieldName, string childInventoryIDFieldName)
        {
            // Unlike the overload above, no column is checked, so every named column must exist.
            // The IsInInventory expression sits outside the try and can throw to the caller; the
            // other four stop at the first failure.
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    InventoryThreads inventoryThreads = new InventoryThreads();
                    // check if the inventory threads table exists in the sent table.  if not, then load it in here.
                    DataTable inventoryThreadsDataTable;
                    if (!dataTable.DataSet.Tables.Contains("INVENTORYTHREAD"))
                    {
                        inventoryThreadsDataTable = inventoryThreads.LoadWithoutDuplicates();
                        if (inventoryThreadsDataTable != null)
                        {
                            dataTable.DataSet.Tables.Add(inventoryThreadsDataTable.Copy());
                        }
                    }

                    // set up the master-detail relationship
                    DataTable dataTable2 = dataTable.DataSet.Tables["INVENTORYTHREAD"];

                    string strRelationName = childIDFieldName + "_" + inventoryThreads.FIELD_INVENTORYTHREADTHREADID + "_DataRelation";
                    DataRelation dataRelation = new DataRelation(strRelationName, dataTable.Columns[childIDFieldName], dataTable2.Columns[inventoryThreads.FIELD_INVENTORYTHREADTHREADID], false);

                    if (dataTable.DataSet.Relations[strRelationName] == null)
                    {
                        dataTable.DataSet.Relations.Add(dataRelation);
                    }

                    string strRelationName2 = inventoryThreads.FIELD_INVENTORYTHREADTHREADID + "_" + childIDFieldName + "_DataRelation";
                    DataRelation dataRelation2 = new DataRelation(strRelationName2, dataTable2.Columns[inventoryThreads.FIELD_INVENTORYTHREADTHREADID], dataTable.Columns[childIDFieldName], false);

                    if (dataTable.DataSet.Relations[strRelationName2] == null)
                    {
                        dataTable.DataSet.Relations.Add(dataRelation2);
                    }

                    // set expression
                    dataTable.Columns[childIsInInventoryFieldName].Expression = "IIF(Count(Child(" + strRelationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADTHREADID + ") = 0, 0, 1)";
                    try
                    {
                        dataTable.Columns[childInventoryAmountFieldName].Expression = "Sum(Child(" + strRelationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADAMOUNT + ")";
                        dataTable.Columns[childInventoryLocationFieldName].Expression = "Parent(" + strRelationName2 + ")." + inventoryThreads.FIELD_INVENTORYTHREADLOCATION;
                        dataTable.Columns[childInventoryNotesFieldName].Expression = "Parent(" + strRelationName2 + ")." + inventoryThreads.FIELD_INVENTORYTHREADNOTES;
                        dataTable.Columns[childInventoryIDFieldName].Expression = "Parent(" + strRelationName2 + ")." + inventoryThreads.FIELD_INVENTORYTHREADINVENTORYID;
                    }
                    catch (Exception ex)
                    {
                        string strErrorMessage = ex.Message;
                        string strStackMessage = ex.StackTrace;
                    }
                    inventoryThreads = null;
                }
            }
        }
        
        /// <summary>
        /// Displays a message box.
        /// </summary>
        public void displayMessage(string message, string caption, MessageBoxButtons buttons)
        {
            // The message box has no owner window; the form helper class shows it.
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            commonFormFunctions.MsgBox(null, message, caption, buttons);
            commonFormFunctions = null;
        }

        // for inventoried threads

        /// <summary>
        /// Returns the DataTable containing foriegn values.
        /// </summary>
        public DataTable SetInventoryForeignValues(DataTable dataTable, string threadIDFieldName, bool isMatch)
        {
            // Each SetInventoryForeignValues and SetThreadForeignValues overload creates a new
            // manager and returns whatever it gives back.
            ForeignInventoryValuesManager foreignValuesManager = new ForeignInventoryValuesManager();
            dataTable = foreignValuesManager.SetInventoryForeignValues(dataTable, threadIDFieldName, isMatch);
            foreignValuesManager = null;
            return dataTable;
        }

        /// <summary>
        /// Returns the DataTable containing foriegn values.
        /// </summary>
        public DataTable SetInventoryForeignValues(DataTable inventoryThreadsDataTable, DataTable dataTable, string threadIDFieldName, bool isMatch)
        {
            ForeignInventoryValuesManager foreignValuesManager = new ForeignInventoryValuesManager();
            dataTable = foreignValuesManager.SetInventoryForeignValues(inventoryThreadsDataTable, dataTable, threadIDFieldName, isMatch);
            foreignValuesManager = null;
            return dataTable;
        }

        /// <summary>
        /// Returns the DataTable containing foriegn values.
        /// </summary>
        public DataTable SetInventoryForeignValues(DataTable dataTable, string threadIDFieldName, string inventoryChartIDs, bool isMatch)
        {
            ForeignInventoryValuesManager foreignValuesManager = new ForeignInventoryValuesManager();
            dataTable = foreignValuesManager.SetInventoryForeignValues(dataTable, threadIDFieldName, inventoryChartIDs, isMatch);
            foreignValuesManager = null;
            return dataTable;
        }

        /// <summary>
        /// Returns the DataRow containing foriegn values.
        /// </summary>
        public DataRow SetInventoryForeignValues(DataRow dataRow, int threadid, bool isMatch)
        {
            ForeignInventoryValuesManager foreignValuesManager = new ForeignInventoryValuesManager();
            dataRow = foreignValuesManager.SetInventoryDataRow(dataRow, threadid);
            foreignValuesManager = null;
            return dataRow;
        }

        /// <summary>
        /// Returns the DataTable containing foriegn values.
        /// </summary>
        public DataTable SetInventoryForeignValues(DataTable dataTable, string threadIDFieldName, bool isInInventory, string inventoryChartIDs, bool isMatch)
        {
            ForeignInventoryValuesManager foreignValuesManager = new ForeignInventoryValuesManager();
            dataTable = foreignValuesManager.SetInventoryForeignValues(dataTable, threadIDFieldName, isInInventory, inventoryChartIDs, isMatch);
            foreignValuesManager = null;
            return dataTable;
        }

        /// <summary>
        /// Returns the inventory DataTable for the where clause.
        /// </summary>
        public DataTable GetInventoryDataTable(string whereClause)
        {
            InventoryThreads inventoryThreads = new InventoryThreads();
            // The where clause is passed to LoadByWhereClause unchanged.
            DataTable dataTable = inventoryThreads.LoadByWhereClause(whereClause);
            inventoryThreads = null;
            return dataTable;
        }

        /// <summary>
        /// Returns the favorites DataTable for the where clause.
        /// </summary>
        public DataTable GetFavoriteDataTable(string whereClause)
        {
            FavoriteThreads favoriteThreads = new FavoriteThreads();
            DataTable dataTable = favoriteThreads.LoadByWhereClause(whereClause);
            favoriteThreads = null;
            return dataTable;
        }

        /// <summary>
        /// Returns the DataTable containing foriegn values.
        /// </summary>
        public DataTable SetThreadForeignValues(DataTable dataTable, string brandIDFieldName, string threadIDFieldName, bool isMatch)
        {
            ForeignThreadValuesManager foreignValuesManager = new ForeignThreadValuesManager();
            dataTable = foreignValuesManager.SetThreadForeignValues(dataTable, brandIDFieldName, threadIDFieldName, isMatch);
            foreignValuesManager = null;
            return dataTable;
        }

        /// <summary>
        /// Returns the DataTable containing foriegn values.
        /// </summary>
        public DataTable SetThreadForeignValues(DataTable dataTable, string brandIDFieldName, string matchBrandIDFieldName, string threadIDFieldName, string matchThreadIDFieldName, bool isMatch)
        {
            ForeignThreadValuesManager foreignValuesManager = new ForeignThreadValuesManager();
            dataTable = foreignValuesManager.SetThreadForeignValues(dataTable, brandIDFieldName, matchBrandIDFieldName, threadIDFieldName, matchThreadIDFieldName, isMatch);
            foreignValuesManager = null;
            return dataTable;
        }

        /// <summary>
        /// Returns the DataTable containing foriegn values.
        /// </summary>
        public DataTable SetThreadForeignValues(DataTable dataTable, string brandIDFieldName, string matchBrandIDFieldName, string threadIDFieldName, string matchThreadIDFieldName, bool isMatch, bool setIsInInventory)
        {
            ForeignThreadValuesManager foreignValuesManager = new ForeignThreadValuesManager();
            dataTable = foreignValuesManager.SetThreadForeignValues(dataTable, brandIDFieldName, matchBrandIDFieldName, threadIDFieldName, matchThreadIDFieldName, isMatch, setIsInInventory);
            foreignValuesManager = null;
            return dataTable;
        }

        /// <summary>
        /// Returns the DataRow containing foriegn values.
        /// </summary>
        public DataRow SetThreadForeignValues(DataRow dataRow, int threadid, bool isMatch)
        {
            ForeignThreadValuesManager foreignValuesManager = new ForeignThreadValuesManager();
            dataRow = foreignValuesManager.SetThreadDataRow(dataRow, threadid, isMatch);
            foreignValuesManager = null;
            return dataRow;
        }

        /// <summary>
        /// Returns the current highest id in the datatable by checking the idFieldName field.
        /// </summary>
        public int GetCurrentHighestID(DataTable dataTable, string idFieldName)
        {
            // Returns 0 for a null or empty table. For example, ids 3, "x" and 12 give 12, because
            // text that is not a number is skipped.
            int returnID = 0;
            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Deleted rows are skipped because reading their current values throws
                    // DeletedRowInaccessibleException.
                    if (dataRow.RowState != DataRowState.Deleted)
                    {
                        if (isNumber(dataRow[idFieldName].ToString()))
                        {
                            returnID = Math.Max(returnID, Convert.ToInt32(dataRow[idFieldName].ToString()));
                        }
                    }
                }
            }
            return returnID;
        }

        /// <summary>
        /// Returns integer value of next available ID
        /// </summary>
        public int GetNextID(int nextID, string maxIDSprocName, string tableName, string idFieldName)
        {
            // For example, nextID 0 with MAXID 12 gives 12, then 500012 and finally 500013; a
            // nextID of 500013 gives 500014.
            string MAXID = "MAXID";
            if (nextID == 0)
            {
                int tempID = 0;
                // Uses the stored-procedure overload with no parameters, and the result must have
                // a MAXID column; a DBNull MAXID counts as 0, giving 500001.
                DataTable dataTable = GetUserDataTable(maxIDSprocName, null, tableName);
                if (dataTable != null)
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        if (!DBNull.Value.Equals(dataTable.Rows[0][MAXID]))
                        {
                            tempID = System.Convert.ToInt32(dataTable.Rows[0][MAXID]);
                        }
                    }
                }
                nextID = tempID;
                dataTable = null;
            }
            // Any value below 500000, including 0, is raised by 500000 before the final increment.
            if (nextID < 500000)
            {
                nextID = nextID + 500000;
            }
            nextID = nextID + 1;
            return nextID;
        }

        /// <summary>
        /// Returns bool whether the registry key value is saved
        /// </summary>
        public bool SaveRegistry(string valueName, string fileXML)
        {
            // Stores fileXML under valueName through RegistryManager and returns its success flag.
            bool success = false;
            RegistryManager registryManager = new RegistryManager();
            success = registryManager.SaveRegistryKeyValue(valueName, fileXML);
            registryManager = null;
            return success;
        }

        /// <summary>
        /// Returns the first dataRow containing searchText text in fieldName field
        /// </summary>
        public DataRow Find(DataTable dataTable, string name, string fieldName)
        {
            DataRow dataRow = null;

            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            // dataTable must not be null; a missing field column returns null without searching.
            if (dataTable.Columns.Contains(fieldName))
            {
                // The first search uses the name as encoded by
                // CommonFormatFunctions.FormatStringForSave, a separate class's method.
                DataRow[] dataRows = dataTable.Select(fieldName + " = '" + commonFormatFunctions.FormatStringForSave(name) + "'");
                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
                else
                {
                    // The fallback doubles quotes for the filter literal: "O'Hara" becomes
                    // "O''Hara", so the filter reads fieldName = 'O''Hara'. The caller's string is
                    // not changed.
                    string strApos = "'";
                    if (name.Contains(strApos))
                    {
                        name = name.Replace(strApos, strApos + strApos);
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
