/*
 * Reads chart types from the CHARTTYPE table through easySuiteUpdateDAO_Handler, either all rows
 * or the rows for one ID or one name. Each Load overload builds its SELECT text, runs it, renames
 * the result CHARTTYPE and keeps it in currentDataTable. The Find methods then search that cached
 * table in memory. The Find overloads that take a DataTable replace the cache first, so later
 * calls on the same instance search that table instead.
 */
using System;
using System.Data;
using QuanoLix.easySuite.DALController;

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Read-only lookup of chart types from the system database. Unlike category items, nothing
    /// user-defined is merged in, and there is no add, change or save.
    /// </summary>
    public class ChartTypes
    {
        /// <summary>
        /// This is the cache shared by Load and Find. After Load(id) or Load(name) it holds only
        /// the matching rows, so a later Find for another ID or name returns null.
        /// </summary>
        public DataTable currentDataTable;
        public readonly string TABLE_NAME = "CHARTTYPE";
        public readonly string PLURAL_TABLE_NAME = "CHARTTYPES";

        public readonly string FIELD_CHARTTYPEID = "CHARTTYPEID";
        public readonly string FIELD_CHARTTYPENAME = "CHARTTYPENAME";
        public readonly string FIELD_CHARTTYPEDESCRIPTION = "CHARTTYPEDESCRIPTION";

        public ChartTypes()
        {
        }

        public DataTable Load()
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            // The three Load overloads each build this same column list, so a column added in one
            // must be added in all three.
            string sqlScript =
                handler.SQLSCRIPT_SELECT +
                FIELD_CHARTTYPEID + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_CHARTTYPENAME + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_CHARTTYPEDESCRIPTION + " " +
                handler.SQLSCRIPT_FROM + TABLE_NAME;

            DataTable dataTable = handler.GetSystemDataTable(sqlScript, TABLE_NAME);
            // The name is set again after the query, so the returned table is always called
            // CHARTTYPE.
            dataTable.TableName = TABLE_NAME;
            currentDataTable = dataTable;

            handler = null;
            return dataTable;
        }

        public DataTable Load(int id)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            // Because the ID is an int, it is appended to the SQL without quotes or escaping.
            string sqlScript =
                handler.SQLSCRIPT_SELECT +
                FIELD_CHARTTYPEID + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_CHARTTYPENAME + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_CHARTTYPEDESCRIPTION + " " +
                handler.SQLSCRIPT_FROM + TABLE_NAME + " " +
                handler.SQLSCRIPT_WHERE +
                FIELD_CHARTTYPEID + " = " + id;

            DataTable dataTable = handler.GetSystemDataTable(sqlScript, TABLE_NAME);
            dataTable.TableName = TABLE_NAME;
            currentDataTable = dataTable;

            handler = null;
            return dataTable;
        }

        public DataTable Load(string name)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            // A null name is treated as empty, and each single quote is doubled, so a'b is sent as
            // 'a''b'.
            string sqlScript =
                handler.SQLSCRIPT_SELECT +
                FIELD_CHARTTYPEID + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_CHARTTYPENAME + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_CHARTTYPEDESCRIPTION + " " +
                handler.SQLSCRIPT_FROM + TABLE_NAME + " " +
                handler.SQLSCRIPT_WHERE +
                FIELD_CHARTTYPENAME + " = '" + (name ?? "").Replace("'", "''") + "'";

            DataTable dataTable = handler.GetSystemDataTable(sqlScript, TABLE_NAME);
            dataTable.TableName = TABLE_NAME;
            currentDataTable = dataTable;

            handler = null;
            return dataTable;
        }

        public DataRow Find(DataTable dataTable, int id)
        {
            // The given table stays cached after this call, so later Find calls without a table
            // also search it.
            currentDataTable = dataTable;
            DataRow dataRow = Find(id);
            return dataRow;
        }

        public DataRow Find(int id)
        {
            DataRow dataRow = null;
            // With no table loaded, every chart type is fetched, so later lookups on this
            // instance can match any ID or name.
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }
            if (currentDataTable.Columns.Contains(FIELD_CHARTTYPEID))
            {
                // Convert lets the ID match whatever type the column was loaded as. Only the first
                // match is returned.
                DataRow[] dataRows = currentDataTable.Select(
                    "Convert(" + FIELD_CHARTTYPEID + ", 'System.Int32') = " + id);
                // The result is null when no row matches or when the table has no CHARTTYPEID
                // column.
                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
            }
            return dataRow;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            // The passed table replaces the cache for this and every later lookup on the instance.
            currentDataTable = dataTable;
            DataRow dataRow = Find(name);
            return dataRow;
        }

        public DataRow Find(string name)
        {
            DataRow dataRow = null;
            // A missing table triggers a full load before the name search, so the search covers
            // every chart type.
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            // How names are matched, for example case or trimming, is decided by the handler's
            // Find on the CHARTTYPENAME column.
            dataRow = handler.Find(currentDataTable, name, FIELD_CHARTTYPENAME);

            handler = null;
            return dataRow;
        }
    }
}
