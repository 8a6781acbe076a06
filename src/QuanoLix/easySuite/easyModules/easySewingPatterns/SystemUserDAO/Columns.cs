/*
 * Reads column definitions from the system database through the handler, lets UserColumns merge
 * the user's rows into them, and keeps the result as the working table. Find, Add, Change and
 * Remove then edit that table in memory, and only Save hands it to UserColumns for storage. When
 * the working table is null or has neither columns nor rows, these methods load one themselves:
 * Find loads every column, while Add loads only the given chart type. New ids come from GetNextID,
 * which combines this instance's running counter, the working table's highest id and UserColumns.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The columns of each chart type: mapping name, heading, width and alignment. The shipped
    /// rows come from the system database and the user's rows are merged over them
    /// (UserColumns). Works on one in-memory table, currentDataTable, which every Load and every
    /// overload that takes a DataTable replaces.
    /// </summary>
    public class Columns
    {
        // variables
        public DataTable currentDataTable;

        // table names
        public readonly string TABLE_NAME = "COLUMN";
        public readonly string PLURAL_TABLE_NAME = "COLUMNS";
        /// <summary>
        /// Field names used to index rows of the working table; Add and Change write through them,
        /// so each must name a column that the loaded table actually has.
        /// </summary>
        public readonly string FIELD_COLUMNID = "COLUMNID";
        public readonly string FIELD_COLUMNCHARTTYPEID = "COLUMNCHARTTYPEID";
        public readonly string FIELD_COLUMNMAPPINGNAME = "COLUMNMAPPINGNAME";
        public readonly string FIELD_COLUMNNAME = "COLUMNNAME";
        public readonly string FIELD_COLUMNWIDTH = "COLUMNWIDTH";
        public readonly string FIELD_COLUMNALIGNMENT = "COLUMNALIGNMENT";
        public readonly string FIELD_COLUMNISDELETED = "COLUMNISDELETED";
        public readonly string FIELD_COLUMNCHANGECODE = "CHANGECODE";

        // sp's
        public readonly string SP_SELECT_ALL = "COLUMN_SELECT_ALL";
        public readonly string SP_SELECT_BYCHARTTYPE = "COLUMN_SELECT_BYCHARTTYPE";

        // parameter names
        public readonly string COLUMNCHARTTYPEID_PARAMETERNAME = "@ColumnChartTypeID";

        /// <summary>
        /// Last id handed out by this instance; GetNextID passes it through Math.Max, so a working
        /// table whose highest id is lower does not pull it back down.
        /// </summary>
        private int nextID = 0;

        public Columns()
        {
        }

        #region Load

        /// <summary>
        /// Loads every column, with the user's rows merged in.
        /// </summary>
        public DataTable Load()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // When the handler returns null, the merge and SetCurrentDataTable are skipped and
            // null is returned, leaving currentDataTable as it was.
            if (queryTable != null)
            {
                UserColumns userTable = new UserColumns();
                // The table returned by UserColumns, not the system one, becomes the working
                // table.
                queryTable = userTable.Load(queryTable);
                SetCurrentDataTable(queryTable);
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// Loads the columns of one chart type.
        /// </summary>
        public DataTable LoadByChartType(int chartTypeID)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            parameterArray[0] = new OleDbParameter(COLUMNCHARTTYPEID_PARAMETERNAME, chartTypeID);
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYCHARTTYPE, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserColumns userTable = new UserColumns();
                queryTable = userTable.LoadByChartType(queryTable, chartTypeID);
                SetCurrentDataTable(queryTable);
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// Renames the table to COLUMN whatever name the procedure or merge gave it, and
        /// AcceptChanges marks every loaded row Unchanged, so row states afterwards reflect only
        /// edits made after the load.
        /// </summary>
        private void SetCurrentDataTable(DataTable queryTable)
        {
            queryTable.TableName = TABLE_NAME;
            currentDataTable = queryTable;
            currentDataTable.AcceptChanges();
        }

        #endregion

        #region Save

        public bool Save()
        {
            bool success = false;
            UserColumns userTable = new UserColumns();
            // The whole working table, system and user rows alike, goes to UserColumns, which
            // decides what to write; if nothing was ever loaded, null is passed.
            success = userTable.Save(currentDataTable);
            userTable = null;
            return (success);
        }

        public bool Save(DataTable dataTable)
        {
            // Replaces the working table before saving, so later calls on this instance act on
            // dataTable.
            currentDataTable = dataTable;
            return (Save());
        }

        #endregion

        #region Find

        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return (Find(id));
        }

        /// <summary>
        /// The first column with this id, or null. An empty working table is loaded in full first.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow datarow = null;

            // Only a table with neither columns nor rows counts as empty; a table with columns but
            // no rows is searched as it is and not reloaded.
            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // Load can return null, which leaves currentDataTable null; the next check covers
                // that.
                currentDataTable = Load();
            }

            // Without a COLUMNID column the search is skipped and null is returned, instead of
            // letting Select fail on an unknown column.
            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_COLUMNID))
            {
                // Converting to Int32 makes the comparison numeric whatever type the id column
                // holds; for id 7 the filter reads Convert(COLUMNID, 'System.Int32') = 7.
                DataRow[] datarows = currentDataTable.Select("Convert(" + FIELD_COLUMNID + ", 'System.Int32') = " + id);
                if (datarows.Length > 0)
                {
                    // If several rows share the id, only the first match is returned.
                    datarow = datarows[0];
                }
            }

            return (datarow);
        }

        public DataRow Find(DataTable dataTable, string mappingName)
        {
            currentDataTable = dataTable;
            return (Find(mappingName));
        }

        /// <summary>
        /// The first column with this mapping name (the data column it shows), or null.
        /// </summary>
        public DataRow Find(string mappingName)
        {
            DataRow datarow = null;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }

            // Unlike Find by id, this does not check for the mapping-name column; the handler gets
            // the table and field name as they are.
            if (currentDataTable != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                datarow = dbFunctions.Find(currentDataTable, mappingName, FIELD_COLUMNMAPPINGNAME);
                dbFunctions = null;
            }

            return (datarow);
        }

        #endregion

        #region Add, Change, Remove

        public bool Add(DataTable dataTable, int chartTypeID, string mappingName, string name, int width, string alignment)
        {
            currentDataTable = dataTable;
            return (Add(chartTypeID, mappingName, name, width, alignment));
        }

        /// <summary>
        /// Adds a column to the working table in memory only; nothing is written until Save.
        /// </summary>
        public bool Add(int chartTypeID, string mappingName, string name, int width, string alignment)
        {
            bool success = false;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // Unlike Find, an empty working table is filled with only this chart type's
                // columns, so the new row joins that set.
                currentDataTable = LoadByChartType(chartTypeID);
            }

            DataRow newRow = currentDataTable.NewRow();
            // GetNextID runs before the row is added, so the new row's own id is not part of the
            // highest-id scan.
            newRow[FIELD_COLUMNID] = GetNextID();
            newRow[FIELD_COLUMNCHARTTYPEID] = chartTypeID;
            newRow[FIELD_COLUMNMAPPINGNAME] = mappingName;
            newRow[FIELD_COLUMNNAME] = name;
            newRow[FIELD_COLUMNWIDTH] = width;
            newRow[FIELD_COLUMNALIGNMENT] = alignment;
            // New columns start undeleted; Remove later sets this flag instead of deleting the
            // row.
            newRow[FIELD_COLUMNISDELETED] = false;

            try
            {
                // If Rows.Add throws, for example on a constraint violation, the exception is
                // swallowed and reported only as false.
                currentDataTable.Rows.Add(newRow);
                success = true;
            }
            catch (System.Exception e)
            {
                string errorMessage = e.Message;
                success = false;
            }

            return (success);
        }

        public bool Change(DataTable dataTable, int id, int chartTypeID, string mappingName, string name, int width, string alignment)
        {
            currentDataTable = dataTable;
            return (Change(id, chartTypeID, mappingName, name, width, alignment));
        }

        /// <summary>
        /// Sets the column's fields; an id that is not in the table adds a new column instead.
        /// </summary>
        public bool Change(int id, int chartTypeID, string mappingName, string name, int width, string alignment)
        {
            bool success = false;
            // Find may load the full table when the working one is empty, so afterwards
            // currentDataTable can hold the columns of every chart type, and the SetField calls
            // act on that table.
            DataRow datarow = Find(id);

            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                success = dbFunctions.SetField(currentDataTable, datarow, FIELD_COLUMNCHARTTYPEID, chartTypeID);
                // Each field is set only if the previous one succeeded. On a failure, the fields
                // already set stay changed and the later ones keep their old values.
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_COLUMNMAPPINGNAME, mappingName);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_COLUMNNAME, name);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_COLUMNWIDTH, width);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_COLUMNALIGNMENT, alignment);
                dbFunctions = null;
            }
            else
            {
                // An unknown id adds a row with a fresh id from GetNextID, not with the id passed
                // in.
                success = Add(chartTypeID, mappingName, name, width, alignment);
            }

            return (success);
        }

        public bool Remove(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return (Remove(id));
        }

        /// <summary>
        /// Soft delete: the row is flagged deleted and stays in the table.
        /// </summary>
        public bool Remove(int id)
        {
            bool success = false;
            // Find still returns a row already flagged deleted, so removing it again sets the flag
            // once more.
            DataRow datarow = Find(id);

            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                success = dbFunctions.SetField(currentDataTable, datarow, FIELD_COLUMNISDELETED, true);
                dbFunctions = null;
            }

            // False when no row has the id; unlike Change, nothing is added in that case.
            return (success);
        }

        #endregion

        /// <summary>
        /// The next id, above both the working table's highest id and the user database's.
        /// </summary>
        public int GetNextID()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            // Example: with nextID at 5 from an earlier call and a working-table highest id of 12,
            // Math.Max gives 12. That value goes to UserColumns.GetNextID, whose result is stored
            // as the new nextID and returned.
            nextID = Math.Max(nextID, dbFunctions.GetCurrentHighestID(currentDataTable, FIELD_COLUMNID));
            dbFunctions = null;

            UserColumns userTable = new UserColumns();
            nextID = userTable.GetNextID(nextID);
            userTable = null;

            return (nextID);
        }
    }
}
