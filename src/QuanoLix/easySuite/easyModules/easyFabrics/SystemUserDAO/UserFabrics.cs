/*
 * Each read runs a fabric stored procedure through getUserDataTable, which fills in line details
 * the procedure could not join. The load methods then pass that table to the handler's
 * LoadUserData with a key column and an optional filter, and return the table it gives back. Save
 * takes a caller's table and sends each changed row to Create, Update or Delete according to its
 * RowState. Create and Update each query the user database again through Exists, and each hands
 * the row to the other when the record is already stored, or not yet stored. Find, Exists and
 * IsChanged serve that save path and are public for callers too.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    /// <summary>
    /// Reads the user's own fabric records through stored procedures, merges them into a table
    /// read from the system database (Fabrics), and writes added, changed and deleted rows back
    /// to the user database. Every call opens its own handler, so nothing is held between calls
    /// except nextID.
    /// </summary>
    public class UserFabrics
    {
        #region CONSTANTS

        /// <summary>
        /// TABLE_NAME names the DataTable returned by each read. Column names are those of the
        /// FABRIC table and of the columns the select procedures join in.
        /// </summary>
        public readonly String TABLE_NAME = "FABRIC";

        /// <summary>
        /// These twelve stored columns are the set IsChanged compares. A new stored column has to
        /// be added to that list as well, or Update will not notice it. FABRICLASTUPDATED is
        /// compared there but is never sent to the insert or update procedure.
        /// </summary>
        public readonly String FIELD_FABRICID = "FABRICID";
        public readonly String FIELD_FABRICLINEID = "FABRICLINEID";
        public readonly String FIELD_FABRICNAME = "FABRICNAME";
        public readonly String FIELD_FABRICURL = "FABRICURL";
        public readonly String FIELD_FABRICDESCRIPTION = "FABRICDESCRIPTION";
        public readonly String FIELD_FABRICCOLORFAMILYID = "FABRICCOLORFAMILYID";
        public readonly String FIELD_FABRICRATINGID = "FABRICRATINGID";
        public readonly String FIELD_FABRICIMAGEFILENAME = "FABRICIMAGEFILENAME";
        public readonly String FIELD_FABRICEMBEDDEDIMAGE = "FABRICEMBEDDEDIMAGE";
        public readonly String FIELD_FABRICLASTUPDATED = "FABRICLASTUPDATED";
        public readonly String FIELD_FABRICISDELETED = "FABRICISDELETED";
        public readonly String FIELD_CHANGECODE = "CHANGECODE";

        //From joins
        public readonly String FIELD_LINEMANUFACTURERID = "LINEMANUFACTURERID";
        /// <summary>
        /// getUserDataTable fills both this column and LINEMANUFACTURERID from the same line value.
        /// For a row completed from Lines, the two always hold the same manufacturer id.
        /// </summary>
        public readonly String FIELD_FABRICMANUFACTURERID = "FABRICMANUFACTURERID";
        public readonly String FIELD_LINENAME = "LINENAME";
        public readonly String FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";
        /// <summary>
        /// The merge filters use these join columns: MODULEITEMCATEGORYITEMID in Load, the
        /// CATEGORYITEMCATEGORYITEMID column in LoadByCategoryItem and the KEYWORDID column in
        /// LoadByKeyword.
        /// </summary>
        public readonly String FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
        public readonly String FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
        public readonly String FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";

        /// <summary>
        /// SP_SELECT serves both Load(id) and Find(id). SP_SELECT_ALL serves Load and the snapshot
        /// Save reads. SP_SELECT_MAXID is handed to the handler by GetNextID.
        /// </summary>
        public readonly String SP_SELECT = "FABRIC_SELECT";
        public readonly String SP_SELECT_ALL = "FABRIC_SELECT_ALL";
        public readonly String SP_SELECT_ALL_DOMESTIC = "FABRIC_SELECT_ALL_DOMESTIC";
        public readonly String SP_SELECT_BYNAME = "FABRIC_SELECT_BYNAME";
        public readonly String SP_SELECT_BYMANUFACTURER = "FABRIC_SELECT_BYMANUFACTURER";
        public readonly String SP_SELECT_BYLINE = "FABRIC_SELECT_BYLINE";
        public readonly String SP_SELECT_BYCATEGORYITEM = "FABRIC_SELECT_BYCATEGORYITEM";
        public readonly String SP_SELECT_BYCATEGORYITEMANDISDELETED = "FABRIC_SELECT_BYCATEGORYITEMANDISDELETED";
        public readonly String SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS = "FABRIC_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS";
        public readonly String SP_SELECT_BYKEYWORD = "FABRIC_SELECT_BYKEYWORD";
        public readonly String SP_SELECT_BYKEYWORDANDISDELETED = "FABRIC_SELECT_BYKEYWORDANDISDELETED";
        public readonly String SP_SELECT_TOP = "FABRIC_SELECT_TOP";
        public readonly String SP_SELECT_MAXID = "FABRIC_SELECT_MAXID";
        public readonly String SP_INSERT = "FABRIC_INSERT";
        public readonly String SP_UPDATE = "FABRIC_UPDATE";
        public readonly String SP_DELETE = "FABRIC_DELETE";

        // Slots of the insert procedure's parameters (FABRIC_INSERT takes them in this order).
        public readonly Int32 FABRICID_INDEX = 0;
        /// <summary>
        /// FABRICID_INDEX is 0, so every one-element parameter array in the reads also uses it as
        /// the slot for its single parameter, whatever that parameter is. Update fills literal
        /// slots in the order FABRIC_UPDATE wants instead.
        /// </summary>
        public readonly Int32 FABRICLINEID_INDEX = 1;
        public readonly Int32 FABRICNAME_INDEX = 2;
        public readonly Int32 FABRICURL_INDEX = 3;
        public readonly Int32 FABRICDESCRIPTION_INDEX = 4;
        public readonly Int32 FABRICCOLORFAMILYID_INDEX = 5;
        public readonly Int32 FABRICRATINGID_INDEX = 6;
        public readonly Int32 FABRICIMAGEFILENAME_INDEX = 7;
        public readonly Int32 FABRICEMBEDDEDIMAGE_INDEX = 8;
        public readonly Int32 FABRICISDELETED_INDEX = 9;
        public readonly Int32 FABRICCHANGECODE_INDEX = 10;

        public readonly String FABRICID_PARAMETERNAME = "@FabricID";
        public readonly String FABRICLINEID_PARAMETERNAME = "@FabricLineID";
        public readonly String FABRICNAME_PARAMETERNAME = "@FabricName";
        public readonly String FABRICURL_PARAMETERNAME = "@FabricUrl";
        public readonly String FABRICDESCRIPTION_PARAMETERNAME = "@FabricDescription";
        public readonly String FABRICCOLORFAMILYID_PARAMETERNAME = "@FabricColorFamilyID";
        public readonly String FABRICRATINGID_PARAMETERNAME = "@FabricRatingID";
        public readonly String FABRICIMAGEFILENAME_PARAMETERNAME = "@FabricImageFileName";
        public readonly String FABRICEMBEDDEDIMAGE_PARAMETERNAME = "@FabricEmbeddedImage";
        public readonly String FABRICISDELETED_PARAMETERNAME = "@FabricIsDeleted";
        public readonly String FABRICCHANGECODE_PARAMETERNAME = "@FabricChangeCode";
        public readonly String FABRICMANUFACTURERID_PARAMETERNAME = "@FabricManufacturerID";

        /// <summary>
        /// These are filter parameters for the top, category-item and keyword procedures. None of
        /// them is written back on save.
        /// </summary>
        public readonly String NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        public readonly String CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly String KEYWORDID_PARAMETERNAME = "@KeywordID";

        #endregion

        /// <summary>
        /// This holds the last value GetNextID returned. No other member of the class reads it.
        /// </summary>
        private int nextID = 0;

        /// <summary>
        /// No connection or handler is created here. Each public method builds its own handler when
        /// it runs.
        /// </summary>
        public UserFabrics()
        {
        }

        #region LOAD

        /// <summary>
        /// Reads the user's fabrics through the procedure. A fabric of the user may be of a line of
        /// the system database, which the user database's join can't reach: such a row gets its
        /// line's name and maker from the module's merged lines.
        /// </summary>
        private DataTable getUserDataTable(easyFabricsSystemUserDAO_Handler systemUserDAO, String sprocName, OleDbParameter[] parameters, String tableName)
        {
            // The null check below lets a null result pass straight back to the caller, without
            // the fill-in.
            DataTable userDataTable = systemUserDAO.GetUserDataTable(sprocName, parameters, tableName);

            // Both columns must be in the result. Without them the fill-in is skipped, because
            // there is nothing to detect or to look up by.
            if (userDataTable != null && userDataTable.Columns.Contains(FIELD_LINENAME) && userDataTable.Columns.Contains(FIELD_FABRICLINEID))
            {
                Lines lines = null;
                DataTable linesDataTable = null;

                foreach (DataRow dataRow in userDataTable.Rows)
                {
                    // Only a row that has a line id but no joined line name is completed. For
                    // example, FABRICLINEID 7 with LINENAME null is looked up, while a row that
                    // already carries a name is left as it is.
                    if (dataRow[FIELD_LINENAME] == DBNull.Value && dataRow[FIELD_FABRICLINEID] != DBNull.Value)
                    {
                        // Lines is loaded lazily, at most once per call and only when some row
                        // needs it. A result where every row already has a line name never touches
                        // Lines.
                        if (lines == null)
                        {
                            lines = new Lines();
                            linesDataTable = lines.Load();
                        }

                        // If the line id is not found, the row keeps its nulls and the loop moves
                        // on.
                        DataRow lineDataRow = lines.Find(linesDataTable, Convert.ToInt32(dataRow[FIELD_FABRICLINEID]));
                        if (lineDataRow != null)
                        {
                            dataRow[FIELD_LINENAME] = lineDataRow[lines.FIELD_LINENAME];
                            if (userDataTable.Columns.Contains(FIELD_LINEMANUFACTURERID))
                            {
                                dataRow[FIELD_LINEMANUFACTURERID] = lineDataRow[lines.FIELD_LINEMANUFACTURERID];
                            }
                            if (userDataTable.Columns.Contains(FIELD_FABRICMANUFACTURERID))
                            {
                                // The fabric's manufacturer is taken to be its line's
                                // manufacturer, which is why LoadByManufacturer can filter on
                                // LINEMANUFACTURERID and still catch these rows.
                                dataRow[FIELD_FABRICMANUFACTURERID] = lineDataRow[lines.FIELD_LINEMANUFACTURERID];
                            }
                            // The lines table is checked with this class's column name, because
                            // the name is read from the lines row by that same name.
                            if (userDataTable.Columns.Contains(FIELD_MANUFACTURERNAME) && linesDataTable.Columns.Contains(FIELD_MANUFACTURERNAME))
                            {
                                dataRow[FIELD_MANUFACTURERNAME] = lineDataRow[FIELD_MANUFACTURERNAME];
                            }
                        }
                    }
                }
                // AcceptChanges leaves every row Unchanged, so the filled-in values look like
                // loaded data rather than pending edits.
                userDataTable.AcceptChanges();
            }

            return userDataTable;
        }

        /// <summary>
        /// Merges every stored fabric into systemDataTable, matched on FABRICID and also on the
        /// category join column. If the table has no FABRICID column, it is returned unmerged.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();
            // The full user set is read with no parameters, so every stored fabric is offered to
            // the merge.
            DataTable userDataTable = getUserDataTable(systemUserDAO, SP_SELECT_ALL, null, TABLE_NAME);

            // The check reads Columns, so a null systemDataTable throws here rather than being
            // returned.
            if (systemDataTable.Columns.Contains(FIELD_FABRICID))
            {
                systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                    , FIELD_FABRICID, FIELD_MODULEITEMCATEGORYITEMID, FIELD_FABRICISDELETED);
            }

            // Clearing the locals only drops the references. Nothing is closed or disposed by it,
            // and the same pattern ends every method below.
            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Same as Load, but reads from the domestic procedure and matches on the fabric ID and
        /// deleted flag only.
        /// </summary>
        public DataTable Load_Domestic(DataTable systemDataTable)
        {
            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();
            // Unlike Load, no category join column is passed, so rows are matched on the fabric ID
            // alone.
            DataTable userDataTable = getUserDataTable(systemUserDAO, SP_SELECT_ALL_DOMESTIC, null, TABLE_NAME);

            if (systemDataTable.Columns.Contains(FIELD_FABRICID))
            {
                systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                    , FIELD_FABRICID, FIELD_FABRICISDELETED);
            }

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Merges only the row with this ID.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            // There is no FABRICID column check before this merge, unlike Load(DataTable). The
            // procedure may also return zero rows for an unknown id.
            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[FABRICID_INDEX] = new OleDbParameter(FABRICID_PARAMETERNAME, id);

            DataTable userDataTable = getUserDataTable(systemUserDAO, SP_SELECT, parameters, TABLE_NAME);

            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_FABRICID, FIELD_FABRICISDELETED, id);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Looks up by name. The stored procedure gets the formatted name, the merge filter the
        /// name as given.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, string name)
        {
            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions commonFunction = new CommonFormatFunctions();

            OleDbParameter[] parameters = new OleDbParameter[1];
            // The array has one element, so slot FABRICID_INDEX (0) holds the name parameter.
            parameters[FABRICID_INDEX] = new OleDbParameter(FABRICNAME_PARAMETERNAME, commonFunction.FormatStringForSave(name));

            DataTable userDataTable = getUserDataTable(systemUserDAO, SP_SELECT_BYNAME, parameters, TABLE_NAME);

            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_FABRICID, FIELD_FABRICISDELETED, FIELD_FABRICNAME, name);

            systemUserDAO = null;
            userDataTable = null;
            commonFunction = null;
            return systemDataTable;
        }

        /// <summary>
        /// numberOfRows goes straight to the procedure, which alone decides how the limit applies.
        /// </summary>
        public DataTable LoadTop(DataTable systemDataTable, int numberOfRows)
        {
            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            // The value is not checked here, so zero or a negative count reaches the procedure as
            // it is.
            parameters[FABRICID_INDEX] = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);

            DataTable userDataTable = getUserDataTable(systemUserDAO, SP_SELECT_TOP, parameters, TABLE_NAME);

            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_FABRICID, FIELD_FABRICISDELETED);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// The procedure filters by the manufacturer of the fabric's line, and the merge is limited
        /// to rows of that manufacturer.
        /// </summary>
        public DataTable LoadByManufacturer(DataTable systemDataTable, int manufacturerID)
        {
            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[FABRICID_INDEX] = new OleDbParameter(FABRICMANUFACTURERID_PARAMETERNAME, manufacturerID);

            DataTable userDataTable = getUserDataTable(systemUserDAO, SP_SELECT_BYMANUFACTURER, parameters, TABLE_NAME);

            // The filter is on LINEMANUFACTURERID, not FABRICMANUFACTURERID. Both hold the line's
            // manufacturer for rows that getUserDataTable completed.
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_FABRICID, FIELD_FABRICISDELETED, FIELD_LINEMANUFACTURERID, manufacturerID);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// The procedure filters by line, and the merge is limited to rows of that line.
        /// </summary>
        public DataTable LoadByLine(DataTable systemDataTable, int lineID)
        {
            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[FABRICID_INDEX] = new OleDbParameter(FABRICLINEID_PARAMETERNAME, lineID);

            DataTable userDataTable = getUserDataTable(systemUserDAO, SP_SELECT_BYLINE, parameters, TABLE_NAME);

            // The merge keeps only rows whose FABRICLINEID equals lineID, the same value the
            // procedure filtered on.
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_FABRICID, FIELD_FABRICISDELETED, FIELD_FABRICLINEID, lineID);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// The merge is keyed on the join column MODULEITEMCATEGORYITEMCATEGORYITEMID.
        /// </summary>
        public DataTable LoadByCategoryItem(DataTable systemDataTable, int categoryItemID)
        {
            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[FABRICID_INDEX] = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);

            DataTable userDataTable = getUserDataTable(systemUserDAO, SP_SELECT_BYCATEGORYITEM, parameters, TABLE_NAME);

            // categoryItemID is matched against the category join column of each user row, not
            // against a fabric column.
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_FABRICID, FIELD_FABRICISDELETED, FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, categoryItemID);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// The deleted flag is sent as a number: true becomes -1 and false 0. The category item
        /// goes in slot 0 and the flag in slot 1.
        /// </summary>
        public DataTable LoadByCategoryItem(DataTable systemDataTable, int categoryItemID, Boolean isDeleted)
        {
            return loadByIDAndIsDeleted(systemDataTable, SP_SELECT_BYCATEGORYITEMANDISDELETED, CATEGORYITEMID_PARAMETERNAME, categoryItemID, isDeleted);
        }

        /// <summary>
        /// This is the same as the deleted-flag overload of LoadByCategoryItem, except that it runs
        /// the _WOPICS procedure; the merge step does not change.
        /// </summary>
        public DataTable LoadByCategoryItemWithoutPics(DataTable systemDataTable, int categoryItemID, Boolean isDeleted)
        {
            return loadByIDAndIsDeleted(systemDataTable, SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS, CATEGORYITEMID_PARAMETERNAME, categoryItemID, isDeleted);
        }

        /// <summary>
        /// The merge keeps only rows whose keyword join column equals keywordID.
        /// </summary>
        public DataTable LoadByKeyword(DataTable systemDataTable, int keywordID)
        {
            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[FABRICID_INDEX] = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);

            DataTable userDataTable = getUserDataTable(systemUserDAO, SP_SELECT_BYKEYWORD, parameters, TABLE_NAME);

            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_FABRICID, FIELD_FABRICISDELETED, FIELD_MODULEITEMKEYWORDKEYWORDID, keywordID);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Keyword goes in slot 0 and the deleted flag in slot 1 (true as -1, false as 0).
        /// </summary>
        public DataTable LoadByKeyword(DataTable systemDataTable, int keywordID, Boolean isDeleted)
        {
            return loadByIDAndIsDeleted(systemDataTable, SP_SELECT_BYKEYWORDANDISDELETED, KEYWORDID_PARAMETERNAME, keywordID, isDeleted);
        }

        /// <summary>
        /// Runs a procedure taking an id and a deleted flag, and merges the user's rows with that
        /// deleted flag.
        /// </summary>
        private DataTable loadByIDAndIsDeleted(DataTable systemDataTable, String sprocName, String idParameterName, int id, Boolean isDeleted)
        {
            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();

            int intDeleted = 0;
            if (isDeleted)
            {
                intDeleted = -1;
            }

            // Literal slots 0 and 1 are used here rather than the INDEX constants, so this
            // procedure family must take the id first and the flag second.
            OleDbParameter[] parameters = new OleDbParameter[2];
            parameters[0] = new OleDbParameter(idParameterName, id);
            parameters[1] = new OleDbParameter(FABRICISDELETED_PARAMETERNAME, intDeleted);

            DataTable userDataTable = getUserDataTable(systemUserDAO, sprocName, parameters, TABLE_NAME);

            // The merge gets the Boolean isDeleted, while the procedure got the number computed
            // above.
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_FABRICID, FIELD_FABRICISDELETED, isDeleted);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        #endregion

        #region SAVE

        /// <summary>
        /// Saves every row that is not Unchanged. The result comes from the last row saved; if no
        /// row changed, the result is true. A null table returns false.
        /// </summary>
        public Boolean Save(DataTable systemDataTable)
        {
            // isSuccessful is overwritten for each changed row. For example, with two Modified
            // rows where the first write fails and the second succeeds, Save returns true.
            Boolean isSuccessful = false;
            Boolean isChanged = false;
            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();
            // One snapshot is read before the loop. Update compares against it to skip rows whose
            // stored values already match.
            DataTable userDataTable = getUserDataTable(systemUserDAO, SP_SELECT_ALL, null, TABLE_NAME);

            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        isChanged = true;
                        // Each changed row costs at least one extra SP_SELECT round trip through
                        // Exists, before its insert, update or delete procedure. Three changed
                        // rows mean at least three lookups.
                        isSuccessful = SaveData(userDataTable, systemDataRow);
                    }
                }
                // AcceptChanges runs whether or not the writes succeeded, so every row becomes
                // Unchanged and a later Save skips it. Rows in the Deleted state are removed from
                // the table.
                systemDataTable.AcceptChanges();
                // An empty table, or one with no changed rows, counts as a successful save.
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
        /// Picks the operation from RowState. Detached and Unchanged rows return false.
        /// </summary>
        private Boolean SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            Boolean isSuccessful = false;
            // Any other state, such as Detached or Unchanged, leaves isSuccessful false.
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
            // The enum member's name is upper-cased and passed on. On the insert branch of Create
            // it is not used, because that branch writes its own ADD or DELETE. It matters only
            // when Create hands the row to Update.
            String currentChangeCodeText = easyFabricsSystemUserDAO_Handler.ChangeCode
                .GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode)
                , easyFabricsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            return Create(userDataTable, systemDataRow, currentChangeCodeText);
        }

        /// <summary>
        /// If the ID already exists in the user database, the row is updated instead of inserted.
        /// The change code written is ADD for a row not deleted and DELETE for a deleted one.
        /// </summary>
        private Boolean Create(DataTable userDataTable, DataRow systemDataRow, String currentChangeCodeText)
        {
            Boolean isSuccessful = false;
            // The ID goes through its string form. A DBNull becomes an empty string, and
            // Convert.ToInt32 then throws a FormatException.
            int currentID = Convert.ToInt32(systemDataRow[FIELD_FABRICID].ToString());

            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions commonStringFunction = new CommonFormatFunctions();
            CommonConvertFunctions commonConvertFunction = new CommonConvertFunctions();

            // Existence is checked with a new SP_SELECT query, not against the snapshot passed in,
            // so a record stored after the snapshot was read is still found.
            if (Exists(currentID))
            {
                // The change code passed in reaches Update, which uses it only if the row has no
                // change code yet.
                isSuccessful = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Only zero counts as not deleted. Any other value the handler's conversion
                // returns gives DELETE.
                int isDeleted = systemUserDAO.ConvertBooleanToInt(commonConvertFunction.ConvertStringToBoolean(systemDataRow[FIELD_FABRICISDELETED].ToString()));
                if (isDeleted == 0)
                {
                    // The change code is written onto the caller's row itself, so the row in the
                    // caller's table shows it after the save.
                    systemDataRow[FIELD_CHANGECODE] = "ADD";
                }
                else
                {
                    systemDataRow[FIELD_CHANGECODE] = "DELETE";
                }

                // The array is filled through the INDEX constants, so each value lands in the
                // position FABRIC_INSERT expects.
                OleDbParameter[] parameters = new OleDbParameter[11];
                parameters[FABRICID_INDEX] = new OleDbParameter(FABRICID_PARAMETERNAME, systemDataRow[FIELD_FABRICID]);
                // Through getID, an empty or non-numeric line id is sent as 0, and so are the
                // color family and rating ids.
                parameters[FABRICLINEID_INDEX] = new OleDbParameter(FABRICLINEID_PARAMETERNAME, getID(systemUserDAO, systemDataRow[FIELD_FABRICLINEID]));
                // Name, URL and description are formatted and trimmed. The image file name and
                // embedded image below are formatted but not trimmed.
                parameters[FABRICNAME_INDEX] = new OleDbParameter(FABRICNAME_PARAMETERNAME
                    , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_FABRICNAME].ToString()).Trim());
                parameters[FABRICURL_INDEX] = new OleDbParameter(FABRICURL_PARAMETERNAME
                    , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_FABRICURL].ToString()).Trim());
                parameters[FABRICDESCRIPTION_INDEX] = new OleDbParameter(FABRICDESCRIPTION_PARAMETERNAME
                    , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_FABRICDESCRIPTION].ToString()).Trim());
                parameters[FABRICCOLORFAMILYID_INDEX] = new OleDbParameter(FABRICCOLORFAMILYID_PARAMETERNAME, getID(systemUserDAO, systemDataRow[FIELD_FABRICCOLORFAMILYID]));
                parameters[FABRICRATINGID_INDEX] = new OleDbParameter(FABRICRATINGID_PARAMETERNAME, getID(systemUserDAO, systemDataRow[FIELD_FABRICRATINGID]));
                parameters[FABRICIMAGEFILENAME_INDEX] = new OleDbParameter(FABRICIMAGEFILENAME_PARAMETERNAME
                    , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_FABRICIMAGEFILENAME].ToString()));
                parameters[FABRICEMBEDDEDIMAGE_INDEX] = new OleDbParameter(FABRICEMBEDDEDIMAGE_PARAMETERNAME
                    , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_FABRICEMBEDDEDIMAGE].ToString()));
                parameters[FABRICISDELETED_INDEX] = new OleDbParameter(FABRICISDELETED_PARAMETERNAME, isDeleted);
                parameters[FABRICCHANGECODE_INDEX] = new OleDbParameter(FABRICCHANGECODE_PARAMETERNAME, systemDataRow[FIELD_CHANGECODE].ToString());

                // The result of this single procedure call is the result of the create.
                isSuccessful = systemUserDAO.ExecuteSproc(SP_INSERT, parameters, systemUserDAO.UserConnectionString);
            }

            systemUserDAO = null;
            commonStringFunction = null;
            commonConvertFunction = null;
            return isSuccessful;
        }

        private Boolean Update(DataTable userDataTable, DataRow systemDataRow)
        {
            String currentChangeCodeText = easyFabricsSystemUserDAO_Handler.ChangeCode
                .GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode)
                , easyFabricsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            return Update(userDataTable, systemDataRow, currentChangeCodeText);
        }

        /// <summary>
        /// If the ID is not in the user database, the row is inserted instead. When the stored
        /// values already match, no procedure runs and the result is false. FABRIC_UPDATE takes
        /// the values first and the ID last.
        /// </summary>
        private Boolean Update(DataTable userDataTable, DataRow systemDataRow, String currentChangeCodeText)
        {
            Boolean isSuccessful = false;
            int currentID = Convert.ToInt32(systemDataRow[FIELD_FABRICID].ToString());

            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions commonStringFunction = new CommonFormatFunctions();
            CommonConvertFunctions commonConvertFunction = new CommonConvertFunctions();

            if (!Exists(currentID))
            {
                isSuccessful = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The stored copy is looked up in the snapshot. If the record is not there,
                // isDifferent stays true and the update runs without comparing.
                DataRow userDataRow = Find(userDataTable, currentID);
                Boolean isDifferent = true;
                if (userDataRow != null)
                {
                    // Rows are compared by their string forms. For example, a stored name "Red "
                    // against "Red" counts as different and triggers the update.
                    isDifferent = IsChanged(userDataRow, systemDataRow);
                }

                if (isDifferent)
                {
                    // A change code already on the row is kept. For example, a row written earlier
                    // with ADD keeps ADD on a later change, and only a blank code gets the text
                    // passed in.
                    if (systemDataRow[FIELD_CHANGECODE] == DBNull.Value || systemDataRow[FIELD_CHANGECODE].ToString().Length == 0)
                    {
                        systemDataRow[FIELD_CHANGECODE] = currentChangeCodeText;
                    }

                    // Literal slots 0 to 10 are used here because the INDEX constants describe the
                    // insert order. Any reordering must follow FABRIC_UPDATE's parameter order.
                    OleDbParameter[] parameters = new OleDbParameter[11];
                    parameters[0] = new OleDbParameter(FABRICLINEID_PARAMETERNAME, getID(systemUserDAO, systemDataRow[FIELD_FABRICLINEID]));
                    parameters[1] = new OleDbParameter(FABRICNAME_PARAMETERNAME
                        , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_FABRICNAME].ToString()).Trim());
                    parameters[2] = new OleDbParameter(FABRICURL_PARAMETERNAME
                        , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_FABRICURL].ToString()).Trim());
                    parameters[3] = new OleDbParameter(FABRICDESCRIPTION_PARAMETERNAME
                        , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_FABRICDESCRIPTION].ToString()).Trim());
                    parameters[4] = new OleDbParameter(FABRICCOLORFAMILYID_PARAMETERNAME, getID(systemUserDAO, systemDataRow[FIELD_FABRICCOLORFAMILYID]));
                    parameters[5] = new OleDbParameter(FABRICRATINGID_PARAMETERNAME, getID(systemUserDAO, systemDataRow[FIELD_FABRICRATINGID]));
                    parameters[6] = new OleDbParameter(FABRICIMAGEFILENAME_PARAMETERNAME
                        , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_FABRICIMAGEFILENAME].ToString()));
                    parameters[7] = new OleDbParameter(FABRICEMBEDDEDIMAGE_PARAMETERNAME
                        , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_FABRICEMBEDDEDIMAGE].ToString()));
                    // The deleted flag goes through the same string, Boolean and int conversion as
                    // in Create.
                    parameters[8] = new OleDbParameter(FABRICISDELETED_PARAMETERNAME
                        , systemUserDAO.ConvertBooleanToInt(commonConvertFunction.ConvertStringToBoolean(systemDataRow[FIELD_FABRICISDELETED].ToString())));
                    parameters[9] = new OleDbParameter(FABRICCHANGECODE_PARAMETERNAME, systemDataRow[FIELD_CHANGECODE].ToString());
                    parameters[10] = new OleDbParameter(FABRICID_PARAMETERNAME, currentID);

                    // When the values already match, no procedure runs and isSuccessful stays
                    // false.
                    isSuccessful = systemUserDAO.ExecuteSproc(SP_UPDATE, parameters, systemUserDAO.UserConnectionString);
                }
            }

            systemUserDAO = null;
            commonStringFunction = null;
            commonConvertFunction = null;
            return isSuccessful;
        }

        /// <summary>
        /// Marks the row deleted. If the ID is not yet in the user database it is first inserted as
        /// a deleted record; then the delete procedure runs by ID.
        /// </summary>
        private Boolean Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            Boolean isSuccessful = false;
            // A row whose RowState is Deleted cannot be read, so only rows in other states get here.
            if (systemDataRow.RowState != DataRowState.Deleted)
            {
                easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();
                String currentChangeCodeText = easyFabricsSystemUserDAO_Handler.ChangeCode
                    .GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode)
                    , easyFabricsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
                int currentID = Convert.ToInt32(systemDataRow[FIELD_FABRICID].ToString());

                // The flag is set on the caller's row before Create, so a record that Create
                // inserts here is written with the deleted flag set.
                systemDataRow[FIELD_FABRICISDELETED] = true;
                if (!Exists(currentID))
                {
                    // Create's result is overwritten by the delete procedure's result below. Only
                    // the final call decides what Delete returns.
                    isSuccessful = Create(userDataTable, systemDataRow, currentChangeCodeText);
                }

                OleDbParameter[] parameters = new OleDbParameter[1];
                parameters[FABRICID_INDEX] = new OleDbParameter(FABRICID_PARAMETERNAME, currentID);

                // The delete procedure runs by ID in both cases, whether the record was already
                // stored or was just inserted.
                isSuccessful = systemUserDAO.ExecuteSproc(SP_DELETE, parameters, systemUserDAO.UserConnectionString);
                systemUserDAO = null;
            }

            return isSuccessful;
        }

        /// <summary>
        /// An id column value as a number: a non-numeric or empty value is sent as 0.
        /// </summary>
        private int getID(easyFabricsSystemUserDAO_Handler systemUserDAO, object value)
        {
            // value.ToString() is both what isNumber checks and what gets converted, so a boxed 12
            // and the string "12" both give 12.
            int id = 0;
            if (value != null && systemUserDAO.isNumber(value.ToString()))
            {
                id = Convert.ToInt32(value.ToString());
            }
            return id;
        }
        #endregion

        #region FIND

        /// <summary>
        /// Queries the user database for one ID. Returns null if the result has no FABRICID column,
        /// and an empty array if no row matches.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[FABRICID_INDEX] = new OleDbParameter(FABRICID_PARAMETERNAME, id);

            DataTable userDataTable = getUserDataTable(systemUserDAO, SP_SELECT, parameters, TABLE_NAME);

            // This stays null when the table is null or has no FABRICID column, which Exists reads
            // as not found.
            DataRow[] userDataRows = null;
            if (userDataTable != null && userDataTable.Columns.Contains(FIELD_FABRICID))
            {
                // id is an int, so the filter text is always a plain number, for example "FABRICID
                // = 42". Rows the procedure returns with other IDs are dropped.
                userDataRows = userDataTable.Select(FIELD_FABRICID + " = " + id);
            }

            systemUserDAO = null;
            userDataTable = null;
            return userDataRows;
        }

        /// <summary>
        /// Searches an already loaded table. Returns the first match, or null.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow userDataRow = null;

            if (userDataTable != null && userDataTable.Columns.Contains(FIELD_FABRICID))
            {
                DataRow[] userDataRows = userDataTable.Select(FIELD_FABRICID + " = " + id);
                // If several rows share the ID, only the first is returned.
                if (userDataRows.Length > 0)
                {
                    userDataRow = userDataRows[0];
                }
            }

            return userDataRow;
        }

        public Boolean Exists(int id)
        {
            // Each call queries the database and may also load Lines through getUserDataTable.
            DataRow[] rows = Find(id);
            return (rows != null && rows.Length > 0);
        }
        #endregion

        #region COMPARE

        /// <summary>
        /// Compares the string form of each column of the fabric. A row is different if any
        /// column differs; false when either row is null.
        /// </summary>
        public Boolean IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            Boolean dataIsChanged = false;

            // If either row is null, the result is false here. Update therefore treats a missing
            // stored row as different before it ever calls this.
            if (userDataRow != null && systemDataRow != null)
            {
                String[] fields = { FIELD_FABRICID, FIELD_FABRICLINEID, FIELD_FABRICNAME, FIELD_FABRICURL, FIELD_FABRICDESCRIPTION,
                                    FIELD_FABRICCOLORFAMILYID, FIELD_FABRICRATINGID, FIELD_FABRICIMAGEFILENAME, FIELD_FABRICEMBEDDEDIMAGE,
                                    FIELD_FABRICLASTUPDATED, FIELD_FABRICISDELETED, FIELD_CHANGECODE };
                foreach (String field in fields)
                {
                    // A column missing from either table is skipped, so two rows with no columns
                    // in common compare as unchanged.
                    if (userDataRow.Table.Columns.Contains(field) && systemDataRow.Table.Columns.Contains(field))
                    {
                        // DBNull and an empty string both print as "", so they count as equal. A
                        // flag held as True in one row and -1 in the other does count as
                        // different.
                        if (userDataRow[field].ToString() != systemDataRow[field].ToString())
                        {
                            dataIsChanged = true;
                            // The first differing column settles the result, and the rest are not
                            // checked.
                            break;
                        }
                    }
                }
            }

            return dataIsChanged;
        }
        #endregion

        #region NEXTID

        /// <summary>
        /// Seeds the counter with the caller's value, then asks the handler for the next free id
        /// over both databases.
        /// </summary>
        public int GetNextID(int nextid)
        {
            // The caller's value is only a seed. The handler's answer below replaces it and is
            // what gets returned.
            nextID = nextid;

            easyFabricsSystemUserDAO_Handler systemUserDAO = new easyFabricsSystemUserDAO_Handler();
            // The handler receives the max-id procedure together with the table and key column
            // names. How the seed and the stored maximum combine is decided there.
            nextID = systemUserDAO.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_FABRICID);
            systemUserDAO = null;

            return nextID;
        }
        #endregion
    }
}
