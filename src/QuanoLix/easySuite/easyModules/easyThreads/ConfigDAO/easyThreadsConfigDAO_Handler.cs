/*
 * Wraps a data access manager and a registry manager with helpers for the configuration data
 * classes. Each data method creates a new DALManager, forwards the call and drops the instance, so
 * no connection or table is held between calls. User data rows carry a CHANGECODE that SetUserData
 * applies to a system table by adding a row, overwriting one or flagging one as deleted. The
 * LoadUserData overloads feed it every user row, or only rows matching an id or a name. The rest
 * are stateless helpers for id allocation, boolean and text conversion, message boxes and opening
 * a URL.
 */
#region Usings
using System;
using System.IO;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Windows;
using MessageBox = System.Windows.Forms.MessageBox;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.DALController;
using Microsoft.Win32;



#endregion

namespace QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO
{
    public class easyThreadsConfigDAO_Handler
    {
        /// <summary>
        /// Names must match the text stored in the CHANGECODE column, since SetUserData parses that
        /// text with Enum.Parse. UNKNOWN is the default for an empty code and makes no change.
        /// </summary>
        public enum ChangeCode
        {
            ADD,
            CHANGE,
            DELETE,
            UNKNOWN
        }

        #region ERROR TRAP
        private const String MODULENAME = "easyThreadsConfigDAO_Handler.cs";
        /// <summary>
        /// Used by OpenIE to record failures, tagged with MODULENAME.
        /// </summary>
        ErrorLogger errorLogger = new ErrorLogger();
        #endregion

        #region CONST VARS
        /// <summary>
        /// SQL fragments with their surrounding spaces built in, so they can be concatenated
        /// directly. FIELD_CHANGECODE names the column SetUserData reads.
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
        public readonly string SQLSCRIPT_TABLEDELIMITER = ".";
        public readonly string SQLSCRIPT_FIELDDELIMITER = ", ";
        public readonly string SQLSCRIPT_LEFT_BRACKET = "[";
        public readonly string SQLSCRIPT_RIGHT_BRACKET = "]";
        public readonly string SQLSCRIPT_LEFT_PARENTHESIS = "(";
        public readonly string SQLSCRIPT_RIGHT_PARENTHESIS = ")";
        public readonly string SQLSCRIPT_LESSTHANOREQUALTO = " <= ";
        public readonly string SQLSCRIPT_GREATERTHANOREQUALTO = " >= ";
        public readonly string SQLSCRIPT_EQUALS = " = ";
        public readonly string SQLSCRIPT_END = ";";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        #endregion
 
        public easyThreadsConfigDAO_Handler()
        {

        }

        #region CLASS VARS
        private string systemConnectionString;
        private string userConnectionString;
        private string programDirectory = "";
        private string userDataDirectory = "";
        #endregion

        #region PROPERTIES
        public string SystemConnectionString
        {
            // Each read creates a DALManager and fetches the string again, so a value assigned
            // through the setter is replaced on the next read.
            get
            {
                DALManager theDataAccessManager = new DALManager();
                systemConnectionString = theDataAccessManager.SystemConnectionString;
                theDataAccessManager = null;

                return systemConnectionString;
            }
            set
            {
                systemConnectionString = value;
            }
        }
        public string UserConnectionString
        {
            // Same as SystemConnectionString: the value is fetched anew on every read.
            get
            {
                DALManager theDataAccessManager = new DALManager();
                userConnectionString = theDataAccessManager.UserConnectionString;
                theDataAccessManager = null;

                return userConnectionString;
            }
            set
            {
                userConnectionString = value;
            }
        }
        public string ProgramDirectory
        {
            get
            {
                // The manager is asked only while the field is empty, so a non-empty value,
                // whether set through the setter or fetched once, is kept.
                if (programDirectory == "")
                {
                    DALManager theDataAccessManager = new DALManager();
                    programDirectory = theDataAccessManager.Directory_Program;
                    theDataAccessManager = null;

                    return programDirectory;
                }
                else
                    return programDirectory;
            }
            set
            {
                programDirectory = value;
            }
        }
        public string UserDataDirectory
        {
            get
            {
                // Unlike ProgramDirectory, this is fetched anew on every read.
                DALManager theDataAccessManager = new DALManager();
                userDataDirectory = theDataAccessManager.Directory_UserData;
                theDataAccessManager = null;

                return userDataDirectory;
            }
            set
            {
                userDataDirectory = value;
            }
        }
        #endregion
        
        #region Conversions
        public bool ConvertStringToBoolean(string booleanString)
        {
            bool returnValue = false;

            // Case-insensitive: "True" and "1" give true, while "false", "0" and any other text,
            // such as "yes", give false. A null string throws from ToLower.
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
        public string ConvertBooleanToString(bool boolean)
        {
            // Always returns lower case "true" or "false", which ConvertStringToBoolean reads
            // back.
            string returnValue = "false";

            if (boolean == true)
            {
                returnValue = "true";
            }
            else if (boolean == false)
            {
                returnValue = "false";
            }

            return returnValue;
        }
        public int ConvertBooleanToInt(bool boolean)
        {
            // Gives 1 or 0, which ConvertStringToBoolean also accepts once turned into text.
            int returnValue = 0;

            if (boolean == true)
            {
                returnValue = 1;
            }
            else if (boolean == false)
            {
                returnValue = 0;
            }

            return returnValue;
        }

        #endregion

        #region INTERACT WITH DALManager
        /// <summary>
        /// Runs SQL text against the system database; the overload below runs a stored procedure
        /// with parameters instead. Results, including null, are passed through unchanged.
        /// </summary>
        public DataTable GetSystemDataTable(string sqlScript, string tableName)
        {
            DataTable result = null;


            DALManager theDataAccessManager = new DALManager();
            result = theDataAccessManager.GetSystemDataTable(sqlScript, tableName);
            theDataAccessManager = null;

            return result;
        }
        public DataTable GetSystemDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
        {
            DataTable result = null;


            DALManager theDataAccessManager = new DALManager();
            result = theDataAccessManager.GetSystemDataTable(sprocName, parameters, tableName);
            theDataAccessManager = null;

            return result;
        }
        /// <summary>
        /// Same pair as above, but against the user database.
        /// </summary>
        public DataTable GetUserDataTable(string sqlScript, string tableName)
        {
            DataTable result = null;


            DALManager theDataAccessManager = new DALManager();
            result = theDataAccessManager.GetUserDataTable(
                                                sqlScript,
                                                tableName
                                                );
            theDataAccessManager = null;

            return result;
        }
        public DataTable GetUserDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
        {
            DataTable result = null;


            DALManager theDataAccessManager = new DALManager();
            result = theDataAccessManager.GetUserDataTable(
                                                sprocName,
                                                parameters,
                                                tableName
                                                );
            theDataAccessManager = null;

            return result;
        }
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName)
        {
            // Each user row is applied in table order, so later rows act on the result of earlier
            // ones. For example, an ADD followed by a CHANGE of the same id edits the newly added
            // row.
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
            }

            return systemDataTable;
        }
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, int id)
        {
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                // The id column is read as text and converted, so an empty or non-numeric id
                // throws FormatException.
                int userDataRow_ID = Convert.ToInt32(userDataRow[idFieldName].ToString());
                if (userDataRow_ID == id)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return systemDataTable;
        }
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string nameFieldName, string isDeletedFieldName, string name)
        {
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                string userDataRow_Name = userDataRow[nameFieldName].ToString();
                // Ordinal, case-sensitive string comparison: only rows whose name equals name
                // exactly are applied.
                if (userDataRow_Name == name)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return systemDataTable;
        }
        public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string isDeletedFieldName)
        {
            DataRow dr = null;
            ChangeCode changeCode = ChangeCode.UNKNOWN;

            // A null row, or a CHANGECODE that is empty or DBNull, leaves changeCode as UNKNOWN,
            // so the switch does nothing and the table comes back untouched. An unrecognised code
            // makes Enum.Parse throw.
            if (userDataRow != null)
            {
                if (userDataRow[FIELD_CHANGECODE].ToString() != "")
                {
                    changeCode = (ChangeCode)Enum.Parse(typeof(ChangeCode), userDataRow[FIELD_CHANGECODE].ToString());
                }
            }
            switch (changeCode)
            {
                case ChangeCode.ADD:
                    DataRow newDataRow = systemDataTable.NewRow();
                    // Columns are copied by position, so the user table must hold at least the
                    // system table's columns, in the same order. Any extra trailing user columns
                    // are ignored.
                    for (int colCntr = 0; colCntr < systemDataTable.Columns.Count; colCntr++)
                    {
                        newDataRow[colCntr] = userDataRow[colCntr];
                    }
                    systemDataTable.Rows.Add(newDataRow);
                    break;
                case ChangeCode.CHANGE:
                    // Rows are matched by id. If the system table has no such row, the change is
                    // skipped rather than turned into an add.
                    dr = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
                    if (dr != null)
                    {
                        for (int colCntr = 0; colCntr < dr.Table.Columns.Count; colCntr++)
                        {
                            dr[colCntr] = userDataRow[colCntr];
                        }
                    }
                    break;
                case ChangeCode.DELETE:
                    dr = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
                    if (dr != null)
                    {
                        // Deletion only sets the flag column to true; the row stays in the table.
                        dr[isDeletedFieldName] = true;
                    }
                    break;
            }

            return systemDataTable;
        }
        private DataRow getDataRow(DataTable dataTable, string idFieldName, int id)
        {
            DataRow foundDataRow = null;

            DataRow[] drArr;
            // Builds a filter such as ID = '7' from idFieldName and returns the first matching
            // row, or null when none match.
            drArr = dataTable.Select(idFieldName + " = '" + id + "'");
            if (drArr.Length > 0)
            {
                foundDataRow = drArr[0];
            }

            return foundDataRow;
        }

        #region Insert, update, delete
        /// <summary>
        /// ExecuteScript and ExecuteNonQueryScript both forward to DALManager.ExecuteScript with
        /// the given connection string and return its result.
        /// </summary>
        public bool ExecuteScript(string sqlScript, string connectionString)
        {
            bool result = false;


            DALManager theDataAccessManager = new DALManager();
            result = theDataAccessManager.ExecuteScript(sqlScript, connectionString);
            theDataAccessManager = null;

            return result;
        }
        public bool ExecuteNonQueryScript(string sqlScript, string connectionString)
        {
            bool result = false;


            DALManager theDataAccessManager = new DALManager();
            result = theDataAccessManager.ExecuteScript(sqlScript, connectionString);
            theDataAccessManager = null;

            return result;
        }
        /// <summary>
        /// Runs a stored procedure against whichever connection string the caller passes, e.g.
        /// SystemConnectionString or UserConnectionString.
        /// </summary>
        public bool ExecuteSproc(string sprocName, OleDbParameter[] parameters, string connectionString)
        {
            bool result = false;


            DALManager theDataAccessManager = new DALManager();
            result = theDataAccessManager.ExecuteSproc(sprocName, parameters, connectionString);
            theDataAccessManager = null;

            return result;
        }
        #endregion

        #region Utility type methods
        public bool SetField(DataTable dataTable, DataRow dataRow, string fieldName, object value)
        {
            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(fieldName))
                {
                    // The column's ReadOnly flag is cleared for the write and then put back, so
                    // read-only columns can still be set here. The method returns true even when
                    // the table is null, the column is missing or the row is null.
                    bool readOnly = dataTable.Columns[fieldName].ReadOnly;

                    dataTable.Columns[fieldName].ReadOnly = false;
                    if (dataRow != null)
                    {
                        dataRow[fieldName] = value;
                    }
                    dataTable.Columns[fieldName].ReadOnly = readOnly;
                }
            }

            return true;
        }
        public string getKey()
        {
            string key = "";


            // Both registry helpers create a new RegistryManager per call and return its value.
            RegistryManager theRegistryManager = new RegistryManager();
            key = theRegistryManager.getKey();
            theRegistryManager = null;

            return key;
        }
        public string GetRegistryKeyValue(string valuename)
        {
            string regvalue = "";


            RegistryManager theRegistryManager = new RegistryManager();
            regvalue = theRegistryManager.GetRegistryKeyValue(valuename);
            theRegistryManager = null;

            return regvalue;

        }
        /// <summary>
        /// Thin wrapper over the Windows Forms message box; window may be null for a box with no
        /// owner.
        /// </summary>
        public DialogResult MsgBox(IWin32Window window, string message, string caption, MessageBoxButtons buttons)
        {
            DialogResult dialogResult = MessageBox.Show(window, message, caption, buttons);

            return dialogResult;
        }
        public int GetNextID(int nextid, string idfieldname, string tablename)
        {
            int nextID = 0;
            // A nonzero nextid is used as is and only incremented, with no 500000 shift; for
            // example, 7 gives 8.
            if (nextid != 0)
            {
                nextID = nextid;
            }
            else
            {
                // Otherwise the highest id in the user table is read. An empty table yields
                // DBNull, whose text is empty and is treated as 0.
                string sqlScript = "SELECT MAX(" + idfieldname + ") FROM " + tablename;
                DataTable dt = GetUserDataTable(sqlScript, tablename);
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        string str = dt.Rows[0][0].ToString();
                        if (str == "")
                        {
                            str = "0";
                        }
                        nextID = Convert.ToInt32(str);
                    }
                }
                // Ids below 500000 are moved up by 500000 before the final increment. A maximum of
                // 120 gives 500121, an empty table gives 500001, and a maximum of 500200 gives
                // 500201.
                if (nextID < 500000)
                {
                    nextID = nextID + 500000;
                }
            }
            nextID = nextID + 1;
            return nextID;
        }
        public string FormatStringForDisplay(string strText)
        {
            // Turns the markers written by FormatStringForSave back into text. #10; becomes a line
            // break, apos; a quote, amp; an ampersand and #92; a backslash. (R), (C) and (TM)
            // become their symbols, and one fixed word is lower-cased.
            string newtext = strText;
            if ((newtext != null))
            {
                newtext = newtext.Replace("#10;", "\r\n");
                newtext = newtext.Replace("apos;", "'");
                newtext = newtext.Replace("amp;", "&");
                newtext = newtext.Replace("&&", "&");
                newtext = newtext.Replace("(R)", "®");
                newtext = newtext.Replace("(C)", "©");
                newtext = newtext.Replace("(TM)", "™");
                newtext = newtext.Replace("amp;trade;", "™");
                newtext = newtext.Replace("amp;amp;trade;", "™");
                newtext = newtext.Replace("EasyThreads", "easythreads");
                newtext = newtext.Replace("#92;", @"\");
            }

            return newtext;
        }
        public string FormatStringForSave(string strText)
        {
            string newtext = strText;
            if ((newtext != null))
            {
                // Replacements run in order: line breaks, ampersands and quotes become markers,
                // and symbols become (R), (C) and (TM). Adjacent tags are then split onto separate
                // lines, doubled amp; markers are collapsed and backslashes become #92;. For
                // example, "a & b's" becomes "a amp; bapos;s".
                newtext = newtext.Replace("\r\n", "#10;");
                newtext = newtext.Replace("&", "amp;");
                newtext = newtext.Replace("'", "apos;");
                newtext = newtext.Replace("®", "(R)");
                newtext = newtext.Replace("©", "(C)");
                newtext = newtext.Replace("™", "(TM)");
                // Inserts a newline between back-to-back tags, so "<a><b>" is saved with "<a>" and
                // "<b>" on separate lines.
                newtext = newtext.Replace("><", ">" + Environment.NewLine + "<");
                newtext = newtext.Replace("amp;amp;", "amp;");
                newtext = newtext.Replace("&amp;amp;", "amp;");
                newtext = newtext.Replace("&amp;amp;amp;", "amp;");
                newtext = newtext.Replace("&amp;amp;amp;amp;", "amp;");
                newtext = newtext.Replace("&amp;amp;amp;amp;amp;", "amp;");
                newtext = newtext.Replace("amp;apos;", "apos;");
                newtext = newtext.Replace(@"\", "#92;");
            }

            return newtext;
        }
        /// <summary>
        /// Acts only when message equals one exact provider-not-registered text: it opens a web
        /// page and shows an install instruction box. Any other message is ignored.
        /// </summary>
        private void displayAccessError(string message)
        {
            if (message == "The 'Microsoft.ACE.OLEDB.12.0' provider is not registered on the local machine.")
            {
                OpenIE("http://www.product-site.example/freetrial.asp#MSDOWNLOADFILES");
                string msg = @"A file that is necessary for the program to run was not installed automatically.  Please manually install Microsoft Office Access database engine 2007 (English).  You can find a link to get this file on the Easy Organizer Suite website.  Just click on the Free Trial Version and scroll down the page about half way to the * SPECIAL MICROSOFT DOWNLOAD FILES section.";
                string cap = @"Missing Installation File";
                MsgBox(null, msg, cap, MessageBoxButtons.OK);
            }
        }
        public bool OpenIE(String url)
        {
            bool retVal = false;
            
            // Process.Start hands the URL to the shell, which opens it with the default handler.
            // Any exception is logged together with the URL, and false is returned instead of
            // rethrowing.
            try
            {
                Process.Start(url);
                retVal = true;
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "OpenIE(string url)",
                    ex.Message + Environment.NewLine +
                    "URI = " + url,
                    ex.StackTrace, ex);
            }

            return retVal;
        }
        public int GetCurrentHighestID(DataTable dataTable, string idFieldName)
        {
            int highID = 0;

            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Deleted rows are skipped because reading their current values throws. Ids
                    // that fail isNumber, such as DBNull values whose text is empty, are skipped
                    // too. A null or empty table gives 0.
                    if (dataRow.RowState != DataRowState.Deleted)
                    {
                        if (isNumber(dataRow[idFieldName].ToString()))
                        {
                            highID = Math.Max(highID, Convert.ToInt32(dataRow[idFieldName].ToString()));
                        }
                    }
                }
            }

            return highID;
        }
        public int GetNextID(int nextID, string maxIDSprocName, string tableName, string idFieldName)
        {
            // Expects the procedure to return a MAXID column; a missing row or a DBNull value
            // leaves the base at 0.
            string maxIDFieldName = "MAXID";
            if (nextID == 0)
            {
                int maxId = 0;
                DataTable maxIDDataTable = GetUserDataTable(maxIDSprocName, null, tableName);
                if (maxIDDataTable != null)
                {
                    if (maxIDDataTable.Rows.Count > 0)
                    {
                        if (!DBNull.Value.Equals(maxIDDataTable.Rows[0][maxIDFieldName]))
                        {
                            maxId = Convert.ToInt32(maxIDDataTable.Rows[0][maxIDFieldName]);
                        }
                    }
                }
                nextID = maxId;
                maxIDDataTable = null;
            }

            // Unlike the overload above, the 500000 shift also applies to a passed-in id: nextID 7
            // gives 500008, and 500010 gives 500011.
            if (nextID < 500000)
            {
                nextID = nextID + 500000;
            }
            nextID = nextID + 1;

            return nextID;
        }
        public bool isNumber(string numberText)
        {
            try
            {
                // Convert.ToInt32 accepts an optional sign and surrounding white space. Empty
                // text, non-digits or values outside the int range throw, and the method then
                // returns false.
                int testNumber = Convert.ToInt32(numberText);
                return true;
            }
            catch { return false; }
        }
        #endregion

        #endregion
    }
}
