using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The user's links between modules and makers: merges them into the system tables and writes added,
    /// changed and deleted links back to the user database.
    /// </summary>
    public class UserModuleManufacturers
    {
        public readonly string TABLE_NAME = "MODULEMANUFACTURER";
        public readonly string FIELD_MODULEMANUFACTURERID = "MODULEMANUFACTURERID";
        public readonly string FIELD_MODULEMANUFACTURERMODULEID = "MODULEMANUFACTURERMODULEID";
        public readonly string FIELD_MODULEMANUFACTURERMANUFACTURERID = "MODULEMANUFACTURERMANUFACTURERID";
        public readonly string FIELD_MODULEMANUFACTURERLASTUPDATED = "MODULEMANUFACTURERLASTUPDATED";
        public readonly string FIELD_MODULEMANUFACTURERISDELETED = "MODULEMANUFACTURERISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        public readonly string SP_SELECT = "MODULEMANUFACTURER_SELECT";
        public readonly string SP_SELECT_ALL = "MODULEMANUFACTURER_SELECT_ALL";
        public readonly string SP_SELECT_MAXID = "MODULEMANUFACTURER_SELECT_MAXID";
        public readonly string SP_INSERT = "MODULEMANUFACTURER_INSERT";
        public readonly string SP_UPDATE = "MODULEMANUFACTURER_UPDATE";

        /// <summary>
        /// Positions in the insert parameter array, in the order the insert procedure takes them.
        /// The update procedure takes the same values with the id moved to the end.
        /// </summary>
        public readonly int MODULEMANUFACTURERID_INDEX = 0;
        public readonly int MODULEMANUFACTURERMODULEID_INDEX = 1;
        public readonly int MODULEMANUFACTURERMANUFACTURERID_INDEX = 2;
        public readonly int MODULEMANUFACTURERLASTUPDATED_INDEX = 3;
        public readonly int MODULEMANUFACTURERISDELETED_INDEX = 4;
        public readonly int CHANGECODE_INDEX = 5;

        public readonly string MODULEMANUFACTURERID_PARAMETERNAME = "@ModuleManufacturerID";
        public readonly string MODULEMANUFACTURERMODULEID_PARAMETERNAME = "@ModuleManufacturerModuleID";
        public readonly string MODULEMANUFACTURERMANUFACTURERID_PARAMETERNAME = "@ModuleManufacturerManufacturerID";
        public readonly string MODULEMANUFACTURERLASTUPDATED_PARAMETERNAME = "@ModuleManufacturerLastUpdated";
        public readonly string MODULEMANUFACTURERISDELETED_PARAMETERNAME = "@ModuleManufacturerIsDeleted";
        public readonly string CHANGECODE_PARAMETERNAME = "@ModuleManufacturerChangeCode";

        private int nextID = 0;

        public UserModuleManufacturers()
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

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MODULEMANUFACTURERID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MODULEMANUFACTURERID, FIELD_MODULEMANUFACTURERISDELETED);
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
            parameters[MODULEMANUFACTURERID_INDEX] = new OleDbParameter(MODULEMANUFACTURERID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MODULEMANUFACTURERID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_MODULEMANUFACTURERID, FIELD_MODULEMANUFACTURERISDELETED, id);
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

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_MODULEMANUFACTURERID))
            {
                DataTable matchingDataTable = userDataTable.Clone();
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    int id = 0;
                    int value = 0;
                    int.TryParse(userDataRow[FIELD_MODULEMANUFACTURERID].ToString(), out id);
                    int.TryParse(userDataRow[fieldName].ToString(), out value);
                    bool isShipped = systemDataTable.Select("Convert(" + FIELD_MODULEMANUFACTURERID + ", 'System.Int32') = " + id).Length > 0;
                    if (isShipped || values.Contains(value))
                    {
                        matchingDataTable.ImportRow(userDataRow);
                    }
                }
                systemDataTable = handler.LoadUserData(systemDataTable, matchingDataTable, FIELD_MODULEMANUFACTURERID, FIELD_MODULEMANUFACTURERISDELETED);
            }

            handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Merges the user's links of the module and the user's changes to the links in the table.
        /// </summary>
        public DataTable LoadByModule(DataTable systemDataTable, int moduleID)
        {
            System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
            values.Add(moduleID);
            return LoadMatching(systemDataTable, FIELD_MODULEMANUFACTURERMODULEID, values);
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
                    // A link added and deleted again before the save (its maker's Add undone or the
                    // maker deleted) is not stored: MODULEMANUFACTURER_INSERT writes it as not deleted.
                    if (new CommonConvertFunctions().ConvertStringToBoolean(systemDataRow[FIELD_MODULEMANUFACTURERISDELETED].ToString()))
                    {
                        return true;
                    }
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD;
                    break;
                case DataRowState.Deleted:
                    // A removed row can no longer be read; it is put back and flagged instead.
                    systemDataRow.RejectChanges();
                    systemDataRow[FIELD_MODULEMANUFACTURERISDELETED] = true;
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
                    break;
            }

            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
            if (commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MODULEMANUFACTURERISDELETED].ToString()))
            {
                changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
            }
            commonConvertFunctions = null;

            int id = Convert.ToInt32(systemDataRow[FIELD_MODULEMANUFACTURERID].ToString());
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

            OleDbParameter[] parameters = new OleDbParameter[6];
            int modulemanufacturerid = 0;
            if (handler.isNumber(systemDataRow[FIELD_MODULEMANUFACTURERID].ToString()))
            {
                modulemanufacturerid = Convert.ToInt32(systemDataRow[FIELD_MODULEMANUFACTURERID].ToString());
            }
            parameters[MODULEMANUFACTURERID_INDEX] = new OleDbParameter(MODULEMANUFACTURERID_PARAMETERNAME, modulemanufacturerid);
            parameters[MODULEMANUFACTURERID_INDEX].OleDbType = OleDbType.Integer;
            int modulemanufacturermoduleid = 0;
            if (handler.isNumber(systemDataRow[FIELD_MODULEMANUFACTURERMODULEID].ToString()))
            {
                modulemanufacturermoduleid = Convert.ToInt32(systemDataRow[FIELD_MODULEMANUFACTURERMODULEID].ToString());
            }
            parameters[MODULEMANUFACTURERMODULEID_INDEX] = new OleDbParameter(MODULEMANUFACTURERMODULEID_PARAMETERNAME, modulemanufacturermoduleid);
            parameters[MODULEMANUFACTURERMODULEID_INDEX].OleDbType = OleDbType.Integer;
            int modulemanufacturermanufacturerid = 0;
            if (handler.isNumber(systemDataRow[FIELD_MODULEMANUFACTURERMANUFACTURERID].ToString()))
            {
                modulemanufacturermanufacturerid = Convert.ToInt32(systemDataRow[FIELD_MODULEMANUFACTURERMANUFACTURERID].ToString());
            }
            parameters[MODULEMANUFACTURERMANUFACTURERID_INDEX] = new OleDbParameter(MODULEMANUFACTURERMANUFACTURERID_PARAMETERNAME, modulemanufacturermanufacturerid);
            parameters[MODULEMANUFACTURERMANUFACTURERID_INDEX].OleDbType = OleDbType.Integer;
            DateTime modulemanufacturerlastupdated = DateTime.Now;
            if (systemDataRow[FIELD_MODULEMANUFACTURERLASTUPDATED] != DBNull.Value && systemDataRow[FIELD_MODULEMANUFACTURERLASTUPDATED] is DateTime)
            {
                modulemanufacturerlastupdated = (DateTime)systemDataRow[FIELD_MODULEMANUFACTURERLASTUPDATED];
            }
            parameters[MODULEMANUFACTURERLASTUPDATED_INDEX] = new OleDbParameter(MODULEMANUFACTURERLASTUPDATED_PARAMETERNAME, modulemanufacturerlastupdated);
            parameters[MODULEMANUFACTURERISDELETED_INDEX] = new OleDbParameter(MODULEMANUFACTURERISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MODULEMANUFACTURERISDELETED].ToString())));
            parameters[CHANGECODE_INDEX] = new OleDbParameter(CHANGECODE_PARAMETERNAME, changeCode.ToString().ToUpper());

            handler = null;
            commonFormatFunctions = null;
            commonConvertFunctions = null;
            return parameters;
        }

        /// <summary>
        /// The insert procedure takes modulemanufacturerid, modulemanufacturermoduleid, modulemanufacturermanufacturerid.
        /// </summary>
        private bool Create(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            OleDbParameter[] parameters = new OleDbParameter[] { all[MODULEMANUFACTURERID_INDEX], all[MODULEMANUFACTURERMODULEID_INDEX], all[MODULEMANUFACTURERMANUFACTURERID_INDEX] };
            bool success = handler.ExecuteSproc(SP_INSERT, parameters, handler.UserConnectionString);
            handler = null;
            return success;
        }


        /// <summary>
        /// The update procedure takes modulemanufacturermoduleid, modulemanufacturermanufacturerid, modulemanufacturerisdeleted, modulemanufacturerid.
        /// </summary>
        private bool Update(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            OleDbParameter[] parameters = new OleDbParameter[] { all[MODULEMANUFACTURERMODULEID_INDEX], all[MODULEMANUFACTURERMANUFACTURERID_INDEX], all[MODULEMANUFACTURERISDELETED_INDEX], all[MODULEMANUFACTURERID_INDEX] };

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
            parameters[MODULEMANUFACTURERID_INDEX] = new OleDbParameter(MODULEMANUFACTURERID_PARAMETERNAME, id);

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
            nextID = handler.GetNextID(nextid, SP_SELECT_MAXID, TABLE_NAME, FIELD_MODULEMANUFACTURERID);
            handler = null;
            return nextID;
        }

        #endregion
    }
}
