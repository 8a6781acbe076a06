/*
 * Moves product-line rows between an in-memory DataTable and stored procedures called through
 * OleDb, loading user-side rows into the caller's table and writing its pending changes back. Each
 * public Load or Save creates its own easyFabricsSystemUserDAO_Handler and fetches a user table
 * with a select procedure. That table is then either merged into the caller's table or used as a
 * snapshot while the caller's rows are walked by RowState. SaveData sends Added rows to Create,
 * Modified rows to Update and Deleted rows to Delete; these call one another after a fresh
 * database Exists check, so one row can be inserted and then updated or deleted in the same pass.
 * Field, procedure and parameter names and parameter positions are readonly instance fields, and
 * nextID is the only field any method writes.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    public class UserLines
    {
        public DataTable currentDataTable;

        /// <summary>
        /// Passed to the handler as the table name for every select and for GetNextID.
        /// </summary>
        public readonly string TABLE_NAME = "LINE";
        public readonly string PLURAL_TABLE_NAME = "LINES";

        /// <summary>
        /// Column names used both as DataRow indexers and inside DataTable.Select filter text.
        /// </summary>
        public readonly string FIELD_LINEID = "LINEID";
        public readonly string FIELD_LINEMANUFACTURERID = "LINEMANUFACTURERID";
        public readonly string FIELD_LINENAME = "LINENAME";
        public readonly string FIELD_LINEDESCRIPTION = "LINEDESCRIPTION";
        public readonly string FIELD_LINEPARENTID = "LINEPARENTID";
        public readonly string FIELD_LINELASTUPDATED = "LINELASTUPDATED";
        public readonly string FIELD_LINEISDELETED = "LINEISDELETED";

        /// <summary>
        /// Read only in IsChanged, so both rows compared there must contain this column or the
        /// string indexer throws ArgumentException.
        /// </summary>
        public readonly string FIELD_CHANGECODE = "ChangeCode";

        /// <summary>
        /// Stored procedure names handed to the handler; the select ones return the user table, the
        /// rest go through ExecuteSproc.
        /// </summary>
        public readonly string SP_SELECT = "LINE_SELECT";
        public readonly string SP_SELECT_ALL = "LINE_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "LINE_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMANUFACTURER = "LINE_SELECT_BYMANUFACTURER";
        public readonly string SP_SELECT_MAXID = "LINE_SELECT_MAXID";
        public readonly string SP_INSERT = "LINE_INSERT";
        public readonly string SP_UPDATE = "LINE_UPDATE";
        public readonly string SP_DELETE = "LINE_DELETE";

        /// <summary>
        /// Slots in the OleDbParameter arrays: Create fills all seven in column order, the
        /// one-parameter selects and the delete use slot 0, and Update reuses these constants to
        /// place its six parameters in a different order.
        /// </summary>
        public readonly int LINEID_INDEX = 0;
        public readonly int LINEMANUFACTURERID_INDEX = 1;
        public readonly int LINENAME_INDEX = 2;
        public readonly int LINEDESCRIPTION_INDEX = 3;
        public readonly int LINEPARENTID_INDEX = 4;
        public readonly int LINELASTUPDATED_INDEX = 5;
        public readonly int LINEISDELETED_INDEX = 6;

        public readonly string LINEID_PARAMETERNAME = "@LineID";
        public readonly string LINEMANUFACTURERID_PARAMETERNAME = "@LineManufacturerID";
        public readonly string LINENAME_PARAMETERNAME = "@LineName";
        public readonly string LINEDESCRIPTION_PARAMETERNAME = "@LineDescription";
        public readonly string LINEPARENTID_PARAMETERNAME = "@LineParentID";
        public readonly string LINELASTUPDATED_PARAMETERNAME = "@LineLastUpdated";
        public readonly string LINEISDELETED_PARAMETERNAME = "@LineIsDeleted";

        /// <summary>
        /// Starts at 0 and keeps the last value returned by GetNextID, which the handler receives
        /// as its starting point on the next call.
        /// </summary>
        private int nextID = 0;

        public UserLines()
        {
        }

        /// <summary>
        /// Fetches every user row with LINE_SELECT_ALL and returns whatever table the handler's
        /// LoadUserData produces from merging it into systemDataTable, keyed on LINEID with
        /// LINEISDELETED as the deletion flag.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easyFabricsSystemUserDAO_Handler easyFabricsSystemUserDAO_Handler_ = new easyFabricsSystemUserDAO_Handler();
            DataTable userDataTable = easyFabricsSystemUserDAO_Handler_.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            systemDataTable = easyFabricsSystemUserDAO_Handler_.LoadUserData(systemDataTable, userDataTable, FIELD_LINEID, FIELD_LINEISDELETED);
            easyFabricsSystemUserDAO_Handler_ = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Same as the full load but the select returns only the row for id, and id is passed on to
        /// the merge.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easyFabricsSystemUserDAO_Handler easyFabricsSystemUserDAO_Handler_ = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] selectParameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(LINEID_PARAMETERNAME, id);
            selectParameters[LINEID_INDEX] = parameter;
            DataTable userDataTable = easyFabricsSystemUserDAO_Handler_.GetUserDataTable(SP_SELECT, selectParameters, TABLE_NAME);
            systemDataTable = easyFabricsSystemUserDAO_Handler_.LoadUserData(systemDataTable, userDataTable, FIELD_LINEID, FIELD_LINEISDELETED, id);
            easyFabricsSystemUserDAO_Handler_ = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// The name goes into slot 0, and the merge is also given the name column and value so it
        /// can match on LINENAME.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, string name)
        {
            easyFabricsSystemUserDAO_Handler easyFabricsSystemUserDAO_Handler_ = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            OleDbParameter[] selectParameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(LINENAME_PARAMETERNAME, name);
            selectParameters[LINEID_INDEX] = parameter;
            DataTable userDataTable = easyFabricsSystemUserDAO_Handler_.GetUserDataTable(SP_SELECT_BYNAME, selectParameters, TABLE_NAME);
            systemDataTable = easyFabricsSystemUserDAO_Handler_.LoadUserData(systemDataTable, userDataTable, FIELD_LINEID, FIELD_LINENAME, FIELD_LINEISDELETED, name);
            easyFabricsSystemUserDAO_Handler_ = null;
            userDataTable = null;
            commonFormatFunctions = null;
            return systemDataTable;
        }

        /// <summary>
        /// Selects by manufacturer on the database side, then after the merge removes from
        /// systemDataTable every row with another manufacturer id, including rows the caller
        /// already held.
        /// </summary>
        public DataTable LoadByManufacturer(DataTable systemDataTable, int manufacturerID)
        {
            easyFabricsSystemUserDAO_Handler easyFabricsSystemUserDAO_Handler_ = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] selectParameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(LINEMANUFACTURERID_PARAMETERNAME, manufacturerID);
            selectParameters[LINEID_INDEX] = parameter;
            DataTable userDataTable = easyFabricsSystemUserDAO_Handler_.GetUserDataTable(SP_SELECT_BYMANUFACTURER, selectParameters, TABLE_NAME);
            systemDataTable = easyFabricsSystemUserDAO_Handler_.LoadUserData(systemDataTable, userDataTable, FIELD_LINEID, FIELD_LINEISDELETED);

            //Remove rows that do not have the same manufacturer id.
            for (int currentRowIndex = systemDataTable.Rows.Count - 1; currentRowIndex >= 0; currentRowIndex--)
            {
                DataRow currentDataRow = systemDataTable.Rows[currentRowIndex];
                // A DBNull manufacturer id becomes an empty string, which Convert.ToInt32 rejects
                // with a FormatException.
                if (Convert.ToInt32(currentDataRow[FIELD_LINEMANUFACTURERID].ToString()) != manufacturerID)
                {
                    // Delete removes an Added row at once instead of marking it, so the loop runs
                    // from the end to keep the indexes still to visit valid.
                    currentDataRow.Delete();
                }
            }

            // Drops the marked rows, but also commits every other pending change in
            // systemDataTable, so rows edited and not yet saved lose their Added or Modified
            // state.
            systemDataTable.AcceptChanges();

            easyFabricsSystemUserDAO_Handler_ = null;
            userDataTable = null;
            return systemDataTable;
        }

        public bool Save(DataTable systemDataTable)
        {
            easyFabricsSystemUserDAO_Handler easyFabricsSystemUserDAO_Handler_ = new easyFabricsSystemUserDAO_Handler();
            // Snapshot of all user rows, used only by Update to decide whether a row differs;
            // nothing in this class changes it, so rows inserted during this save never appear in
            // it.
            DataTable userDataTable = easyFabricsSystemUserDAO_Handler_.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    userDataTable = SaveData(userDataTable, systemDataRow);
                }
                // Resets all rows to Unchanged and removes Deleted ones, so a second Save sends
                // nothing; it runs after the loop because removing rows inside the foreach would
                // alter the collection being enumerated.
                systemDataTable.AcceptChanges();
            }
            easyFabricsSystemUserDAO_Handler_ = null;
            userDataTable = null;

            // ExecuteSproc results are not looked at, so true is returned in every case.
            return true;
        }

        /// <summary>
        /// Saves at most the first row whose LINEID equals id, with a snapshot holding only that
        /// id; row states are left as they are and the same table is returned.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            easyFabricsSystemUserDAO_Handler easyFabricsSystemUserDAO_Handler_ = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] selectParameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(LINEID_PARAMETERNAME, id);
            selectParameters[LINEID_INDEX] = parameter;
            DataTable userDataTable = easyFabricsSystemUserDAO_Handler_.GetUserDataTable(SP_SELECT, selectParameters, TABLE_NAME);

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_LINEID) == true)
                {
                    // Filter text is built by concatenation, e.g. id 42 gives "LINEID = 42".
                    DataRow[] systemDataRows = systemDataTable.Select(FIELD_LINEID + " = " + id);
                    if (systemDataRows.Length > 0)
                    {
                        userDataTable = SaveData(userDataTable, systemDataRows[0]);
                    }
                }
            }

            easyFabricsSystemUserDAO_Handler_ = null;
            userDataTable = null;
            return systemDataTable;
        }

        public DataTable Save(DataTable systemDataTable, string name)
        {
            easyFabricsSystemUserDAO_Handler easyFabricsSystemUserDAO_Handler_ = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            OleDbParameter[] selectParameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(LINENAME_PARAMETERNAME, name);
            selectParameters[LINEID_INDEX] = parameter;
            DataTable userDataTable = easyFabricsSystemUserDAO_Handler_.GetUserDataTable(SP_SELECT_BYNAME, selectParameters, TABLE_NAME);

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_LINENAME) == true)
                {
                    // Doubling quotes keeps the Select literal intact, e.g. Men's becomes LINENAME
                    // = 'Men''s'; a null name yields LINENAME = '' and so matches empty names.
                    string escapedName = (name == null) ? null : name.Replace("'", "''");
                    DataRow[] systemDataRow = systemDataTable.Select(FIELD_LINENAME + " = '" + escapedName + "'");
                    if (systemDataRow.Length > 0)
                    {
                        userDataTable = SaveData(userDataTable, systemDataRow[0]);
                    }
                }
            }

            easyFabricsSystemUserDAO_Handler_ = null;
            userDataTable = null;
            commonFormatFunctions = null;
            return systemDataTable;
        }

        /// <summary>
        /// Unchanged and Detached rows match no case, so nothing is sent for them.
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
            string currentChangeCodeText = Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Inserts the row unless the database already holds its id, in which case the row is
        /// handed to Update instead.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // A DBNull id becomes empty text here and throws FormatException before any procedure
            // runs.
            int id = Convert.ToInt32(systemDataRow[FIELD_LINEID].ToString());
            easyFabricsSystemUserDAO_Handler easyFabricsSystemUserDAO_Handler_ = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            // Exists queries the database on every call, so an id inserted earlier in the same
            // Save is seen here even though userDataTable is never refreshed.
            bool exists = Exists(id);
            if (exists == true)
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                OleDbParameter[] sqlParameters = new OleDbParameter[7];

                OleDbParameter sqlParameter = new OleDbParameter(LINEID_PARAMETERNAME, systemDataRow[FIELD_LINEID]);
                sqlParameters[LINEID_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(LINEMANUFACTURERID_PARAMETERNAME, systemDataRow[FIELD_LINEMANUFACTURERID]);
                sqlParameters[LINEMANUFACTURERID_INDEX] = sqlParameter;

                // Only name and description go through FormatStringForSave; a DBNull value reaches
                // it as an empty string.
                sqlParameter = new OleDbParameter(LINENAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_LINENAME].ToString()));
                sqlParameters[LINENAME_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(LINEDESCRIPTION_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_LINEDESCRIPTION].ToString()));
                sqlParameters[LINEDESCRIPTION_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(LINEPARENTID_PARAMETERNAME, systemDataRow[FIELD_LINEPARENTID]);
                sqlParameters[LINEPARENTID_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(LINELASTUPDATED_PARAMETERNAME, systemDataRow[FIELD_LINELASTUPDATED]);
                sqlParameters[LINELASTUPDATED_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(LINEISDELETED_PARAMETERNAME, systemDataRow[FIELD_LINEISDELETED]);
                sqlParameters[LINEISDELETED_INDEX] = sqlParameter;

                bool result = easyFabricsSystemUserDAO_Handler_.ExecuteSproc(SP_INSERT, sqlParameters, easyFabricsSystemUserDAO_Handler_.UserConnectionString);
            }

            easyFabricsSystemUserDAO_Handler_ = null;
            commonFormatFunctions = null;

            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Update and Create call each other but cannot loop: Update calls Create only when the id
        /// is missing, and Create then finds it missing again and inserts.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int id = Convert.ToInt32(systemDataRow[FIELD_LINEID].ToString());
            easyFabricsSystemUserDAO_Handler easyFabricsSystemUserDAO_Handler_ = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            bool exists = Exists(id);
            if (exists == false)
            {
                // After this insert the method carries on, so a new row that is not flagged
                // deleted is also sent to LINE_UPDATE, because the snapshot has no row for its id.
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }

            // Convert.ToBoolean throws InvalidCastException on DBNull, so the flag column must
            // hold a value here.
            bool isDeleted = Convert.ToBoolean(systemDataRow[FIELD_LINEISDELETED]);
            if (isDeleted == true)
            {
                userDataTable = Delete(userDataTable, systemDataRow);
            }
            else
            {
                // Looks in the caller's snapshot, not the database; Save(id) and Save(name) pass
                // snapshots holding only the matching rows.
                DataRow userDataRow = Find(userDataTable, id);

                bool currentIsChanged = false;
                if (userDataRow != null)
                {
                    currentIsChanged = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    // A row missing from the snapshot is always treated as changed and sent.
                    currentIsChanged = true;
                }

                if (currentIsChanged == true)
                {
                    // Slots end up as manufacturer id, name, description, parent id, deleted flag,
                    // then LINEID at slot 5; the last-updated value is not among the six sent.
                    OleDbParameter[] sqlParameters = new OleDbParameter[6];

                    OleDbParameter sqlParameter = new OleDbParameter(LINEID_PARAMETERNAME, systemDataRow[FIELD_LINEID]);
                    sqlParameters[LINELASTUPDATED_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(LINEMANUFACTURERID_PARAMETERNAME, systemDataRow[FIELD_LINEMANUFACTURERID]);
                    sqlParameters[LINEID_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(LINENAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_LINENAME].ToString()));
                    sqlParameters[LINEMANUFACTURERID_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(LINEDESCRIPTION_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_LINEDESCRIPTION].ToString()));
                    sqlParameters[LINENAME_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(LINEPARENTID_PARAMETERNAME, systemDataRow[FIELD_LINEPARENTID]);
                    sqlParameters[LINEDESCRIPTION_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(LINEISDELETED_PARAMETERNAME, systemDataRow[FIELD_LINEISDELETED]);
                    sqlParameters[LINEPARENTID_INDEX] = sqlParameter;

                    bool result = easyFabricsSystemUserDAO_Handler_.ExecuteSproc(SP_UPDATE, sqlParameters, easyFabricsSystemUserDAO_Handler_.UserConnectionString);
                }
            }

            easyFabricsSystemUserDAO_Handler_ = null;
            commonFormatFunctions = null;
            return userDataTable;
        }

        /// <summary>
        /// Marks the row deleted, inserts it first if the database lacks its id, then calls
        /// LINE_DELETE with the id alone.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            easyFabricsSystemUserDAO_Handler easyFabricsSystemUserDAO_Handler_ = new easyFabricsSystemUserDAO_Handler();
            string currentChangeCodeText = Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            int id = 0;

            // A deleted row has no current values, so its original values are restored while
            // the flag is set and the delete is sent, and the row is deleted again afterwards.
            bool wasDeleted = systemDataRow.RowState == DataRowState.Deleted;
            if (wasDeleted)
            {
                systemDataRow.RejectChanges();
            }

            if (systemDataRow.RowState != DataRowState.Deleted)
            {
                id = Convert.ToInt32(systemDataRow[FIELD_LINEID].ToString());

                // Writing the flag on the caller's row makes it Modified, and it is why a row
                // inserted by Create just below carries the deleted flag.
                systemDataRow[FIELD_LINEISDELETED] = true;
                bool exists = Exists(id);
                if (exists == false)
                {
                    userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
                }

                OleDbParameter[] sqlParameters = new OleDbParameter[1];

                OleDbParameter sqlParameter = new OleDbParameter(LINEID_PARAMETERNAME, systemDataRow[FIELD_LINEID]);
                sqlParameters[LINEID_INDEX] = sqlParameter;

                bool result = easyFabricsSystemUserDAO_Handler_.ExecuteSproc(SP_DELETE, sqlParameters, easyFabricsSystemUserDAO_Handler_.UserConnectionString);
            }
            if (wasDeleted)
            {
                systemDataRow.Delete();
            }

            easyFabricsSystemUserDAO_Handler_ = null;

            return userDataTable;
        }

        /// <summary>
        /// Queries the database for id, then filters the result again with Select; it returns null
        /// when the result has no LINEID column and an empty array when no row matches.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easyFabricsSystemUserDAO_Handler easyFabricsSystemUserDAO_Handler_ = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] selectParameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(LINEID_PARAMETERNAME, id);
            selectParameters[LINEID_INDEX] = parameter;
            DataTable userDataTable = easyFabricsSystemUserDAO_Handler_.GetUserDataTable(SP_SELECT, selectParameters, TABLE_NAME);

            DataRow[] userDataRows = null;
            if (userDataTable.Columns.Contains(FIELD_LINEID) == true)
            {
                userDataRows = userDataTable.Select(FIELD_LINEID + " = " + id);
            }

            easyFabricsSystemUserDAO_Handler_ = null;
            userDataTable = null;
            return userDataRows;
        }

        /// <summary>
        /// Searches only the given table without a database query and returns the first match or
        /// null.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow userDataRow = null;

            DataRow[] userDataRows = userDataTable.Select(FIELD_LINEID + " = " + id);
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
        /// Costs one database query per call; a null result and an empty one both give false.
        /// </summary>
        public bool Exists(int id)
        {
            bool exists = false;

            DataRow[] currentSystemDataRows = Find(id);
            if (currentSystemDataRows != null)
            {
                if (currentSystemDataRows.Length > 0)
                {
                    exists = true;
                }
            }

            return exists;
        }

        /// <summary>
        /// Returns false when either row is null; otherwise compares eight columns as text, so 5
        /// and "5" are equal, DBNull equals an empty string, and dates are compared in their
        /// formatted form.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool isChanged = false;

            if ((userDataRow != null) && (systemDataRow != null))
            {
                if ((userDataRow[FIELD_LINEID].ToString() != systemDataRow[FIELD_LINEID].ToString())
                    || (userDataRow[FIELD_LINEMANUFACTURERID].ToString() != systemDataRow[FIELD_LINEMANUFACTURERID].ToString())
                    || (userDataRow[FIELD_LINENAME].ToString() != systemDataRow[FIELD_LINENAME].ToString())
                    || (userDataRow[FIELD_LINEDESCRIPTION].ToString() != systemDataRow[FIELD_LINEDESCRIPTION].ToString())
                    || (userDataRow[FIELD_LINEPARENTID].ToString() != systemDataRow[FIELD_LINEPARENTID].ToString())
                    || (userDataRow[FIELD_LINELASTUPDATED].ToString() != systemDataRow[FIELD_LINELASTUPDATED].ToString())
                    || (userDataRow[FIELD_LINEISDELETED].ToString() != systemDataRow[FIELD_LINEISDELETED].ToString())
                    || (userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString())
                )
                {
                    isChanged = true;
                }
            }
            return isChanged;
        }

        /// <summary>
        /// The handler gets the stored nextID together with the max-id procedure and key column,
        /// and its answer becomes the new stored value.
        /// </summary>
        public int GetNextID()
        {
            easyFabricsSystemUserDAO_Handler easyFabricsSystemUserDAO_Handler_ = new easyFabricsSystemUserDAO_Handler();
            nextID = easyFabricsSystemUserDAO_Handler_.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_LINEID);
            easyFabricsSystemUserDAO_Handler_ = null;
            return nextID;
        }

        /// <summary>
        /// Seeds the stored value with the caller's number before asking the handler, so nextid
        /// takes the place of whatever the previous call left.
        /// </summary>
        public int GetNextID(int nextid)
        {
            nextID = nextid;
            nextID = GetNextID();
            return nextID;
        }
    }
}
