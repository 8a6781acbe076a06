/*
 * Reads the user's MYINVENTORYLIST rows through the DAO handler and passes them, with the system
 * table, to the handler's LoadUserData merge, keyed by the id field and the deleted flag. Save
 * walks a system table's current and deleted rows. For each changed row, SaveData picks a change
 * code from the row state and deleted flag, then asks Exists whether the user database holds the
 * id, which decides between the insert and update procedures. GetParameters builds one ten-entry
 * parameter array; Create passes it whole and Update takes a reordered subset. GetNextID asks the
 * handler for a free id through the max-id procedure and keeps it in nextID.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The user's own inventory lists: merges them into the system tables and writes added, changed and
    /// deleted lists back to the user database.
    /// </summary>
    public class UserMyInventoryLists
    {
        /// <summary>
        /// Passed to GetUserDataTable as the name of the returned table, and to the handler's
        /// GetNextID.
        /// </summary>
        public readonly string TABLE_NAME = "MYINVENTORYLIST";
        /// <summary>
        /// The key for every merge, for Exists and for the choice between insert and update.
        /// </summary>
        public readonly string FIELD_MYINVENTORYLISTID = "MYINVENTORYLISTID";
        public readonly string FIELD_MYINVENTORYLISTNAME = "MYINVENTORYLISTNAME";
        public readonly string FIELD_MYINVENTORYLISTMODULEID = "MYINVENTORYLISTMODULEID";
        public readonly string FIELD_MYINVENTORYLISTIMAGEFILENAME = "MYINVENTORYLISTIMAGEFILENAME";
        public readonly string FIELD_MYINVENTORYLISTEMBEDDEDIMAGE = "MYINVENTORYLISTEMBEDDEDIMAGE";
        public readonly string FIELD_MYINVENTORYLISTLASTUPDATED = "MYINVENTORYLISTLASTUPDATED";
        public readonly string FIELD_MYINVENTORYLISTNOTES = "MYINVENTORYLISTNOTES";
        public readonly string FIELD_MYINVENTORYLISTSORT = "MYINVENTORYLISTSORT";
        /// <summary>
        /// When this reads as true, SaveData writes the row with the DELETE change code, whatever
        /// its row state.
        /// </summary>
        public readonly string FIELD_MYINVENTORYLISTISDELETED = "MYINVENTORYLISTISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        public readonly string SP_SELECT = "MYINVENTORYLIST_SELECT";
        public readonly string SP_SELECT_ALL = "MYINVENTORYLIST_SELECT_ALL";
        public readonly string SP_SELECT_MAXID = "MYINVENTORYLIST_SELECT_MAXID";
        public readonly string SP_INSERT = "MYINVENTORYLIST_INSERT";
        public readonly string SP_UPDATE = "MYINVENTORYLIST_UPDATE";

        /// <summary>
        /// Positions in the insert parameter array, in the order the insert procedure takes them.
        /// The update procedure takes the same values with the id moved to the end.
        /// </summary>
        public readonly int MYINVENTORYLISTID_INDEX = 0;
        public readonly int MYINVENTORYLISTNAME_INDEX = 1;
        public readonly int MYINVENTORYLISTMODULEID_INDEX = 2;
        public readonly int MYINVENTORYLISTIMAGEFILENAME_INDEX = 3;
        public readonly int MYINVENTORYLISTEMBEDDEDIMAGE_INDEX = 4;
        public readonly int MYINVENTORYLISTLASTUPDATED_INDEX = 5;
        public readonly int MYINVENTORYLISTNOTES_INDEX = 6;
        public readonly int MYINVENTORYLISTSORT_INDEX = 7;
        public readonly int MYINVENTORYLISTISDELETED_INDEX = 8;
        /// <summary>
        /// GetParameters sizes its array as 10, one more than this last index, so a new field needs
        /// both a new index and a larger array.
        /// </summary>
        public readonly int CHANGECODE_INDEX = 9;

        public readonly string MYINVENTORYLISTID_PARAMETERNAME = "@MyInventoryListID";
        public readonly string MYINVENTORYLISTNAME_PARAMETERNAME = "@MyInventoryListName";
        public readonly string MYINVENTORYLISTMODULEID_PARAMETERNAME = "@MyInventoryListModuleID";
        public readonly string MYINVENTORYLISTIMAGEFILENAME_PARAMETERNAME = "@MyInventoryListImageFileName";
        public readonly string MYINVENTORYLISTEMBEDDEDIMAGE_PARAMETERNAME = "@MyInventoryListEmbeddedImage";
        public readonly string MYINVENTORYLISTLASTUPDATED_PARAMETERNAME = "@MyInventoryListLastUpdated";
        public readonly string MYINVENTORYLISTNOTES_PARAMETERNAME = "@MyInventoryListNotes";
        public readonly string MYINVENTORYLISTSORT_PARAMETERNAME = "@MyInventoryListSort";
        public readonly string MYINVENTORYLISTISDELETED_PARAMETERNAME = "@MyInventoryListIsDeleted";
        public readonly string CHANGECODE_PARAMETERNAME = "@MyInventoryListChangeCode";

        /// <summary>
        /// Set only by GetNextID, which also returns it; no other member reads it.
        /// </summary>
        private int nextID = 0;

        public UserMyInventoryLists()
        {
        }

        #region Load

        /// <summary>
        /// Merges all of the user's rows into the system table.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            // A null parameter array runs the select-all procedure with no arguments.
            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // When the user table is null or the system table has no id column, the system table
            // is returned as it came in.
            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MYINVENTORYLISTID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MYINVENTORYLISTID, FIELD_MYINVENTORYLISTISDELETED);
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
            // The one-element array is filled at MYINVENTORYLISTID_INDEX, which works only because
            // that index is 0.
            parameters[MYINVENTORYLISTID_INDEX] = new OleDbParameter(MYINVENTORYLISTID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MYINVENTORYLISTID))
            {
                // The id goes on to LoadUserData as well, so the handler's single-row overload
                // does the merge.
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MYINVENTORYLISTID, FIELD_MYINVENTORYLISTISDELETED, id);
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

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MYINVENTORYLISTID))
            {
                // Clone copies the columns without rows, so ImportRow can copy each chosen row
                // with its values and row state.
                DataTable matchingDataTable = userDataTable.Clone();
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    int id = 0;
                    int value = 0;
                    // TryParse leaves 0 when the text does not parse; a DBNull field gives "" and
                    // so 0.
                    int.TryParse(userDataRow[FIELD_MYINVENTORYLISTID].ToString(), out id);
                    // A row whose match field is empty or not a number counts as 0, so it matches
                    // whenever the list holds 0.
                    int.TryParse(userDataRow[fieldName].ToString(), out value);
                    // The filter compares as integers even if the system column holds text, e.g.
                    // "Convert(MYINVENTORYLISTID, 'System.Int32') = 17".
                    bool isShipped = systemDataTable.Select("Convert(" + FIELD_MYINVENTORYLISTID + ", 'System.Int32') = " + id).Length > 0;
                    // Example: with values holding 5, a user row with id 17 and field 5 is kept;
                    // with field 3 it is kept only if the system table already has id 17.
                    if (isShipped || values.Contains(value))
                    {
                        matchingDataTable.ImportRow(userDataRow);
                    }
                }
                // Only the chosen rows reach the merge; with none chosen, LoadUserData gets an
                // empty table of the same schema.
                systemDataTable = handler.LoadUserData(systemDataTable, matchingDataTable, FIELD_MYINVENTORYLISTID, FIELD_MYINVENTORYLISTISDELETED);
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
            // Stays true for a null table or one with no changed rows.
            bool success = true;

            if (systemDataTable != null)
            {
                // The rows are read into an array first, as accepting a Deleted row removes it from
                // the table.
                foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
                {
                    // Unchanged rows are skipped without any database call.
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        if (!SaveData(systemDataRow))
                        {
                            success = false;
                            // The first failure ends the loop, so later rows are neither written
                            // nor accepted.
                            break;
                        }
                        // By now a Deleted row has been restored and flagged by SaveData, so it is
                        // Modified; accepting it leaves it in the table as Unchanged with the flag
                        // set.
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
            // The default covers Modified rows, the only other state Save passes in.
            easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.CHANGE;

            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    // Changed again below if the row is also flagged deleted.
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD;
                    break;
                case DataRowState.Deleted:
                    // A removed row can no longer be read; it is put back and flagged instead.
                    systemDataRow.RejectChanges();
                    // RejectChanges leaves the row Unchanged with its last accepted values,
                    // dropping edits made before the delete; setting the flag makes it Modified
                    // again.
                    systemDataRow[FIELD_MYINVENTORYLISTISDELETED] = true;
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
                    break;
            }

            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
            // The flag overrides ADD and CHANGE: an added row already flagged deleted is written
            // through Create with the DELETE code.
            if (commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MYINVENTORYLISTISDELETED].ToString()))
            {
                changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
            }
            commonConvertFunctions = null;

            // Unlike GetParameters, which falls back to 0, this conversion raises FormatException
            // for a non-numeric id before any write.
            int id = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYLISTID].ToString());
            // Each saved row therefore costs one select plus one insert or update.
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

            // Slots are filled by the INDEX fields, so this array order is the insert procedure's
            // argument order.
            OleDbParameter[] parameters = new OleDbParameter[10];
            int myinventorylistid = 0;
            // An id that isNumber rejects is written as 0.
            if (handler.isNumber(systemDataRow[FIELD_MYINVENTORYLISTID].ToString()))
            {
                myinventorylistid = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYLISTID].ToString());
            }
            parameters[MYINVENTORYLISTID_INDEX] = new OleDbParameter(MYINVENTORYLISTID_PARAMETERNAME, myinventorylistid);
            parameters[MYINVENTORYLISTID_INDEX].OleDbType = OleDbType.Integer;
            // Name, notes and sort text all go through FormatStringForSave and are then trimmed.
            parameters[MYINVENTORYLISTNAME_INDEX] = new OleDbParameter(MYINVENTORYLISTNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MYINVENTORYLISTNAME].ToString()).Trim());
            int myinventorylistmoduleid = 0;
            if (handler.isNumber(systemDataRow[FIELD_MYINVENTORYLISTMODULEID].ToString()))
            {
                myinventorylistmoduleid = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYLISTMODULEID].ToString());
            }
            parameters[MYINVENTORYLISTMODULEID_INDEX] = new OleDbParameter(MYINVENTORYLISTMODULEID_PARAMETERNAME, myinventorylistmoduleid);
            parameters[MYINVENTORYLISTMODULEID_INDEX].OleDbType = OleDbType.Integer;
            // Both image fields are passed as the text ToString gives for the column value; DBNull
            // gives an empty string.
            parameters[MYINVENTORYLISTIMAGEFILENAME_INDEX] = new OleDbParameter(MYINVENTORYLISTIMAGEFILENAME_PARAMETERNAME, systemDataRow[FIELD_MYINVENTORYLISTIMAGEFILENAME].ToString());
            parameters[MYINVENTORYLISTEMBEDDEDIMAGE_INDEX] = new OleDbParameter(MYINVENTORYLISTEMBEDDEDIMAGE_PARAMETERNAME, systemDataRow[FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString());
            // A null or non-DateTime value falls back to the current local time at the moment of
            // saving.
            DateTime myinventorylistlastupdated = DateTime.Now;
            if (systemDataRow[FIELD_MYINVENTORYLISTLASTUPDATED] != DBNull.Value && systemDataRow[FIELD_MYINVENTORYLISTLASTUPDATED] is DateTime)
            {
                myinventorylistlastupdated = (DateTime)systemDataRow[FIELD_MYINVENTORYLISTLASTUPDATED];
            }
            parameters[MYINVENTORYLISTLASTUPDATED_INDEX] = new OleDbParameter(MYINVENTORYLISTLASTUPDATED_PARAMETERNAME, myinventorylistlastupdated);
            parameters[MYINVENTORYLISTNOTES_INDEX] = new OleDbParameter(MYINVENTORYLISTNOTES_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MYINVENTORYLISTNOTES].ToString()).Trim());
            // Sort is sent as text, not converted to a number like the ids.
            parameters[MYINVENTORYLISTSORT_INDEX] = new OleDbParameter(MYINVENTORYLISTSORT_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MYINVENTORYLISTSORT].ToString()).Trim());
            // The flag is read through ConvertStringToBoolean, then turned into a number by the
            // handler's ConvertBooleanToInt.
            parameters[MYINVENTORYLISTISDELETED_INDEX] = new OleDbParameter(MYINVENTORYLISTISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MYINVENTORYLISTISDELETED].ToString())));
            // The enum name is upper-cased, e.g. ChangeCode.ADD becomes "ADD".
            parameters[CHANGECODE_INDEX] = new OleDbParameter(CHANGECODE_PARAMETERNAME, changeCode.ToString().ToUpper());

            handler = null;
            commonFormatFunctions = null;
            commonConvertFunctions = null;
            return parameters;
        }

        private bool Create(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            // The insert procedure receives all ten values in index order, the flag and change
            // code included.
            bool success = handler.ExecuteSproc(SP_INSERT, GetParameters(systemDataRow, changeCode), handler.UserConnectionString);
            handler = null;
            return success;
        }


        /// <summary>
        /// The update procedure takes myinventorylistname, myinventorylistmoduleid, myinventorylistimagefilename, myinventorylistembeddedimage, myinventorylistlastupdated, myinventorylistnotes, myinventorylistsort, myinventorylistid.
        /// </summary>
        private bool Update(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            // Eight values are picked, with the id moved last; the deleted flag and change code
            // are left out of this array.
            OleDbParameter[] parameters = new OleDbParameter[] { all[MYINVENTORYLISTNAME_INDEX], all[MYINVENTORYLISTMODULEID_INDEX], all[MYINVENTORYLISTIMAGEFILENAME_INDEX], all[MYINVENTORYLISTEMBEDDEDIMAGE_INDEX], all[MYINVENTORYLISTLASTUPDATED_INDEX], all[MYINVENTORYLISTNOTES_INDEX], all[MYINVENTORYLISTSORT_INDEX], all[MYINVENTORYLISTID_INDEX] };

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
            // Index 0 again, the only slot of this one-element array.
            parameters[MYINVENTORYLISTID_INDEX] = new OleDbParameter(MYINVENTORYLISTID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            // A null result and an empty result both read as absent, so SaveData inserts in either
            // case.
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
            // The caller's nextid goes to the handler together with the max-id procedure, the
            // table and the id field it reads.
            nextID = handler.GetNextID(nextid, SP_SELECT_MAXID, TABLE_NAME, FIELD_MYINVENTORYLISTID);
            handler = null;
            return nextID;
        }

        #endregion
    }
}
