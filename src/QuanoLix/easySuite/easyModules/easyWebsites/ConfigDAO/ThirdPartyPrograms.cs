/*
 * Holds third-party program rows (ID, name and description) in currentDataTable, which is filled
 * through easyWebsitesConfigDAO_Handler.GetSystemDataTable and searched in memory. Each Load
 * replaces the current table only when the handler returns a table, and leaves the previous one in
 * place on null. Both Find methods load every row with Load() when the table is missing or is an
 * unnamed empty table, then filter it by ID or by name. Overloads that take a DataTable make it
 * current first.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO
{
    public class ThirdPartyPrograms
    {
        /// <summary>
        /// Shared by Load and Find; the DataTable overloads of Find overwrite it.
        /// </summary>
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "THIRDPARTYPROGRAM";
        public readonly string PLURAL_TABLE_NAME = "THIRDPARTYPROGRAMS";

        public readonly string FIELD_THIRDPARTYPROGRAMID = "THIRDPARTYPROGRAMID";
        public readonly string FIELD_THIRDPARTYPROGRAMNAME = "NAME";
        public readonly string FIELD_THIRDPARTYPROGRAMDESCRIPTION = "DESCRIPTION";

        public readonly string SP_SELECT = "THIRDPARTYPROGRAM_SELECT";
        public readonly string SP_SELECT_ALL = "THIRDPARTYPROGRAM_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "THIRDPARTYPROGRAM_SELECT_BYNAME";
        public readonly string SP_INSERT = "THIRDPARTYPROGRAM_INSERT";
        public readonly string SP_UPDATE = "THIRDPARTYPROGRAM_UPDATE";
        public readonly string SP_DELETE = "THIRDPARTYPROGRAM_DELETE";

        public readonly int THIRDPARTYPROGRAMID_INDEX = 0;
        public readonly int THIRDPARTYPROGRAMNAME_INDEX = 1;
        public readonly int THIRDPARTYPROGRAMDESCRIPTION_INDEX = 2;

        public readonly string THIRDPARTYPROGRAMID_PARAMETERNAME = "@KeyID";
        public readonly string THIRDPARTYPROGRAMNAME_PARAMETERNAME = "@KeyName";
        public readonly string THIRDPARTYPROGRAMDESCRIPTION_PARAMETERNAME = "@KeyValue";

        public ThirdPartyPrograms()
        {
        }

        /// <summary>
        /// Fetches all programs with SP_SELECT_ALL and no parameters; AcceptChanges then marks
        /// every row Unchanged.
        /// </summary>
        public DataTable Load()
        {
            easyWebsitesConfigDAO_Handler dbHandler = new easyWebsitesConfigDAO_Handler();

            DataTable dtExisting = dbHandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            // A null result is returned as it is, and currentDataTable keeps its earlier value.
            if (dtExisting != null)
            {
                dtExisting.TableName = TABLE_NAME;
                this.currentDataTable = dtExisting;
                this.currentDataTable.AcceptChanges();
            }
            
            dbHandler = null;
            return dtExisting;
        }

        /// <summary>
        /// Fetches one program by ID with SP_SELECT; only a non-null result is named and made
        /// current.
        /// </summary>
        public DataTable Load(int id)
        {
            easyWebsitesConfigDAO_Handler dbHandler = new easyWebsitesConfigDAO_Handler();

            OleDbParameter[] parms = new OleDbParameter[1];
            OleDbParameter parameter0 = new OleDbParameter(THIRDPARTYPROGRAMID_PARAMETERNAME, id);

            parms[THIRDPARTYPROGRAMID_INDEX] = parameter0;

            DataTable dtExisting = dbHandler.GetSystemDataTable(SP_SELECT, parms, TABLE_NAME);
            if (dtExisting != null)
            {
                dtExisting.TableName = TABLE_NAME;
                this.currentDataTable = dtExisting;
                this.currentDataTable.AcceptChanges();
            }

            dbHandler = null;
            return dtExisting;
        }

        /// <summary>
        /// Fetches programs by name with SP_SELECT_BYNAME, binding the name after it passes through
        /// FormatStringForSave.
        /// </summary>
        public DataTable Load(string name)
        {
            easyWebsitesConfigDAO_Handler dbHandler = new easyWebsitesConfigDAO_Handler();
            CommonFormatFunctions common = new CommonFormatFunctions();

            OleDbParameter[] parms = new OleDbParameter[1];
            OleDbParameter parameter0 = new OleDbParameter(THIRDPARTYPROGRAMNAME_PARAMETERNAME, common.FormatStringForSave(name));

            parms[THIRDPARTYPROGRAMID_INDEX] = parameter0;

            DataTable dtExisting = dbHandler.GetSystemDataTable(SP_SELECT_BYNAME, parms, TABLE_NAME);
            if (dtExisting != null)
            {
                dtExisting.TableName = TABLE_NAME;
                this.currentDataTable = dtExisting;
                this.currentDataTable.AcceptChanges();
            }

            dbHandler = null;
            return dtExisting;
        }

        public DataRow Find(DataTable dataTable, int id)
        {
            this.currentDataTable = dataTable;

            DataRow found = Find(id);
            return found;
        }

        public DataRow Find(int id)
        {
            DataRow found = null;

            // Unlike the preference lookups, this reloads the whole table rather than one row. It
            // does so only when there is no table, or when the table is unnamed and empty.
            if ((this.currentDataTable == null) || ((this.currentDataTable.TableName == "") && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = Load();
            }

            if (this.currentDataTable.Columns.Contains(FIELD_THIRDPARTYPROGRAMID) == true)
            {
                DataRow[] foundRows;
                // For id 12 the filter is Convert(THIRDPARTYPROGRAMID, 'System.Int32') = 12. The
                // first match is returned, or null when none match or the column is absent.
                foundRows = this.currentDataTable.Select("Convert(" + FIELD_THIRDPARTYPROGRAMID + ", 'System.Int32') = " + id);
                if (foundRows != null)
                {
                    if (foundRows.Length > 0)
                    {
                        found = foundRows[0];
                    }
                }
            }

            return found;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            this.currentDataTable = dataTable;

            DataRow found = Find(name);
            return found;
        }

        /// <summary>
        /// Looks up the first program whose NAME column equals name exactly.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow found = null;

            if ((this.currentDataTable == null) || ((this.currentDataTable.TableName == "") && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = Load();
            }

            if (this.currentDataTable.Columns.Contains(FIELD_THIRDPARTYPROGRAMNAME) == true)
            {
                string quote = "'";
                // Single quotes are doubled for the Select string literal, so a'b becomes NAME =
                // 'a''b'.
                if (name.Contains(quote))
                {
                    name = name.Replace(quote, quote + quote);
                }

                DataRow[] foundRows;
                foundRows = this.currentDataTable.Select(FIELD_THIRDPARTYPROGRAMNAME + " = '" + name + "'");
                if (foundRows != null)
                {
                    if (foundRows.Length > 0)
                    {
                        found = foundRows[0];
                    }
                }
            }

            return found;
        }
    }
}
