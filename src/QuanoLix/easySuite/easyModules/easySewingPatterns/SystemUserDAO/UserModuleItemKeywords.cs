/*
 * Reads the user database's links between sewing patterns and keywords, merges them into a system
 * DataTable, and writes the table's pending row changes back to the user database. Each method
 * makes its own easySewingPatternsSystemUserDAO_Handler to run the stored procedures and merge the
 * rows; apart from the last id GetNextID returned, nothing is kept between calls. Loading picks
 * the user rows to hand over: all of them, a single id, or a module's or item's rows together with
 * rows whose id the system table already has. Saving decides a change code from each row's state
 * and deleted flag, uses Exists to choose between update and insert, and takes the procedure
 * arguments from one array built in a fixed order.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The user's links between the module's items (sewing patterns) and keywords: merges them into the
    /// system tables and writes added, changed and deleted links back to the user database.
    /// </summary>
    public class UserModuleItemKeywords
    {
        /// <summary>
        /// These names are used both for the procedure results and for the system DataTable's
        /// columns and Select filters, so the two must agree.
        /// </summary>
        public readonly string TABLE_NAME = "MODULEITEMKEYWORD";
        public readonly string FIELD_MODULEITEMKEYWORDID = "MODULEITEMKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEID = "MODULEITEMKEYWORDMODULEID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMID = "MODULEITEMKEYWORDMODULEITEMID";
        public readonly string FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDLASTUPDATED = "MODULEITEMKEYWORDLASTUPDATED";
        public readonly string FIELD_MODULEITEMKEYWORDISDELETED = "MODULEITEMKEYWORDISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// The select procedures read from the user database; the insert and update procedures
        /// write to it through the handler's UserConnectionString.
        /// </summary>
        public readonly string SP_SELECT = "MODULEITEMKEYWORD_SELECT";
        public readonly string SP_SELECT_ALL = "MODULEITEMKEYWORD_SELECT_ALL";
        public readonly string SP_SELECT_MAXID = "MODULEITEMKEYWORD_SELECT_MAXID";
        public readonly string SP_INSERT = "MODULEITEMKEYWORD_INSERT";
        public readonly string SP_UPDATE = "MODULEITEMKEYWORD_UPDATE";

        /// <summary>
        /// Positions in the insert parameter array, in the order the insert procedure takes them.
        /// The update procedure takes the same values with the id moved to the end.
        /// </summary>
        public readonly int MODULEITEMKEYWORDID_INDEX = 0;
        public readonly int MODULEITEMKEYWORDMODULEID_INDEX = 1;
        public readonly int MODULEITEMKEYWORDMODULEITEMID_INDEX = 2;
        public readonly int MODULEITEMKEYWORDKEYWORDID_INDEX = 3;
        public readonly int MODULEITEMKEYWORDLASTUPDATED_INDEX = 4;
        public readonly int MODULEITEMKEYWORDISDELETED_INDEX = 5;
        public readonly int CHANGECODE_INDEX = 6;

        /// <summary>
        /// OleDb binds procedure arguments by position, not name, so the order of the arrays built
        /// below decides what each procedure receives.
        /// </summary>
        public readonly string MODULEITEMKEYWORDID_PARAMETERNAME = "@ModuleItemKeywordID";
        public readonly string MODULEITEMKEYWORDMODULEID_PARAMETERNAME = "@ModuleItemKeywordModuleID";
        public readonly string MODULEITEMKEYWORDMODULEITEMID_PARAMETERNAME = "@ModuleItemKeywordModuleItemID";
        public readonly string MODULEITEMKEYWORDKEYWORDID_PARAMETERNAME = "@ModuleItemKeywordKeywordID";
        public readonly string MODULEITEMKEYWORDLASTUPDATED_PARAMETERNAME = "@ModuleItemKeywordLastUpdated";
        public readonly string MODULEITEMKEYWORDISDELETED_PARAMETERNAME = "@ModuleItemKeywordIsDeleted";
        public readonly string CHANGECODE_PARAMETERNAME = "@ModuleItemKeywordChangeCode";

        /// <summary>
        /// Holds the last value GetNextID returned; each call replaces it.
        /// </summary>
        private int nextID = 0;

        public UserModuleItemKeywords()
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

            // A null user table or a system table without the id column leaves the system table as
            // passed in, and it is still returned.
            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MODULEITEMKEYWORDID, FIELD_MODULEITEMKEYWORDISDELETED);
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
            // One parameter in slot MODULEITEMKEYWORDID_INDEX, which fits the one-slot array
            // because that index is 0.
            parameters[MODULEITEMKEYWORDID_INDEX] = new OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MODULEITEMKEYWORDID, FIELD_MODULEITEMKEYWORDISDELETED, id);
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

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDID))
            {
                // Clone gives an empty table with the user table's columns, so imported rows keep
                // the user schema.
                DataTable matchingDataTable = userDataTable.Clone();
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    int id = 0;
                    int value = 0;
                    // A cell whose text is not a whole number leaves TryParse's 0, so such a row
                    // matches only if values holds 0 or the system table has id 0.
                    int.TryParse(userDataRow[FIELD_MODULEITEMKEYWORDID].ToString(), out id);
                    int.TryParse(userDataRow[fieldName].ToString(), out value);
                    // The Int32 conversion makes the id test numeric. This Select runs once per
                    // user row, so the cost grows with both table sizes. Example: for
                    // LoadByModule(table, 2), a user row with id 300 and module 9 is kept if the
                    // system table holds id 300, and a row with id 7001 and module 2 is kept
                    // either way.
                    bool isShipped = systemDataTable.Select("Convert(" + FIELD_MODULEITEMKEYWORDID + ", 'System.Int32') = " + id).Length > 0;
                    if (isShipped || values.Contains(value))
                    {
                        matchingDataTable.ImportRow(userDataRow);
                    }
                }
                // Only matching rows reach the handler; user rows of other modules whose id the
                // system table lacks stay out.
                systemDataTable = handler.LoadUserData(systemDataTable, matchingDataTable, FIELD_MODULEITEMKEYWORDID, FIELD_MODULEITEMKEYWORDISDELETED);
            }

            handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Merges the user's links of the module and the user's changes to the links in the table.
        /// </summary>
        public DataTable LoadByModule(DataTable systemDataTable, int moduleID)
        {
            // LoadMatching accepts a list of values; a module load needs just the one id.
            System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
            values.Add(moduleID);
            return LoadMatching(systemDataTable, FIELD_MODULEITEMKEYWORDMODULEID, values);
        }

        /// <summary>
        /// Merges the user's links of one item of the module and the user's changes to the links in
        /// the table.
        /// </summary>
        public DataTable LoadByModuleItem(DataTable systemDataTable, int moduleID, int moduleItemID)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDID))
            {
                DataTable matchingDataTable = userDataTable.Clone();
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    // Here the id cell's text goes into the filter directly, without the parsing
                    // LoadMatching does.
                    bool isShipped = systemDataTable.Select("Convert(" + FIELD_MODULEITEMKEYWORDID + ", 'System.Int32') = " + userDataRow[FIELD_MODULEITEMKEYWORDID].ToString()).Length > 0;
                    // Matching is by text: cells 2 and 17 match moduleID 2 and moduleItemID 17,
                    // and both must hold, so item 17 of another module is not taken unless its id
                    // is already in the system table.
                    bool isItems = (userDataRow[FIELD_MODULEITEMKEYWORDMODULEID].ToString() == moduleID.ToString())
                        && (userDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID].ToString() == moduleItemID.ToString());
                    if (isShipped || isItems)
                    {
                        matchingDataTable.ImportRow(userDataRow);
                    }
                }
                systemDataTable = handler.LoadUserData(systemDataTable, matchingDataTable, FIELD_MODULEITEMKEYWORDID, FIELD_MODULEITEMKEYWORDISDELETED);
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
            // True unless some write fails, so a null table or one with no pending rows counts as
            // saved; after a failure the loop still writes the rest.
            bool success = true;

            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    // Deleted rows still appear here and go to SaveData; an Added row that was
                    // deleted has already left the table and is never written.
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        if (!SaveData(systemDataRow))
                        {
                            success = false;
                        }
                    }
                }
                // Runs whatever the writes returned, so no row stays marked pending and false is
                // the only record of a failed write. Rows that SaveData restored and flagged
                // remain in the table as Unchanged.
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
            // CHANGE is kept for a Modified row, the one pending state the switch does not name.
            easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.CHANGE;

            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    // An Added row whose deleted flag is set still reaches the check below, gets
                    // DELETE, and is written like any other row.
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD;
                    break;
                case DataRowState.Deleted:
                    // A removed row can no longer be read; it is put back and flagged instead.
                    systemDataRow.RejectChanges();
                    // RejectChanges brings back the original values and Unchanged state, and
                    // setting the flag makes the row Modified, so its fields can be read for the
                    // parameters.
                    systemDataRow[FIELD_MODULEITEMKEYWORDISDELETED] = true;
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
                    break;
            }

            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
            // The flag beats the row state: a Modified or Added row with the flag set is written
            // with DELETE.
            if (commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MODULEITEMKEYWORDISDELETED].ToString()))
            {
                changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
            }
            commonConvertFunctions = null;

            // Convert.ToInt32 throws when the id text is not a whole number; nothing here or in
            // Save catches it.
            int id = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMKEYWORDID].ToString());
            // One select per saved row decides the path; a row known only to the system data is
            // inserted into the user database under its system id.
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
        /// Builds all seven values in index order; Create and Update take subsets by index, so the
        /// slots here and the index fields must agree.
        /// </summary>
        private OleDbParameter[] GetParameters(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

            OleDbParameter[] parameters = new OleDbParameter[7];
            int moduleitemkeywordid = 0;
            // When the handler's isNumber rejects an id cell's text, 0 is sent; the module, item
            // and keyword ids below do the same.
            if (handler.isNumber(systemDataRow[FIELD_MODULEITEMKEYWORDID].ToString()))
            {
                moduleitemkeywordid = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMKEYWORDID].ToString());
            }
            parameters[MODULEITEMKEYWORDID_INDEX] = new OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, moduleitemkeywordid);
            parameters[MODULEITEMKEYWORDID_INDEX].OleDbType = OleDbType.Integer;
            int moduleitemkeywordmoduleid = 0;
            if (handler.isNumber(systemDataRow[FIELD_MODULEITEMKEYWORDMODULEID].ToString()))
            {
                moduleitemkeywordmoduleid = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMKEYWORDMODULEID].ToString());
            }
            parameters[MODULEITEMKEYWORDMODULEID_INDEX] = new OleDbParameter(MODULEITEMKEYWORDMODULEID_PARAMETERNAME, moduleitemkeywordmoduleid);
            parameters[MODULEITEMKEYWORDMODULEID_INDEX].OleDbType = OleDbType.Integer;
            int moduleitemkeywordmoduleitemid = 0;
            if (handler.isNumber(systemDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID].ToString()))
            {
                moduleitemkeywordmoduleitemid = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID].ToString());
            }
            parameters[MODULEITEMKEYWORDMODULEITEMID_INDEX] = new OleDbParameter(MODULEITEMKEYWORDMODULEITEMID_PARAMETERNAME, moduleitemkeywordmoduleitemid);
            parameters[MODULEITEMKEYWORDMODULEITEMID_INDEX].OleDbType = OleDbType.Integer;
            int moduleitemkeywordkeywordid = 0;
            if (handler.isNumber(systemDataRow[FIELD_MODULEITEMKEYWORDKEYWORDID].ToString()))
            {
                moduleitemkeywordkeywordid = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
            }
            parameters[MODULEITEMKEYWORDKEYWORDID_INDEX] = new OleDbParameter(MODULEITEMKEYWORDKEYWORDID_PARAMETERNAME, moduleitemkeywordkeywordid);
            parameters[MODULEITEMKEYWORDKEYWORDID_INDEX].OleDbType = OleDbType.Integer;
            // The current time is used unless the cell holds a DateTime; DBNull and any other type
            // fall back.
            DateTime moduleitemkeywordlastupdated = DateTime.Now;
            if (systemDataRow[FIELD_MODULEITEMKEYWORDLASTUPDATED] != DBNull.Value && systemDataRow[FIELD_MODULEITEMKEYWORDLASTUPDATED] is DateTime)
            {
                moduleitemkeywordlastupdated = (DateTime)systemDataRow[FIELD_MODULEITEMKEYWORDLASTUPDATED];
            }
            parameters[MODULEITEMKEYWORDLASTUPDATED_INDEX] = new OleDbParameter(MODULEITEMKEYWORDLASTUPDATED_PARAMETERNAME, moduleitemkeywordlastupdated);
            // The flag text becomes a boolean via ConvertStringToBoolean and then a number via the
            // handler's ConvertBooleanToInt before it is sent.
            parameters[MODULEITEMKEYWORDISDELETED_INDEX] = new OleDbParameter(MODULEITEMKEYWORDISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MODULEITEMKEYWORDISDELETED].ToString())));
            // The change code's enum name in upper case, e.g. ChangeCode.ADD gives ADD.
            parameters[CHANGECODE_INDEX] = new OleDbParameter(CHANGECODE_PARAMETERNAME, changeCode.ToString().ToUpper());

            handler = null;
            commonFormatFunctions = null;
            commonConvertFunctions = null;
            return parameters;
        }

        /// <summary>
        /// The insert procedure takes moduleitemkeywordid, moduleitemkeywordmoduleid, moduleitemkeywordmoduleitemid, moduleitemkeywordkeywordid.
        /// </summary>
        private bool Create(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            // The id, module, item and keyword ids, in the positional order the insert procedure
            // binds them.
            OleDbParameter[] parameters = new OleDbParameter[] { all[MODULEITEMKEYWORDID_INDEX], all[MODULEITEMKEYWORDMODULEID_INDEX], all[MODULEITEMKEYWORDMODULEITEMID_INDEX], all[MODULEITEMKEYWORDKEYWORDID_INDEX] };
            bool success = handler.ExecuteSproc(SP_INSERT, parameters, handler.UserConnectionString);
            handler = null;
            return success;
        }


        /// <summary>
        /// The update procedure takes moduleitemkeywordmoduleid, moduleitemkeywordmoduleitemid, moduleitemkeywordkeywordid, moduleitemkeywordisdeleted, moduleitemkeywordid.
        /// </summary>
        private bool Update(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            // The values to write first and the id last, as the update procedure binds them.
            OleDbParameter[] parameters = new OleDbParameter[] { all[MODULEITEMKEYWORDMODULEID_INDEX], all[MODULEITEMKEYWORDMODULEITEMID_INDEX], all[MODULEITEMKEYWORDKEYWORDID_INDEX], all[MODULEITEMKEYWORDISDELETED_INDEX], all[MODULEITEMKEYWORDID_INDEX] };

            // The procedure's success is passed back as is and decides whether Save reports false.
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
            parameters[MODULEITEMKEYWORDID_INDEX] = new OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            // A null result from the read counts as not existing, which sends SaveData to insert.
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
            // The handler reads the highest user id via the max-id procedure and returns a value
            // above both it and nextid; e.g. nextid 40 with user maximum 90 gives a value above
            // 90.
            nextID = handler.GetNextID(nextid, SP_SELECT_MAXID, TABLE_NAME, FIELD_MODULEITEMKEYWORDID);
            handler = null;
            return nextID;
        }

        #endregion
    }
}
