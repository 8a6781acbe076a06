/*
 * Reads file type rows from the system database through stored procedures and looks up single rows
 * by id or by name. Each Load overload asks a fresh easyThreadsConfigDAO_Handler for a table. When
 * a table comes back, Load renames it, accepts its changes and keeps it in currentDataTable. The
 * Find methods search currentDataTable first and call the matching Load when it is missing or
 * lacks the wanted row, so a Find can replace a table the caller handed in. The Find overloads
 * that take a DataTable store it as currentDataTable before searching.
 */
#region USINGS
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
#endregion

namespace QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO
{
    public class FileTypes
    {
        #region Consts
        /// <summary>
        /// Column, procedure and parameter names must match what the database procedures use. The
        /// *_INDEX values are positions, and both keyed Load overloads use FILETYPEID_INDEX (0) as
        /// the parameter array slot.
        /// </summary>
        public readonly string TABLE_NAME = "FILETYPE";
        public readonly string PLURAL_TABLE_NAME = "FILETYPES";
        public readonly string FIELD_FILETYPEID = "FILETYPEID";
        public readonly string FIELD_FILETYPENAME = "FILETYPENAME";
        public readonly string FIELD_FILETYPEDESCRIPTION = "FILETYPEDESCRIPTION";
        public readonly string SP_SELECT = "FILETYPE_SELECT";
        public readonly string SP_SELECT_ALL = "FILETYPE_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "FILETYPE_SELECT_BYNAME";
        public readonly int FILETYPEID_INDEX = 0;
        public readonly int FILETYPENAME_INDEX = 1;
        public readonly int FILETYPEDESCRIPTION_INDEX = 2;
        public readonly string FILETYPEID_PARAMETERNAME = "@FileTypeID";
        public readonly string FILETYPENAME_PARAMETERNAME = "@FileTypeName";
        public readonly string FILETYPEDESCRIPTION_PARAMETERNAME = "@FileTypeDescription";
        #endregion
        
        /// <summary>
        /// Shared between Load and Find: every non-null Load result replaces it, and Find reads it
        /// and may reload it.
        /// </summary>
        public DataTable currentDataTable;

        public FileTypes()
		{
        }

        #region Load
        public DataTable Load()
        {
            easyThreadsConfigDAO_Handler handler = new easyThreadsConfigDAO_Handler();
            // Passing null parameters runs the select-all procedure with no arguments. A null
            // result leaves currentDataTable unchanged and is returned as is.
            DataTable dt = handler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dt != null)
            {
                dt.TableName = TABLE_NAME;
                currentDataTable = dt;
                // AcceptChanges marks every loaded row as Unchanged, so later edits show up as
                // modifications of this baseline.
                currentDataTable.AcceptChanges();
            }
            handler = null;
            return dt;
        }
        public DataTable Load(int id)
        {
            easyThreadsConfigDAO_Handler handler = new easyThreadsConfigDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parm1 = new OleDbParameter(FILETYPEID_PARAMETERNAME, id);
            parameters[FILETYPEID_INDEX] = parm1;

            DataTable dt = handler.GetSystemDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (dt != null)
            {
                dt.TableName = TABLE_NAME;
                currentDataTable = dt;
                currentDataTable.AcceptChanges();
            }
            handler = null;
            return dt;
        }
        public DataTable Load(string name)
        {
            easyThreadsConfigDAO_Handler handler = new easyThreadsConfigDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parm1 = new OleDbParameter(FILETYPENAME_PARAMETERNAME, name);
            parameters[FILETYPEID_INDEX] = parm1;

            DataTable dt = handler.GetSystemDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
            if (dt != null)
            {
                dt.TableName = TABLE_NAME;
                currentDataTable = dt;
                currentDataTable.AcceptChanges();
            }
            handler = null;
            return dt;
        }
        #endregion

        #region Find
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow dr = Find(id);

            return dr;
        }
        public DataRow Find(int id)
        {
            DataRow sourceDataRow = null;

            DataRow[] drArr;

            // Because && binds tighter than ||, this reloads when there is no table, or when the
            // table has both an empty name and no rows. A named but empty table is searched as is.
            if (currentDataTable == null ||
                currentDataTable.TableName == "" &&
                currentDataTable.Rows.Count == 0)
            {
                currentDataTable = Load(id);
            }

            // A table without the id column yields null without any search.
            if (currentDataTable.Columns.Contains(FIELD_FILETYPEID))
            {
                // Convert makes the comparison numeric even if the column holds text. For id 7 the
                // filter is Convert(FILETYPEID, 'System.Int32') = 7, which matches a stored "7".
                drArr = currentDataTable.Select("Convert(" + FIELD_FILETYPEID + ", 'System.Int32') = " + id);
                // A table filled by an earlier lookup may not hold this id, so load it before
                // giving up.
                if ((drArr == null || drArr.Length == 0) && Load(id) != null)
                {
                    // Load(id) has just replaced currentDataTable, so this search runs on the
                    // newly loaded rows.
                    drArr = currentDataTable.Select("Convert(" + FIELD_FILETYPEID + ", 'System.Int32') = " + id);
                }
                // With several matches the first is returned; no match gives null.
                if (drArr != null)
                {
                    if (drArr.Length > 0)
                    {
                        sourceDataRow = drArr[0];
                    }
                }
            }

            return sourceDataRow;
        }
        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            DataRow dr = Find(name);

            return dr;
        }
        public DataRow Find(string name)
        {
            DataRow sourceDataRow = null;

            DataRow[] drArr;

            if (currentDataTable == null ||
                currentDataTable.TableName == "" &&
                currentDataTable.Rows.Count == 0)
            {
                currentDataTable = Load(name);
            }
            if (currentDataTable.Columns.Contains(FIELD_FILETYPENAME))
            {
                // Null becomes an empty string and each single quote is doubled for the filter
                // syntax, so the name it's becomes FILETYPENAME = 'it''s'. Whether case matters
                // follows the table's CaseSensitive setting.
                drArr = currentDataTable.Select(FIELD_FILETYPENAME + " = '" + (name ?? "").Replace("'", "''") + "'");
                // A table filled by an earlier lookup may not hold this name, so load it before
                // giving up.
                if ((drArr == null || drArr.Length == 0) && Load(name) != null)
                {
                    drArr = currentDataTable.Select(FIELD_FILETYPENAME + " = '" + (name ?? "").Replace("'", "''") + "'");
                }
                if (drArr != null)
                {
                    if (drArr.Length > 0)
                    {
                        sourceDataRow = drArr[0];
                    }
                }
            }

            return sourceDataRow;
        }
        #endregion
    }

}
