/*
 * Reads rows of the CONFIG table (KEYID, MODULEID, KEYNAME, KEYVALUE). It builds SQL text from
 * easySuiteUpdateDAO_Handler fragments and runs it through GetSystemDataTable. Every Load overload
 * stores its result in currentDataTable, and the Find methods search that cached table, loading
 * the whole table only when nothing is cached. So a Find after a filtered Load searches only the
 * filtered rows, and the Find overloads that take a DataTable replace the cache for later calls as
 * well.
 */
namespace QuanoLix.easySuite.UpdateDAO
{
    public class Configs
    {
        #region main script

        private const string MODULENAME = "Configs.cs";
        /// <summary>
        /// Shared by all Load and Find calls on this instance. It is public, so outside code can
        /// read or replace the cache as well.
        /// </summary>
        public System.Data.DataTable currentDataTable;
        public readonly string TABLE_NAME = "CONFIG";
        public readonly string PLURAL_TABLE_NAME = "CONFIGS";

        public readonly string FIELD_KEYID = "KEYID";
        public readonly string FIELD_MODULEID = "MODULEID";
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";

        #endregion

        #region help section procedures

        public System.Data.DataTable Load()
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();

            /// get data from database
            System.Data.DataTable dataTable = handler.GetSystemDataTable(sqlScript, TABLE_NAME);

            // Only this overload sets TableName after the query; the others rely on the name
            // passed to GetSystemDataTable.
            dataTable.TableName = TABLE_NAME;

            currentDataTable = dataTable;
            // AcceptChanges marks every row Unchanged, so the fresh table reports no pending
            // edits.
            currentDataTable.AcceptChanges();

            handler = null;
            return dataTable;
        }

        public System.Data.DataTable Load(int id)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = getMainSelectScript();
            // The integer is appended as is, giving a condition such as "KEYID = 5" with no
            // quoting.
            sqlScript = sqlScript + handler.SQLSCRIPT_WHERE + FIELD_KEYID + " = " + id;
            System.Data.DataTable dataTable = handler.GetSystemDataTable(sqlScript, TABLE_NAME);

            currentDataTable = dataTable;
            currentDataTable.AcceptChanges();

            handler = null;
            return dataTable;
        }

        public System.Data.DataTable Load(string name)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = getMainSelectScript();
            // Single quotes are doubled and null becomes an empty string, so a name such as it's
            // is sent as 'it''s'.
            sqlScript = sqlScript + handler.SQLSCRIPT_WHERE + FIELD_KEYNAME + " = '" + (name ?? "").Replace("'", "''") + "'";
            System.Data.DataTable dataTable = handler.GetSystemDataTable(sqlScript, TABLE_NAME);

            currentDataTable = dataTable;
            currentDataTable.AcceptChanges();

            handler = null;
            return dataTable;
        }
        public System.Data.DataTable LoadByModule(int moduleid)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = getMainSelectScript();
            sqlScript = sqlScript + handler.SQLSCRIPT_WHERE + FIELD_MODULEID + " = " + moduleid;
            System.Data.DataTable dataTable = handler.GetSystemDataTable(sqlScript, TABLE_NAME);

            currentDataTable = dataTable;
            currentDataTable.AcceptChanges();

            handler = null;
            return dataTable;
        }

        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            // The script ends with a space after the table name, and the Load overloads append the
            // WHERE fragment straight after it.
            string sqlScript = handler.SQLSCRIPT_SELECT +
                FIELD_KEYID + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_MODULEID + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_KEYNAME + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_KEYVALUE + " " +
                handler.SQLSCRIPT_FROM +
                TABLE_NAME + " ";
            handler = null;
            return sqlScript;
        }

        public System.Data.DataRow Find(System.Data.DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            System.Data.DataRow dataRow = Find(id);
            return dataRow;
        }
        public System.Data.DataRow Find(int id)
        {
            //// FIND by ID ////
            System.Data.DataRow returnRow = null;
            // With no cached table, the whole table is loaded and kept, so a later Find for another
            // id searches all rows.
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            /// make sure this table has a column named "KEYID"
            if (currentDataTable.Columns.Contains(FIELD_KEYID))
            {
                // Converting KEYID to System.Int32 lets the match work even when the column was
                // loaded as text. The first matching row is returned, or null when no row matches
                // or the column is missing.
                System.Data.DataRow[] rows = currentDataTable.Select("Convert(" + FIELD_KEYID + ", 'System.Int32') = " + id);
                if (rows.Length > 0)
                {
                    returnRow = rows[0];
                }
            }

            return returnRow;

        }

        public System.Data.DataRow Find(System.Data.DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            System.Data.DataRow dataRow = Find(name);
            return dataRow;
        }

        public System.Data.DataRow Find(string name)
        {
            //// FIND by Name ////
            System.Data.DataRow returnRow = null;
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            // The handler's Find does the KEYNAME matching, so its comparison rules decide what
            // counts as a match.
            returnRow = handler.Find(currentDataTable, name, FIELD_KEYNAME);
            handler = null;

            return returnRow;
        }
        public System.Data.DataRow[] FindByModuleID(System.Data.DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            System.Data.DataRow[] rows = FindByModuleID(id);
            return rows;
        }

        public System.Data.DataRow[] FindByModuleID(int id)
        {
            // The cache is filled with the whole table, so a later call for a different
            // module searches all rows.
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }
            System.Data.DataRow[] rows = null;

            // make sure this table has a column named "MODULEID"
            if (currentDataTable.Columns.Contains(FIELD_MODULEID))
            {
                // Returns an empty array when no row matches, but null when the table has no
                // MODULEID column.
                rows = currentDataTable.Select("Convert(" + FIELD_MODULEID + ", 'System.Int32') = " + id);
            }
            return rows;
        }
        #endregion
    }
}
