using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The user's own ratings and the user's changes to the shipped ones: merges them into the system
    /// tables and writes added, changed and deleted rows back to the user database. A new rating of a
    /// module is linked to it in MODULERATING.
    /// </summary>
    public class UserRatings
    {
        public readonly string TABLE_NAME = "RATING";
        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";
        public readonly string FIELD_RATINGVALUE = "RATINGVALUE";
        public readonly string FIELD_RATINGIMAGEFILENAME = "RATINGIMAGEFILENAME";
        public readonly string FIELD_RATINGEMBEDDEDIMAGE = "RATINGEMBEDDEDIMAGE";
        public readonly string FIELD_RATINGLASTUPDATED = "RATINGLASTUPDATED";
        public readonly string FIELD_RATINGISDELETED = "RATINGISDELETED";
        public readonly string FIELD_MODULERATINGMODULEID = "MODULERATINGMODULEID";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        public readonly string SP_SELECT = "RATING_SELECT";
        public readonly string SP_SELECT_ALL = "RATING_SELECT_ALL";
        public readonly string SP_SELECT_MAXID = "RATING_SELECT_MAXID";
        public readonly string SP_INSERT = "RATING_INSERT";
        public readonly string SP_UPDATE = "RATING_UPDATE";
        public readonly string SP_SELECT_BYMODULE = "RATING_SELECT_BYMODULE";
        public readonly string SP_MODULERATING_SELECT_MAXID = "MODULERATING_SELECT_MAXID";
        public readonly string SP_MODULERATING_INSERT = "MODULERATING_INSERT";

        /// <summary>
        /// Positions in the insert parameter array, in the order the insert procedure takes them.
        /// The update procedure takes the same values with the id moved to the end.
        /// </summary>
        public readonly int RATINGID_INDEX = 0;
        public readonly int RATINGNAME_INDEX = 1;
        public readonly int RATINGVALUE_INDEX = 2;
        public readonly int RATINGIMAGEFILENAME_INDEX = 3;
        public readonly int RATINGEMBEDDEDIMAGE_INDEX = 4;
        public readonly int RATINGLASTUPDATED_INDEX = 5;
        public readonly int RATINGISDELETED_INDEX = 6;
        public readonly int CHANGECODE_INDEX = 7;

        public readonly string RATINGID_PARAMETERNAME = "@RatingID";
        public readonly string RATINGNAME_PARAMETERNAME = "@RatingName";
        public readonly string RATINGVALUE_PARAMETERNAME = "@RatingValue";
        public readonly string RATINGIMAGEFILENAME_PARAMETERNAME = "@RatingImageFileName";
        public readonly string RATINGEMBEDDEDIMAGE_PARAMETERNAME = "@RatingEmbeddedImage";
        public readonly string RATINGLASTUPDATED_PARAMETERNAME = "@RatingLastUpdated";
        public readonly string RATINGISDELETED_PARAMETERNAME = "@RatingIsDeleted";
        public readonly string CHANGECODE_PARAMETERNAME = "@RatingChangeCode";
        public readonly string MODULERATINGMODULEID_PARAMETERNAME = "@ModuleRatingModuleID";

        private int nextID = 0;

        public UserRatings()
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

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_RATINGID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_RATINGID, FIELD_RATINGISDELETED);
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
            parameters[RATINGID_INDEX] = new OleDbParameter(RATINGID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_RATINGID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_RATINGID, FIELD_RATINGISDELETED, id);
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

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_RATINGID))
            {
                DataTable matchingDataTable = userDataTable.Clone();
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    int id = 0;
                    int value = 0;
                    int.TryParse(userDataRow[FIELD_RATINGID].ToString(), out id);
                    int.TryParse(userDataRow[fieldName].ToString(), out value);
                    bool isShipped = systemDataTable.Select("Convert(" + FIELD_RATINGID + ", 'System.Int32') = " + id).Length > 0;
                    if (isShipped || values.Contains(value))
                    {
                        matchingDataTable.ImportRow(userDataRow);
                    }
                }
                systemDataTable = handler.LoadUserData(systemDataTable, matchingDataTable, FIELD_RATINGID, FIELD_RATINGISDELETED);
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
            parameters[0] = new OleDbParameter(MODULERATINGMODULEID_PARAMETERNAME, moduleID);

            DataTable userModuleDataTable = handler.GetUserDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);
            System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();
            if (userModuleDataTable != null)
            {
                foreach (DataRow userDataRow in userModuleDataTable.Rows)
                {
                    ids.Add(Convert.ToInt32(userDataRow[FIELD_RATINGID].ToString()));
                }
            }

            systemDataTable = LoadMatching(systemDataTable, FIELD_RATINGID, ids);
            if (systemDataTable.Columns.Contains(FIELD_MODULERATINGMODULEID))
            {
                // The user's own rows come without the module column; they belong to this module.
                foreach (DataRow dataRow in systemDataTable.Rows)
                {
                    if (dataRow.RowState != DataRowState.Deleted && dataRow[FIELD_MODULERATINGMODULEID] == DBNull.Value)
                    {
                        dataRow[FIELD_MODULERATINGMODULEID] = moduleID;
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
                    // A rating added and deleted again before the save (an Add undone) is not stored:
                    // RATING_INSERT would write it as not deleted.
                    if (new CommonConvertFunctions().ConvertStringToBoolean(systemDataRow[FIELD_RATINGISDELETED].ToString()))
                    {
                        return true;
                    }
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD;
                    break;
                case DataRowState.Deleted:
                    // A removed row can no longer be read; it is put back and flagged instead.
                    systemDataRow.RejectChanges();
                    systemDataRow[FIELD_RATINGISDELETED] = true;
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
                    break;
            }

            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
            if (commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_RATINGISDELETED].ToString()))
            {
                changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
            }
            commonConvertFunctions = null;

            int id = Convert.ToInt32(systemDataRow[FIELD_RATINGID].ToString());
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
            int ratingid = 0;
            if (handler.isNumber(systemDataRow[FIELD_RATINGID].ToString()))
            {
                ratingid = Convert.ToInt32(systemDataRow[FIELD_RATINGID].ToString());
            }
            parameters[RATINGID_INDEX] = new OleDbParameter(RATINGID_PARAMETERNAME, ratingid);
            parameters[RATINGID_INDEX].OleDbType = OleDbType.Integer;
            parameters[RATINGNAME_INDEX] = new OleDbParameter(RATINGNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_RATINGNAME].ToString()).Trim());
            parameters[RATINGVALUE_INDEX] = new OleDbParameter(RATINGVALUE_PARAMETERNAME, systemDataRow[FIELD_RATINGVALUE].ToString());
            parameters[RATINGIMAGEFILENAME_INDEX] = new OleDbParameter(RATINGIMAGEFILENAME_PARAMETERNAME, systemDataRow[FIELD_RATINGIMAGEFILENAME].ToString());
            parameters[RATINGEMBEDDEDIMAGE_INDEX] = new OleDbParameter(RATINGEMBEDDEDIMAGE_PARAMETERNAME, systemDataRow[FIELD_RATINGEMBEDDEDIMAGE].ToString());
            DateTime ratinglastupdated = DateTime.Now;
            if (systemDataRow[FIELD_RATINGLASTUPDATED] != DBNull.Value && systemDataRow[FIELD_RATINGLASTUPDATED] is DateTime)
            {
                ratinglastupdated = (DateTime)systemDataRow[FIELD_RATINGLASTUPDATED];
            }
            parameters[RATINGLASTUPDATED_INDEX] = new OleDbParameter(RATINGLASTUPDATED_PARAMETERNAME, ratinglastupdated);
            parameters[RATINGISDELETED_INDEX] = new OleDbParameter(RATINGISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_RATINGISDELETED].ToString())));
            parameters[CHANGECODE_INDEX] = new OleDbParameter(CHANGECODE_PARAMETERNAME, changeCode.ToString().ToUpper());

            handler = null;
            commonFormatFunctions = null;
            commonConvertFunctions = null;
            return parameters;
        }

        /// <summary>
        /// The insert procedure takes ratingid, ratingname, ratingvalue, ratingimagefilename, ratingembeddedimage, ratinglastupdated.
        /// </summary>
        private bool Create(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            OleDbParameter[] parameters = new OleDbParameter[] { all[RATINGID_INDEX], all[RATINGNAME_INDEX], all[RATINGVALUE_INDEX], all[RATINGIMAGEFILENAME_INDEX], all[RATINGEMBEDDEDIMAGE_INDEX], all[RATINGLASTUPDATED_INDEX] };
            bool success = handler.ExecuteSproc(SP_INSERT, parameters, handler.UserConnectionString);
            handler = null;
            // RATING_INSERT stores the rating as not deleted: a rating first stored with its flag set
            // (a shipped rating deleted) is updated with the flag.
            if (success && changeCode == easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE)
            {
                success = Update(systemDataRow, changeCode);
            }
            if (success && changeCode == easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD)
            {
                success = AddModuleLink(systemDataRow);
            }
            return success;
        }

        /// <summary>
        /// Links a new row to its module: when the row carries the module id (tables loaded by
        /// module do), a MODULERATING row is written to the user database as well.
        /// </summary>
        private bool AddModuleLink(DataRow systemDataRow)
        {
            bool success = true;
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();

            if (systemDataRow.Table.Columns.Contains(FIELD_MODULERATINGMODULEID) && handler.isNumber(systemDataRow[FIELD_MODULERATINGMODULEID].ToString()))
            {
                int linkID = handler.GetNextID(0, SP_MODULERATING_SELECT_MAXID, "MODULERATING", "MODULERATINGID");
                OleDbParameter[] parameters = new OleDbParameter[5];
                parameters[0] = new OleDbParameter("@ModuleRatingID", linkID);
                parameters[1] = new OleDbParameter("@ModuleRatingModuleID", Convert.ToInt32(systemDataRow[FIELD_MODULERATINGMODULEID].ToString()));
                parameters[2] = new OleDbParameter("@ModuleRatingRatingID", Convert.ToInt32(systemDataRow[FIELD_RATINGID].ToString()));
                parameters[3] = new OleDbParameter("@ModuleRatingIsDeleted", 0);
                parameters[4] = new OleDbParameter("@ModuleRatingChangeCode", "ADD");
                success = handler.ExecuteSproc(SP_MODULERATING_INSERT, parameters, handler.UserConnectionString);
            }

            handler = null;
            return success;
        }


        /// <summary>
        /// The update procedure takes ratingname, ratingvalue, ratingimagefilename, ratingembeddedimage, ratingisdeleted, ratingid.
        /// </summary>
        private bool Update(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            OleDbParameter[] parameters = new OleDbParameter[] { all[RATINGNAME_INDEX], all[RATINGVALUE_INDEX], all[RATINGIMAGEFILENAME_INDEX], all[RATINGEMBEDDEDIMAGE_INDEX], all[RATINGISDELETED_INDEX], all[RATINGID_INDEX] };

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
            parameters[RATINGID_INDEX] = new OleDbParameter(RATINGID_PARAMETERNAME, id);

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
            nextID = handler.GetNextID(nextid, SP_SELECT_MAXID, TABLE_NAME, FIELD_RATINGID);
            handler = null;
            return nextID;
        }

        #endregion
    }
}
