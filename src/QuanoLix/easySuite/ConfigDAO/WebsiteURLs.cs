/*
 * Reads website link records from the system store through three select stored procedures and
 * looks them up in memory by id or name. WebsiteURL only holds an id, a name and a value.
 * WebsiteURLs keeps the last fetched table in currentDataTable, and each Load overload replaces
 * it. The Find overloads search that table, and load everything first when it is null or has
 * neither columns nor rows. The Find overloads that take a table install it as currentDataTable
 * before searching, so later Find calls search that table too.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.ConfigDAO
{
    public class WebsiteURL
    {
        private int websiteURLID;
        private string websiteURLName;
        private string websiteURLValue;

        public WebsiteURL()
        { }

        public int WebsiteURLID
        {
            get { return websiteURLID; }
            set { websiteURLID = value; }
        }

        public string WebsiteURLName
        {
            get { return websiteURLName; }
            set { websiteURLName = value; }
        }

        public string WebsiteURLValue
        {
            get { return websiteURLValue; }
            set { websiteURLValue = value; }
        }
    }

    public class WebsiteURLs
    {
        /// <summary>
        /// Shared by every Load and Find call. Find(DataTable, …) overwrites it with the caller's
        /// table.
        /// </summary>
        public DataTable currentDataTable;
        public readonly string TABLE_NAME = "WEBSITEURL";
        public readonly string PLURAL_TABLE_NAME = "WEBSITEURLS";
        // WEBSITEURL FIELDS
        public readonly string FIELD_WEBSITEURLID = "WEBSITEURLID";
        public readonly string FIELD_WEBSITEURLNAME = "WEBSITEURLNAME";
        public readonly string FIELD_WEBSITEURLVALUE = "WEBSITEURLVALUE";
        // WEBSITEURL STORED PROCEDURES
        public readonly string SP_SELECT = "WEBSITEURL_SELECT";
        public readonly string SP_SELECT_ALL = "WEBSITEURL_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "WEBSITEURL_SELECT_BYNAME";
        // WEBSITEURL FIELDS COLUMN INDEXES
        public readonly int WEBSITEURLID_INDEX = 0;
        public readonly int WEBSITEURLNAME_INDEX = 1;
        public readonly int WEBSITEURLVALUE_INDEX = 2;
        // WEBSITEURL FIELDS PARAMETERNAMES
        public readonly string WEBSITEURLID_PARAMETERNAME = "@WebsiteUrlID";
        public readonly string WEBSITEURLNAME_PARAMETERNAME = "@WebsiteUrlName";
        public readonly string WEBSITEURLVALUE_PARAMETERNAME = "@WebsiteUrlValue";
        
        public WebsiteURLs()
        {
        }

        public DataTable Load()
        {
            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

            // Reads from the system store through GetSystemDataTable rather than the user store.
            // AcceptChanges marks the fetched rows Unchanged.
            DataTable dataTable = easySuiteConfigDAO_Handler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }

            easySuiteConfigDAO_Handler = null;

            return dataTable;
        }

        public DataTable Load(int id)
        {
            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            OleDbParameter[] param = new OleDbParameter[1];
            // The id travels in the array's only slot, index 0.
            OleDbParameter oleDbParameter = new OleDbParameter(WEBSITEURLID_PARAMETERNAME, id);
            param[WEBSITEURLID_INDEX] = oleDbParameter;
            DataTable dataTable = easySuiteConfigDAO_Handler.GetSystemDataTable(SP_SELECT, param, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }

            easySuiteConfigDAO_Handler = null;

            return dataTable;
        }

        public DataTable Load(string name)
        {
            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            OleDbParameter[] param = new OleDbParameter[1];
            OleDbParameter oleDbParameter = new OleDbParameter(WEBSITEURLNAME_PARAMETERNAME, name);
            // The name parameter also goes into slot 0, WEBSITEURLID_INDEX.
            param[WEBSITEURLID_INDEX] = oleDbParameter;
            DataTable dataTable = easySuiteConfigDAO_Handler.GetSystemDataTable(SP_SELECT_BYNAME, param, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }

            easySuiteConfigDAO_Handler = null;

            return dataTable;
        }

        /// <summary>
        /// Replaces currentDataTable with dataTable for this call and every later Find call. A null
        /// or empty table makes Find(int) load all links.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            this.currentDataTable = dataTable;
            DataRow foundDataRow = Find(id);
            return foundDataRow;
        }

        public DataRow Find(int id)
        {
            DataRow foundDataRow = null;

            // A null table, or one with no columns and no rows, triggers a load of all links first. A
            // table that is loaded but lacks the id leaves the result null and is not reloaded.
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = Load();
            }

            // Convert makes the comparison numeric whatever the column's type. For example, id 7
            // gives the filter Convert(WEBSITEURLID, 'System.Int32') = 7, and the first matching
            // row is returned.
            DataRow[] rows = this.currentDataTable.Select("Convert(" + FIELD_WEBSITEURLID + ", 'System.Int32') = " + id);
            if (rows.Length > 0)
            {
                foundDataRow = rows[0];
            }
            
            return foundDataRow;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            this.currentDataTable = dataTable;
            DataRow foundDataRow = Find(name);
            return foundDataRow;
        }

        public DataRow Find(string name)
        {
            DataRow foundDataRow = null;

            // Loads all links only when there is no usable table. An existing table that lacks the
            // name returns null.
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = Load();
            }

            // Single quotes are doubled so the name can sit inside the quoted filter literal, so
            // a'b becomes WEBSITEURLNAME = 'a''b'.
            string quote = "'";
            if (name.Contains(quote))
            {
                name = name.Replace(quote, quote + quote);
            }

            // The comparison follows the table's CaseSensitive setting, which is false by default,
            // so names that differ only in case also match.
            DataRow[] rows = this.currentDataTable.Select(FIELD_WEBSITEURLNAME + " = '" + name + "'");
            if (rows.Length > 0)
            {
                foundDataRow = rows[0];
            }
            
            return foundDataRow;
        }
    }
}
