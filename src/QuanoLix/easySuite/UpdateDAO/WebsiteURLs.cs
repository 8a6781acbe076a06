#region NameSpaces
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;

using QuanoLix.easySuite.DALController;
using System.Windows.Forms;
#endregion

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Get and set WebsiteURL-related data.
    /// </summary>
    public class WebsiteURLs
    {
        /// <summary>
        /// DataTable where current data is held.
        /// </summary>
        public DataTable currentDataTable;

        #region Field Name Constants
        /// <summary>
        /// Name of table to get and set data from and to.
        /// </summary>
        public readonly string TABLE_NAME = "WEBSITEURL";
        /// <summary>
        /// Plural name of individual tables.
        /// </summary>
        public readonly string PLURAL_TABLE_NAME = "WEBSITEURLS";

        /// <summary>
        /// Name of field where WebsiteURL ID is held.
        /// </summary>
        public readonly string FIELD_WEBSITEURLID = "WEBSITEURLID";
        /// <summary>
        /// Name of field where WebsiteURL name is held.
        /// </summary>
        public readonly string FIELD_WEBSITEURLNAME = "WEBSITEURLNAME";
        /// <summary>
        /// Name of field where WebsiteURL value is held.
        /// </summary>
        public readonly string FIELD_WEBSITEURLVALUE = "WEBSITEURLVALUE";
        #endregion


        /// <summary>
        /// Constructor.
        /// </summary>
        public WebsiteURLs()
        {
        }

        #region Public Functions
        /// <summary>
        /// Load all WebsiteURL data.
        /// </summary>
        /// <returns>DataTable with WebsiteURL data loaded</returns>
        public DataTable Load()
        {
            easySuiteUpdateDAO_Handler myHandler = new easySuiteUpdateDAO_Handler();

            // The table name here is not bracketed, unlike in UserUsers.
            string currentSelectString = myHandler.SQLSCRIPT_SELECT + FIELD_WEBSITEURLID + myHandler.SQLSCRIPT_FIELDDELIMITER + FIELD_WEBSITEURLNAME + myHandler.SQLSCRIPT_FIELDDELIMITER + FIELD_WEBSITEURLVALUE + " " +
                myHandler.SQLSCRIPT_FROM + TABLE_NAME;
            System.Data.DataTable returnDataTable = myHandler.GetSystemDataTable(currentSelectString, TABLE_NAME);
            // Renames the table to WEBSITEURL. The Load(int) and Load(string) overloads do not
            // rename it.
            returnDataTable.TableName = TABLE_NAME;
            this.currentDataTable = returnDataTable;
            // Marks the freshly loaded rows as Unchanged, so later edits show up as changes
            // against this state.
            this.currentDataTable.AcceptChanges();

            myHandler = null;

            return returnDataTable;
        }

        /// <summary>
        /// Load a specified WebsiteURL by id.
        /// </summary>
        /// <param name="id">ID of WebsiteURL to load.</param>
        /// <returns>DataTable loaded with specified WebsiteURL data.</returns>
        public System.Data.DataTable Load(int id)
        {
            easySuiteUpdateDAO_Handler myHandler = new easySuiteUpdateDAO_Handler();

            string currentSelectString = myHandler.SQLSCRIPT_SELECT + FIELD_WEBSITEURLID + myHandler.SQLSCRIPT_FIELDDELIMITER + FIELD_WEBSITEURLNAME + myHandler.SQLSCRIPT_FIELDDELIMITER + FIELD_WEBSITEURLVALUE + " " +
                myHandler.SQLSCRIPT_FROM + TABLE_NAME + " " +
                myHandler.SQLSCRIPT_WHERE + FIELD_WEBSITEURLID + " = " + id;
            System.Data.DataTable returnTable = myHandler.GetSystemDataTable(currentSelectString, TABLE_NAME);
            // Replaces the cached table. After this, Find(string) searches only this one-row
            // result and not the full list.
            this.currentDataTable = returnTable;
            this.currentDataTable.AcceptChanges();

            myHandler = null;

            return returnTable;
        }

        /// <summary>
        /// Load a specified WebsiteURL by name.
        /// </summary>
        /// <param name="name">Name of WebsiteURL to load.</param>
        /// <returns>DataTable loaded with WebsiteURL data.</returns>
        public System.Data.DataTable Load(string name)
        {
            easySuiteUpdateDAO_Handler myHandler = new easySuiteUpdateDAO_Handler();

            string currentSelectString = myHandler.SQLSCRIPT_SELECT + FIELD_WEBSITEURLID + myHandler.SQLSCRIPT_FIELDDELIMITER + FIELD_WEBSITEURLNAME + myHandler.SQLSCRIPT_FIELDDELIMITER + FIELD_WEBSITEURLVALUE + " " +
                myHandler.SQLSCRIPT_FROM + TABLE_NAME + " " +
                myHandler.SQLSCRIPT_WHERE + FIELD_WEBSITEURLNAME + " = '" + (name ?? string.Empty).Replace("'", "''") + "'";
            System.Data.DataTable returnTable = myHandler.GetSystemDataTable(currentSelectString, TABLE_NAME);
            this.currentDataTable = returnTable;
            this.currentDataTable.AcceptChanges();

            myHandler = null;

            return returnTable;
        }

        /// <summary>
        /// Find WebsiteURL by id.
        /// </summary>
        /// <param name="id">ID of WebsiteURL to find.</param>
        /// <returns>DataRow with WebsiteURL data.</returns>
        public System.Data.DataRow Find(System.Data.DataTable dataTable, int id)
        {
            // Overwrites the cached table with the argument. Passing null makes Find(int) reload
            // the full list.
            this.currentDataTable = dataTable;

            System.Data.DataRow returnDataRow = Find(id);

            return returnDataRow;
        }

        /// <summary>
        /// Find WebsiteURL by id.
        /// </summary>
        /// <param name="id">ID of WebsiteURL to find.</param>
        /// <returns>DataRow with WebsiteURL data.</returns>
        public System.Data.DataRow Find(int id)
        {
            System.Data.DataRow returnDataRow = null;

            if (this.currentDataTable == null)
            {
                // Lazily loads the full list, so later lookups by id or name search all rows.
                this.currentDataTable = Load();
            }

            if (this.currentDataTable.Columns.Contains(this.FIELD_WEBSITEURLID))
            {
                System.Data.DataRow[] foundRows;
                // Converts the column to Int32 in the filter, so the comparison still works when
                // the column is read as a non-integer type. For example, a value of "7" matches id
                // 7.
                foundRows = this.currentDataTable.Select("Convert(" + this.FIELD_WEBSITEURLID + ", 'System.Int32') = " + id);

                // When nothing matches, the method returns null. A table without the ID column
                // also returns null.
                if (foundRows.Length > 0)
                {
                    returnDataRow = foundRows[0];
                }
            }

            return returnDataRow;
        }

        /// <summary>
        /// Find WebsiteURL by name.
        /// </summary>
        /// <param name="name">Name of WebsiteURL to find.</param>
        /// <returns>DataRow with WebsiteURL data.</returns>
        public System.Data.DataRow Find(System.Data.DataTable dataTable, string name)
        {
            // Overwrites the cached table. Passing null makes Find(string) reload the full list.
            this.currentDataTable = dataTable;

            System.Data.DataRow returnDataRow = Find(name);

            return returnDataRow;
        }

        /// <summary>
        /// Find WebsiteURL by name.
        /// </summary>
        /// <param name="name">Name of WebsiteURL to find.</param>
        /// <returns>DataRow with WebsiteURL data.</returns>
        public System.Data.DataRow Find(string name)
        {
            System.Data.DataRow foundRow = null;

            if (this.currentDataTable == null)
            {
                // Only an empty cache triggers a full load. A cache narrowed by an earlier
                // Load(int) is searched as it stands.
                this.currentDataTable = Load();
            }

            easySuiteUpdateDAO_Handler myHandler = new easySuiteUpdateDAO_Handler();

            foundRow = myHandler.Find(this.currentDataTable, name, FIELD_WEBSITEURLNAME);

            myHandler = null;

            return foundRow;
        }
        #endregion //Public Functions
    }
}
