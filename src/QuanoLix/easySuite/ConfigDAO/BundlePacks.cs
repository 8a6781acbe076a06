/*
 * Reads BUNDLEPACK configuration rows through easySuiteConfigDAO_Handler, calling the stored
 * procedures named by the SP_ constants with OleDb parameters. Each successful Load stores its
 * result in currentDataTable, which acts as a cache. The Find overloads search that cached table
 * in memory with DataTable.Select filter expressions. They go to the database only when the cache
 * is null, or has neither columns nor rows. The Find overloads that take a DataTable first replace
 * the cache, so later Find calls without a table search the table passed most recently.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.ConfigDAO
{
    public class BundlePacks
    {
        /// <summary>
        /// Shared state for every method here: it is set by each Load that returns a non-null table
        /// and by each Find overload taking a table, and it is read by the other Find overloads.
        /// </summary>
        public System.Data.DataTable currentDataTable;
        public readonly string TABLE_NAME = "BUNDLEPACK";
        public readonly string PLURAL_TABLE_NAME = "BUNDLEPACKS";

        public readonly string FIELD_BUNDLEPACKID = "BUNDLEPACKID";
        public readonly string FIELD_BUNDLEPACKNAME = "BUNDLEPACKNAME";
        public readonly string FIELD_BUNDLEPACKIMAGEINDEXVALUE = "BUNDLEPACKIMAGEINDEXVALUE";
        public readonly string FIELD_BUNDLEPACKSHORTCUT = "BUNDLEPACKSHORTCUT";
        public readonly string FIELD_BUNDLEPACKISINCLUDED = "BUNDLEPACKISINCLUDED";
        public readonly string FIELD_BUNDLEPACKISACTIVE = "BUNDLEPACKISACTIVE";
        public readonly string FIELD_BUNDLEPACKLICENSEFORMAT_STANDARD = "BUNDLEPACKLICENSEFORMAT_STANDARD";
        public readonly string FIELD_BUNDLEPACKLICENSEFORMAT_EDITIONUPGRADE = "BUNDLEPACKLICENSEFORMAT_EDITIONUPGRADE";
        public readonly string FIELD_BUNDLEPACKLICENSEFORMAT_PRO = "BUNDLEPACKLICENSEFORMAT_PRO";
        public readonly string FIELD_BUNDLEPACKCONFIRMATIONCODEFORMAT_STANDARD = "BUNDLEPACKCONFIRMATIONCODEFORMAT_STANDARD";
        public readonly string FIELD_BUNDLEPACKCONFIRMATIONCODEFORMAT_EDITIONUPGRADE = "BUNDLEPACKCONFIRMATIONCODEFORMAT_EDITIONUPGRADE";
        public readonly string FIELD_BUNDLEPACKCONFIRMATIONCODEFORMAT_PRO = "BUNDLEPACKCONFIRMATIONCODEFORMAT_PRO";

        public readonly string SP_SELECT = "BUNDLEPACK_SELECT";
        public readonly string SP_SELECT_ALL = "BUNDLEPACK_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "BUNDLEPACK_SELECT_BYNAME";
        public readonly string SP_INSERT = "BUNDLEPACK_INSERT";
        public readonly string SP_UPDATE = "BUNDLEPACK_UPDATE";
        public readonly string SP_DELETE = "BUNDLEPACK_DELETE";

        /// <summary>
        /// These are parameter-array slots; Load(int) and Load(string) both use BUNDLEPACKID_INDEX,
        /// which is 0, the single slot of their one-element arrays.
        /// </summary>
        public readonly int BUNDLEPACKID_INDEX = 0;
        public readonly int BUNDLEPACKNAME_INDEX = 1;
        public readonly int BUNDLEPACKIMAGEINDEXVALUE_INDEX = 2;
        public readonly int BUNDLEPACKSHORTCUT_INDEX = 3;
        public readonly int BUNDLEPACKISINCLUDED_INDEX = 4;
        public readonly int BUNDLEPACKISACTIVE_INDEX = 5;
        public readonly int BUNDLEPACKLICENSEFORMAT_STANDARD_INDEX = 6;
        public readonly int BUNDLEPACKLICENSEFORMAT_EDITIONUPGRADE_INDEX = 7;
        public readonly int BUNDLEPACKLICENSEFORMAT_PRO_INDEX = 8;
        public readonly int BUNDLEPACKCONFIRMATIONCODEFORMAT_STANDARD_INDEX = 9;
        public readonly int BUNDLEPACKCONFIRMATIONCODEFORMAT_EDITIONUPGRADE_INDEX = 10;
        public readonly int BUNDLEPACKCONFIRMATIONCODEFORMAT_PRO_INDEX = 11;

        public readonly string BUNDLEPACKID_PARAMETERNAME = "@BundlePackID";
        public readonly string BUNDLEPACKNAME_PARAMETERNAME = "@BundlePackName";
        public readonly string BUNDLEPACKIMAGEINDEXVALUE_PARAMETERNAME = "@BundlePackImageIndexValue";
        public readonly string BUNDLEPACKSHORTCUT_PARAMETERNAME = "@BundlePackShortcut";
        public readonly string BUNDLEPACKISINCLUDED_PARAMETERNAME = "@BundlePackIsIncluded";
        public readonly string BUNDLEPACKISACTIVE_PARAMETERNAME = "@BundlePackIsActive";
        public readonly string BUNDLEPACKLICENSEFORMAT_STANDARD_PARAMETERNAME = "@BundlePackLicenseFormat_Standard";
        public readonly string BUNDLEPACKLICENSEFORMAT_EDITIONUPGRADE_PARAMETERNAME = "@BundlePackLicenseFormat_EditionUpgrade";
        public readonly string BUNDLEPACKLICENSEFORMAT_PRO_PARAMETERNAME = "@BundlePackLicenseFormat_Pro";
        public readonly string BUNDLEPACKCONFIRMATIONCODEFORMAT_STANDARD_PARAMETERNAME = "@BundlePackConfirmationCodeFormat_Standard";
        public readonly string BUNDLEPACKCONFIRMATIONCODEFORMAT_EDITIONUPGRADE_PARAMETERNAME = "@BundlePackConfirmationCodeFormat_EditionUpgrade";
        public readonly string BUNDLEPACKCONFIRMATIONCODEFORMAT_PRO_PARAMETERNAME = "@BundlePackConfirmationCodeFormat_Pro";

        /// <summary>
        /// Nothing is initialised, so currentDataTable starts null and the first
        /// parameterless-table Find triggers a database load.
        /// </summary>
        public BundlePacks()
        {
        }

        public DataTable Load()
        {
            easySuiteConfigDAO_Handler thisDataFactory = new easySuiteConfigDAO_Handler();
            // A null parameter array is passed because the select-all procedure takes no
            // arguments.
            DataTable dataTable = thisDataFactory.GetSystemDataTable(this.SP_SELECT_ALL, (OleDbParameter[])null, this.TABLE_NAME);
            if (dataTable != null)
            {
                // The table name is set again here regardless of what the handler assigned.
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                // Marks every loaded row Unchanged, so RowState later reflects only edits made
                // after the load.
                currentDataTable.AcceptChanges();
            }

            thisDataFactory = null;

            // When the handler returns null, null is returned and the previous cache is kept.
            return dataTable;
        }

        public DataTable Load(int id)
        {
            easySuiteConfigDAO_Handler thisDataFactory = new easySuiteConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter id_parameter = new OleDbParameter(this.BUNDLEPACKID_PARAMETERNAME, id);
            // The id goes in slot 0, the only element of the array.
            parameters[this.BUNDLEPACKID_INDEX] = id_parameter;

            DataTable dataTable = thisDataFactory.GetSystemDataTable(this.SP_SELECT, parameters, this.TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            thisDataFactory = null;

            return dataTable;
        }

        public DataTable Load(string name)
        {
            easySuiteConfigDAO_Handler thisDataFactory = new easySuiteConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter name_parameter = new OleDbParameter(this.BUNDLEPACKNAME_PARAMETERNAME, name);
            // The name parameter occupies slot BUNDLEPACKID_INDEX, which is 0, the only slot, so
            // the array is fully populated.
            parameters[this.BUNDLEPACKID_INDEX] = name_parameter;

            DataTable dataTable = thisDataFactory.GetSystemDataTable(this.SP_SELECT_BYNAME, parameters, this.TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            thisDataFactory = null;

            return dataTable;
        }

        public DataRow Find(DataTable dataTable, int id)
        {
            // Overwrites the cache; passing null or an empty table makes Find(id) fall back to
            // Load(id).
            this.currentDataTable = dataTable;
            DataRow dataRow = this.Find(id);
            return dataRow;        
        }

        public DataRow Find(int id)
        {
            DataRow dataRow = null;
            // A table that has columns but no rows is not reloaded, so the Select below finds
            // nothing and null is returned.
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = this.Load(id);
            }
            // The Convert lets the comparison work whatever numeric type the column holds; for id
            // 7 the filter is "Convert(BUNDLEPACKID, 'System.Int32') = 7". Only the first matching
            // row is returned.
            DataRow[] objDataRow = this.currentDataTable.Select("Convert(" + this.FIELD_BUNDLEPACKID + ", 'System.Int32') = " + id);
            if (objDataRow.Length > 0)
                dataRow = objDataRow[0];
            return dataRow;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            this.currentDataTable = dataTable;
            DataRow dataRow = this.Find(name);
            return dataRow;
        }

        public DataRow Find(string name)
        {
            DataRow dataRow = null;
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                // The raw name is sent to the database, because the quote escaping below happens
                // after this load.
                this.currentDataTable = this.Load(name);
            }
            string single_quote = "'";
            if (name.Contains(single_quote))
            {
                // Doubling quotes escapes them for the Select string literal: O'Brien becomes the
                // filter BUNDLEPACKNAME = 'O''Brien'.
                name = name.Replace(single_quote, single_quote + single_quote);
            }
            // Whether this comparison is case-sensitive follows the table's CaseSensitive setting,
            // not the database collation.
            DataRow[] objDataRow = this.currentDataTable.Select(this.FIELD_BUNDLEPACKNAME + " = '" + name + "'");
            if (objDataRow.Length > 0)
                dataRow = objDataRow[0];
            return dataRow;
        }

        public DataRow[] Find(DataTable dataTable, bool isActive)
        {
            // Replaces the cache, just as the other table-taking overloads do.
            this.currentDataTable = dataTable;
            DataRow[] dataRow = this.Find(isActive);
            return dataRow;
        }

        public DataRow[] Find(bool isActive)
        {
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                // All rows are loaded because the active/inactive filter is applied locally rather
                // than by a stored procedure.
                this.currentDataTable = this.Load();
            }
            // Concatenating a bool produces "True" or "False", which the Select expression parser
            // reads as boolean literals; for true the filter is "Convert(BUNDLEPACKISACTIVE,
            // 'System.Boolean') = True".
            string expression = "Convert(" + this.FIELD_BUNDLEPACKISACTIVE + ", 'System.Boolean') = " + isActive;
            DataRow[] dataRow = this.currentDataTable.Select(expression);
            // Select returns an empty array, not null, when no rows match.
            return dataRow;
        }
    }
}
