/*
 * Keeps one in-memory table of links between a module's items and category items, and edits it
 * before it is saved. Each Load runs a system stored procedure, hands the result to
 * UserModuleItemCategoryItems to merge in the user's rows, then makes the merged table the working
 * table with its changes accepted. Find, Add, Change, Remove and Unremove all work on
 * currentDataTable, and fill it first when it is null or has neither columns nor rows. Removing
 * only flips the deleted flag. Save passes the whole table to UserModuleItemCategoryItems, and new
 * ids come from a counter shared by every instance.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The links between a module's items (the sewing patterns) and category items. The shipped
    /// links come from the system database and the user's links are merged over them
    /// (UserModuleItemCategoryItems). Works on one in-memory table, currentDataTable, which every
    /// Load and every overload that takes a DataTable replaces.
    /// </summary>
    public class ModuleItemCategoryItems
    {
        // variables
        public DataTable currentDataTable;

        // table names
        public readonly string TABLE_NAME = "MODULEITEMCATEGORYITEM";
        public readonly string PLURAL_TABLE_NAME = "MODULEITEMCATEGORYITEMS";
        public readonly string FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEID = "MODULEITEMCATEGORYITEMMODULEID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMID = "MODULEITEMCATEGORYITEMMODULEITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMLASTUPDATED = "MODULEITEMCATEGORYITEMLASTUPDATED";
        public readonly string FIELD_MODULEITEMCATEGORYITEMISDELETED = "MODULEITEMCATEGORYITEMISDELETED";
        public readonly string FIELD_MODULEITEMCATEGORYITEMCHANGECODE = "CHANGECODE";

        // sp's
        public readonly string SP_SELECT_ALL = "MODULEITEMCATEGORYITEM_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "MODULEITEMCATEGORYITEM_SELECT_BYMODULE";
        public readonly string SP_SELECT_BYMODULEITEM = "MODULEITEMCATEGORYITEM_SELECT_BYMODULEITEM";

        // field indices
        public readonly int MODULEITEMCATEGORYITEMMODULEID_INDEX = 0;
        public readonly int MODULEITEMCATEGORYITEMMODULEITEMID_INDEX = 1;

        // parameter names
        public readonly string MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME = "@ModuleItemCategoryItemModuleID";
        public readonly string MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME = "@ModuleItemCategoryItemModuleItemID";

        /// <summary>
        /// Static, so one counter serves every instance in the process, and the value it reached
        /// carries over from call to call and from one instance to the next.
        /// </summary>
        private static int nextID = 0;

        public ModuleItemCategoryItems()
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

            // When the system query yields null there is nothing to merge, so currentDataTable
            // keeps its old value and null is returned.
            if (queryTable != null)
            {
                UserModuleItemCategoryItems userTable = new UserModuleItemCategoryItems();
                // The table the user merge returns replaces the system one, so the working table
                // holds the user's rows as well.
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
            parameterArray[MODULEITEMCATEGORYITEMMODULEID_INDEX] = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, moduleID);
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYMODULE, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserModuleItemCategoryItems userTable = new UserModuleItemCategoryItems();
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
            parameterArray[MODULEITEMCATEGORYITEMMODULEID_INDEX] = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, moduleID);
            // Both ids are sent, module id first, and both are also passed on to the user merge
            // below.
            parameterArray[MODULEITEMCATEGORYITEMMODULEITEMID_INDEX] = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME, moduleItemID);
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYMODULEITEM, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserModuleItemCategoryItems userTable = new UserModuleItemCategoryItems();
                queryTable = userTable.LoadByModuleItem(queryTable, moduleID, moduleItemID);
                SetCurrentDataTable(queryTable);
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// Renames the table to TABLE_NAME whatever name the query gave it, makes it the working
        /// table and accepts its changes. The merged rows then count as unchanged, and only edits
        /// made after the load show up as added or modified.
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
        /// Writes whatever the working table holds through UserModuleItemCategoryItems and returns
        /// its result. Add, Change, Remove and Unremove only change memory, so their work is kept
        /// only once this runs.
        /// </summary>
        public bool Save()
        {
            bool success = false;
            UserModuleItemCategoryItems userTable = new UserModuleItemCategoryItems();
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
        /// Only a null table, or one with neither columns nor rows, is refilled, and then with
        /// every link. A loaded table with columns but no rows is kept as it is, so an empty result
        /// is not queried again.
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
        /// The given table replaces the working table before the search; a null one makes the
        /// search load every link.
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

            // A table without the id column returns null rather than letting Select fail on an
            // unknown column.
            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMID))
            {
                // Convert to Int32 lets the match work whether the column holds numbers or text.
                // Only the first matching row is returned, deleted or not.
                DataRow[] datarows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMCATEGORYITEMID + ", 'System.Int32') = " + id);
                if (datarows.Length > 0)
                {
                    datarow = datarows[0];
                }
            }

            return (datarow);
        }

        public DataRow Find(DataTable dataTable, int moduleItemID, int categoryItemID)
        {
            currentDataTable = dataTable;
            return (Find(moduleItemID, categoryItemID));
        }

        /// <summary>
        /// The first link of the item to the category item, or null.
        /// </summary>
        public DataRow Find(int moduleItemID, int categoryItemID)
        {
            DataRow datarow = null;
            LoadIfEmpty();

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMMODULEITEMID))
            {
                // Matches on item and category item only: the module id and the deleted flag are
                // not checked. The row may therefore be a removed link, or a link of another
                // module whose item has the same id.
                DataRow[] datarows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + ", 'System.Int32') = " + moduleItemID +
                    " and Convert(" + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + ", 'System.Int32') = " + categoryItemID);
                if (datarows.Length > 0)
                {
                    datarow = datarows[0];
                }
            }

            return (datarow);
        }

        /// <summary>
        /// The live link of the module's item to the category item, else the first one, or null (a
        /// link added again on View SewingPatterns By Category stands beside the one taken out).
        /// </summary>
        public DataRow Find(int moduleID, int moduleItemID, int categoryItemID)
        {
            DataRow datarow = null;
            LoadIfEmpty();

            // The check is on the module-id column, so a table without it gives null.
            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMMODULEID))
            {
                DataRow[] datarows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMCATEGORYITEMMODULEID + ", 'System.Int32') = " + moduleID +
                    " and Convert(" + FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + ", 'System.Int32') = " + moduleItemID +
                    " and Convert(" + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + ", 'System.Int32') = " + categoryItemID);
                // The first row is kept until a later row is live while the kept one is deleted,
                // and a live row, once kept, is never replaced. Example: rows in order 5 deleted,
                // 8 live, 9 live give 8; rows 5 deleted, 7 deleted give 5.
                foreach (DataRow row in datarows)
                {
                    // The flag is read through its text, so it must hold a bool or the text True
                    // or False.
                    if ((datarow == null) || (Convert.ToBoolean(datarow[FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString()) && !Convert.ToBoolean(row[FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString())))
                    {
                        datarow = row;
                    }
                }
            }

            return (datarow);
        }

        #endregion

        #region Add, Change, Remove

        public bool Add(DataTable dataTable, int categoryItemID, int moduleID, int moduleItemID)
        {
            currentDataTable = dataTable;
            return (Add(categoryItemID, moduleID, moduleItemID));
        }

        /// <summary>
        /// Links the module's item to the category item in memory; nothing is written until Save.
        /// </summary>
        public bool Add(int categoryItemID, int moduleID, int moduleItemID)
        {
            bool success = false;

            // Unlike the Find methods, an empty table is filled with this item's links only, not
            // with every link.
            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = LoadByModuleItem(moduleID, moduleItemID);
            }

            // The row takes the table's columns, so every field set below must exist in it;
            // assigning to a missing column throws.
            DataRow newRow = currentDataTable.NewRow();
            // No existing link is looked for. Adding a link that was removed puts a second row
            // beside it, the case the three-id Find settles by preferring the live row.
            newRow[FIELD_MODULEITEMCATEGORYITEMID] = GetNextID();
            newRow[FIELD_MODULEITEMCATEGORYITEMMODULEID] = moduleID;
            newRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID] = moduleItemID;
            newRow[FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID] = categoryItemID;
            newRow[FIELD_MODULEITEMCATEGORYITEMLASTUPDATED] = DateTime.Now;
            newRow[FIELD_MODULEITEMCATEGORYITEMISDELETED] = false;

            // Rows.Add can throw, for example when the new row breaks a constraint of the table;
            // the row is then left out and the call returns false.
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

        public bool Change(DataTable dataTable, int id, int categoryItemID, int moduleID, int moduleItemID)
        {
            currentDataTable = dataTable;
            return (Change(id, categoryItemID, moduleID, moduleItemID));
        }

        /// <summary>
        /// Sets the link's fields; an id that is not in the table adds a new link instead.
        /// </summary>
        public bool Change(int id, int categoryItemID, int moduleID, int moduleItemID)
        {
            bool success = false;
            // Find may first load every link when the working table is empty.
            DataRow datarow = Find(id);

            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                // Each field is set only if the one before worked, so a failure leaves the earlier
                // fields changed and the later ones as they were. LastUpdated is stamped only when
                // all three ids were set.
                success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, categoryItemID);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MODULEITEMCATEGORYITEMMODULEID, moduleID);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MODULEITEMCATEGORYITEMMODULEITEMID, moduleItemID);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MODULEITEMCATEGORYITEMLASTUPDATED, DateTime.Now);
                dbFunctions = null;
            }
            else
            {
                // The new link takes an id from GetNextID, not the id asked for, so the given id
                // need not exist afterwards.
                success = Add(categoryItemID, moduleID, moduleItemID);
            }

            return (success);
        }

        public bool Remove(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            // An unknown id gives a null row, which SetIsDeleted turns into false without changing
            // anything.
            return (SetIsDeleted(Find(id), true));
        }

        /// <summary>
        /// Soft-deletes the link of the module's item to the category item.
        /// </summary>
        public bool Remove(DataTable dataTable, int moduleID, int moduleItemID, int categoryItemID)
        {
            currentDataTable = dataTable;
            // Only the one row the three-id Find picks is flagged, the live one when there is one;
            // a second live row for the same link stays live.
            return (SetIsDeleted(Find(moduleID, moduleItemID, categoryItemID), true));
        }

        /// <summary>
        /// Restores a soft-deleted link.
        /// </summary>
        public bool Unremove(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return (SetIsDeleted(Find(id), false));
        }

        private bool SetIsDeleted(DataRow datarow, bool isDeleted)
        {
            bool success = false;

            if (datarow != null)
            {
                // LastUpdated is stamped only after the flag was set, so both removing and
                // restoring mark the row as updated.
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MODULEITEMCATEGORYITEMISDELETED, isDeleted);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MODULEITEMCATEGORYITEMLASTUPDATED, DateTime.Now);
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
            // This step only raises the counter, to the working table's highest id: with nextID 4
            // and a highest id of 10 it becomes 10, while with nextID 12 it stays 12.
            nextID = Math.Max(nextID, dbFunctions.GetCurrentHighestID(currentDataTable, FIELD_MODULEITEMCATEGORYITEMID));
            dbFunctions = null;

            UserModuleItemCategoryItems userTable = new UserModuleItemCategoryItems();
            // UserModuleItemCategoryItems.GetNextID turns that value into the id returned. The
            // result is kept in the static counter, so the next call starts from it.
            nextID = userTable.GetNextID(nextID);
            userTable = null;

            return (nextID);
        }
    }
}
