/*
 * Keeps the user's wish list lists in a separate user database and combines them with the system
 * tables. The Load overloads fetch user rows through the handler's stored procedures and give them
 * to the handler's merge, along with the id and deleted-flag column names. Save walks the pending
 * rows of a system table. For each one, SaveData picks a change code from the row state and the
 * deleted flag, then uses Exists to choose between Update and Create. Both of those build their
 * values with GetParameters, whose slots follow the index fields. GetNextID asks the handler for
 * an id based on the max-id procedure and keeps it in nextID.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The user's own wish lists: merges them into the system tables and writes added, changed and
    /// deleted lists back to the user database.
    /// </summary>
    public class UserMyWishListLists
    {
        /// <summary>
        /// The table name is passed to GetUserDataTable on every select and to the handler's
        /// next-id lookup.
        /// </summary>
        public readonly string TABLE_NAME = "MYWISHLISTLIST";
        /// <summary>
        /// These are system DataTable column names; the ID and ISDELETED names are also given to
        /// LoadUserData as the key column and the deleted-flag column.
        /// </summary>
        public readonly string FIELD_MYWISHLISTLISTID = "MYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTLISTNAME = "MYWISHLISTLISTNAME";
        public readonly string FIELD_MYWISHLISTLISTMODULEID = "MYWISHLISTLISTMODULEID";
        public readonly string FIELD_MYWISHLISTLISTIMAGEFILENAME = "MYWISHLISTLISTIMAGEFILENAME";
        public readonly string FIELD_MYWISHLISTLISTEMBEDDEDIMAGE = "MYWISHLISTLISTEMBEDDEDIMAGE";
        public readonly string FIELD_MYWISHLISTLISTLASTUPDATED = "MYWISHLISTLISTLASTUPDATED";
        public readonly string FIELD_MYWISHLISTLISTNOTES = "MYWISHLISTLISTNOTES";
        public readonly string FIELD_MYWISHLISTLISTSORT = "MYWISHLISTLISTSORT";
        public readonly string FIELD_MYWISHLISTLISTISDELETED = "MYWISHLISTLISTISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// SP_SELECT takes the id as its only parameter, while SP_SELECT_ALL and SP_SELECT_MAXID
        /// are called without a parameter array here.
        /// </summary>
        public readonly string SP_SELECT = "MYWISHLISTLIST_SELECT";
        public readonly string SP_SELECT_ALL = "MYWISHLISTLIST_SELECT_ALL";
        public readonly string SP_SELECT_MAXID = "MYWISHLISTLIST_SELECT_MAXID";
        public readonly string SP_INSERT = "MYWISHLISTLIST_INSERT";
        public readonly string SP_UPDATE = "MYWISHLISTLIST_UPDATE";

        /// <summary>
        /// Positions in the insert parameter array, in the order the insert procedure takes them.
        /// The update procedure takes the same values with the id moved to the end.
        /// </summary>
        public readonly int MYWISHLISTLISTID_INDEX = 0;
        public readonly int MYWISHLISTLISTNAME_INDEX = 1;
        public readonly int MYWISHLISTLISTMODULEID_INDEX = 2;
        public readonly int MYWISHLISTLISTIMAGEFILENAME_INDEX = 3;
        public readonly int MYWISHLISTLISTEMBEDDEDIMAGE_INDEX = 4;
        public readonly int MYWISHLISTLISTLASTUPDATED_INDEX = 5;
        public readonly int MYWISHLISTLISTNOTES_INDEX = 6;
        public readonly int MYWISHLISTLISTSORT_INDEX = 7;
        public readonly int MYWISHLISTLISTISDELETED_INDEX = 8;
        /// <summary>
        /// CHANGECODE_INDEX is 9, the last slot, which is why GetParameters allocates an array of
        /// ten.
        /// </summary>
        public readonly int CHANGECODE_INDEX = 9;

        /// <summary>
        /// Each name is paired with its value in GetParameters; Update reuses those same parameter
        /// objects, so each name moves with its value to its new position.
        /// </summary>
        public readonly string MYWISHLISTLISTID_PARAMETERNAME = "@MyWishListListID";
        public readonly string MYWISHLISTLISTNAME_PARAMETERNAME = "@MyWishListListName";
        public readonly string MYWISHLISTLISTMODULEID_PARAMETERNAME = "@MyWishListListModuleID";
        public readonly string MYWISHLISTLISTIMAGEFILENAME_PARAMETERNAME = "@MyWishListListImageFileName";
        public readonly string MYWISHLISTLISTEMBEDDEDIMAGE_PARAMETERNAME = "@MyWishListListEmbeddedImage";
        public readonly string MYWISHLISTLISTLASTUPDATED_PARAMETERNAME = "@MyWishListListLastUpdated";
        public readonly string MYWISHLISTLISTNOTES_PARAMETERNAME = "@MyWishListListNotes";
        public readonly string MYWISHLISTLISTSORT_PARAMETERNAME = "@MyWishListListSort";
        public readonly string MYWISHLISTLISTISDELETED_PARAMETERNAME = "@MyWishListListIsDeleted";
        public readonly string CHANGECODE_PARAMETERNAME = "@MyWishListListChangeCode";

        /// <summary>
        /// Written only by GetNextID, which also returns it; nothing else in the class reads it.
        /// </summary>
        private int nextID = 0;

        public UserMyWishListLists()
        {
        }

        #region Load

        /// <summary>
        /// Merges all of the user's rows into the system table.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            // Every method creates its own handler, so no handler state is shared between calls.
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            // The parameter array is null because the select-all procedure is called without
            // arguments; if the handler returns null, the system table comes back unmerged.
            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // Merging is skipped when the system table has no id column; the system table itself
            // must not be null, because Columns is read without a guard.
            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MYWISHLISTLISTID))
            {
                // The handler's returned table replaces the local reference, so callers must use
                // the return value rather than assume the table they passed was changed.
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MYWISHLISTLISTID, FIELD_MYWISHLISTLISTISDELETED);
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
            // Slot 0 is reused as the only element of a one-element array, since the id is also
            // the first insert parameter.
            parameters[MYWISHLISTLISTID_INDEX] = new OleDbParameter(MYWISHLISTLISTID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MYWISHLISTLISTID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MYWISHLISTLISTID, FIELD_MYWISHLISTLISTISDELETED, id);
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

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MYWISHLISTLISTID))
            {
                // Clone copies only the schema, so the ImportRow calls below can copy just the
                // chosen rows into an empty table with matching columns.
                DataTable matchingDataTable = userDataTable.Clone();
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    int id = 0;
                    int value = 0;
                    // TryParse leaves 0 when the value is DBNull (whose ToString is empty) or not
                    // numeric, so such a row is treated as id 0 or value 0.
                    int.TryParse(userDataRow[FIELD_MYWISHLISTLISTID].ToString(), out id);
                    int.TryParse(userDataRow[fieldName].ToString(), out value);
                    // The filter converts the column to Int32 whatever its stored type; for
                    // example, a user row with id 12 gives "Convert(MYWISHLISTLISTID,
                    // 'System.Int32') = 12".
                    bool isShipped = systemDataTable.Select("Convert(" + FIELD_MYWISHLISTLISTID + ", 'System.Int32') = " + id).Length > 0;
                    // A row is taken if either test holds; for example, with values {12}, a row
                    // whose fieldName column is 12 is kept even if the system table lacks its id.
                    if (isShipped || values.Contains(value))
                    {
                        // ImportRow copies the row with its row state and its original and current
                        // values.
                        matchingDataTable.ImportRow(userDataRow);
                    }
                }
                // Only the filtered rows reach the merge, not the whole user table.
                systemDataTable = handler.LoadUserData(systemDataTable, matchingDataTable, FIELD_MYWISHLISTLISTID, FIELD_MYWISHLISTLISTISDELETED);
            }

            handler = null;
            return systemDataTable;
        }

        #endregion

        #region Save

        /// <summary>
        /// Writes every row that is not Unchanged to the user database, accepting each row written.
        /// Returns false when a write fails; that row and the rows after it keep their changes for a
        /// later Save. A null table counts as saved.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            // Starting at true means a null table, or one with no pending rows, reports success.
            bool success = true;

            if (systemDataTable != null)
            {
                // The rows are read into an array first, as accepting a Deleted row removes it from
                // the table.
                foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
                {
                    // Unchanged rows are skipped; every other row costs a select in Exists plus an
                    // insert or update.
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        if (!SaveData(systemDataRow))
                        {
                            success = false;
                            // Breaking out leaves this row and every later row in its pending
                            // state.
                            break;
                        }
                        // A Deleted row reaches this point after SaveData has restored it and set
                        // its flag, which made it Modified; accepting it leaves it in the table as
                        // Unchanged with the flag true.
                        systemDataRow.AcceptChanges();
                    }
                }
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
            // CHANGE stays the code for Modified rows and for any state the switch does not name.
            easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.CHANGE;

            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD;
                    break;
                case DataRowState.Deleted:
                    // A removed row can no longer be read; it is put back and flagged instead.
                    systemDataRow.RejectChanges();
                    // After RejectChanges the row can be read again as Unchanged; setting the flag
                    // turns it into Modified.
                    systemDataRow[FIELD_MYWISHLISTLISTISDELETED] = true;
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
                    break;
            }

            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
            // This check runs after the switch, so a set flag overrides ADD as well as CHANGE; an
            // Added row already flagged deleted is sent as DELETE.
            if (commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MYWISHLISTLISTISDELETED].ToString()))
            {
                changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
            }
            commonConvertFunctions = null;

            // Unlike GetParameters, this parse has no fallback, so a row whose id is empty or not
            // a number throws here before any write.
            int id = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTLISTID].ToString());
            // The choice follows what the user database holds, not the row state; for example, an
            // Added row whose id is already stored there is updated instead of inserted.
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
        /// Returns all ten values in insert order, indexed by the index fields; Update depends on
        /// those positions to pick its subset.
        /// </summary>
        private OleDbParameter[] GetParameters(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

            OleDbParameter[] parameters = new OleDbParameter[10];
            int mywishlistlistid = 0;
            // The isNumber check means a blank or non-numeric id is sent as 0 instead of throwing;
            // the module id below is handled the same way.
            if (handler.isNumber(systemDataRow[FIELD_MYWISHLISTLISTID].ToString()))
            {
                mywishlistlistid = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTLISTID].ToString());
            }
            parameters[MYWISHLISTLISTID_INDEX] = new OleDbParameter(MYWISHLISTLISTID_PARAMETERNAME, mywishlistlistid);
            parameters[MYWISHLISTLISTID_INDEX].OleDbType = OleDbType.Integer;
            // The name, notes and sort values go through the shared save formatting and are then
            // trimmed; the two image fields are sent as plain strings.
            parameters[MYWISHLISTLISTNAME_INDEX] = new OleDbParameter(MYWISHLISTLISTNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTNAME].ToString()).Trim());
            int mywishlistlistmoduleid = 0;
            if (handler.isNumber(systemDataRow[FIELD_MYWISHLISTLISTMODULEID].ToString()))
            {
                mywishlistlistmoduleid = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTLISTMODULEID].ToString());
            }
            parameters[MYWISHLISTLISTMODULEID_INDEX] = new OleDbParameter(MYWISHLISTLISTMODULEID_PARAMETERNAME, mywishlistlistmoduleid);
            parameters[MYWISHLISTLISTMODULEID_INDEX].OleDbType = OleDbType.Integer;
            parameters[MYWISHLISTLISTIMAGEFILENAME_INDEX] = new OleDbParameter(MYWISHLISTLISTIMAGEFILENAME_PARAMETERNAME, systemDataRow[FIELD_MYWISHLISTLISTIMAGEFILENAME].ToString());
            // The embedded image is sent as the column's ToString result, so DBNull becomes an
            // empty string.
            parameters[MYWISHLISTLISTEMBEDDEDIMAGE_INDEX] = new OleDbParameter(MYWISHLISTLISTEMBEDDEDIMAGE_PARAMETERNAME, systemDataRow[FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString());
            // A missing or non-DateTime last-updated value is replaced by the local time at the
            // moment of the save.
            DateTime mywishlistlistlastupdated = DateTime.Now;
            if (systemDataRow[FIELD_MYWISHLISTLISTLASTUPDATED] != DBNull.Value && systemDataRow[FIELD_MYWISHLISTLISTLASTUPDATED] is DateTime)
            {
                mywishlistlistlastupdated = (DateTime)systemDataRow[FIELD_MYWISHLISTLISTLASTUPDATED];
            }
            parameters[MYWISHLISTLISTLASTUPDATED_INDEX] = new OleDbParameter(MYWISHLISTLISTLASTUPDATED_PARAMETERNAME, mywishlistlistlastupdated);
            parameters[MYWISHLISTLISTNOTES_INDEX] = new OleDbParameter(MYWISHLISTLISTNOTES_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTNOTES].ToString()).Trim());
            parameters[MYWISHLISTLISTSORT_INDEX] = new OleDbParameter(MYWISHLISTLISTSORT_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTSORT].ToString()).Trim());
            // The deleted flag is read as a string, converted to a boolean, then to an integer by
            // the handler.
            parameters[MYWISHLISTLISTISDELETED_INDEX] = new OleDbParameter(MYWISHLISTLISTISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MYWISHLISTLISTISDELETED].ToString())));
            // The code is sent as the enum name in upper case; for example, ChangeCode.ADD becomes
            // "ADD".
            parameters[CHANGECODE_INDEX] = new OleDbParameter(CHANGECODE_PARAMETERNAME, changeCode.ToString().ToUpper());

            handler = null;
            commonFormatFunctions = null;
            commonConvertFunctions = null;
            return parameters;
        }

        private bool Create(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            // The insert procedure receives all ten parameters in array order, including the
            // deleted flag and the change code.
            bool success = handler.ExecuteSproc(SP_INSERT, GetParameters(systemDataRow, changeCode), handler.UserConnectionString);
            handler = null;
            return success;
        }


        /// <summary>
        /// The update procedure takes mywishlistlistname, mywishlistlistmoduleid, mywishlistlistimagefilename, mywishlistlistembeddedimage, mywishlistlistlastupdated, mywishlistlistnotes, mywishlistlistsort, mywishlistlistid.
        /// </summary>
        private bool Update(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            // Eight of the ten values are passed, with the id moved to the end; the deleted-flag
            // and change-code slots are not in this array, so the first position holds the name.
            OleDbParameter[] parameters = new OleDbParameter[] { all[MYWISHLISTLISTNAME_INDEX], all[MYWISHLISTLISTMODULEID_INDEX], all[MYWISHLISTLISTIMAGEFILENAME_INDEX], all[MYWISHLISTLISTEMBEDDEDIMAGE_INDEX], all[MYWISHLISTLISTLASTUPDATED_INDEX], all[MYWISHLISTLISTNOTES_INDEX], all[MYWISHLISTLISTSORT_INDEX], all[MYWISHLISTLISTID_INDEX] };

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
            parameters[MYWISHLISTLISTID_INDEX] = new OleDbParameter(MYWISHLISTLISTID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            // A null result counts as not existing, so SaveData would then take the insert path.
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
            // The handler's result is both stored in nextID and returned.
            nextID = handler.GetNextID(nextid, SP_SELECT_MAXID, TABLE_NAME, FIELD_MYWISHLISTLISTID);
            handler = null;
            return nextID;
        }

        #endregion
    }
}
