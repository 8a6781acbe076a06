/*
 * Reads and writes the user's own manufacturer records through stored procedures and merges them
 * into a system DataTable of manufacturers. The Load overloads fetch user rows with a select
 * procedure and pass both tables to the handler's LoadUserData. The Save overloads send changed
 * system rows through SaveData, which picks Create, Update or Delete by the row's RowState. Create
 * and Update each check Exists against the database and call one another when the record is or
 * isn't stored yet, and Update sends a row flagged deleted through Delete. A failed insert, update
 * or delete procedure sets the shared saveFailed field, which only the Save overload taking just a
 * table resets and reports.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    /// <summary>
    /// The state kept between calls is nextID and saveFailed; every method makes its own handler
    /// and drops it before returning.
    /// </summary>
    public class UserManufacturers
    {
        public DataTable currentDataTable;

        #region Table Name
        /// <summary>
        /// TABLE_NAME is given to GetUserDataTable as the name of each fetched table and to the
        /// handler's GetNextID.
        /// </summary>
        public readonly string TABLE_NAME = "MANUFACTURER";
        public readonly string PLURAL_TABLE_NAME = "MANUFACTURERS";
        #endregion

        #region Field Names
        /// <summary>
        /// These columns are read from both the system rows and the user rows; IsChanged needs the
        /// first five plus CHANGECODE to exist in both rows.
        /// </summary>
        public readonly string FIELD_MANUFACTURERID = "MANUFACTURERID";
        public readonly string FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";
        public readonly string FIELD_MANUFACTURERDESCRIPTION = "MANUFACTURERDESCRIPTION";
        public readonly string FIELD_MANUFACTURERWEBSITEURL = "MANUFACTURERWEBSITEURL";
        public readonly string FIELD_MANUFACTURERISDELETED = "MANUFACTURERISDELETED";

        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        public readonly string FIELD_MODULEID = "MODULEID";
        #endregion

        #region Stored Procedure Names
        /// <summary>
        /// The select procedures run through GetUserDataTable; the insert, update and delete ones
        /// run through ExecuteSproc on the handler's UserConnectionString.
        /// </summary>
        public readonly string SP_SELECT = "MANUFACTURER_SELECT";
        public readonly string SP_SELECT_ALL = "MANUFACTURER_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "MANUFACTURER_SELECT_BYNAME";
        public readonly string SP_SELECT_BYISDELETED = "MANUFACTURER_SELECT_BYISDELETED";
        public readonly string SP_SELECT_BYMODULE = "MANUFACTURER_SELECT_BYMODULE";
        public readonly string SP_SELECT_MAXID = "MANUFACTURER_SELECT_MAXID";
        public readonly string SP_INSERT = "MANUFACTURER_INSERT";
        public readonly string SP_UPDATE = "MANUFACTURER_UPDATE";
        public readonly string SP_DELETE = "MANUFACTURER_DELETE";
        #endregion

        #region Parameter Names
        /// <summary>
        /// Slots in the OleDbParameter arrays. Create fills slots 0 to 3 as named, Update shifts
        /// each value one slot down and puts the id last in slot 4, and every one-parameter call
        /// uses slot 0 whatever the value is.
        /// </summary>
        public readonly int MANUFACTURERID_INDEX = 0;
        public readonly int MANUFACTURERNAME_INDEX = 1;
        public readonly int MANUFACTURERDESCRIPTION_INDEX = 2;
        public readonly int MANUFACTURERWEBSITEURL_INDEX = 3;
        public readonly int MANUFACTURERISDELETED_INDEX = 4;
        public readonly int MANUFACTURERCHANGECODE_INDEX = 5;
        public readonly int MODULEID_INDEX = 6;

        public readonly string MANUFACTURERID_PARAMETERNAME = "@ManufacturerID";
        public readonly string MANUFACTURERNAME_PARAMETERNAME = "@ManufacturerName";
        public readonly string MANUFACTURERDESCRIPTION_PARAMETERNAME = "@ManufacturerDescription";
        public readonly string MANUFACTURERWEBSITEURL_PARAMETERNAME = "@ManufacturerWebsiteUrl";
        public readonly string MANUFACTURERISDELETED_PARAMETERNAME = "@ManufacturerIsDeleted";
        public readonly string MANUFACTURERCHANGECODE_PARAMETERNAME = "@ManufacturerChangeCode"; 

        public readonly string MODULEID_PARAMETERNAME = "@ModuleID";
        #endregion

        /// <summary>
        /// Last id handed out by GetNextID, starting at 0; it is given back to the handler on the
        /// next call, so it carries over between calls on the same instance.
        /// </summary>
        private int nextID = 0;

        /// <summary>
        /// Set when a stored procedure reports failure during a save.
        /// </summary>
        private bool saveFailed = false;

        public UserManufacturers()
        { 
        
        }

        /// <summary>
        /// Load all User Manufacturers information
        /// </summary>
        /// <param name="systemDataTable">System Datatable</param>
        /// <returns>Database Datatable</returns>
        public DataTable Load(DataTable systemDataTable)
        {
            // Fetches every user row with SP_SELECT_ALL and no parameters, then lets LoadUserData
            // merge them into the system table by manufacturer id, naming the deleted-flag column;
            // the table LoadUserData returns is the result.
            easyFabricsSystemUserDAO_Handler userDataClass = new easyFabricsSystemUserDAO_Handler();
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            systemDataTable = userDataClass.LoadUserData(systemDataTable, userDataTable, FIELD_MANUFACTURERID, FIELD_MANUFACTURERISDELETED);
            userDataClass = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Load User Manufacturers information by id
        /// </summary>
        /// <param name="systemDataTable">System Datatable</param>
        /// <param name="id">ManufacturerID</param>
        /// <returns>Database Datatable</returns>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easyFabricsSystemUserDAO_Handler userDataClass = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(MANUFACTURERID_PARAMETERNAME, id);
            // MANUFACTURERID_INDEX is 0, so the single parameter simply takes the first slot.
            parameters[MANUFACTURERID_INDEX] = parameter;
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            // The id is passed on to LoadUserData as well, along with the id and deleted-flag
            // column names.
            systemDataTable = userDataClass.LoadUserData(systemDataTable, userDataTable, FIELD_MANUFACTURERID, FIELD_MANUFACTURERISDELETED, id);
            userDataClass = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Load User Manufacturers information by name
        /// </summary>
        /// <param name="systemDataTable">System Datatable</param>
        /// <param name="name">ManufacturerName</param>
        /// <returns>Database Datatable</returns>
        public DataTable Load(DataTable systemDataTable, string name)
        {
            easyFabricsSystemUserDAO_Handler userDataClass = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(MANUFACTURERNAME_PARAMETERNAME, name);
            // The name parameter goes in slot 0; the id index is only used here as the first
            // position.
            parameters[MANUFACTURERID_INDEX] = parameter;
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
            // Unlike the id and flag overloads, this merge also names the name column and passes
            // the name itself.
            systemDataTable = userDataClass.LoadUserData(systemDataTable, userDataTable, FIELD_MANUFACTURERID, FIELD_MANUFACTURERNAME, FIELD_MANUFACTURERISDELETED, name);
            userDataClass = null;
            userDataTable = null;
            formatFunctions = null;
            return systemDataTable;
        }

        /// <summary>
        /// Load User Manufacturers information by deleted status
        /// </summary>
        /// <param name="systemDataTable">System Datatable</param>
        /// <param name="isDeleted">ManufacturerIsDeleted</param>
        /// <returns>Database Datatable</returns>
        public DataTable Load(DataTable systemDataTable, bool isDeleted)
        {
            easyFabricsSystemUserDAO_Handler userDataClass = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(MANUFACTURERISDELETED_PARAMETERNAME, isDeleted);
            // The flag is sent as a bool parameter in the first slot and is passed on to
            // LoadUserData as well.
            parameters[MANUFACTURERID_INDEX] = parameter;
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT_BYISDELETED, parameters, TABLE_NAME);
            systemDataTable = userDataClass.LoadUserData(systemDataTable, userDataTable, FIELD_MANUFACTURERID, FIELD_MANUFACTURERISDELETED, isDeleted);
            userDataClass = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Load User Manufacturers information by module
        /// </summary>
        /// <param name="systemDataTable">System Datatable</param>
        /// <param name="moduleid">ModuleID</param>
        /// <returns>Database Datatable</returns>
        public DataTable LoadByModule(DataTable systemDataTable, int moduleid)
        {
            easyFabricsSystemUserDAO_Handler userDataClass = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(MODULEID_PARAMETERNAME, moduleid);
            parameters[MANUFACTURERID_INDEX] = parameter;
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);
            // The user rows are this module's already; they are merged by manufacturer id, so a maker
            // the user adds is listed with the shipped ones.
            systemDataTable = userDataClass.LoadUserData(systemDataTable, userDataTable, FIELD_MANUFACTURERID, FIELD_MANUFACTURERISDELETED);
            userDataClass = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Save User Manufacturers information
        /// </summary>
        /// <param name="systemDataTable">System Datatable</param>
        /// <returns>Update System Datatable</returns>
        public bool Save(DataTable systemDataTable)
        {
            easyFabricsSystemUserDAO_Handler userDataClass = new easyFabricsSystemUserDAO_Handler();
            // The user rows are read once, before any write, and not read again; Update looks rows
            // up in this snapshot, so a record inserted earlier in the same save is still absent
            // from it.
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // Reset only here; Create, Update and Delete set it and the loop reads it after each
            // row.
            saveFailed = false;
            // A null table writes nothing and is reported as success.
            if (systemDataTable != null)
            {
                // Only rows whose RowState is Added, Modified or Deleted reach SaveData; unchanged
                // rows cost no database call. The rows are read into an array first, as accepting
                // a Deleted row removes it from the table.
                foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
                {
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        userDataTable = SaveData(userDataTable, systemDataRow);
                        // Each row is accepted once written, after SaveData has read its state; a
                        // failed row and the rows after it keep their changes for a later Save.
                        if (saveFailed)
                        {
                            break;
                        }
                        systemDataRow.AcceptChanges();
                    }
                }
            }

            userDataClass = null;
            userDataTable = null;
            // True when every procedure call in the loop returned success, or when no row was
            // changed.
            return (saveFailed == false);
        }

        /// <summary>
        /// Save User Manufacturers information per ManufacturerID
        /// </summary>
        /// <param name="systemDataTable">System Datatable</param>
        /// <param name="id">ManufacturerID</param>
        /// <returns>Update System Datatable</returns>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            easyFabricsSystemUserDAO_Handler userDataClass = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(MANUFACTURERID_PARAMETERNAME, id);
            parameters[MANUFACTURERID_INDEX] = parameter;
            // Only the user record with this id is fetched, so Update's lookup sees at most that
            // one row.
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            if (systemDataTable != null)
            {
                // A table without the id column comes back untouched.
                if (systemDataTable.Columns.Contains(FIELD_MANUFACTURERID))
                {
                    // The id is put straight into the filter text, and only the first matching row
                    // is saved.
                    DataRow[] rows = systemDataTable.Select(FIELD_MANUFACTURERID + " = " + id);
                    if (rows.Length > 0)
                    {
                        // An Unchanged row does nothing in SaveData. Unlike Save(DataTable), the
                        // row keeps its RowState here and no success value is returned, only the
                        // same table.
                        userDataTable = SaveData(userDataTable, rows[0]);
                    }
                }
            }

            userDataClass = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Save User Manufacturers information per Manufacturer Name
        /// </summary>
        /// <param name="systemDataTable">System Datatable</param>
        /// <param name="name">ManufacturerName</param>
        /// <returns>Update System Datatable</returns>
        public DataTable Save(DataTable systemDataTable, string name)
        {
            easyFabricsSystemUserDAO_Handler userDataClass = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(MANUFACTURERNAME_PARAMETERNAME, name);
            parameters[MANUFACTURERID_INDEX] = parameter;
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_MANUFACTURERNAME))
                {
                    // Single quotes are doubled for the filter syntax, so Baker's Yarn becomes
                    // 'Baker''s Yarn'; a null name is filtered as an empty name.
                    string filterName = name == null ? string.Empty : name.Replace("'", "''");
                    DataRow[] rows = systemDataTable.Select(FIELD_MANUFACTURERNAME + " = '" + filterName + "'");
                    if (rows.Length > 0)
                    {
                        userDataTable = SaveData(userDataTable, rows[0]);
                    }
                }
            }

            userDataClass = null;
            userDataTable = null;
            formatFunctions = null;
            return systemDataTable;
        }

        /// <summary>
        /// Save every system user information if it was changed
        /// </summary>
        /// <param name="userDataTable">User Datatable</param>
        /// <param name="systemDataRow">System Datarow</param>
        /// <returns>User Datatable</returns>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            // Unchanged and Detached rows match no case and leave the table as it is.
            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    //Create new database row from system changed row
                    // A maker added and deleted again before the save (an Add undone) is not stored:
                    // Create would write it as not deleted, and it would come back in the grid.
                    if (!Convert.ToBoolean(systemDataRow[FIELD_MANUFACTURERISDELETED]))
                    {
                        userDataTable = Create(userDataTable, systemDataRow);
                    }
                    break;
                case DataRowState.Modified:
                    // A Modified row may also be missing from the store or flagged deleted; Update
                    // deals with both.
                    userDataTable = Update(userDataTable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    // Rows removed from the system table arrive here with only their original
                    // values readable.
                    userDataTable = Delete(userDataTable, systemDataRow);
                    break;
            }
            return userDataTable;
        }

        /// <summary>
        /// Create new system user by adding new event to user system user stored procedure
        /// </summary>
        /// <param name="userDataTable">User Datatable</param>
        /// <param name="systemDataRow">System Datarow</param>
        /// <returns>User Datatable</returns>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            //Add CHANGEDCODE as For new insert only
            string currentChangeCodeText = Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            // The change code is the enum member's name upper-cased, here ADD; the three-argument
            // Create hands it to Update when the id is already stored.
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Create new system user by adding new event to user system user stored procedure
        /// </summary>
        /// <param name="userDataTable">User Datatable</param>
        /// <param name="systemDataRow">System Datarow</param>
        /// <param name="currentChangeCodeText">Change Code</param>
        /// <returns>User Datatable</returns>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // The id is parsed from its text; a DBNull id gives empty text, and Convert.ToInt32
            // then throws a FormatException.
            int id = Convert.ToInt32(systemDataRow[FIELD_MANUFACTURERID].ToString());

            easyFabricsSystemUserDAO_Handler userDataClass = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            // One database query through Find(int). When the id is already stored, the insert
            // becomes an Update carrying the same change code.
            bool boolExists = Exists(id);
            if (boolExists == true)
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Four values go in slots 0 to 3: id, name, description and website; the deleted
                // flag is not among them.
                OleDbParameter[] parameters = new OleDbParameter[4];
                OleDbParameter parameter = new OleDbParameter(MANUFACTURERID_PARAMETERNAME, systemDataRow[FIELD_MANUFACTURERID]);
                parameters[MANUFACTURERID_INDEX] = parameter;
                // Text fields are turned to strings before FormatStringForSave, so DBNull values
                // pass through it as text too.
                parameter = new OleDbParameter(MANUFACTURERNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_MANUFACTURERNAME].ToString()));
                parameters[MANUFACTURERNAME_INDEX] = parameter;
                parameter = new OleDbParameter(MANUFACTURERDESCRIPTION_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_MANUFACTURERDESCRIPTION].ToString()));
                parameters[MANUFACTURERDESCRIPTION_INDEX] = parameter;
                parameter = new OleDbParameter(MANUFACTURERWEBSITEURL_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_MANUFACTURERWEBSITEURL].ToString()));
                parameters[MANUFACTURERWEBSITEURL_INDEX] = parameter;

                bool boolCreate = userDataClass.ExecuteSproc(SP_INSERT, parameters, userDataClass.UserConnectionString);
                // A false result only marks the save failed; nothing is thrown, and
                // Save(DataTable) decides whether to stop.
                if (boolCreate == false) { saveFailed = true; }
            }

            userDataClass = null;
            formatFunctions = null;
            return userDataTable;
        }

        /// <summary>
        /// Update user information
        /// </summary>
        /// <param name="userDataTable">User Datatable</param>
        /// <param name="systemDataRow">System Datarow</param>
        /// <returns>User Datatable</returns>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            // Same upper-cased enum-name scheme as Create, here CHANGE, used when the row was
            // edited rather than added.
            string currentChangeCodeText = Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Update system user
        /// </summary>
        /// <param name="userDataTable">User Datatable</param>
        /// <param name="systemDataRow">System Datarow</param>
        /// <param name="currentChangeCodeText">Change Code</param>
        /// <returns>User Datatable</returns>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // Parsed the same way as in Create, so a DBNull id throws here too.
            int id = Convert.ToInt32(systemDataRow[FIELD_MANUFACTURERID].ToString());

            easyFabricsSystemUserDAO_Handler userDataClass = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            
            // A missing record is inserted first and the code below still runs. Example: a
            // Modified row for id 12 missing from the store costs Exists here, Exists again in
            // Create, the insert, then an update, since the snapshot still lacks id 12.
            bool boolExists = Exists(id);
            if (boolExists == false)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }

            // A row flagged deleted is sent through Delete instead of being updated.
            bool boolIsDeleted = Convert.ToBoolean(systemDataRow[FIELD_MANUFACTURERISDELETED]);
            if (boolIsDeleted == true)
            {
                userDataTable = Delete(userDataTable, systemDataRow);
            }
            else
            {
                // The lookup is in the snapshot passed in, not in the database.
                DataRow userDataRow = Find(userDataTable, id);
                bool boolIsChanged = false;
                if (userDataRow != null)
                {
                    // IsChanged also compares CHANGECODE, so a differing change code alone makes
                    // the update run.
                    boolIsChanged = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    // No stored copy in the snapshot counts as changed, so the update is sent.
                    boolIsChanged = true;
                }

                if (boolIsChanged == true)
                {
                    // Five slots, filled out of their named order: name 0, description 1, website
                    // 2, deleted flag 3, id 4.
                    OleDbParameter[] parameters = new OleDbParameter[5];
                    OleDbParameter parameter = new OleDbParameter(MANUFACTURERID_PARAMETERNAME, systemDataRow[FIELD_MANUFACTURERID]);
                    parameters[MANUFACTURERISDELETED_INDEX] = parameter;
                    parameter = new OleDbParameter(MANUFACTURERNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_MANUFACTURERNAME].ToString()));
                    parameters[MANUFACTURERID_INDEX] = parameter;
                    parameter = new OleDbParameter(MANUFACTURERDESCRIPTION_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_MANUFACTURERDESCRIPTION].ToString()));
                    parameters[MANUFACTURERNAME_INDEX] = parameter;
                    parameter = new OleDbParameter(MANUFACTURERWEBSITEURL_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_MANUFACTURERWEBSITEURL].ToString()));
                    parameters[MANUFACTURERDESCRIPTION_INDEX] = parameter;
                    parameter = new OleDbParameter(MANUFACTURERISDELETED_PARAMETERNAME, systemDataRow[FIELD_MANUFACTURERISDELETED]);
                    parameters[MANUFACTURERWEBSITEURL_INDEX] = parameter;

                    bool boolUpdate = userDataClass.ExecuteSproc(SP_UPDATE, parameters, userDataClass.UserConnectionString);
                    // As in Create, a false result only sets saveFailed.
                    if (boolUpdate == false) { saveFailed = true; }
                }
            }

            userDataClass = null;
            formatFunctions = null;
            return userDataTable;
        }

        /// <summary>
        /// Delete system user information
        /// </summary>
        /// <param name="userDataTable">User Datatable</param>
        /// <param name="systemDataRow">System Datarow</param>
        /// <returns>User Datatable</returns>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            easyFabricsSystemUserDAO_Handler userDataClass = new easyFabricsSystemUserDAO_Handler();

            // The DELETE code is only used if the record has to be created before it can be
            // deleted.
            string currentChangeCodeText = Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            // A row deleted from the table gives its values only as they were before the delete;
            // it is brought back to be flagged, and created if it isn't stored, then deleted again.
            bool isRemovedRow = systemDataRow.RowState == DataRowState.Deleted;
            // Rows not removed read the Default version, which for a Modified row is its current
            // value.
            int id = Convert.ToInt32(systemDataRow[FIELD_MANUFACTURERID, isRemovedRow ? DataRowVersion.Original : DataRowVersion.Default].ToString());
            if (isRemovedRow)
            {
                // RejectChanges makes the row Unchanged with its original values, so any edits
                // made before the delete are not what Create writes.
                systemDataRow.RejectChanges();
            }
            // The flag is set on the live system row; a restored row becomes Modified by this.
            systemDataRow[FIELD_MANUFACTURERISDELETED] = true;

            // Create checks Exists again and inserts only if the record is still missing.
            bool boolExists = Exists(id);
            if (boolExists == false)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            // The row is deleted again only after Create has read its values, which a Deleted row
            // cannot give; Save then accepts it, which removes it from the table.
            if (isRemovedRow)
            {
                systemDataRow.Delete();
            }

            //Delete
            OleDbParameter[] parameters = new OleDbParameter[1];
            // The delete procedure runs whichever branch ran above, keyed by the id alone.
            OleDbParameter parameter = new OleDbParameter(MANUFACTURERID_PARAMETERNAME, id);
            parameters[MANUFACTURERID_INDEX] = parameter;
            bool deleteUserrDataRow = userDataClass.ExecuteSproc(SP_DELETE, parameters, userDataClass.UserConnectionString);
            if (deleteUserrDataRow == false) { saveFailed = true; }

            userDataClass = null;
            return userDataTable;
        }

        /// <summary>
        /// Find User Manufacturers Datarows by id
        /// </summary>
        /// <param name="id">ManufacturerID</param>
        /// <returns>User Datarows</returns>
        public DataRow[] Find(int id)
        {
            easyFabricsSystemUserDAO_Handler userDataClass = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(MANUFACTURERID_PARAMETERNAME, id);
            parameters[MANUFACTURERID_INDEX] = parameter;
            // Each call is one database query.
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            // The result is filtered by id once more, so only rows carrying this id are returned,
            // possibly none.
            DataRow[] returnDataRow = userDataTable.Select(FIELD_MANUFACTURERID + " = " + id);

            userDataClass = null;
            userDataTable = null;
            return returnDataRow;
        }

        /// <summary>
        /// Find User Manufacturers Datarow by ManufacturerID
        /// </summary>
        /// <param name="userDataTable">User Datable</param>
        /// <param name="id">ManufacturerID</param>
        /// <returns>User Datarow</returns>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow returnDataRow = null;
            // Filters the given table in memory only; the first match is returned, or null when
            // there is none.
            DataRow[] rows = userDataTable.Select(FIELD_MANUFACTURERID + " = " + id);
            if (rows != null)
            {
                if (rows.Length > 0)
                {
                    returnDataRow = rows[0];
                }
            }

            return returnDataRow;
        }

        /// <summary>
        /// User Manufacturers Datarow exists
        /// </summary>
        /// <param name="id">ManufacturerID</param>
        /// <returns>True/False</returns>
        public bool Exists(int id)
        {
            bool retval = false;
            // Each call queries the database through Find(int); true when at least one row has the
            // id.
            DataRow[] rows = Find(id);
            if (rows.Length > 0)
            {
                retval = true;
            }

            return retval;
        }

        /// <summary>
        /// User Manufacturers is changed
        /// </summary>
        /// <param name="userDataRow">User Datarow</param>
        /// <param name="systemDataRow">System Datarow</param>
        /// <returns>True/False</returns>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool boolChanged = false;
            // A missing row on either side counts as unchanged, so it is Update's own null check
            // that marks an unstored record as changed.
            if (userDataRow == null || systemDataRow == null)
            { 
            
            }
            else
            {
                // Every field is compared as text, so DBNull matches an empty string and a bool
                // true matches the text True. Both rows need all six columns, CHANGECODE included,
                // or the indexer throws.
                if (userDataRow[FIELD_MANUFACTURERID].ToString() == systemDataRow[FIELD_MANUFACTURERID].ToString()
                    && userDataRow[FIELD_MANUFACTURERNAME].ToString() == systemDataRow[FIELD_MANUFACTURERNAME].ToString()
                    && userDataRow[FIELD_MANUFACTURERDESCRIPTION].ToString() == systemDataRow[FIELD_MANUFACTURERDESCRIPTION].ToString()
                    && userDataRow[FIELD_MANUFACTURERWEBSITEURL].ToString() == systemDataRow[FIELD_MANUFACTURERWEBSITEURL].ToString()
                    && userDataRow[FIELD_MANUFACTURERISDELETED].ToString() == systemDataRow[FIELD_MANUFACTURERISDELETED].ToString()
                    && userDataRow[FIELD_CHANGECODE].ToString() == systemDataRow[FIELD_CHANGECODE].ToString())
                {
                }
                else
                {
                    boolChanged = true;
                }
            }

            return boolChanged;
        }

        /// <summary>
        /// Return Next ID
        /// </summary>
        /// <returns>Next ID</returns>
        public int GetNextID()
        {
            easyFabricsSystemUserDAO_Handler dataHandler = new easyFabricsSystemUserDAO_Handler();
            // The handler is given the last id handed out, the max-id procedure, the table and the
            // id column; its answer becomes the new stored value.
            nextID = dataHandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_MANUFACTURERID);
            dataHandler = null;
            return nextID;
        }

        /// <summary>
        /// Return Current Next ID
        /// </summary>
        /// <param name="nextid">Next ID</param>
        /// <returns>Next ID</returns>
        public int GetNextID(int nextid)
        {
            // The given value replaces the stored one before the handler is asked, so a caller can
            // seed the count.
            nextID = nextid;
            nextID = GetNextID();
            return nextID;
        }
    }
}
