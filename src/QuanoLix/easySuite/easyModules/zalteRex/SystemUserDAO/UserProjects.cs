/*
 * Reads PROJECT records through stored procedures and merges them into a caller's DataTable, and
 * writes that table's pending changes back. Each Load overload picks a procedure and its
 * parameters, then hands the stored rows and a key column set to the handler's LoadUserData,
 * returning the table it gives back. Each Save overload chooses rows whose RowState is not
 * Unchanged and sends them through SaveData to Create, Update or Delete. Create and Update each
 * re-check existence with their own per-ID query and fall back to each other, so an Added row
 * already stored is updated and a Modified row not stored is inserted. IsChanged stops updates
 * that would send identical values, and GetNextID keeps the last ID it got in a field between
 * calls.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
    /// <summary>
    /// Reads project records through stored procedures, merges them into a caller's
    /// DataTable, and writes added, changed and deleted rows back. Every call opens its own
    /// handler, so nothing is held between calls except nextID.
    /// </summary>
    public class UserProjects
    {
        public DataTable currentDataTable;

        #region CONSTANTS

        /// <summary>
        /// Passed as the table name with every GetUserDataTable call, and given to the handler by
        /// GetNextID along with the ID column.
        /// </summary>
        public readonly String TABLE_NAME = "PROJECT";

        /// <summary>
        /// Column names in the caller's DataTable. The merge, the Select filters, the save
        /// parameters and IsChanged all index rows by these names, so a caller's table missing one
        /// of the saved columns makes Create, Update or IsChanged throw when they reach it.
        /// </summary>
        public readonly String FIELD_PROJECTID = "PROJECTID";
        public readonly String FIELD_PROJECTNAME = "PROJECTNAME";
        public readonly String FIELD_PROJECTDESCRIPTION = "PROJECTDESCRIPTION";
        public readonly String FIELD_PROJECTRATINGID = "PROJECTRATINGID";
        public readonly String FIELD_PROJECTIMAGEFILENAME = "PROJECTIMAGEFILENAME";
        public readonly String FIELD_PROJECTEMBEDDEDIMAGE = "PROJECTEMBEDDEDIMAGE";
        public readonly String FIELD_PROJECTLASTUPDATED = "PROJECTLASTUPDATED";
        public readonly String FIELD_PROJECTISDELETED = "PROJECTISDELETED";
        public readonly String FIELD_CHANGECODE = "ChangeCode";
        /// <summary>
        /// Join columns used only as merge keys: the category item column in the full Load, the
        /// category-item-category-item column in LoadByCategoryItem and the keyword column in
        /// LoadByKeyword.
        /// </summary>
        public readonly String FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
        public readonly String FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
        public readonly String FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";


        /// <summary>
        /// Each Load, Save, Find and GetNextID call picks one of these procedure names and hands it
        /// to the handler to run.
        /// </summary>
        public readonly String SP_SELECT = "PROJECT_SELECT";
        public readonly String SP_SELECT_ALL = "PROJECT_SELECT_ALL";
        public readonly String SP_SELECT_ALL_DOMESTIC = "PROJECT_SELECT_ALL_DOMESTIC";
        public readonly String SP_SELECT_BYNAME = "PROJECT_SELECT_BYNAME";
        public readonly String SP_SELECT_BYCATEGORYITEM = "PROJECT_SELECT_BYCATEGORYITEM";
        public readonly String SP_SELECT_BYCATEGORYITEMANDISDELETED = "PROJECT_SELECT_BYCATEGORYITEMANDISDELETED";
        public readonly String SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS = "PROJECT_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS";
        public readonly String SP_SELECT_BYKEYWORD = "PROJECT_SELECT_BYKEYWORD";
        public readonly String SP_SELECT_BYKEYWORDANDISDELETED = "PROJECT_SELECT_BYKEYWORDANDISDELETED";
        public readonly String SP_SELECT_TOP = "PROJECT_SELECT_TOP";
        public readonly String SP_SELECT_MAXID = "PROJECT_SELECT_MAXID";
        public readonly String SP_INSERT = "PROJECT_INSERT";
        public readonly String SP_UPDATE = "PROJECT_UPDATE";
        public readonly String SP_DELETE = "PROJECT_DELETE";

        //Stored Procedure Parameter Names
        public readonly Int32 PROJECTID_INDEX = 0;
        /// <summary>
        /// Slots in the parameter arrays. The insert uses them as named, while the single-parameter
        /// and filter loads reuse the first two only as the plain positions 0 and 1, whatever
        /// parameter they hold.
        /// </summary>
        public readonly Int32 PROJECTNAME_INDEX = 1;
        public readonly Int32 PROJECTDESCRIPTION_INDEX = 2;
        public readonly Int32 PROJECTRATINGID_INDEX = 3;
        public readonly Int32 PROJECTIMAGEFILENAME_INDEX = 4;
        public readonly Int32 PROJECTEMBEDDEDIMAGE_INDEX = 5;
        public readonly Int32 PROJECTISDELETED_INDEX = 6;
        public readonly Int32 PROJECTCHANGECODE_INDEX = 7;

        /// <summary>
        /// Names paired with the slots above. The update fills its array by literal positions, so
        /// there a parameter's slot does not follow its index constant.
        /// </summary>
        public readonly String PROJECTID_PARAMETERNAME = "@ProjectID";
        public readonly String PROJECTNAME_PARAMETERNAME = "@ProjectName";
        public readonly String PROJECTDESCRIPTION_PARAMETERNAME = "@ProjectDescription";
        public readonly String PROJECTRATINGID_PARAMETERNAME = "@ProjectRatingID";
        public readonly String PROJECTIMAGEFILENAME_PARAMETERNAME = "@ProjectImageFileName";
        public readonly String PROJECTEMBEDDEDIMAGE_PARAMETERNAME = "@ProjectEmbeddedImage";
        public readonly String PROJECTISDELETED_PARAMETERNAME = "@ProjectIsDeleted";
        public readonly String PROJECTCHANGECODE_PARAMETERNAME = "@ProjectChangeCode";
        /// <summary>
        /// Used only by LoadTop and the category and keyword loads, always placed in slot 0.
        /// </summary>
        public readonly String NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        public readonly String CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly String KEYWORDID_PARAMETERNAME = "@KeywordID";


        #endregion

        /// <summary>
        /// Last ID handed out. GetNextID sends it to the handler and stores the result, so it
        /// carries from one call to the next on the same instance.
        /// </summary>
        private int nextID = 0;

        public UserProjects()
        {
        }

        #region LOAD

        /// <summary>
        /// Merges every stored project into systemDataTable, matched on PROJECTID and also on
        /// the category join column. If the table has no PROJECTID column, it is returned
        /// unmerged.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            //*Load the existing Data Table*/
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();
            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            //*Load the entire existing datatable into the system datatable*/
            if (systemDataTable.Columns.Contains(FIELD_PROJECTID))
            {
                // The merged table replaces the caller's reference, and the loop below works on
                // that returned table, not the one passed in.
                systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                    , FIELD_PROJECTID, FIELD_MODULEITEMCATEGORYITEMID, FIELD_PROJECTISDELETED);
                // Each row of a project the user stored takes its fields as stored (a blank picture leaves the
                // row's, as the merge does), also the row of a link the user database does not hold: the
                // Projects table stores a shipped project without its links.
                foreach (DataRow userDataRow in userDataTable.Rows)
                {
                    // The filter is built by concatenation, e.g. ID 17 gives "PROJECTID = 17", and
                    // every system row with that ID is updated, not just the first.
                    foreach (DataRow dataRow in systemDataTable.Select(FIELD_PROJECTID + " = " + userDataRow[FIELD_PROJECTID]))
                    {
                        foreach (String fieldName in new String[] { FIELD_PROJECTNAME, FIELD_PROJECTDESCRIPTION, FIELD_PROJECTRATINGID,
                            FIELD_PROJECTIMAGEFILENAME, FIELD_PROJECTEMBEDDEDIMAGE, FIELD_PROJECTISDELETED })
                        {
                            // Both image columns contain "IMAGE", so for them an empty stored
                            // value, including DBNull whose ToString is empty, keeps the system
                            // row's value; the name, description, rating and deleted flag are
                            // copied even when empty.
                            if (!fieldName.Contains("IMAGE") || userDataRow[fieldName].ToString() != "")
                            {
                                dataRow[fieldName] = userDataRow[fieldName];
                            }
                        }
                    }
                }
            }

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Same as Load, but reads from the domestic procedure and matches on the project ID and
        /// deleted flag only.
        /// </summary>
        public DataTable Load_Domestic(DataTable systemDataTable)
        {
            //*Load the existing Data Table*/
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();
            // No per-field copy follows this merge, so the handler's LoadUserData alone decides
            // what each row ends up holding.
            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_ALL_DOMESTIC, null, TABLE_NAME);

            //*Load the entire existing datatable into the system datatable*/
            if (systemDataTable.Columns.Contains(FIELD_PROJECTID))
            {
                systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                    , FIELD_PROJECTID, FIELD_PROJECTISDELETED);
            }

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Reads the one stored project with this ID and passes the ID on to the merge. Unlike the
        /// full Load, there is no PROJECTID column check first.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            //*Load the existing Data Table*/
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(PROJECTID_PARAMETERNAME, id);
            parameters[PROJECTID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_PROJECTID, FIELD_PROJECTISDELETED, id);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable, string name)
        {
            //*Load the existing Data Table*/
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();
            CommonFormatFunctions commonFunction = new CommonFormatFunctions();

            OleDbParameter[] parameters = new OleDbParameter[1];
            // The procedure gets the name after FormatStringForSave, but the merge below gets the
            // raw name, so the two differ whenever formatting changes the text.
            OleDbParameter parameter = new OleDbParameter(PROJECTNAME_PARAMETERNAME, commonFunction.FormatStringForSave(name));
            // PROJECTID_INDEX is only the number 0 here; the slot holds the name parameter.
            parameters[PROJECTID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);


            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_PROJECTID, FIELD_PROJECTISDELETED, FIELD_PROJECTNAME, name);

            systemUserDAO = null;
            userDataTable = null;
            commonFunction = null;
            return systemDataTable;
        }

        public DataTable LoadTop(DataTable systemDataTable, int numberOfRows)
        {
            //*Load the existing Data Table*/
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            parameters[PROJECTID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_TOP, parameters, TABLE_NAME);


            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_PROJECTID, FIELD_PROJECTISDELETED);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// The merge is keyed on the join column MODULEITEMCATEGORYITEMCATEGORYITEMID, not on a
        /// project column.
        /// </summary>
        public DataTable LoadByCategoryItem(DataTable systemDataTable, int categoryItemID)
        {
            //*Load the existing Data Table*/
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            // The category ID goes in slot 0 and is passed again to the merge as the value for the
            // join column.
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            parameters[PROJECTID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYCATEGORYITEM, parameters, TABLE_NAME);


            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_PROJECTID, FIELD_PROJECTISDELETED, FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, categoryItemID);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Filters by category and deleted flag. Unlike the one-argument overload, the merge is
        /// keyed on the ID and the deleted flag, with isDeleted passed through.
        /// </summary>
        public DataTable LoadByCategoryItem(DataTable systemDataTable, int categoryItemID, Boolean isDeleted)
        {
            //*Load the existing Data Table*/
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();

            // The flag goes to the procedure as an integer: true is sent as -1, false as 0. E.g.
            // isDeleted true puts -1 in slot 1 under @ProjectIsDeleted.
            int intDeleted = 0;
            if (isDeleted)
            {
                intDeleted = -1;
            }

            OleDbParameter[] parameters = new OleDbParameter[2];
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            parameters[PROJECTID_INDEX] = parameter;
            parameter = new OleDbParameter(PROJECTISDELETED_PARAMETERNAME, intDeleted);
            parameters[PROJECTNAME_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED, parameters, TABLE_NAME);


            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_PROJECTID, FIELD_PROJECTISDELETED, isDeleted);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Builds the same two parameters and merge as the overload above, but reads through the
        /// procedure without pictures.
        /// </summary>
        public DataTable LoadByCategoryItemWithoutPics(DataTable systemDataTable, int categoryItemID, Boolean isDeleted)
        {
            //*Load the existing Data Table*/
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();

            int intDeleted = 0;
            if (isDeleted)
            {
                intDeleted = -1;
            }

            OleDbParameter[] parameters = new OleDbParameter[2];
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            parameters[PROJECTID_INDEX] = parameter;
            parameter = new OleDbParameter(PROJECTISDELETED_PARAMETERNAME, intDeleted);
            parameters[PROJECTNAME_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS, parameters, TABLE_NAME);


            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_PROJECTID, FIELD_PROJECTISDELETED, isDeleted);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// The keyword ID goes in slot 0, and the merge uses the keyword join column with keywordID
        /// as its key value.
        /// </summary>
        public DataTable LoadByKeyword(DataTable systemDataTable, int keywordID)
        {
            //*Load the existing Data Table*/
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
            parameters[PROJECTID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYKEYWORD, parameters, TABLE_NAME);


            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_PROJECTID, FIELD_PROJECTISDELETED, FIELD_MODULEITEMKEYWORDKEYWORDID, keywordID);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Keyword plus deleted flag, with the flag encoded as -1 or 0 as in LoadByCategoryItem;
        /// the merge uses the ID, the deleted flag and isDeleted.
        /// </summary>
        public DataTable LoadByKeyword(DataTable systemDataTable, int keywordID, Boolean isDeleted)
        {
            //*Load the existing Data Table*/
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();

            int intDeleted = 0;
            if (isDeleted)
            {
                intDeleted = -1;
            }
            OleDbParameter[] parameters = new OleDbParameter[2];
            OleDbParameter parameter = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
            parameters[PROJECTID_INDEX] = parameter;
            parameter = new OleDbParameter(PROJECTISDELETED_PARAMETERNAME, intDeleted);
            parameters[PROJECTNAME_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYKEYWORDANDISDELETED
                , parameters, TABLE_NAME);

            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_PROJECTID, FIELD_PROJECTISDELETED, isDeleted);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        #endregion

        #region SAVE

        /// <summary>
        /// Writes every row whose RowState is not Unchanged. A null table returns false without
        /// writing, and a table with no changed rows returns true.
        /// </summary>
        public Boolean Save(DataTable systemDataTable)
        {
            Boolean isSuccessful = false;
            Boolean isChanged = false;
            /*Load the existing Data Table*/
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();
            // Loaded once and shared by every row's SaveData, so Update compares each row against
            // the stored values as they were before this save began.
            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);


            /*Save the new data in the system datatable*/
            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        isChanged = true;
                        // Each changed row overwrites isSuccessful, so the returned value is the
                        // result of the last changed row visited.
                        isSuccessful = SaveData(userDataTable, systemDataRow);
                    }
                }
                // Runs after all rows whatever their results: Added and Modified rows become
                // Unchanged and Deleted rows are removed, so a later Save will not send them
                // again.
                systemDataTable.AcceptChanges();
                if (!isChanged)
                {
                    isSuccessful = true;
                }
            }

            systemUserDAO = null;
            userDataTable = null;
            return isSuccessful;
        }

        /// <summary>
        /// Saves only the first current row with this ID, and only when its state is not Unchanged;
        /// it returns false for a table without PROJECTID, no match or an unchanged row.
        /// </summary>
        public Boolean Save(DataTable systemDataTable, int id)
        {
            Boolean isSuccessful = false;
            //*Load the existing Data Table*/
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(PROJECTID_PARAMETERNAME, id);
            parameters[PROJECTID_INDEX] = parameter;

            // Holds only the one stored row, so Update's comparison looks at that row alone.
            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);


            /*Save the new data in the system datatable*/
            if (systemDataTable.Columns.Contains(FIELD_PROJECTID))
            {
                // Select with only a filter looks at current rows, so a row already marked Deleted
                // is not found here and nothing is saved for it.
                DataRow[] systemDataRows = systemDataTable.Select(FIELD_PROJECTID + " = " + id);
                if (systemDataRows != null)
                {
                    if (systemDataRows.Length > 0)
                    {
                        if (systemDataRows[0].RowState != DataRowState.Unchanged)
                        {
                            // Unlike Save(table), no AcceptChanges follows, so the row keeps its
                            // Added or Modified state after a successful write.
                            isSuccessful = SaveData(userDataTable, systemDataRows[0]);
                        }
                    }
                }
            }

            systemUserDAO = null;
            userDataTable = null;
            return isSuccessful;
        }

        /// <summary>
        /// Matches by name: the procedure gets the formatted name, while the DataTable filter below
        /// gets the raw name in quotes.
        /// </summary>
        public Boolean Save(DataTable systemDataTable, String name)
        {
            Boolean isSuccessful = false;
            //*Load the existing Data Table*/
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();
            CommonFormatFunctions commonFunction = new CommonFormatFunctions();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(PROJECTNAME_PARAMETERNAME
                , commonFunction.FormatStringForSave(name));
            parameters[PROJECTID_INDEX] = parameter;

            // Update later looks up the row's ID in this table; when the stored record has another
            // name it is absent here, and the row is then sent as changed.
            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);


            /*Save the new data in the system datatable*/
            if (systemDataTable.Columns.Contains(FIELD_PROJECTNAME))
            {
                // Single quotes are doubled for the filter syntax, e.g. O'Neil becomes 'O''Neil'.
                // A null name concatenates as empty, giving PROJECTNAME = ''.
                String filterName = (name == null) ? null : name.Replace("'", "''");
                DataRow[] systemDataRows = systemDataTable.Select(FIELD_PROJECTNAME + " = '" + filterName + "'");
                if (systemDataRows != null)
                {
                    if (systemDataRows.Length > 0)
                    {
                        if (systemDataRows[0].RowState != DataRowState.Unchanged)
                        {
                            isSuccessful = SaveData(userDataTable, systemDataRows[0]);
                        }
                    }
                }
            }

            systemUserDAO = null;
            userDataTable = null;
            commonFunction = null;
            return isSuccessful;
        }

        /// <summary>
        /// Chooses the write from RowState: Added creates, Modified updates, Deleted goes to
        /// Delete. Unchanged and Detached rows fall through and return false.
        /// </summary>
        private Boolean SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            Boolean isSuccessful = false;
            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    isSuccessful = Create(userDataTable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    isSuccessful = Update(userDataTable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    isSuccessful = Delete(userDataTable, systemDataRow);
                    break;
            }
            return isSuccessful;
        }

        private Boolean Create(DataTable userDataTable, DataRow systemDataRow)
        {
            Boolean isSuccessful = false;
            // The change code text is the ChangeCode member name in upper case, here ADD; the
            // Update and Delete paths do the same for CHANGE and DELETE.
            String currentChangeCodeText = zalteRexSystemUserDAO_Handler.ChangeCode
                .GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode)
                , zalteRexSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            isSuccessful = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return isSuccessful;
        }

        /// <summary>
        /// Inserts the row, or updates it when a record with this ID is already stored. The passed
        /// change code is used only on the update path; a new record takes its code from the
        /// deleted flag.
        /// </summary>
        private Boolean Create(DataTable userDataTable, DataRow systemDataRow, String currentChangeCodeText)
        {
            Boolean isSuccessful = false;
            // The row must hold a numeric ID: a DBNull ID gives an empty string and
            // Convert.ToInt32 throws.
            int currentID = Convert.ToInt32(systemDataRow[FIELD_PROJECTID].ToString());

            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();
            CommonFormatFunctions commonStringFunction = new CommonFormatFunctions();
            CommonConvertFunctions commonConvertFunction = new CommonConvertFunctions();

            // Exists runs its own SP_SELECT query rather than searching userDataTable, so a stored
            // record missing from the caller's table is still found.
            Boolean exists = Exists(currentID);
            if (exists)
            {
                //If the row does exist then update instead
                isSuccessful = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The deleted flag text is turned into a Boolean and then an int, where 0 means
                // not deleted. A row not marked deleted gets ADD, a deleted one DELETE. The row is
                // written in place, so its ChangeCode column must exist.
                if (systemUserDAO.ConvertBooleanToInt(commonConvertFunction.ConvertStringToBoolean(systemDataRow[FIELD_PROJECTISDELETED].ToString())) == 0)
                {
                    systemDataRow[FIELD_CHANGECODE] = "ADD";
                }
                else
                {
                    systemDataRow[FIELD_CHANGECODE] = "DELETE";
                }
                //If the row does not exist then create it
                // The insert takes, in this order: id, name, description, rating, image file name,
                // embedded image, deleted flag and change code; the query stamps the last updated
                // date itself.
                OleDbParameter[] parameters = new OleDbParameter[8];
                OleDbParameter parameter = new OleDbParameter(PROJECTID_PARAMETERNAME, systemDataRow[FIELD_PROJECTID]);
                parameters[PROJECTID_INDEX] = parameter;
                // The name and description are formatted and then trimmed. The image file name and
                // embedded image are formatted but not trimmed.
                parameter = new OleDbParameter(PROJECTNAME_PARAMETERNAME
                    , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_PROJECTNAME].ToString()).Trim());
                parameters[PROJECTNAME_INDEX] = parameter;
                parameter = new OleDbParameter(PROJECTDESCRIPTION_PARAMETERNAME
                    , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_PROJECTDESCRIPTION].ToString()).Trim());
                parameters[PROJECTDESCRIPTION_INDEX] = parameter;
                // When isNumber accepts the text it is converted, e.g. "12" becomes 12; otherwise
                // 0 is sent, and the parameter type is forced to Integer.
                int ratingID = 0;
                if (systemUserDAO.isNumber(systemDataRow[FIELD_PROJECTRATINGID].ToString()))
                {
                    ratingID = Convert.ToInt32(systemDataRow[FIELD_PROJECTRATINGID].ToString());
                }
                parameter = new OleDbParameter(PROJECTRATINGID_PARAMETERNAME, ratingID);
                parameter.OleDbType = OleDbType.Integer;
                parameters[PROJECTRATINGID_INDEX] = parameter;
                parameter = new OleDbParameter(PROJECTIMAGEFILENAME_PARAMETERNAME
                    , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_PROJECTIMAGEFILENAME].ToString()));
                parameters[PROJECTIMAGEFILENAME_INDEX] = parameter;
                parameter = new OleDbParameter(PROJECTEMBEDDEDIMAGE_PARAMETERNAME
                    , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_PROJECTEMBEDDEDIMAGE].ToString()));
                parameters[PROJECTEMBEDDEDIMAGE_INDEX] = parameter;
                parameter = new OleDbParameter(PROJECTISDELETED_PARAMETERNAME
                    , systemUserDAO.ConvertBooleanToInt(commonConvertFunction
                        .ConvertStringToBoolean(systemDataRow[FIELD_PROJECTISDELETED].ToString())));
                parameters[PROJECTISDELETED_INDEX] = parameter;
                // The code sent is the one just written to the row, not currentChangeCodeText.
                parameter = new OleDbParameter(PROJECTCHANGECODE_PARAMETERNAME, systemDataRow[FIELD_CHANGECODE].ToString());
                parameters[PROJECTCHANGECODE_INDEX] = parameter;

                // Runs on the handler's user connection; its result becomes this method's return
                // value.
                isSuccessful = systemUserDAO.ExecuteSproc(SP_INSERT, parameters, systemUserDAO.UserConnectionString);
                if (isSuccessful)
                {
                    // On success the ID parameter's value after the call is written back into the
                    // row.
                    systemDataRow[FIELD_PROJECTID] = parameters[PROJECTID_INDEX].Value;
                }
            }

            systemUserDAO = null;
            commonStringFunction = null;
            commonConvertFunction = null;
            return isSuccessful;
        }

        /// <summary>
        /// Uses CHANGE as the code text and defers to the three-argument Update.
        /// </summary>
        private Boolean Update(DataTable userDataTable, DataRow systemDataRow)
        {
            Boolean isSuccessful = false;
            String currentChangeCodeText = zalteRexSystemUserDAO_Handler.ChangeCode
                .GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode)
                , zalteRexSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            isSuccessful = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return isSuccessful;
        }

        /// <summary>
        /// Updates the stored record when one with this ID exists, otherwise creates it. Create and
        /// Update call each other only after their own Exists check gives the opposite answer.
        /// </summary>
        private Boolean Update(DataTable userDataTable, DataRow systemDataRow, String currentChangeCodeText)
        {
            Boolean isSuccessful = false;
            int currentID = Convert.ToInt32(systemDataRow[FIELD_PROJECTID].ToString());

            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();
            CommonFormatFunctions commonStringFunction = new CommonFormatFunctions();
            CommonConvertFunctions commonConvertFunction = new CommonConvertFunctions();

            Boolean exists = Exists(currentID);
            if (!exists)
            {
                //If the row does not exist then add it
                isSuccessful = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                //If the row does exist then update it
                DataRow userDataRow = Find(userDataTable, currentID);
                Boolean isDifferent = false;
                // IsChanged returns true when any of nine columns differs in string form, so an
                // update is sent only for a real difference. A row missing from the caller's table
                // counts as changed.
                if (userDataRow != null)
                {
                    isDifferent = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    isDifferent = true;
                }
                if (isDifferent)
                {
                    // The update order differs from the insert order. The name comes first, and
                    // the ID is sent last in slot 7. The order is: name, description, rating, image
                    // file name, embedded image, deleted flag, change code, ID.
                    OleDbParameter[] parameters = new OleDbParameter[8];
                    OleDbParameter parameter = new OleDbParameter(PROJECTNAME_PARAMETERNAME
                        , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_PROJECTNAME].ToString()).Trim());
                    parameters[0] = parameter;
                    parameter = new OleDbParameter(PROJECTDESCRIPTION_PARAMETERNAME
                        , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_PROJECTDESCRIPTION].ToString()).Trim());
                    parameters[1] = parameter;
                    // A non-numeric or empty rating is sent as 0 rather than failing. The
                    // parameter is forced to the Integer type.
                    int ratingID = 0;
                    if (systemUserDAO.isNumber(systemDataRow[FIELD_PROJECTRATINGID].ToString()))
                    {
                        ratingID = Convert.ToInt32(systemDataRow[FIELD_PROJECTRATINGID].ToString());
                    }
                    parameter = new OleDbParameter(PROJECTRATINGID_PARAMETERNAME, ratingID);
                    parameter.OleDbType = OleDbType.Integer;
                    parameters[2] = parameter;
                    parameter = new OleDbParameter(PROJECTIMAGEFILENAME_PARAMETERNAME
                        , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_PROJECTIMAGEFILENAME].ToString()));
                    parameters[3] = parameter;
                    parameter = new OleDbParameter(PROJECTEMBEDDEDIMAGE_PARAMETERNAME
                        , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_PROJECTEMBEDDEDIMAGE].ToString()));
                    parameters[4] = parameter;
                    parameter = new OleDbParameter(PROJECTISDELETED_PARAMETERNAME
                        , systemUserDAO.ConvertBooleanToInt(
                        commonConvertFunction.ConvertStringToBoolean(systemDataRow[FIELD_PROJECTISDELETED].ToString())));
                    parameters[5] = parameter;
                    // The change code sent is the row's own ChangeCode column;
                    // currentChangeCodeText is only forwarded to Create.
                    parameter = new OleDbParameter(PROJECTCHANGECODE_PARAMETERNAME, systemDataRow[FIELD_CHANGECODE].ToString());
                    parameters[6] = parameter;
                    parameter = new OleDbParameter(PROJECTID_PARAMETERNAME, systemDataRow[FIELD_PROJECTID]);
                    parameters[7] = parameter;

                    // No call is made when nothing differs, and isSuccessful then stays false.
                    isSuccessful = systemUserDAO.ExecuteSproc(SP_UPDATE, parameters, systemUserDAO.UserConnectionString);
                }
            }

            systemUserDAO = null;
            commonStringFunction = null;
            commonConvertFunction = null;
            return isSuccessful;
        }

        /// <summary>
        /// For a row whose state is not Deleted, it marks the row deleted, inserts it through
        /// Create when no record with this ID is stored, and then runs the delete procedure for the
        /// ID. A row already in the Deleted state returns false untouched.
        /// </summary>
        private Boolean Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            Boolean isSuccessful = false;
            if (systemDataRow.RowState != DataRowState.Deleted)
            {
                zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();
                String currentChangeCodeText = zalteRexSystemUserDAO_Handler.ChangeCode
                    .GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode)
                    , zalteRexSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
                int currentID = Convert.ToInt32(systemDataRow[FIELD_PROJECTID].ToString());

                // Set before Create so a record inserted here carries the deleted flag, which
                // Create reads when choosing the change code.
                systemDataRow[FIELD_PROJECTISDELETED] = true;
                Boolean exists = Exists(currentID);
                if (!exists)
                {
                    /*
                     * Puts the record in the insert stored procedure to create it 
                     * as a deleted record with the delete changecode
                    */
                    isSuccessful = Create(userDataTable, systemDataRow, currentChangeCodeText);
                }

                OleDbParameter[] parameters = new OleDbParameter[1];
                OleDbParameter parameter = new OleDbParameter(PROJECTID_PARAMETERNAME, systemDataRow[FIELD_PROJECTID]);
                parameters[PROJECTID_INDEX] = parameter;

                // Runs whether or not Create ran, and its result replaces Create's.
                isSuccessful = systemUserDAO.ExecuteSproc(SP_DELETE, parameters, systemUserDAO.UserConnectionString);
            }

            return isSuccessful;
        }
        #endregion
        #region FIND


        /// <summary>
        /// Queries the store for one ID. Returns null if the result has no PROJECTID column, and an
        /// empty array if no row matches.
        /// </summary>
        public DataRow[] Find(int id)
        {
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(PROJECTID_PARAMETERNAME, id);
            parameters[PROJECTID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            DataRow[] userDataRows = null;
            /*Load the existing data row into the system datatable*/
            if (userDataTable.Columns.Contains(FIELD_PROJECTID))
            {
                // The filter repeats the ID, e.g. "PROJECTID = 17", so only rows the procedure
                // returned with that ID are kept.
                userDataRows = userDataTable.Select(FIELD_PROJECTID + " = " + id);
            }

            systemUserDAO = null;
            userDataTable = null;
            return userDataRows;
        }

        /// <summary>
        /// Searches a table already in memory and runs no query. Returns the first current row with
        /// the ID, or null when none matches.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow userDataRow = null;

            DataRow[] userDataRows = userDataTable.Select(FIELD_PROJECTID + " = " + id);

            if (userDataRows != null)
            {
                if (userDataRows.Length > 0)
                {
                    userDataRow = userDataRows[0];
                }
            }

            return userDataRow;
        }

        /// <summary>
        /// True only when Find(id) returns at least one row. A result without a PROJECTID column
        /// gives null and so false. Each call opens a handler and runs SP_SELECT.
        /// </summary>
        public Boolean Exists(int id)
        {
            Boolean Exists = false;

            DataRow[] rows = Find(id);
            if (rows != null)
            {
                if (rows.Length > 0)
                {
                    Exists = true;
                }
            }

            return Exists;
        }
        #endregion

        #region COMPARE

        /// <summary>
        /// Compares the ToString forms of nine columns, including last-updated and ChangeCode, so
        /// an int 3 and the text "3" count as equal, as do DBNull and an empty string. Either row
        /// null returns false, and both rows must have all nine columns.
        /// </summary>
        public Boolean IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            Boolean dataIsChanged = false;

            if (userDataRow != null && systemDataRow != null)
            {
                /*It compares every column to see if they have 
                 * changed or not.*/
                if (!(userDataRow[FIELD_PROJECTID].ToString() == systemDataRow[FIELD_PROJECTID].ToString() &&
                    userDataRow[FIELD_PROJECTNAME].ToString() == systemDataRow[FIELD_PROJECTNAME].ToString() &&
                    userDataRow[FIELD_PROJECTDESCRIPTION].ToString() == systemDataRow[FIELD_PROJECTDESCRIPTION].ToString() &&
                    userDataRow[FIELD_PROJECTRATINGID].ToString() == systemDataRow[FIELD_PROJECTRATINGID].ToString() &&
                    userDataRow[FIELD_PROJECTIMAGEFILENAME].ToString() == systemDataRow[FIELD_PROJECTIMAGEFILENAME].ToString() &&
                    userDataRow[FIELD_PROJECTEMBEDDEDIMAGE].ToString() == systemDataRow[FIELD_PROJECTEMBEDDEDIMAGE].ToString() &&
                    userDataRow[FIELD_PROJECTLASTUPDATED].ToString() == systemDataRow[FIELD_PROJECTLASTUPDATED].ToString() &&
                    userDataRow[FIELD_PROJECTISDELETED].ToString() == systemDataRow[FIELD_PROJECTISDELETED].ToString() &&
                    userDataRow[FIELD_CHANGECODE].ToString() == systemDataRow[FIELD_CHANGECODE].ToString()))
                {
                    dataIsChanged = true;
                }

            }

            return dataIsChanged;
        }
        #endregion

        #region NEXTID

        /// <summary>
        /// Hands the handler the current nextID with the max-ID procedure, the table and the ID
        /// column, and keeps what it returns as the new nextID.
        /// </summary>
        public int GetNextID()
        {
            zalteRexSystemUserDAO_Handler systemUserDAO = new zalteRexSystemUserDAO_Handler();

            nextID = systemUserDAO.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_PROJECTID);

            systemUserDAO = null;
            return nextID;
        }

        /// <summary>
        /// Seeds nextID with nextid and then asks the handler, so the seed is what the handler
        /// receives; e.g. GetNextID(50) sends 50.
        /// </summary>
        public int GetNextID(int nextid)
        {
            nextID = nextid;
            nextID = GetNextID();
            return nextID;
        }


        #endregion
    }
}
