/*
 * Moves chart-column records between an in-memory DataTable and the user database through named
 * stored procedures. The Load overloads fetch rows with one handler sproc call and pass them, with
 * the caller's table, to the handler's LoadUserData. The Save overloads take each row whose
 * RowState is not Unchanged and send it through SaveData to an insert, update or delete sproc.
 * Create and Update each re-check Exists against the database before acting. A row marked Added
 * whose ID is already stored therefore takes the update path, and a Modified row whose ID is
 * absent takes the insert path. The nextID field carries the last value from GetNextID between
 * calls.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
    public class UserColumns
    {
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "COLUMN";
        public readonly string PLURAL_TABLE_NAME = "COLUMNS";

        /// <summary>
        /// Column names inside the DataTables. Every Select filter (for example "COLUMNID = 5") and
        /// every row indexer below is built from these strings, so they must match the column names
        /// the stored procedures return.
        /// </summary>
        public readonly string FIELD_COLUMNID = "COLUMNID";
        public readonly string FIELD_COLUMNCHARTTYPEID = "COLUMNCHARTTYPEID";
        public readonly string FIELD_CHARTTYPENAME = "CHARTTYPENAME";
        public readonly string FIELD_COLUMNMAPPINGNAME = "COLUMNMAPPINGNAME";
        public readonly string FIELD_COLUMNNAME = "COLUMNNAME";
        public readonly string FIELD_COLUMNWIDTH = "COLUMNWIDTH";
        public readonly string FIELD_COLUMNALIGNMENT = "COLUMNALIGNMENT";
        public readonly string FIELD_COLUMNISDELETED = "COLUMNISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// Stored procedure names handed to the handler. The SELECT ones fill DataTables, and
        /// INSERT, UPDATE and DELETE are run through ExecuteSproc against the handler's
        /// UserConnectionString.
        /// </summary>
        public readonly string SP_SELECT = "COLUMN_SELECT";
        public readonly string SP_SELECT_ALL = "COLUMN_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "COLUMN_SELECT_BYNAME";
        public readonly string SP_SELECT_BYCHARTTYPE = "COLUMN_SELECT_BYCHARTTYPE";
        public readonly string SP_SELECT_MAXID = "COLUMN_SELECT_MAXID";
        public readonly string SP_INSERT = "COLUMN_INSERT";
        public readonly string SP_UPDATE = "COLUMN_UPDATE";
        public readonly string SP_DELETE = "COLUMN_DELETE";

        /// <summary>
        /// Slots in the OleDbParameter arrays. Every single-parameter call puts its only parameter
        /// in slot COLUMNID_INDEX (0), whatever that parameter's name is. Create fills slots 0 to 5
        /// of a six-element array.
        /// </summary>
        public readonly int COLUMNID_INDEX = 0;
        public readonly int COLUMNCHARTTYPEID_INDEX = 1;
        public readonly int COLUMNMAPPINGNAME_INDEX = 2;
        public readonly int COLUMNNAME_INDEX = 3;
        public readonly int COLUMNWIDTH_INDEX = 4;
        public readonly int COLUMNALIGNMENT_INDEX = 5;
        public readonly int COLUMNCHANGECODE_INDEX = 6;

        /// <summary>
        /// Names of the parameters given to the stored procedures; each is paired with a value from
        /// the matching FIELD_ column.
        /// </summary>
        public readonly string COLUMNID_PARAMETERNAME = "@ColumnID";
        public readonly string COLUMNCHARTTYPEID_PARAMETERNAME = "@ColumnChartTypeID";
        public readonly string COLUMNMAPPINGNAME_PARAMETERNAME = "@ColumnMappingName";
        public readonly string COLUMNNAME_PARAMETERNAME = "@ColumnName";
        public readonly string COLUMNWIDTH_PARAMETERNAME = "@ColumnWidth";
        public readonly string COLUMNALIGNMENT_PARAMETERNAME = "@ColumnAlignment";
        public readonly string COLUMNCHANGECODE_PARAMETERNAME = "@ColumnChangeCode";

        /// <summary>
        /// Last ID returned by GetNextID, fed back to the handler on the next call; each new
        /// instance starts at 0.
        /// </summary>
        private int nextID = 0;

        public UserColumns()
        {

        }

        #region Load

        /// <summary>
        /// Fetches every stored column with SP_SELECT_ALL and gives the rows to LoadUserData, with
        /// COLUMNID as the key field and COLUMNISDELETED as the deleted-flag field. The table the
        /// handler returns may be a different object from the argument, so callers must use the
        /// return value.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            zalteRexSystemUserDAO_Handler UserDAOHandler = new zalteRexSystemUserDAO_Handler();

            DataTable userDataTable = UserDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            systemDataTable = UserDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED);

            UserDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Same as the full load, but SP_SELECT is asked for a single ID and that ID is also passed
        /// on to LoadUserData.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            zalteRexSystemUserDAO_Handler UserDAOHandler = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];
            OleDbParameter sqlParameter = new OleDbParameter(COLUMNID_PARAMETERNAME, id);
            sqlParameters[COLUMNID_INDEX] = sqlParameter;
            DataTable userDataTable = UserDAOHandler.GetUserDataTable(SP_SELECT, sqlParameters, TABLE_NAME);
            systemDataTable = UserDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED, id);

            UserDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable, string name)
        {
            zalteRexSystemUserDAO_Handler UserDAOHandler = new zalteRexSystemUserDAO_Handler();
            CommonFormatFunctions CommonFormatFunctions = new CommonFormatFunctions();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];
            OleDbParameter sqlParameter = new OleDbParameter(COLUMNNAME_PARAMETERNAME, CommonFormatFunctions.FormatStringForSave(name));
            sqlParameters[COLUMNID_INDEX] = sqlParameter;
            DataTable userDataTable = UserDAOHandler.GetUserDataTable(SP_SELECT_BYNAME, sqlParameters, TABLE_NAME);
            systemDataTable = UserDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED, FIELD_COLUMNMAPPINGNAME, name);

            UserDAOHandler = null;
            userDataTable = null;
            CommonFormatFunctions = null;

            return systemDataTable;
        }

        /// <summary>
        /// Loads the columns of one chart type. The chart type ID is both the sproc parameter and
        /// the value LoadUserData matches in COLUMNCHARTTYPEID.
        /// </summary>
        public DataTable LoadByChartType(DataTable systemDataTable, int charttypeid)
        {
            zalteRexSystemUserDAO_Handler UserDAOHandler = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];
            OleDbParameter sqlParameter = new OleDbParameter(COLUMNCHARTTYPEID_PARAMETERNAME, charttypeid);
            sqlParameters[COLUMNID_INDEX] = sqlParameter;
            DataTable userDataTable = UserDAOHandler.GetUserDataTable(SP_SELECT_BYCHARTTYPE, sqlParameters, TABLE_NAME);
            systemDataTable = UserDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED, FIELD_COLUMNCHARTTYPEID, charttypeid);
            
            UserDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }
        
        #endregion

        #region Save

        /// <summary>
        /// Reads all stored columns once as the comparison snapshot that Update searches, then
        /// sends each added, modified or deleted row through SaveData. A null table skips the loop,
        /// and the method returns true whenever it does not throw.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            zalteRexSystemUserDAO_Handler UserDAOHandler = new zalteRexSystemUserDAO_Handler();

            DataTable userDataTable = UserDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        userDataTable = SaveData(userDataTable, systemDataRow);
                    }
                }
            }

            // Only the snapshot is committed here. Row states in systemDataTable are left as they
            // were, so a later Save visits the same rows again; Update's IsChanged check keeps
            // unchanged data from being resent.
            userDataTable.AcceptChanges();

            UserDAOHandler = null;
            userDataTable = null;

            return true;
        }

        /// <summary>
        /// Saves at most one row, the first in-memory row with this ID. The snapshot holds only
        /// that ID's stored record. If the table has no COLUMNID column or no matching row, nothing
        /// is written and the same table object is returned.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            zalteRexSystemUserDAO_Handler UserDAOHandler = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];
            OleDbParameter sqlParameter = new OleDbParameter(COLUMNID_PARAMETERNAME, id);
            sqlParameters[COLUMNID_INDEX] = sqlParameter;
            DataTable userDataTable = UserDAOHandler.GetUserDataTable(SP_SELECT, sqlParameters, TABLE_NAME);

            if (systemDataTable.Columns.Contains(FIELD_COLUMNID))
            {
                // The ID is an int, so it is written into the filter unquoted, for example
                // "COLUMNID = 7".
                DataRow[] systemDataRows = systemDataTable.Select(FIELD_COLUMNID + " = " + id);

                if (systemDataRows != null)
                {
                    if (systemDataRows.Length > 0)
                    {
                        if (systemDataRows[0].RowState != DataRowState.Unchanged)
                        {
                            userDataTable = SaveData(userDataTable, systemDataRows[0]);
                        }
                    }
                }
            }

            UserDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        public DataTable Save(DataTable systemDataTable, string name)
        {
            zalteRexSystemUserDAO_Handler UserDAOHandler = new zalteRexSystemUserDAO_Handler();
            CommonFormatFunctions CommonFormatFunctions = new CommonFormatFunctions();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];
            OleDbParameter sqlParameter = new OleDbParameter(COLUMNNAME_PARAMETERNAME, CommonFormatFunctions.FormatStringForSave(name));
            sqlParameters[COLUMNID_INDEX] = sqlParameter;
            DataTable userDataTable = UserDAOHandler.GetUserDataTable(SP_SELECT_BYNAME, sqlParameters, TABLE_NAME);

            if (systemDataTable.Columns.Contains(FIELD_COLUMNMAPPINGNAME))
            {
                // Single quotes are doubled so the name stays one string literal: it's becomes
                // COLUMNMAPPINGNAME = 'it''s'. A null name matches against the empty string.
                DataRow[] systemDataRows = systemDataTable.Select(FIELD_COLUMNMAPPINGNAME + " = '" + (name ?? string.Empty).Replace("'", "''") + "'");
                if (systemDataRows != null)
                {
                    if (systemDataRows.Length > 0)
                    {
                        if (systemDataRows[0].RowState != DataRowState.Unchanged)
                        {
                            userDataTable = SaveData(userDataTable, systemDataRows[0]);
                        }
                    }
                }
            }

            UserDAOHandler = null;
            userDataTable = null;
            CommonFormatFunctions = null;

            return systemDataTable;
        }

        /// <summary>
        /// Picks the write path from the row's RowState. Unchanged and Detached rows match no case
        /// and leave the snapshot untouched.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            zalteRexSystemUserDAO_Handler UserDAOHandler = new zalteRexSystemUserDAO_Handler();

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

            UserDAOHandler = null;

            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // Enum.GetName gives the member name of ChangeCode.ADD, and ToUpper keeps the text in
            // upper case before it is handed on to the three-argument Create.
            string currentChangeCodeText = Enum.GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode),
                                                            zalteRexSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // The ID is read through its text, so an empty or DBNull COLUMNID makes
            // Convert.ToInt32 throw FormatException before any database call.
            int id = Convert.ToInt32(systemDataRow[FIELD_COLUMNID].ToString());

            zalteRexSystemUserDAO_Handler UserDAOHandler = new zalteRexSystemUserDAO_Handler();
            CommonFormatFunctions CommonFormatFunctions = new CommonFormatFunctions();

            // Checks the database, not the snapshot, so an added row whose ID is already stored is
            // routed to Update instead of being inserted twice.
            bool exists = Exists(id);
            if (exists)
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Insert values come from the in-memory row in slot order 0 to 5. Mapping name,
                // name and width pass through FormatStringForSave; ID, chart type and alignment
                // are passed as stored in the row.
                OleDbParameter[] sqlParameters = new OleDbParameter[6];

                OleDbParameter sqlParameter = new OleDbParameter(COLUMNID_PARAMETERNAME, systemDataRow[FIELD_COLUMNID]);
                sqlParameters[COLUMNID_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(COLUMNCHARTTYPEID_PARAMETERNAME, systemDataRow[FIELD_COLUMNCHARTTYPEID]);
                sqlParameters[COLUMNCHARTTYPEID_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(COLUMNMAPPINGNAME_PARAMETERNAME, CommonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_COLUMNMAPPINGNAME].ToString()));
                sqlParameters[COLUMNMAPPINGNAME_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(COLUMNNAME_PARAMETERNAME, CommonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_COLUMNNAME].ToString()));
                sqlParameters[COLUMNNAME_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(COLUMNWIDTH_PARAMETERNAME, CommonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_COLUMNWIDTH].ToString()));
                sqlParameters[COLUMNWIDTH_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(COLUMNALIGNMENT_PARAMETERNAME, systemDataRow[FIELD_COLUMNALIGNMENT]);
                sqlParameters[COLUMNALIGNMENT_INDEX] = sqlParameter;

                bool result = UserDAOHandler.ExecuteSproc(SP_INSERT, sqlParameters, UserDAOHandler.UserConnectionString);
            }

            UserDAOHandler = null;
            CommonFormatFunctions = null;

            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            // Same as the Create wrapper but with the text of ChangeCode.CHANGE.
            string currentChangeCodeText = Enum.GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode),
                                                            zalteRexSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int id = Convert.ToInt32(systemDataRow[FIELD_COLUMNID].ToString());

            zalteRexSystemUserDAO_Handler UserDAOHandler = new zalteRexSystemUserDAO_Handler();
            CommonFormatFunctions CommonFormatFunctions = new CommonFormatFunctions();

            bool exists = Exists(id);
            // If the ID is not stored, Create runs instead. Create re-queries Exists, finds it
            // false again and inserts, so the two methods do not bounce between each other.
            if (!exists)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                bool isChanged = false;

                // Looks for the stored copy in the snapshot passed in, not in the database. With
                // Save(DataTable, string) that snapshot comes from a name query and can lack this
                // ID.
                DataRow userDataRow = Find(userDataTable, id);
                if (userDataRow != null)
                {
                    isChanged = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    // If the snapshot has no copy to compare against, the row is treated as
                    // changed and sent to the update sproc.
                    isChanged = true;
                }

                // SP_UPDATE runs only when IsChanged found a difference, so re-saving an unedited
                // row costs the Exists query and nothing more.
                if (isChanged)
                {
                    OleDbParameter[] sqlParameters = new OleDbParameter[6];

                    OleDbParameter sqlParameter = new OleDbParameter(COLUMNID_PARAMETERNAME, systemDataRow[FIELD_COLUMNID]);
                    sqlParameters[COLUMNALIGNMENT_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(COLUMNCHARTTYPEID_PARAMETERNAME, systemDataRow[FIELD_COLUMNCHARTTYPEID]);
                    sqlParameters[COLUMNID_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(COLUMNMAPPINGNAME_PARAMETERNAME, CommonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_COLUMNMAPPINGNAME].ToString()));
                    sqlParameters[COLUMNCHARTTYPEID_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(COLUMNNAME_PARAMETERNAME, CommonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_COLUMNNAME].ToString()));
                    sqlParameters[COLUMNMAPPINGNAME_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(COLUMNWIDTH_PARAMETERNAME, systemDataRow[FIELD_COLUMNWIDTH].ToString());
                    sqlParameters[COLUMNNAME_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(COLUMNALIGNMENT_PARAMETERNAME, systemDataRow[FIELD_COLUMNALIGNMENT]);
                    sqlParameters[COLUMNWIDTH_INDEX] = sqlParameter;

                    bool result = UserDAOHandler.ExecuteSproc(SP_UPDATE, sqlParameters, UserDAOHandler.UserConnectionString);
                }
            }

            UserDAOHandler = null;
            CommonFormatFunctions = null;

            return userDataTable;
        }

        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            zalteRexSystemUserDAO_Handler UserDAOHandler = new zalteRexSystemUserDAO_Handler();

            // Text of ChangeCode.DELETE, passed to Create when the row has to be inserted before
            // it is deleted.
            string currentChangeCodeText = Enum.GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode),
                                                            zalteRexSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            int id = Convert.ToInt32(systemDataRow[FIELD_COLUMNID].ToString());

            // The deleted flag is set on the in-memory row before anything else, so a row inserted
            // by the Create call below already carries the flag.
            systemDataRow[FIELD_COLUMNISDELETED] = true;

            bool exists = Exists(id);
            // A row that was never stored is inserted first, so the delete sproc then acts on an
            // existing record.
            if (!exists)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }

            OleDbParameter[] sqlParameters = new OleDbParameter[6];
            OleDbParameter sqlParameter = new OleDbParameter(COLUMNID_PARAMETERNAME, UserDAOHandler.ConvertBooleanToInt(UserDAOHandler.ConvertStringToBoolean(systemDataRow[FIELD_COLUMNID].ToString())));
            sqlParameters[COLUMNID_INDEX] = sqlParameter;
            bool result = UserDAOHandler.ExecuteSproc(SP_DELETE, sqlParameters, UserDAOHandler.UserConnectionString);

            UserDAOHandler = null;

            return userDataTable;
        }

        #endregion

        #region Data Check

        /// <summary>
        /// Queries SP_SELECT for one ID and then filters the result again on COLUMNID, so any
        /// returned rows with another ID are dropped. Returns an empty array when nothing is
        /// stored; the result is never null.
        /// </summary>
        public DataRow[] Find(int id)
        {
            zalteRexSystemUserDAO_Handler UserDAOHandler = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];
            OleDbParameter sqlParameter = new OleDbParameter(COLUMNID_PARAMETERNAME, id);
            sqlParameters[COLUMNID_INDEX] = sqlParameter;
            DataTable userDataTable = UserDAOHandler.GetUserDataTable(SP_SELECT, sqlParameters, TABLE_NAME);

            DataRow[] userDataRows = userDataTable.Select(FIELD_COLUMNID + " = " + id);

            UserDAOHandler = null;
            userDataTable = null;

            return userDataRows;
        }

        /// <summary>
        /// Searches a table already in memory, with no database call. Returns the first row whose
        /// COLUMNID equals id, or null when there is none.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow userDataRow = null;

            DataRow[] userDataRows = userDataTable.Select(FIELD_COLUMNID + " = " + id);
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
        /// Each call runs a database query through Find(int). Create, Update and Delete each call
        /// it once per row, so every saved row costs at least one extra round trip.
        /// </summary>
        public bool Exists(int id)
        {
            bool exists = false;

            DataRow[] userDataRows = Find(id);
            if (userDataRows.Length > 0)
            {
                exists = true;
            }

            return exists;
        }

        /// <summary>
        /// Compares the six stored fields as text and returns false if either row is null. An int
        /// width of 100 and a string "100" count as equal. A DBNull and an empty string also count
        /// as equal, because DBNull.ToString() is empty.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool changed = false;

            if (userDataRow != null && systemDataRow != null)
            {
                if (userDataRow[FIELD_COLUMNID].ToString() != systemDataRow[FIELD_COLUMNID].ToString()
                    || userDataRow[FIELD_COLUMNCHARTTYPEID].ToString() != systemDataRow[FIELD_COLUMNCHARTTYPEID].ToString()
                    || userDataRow[FIELD_COLUMNMAPPINGNAME].ToString() != systemDataRow[FIELD_COLUMNMAPPINGNAME].ToString()
                    || userDataRow[FIELD_COLUMNNAME].ToString() != systemDataRow[FIELD_COLUMNNAME].ToString()
                    || userDataRow[FIELD_COLUMNWIDTH].ToString() != systemDataRow[FIELD_COLUMNWIDTH].ToString()
                    || userDataRow[FIELD_COLUMNALIGNMENT].ToString() != systemDataRow[FIELD_COLUMNALIGNMENT].ToString())
                {
                    changed = true;
                }
            }

            return changed;
        }

        #endregion

        /// <summary>
        /// Hands the current nextID to the handler together with the max-ID sproc, table and key
        /// field names, and stores whatever it returns for the next call.
        /// </summary>
        public int GetNextID()
        {
            zalteRexSystemUserDAO_Handler UserDAOHandler = new zalteRexSystemUserDAO_Handler();

            nextID = UserDAOHandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_COLUMNID);

            UserDAOHandler = null;

            return nextID;
        }

        /// <summary>
        /// Seeds nextID with the caller's value before asking the handler, so the handler starts
        /// from that value instead of the stored one.
        /// </summary>
        public int GetNextID(int nextid)
        {
            nextID = nextid;

            nextID = GetNextID();

            return nextID;
        }
    }
}
