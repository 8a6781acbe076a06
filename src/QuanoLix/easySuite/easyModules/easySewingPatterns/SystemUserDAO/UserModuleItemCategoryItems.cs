/*
 * Reads the user database's links between sewing patterns and category items, merges them into a
 * system DataTable, and writes that table's pending row changes back to the user database. Every
 * method creates its own easySewingPatternsSystemUserDAO_Handler, which runs the stored procedures
 * named below and does the merge. The class keeps no state between calls except the last id
 * GetNextID returned. The load methods differ only in which user rows they pass on: all of them,
 * one id, or the rows of a module or item plus any row whose id the system table already holds.
 * Saving walks the row states, picks a change code, asks Exists whether to update or insert, and
 * builds one fixed parameter array from which Create and Update take what their procedures expect.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The user's links between the module's items (sewing patterns) and category items: merges them into
    /// the system tables and writes added, changed and deleted links back to the user database.
    /// </summary>
    public class UserModuleItemCategoryItems
    {
        /// <summary>
        /// The same names serve the procedure results, the system DataTable's columns and the
        /// Select filters, so they must match in both places.
        /// </summary>
        public readonly string TABLE_NAME = "MODULEITEMCATEGORYITEM";
        public readonly string FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEID = "MODULEITEMCATEGORYITEMMODULEID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMID = "MODULEITEMCATEGORYITEMMODULEITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMLASTUPDATED = "MODULEITEMCATEGORYITEMLASTUPDATED";
        public readonly string FIELD_MODULEITEMCATEGORYITEMISDELETED = "MODULEITEMCATEGORYITEMISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// The select procedures read the user database; the insert and update procedures write to
        /// it through the handler's UserConnectionString.
        /// </summary>
        public readonly string SP_SELECT = "MODULEITEMCATEGORYITEM_SELECT";
        public readonly string SP_SELECT_ALL = "MODULEITEMCATEGORYITEM_SELECT_ALL";
        public readonly string SP_SELECT_MAXID = "MODULEITEMCATEGORYITEM_SELECT_MAXID";
        public readonly string SP_INSERT = "MODULEITEMCATEGORYITEM_INSERT";
        public readonly string SP_UPDATE = "MODULEITEMCATEGORYITEM_UPDATE";

        /// <summary>
        /// Positions in the insert parameter array, in the order the insert procedure takes them.
        /// The update procedure takes the same values with the id moved to the end.
        /// </summary>
        public readonly int MODULEITEMCATEGORYITEMID_INDEX = 0;
        public readonly int MODULEITEMCATEGORYITEMMODULEID_INDEX = 1;
        public readonly int MODULEITEMCATEGORYITEMMODULEITEMID_INDEX = 2;
        public readonly int MODULEITEMCATEGORYITEMCATEGORYITEMID_INDEX = 3;
        public readonly int MODULEITEMCATEGORYITEMLASTUPDATED_INDEX = 4;
        public readonly int MODULEITEMCATEGORYITEMISDELETED_INDEX = 5;
        public readonly int CHANGECODE_INDEX = 6;

        /// <summary>
        /// OleDb binds procedure parameters by position rather than by name, so what decides the
        /// binding is the order of each array built below.
        /// </summary>
        public readonly string MODULEITEMCATEGORYITEMID_PARAMETERNAME = "@ModuleItemCategoryItemID";
        public readonly string MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME = "@ModuleItemCategoryItemModuleID";
        public readonly string MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME = "@ModuleItemCategoryItemModuleItemID";
        public readonly string MODULEITEMCATEGORYITEMCATEGORYITEMID_PARAMETERNAME = "@ModuleItemCategoryItemCategoryItemID";
        public readonly string MODULEITEMCATEGORYITEMLASTUPDATED_PARAMETERNAME = "@ModuleItemCategoryItemLastUpdated";
        public readonly string MODULEITEMCATEGORYITEMISDELETED_PARAMETERNAME = "@ModuleItemCategoryItemIsDeleted";
        public readonly string CHANGECODE_PARAMETERNAME = "@ModuleItemCategoryItemChangeCode";

        /// <summary>
        /// Holds the last value GetNextID returned; each call overwrites it.
        /// </summary>
        private int nextID = 0;

        public UserModuleItemCategoryItems()
        {
        }

        #region Load

        /// <summary>
        /// Merges all of the user's rows into the system table.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // When the user table comes back null or the system table lacks the id column, the
            // system table is returned as passed in, so callers can always use the return value.
            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MODULEITEMCATEGORYITEMID, FIELD_MODULEITEMCATEGORYITEMISDELETED);
            }

            handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Merges the user's row with this id into the system table.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            // The single parameter goes in slot MODULEITEMCATEGORYITEMID_INDEX, which fits the
            // one-slot array only because that index is 0.
            parameters[MODULEITEMCATEGORYITEMID_INDEX] = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MODULEITEMCATEGORYITEMID, FIELD_MODULEITEMCATEGORYITEMISDELETED, id);
            }

            handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Merges the user's rows that match: those whose id is already in the system table (the
        /// user's changes to shipped rows) and those the match accepts (the user's own rows).
        /// </summary>
        private DataTable LoadMatching(DataTable systemDataTable, string fieldName, System.Collections.Generic.List<int> values)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMID))
            {
                // Clone copies the user table's columns but no rows, so the rows imported below
                // keep the user table's schema.
                DataTable matchingDataTable = userDataTable.Clone();
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    int id = 0;
                    int value = 0;
                    // TryParse leaves 0 when the cell text is not a whole number, so such a row is
                    // tested as id 0 and value 0 and matches if values holds 0 or the system table
                    // has id 0.
                    int.TryParse(userDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString(), out id);
                    int.TryParse(userDataRow[fieldName].ToString(), out value);
                    // Converting the system id column to Int32 makes the comparison numeric.
                    // Select runs once per user row, so the cost grows with user rows times system
                    // rows. Example: LoadByModule(table, 3) keeps a user row with id 120 and
                    // module 7 when the system table has id 120, and a row with id 5012 and module
                    // 3 although the system table lacks it.
                    bool isShipped = systemDataTable.Select("Convert(" + FIELD_MODULEITEMCATEGORYITEMID + ", 'System.Int32') = " + id).Length > 0;
                    if (isShipped || values.Contains(value))
                    {
                        matchingDataTable.ImportRow(userDataRow);
                    }
                }
                // Only the matching rows reach the handler; user rows of other modules that the
                // system table does not hold stay out of the result.
                systemDataTable = handler.LoadUserData(systemDataTable, matchingDataTable, FIELD_MODULEITEMCATEGORYITEMID, FIELD_MODULEITEMCATEGORYITEMISDELETED);
            }

            handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Merges the user's links of the module and the user's changes to the links in the table.
        /// </summary>
        public DataTable LoadByModule(DataTable systemDataTable, int moduleID)
        {
            // LoadMatching takes a list so that one pass could accept several values; here it
            // holds the module id alone.
            System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
            values.Add(moduleID);
            return LoadMatching(systemDataTable, FIELD_MODULEITEMCATEGORYITEMMODULEID, values);
        }

        /// <summary>
        /// Merges the user's links of one item of the module and the user's changes to the links in
        /// the table.
        /// </summary>
        public DataTable LoadByModuleItem(DataTable systemDataTable, int moduleID, int moduleItemID)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMID))
            {
                DataTable matchingDataTable = userDataTable.Clone();
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    // Unlike LoadMatching, the id cell's text goes into the filter as it stands,
                    // without parsing.
                    bool isShipped = systemDataTable.Select("Convert(" + FIELD_MODULEITEMCATEGORYITEMID + ", 'System.Int32') = " + userDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString()).Length > 0;
                    // Module and item are matched by comparing cell text with the ints' text, so
                    // both must render the same digits: cells 3 and 41 match moduleID 3 and
                    // moduleItemID 41, while item 41 of module 5 does not.
                    bool isItems = (userDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEID].ToString() == moduleID.ToString())
                        && (userDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString() == moduleItemID.ToString());
                    if (isShipped || isItems)
                    {
                        matchingDataTable.ImportRow(userDataRow);
                    }
                }
                systemDataTable = handler.LoadUserData(systemDataTable, matchingDataTable, FIELD_MODULEITEMCATEGORYITEMID, FIELD_MODULEITEMCATEGORYITEMISDELETED);
            }

            handler = null;
            return systemDataTable;
        }

        #endregion

        #region Save

        /// <summary>
        /// Writes every row that is not Unchanged to the user database, then accepts the changes.
        /// Returns false when a write fails; a null table counts as saved.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            // Starts true, so a null table or one with only Unchanged rows reports success; one
            // failed write turns it false, but the loop still writes the remaining rows.
            bool success = true;

            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    // Rows removed with Delete are still enumerated here in the Deleted state and
                    // reach SaveData. An Added row that is deleted leaves the table at once and
                    // never reaches the save.
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        if (!SaveData(systemDataRow))
                        {
                            success = false;
                        }
                    }
                }
                // AcceptChanges runs whatever the writes returned, so afterwards no row is marked
                // pending and false is the only trace of a failed write. Rows that SaveData
                // restored and flagged stay in the table as Unchanged rows.
                systemDataTable.AcceptChanges();
            }

            return success;
        }

        /// <summary>
        /// Added rows are written with the ADD change code, changed rows with CHANGE and rows
        /// flagged deleted (or removed from the table) with DELETE. A row the user database
        /// already holds is updated, any other row is inserted.
        /// </summary>
        private bool SaveData(DataRow systemDataRow)
        {
            bool success = false;
            // CHANGE is the default, so a Modified row, the one pending state the switch does not
            // name, is written as a change.
            easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.CHANGE;

            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    // A link added and deleted again before the save (its pattern's Add undone) is
                    // not stored: the next pattern to take the pattern's id would take it over.
                    if (new CommonConvertFunctions().ConvertStringToBoolean(systemDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString()))
                    {
                        return true;
                    }
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD;
                    break;
                case DataRowState.Deleted:
                    // A removed row can no longer be read; it is put back and flagged instead.
                    systemDataRow.RejectChanges();
                    // RejectChanges restores the original values and the Unchanged state; setting
                    // the flag then makes the row Modified, so its values can be read for the
                    // parameters.
                    systemDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED] = true;
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
                    break;
            }

            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
            // The flag overrides the state: a Modified row whose deleted flag was set is written
            // with DELETE rather than CHANGE.
            if (commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString()))
            {
                changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
            }
            commonConvertFunctions = null;

            // Convert.ToInt32 throws on id text that is not a whole number, and neither this
            // method nor Save catches it.
            int id = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString());
            // Exists costs one select per saved row. A row from the system data that the user
            // database does not hold yet is inserted under its system id instead of being updated.
            if (Exists(id))
            {
                success = Update(systemDataRow, changeCode);
            }
            else
            {
                success = Create(systemDataRow, changeCode);
            }

            return success;
        }

        /// <summary>
        /// Builds all seven values in index order; Create and Update pick their subsets by index,
        /// so these slots and the index fields must stay in step.
        /// </summary>
        private OleDbParameter[] GetParameters(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

            OleDbParameter[] parameters = new OleDbParameter[7];
            int moduleitemcategoryitemid = 0;
            // An id cell whose text the handler's isNumber rejects is sent as 0; the module, item
            // and category ids below fall back the same way.
            if (handler.isNumber(systemDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString()))
            {
                moduleitemcategoryitemid = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString());
            }
            parameters[MODULEITEMCATEGORYITEMID_INDEX] = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, moduleitemcategoryitemid);
            parameters[MODULEITEMCATEGORYITEMID_INDEX].OleDbType = OleDbType.Integer;
            int moduleitemcategoryitemmoduleid = 0;
            if (handler.isNumber(systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEID].ToString()))
            {
                moduleitemcategoryitemmoduleid = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEID].ToString());
            }
            parameters[MODULEITEMCATEGORYITEMMODULEID_INDEX] = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, moduleitemcategoryitemmoduleid);
            parameters[MODULEITEMCATEGORYITEMMODULEID_INDEX].OleDbType = OleDbType.Integer;
            int moduleitemcategoryitemmoduleitemid = 0;
            if (handler.isNumber(systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString()))
            {
                moduleitemcategoryitemmoduleitemid = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString());
            }
            parameters[MODULEITEMCATEGORYITEMMODULEITEMID_INDEX] = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME, moduleitemcategoryitemmoduleitemid);
            parameters[MODULEITEMCATEGORYITEMMODULEITEMID_INDEX].OleDbType = OleDbType.Integer;
            int moduleitemcategoryitemcategoryitemid = 0;
            if (handler.isNumber(systemDataRow[FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString()))
            {
                moduleitemcategoryitemcategoryitemid = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
            }
            parameters[MODULEITEMCATEGORYITEMCATEGORYITEMID_INDEX] = new OleDbParameter(MODULEITEMCATEGORYITEMCATEGORYITEMID_PARAMETERNAME, moduleitemcategoryitemcategoryitemid);
            parameters[MODULEITEMCATEGORYITEMCATEGORYITEMID_INDEX].OleDbType = OleDbType.Integer;
            // LastUpdated falls back to the current time when the cell is DBNull or holds anything
            // other than a DateTime.
            DateTime moduleitemcategoryitemlastupdated = DateTime.Now;
            if (systemDataRow[FIELD_MODULEITEMCATEGORYITEMLASTUPDATED] != DBNull.Value && systemDataRow[FIELD_MODULEITEMCATEGORYITEMLASTUPDATED] is DateTime)
            {
                moduleitemcategoryitemlastupdated = (DateTime)systemDataRow[FIELD_MODULEITEMCATEGORYITEMLASTUPDATED];
            }
            parameters[MODULEITEMCATEGORYITEMLASTUPDATED_INDEX] = new OleDbParameter(MODULEITEMCATEGORYITEMLASTUPDATED_PARAMETERNAME, moduleitemcategoryitemlastupdated);
            // The flag's text goes through ConvertStringToBoolean and then the handler's
            // ConvertBooleanToInt, so the procedure gets a number, not a boolean.
            parameters[MODULEITEMCATEGORYITEMISDELETED_INDEX] = new OleDbParameter(MODULEITEMCATEGORYITEMISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString())));
            // The enum name in upper case, e.g. ChangeCode.DELETE gives DELETE.
            parameters[CHANGECODE_INDEX] = new OleDbParameter(CHANGECODE_PARAMETERNAME, changeCode.ToString().ToUpper());

            handler = null;
            commonFormatFunctions = null;
            commonConvertFunctions = null;
            return parameters;
        }

        /// <summary>
        /// The insert procedure takes moduleitemcategoryitemid, moduleitemcategoryitemmoduleid, moduleitemcategoryitemmoduleitemid, moduleitemcategoryitemcategoryitemid, moduleitemcategoryitemisdeleted.
        /// </summary>
        private bool Create(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            // The values in the positional order the insert procedure binds them, with the id
            // first.
            OleDbParameter[] parameters = new OleDbParameter[] { all[MODULEITEMCATEGORYITEMID_INDEX], all[MODULEITEMCATEGORYITEMMODULEID_INDEX], all[MODULEITEMCATEGORYITEMMODULEITEMID_INDEX], all[MODULEITEMCATEGORYITEMCATEGORYITEMID_INDEX], all[MODULEITEMCATEGORYITEMISDELETED_INDEX] };
            bool success = handler.ExecuteSproc(SP_INSERT, parameters, handler.UserConnectionString);
            handler = null;
            return success;
        }


        /// <summary>
        /// The update procedure takes moduleitemcategoryitemmoduleid, moduleitemcategoryitemmoduleitemid, moduleitemcategoryitemcategoryitemid, moduleitemcategoryitemisdeleted, moduleitemcategoryitemid.
        /// </summary>
        private bool Update(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            // The four values it writes come first and the id last, in the order the update
            // procedure binds them.
            OleDbParameter[] parameters = new OleDbParameter[] { all[MODULEITEMCATEGORYITEMMODULEID_INDEX], all[MODULEITEMCATEGORYITEMMODULEITEMID_INDEX], all[MODULEITEMCATEGORYITEMCATEGORYITEMID_INDEX], all[MODULEITEMCATEGORYITEMISDELETED_INDEX], all[MODULEITEMCATEGORYITEMID_INDEX] };

            // The procedure's success is returned unchanged and feeds Save's overall result.
            bool success = handler.ExecuteSproc(SP_UPDATE, parameters, handler.UserConnectionString);
            handler = null;
            return success;
        }

        #endregion

        #region Find

        /// <summary>
        /// Whether the user database holds a row with this id.
        /// </summary>
        public bool Exists(int id)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[MODULEITEMCATEGORYITEMID_INDEX] = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            // A failed read (null) counts as not existing, so SaveData then inserts the row.
            bool exists = (userDataTable != null) && (userDataTable.Rows.Count > 0);

            handler = null;
            return exists;
        }

        #endregion

        #region NextID

        /// <summary>
        /// The next free id: above nextid and above the highest id in the user database.
        /// </summary>
        public int GetNextID(int nextid)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            // The handler reads the highest user id through the max-id procedure and returns a
            // value above both it and nextid; e.g. nextid 100 with user maximum 250 gives a value
            // above 250.
            nextID = handler.GetNextID(nextid, SP_SELECT_MAXID, TABLE_NAME, FIELD_MODULEITEMCATEGORYITEMID);
            handler = null;
            return nextID;
        }

        #endregion
    }
}
