// *****************************************************************
//  File:    easyThreadsSystemUserDAO_Handler.cs
//  Purpose: The handler that gets and set data to the System and User databases.
//           This process calls stred procedures to retrieve or commitment data
//           to the database requested.
// 
// *****************************************************************
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.DALController;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.IOFunctions.EncryptDecrypt;
using Microsoft.Win32;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// Merges user-side rows onto system tables and links lookup data into them, with helpers for
    /// chart files, saving, ids and text conversion around that. Each read goes through a new
    /// DALManager. The LoadUserData overloads pick which user rows apply and pass each one to
    /// SetUserData. SetUserData chooses add, change or delete from the row's change code and calls
    /// addNewRow or updateRow, which copy fields by name or by prefix and unescape apos; text on
    /// the way. The SetForeignKeys methods act only on a table that sits in a DataSet: each adds a
    /// lookup table to that DataSet if it is absent, then adds a relation, then sets column
    /// expressions that name the relation, and that order is required. Instance state is small:
    /// includedBrandIDsList caches the brand filter, and ProgramDirectory caches its directory once
    /// it has been read.
    /// </summary>
    public class easyThreadsSystemUserDAO_Handler
    {
        /// <summary>
        /// Module name that OpenIE passes to the error logger, so logged failures can be traced to
        /// this class.
        /// </summary>
        private const string MODULENAME = "easyThreadsSystemUserDAO_Handler.cs";

        private string systemConnectionString;
        private string userConnectionString;

        public string SystemConnectionString
        {
            // Each read builds a new DALManager and copies its system connection string into the
            // backing field. A value assigned through the setter is therefore replaced on the next
            // read, and the field only ever holds the last value read.
            get
            {
                DALManager dalManager = new DALManager();
                systemConnectionString = dalManager.SystemConnectionString;
                dalManager = null;

                return systemConnectionString;
            }
            set { systemConnectionString = value; }
        }

        public string UserConnectionString
        {
            // Works like SystemConnectionString: every read fetches again from a new DALManager
            // and overwrites the backing field, so a value set through the setter does not survive
            // a read.
            get
            {
                DALManager dalManager = new DALManager();
                userConnectionString = dalManager.UserConnectionString;
                dalManager = null;

                return userConnectionString;
            }
            set { userConnectionString = value; }
        }

        private string programDirectory = "";
        public string ProgramDirectory
        {
            get
            {
                // Unlike the connection strings, this value is cached. It is fetched only while
                // the field is the empty string, so after one read, or after a non-empty
                // assignment, later reads return the stored value without creating a DALManager.
                // Assigning "" makes the next read fetch again.
                if (programDirectory == "")
                {
                    DALManager dalManager = new DALManager();
                    programDirectory = dalManager.Directory_Program;
                    dalManager = null;

                    return programDirectory;
                }
                else
                    return programDirectory;
            }
            set { programDirectory = value; }
        }

        private string userDataDirectory = "";
        public string UserDataDirectory
        {
            // Not cached: every read fetches the user data directory from a new DALManager and
            // overwrites whatever the setter stored.
            get
            {
                DALManager dalManager = new DALManager();
                userDataDirectory = dalManager.Directory_UserData;
                dalManager = null;

                return userDataDirectory;
            }
            set { userDataDirectory = value; }
        }

        /// <summary>
        /// The fixed numbers let a CHANGECODE column hold either names or numbers: 0 is ADD, 1 is
        /// CHANGE, 2 is DELETE and 3 is UNKNOWN. An explicit 3 takes the same path as a missing
        /// code and appends the row.
        /// </summary>
        public enum ChangeCode { ADD=0, CHANGE=1, DELETE=2, UNKNOWN=3 }
        /// <summary>
        /// SQL fragments for building statements by concatenation. The spacing is part of each
        /// value: statement keywords carry only a trailing space, while operators and joining words
        /// carry a space on each side, so pieces join without extra separators. For example, SELECT
        /// + "[THREADNAME]" + FROM + "[THREAD]" + END gives SELECT [THREADNAME] FROM [THREAD];
        /// </summary>
        public readonly string SQLSCRIPT_SELECT = "SELECT ";
        public readonly string SQLSCRIPT_CREATE = "INSERT INTO ";
        public readonly string SQLSCRIPT_UPDATE = "UPDATE ";
        public readonly string SQLSCRIPT_DELETE = "DELETE FROM ";
        public readonly string SQLSCRIPT_SET = "SET ";
        public readonly string SQLSCRIPT_VALUES = "VALUES ";
        public readonly string SQLSCRIPT_FROM = " FROM ";
        public readonly string SQLSCRIPT_WHERE = " WHERE ";
        public readonly string SQLSCRIPT_INNERJOIN = " INNER JOIN ";
        public readonly string SQLSCRIPT_LEFTOUTERJOIN = " LEFT OUTER JOIN ";
        public readonly string SQLSCRIPT_ON = " ON ";
        public readonly string SQLSCRIPT_IN = " IN ";
        public readonly string SQLSCRIPT_AS = " AS ";
        public readonly string SQLSCRIPT_TABLEDELIMITER = ".";
        public readonly string SQLSCRIPT_FIELDDELIMITER = ", ";
        /// <summary>
        /// Brackets quote a name that holds a space or a reserved word. Joined with the table
        /// delimiter they give forms such as [THREAD].[THREADNAME].
        /// </summary>
        public readonly string SQLSCRIPT_LEFT_BRACKET = "[";
        public readonly string SQLSCRIPT_RIGHT_BRACKET = "]";
        public readonly string SQLSCRIPT_LEFT_PARENTHESIS = "(";
        public readonly string SQLSCRIPT_RIGHT_PARENTHESIS = ")";
        public readonly string SQLSCRIPT_LESSTHANOREQUALTO = " <= ";
        public readonly string SQLSCRIPT_GREATERTHANOREQUALTO = " >= ";
        public readonly string SQLSCRIPT_EQUALS = " = ";
        public readonly string SQLSCRIPT_ISNOTEQUALTO = " <> ";
        public readonly string SQLSCRIPT_END = ";";
        public readonly string SQLSCRIPT_AND = " AND ";
        public readonly string SQLSCRIPT_OR = " OR ";

        /// <summary>
        /// Column in a user row that SetUserData reads to choose add, change or delete. It is
        /// public, so other code can name the same column.
        /// </summary>
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// Fallback prefixes that addNewRow and updateRow try when a system column has no user
        /// column of the same name. For a system column THREADNAME they look, in turn, for
        /// MATCHINGTHREADTHREADNAME, then MATCHINGTHREADNAME, then THREADTHREADNAME.
        /// </summary>
        private readonly string FIELD_COLUMNPREFIX_MATCHING = "MATCHING";
        private readonly string FIELD_COLUMNPREFIX_MATCHINGTHREAD = "MATCHINGTHREAD";
        private readonly string FIELD_COLUMNPREFIX_THREAD = "THREAD";

        /// <summary>
        /// Within this class only OpenIE writes to this logger; every other catch block keeps the
        /// message in locals.
        /// </summary>
        private ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Nothing is loaded here. Each method creates the data-layer objects it needs when it is
        /// called.
        /// </summary>
        public easyThreadsSystemUserDAO_Handler(){ }
        
        /// <summary>
        /// The comparison ignores case, so "TRUE", "True" and "1" give true, while "false" and "0"
        /// give false. Anything else, including null, "yes" or " true" with a leading space, falls
        /// through to false without an error, so an unrecognised value cannot be told apart from a
        /// real false.
        /// </summary>
        public bool ConvertStringToBoolean(string booleanString)
        {
            bool isBoolean = false;

            if (booleanString != null)
            {
                if (booleanString.ToLower() == "true")
                {
                    isBoolean = true;
                }
                else if (booleanString.ToLower() == "false")
                {
                    isBoolean = false;
                }
                else if (booleanString.ToLower() == "1")
                {
                    isBoolean = true;
                }
                else if (booleanString.ToLower() == "0")
                {
                    isBoolean = false;
                }
            }

            return isBoolean;
        }

        /// <summary>
        /// Returns the lower-case spellings "true" and "false". These are exactly the values that
        /// the apos; helpers leave unescaped, and ConvertStringToBoolean reads them back.
        /// </summary>
        public string ConvertBooleanToString(bool boolean)
        {
            string booleanString = "false";
            
            if (boolean)
            {
                booleanString="true";
            }
            else if(!boolean)
            {
                booleanString="false";
            }

            return booleanString;
        }

        /// <summary>
        /// Null, or text that isNumber rejects, gives 0, so a real zero and bad input look alike.
        /// "42" gives 42 and "-7" gives -7. "3000000000" gives 0 even though it fits the long
        /// return type, because isNumber parses as Int32.
        /// </summary>
        public long ConvertStringToNumber(string numberString)
        {
            long number = 0;
            
            if (numberString != null)
            {
                if (isNumber(numberString))
                {
                    number=Convert.ToInt64(numberString);
                }
            }

            return number;
        }

        /// <summary>
        /// Maps true to 1 and false to 0, matching the "1" and "0" spellings that
        /// ConvertStringToBoolean accepts, so a round trip through text keeps the value.
        /// </summary>
        public int ConvertBooleanToInt(bool boolean)
        {
            int intNumber = 0;
            
            if (boolean)
            {
                intNumber = 1;
            }
            else if(!boolean)
            {
                intNumber = 0;
            }

            return intNumber;
        }

        /// <summary>
        /// A fresh DALManager runs the SQL text against the system database. Whatever it returns,
        /// null included, is passed back unchanged.
        /// </summary>
        public DataTable GetSystemDataTable(string sqlScript, string tableName)
        {
            DataTable dataTable = null;

            DALManager dalManager = new DALManager();
            dataTable = dalManager.GetSystemDataTable(sqlScript, tableName);
            dalManager = null;

            return dataTable;
        }

        /// <summary>
        /// Same as above, but by stored procedure name with OleDb parameters. The user-database
        /// version of this overload is what GetNextID calls, passing null for the parameters.
        /// </summary>
        public DataTable GetSystemDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
        {
            DataTable dataTable = null;

            DALManager dalManager = new DALManager();
            dataTable = dalManager.GetSystemDataTable(sprocName, parameters, tableName);
            dalManager = null;

            return dataTable;
        }

        /// <summary>
        /// Same as GetSystemDataTable, but against the user database.
        /// </summary>
        public DataTable GetUserDataTable(string sqlScript, string tableName)
        {
            DataTable dataTable = null;

            DALManager dalManager = new DALManager();
            dataTable = dalManager.GetUserDataTable(sqlScript,tableName);
            dalManager = null;

            return dataTable;
        }

        /// <summary>
        /// User-database procedure call; GetNextID relies on this overload to read MAXID.
        /// </summary>
        public DataTable GetUserDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
        {
            DataTable dataTable = null;

            DALManager dalManager = new DALManager();
            dataTable = dalManager.GetUserDataTable(sprocName, parameters, tableName);
            dalManager = null;

            return dataTable;
        }
        /// <summary>
        /// Applies every user row in table order, so a later row for the same id overrides an
        /// earlier one. The system table is changed in place and also returned.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName)
        {
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                // SetUserData hands back the table it was given, so the reassignment keeps the
                // same object and all changes land in place. An empty user table returns the
                // system table untouched.
                systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
            }

            return systemDataTable;
        }

        /// <summary>
        /// Only user rows whose id equals the given id are applied. When the user table has no id
        /// column, every row is taken as id 0, so an id of 0 then matches them all.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, int id)
        {
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                int userId=0;
                if(userDataRow.Table.Columns.Contains(idFieldName))
                {
                    // The id is read as text and then parsed. A DBNull id, which reads as "", or a
                    // value such as 1.5 throws a FormatException. That stops the loop with earlier
                    // user rows already merged into the system table.
                    userId = Convert.ToInt32(userDataRow[idFieldName].ToString());
                }
                
                // With id 7, user rows for ids 3 and 7 lead to only the 7 row being applied. The 3
                // row is skipped, even when it is a DELETE.
                if(userId==id)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return systemDataTable;
        }
        /// <summary>
        /// Filters user rows by the value in the matching field, with the same rule that a missing
        /// column counts as 0, yet rows are still looked up and merged on the id field.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string matchingFieldName, int id)
        {
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                int matchingid = 0;
                if (userDataRow.Table.Columns.Contains(matchingFieldName))
                {
                    // Uses the same parse rule as the id overload, so an empty or non-integer
                    // value throws. For example, matchingFieldName MATCHINGTHREADID with id 12
                    // applies every user row whose MATCHINGTHREADID is 12, and each one is then
                    // merged into the system row that has that row's own idFieldName value.
                    matchingid = Convert.ToInt32(userDataRow[matchingFieldName].ToString());
                }

                if (matchingid == id)
                {
                    systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// Needs the id column to exist, because it is read without a check and a missing column
        /// throws. A missing thread column is taken as 0.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string threadIDFieldName, int id, int threadid)
        {
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                int userId=Convert.ToInt32(userDataRow[idFieldName].ToString());
                
                // Both filters must hold. With id 5 and threadid 40, a row needs id 5 and thread
                // 40. A row with id 5 and no thread column is applied only when threadid is 0.
                if(userId==id)
                {
                    int userThreadId = 0;
                    if (userDataRow.Table.Columns.Contains(threadIDFieldName))
                    {
                        userThreadId = Convert.ToInt32(userDataRow[threadIDFieldName].ToString());
                    }

                    if (userThreadId == threadid)
                    {
                        systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                    }
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// Filters user rows by an exact, case-sensitive string match on the name field.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string nameFieldName, string name)
        {
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                // When the user table lacks the name column every row is skipped, so here, unlike
                // in the numeric overloads, a missing column never counts as a match, not even for
                // an empty name.
                if (userDataRow.Table.Columns.Contains(nameFieldName))
                {
                    string userName = "";
                    if (userDataRow.Table.Columns.Contains(nameFieldName))
                    {
                        userName = userDataRow[nameFieldName].ToString();
                    }

                    // A DBNull name reads as "", so passing an empty name applies every row whose
                    // name is null or empty.
                    if (userName == name)
                    {
                        systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                    }
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// The clone is thrown away at once, so the returned table is the same object as the system
        /// table. Only user rows whose deleted flag equals the requested value are applied, and a
        /// missing flag column counts as not deleted.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, bool isDeleted)
        {
            DataTable dataTable = systemDataTable.Clone();
            dataTable = systemDataTable;
         
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                bool userDataIsDeleted = false;
                if(userDataRow.Table.Columns.Contains(isDeletedFieldName))
                {
                    // Convert.ToBoolean on the text accepts only true or false in any case, with
                    // surrounding spaces trimmed. "1", "0" or the "" from a DBNull throw a
                    // FormatException, unlike with ConvertStringToBoolean.
                    userDataIsDeleted = Convert.ToBoolean(userDataRow[isDeletedFieldName].ToString());
                }
                
                // Passing false applies only live rows. Passing true applies only rows flagged as
                // deleted, and these still go through the change-code switch in SetUserData like
                // any other row.
                if(userDataIsDeleted==isDeleted)
                {
                    dataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Applies only rows that are not deleted and are included. The included column is read
        /// without a check, so it must exist whenever a row is not deleted.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string isIncludedFieldName, bool isIncluded)
        {
            DataTable dataTable = systemDataTable.Clone();
            dataTable = systemDataTable;
         
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                bool userDataIsDeleted = false;
                if(userDataRow.Table.Columns.Contains(isDeletedFieldName))
                {
                    userDataIsDeleted = Convert.ToBoolean(userDataRow[isDeletedFieldName].ToString());
                }
                
                if(!userDataIsDeleted)
                {
                    // This is parsed the same way as the deleted flag, so a DBNull included value
                    // throws instead of counting as excluded.
                    bool userDataIsIncluded = Convert.ToBoolean(userDataRow[isIncludedFieldName].ToString());
                    if (userDataIsIncluded)
                    {
                        dataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                    }
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Merges non-deleted user rows, then keeps only rows whose brand id is in the
        /// included-brand list, and then joins brand display names. The brand list is cached on the
        /// instance after the first fill and is not rebuilt on later calls.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string threadBrandIDFieldName)
        {
            bool isDeleted = false;
            // Applies only user rows whose deleted flag is false, through the bool overload. The
            // system table therefore already holds the user's additions and changes before the
            // brand filter runs.
            systemDataTable = LoadUserData(systemDataTable, userDataTable, idFieldName, isDeletedFieldName, isDeleted);
            // The cache test is for an empty list, and an empty result is never kept as cached.
            // When no brands are included, the brand table is loaded again on every call.
            if (String.IsNullOrEmpty(includedBrandIDsList))
            {
                includedBrandIDsList = GetIncludedBrandIDList();
            }

            DataRow[] dataRows = null;
            if (systemDataTable.Columns.Contains(threadBrandIDFieldName))
            {
                // When the table lacks the brand column, the array stays null and the next call
                // leaves every row in place. An empty included list selects no rows.
                if (String.IsNullOrEmpty(includedBrandIDsList))
                    dataRows = new DataRow[0];
                else
                    dataRows = systemDataTable.Select(threadBrandIDFieldName + " IN (" + includedBrandIDsList + ")");
            }
            // With the list "3,12", the filter above is the brand field IN (3,12).
            // GetDataTableFromDataRows then deletes in place every row outside that selection.
            bool limitRows = false;
            int numberOfRows = 0;
            // Kept rows are matched by reference against the objects Select returned, so this must
            // run on the same table that Select ran on. The second AcceptChanges inside it also
            // marks every surviving merged row Unchanged, so a later adapter save no longer sees
            // those user additions or changes as pending.
            systemDataTable = GetDataTableFromDataRows(systemDataTable, dataRows, limitRows, numberOfRows, systemDataTable.TableName);
            
            // The column name is hard-coded. It becomes a computed brand name only when the table
            // is in a DataSet and has both the brand id column and a BRANDDISPLAYNAME column.
            string nameFieldName = "BRANDDISPLAYNAME";
            SetForeignKeys_Brand(systemDataTable, threadBrandIDFieldName, nameFieldName);

            return systemDataTable;
        }

        /// <summary>
        /// Public cache shared by every call on this instance. A new handler starts with it empty,
        /// and assigning it from outside changes the filter that the brand overload applies.
        /// </summary>
        public string includedBrandIDsList = "";
        /// <summary>
        /// Builds a comma list of the ids of included brands, counting hidden brands too. Each id
        /// is wrapped as ",id," while the list is built so the duplicate check matches whole ids
        /// only, and 1 is not found inside 12. For example, ids 3, 12 and 3 give ",3,,12," and then
        /// "3,12" after the trims and the collapse of doubled commas. No included brands gives "".
        /// </summary>
        public string GetIncludedBrandIDList()
        {
            string brandIdList = "";
            string delimiter = ",";
            Brands brands = new Brands();
            bool includeHiddenBrands = true;
            DataTable dataTable = brands.Load(includeHiddenBrands);
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // The included flag is parsed with Convert.ToBoolean, so a brand row holding
                // DBNull or text other than true or false throws and ends the whole build.
                if (Convert.ToBoolean(dataRow[brands.FIELD_BRANDISINCLUDED].ToString()))
                {
                    if (brandIdList.IndexOf(delimiter + dataRow[brands.FIELD_BRANDID].ToString() + delimiter) == -1)
                    {
                        brandIdList = brandIdList + delimiter + dataRow[brands.FIELD_BRANDID].ToString() + delimiter;
                    }
                }
            }

            if (brandIdList.StartsWith(delimiter))
            {
                brandIdList = brandIdList.Substring(1, brandIdList.Length - 1);
            }
            if (brandIdList.EndsWith(delimiter))
            {
                brandIdList = brandIdList.Substring(0, brandIdList.Length - 1);
            }
            if (brandIdList.Contains(delimiter + delimiter))
            {
                brandIdList = brandIdList.Replace(delimiter + delimiter, delimiter);
            }

            brands = null;
            dataTable = null;

            return brandIdList;
        }

        /// <summary>
        /// The brand list is split on every character of the delimiter. Each entry must parse as an
        /// integer, so an empty entry, such as one from a trailing delimiter, throws.
        /// </summary>
        public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string brandIDFieldName, string brandIDList, string delimiter)
        {
            char[] delimiterChars = delimiter.ToCharArray();
            // Example: with delimiter ", " the list "3, 12" splits into "3", "" and "12". A user
            // row for brand 3 matches first and breaks out. A row for brand 12 reaches the empty
            // piece and throws.
            string[] brandIDs = brandIDList.Split(delimiterChars);
            foreach (DataRow userDataRow in userDataTable.Rows)
            {
                // The user brand column is read without a column check, so it must exist, and a
                // DBNull or non-integer value throws.
                int userBrandID = Convert.ToInt32(userDataRow[brandIDFieldName].ToString());
                foreach (string brandID in brandIDs)
                {
                    // Entries are parsed again for every user row. The break stops at the first
                    // match, so a brand listed twice still applies the row only once.
                    if (userBrandID == Convert.ToInt32(brandID))
                    {
                        systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                        break;
                    }
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// The change code is read from the user row's CHANGECODE column by enum name or number, so
        /// "1" and "CHANGE" both give CHANGE. When the column is missing or empty the code stays
        /// UNKNOWN and the row is always appended as new. A value that is neither a member name nor
        /// a number makes Enum.Parse throw.
        /// </summary>
        public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string isDeletedFieldName)
        {
            DataRow systemDataRow;
            ChangeCode changeCode = ChangeCode.UNKNOWN;
            if (userDataRow != null)
            {
                if (userDataRow.Table.Columns.Contains(FIELD_CHANGECODE))
                {
                    if (userDataRow[FIELD_CHANGECODE].ToString() != "")
                    {
                        changeCode = (ChangeCode)Enum.Parse(typeof(ChangeCode), userDataRow[FIELD_CHANGECODE].ToString());
                    }
                }
            }

            switch (changeCode)
            {
                // ADD, CHANGE and DELETE all read the user id column without a check. An empty or
                // non-integer id throws a FormatException before the lookup, while UNKNOWN never
                // reads the id.
                case ChangeCode.ADD:
                    // ADD is an upsert: an id already in the system table is overwritten field by
                    // field instead of duplicated.
                    systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
                    if (systemDataRow == null)
                    {
                        systemDataTable = addNewRow(systemDataTable, userDataRow);
                    }
                    else
                    {
                        systemDataRow = updateRow(systemDataRow, userDataRow);
                    }
                    break;
                case ChangeCode.CHANGE:
                    systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
                    if (systemDataRow != null)
                    {
                        // updateRow changes and returns the same row object that already sits in
                        // the table, so nothing has to be stored back.
                        systemDataRow = updateRow(systemDataRow, userDataRow);
                    }
                    else
                    {
                        // A CHANGE for an id the system table lacks is rewritten to ADD on the
                        // user row itself and run again, so the caller's user table is altered.
                        // The recursive call takes the ADD branch, which appends the row.
                        userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
                        // The return value is not kept. The recursive call appends to the same
                        // table object, so systemDataTable already holds the new row when the
                        // switch ends.
                        SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
                    }
                    break;
                case ChangeCode.DELETE:
                    systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
                    if (systemDataRow != null)
                    {
                        // An empty deleted-field name removes the row outright through
                        // DataRow.Delete. A non-empty name only sets that flag, so the row stays
                        // visible to later filters. A name that is not a column of the system
                        // table leaves the row untouched.
                        if (isDeletedFieldName == "")
                        {
                            systemDataRow.Delete();
                        }
                        else if (systemDataRow.Table.Columns.Contains(isDeletedFieldName))
                        {
                            systemDataRow[isDeletedFieldName] = true;
                        }
                    }
                    break;
                case ChangeCode.UNKNOWN:
                    // The id is never looked up here. A user row without a change code is appended
                    // even when its id already exists, and getDataRow then finds only the first of
                    // the two rows with that id.
                    systemDataTable = addNewRow(systemDataTable, userDataRow);
                    break;
            }

            return systemDataTable;
        }

       /// <summary>
       /// Each system column is filled from the user column of the same name. Failing that, it
       /// takes the first match among MATCHINGTHREAD, MATCHING and THREAD prefixes, in that order.
       /// MATCHINGTHREAD has to be checked before MATCHING, because the shorter prefix would also
       /// fit those names. Columns with no match keep their defaults.
       /// </summary>
       private DataTable addNewRow(DataTable systemDataTable, DataRow userDataRow)
        {
            // NewRow gives a detached row filled with column defaults. The row is added only after
            // every column has been copied, so an exception during the copy leaves the table
            // without a partial row.
            DataRow systemDataRow = systemDataTable.NewRow();

            for (int i = 0; i < systemDataTable.Columns.Count; i++)
            {
                string fieldName = systemDataTable.Columns[i].ColumnName;
                if (userDataRow.Table.Columns.Contains(fieldName))
                {
                    // This writes the unescaped text back into the user row itself, so the source
                    // data is changed as a side effect.
                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, fieldName);
                    systemDataRow[fieldName] = userDataRow[fieldName];
                }
                else if (userDataRow.Table.Columns.Contains(FIELD_COLUMNPREFIX_MATCHINGTHREAD + fieldName))
                {
                    // Example: for a system column NAME, a user column MATCHINGTHREADNAME is taken
                    // by this branch as MATCHINGTHREAD plus NAME.
                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, FIELD_COLUMNPREFIX_MATCHINGTHREAD + fieldName);
                    systemDataRow[fieldName] = userDataRow[FIELD_COLUMNPREFIX_MATCHINGTHREAD + fieldName];
                }
                else if (userDataRow.Table.Columns.Contains(FIELD_COLUMNPREFIX_MATCHING + fieldName))
                {
                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, FIELD_COLUMNPREFIX_MATCHING + fieldName);
                    systemDataRow[fieldName] = userDataRow[FIELD_COLUMNPREFIX_MATCHING + fieldName];
                }
                else if (userDataRow.Table.Columns.Contains(FIELD_COLUMNPREFIX_THREAD + fieldName))
                {
                    userDataRow = changeSpecialCharactersForDisplay(userDataRow, FIELD_COLUMNPREFIX_THREAD + fieldName);
                    systemDataRow[fieldName] = userDataRow[FIELD_COLUMNPREFIX_THREAD + fieldName];
                }
            }

            // Rows.Add attaches the row in the Added state. Any constraints the table carries,
            // such as a unique id column, are checked at this point.
            systemDataTable.Rows.Add(systemDataRow);

            return systemDataTable;
        }

        /// <summary>
        /// Uses the same column and prefix rules as addNewRow, but on the existing row. Columns
        /// with no match keep their current values.
        /// </summary>
        private DataRow updateRow(DataRow systemDataRow, DataRow userDataRow)
        {
            // A null system row is returned as null, and the user row is left untouched.
            if (systemDataRow != null)
            {
                for (int i = 0; i < systemDataRow.Table.Columns.Count; i++)
                {
                    string fieldName = systemDataRow.Table.Columns[i].ColumnName;
                    if (userDataRow.Table.Columns.Contains(fieldName))
                    {
                        userDataRow = changeSpecialCharactersForDisplay(userDataRow, fieldName);
                        // Writing to a row that is already in the table marks it Modified, unless
                        // it is still Added. An adapter save then sends it through its update
                        // command. A column holding an expression is read-only, and a write to it
                        // throws here.
                        systemDataRow[fieldName] = userDataRow[fieldName];
                    }
                    else if (userDataRow.Table.Columns.Contains(FIELD_COLUMNPREFIX_MATCHINGTHREAD + fieldName))
                    {
                        userDataRow = changeSpecialCharactersForDisplay(userDataRow, FIELD_COLUMNPREFIX_MATCHINGTHREAD + fieldName);
                        systemDataRow[fieldName] = userDataRow[FIELD_COLUMNPREFIX_MATCHINGTHREAD + fieldName];
                    }
                    else if (userDataRow.Table.Columns.Contains(FIELD_COLUMNPREFIX_MATCHING + fieldName))
                    {
                        userDataRow = changeSpecialCharactersForDisplay(userDataRow, FIELD_COLUMNPREFIX_MATCHING + fieldName);
                        systemDataRow[fieldName] = userDataRow[FIELD_COLUMNPREFIX_MATCHING + fieldName];
                    }
                    else if (userDataRow.Table.Columns.Contains(FIELD_COLUMNPREFIX_THREAD + fieldName))
                    {
                        userDataRow = changeSpecialCharactersForDisplay(userDataRow, FIELD_COLUMNPREFIX_THREAD + fieldName);
                        systemDataRow[fieldName] = userDataRow[FIELD_COLUMNPREFIX_THREAD + fieldName];
                    }
                }
            }

            return systemDataRow;
        }

        public string GetChartXML(string filePath)
        {
            // Always asks for the corrupted-file alert. Callers that want a silent load use the
            // two-argument form.
            string chartXML = GetChartXML(filePath, true);

            return chartXML;
        }

        /// <summary>
        /// The file is opened with delete and query-string alert flags both true. Any failure gives
        /// an empty string, and a corrupted file only brings up a message when the alert flag is
        /// set. The format update runs even when the file is missing or unreadable.
        /// </summary>
        public string GetChartXML(string filePath, bool alertOfCorruptedFile)
        {
            string chartXML = "";
            string message="";
            string caption="";
            // A null or empty path returns "" and skips the format update as well.
            if (!String.IsNullOrEmpty(filePath))
            {
                FileFunctions fileFunctions = new FileFunctions();
                if (fileFunctions.IsExistingFile(filePath))
                {
                    bool deleteFile = true;
                    bool alertOfBadQueryString = true;

                    try
                    {
                        chartXML = fileFunctions.OpenFile(filePath, deleteFile, alertOfBadQueryString);
                    }
                    catch (QuanoLix.easySuite.IOFunctions.EncryptDecrypt.InvalidQueryStringException e)
                    {
                        // Only this corruption exception respects alertOfCorruptedFile. Any other
                        // exception, caught below, always shows a message box, even when the
                        // caller asked for no alert.
                        if (alertOfCorruptedFile)
                        {
                            message = "The file (" + filePath + ") has been corrupted and cannot be opened.";
                            caption = "Corrupted File";
                            displayMessage(message, caption, MessageBoxButtons.OK);
                        }
                        chartXML = "";
                        string message2 = e.Message;
                        string stackTrace = e.StackTrace;
                    }
                    catch (Exception ex)
                    {
                        message = "The file (" + filePath + ") cannot be opened.";
                        caption = "Unable to Open File";
                        displayMessage(message, caption, MessageBoxButtons.OK);
                        chartXML = "";
                        string message2 = ex.Message;
                        string stackTrace = ex.StackTrace;
                    }
                }

                // Update the XML for changes in the XML format
                chartXML = UpdateChartXML(chartXML);

                fileFunctions = null;
            }

            return chartXML;
        }

        /// <summary>
        /// Older charts used THREADTYPEDISPLAYNAME. Every occurrence in the text is renamed, not
        /// only element names.
        /// </summary>
        public string UpdateChartXML(string chartXML)
        {
            // Example: <THREADTYPEDISPLAYNAME> becomes <BRANDDISPLAYNAME>. Running it again
            // changes nothing, since the new name does not contain the old one.
            string newXML = chartXML;
            newXML = newXML.Replace("THREADTYPEDISPLAYNAME", "BRANDDISPLAYNAME");

            return newXML;
        }

        public string FormatFilePaths(string chartXML)
        {
            // Escapes quotes inside two attribute values: IMAGEFILENAME, whose value ends before
            // EMBEDDEDIMAGE, and FILEPATH, whose value ends before a self-closing " />". Only the
            // first occurrence of each marker is located. For FILEPATH='D:\Kids' Charts\a.png' />,
            // the path becomes D:\Kidsapos; Charts\a.png, the bare apos; form that
            // changeSpecialCharactersForDisplay turns back into a quote.
            string newChartXML = chartXML;

            newChartXML = FormatFilePath(newChartXML, "IMAGEFILENAME", "EMBEDDEDIMAGE");
            newChartXML = FormatFilePath(newChartXML, "FILEPATH", " />");

            return newChartXML;
        }

        public string FormatFilePath(string chartXML, string elementName, string nextElementName)
        {
            // Any empty argument makes the method return "" instead of the chart text it was
            // given.
            if (String.IsNullOrEmpty(chartXML))
                return "";

            if (String.IsNullOrEmpty(elementName))
                return "";
            
            if (String.IsNullOrEmpty(nextElementName))
                return "";
            
            string newChartXML = chartXML;

            // Takes the text between the first occurrence of the element name plus two characters
            // and the first occurrence of the next name minus two, or minus one when the next name
            // begins with a space. Both names must be present and
            // in that order, or Substring throws. For example, with IMAGEFILENAME='a.png'
            // EMBEDDEDIMAGE, the start skips the = and the opening quote, and the end steps back
            // before the closing quote and the space.
            int fromIndex = newChartXML.IndexOf(elementName) + elementName.Length + 2;
            int toIndex = newChartXML.IndexOf(nextElementName) - (nextElementName.StartsWith(" ") ? 1 : 2);
            string filePath = newChartXML.Substring(fromIndex, (toIndex - fromIndex));
            string fixedFilePath = filePath.Replace("'", "apos;");
            // The replace is skipped when the value between the markers is empty. For FILEPATH=''
            // />, for example, the start and end indexes meet and the length is 0. A path with no
            // quote gives identical text, so running the method again changes nothing.
            if (!String.IsNullOrEmpty(filePath) && !String.IsNullOrEmpty(fixedFilePath))
            {
                // Replace changes every occurrence of that path text in the whole chart, not only
                // this one element.
                newChartXML = newChartXML.Replace(filePath, fixedFilePath);
            }

            return newChartXML;
        }

        /// <summary>
        /// Returns null for a null table, for a table without the id column, or when nothing
        /// matches. SetUserData reads that null as "not in the system table".
        /// </summary>
        private DataRow getDataRow(DataTable dataTable, string idFieldName, int id)
        {
            DataRow dataRow = null;

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(idFieldName))
                {
                    // The id is compared as a quoted string, and DataTable.Select converts it to
                    // the column's type. Only the first match is used.
                    DataRow[] dataRows = dataTable.Select(idFieldName + " = '" + id + "'");
                    // Select searches only current rows. A row removed earlier by a DELETE with an
                    // empty flag name is not found, so a later ADD for that id appends a fresh
                    // row.
                    if (dataRows.Length > 0)
                    {
                        dataRow = dataRows[0];
                    }
                }
            }

            return dataRow;
        }

        /// <summary>
        /// Runs SQL text against whichever connection string the caller passes, such as the value
        /// of SystemConnectionString or UserConnectionString. The bool result is whatever
        /// DALManager reports.
        /// </summary>
        public bool ExecuteScript(string sqlScript, string connectionString)
        {
            bool scriptExecuted = false;

            DALManager dalManager = new DALManager();
            scriptExecuted = dalManager.ExecuteScript(sqlScript, connectionString);
            dalManager = null;

            return scriptExecuted;
        }

        public bool ExecuteSproc(string sprocName, OleDbParameter[] parameters, string connectionString)
        {
            bool sprocExecuted = false;

            DALManager dalManager = new DALManager();
            sprocExecuted = dalManager.ExecuteSproc(sprocName, parameters, connectionString);
            dalManager = null;

            return sprocExecuted;
        }

        /// <summary>
        /// The column's read-only flag is cleared just long enough to write, and then restored. If
        /// the write fails, the flag is still restored and the method returns false; otherwise it
        /// returns true.
        /// </summary>
        public bool SetField(DataTable dataTable, DataRow dataRow, string fieldName, Object value)
        {
            // A null table, or a field the table lacks, writes nothing and still returns true, so
            // true does not prove that a write happened.
            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(fieldName))
                {
                    //Change the readonly value to false so field can be saved
                    bool isReadOnly = dataTable.Columns[fieldName].ReadOnly;
                    try
                    {
                        dataTable.Columns[fieldName].ReadOnly = false;
                        // Clearing ReadOnly lets a key or read-only column be written. For an
                        // expression column, clearing ReadOnly itself throws, so nothing is
                        // written and the method returns false.
                        dataRow[fieldName] = value;
                    }
                    catch (Exception e)
                    {
                        string message = e.Message;
                        string stackTrace = e.StackTrace;
                        return false;
                    }
                    finally
                    {
                        dataTable.Columns[fieldName].ReadOnly = isReadOnly;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The adapter runs the insert, update or delete command to match each row's state. Any
        /// failure is swallowed, and the table is returned either way, so callers cannot tell
        /// whether anything was saved.
        /// </summary>
        public DataTable SaveTable(DataTable dataTable, string connectionString, OleDbCommand insertCommand, OleDbCommand updateCommand, OleDbCommand deleteCommand)
        {
            // The using block closes the connection even if a step fails. Failures before the try,
            // such as a null command or Open failing, are not caught and reach the caller.
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                OleDbDataAdapter da = new OleDbDataAdapter();

                // All three commands must be non-null, because each one's Connection is set
                // without a check. They all share this one connection for the update.
                insertCommand.Connection = conn;
                da.InsertCommand = insertCommand;
                updateCommand.Connection = conn;
                da.UpdateCommand = updateCommand;
                deleteCommand.Connection = conn;
                da.DeleteCommand = deleteCommand;

                conn.Open();

                try
                {
                    // Update sends each Added, Modified or Deleted row through the matching
                    // command, in table order. Rows before a failing one may already be saved and
                    // marked Unchanged when the error is swallowed.
                    da.Update(dataTable);
                }
                catch (Exception e)
                {
                    string message = e.Message;
                    string stackTrace = e.StackTrace;
                }

                da = null;

                conn.Close();
            }
            return dataTable;
        }

        public bool SaveFile(string filePath, string chartXML)
		{
			bool saved = false;
            // FileFunctions.SaveFile is called with its third flag set to true. Any exception is
            // shown in a message box with its text, and the method then returns false.
            FileFunctions fileFunctions = new FileFunctions();

            try
            {
                saved = fileFunctions.SaveFile(filePath, chartXML, true);
            }
            catch (Exception e)
            {
                string message = e.Message;
                string stackTrace = e.StackTrace;

                string alertMessage = "There was a problem saving the file." + Environment.NewLine + "(" + message + ")";
                string alertCaption = "Error Saving File";

                displayMessage(alertMessage, alertCaption, MessageBoxButtons.OK);
            }

            fileFunctions = null;

            return saved;
		}

        /// <summary>
        /// These overloads pass straight through to ForeignInventoryValuesManager. Each builds a
        /// fresh manager, returns its result unchanged and keeps nothing between calls.
        /// </summary>
        public DataTable SetInventoryForeignValues(DataTable dataTable, string threadIDFieldName, bool isMatch)
        {
            ForeignInventoryValuesManager finvManager = new ForeignInventoryValuesManager();
            dataTable = finvManager.SetInventoryForeignValues(dataTable, threadIDFieldName, isMatch);

            finvManager = null;
            return dataTable;
        }

        public DataTable SetInventoryForeignValues(DataTable inventoryThreadsDataTable, DataTable dataTable, string threadIDFieldName, bool isMatch)
        {
            ForeignInventoryValuesManager finvManager = new ForeignInventoryValuesManager();
            dataTable = finvManager.SetInventoryForeignValues(inventoryThreadsDataTable, dataTable, threadIDFieldName, isMatch);

            finvManager = null;
            return dataTable;
        }

        public DataTable SetInventoryForeignValues(DataTable dataTable, string threadIDFieldName, string inventoryChartIDs, bool isMatch)
        {
            ForeignInventoryValuesManager finvManager = new ForeignInventoryValuesManager();
            dataTable = finvManager.SetInventoryForeignValues(dataTable, threadIDFieldName, inventoryChartIDs, isMatch);

            finvManager = null;
            return dataTable;
        }

        public DataRow SetInventoryForeignValues(DataRow dataRow, int threadid, bool isMatch)
        {
            ForeignInventoryValuesManager finvManager = new ForeignInventoryValuesManager();
            dataRow = finvManager.SetInventoryDataRow(dataRow, threadid);

            finvManager = null;
            return dataRow;
        }

        public DataTable SetInventoryForeignValues(DataTable dataTable, string threadIDFieldName, bool isInInventory, string inventoryChartIDs, bool isMatch)
        {
            ForeignInventoryValuesManager finvManager = new ForeignInventoryValuesManager();
            dataTable = finvManager.SetInventoryForeignValues(dataTable, threadIDFieldName, isInInventory, inventoryChartIDs, isMatch);

            finvManager = null;
            return dataTable;
        }

        /// <summary>
        /// Pass-through: a new InventoryThreads object runs the where-clause load, and the table
        /// comes back as returned.
        /// </summary>
        public DataTable GetInventoryDataTable(string whereClause)
        {
            InventoryThreads inventoryThreads = new InventoryThreads();
            DataTable dataTable = inventoryThreads.LoadByWhereClause(whereClause); 
            
            inventoryThreads=null;
            return dataTable;
        }

        public DataTable GetFavoriteDataTable(string whereClause)
        {
            FavoriteThreads favoriteThreads = new FavoriteThreads();
            DataTable dataTable = favoriteThreads.LoadByWhereClause(whereClause);

            favoriteThreads = null;
            return dataTable;
        }

        /// <summary>
        /// Pass-through overloads to ForeignThreadValuesManager, each building a fresh manager and
        /// returning its result unchanged.
        /// </summary>
        public DataTable SetThreadForeignValues(DataTable dataTable, string brandIDFieldName, string threadIDFieldName, bool isMatch)
        {
            ForeignThreadValuesManager ftvManager = new ForeignThreadValuesManager();
            dataTable = ftvManager.SetThreadForeignValues(dataTable, brandIDFieldName, threadIDFieldName, isMatch);

            ftvManager = null;
            return dataTable;
        }

        public DataTable SetThreadForeignValues(DataTable dataTable, string brandIDFieldName, string matchBrandIDFieldName, string threadIDFieldName, string matchThreadIDFieldName, bool isMatch)
        {
            ForeignThreadValuesManager ftvManager = new ForeignThreadValuesManager();
            dataTable = ftvManager.SetThreadForeignValues(dataTable, brandIDFieldName, matchBrandIDFieldName, threadIDFieldName, matchThreadIDFieldName, isMatch);

            ftvManager = null;
            return dataTable;
        }

        public DataTable SetThreadForeignValues(DataTable dataTable, string brandIDFieldName, string matchBrandIDFieldName, string threadIDFieldName, string matchThreadIDFieldName, bool isMatch, bool setIsInInventory)
        {
            ForeignThreadValuesManager ftvManager = new ForeignThreadValuesManager();
            dataTable = ftvManager.SetThreadForeignValues(dataTable, brandIDFieldName, matchBrandIDFieldName, threadIDFieldName, matchThreadIDFieldName, isMatch, setIsInInventory);

            ftvManager = null;
            return dataTable;
        }

        public DataRow SetThreadForeignValues(DataRow dataRow, int threadid, bool isMatch)
        {
            ForeignThreadValuesManager ftvManager = new ForeignThreadValuesManager();
            dataRow = ftvManager.SetThreadDataRow(dataRow, threadid, isMatch);

            ftvManager = null;
            return dataRow;
        }

        public void SetForeignKeys_Manufacturer(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            // The three steps must run in this order: the lookup table has to be in the DataSet
            // before the relation can be built, and the relation has to exist before an expression
            // can name it.
            AddDataTable_Manufacturer(dataTable);
            string relationName = AddRelation_Manufacturer(dataTable, childIDFieldName);
            SetExpression_Manufacturer(dataTable, childNameFieldName, relationName);
        }

        /// <summary>
        /// Only acts on a table in a DataSet. A table already holding the manufacturer table name
        /// is left as it is and not refreshed.
        /// </summary>
        public void AddDataTable_Manufacturer(DataTable dataTable)
        {
            Manufacturers manufacturers = new Manufacturers();
            DataTable manufactorersDataTable;
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains(manufacturers.TABLE_NAME))
                    {
                        manufactorersDataTable = manufacturers.Load();
                        if (manufactorersDataTable != null)
                        {
                            // A copy is added, so the DataSet owns its own instance. Tables.Add
                            // throws for a table that already belongs to another DataSet.
                            dataTable.DataSet.Tables.Add(manufactorersDataTable.Copy());
                        }
                    }
                }
            }
            manufacturers = null;
        }

        /// <summary>
        /// Builds the relation only when the manufacturer table is already in the DataSet.
        /// Otherwise it returns "" and adds nothing, which is why AddDataTable_Manufacturer runs
        /// first.
        /// </summary>
        public string AddRelation_Manufacturer(DataTable dataTable, string childIDFieldName)
        {
            string relationName = "";
            Manufacturers manufacturers = new Manufacturers();
            DataTable manufactorersDataTable;
            DataRelation dataRelation;
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (dataTable.DataSet.Tables.Contains(manufacturers.TABLE_NAME))
                    {
                        manufactorersDataTable = dataTable.DataSet.Tables[manufacturers.TABLE_NAME];
                        if (manufactorersDataTable == null)
                        {
                            manufactorersDataTable = manufacturers.Load();
                            dataTable.DataSet.Tables.Add(manufactorersDataTable.Copy());
                            manufactorersDataTable = dataTable.DataSet.Tables[manufacturers.TABLE_NAME];
                        }
                        // For a child field X, the name is the manufacturer id field, then
                        // _X_DataRelation, so each child field gets its own relation.
                        relationName = manufacturers.FIELD_MANUFACTURERID + "_" + childIDFieldName + "_DataRelation";
                        // The final false creates no constraints, so child ids with no
                        // manufacturer are allowed. The child column must exist, because a null
                        // column makes the constructor throw.
                        dataRelation = new DataRelation(relationName, manufactorersDataTable.Columns[manufacturers.FIELD_MANUFACTURERID], dataTable.Columns[childIDFieldName], false);
                        // Only the name is checked, so an existing relation with this name is kept
                        // even if it links different columns.
                        if (!dataTable.DataSet.Relations.Contains(dataRelation.RelationName))
                        {
                            dataTable.DataSet.Relations.Add(dataRelation);
                        }
                    }
                }
            }
            manufacturers = null;

            return relationName;
        }

        /// <summary>
        /// Needs the brand table to be in the DataSet already, as SetForeignKeys_Brand leaves it,
        /// and returns "" otherwise. Its relation name begins with the brand id field, while
        /// SetForeignKeys_Brand's begins with the table name.
        /// </summary>
        public string AddRelation_Brand(DataTable dataTable, string childIDFieldName)
        {
            string relationName = "";
            Brands brands = new Brands();
            DataTable brandsDataTable;
            DataRelation dataRelation;
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (dataTable.DataSet.Tables.Contains(brands.TABLE_NAME))
                    {
                        brandsDataTable = dataTable.DataSet.Tables[brands.TABLE_NAME];
                        if (brandsDataTable == null)
                        {
                            brandsDataTable = brands.Load();
                            dataTable.DataSet.Tables.Add(brandsDataTable.Copy());
                            brandsDataTable = dataTable.DataSet.Tables[brands.TABLE_NAME];
                        }
                        relationName = brands.FIELD_BRANDID + "_" + childIDFieldName + "_DataRelation";
                        dataRelation = new DataRelation(relationName, brandsDataTable.Columns[brands.FIELD_BRANDID], dataTable.Columns[childIDFieldName], false);
                        if (!dataTable.DataSet.Relations.Contains(dataRelation.RelationName))
                        {
                            dataTable.DataSet.Relations.Add(dataRelation);
                        }
                    }
                }
            }
            brands = null;

            return relationName;
        }
        
        /// <summary>
        /// Once an expression is set, the column becomes read-only and its values are computed.
        /// Later writes to it through updateRow throw, and SetField returns false.
        /// </summary>
        public void SetExpression_Manufacturer(DataTable dataTable, string childNameFieldName, string relationName)
        {
            Manufacturers manufacturers = new Manufacturers();
            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(childNameFieldName))
                {
                    // Makes the name column a computed copy of the parent's name through the
                    // relation. The relation must already exist in the DataSet, or setting the
                    // expression fails.
                    dataTable.Columns[childNameFieldName].Expression
                       = "Parent(" + relationName + ")." + manufacturers.FIELD_MANUFACTURERNAME;
                }
            }
            manufacturers = null;
        }

        public void SetExpression_Brand(DataTable dataTable, string childNameFieldName, string relationName)
        {
            Brands brands = new Brands();
            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(childNameFieldName))
                {
                    // Like the manufacturer version, this copies the brand's display name into
                    // the target column.
                    dataTable.Columns[childNameFieldName].Expression
                       = "Parent(" + relationName + ")." + brands.FIELD_BRANDDISPLAYNAME;
                }
            }
            brands = null;
        }

        /// <summary>
        /// A table outside any DataSet is left untouched. The brand table is loaded through
        /// LoadWithoutForeignKeys and copied in once per DataSet, then reused by later calls.
        /// </summary>
        public void SetForeignKeys_Brand(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            Brands brands = new Brands();
            DataTable brandsDataTable;
            string relationName;
            DataRelation dataRelation;
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (dataTable.DataSet.Tables.Count > 0)
                    {
                        if (!dataTable.DataSet.Tables.Contains(brands.TABLE_NAME))
                        {
                            brandsDataTable = brands.LoadWithoutForeignKeys();
                            if (brandsDataTable != null)
                            {
                                dataTable.DataSet.Tables.Add(brandsDataTable.Copy());
                            }
                        }
                        // Assumes the brand table now exists. If the load returned null, the next
                        // Columns access throws.
                        brandsDataTable = dataTable.DataSet.Tables[brands.TABLE_NAME];
                        // The name is built from the brand table name and the child field, for
                        // example <brand table>_THREADBRANDID_DataRelation, so each child field
                        // gets its own relation.
                        relationName = brands.TABLE_NAME + "_" + childIDFieldName + "_DataRelation";
                        if (dataTable.Columns.Contains(childIDFieldName))
                        {
                            // The relation is created with no constraints, so child ids with no
                            // brand are allowed and show a null name.
                            dataRelation = new DataRelation(relationName, brandsDataTable.Columns[brands.FIELD_BRANDID], dataTable.Columns[childIDFieldName], false);

                            // The indexer by name gives null when no relation has that name, so a
                            // second call reuses the first relation and only sets the expression
                            // again.
                            if (dataTable.DataSet.Relations[relationName] == null)
                            {
                                dataTable.DataSet.Relations.Add(dataRelation);
                            }
                            if (dataTable.Columns.Contains(childNameFieldName))
                            {
                                dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + brands.FIELD_BRANDDISPLAYNAME;
                            }
                        }
                    }
                }
            }
            brands = null;
        }

        /// <summary>
        /// The thread table, found by the literal name THREAD, is loaded without foreign values and
        /// copied into the DataSet once. The success flag stops the relation and expression work
        /// when the copy fails, including on an OutOfMemoryException.
        /// </summary>
        public void SetForeignKeys_Thread(DataTable dataTable, string childIDFieldName, string childSwatchFieldName, string childColorFieldName, string childNameFieldName, string childColorFamilyIDFieldName)
        {
            bool success = false;
            Threads threads = new Threads();
            DataTable threadsDataTable;
            string message;
            string stackTrace;
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains("THREAD"))
                    {
                        threadsDataTable = threads.LoadWithoutForeignValues();
                        if (threadsDataTable != null)
                        {
                            try
                            {
                                DataTable dt = threadsDataTable.Copy();
                                dataTable.DataSet.Tables.Add(dt);
                                success = true;
                            }
                            catch (OutOfMemoryException ome)
                            {
                                message = ome.Message;
                                stackTrace = ome.StackTrace;
                            }
                            catch (Exception e)
                            {
                                message = e.Message;
                                stackTrace = e.StackTrace;
                            }
                        }
                    }
                    else
                    {
                        success = true;
                    }

                    if (success)
                    {
                        threadsDataTable = dataTable.DataSet.Tables["THREAD"];
                        // For child field X, the relation is named <thread table>_X_DataRelation.
                        string relationName = threads.TABLE_NAME + "_" + childIDFieldName + "_DataRelation";
                        if (dataTable.Columns.Contains(childIDFieldName))
                        {
                            DataRelation dataRelation = new DataRelation(relationName, threadsDataTable.Columns[threads.FIELD_THREADID], dataTable.Columns[childIDFieldName], false);
                            // This relation is added with no duplicate check. Running it twice for
                            // the same field on one DataSet throws because the name is already in
                            // use.
                            dataTable.DataSet.Relations.Add(dataRelation);
                            // Up to four columns become computed from the parent thread: swatch,
                            // color, name and color family id. Any column the table lacks is
                            // skipped.
                            if (dataTable.Columns.Contains(childSwatchFieldName))
                            {
                                dataTable.Columns[childSwatchFieldName].Expression = "Parent(" + relationName + ")." + threads.FIELD_THREADSWATCH;
                            }
                            if (dataTable.Columns.Contains(childColorFieldName))
                            {
                                dataTable.Columns[childColorFieldName].Expression = "Parent(" + relationName + ")." + threads.FIELD_THREADCOLOR;
                            }
                            if (dataTable.Columns.Contains(childNameFieldName))
                            {
                                dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + threads.FIELD_THREADNAME;
                            }
                            if (dataTable.Columns.Contains(childColorFamilyIDFieldName))
                            {
                                dataTable.Columns[childColorFamilyIDFieldName].Expression = "Parent(" + relationName + ")." + threads.FIELD_THREADCOLORFAMILYID;
                            }
                        }
                    }
                }
            }
            threads = null;
        }

        /// <summary>
        /// The COLORFAMILY category is looked up by name through GetCategoryID. When no category
        /// matches, the id is 0 and LoadByCategory is asked for category 0.
        /// </summary>
        public void SetForeignKeys_ColorFamily(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            CategoryItems categoryItems = new CategoryItems();
            int categoryID;
            DataTable categoryItemsDataTable;
            string relationName;
            DataRelation dataRelation;
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains(categoryItems.TABLE_NAME))
                    {
                        // The category table is loaded only once per DataSet. If it already holds
                        // items from another category, those are reused, so these ids may find no
                        // parent.
                        categoryID = GetCategoryID("COLORFAMILY");
                        categoryItemsDataTable = categoryItems.LoadByCategory(categoryID, false);
                        if (categoryItemsDataTable != null)
                        {
                            // AcceptChanges before Copy makes the DataSet's copy start with every
                            // row Unchanged, so a save of that table finds no pending lookup rows.
                            categoryItemsDataTable.AcceptChanges();
                            dataTable.DataSet.Tables.Add(categoryItemsDataTable.Copy());
                        }
                    }
                    categoryItemsDataTable = dataTable.DataSet.Tables[categoryItems.TABLE_NAME];
                    relationName = categoryItems.TABLE_NAME + "_" + childIDFieldName + "_DataRelation";
                    // The relation is built only when both id columns are present.
                    if (categoryItemsDataTable.Columns[categoryItems.FIELD_CATEGORYITEMID] != null && dataTable.Columns[childIDFieldName] != null)
                    {
                        dataRelation = new DataRelation(relationName, categoryItemsDataTable.Columns[categoryItems.FIELD_CATEGORYITEMID], dataTable.Columns[childIDFieldName], false);
                        if (dataTable.DataSet.Relations[relationName] == null)
                        {
                            dataTable.DataSet.Relations.Add(dataRelation);
                        }
                    }
                    if (dataTable.Columns.Contains(childNameFieldName))
                    {
                        dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + categoryItems.FIELD_CATEGORYITEMNAME;
                    }
                }
            }
            categoryItems = null;
        }

        /// <summary>
        /// Load takes no category argument here, unlike the other category methods, so child ids
        /// can point at an item of any category.
        /// </summary>
        public void SetForeignKeys_Parent(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            string PARENT = "PARENT";
            CategoryItems categoryItems = new CategoryItems();
            DataTable categoryItemsDataTable;
            string relationName;
            DataRelation dataRelation;
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains(PARENT))
                    {
                        categoryItemsDataTable = categoryItems.Load();
                        // TableName is set before the null check, so a null load throws here. The
                        // copy is renamed PARENT so it can sit beside the plain category table.
                        categoryItemsDataTable.TableName = PARENT;
                        if (categoryItemsDataTable != null)
                        {
                            categoryItemsDataTable.AcceptChanges();
                            dataTable.DataSet.Tables.Add(categoryItemsDataTable.Copy());
                        }
                    }

                    categoryItemsDataTable = dataTable.DataSet.Tables[PARENT];
                    relationName = PARENT + "_" + childIDFieldName + "_DataRelation";
                    // The child id column is used without a check, so it must exist.
                    dataRelation = new DataRelation(relationName, categoryItemsDataTable.Columns[categoryItems.FIELD_CATEGORYITEMID], dataTable.Columns[childIDFieldName], false);
                    if (dataTable.DataSet.Relations[relationName] == null)
                    {
                        dataTable.DataSet.Relations.Add(dataRelation);
                    }
                    if (dataTable.Columns.Contains(childNameFieldName))
                    {
                        dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + categoryItems.FIELD_CATEGORYITEMNAME;
                    }
                }
            }
            categoryItems = null;
        }
        
        /// <summary>
        /// This method, ColorFamily, BrandWeight and BrandSpool share one category table name.
        /// Whichever runs first on a DataSet decides which category's items that table holds, and
        /// the others reuse it.
        /// </summary>
        public void SetForeignKeys_CategoryItem_BrandType(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            CategoryItems categoryItems = new CategoryItems();
            int categoryID;
            DataTable categoryItemsDataTable;
            string relationName;
            DataRelation dataRelation;
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains(categoryItems.TABLE_NAME))
                    {
                        categoryID = GetCategoryID("THREADTYPE");
                        categoryItemsDataTable = categoryItems.LoadByCategory(categoryID, false);
                        if (categoryItemsDataTable != null)
                        {
                            categoryItemsDataTable.AcceptChanges();
                            dataTable.DataSet.Tables.Add(categoryItemsDataTable.Copy());
                        }
                    }
                    categoryItemsDataTable = dataTable.DataSet.Tables[categoryItems.TABLE_NAME];
                    // The _TYPE_ suffix keeps this relation's name apart from the ColorFamily
                    // relation on the same child field. The weight and spool methods use _WEIGHT_
                    // and _SPOOL_.
                    relationName = categoryItems.TABLE_NAME + "_" + childIDFieldName + "_TYPE_DataRelation";
                    dataRelation = new DataRelation(relationName, categoryItemsDataTable.Columns[categoryItems.FIELD_CATEGORYITEMID], dataTable.Columns[childIDFieldName], false);
                    // This is added with no duplicate check, so a second call with the same child
                    // field throws.
                    dataTable.DataSet.Relations.Add(dataRelation);
                    if (dataTable.Columns.Contains(childNameFieldName))
                    {
                        dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + categoryItems.FIELD_CATEGORYITEMNAME;
                    }
                }
            }
            categoryItems = null;
        }

        /// <summary>
        /// Same steps as the brand type method, for the THREADWEIGHT category.
        /// </summary>
        public void SetForeignKeys_CategoryItem_BrandWeight(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            CategoryItems categoryItems = new CategoryItems();
            int categoryID;
            DataTable categoryItemsDataTable;
            string relationName;
            DataRelation dataRelation;
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains(categoryItems.TABLE_NAME))
                    {
                        categoryID = GetCategoryID("THREADWEIGHT");
                        categoryItemsDataTable = categoryItems.LoadByCategory(categoryID, false);
                        if (categoryItemsDataTable != null)
                        {
                            categoryItemsDataTable.AcceptChanges();
                            dataTable.DataSet.Tables.Add(categoryItemsDataTable.Copy());
                        }
                    }

                    categoryItemsDataTable = dataTable.DataSet.Tables[categoryItems.TABLE_NAME];
                    relationName = categoryItems.TABLE_NAME + "_" + childIDFieldName + "_WEIGHT_DataRelation";
                    dataRelation = new DataRelation(relationName, categoryItemsDataTable.Columns[categoryItems.FIELD_CATEGORYITEMID], dataTable.Columns[childIDFieldName], false);
                    // This is added with no duplicate check, so a second call with the same child
                    // field throws.
                    dataTable.DataSet.Relations.Add(dataRelation);
                    if (dataTable.Columns.Contains(childNameFieldName))
                    {
                        dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + categoryItems.FIELD_CATEGORYITEMNAME;
                    }
                }
            }
            categoryItems = null;
        }

        /// <summary>
        /// Same steps as the brand type method, for the THREADSPOOL category.
        /// </summary>
        public void SetForeignKeys_CategoryItem_BrandSpool(DataTable dataTable, string childIDFieldName, string childNameFieldName)
        {
            CategoryItems categoryItems = new CategoryItems();
            int categoryID;
            DataTable categoryItemsDataTable;
            string relationName;
            DataRelation dataRelation;
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains(categoryItems.TABLE_NAME))
                    {
                        categoryID = GetCategoryID("THREADSPOOL");
                        categoryItemsDataTable = categoryItems.LoadByCategory(categoryID, false);
                        if (categoryItemsDataTable != null)
                        {
                            categoryItemsDataTable.AcceptChanges();
                            dataTable.DataSet.Tables.Add(categoryItemsDataTable.Copy());
                        }
                    }
                    categoryItemsDataTable = dataTable.DataSet.Tables[categoryItems.TABLE_NAME];
                    relationName = categoryItems.TABLE_NAME + "_" + childIDFieldName + "_SPOOL_DataRelation";
                    dataRelation = new DataRelation(relationName, categoryItemsDataTable.Columns[categoryItems.FIELD_CATEGORYITEMID], dataTable.Columns[childIDFieldName], false);
                    // This is added with no duplicate check, so a second call with the same child
                    // field throws.
                    dataTable.DataSet.Relations.Add(dataRelation);
                    if (dataTable.Columns.Contains(childNameFieldName))
                    {
                        dataTable.Columns[childNameFieldName].Expression = "Parent(" + relationName + ")." + categoryItems.FIELD_CATEGORYITEMNAME;
                    }
                }
            }
            categoryItems = null;
        }

        /// <summary>
        /// Builds two relations between the child table and the inventory table, one in each
        /// direction. The child-to-inventory relation feeds Count and Sum across all inventory
        /// rows. The inventory-to-child relation lets the location and notes columns take the value
        /// from one inventory row.
        /// </summary>
        public void SetForeignKeys_Inventory(DataTable dataTable, string childIDFieldName, string childIsInInventoryFieldName, string childInventoryAmountFieldName, string childInventoryLocationFieldName, string childInventoryNotesFieldName)
        {
            InventoryThreads inventoryThreads = new InventoryThreads();
            DataTable inventoryThreadsDataTable;
            string relationName;
            DataRelation dataRelation;

            string relationName1;
            DataRelation dataRelation1;

            string message;
            string stackTrace;
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    // The inventory table, found by the literal name INVENTORYTHREAD, comes from
                    // LoadWithoutDuplicates and is copied in once per DataSet.
                    if (!dataTable.DataSet.Tables.Contains("INVENTORYTHREAD"))
                    {
                        inventoryThreadsDataTable = inventoryThreads.LoadWithoutDuplicates();
                        if (inventoryThreadsDataTable != null)
                        {
                            dataTable.DataSet.Tables.Add(inventoryThreadsDataTable.Copy());
                        }
                    }
                    inventoryThreadsDataTable = dataTable.DataSet.Tables["INVENTORYTHREAD"];
                    // With child field THREADID, the names are THREADID_<inventory thread id
                    // field>_DataRelation and <inventory thread id field>_THREADID_DataRelation.
                    // The order of the parts tells the direction.
                    relationName = childIDFieldName + "_" + inventoryThreads.FIELD_INVENTORYTHREADTHREADID + "_DataRelation";
                    if (dataTable.Columns.Contains(childIDFieldName) && inventoryThreadsDataTable.Columns.Contains(inventoryThreads.FIELD_INVENTORYTHREADTHREADID))
                    {
                        dataRelation = new DataRelation(relationName, dataTable.Columns[childIDFieldName], inventoryThreadsDataTable.Columns[inventoryThreads.FIELD_INVENTORYTHREADTHREADID], false);
                        if (dataTable.DataSet.Relations[relationName] == null)
                        {
                            dataTable.DataSet.Relations.Add(dataRelation);
                        }
                        relationName1 = inventoryThreads.FIELD_INVENTORYTHREADTHREADID + "_" + childIDFieldName + "_DataRelation";
                        if (inventoryThreadsDataTable.Columns.Contains(inventoryThreads.FIELD_INVENTORYTHREADTHREADID) && dataTable.Columns.Contains(childIDFieldName))
                        {
                            dataRelation1 = new DataRelation(relationName1, inventoryThreadsDataTable.Columns[inventoryThreads.FIELD_INVENTORYTHREADTHREADID], dataTable.Columns[childIDFieldName], false);
                            if (dataTable.DataSet.Relations[relationName1] == null)
                            {
                                dataTable.DataSet.Relations.Add(dataRelation1);
                            }
                            if (dataTable.Columns.Contains(childIsInInventoryFieldName))
                            {
                                // Gives 1 when the thread has at least one inventory row and 0
                                // otherwise.
                                dataTable.Columns[childIsInInventoryFieldName].Expression = "IIF(Count(Child(" + relationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADTHREADID + ") = 0, 0, 1)";
                            }
                            try
                            {
                                // Example: two inventory rows for thread 40 with amounts 2 and 3
                                // give an amount of 5 and an in-inventory value of 1. A thread
                                // with no inventory rows gets 0 in the in-inventory column.
                                if (dataTable.Columns.Contains(childInventoryAmountFieldName))
                                {
                                    // Sum adds the amount over every inventory row for the thread.
                                    dataTable.Columns[childInventoryAmountFieldName].Expression = "Sum(Child(" + relationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADAMOUNT + ")";
                                }
                                if (dataTable.Columns.Contains(childInventoryLocationFieldName))
                                {
                                    dataTable.Columns[childInventoryLocationFieldName].Expression = "Parent(" + relationName1 + ")." + inventoryThreads.FIELD_INVENTORYTHREADLOCATION;
                                }
                                if (dataTable.Columns.Contains(childInventoryNotesFieldName))
                                {
                                    dataTable.Columns[childInventoryNotesFieldName].Expression = "Parent(" + relationName1 + ")." + inventoryThreads.FIELD_INVENTORYTHREADNOTES;
                                }
                            }
                            catch (Exception e)
                            {
                                message = e.Message;
                                stackTrace = e.StackTrace;
                            }
                        }
                    }
                }
            }
            inventoryThreads = null;
        }
        /// <summary>
        /// Same as the overload above, and it also copies the inventory id. Here the expressions
        /// are set even when the relations could not be built, and that case can throw outside the
        /// try.
        /// </summary>
        public void SetForeignKeys_Inventory(DataTable dataTable, string childIDFieldName, string childIsInInventoryFieldName, string childInventoryAmountFieldName, string childInventoryLocationFieldName, string childInventoryNotesFieldName, string childInventoryIDFieldName)
        {
            InventoryThreads inventoryThreads = new InventoryThreads();
            DataTable inventoryThreadsDataTable;
            string relationName;
            DataRelation dataRelation;

            string relationName1;
            DataRelation dataRelation1;

            string message;
            string stackTrace;
            if (dataTable != null)
            {
                if (dataTable.DataSet != null)
                {
                    if (!dataTable.DataSet.Tables.Contains("INVENTORYTHREAD"))
                    {
                        inventoryThreadsDataTable = inventoryThreads.LoadWithoutDuplicates();
                        if (inventoryThreadsDataTable != null)
                        {
                            dataTable.DataSet.Tables.Add(inventoryThreadsDataTable.Copy());
                        }
                    }
                    inventoryThreadsDataTable = dataTable.DataSet.Tables["INVENTORYTHREAD"];
                    relationName = childIDFieldName + "_" + inventoryThreads.FIELD_INVENTORYTHREADTHREADID + "_DataRelation";
                    if (dataTable.Columns.Contains(childIDFieldName) && inventoryThreadsDataTable.Columns.Contains(inventoryThreads.FIELD_INVENTORYTHREADTHREADID))
                    {
                        dataRelation = new DataRelation(relationName, dataTable.Columns[childIDFieldName], inventoryThreadsDataTable.Columns[inventoryThreads.FIELD_INVENTORYTHREADTHREADID], false);
                        if (dataTable.DataSet.Relations[relationName] == null)
                        {
                            dataTable.DataSet.Relations.Add(dataRelation);
                        }
                    }
                    relationName1 = inventoryThreads.FIELD_INVENTORYTHREADTHREADID + "_" + childIDFieldName + "_DataRelation";
                    if (inventoryThreadsDataTable.Columns.Contains(inventoryThreads.FIELD_INVENTORYTHREADTHREADID) && dataTable.Columns.Contains(childIDFieldName))
                    {
                        dataRelation1 = new DataRelation(relationName1, inventoryThreadsDataTable.Columns[inventoryThreads.FIELD_INVENTORYTHREADTHREADID], dataTable.Columns[childIDFieldName], false);
                        if (dataTable.DataSet.Relations[relationName1] == null)
                        {
                            dataTable.DataSet.Relations.Add(dataRelation1);
                        }
                    }
                    if (dataTable.Columns.Contains(childIsInInventoryFieldName))
                    {
                        dataTable.Columns[childIsInInventoryFieldName].Expression = "IIF(Count(Child(" + relationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADTHREADID + ") = 0, 0, 1)";
                    }
                    try
                    {
                        if (dataTable.Columns.Contains(childInventoryAmountFieldName))
                        {
                            dataTable.Columns[childInventoryAmountFieldName].Expression = "Sum(Child(" + relationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADAMOUNT + ")";
                        }
                        if (dataTable.Columns.Contains(childInventoryLocationFieldName))
                        {
                            dataTable.Columns[childInventoryLocationFieldName].Expression = "Parent(" + relationName1 + ")." + inventoryThreads.FIELD_INVENTORYTHREADLOCATION;
                        }
                        if (dataTable.Columns.Contains(childInventoryNotesFieldName))
                        {
                            dataTable.Columns[childInventoryNotesFieldName].Expression = "Parent(" + relationName1 + ")." + inventoryThreads.FIELD_INVENTORYTHREADNOTES;
                        }
                        if (dataTable.Columns.Contains(childInventoryIDFieldName))
                        {
                            // The inventory id comes from the same parent row as the location and
                            // notes, so all three describe one inventory entry.
                            dataTable.Columns[childInventoryIDFieldName].Expression = "Parent(" + relationName1 + ")." + inventoryThreads.FIELD_INVENTORYTHREADINVENTORYID;
                        }
                    }
                    catch (Exception e)
                    {
                        message = e.Message;
                        stackTrace = e.StackTrace;
                    }
                }
            }
            inventoryThreads = null;
        }

        /// <summary>
        /// No owner window is passed, and the button the user presses is not returned to the
        /// caller.
        /// </summary>
        public void displayMessage(string message, string caption, MessageBoxButtons buttons)
		{
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            commonFormFunctions.MsgBox(null, message, caption, buttons);
            commonFormFunctions = null;
		}
        
		/// <summary>
		/// Pass-through to a new RegistryManager. The value comes back as that manager returns it.
		/// </summary>
		public string GetRegistryKeyValue(string valuename)
		{
			string value = "";

            RegistryManager registryManager = new RegistryManager();
            value = registryManager.GetRegistryKeyValue(valuename);
            registryManager = null;

			return value;			
		}
		
		/// <summary>
		/// Builds a SecureFileText from the encoded string and returns its Text entry.
		/// </summary>
		private string Decrypt(string strEncodedText)
		{
            SecureFileText secureFileText = new SecureFileText(strEncodedText);
            string chartXML = secureFileText["Text"];

            secureFileText = null;

			return chartXML;
		}

        public DataRow changeSpecialCharactersForDisplay(DataRow dataRow, string columnName)
        {
            DataRow newDataRow = dataRow;
            if (newDataRow != null)
            {
                // The column is read without a check, so callers pass only names they have
                // confirmed, as addNewRow and updateRow do.
                string text = newDataRow[columnName].ToString();
                if (text != null)
                {
                    // The literal strings true and false are left alone, so boolean columns stored
                    // as text are not changed; a value with nothing to unescape (a number, or a
                    // null that a joined table left) is not written back either.
                    if (text != "true" && text != "false" && text.IndexOf("apos;") != -1)
                    {
                        // Example: Kidsapos; Charts, as written by FormatFilePath, becomes Kids'
                        // Charts, while Kids&apos; Charts becomes Kids&' Charts.
                        text = text.Replace("apos;", "'");
                        newDataRow[columnName] = text;
                    }
                }
            }
            return newDataRow;
        }

        public DataRow ChangeSpecialCharactersForSaving(DataRow dataRow, string columnName)
        {
            DataRow newDataRow = dataRow;
            bool success = true;
            if (newDataRow != null)
            {
                // A column missing from the table leaves the row untouched.
                if (newDataRow.Table.Columns.Contains(columnName))
                {
                    bool isReadOnly = newDataRow.Table.Columns[columnName].ReadOnly;
                    if (isReadOnly)
                    {
                        try
                        {
                            // For an expression column this throws, so the write below is skipped
                            // and the text stays as it was.
                            newDataRow.Table.Columns[columnName].ReadOnly = false;
                        }
                        catch (Exception e)
                        {
                            success = false;
                            string message = e.Message;
                            string stackTrace = e.StackTrace;
                        }
                    }

                    if (success)
                    {
                        string text = dataRow[columnName].ToString();
                        if (text != null)
                        {
                            // change ' to &apos; before saving
                            if (text != "true" && text != "false")
                            {
                                // This saves ' as &apos;, and the display side turns apos; back
                                // into '. The loaded text keeps its leading &, so the two
                                // directions do not reverse each other exactly.
                                text = text.Replace("'", "&apos;");
                                newDataRow[columnName] = text;
                            }
                        }

                        // ReadOnly is put back only when it was set before. A failed clear never
                        // changed it, so there is nothing to restore in that case.
                        if (isReadOnly)
                        {
                            newDataRow.Table.Columns[columnName].ReadOnly = true;
                        }
                    }
                }
            }
            return newDataRow;
        }

        /// <summary>
        /// Same rule for a bare string: it's becomes it&amp;apos;s. A null text throws on Replace.
        /// </summary>
        public string ChangeSpecialCharactersForSaving(string text)
        {
            string newText = text;
            if (newText != "true" && newText != "false")
            {
                newText = newText.Replace("'", "&apos;");
            }
            return newText;
        }
        
        /// <summary>
        /// Doubling quotes is the SQL escape for a quote, and reading it back halves them. This is
        /// kept apart from the &amp;apos; form used for saved rows.
        /// </summary>
        public string ConvertSpecialCharacters(string stringText, bool forSaving)
        {
            // Example: for saving, it's becomes it''s. Reading back turns it''s into it's, and any
            // pair of quotes in the stored text becomes one.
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
        /// Accepts only text that Convert.ToInt32 can parse. This bounds ConvertStringToNumber to
        /// the Int32 range even though it returns a long.
        /// </summary>
        public bool isNumber(string strNumber)
        {
            // The exception decides the result. A null string passes, because Convert.ToInt32
            // gives 0 for null. Empty text, decimals and values beyond Int32 fail.
            try
            {
                int i = Convert.ToInt32(strNumber);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns 0 when no category row matches the name. The category SetForeignKeys methods
        /// pass that 0 on to LoadByCategory unchanged.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            int categoryID = 0;

            Categories categories = new Categories();
            DataRow row = categories.Find(categoryName);
            if (row != null)
            {
                categoryID = Convert.ToInt32(row[categories.FIELD_CATEGORYID].ToString());
            }

            categories = null;
            return categoryID;
        }

        /// <summary>
        /// Returns 0 when no item matches the category and name.
        /// </summary>
        public int GetCategoryItemID(int categoryID, string categoryItemName)
        {
            int categoryItemID = 0;

            CategoryItems categorItems = new CategoryItems();
            DataRow row = categorItems.Find(categoryID, categoryItemName);
            if (row != null)
            {
                categoryItemID = Convert.ToInt32(row[categorItems.FIELD_CATEGORYITEMID].ToString());
            }

            categorItems = null;
            return categoryItemID;
        }

        private void displayAccessError(string message)
        {
            // Matches the provider's exact error text. Any other message is ignored without
            // display.
            if (message == "The 'Microsoft.ACE.OLEDB.12.0' provider is not registered on the local machine.")
            {
                string uri = "http://www.organizer-suite.example/freetrial#MSDOWNLOADFILES";
                // The help page is opened first and the box is shown after it. OpenIE logs the
                // error and returns false when it cannot start anything, and the box still
                // appears.
                OpenIE(uri);

                message = "A file that is necessary for the program to run was not installed automatically.  Please manually install Microsoft Office Access database engine 2007 (English).  You can find a link to get this file on the Easy Organizer Suite website.  Just click on the Free Trial Version and scroll down the page about half way to the * SPECIAL MICROSOFT DOWNLOAD FILES section.";
                string caption = "Missing Installation File";
                MsgBox(null, message, caption, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Returns the button the user pressed. A null window shows the box without an owner form.
        /// </summary>
        public DialogResult MsgBox(IWin32Window window, string message, string caption, MessageBoxButtons buttons)
		{
			DialogResult result = MessageBox.Show(window, message, caption, buttons);

			return result;
		}

        /// <summary>
        /// Deleted rows are skipped, because reading a field of a Deleted row throws. Ids that are
        /// not Int32 text, DBNull included, are skipped too. With ids 4, 9 and a deleted 12 the
        /// result is 9. An empty table, or one with no numeric ids, gives 0, and negative ids never
        /// bring the result below 0.
        /// </summary>
        public int GetCurrentHighestID(DataTable dataTable, string idFieldName)
        {
            int currentHighestID = 0;
            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(idFieldName))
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
            }
            return currentHighestID;
        }

        /// <summary>
        /// The next id is the larger of the given id and the stored MAXID, raised into the 500000
        /// range if it falls below it, plus one. For example, MAXID 120 gives 500121, and MAXID
        /// 500300 gives 500301. This keeps user-created ids clear of lower ids. A null or missing
        /// MAXID counts as 0.
        /// </summary>
        public int GetNextID(int nextID, string maxIDSprocName, string tableName, string idFieldName)
        {
            string fieldName = "MAXID";
            int currentHighestID = 0;

            // The procedure runs on the user database with no parameters, and MAXID is read from
            // the first row it returns.
            DataTable dataTable = GetUserDataTable(maxIDSprocName, null, tableName);
            if (dataTable != null)
            {
                if (dataTable.Rows.Count > 0)
                {
                    if (!DBNull.Value.Equals(dataTable.Rows[0][fieldName]))
                    {
                        // Convert.ToInt32 on the raw value takes numeric types directly, and a
                        // value beyond Int32 throws.
                        currentHighestID = Convert.ToInt32(dataTable.Rows[0][fieldName]);
                    }
                }
            }
            if (nextID < currentHighestID)
            {
                nextID = currentHighestID;
            }
            if (nextID < 500000)
            {
                // Example: nextID 600000 with MAXID 120 stays above the threshold and gives
                // 600001.
                nextID = nextID + 500000;
            }
            nextID = nextID + 1;

            dataTable = null;

            return nextID;
        }

        /// <summary>
        /// Compacts the array by dropping null entries and keeping the order. A null input returns
        /// null, while an all-null array returns an empty array.
        /// </summary>
        public OleDbParameter[] RemoveNullParameters(OleDbParameter[] parameters)
        {
            OleDbParameter[] parametersArray = null;
            int numberOfParameters = 0;
            if (parameters != null)
            {
                foreach (OleDbParameter parameter in parameters)
                {
                    if (parameter != null)
                    {
                        numberOfParameters = numberOfParameters + 1;
                    }
                }

                // Two passes: the first counts the entries that are not null so the array has the
                // exact size, and the second copies them in order. For example, [p1, null, p2]
                // gives [p1, p2].
                parametersArray = new OleDbParameter[numberOfParameters];
                int parameterNumber = 0;
                for (var i = 0; i < parameters.Length; i++)
                {
                    if (parameters[i] != null)
                    {
                        parametersArray[parameterNumber] = parameters[i];
                        parameterNumber = parameterNumber + 1;
                    }
                }
            }
            return parametersArray;
        }

        /// <summary>
        /// Keeps only the rows in the given array, by reference, and deletes the rest in place.
        /// AcceptChanges is called first so that rows added but not yet saved are removed for good,
        /// and called again to commit the deletes. A null array leaves the table unchanged, while
        /// an empty array clears it. The row-limit arguments are ignored.
        /// </summary>
        public DataTable GetDataTableFromDataRows(DataTable dataTable, DataRow[] dataRows, bool limitRows, int numberOfRows, string tableName)
        {
            if (dataRows != null)
            {
                if (dataRows.Length > 0)
                {
                    dataTable.AcceptChanges();
                    // Deleting a row in this loop does not remove it from the collection before
                    // AcceptChanges, so the foreach keeps working.
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        if (!dataRowsContains(dataRows, dataRow))
                        {
                            dataRow.Delete();
                        }
                    }
                    // After this the table has no pending changes, so rows merged as Added or
                    // Modified are no longer seen as changes to save.
                    dataTable.AcceptChanges();

                }
                else
                {
                    // Clear removes rows outright without a Deleted state, so an adapter save
                    // afterwards deletes nothing in the database.
                    dataTable.Clear();
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Builds a separate table from copies of the given columns and row values, and leaves the
        /// source rows and their table untouched. Null or empty rows give an empty, unnamed table.
        /// Null columns give a named table with no columns and no rows.
        /// </summary>
        public DataTable GetDataTableFromDataRows(DataRow[] dataRows, DataColumn[] columns, bool limitRows, int numberOfRows)
        {
            DataTable newDataTable = new DataTable();

            if (dataRows != null)
            {
                if (dataRows.Length > 0)
                {
                    DataRow[] tempDataRows = new DataRow[dataRows.Length];
                    tempDataRows = (DataRow[])dataRows.Clone();

                    // The result is a new table named like the source rows' table. The rows were
                    // copied into tempDataRows first and stay in their own table.
                    newDataTable.TableName = dataRows[0].Table.TableName;
                    newDataTable.Rows.Clear();
                    newDataTable.AcceptChanges();
                    if (columns != null)
                    {
                        foreach (DataColumn col in columns)
                        {
                            DataColumn newColumn = createNewColumn(col);
                            newDataTable.Columns.Add(newColumn);
                        }

                        // fillNewDataTable copies by position as many values as the source table
                        // has columns, so columns must list the source columns in their order and
                        // be at least as many.
                        newDataTable = fillNewDataTable(newDataTable, tempDataRows, limitRows, numberOfRows);
                    }
                }
            }
            return newDataTable;
        }

        private Boolean dataRowsContains(DataRow[] dataRowsContainer, DataRow suspectDataRow)
        {
            Boolean contains = false;
            foreach (DataRow dataRow in dataRowsContainer)
            {
                if (dataRow == suspectDataRow)
                {
                    contains = true;
                    break;
                }
            }
            return contains;
        }

        private DataColumn createNewColumn(DataColumn oldDataColumn)
        {
            // Copies the column settings one by one onto a column that belongs to no table yet, so
            // it can be added to the new table.
            DataColumn newDataColumn = new DataColumn();
            newDataColumn.AllowDBNull = oldDataColumn.AllowDBNull;
            newDataColumn.AutoIncrement = oldDataColumn.AutoIncrement;
            newDataColumn.AutoIncrementSeed = oldDataColumn.AutoIncrementSeed;
            newDataColumn.AutoIncrementStep = oldDataColumn.AutoIncrementStep;
            newDataColumn.Caption = oldDataColumn.Caption;
            newDataColumn.ColumnMapping = oldDataColumn.ColumnMapping;
            newDataColumn.ColumnName = oldDataColumn.ColumnName;
            newDataColumn.DataType = oldDataColumn.DataType;
            newDataColumn.DateTimeMode = oldDataColumn.DateTimeMode;
            newDataColumn.DefaultValue = oldDataColumn.DefaultValue;
            newDataColumn.Expression = oldDataColumn.Expression;
            newDataColumn.MaxLength = oldDataColumn.MaxLength;
            newDataColumn.ReadOnly = oldDataColumn.ReadOnly;
            newDataColumn.Unique = oldDataColumn.Unique;
            newDataColumn.Expression = oldDataColumn.Expression;

            return newDataColumn;
        }

        /// <summary>
        /// Copies at most numberOfRows when the limit is on, and never more than the array holds.
        /// Values are copied by column position, so the new table must begin with the same column
        /// order.
        /// </summary>
        private DataTable fillNewDataTable(DataTable newDataTable, DataRow[] dataRows, bool limitRows, int numberOfRows)
        {
            if (newDataTable != null)
            {
                if (dataRows != null)
                {
                    // Example: with the limit on, numberOfRows 5 over 3 rows copies 3, and
                    // numberOfRows 0 copies none.
                    int loopNumber = dataRows.Length;
                    if (limitRows)
                    {
                        loopNumber = numberOfRows;
                    }
                    // dataRows[0] is read without a length check. The only caller passes an array
                    // with at least one row.
                    int columnCount = dataRows[0].Table.Columns.Count;

                    for (int row = 0; row < loopNumber; row++)
                    {
                        if (row < dataRows.Length)
                        {
                            DataRow originalRow = dataRows[row];
                            DataRow newRow = newDataTable.NewRow();
                            newRow.BeginEdit();
                            for (int column = 0; column < columnCount; column++)
                            {
                                newRow[column] = originalRow[column];
                            }
                            newRow.EndEdit();

                            newDataTable.Rows.Add(newRow);
                        }
                    }
                }
            }
            return newDataTable;
        }

        /// <summary>
        /// Starts whatever the system associates with the text, such as a browser for a web
        /// address. On failure the error is logged with the address, and the method returns false.
        /// </summary>
        public bool OpenIE(string url)
        {
            bool success = false;
            try
            {
                System.Diagnostics.Process.Start(url);
                success = true;
            }
            catch (Exception e)
            {
                errorLogger.LogError(MODULENAME, "OpenIE(string url)", e.Message + Environment.NewLine + "URI = " + url, e.StackTrace, e);
            }

            return success;
        }

        /// <summary>
        /// Tries the formatted name first and then the name with doubled quotes, which finds values
        /// stored in either form. Only the first match is returned.
        /// </summary>
        public DataRow Find(DataTable dataTable, string name, string fieldName)
        {
            DataRow dataRow = null;

            CommonFormatFunctions cff = new CommonFormatFunctions();
            if (dataTable.Columns.Contains(fieldName))
            {
                // When the table lacks the field, the method returns null without searching. The
                // name in its FormatStringForSave form is tried first.
                DataRow[] dataRows = dataTable.Select(fieldName + " = '" + cff.FormatStringForSave(name) + "'");
                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
                else
                {
                    string checkSingleQuote = "'";
                    if (name.Contains(checkSingleQuote))
                    {
                        name = name.Replace(checkSingleQuote, checkSingleQuote + checkSingleQuote);
                    }
                    // Example: for the name it's, this fallback filter is field = 'it''s', the
                    // doubled form that DataTable.Select needs for a quote inside a literal.
                    dataRows = dataTable.Select(fieldName + " = '" + name + "'");
                    if (dataRows.Length > 0)
                    {
                        dataRow = dataRows[0];
                    }
                }
            }
            cff = null;

            return dataRow;
        }

    }
}
