using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The user's own sewing patterns and the user's changes to the shipped ones. Each load takes
    /// the table read from the system database and merges the user's rows into it; the loads by
    /// category item and by keyword also add the shipped and user patterns the user linked to the
    /// category item or keyword. Save writes added, changed and deleted patterns back to the user
    /// database through the stored procedures named below.
    /// </summary>
    public class UserSewingPatterns
    {
        public DataTable currentDataTable;

        #region CONSTANTS

        /// <summary>
        /// The sewing patterns module's id in MODULE; the links of this module's items carry it.
        /// </summary>
        public readonly int MODULEID = 19;

        public readonly string TABLE_NAME = "SEWINGPATTERN";
        public readonly string PLURAL_TABLE_NAME = "SEWINGPATTERNS";

        public readonly string FIELD_SEWINGPATTERNID = "SEWINGPATTERNID";
        public readonly string FIELD_SEWINGPATTERNMANUFACTURERID = "SEWINGPATTERNMANUFACTURERID";
        public readonly string FIELD_SEWINGPATTERNNUMBER = "SEWINGPATTERNNUMBER";
        public readonly string FIELD_SEWINGPATTERNNAME = "SEWINGPATTERNNAME";
        public readonly string FIELD_SEWINGPATTERNDESCRIPTION = "SEWINGPATTERNDESCRIPTION";
        public readonly string FIELD_SEWINGPATTERNRATINGID = "SEWINGPATTERNRATINGID";
        public readonly string FIELD_SEWINGPATTERNLASTUPDATED = "SEWINGPATTERNLASTUPDATED";
        public readonly string FIELD_SEWINGPATTERNISDELETED = "SEWINGPATTERNISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        //From joins
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMISDELETED = "MODULEITEMCATEGORYITEMISDELETED";
        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDID = "MODULEITEMKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDISDELETED = "MODULEITEMKEYWORDISDELETED";

        public readonly string SP_SELECT = "SEWINGPATTERN_SELECT";
        public readonly string SP_SELECT_ALL = "SEWINGPATTERN_SELECT_ALL";
        public readonly string SP_SELECT_ALL_DOMESTIC = "SEWINGPATTERN_SELECT_ALL_DOMESTIC";
        public readonly string SP_SELECT_BYNAME = "SEWINGPATTERN_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMANUFACTURER = "SEWINGPATTERN_SELECT_BYMANUFACTURER";
        public readonly string SP_SELECT_TOP = "SEWINGPATTERN_SELECT_TOP";
        public readonly string SP_SELECT_MAXID = "SEWINGPATTERN_SELECT_MAXID";
        public readonly string SP_INSERT = "SEWINGPATTERN_INSERT";
        public readonly string SP_UPDATE = "SEWINGPATTERN_UPDATE";

        public readonly string SP_MODULEITEMCATEGORYITEM_SELECT_ALL = "MODULEITEMCATEGORYITEM_SELECT_ALL";
        public readonly string SP_MODULEITEMKEYWORD_SELECT_ALL = "MODULEITEMKEYWORD_SELECT_ALL";

        /// <summary>
        /// Positions in the insert parameter array, in the order the insert procedure takes them.
        /// The update procedure takes the same values with the id moved to the end.
        /// </summary>
        public readonly int SEWINGPATTERNID_INDEX = 0;
        public readonly int SEWINGPATTERNMANUFACTURERID_INDEX = 1;
        public readonly int SEWINGPATTERNNUMBER_INDEX = 2;
        public readonly int SEWINGPATTERNNAME_INDEX = 3;
        public readonly int SEWINGPATTERNDESCRIPTION_INDEX = 4;
        public readonly int SEWINGPATTERNRATINGID_INDEX = 5;
        public readonly int SEWINGPATTERNLASTUPDATED_INDEX = 6;
        public readonly int SEWINGPATTERNISDELETED_INDEX = 7;
        public readonly int SEWINGPATTERNCHANGECODE_INDEX = 8;

        public readonly string SEWINGPATTERNID_PARAMETERNAME = "@SewingPatternID";
        public readonly string SEWINGPATTERNMANUFACTURERID_PARAMETERNAME = "@SewingPatternManufacturerID";
        public readonly string SEWINGPATTERNNUMBER_PARAMETERNAME = "@SewingPatternNumber";
        public readonly string SEWINGPATTERNNAME_PARAMETERNAME = "@SewingPatternName";
        public readonly string SEWINGPATTERNDESCRIPTION_PARAMETERNAME = "@SewingPatternDescription";
        public readonly string SEWINGPATTERNRATINGID_PARAMETERNAME = "@SewingPatternRatingID";
        public readonly string SEWINGPATTERNLASTUPDATED_PARAMETERNAME = "@SewingPatternLastUpdated";
        public readonly string SEWINGPATTERNISDELETED_PARAMETERNAME = "@SewingPatternIsDeleted";
        public readonly string SEWINGPATTERNCHANGECODE_PARAMETERNAME = "@SewingPatternChangeCode";
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";

        #endregion

        private int nextID = 0;

        public UserSewingPatterns()
        {
        }

        #region LOAD

        /// <summary>
        /// Merges every pattern the user stored into systemDataTable.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            return MergeUserData(systemDataTable, SP_SELECT_ALL, null);
        }

        public DataTable Load_Domestic(DataTable systemDataTable)
        {
            return MergeUserData(systemDataTable, SP_SELECT_ALL_DOMESTIC, null);
        }

        /// <summary>
        /// Merges only the pattern with this id.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[SEWINGPATTERNID_INDEX] = new OleDbParameter(SEWINGPATTERNID_PARAMETERNAME, id);
            return MergeUserData(systemDataTable, SP_SELECT, parameters);
        }

        /// <summary>
        /// Merges the patterns with this name (the procedure gets the name formatted for save).
        /// </summary>
        public DataTable Load(DataTable systemDataTable, string name)
        {
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[SEWINGPATTERNID_INDEX] = new OleDbParameter(SEWINGPATTERNNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(name));
            commonFormatFunctions = null;
            return MergeUserData(systemDataTable, SP_SELECT_BYNAME, parameters);
        }

        public DataTable LoadTop(DataTable systemDataTable, int numberOfRows)
        {
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[SEWINGPATTERNID_INDEX] = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            return MergeUserData(systemDataTable, SP_SELECT_TOP, parameters);
        }

        public DataTable LoadByManufacturer(DataTable systemDataTable, int manufacturerID)
        {
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[SEWINGPATTERNID_INDEX] = new OleDbParameter(SEWINGPATTERNMANUFACTURERID_PARAMETERNAME, manufacturerID);
            return MergeUserData(systemDataTable, SP_SELECT_BYMANUFACTURER, parameters);
        }

        /// <summary>
        /// Adds the user's links to the category item (and the user's changes to the shipped
        /// links) to the rows of the category item's patterns.
        /// </summary>
        public DataTable LoadByCategoryItem(DataTable systemDataTable, int categoryItemID)
        {
            return MergeUserLinks(systemDataTable, SP_MODULEITEMCATEGORYITEM_SELECT_ALL, "MODULEITEMCATEGORYITEM", FIELD_CATEGORYITEMID, categoryItemID, false, false);
        }

        /// <summary>
        /// As LoadByCategoryItem, keeping only the rows whose link's deleted flag is isDeleted.
        /// </summary>
        public DataTable LoadByCategoryItem(DataTable systemDataTable, int categoryItemID, bool isDeleted)
        {
            return MergeUserLinks(systemDataTable, SP_MODULEITEMCATEGORYITEM_SELECT_ALL, "MODULEITEMCATEGORYITEM", FIELD_CATEGORYITEMID, categoryItemID, true, isDeleted);
        }

        /// <summary>
        /// The same rows as LoadByCategoryItem(isDeleted); the system procedure leaves the
        /// pictures out.
        /// </summary>
        public DataTable LoadByCategoryItemWithoutPics(DataTable systemDataTable, int categoryItemID, bool isDeleted)
        {
            return MergeUserLinks(systemDataTable, SP_MODULEITEMCATEGORYITEM_SELECT_ALL, "MODULEITEMCATEGORYITEM", FIELD_CATEGORYITEMID, categoryItemID, true, isDeleted);
        }

        public DataTable LoadByKeyword(DataTable systemDataTable, int keywordID)
        {
            return MergeUserLinks(systemDataTable, SP_MODULEITEMKEYWORD_SELECT_ALL, "MODULEITEMKEYWORD", FIELD_KEYWORDID, keywordID, false, false);
        }

        public DataTable LoadByKeyword(DataTable systemDataTable, int keywordID, bool isDeleted)
        {
            return MergeUserLinks(systemDataTable, SP_MODULEITEMKEYWORD_SELECT_ALL, "MODULEITEMKEYWORD", FIELD_KEYWORDID, keywordID, true, isDeleted);
        }

        /// <summary>
        /// Runs the procedure on the user database and merges the rows it returns by pattern id.
        /// A table without the pattern id column comes back unmerged.
        /// </summary>
        private DataTable MergeUserData(DataTable systemDataTable, string sprocName, OleDbParameter[] parameters)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            DataTable userDataTable = handler.GetUserDataTable(sprocName, parameters, TABLE_NAME);

            if (userDataTable != null && systemDataTable.Columns.Contains(FIELD_SEWINGPATTERNID))
            {
                systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_SEWINGPATTERNID, FIELD_SEWINGPATTERNISDELETED);
            }

            handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Merges the user's links of this module's patterns to one category item or keyword into
        /// the rows the system procedure returned (one row per link). A user link that replaces a
        /// shipped one updates that row's link columns; any other user link adds a row for its
        /// pattern, read from the user's patterns or the shipped ones. Finally the user's changes
        /// to the patterns themselves are merged, and with filterDeleted only the rows whose link
        /// deleted flag equals isDeleted are kept.
        /// </summary>
        private DataTable MergeUserLinks(DataTable systemDataTable, string linkSprocName, string linkTableName, string itemFieldName, int itemID, bool filterDeleted, bool isDeleted)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

            string linkIDField = linkTableName + "ID";
            string linkModuleField = linkTableName + "MODULEID";
            string linkModuleItemField = linkTableName + "MODULEITEMID";
            string linkItemField = linkTableName + itemFieldName;
            string linkIsDeletedField = linkTableName + "ISDELETED";
            string linkLastUpdatedField = linkTableName + "LASTUPDATED";

            DataTable userLinksDataTable = handler.GetUserDataTable(linkSprocName, null, linkTableName);

            if (userLinksDataTable != null && systemDataTable.Columns.Contains(FIELD_SEWINGPATTERNID))
            {
                foreach (DataRow userLinkRow in userLinksDataTable.Rows)
                {
                    if ((userLinkRow[linkModuleField].ToString() != MODULEID.ToString()) ||
                        (userLinkRow[linkItemField].ToString() != itemID.ToString()))
                    {
                        continue;
                    }

                    DataRow dataRow = null;
                    if (systemDataTable.Columns.Contains(linkIDField))
                    {
                        DataRow[] dataRows = systemDataTable.Select("Convert(" + linkIDField + ", 'System.Int32') = " + userLinkRow[linkIDField].ToString());
                        if (dataRows.Length > 0)
                        {
                            dataRow = dataRows[0];
                        }
                    }

                    if (dataRow == null)
                    {
                        int sewingPatternID = Convert.ToInt32(userLinkRow[linkModuleItemField].ToString());
                        DataRow patternRow = FindPattern(handler, sewingPatternID);
                        if (patternRow == null)
                        {
                            continue;
                        }
                        dataRow = systemDataTable.NewRow();
                        foreach (DataColumn dataColumn in systemDataTable.Columns)
                        {
                            if (patternRow.Table.Columns.Contains(dataColumn.ColumnName) && dataColumn.Expression == "")
                            {
                                dataRow[dataColumn.ColumnName] = patternRow[dataColumn.ColumnName];
                            }
                        }
                        systemDataTable.Rows.Add(dataRow);
                    }

                    // The link columns the system procedures return, set from the user's link.
                    if (systemDataTable.Columns.Contains(linkIDField))
                    {
                        dataRow[linkIDField] = userLinkRow[linkIDField];
                    }
                    if (systemDataTable.Columns.Contains(itemFieldName))
                    {
                        dataRow[itemFieldName] = userLinkRow[linkItemField];
                    }
                    if (systemDataTable.Columns.Contains(linkIsDeletedField))
                    {
                        dataRow[linkIsDeletedField] = commonConvertFunctions.ConvertStringToBoolean(userLinkRow[linkIsDeletedField].ToString());
                    }
                    if (systemDataTable.Columns.Contains(linkLastUpdatedField))
                    {
                        dataRow[linkLastUpdatedField] = userLinkRow[linkLastUpdatedField];
                    }
                }

                // The user's changes to the patterns themselves.
                DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
                if (userDataTable != null)
                {
                    foreach (DataRow userDataRow in userDataTable.Rows)
                    {
                        DataRow[] dataRows = systemDataTable.Select("Convert(" + FIELD_SEWINGPATTERNID + ", 'System.Int32') = " + userDataRow[FIELD_SEWINGPATTERNID].ToString());
                        foreach (DataRow dataRow in dataRows)
                        {
                            foreach (DataColumn dataColumn in userDataTable.Columns)
                            {
                                if (systemDataTable.Columns.Contains(dataColumn.ColumnName) && systemDataTable.Columns[dataColumn.ColumnName].Expression == "")
                                {
                                    dataRow[dataColumn.ColumnName] = userDataRow[dataColumn.ColumnName];
                                }
                            }
                        }
                    }
                }

                if (filterDeleted && systemDataTable.Columns.Contains(linkIsDeletedField))
                {
                    for (int i = systemDataTable.Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow dataRow = systemDataTable.Rows[i];
                        if (commonConvertFunctions.ConvertStringToBoolean(dataRow[linkIsDeletedField].ToString()) != isDeleted)
                        {
                            systemDataTable.Rows.Remove(dataRow);
                        }
                    }
                }
            }

            commonConvertFunctions = null;
            handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// The pattern with this id: the user's row when the user stored one, else the shipped
        /// one; null when neither database holds it.
        /// </summary>
        private DataRow FindPattern(easySewingPatternsSystemUserDAO_Handler handler, int sewingPatternID)
        {
            DataRow patternRow = null;
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[SEWINGPATTERNID_INDEX] = new OleDbParameter(SEWINGPATTERNID_PARAMETERNAME, sewingPatternID);
            DataTable patternDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            if (patternDataTable == null || patternDataTable.Rows.Count == 0)
            {
                parameters = new OleDbParameter[1];
                parameters[SEWINGPATTERNID_INDEX] = new OleDbParameter(SEWINGPATTERNID_PARAMETERNAME, sewingPatternID);
                patternDataTable = handler.GetSystemDataTable(SP_SELECT, parameters, TABLE_NAME);
            }

            if (patternDataTable != null && patternDataTable.Rows.Count > 0)
            {
                patternRow = patternDataTable.Rows[0];
            }

            return patternRow;
        }

        #endregion

        #region SAVE

        /// <summary>
        /// Saves every pattern row that is not Unchanged, then accepts the changes. Returns false
        /// when a write fails; a null table returns false. When a pattern appears in several rows
        /// (one per link) it is written once.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            bool isSuccessful = false;

            if (systemDataTable != null)
            {
                isSuccessful = true;
                System.Collections.Generic.List<int> savedIDs = new System.Collections.Generic.List<int>();
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        if (systemDataRow.RowState == DataRowState.Deleted)
                        {
                            systemDataRow.RejectChanges();
                            systemDataRow[FIELD_SEWINGPATTERNISDELETED] = true;
                        }
                        int id = Convert.ToInt32(systemDataRow[FIELD_SEWINGPATTERNID].ToString());
                        if (!savedIDs.Contains(id))
                        {
                            savedIDs.Add(id);
                            if (!SaveData(systemDataRow))
                            {
                                isSuccessful = false;
                            }
                        }
                    }
                }
                systemDataTable.AcceptChanges();
            }

            return isSuccessful;
        }

        private bool SaveData(DataRow systemDataRow)
        {
            easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.CHANGE;
            if (systemDataRow.RowState == DataRowState.Added)
            {
                // A pattern added and deleted again before the save (an Add undone) is not stored:
                // it would be stored as a deleted row the user never kept.
                if (new CommonConvertFunctions().ConvertStringToBoolean(systemDataRow[FIELD_SEWINGPATTERNISDELETED].ToString()))
                {
                    return true;
                }
                changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD;
            }

            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
            if (commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_SEWINGPATTERNISDELETED].ToString()))
            {
                changeCode = easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE;
            }
            commonConvertFunctions = null;

            bool isSuccessful = false;
            int id = Convert.ToInt32(systemDataRow[FIELD_SEWINGPATTERNID].ToString());
            if (Exists(id))
            {
                isSuccessful = Update(systemDataRow, changeCode);
            }
            else
            {
                isSuccessful = Create(systemDataRow, changeCode);
            }
            return isSuccessful;
        }

        private OleDbParameter[] GetParameters(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

            // A non-numeric or empty manufacturer or rating is sent as 0 rather than failing.
            int manufacturerID = 0;
            if (handler.isNumber(systemDataRow[FIELD_SEWINGPATTERNMANUFACTURERID].ToString()))
            {
                manufacturerID = Convert.ToInt32(systemDataRow[FIELD_SEWINGPATTERNMANUFACTURERID].ToString());
            }
            int ratingID = 0;
            if (handler.isNumber(systemDataRow[FIELD_SEWINGPATTERNRATINGID].ToString()))
            {
                ratingID = Convert.ToInt32(systemDataRow[FIELD_SEWINGPATTERNRATINGID].ToString());
            }
            DateTime lastUpdated = DateTime.Now;
            if (systemDataRow[FIELD_SEWINGPATTERNLASTUPDATED] is DateTime)
            {
                lastUpdated = (DateTime)systemDataRow[FIELD_SEWINGPATTERNLASTUPDATED];
            }

            OleDbParameter[] parameters = new OleDbParameter[9];
            parameters[SEWINGPATTERNID_INDEX] = new OleDbParameter(SEWINGPATTERNID_PARAMETERNAME, Convert.ToInt32(systemDataRow[FIELD_SEWINGPATTERNID].ToString()));
            parameters[SEWINGPATTERNMANUFACTURERID_INDEX] = new OleDbParameter(SEWINGPATTERNMANUFACTURERID_PARAMETERNAME, manufacturerID);
            parameters[SEWINGPATTERNNUMBER_INDEX] = new OleDbParameter(SEWINGPATTERNNUMBER_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_SEWINGPATTERNNUMBER].ToString()).Trim());
            parameters[SEWINGPATTERNNAME_INDEX] = new OleDbParameter(SEWINGPATTERNNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_SEWINGPATTERNNAME].ToString()).Trim());
            parameters[SEWINGPATTERNDESCRIPTION_INDEX] = new OleDbParameter(SEWINGPATTERNDESCRIPTION_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_SEWINGPATTERNDESCRIPTION].ToString()).Trim());
            parameters[SEWINGPATTERNRATINGID_INDEX] = new OleDbParameter(SEWINGPATTERNRATINGID_PARAMETERNAME, ratingID);
            parameters[SEWINGPATTERNLASTUPDATED_INDEX] = new OleDbParameter(SEWINGPATTERNLASTUPDATED_PARAMETERNAME, lastUpdated);
            parameters[SEWINGPATTERNISDELETED_INDEX] = new OleDbParameter(SEWINGPATTERNISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_SEWINGPATTERNISDELETED].ToString())));
            parameters[SEWINGPATTERNCHANGECODE_INDEX] = new OleDbParameter(SEWINGPATTERNCHANGECODE_PARAMETERNAME, changeCode.ToString().ToUpper());

            handler = null;
            commonFormatFunctions = null;
            commonConvertFunctions = null;
            return parameters;
        }

        private bool Create(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            bool isSuccessful = handler.ExecuteSproc(SP_INSERT, GetParameters(systemDataRow, changeCode), handler.UserConnectionString);
            handler = null;
            return isSuccessful;
        }

        /// <summary>
        /// The update procedure takes the values in the insert order with the id last.
        /// </summary>
        private bool Update(DataRow systemDataRow, easySewingPatternsSystemUserDAO_Handler.ChangeCode changeCode)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] insertParameters = GetParameters(systemDataRow, changeCode);
            OleDbParameter[] parameters = new OleDbParameter[insertParameters.Length];
            Array.Copy(insertParameters, 1, parameters, 0, insertParameters.Length - 1);
            parameters[parameters.Length - 1] = insertParameters[SEWINGPATTERNID_INDEX];

            bool isSuccessful = handler.ExecuteSproc(SP_UPDATE, parameters, handler.UserConnectionString);
            handler = null;
            return isSuccessful;
        }

        #endregion

        #region FIND

        /// <summary>
        /// Whether the user database holds the pattern with this id.
        /// </summary>
        public bool Exists(int id)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[SEWINGPATTERNID_INDEX] = new OleDbParameter(SEWINGPATTERNID_PARAMETERNAME, id);

            DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            bool exists = (userDataTable != null) && (userDataTable.Rows.Count > 0);

            handler = null;
            return exists;
        }

        #endregion

        #region NEXTID

        /// <summary>
        /// Seeds the counter with the caller's value and returns the next free id above it and
        /// above the highest id in the user database.
        /// </summary>
        public int GetNextID(int nextid)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            nextID = handler.GetNextID(nextid, SP_SELECT_MAXID, TABLE_NAME, FIELD_SEWINGPATTERNID);
            handler = null;
            return nextID;
        }

        #endregion
    }
}
