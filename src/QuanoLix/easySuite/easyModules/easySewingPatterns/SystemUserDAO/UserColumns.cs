using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The user's own chart columns (names, widths, alignments) and the user's changes to the shipped
    /// ones: merges them into the system tables and writes changed rows back to the user database.
    /// </summary>
    public class UserColumns
    {
        public readonly string TABLE_NAME = "COLUMN";
        public readonly string FIELD_COLUMNID = "COLUMNID";
        public readonly string FIELD_COLUMNCHARTTYPEID = "COLUMNCHARTTYPEID";
        public readonly string FIELD_COLUMNMAPPINGNAME = "COLUMNMAPPINGNAME";
        public readonly string FIELD_COLUMNNAME = "COLUMNNAME";
        public readonly string FIELD_COLUMNWIDTH = "COLUMNWIDTH";
        public readonly string FIELD_COLUMNALIGNMENT = "COLUMNALIGNMENT";
        public readonly string FIELD_COLUMNISDELETED = "COLUMNISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        public readonly string SP_SELECT = "COLUMN_SELECT";
        public readonly string SP_SELECT_ALL = "COLUMN_SELECT_ALL";
        public readonly string SP_SELECT_MAXID = "COLUMN_SELECT_MAXID";
        public readonly string SP_INSERT = "COLUMN_INSERT";
        public readonly string SP_UPDATE = "COLUMN_UPDATE";

        /// <summary>
        /// Positions in the insert parameter array, in the order the insert procedure takes them.
        /// The update procedure takes the same values with the id moved to the end.
        /// </summary>
        public readonly int COLUMNID_INDEX = 0;
        public readonly int COLUMNCHARTTYPEID_INDEX = 1;
        public readonly int COLUMNMAPPINGNAME_INDEX = 2;
        public readonly int COLUMNNAME_INDEX = 3;
        public readonly int COLUMNWIDTH_INDEX = 4;
        public readonly int COLUMNALIGNMENT_INDEX = 5;
        public readonly int COLUMNISDELETED_INDEX = 6;
        public readonly int CHANGECODE_INDEX = 7;

        public readonly string COLUMNID_PARAMETERNAME = "@ColumnID";
        public readonly string COLUMNCHARTTYPEID_PARAMETERNAME = "@ColumnChartTypeID";
        public readonly string COLUMNMAPPINGNAME_PARAMETERNAME = "@ColumnMappingName";
        public readonly string COLUMNNAME_PARAMETERNAME = "@ColumnName";
        public readonly string COLUMNWIDTH_PARAMETERNAME = "@ColumnWidth";
        public readonly string COLUMNALIGNMENT_PARAMETERNAME = "@ColumnAlignment";
        public readonly string COLUMNISDELETED_PARAMETERNAME = "@ColumnIsDeleted";
        public readonly string CHANGECODE_PARAMETERNAME = "@ColumnChangeCode";

        private int nextID = 0;

        public UserColumns()
        {
        }

        #region Load

        /// <summary>
        /// Merges all of the user's rows into the system table.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_COLUMNID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED);
            }

            handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Merges the user's row with this id into the system table.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[COLUMNID_INDEX] = new OleDbParameter(COLUMNID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_COLUMNID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED, id);
            }

            handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Merges the user's rows that match: those whose id is already in the system table (the
        /// user's changes to shipped rows) and those the match accepts (the user's own rows).
        /// </summary>
        private DataTable LoadMatching(DataTable systemDataTable, string fieldName, System.Collections.Generic.List<int> values)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_COLUMNID))
            {
                DataTable matchingDataTable = userDataTable.Clone();
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    int id = 0;
                    int value = 0;
                    int.TryParse(userDataRow[FIELD_COLUMNID].ToString(), out id);
                    int.TryParse(userDataRow[fieldName].ToString(), out value);
                    bool isShipped = systemDataTable.Select("Convert(" + FIELD_COLUMNID + ", 'System.Int32') = " + id).Length > 0;
                    if (isShipped || values.Contains(value))
                    {
                        matchingDataTable.ImportRow(userDataRow);
                    }
                }
                systemDataTable = handler.LoadUserData(systemDataTable, matchingDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED);
            }

            handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Merges the user's columns of the chart type and the user's changes to the columns in the table.
        /// </summary>
        public DataTable LoadByChartType(DataTable systemDataTable, int chartTypeID)
        {
            System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
            values.Add(chartTypeID);
            return LoadMatching(systemDataTable, FIELD_COLUMNCHARTTYPEID, values);
        }

        #endregion

        #region Save

        /// <summary>
        /// Writes every row that is not Unchanged to the user database, then accepts the changes.
        /// Returns false when a write fails; a null table counts as saved.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            bool success = true;

            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        if (!SaveData(systemDataRow))
                        {
                            success = false;
                        }
                    }
                }
                systemDataTable.AcceptChanges();
            }

            return success;
        }

        /// <summary>
        /// Added rows are written with the ADD change code, changed rows with CHANGE and rows
        /// flagged deleted (or removed from the table) with DELETE. A row the user database
        /// already holds is updated, any other row is inserted.
        /// </summary>
        private bool SaveData(DataRow systemDataRow)
        {
            bool success = false;
            easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.CHANGE;

            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD;
                    break;
                case DataRowState.Deleted:
                    // A removed row can no longer be read; it is put back and flagged instead.
                    systemDataRow.RejectChanges();
                    systemDataRow[FIELD_COLUMNISDELETED] = true;
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
                    break;
            }

            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
            if (commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_COLUMNISDELETED].ToString()))
            {
                changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
            }
            commonConvertFunctions = null;

            int id = Convert.ToInt32(systemDataRow[FIELD_COLUMNID].ToString());
            if (Exists(id))
            {
                success = Update(systemDataRow, changeCode);
            }
            else
            {
                success = Create(systemDataRow, changeCode);
            }

            return success;
        }

        private OleDbParameter[] GetParameters(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

            OleDbParameter[] parameters = new OleDbParameter[8];
            int columnid = 0;
            if (handler.isNumber(systemDataRow[FIELD_COLUMNID].ToString()))
            {
                columnid = Convert.ToInt32(systemDataRow[FIELD_COLUMNID].ToString());
            }
            parameters[COLUMNID_INDEX] = new OleDbParameter(COLUMNID_PARAMETERNAME, columnid);
            parameters[COLUMNID_INDEX].OleDbType = OleDbType.Integer;
            int columncharttypeid = 0;
            if (handler.isNumber(systemDataRow[FIELD_COLUMNCHARTTYPEID].ToString()))
            {
                columncharttypeid = Convert.ToInt32(systemDataRow[FIELD_COLUMNCHARTTYPEID].ToString());
            }
            parameters[COLUMNCHARTTYPEID_INDEX] = new OleDbParameter(COLUMNCHARTTYPEID_PARAMETERNAME, columncharttypeid);
            parameters[COLUMNCHARTTYPEID_INDEX].OleDbType = OleDbType.Integer;
            parameters[COLUMNMAPPINGNAME_INDEX] = new OleDbParameter(COLUMNMAPPINGNAME_PARAMETERNAME, systemDataRow[FIELD_COLUMNMAPPINGNAME].ToString());
            parameters[COLUMNNAME_INDEX] = new OleDbParameter(COLUMNNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_COLUMNNAME].ToString()).Trim());
            int columnwidth = 0;
            if (handler.isNumber(systemDataRow[FIELD_COLUMNWIDTH].ToString()))
            {
                columnwidth = Convert.ToInt32(systemDataRow[FIELD_COLUMNWIDTH].ToString());
            }
            parameters[COLUMNWIDTH_INDEX] = new OleDbParameter(COLUMNWIDTH_PARAMETERNAME, columnwidth);
            parameters[COLUMNWIDTH_INDEX].OleDbType = OleDbType.Integer;
            parameters[COLUMNALIGNMENT_INDEX] = new OleDbParameter(COLUMNALIGNMENT_PARAMETERNAME, systemDataRow[FIELD_COLUMNALIGNMENT].ToString());
            parameters[COLUMNISDELETED_INDEX] = new OleDbParameter(COLUMNISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_COLUMNISDELETED].ToString())));
            parameters[CHANGECODE_INDEX] = new OleDbParameter(CHANGECODE_PARAMETERNAME, changeCode.ToString().ToUpper());

            handler = null;
            commonFormatFunctions = null;
            commonConvertFunctions = null;
            return parameters;
        }

        private bool Create(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            bool success = handler.ExecuteSproc(SP_INSERT, GetParameters(systemDataRow, changeCode), handler.UserConnectionString);
            handler = null;
            return success;
        }


        /// <summary>
        /// The update procedure takes columncharttypeid, columnmappingname, columnname, columnwidth, columnalignment, columnid.
        /// </summary>
        private bool Update(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            OleDbParameter[] parameters = new OleDbParameter[] { all[COLUMNCHARTTYPEID_INDEX], all[COLUMNMAPPINGNAME_INDEX], all[COLUMNNAME_INDEX], all[COLUMNWIDTH_INDEX], all[COLUMNALIGNMENT_INDEX], all[COLUMNID_INDEX] };

            bool success = handler.ExecuteSproc(SP_UPDATE, parameters, handler.UserConnectionString);
            handler = null;
            return success;
        }

        #endregion

        #region Find

        /// <summary>
        /// Whether the user database holds a row with this id.
        /// </summary>
        public bool Exists(int id)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[COLUMNID_INDEX] = new OleDbParameter(COLUMNID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            bool exists = (userDataTable != null) && (userDataTable.Rows.Count > 0);

            handler = null;
            return exists;
        }

        #endregion

        #region NextID

        /// <summary>
        /// The next free id: above nextid and above the highest id in the user database.
        /// </summary>
        public int GetNextID(int nextid)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            nextID = handler.GetNextID(nextid, SP_SELECT_MAXID, TABLE_NAME, FIELD_COLUMNID);
            handler = null;
            return nextID;
        }

        #endregion
    }
}
