/*
 * Merges the user database's maker rows into a system DataTable and writes the table's pending
 * changes back to the user database. Load, Load by id and LoadByModule read user rows through the
 * handler's stored-procedure calls and hand them to the handler's LoadUserData; LoadByModule first
 * narrows them to rows already in the table or linked to the module. Save walks the changed rows:
 * SaveData picks a change code from the row state and the deleted flag, Exists decides between
 * Update and Create, and both build their values with GetParameters. Every method creates its own
 * handler; the only instance state is nextID, which GetNextID overwrites.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The user's own makers and the user's changes to the shipped ones: merges them into the
    /// system tables and writes added, changed and deleted rows back to the user database
    /// through the stored procedures named below.
    /// </summary>
    public class UserManufacturers
    {
        /// <summary>
        /// TABLE_NAME is the table name passed to GetUserDataTable on every read, so the returned
        /// DataTable carries this name.
        /// </summary>
        public readonly string TABLE_NAME = "MANUFACTURER";
        public readonly string FIELD_MANUFACTURERID = "MANUFACTURERID";
        public readonly string FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";
        public readonly string FIELD_MANUFACTURERDESCRIPTION = "MANUFACTURERDESCRIPTION";
        public readonly string FIELD_MANUFACTURERWEBSITEURL = "MANUFACTURERWEBSITEURL";
        public readonly string FIELD_MANUFACTURERISDELETED = "MANUFACTURERISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// SP_SELECT takes one maker id, SP_SELECT_BYMODULE one module id and SP_SELECT_ALL no
        /// parameters; the insert and update procedures run against the user connection string.
        /// </summary>
        public readonly string SP_SELECT = "MANUFACTURER_SELECT";
        public readonly string SP_SELECT_ALL = "MANUFACTURER_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "MANUFACTURER_SELECT_BYMODULE";
        public readonly string SP_SELECT_MAXID = "MANUFACTURER_SELECT_MAXID";
        public readonly string SP_INSERT = "MANUFACTURER_INSERT";
        public readonly string SP_UPDATE = "MANUFACTURER_UPDATE";

        /// <summary>
        /// Positions in the insert parameter array, in the order the insert procedure takes them.
        /// The update procedure takes the same values with the id moved to the end.
        /// </summary>
        public readonly int MANUFACTURERID_INDEX = 0;
        public readonly int MANUFACTURERNAME_INDEX = 1;
        public readonly int MANUFACTURERDESCRIPTION_INDEX = 2;
        public readonly int MANUFACTURERWEBSITEURL_INDEX = 3;
        public readonly int MANUFACTURERISDELETED_INDEX = 4;
        public readonly int MANUFACTURERCHANGECODE_INDEX = 5;

        /// <summary>
        /// OleDb passes stored-procedure parameters by position, so these names only label the
        /// values; the order of each array is what a procedure receives, which is why Update
        /// rebuilds its own array.
        /// </summary>
        public readonly string MANUFACTURERID_PARAMETERNAME = "@ManufacturerID";
        public readonly string MANUFACTURERNAME_PARAMETERNAME = "@ManufacturerName";
        public readonly string MANUFACTURERDESCRIPTION_PARAMETERNAME = "@ManufacturerDescription";
        public readonly string MANUFACTURERWEBSITEURL_PARAMETERNAME = "@ManufacturerWebsiteUrl";
        public readonly string MANUFACTURERISDELETED_PARAMETERNAME = "@ManufacturerIsDeleted";
        public readonly string MANUFACTURERCHANGECODE_PARAMETERNAME = "@ManufacturerChangeCode";
        public readonly string MODULEID_PARAMETERNAME = "@ModuleID";

        private int nextID = 0;

        public UserManufacturers()
        {
        }

        #region Load

        /// <summary>
        /// Returns the table as given when the user query yields null or the table has no id
        /// column; otherwise returns whatever LoadUserData makes of all the user rows.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MANUFACTURERID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MANUFACTURERID, FIELD_MANUFACTURERISDELETED);
            }

            handler = null;
            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable, int id)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[MANUFACTURERID_INDEX] = new OleDbParameter(MANUFACTURERID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (userDataTable != null)
            {
                // The id is passed to LoadUserData as well as to the query, and here only a null
                // query result skips the merge.
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MANUFACTURERID, FIELD_MANUFACTURERISDELETED, id);
            }

            handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Merges the user's rows that belong to the module's makers: the user's changes to the
        /// shipped makers already in the table, and the user's own makers linked to the module.
        /// </summary>
        public DataTable LoadByModule(DataTable systemDataTable, int moduleID)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            // MANUFACTURERID_INDEX is 0, so this simply places the module id as the single, first
            // parameter.
            parameters[MANUFACTURERID_INDEX] = new OleDbParameter(MODULEID_PARAMETERNAME, moduleID);

            DataTable userModuleDataTable = handler.GetUserDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);
            // Both queries run up front: rows to merge are always taken from the full list, while
            // the module result is only used to test whether an id is linked to the module.
            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MANUFACTURERID))
            {
                // Clone copies the columns but no rows, so only the rows imported below reach
                // LoadUserData.
                DataTable moduleUserDataTable = userDataTable.Clone();
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    string id = userDataRow[FIELD_MANUFACTURERID].ToString();
                    // A user row whose id is already in the system table is the user's change to
                    // that shipped maker and is kept whatever module it is linked to.
                    bool isShipped = systemDataTable.Select(FIELD_MANUFACTURERID + " = " + id).Length > 0;
                    bool isLinked = (userModuleDataTable != null) && (userModuleDataTable.Select(FIELD_MANUFACTURERID + " = " + id).Length > 0);
                    if (isShipped || isLinked)
                    {
                        moduleUserDataTable.ImportRow(userDataRow);
                    }
                }
                // Example: the table holds makers 1 and 2, the user database holds 2, 50 and 60,
                // and the module query returns 50; rows 2 and 50 are merged and 60 is left out.
                systemDataTable = handler.LoadUserData(systemDataTable, moduleUserDataTable, FIELD_MANUFACTURERID, FIELD_MANUFACTURERISDELETED);
            }

            handler = null;
            return systemDataTable;
        }

        #endregion

        #region Save

        /// <summary>
        /// Writes every row that is not Unchanged, then accepts the changes. Returns false when a
        /// write fails; a null table counts as saved.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            bool success = true;

            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        if (!SaveData(systemDataRow))
                        {
                            success = false;
                        }
                    }
                }
                // Runs after the loop whether or not each write succeeded, so every row ends
                // Unchanged; a failure shows only in the returned false.
                systemDataTable.AcceptChanges();
            }

            return success;
        }

        private bool SaveData(DataRow systemDataRow)
        {
            bool success = false;
            easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.CHANGE;

            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    // A maker added and deleted again before the save (an Add undone) is not stored:
                    // MANUFACTURER_INSERT writes it as not deleted, and it came back in the grid.
                    if (new CommonConvertFunctions().ConvertStringToBoolean(systemDataRow[FIELD_MANUFACTURERISDELETED].ToString()))
                    {
                        return true;
                    }
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD;
                    break;
                // RejectChanges on a deleted row restores its original values and makes it
                // Unchanged; setting the flag then makes it Modified, so after AcceptChanges it
                // stays in the table as a row flagged deleted.
                case DataRowState.Deleted:
                    // A removed row can no longer be read; it is put back and flagged instead.
                    systemDataRow.RejectChanges();
                    systemDataRow[FIELD_MANUFACTURERISDELETED] = true;
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
                    break;
            }

            // The flag overrides the state: a Modified row whose deleted flag is true starts as
            // CHANGE and leaves here as DELETE.
            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
            if (commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MANUFACTURERISDELETED].ToString()))
            {
                changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
            }
            commonConvertFunctions = null;

            // The id must parse as an int or Convert throws. A shipped maker changed for the first
            // time is not yet in the user database, so it is inserted with the CHANGE code; a
            // later change to it finds the row and updates it.
            int id = Convert.ToInt32(systemDataRow[FIELD_MANUFACTURERID].ToString());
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

        private OleDbParameter[] GetParameters(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

            OleDbParameter[] parameters = new OleDbParameter[6];
            // Unlike the name, the id gets no number check, so a non-numeric id throws here.
            parameters[MANUFACTURERID_INDEX] = new OleDbParameter(MANUFACTURERID_PARAMETERNAME, Convert.ToInt32(systemDataRow[FIELD_MANUFACTURERID].ToString()));
            // The name is formatted for saving and trimmed, the description only formatted, and
            // the website address is passed as it stands.
            parameters[MANUFACTURERNAME_INDEX] = new OleDbParameter(MANUFACTURERNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MANUFACTURERNAME].ToString()).Trim());
            parameters[MANUFACTURERDESCRIPTION_INDEX] = new OleDbParameter(MANUFACTURERDESCRIPTION_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MANUFACTURERDESCRIPTION].ToString()));
            parameters[MANUFACTURERWEBSITEURL_INDEX] = new OleDbParameter(MANUFACTURERWEBSITEURL_PARAMETERNAME, systemDataRow[FIELD_MANUFACTURERWEBSITEURL].ToString());
            // The flag is read as text, turned into a bool and then into the integer the procedure
            // stores.
            parameters[MANUFACTURERISDELETED_INDEX] = new OleDbParameter(MANUFACTURERISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MANUFACTURERISDELETED].ToString())));
            // The enum name, upper-cased, is the stored code; ChangeCode.DELETE becomes "DELETE".
            parameters[MANUFACTURERCHANGECODE_INDEX] = new OleDbParameter(MANUFACTURERCHANGECODE_PARAMETERNAME, changeCode.ToString().ToUpper());

            handler = null;
            commonFormatFunctions = null;
            commonConvertFunctions = null;
            return parameters;
        }

        private bool Create(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            // The insert receives all six values in index order: id, name, description, website
            // address, deleted flag and change code.
            bool success = handler.ExecuteSproc(SP_INSERT, GetParameters(systemDataRow, changeCode), handler.UserConnectionString);
            handler = null;
            return success;
        }

        /// <summary>
        /// The update procedure takes manufacturername, manufacturerdescription,
        /// manufacturerwebsiteurl, manufacturerisdeleted, manufacturerid.
        /// </summary>
        private bool Update(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            // Five values go to the update, with no change code: name, description, website
            // address, deleted flag, then the id last as the key.
            OleDbParameter[] parameters = new OleDbParameter[] { all[MANUFACTURERNAME_INDEX], all[MANUFACTURERDESCRIPTION_INDEX], all[MANUFACTURERWEBSITEURL_INDEX], all[MANUFACTURERISDELETED_INDEX], all[MANUFACTURERID_INDEX] };

            bool success = handler.ExecuteSproc(SP_UPDATE, parameters, handler.UserConnectionString);
            handler = null;
            return success;
        }

        #endregion

        #region Find

        public bool Exists(int id)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[MANUFACTURERID_INDEX] = new OleDbParameter(MANUFACTURERID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            // A null result from the query is treated the same as no matching row.
            bool exists = (userDataTable != null) && (userDataTable.Rows.Count > 0);

            handler = null;
            return exists;
        }

        #endregion

        #region NextID

        public int GetNextID(int nextid)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            // The result is kept in nextID and also returned; how it is derived from nextid and
            // the highest stored id is left to the handler's max-id query.
            nextID = handler.GetNextID(nextid, SP_SELECT_MAXID, TABLE_NAME, FIELD_MANUFACTURERID);
            handler = null;
            return nextID;
        }

        #endregion
    }
}
