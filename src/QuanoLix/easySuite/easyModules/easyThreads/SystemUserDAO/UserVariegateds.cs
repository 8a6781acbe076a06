/*
 * Moves variegated colour rows between an in-memory system DataTable and a user database, using
 * OLE DB stored procedures run through easyThreadsSystemUserDAO_Handler. The Load methods read
 * user rows (all of them, one ID within one thread, or one thread) and give them to the handler to
 * combine with the supplied table. Save passes each row whose RowState is not Unchanged to
 * SaveData, which sends it to Create, Update or Delete. Those methods check Exists, which is a
 * fresh database query, and fall back on each other: inserting an existing ID becomes an update,
 * and updating a missing ID becomes an insert, with the caller's change code kept in both cases.
 * Every method creates its own handler, and the only state kept between calls is nextID, used by
 * GetNextID.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    public class UserVariegateds
    {
        public DataTable currentDataTable;

        /// <summary>
        /// Table name given to the handler for every read in this class, and to its GetNextID call.
        /// </summary>
        public readonly string TABLE_NAME = "VARIEGATED";
        public readonly string PLURAL_TABLE_NAME = "VARIEGATEDS";
        public readonly string THREAD_TABLE_NAME="THREAD";
        public readonly string COLORFAMILY_TABLE_NAME = "CATEGORYITEM";

        /// <summary>
        /// Column names shared by the system and user tables; IsChanged compares all of these
        /// except THREADNAME and COLORFAMILYNAME.
        /// </summary>
        public readonly string FIELD_COLORID = "COLORID";
        public readonly string FIELD_COLORTHREADID = "COLORTHREADID";
        public readonly string FIELD_THREADNAME = "THREADNAME";
        public readonly string FIELD_COLORCOLORFAMILYID = "COLORFAMILYID";
        public readonly string FIELD_COLORFAMILYNAME = "COLORFAMILYNAME";
        public readonly string FIELD_COLORRED = "COLORRED";
        public readonly string FIELD_COLORGREEN = "COLORGREEN";
        public readonly string FIELD_COLORBLUE = "COLORBLUE";
        public readonly string FIELD_COLORSWATCH = "COLORSWATCH";
        public readonly string FIELD_COLORISDELETED = "COLORISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        public readonly string FIELD_THREADID = "THREADID";
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";

        public readonly string SP_SELECT = "VARIEGATED_SELECT";
        public readonly string SP_SELECT_ALL = "VARIEGATED_SELECT_ALL";
        public readonly string SP_SELECT_BYIDANDTHREAD = "VARIEGATED_SELECT_BYIDANDTHREAD";
        public readonly string SP_SELECT_BYTHREAD = "VARIEGATED_SELECT_BYTHREAD";
        public readonly string SP_SELECT_MAXID = "VARIEGATED_SELECT_MAXID";
        public readonly string SP_INSERT = "VARIEGATED_INSERT";
        public readonly string SP_UPDATE = "VARIEGATED_UPDATE";
        public readonly string SP_DELETE = "VARIEGATED_DELETE";

        /// <summary>
        /// Array slots used when building OleDbParameter arrays; they run from 0 to 8, so a full
        /// array has nine entries.
        /// </summary>
        public readonly int COLORID_INDEX = 0;
        public readonly int COLORTHREADID_INDEX = 1;
        public readonly int COLORCOLORFAMILYID_INDEX = 2;
        public readonly int COLORRED_INDEX = 3;
        public readonly int COLORGREEN_INDEX = 4;
        public readonly int COLORBLUE_INDEX = 5;
        public readonly int COLORSWATCH_INDEX = 6;
        public readonly int COLORISDELETED_INDEX = 7;
        public readonly int CHANGECODE_INDEX = 8;

        public readonly string COLORID_PARAMETERNAME = "@ColorID";
        public readonly string COLORTHREADID_PARAMETERNAME = "@ColorThreadID";
        public readonly string COLORCOLORFAMILYID_PARAMETERNAME = "@ColorFamilyID";
        public readonly string COLORRED_PARAMETERNAME = "@ColorRed";
        public readonly string COLORGREEN_PARAMETERNAME = "@ColorGreen";
        public readonly string COLORBLUE_PARAMETERNAME = "@ColorBlue";
        public readonly string COLORSWATCH_PARAMETERNAME = "@ColorSwatch";
        public readonly string COLORISDELETED_PARAMETERNAME = "@ColorIsDeleted";
        public readonly string CHANGECODE_PARAMETERNAME = "@ChangeCode";

        /// <summary>
        /// Last ID returned by GetNextID and passed back to the handler on the next call; it starts
        /// at 0 for each new instance.
        /// </summary>
        int nextID = 0;

        public UserVariegateds()
        {
        }

        /// <summary>
        /// Reads every user row through SP_SELECT_ALL with no parameters. It hands that row set and
        /// the system table to the handler's LoadUserData, along with COLORID as the key column and
        /// COLORISDELETED as the flag column, and returns whatever table the handler returns.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easyThreadsSystemUserDAO_Handler helper = new easyThreadsSystemUserDAO_Handler();
            DataTable userDataTable = helper.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            systemDataTable = helper.LoadUserData(systemDataTable, userDataTable, FIELD_COLORID, FIELD_COLORISDELETED);
            helper = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Like Load(DataTable) but limited to one ID within one thread. The ID goes in slot 0 and
        /// the thread in slot 1 of a two-entry array, and both values are also passed to
        /// LoadUserData with their column names.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int threadid, int id)
        {
            easyThreadsSystemUserDAO_Handler helper = new easyThreadsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[2];
            OleDbParameter parameter = new OleDbParameter(COLORID_PARAMETERNAME, id);
            parameters[COLORID_INDEX] = parameter;
            parameter = new OleDbParameter(COLORTHREADID_PARAMETERNAME, threadid);
            parameters[COLORTHREADID_INDEX] = parameter;

            DataTable userDataTable = helper.GetUserDataTable(SP_SELECT_BYIDANDTHREAD, parameters, TABLE_NAME);
            systemDataTable = helper.LoadUserData(systemDataTable, userDataTable, FIELD_COLORID, FIELD_COLORTHREADID, FIELD_COLORISDELETED, id, threadid);
            helper = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Loads the user rows of a single thread; COLORID_INDEX is 0, so the thread parameter
        /// fills the only slot of the one-entry array.
        /// </summary>
        public DataTable LoadByThread(DataTable systemDataTable, int threadid)
        {
            easyThreadsSystemUserDAO_Handler helper = new easyThreadsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(COLORTHREADID_PARAMETERNAME, threadid);
            parameters[COLORID_INDEX] = parameter;

            DataTable userDataTable = helper.GetUserDataTable(SP_SELECT_BYTHREAD, parameters, TABLE_NAME);
            systemDataTable = helper.LoadUserData(systemDataTable, userDataTable, FIELD_COLORTHREADID, FIELD_COLORISDELETED, threadid);
            helper = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Writes back every system row whose RowState is not Unchanged, comparing each against one
        /// snapshot of all user rows read at the start. It returns true on every path that does not
        /// throw, and a null system table simply skips the loop.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            easyThreadsSystemUserDAO_Handler helper = new easyThreadsSystemUserDAO_Handler();
            DataTable userDataTable = helper.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (systemDataTable != null)
            {
                foreach (DataRow row in systemDataTable.Rows)
                {
                    // Only Added, Modified and Deleted rows reach SaveData, so a system table that
                    // has already had AcceptChanges called on it saves nothing.
                    if (row.RowState != DataRowState.Unchanged)
                    {
                        userDataTable = SaveData(userDataTable, row);
                    }
                }
            }

            // Only the user snapshot is accepted here; the system table's rows keep their pending
            // states, so calling Save again visits the same rows again.
            userDataTable.AcceptChanges();

            helper = null;
            userDataTable = null;

            return true;
        }

        /// <summary>
        /// Saves the one system row whose COLORID equals id, comparing it against the user row
        /// SP_SELECT returns for that ID. Nothing is written if the table is null, has no COLORID
        /// column or has no matching row, and only the first match is used. The system table is
        /// returned as it was passed in.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            easyThreadsSystemUserDAO_Handler helper = new easyThreadsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(COLORID_PARAMETERNAME, id);
            parameters[COLORID_INDEX] = parameter;
            DataTable userDataTable = helper.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            DataRow[] systemDataRows;
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_COLORID))
                {
                    // Select with only a filter searches current rows, so a row in Deleted state
                    // is not matched here. Example: id 42 produces the filter "COLORID = 42".
                    systemDataRows = systemDataTable.Select(FIELD_COLORID + " = " + id);
                    if (systemDataRows.Length > 0)
                    {
                        userDataTable = SaveData(userDataTable, systemDataRows[0]);
                    }
                }
            }

            helper = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Added rows go to Create, Modified rows to Update and Deleted rows to Delete; any other
        /// state leaves the user table as it is.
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
                default:
                    break;
            }
            return userDataTable;
        }

        /// <summary>
        /// Enum.GetName returns the member name, so the change code text sent with the insert is
        /// "ADD".
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Inserts the row through SP_INSERT unless its ID already exists in the user database; in
        /// that case Update takes over with the same change code, so adding the same ID again does
        /// not insert it twice. The ID must convert to Int32: DBNull turns into "" and makes
        /// Convert.ToInt32 throw.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int id = Convert.ToInt32(systemDataRow[FIELD_COLORID].ToString());
            easyThreadsSystemUserDAO_Handler helper = new easyThreadsSystemUserDAO_Handler();
            
            bool bSuccess;
            if (Exists(id) == true)
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The insert sends the row's ID, thread, colour family, red, green and blue
                // values, its swatch as a string, and the change code text; it does not send the
                // deleted flag.
                OleDbParameter[] parameters = new OleDbParameter[8];
                OleDbParameter parameter = new OleDbParameter(COLORID_PARAMETERNAME, systemDataRow[FIELD_COLORID]);
                parameters[COLORID_INDEX] = parameter;
                parameter = new OleDbParameter(COLORTHREADID_PARAMETERNAME, systemDataRow[FIELD_COLORTHREADID]);
                parameters[COLORTHREADID_INDEX] = parameter;
                parameter = new OleDbParameter(COLORCOLORFAMILYID_PARAMETERNAME, systemDataRow[FIELD_COLORCOLORFAMILYID]);
                parameters[COLORCOLORFAMILYID_INDEX] = parameter;
                parameter = new OleDbParameter(COLORRED_PARAMETERNAME, systemDataRow[FIELD_COLORRED]);
                parameters[COLORRED_INDEX] = parameter;
                parameter = new OleDbParameter(COLORGREEN_PARAMETERNAME, systemDataRow[FIELD_COLORGREEN]);
                parameters[COLORGREEN_INDEX] = parameter;
                parameter = new OleDbParameter(COLORBLUE_PARAMETERNAME, systemDataRow[FIELD_COLORBLUE]);
                parameters[COLORBLUE_INDEX] = parameter;
                parameter = new OleDbParameter(COLORSWATCH_PARAMETERNAME, systemDataRow[FIELD_COLORSWATCH].ToString());
                parameters[COLORSWATCH_INDEX] = parameter;
                parameter = new OleDbParameter(CHANGECODE_PARAMETERNAME, currentChangeCodeText);
                parameters[COLORISDELETED_INDEX] = parameter;

                bSuccess = helper.ExecuteSproc(SP_INSERT, parameters, helper.UserConnectionString);
            }
            return userDataTable;
        }

        /// <summary>
        /// Update wrapper whose change code text, taken from ChangeCode.CHANGE, is "CHANGE".
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Runs SP_UPDATE only when the row differs from the user snapshot; if the user database
        /// does not yet have the row's ID, the row is inserted instead with the same change code.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int id = Convert.ToInt32(systemDataRow[FIELD_COLORID].ToString());
            easyThreadsSystemUserDAO_Handler helper = new easyThreadsSystemUserDAO_Handler();

            if (Exists(id) == false)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The snapshot is the table Save passed in, not a fresh read; if it lacks the row
                // even though Exists found it, the row counts as changed and the update still
                // runs.
                DataRow userDataRow = Find(userDataTable, id);
                bool bIsChanged = false;
                if (userDataRow != null)
                {
                    bIsChanged = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    bIsChanged = true;
                }
                if (bIsChanged != false)
                {
                    // Unlike the insert, the update carries all nine columns, including
                    // COLORISDELETED and the row's own CHANGECODE value rather than the change
                    // code argument.
                    OleDbParameter[] parameters = new OleDbParameter[9];
                    OleDbParameter parameter = new OleDbParameter(COLORID_PARAMETERNAME, systemDataRow[FIELD_COLORID]);
                    parameters[CHANGECODE_INDEX] = parameter;
                    parameter = new OleDbParameter(COLORTHREADID_PARAMETERNAME, systemDataRow[FIELD_COLORTHREADID]);
                    parameters[COLORID_INDEX] = parameter;
                    parameter = new OleDbParameter(COLORCOLORFAMILYID_PARAMETERNAME, systemDataRow[FIELD_COLORCOLORFAMILYID]);
                    parameters[COLORTHREADID_INDEX] = parameter;
                    parameter = new OleDbParameter(COLORRED_PARAMETERNAME, systemDataRow[FIELD_COLORRED]);
                    parameters[COLORCOLORFAMILYID_INDEX] = parameter;
                    parameter = new OleDbParameter(COLORGREEN_PARAMETERNAME, systemDataRow[FIELD_COLORGREEN]);
                    parameters[COLORRED_INDEX] = parameter;
                    parameter = new OleDbParameter(COLORBLUE_PARAMETERNAME, systemDataRow[FIELD_COLORBLUE]);
                    parameters[COLORGREEN_INDEX] = parameter;
                    parameter = new OleDbParameter(COLORSWATCH_PARAMETERNAME, systemDataRow[FIELD_COLORSWATCH].ToString());
                    parameters[COLORBLUE_INDEX] = parameter;
                    parameter = new OleDbParameter(COLORISDELETED_PARAMETERNAME, systemDataRow[FIELD_COLORISDELETED]);
                    parameters[COLORSWATCH_INDEX] = parameter;
                    parameter = new OleDbParameter(CHANGECODE_PARAMETERNAME, systemDataRow[FIELD_CHANGECODE]);
                    parameters[COLORISDELETED_INDEX] = parameter;

                    bool bSuccess = helper.ExecuteSproc(SP_UPDATE, parameters, helper.UserConnectionString);
                }
            }

            return userDataTable;
        }

        /// <summary>
        /// Soft-deletes a row. Its deleted flag is set to true; if the user database has no record
        /// of the ID, the row is first inserted under the "DELETE" change code; then SP_DELETE runs
        /// with only the ID.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            easyThreadsSystemUserDAO_Handler helper = new easyThreadsSystemUserDAO_Handler();

            string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            // A row already in Deleted state is first restored to its original version, so its
            // values can be read and the flag set on it.
            if (systemDataRow.RowState == DataRowState.Deleted)
            {
                systemDataRow.RejectChanges();
            }
            // Writing the flag after RejectChanges puts the row in Modified state, so the system
            // table keeps the row, flagged, instead of dropping it.
            int id = Convert.ToInt32(systemDataRow[FIELD_COLORID].ToString());
            systemDataRow[FIELD_COLORISDELETED] = true;

            if (Exists(id) == false)
            {
                // Create checks Exists again, finds nothing, and inserts with the DELETE text
                // while the row's flag is already true.
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(COLORID_PARAMETERNAME, systemDataRow[FIELD_COLORID]);
            parameters[COLORID_INDEX] = parameter;

            bool bSuccess = helper.ExecuteSproc(SP_DELETE, parameters, helper.UserConnectionString);
            helper = null;
            return userDataTable;
        }

        /// <summary>
        /// Reads the user record for id through SP_SELECT and then filters the result on COLORID
        /// again; the array returned is empty, never null, when there is no such row.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easyThreadsSystemUserDAO_Handler helper = new easyThreadsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(COLORID_PARAMETERNAME, id);
            parameters[COLORID_INDEX] = parameter;

            DataTable userDataTable = helper.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            DataRow[] userDataRows = userDataTable.Select(FIELD_COLORID + " = " + id);
            helper = null;
            userDataTable = null;

            return userDataRows;
        }

        /// <summary>
        /// Searches a table that is already loaded, without touching the database, and returns the
        /// first row with the ID or null.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow userDataRow = null;
            DataRow[] userDataRows = userDataTable.Select(FIELD_COLORID + " = " + id);
            if (userDataRows != null)
            {
                if (userDataRows.Length > 0)
                {
                    userDataRow = userDataRows[0];
                }
            }
            return userDataRow;
        }

        /// <summary>
        /// True when the user database has at least one row for id. Each call runs a new SP_SELECT
        /// through Find, so every Create and Update makes a round trip before writing.
        /// </summary>
        public bool Exists(int id)
        {
            bool bSuccess = false;
            DataRow[] userDataRows = Find(id);

            if (userDataRows.Length > 0)
            {
                bSuccess = true;
            }

            return bSuccess;
        }

        /// <summary>
        /// Compares nine columns by their string forms, so 5 and "5" are equal, and DBNull equals
        /// an empty string because DBNull.ToString() returns "". Returns false when either row is
        /// null. Both rows must have every compared column, CHANGECODE included, or the column
        /// indexer throws.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool bIsChanged = false;
            if (userDataRow != null && systemDataRow != null)
            {
                if (userDataRow[FIELD_COLORID].ToString() != systemDataRow[FIELD_COLORID].ToString() ||
                    userDataRow[FIELD_COLORTHREADID].ToString() != systemDataRow[FIELD_COLORTHREADID].ToString() ||
                    userDataRow[FIELD_COLORCOLORFAMILYID].ToString() != systemDataRow[FIELD_COLORCOLORFAMILYID].ToString() ||
                    userDataRow[FIELD_COLORRED].ToString() != systemDataRow[FIELD_COLORRED].ToString() ||
                    userDataRow[FIELD_COLORGREEN].ToString() != systemDataRow[FIELD_COLORGREEN].ToString() ||
                    userDataRow[FIELD_COLORBLUE].ToString() != systemDataRow[FIELD_COLORBLUE].ToString() ||
                    userDataRow[FIELD_COLORSWATCH].ToString() != systemDataRow[FIELD_COLORSWATCH].ToString() ||
                    userDataRow[FIELD_COLORISDELETED].ToString() != systemDataRow[FIELD_COLORISDELETED].ToString() ||
                    userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString())
                {
                    bIsChanged = true;
                }
            }
            return bIsChanged;
        }

        /// <summary>
        /// Gives the handler the last issued ID together with the max-ID procedure, the table and
        /// the key column, then stores the result so the next call starts from it.
        /// </summary>
        public int GetNextID()
        {
            easyThreadsSystemUserDAO_Handler helper = new easyThreadsSystemUserDAO_Handler();
            nextID = helper.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_COLORID);
            helper = null;
            return nextID;
        }

        /// <summary>
        /// Replaces the stored ID with the caller's value before asking the handler, discarding
        /// whatever this instance had issued before.
        /// </summary>
        public int GetNextID(int nextid)
        {
            nextID = nextid;
            nextID = GetNextID();
            return nextID;
        }
    }
}
