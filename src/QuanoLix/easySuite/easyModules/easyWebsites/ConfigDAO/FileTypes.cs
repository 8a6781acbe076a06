/*
 * Reads file type records through easyWebsitesConfigDAO_Handler's system-data path and looks up
 * single rows in memory. Each Load overload runs one stored procedure (all rows, by id, or by
 * name), names the returned table FILETYPE, accepts its changes and keeps it in currentDataTable.
 * The Find overloads search that shared table with a DataTable.Select filter. They load it first
 * only when it is null or has neither a table name nor rows. The Find overloads that take a
 * DataTable replace the shared table before searching.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO
{
    /// <summary>
    /// Summary description for FileTypes
    /// </summary>
    /// 
    public class FileTypes
    {
        #region Properties

        /// <summary>
        /// The table that Find searches. Every Load that gets a table replaces it, and the Find
        /// overloads taking a DataTable overwrite it with the caller's table, so it changes with
        /// each such call on this instance.
        /// </summary>
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "FILETYPE";
        public readonly string PLURAL_TABLE_NAME = "FILETYPES";

        public readonly string FIELD_FILETYPEID = "FILETYPEID";
        public readonly string FIELD_FILETYPENAME = "FILETYPENAME";
        public readonly string FIELD_FILETYPEDESCRIPTION = "FILETYPEDESCRIPTION";

        public readonly string SP_SELECT = "FILETYPE_SELECT";
        public readonly string SP_SELECT_ALL = "FILETYPE_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "FILETYPE_SELECT_BYNAME";
        public readonly string SP_INSERT = "FILETYPE_INSERT";
        public readonly string SP_UPDATE = "FILETYPE_UPDATE";
        public readonly string SP_DELETE = "FILETYPE_DELETE";

        /// <summary>
        /// Slots in the parameter array. OleDb binds parameters by their order, not their names, so
        /// the slot decides which argument a value fills; each lookup here sends a single parameter
        /// in slot 0.
        /// </summary>
        public readonly int FILETYPEID_INDEX = 0;
        public readonly int FILETYPENAME_INDEX = 1;
        public readonly int FILETYPEDESCRIPTION_INDEX = 2;

        public readonly string FILETYPEID_PARAMETERNAME = "@FileTypeID";
        public readonly string FILETYPENAME_PARAMETERNAME = "@FileTypeName";
        public readonly string FILETYPEDESCRIPTION_PARAMETERNAME = "@FileTypeDescription";

        #endregion

        #region Constructor

        public FileTypes()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs FILETYPE_SELECT_ALL with no parameters. When the handler returns null, null is
        /// returned and currentDataTable keeps whatever table it held before.
        /// </summary>
        public DataTable Load()
        {
            easyWebsitesConfigDAO_Handler easyWebsitesConfigDAO_Handler = new easyWebsitesConfigDAO_Handler();

            DataTable dataTable = easyWebsitesConfigDAO_Handler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dataTable != null)
            {
                // Giving the table a name also keeps it from counting as empty in Find even when
                // it has zero rows, so an empty result is not loaded again.
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                // Marks every loaded row Unchanged, so later row states reflect only edits made in
                // memory.
                currentDataTable.AcceptChanges();
            }

            easyWebsitesConfigDAO_Handler = null;

            return dataTable;
        }

        public DataTable Load(int id)
        {
            easyWebsitesConfigDAO_Handler easyWebsitesConfigDAO_Handler = new easyWebsitesConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter;

            parameter = new OleDbParameter(FILETYPEID_PARAMETERNAME, id);
            parameters[FILETYPEID_INDEX] = parameter;

            DataTable dataTable = easyWebsitesConfigDAO_Handler.GetSystemDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            easyWebsitesConfigDAO_Handler = null;

            return dataTable;
        }

        public DataTable Load(string name)
        {
            easyWebsitesConfigDAO_Handler easyWebsitesConfigDAO_Handler = new easyWebsitesConfigDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter;

            // The name is sent in the form FormatStringForSave returns, not as the caller gave it.
            parameter = new OleDbParameter(FILETYPENAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(name));
            parameters[FILETYPEID_INDEX] = parameter;

            DataTable dataTable = easyWebsitesConfigDAO_Handler.GetSystemDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            easyWebsitesConfigDAO_Handler = null;
            commonFormatFunctions = null;

            return dataTable;
        }

        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow dataRow = this.Find(id);

            return dataRow;
        }

        public DataRow Find(int id)
        {
            DataRow dataRow = null;

            DataRow[] dataRows;

            // Load(id) runs only when no table is current. The table it returns stays current, so
            // a later Find for another id on this instance searches only that result instead of
            // loading again.
            if ((currentDataTable == null) || ((currentDataTable.TableName == "") && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = this.Load(id);
            }

            if (currentDataTable.Columns.Contains(FIELD_FILETYPEID))
            {
                // Convert turns the column into Int32 inside the filter, so the match is numeric
                // whatever type the column holds. For id 7 the filter reads Convert(FILETYPEID,
                // 'System.Int32') = 7. Only the first match is returned; with no match, or no
                // FILETYPEID column, the result is null.
                dataRows = currentDataTable.Select("Convert(" + FIELD_FILETYPEID + ", 'System.Int32') = " + id);
                if (dataRows != null)
                {
                    if (dataRows.Length > 0)
                    {
                        dataRow = dataRows[0];
                    }
                }
            }

            return dataRow;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            DataRow dataRow = this.Find(name);

            return dataRow;
        }

        public DataRow Find(string name)
        {
            DataRow dataRow = null;
            string text;
            DataRow[] datarows;

            if ((currentDataTable == null) || ((currentDataTable.TableName == "") && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = this.Load(name);
            }

            if (currentDataTable.Columns.Contains(FIELD_FILETYPENAME))
            {
                // Each single quote is doubled so the name stays inside the quoted filter literal:
                // chart's becomes chart''s, giving FILETYPENAME = 'chart''s'. A null name throws
                // at Contains once the column exists.
                text = "'";

                if (name.Contains(text))
                {
                    name = name.Replace(text, text + text);
                }

                datarows = currentDataTable.Select(FIELD_FILETYPENAME + " = '" + name + "'");

                if (datarows != null)
                {
                    if (datarows.Length > 0)
                    {
                        dataRow = datarows[0];
                    }
                }
            }

            return dataRow;
        }

        #endregion
    }
}
