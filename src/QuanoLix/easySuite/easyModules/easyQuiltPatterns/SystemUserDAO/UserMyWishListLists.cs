/*
 * Moves wish-list-list rows between an in-memory DataTable and a user database through stored
 * procedures run by the handler class. The Load overloads fetch all rows, one ID or one name, and
 * give them with the caller's table to the handler to merge. The Save overloads pick changed rows
 * and route each by row state to Create, Update or Delete. Those three check the database again
 * with Exists and hand work to one another, so an Added row that already exists becomes an update,
 * and a Modified row flagged deleted becomes a delete. Failures reach the caller only through the
 * saveFailed field, which the bulk Save resets and then reads after every row.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    /// <summary>
    /// Instances keep per-call state in saveFailed and nextID, so one instance shared by
    /// overlapping saves would mix their failure flags.
    /// </summary>
    public class UserMyWishListLists
    {
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "MYWISHLISTLIST";
        public readonly string PLURAL_TABLE_NAME = "MYWISHLISTLISTS";

        public readonly string FIELD_MYWISHLISTLISTID = "MYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTLISTNAME = "MYWISHLISTLISTNAME";
        public readonly string FIELD_MYWISHLISTLISTMODULEID = "MYWISHLISTLISTMODULEID";
        public readonly string FIELD_MYWISHLISTLISTIMAGEFILENAME = "MYWISHLISTLISTIMAGEFILENAME";
        public readonly string FIELD_MYWISHLISTLISTEMBEDDEDIMAGE = "MYWISHLISTLISTEMBEDDEDIMAGE";
        public readonly string FIELD_MYWISHLISTLISTLASTUPDATED = "MYWISHLISTLISTLASTUPDATED";
        public readonly string FIELD_MYWISHLISTLISTNOTES = "MYWISHLISTLISTNOTES";
        public readonly string FIELD_MYWISHLISTLISTSORT = "MYWISHLISTLISTSORT";
        public readonly string FIELD_MYWISHLISTLISTISDELETED = "MYWISHLISTLISTISDELETED";

        public readonly string SP_SELECT = "MYWISHLISTLIST_SELECT";
        public readonly string SP_SELECT_ALL = "MYWISHLISTLIST_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "MYWISHLISTLIST_SELECT_BYNAME";
        public readonly string SP_SELECT_MAXID = "MYWISHLISTLIST_SELECT_MAXID";
        public readonly string SP_INSERT = "MYWISHLISTLIST_INSERT";
        public readonly string SP_UPDATE = "MYWISHLISTLIST_UPDATE";
        public readonly string SP_DELETE = "MYWISHLISTLIST_DELETE";

        /// <summary>
        /// Slots in the OleDbParameter arrays. The OLE DB provider binds parameters by position, so
        /// slot order has to match the parameter order of the stored procedure being called.
        /// </summary>
        public readonly int MYWISHLISTLISTID_INDEX = 00;
        public readonly int MYWISHLISTLISTNAME_INDEX = 01;
        public readonly int MYWISHLISTLISTMODULEID_INDEX = 02;
        public readonly int MYWISHLISTLISTIMAGEFILENAME_INDEX = 03;
        public readonly int MYWISHLISTLISTEMBEDDEDIMAGE_INDEX = 04;
        public readonly int MYWISHLISTLISTLASTUPDATED_INDEX = 05;
        public readonly int MYWISHLISTLISTNOTES_INDEX = 06;
        public readonly int MYWISHLISTLISTSORT_INDEX = 07;
        public readonly int MYWISHLISTLISTISDELETED_INDEX = 08;

        public readonly string MYWISHLISTLISTID_PARAMETERNAME = "@MyWishListListID";
        public readonly string MYWISHLISTLISTNAME_PARAMETERNAME = "@MyWishListListName";
        public readonly string MYWISHLISTLISTMODULEID_PARAMETERNAME = "@MyWishListListModuleID";
        public readonly string MYWISHLISTLISTIMAGEFILENAME_PARAMETERNAME = "@MyWishListListImageFileName";
        public readonly string MYWISHLISTLISTEMBEDDEDIMAGE_PARAMETERNAME = "@MyWishListListEmbeddedImage";
        public readonly string MYWISHLISTLISTLASTUPDATED_PARAMETERNAME = "@MyWishListListLastUpdated";
        public readonly string MYWISHLISTLISTNOTES_PARAMETERNAME = "@MyWishListListNotes";
        public readonly string MYWISHLISTLISTSORT_PARAMETERNAME = "@MyWishListListSort";
        public readonly string MYWISHLISTLISTISDELETED_PARAMETERNAME = "@MyWishListListIsDeleted";

        /// <summary>
        /// Last ID handed out; each GetNextID call sends it to the handler as the starting value,
        /// and the GetNextID(int) overload can overwrite it first.
        /// </summary>
        private int nextID = 0;

        /// <summary>
        /// Set to true by Create, Update or Delete when a stored procedure reports failure; only
        /// the bulk Save clears it and reads it.
        /// </summary>
        private bool saveFailed = false;

        public UserMyWishListLists()
        {
        }

        /// <summary>
        /// Reads every row with the select-all procedure and returns the table that the handler's
        /// merge gives back, which may not be the same reference the caller passed in.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easyQuiltPatternsSystemUserDAO_Handler UserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            DataTable userDataTable = UserDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            // The handler receives the ID column as the key for matching user rows to system rows.
            systemDataTable = UserDAO.LoadUserData(systemDataTable, userDataTable, FIELD_MYWISHLISTLISTID, "");

            UserDAO = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Same as the parameterless load but limited to one ID; the ID goes both into the
        /// procedure and, again, to the handler's merge.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easyQuiltPatternsSystemUserDAO_Handler UserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameter = new OleDbParameter[1];
            OleDbParameter parameter0 = new OleDbParameter(MYWISHLISTLISTID_PARAMETERNAME, id);
            parameter[MYWISHLISTLISTID_INDEX] = parameter0;

            DataTable userDataTable = UserDAO.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);
            systemDataTable = UserDAO.LoadUserData(systemDataTable, userDataTable, FIELD_MYWISHLISTLISTID, "", id);

            UserDAO = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Looks a row up by name; the procedure gets the formatted name, while the handler's merge
        /// gets the name exactly as passed.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, string name)
        {
            easyQuiltPatternsSystemUserDAO_Handler UserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions CommonFormat = new CommonFormatFunctions();

            OleDbParameter[] parameter = new OleDbParameter[1];
            OleDbParameter parameter0 = new OleDbParameter(MYWISHLISTLISTNAME_PARAMETERNAME, CommonFormat.FormatStringForSave(name));
            // Slot 0 is reused here for the name, since this procedure takes only one parameter.
            parameter[MYWISHLISTLISTID_INDEX] = parameter0;

            DataTable userDataTable = UserDAO.GetUserDataTable(SP_SELECT_BYNAME, parameter, TABLE_NAME);
            systemDataTable = UserDAO.LoadUserData(systemDataTable, userDataTable, FIELD_MYWISHLISTLISTID, FIELD_MYWISHLISTLISTNAME, "", name);

            UserDAO = null;
            userDataTable = null;
            CommonFormat = null;

            return systemDataTable;
        }

        /// <summary>
        /// Writes every added, modified or deleted row to the user database, accepting each row
        /// written; the first row that fails stops the loop, and it and the rows after it keep
        /// their changes. Unchanged rows are never sent. The result is true when every row was written, when no
        /// row had changed, and when the table is null.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            bool result = false;
            bool isChanged = false;
            // Cleared here because the field lives across calls, and a failure left over from an
            // earlier save would otherwise stop this loop at its first row.
            saveFailed = false;

            easyQuiltPatternsSystemUserDAO_Handler UserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            // The snapshot of stored rows is passed to every SaveData call, so that Update can
            // compare each row with its stored copy without running a query per row.
            DataTable userDataTable = UserDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (systemDataTable != null)
            {
                // The rows are read into an array first, as accepting a Deleted row removes it from
                // the table.
                foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
                {
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        isChanged = true;

                        userDataTable = SaveData(userDataTable, systemDataRow);

                        // Example: rows A (Added, written), B (Modified, procedure fails) and C. A
                        // is accepted, the loop breaks at B, and B and C keep their pending
                        // changes for the next save. The result is false.
                        result = !saveFailed;
                        if (!result) break;
                        systemDataRow.AcceptChanges();
                    }
                }

                // The loop leaves result false when it sees no changed row at all, so an empty
                // table or one with only unchanged rows is counted as success here.
                if (!isChanged)
                {
                    result = true;
                }
            }
            else
            {
                result = true;
            }

            UserDAO = null;

            return result;
        }

        /// <summary>
        /// Sends only the first row with the given ID, by row state. It neither accepts the row nor
        /// reports failure, so the row keeps its state and a later bulk Save sends it again.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_MYWISHLISTLISTID))
                {
                    // Example: id 7 gives the filter "MYWISHLISTLISTID = 7". A table without the
                    // ID column skips all work and comes back as it was.
                    DataRow[] systemDataRows = systemDataTable.Select(FIELD_MYWISHLISTLISTID + " = " + id);

                    if (systemDataRows.Length > 0)
                    {
                        easyQuiltPatternsSystemUserDAO_Handler UserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
                        // A fresh select-all snapshot is read for this single row, and the table
                        // returned by SaveData is thrown away.
                        SaveData(UserDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME), systemDataRows[0]);
                    }
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// Same as the ID overload, but the row is matched by name. As there, only the first match
        /// is sent, and nothing is accepted or reported.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, string name)
        {
            CommonFormatFunctions CommonFormat = new CommonFormatFunctions();

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_MYWISHLISTLISTNAME))
                {
                    // The name is formatted with the same routine used when saving, then wrapped
                    // in single quotes to build a string comparison in the filter.
                    DataRow[] systemDataRows = systemDataTable.Select(FIELD_MYWISHLISTLISTNAME + " = '" + CommonFormat.FormatStringForSave(name) + "'");

                    if (systemDataRows.Length > 0)
                    {
                        easyQuiltPatternsSystemUserDAO_Handler UserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
                        SaveData(UserDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME), systemDataRows[0]);
                    }
                }
            }

            CommonFormat = null;

            return systemDataTable;
        }

        /// <summary>
        /// Dispatches on row state. Unchanged or Detached rows match no case, so they send nothing
        /// and leave the snapshot as it was.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    userDataTable = Create(userDataTable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    userDataTable = Update(userDataTable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    userDataTable = Delete(userDataTable, systemDataRow);
                    break;
            }

            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // The ADD member name of the handler's change-code enum, upper-cased, is carried
            // through Create and Update.
            String currentChangeCodeText = Enum.GetName(typeof(easyQuiltPatternsSystemUserDAO_Handler.ChangeCode), easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// Inserts a new record, or hands off to Update when the ID is already stored. That keeps
        /// an Added row from being inserted a second time.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // The ID is read through its string form. A DBNull ID gives an empty string, and
            // Convert.ToInt32 then throws a FormatException.
            int id = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTLISTID].ToString());

            easyQuiltPatternsSystemUserDAO_Handler UserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions CommonFormat = new CommonFormatFunctions();

            // Each Exists call runs its own select procedure against the database instead of
            // reading the snapshot.
            bool exists = Exists(id);

            if (exists)
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // A row already flagged deleted is never inserted. This is the case when Delete
                // calls in here for a record the database doesn't hold.
                bool isDeleted = UserDAO.ConvertStringToBoolean(systemDataRow[FIELD_MYWISHLISTLISTISDELETED].ToString());
                if (!isDeleted)
                {
                    // All nine columns are sent, filled in the order of the _INDEX slots. The ID
                    // and deleted flag go in as raw values, the module ID as an int, and every
                    // text column through FormatStringForSave.
                    OleDbParameter[] parameter = new OleDbParameter[9];
                    OleDbParameter parameter0 = new OleDbParameter(MYWISHLISTLISTID_PARAMETERNAME, systemDataRow[FIELD_MYWISHLISTLISTID]);
                    parameter[MYWISHLISTLISTID_INDEX] = parameter0;
                    parameter0 = new OleDbParameter(MYWISHLISTLISTNAME_PARAMETERNAME, CommonFormat.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTNAME].ToString()));
                    parameter[MYWISHLISTLISTNAME_INDEX] = parameter0;
                    // Throws if the module ID is empty or not numeric, the same as the ID
                    // conversion above.
                    parameter0 = new OleDbParameter(MYWISHLISTLISTMODULEID_PARAMETERNAME, Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTLISTMODULEID].ToString()));
                    parameter[MYWISHLISTLISTMODULEID_INDEX] = parameter0;
                    parameter0 = new OleDbParameter(MYWISHLISTLISTIMAGEFILENAME_PARAMETERNAME, CommonFormat.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTIMAGEFILENAME].ToString()));
                    parameter[MYWISHLISTLISTIMAGEFILENAME_INDEX] = parameter0;
                    parameter0 = new OleDbParameter(MYWISHLISTLISTEMBEDDEDIMAGE_PARAMETERNAME, CommonFormat.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString()));
                    parameter[MYWISHLISTLISTEMBEDDEDIMAGE_INDEX] = parameter0;
                    parameter0 = new OleDbParameter(MYWISHLISTLISTLASTUPDATED_PARAMETERNAME, CommonFormat.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTLASTUPDATED].ToString()));
                    parameter[MYWISHLISTLISTLASTUPDATED_INDEX] = parameter0;
                    parameter0 = new OleDbParameter(MYWISHLISTLISTNOTES_PARAMETERNAME, CommonFormat.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTNOTES].ToString()));
                    parameter[MYWISHLISTLISTNOTES_INDEX] = parameter0;
                    parameter0 = new OleDbParameter(MYWISHLISTLISTSORT_PARAMETERNAME, CommonFormat.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTSORT].ToString()));
                    parameter[MYWISHLISTLISTSORT_INDEX] = parameter0;
                    parameter0 = new OleDbParameter(MYWISHLISTLISTISDELETED_PARAMETERNAME, systemDataRow[FIELD_MYWISHLISTLISTISDELETED]);
                    parameter[MYWISHLISTLISTISDELETED_INDEX] = parameter0;

                    // Only the boolean result is checked; a false result sets saveFailed, and the
                    // bulk Save then stops after this row.
                    bool result = UserDAO.ExecuteSproc(SP_INSERT, parameter, UserDAO.UserConnectionString);
                    if (!result)
                    {
                        saveFailed = true;
                    }
                }
            }

            UserDAO = null;
            CommonFormat = null;

            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            String currentChangeCodeText = Enum.GetName(typeof(easyQuiltPatternsSystemUserDAO_Handler.ChangeCode), easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// Picks an action from two facts. Not stored and not deleted: insert. Not stored and
        /// deleted: nothing. Stored and deleted: Delete. Stored and live: update if any compared
        /// column differs.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int id = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTLISTID].ToString());

            easyQuiltPatternsSystemUserDAO_Handler UserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions CommonFormat = new CommonFormatFunctions();

            bool exists = Exists(id);
            // Example: row 7 is stored and its deleted flag reads true, so the row is sent to
            // Delete and no update procedure runs.
            bool isDeleted = UserDAO.ConvertStringToBoolean(systemDataRow[FIELD_MYWISHLISTLISTISDELETED].ToString());

            if (!exists)
            {
                if (!isDeleted)
                {
                    userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
                }
            }
            else
            {
                if (isDeleted)
                {
                    userDataTable = Delete(userDataTable, systemDataRow);
                }
                else
                {
                    // The row is looked up in the snapshot read at the start of the save, not
                    // queried again.
                    DataRow userDataRow = Find(userDataTable, id);

                    bool isChanged = false;
                    if (userDataRow != null)
                    {
                        isChanged = IsChanged(userDataRow, systemDataRow);
                    }
                    else
                    {
                        // The record exists in the database but is not in the snapshot, for
                        // example one inserted during this same save, so the update is sent
                        // without comparing.
                        isChanged = true;
                    }

                    if (isChanged)
                    {
                        // The update procedure gets eight parameters with no deleted flag, so the
                        // stored flag is not changed by this path.
                        OleDbParameter[] parameter = new OleDbParameter[8];
                        OleDbParameter parameter0 = new OleDbParameter(MYWISHLISTLISTID_PARAMETERNAME, systemDataRow[FIELD_MYWISHLISTLISTID]);
                        parameter[MYWISHLISTLISTSORT_INDEX] = parameter0;
                        parameter0 = new OleDbParameter(MYWISHLISTLISTNAME_PARAMETERNAME, CommonFormat.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTNAME].ToString()));
                        parameter[MYWISHLISTLISTID_INDEX] = parameter0;
                        parameter0 = new OleDbParameter(MYWISHLISTLISTMODULEID_PARAMETERNAME, Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTLISTMODULEID].ToString()));
                        parameter[MYWISHLISTLISTNAME_INDEX] = parameter0;
                        parameter0 = new OleDbParameter(MYWISHLISTLISTIMAGEFILENAME_PARAMETERNAME, CommonFormat.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTIMAGEFILENAME].ToString()));
                        parameter[MYWISHLISTLISTMODULEID_INDEX] = parameter0;
                        parameter0 = new OleDbParameter(MYWISHLISTLISTEMBEDDEDIMAGE_PARAMETERNAME, CommonFormat.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString()));
                        parameter[MYWISHLISTLISTIMAGEFILENAME_INDEX] = parameter0;
                        parameter0 = new OleDbParameter(MYWISHLISTLISTLASTUPDATED_PARAMETERNAME, CommonFormat.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTLASTUPDATED].ToString()));
                        parameter[MYWISHLISTLISTEMBEDDEDIMAGE_INDEX] = parameter0;
                        parameter0 = new OleDbParameter(MYWISHLISTLISTNOTES_PARAMETERNAME, CommonFormat.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTNOTES].ToString()));
                        parameter[MYWISHLISTLISTLASTUPDATED_INDEX] = parameter0;
                        parameter0 = new OleDbParameter(MYWISHLISTLISTSORT_PARAMETERNAME, CommonFormat.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTLISTSORT].ToString()));
                        parameter[MYWISHLISTLISTNOTES_INDEX] = parameter0;

                        // Failure is recorded the same way as an insert failure.
                        bool runSproc = UserDAO.ExecuteSproc(SP_UPDATE, parameter, UserDAO.UserConnectionString);
                        if (!runSproc)
                        {
                            saveFailed = true;
                        }
                    }
                }
            }

            UserDAO = null;
            CommonFormat = null;

            return userDataTable;
        }

        /// <summary>
        /// Handles rows deleted from the table as well as live rows flagged deleted, which reach
        /// this method through Update. The quilt-pattern detail rows are removed before the list
        /// record itself.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            easyQuiltPatternsSystemUserDAO_Handler UserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            String currentChangeCodeText = Enum.GetName(typeof(easyQuiltPatternsSystemUserDAO_Handler.ChangeCode), easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            // A Deleted row's current values can't be read, so its ID comes from the Original
            // version; a live row uses its Default version.
            int id = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTLISTID, systemDataRow.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default].ToString());

            if (systemDataRow.RowState != DataRowState.Deleted)
            {
                // Writes the flag back into the caller's row, so the system table shows the
                // deletion even when the database record is already gone.
                systemDataRow[FIELD_MYWISHLISTLISTISDELETED] = true;

                bool exists = Exists(id);
                if (!exists)
                {
                    // Create then sees the row flagged deleted and inserts nothing, so no record
                    // is written just to be deleted.
                    userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
                }
            }

            // Runs whether or not the record exists, and it passes the same ID that the delete
            // procedure will use.
            bool deleteDetail = deleteMyWishListListQuiltPatterns(id);

            // When detail deletion returns false, the list delete is skipped and saveFailed stays
            // unchanged.
            if (deleteDetail)
            {
                OleDbParameter[] parameter = new OleDbParameter[1];
                OleDbParameter parameter0 = new OleDbParameter(MYWISHLISTLISTID_PARAMETERNAME, id);
                parameter[MYWISHLISTLISTID_INDEX] = parameter0;

                bool result = UserDAO.ExecuteSproc(SP_DELETE, parameter, UserDAO.UserConnectionString);
                if (!result)
                {
                    saveFailed = true;
                }
            }

            UserDAO = null;

            return userDataTable;
        }

        /// <summary>
        /// Delegates to the quilt-pattern class, which removes every pattern entry tied to this
        /// list ID and returns its success flag.
        /// </summary>
        private bool deleteMyWishListListQuiltPatterns(int myWishListListid)
        {
            UserMyWishListQuiltPatterns myWishListListQuiltPatterns = new UserMyWishListQuiltPatterns();
            bool result = myWishListListQuiltPatterns.DeleteByMyWishListList(myWishListListid);

            myWishListListQuiltPatterns = null;

            return result;
        }

        /// <summary>
        /// Runs the single-row select procedure and then filters the result by ID again on the
        /// client side. It returns an empty array when nothing matches.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easyQuiltPatternsSystemUserDAO_Handler UserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameter = new OleDbParameter[1];
            OleDbParameter parameter0 = new OleDbParameter(MYWISHLISTLISTID_PARAMETERNAME, id);
            parameter[MYWISHLISTLISTID_INDEX] = parameter0;

            DataTable userDataTable = UserDAO.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);

            DataRow[] foundDataRows = userDataTable.Select(FIELD_MYWISHLISTLISTID + " = " + id);

            UserDAO = null;
            userDataTable = null;

            return foundDataRows;
        }

        /// <summary>
        /// Searches a table already in memory and returns the first row with the ID, or null.
        /// DataTable.Select returns an empty array rather than null, so the length check decides
        /// the result.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow foundDataRow = null;

            DataRow[] foundDataRows = userDataTable.Select(FIELD_MYWISHLISTLISTID + " = " + id);

            if (foundDataRows != null)
            {
                if (foundDataRows.Length > 0)
                {
                    foundDataRow = foundDataRows[0];
                }
            }

            return foundDataRow;
        }

        /// <summary>
        /// True when the database returns at least one row for the ID. Each call costs one database
        /// query.
        /// </summary>
        public bool Exists(int id)
        {
            bool result = false;

            DataRow[] foundDataRows = Find(id);

            if (foundDataRows.Length > 0)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Compares the string forms of eight columns, leaving out the deleted flag. Example: a
        /// stored sort of 3 and a system sort of "3" both read "3" and count as equal. If either
        /// row is null, the result is false.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool result = false;

            if (userDataRow != null && systemDataRow != null)
            {
                if ((userDataRow[FIELD_MYWISHLISTLISTID].ToString() != systemDataRow[FIELD_MYWISHLISTLISTID].ToString())
                    || (userDataRow[FIELD_MYWISHLISTLISTNAME].ToString() != systemDataRow[FIELD_MYWISHLISTLISTNAME].ToString())
                    || (userDataRow[FIELD_MYWISHLISTLISTMODULEID].ToString() != systemDataRow[FIELD_MYWISHLISTLISTMODULEID].ToString())
                    || (userDataRow[FIELD_MYWISHLISTLISTIMAGEFILENAME].ToString() != systemDataRow[FIELD_MYWISHLISTLISTIMAGEFILENAME].ToString())
                    || (userDataRow[FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString() != systemDataRow[FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString())
                    || (userDataRow[FIELD_MYWISHLISTLISTLASTUPDATED].ToString() != systemDataRow[FIELD_MYWISHLISTLISTLASTUPDATED].ToString())
                    || (userDataRow[FIELD_MYWISHLISTLISTNOTES].ToString() != systemDataRow[FIELD_MYWISHLISTLISTNOTES].ToString())
                    || (userDataRow[FIELD_MYWISHLISTLISTSORT].ToString() != systemDataRow[FIELD_MYWISHLISTLISTSORT].ToString()))
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// The handler receives the last ID handed out together with the max-ID procedure, and its
        /// answer is stored so the next call starts from it.
        /// </summary>
        public int GetNextID()
        {
            easyQuiltPatternsSystemUserDAO_Handler UserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            nextID = UserDAO.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_MYWISHLISTLISTID);

            UserDAO = null;

            return nextID;
        }

        /// <summary>
        /// Seeds the shared counter with the given value and then runs the normal lookup, so the
        /// caller's value is what the handler receives as the starting point.
        /// </summary>
        public int GetNextID(int nextid)
        {
            this.nextID = nextid;

            nextID = GetNextID();

            return nextID;
        }
    }
}
