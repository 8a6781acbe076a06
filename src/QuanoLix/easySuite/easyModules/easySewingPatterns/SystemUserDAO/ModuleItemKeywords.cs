/*
 * Keeps one in-memory table of links between a module's items and keywords, and edits it before it
 * is saved. Each Load runs a system stored procedure, hands the result to UserModuleItemKeywords
 * to merge in the user's rows, then makes the merged table the working table with its changes
 * accepted. Find, Add, Change, Remove and Unremove work on currentDataTable, and fill it first
 * when it is null or has neither columns nor rows. Removing flips the deleted flag, and Add
 * revives an existing link's rows instead of adding one. Save passes the table to
 * UserModuleItemKeywords; ids come from a counter shared by every instance.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The links between a module's items (the sewing patterns) and keywords. The shipped
    /// links come from the system database and the user's links are merged over them
    /// (UserModuleItemKeywords). Works on one in-memory table, currentDataTable, which every
    /// Load and every overload that takes a DataTable replaces.
    /// </summary>
    public class ModuleItemKeywords
    {
        // variables
        public DataTable currentDataTable;

        // table names
        public readonly string TABLE_NAME = "MODULEITEMKEYWORD";
        public readonly string PLURAL_TABLE_NAME = "MODULEITEMKEYWORDS";
        public readonly string FIELD_MODULEITEMKEYWORDID = "MODULEITEMKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEID = "MODULEITEMKEYWORDMODULEID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMID = "MODULEITEMKEYWORDMODULEITEMID";
        public readonly string FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDLASTUPDATED = "MODULEITEMKEYWORDLASTUPDATED";
        public readonly string FIELD_MODULEITEMKEYWORDISDELETED = "MODULEITEMKEYWORDISDELETED";
        public readonly string FIELD_MODULEITEMKEYWORDCHANGECODE = "CHANGECODE";

        // sp's
        public readonly string SP_SELECT_ALL = "MODULEITEMKEYWORD_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "MODULEITEMKEYWORD_SELECT_BYMODULE";
        public readonly string SP_SELECT_BYMODULEITEM = "MODULEITEMKEYWORD_SELECT_BYMODULEITEM";

        // field indices
        public readonly int MODULEITEMKEYWORDMODULEID_INDEX = 0;
        /// <summary>
        /// Positions in the OleDb parameter arrays. OleDb passes parameters by position, so the
        /// module id stays in slot 0 and the item id in slot 1.
        /// </summary>
        public readonly int MODULEITEMKEYWORDMODULEITEMID_INDEX = 1;

        // parameter names
        public readonly string MODULEITEMKEYWORDMODULEID_PARAMETERNAME = "@ModuleItemKeywordModuleID";
        public readonly string MODULEITEMKEYWORDMODULEITEMID_PARAMETERNAME = "@ModuleItemKeywordModuleItemID";

        /// <summary>
        /// Static: the value reached carries over between calls and between instances in the same
        /// process.
        /// </summary>
        private static int nextID = 0;

        public ModuleItemKeywords()
        {
        }

        #region Load

        /// <summary>
        /// Loads every link, with the user's links merged in.
        /// </summary>
        public DataTable Load()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // A null system result skips the merge, leaves currentDataTable unchanged and is
            // returned as is.
            if (queryTable != null)
            {
                UserModuleItemKeywords userTable = new UserModuleItemKeywords();
                queryTable = userTable.Load(queryTable);
                SetCurrentDataTable(queryTable);
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// Loads the links of the module's items.
        /// </summary>
        public DataTable LoadByModule(int moduleID)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            parameterArray[MODULEITEMKEYWORDMODULEID_INDEX] = new OleDbParameter(MODULEITEMKEYWORDMODULEID_PARAMETERNAME, moduleID);
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYMODULE, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserModuleItemKeywords userTable = new UserModuleItemKeywords();
                // The user merge receives the module id too, and the table it returns becomes the
                // working table.
                queryTable = userTable.LoadByModule(queryTable, moduleID);
                SetCurrentDataTable(queryTable);
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// Loads the links of one item of the module.
        /// </summary>
        public DataTable LoadByModuleItem(int moduleID, int moduleItemID)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[2];
            parameterArray[MODULEITEMKEYWORDMODULEID_INDEX] = new OleDbParameter(MODULEITEMKEYWORDMODULEID_PARAMETERNAME, moduleID);
            parameterArray[MODULEITEMKEYWORDMODULEITEMID_INDEX] = new OleDbParameter(MODULEITEMKEYWORDMODULEITEMID_PARAMETERNAME, moduleItemID);
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYMODULEITEM, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserModuleItemKeywords userTable = new UserModuleItemKeywords();
                queryTable = userTable.LoadByModuleItem(queryTable, moduleID, moduleItemID);
                SetCurrentDataTable(queryTable);
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// Names the table TABLE_NAME, makes it the working table and accepts its changes. Merged
        /// rows then count as unchanged, and only edits made after the load appear as added or
        /// modified to the save.
        /// </summary>
        private void SetCurrentDataTable(DataTable queryTable)
        {
            queryTable.TableName = TABLE_NAME;
            currentDataTable = queryTable;
            currentDataTable.AcceptChanges();
        }

        #endregion

        #region Save

        /// <summary>
        /// Writes the working table through UserModuleItemKeywords and returns its result; every
        /// edit in this class stays in memory until this runs.
        /// </summary>
        public bool Save()
        {
            bool success = false;
            UserModuleItemKeywords userTable = new UserModuleItemKeywords();
            success = userTable.Save(currentDataTable);
            userTable = null;
            return (success);
        }

        public bool Save(DataTable dataTable)
        {
            currentDataTable = dataTable;
            return (Save());
        }

        #endregion

        #region Find

        /// <summary>
        /// Only null, or a table with neither columns nor rows, is refilled, and then with every
        /// link. A table that has columns but no rows is left as it is.
        /// </summary>
        private void LoadIfEmpty()
        {
            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }
        }

        /// <summary>
        /// Swaps in the given table first; null makes the search load every link.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return (Find(id));
        }

        /// <summary>
        /// The link with this id, or null.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow datarow = null;
            LoadIfEmpty();

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDID))
            {
                // Convert to Int32 matches whether the column holds numbers or text. The first
                // match is returned even if it is flagged deleted, and a table without the id
                // column gives null.
                DataRow[] datarows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMKEYWORDID + ", 'System.Int32') = " + id);
                if (datarows.Length > 0)
                {
                    datarow = datarows[0];
                }
            }

            return (datarow);
        }

        public DataRow Find(DataTable dataTable, int moduleItemID, int keywordID)
        {
            currentDataTable = dataTable;
            return (Find(moduleItemID, keywordID));
        }

        /// <summary>
        /// The first link of the item to the keyword, or null.
        /// </summary>
        public DataRow Find(int moduleItemID, int keywordID)
        {
            DataRow datarow = null;
            LoadIfEmpty();

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDMODULEITEMID))
            {
                // Checks item and keyword only, not module or deleted flag, so a removed link, or
                // one of another module with the same item id, can be returned.
                DataRow[] datarows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMKEYWORDMODULEITEMID + ", 'System.Int32') = " + moduleItemID +
                    " and Convert(" + FIELD_MODULEITEMKEYWORDKEYWORDID + ", 'System.Int32') = " + keywordID);
                if (datarows.Length > 0)
                {
                    datarow = datarows[0];
                }
            }

            return (datarow);
        }

        public DataRow[] Find(DataTable dataTable, int moduleID, int moduleItemID, int keywordID)
        {
            currentDataTable = dataTable;
            return (Find(moduleID, moduleItemID, keywordID));
        }

        /// <summary>
        /// The links of the module's item to the keyword (empty when there is none).
        /// </summary>
        public DataRow[] Find(int moduleID, int moduleItemID, int keywordID)
        {
            // Starts as an empty array, so callers can loop over the result without a null check
            // even when the module-id column is missing.
            DataRow[] datarows = new DataRow[0];
            LoadIfEmpty();

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDMODULEID))
            {
                // All matches are returned, live and deleted alike, so every duplicate row of the
                // link is reached.
                datarows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMKEYWORDMODULEID + ", 'System.Int32') = " + moduleID +
                    " and Convert(" + FIELD_MODULEITEMKEYWORDMODULEITEMID + ", 'System.Int32') = " + moduleItemID +
                    " and Convert(" + FIELD_MODULEITEMKEYWORDKEYWORDID + ", 'System.Int32') = " + keywordID);
            }

            return (datarows);
        }

        #endregion

        #region Add, Change, Remove

        public bool Add(DataTable dataTable, int keywordID, int moduleID, int moduleItemID)
        {
            currentDataTable = dataTable;
            return (Add(keywordID, moduleID, moduleItemID));
        }

        /// <summary>
        /// Links the module's item to the keyword in memory; nothing is written until Save.
        /// </summary>
        public bool Add(int keywordID, int moduleID, int moduleItemID)
        {
            bool success = false;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // An empty table is filled with this item's links only. The lookup below then
                // loads again, with every link, only if this load gave null or a table with
                // neither columns nor rows.
                currentDataTable = LoadByModuleItem(moduleID, moduleItemID);
            }
            // A keyword already linked to the item gets its stored links back instead of a second one.
            DataRow[] foundRows = Find(moduleID, moduleItemID, keywordID);
            if (foundRows.Length > 0)
            {
                // Every matching row is set live and restamped, live ones too, and no new row is
                // added. The result is that of the last row, so an earlier failure is hidden when
                // a later row succeeds.
                foreach (DataRow foundRow in foundRows)
                {
                    success = SetIsDeleted(foundRow, false);
                }
                return (success);
            }

            DataRow newRow = currentDataTable.NewRow();
            // Reached only when the working table has no row linking this item to the keyword, so
            // each new link gets a fresh id from the shared counter.
            newRow[FIELD_MODULEITEMKEYWORDID] = GetNextID();
            newRow[FIELD_MODULEITEMKEYWORDMODULEID] = moduleID;
            newRow[FIELD_MODULEITEMKEYWORDMODULEITEMID] = moduleItemID;
            newRow[FIELD_MODULEITEMKEYWORDKEYWORDID] = keywordID;
            newRow[FIELD_MODULEITEMKEYWORDLASTUPDATED] = DateTime.Now;
            newRow[FIELD_MODULEITEMKEYWORDISDELETED] = false;

            // Rows.Add can throw, for example on a constraint of the table; the row is then left
            // out and false is returned.
            try
            {
                currentDataTable.Rows.Add(newRow);
                success = true;
            }
            catch (System.Exception e)
            {
                string errorMessage = e.Message;
                success = false;
            }

            return (success);
        }

        public bool Change(DataTable dataTable, int id, int keywordID, int moduleID, int moduleItemID)
        {
            currentDataTable = dataTable;
            return (Change(id, keywordID, moduleID, moduleItemID));
        }

        /// <summary>
        /// Sets the link's fields; an id that is not in the table adds a new link instead.
        /// </summary>
        public bool Change(int id, int keywordID, int moduleID, int moduleItemID)
        {
            bool success = false;
            // An empty working table is filled with every link by this Find, not by item.
            DataRow datarow = Find(id);

            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                // Fields are set in turn, each only if the one before worked, so a failure leaves
                // the earlier fields changed and the later ones unchanged. LastUpdated is stamped
                // last.
                success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MODULEITEMKEYWORDKEYWORDID, keywordID);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MODULEITEMKEYWORDMODULEID, moduleID);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MODULEITEMKEYWORDMODULEITEMID, moduleItemID);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MODULEITEMKEYWORDLASTUPDATED, DateTime.Now);
                dbFunctions = null;
            }
            else
            {
                // An unknown id falls through to Add, which revives an existing link of the item
                // to the keyword or else creates one with a new id, never the id given.
                success = Add(keywordID, moduleID, moduleItemID);
            }

            return (success);
        }

        public bool Remove(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            // An unknown id gives a null row and so false, with nothing changed.
            return (SetIsDeleted(Find(id), true));
        }

        /// <summary>
        /// Soft-deletes the links of the module's item to the keyword.
        /// </summary>
        public bool Remove(DataTable dataTable, int moduleID, int moduleItemID, int keywordID)
        {
            currentDataTable = dataTable;
            bool success = false;
            // Every matching row is flagged, so duplicate rows of the link are all removed. The
            // result is the last row's, and false when none match.
            foreach (DataRow datarow in Find(moduleID, moduleItemID, keywordID))
            {
                success = SetIsDeleted(datarow, true);
            }
            return (success);
        }

        /// <summary>
        /// Restores a soft-deleted link.
        /// </summary>
        public bool Unremove(DataTable dataTable, int id)
        {
            // Flags only the row with this id; other rows of the same link keep their state.
            currentDataTable = dataTable;
            return (SetIsDeleted(Find(id), false));
        }

        private bool SetIsDeleted(DataRow datarow, bool isDeleted)
        {
            bool success = false;

            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MODULEITEMKEYWORDISDELETED, isDeleted);
                // LastUpdated is stamped only once the flag was set, so restoring counts as an
                // update as well as removing; a null row gives false.
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MODULEITEMKEYWORDLASTUPDATED, DateTime.Now);
                dbFunctions = null;
            }

            return (success);
        }

        #endregion

        /// <summary>
        /// The next id, above both the working table's highest id and the user database's, and above
        /// every id handed out before, so links not yet saved keep ids of their own.
        /// </summary>
        public int GetNextID()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            // This step only raises the counter, to the working table's highest id: nextID 4 with
            // a highest id of 10 gives 10, and nextID 12 stays 12.
            nextID = Math.Max(nextID, dbFunctions.GetCurrentHighestID(currentDataTable, FIELD_MODULEITEMKEYWORDID));
            dbFunctions = null;

            UserModuleItemKeywords userTable = new UserModuleItemKeywords();
            // UserModuleItemKeywords.GetNextID makes the returned id from that value. It is kept
            // in the static counter, so the next call starts there.
            nextID = userTable.GetNextID(nextID);
            userTable = null;

            return (nextID);
        }
    }
}
