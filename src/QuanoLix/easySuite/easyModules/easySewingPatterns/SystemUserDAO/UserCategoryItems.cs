using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The user's own category items and the user's changes to the shipped ones: merges them into the
    /// system tables and writes added, changed and deleted rows back to the user database.
    /// </summary>
    public class UserCategoryItems
    {
        public readonly string TABLE_NAME = "CATEGORYITEM";
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMCATEGORYID = "CATEGORYITEMCATEGORYID";
        public readonly string FIELD_CATEGORYITEMPARENTID = "CATEGORYITEMPARENTID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
        public readonly string FIELD_CATEGORYITEMDESCRIPTION = "CATEGORYITEMDESCRIPTION";
        public readonly string FIELD_CATEGORYITEMIMAGEFILENAME = "CATEGORYITEMIMAGEFILENAME";
        public readonly string FIELD_CATEGORYITEMEMBEDDEDIMAGE = "CATEGORYITEMEMBEDDEDIMAGE";
        public readonly string FIELD_CATEGORYITEMLASTUPDATED = "CATEGORYITEMLASTUPDATED";
        public readonly string FIELD_CATEGORYITEMISDELETED = "CATEGORYITEMISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        public readonly string SP_SELECT = "CATEGORYITEM_SELECT";
        public readonly string SP_SELECT_ALL = "CATEGORYITEM_SELECT_ALL";
        public readonly string SP_SELECT_MAXID = "CATEGORYITEM_SELECT_MAXID";
        public readonly string SP_INSERT = "CATEGORYITEM_INSERT";
        public readonly string SP_UPDATE = "CATEGORYITEM_UPDATE";

        /// <summary>
        /// Positions in the insert parameter array, in the order the insert procedure takes them.
        /// The update procedure takes the same values with the id moved to the end.
        /// </summary>
        public readonly int CATEGORYITEMID_INDEX = 0;
        public readonly int CATEGORYITEMCATEGORYID_INDEX = 1;
        public readonly int CATEGORYITEMPARENTID_INDEX = 2;
        public readonly int CATEGORYITEMNAME_INDEX = 3;
        public readonly int CATEGORYITEMDESCRIPTION_INDEX = 4;
        public readonly int CATEGORYITEMIMAGEFILENAME_INDEX = 5;
        public readonly int CATEGORYITEMEMBEDDEDIMAGE_INDEX = 6;
        public readonly int CATEGORYITEMLASTUPDATED_INDEX = 7;
        public readonly int CATEGORYITEMISDELETED_INDEX = 8;
        public readonly int CHANGECODE_INDEX = 9;

        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string CATEGORYITEMCATEGORYID_PARAMETERNAME = "@CategoryItemCategoryID";
        public readonly string CATEGORYITEMPARENTID_PARAMETERNAME = "@CategoryItemParentID";
        public readonly string CATEGORYITEMNAME_PARAMETERNAME = "@CategoryItemName";
        public readonly string CATEGORYITEMDESCRIPTION_PARAMETERNAME = "@CategoryItemDescription";
        public readonly string CATEGORYITEMIMAGEFILENAME_PARAMETERNAME = "@CategoryItemImageFileName";
        public readonly string CATEGORYITEMEMBEDDEDIMAGE_PARAMETERNAME = "@CategoryItemEmbeddedImage";
        public readonly string CATEGORYITEMLASTUPDATED_PARAMETERNAME = "@CategoryItemLastUpdated";
        public readonly string CATEGORYITEMISDELETED_PARAMETERNAME = "@CategoryItemIsDeleted";
        public readonly string CHANGECODE_PARAMETERNAME = "@CategoryItemChangeCode";

        private int nextID = 0;

        public UserCategoryItems()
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

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_CATEGORYITEMID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED);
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
            parameters[CATEGORYITEMID_INDEX] = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_CATEGORYITEMID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED, id);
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

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_CATEGORYITEMID))
            {
                DataTable matchingDataTable = userDataTable.Clone();
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    int id = 0;
                    int value = 0;
                    int.TryParse(userDataRow[FIELD_CATEGORYITEMID].ToString(), out id);
                    int.TryParse(userDataRow[fieldName].ToString(), out value);
                    bool isShipped = systemDataTable.Select("Convert(" + FIELD_CATEGORYITEMID + ", 'System.Int32') = " + id).Length > 0;
                    if (isShipped || values.Contains(value))
                    {
                        matchingDataTable.ImportRow(userDataRow);
                    }
                }
                systemDataTable = handler.LoadUserData(systemDataTable, matchingDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED);
            }

            handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Merges the user's items of the category and the user's changes to the items in the table.
        /// </summary>
        public DataTable LoadByCategory(DataTable systemDataTable, int categoryID)
        {
            System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
            values.Add(categoryID);
            return LoadMatching(systemDataTable, FIELD_CATEGORYITEMCATEGORYID, values);
        }

        /// <summary>
        /// Merges the user's items of the module's categories and the user's changes to the items
        /// in the table.
        /// </summary>
        public DataTable LoadByCategories(DataTable systemDataTable, System.Collections.Generic.List<int> categoryIDs)
        {
            return LoadMatching(systemDataTable, FIELD_CATEGORYITEMCATEGORYID, categoryIDs);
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
                    // A category added and deleted again before the save (an Add undone) is not stored:
                    // it would be stored as a deleted row the user never kept.
                    if (new CommonConvertFunctions().ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYITEMISDELETED].ToString()))
                    {
                        return true;
                    }
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD;
                    break;
                case DataRowState.Deleted:
                    // A removed row can no longer be read; it is put back and flagged instead.
                    systemDataRow.RejectChanges();
                    systemDataRow[FIELD_CATEGORYITEMISDELETED] = true;
                    changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
                    break;
            }

            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
            if (commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYITEMISDELETED].ToString()))
            {
                changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
            }
            commonConvertFunctions = null;

            int id = Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMID].ToString());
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

            OleDbParameter[] parameters = new OleDbParameter[10];
            int categoryitemid = 0;
            if (handler.isNumber(systemDataRow[FIELD_CATEGORYITEMID].ToString()))
            {
                categoryitemid = Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMID].ToString());
            }
            parameters[CATEGORYITEMID_INDEX] = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryitemid);
            parameters[CATEGORYITEMID_INDEX].OleDbType = OleDbType.Integer;
            int categoryitemcategoryid = 0;
            if (handler.isNumber(systemDataRow[FIELD_CATEGORYITEMCATEGORYID].ToString()))
            {
                categoryitemcategoryid = Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMCATEGORYID].ToString());
            }
            parameters[CATEGORYITEMCATEGORYID_INDEX] = new OleDbParameter(CATEGORYITEMCATEGORYID_PARAMETERNAME, categoryitemcategoryid);
            parameters[CATEGORYITEMCATEGORYID_INDEX].OleDbType = OleDbType.Integer;
            int categoryitemparentid = 0;
            if (handler.isNumber(systemDataRow[FIELD_CATEGORYITEMPARENTID].ToString()))
            {
                categoryitemparentid = Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMPARENTID].ToString());
            }
            parameters[CATEGORYITEMPARENTID_INDEX] = new OleDbParameter(CATEGORYITEMPARENTID_PARAMETERNAME, categoryitemparentid);
            parameters[CATEGORYITEMPARENTID_INDEX].OleDbType = OleDbType.Integer;
            parameters[CATEGORYITEMNAME_INDEX] = new OleDbParameter(CATEGORYITEMNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMNAME].ToString()).Trim());
            parameters[CATEGORYITEMDESCRIPTION_INDEX] = new OleDbParameter(CATEGORYITEMDESCRIPTION_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMDESCRIPTION].ToString()).Trim());
            parameters[CATEGORYITEMIMAGEFILENAME_INDEX] = new OleDbParameter(CATEGORYITEMIMAGEFILENAME_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMIMAGEFILENAME].ToString());
            parameters[CATEGORYITEMEMBEDDEDIMAGE_INDEX] = new OleDbParameter(CATEGORYITEMEMBEDDEDIMAGE_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString());
            DateTime categoryitemlastupdated = DateTime.Now;
            if (systemDataRow[FIELD_CATEGORYITEMLASTUPDATED] != DBNull.Value && systemDataRow[FIELD_CATEGORYITEMLASTUPDATED] is DateTime)
            {
                categoryitemlastupdated = (DateTime)systemDataRow[FIELD_CATEGORYITEMLASTUPDATED];
            }
            parameters[CATEGORYITEMLASTUPDATED_INDEX] = new OleDbParameter(CATEGORYITEMLASTUPDATED_PARAMETERNAME, categoryitemlastupdated);
            parameters[CATEGORYITEMISDELETED_INDEX] = new OleDbParameter(CATEGORYITEMISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYITEMISDELETED].ToString())));
            parameters[CHANGECODE_INDEX] = new OleDbParameter(CHANGECODE_PARAMETERNAME, changeCode.ToString().ToUpper());

            handler = null;
            commonFormatFunctions = null;
            commonConvertFunctions = null;
            return parameters;
        }

        /// <summary>
        /// The insert procedure takes categoryitemid, categoryitemcategoryid, categoryitemname, categoryitemdescription, categoryitemparentid, categoryitemimagefilename, categoryitemembeddedimage, categoryitemisdeleted.
        /// </summary>
        private bool Create(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            OleDbParameter[] parameters = new OleDbParameter[] { all[CATEGORYITEMID_INDEX], all[CATEGORYITEMCATEGORYID_INDEX], all[CATEGORYITEMNAME_INDEX], all[CATEGORYITEMDESCRIPTION_INDEX], all[CATEGORYITEMPARENTID_INDEX], all[CATEGORYITEMIMAGEFILENAME_INDEX], all[CATEGORYITEMEMBEDDEDIMAGE_INDEX], all[CATEGORYITEMISDELETED_INDEX] };
            bool success = handler.ExecuteSproc(SP_INSERT, parameters, handler.UserConnectionString);
            handler = null;
            return success;
        }


        /// <summary>
        /// The update procedure takes categoryitemcategoryid, categoryitemname, categoryitemdescription, categoryitemparentid, categoryitemimagefilename, categoryitemembeddedimage, categoryitemisdeleted, categoryitemid.
        /// </summary>
        private bool Update(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] all = GetParameters(systemDataRow, changeCode);
            OleDbParameter[] parameters = new OleDbParameter[] { all[CATEGORYITEMCATEGORYID_INDEX], all[CATEGORYITEMNAME_INDEX], all[CATEGORYITEMDESCRIPTION_INDEX], all[CATEGORYITEMPARENTID_INDEX], all[CATEGORYITEMIMAGEFILENAME_INDEX], all[CATEGORYITEMEMBEDDEDIMAGE_INDEX], all[CATEGORYITEMISDELETED_INDEX], all[CATEGORYITEMID_INDEX] };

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
            parameters[CATEGORYITEMID_INDEX] = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);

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
            nextID = handler.GetNextID(nextid, SP_SELECT_MAXID, TABLE_NAME, FIELD_CATEGORYITEMID);
            handler = null;
            return nextID;
        }

        #endregion
    }
}
