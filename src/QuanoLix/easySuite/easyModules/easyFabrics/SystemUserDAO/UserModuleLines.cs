using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    /// <summary>
    /// Data-access object for module-to-line links. It reads rows into the application cache
    /// through the handler and writes added, changed and deleted rows back through the MODULELINE
    /// stored procedures.
    /// </summary>
    public class UserModuleLines
    {
        #region FIELD: System Data Table
        /// <summary>
        /// This public field is not read or written anywhere in this class.
        /// </summary>
        public DataTable currentDataTable;
        #endregion

        #region FIELD: Currently active NextID
        /// <summary>
        /// This holds the last id handed out and is passed back to the handler on the next call. It
        /// starts at 0 for each new instance.
        /// </summary>
        private int nextID = 0;
        #endregion

        #region FIELD: Table Names
        /// <summary>
        /// TABLE_NAME names the DataTable that the handler builds from each select.
        /// </summary>
        public readonly string TABLE_NAME = "MODULELINE";
        public readonly string PLURAL_TABLE_NAME = "MODULELINES";
        public readonly string LINE_TABLE_NAME = "LINE";
        public readonly string MODULE_TABLE_NAME = "MODULE";
        #endregion

        #region FIELD: Field Names
        /// <summary>
        /// These are the column names used to index DataRows and to build Select filters. A
        /// misspelled name fails only when that code runs.
        /// </summary>
        public readonly string FIELD_MODULELINEID = "MODULELINEID";
        public readonly string FIELD_MODULELINELINEID = "MODULELINELINEID";
        public readonly string FIELD_MODULELINELINENAME = "MODULELINELINENAME";
        public readonly string FIELD_MODULELINEMODULEID = "MODULELINEMODULEID";
        public readonly string FIELD_MODULELINEMODULENAME = "MODULELINEMODULENAME";
        public readonly string FIELD_MODULELINELASTUPDATED = "MODULELINELASTUPDATED";
        public readonly string FIELD_MODULELINEISDELETED = "MODULELINEISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        public readonly string FIELD_LINEID = "LINEID";
        public readonly string FIELD_LINENAME = "LINENAME";
        public readonly string FIELD_MODULEID = "MODULEID";
        #endregion

        #region FIELD: Stored Procedure Names
        /// <summary>
        /// These procedure names are passed to the handler as strings, so they must match the
        /// procedures in the database.
        /// </summary>
        public readonly string SP_SELECT = "MODULELINE_SELECT";
        public readonly string SP_SELECT_ALL = "MODULELINE_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "MODULELINE_SELECT_BYMODULE";
        public readonly string SP_SELECT_MAXID = "MODULELINE_SELECT_MAXID";
        public readonly string SP_INSERT = "MODULELINE_INSERT";
        public readonly string SP_UPDATE = "MODULELINE_UPDATE";
        public readonly string SP_DELETE = "MODULELINE_DELETE";
        #endregion

        #region FIELD: Array Index Values
        /// <summary>
        /// These are positions in the OleDb parameter arrays used below. OleDb binds parameters by
        /// position, so these slots decide the order in which values reach a procedure.
        /// </summary>
        public readonly int MODULELINEID_INDEX = 0;
        public readonly int MODULELINEMODULEID_INDEX = 1;
        public readonly int MODULELINELINEID_INDEX = 2;
        public readonly int MODULELINELASTUPDATED_INDEX = 3;
        public readonly int MODULELINEISDELETED_INDEX = 4;
        public readonly int MODULELINECHANGECODE_INDEX = 5;
        #endregion

        #region FIELD: Parameter Names
        /// <summary>
        /// These names are attached to each OleDbParameter. Since binding is by position, the array
        /// slot matters more than the name.
        /// </summary>
        public readonly string MODULELINEID_PARAMETERNAME = "@ModuleLineID";
        public readonly string MODULELINEMODULEID_PARAMETERNAME = "@ModuleLineModuleID";
        public readonly string MODULELINELINEID_PARAMETERNAME = "@ModuleLineLineID";
        public readonly string MODULELINELASTUPDATED_PARAMETERNAME = "@ModuleLineLastUpdated";
        public readonly string MODULELINEISDELETED_PARAMETERNAME = "@ModuleLineIsDeleted";
        public readonly string MODULELINECHANGECODE_PARAMETERNAME = "@ModuleLineChangeCode";
        public readonly string LINENAME_PARAMETERNAME = "@LineName";
        #endregion

        #region CONSTRUCTOR
        public UserModuleLines()
        {
        }
        #endregion

        #region SUBROUTINE: Loads all data from the source into the application cache
        /// <summary>
        /// This loads every row returned by the select-all procedure. The handler merges them into
        /// the system table, keyed on the id field and given the deleted-flag field.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            // Create a new instance of the reusable functions custom object
            easyFabricsSystemUserDAO_Handler currentUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

            // Get a user domain data table
            DataTable currentUserDataTable;

            // Build the user data table
            currentUserDataTable = currentUserDAOHandler.GetUserDataTable(this.SP_SELECT_ALL, null, this.TABLE_NAME);

            // Build a new system Domain data table schema
            systemDataTable = currentUserDAOHandler.LoadUserData(systemDataTable, currentUserDataTable,
                this.FIELD_MODULELINEID, this.FIELD_MODULELINEISDELETED);

            // Clear the currently active instance of the reusable functions custom object
            currentUserDAOHandler = null;
            currentUserDataTable = null;

            // Return the system domain data table
            return systemDataTable;
        }
        #endregion

        #region SUBROUTINE: Loads all data from the source into the application cache
        public DataTable Load(DataTable systemDataTable, int id)
        {
            // Create a new instance of the reusable functions custom object
            easyFabricsSystemUserDAO_Handler currentUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

            // Get a user domain data table
            DataTable currentUserDataTable;

            // Build the parameters
            System.Data.OleDb.OleDbParameter[] theseParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter thisParameter;
            // The array holds one parameter, and MODULELINEID_INDEX is 0, so it fills the only
            // slot.
            thisParameter = new System.Data.OleDb.OleDbParameter(this.MODULELINEID_PARAMETERNAME, id);
            theseParameters[this.MODULELINEID_INDEX] = thisParameter;

            // Build the user data table
            currentUserDataTable = currentUserDAOHandler.GetUserDataTable(this.SP_SELECT, theseParameters, this.TABLE_NAME);

            // Build a new system Domain data table schema
            systemDataTable = currentUserDAOHandler.LoadUserData(systemDataTable, currentUserDataTable,
                this.FIELD_MODULELINEID, this.FIELD_MODULELINEISDELETED, id);

            // Clear the currently active instance of the reusable functions custom object
            currentUserDAOHandler = null;
            currentUserDataTable = null;

            // Return the system domain data table
            return systemDataTable;
        }
        #endregion

        #region SUBROUTINE: Loads all data from the source into the application cache
        public DataTable Load(DataTable systemDataTable, string lineName)
        {
            // Create a new instance of the reusable functions custom object
            easyFabricsSystemUserDAO_Handler currentUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

            // Get a user domain data table
            DataTable currentUserDataTable;

            // Build the parameters
            System.Data.OleDb.OleDbParameter[] theseParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter thisParameter;
            // The line name travels in slot 0 to the same SP_SELECT used for loading by id. The
            // handler is also given the LINENAME field and the value, to filter the rows it
            // merges.
            thisParameter = new System.Data.OleDb.OleDbParameter(this.LINENAME_PARAMETERNAME, lineName);
            theseParameters[this.MODULELINEID_INDEX] = thisParameter;

            // Build the user data table
            currentUserDataTable = currentUserDAOHandler.GetUserDataTable(this.SP_SELECT, theseParameters, this.TABLE_NAME);

            // Build a new system Domain data table schema
            systemDataTable = currentUserDAOHandler.LoadUserData(systemDataTable, currentUserDataTable,
                this.FIELD_MODULELINEID, this.FIELD_MODULELINEISDELETED, this.FIELD_LINENAME, lineName);

            // Clear the currently active instance of the reusable functions custom object
            currentUserDAOHandler = null;
            currentUserDataTable = null;

            // Return the system domain data table
            return systemDataTable;
        }
        #endregion

        #region SUBROUTINE: Loads all data from the source into the application cache
        public DataTable LoadByModule(DataTable systemDataTable, int moduleid)
        {
            // Create a new instance of the reusable functions custom object
            easyFabricsSystemUserDAO_Handler currentUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

            // Get a user domain data table
            DataTable currentUserDataTable;

            // Build the parameters
            System.Data.OleDb.OleDbParameter[] theseParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter thisParameter;
            // The module id goes in slot 0 of a one-element array for SP_SELECT_BYMODULE.
            thisParameter = new System.Data.OleDb.OleDbParameter(this.MODULELINEMODULEID_PARAMETERNAME, moduleid);
            theseParameters[this.MODULELINEID_INDEX] = thisParameter;

            // Build the user data table
            currentUserDataTable = currentUserDAOHandler.GetUserDataTable(this.SP_SELECT_BYMODULE, theseParameters, this.TABLE_NAME);

            // Build a new system Domain data table schema
            systemDataTable = currentUserDAOHandler.LoadUserData(systemDataTable, currentUserDataTable,
                this.FIELD_MODULELINEID, this.FIELD_MODULELINEISDELETED, this.FIELD_MODULELINEMODULEID, moduleid.ToString());

            // Clear the currently active instance of the reusable functions custom object
            currentUserDAOHandler = null;
            currentUserDataTable = null;

            // Return the system domain data table
            return systemDataTable;
        }
        #endregion

        #region SUBROUTINE: Loads all data from the source into the application cache
        /// <summary>
        /// This passes both ids to the handler, keyed on the module-id field rather than the row
        /// id.
        /// </summary>
        public DataTable LoadByModule(DataTable systemDataTable, int moduleid, int moduleitemid)
        {
            // Create a new instance of the reusable functions custom object
            easyFabricsSystemUserDAO_Handler currentUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

            // Get a user domain data table
            DataTable currentUserDataTable;

            // Build the parameters
            System.Data.OleDb.OleDbParameter[] theseParameters = new System.Data.OleDb.OleDbParameter[2];
            System.Data.OleDb.OleDbParameter thisParameter;
            thisParameter = new System.Data.OleDb.OleDbParameter(this.MODULELINEMODULEID_PARAMETERNAME, moduleid);
            theseParameters[this.MODULELINEID_INDEX] = thisParameter;
            thisParameter = new System.Data.OleDb.OleDbParameter(this.MODULELINEMODULEID_PARAMETERNAME, moduleitemid);
            theseParameters[this.MODULELINEMODULEID_INDEX] = thisParameter;

            // Build the user data table
            currentUserDataTable = currentUserDAOHandler.GetUserDataTable(this.SP_SELECT_BYMODULE, theseParameters, this.TABLE_NAME);

            // Build a new system Domain data table schema
            systemDataTable = currentUserDAOHandler.LoadUserData(systemDataTable, currentUserDataTable,
                this.FIELD_MODULELINEMODULEID, this.FIELD_MODULELINEISDELETED, this.FIELD_MODULELINEMODULEID, moduleid, moduleitemid);

            // Clear the currently active instance of the reusable functions custom object
            currentUserDAOHandler = null;
            currentUserDataTable = null;

            // Return the system domain data table
            return systemDataTable;
        }
        #endregion

        #region SUBROUTINE: Saves the system data table to the originating source database
        /// <summary>
        /// A null system table still triggers the select of all rows, and true is returned. The
        /// value returned does not depend on the results of the stored procedures.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            // Create a new instance of the reusable functions custom object
            easyFabricsSystemUserDAO_Handler currentUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

            // Get a user domain data table
            DataTable currentUserDataTable;

            // Build the user data table
            currentUserDataTable = currentUserDAOHandler.GetUserDataTable(this.SP_SELECT_ALL, null, this.TABLE_NAME);

            // Iterate through the system data table and save any changes to the user data table
            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    // Only rows with pending edits reach SaveData, so Unchanged rows never cause a
                    // database call. Rows marked Deleted are included here and go to the delete
                    // path.
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        // Call the primary save function
                        currentUserDataTable = this.SaveData(currentUserDataTable, systemDataRow);
                    }
                }
            }

            // Accept the changes on the data table
            currentUserDataTable.AcceptChanges();

            // Return the result
            currentUserDAOHandler = null;
            currentUserDataTable = null;
            // The stored procedure results gathered in SaveData are not used here.
            return true;
        }
        #endregion

        #region SUBROUTINE: Saves the system data table to the originating source database
        /// <summary>
        /// The system table must not be null, because its Columns are read without a check. If it
        /// lacks the id column, nothing is saved and the table is returned as passed.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            // Create a new instance of the reusable functions custom object
            easyFabricsSystemUserDAO_Handler currentUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

            // Get a user domain data table
            DataTable currentUserDataTable;

            // Build the parameters
            System.Data.OleDb.OleDbParameter[] theseParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter thisParameter;
            thisParameter = new System.Data.OleDb.OleDbParameter(this.MODULELINEID_PARAMETERNAME, id);
            theseParameters[this.MODULELINEID_INDEX] = thisParameter;

            // Build the user data table
            currentUserDataTable = currentUserDAOHandler.GetUserDataTable(this.SP_SELECT, theseParameters, this.TABLE_NAME);

            // Find the row on the data table
            if (systemDataTable.Columns.Contains(this.FIELD_MODULELINEID) == true)
            {
                // The id is an int, so the filter needs no quoting. For example, id 7 gives the
                // filter "MODULELINEID = 7".
                DataRow[] systemDataRows = systemDataTable.Select(this.FIELD_MODULELINEID + " = " + id);
                if (systemDataRows != null)
                {
                    // Only the first matching row is saved. An empty match saves nothing, and the
                    // table is still returned.
                    if (systemDataRows.Length > 0)
                    {
                        // An Unchanged row is not written back.
                        if (systemDataRows[0].RowState != DataRowState.Unchanged)
                        {
                            // Call the primary save function
                            currentUserDataTable = this.SaveData(currentUserDataTable, systemDataRows[0]);
                        }
                    }
                }
            }

            // Return the data table
            currentUserDAOHandler = null;
            currentUserDataTable = null;
            return systemDataTable;
        }
        #endregion

        #region FUNCTION: Saves the row changed in the system data table to the originating source database
        /// <summary>
        /// Saves the row changed in the system data table to the originating source database
        /// </summary>
        /// <param name="userDataTable">This is a copy of the origianting source database data table that will be updated.</param>
        /// <param name="systemDataRow">This is the row that has been changed.</param>
        /// <returns>
        /// Returns the updated user data table with the rows updated based on the changed row.
        /// </returns>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            // Update the information in the user database for the row depending upon its changed row state
            switch (systemDataRow.RowState)
            {
                // The database is checked first, so an Added row whose id already exists is sent
                // as an update. A Modified row whose id is missing is sent as an insert.
                case DataRowState.Added: userDataTable = this.Create(userDataTable, systemDataRow); break;
                case DataRowState.Modified: userDataTable = this.Update(userDataTable, systemDataRow); break;
                // Any other state, such as Unchanged or Detached, matches no case, and the user
                // table is returned untouched.
                case DataRowState.Deleted: userDataTable = this.Delete(userDataTable, systemDataRow); break;
            }
            return userDataTable;
        }
        #endregion

        #region FUNCTION: Create an item on the source database and system data table
        /// <summary>
        /// Create an item on the source database and system data table
        /// </summary>
        /// <param name="userDataTable">This is the data table from the origianting source database.</param>
        /// <param name="systemDataRow">This is the data row from the system data table.</param>
        /// <returns>
        /// Returns the user data table with the created record
        /// </returns>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // Get the currently active change code by casting the enumeration and returning a string
            string currentChangeCodeText = Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            // Call the standard create item        
            userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }
        #endregion

        #region FUNCTION: Create an item on the source database and system data table
        /// <summary>
        /// Create an item on the source database and system data table
        /// </summary>
        /// <param name="userDataTable">This is the data table from the origianting source database.</param>
        /// <param name="systemDataRow">This is the data row from the system data table.</param>
        /// <param name="currentChangeCodeText">This is the change code to apply to the save.</param>
        /// <returns>
        /// Returns the user data table with the created record
        /// </returns>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // Reinitialize values
            int currentID = Convert.ToInt32(systemDataRow[this.FIELD_MODULELINEID].ToString());

            // Create a new instance of the reusable functions custom object
            easyFabricsSystemUserDAO_Handler currentUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions currentFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            // Check to determine if the item was created, otherwise just save the record as changed
            bool currentItem = this.Exists(currentID);
            if (currentItem == true)
            {
                // The id is already stored, so this becomes an update that carries the ADD change
                // code instead of a second insert.
                userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Build the parameters
                System.Data.OleDb.OleDbParameter[] theseParameters = new System.Data.OleDb.OleDbParameter[3];
                System.Data.OleDb.OleDbParameter thisParameter;
                thisParameter = new System.Data.OleDb.OleDbParameter(this.MODULELINEID_PARAMETERNAME, systemDataRow[this.FIELD_MODULELINEID]);
                // The insert sends id, module id and line id in slots 0, 1 and 2, in that order.
                // The deleted flag and the change code are not sent.
                theseParameters[this.MODULELINEID_INDEX] = thisParameter;
                thisParameter = new System.Data.OleDb.OleDbParameter(this.MODULELINEMODULEID_PARAMETERNAME, systemDataRow[this.FIELD_MODULELINEMODULEID]);
                theseParameters[this.MODULELINEMODULEID_INDEX] = thisParameter;
                thisParameter = new System.Data.OleDb.OleDbParameter(this.MODULELINELINEID_PARAMETERNAME, systemDataRow[this.FIELD_MODULELINELINEID]);
                theseParameters[this.MODULELINELINEID_INDEX] = thisParameter;
                

                // Call the execution sproc
                bool retVal = currentUserDAOHandler.ExecuteSproc(this.SP_INSERT, theseParameters, currentUserDAOHandler.UserConnectionString);
            }

            // Return the data table
            currentUserDAOHandler = null;
            currentFormatFunctions = null;
            return userDataTable;
        }
        #endregion

        #region FUNCTION: Update an item on the source database and system data table
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            // Get the currently active change code by casting the enumeration and returning a string
            string currentChangeCodeText = Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }
        #endregion

        #region FUNCTION: Update an item on the source database and system data table
        /// <summary>
        /// Updates the data contained in this row on the originating system database
        /// </summary>
        /// <param name="userDataTable">This is the originating table from the system database.</param>
        /// <param name="systemDataRow">This is the current row that was changed.</param>
        /// <param name="currentChangeCodeText">This is the changecode to apply to the change</param>
        /// <returns>
        /// Returns the originating system database data table with the changed record updated.
        /// </returns>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // Reinitialize values
            int currentID = Convert.ToInt32(systemDataRow[this.FIELD_MODULELINEID].ToString());

            // Create a new instance of the reusable functions custom object
            easyFabricsSystemUserDAO_Handler currentUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions currentFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            // Check to determine if the item was created, otherwise just save the record as changed
            bool currentItem = this.Exists(currentID);
            if (currentItem == false)
            {
                // The id is not in the database yet, so the row is inserted instead. The change
                // code passed in, usually CHANGE, goes with it.
                userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Locate the row on the currently active user data table
                DataRow currentUserDataRow = this.Find(userDataTable, currentID);

                // Determine if the passed data row values are equal to the corresponding values on the currently active user data table
                bool isChanged = false;
                // A user row is only compared when one exists in the loaded table. That table can
                // be stale, because Exists reads the database directly.
                if (currentUserDataRow != null)
                {
                    isChanged = this.IsChanged(currentUserDataRow, systemDataRow);
                }
                else
                {
                    // With no row to compare against, the update is sent anyway rather than being
                    // skipped.
                    isChanged = true;
                }

                // Check will execute because values are not equal
                if (isChanged == true)
                {
                    // Build the parameters for edit
                    System.Data.OleDb.OleDbParameter[] theseParameters = new System.Data.OleDb.OleDbParameter[4];
                    System.Data.OleDb.OleDbParameter thisParameter;
                    thisParameter = new System.Data.OleDb.OleDbParameter(this.MODULELINEID_PARAMETERNAME, systemDataRow[this.FIELD_MODULELINEID]);
                    theseParameters[this.MODULELINELASTUPDATED_INDEX] = thisParameter;
                    thisParameter = new System.Data.OleDb.OleDbParameter(this.MODULELINEMODULEID_PARAMETERNAME, systemDataRow[this.FIELD_MODULELINEMODULEID]);
                    theseParameters[this.MODULELINEID_INDEX] = thisParameter;
                    thisParameter = new System.Data.OleDb.OleDbParameter(this.MODULELINELINEID_PARAMETERNAME, systemDataRow[this.FIELD_MODULELINELINEID]);
                    theseParameters[this.MODULELINEMODULEID_INDEX] = thisParameter;
                    thisParameter = new System.Data.OleDb.OleDbParameter(this.MODULELINEISDELETED_PARAMETERNAME, systemDataRow[this.FIELD_MODULELINEISDELETED]);
                    theseParameters[this.MODULELINELINEID_INDEX] = thisParameter;


                    // Call the execution sproc
                    bool retVal = currentUserDAOHandler.ExecuteSproc(this.SP_UPDATE, theseParameters, currentUserDAOHandler.UserConnectionString);
                }
            }

            // Return the data table
            currentUserDAOHandler = null;
            currentFormatFunctions = null;
            return userDataTable;
        }
        #endregion

        #region FUNCTION: Delete an item on the source database and system data table
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            // Create a new instance of the reusable functions custom object
            easyFabricsSystemUserDAO_Handler currentUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

            // Get the currently active change code by casting the enumeration and returning a string
            string currentChangeCodeText = Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            // Reinitialize values
            int currentID = Convert.ToInt32(systemDataRow[this.FIELD_MODULELINEID, DataRowVersion.Original].ToString());

            // A deleted row has no current values, so its original values are restored while
            // the flag is set and Create runs, and the row is deleted again afterwards.
            bool wasDeleted = systemDataRow.RowState == DataRowState.Deleted;
            if (wasDeleted)
            {
                systemDataRow.RejectChanges();
            }

            // Flag the data row as deleted
            systemDataRow[this.FIELD_MODULELINEISDELETED] = true;

            // Check to determine if the item was ever created, since it wasn't created we actually need to create it and then delete it
            bool currentItem = this.Exists(currentID);
            // A row deleted before it was ever stored is inserted first, so the delete procedure
            // below always has a row to act on. The delete call runs in both branches.
            if (currentItem == false)
            {
                userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            if (wasDeleted)
            {
                systemDataRow.Delete();
            }

            // Build the parameters
            System.Data.OleDb.OleDbParameter[] theseParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter thisParameter;
            // The delete procedure receives only the row id.
            thisParameter = new System.Data.OleDb.OleDbParameter(this.MODULELINEID_PARAMETERNAME, currentID);
            theseParameters[this.MODULELINEID_INDEX] = thisParameter;

            // Call the execution sproc
            bool retVal = currentUserDAOHandler.ExecuteSproc(this.SP_DELETE, theseParameters, currentUserDAOHandler.UserConnectionString);

            currentUserDAOHandler = null;

            return userDataTable;
        }
        #endregion

        #region FUNCTION: Locates a record that has been changed id field data on the current user data table
        /// <summary>
        /// Finds a specific id field data on the current user data table.
        /// </summary>
        /// <param name="id">The id of the record to locate on the database.</param>
        /// <returns>The located data rows; empty if no record was located.</returns>
        public DataRow[] Find(int id)
        {
            // Create a new instance of the reusable functions custom object
            easyFabricsSystemUserDAO_Handler currentUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

            // Build the parameters
            System.Data.OleDb.OleDbParameter[] theseParameters = new System.Data.OleDb.OleDbParameter[1];
            // The select procedure takes the id as its only parameter, in slot 0.
            System.Data.OleDb.OleDbParameter thisParameter;
            thisParameter = new System.Data.OleDb.OleDbParameter(this.MODULELINEID_PARAMETERNAME, id);
            theseParameters[this.MODULELINEID_INDEX] = thisParameter;

            // Get the object
            DataTable currentUserDataTable = currentUserDAOHandler.GetUserDataTable(this.SP_SELECT, theseParameters, this.TABLE_NAME);

            // Find the row on the system data table
            DataRow[] systemDataRows = currentUserDataTable.Select(this.FIELD_MODULELINEID + " = " + id);

            currentUserDAOHandler = null;
            currentUserDataTable = null;

            return systemDataRows;
        }
        #endregion

        #region FUNCTION: Locates a record that has been changed id field data on the current user data table
        /// <summary>
        /// Locates a specific item on the user data table by id.
        /// </summary>
        /// <param name="userDataTable">This is the table to search in for the row.</param>
        /// <param name="id">This is the id of the item to locate in the table.</param>
        /// <returns>Returns the row that was located, or returns null.</returns>
        public DataRow Find(DataTable userDataTable, int id)
        {
            // Only the first match is returned. The result is null when the table has no row for
            // the id.
            DataRow currentUserDataRow = null;

            // Find the row on the system data table
            DataRow[] currentUserDataRows = userDataTable.Select(this.FIELD_MODULELINEID + " = " + id);
            if (currentUserDataRows != null)
            {
                if (currentUserDataRows.Length > 0)
                {
                    currentUserDataRow = currentUserDataRows[0];
                }
            }

            return currentUserDataRow;
        }
        #endregion

        #region FUNCTION: Determines if an item exist based on the id passed
        /// <summary>
        /// Each call runs SP_SELECT against the database through Find(int), not against the cache.
        /// Create, Update and Delete each cost one extra round trip for this.
        /// </summary>
        public bool Exists(int id)
        {
            bool recordFound = false;

            // Build a new data table that is current data in the origianting database, so that a user created row not properly flagged can lcoate the record and save it
            // Locate the row on the origianting system database
            DataRow[] currentUserDataRows = this.Find(id);

            // Find out how many records were found
            if (currentUserDataRows.Length > 0)
            {
                recordFound = true;
            }

            return recordFound;
        }
        #endregion

        #region FUNCTION: Determine if a user data row is changed
        /// <summary>
        /// This row is used to determine if the passed data row is changed compared to the corresponding user data table data row.
        /// </summary>
        /// <param name="userDataRow">This is the row that was orginally loaded.</param>
        /// <param name="systemDataRow">This is the row that has the save state.</param>
        /// <returns>
        /// True: If the row values are not the same.
        /// False: If the row values are the same.
        /// </returns>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool dataChanged = false;

            // If either row is null, the result is false, so the pair is reported as unchanged.
            if ((userDataRow != null) 
                && (systemDataRow != null))
            {
                // Every field is compared as text, so the check depends only on ToString output
                // and not on the column types. A change in any one of the six fields counts as a
                // change.
                if ((userDataRow[this.FIELD_MODULELINEID].ToString() != systemDataRow[this.FIELD_MODULELINEID].ToString())
                    || (userDataRow[this.FIELD_MODULELINELINEID].ToString() != systemDataRow[this.FIELD_MODULELINELINEID].ToString())
                    || (userDataRow[this.FIELD_MODULELINEMODULEID].ToString() != systemDataRow[this.FIELD_MODULELINEMODULEID].ToString())
                    || (userDataRow[this.FIELD_MODULELINELASTUPDATED].ToString() != systemDataRow[this.FIELD_MODULELINELASTUPDATED].ToString())
                    || (userDataRow[this.FIELD_MODULELINEISDELETED].ToString() != systemDataRow[this.FIELD_MODULELINEISDELETED].ToString())
                    || (userDataRow[this.FIELD_CHANGECODE].ToString() != systemDataRow[this.FIELD_CHANGECODE].ToString())
                    )
                {
                    dataChanged = true;
                }
            }

            return dataChanged;
        }
        #endregion

        #region FUNCTION: Get the next available ID for this table
        /// <summary>
        /// The handler receives the cached value, the max-id procedure, the table name and the id
        /// field. The id it returns is kept for the next call.
        /// </summary>
        public int GetNextID()
        {
            // Create a new instance of the reusable functions custom object
            easyFabricsSystemUserDAO_Handler currentUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

            // Get the next available id
            this.nextID = currentUserDAOHandler.GetNextID(this.nextID, this.SP_SELECT_MAXID, this.TABLE_NAME, this.FIELD_MODULELINEID);

            // Clear its instance
            currentUserDAOHandler = null;

            // Return the next available id
            return this.nextID;
        }
        #endregion

        #region FUNCTION: Get The Next ID passing in 1
        public int GetNextID(int nextid)
        {
            // The caller's value seeds the cache before the handler is asked. For example, passing
            // 1 makes the handler start from 1 rather than from the last stored value.
            this.nextID = nextid;

            // The seeded field is read by the parameterless overload, so it must be set before
            // this call.
            this.nextID = this.GetNextID();

            return this.nextID;
        }
        #endregion
    }
}
