#region NameSpaces
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;

using QuanoLix.easySuite.IOFunctions;
using QuanoLix.easySuite.DALController;
#endregion

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Get and set user-related data.
    /// </summary>
    public class UserUsers
    {
        /// <summary>
        /// DataTable where current data is held.
        /// </summary>
        public System.Data.DataTable currentDataTable;

        #region Field Name Constants
        /// <summary>
        /// Name of table to get and set data from and to.
        /// </summary>
        public readonly string TABLE_NAME = "USER";
        /// <summary>
        /// Plural name of individual tables.
        /// </summary>
        public readonly string PLURAL_TABLE_NAME = "USERS";

        /// <summary>
        /// Name of field where username is held.
        /// </summary>
        public readonly string FIELD_USERNAME = "USERNAME";
        /// <summary>
        /// Name of field where user email is held.
        /// </summary>
        public readonly string FIELD_USEREMAIL = "USEREMAIL";
        /// <summary>
        /// Name of field where user company is held.
        /// </summary>
        public readonly string FIELD_USERCOMPANY = "USERCOMPANY";
        /// <summary>
        /// Name of field where user address is held.
        /// </summary>
        public readonly string FIELD_USERADDRESS = "USERADDRESS";
        /// <summary>
        /// Name of field where user city is held.
        /// </summary>
        public readonly string FIELD_USERCITY = "USERCITY";
        /// <summary>
        /// Name of field where user state is held.
        /// </summary>
        public readonly string FIELD_USERSTATE = "USERSTATE";
        /// <summary>
        /// Name of field where user zip is held.
        /// </summary>
        public readonly string FIELD_USERZIP = "USERZIP";
        /// <summary>
        /// Name of field where user country is held.
        /// </summary>
        public readonly string FIELD_USERCOUNTRY = "USERCOUNTRY";
        /// <summary>
        /// Name of field where user phone is held.
        /// </summary>
        public readonly string FIELD_USERPHONE = "USERPHONE";
        /// <summary>
        /// Name of field where user purchased from is held.
        /// </summary>
        public readonly string FIELD_USERPURCHASEDFROM = "USERPURCHASEDFROM";
        /// <summary>
        /// Name of field where user computer name is held.
        /// </summary>
        public readonly string FIELD_USERCOMPUTERNAME = "USERCOMPUTERNAME";
        /// <summary>
        /// Name of field where user is deleted is held.
        /// </summary>
        public readonly string FIELD_USERISDELETED = "USERISDELETED";

        /// <summary>
        /// Name of field where changecode is held.
        /// </summary>
        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public UserUsers()
        {
        }

        #region Public Functions
        /// <summary>
        /// Load current user data into DataTable.
        /// </summary>
        /// <param name="systemDataTable">DataTable to load data in.</param>
        /// <returns>DataTable loaded with data.</returns>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable)
        {
            // Loads every user row through a fresh handler. The handler's LoadUserData merges the
            // query result into the caller's table, keyed on USERNAME, with USERISDELETED also
            // passed in.
            easySuiteUpdateDAO_Handler myHandler = new easySuiteUpdateDAO_Handler();

            string currentSelectScript = this.getMainSelectScript();
            System.Data.DataTable TEMP_DATATABLE = myHandler.GetUserDataTable(currentSelectScript, TABLE_NAME);

            // The returned table may differ from the one passed in, so callers should keep the
            // return value and not rely on the argument being changed in place.
            systemDataTable = myHandler.LoadUserData(systemDataTable, TEMP_DATATABLE, FIELD_USERNAME, FIELD_USERISDELETED);

            myHandler = null;
            TEMP_DATATABLE = null;

            return systemDataTable;
        }

        /// <summary>
        /// Load current user (by username) into DataTable.
        /// </summary>
        /// <param name="systemDataTable">DataTable to load data into.</param>
        /// <param name="name">Name of user to load data for.</param>
        /// <returns>DataTable loaded with specified user data.</returns>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable, string name)
        {
            easySuiteUpdateDAO_Handler myHandler = new easySuiteUpdateDAO_Handler();

            string currentSelectScript = this.getMainSelectScript();
            // Single quotes in the name are doubled so the name stays one SQL string literal. A
            // null name becomes an empty string, so the query then asks for USERNAME = '' and does
            // not fail.
            currentSelectScript = currentSelectScript + myHandler.SQLSCRIPT_WHERE + FIELD_USERNAME + " = '" + (name ?? string.Empty).Replace("'", "''") + "'";
            System.Data.DataTable TEMP_DATATABLE = myHandler.GetUserDataTable(currentSelectScript, TABLE_NAME);

            // USERNAME is passed twice, once as the key field and once as the field to match
            // against name, with USERISDELETED still supplied.
            systemDataTable = myHandler.LoadUserData(systemDataTable, TEMP_DATATABLE, FIELD_USERNAME, FIELD_USERNAME, FIELD_USERISDELETED, name);

            myHandler = null;
            TEMP_DATATABLE = null;

            return systemDataTable;
        }

        /// <summary>
        /// Get Main Select Script
        /// </summary>
        /// <returns>Select String to get all User data</returns>
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler myHandler = new easySuiteUpdateDAO_Handler();

            // Builds SELECT over the eleven user columns plus an empty literal aliased as
            // CHANGECODE. Every loaded row therefore carries a CHANGECODE column with an empty
            // value that the database does not store. The table name is wrapped in the handler's
            // brackets, which keeps it usable as an identifier in the SQL.
            string mainSelectString = myHandler.SQLSCRIPT_SELECT +
                FIELD_USERNAME + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USEREMAIL + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERCOMPANY + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERADDRESS + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERCITY + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERSTATE + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERZIP + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERCOUNTRY + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERPHONE + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERPURCHASEDFROM + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERCOMPUTERNAME + myHandler.SQLSCRIPT_FIELDDELIMITER +
                "''" + myHandler.SQLSCRIPT_AS + FIELD_CHANGECODE + " " +
                myHandler.SQLSCRIPT_FROM + myHandler.SQLSCRIPT_LEFT_BRACKET + TABLE_NAME + myHandler.SQLSCRIPT_RIGHT_BRACKET + " ";

            myHandler = null;

            return mainSelectString;
        }

        /// <summary>
        /// Save current changed user data from DataTable
        /// </summary>
        /// <param name="systemDataTable">DataTable where data is held.</param>
        /// <returns>True if no errors, else false.</returns>
        public bool Save(System.Data.DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler myHandler = new easySuiteUpdateDAO_Handler();

            string currentSelectScript = this.getMainSelectScript();
            // The fresh database snapshot is handed to SaveData. SaveData's Create, Update and
            // Delete branches write to the database and pass this table back without changing it.
            System.Data.DataTable currentDataTable = myHandler.GetUserDataTable(currentSelectScript, TABLE_NAME);

            if (systemDataTable != null)
            {
                foreach (System.Data.DataRow curDataRow in systemDataTable.Rows)
                {
                    // Only Added, Modified and Deleted rows reach SaveData. Detached rows also
                    // pass this check, but SaveData's switch has no case for them, so they are
                    // skipped.
                    if (curDataRow.RowState != System.Data.DataRowState.Unchanged)
                    {
                        currentDataTable = this.SaveData(currentDataTable, curDataRow);
                    }
                }
            }

            if (currentDataTable != null)
            {
                // Accepts changes on the database snapshot only. The caller's systemDataTable
                // keeps its row states, so a second Save sends the same rows again.
                currentDataTable.AcceptChanges();
            }

            myHandler = null;
            currentDataTable = null;

            // Always returns true. Each ExecuteScript result is discarded, so a failed insert,
            // update or delete is not reported here.
            return true;
        }

        /// <summary>
        /// Saves only the first row in systemDataTable whose USERNAME equals name, and only if that
        /// row has changed. The caller's table is returned with its row states untouched.
        /// </summary>
        public System.Data.DataTable Save(System.Data.DataTable systemDataTable, string name)
        {
            easySuiteUpdateDAO_Handler myHandler = new easySuiteUpdateDAO_Handler();

            string currentSelectScript = this.getMainSelectScript();
            currentSelectScript = currentSelectScript + myHandler.SQLSCRIPT_WHERE + FIELD_USERNAME + " = '" + (name ?? string.Empty).Replace("'", "''") + "'";
            System.Data.DataTable currentDataTable = myHandler.GetUserDataTable(currentSelectScript, TABLE_NAME);

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_USERNAME))
                {
                    // DataTable.Select takes a filter expression, so quotes are doubled here too.
                    // Without that, a name containing an apostrophe would break the filter.
                    System.Data.DataRow[] foundRows = systemDataTable.Select(FIELD_USERNAME + " = '" + (name ?? string.Empty).Replace("'", "''") + "'", null, System.Data.DataViewRowState.CurrentRows | System.Data.DataViewRowState.Deleted);

                    if (foundRows != null)
                    {
                        if (foundRows.Length > 0)
                        {
                            // A deleted row still holds its original USERNAME for Select to match,
                            // and deleted rows are searched along with current rows, so a deleted
                            // user is found here and removed by this overload.
                            if (foundRows[0].RowState != System.Data.DataRowState.Unchanged)
                            {
                                currentDataTable = this.SaveData(currentDataTable, foundRows[0]);
                            }
                        }
                    }
                }
            }

            myHandler = null;
            currentDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Save a row of data.
        /// </summary>
        /// <param name="userDataTable">Current actual user data</param>
        /// <param name="systemDataRow">Current modified, new or deleted data</param>
        /// <returns>User DataTable after attempted save</returns>
        private System.Data.DataTable SaveData(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            if (systemDataRow != null)
            {
                easySuiteUpdateDAO_Handler myHandler = new easySuiteUpdateDAO_Handler();

                // Chooses insert, update or delete from the row's state. A handler is created
                // here, but the branches create their own.
                switch (systemDataRow.RowState)
                {
                    case System.Data.DataRowState.Added:
                        //ADD DATA
                        userDataTable = this.Create(userDataTable, systemDataRow);
                        break;
                    case System.Data.DataRowState.Modified:
                        //CHANGE DATA
                        userDataTable = this.Update(userDataTable, systemDataRow);
                        break;
                    case System.Data.DataRowState.Deleted:
                        //DELETE DATA
                        userDataTable = this.Delete(userDataTable, systemDataRow);
                        break;
                }

                myHandler = null;
            }

            return userDataTable;
        }

        /// <summary>
        /// Create new data in dataDataTable, based on values in addedDataRow
        /// </summary>
        /// <param name="userDataTable">DataTable in which to hold new data.</param>
        /// <param name="systemDataRow">DataRow where new data values are held.</param>
        /// <returns>DataTable holding new data</returns>
        private System.Data.DataTable Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            // Gives the ADD enum member name in upper case. The three-argument Create takes this
            // text but does not use it in the SQL.
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// Create new user, based on users in dataDataTable and values in addedDataRow
        /// </summary>
        /// <param name="userDataTable">Table of existing user data</param>
        /// <param name="systemDataRow">Row of new user data</param>
        /// <param name="currentChangeCodeText">String for saving data to database</param>
        /// <returns>User DataTable after attempt to add new user</returns>
        private System.Data.DataTable Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, String currentChangeCodeText)
        {
            string userName = systemDataRow[FIELD_USERNAME].ToString();

            easySuiteUpdateDAO_Handler myHandler = new easySuiteUpdateDAO_Handler();

            // The values are built as literals in column order, and this order must match the
            // column list above. Most values pass through ConvertSpecialCharacters. USEREMAIL and
            // USERPURCHASEDFROM only have their quotes doubled, so other characters in those two
            // fields are written as they are.
            string currentInsertScript = myHandler.SQLSCRIPT_CREATE + myHandler.SQLSCRIPT_LEFT_BRACKET + TABLE_NAME + myHandler.SQLSCRIPT_RIGHT_BRACKET + " (" +
                FIELD_USERNAME + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USEREMAIL + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERCOMPANY + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERADDRESS + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERCITY + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERSTATE + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERZIP + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERCOUNTRY + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERPHONE + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERPURCHASEDFROM + myHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_USERCOMPUTERNAME + ") " +
                myHandler.SQLSCRIPT_VALUES + "('" + myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERNAME].ToString(), true) + "' " + myHandler.SQLSCRIPT_FIELDDELIMITER +
                "'" + systemDataRow[FIELD_USEREMAIL].ToString().Replace("'", "''") + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " '" +
                myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERCOMPANY].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " '" +
                myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERADDRESS].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " '" +
                myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERCITY].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " '" +
                myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERSTATE].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " '" +
                myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERZIP].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " '" +
                myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERCOUNTRY].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " '" +
                myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERPHONE].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " '" +
                systemDataRow[FIELD_USERPURCHASEDFROM].ToString().Replace("'", "''") + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " '" +
                myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERCOMPUTERNAME].ToString(), true) + "') " + myHandler.SQLSCRIPT_END;
            // The result is not checked, and userDataTable is returned unchanged whatever happens.
            bool createdCompany = myHandler.ExecuteScript(currentInsertScript, myHandler.UserConnectionString);

            myHandler = null;

            return userDataTable;
        }

        /// <summary>
        /// Update existing data in dataDataTable based on values in modifiedDataRow
        /// </summary>
        /// <param name="userDataTable">Table holding existing users</param>
        /// <param name="systemDataRow">User DataRow with modified values</param>
        /// <returns>User DataTable after attempted update</returns>
        private System.Data.DataTable Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            // Gives the CHANGE enum member name in upper case. The three-argument Update passes it
            // on to Create and does not use it otherwise.
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// Update existing user in dataDataTable by matching it to modifiedDataRow
        /// </summary>
        /// <param name="userDataTable">Table holding existing users</param>
        /// <param name="systemDataRow">User DataRow with modified values</param>
        /// <param name="currentChangeCodeText">String for saving data to database</param>
        private System.Data.DataTable Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            string userName = systemDataRow[FIELD_USERNAME].ToString();

            easySuiteUpdateDAO_Handler myHandler = new easySuiteUpdateDAO_Handler();

            // Exists searches this.currentDataTable in memory and never queries the database. If
            // that table has not been loaded or lacks this user, the row is inserted instead of
            // updated.
            bool userExists = Exists(userName);

            //If it already exists, we don't need to create it
            if (userExists == false)
            {
                userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The SET list rewrites USERNAME from the row's current value, and the WHERE
                // clause matches on the original value, so a renamed user still matches its
                // stored row.
                string currentUpdateScript = myHandler.SQLSCRIPT_UPDATE + myHandler.SQLSCRIPT_LEFT_BRACKET + TABLE_NAME + myHandler.SQLSCRIPT_RIGHT_BRACKET + " " +
                        myHandler.SQLSCRIPT_SET +
                        FIELD_USERNAME + " = '" + myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERNAME].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_USEREMAIL + " = '" + systemDataRow[FIELD_USEREMAIL].ToString().Replace("'", "''") + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_USERCOMPANY + " = '" + myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERCOMPANY].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_USERADDRESS + " = '" + myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERADDRESS].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_USERCITY + " = '" + myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERCITY].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_USERSTATE + " = '" + myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERSTATE].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_USERZIP + " = '" + myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERZIP].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_USERCOUNTRY + " = '" + myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERCOUNTRY].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_USERPHONE + " = '" + myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERPHONE].ToString(), true) + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_USERPURCHASEDFROM + " = '" + systemDataRow[FIELD_USERPURCHASEDFROM].ToString().Replace("'", "''") + "'" + myHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        FIELD_USERCOMPUTERNAME + " = '" + myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERCOMPUTERNAME].ToString(), true) + "' " +
                        myHandler.SQLSCRIPT_WHERE + FIELD_USERNAME + " = '" + myHandler.ConvertSpecialCharacters(systemDataRow[FIELD_USERNAME, System.Data.DataRowVersion.Original].ToString(), true) + "' " + myHandler.SQLSCRIPT_END;
                // The result is ignored, so an update that touches no row goes unnoticed.
                bool updatedUser = myHandler.ExecuteScript(currentUpdateScript, myHandler.UserConnectionString);
            }

            myHandler = null;

            return userDataTable;
        }

        /// <summary>
        /// Delete existing user in DataTable
        /// </summary>
        /// <param name="userDataTable">User DataTable where data is held.</param>
        /// <param name="systemDataRow">DataRow where deleted data is held.</param>
        /// <returns>Data DataTable after attempted delete</returns>
        private System.Data.DataTable Delete(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            string userName = systemDataRow[FIELD_USERNAME, System.Data.DataRowVersion.Original].ToString();

            easySuiteUpdateDAO_Handler myHandler = new easySuiteUpdateDAO_Handler();

            string currentDeleteString = myHandler.SQLSCRIPT_DELETE + myHandler.SQLSCRIPT_LEFT_BRACKET + TABLE_NAME + myHandler.SQLSCRIPT_RIGHT_BRACKET + " " +
                myHandler.SQLSCRIPT_WHERE + FIELD_USERNAME + " = '" + myHandler.ConvertSpecialCharacters(userName.ToString(), true) + "' " + myHandler.SQLSCRIPT_END;
            bool userDeleted = myHandler.ExecuteScript(currentDeleteString, myHandler.UserConnectionString);

            return userDataTable;
        }

        /// <summary>
        /// Find a specific user's data.
        /// </summary>
        /// <param name="name">Name of user to find.</param>
        /// <returns>DataRow holding specified user's data.</returns>
        public System.Data.DataRow Find(string name)
        {
            System.Data.DataRow foundRow = null;

            easySuiteUpdateDAO_Handler myHandler = new easySuiteUpdateDAO_Handler();

            // Searches this.currentDataTable, which this class never fills itself. The caller must
            // set it first, or the lookup runs against null.
            foundRow = myHandler.Find(this.currentDataTable, name, FIELD_USERNAME);

            myHandler = null;

            return foundRow;
        }

        /// <summary>
        /// Check if a user already exists in DataTable
        /// </summary>
        /// <param name="name">User Name being looked for</param>
        /// <returns>True if user exists, false if not.</returns>
        public bool Exists(string name)
        {
            bool returnResult = false;

            // True only when Find returns a row, so a user absent from the in-memory table counts
            // as not existing.
            System.Data.DataRow foundRow = this.Find(name);

            if (foundRow != null)
            {
                returnResult = true;
            }

            return returnResult;
        }
        #endregion //Public Functions
    }
}
