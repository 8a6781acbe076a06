using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The user's own keywords and the user's changes to the shipped ones: merges them into the system
    /// tables and writes added, changed and deleted rows back to the user database. A new keyword of a
    /// module is linked to it in MODULEKEYWORD.
    /// </summary>
    public class UserKeywords
    {
        public readonly string TABLE_NAME = "KEYWORD";
        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";
        public readonly string FIELD_KEYWORDLASTUPDATED = "KEYWORDLASTUPDATED";
        public readonly string FIELD_KEYWORDISDELETED = "KEYWORDISDELETED";
        public readonly string FIELD_MODULEKEYWORDMODULEID = "MODULEKEYWORDMODULEID";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        public readonly string SP_SELECT = "KEYWORD_SELECT";
        public readonly string SP_SELECT_ALL = "KEYWORD_SELECT_ALL";
        public readonly string SP_SELECT_MAXID = "KEYWORD_SELECT_MAXID";
        public readonly string SP_INSERT = "KEYWORD_INSERT";
        public readonly string SP_UPDATE = "KEYWORD_UPDATE";
        public readonly string SP_SELECT_BYMODULE = "KEYWORD_SELECT_BYMODULE";
        public readonly string SP_MODULEKEYWORD_SELECT_MAXID = "MODULEKEYWORD_SELECT_MAXID";
        public readonly string SP_MODULEKEYWORD_INSERT = "MODULEKEYWORD_INSERT";

        /// <summary>
        /// Positions in the insert parameter array, in the order the insert procedure takes them.
        /// The update procedure takes the same values with the id moved to the end.
        /// </summary>
        public readonly int KEYWORDID_INDEX = 0;
        public readonly int KEYWORDNAME_INDEX = 1;
        public readonly int KEYWORDLASTUPDATED_INDEX = 2;
        public readonly int KEYWORDISDELETED_INDEX = 3;
        public readonly int CHANGECODE_INDEX = 4;

        public readonly string KEYWORDID_PARAMETERNAME = "@KeywordID";
        public readonly string KEYWORDNAME_PARAMETERNAME = "@KeywordName";
        public readonly string KEYWORDLASTUPDATED_PARAMETERNAME = "@KeywordLastUpdated";
        public readonly string KEYWORDISDELETED_PARAMETERNAME = "@KeywordIsDeleted";
        public readonly string CHANGECODE_PARAMETERNAME = "@KeywordChangeCode";
        public readonly string MODULEKEYWORDMODULEID_PARAMETERNAME = "@ModuleKeywordModuleID";

        private int nextID = 0;

        public UserKeywords()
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

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_KEYWORDID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_KEYWORDID, FIELD_KEYWORDISDELETED);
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
            parameters[KEYWORDID_INDEX] = new OleDbParameter(KEYWORDID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_KEYWORDID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_KEYWORDID, FIELD_KEYWORDISDELETED, id);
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

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_KEYWORDID))
            {
                DataTable matchingDataTable = userDataTable.Clone();
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    int id = 0;
                    int value = 0;
                    int.TryParse(userDataRow[FIELD_KEYWORDID].ToString(), out id);
                    int.TryParse(userDataRow[fieldName].ToString(), out value);
                    bool isShipped = systemDataTable.Select("Convert(" + FIELD_KEYWORDID + ", 'System.Int32') = " + id).Length > 0;
                    if (isShipped || values.Contains(value))
                    {
                        matchingDataTable.ImportRow(userDataRow);
                    }
                }
                systemDataTable = handler.LoadUserData(systemDataTable, matchingDataTable, FIELD_KEYWORDID, FIELD_KEYWORDISDELETED);
            }

            handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Merges the user's rows of the module: the user's changes to the rows already in the
        /// table and the user's own rows linked to the module.
        /// </summary>
        public DataTable LoadByModule(DataTable systemDataTable, int moduleID)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[0] = new OleDbParameter(MODULEKEYWORDMODULEID_PARAMETERNAME, moduleID);

            DataTable userModuleDataTable = handler.GetUserDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);
            System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();
            if (userModuleDataTable != null)
            {
                foreach (DataRow userDataRow in userModuleDataTable.Rows)
                {
                    ids.Add(Convert.ToInt32(userDataRow[FIELD_KEYWORDID].ToString()));
                }
            }

            systemDataTable = LoadMatching(systemDataTable, FIELD_KEYWORDID, ids);
            if (systemDataTable.Columns.Contains(FIELD_MODULEKEYWORDMODULEID))
            {
                // The user's own rows come without the module column; they belong to this module.
                foreach (DataRow dataRow in systemDataTable.Rows)
                {
                    if (dataRow.RowState != DataRowState.Deleted && dataRow[FIELD_MODULEKEYWORDMODULEID] == DBNull.Value)
                    {
                        dataRow[FIELD_MODULEKEYWORDMODULEID] = moduleID;
                    }
                }
            }

            handler = null;
            return systemDataTable;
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
                    // A keyword added and deleted again before the save (an Add undone) is not stored:
                    // KEYWORD_INSERT would write it as not deleted.
                    if (new CommonConvertFunctions().ConvertStringToBoolean(systemDataRow[FIELD_KEYWORDISDELETED].ToString()))
                    {
                        return true;
                    }
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD;
                    break;
                case DataRowState.Deleted:
                    // A removed row can no longer be read; it is put back and flagged instead.
                    systemDataRow.RejectChanges();
                    systemDataRow[FIELD_KEYWORDISDELETED] = true;
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
                    break;
            }

            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
            if (commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_KEYWORDISDELETED].ToString()))
            {
                changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
            }
            commonConvertFunctions = null;

            int id = Convert.ToInt32(systemDataRow[FIELD_KEYWORDID].ToString());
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

            OleDbParameter[] parameters = new OleDbParameter[5];
            int keywordid = 0;
            if (handler.isNumber(systemDataRow[FIELD_KEYWORDID].ToString()))
            {
                keywordid = Convert.ToInt32(systemDataRow[FIELD_KEYWORDID].ToString());
            }
            parameters[KEYWORDID_INDEX] = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordid);
            parameters[KEYWORDID_INDEX].OleDbType = OleDbType.Integer;
            parameters[KEYWORDNAME_INDEX] = new OleDbParameter(KEYWORDNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_KEYWORDNAME].ToString()).Trim());
            DateTime keywordlastupdated = DateTime.Now;
            if (systemDataRow[FIELD_KEYWORDLASTUPDATED] != DBNull.Value && systemDataRow[FIELD_KEYWORDLASTUPDATED] is DateTime)
            {
                keywordlastupdated = (DateTime)systemDataRow[FIELD_KEYWORDLASTUPDATED];
            }
            parameters[KEYWORDLASTUPDATED_INDEX] = new OleDbParameter(KEYWORDLASTUPDATED_PARAMETERNAME, keywordlastupdated);
            parameters[KEYWORDISDELETED_INDEX] = new OleDbParameter(KEYWORDISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_KEYWORDISDELETED].ToString())));
            parameters[CHANGECODE_INDEX] = new OleDbParameter(CHANGECODE_PARAMETERNAME, changeCode.ToString().ToUpper());

            handler = null;
            commonFormatFunctions = null;
            commonConvertFunctions = null;
            return parameters;
        }

        /// <summary>
        /// The insert procedure takes keywordid, keywordname.
        /// </summary>
        private bool Create(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            OleDbParameter[] parameters = new OleDbParameter[] { all[KEYWORDID_INDEX], all[KEYWORDNAME_INDEX] };
            bool success = handler.ExecuteSproc(SP_INSERT, parameters, handler.UserConnectionString);
            handler = null;
            if (success && changeCode == easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD)
            {
                success = AddModuleLink(systemDataRow);
            }
            return success;
        }

        /// <summary>
        /// Links a new row to its module: when the row carries the module id (tables loaded by
        /// module do), a MODULEKEYWORD row is written to the user database as well.
        /// </summary>
        private bool AddModuleLink(DataRow systemDataRow)
        {
            bool success = true;
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();

            if (systemDataRow.Table.Columns.Contains(FIELD_MODULEKEYWORDMODULEID) && handler.isNumber(systemDataRow[FIELD_MODULEKEYWORDMODULEID].ToString()))
            {
                int linkID = handler.GetNextID(0, SP_MODULEKEYWORD_SELECT_MAXID, "MODULEKEYWORD", "MODULEKEYWORDID");
                OleDbParameter[] parameters = new OleDbParameter[5];
                parameters[0] = new OleDbParameter("@ModuleKeywordID", linkID);
                parameters[1] = new OleDbParameter("@ModuleKeywordModuleID", Convert.ToInt32(systemDataRow[FIELD_MODULEKEYWORDMODULEID].ToString()));
                parameters[2] = new OleDbParameter("@ModuleKeywordKeywordID", Convert.ToInt32(systemDataRow[FIELD_KEYWORDID].ToString()));
                parameters[3] = new OleDbParameter("@ModuleKeywordIsDeleted", 0);
                parameters[4] = new OleDbParameter("@ModuleKeywordChangeCode", "ADD");
                success = handler.ExecuteSproc(SP_MODULEKEYWORD_INSERT, parameters, handler.UserConnectionString);
            }

            handler = null;
            return success;
        }


        /// <summary>
        /// The update procedure takes keywordname, keywordisdeleted, keywordid.
        /// </summary>
        private bool Update(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            OleDbParameter[] parameters = new OleDbParameter[] { all[KEYWORDNAME_INDEX], all[KEYWORDISDELETED_INDEX], all[KEYWORDID_INDEX] };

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
            parameters[KEYWORDID_INDEX] = new OleDbParameter(KEYWORDID_PARAMETERNAME, id);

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
            nextID = handler.GetNextID(nextid, SP_SELECT_MAXID, TABLE_NAME, FIELD_KEYWORDID);
            handler = null;
            return nextID;
        }

        #endregion
    }
}
