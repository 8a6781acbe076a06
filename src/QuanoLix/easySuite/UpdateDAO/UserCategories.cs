using System;
using System.Data;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// User-side functions to convert user-side categories databse records into their system counterparts
    /// and use them.
    /// </summary>
    public class UserCategories
    {

        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "CATEGORY";
        public readonly string PLURAL_TABLE_NAME = "CATEGORIES";

        public readonly string FIELD_CATEGORYID = "CATEGORYID";
        public readonly string FIELD_CATEGORYNAME = "CATEGORYNAME";
        public readonly string FIELD_CATEGORYDESCRIPTION = "CATEGORYDESCRIPTION";
        public readonly string FIELD_CATEGORYPARENTID = "CATEGORYPARENTID";
        public readonly string FIELD_CATEGORYISDELETED = "CATEGORYISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        public UserCategories()
        {
        }

        #region Load User Data Into a System Data Table for Manipulation

        /// <summary>
        /// Loads the user's field items and adds the findings to any previously existing items
        /// in a system data table.
        /// </summary>
        /// <param name="systemDataTable">The datatable that needs the user's items added to it.</param>
        /// <returns>The datatable with the added user items.</returns>
        public DataTable Load(DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            DataTable userDataTable = easySuiteUpdateDAO.GetUserDataTable(sqlScript, TABLE_NAME);

            systemDataTable = easySuiteUpdateDAO.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYID, FIELD_CATEGORYISDELETED);

            easySuiteUpdateDAO = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Loads the user's field items with the given id number and adds the findings to any 
        /// previously existing items in a system data table.  If no user records are located, no 
        /// new system records are added.  Additionally, any change in a system table that has a 
        /// 'changed' status will be recreated as an 'added' category.
        /// </summary>
        /// <param name="systemDataTable">The datatable that needs the user's items added to it.</param>
        /// <param name="id">The id number of the items that are to be added.</param>
        /// <returns>The datatable with the added user items.</returns>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            sqlScript += easySuiteUpdateDAO.SQLSCRIPT_WHERE + FIELD_CATEGORYID + " = " + id;
            DataTable userDataTable = easySuiteUpdateDAO.GetUserDataTable(sqlScript, TABLE_NAME);

            systemDataTable = easySuiteUpdateDAO.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYID, FIELD_CATEGORYISDELETED, id);

            easySuiteUpdateDAO = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Loads the user's field items with the given name and adds the findings to any previously 
        /// existing items in a system data table.  If no user records are located, no new system 
        /// records are added.  Additionally, any change in a system table that has a 'changed' 
        /// status will be recreated as an 'added' category.
        /// </summary>
        /// <param name="systemDataTable">The datatable that needs the user's items added to it.</param>
        /// <param name="name">The name of the items that are to be added.</param>
        /// <returns>The datatable with the added user items.</returns>
        public DataTable Load(DataTable systemDataTable, string name)
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            string sqlScript = getMainSelectScript();
            sqlScript += easySuiteUpdateDAO.SQLSCRIPT_WHERE + FIELD_CATEGORYNAME + " = '" + commonFormatFunctions.FormatStringForSave(name) + "'";
            DataTable userDataTable = easySuiteUpdateDAO.GetUserDataTable(sqlScript, TABLE_NAME);

            systemDataTable = easySuiteUpdateDAO.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYID, FIELD_CATEGORYNAME, FIELD_CATEGORYISDELETED, name);

            easySuiteUpdateDAO = null;
            userDataTable = null;
            commonFormatFunctions = null;

            return systemDataTable;
        }

        /// <summary>
        /// Loads the user's 'category' items associated with a module and adds the findings 
        /// to any previously existing items in a system data table. 
        /// </summary>
        /// <param name="systemDataTable">The datatable that needs the user's items added to it.</param>
        /// <param name="moduleid">The id number of the module for which the requested categories are needed.</param>
        /// <returns>The datatable with the added user items.</returns>
        public DataTable LoadByModule(DataTable systemDataTable, int moduleid)
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            sqlScript += easySuiteUpdateDAO.SQLSCRIPT_INNERJOIN + "MODULECATEGORY" + easySuiteUpdateDAO.SQLSCRIPT_ON + "MODULECATEGORY.MODULECATEGORYCATEGORYID" + easySuiteUpdateDAO.SQLSCRIPT_EQUALS + TABLE_NAME + "." + FIELD_CATEGORYID;
            sqlScript += easySuiteUpdateDAO.SQLSCRIPT_WHERE + "MODULECATEGORY.MODULECATEGORYMODULEID" + easySuiteUpdateDAO.SQLSCRIPT_EQUALS + moduleid;
            DataTable userDataTable = easySuiteUpdateDAO.GetUserDataTable(sqlScript, TABLE_NAME);

            systemDataTable = easySuiteUpdateDAO.LoadUserData(systemDataTable, userDataTable, "MODULECATEGORY.MODULECATEGORYMODULEID", FIELD_CATEGORYISDELETED, moduleid);

            easySuiteUpdateDAO = null;
            userDataTable = null;

            return systemDataTable;
        }

        #endregion

        #region Upload System Changes to User Database

        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO = new easySuiteUpdateDAO_Handler();

            string sqlScript = easySuiteUpdateDAO.SQLSCRIPT_SELECT + FIELD_CATEGORYID + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + TABLE_NAME + easySuiteUpdateDAO.SQLSCRIPT_TABLEDELIMITER + FIELD_CATEGORYNAME + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + TABLE_NAME + easySuiteUpdateDAO.SQLSCRIPT_TABLEDELIMITER + FIELD_CATEGORYDESCRIPTION + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + TABLE_NAME + easySuiteUpdateDAO.SQLSCRIPT_TABLEDELIMITER + FIELD_CATEGORYPARENTID + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + TABLE_NAME + easySuiteUpdateDAO.SQLSCRIPT_TABLEDELIMITER + FIELD_CATEGORYISDELETED + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + TABLE_NAME + easySuiteUpdateDAO.SQLSCRIPT_TABLEDELIMITER + FIELD_CHANGECODE + " " + easySuiteUpdateDAO.SQLSCRIPT_FROM + easySuiteUpdateDAO.SQLSCRIPT_LEFT_BRACKET + TABLE_NAME + easySuiteUpdateDAO.SQLSCRIPT_RIGHT_BRACKET + " ";

            easySuiteUpdateDAO = null;

            return sqlScript;
        }

        /// <summary>
        /// Saves every added, changed or deleted row of the system datatable to the user's database.
        /// </summary>
        /// <param name="systemDataTable">The system datatable that is to be converted into user data equivalents.</param>
        /// <returns>'true' if successful; 'false' if unsuccessful.</returns>
        public bool Save(DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO = new easySuiteUpdateDAO_Handler();
            string sqlScript = getMainSelectScript();
            DataTable userRecords = easySuiteUpdateDAO.GetUserDataTable(sqlScript, TABLE_NAME);

            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    userRecords = SaveData(userRecords, systemDataRow);
                }
            }

            userRecords.AcceptChanges();
            easySuiteUpdateDAO = null;
            userRecords = null;

            return true;
        }

        /// <summary>
        /// Takes a system column data table and selects the correct record.  This is then sent to the 
        /// 'Save Data' function.  There are three uses for this (with the previous 'Save' function for 
        /// the full table): they are to save data in a 'save individually' (button) situation; for saving complete 
        /// sets in a save set to save a set of data, such as all categories for all modules, or to save a 
        /// group of data, such as all categories for a selected module; and for save a parent's whole 
        /// familiy when required.
        /// </summary>
        /// <param name="systemDataTable">The system datatable that is to be converted into user data equivalents.</param>
        /// <returns>The datatable as updated by the user's database save process.</returns>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO = new easySuiteUpdateDAO_Handler();
            string sqlScript = getMainSelectScript();
            sqlScript += easySuiteUpdateDAO.SQLSCRIPT_WHERE + FIELD_CATEGORYID + " = " + id;
            DataTable userRecords = easySuiteUpdateDAO.GetUserDataTable(sqlScript, TABLE_NAME);
            DataRow[] systemDataRows;

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_CATEGORYID))
                {
                    systemDataRows = systemDataTable.Select(FIELD_CATEGORYID + " = " + id);  
                    if (systemDataRows != null)
                    {
                        if (systemDataRows.Length > 0)
                        {
                            userRecords = SaveData(userRecords, systemDataRows[0]);
                        }
                    }
                }
            }

            easySuiteUpdateDAO = null;
            userRecords = null;

            return systemDataTable;
        }

        /// <summary>
        /// Takes a system column data table and selects the correct record.  This is then sent to the 
        /// 'Save Data' function.  There are three uses for this (with the previous 'Save' function for 
        /// the full table): they are to save data in a 'save individually' (button) situation; for saving complete 
        /// sets in a save set to save a set of data, such as all categories for all modules, or to save a 
        /// group of data, such as all categories for a selected module; and for save a parent's whole 
        /// familiy when required.
        /// </summary>
        /// <param name="systemDataTable">The system datatable that is to be converted into user data equivalents.</param>
        /// <returns>The datatable as updated by the user's database save process.</returns>
        public DataTable Save(DataTable systemDataTable, string name)
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            string sqlScript = getMainSelectScript();
            sqlScript += easySuiteUpdateDAO.SQLSCRIPT_WHERE + FIELD_CATEGORYNAME + " = '" + commonFormatFunctions.FormatStringForSave(name) + "'";
            DataTable userRecords = easySuiteUpdateDAO.GetUserDataTable(sqlScript, TABLE_NAME);
            DataRow[] systemDataRows;

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_CATEGORYNAME))
                {
                    systemDataRows = systemDataTable.Select(FIELD_CATEGORYNAME + " = '" + (name ?? string.Empty).Replace("'", "''") + "'");
                    if (systemDataRows != null)
                    {
                        if (systemDataRows.Length > 0)
                        {
                            userRecords = SaveData(userRecords, systemDataRows[0]);
                        }
                    }
                }
            }

            easySuiteUpdateDAO = null;
            userRecords = null;
            commonFormatFunctions = null;

            return systemDataTable;
        }

        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            if (systemDataRow != null)
            {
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
            }

            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // Create a new record in the user's database with a change code on the user database that states that this was an 'ADD' change.  This
            // change code (ADD) is used because the original system record had a change code of 'CHANGED'!
            // Check if the record already exists, and ensure that it does not.  This is to ensure that somehow a record is saved multiple
            // times if locally there is an error.  This will cause errors as the unique record id of the category table is a primary 
            // key in this version of easySuite.  As such, we will always attempt to delete the records first, and then add new records.
            // It is now possible that a new record can be sent with the same code and that the originator does not know that the record
            // already exists.  This situation is the main reason for additional checking in the create function.

            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // Create a new record in the user's database with a change code on the user database that states that this was an
            // 'ADD' change.  This change code (ADD) is used because the original system record had a change code of 'CHANGED'!;
            // Check if the record already exists, and ensure that it does not.  This is to ensure that somehow a record is saved multiple
            // times if locally there is an error.  This will cause errors as the unique record id of the category table is a primary 
            // key in this version of easySuite.  As such, we will always attempt to delete the records first, and then add new records.
            // It is now possible that a new record can be sent with the same code and that the originator does not know that the record
            // already exists.  That situation is the main reason for this code.

            int recordNumberToSave = Convert.ToInt32(systemDataRow[FIELD_CATEGORYID].ToString());
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            bool itAlreadyExists = Exists(recordNumberToSave);

            if (itAlreadyExists == true)
                // to ensure that irregularities do not occur, the situation that somehow a record is created without it existing (already being logged as changed) is managed
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // if it doesn't exists, then we are also updating the databse with new information from the local (system) datase
                string isDeleted = "false";
                bool isDeletedCheck = easySuiteUpdateDAO.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYISDELETED].ToString());
                if (isDeletedCheck == true)
                {
                    isDeleted = "true";
                }

                string sqlScript = easySuiteUpdateDAO.SQLSCRIPT_CREATE + TABLE_NAME + " (" + FIELD_CATEGORYID + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + FIELD_CATEGORYNAME + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + FIELD_CATEGORYDESCRIPTION + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + FIELD_CATEGORYPARENTID + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + FIELD_CATEGORYISDELETED + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + FIELD_CHANGECODE + ") " + easySuiteUpdateDAO.SQLSCRIPT_VALUES + "(" + systemDataRow[FIELD_CATEGORYID].ToString() + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + "'" + commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYNAME].ToString()) + "'" + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + " '" + commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYDESCRIPTION].ToString()) + "'" + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + " " + systemDataRow[FIELD_CATEGORYPARENTID].ToString() + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + isDeleted + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + "'" + currentChangeCodeText + "') " + easySuiteUpdateDAO.SQLSCRIPT_END;
                bool isSaved = easySuiteUpdateDAO.ExecuteScript(sqlScript, easySuiteUpdateDAO.UserConnectionString);
            }

            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            // Upate a new record in the user's database with a change code on the user database that states that this was
            // a 'CHANGED' change.  This change code (CHANGED) is used because the original local (system) record had a change code of 'CHANGED'!;
            // Check if the record does not exist, and ensure that it does.  This is to ensure that a record is not updated when it doesn't exist.
            // This might cause 'errors' as the unique record id of the category table is a primary key in this version of easySuite.  There
            // is no handling for when no record exists.

            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // Upate a new record in the user's database with a change code on the user database that states that this was
            // a 'CHANGED' change.  This change code (CHANGED) is used because the original local (system) record had a change code of 'CHANGED'!;
            // Check if the record does not exist, and ensure that it does.  This is to ensure that a record is not updated when it doesn't exist.
            // This might cause 'errors' as the unique record id of the category table is a primary key in this version of easySuite.  There
            // is no handling for when no record exists.

            int recordNumberToSave = Convert.ToInt32(systemDataRow[FIELD_CATEGORYID].ToString());
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            bool itAlreadyExists = Exists(recordNumberToSave);

            if (itAlreadyExists == false)
            // to ensure that irregularities do not occur, the situation that somehow a record 
            // is updated without it existing (already being logged as changed) is managed
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // if it exists, then we are updating the databse with new information from the local (system) datase
                string isDeleted = "false";
                bool isDeletedCheck = easySuiteUpdateDAO.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYISDELETED].ToString());
                if (isDeletedCheck == true) // this is put into the change tables as a 'CHANGE'.  We should have deleted all associations with it before this.
                                            // adding a deleted category to the change log will cause the user versions to change their deleted flag. 
                                            // This is not something that we want to do.  However, as this is recorded in the user databse as a list of changes to upload, this will
                                            // remain for a future date...
                {
                    isDeleted = "true";
                    currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();  // ensures that it is still set as a change (vs delete), keeping the delete flag alive...
                }

                string sqlScript = easySuiteUpdateDAO.SQLSCRIPT_UPDATE + TABLE_NAME + " " + easySuiteUpdateDAO.SQLSCRIPT_SET + FIELD_CATEGORYID + " = " + systemDataRow[FIELD_CATEGORYID].ToString() + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + " " + FIELD_CATEGORYNAME + " = '" + commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYNAME].ToString()) + "'" + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + " " + FIELD_CATEGORYDESCRIPTION + " = '" + commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYDESCRIPTION].ToString()) + "'" + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + " " + FIELD_CATEGORYPARENTID + " = " + systemDataRow[FIELD_CATEGORYPARENTID].ToString() + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + " " + FIELD_CATEGORYISDELETED + " = " + isDeleted + easySuiteUpdateDAO.SQLSCRIPT_FIELDDELIMITER + " " + FIELD_CHANGECODE + " = '" + currentChangeCodeText + "' " + easySuiteUpdateDAO.SQLSCRIPT_WHERE + FIELD_CATEGORYID + " = " + recordNumberToSave + easySuiteUpdateDAO.SQLSCRIPT_END;
                bool isSaved = easySuiteUpdateDAO.ExecuteScript(sqlScript, easySuiteUpdateDAO.UserConnectionString);
            }

            easySuiteUpdateDAO = null;
            commonFormatFunctions = null;

            return userDataTable;
        }

        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            // Find the item in the user's database that matches the one that is being converted from changes log.  This is not as easy
            // as it seems as we use a unique record number for the field identification number.
            // To get around this issue, we will delete the databackup (for example, a change number of 3, then 4, then 5 will e deleted
            // simply by checking and ensuring that the record does not exist, then deletes it if it is present).  As we may have more
            // than one change as a 5 for this reocrd number, this is not the most efficient method, but it is the only method available
            // using this version.
            // Once the record has been deleted, it is then created as a new record (all red dleetion information can be deleted to the
            // user's DB this time).
            // Additionally, it would be best to be able to eliminate all deleted categories from the list of changes.  This is because we will
            // save a string of delete code that will delete the record number 4, then 4, then 5 (regardless if it exists) and be safe.  Then
            // if the ID number changes (which it will with this version, then all continues to be safe. But at the 4th db back, we will delete
            // record 4 then recreate it with a new id number!  This would be better if we could change field information with a delta stringer.  For later!

            string currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            int recordNumberToSave = Convert.ToInt32(systemDataRow[FIELD_CATEGORYID].ToString());

            systemDataRow[FIELD_CATEGORYISDELETED] = true; // update the item in this specific data table, not the user database!  As we know that it is now *deleted* we will update this to true (as an obvious thought from the user now deleting something).
                                                           // should do this on the system side (for consistency between multiple tables), but will allow this in this specific case as we know that for all users and all times this will only mark something as deleted.  Someone else's change log will not affect the deleted status of an item for another user.  This change will delete the item, so it has to be done on the user's side automatically.

            bool itAlreadyExists = Exists(recordNumberToSave);
            if (itAlreadyExists == false)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }

            return userDataTable;
        }

        #endregion

        #region Support Functions

        public DataRow[] Find(int id)
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            sqlScript += easySuiteUpdateDAO.SQLSCRIPT_WHERE + FIELD_CATEGORYID + " = " + id;
            DataTable usersTableDataRows = easySuiteUpdateDAO.GetUserDataTable(sqlScript, TABLE_NAME);

            DataRow[] results = null;
            if (usersTableDataRows != null)
            {
                if (usersTableDataRows.Columns.Contains(FIELD_CATEGORYID)) results = usersTableDataRows.Select(FIELD_CATEGORYID + " = " + id);
            }
            easySuiteUpdateDAO = null;
            usersTableDataRows = null;

            return results;
        }

        public bool Exists(int id)
        {
            bool exists = false;

            DataRow[] exitingRecord = Find(id);

            if (exitingRecord != null)
            {
                if (exitingRecord.Length > 0)
                {
                    exists = true;
                }
            }

            return exists;
        }

        #endregion

    }


}
