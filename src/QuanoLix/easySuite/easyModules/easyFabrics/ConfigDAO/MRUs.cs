/*
 * Keeps the list of recently used chart files in memory as a DataTable read from the user
 * database, and writes edits back through insert, update and delete stored procedures. Find, Add
 * and Remove each load the table when none is current, then work on currentDataTable. The row
 * states they leave behind (Added, Modified, Deleted) decide what Save sends. Save takes the table
 * as an argument, so edits reach the database only if currentDataTable is passed to it. GetNextID
 * combines the highest stored number with the highest number in memory, so new rows get distinct
 * numbers before they are saved.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.ConfigDAO
{
    /// <summary>
    /// The recently used chart files (MRU) in the user database. Add and Remove change
    /// currentDataTable only; Save writes the added, changed and removed rows.
    /// </summary>
    public class MRUs
    {
        #region Declarations
        private const string MODULENAME = "MRUs.cs";

        /// <summary>
        /// This is public and may be replaced by callers. It stays null until Load, Find or Add has
        /// run.
        /// </summary>
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "MRU";
        public readonly string PLURAL_TABLE_NAME = "MRUS";

        public readonly string FIELD_MRUNUMBER = "MRUNUMBER";
        public readonly string FIELD_MRUFILENAME = "MRUFILENAME";
        public readonly string FIELD_MRUMENUNAME = "MRUMENUNAME";
        public readonly string FIELD_MRUCHARTTYPEID = "MRUCHARTTYPEID";

        public readonly string SP_SELECT_ALL = "MRU_SELECT_ALL";
        public readonly string SP_INSERT = "MRU_INSERT";
        public readonly string SP_UPDATE = "MRU_UPDATE";
        public readonly string SP_DELETE = "MRU_DELETE";

        /// <summary>
        /// These are positions in the arrays built by getParameters and in the delete array. OleDb
        /// binds parameters by position, so this order must match the parameter order of the stored
        /// procedures.
        /// </summary>
        public readonly int MRUNUMBER_INDEX = 0;
        public readonly int MRUFILENAME_INDEX = 1;
        public readonly int MRUMENUNAME_INDEX = 2;
        public readonly int MRUCHARTTYPEID_INDEX = 3;

        public readonly string MRUNUMBER_PARAMETERNAME = "@MruNumber";
        public readonly string MRUFILENAME_PARAMETERNAME = "@MruFileName";
        public readonly string MRUMENUNAME_PARAMETERNAME = "@MruMenuName";
        public readonly string MRUCHARTTYPEID_PARAMETERNAME = "@MruChartTypeID";

        /// <summary>
        /// A value of 0 means no number has been handed out yet, so the next GetNextID call reads
        /// the database first.
        /// </summary>
        private int nextID = 0;
        #endregion

        #region Constructor
        public MRUs()
        {
        }
        #endregion

        #region Load and Save
        /// <summary>
        /// Loads the whole list and makes it the current, unchanged table.
        /// </summary>
        public DataTable Load()
        {
            QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();

            // The select-all procedure takes no parameters, hence null.
            DataTable dataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                // Marks every loaded row Unchanged, so Save does not send the freshly read rows
                // back as inserts.
                currentDataTable.AcceptChanges();
            }

            handler = null;
            // On failure this returns null and leaves currentDataTable as it was.
            return dataTable;
        }

        /// <summary>
        /// Writes each added, changed or removed row, then accepts the changes so they are not
        /// sent twice. A null table is ignored.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            bool result = true;

            if (systemDataTable != null)
            {
                QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();

                foreach (DataRow dataRow in systemDataTable.Rows)
                {
                    // Unchanged and Detached rows match no case and are skipped.
                    switch (dataRow.RowState)
                    {
                        case DataRowState.Added:
                            // The call comes before && so it always runs. One failed row does not
                            // stop the rest, but it leaves result false.
                            result = handler.ExecuteSproc(SP_INSERT, getParameters(dataRow), handler.UserConnectionString) && result;
                            break;
                        case DataRowState.Modified:
                            result = handler.ExecuteSproc(SP_UPDATE, getParameters(dataRow), handler.UserConnectionString) && result;
                            break;
                        case DataRowState.Deleted:
                            OleDbParameter[] deleteParameters = new OleDbParameter[1];
                            // A Deleted row's current values cannot be read, so the number comes
                            // from the Original version. Only the number is passed to the delete
                            // procedure.
                            deleteParameters[MRUNUMBER_INDEX] = new OleDbParameter(MRUNUMBER_PARAMETERNAME, Convert.ToInt32(dataRow[FIELD_MRUNUMBER, DataRowVersion.Original].ToString()));
                            result = handler.ExecuteSproc(SP_DELETE, deleteParameters, handler.UserConnectionString) && result;
                            break;
                    }
                }

                // This runs even when a call returned false, so a row that failed is not sent
                // again by a later Save.
                systemDataTable.AcceptChanges();
                handler = null;
            }

            return result;
        }
        #endregion

        #region Find, Add and Remove
        /// <summary>
        /// The entry with this menu name, or null. Loads the list when none is current.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow dataRow = null;

            // The list reloads only when there is no table, or when the table is unnamed and
            // empty. A loaded table is always named MRU, so once loaded it is not reloaded even if
            // all its rows are removed.
            if (currentDataTable == null || (currentDataTable.TableName == "" && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_MRUMENUNAME))
            {
                // Quotes are doubled for the filter, so Fabric's chart becomes 'Fabric''s chart',
                // and a null name searches for empty text. If names repeat, the first match wins.
                DataRow[] dataRows = currentDataTable.Select(FIELD_MRUMENUNAME + " = '" + (name ?? "").Replace("'", "''") + "'");
                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
            }

            return dataRow;
        }

        /// <summary>
        /// The entry with this number, or null. Loads the list when none is current.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow dataRow = null;

            if (currentDataTable == null || (currentDataTable.TableName == "" && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_MRUNUMBER))
            {
                // Select skips rows marked Deleted, so Find returns null for an entry that was
                // already removed. Remove then returns false for it.
                DataRow[] dataRows = currentDataTable.Select(FIELD_MRUNUMBER + " = " + id);
                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
            }

            return dataRow;
        }

        /// <summary>
        /// Appends an entry with a new number; nothing is written until Save.
        /// </summary>
        public bool Add(int charttypeid, string menuname, string filename)
        {
            bool result = false;

            if (currentDataTable == null || (currentDataTable.TableName == "" && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            if (currentDataTable != null)
            {
                DataRow dataRow = currentDataTable.NewRow();
                // The first call in a session queries the database for the highest stored number.
                dataRow[FIELD_MRUNUMBER] = GetNextID();
                dataRow[FIELD_MRUCHARTTYPEID] = charttypeid;
                dataRow[FIELD_MRUMENUNAME] = menuname;
                dataRow[FIELD_MRUFILENAME] = filename;
                // The row is added in state Added, so Save will insert it.
                currentDataTable.Rows.Add(dataRow);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Marks the entry with this number deleted; Save removes it from the database.
        /// </summary>
        public bool Remove(int id)
        {
            bool result = false;

            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                // A row added since the last load becomes Detached and is never sent to the
                // database. A loaded row becomes Deleted, and Save deletes it.
                dataRow.Delete();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// One above the highest stored number, or above the number handed out last.
        /// </summary>
        public int GetNextID()
        {
            QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();

            // The database is read only once per instance; after that, numbers build on the last
            // one handed out.
            if (nextID == 0)
            {
                DataTable dataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
                nextID = handler.GetCurrentHighestID(dataTable, FIELD_MRUNUMBER);
            }
            // Example: the stored highest is 7, and two rows added in memory have 8 and 9. Then
            // Max(7, 9) + 1 gives 10. The next call starts from 10, so it gives at least 11 even
            // if 10 was never used.
            nextID = Math.Max(nextID, handler.GetCurrentHighestID(currentDataTable, FIELD_MRUNUMBER)) + 1;
            handler = null;

            return nextID;
        }
        #endregion

        #region Private
        /// <summary>
        /// Builds the four parameters for insert and update in the order set by the _INDEX fields.
        /// Text values pass through FormatStringForSave, and a number or chart type that is not
        /// numeric throws.
        /// </summary>
        private OleDbParameter[] getParameters(DataRow dataRow)
        {
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            OleDbParameter[] parameters = new OleDbParameter[4];
            parameters[MRUNUMBER_INDEX] = new OleDbParameter(MRUNUMBER_PARAMETERNAME, Convert.ToInt32(dataRow[FIELD_MRUNUMBER].ToString()));
            parameters[MRUFILENAME_INDEX] = new OleDbParameter(MRUFILENAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(dataRow[FIELD_MRUFILENAME].ToString()));
            parameters[MRUMENUNAME_INDEX] = new OleDbParameter(MRUMENUNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(dataRow[FIELD_MRUMENUNAME].ToString()));
            parameters[MRUCHARTTYPEID_INDEX] = new OleDbParameter(MRUCHARTTYPEID_PARAMETERNAME, Convert.ToInt32(dataRow[FIELD_MRUCHARTTYPEID].ToString()));

            commonFormatFunctions = null;
            return parameters;
        }
        #endregion
    }
}
