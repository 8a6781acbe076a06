/*
 * Reads and writes user records in the user store through the stored procedures named below,
 * creating a new easySuiteConfigDAO_Handler for each call. Load, Save and Find(string) fetch rows
 * and keep the latest table in currentDataTable, which Exists also overwrites. Save passes each
 * row of the caller's table whose RowState is not Unchanged to SaveData, which sends Added,
 * Modified and Deleted rows to Create, Update and Delete. Create and Update first ask Exists and
 * hand the row to each other when the store disagrees, so adding a stored name updates it and
 * modifying an unknown name inserts it.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.ConfigDAO
{
    public class UserUsers
    {
        /// <summary>
        /// Last table fetched by Load, Save or Find(string). It is replaced on each of those calls
        /// whenever the handler returns a table, and left as is when the handler returns null.
        /// </summary>
        public DataTable currentDataTable;
        public readonly string TABLE_NAME = "USER";
        public readonly string PLURAL_TABLE_NAME = "USERS";
        // USER FIELDS
        public readonly string FIELD_USERID = "USERID";
        public readonly string FIELD_USERNAME = "USERNAME";
        public readonly string FIELD_USEREMAIL = "USEREMAIL";
        public readonly string FIELD_USERCOMPANY = "USERCOMPANY";
        public readonly string FIELD_USERADDRESS = "USERADDRESS";
        public readonly string FIELD_USERCITY = "USERCITY";
        public readonly string FIELD_USERSTATE = "USERSTATE";
        public readonly string FIELD_USERZIP = "USERZIP";
        public readonly string FIELD_USERCOUNTRY = "USERCOUNTRY";
        public readonly string FIELD_USERPHONE = "USERPHONE";
        public readonly string FIELD_USERPURCHASEDFROM = "USERPURCHASEDFROM";
        public readonly string FIELD_USERCOMPUTERNAME = "USERCOMPUTERNAME";
        public readonly string FIELD_USERISDELETED = "USERISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        // USER STORED PROCEDURES
        public readonly string SP_SELECT = "USER_SELECT";
        public readonly string SP_SELECT_BYNAME = "USER_SELECT_BYNAME";
        public readonly string SP_SELECT_ALL = "USER_SELECT_ALL";
        public readonly string SP_SELECT_MAXID = "USER_SELECT_MAXID";
        public readonly string SP_INSERT = "USER_INSERT";
        public readonly string SP_UPDATE = "USER_UPDATE";
        public readonly string SP_DELETE = "USER_DELETE";
        // USER FIELDS COLUMN INDEXES
        public readonly int USERID_INDEX = 0;
        public readonly int USERNAME_INDEX = 1;
        public readonly int USEREMAIL_INDEX = 2;
        public readonly int USERCOMPANY_INDEX = 3;
        public readonly int USERADDRESS_INDEX = 4;
        public readonly int USERCITY_INDEX = 5;
        public readonly int USERSTATE_INDEX = 6;
        public readonly int USERZIP_INDEX = 7;
        public readonly int USERCOUNTRY_INDEX = 8;
        public readonly int USERPHONE_INDEX = 9;
        public readonly int USERPURCHASEDFROM_INDEX = 10;
        public readonly int USERCOMPUTERNAME_INDEX = 11;
        public readonly int USERISDELETED_INDEX = 12;
        // USER FIELDS PARAMETERNAMES
        public readonly string USERID_PARAMETERNAME = "@UserID";
        public readonly string USERNAME_PARAMETERNAME = "@UserName";
        public readonly string USEREMAIL_PARAMETERNAME = "@UserEmail";
        public readonly string USERCOMPANY_PARAMETERNAME = "@UserCompany";
        public readonly string USERADDRESS_PARAMETERNAME = "@UserAddress";
        public readonly string USERCITY_PARAMETERNAME = "@UserCity";
        public readonly string USERSTATE_PARAMETERNAME = "@UserState";
        public readonly string USERZIP_PARAMETERNAME = "@UserZip";
        public readonly string USERCOUNTRY_PARAMETERNAME = "@UserCountry";
        public readonly string USERPHONE_PARAMETERNAME = "@UserPhone";
        public readonly string USERPURCHASEDFROM_PARAMETERNAME = "@UserPurchasedFrom";
        public readonly string USERCOMPUTERNAME_PARAMETERNAME = "@UserComputerName";
        public readonly string USERISDELETED_PARAMETERNAME = "@UserIsDeleted";
        
        /// <summary>
        /// Last id returned by GetNextID. It is passed back to the handler as the starting value on
        /// the next call, and GetNextID(int) overwrites it.
        /// </summary>
        private int nextID = 0;

        public UserUsers()
        { }

        public DataTable Load(DataTable systemDataTable)
        {
            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

            // Fetches all users with no parameters. AcceptChanges marks every fetched row
            // Unchanged, so later RowState checks on this table start clean.
            DataTable dataTable = easySuiteConfigDAO_Handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }

            easySuiteConfigDAO_Handler = null;

            return dataTable;
        }

        public DataTable Load(DataTable systemDataTable, string name)
        {
            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            OleDbParameter[] param = new OleDbParameter[1];
            OleDbParameter oleDbParameter = new OleDbParameter(USERNAME_PARAMETERNAME, name);
            // USERID_INDEX is 0, so the name parameter fills the array's only slot.
            param[USERID_INDEX] = oleDbParameter;
            DataTable dataTable = easySuiteConfigDAO_Handler.GetUserDataTable(SP_SELECT, param, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }

            easySuiteConfigDAO_Handler = null;

            return dataTable;
        }

        public bool Save(DataTable systemDataTable)
        {
            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

            // Refetches the stored users so the working table reflects the store before any change
            // is applied. A null result is still passed on to SaveData.
            DataTable dataTable = easySuiteConfigDAO_Handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }

            if (systemDataTable != null)
            {
                // Unchanged rows are skipped. Every Added, Modified or Deleted row goes to
                // SaveData in table order, and the table SaveData returns is carried into the next
                // iteration.
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    if (systemDataRow.RowState == DataRowState.Unchanged)
                    {
                        continue;
                    }
                    dataTable = SaveData(dataTable, systemDataRow);
                }
            }

            if (dataTable != null)
            {
                // Marks the working table as Unchanged; it is also currentDataTable when the fetch
                // succeeded. The caller's systemDataTable keeps its own row states.
                dataTable.AcceptChanges();
            }

            easySuiteConfigDAO_Handler = null;
            dataTable = null;

            // Returns true whatever the stored procedure calls report.
            return true;
        }

        /// <summary>
        /// Saves only the caller's row whose USERNAME equals name, after refetching that user from
        /// the store. Returns the same systemDataTable object it was given, with its row states
        /// untouched.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, string name)
        {
            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            OleDbParameter[] param = new OleDbParameter[1];
            OleDbParameter oleDbParameter = new OleDbParameter(USERNAME_PARAMETERNAME, name);
            param[USERID_INDEX] = oleDbParameter;
            DataTable dataTable1 = easySuiteConfigDAO_Handler.GetUserDataTable(SP_SELECT, param, TABLE_NAME);
            if (dataTable1 != null)
            {
                dataTable1.TableName = TABLE_NAME;
                this.currentDataTable = dataTable1;
                this.currentDataTable.AcceptChanges();
            }

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_USERNAME) == true)
                {
                    // Quotes in name are doubled, so a'b gives the filter USERNAME = 'a''b'.
                    // Select with only a filter returns current rows, so a row in the Deleted
                    // state is not matched here.
                    DataRow[] systemDataRows = systemDataTable.Select(FIELD_USERNAME + " = '" + EscapeFilterValue(name) + "'");
                    if (systemDataRows.Length > 0)
                    {
                        // Only the first matching row is considered, and only when it carries a
                        // pending change.
                        if (systemDataRows[0].RowState != DataRowState.Unchanged)
                        {
                            dataTable1 = SaveData(dataTable1, systemDataRows[0]);
                        }
                    }
                }
            }
            easySuiteConfigDAO_Handler = null;
            dataTable1 = null;

            return systemDataTable;
        }

        /// <summary>
        /// Dispatches on the row's state. Any other state, such as Unchanged or Detached, matches
        /// no case and returns userDataTable as given.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:

                    userDataTable = Create(userDataTable, systemDataRow);

                    break;
                case DataRowState.Modified:

                    userDataTable = Update(userDataTable, systemDataRow);

                    break;
                case DataRowState.Deleted:

                    userDataTable = Delete(userDataTable, systemDataRow);

                    break;
            }
            easySuiteConfigDAO_Handler = null;
            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // The change code text is the upper-cased enum member name of ChangeCode.ADD, carried
            // down to the three-argument Create.
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode), easySuiteConfigDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Looks up the name in the store first. If it is already there, the row goes to Update
        /// with the same change code; otherwise an insert runs with twelve parameters.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            string name = systemDataRow[FIELD_USERNAME].ToString();

            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            // Exists queries the store by name and also replaces currentDataTable with that
            // result.
            bool exists = Exists(name);
            if (exists == true)
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Twelve slots cover USERID through USERCOMPUTERNAME; USERISDELETED and CHANGECODE
                // are not sent. Some values pass as raw row objects and others through ToString,
                // so a DBNull company becomes an empty string while a DBNull email or city is
                // passed as DBNull.
                OleDbParameter[] param = new OleDbParameter[12];
                OleDbParameter oleDbParameter = new OleDbParameter(USERID_PARAMETERNAME, systemDataRow[FIELD_USERID]);
                param[USERID_INDEX] = oleDbParameter;
                oleDbParameter = new OleDbParameter(USERNAME_PARAMETERNAME, systemDataRow[FIELD_USERNAME]);
                param[USERNAME_INDEX] = oleDbParameter;
                oleDbParameter = new OleDbParameter(USEREMAIL_PARAMETERNAME, systemDataRow[FIELD_USEREMAIL]);
                param[USEREMAIL_INDEX] = oleDbParameter;
                oleDbParameter = new OleDbParameter(USERCOMPANY_PARAMETERNAME, systemDataRow[FIELD_USERCOMPANY].ToString());
                param[USERCOMPANY_INDEX] = oleDbParameter;
                oleDbParameter = new OleDbParameter(USERADDRESS_PARAMETERNAME, systemDataRow[FIELD_USERADDRESS].ToString());
                param[USERADDRESS_INDEX] = oleDbParameter;
                oleDbParameter = new OleDbParameter(USERCITY_PARAMETERNAME, systemDataRow[FIELD_USERCITY]);
                param[USERCITY_INDEX] = oleDbParameter;
                oleDbParameter = new OleDbParameter(USERSTATE_PARAMETERNAME, systemDataRow[FIELD_USERSTATE].ToString());
                param[USERSTATE_INDEX] = oleDbParameter;
                oleDbParameter = new OleDbParameter(USERZIP_PARAMETERNAME, systemDataRow[FIELD_USERZIP].ToString());
                param[USERZIP_INDEX] = oleDbParameter;
                oleDbParameter = new OleDbParameter(USERCOUNTRY_PARAMETERNAME, systemDataRow[FIELD_USERCOUNTRY].ToString());
                param[USERCOUNTRY_INDEX] = oleDbParameter;
                oleDbParameter = new OleDbParameter(USERPHONE_PARAMETERNAME, systemDataRow[FIELD_USERPHONE].ToString());
                param[USERPHONE_INDEX] = oleDbParameter;
                oleDbParameter = new OleDbParameter(USERPURCHASEDFROM_PARAMETERNAME, systemDataRow[FIELD_USERPURCHASEDFROM].ToString());
                param[USERPURCHASEDFROM_INDEX] = oleDbParameter;
                oleDbParameter = new OleDbParameter(USERCOMPUTERNAME_PARAMETERNAME, systemDataRow[FIELD_USERCOMPUTERNAME].ToString());
                param[USERCOMPUTERNAME_INDEX] = oleDbParameter;
                bool result = easySuiteConfigDAO_Handler.ExecuteSproc(SP_INSERT, param, easySuiteConfigDAO_Handler.UserConnectionString);
            }
            easySuiteConfigDAO_Handler = null;
            return userDataTable;
        }

        /// <summary>
        /// Uses the upper-cased name of ChangeCode.CHANGE as the change code text for the
        /// three-argument Update.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode), easySuiteConfigDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Works as the mirror of Create. A name absent from the store goes to Create, which then
        /// inserts it because its own check also finds it missing. If the store is unchanged
        /// between the two checks, the hand-over happens once.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            string name = systemDataRow[FIELD_USERNAME].ToString();

            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            bool exists = Exists(name);
            if (exists == false)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The comparison row comes from the table passed in, not from the store. With no
                // table, or no match in it, the update always runs.
                DataRow userDataRow = userDataTable == null ? null : Find(userDataTable, name);
                bool isChanged = false;
                if (userDataRow != null)
                {
                    // An update runs only when IsChanged finds at least one of the twelve compared
                    // fields different.
                    isChanged = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    isChanged = true;
                }

                if (isChanged == true)
                {
                    OleDbParameter[] param = new OleDbParameter[12];
                    OleDbParameter oleDbParameter = new OleDbParameter(USERID_PARAMETERNAME, systemDataRow[FIELD_USERID]);
                    param[USERCOMPUTERNAME_INDEX] = oleDbParameter;
                    oleDbParameter = new OleDbParameter(USERNAME_PARAMETERNAME, systemDataRow[FIELD_USERNAME]);
                    param[USERID_INDEX] = oleDbParameter;
                    oleDbParameter = new OleDbParameter(USEREMAIL_PARAMETERNAME, systemDataRow[FIELD_USEREMAIL]);
                    param[USERNAME_INDEX] = oleDbParameter;
                    oleDbParameter = new OleDbParameter(USERCOMPANY_PARAMETERNAME, systemDataRow[FIELD_USERCOMPANY].ToString());
                    param[USEREMAIL_INDEX] = oleDbParameter;
                    oleDbParameter = new OleDbParameter(USERADDRESS_PARAMETERNAME, systemDataRow[FIELD_USERADDRESS].ToString());
                    param[USERCOMPANY_INDEX] = oleDbParameter;
                    oleDbParameter = new OleDbParameter(USERCITY_PARAMETERNAME, systemDataRow[FIELD_USERCITY]);
                    param[USERADDRESS_INDEX] = oleDbParameter;
                    oleDbParameter = new OleDbParameter(USERSTATE_PARAMETERNAME, systemDataRow[FIELD_USERSTATE].ToString());
                    param[USERCITY_INDEX] = oleDbParameter;
                    oleDbParameter = new OleDbParameter(USERZIP_PARAMETERNAME, systemDataRow[FIELD_USERZIP].ToString());
                    param[USERSTATE_INDEX] = oleDbParameter;
                    oleDbParameter = new OleDbParameter(USERCOUNTRY_PARAMETERNAME, systemDataRow[FIELD_USERCOUNTRY].ToString());
                    param[USERZIP_INDEX] = oleDbParameter;
                    oleDbParameter = new OleDbParameter(USERPHONE_PARAMETERNAME, systemDataRow[FIELD_USERPHONE].ToString());
                    param[USERCOUNTRY_INDEX] = oleDbParameter;
                    oleDbParameter = new OleDbParameter(USERPURCHASEDFROM_PARAMETERNAME, systemDataRow[FIELD_USERPURCHASEDFROM].ToString());
                    param[USERPHONE_INDEX] = oleDbParameter;
                    oleDbParameter = new OleDbParameter(USERCOMPUTERNAME_PARAMETERNAME, systemDataRow[FIELD_USERCOMPUTERNAME].ToString());
                    param[USERPURCHASEDFROM_INDEX] = oleDbParameter;

                    bool result = easySuiteConfigDAO_Handler.ExecuteSproc(SP_UPDATE, param, easySuiteConfigDAO_Handler.UserConnectionString);
                }
            }
            easySuiteConfigDAO_Handler = null;
            return userDataTable;
        }

        /// <summary>
        /// Recovers the deleted row's original values and, when Exists is false, first inserts the
        /// user through Create. It then runs the delete procedure keyed on USERID.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode), easySuiteConfigDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            // For a row in the Deleted state, reading the current version throws
            // DeletedRowInaccessibleException, so the row's original values are copied into a
            // separate table first and read from there.
            DataTable originalDataTable = systemDataRow.Table.Clone();
            // ImportRow brings the row across still in the Deleted state. RejectChanges then
            // returns it to Unchanged with its original values, which makes Rows[0] readable.
            originalDataTable.ImportRow(systemDataRow);
            originalDataTable.RejectChanges();
            systemDataRow = originalDataTable.Rows[0];
            string name = systemDataRow[FIELD_USERNAME].ToString();

            bool exists = Exists(name);
            if (exists == false)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }

            OleDbParameter[] param = new OleDbParameter[1];
            // The delete is keyed on the original USERID alone; the name only drives the existence
            // check.
            OleDbParameter oleDbParameter = new OleDbParameter(USERID_PARAMETERNAME, systemDataRow[FIELD_USERID]);
            param[USERID_INDEX] = oleDbParameter;
            bool result = easySuiteConfigDAO_Handler.ExecuteSproc(SP_DELETE, param, easySuiteConfigDAO_Handler.UserConnectionString);

            easySuiteConfigDAO_Handler = null;

            return userDataTable;
        }

        /// <summary>
        /// Searches the given table in memory without touching the store. Returns the first row
        /// whose USERNAME matches after quote escaping, or null. The match follows the table's
        /// CaseSensitive setting, which is false by default.
        /// </summary>
        public DataRow Find(DataTable userDataTable, string name)
        {
            DataRow foundDataRow = null;

            DataRow[] rows = userDataTable.Select(FIELD_USERNAME + " = '" + EscapeFilterValue(name) + "'");
            if (rows != null )
            {
                if ( rows.Length > 0 )
                {
                    foundDataRow = rows[0];
                }
            }

            return foundDataRow;
        }

        /// <summary>
        /// Queries the store through USER_SELECT_BYNAME and keeps the result in currentDataTable.
        /// It then filters that table again by USERNAME and returns the first match, or null when
        /// the handler returns no table or no row matches.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow foundDataRow = null;

            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            OleDbParameter[] param = new OleDbParameter[1];
            OleDbParameter oleDbParameter = new OleDbParameter(USERNAME_PARAMETERNAME, name);
            param[USERID_INDEX] = oleDbParameter;
            DataTable dataTable = easySuiteConfigDAO_Handler.GetUserDataTable(SP_SELECT_BYNAME, param, TABLE_NAME);

            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }

            if (dataTable != null)
            {
                DataRow[] rows = dataTable.Select(FIELD_USERNAME + " = '" + EscapeFilterValue(name) + "'");
                if (rows.Length > 0)
                {
                    foundDataRow = rows[0];
                }
            }
            easySuiteConfigDAO_Handler = null;

            return foundDataRow;
        }

        /// <summary>
        /// True when Find(string) returns a row. Each call is a store query and overwrites
        /// currentDataTable.
        /// </summary>
        public bool Exists( string name )
        {
            bool found = false;
                
                DataRow dataRow = Find(name);
                if (dataRow != null)
                {
                    found = true;
                }

            return found;
        }

        /// <summary>
        /// Compares the twelve fields from USERID to USERCOMPUTERNAME by their ToString text, so
        /// DBNull equals an empty string and the number 5 equals the text "5". USERISDELETED and
        /// CHANGECODE are ignored. Returns false when either row is null.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool isFound = false;
            if (userDataRow != null && systemDataRow != null)
            {
                if (userDataRow[FIELD_USERID].ToString() != systemDataRow[FIELD_USERID].ToString() ||
                    userDataRow[FIELD_USERNAME].ToString() != systemDataRow[FIELD_USERNAME].ToString() ||
                    userDataRow[FIELD_USEREMAIL].ToString() != systemDataRow[FIELD_USEREMAIL].ToString() ||
                    userDataRow[FIELD_USERCOMPANY].ToString() != systemDataRow[FIELD_USERCOMPANY].ToString() ||
                    userDataRow[FIELD_USERADDRESS].ToString() != systemDataRow[FIELD_USERADDRESS].ToString() ||
                    userDataRow[FIELD_USERCITY].ToString() != systemDataRow[FIELD_USERCITY].ToString() ||
                    userDataRow[FIELD_USERSTATE].ToString() != systemDataRow[FIELD_USERSTATE].ToString() ||
                    userDataRow[FIELD_USERZIP].ToString() != systemDataRow[FIELD_USERZIP].ToString() ||
                    userDataRow[FIELD_USERCOUNTRY].ToString() != systemDataRow[FIELD_USERCOUNTRY].ToString() ||
                    userDataRow[FIELD_USERPHONE].ToString() != systemDataRow[FIELD_USERPHONE].ToString() ||
                    userDataRow[FIELD_USERPURCHASEDFROM].ToString() != systemDataRow[FIELD_USERPURCHASEDFROM].ToString() ||
                    userDataRow[FIELD_USERCOMPUTERNAME].ToString() != systemDataRow[FIELD_USERCOMPUTERNAME].ToString() )
                    {
                        isFound = true;
                    }
            }
            return isFound;
        }

        /// <summary>
        /// Asks the handler for the next id using USER_SELECT_MAXID on the USERID column. The
        /// previous nextID is passed in, and the answer is kept for the next call.
        /// </summary>
        public int GetNextID()
        {
            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            nextID = easySuiteConfigDAO_Handler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_USERID);
            easySuiteConfigDAO_Handler = null;
            return nextID;
        }

        /// <summary>
        /// Seeds nextID with the caller's value before the same lookup, so the handler receives
        /// nextid as its starting point.
        /// </summary>
        public int GetNextID(int nextid)
        {
            nextID = nextid;
            nextID = GetNextID();
            return nextID;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted DataTable.Select filter
        /// literal. A null value is returned as null.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
