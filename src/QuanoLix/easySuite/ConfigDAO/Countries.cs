/*
 * Reads country rows from the system database through easySuiteConfigDAO_Handler stored procedures
 * and caches the last table in currentDataTable, which Find searches by country name. After a
 * non-null result, both Load overloads rename the table to TABLE_NAME and accept its changes.
 * Find(name) fills an empty cache with the full list, so callers need not load first.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.ConfigDAO
{
    public class Countries
    {
        #region Constants

        /// <summary>
        /// Shared cache, set by each non-null Load and by Find(dataTable, name). Find(name) reads
        /// it and reloads the full list when it is null or has no columns and no rows.
        /// </summary>
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "COUNTRY";
        public readonly string PLURAL_TABLE_NAME = "COUNTRIES";

        public readonly string FIELD_COUNTRYNAME = "COUNTRYNAME";

        public readonly string SP_SELECT_ALL = "COUNTRY_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "COUNTRY_SELECT_BYNAME";

        /// <summary>
        /// Slot of the name parameter in the one-element array that Load(name) builds.
        /// </summary>
        public readonly int COUNTRYNAME_INDEX = 0;

        public readonly string COUNTRYNAME_PARAMETERNAME = "@CountryName";

        #endregion

        public Countries()
        {
        }

        public DataTable Load()
        {
            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            // Null parameters run the select-all procedure with no arguments. The third argument
            // names the result table.
            DataTable dataTable = easySuiteConfigDAO_Handler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            // A null result leaves the earlier cache in place and is returned as is.
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                // AcceptChanges marks every loaded row Unchanged, so later edits show as Modified
                // against this baseline.
                currentDataTable.AcceptChanges();
            }
            easySuiteConfigDAO_Handler = null;
            return dataTable;
        }

        public DataTable Load(string name)
        {
            easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];

            // The name is bound as a parameter value, so it needs no quote doubling, unlike the
            // Select filter in Find.
            OleDbParameter parameter = new OleDbParameter(COUNTRYNAME_PARAMETERNAME, name);
            parameters[COUNTRYNAME_INDEX] = parameter;

            DataTable dataTable = easySuiteConfigDAO_Handler.GetSystemDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }
            easySuiteConfigDAO_Handler = null;
            return dataTable;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            // Replaces the cache with the given table, so later Find(name) calls search it too.
            currentDataTable = dataTable;
            DataRow country = Find(name);
            return country;
        }

        public DataRow Find(string name)
        {
            DataRow country = null;
            // A missing cache, or one with no columns and no rows, is loaded with every country. If
            // that load returns null, Select below throws.
            if (currentDataTable == null ||
                (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }
            string quote = "'";
            if (name.Contains(quote))
            {
                // Select filter literals are delimited by single quotes, and doubling a quote
                // keeps it literal. For example, Cote d'Ivoire becomes Cote d''Ivoire.
                name = name.Replace(quote, quote + quote);
            }
            DataRow[] countries = currentDataTable.Select(FIELD_COUNTRYNAME + " = '" + name + "'");
            if (countries.Length > 0)
            {
                // Only the first match is returned. Null means no row has that name.
                country = countries[0];
            }
            return country;
        }
    }
}
