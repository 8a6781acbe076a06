/*
 * Stores and reads inventory thread rows for a user database, moving them between a caller's
 * in-memory DataTable and a set of stored procedures reached through
 * easyThreadsSystemUserDAO_Handler. Load merges database rows into the caller's table. Save walks
 * the changed rows and sends each through SaveData to Create, Update or Delete by its RowState.
 * Each of those first asks the database through Exists whether the id is stored, and may hand the
 * row to another of them: an Added row whose id is already stored is updated, and a Modified row
 * that is not stored is inserted. The private saveFailed flag is the state they share: the write
 * methods set it when a procedure reports failure, and Save reads it after every row. Every method
 * creates its own handler instance rather than keeping one.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    public class UserInventoryThreads
    {
        public DataTable currentDataTable;

        #region datamember declarations
        /// <summary>
        /// Passed to GetUserDataTable as the name given to each fetched table.
        /// </summary>
        public readonly string TABLE_NAME = "INVENTORYTHREAD";
        public readonly string PLURAL_TABLE_NAME = "INVENTORYTHREADS";
        public readonly string INVENTORY_TABLE_NAME = "INVENTORY";
        public readonly string BRAND_TABLE_NAME = "BRAND";
        public readonly string THREAD_TABLE_NAME = "THREAD";
        /// <summary>
        /// Key column of both the caller's table and the fetched tables; every in-memory lookup
        /// builds a filter such as "ITID = 5" from it.
        /// </summary>
        public readonly string FIELD_INVENTORYTHREADID = "ITID";
        public readonly string FIELD_INVENTORYTHREADROWNUMBER = "INVENTORYTHREADROWNUMBER";
        public readonly string FIELD_INVENTORYTHREADINVENTORYID = "INVENTORYTHREADINVENTORYID";
        public readonly string FIELD_INVENTORYNAME = "INVENTORYNAME";
        public readonly string FIELD_INVENTORYTHREADBRANDID = "INVENTORYTHREADBRANDID";
        public readonly string FIELD_BRANDNAME = "BRANDNAME";
        public readonly string FIELD_INVENTORYTHREADTHREADID = "INVENTORYTHREADTHREADID";
        public readonly string FIELD_THREADNAME = "THREADNAME";
        public readonly string FIELD_INVENTORYTHREADAMOUNT = "INVENTORYTHREADAMOUNT";
        public readonly string FIELD_INVENTORYTHREADLOCATION = "INVENTORYTHREADLOCATION";
        public readonly string FIELD_INVENTORYTHREADNOTES = "INVENTORYTHREADNOTES";
        public readonly string FIELD_INVENTORYTHREADISDELETED = "INVENTORYTHREADISDELETED";
        public readonly string FIELD_INVENTORYID = "INVENTORYID";
        public readonly string FIELD_BRANDID = "BRANDID";
        public readonly string FIELD_THREADID = "THREADID";
        public readonly string SP_SELECT = "INVENTORYTHREAD_SELECT";
        public readonly string SP_SELECT_ALL = "INVENTORYTHREAD_SELECT_ALL";
        public readonly string SP_SELECT_BYINVENTORY = "INVENTORYTHREAD_SELECT_BYINVENTORY";
        public readonly string SP_SELECT_MAXID = "INVENTORYTHREAD_SELECT_MAXID";
        public readonly string SP_INSERT = "INVENTORYTHREAD_INSERT";
        public readonly string SP_UPDATE = "INVENTORYTHREAD_UPDATE";
        public readonly string SP_DELETE = "INVENTORYTHREAD_DELETE";
        public readonly string SP_DELETE_BYINVENTORY = "INVENTORYTHREAD_DELETE_BYINVENTORY";
        /// <summary>
        /// Slot positions in the OleDbParameter arrays built below; single-parameter calls always
        /// use slot 0.
        /// </summary>
        public readonly int INVENTORYTHREADID_INDEX = 0;
        public readonly int INVENTORYTHREADROWNUMBER_INDEX = 1;
        public readonly int INVENTORYTHREADINVENTORYID_INDEX = 2;
        public readonly int INVENTORYTHREADBRANDID_INDEX = 3;
        public readonly int INVENTORYTHREADTHREADID_INDEX = 4;
        public readonly int INVENTORYTHREADAMOUNT_INDEX = 5;
        public readonly int INVENTORYTHREADLOCATION_INDEX = 6;
        public readonly int INVENTORYTHREADNOTES_INDEX = 7;
        /// <summary>
        /// Names given to each OleDbParameter as it is built, one for each of the eight columns
        /// that are written.
        /// </summary>
        public readonly string INVENTORYTHREADID_PARAMETERNAME = "@ITID";
        public readonly string INVENTORYTHREADROWNUMBER_PARAMETERNAME = "@InventoryThreadRowNumber";
        public readonly string INVENTORYTHREADINVENTORYID_PARAMETERNAME = "@InventoryThreadInventoryID";
        public readonly string INVENTORYTHREADBRANDID_PARAMETERNAME = "@InventoryThreadBrandID";
        public readonly string INVENTORYTHREADTHREADID_PARAMETERNAME = "@InventoryThreadThreadID";
        public readonly string INVENTORYTHREADAMOUNT_PARAMETERNAME = "@InventoryThreadAmount";
        public readonly string INVENTORYTHREADLOCATION_PARAMETERNAME = "@InventoryThreadMLocation";
        public readonly string INVENTORYTHREADNOTES_PARAMETERNAME = "@InventoryThreadNotes";

        /// <summary>
        /// Last id handed out by GetNextID, passed back to the handler on the next call as its
        /// starting value.
        /// </summary>
        private int nextID = 0;

        /// <summary>
        /// Set when an insert, update or delete procedure reports failure during a save.
        /// </summary>
        private bool saveFailed = false;
        
        #endregion
        #region constructors
        public UserInventoryThreads() { }

        #endregion
        #region Load Functions
        public DataTable Load(DataTable systemDataTable)
	    {
            // Fetches every stored row with SP_SELECT_ALL and no parameters, then lets the handler
            // merge them into systemDataTable by ITID. The caller should keep the returned
            // reference, since the handler's return value replaces the argument.
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

            DataTable userDataTable = dao.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            systemDataTable = dao.LoadUserData(systemDataTable, userDataTable, FIELD_INVENTORYTHREADID, "");

            dao = null;
            userDataTable = null;
            return systemDataTable;
        }
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

            // One-element array; the id goes in slot 0, which is INVENTORYTHREADID_INDEX.
            OleDbParameter[] sqlparams = new OleDbParameter[1];
            OleDbParameter sqlparam = new OleDbParameter(INVENTORYTHREADID_PARAMETERNAME, id);
            sqlparams[INVENTORYTHREADID_INDEX] = sqlparam;

            DataTable userDataTable = dao.GetUserDataTable(SP_SELECT, sqlparams, TABLE_NAME);
            // The id is passed to the handler as well, so the merge can be tied to that single
            // record.
            systemDataTable = dao.LoadUserData(systemDataTable, userDataTable, FIELD_INVENTORYTHREADID, "", id);

            dao = null;
            userDataTable = null;
            return systemDataTable;
        }

        #endregion
        #region Save Functions
        /// <summary>
        /// Writes every row whose state is not Unchanged. Each row written is accepted, which clears
        /// its state or drops it when marked Deleted, so a second Save does not write it again. A
        /// null table counts as success. A procedure call that fails stops the save and makes the
        /// result false; that row and the rows after it keep their changes.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            bool success = false;
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

            // Snapshot of all stored rows, taken once before any write and passed through
            // SaveData. Update compares against it, so it still holds the values from before this
            // save began, and rows inserted earlier in the same loop are not in it. It is fetched
            // even when systemDataTable is null.
            DataTable userDataTable = dao.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (systemDataTable != null)
            {
                // Cleared so that a failure left over from an earlier call does not stop this save
                // at its first row.
                saveFailed = false;
                // The rows are read into an array first, as accepting a Deleted row removes it from
                // the table.
                foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
                {
                    // Select's row-state filter still returns Unchanged rows, so they are skipped
                    // here.
                    if (systemDataRow.RowState != System.Data.DataRowState.Unchanged)
                    {
                        if (systemDataRow.RowState != System.Data.DataRowState.Unchanged)
                        {
                            userDataTable = SaveData(userDataTable, systemDataRow);
                            // A failed row and the rows after it keep their changes for a later
                            // Save. AcceptChanges comes after SaveData, which chooses Create,
                            // Update or Delete from the row's RowState.
                            if (saveFailed)
                            {
                                break;
                            }
                            systemDataRow.AcceptChanges();
                        }
                    }
                }
                // For example, three Modified rows whose procedures all return true give true, and
                // every row ends Unchanged.
                success = (saveFailed == false);
            }
            else
            {
                // A null table has nothing to write, so the result is true.
                success = true;
            }

            dao = null;
            return success;
        }
        public DataTable Save(DataTable systemDataTable, int id)
        {
            // Writes the single row whose ITID equals id against a fresh snapshot of the stored
            // rows. Unlike the bulk Save it neither accepts the row's changes nor reports failure,
            // so the row keeps its RowState and a later Save(DataTable) will process it again.
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_INVENTORYTHREADID))
                {
                    // Select with only a filter searches current rows, so a row already marked
                    // Deleted is not matched and nothing is written for it.
                    DataRow[] drows = systemDataTable.Select(FIELD_INVENTORYTHREADID + " = " + id);
                    if (drows.Length > 0)
                    {
                        // When no row matches, or the column is absent, the table is returned
                        // untouched.
                        SaveData(new easyThreadsSystemUserDAO_Handler().GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME), drows[0]);
                    }
                }
            }            
            return systemDataTable;
        }
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            // Added, Modified and Deleted each pick a write method. Detached and Unchanged rows
            // fall to the default case and nothing is written.
            switch (systemDataRow.RowState)
            {
                case System.Data.DataRowState.Added:
                    userDataTable = Create(userDataTable, systemDataRow);
                    break;
                case System.Data.DataRowState.Modified:
                    userDataTable = Update(userDataTable, systemDataRow);
                    break;
                case System.Data.DataRowState.Deleted:
                    userDataTable = Delete(userDataTable, systemDataRow);
                    break;
                default:
                    break;
            }
            return userDataTable;
        }
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // Builds the upper-case name of ChangeCode.ADD and hands it on to the three-argument
            // overload.
            string currentChangeCodeText = System.Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), 
                easyThreadsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // The id is read as text and converted, so an empty or DBNull id throws a
            // FormatException here before any database call.
            int id = Convert.ToInt32(systemDataRow[FIELD_INVENTORYTHREADID].ToString());

            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions comfn = new CommonFormatFunctions();

            // Adding a row whose id is already stored is treated as an update. Create only calls
            // Update when Exists is true and Update only calls Create when it is false, so the two
            // cannot call each other in a loop unless the database changes between the checks.
            bool exists = Exists(id);
            if (exists)
            { 
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                bool deleted = false;
                // The deleted-flag column is optional. Without it the row is always inserted, and
                // with it a row that is flagged deleted is never inserted.
                if (systemDataRow.Table.Columns.Contains(FIELD_INVENTORYTHREADISDELETED))
                { deleted = dao.ConvertStringToBoolean(systemDataRow[FIELD_INVENTORYTHREADISDELETED].ToString()); }

                if (!deleted)
                {
                    // Eight parameters, one for each column, placed at their _INDEX slots.
                    // Location and notes pass through FormatStringForSave, while the other values
                    // go in as stored in the row.
                    OleDbParameter[] sqlparams = new OleDbParameter[8];
                    OleDbParameter sqlparam = new OleDbParameter(INVENTORYTHREADID_PARAMETERNAME, systemDataRow[FIELD_INVENTORYTHREADID]);
                    sqlparams[INVENTORYTHREADID_INDEX] = sqlparam;
                    sqlparam = new OleDbParameter(INVENTORYTHREADROWNUMBER_PARAMETERNAME, systemDataRow[FIELD_INVENTORYTHREADROWNUMBER]);
                    sqlparams[INVENTORYTHREADROWNUMBER_INDEX] = sqlparam;
                    sqlparam = new OleDbParameter(INVENTORYTHREADINVENTORYID_PARAMETERNAME, systemDataRow[FIELD_INVENTORYTHREADINVENTORYID]);
                    sqlparams[INVENTORYTHREADINVENTORYID_INDEX] = sqlparam;
                    sqlparam = new OleDbParameter(INVENTORYTHREADBRANDID_PARAMETERNAME, systemDataRow[FIELD_INVENTORYTHREADBRANDID]);
                    sqlparams[INVENTORYTHREADBRANDID_INDEX] = sqlparam;
                    sqlparam = new OleDbParameter(INVENTORYTHREADTHREADID_PARAMETERNAME, systemDataRow[FIELD_INVENTORYTHREADTHREADID]);
                    sqlparams[INVENTORYTHREADTHREADID_INDEX] = sqlparam;
                    sqlparam = new OleDbParameter(INVENTORYTHREADAMOUNT_PARAMETERNAME, systemDataRow[FIELD_INVENTORYTHREADAMOUNT]);
                    sqlparams[INVENTORYTHREADAMOUNT_INDEX] = sqlparam;
                    sqlparam = new OleDbParameter(INVENTORYTHREADLOCATION_PARAMETERNAME, comfn.FormatStringForSave(systemDataRow[FIELD_INVENTORYTHREADLOCATION].ToString()));
                    sqlparams[INVENTORYTHREADLOCATION_INDEX] = sqlparam;
                    sqlparam = new OleDbParameter(INVENTORYTHREADNOTES_PARAMETERNAME, comfn.FormatStringForSave(systemDataRow[FIELD_INVENTORYTHREADNOTES].ToString()));
                    sqlparams[INVENTORYTHREADNOTES_INDEX] = sqlparam;

                    // A false result marks the whole save as failed, and Save stops after this
                    // row.
                    bool response = dao.ExecuteSproc(SP_INSERT, sqlparams, dao.UserConnectionString);
                    if (response == false) { saveFailed = true; }
                }
            }

            dao = null;
            comfn = null;
            return userDataTable;
        }
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            // Builds the upper-case name of ChangeCode.CHANGE and hands it on to the
            // three-argument overload.
            string currentChangeCodeText = System.Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int id = Convert.ToInt32(systemDataRow[FIELD_INVENTORYTHREADID].ToString());
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions comfn = new CommonFormatFunctions();

            // Four cases follow. A row that is not stored and not flagged is inserted through
            // Create, and one that is not stored but flagged is ignored. A stored row that is
            // flagged is deleted, and a stored row that is not flagged is compared and then
            // updated. For example, a row with ITID 5 that is stored and flagged deleted ends as
            // an SP_DELETE call with @ITID = 5.
            bool exists = Exists(id);
            bool deleted = false;
            if (systemDataRow.Table.Columns.Contains(FIELD_INVENTORYTHREADISDELETED))
            { deleted = dao.ConvertStringToBoolean(systemDataRow[FIELD_INVENTORYTHREADISDELETED].ToString()); }

            if (!exists)
            {
                if (!deleted)
                {
                    userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
                }
            }
            else
            {
                if (deleted)
                {
                    userDataTable = Delete(userDataTable, systemDataRow);
                }
                else
                {
                    // The comparison uses the snapshot rather than a fresh query. A stored row
                    // missing from the snapshot, such as one inserted earlier in this save, counts
                    // as changed and is written.
                    DataRow userDataRow = Find(userDataTable, id);
                    bool changed = false;
                    if (userDataRow != null)
                    { changed = IsChanged(userDataRow, systemDataRow); }
                    else
                    { changed = true; }

                    // When every compared column matches the stored text, no procedure runs and
                    // saveFailed is left as it was.
                    if (changed)
                    {
                        // The same eight values as the insert, with location and notes formatted
                        // in the same way.
                        OleDbParameter[] sqlparams = new OleDbParameter[8];
                        OleDbParameter sqlparam = new OleDbParameter(INVENTORYTHREADID_PARAMETERNAME, systemDataRow[FIELD_INVENTORYTHREADID]);
                        sqlparams[INVENTORYTHREADNOTES_INDEX] = sqlparam;
                        sqlparam = new OleDbParameter(INVENTORYTHREADROWNUMBER_PARAMETERNAME, systemDataRow[FIELD_INVENTORYTHREADROWNUMBER]);
                        sqlparams[INVENTORYTHREADID_INDEX] = sqlparam;
                        sqlparam = new OleDbParameter(INVENTORYTHREADINVENTORYID_PARAMETERNAME, systemDataRow[FIELD_INVENTORYTHREADINVENTORYID]);
                        sqlparams[INVENTORYTHREADROWNUMBER_INDEX] = sqlparam;
                        sqlparam = new OleDbParameter(INVENTORYTHREADBRANDID_PARAMETERNAME, systemDataRow[FIELD_INVENTORYTHREADBRANDID]);
                        sqlparams[INVENTORYTHREADINVENTORYID_INDEX] = sqlparam;
                        sqlparam = new OleDbParameter(INVENTORYTHREADTHREADID_PARAMETERNAME, systemDataRow[FIELD_INVENTORYTHREADTHREADID]);
                        sqlparams[INVENTORYTHREADBRANDID_INDEX] = sqlparam;
                        sqlparam = new OleDbParameter(INVENTORYTHREADAMOUNT_PARAMETERNAME, systemDataRow[FIELD_INVENTORYTHREADAMOUNT]);
                        sqlparams[INVENTORYTHREADTHREADID_INDEX] = sqlparam;
                        sqlparam = new OleDbParameter(INVENTORYTHREADLOCATION_PARAMETERNAME, comfn.FormatStringForSave(systemDataRow[FIELD_INVENTORYTHREADLOCATION].ToString()));
                        sqlparams[INVENTORYTHREADAMOUNT_INDEX] = sqlparam;
                        sqlparam = new OleDbParameter(INVENTORYTHREADNOTES_PARAMETERNAME, comfn.FormatStringForSave(systemDataRow[FIELD_INVENTORYTHREADNOTES].ToString()));
                        sqlparams[INVENTORYTHREADLOCATION_INDEX] = sqlparam;

                        // A false result sets saveFailed, which Save checks once this row is done.
                        bool response = dao.ExecuteSproc(SP_UPDATE, sqlparams, dao.UserConnectionString);
                        if (response == false) { saveFailed = true; }
                    }                    
                }
            }

            dao = null;
            comfn = null;
            return userDataTable;
        }
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            // Delete doesn't change userDataTable
            string currentChangeCodeText = System.Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            // A row in the Deleted state cannot be read by its current values and throws on
            // access, so its id is read from its original values instead.
            if (systemDataRow.RowState != DataRowState.Deleted || systemDataRow.HasVersion(DataRowVersion.Original))
            {
                // Update sends rows here that are flagged deleted but still Modified, so their id
                // is read from the default version, while a truly Deleted row uses its original
                // values.
                int id = Convert.ToInt32(systemDataRow[FIELD_INVENTORYTHREADID, systemDataRow.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default].ToString());
                easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

                // Nothing is called when the id is not stored, so deleting a missing record leaves
                // saveFailed clear.
                bool exists = Exists(id);
                if (exists)
                {
                    OleDbParameter[] sqlparams = new OleDbParameter[1];
                    OleDbParameter sqlparam = new OleDbParameter(INVENTORYTHREADID_PARAMETERNAME, id);
                    sqlparams[INVENTORYTHREADID_INDEX] = sqlparam;

                    bool response = dao.ExecuteSproc(SP_DELETE, sqlparams, dao.UserConnectionString);
                    if (response == false) { saveFailed = true; }
                }
                dao = null;
            }
            return userDataTable;
        }
        public bool DeleteByInventory(int inventoryID)
        {
            // Deletes every thread row for one inventory id with a single procedure call. The
            // result comes straight from the procedure and saveFailed is not touched.
            bool success = false;
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
            // A prior query decides whether any call is needed; with no matching rows the result
            // is true and no delete procedure runs.
            DataRow[] drows = FindByInventory(inventoryID);
            if (drows.Length == 0)
            {
                success = true;
            }
            else
            {
                OleDbParameter[] sqlparams = new OleDbParameter[1];
                // The inventory id takes slot 0, the only slot in this one-element array.
                OleDbParameter sqlparam = new OleDbParameter(INVENTORYTHREADINVENTORYID_PARAMETERNAME, inventoryID);
                sqlparams[INVENTORYTHREADID_INDEX] = sqlparam;
                
                success = dao.ExecuteSproc(SP_DELETE_BYINVENTORY, sqlparams, dao.UserConnectionString);
            }
            dao = null;
            return success;
        }

        #endregion
        #region Find Functions
        public DataRow[] Find(int id)
        {
            // Queries the database for one id and then filters the result again in memory,
            // returning an array that is empty when the id is not stored.
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] sqlparams = new OleDbParameter[1];
            OleDbParameter sqlparam = new OleDbParameter(INVENTORYTHREADID_PARAMETERNAME, id);
            sqlparams[INVENTORYTHREADID_INDEX] = sqlparam;

            DataTable userDataTable = dao.GetUserDataTable(SP_SELECT, sqlparams, TABLE_NAME);
            DataRow[] returnvalue = userDataTable.Select(FIELD_INVENTORYTHREADID + " = " + id);

            dao = null;
            userDataTable = null;
            return returnvalue;
        }
        public DataRow Find(DataTable userDataTable, int id)
        {
            // Searches only the given in-memory table and never queries the database. It returns
            // the first row with that id, or null when there is none.
            DataRow drow = null;
            DataRow[] drows = userDataTable.Select(FIELD_INVENTORYTHREADID + " = " + id);
            if (drows != null)
            {
                if (drows.Length > 0)
                {
                    drow = drows[0];
                }
            }
            return drow;
        }
        public DataRow[] FindByInventory(int inventoryid)
        {
            // Queries the database for one inventory id and keeps the rows whose inventory column
            // equals it; the array may be empty.
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] sqlparams = new OleDbParameter[1];
            OleDbParameter sqlparam = new OleDbParameter(INVENTORYTHREADINVENTORYID_PARAMETERNAME, inventoryid);
            sqlparams[INVENTORYTHREADID_INDEX] = sqlparam;

            DataTable userDataTable = dao.GetUserDataTable(SP_SELECT_BYINVENTORY, sqlparams, TABLE_NAME);
            DataRow[] returnvalue = userDataTable.Select(FIELD_INVENTORYTHREADINVENTORYID + " = " + inventoryid);

            dao = null;
            userDataTable = null;
            return returnvalue;
        }
        #endregion
        #region Exists Functions
        public bool Exists(int id)
        {
            // Each call is a database round trip through Find, and Create, Update and Delete each
            // call it, so every row written costs at least one extra query.
            bool exists = false;
            DataRow[] drows = Find(id);
            if (drows.Length > 0)
            {
                exists = true;
            }
            return exists;
        }
        #endregion
        #region IsChanged Functions
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            // Stays false when either row is null.
            bool changed = false;
            if (userDataRow != null && systemDataRow != null)
            {
                // Values are compared by their ToString text. An int 5 and a string "5" therefore
                // match, and DBNull matches an empty string, so changing a null to an empty value
                // is not seen as a change. Both rows must hold all eight columns, or the indexer
                // throws.
                if (userDataRow[FIELD_INVENTORYTHREADID].ToString() != systemDataRow[FIELD_INVENTORYTHREADID].ToString() ||
                    userDataRow[FIELD_INVENTORYTHREADROWNUMBER].ToString() != systemDataRow[FIELD_INVENTORYTHREADROWNUMBER].ToString() ||
                    userDataRow[FIELD_INVENTORYTHREADINVENTORYID].ToString() != systemDataRow[FIELD_INVENTORYTHREADINVENTORYID].ToString() ||
                    userDataRow[FIELD_INVENTORYTHREADBRANDID].ToString() != systemDataRow[FIELD_INVENTORYTHREADBRANDID].ToString() ||
                    userDataRow[FIELD_INVENTORYTHREADTHREADID].ToString() != systemDataRow[FIELD_INVENTORYTHREADTHREADID].ToString() ||
                    userDataRow[FIELD_INVENTORYTHREADAMOUNT].ToString() != systemDataRow[FIELD_INVENTORYTHREADAMOUNT].ToString() ||
                    userDataRow[FIELD_INVENTORYTHREADLOCATION].ToString() != systemDataRow[FIELD_INVENTORYTHREADLOCATION].ToString() ||
                    userDataRow[FIELD_INVENTORYTHREADNOTES].ToString() != systemDataRow[FIELD_INVENTORYTHREADNOTES].ToString() )
                { changed = true; }
            }
            return changed;
        }
        #endregion
        #region Utility Functions
        public int GetNextID()
        {
            // The handler receives the previous nextID, the max-id procedure and the key column.
            // Its result is stored back into nextID so the next call starts from it.
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

            nextID = dao.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_INVENTORYTHREADID);

            dao = null;
            return nextID;
        }
        public int GetNextID(int nextid)
        {
            // Seeds nextID with the caller's value, then runs the parameterless overload, which
            // passes that value to the handler as its starting point.
            nextID = nextid;
            nextID = GetNextID();
            return nextID;
        }
        #endregion
    }
}
