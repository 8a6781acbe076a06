/*
 * Reads module rows from the MODULE table into a DataTable and looks rows up in it. Each Load
 * overload builds the same column list through getMainSelectScript and may append a WHERE clause
 * on id or name. It then runs the query through easySuiteUpdateDAO_Handler and stores the result
 * in currentDataTable. The Find overloads search that cached table in memory, calling the
 * parameterless Load first when nothing is cached, so a filtered Load narrows what later Find
 * calls can see.
 */
using System;
using System.Data;

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// This class is read-only over the module catalogue: it has no Add, Change, Remove or Save
    /// methods.
    /// </summary>
    public class Modules
    {
        /// <summary>
        /// Cache shared by Load and Find: every Load overwrites it, the Find overloads fill it when
        /// it is null, and the overloads taking a DataTable replace it.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// TABLE_NAME names both the queried table and the returned DataTable; the FIELD_ values
        /// are the column names used in the SELECT list and in the filters below.
        /// </summary>
        public readonly string TABLE_NAME = "MODULE";
        public readonly string PLURAL_TABLE_NAME = "MODULES";
        public readonly string FIELD_MODULEID = "MODULEID";
        public readonly string FIELD_MODULENAME = "MODULENAME";
        public readonly string FIELD_MODULEDESCRIPTION = "MODULEDESCRIPTION";
        public readonly string FIELD_MODULEIMAGEINDEXVALUE = "MODULEIMAGEINDEXVALUE";
        public readonly string FIELD_MODULESHORTCUT = "MODULESHORTCUT";
        public readonly string FIELD_MODULECOMPONENTNAME = "MODULECOMPONENTNAME";
        public readonly string FIELD_MODULESEQUENCE = "MODULESEQUENCE";
        public readonly string FIELD_MODULETRIALFILENAME = "MODULETRIALFILENAME";
        public readonly string FIELD_MODULEVERSION = "MODULEVERSION";
        public readonly string FIELD_MODULEBUILD = "MODULEBUILD";
        public readonly string FIELD_MODULEISINCLUDED = "MODULEISINCLUDED";
        public readonly string FIELD_MODULEISACTIVE = "MODULEISACTIVE";

        public Modules()
        { }
        /// <summary>
        /// Loads every module row, with no WHERE clause, and makes the result the cached table.
        /// </summary>
        public DataTable Load()
        {
            easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
            String SQLQuery = getMainSelectScript();
            DataTable dt = DAOHandler.GetSystemDataTable(SQLQuery, TABLE_NAME);
            dt.TableName = this.TABLE_NAME;

            currentDataTable = dt;
            // AcceptChanges marks every loaded row as Unchanged, so later edits to the cached
            // table can be told apart from the original data.
            currentDataTable.AcceptChanges();

            DAOHandler = null;
            return dt;
        }

        public DataTable Load(int id)
        {
            easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
            String SQLQuery = getMainSelectScript();
            // The integer is appended directly after the handler's WHERE text, so id 5 adds
            // MODULEID = 5.
            SQLQuery += DAOHandler.SQLSCRIPT_WHERE + this.FIELD_MODULEID + " = " + id;
            DataTable dt = DAOHandler.GetSystemDataTable(SQLQuery, TABLE_NAME);
            dt.TableName = this.TABLE_NAME;

            currentDataTable = dt;
            currentDataTable.AcceptChanges();
            DAOHandler = null;
            return dt;
        }
        public DataTable Load(String name)
        {
            easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
            String SQLQuery = getMainSelectScript();
            // Single quotes are doubled so the value stays inside the quoted literal, for example
            // it's becomes it''s. A null name concatenates as nothing, giving an empty quoted
            // value.
            String safeName = (name == null) ? null : name.Replace("'", "''");
            SQLQuery += DAOHandler.SQLSCRIPT_WHERE + this.FIELD_MODULENAME + " = '" + safeName + "'";
            DataTable dt = DAOHandler.GetSystemDataTable(SQLQuery, TABLE_NAME);
            dt.TableName = this.TABLE_NAME;

            currentDataTable = dt;
            currentDataTable.AcceptChanges();
            DAOHandler = null;
            return dt;
        }

        private String getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
            // Columns are listed in a fixed order, each followed by the handler's delimiter except
            // the last, which gets a space so the FROM text does not run into it. The trailing
            // space after the table name lets the Load overloads append a WHERE clause directly.
            String SQLQuery = DAOHandler.SQLSCRIPT_SELECT + this.FIELD_MODULEID + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MODULENAME + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MODULEDESCRIPTION + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MODULEIMAGEINDEXVALUE + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MODULESHORTCUT + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MODULECOMPONENTNAME + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MODULESEQUENCE + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MODULETRIALFILENAME + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MODULEVERSION + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MODULEBUILD + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MODULEISINCLUDED + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MODULEISACTIVE + " ";
            // The table name is written in brackets here, unlike in the manufacturer query,
            // because of how the name may be read by the database.
            SQLQuery += DAOHandler.SQLSCRIPT_FROM + "[" + this.TABLE_NAME + "] ";
            DAOHandler = null;
            return SQLQuery;
        }
        public DataRow Find(DataTable dataTable, int id)
        {
            // The passed table becomes the cache, so this and every later Find on the instance
            // search it instead of loading from the database.
            this.currentDataTable = dataTable;
            DataRow result = this.Find(id);
            return result;
        }
        public DataRow Find(int id)
        {
            DataRow result = null;
            if (this.currentDataTable == null)
            {
                // When nothing is cached, the whole table is loaded, so later lookups on this
                // instance search every row.
                this.currentDataTable = this.Load();
            }

            // If the id column is missing, the search is skipped and null is returned.
            if (this.currentDataTable.Columns.Contains(this.FIELD_MODULEID))
            {
                // Convert makes the comparison numeric whatever type the column holds, so id 7
                // gives Convert(MODULEID, 'System.Int32') = 7. Only the first matching row is
                // returned, or null if no row matches.
                string RowFilter = "Convert(";
                RowFilter += this.FIELD_MODULEID;
                RowFilter += ", 'System.Int32') = ";
                RowFilter += id;
                DataRow[] allRows = this.currentDataTable.Select(RowFilter);
                if (allRows.Length > 0)
                    result = allRows[0];
            }
            return result;
        }

        public DataRow Find(DataTable dataTable, String name)
        {
            this.currentDataTable = dataTable;
            DataRow result = this.Find(name);
            return result;
        }
        public DataRow Find(String name)
        {
            DataRow result = null;
            if (this.currentDataTable == null)
            {
                this.currentDataTable = this.Load();
            }

            easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
            // Matching by name is left to the handler's Find, which gets the cached table and the
            // MODULENAME column.
            result = DAOHandler.Find(currentDataTable, name, this.FIELD_MODULENAME);
            DAOHandler = null;
            return result;
        }

        public DataRow[] Find(DataTable dataTable, bool isActive)
        {
            this.currentDataTable = dataTable;
            DataRow[] result = this.Find(isActive);
            return result;
        }
        /// <summary>
        /// Returns null rather than an empty array when the active column is absent; callers must
        /// check for null.
        /// </summary>
        public DataRow[] Find(bool isActive)
        {
            if (this.currentDataTable == null)
            {
                this.currentDataTable = this.Load();
            }

            string RowFilter = "Convert(";
            RowFilter += this.FIELD_MODULEISACTIVE;
            RowFilter += ", 'System.Boolean') = ";
            // A bool concatenates as True or False, so true gives Convert(MODULEISACTIVE,
            // 'System.Boolean') = True. When the column exists but no row matches, Select returns
            // an empty array rather than null.
            RowFilter += isActive;
            DataRow[] result = null;
            if (this.currentDataTable.Columns.Contains(this.FIELD_MODULEISACTIVE))
            {
                result = this.currentDataTable.Select(RowFilter);
            }
            return result;
        }
    }
}
