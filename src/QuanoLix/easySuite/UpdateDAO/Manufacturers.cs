/*
 * Reads, searches and edits manufacturer rows in a DataTable that every method shares through
 * currentDataTable. The Load overloads build a SELECT over the five MANUFACTURER columns, run it
 * through easySuiteUpdateDAO_Handler, pass the result to the matching UserManufacturers.Load
 * overload and cache what comes back. Find, Add, Change and Remove work on that cached table and
 * fill it first when it is null, and each overload taking a DataTable replaces the cache before
 * delegating. Edits stay in the table until Save hands it to UserManufacturers.Save, and Remove
 * sets the deleted flag rather than removing the row.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace QuanoLix.easySuite.UpdateDAO
{
    public class Manufacturers
    {
        /// <summary>
        /// Every Load overload overwrites this, as does each overload taking a DataTable argument.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// These names are used both in the generated SQL and as DataTable column keys.
        /// </summary>
        public readonly string TABLE_NAME = "MANUFACTURER";
        public readonly string PLURAL_TABLE_NAME = "MANUFACTURERS";
        public readonly string FIELD_MANUFACTURERID = "MANUFACTURERID";
        public readonly string FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";
        public readonly string FIELD_MANUFACTURERDESCRIPTION = "MANUFACTURERDESCRIPTION";
        public readonly string FIELD_MANUFACTURERWEBSITEURL = "MANUFACTURERWEBSITEURL";
        public readonly string FIELD_MANUFACTURERISDELETED = "MANUFACTURERISDELETED";
        
        public Manufacturers() 
        { }

        public Manufacturers(DataTable currentdatatable)
        {
            this.currentDataTable = currentdatatable;
        }

        /// <summary>
        /// Appends no WHERE clause, so rows are read whatever their deleted flag; the table name is
        /// set on whatever table UserManufacturers.Load returns.
        /// </summary>
        public DataTable Load()
        {
            easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
            String SQLQuery = getMainSelectScript();
            DataTable dt = DAOHandler.GetSystemDataTable(SQLQuery, this.TABLE_NAME);

            UserManufacturers manufactures = new UserManufacturers();
            dt = manufactures.Load(dt);
            dt.TableName = this.TABLE_NAME;
            manufactures = null;
            DAOHandler = null;

            dt.TableName = this.TABLE_NAME;
            this.currentDataTable = dt;
            return dt;
        }
        public DataTable Load(int id)
        {
            easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
            String SQLQuery = getMainSelectScript();
            // For id 42 this appends SQLSCRIPT_WHERE followed by MANUFACTURERID = 42.
            SQLQuery += DAOHandler.SQLSCRIPT_WHERE + this.FIELD_MANUFACTURERID + " = " + id;
            DataTable dt = DAOHandler.GetSystemDataTable(SQLQuery, this.TABLE_NAME);

            UserManufacturers manufactures = new UserManufacturers();
            dt = manufactures.Load(dt, id);
            manufactures = null;
            DAOHandler = null;

            dt.TableName = this.TABLE_NAME;
            this.currentDataTable = dt;
            return dt;
        }
        public DataTable Load(String name)
        {
            easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
            String SQLQuery = getMainSelectScript();
            // Doubling single quotes keeps a name such as A'B inside the SQL literal as 'A''B'; a
            // null name yields an empty literal, while the unescaped name is what
            // UserManufacturers.Load receives.
            String safeName = (name == null) ? null : name.Replace("'", "''");
            SQLQuery += DAOHandler.SQLSCRIPT_WHERE + this.FIELD_MANUFACTURERNAME + " = '" + safeName + "'";
            DataTable dt = DAOHandler.GetSystemDataTable(SQLQuery, this.TABLE_NAME);

            UserManufacturers manufactures = new UserManufacturers();
            dt = manufactures.Load(dt, name);
            manufactures = null;
            DAOHandler = null;

            dt.TableName = this.TABLE_NAME;
            this.currentDataTable = dt;
            return dt;
        }
        public DataTable Load(Boolean isDeleted)
        {
            easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
            String SQLQuery = getMainSelectScript();
            // Concatenating a bool gives True or False, e.g. MANUFACTURERISDELETED = False.
            SQLQuery += DAOHandler.SQLSCRIPT_WHERE + this.FIELD_MANUFACTURERISDELETED + " = " + isDeleted;
            DataTable dt = DAOHandler.GetSystemDataTable(SQLQuery, this.TABLE_NAME);

            UserManufacturers manufactures = new UserManufacturers();
            dt = manufactures.Load(dt, isDeleted);
            manufactures = null;
            DAOHandler = null;

            dt.TableName = this.TABLE_NAME;
            this.currentDataTable = dt;
            return dt;
        }

        /// <summary>
        /// Ends with FROM MANUFACTURER and a trailing space, so the Load overloads can append their
        /// WHERE text directly.
        /// </summary>
        private String getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
            String SQLQuery = DAOHandler.SQLSCRIPT_SELECT + this.FIELD_MANUFACTURERID + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MANUFACTURERNAME + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MANUFACTURERWEBSITEURL + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MANUFACTURERDESCRIPTION + DAOHandler.SQLSCRIPT_FIELDDELIMITER;
            SQLQuery += this.FIELD_MANUFACTURERISDELETED + " ";
            SQLQuery += DAOHandler.SQLSCRIPT_FROM + this.TABLE_NAME + " ";
            DAOHandler = null;
            return SQLQuery;
        }
        /// <summary>
        /// Returns whatever UserManufacturers.Save reports for the cached table; the table is not
        /// checked for null here.
        /// </summary>
        public Boolean Save()
        {
            Boolean result = false;

            UserManufacturers manufactures = new UserManufacturers();
            result = manufactures.Save(currentDataTable);
            return result;
        }

        public Boolean Save(DataTable dataTable)
        {
            Boolean result = false;
            this.currentDataTable = dataTable;
            result = this.Save();
            return result;
        }

        /// <summary>
        /// The given table becomes the cache, so later calls without a table also search it.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            this.currentDataTable = dataTable;
            DataRow result = this.Find(id);
            return result;
        }
        public DataRow Find(int id)
        {
            DataRow result = null;
            // With nothing cached, only this id is loaded; the cache then holds just that query's
            // result, and later lookups on this instance search it instead of reloading.
            if (this.currentDataTable == null)
            {
                this.currentDataTable = this.Load(id);
            }

            if (this.currentDataTable.Columns.Contains(this.FIELD_MANUFACTURERID))
            {
                // Convert makes the match numeric whatever the column type; for id 42 the filter
                // is Convert(MANUFACTURERID, 'System.Int32') = 42, and only the first match is
                // returned.
                string RowFilter = "Convert(";
                RowFilter += this.FIELD_MANUFACTURERID;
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
            // Unlike Find(int), a missing cache is filled with every manufacturer; the name match
            // itself is done by easySuiteUpdateDAO_Handler.Find.
            if (this.currentDataTable == null)
            {
                this.currentDataTable = this.Load();
            }

            easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
            result = DAOHandler.Find(currentDataTable, name, this.FIELD_MANUFACTURERNAME);
            DAOHandler = null;
            return result;
        }

        public DataRow[] Find(DataTable dataTable, bool isDeleted)
        {
            this.currentDataTable = dataTable;
            DataRow[] result = this.Find(isDeleted);
            return result;
        }
        /// <summary>
        /// Returns every row with the given flag, an empty array when none match, or null when the
        /// table lacks the MANUFACTURERISDELETED column.
        /// </summary>
        public DataRow[] Find(bool isDeleted)
        {
            if (this.currentDataTable == null)
            {
                this.currentDataTable = this.Load();
            }

            string RowFilter = "Convert(";
            RowFilter += this.FIELD_MANUFACTURERISDELETED;
            RowFilter += ", 'System.Boolean') = ";
            RowFilter += isDeleted;
            DataRow[] result = null;
            if (this.currentDataTable != null)
            {
                if (this.currentDataTable.Columns.Contains(this.FIELD_MANUFACTURERISDELETED))
                {
                    result = this.currentDataTable.Select(RowFilter);
                }
            }
            return result;
        }

        public Boolean Add(DataTable dataTable, string name, string websiteurl, string description)
        {
            Boolean result = false;
            this.currentDataTable = dataTable;
            result = this.Add( name, websiteurl, description );
            return result;
        }
        /// <summary>
        /// Adds the row only to the cached table and returns false when Rows.Add throws, for
        /// example on a constraint violation; each value is set only if its column exists, and new
        /// rows start not deleted.
        /// </summary>
        public Boolean Add( string name, string websiteurl, string description)
        {
            Boolean result = false;
            if (this.currentDataTable == null)
            {
                this.currentDataTable = this.Load();
            }
            DataRow dr = currentDataTable.NewRow();

            if (currentDataTable.Columns.Contains(this.FIELD_MANUFACTURERID))
            {
                // The id is one past the highest id already in this table, with a floor of 500001.
                int newId = this.GetNextID(currentDataTable);
                dr[this.FIELD_MANUFACTURERID] = newId;
            }
            if (currentDataTable.Columns.Contains(this.FIELD_MANUFACTURERNAME))
            {
                dr[this.FIELD_MANUFACTURERNAME] = name;
            }
            if (currentDataTable.Columns.Contains(this.FIELD_MANUFACTURERWEBSITEURL))
            {
                dr[this.FIELD_MANUFACTURERWEBSITEURL] = websiteurl;
            }
            if (currentDataTable.Columns.Contains(this.FIELD_MANUFACTURERDESCRIPTION))
            {
                dr[this.FIELD_MANUFACTURERDESCRIPTION] = description;
            }
            if (currentDataTable.Columns.Contains(this.FIELD_MANUFACTURERISDELETED))
            {
                dr[this.FIELD_MANUFACTURERISDELETED] = false;
            }
            try
            {
                currentDataTable.Rows.Add(dr);
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        public Boolean Change(DataTable dataTable, int id, string name, string websiteurl, string description)
        {
            Boolean result = false;
            this.currentDataTable = dataTable;
            result = this.Change(id, name, websiteurl, description);
            return result;
        }
        /// <summary>
        /// The row is located through Find(id), which may fill the cache, and false means no row
        /// matched. The three fields are set in order, and the chain stops at the first false from
        /// SetField, leaving earlier fields already changed; the deleted flag is left as it is.
        /// </summary>
        public Boolean Change(int id, string name, string websiteurl, string description)
        {
            Boolean result = false;
            DataRow manufactureRow = this.Find(id);
            if (manufactureRow != null)
            {
                easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
                result = DAOHandler.SetField(this.currentDataTable, manufactureRow, this.FIELD_MANUFACTURERNAME, name);
                if (result)
                    result = DAOHandler.SetField(this.currentDataTable, manufactureRow, this.FIELD_MANUFACTURERWEBSITEURL, websiteurl);
                if (result)
                    result = DAOHandler.SetField(this.currentDataTable, manufactureRow, this.FIELD_MANUFACTURERDESCRIPTION, description);
                DAOHandler = null;
            }
            return result;
        }

        public Boolean Remove(DataTable dataTable, int id)
        {
            Boolean result = false;
            this.currentDataTable = dataTable;
            result = this.Remove(id);
            return result;
        }
        /// <summary>
        /// The row stays in the table with its deleted flag set to true, so Find(bool) still
        /// returns it; false means no row has this id.
        /// </summary>
        public Boolean Remove(int id)
        {
            Boolean result = false;
            DataRow manufactureRow = this.Find(id);
            if (manufactureRow != null)
            {
                easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
                result = DAOHandler.SetField(this.currentDataTable, manufactureRow, this.FIELD_MANUFACTURERISDELETED, true);
                DAOHandler = null;
            }
            return result;
        }

        public Boolean Remove(DataTable dataTable, string name)
        {
            Boolean result = false;
            this.currentDataTable = dataTable;
            result = this.Remove(name);
            return result;
        }
        /// <summary>
        /// The same flag update, located by name through Find(string), which loads every
        /// manufacturer when nothing is cached.
        /// </summary>
        public Boolean Remove(string name)
        {
            Boolean result = false;
            DataRow manufactureRow = this.Find(name);
            if (manufactureRow != null)
            {
                easySuiteUpdateDAO_Handler DAOHandler = new easySuiteUpdateDAO_Handler();
                result = DAOHandler.SetField(this.currentDataTable, manufactureRow, this.FIELD_MANUFACTURERISDELETED, true);
                DAOHandler = null;
            }
            return result;
        }

        /// <summary>
        /// Works on the table passed in, not the field of the same name. An empty table gives
        /// 500001; a highest id of 120 becomes 500120 and then 500121; and 500010 stays above the
        /// floor and gives 500011.
        /// </summary>
        public int GetNextID(DataTable currentDataTable)
        {
            int result = 0;
            foreach (DataRow dr in currentDataTable.Rows)
            {
                // Deleted rows are skipped because reading their values throws
                // DeletedRowInaccessibleException.
                if (dr.RowState != DataRowState.Deleted)
                {
                    // A DBNull id turns into an empty string, on which Convert.ToInt32 throws
                    // FormatException.
                    result = Math.Max(result, Convert.ToInt32(dr[FIELD_MANUFACTURERID].ToString()));
                }
            }
            if (result < 500000)
            {
                result = result + 500000;
            }
            int rtnResult = result + 1;
            return rtnResult;
        }
    }
}
