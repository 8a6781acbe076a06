/*
 * Keeps the user's own category rows in the user database in step with an in-memory category
 * table. Load and LoadByModule read user rows through the handler and pass them, with the system
 * table, to its LoadUserData, keyed on the id and is-deleted columns. Save walks the table's row
 * states and sends each changed row to write or delete. Both of those call Exists, which picks
 * between the insert and update procedures, or tells delete to add a missing user row before the
 * delete procedure runs. GetNextID keeps its last result in a field, so later calls continue from
 * it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// The user's categories (CATEGORY in the user database): new categories and changes to or
    /// deletions of the system ones, merged over the system rows when they are loaded.
    /// </summary>
    public class UserCategories
    {
        #region "Constants"
        public readonly string TABLE_NAME = "CATEGORY";
        public readonly string FIELD_CATEGORYID = "CATEGORYID";
        public readonly string FIELD_CATEGORYNAME = "CATEGORYNAME";
        public readonly string FIELD_CATEGORYDESCRIPTION = "CATEGORYDESCRIPTION";
        public readonly string FIELD_CATEGORYPARENTID = "CATEGORYPARENTID";
        public readonly string FIELD_CATEGORYISDELETED = "CATEGORYISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// Procedure names: the selects run through GetUserDataTable, and the insert, update and
        /// delete run through ExecuteSproc on the user connection string.
        /// </summary>
        public readonly string SP_SELECT = "CATEGORY_SELECT";
        public readonly string SP_SELECT_ALL = "CATEGORY_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "CATEGORY_SELECT_BYMODULE";
        public readonly string SP_SELECT_MAXID = "CATEGORY_SELECT_MAXID";
        public readonly string SP_INSERT = "CATEGORY_INSERT";
        public readonly string SP_UPDATE = "CATEGORY_UPDATE";
        public readonly string SP_DELETE = "CATEGORY_DELETE";

        /// <summary>
        /// Slot positions in the insert parameter array; the update takes the same values with the
        /// id moved to the end, for its WHERE clause.
        /// </summary>
        public readonly int CATEGORYID_INDEX = 0;
        public readonly int CATEGORYNAME_INDEX = 1;
        public readonly int CATEGORYDESCRIPTION_INDEX = 2;
        public readonly int CATEGORYPARENTID_INDEX = 3;
        public readonly int CATEGORYISDELETED_INDEX = 4;

        /// <summary>
        /// OleDb binds procedure parameters by position, so these names fix no order; the array
        /// order built in write decides which value reaches which parameter.
        /// </summary>
        public readonly string CATEGORYID_PARAMETERNAME = "@CategoryID";
        public readonly string CATEGORYNAME_PARAMETERNAME = "@CategoryName";
        public readonly string CATEGORYDESCRIPTION_PARAMETERNAME = "@CategoryDescription";
        public readonly string CATEGORYPARENTID_PARAMETERNAME = "@CategoryParentID";
        public readonly string CATEGORYISDELETED_PARAMETERNAME = "@CategoryIsDeleted";
        public readonly string MODULECATEGORYMODULEID_PARAMETERNAME = "@ModuleCategoryModuleID";
        #endregion

        /// <summary>
        /// Last id returned by GetNextID and handed back to the handler on the next call; it is
        /// zero until the first call or until the overload seeds it.
        /// </summary>
        private int nextID = 0;

        public UserCategories()
        {
        }

        #region "Loads"
        /// <summary>
        /// Reads all user rows with no parameters and lets the handler merge them into the system
        /// table by id and is-deleted flag; when the read gives null, the system table is returned
        /// unchanged.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (userDataTable != null)
            {
                systemDataTable = userDataClass.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYID, FIELD_CATEGORYISDELETED);
            }
            userDataClass = null;
            return systemDataTable;
        }

        public DataTable LoadByModule(DataTable systemDataTable, int moduleid)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            // The module filter sits in slot 0 of a one-element array; the category-id index
            // constant only supplies that 0.
            parameters[CATEGORYID_INDEX] = new OleDbParameter(MODULECATEGORYMODULEID_PARAMETERNAME, moduleid);
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);
            if (userDataTable != null)
            {
                systemDataTable = userDataClass.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYID, FIELD_CATEGORYISDELETED);
            }
            userDataClass = null;
            return systemDataTable;
        }
        #endregion

        #region "Save"
        /// <summary>
        /// Writes every added, changed or removed category to the user database, then accepts the
        /// changes.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    // Only Added, Modified and Deleted rows are handled; Unchanged and Detached
                    // rows fall through the switch untouched.
                    switch (systemDataRow.RowState)
                    {
                        case DataRowState.Added:
                        case DataRowState.Modified:
                            // A row still present in the table but flagged as deleted is routed to
                            // delete, not to a plain write.
                            if (isDeleted(systemDataRow))
                            {
                                delete(systemDataRow, DataRowVersion.Current);
                            }
                            else
                            {
                                write(systemDataRow);
                            }
                            break;
                        case DataRowState.Deleted:
                            // A removed row's Current values can no longer be read, so its id is
                            // taken from the Original version.
                            delete(systemDataRow, DataRowVersion.Original);
                            break;
                    }
                }
                // Must follow the loop: it drops Deleted rows and marks the rest Unchanged, which
                // would alter the collection being enumerated and erase the states the switch
                // reads.
                systemDataTable.AcceptChanges();
            }

            // Returns true on every path, including a null table, so the result carries no success
            // information.
            return true;
        }

        private bool isDeleted(DataRow systemDataRow)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();
            bool deleted = userDataClass.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYISDELETED].ToString());
            userDataClass = null;
            return deleted;
        }

        /// <summary>
        /// Inserts the category into the user database, or updates the user's row for it when
        /// there already is one.
        /// </summary>
        private void write(DataRow systemDataRow)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            // The id must parse as an integer; otherwise Convert.ToInt32 throws before anything is
            // written.
            int id = Convert.ToInt32(systemDataRow[FIELD_CATEGORYID].ToString());
            int parentid = 0;
            // A parent id that the handler's isNumber rejects is sent as 0.
            if (userDataClass.isNumber(systemDataRow[FIELD_CATEGORYPARENTID].ToString()))
            {
                parentid = Convert.ToInt32(systemDataRow[FIELD_CATEGORYPARENTID].ToString());
            }

            // Four slots for the insert: id, name, description, parent id; the is-deleted value is
            // not sent on insert and appears only in the update.
            OleDbParameter[] parameters = new OleDbParameter[4];
            parameters[CATEGORYID_INDEX] = new OleDbParameter(CATEGORYID_PARAMETERNAME, id);
            parameters[CATEGORYNAME_INDEX] = new OleDbParameter(CATEGORYNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYNAME].ToString()));
            parameters[CATEGORYDESCRIPTION_INDEX] = new OleDbParameter(CATEGORYDESCRIPTION_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYDESCRIPTION].ToString()));
            parameters[CATEGORYPARENTID_INDEX] = new OleDbParameter(CATEGORYPARENTID_PARAMETERNAME, parentid);

            if (Exists(id))
            {
                // Update order is name, description, parent id, is-deleted, then id last. The same
                // parameter objects are reused, and only one of the two procedures runs.
                OleDbParameter[] updateParameters = new OleDbParameter[] { parameters[CATEGORYNAME_INDEX], parameters[CATEGORYDESCRIPTION_INDEX], parameters[CATEGORYPARENTID_INDEX],
                    new OleDbParameter(CATEGORYISDELETED_PARAMETERNAME, userDataClass.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYISDELETED].ToString())), parameters[CATEGORYID_INDEX] };
                userDataClass.ExecuteSproc(SP_UPDATE, updateParameters, userDataClass.UserConnectionString);
            }
            else
            {
                userDataClass.ExecuteSproc(SP_INSERT, parameters, userDataClass.UserConnectionString);
            }

            formatFunctions = null;
            userDataClass = null;
        }

        /// <summary>
        /// Records the deletion in the user's row, adding that row first when the category had
        /// none, so the deletion also hides a system category.
        /// </summary>
        private void delete(DataRow systemDataRow, DataRowVersion version)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();

            // The id comes from the version the caller passes. Writing first is limited to Current
            // because write reads the row's current values, which a removed row cannot supply.
            int id = Convert.ToInt32(systemDataRow[FIELD_CATEGORYID, version].ToString());
            if (!Exists(id) && version == DataRowVersion.Current)
            {
                write(systemDataRow);
            }

            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[CATEGORYID_INDEX] = new OleDbParameter(CATEGORYID_PARAMETERNAME, id);
            userDataClass.ExecuteSproc(SP_DELETE, parameters, userDataClass.UserConnectionString);

            userDataClass = null;
        }
        #endregion

        #region "Find"
        /// <summary>
        /// Looks up one id in the user database; a null result and an empty table both count as
        /// absent. A delete of a row with no user row queries twice: once here from delete, then
        /// again inside write.
        /// </summary>
        public bool Exists(int id)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[CATEGORYID_INDEX] = new OleDbParameter(CATEGORYID_PARAMETERNAME, id);
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            userDataClass = null;

            return userDataTable != null && userDataTable.Rows.Count > 0;
        }

        public int GetNextID()
        {
            easyThreadsSystemUserDAO_Handler dataHandler = new easyThreadsSystemUserDAO_Handler();
            // Hands the handler the last id and the max-id procedure, and stores its answer so the
            // next call starts from it.
            nextID = dataHandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_CATEGORYID);
            dataHandler = null;
            return nextID;
        }

        /// <summary>
        /// Seeds the counter with the caller's value, then asks the handler just as the
        /// parameterless overload does.
        /// </summary>
        public int GetNextID(int nextid)
        {
            nextID = nextid;
            return GetNextID();
        }
        #endregion
    }
}
