/*
 * Reads and writes a per-user store of website rows through easyWebsitesSystemUserDAO_Handler and
 * merges them into a DataTable the caller supplies. Each Load overload runs a named stored
 * procedure into a user table. It then passes both tables to the handler's LoadUserData, with the
 * key column, the deleted-flag column and any filter column and value, and returns the merged
 * table. Save walks the caller's rows by RowState and sends each changed row through SaveData to
 * Create, Update or Delete, which run stored procedures on the handler's user connection. Create
 * and Update each call Exists first and pass the row to the other when the store does not match
 * the row state. The nextID field is the only state the methods share between calls.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
    /// <summary>
    /// Holds no connection or handler of its own: each method builds a new
    /// easyWebsitesSystemUserDAO_Handler. The public readonly strings name the tables, columns,
    /// procedures and parameters that the methods read, so renaming a column in the store means
    /// changing its constant here.
    /// </summary>
    public class UserWebsites
    {
        #region VARIABLE DECLARATIONS ********************************************
        #region TABLENAME ********************************************************

        /// <summary>
        /// TABLE_NAME is the table name that every GetUserDataTable call in this class passes, and
        /// GetNextID passes it as well.
        /// </summary>
        public readonly string TABLE_NAME = "WEBSITE";

        public readonly string PLURAL_TABLE_NAME = "WEBSITES";

        public readonly string WEBSITE_TABLE_NAME = "WEBSITE";

        public readonly string MODULEITEMCATEGORYITEM_TABLE_NAME = "MODULEITEMCATEGORYITEM";

        public readonly string KEYWORD_TABLE_NAME = "KEYWORD";

        public readonly string MODULEITEMKEYWORD_TABLE_NAME = "MODULEITEMKEYWORD";

        #endregion

        #region FIELDNAME ********************************************************

        /// <summary>
        /// These column names are used in Select filters and in row indexers. They must match the
        /// columns of both the caller's table and the tables the procedures return, because the
        /// DataRow indexer throws ArgumentException for a missing column.
        /// </summary>
        public readonly string FIELD_WEBSITEID = "WEBSITEID";

        public readonly string FIELD_WEBSITECATEGORYITEMID = "WEBSITECATEGORYITEMID";

        public readonly string FIELD_WEBSITENAME = "WEBSITENAME";

        public readonly string FIELD_WEBSITEURL = "WEBSITEURL";

        public readonly string FIELD_WEBSITEDESCRIPTION = "WEBSITEDESCRIPTION";

        public readonly string FIELD_WEBSITERATINGID = "WEBSITERATINGID";

        public readonly string FIELD_WEBSITEIMAGEFILENAME = "WEBSITEIMAGEFILENAME";

        public readonly string FIELD_WEBSITEEMBEDDEDIMAGE = "WEBSITEEMBEDDEDIMAGE";

        public readonly string FIELD_WEBSITELASTUPDATED = "WEBSITELASTUPDATED";

        public readonly string FIELD_WEBSITEISDELETED = "WEBSITEISDELETED";

        /// <summary>
        /// ChangeCode is one of the columns IsChanged compares, so both rows it compares must carry
        /// this column.
        /// </summary>
        public readonly string FIELD_CHANGECODE = "ChangeCode";

        /// <summary>
        /// Load(table) passes FIELD_MODULEITEMCATEGORYITEMID to LoadUserData. Both
        /// LoadByCategoryItem overloads pass FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID as their
        /// filter column.
        /// </summary>
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMID = "MODULEITEMCATEGORYITEMMODULEITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMISDELETED = "MODULEITEMCATEGORYITEMISDELETED";

        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        
        public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";

        public readonly string FIELD_MODULEITEMKEYWORDID = "MODULEITEMKEYWORDID";
        /// <summary>
        /// Both LoadByKeyword overloads pass FIELD_MODULEITEMKEYWORDKEYWORDID to LoadUserData as
        /// their filter column.
        /// </summary>
        public readonly string FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMID = "MODULEITEMKEYWORDMODULEITEMID";

        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";

        public readonly string FIELD_RATINGIMAGEFILENAME = "RATINGIMAGEFILENAME";
        public readonly string FIELD_RATINGEMBEDDEDIMAGE = "RATINGEMBEDDEDIMAGE";

        #endregion

        #region STOREDPROCEDURES *************************************************

        /// <summary>
        /// Reads run these procedures through GetUserDataTable and writes run them through
        /// ExecuteSproc; SP_SELECT_MAXID goes to the handler's GetNextID.
        /// </summary>
        public readonly string SP_SELECT = "WEBSITE_SELECT";

        public readonly string SP_SELECT_ALL = "WEBSITE_SELECT_ALL";

        public readonly string SP_SELECT_BYNAME = "WEBSITE_SELECT_BYNAME";

        public readonly string SP_SELECT_BYMODULE = "WEBSITE_SELECT_BYMODULE";

        public readonly string SP_SELECT_BYCATEGORYITEM = "WEBSITE_SELECT_BYCATEGORYITEM";
        public readonly string SP_SELECT_BYCATEGORYITEMANDISDELETED = "WEBSITE_SELECT_BYCATEGORYITEMANDISDELETED";

        public readonly string SP_SELECT_BYKEYWORD = "WEBSITE_SELECT_BYKEYWORD";
        public readonly string SP_SELECT_BYKEYWORDANDISDELETED = "WEBSITE_SELECT_BYKEYWORDANDISDELETED";

        public readonly string SP_SELECT_TOP = "WEBSITE_SELECT_TOP";
        public readonly string SP_SELECT_MAXID = "WEBSITE_SELECT_MAXID";

        public readonly string SP_INSERT = "WEBSITE_INSERT";
        public readonly string SP_UPDATE = "WEBSITE_UPDATE";
        public readonly string SP_DELETE = "WEBSITE_DELETE";

        #endregion

        #region INDEXPOSITION ****************************************************

        /// <summary>
        /// These are positions in the OleDbParameter arrays. Create fills positions 0 to 6 in this
        /// order. The other methods reuse WEBSITEID_INDEX as plain position 0 and WEBSITENAME_INDEX
        /// as position 1, whatever parameter goes there, and Update places its values at shifted
        /// positions.
        /// </summary>
        public readonly int WEBSITEID_INDEX = 0;
        public readonly int WEBSITENAME_INDEX = 1;
        public readonly int WEBSITEURL_INDEX = 2;
        public readonly int WEBSITEDESCRIPTION_INDEX = 3;
        public readonly int WEBSITERATINGID_INDEX = 4;
        public readonly int WEBSITEIMAGEFILENAME_INDEX = 5;
        public readonly int WEBSITEEMBEDDEDIMAGE_INDEX = 6;
        public readonly int WEBSITELASTUPDATED_INDEX = 7;
        public readonly int WEBSITEISDELETED_INDEX = 8;
        public readonly int WEBSITECHANGECODE_INDEX = 9;

        #endregion

        #region PARAMETERNAME/VALUE **********************************************

        /// <summary>
        /// These are the names given to each OleDbParameter built in this class; the keyword,
        /// category, row-count and module names below serve the lookup overloads.
        /// </summary>
        public readonly string WEBSITEID_PARAMETERNAME = "@WebsiteID";

        public readonly string WEBSITENAME_PARAMETERNAME = "@WebsiteName";

        public readonly string WEBSITEURL_PARAMETERNAME = "@WebsiteUrl";

        public readonly string WEBSITEDESCRIPTION_PARAMETERNAME = "@WebsiteDescription";

        public readonly string WEBSITERATINGID_PARAMETERNAME = "@WebsiteRatingID";

        public readonly string WEBSITEIMAGEFILENAME_PARAMETERNAME = "@WebsiteImageFileName";

        public readonly string WEBSITEEMBEDDEDIMAGE_PARAMETERNAME = "@WebsiteEmbeddedImage";

        public readonly string WEBSITELASTUPDATED_PARAMETERNAME = "@WebsiteLastUpdated";

        public readonly string WEBSITEISDELETED_PARAMETERNAME = "@WebsiteIsDeleted";

        public readonly string WEBSITECHANGECODE_PARAMETERNAME = "@WebsiteChangeCode";

        public readonly string MODULEWEBSITEMODULEID_PARAMETERNAME = "@ModuleWebsiteModuleID";

        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";

        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";

        #endregion

        #region KEYWORDS *********************************************************
        public readonly string KEYWORDID_PARAMETERNAME = "@KeywordID";
        #endregion

        #region MISCELLANEOUS VARIABLES  *****************************************

        public System.Data.DataTable currentDataTable;

        /// <summary>
        /// Holds the last id GetNextID handed out. It starts at 0 and GetNextID(int) overwrites it.
        /// Each GetNextID call passes it back to the handler, so the handler receives the previous
        /// result on every call.
        /// </summary>
        private int nextID = 0;

        #endregion
        #endregion

        #region CONSTRUCTORS *****************************************************
        public UserWebsites() { }
        #endregion

        #region PUBLIC METHODS ***************************************************
        /// <summary>
        /// Fetches every stored user row with WEBSITE_SELECT_ALL. It merges only when the caller's
        /// table has a WEBSITEID column; otherwise the caller's table comes back untouched. This is
        /// the only overload that also gives LoadUserData the MODULEITEMCATEGORYITEMID column name.
        /// </summary>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable)                    // Load in DataTable, overwriting existing rows
        {
            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // Without the key column there is nothing to match stored rows against, so the merge
            // is skipped.
            if (systemDataTable.Columns.Contains(FIELD_WEBSITEID))
            {
                systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable,
                    FIELD_WEBSITEID, FIELD_MODULEITEMCATEGORYITEMID, FIELD_WEBSITEISDELETED);
            }

            userDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Fetches the stored row for one id with WEBSITE_SELECT and merges by that id. Unlike
        /// Load(table), it does not check that the caller's table has a WEBSITEID column before the
        /// merge.
        /// </summary>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable, int id)            // Load in DataTable, overwriting existing rows
        {
            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] arrayOfOleDbParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter oleDbParameter;

            oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEID_PARAMETERNAME, id);

            // WEBSITEID_INDEX serves here only as position 0 of the one-slot array.
            arrayOfOleDbParameters[WEBSITEID_INDEX] = oleDbParameter;

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT, arrayOfOleDbParameters, TABLE_NAME);

            // LoadUserData receives the id as the filter value for the key column itself.
            systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_WEBSITEID, FIELD_WEBSITEISDELETED, id);

            userDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Looks up by name. The procedure receives the name after FormatStringForSave, while
        /// LoadUserData receives the name as passed, so the handler gets both forms of the value.
        /// </summary>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable, string name)            // Load in DataTable, overwriting existing rows
        {
            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();
            CommonFormatFunctions cff = new CommonFormatFunctions();

            System.Data.OleDb.OleDbParameter[] arrayOfOleDbParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter oleDbParameter;

            oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITENAME_PARAMETERNAME, cff.FormatStringForSave(name));

            // The name parameter goes into position 0 through WEBSITEID_INDEX, the only slot of
            // the array.
            arrayOfOleDbParameters[WEBSITEID_INDEX] = oleDbParameter;

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYNAME, arrayOfOleDbParameters, TABLE_NAME);

            systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_WEBSITEID, FIELD_WEBSITEISDELETED, FIELD_WEBSITENAME, name);

            userDAOHandler = null;
            userDataTable = null;
            cff = null;

            return systemDataTable;
        }

        /// <summary>
        /// Asks WEBSITE_SELECT_TOP for numberOfRows rows and merges them by id. The database
        /// decides what the procedure does with a count of zero or less.
        /// </summary>
        public System.Data.DataTable LoadTop(System.Data.DataTable systemDataTable, int numberOfRows)            // Load in DataTable, overwriting existing rows
        {
            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] arrayOfOleDbParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter oleDbParameter;

            oleDbParameter = new System.Data.OleDb.OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);

            arrayOfOleDbParameters[WEBSITEID_INDEX] = oleDbParameter;

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_TOP, arrayOfOleDbParameters, TABLE_NAME);

            // No filter column or value is given here, only the names of the key and deleted-flag
            // columns.
            systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_WEBSITEID, FIELD_WEBSITEISDELETED);

            userDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Merges the user rows linked to a category item, with the link column as the filter. It
        /// then runs a second pass over every stored row, so the deleted flags held in the store
        /// override those in the caller's table.
        /// </summary>
        public System.Data.DataTable LoadByCategoryItem(System.Data.DataTable systemDataTable, int categoryItemID)            // Load in DataTable, overwriting existing rows
        {
            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] arrayOfOleDbParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter oleDbParameter;

            oleDbParameter = new System.Data.OleDb.OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);

            arrayOfOleDbParameters[WEBSITEID_INDEX] = oleDbParameter;

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYCATEGORYITEM, arrayOfOleDbParameters, TABLE_NAME);

            // LoadUserData receives the link column name and categoryItemID as its filter column
            // and value.
            systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable,
                FIELD_WEBSITEID, FIELD_WEBSITEISDELETED, FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, categoryItemID);

            // A shipped website the user stored deleted (its shipped link is not in the user query) takes the stored flag.
            foreach (System.Data.DataRow userDataRow in userDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME).Rows)
            {
                // Each stored id builds a filter such as WEBSITEID = 12. If the caller's table has
                // that row, it takes the stored flag, whether true or false.
                foreach (System.Data.DataRow systemDataRow in systemDataTable.Select(FIELD_WEBSITEID + " = " + userDataRow[FIELD_WEBSITEID]))
                {
                    systemDataRow[FIELD_WEBSITEISDELETED] = userDataRow[FIELD_WEBSITEISDELETED];
                }
            }

            userDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Runs the same category lookup narrowed by the deleted flag. The flag goes to the
        /// procedure as -1 for true and 0 for false, and the post-pass then drops the rows whose
        /// stored flag does not match.
        /// </summary>
        public System.Data.DataTable LoadByCategoryItem(System.Data.DataTable systemDataTable, int categoryItemID, bool isDeleted)            // Load in DataTable, overwriting existing rows
        {
            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] arrayOfOleDbParameters = new System.Data.OleDb.OleDbParameter[2];
            System.Data.OleDb.OleDbParameter oleDbParameter;

            int deleted = 0;

            if (isDeleted)
            {
                deleted = -1;
            }

            oleDbParameter = new System.Data.OleDb.OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);

            // The category id goes to position 0 and the deleted flag to position 1, reusing
            // WEBSITEID_INDEX and WEBSITENAME_INDEX as plain positions.
            arrayOfOleDbParameters[WEBSITEID_INDEX] = oleDbParameter;

            oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEISDELETED_PARAMETERNAME, deleted);

            arrayOfOleDbParameters[WEBSITENAME_INDEX] = oleDbParameter;

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED, arrayOfOleDbParameters, TABLE_NAME);

            systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable,
                FIELD_WEBSITEID, FIELD_WEBSITEISDELETED, FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, categoryItemID, isDeleted);

            // A website the user stored with the other flag (a shipped website deleted) leaves the list.
            foreach (System.Data.DataRow userDataRow in userDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME).Rows)
            {
                // When isDeleted is false, a stored row flagged true is removed from the caller's
                // table even if the filtered query did not return it. Select returns an array, so
                // removing rows inside the inner loop does not disturb the enumeration.
                if (userDAOHandler.ConvertStringToBoolean(userDataRow[FIELD_WEBSITEISDELETED].ToString()) != isDeleted)
                {
                    foreach (System.Data.DataRow systemDataRow in systemDataTable.Select(FIELD_WEBSITEID + " = " + userDataRow[FIELD_WEBSITEID]))
                    {
                        // Rows.Remove detaches the row outright instead of marking it Deleted, so
                        // a later Save sends no delete for it.
                        systemDataTable.Rows.Remove(systemDataRow);
                    }
                }
            }

            userDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Merges the user rows linked to a keyword, with the keyword link column as the filter.
        /// Unlike the category lookup, there is no second pass over stored deleted flags.
        /// </summary>
        public System.Data.DataTable LoadByKeyword(System.Data.DataTable systemDataTable, int keywordID)            // Load in DataTable, overwriting existing rows
        {
            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] arrayOfOleDbParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter oleDbParameter;

            oleDbParameter = new System.Data.OleDb.OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);

            arrayOfOleDbParameters[WEBSITEID_INDEX] = oleDbParameter;

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYKEYWORD, arrayOfOleDbParameters, TABLE_NAME);

            systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable,
                FIELD_WEBSITEID, FIELD_WEBSITEISDELETED, FIELD_MODULEITEMKEYWORDKEYWORDID, keywordID);

            userDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Runs the keyword lookup narrowed by the deleted flag, sent as -1 or 0 as in the category
        /// overload, and gives the bool to LoadUserData. No rows are removed afterwards.
        /// </summary>
        public System.Data.DataTable LoadByKeyword(System.Data.DataTable systemDataTable, int keywordID, bool isDeleted)            // Load in DataTable, overwriting existing rows
        {
            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] arrayOfOleDbParameters = new System.Data.OleDb.OleDbParameter[2];
            System.Data.OleDb.OleDbParameter oleDbParameter;

            int deleted = 0;

            if (isDeleted)
            {
                deleted = -1;
            }

            oleDbParameter = new System.Data.OleDb.OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);

            arrayOfOleDbParameters[WEBSITEID_INDEX] = oleDbParameter;

            oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEISDELETED_PARAMETERNAME, deleted);

            arrayOfOleDbParameters[WEBSITENAME_INDEX] = oleDbParameter;

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYKEYWORDANDISDELETED, arrayOfOleDbParameters, TABLE_NAME);

            systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable,
                FIELD_WEBSITEID, FIELD_WEBSITEISDELETED, FIELD_MODULEITEMKEYWORDKEYWORDID, keywordID, isDeleted);

            userDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }
        
        /// <summary>
        /// Does the same fetch as Load(table), but without the WEBSITEID column check and without
        /// the MODULEITEMCATEGORYITEMID argument, so LoadUserData gets only the key and
        /// deleted-flag column names.
        /// </summary>
        public System.Data.DataTable LoadForKeyword(System.Data.DataTable systemDataTable)            // Load in DataTable, overwriting existing rows
        {
            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable,
                FIELD_WEBSITEID, FIELD_WEBSITEISDELETED);

            userDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Writes every added, modified or deleted row. Each row written is accepted; the row that
        /// failed and the rows after it keep their changes for a later Save. Returns false on an
        /// empty or null table, because exists starts false and no save runs.
        /// </summary>
        public bool Save(System.Data.DataTable systemDataTable)                       // Save DataTable
        {
            // exists holds the result of the latest write and is returned as the overall result.
            bool exists = false;

            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();

            // The whole stored table is read once at the start and handed to each SaveData call.
            // Update therefore compares against rows as they were before this Save began, not
            // against rows written earlier in the loop.
            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // A null table skips the loop and returns false, though the stored table is still
            // fetched first.
            if (systemDataTable != null)
            {

                // The rows are read into an array first, as accepting a Deleted row removes it from
                // the table.
                foreach (System.Data.DataRow systemDataRow in systemDataTable.Select("", "", System.Data.DataViewRowState.CurrentRows | System.Data.DataViewRowState.Deleted))
                {
                    // Unchanged rows are skipped; they neither call the store nor change the
                    // result.
                    if (systemDataRow.RowState != System.Data.DataRowState.Unchanged)
                    {
                        exists = SaveData(userDataTable, systemDataRow);

                        // The first failed write stops the loop and makes Save return false, even
                        // if earlier rows were written.
                        if (!exists)
                        {
                            break;
                        }
                        // An Added or Modified row becomes Unchanged; a Deleted row is detached
                        // from the table.
                        systemDataRow.AcceptChanges();
                    }
                }
            }

            userDAOHandler = null;
            userDataTable = null;

            return exists;
        }

        /// <summary>
        /// Saves only the first row whose WEBSITEID equals id, and only if that row is not
        /// Unchanged. It returns false when the column is absent, no row matches or the row is
        /// Unchanged. The row's changes are not accepted here, so it keeps its RowState.
        /// </summary>
        public bool Save(System.Data.DataTable systemDataTable, int id)                       // Save DataTable
        {
            bool exists = false;

            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] arrayOfOleDbParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter oleDbParameter;

            oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEID_PARAMETERNAME, id);

            arrayOfOleDbParameters[WEBSITEID_INDEX] = oleDbParameter;

            // The comparison table holds only the stored row for this id, which is all Update's
            // Find needs.
            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT, arrayOfOleDbParameters, TABLE_NAME);

            // The default Select returns current rows only, so a Deleted row in the caller's table
            // is never found and a deletion is never saved through this overload.
            if (systemDataTable.Columns.Contains(FIELD_WEBSITEID))
            {
                System.Data.DataRow[] systemDataRows = systemDataTable.Select(FIELD_WEBSITEID + " = " + id);

                if (systemDataRows != null)
                {
                    // When several rows share the id, only the first match is saved.
                    if (systemDataRows.Length > 0)
                    {
                        if (systemDataRows[0].RowState != System.Data.DataRowState.Unchanged)
                        {
                            exists = SaveData(userDataTable, systemDataRows[0]);
                        }
                    }
                }
            }

            userDAOHandler = null;
            userDataTable = null;

            return exists;
        }

        /// <summary>
        /// Works like Save(table, id) but matches on WEBSITENAME. The stored rows are fetched with
        /// the formatted name, while the caller's table is searched with the name as given.
        /// </summary>
        public bool Save(System.Data.DataTable systemDataTable, string name)                       // Save DataTable
        {
            bool exists = false;

            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();
            CommonFormatFunctions cff = new CommonFormatFunctions();

            System.Data.OleDb.OleDbParameter[] arrayOfOleDbParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter oleDbParameter;

            oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITENAME_PARAMETERNAME, cff.FormatStringForSave(name));

            arrayOfOleDbParameters[WEBSITEID_INDEX] = oleDbParameter;

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYNAME, arrayOfOleDbParameters, TABLE_NAME);

            if (systemDataTable.Columns.Contains(FIELD_WEBSITENAME))
            {
                // Quotes in the name are doubled for the filter expression, and a null name
                // becomes an empty one; for example, It's Here gives WEBSITENAME = 'It''s Here'.
                System.Data.DataRow[] systemDataRows = systemDataTable.Select(FIELD_WEBSITENAME + " = '" + (name ?? string.Empty).Replace("'", "''") + "'");

                if (systemDataRows != null)
                {
                    if (systemDataRows.Length > 0)
                    {
                        if (systemDataRows[0].RowState != System.Data.DataRowState.Unchanged)
                        {
                            exists = SaveData(userDataTable, systemDataRows[0]);
                        }
                    }
                }
            }

            userDAOHandler = null;
            userDataTable = null;
            cff = null;

            return exists;
        }

        /// <summary>
        /// Routes a row by RowState to Create, Update or Delete. Any other state, such as Detached,
        /// matches no case and returns false.
        /// </summary>
        private bool SaveData(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            bool exists = false;

            switch (systemDataRow.RowState)
            {
                case System.Data.DataRowState.Added:
                    exists = Create(userDataTable, systemDataRow);

                    break;

                case System.Data.DataRowState.Modified:
                    exists = Update(userDataTable, systemDataRow);

                    break;

                case System.Data.DataRowState.Deleted:
                    exists = Delete(userDataTable, systemDataRow);

                    break;
            }

            return exists;
        }

        private bool Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            bool exists = false;

            // The upper-cased name of the ADD member becomes the change code text, which Create
            // and Update pass on to each other unchanged.
            string currentChangeCodeText = Enum.GetName(typeof(easyWebsitesSystemUserDAO_Handler.ChangeCode), easyWebsitesSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            exists = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return exists;
        }

        /// <summary>
        /// Inserts a new stored row, or updates instead when Exists finds the id already stored, so
        /// an Added row whose id is already in the store still succeeds.
        /// </summary>
        private bool Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            bool exists = false;

            // The row must hold a numeric WEBSITEID; an empty (DBNull) or non-numeric value makes
            // Convert.ToInt32 throw FormatException.
            int id = Convert.ToInt32(systemDataRow[FIELD_WEBSITEID].ToString());

            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();
            CommonFormatFunctions cff = new CommonFormatFunctions();

            // Exists runs its own WEBSITE_SELECT, so this checks the store, not userDataTable.
            exists = Exists(id);

            if (exists)
            {
                exists = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Seven values fill positions 0 to 6, from id to embedded image; the last-updated
                // time, deleted flag and change code are not sent on insert. The rating goes as
                // the raw cell value, while Update turns a non-numeric rating into 0.
                System.Data.OleDb.OleDbParameter[] arrayOfOleDbParameters = new System.Data.OleDb.OleDbParameter[7];
                System.Data.OleDb.OleDbParameter oleDbParameter;

                // The id is passed as the raw cell value, not as the int converted above.
                oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEID_PARAMETERNAME, systemDataRow[FIELD_WEBSITEID]);

                arrayOfOleDbParameters[WEBSITEID_INDEX] = oleDbParameter;

                oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITENAME_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_WEBSITENAME].ToString()));

                arrayOfOleDbParameters[WEBSITENAME_INDEX] = oleDbParameter;

                oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEURL_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_WEBSITEURL].ToString()));

                arrayOfOleDbParameters[WEBSITEURL_INDEX] = oleDbParameter;

                oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEDESCRIPTION_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_WEBSITEDESCRIPTION].ToString()));

                arrayOfOleDbParameters[WEBSITEDESCRIPTION_INDEX] = oleDbParameter;

                oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITERATINGID_PARAMETERNAME, systemDataRow[FIELD_WEBSITERATINGID]);

                arrayOfOleDbParameters[WEBSITERATINGID_INDEX] = oleDbParameter;

                oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEIMAGEFILENAME_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_WEBSITEIMAGEFILENAME].ToString()));

                arrayOfOleDbParameters[WEBSITEIMAGEFILENAME_INDEX] = oleDbParameter;

                oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEEMBEDDEDIMAGE_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_WEBSITEEMBEDDEDIMAGE].ToString()));

                arrayOfOleDbParameters[WEBSITEEMBEDDEDIMAGE_INDEX] = oleDbParameter;

                // The insert's result is the method's result unless the deleted-flag step below
                // runs.
                exists = userDAOHandler.ExecuteSproc(SP_INSERT, arrayOfOleDbParameters, userDAOHandler.UserConnectionString);

                // WEBSITE_INSERT stores the website as not deleted: one first stored with its flag set (a
                // shipped website deleted) goes on to Update, which stores the flag.
                if (exists && userDAOHandler.ConvertStringToBoolean(systemDataRow[FIELD_WEBSITEISDELETED].ToString()))
                {
                    // Update then finds the id stored. Because userDataTable was read before this
                    // insert, Find returns null, isChanged is true, and WEBSITE_UPDATE writes
                    // every field, the flag included.
                    exists = Update(userDataTable, systemDataRow, currentChangeCodeText);
                }
            }

            userDAOHandler = null;
            cff = null;

            return exists;
        }

        /// <summary>
        /// Entry point for Modified rows; it tags the call with the CHANGE code text.
        /// </summary>
        private bool Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            bool exists = false;

            string currentChangeCodeText = Enum.GetName(typeof(easyWebsitesSystemUserDAO_Handler.ChangeCode), easyWebsitesSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            exists = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return exists;
        }

        /// <summary>
        /// Writes only when the row differs from its stored copy in userDataTable; when the id is
        /// not stored at all, it hands the row to Create. It returns false when the stored row
        /// matches, since no write runs.
        /// </summary>
        private bool Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            bool exists = false;

            // The same numeric WEBSITEID rule applies here as in Create.
            int id = Convert.ToInt32(systemDataRow[FIELD_WEBSITEID].ToString());

            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();
            CommonFormatFunctions cff = new CommonFormatFunctions();
            CommonConvertFunctions ccf = new CommonConvertFunctions();

            exists = Exists(id);

            if (!exists)
            {
                // The CHANGE or DELETE code text travels on to Create with the row.
                exists = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The stored copy comes from the table read at the start of the save, not from the
                // store at this moment. A missing copy counts as changed.
                System.Data.DataRow userDataRow = Find(userDataTable, id);

                bool isChanged = false;

                if (userDataRow != null)
                {
                    isChanged = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    isChanged = true;
                }

                if (isChanged)
                {
                    // Eight values are placed as name 0, url 1, description 2, rating 3, image
                    // file name 4, embedded image 5, deleted flag 6 and id 7. Each index constant
                    // here is therefore used as the position one below its own field's, and the id
                    // goes last.
                    System.Data.OleDb.OleDbParameter[] arrayOfOleDbParameters = new System.Data.OleDb.OleDbParameter[8];
                    System.Data.OleDb.OleDbParameter oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEID_PARAMETERNAME, systemDataRow[FIELD_WEBSITEID]);

                    arrayOfOleDbParameters[WEBSITELASTUPDATED_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITENAME_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_WEBSITENAME].ToString()));

                    arrayOfOleDbParameters[WEBSITEID_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEURL_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_WEBSITEURL].ToString()));

                    arrayOfOleDbParameters[WEBSITENAME_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEDESCRIPTION_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_WEBSITEDESCRIPTION].ToString()));

                    arrayOfOleDbParameters[WEBSITEURL_INDEX] = oleDbParameter;


                    // A rating that isNumber rejects, such as an empty cell, is sent as 0; a value
                    // of 3 is sent as 3.
                    int rating = 0;

                    if (userDAOHandler.isNumber(systemDataRow[FIELD_WEBSITERATINGID].ToString()))
                    {
                        rating = Convert.ToInt32(systemDataRow[FIELD_WEBSITERATINGID].ToString());
                    }

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITERATINGID_PARAMETERNAME, rating);

                    oleDbParameter.OleDbType = OleDbType.Integer;

                    arrayOfOleDbParameters[WEBSITEDESCRIPTION_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEIMAGEFILENAME_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_WEBSITEIMAGEFILENAME].ToString()));

                    arrayOfOleDbParameters[WEBSITERATINGID_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEEMBEDDEDIMAGE_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_WEBSITEEMBEDDEDIMAGE].ToString()));

                    arrayOfOleDbParameters[WEBSITEIMAGEFILENAME_INDEX] = oleDbParameter;

                    // The deleted flag is read as text, turned into a bool by
                    // CommonConvertFunctions and then into an int by the handler before it is
                    // sent.
                    oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEISDELETED_PARAMETERNAME, userDAOHandler.ConvertBooleanToInt(ccf.ConvertStringToBoolean(systemDataRow[FIELD_WEBSITEISDELETED].ToString())));

                    arrayOfOleDbParameters[WEBSITEEMBEDDEDIMAGE_INDEX] = oleDbParameter;

                    // When the id is stored and the row differs, the result is that of
                    // WEBSITE_UPDATE.
                    exists = userDAOHandler.ExecuteSproc(SP_UPDATE, arrayOfOleDbParameters, userDAOHandler.UserConnectionString);
                }
            }

            userDAOHandler = null;
            cff = null;
            ccf = null;

            return exists;
        }

        /// <summary>
        /// Handles a Deleted row by first writing the deleted flag to the store, creating the
        /// stored row if needed, and then running WEBSITE_DELETE for the id. The result comes from
        /// WEBSITE_DELETE alone, because the value from Create is overwritten.
        /// </summary>
        private bool Delete(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            bool exists = false;

            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();

            // The DELETE code text reaches Create only when the id is not yet stored.
            string currentChangeCodeText = Enum.GetName(typeof(easyWebsitesSystemUserDAO_Handler.ChangeCode), easyWebsitesSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            // A deleted row gives its values only as they were before the delete.
            int id = Convert.ToInt32(systemDataRow[FIELD_WEBSITEID, System.Data.DataRowVersion.Original].ToString());

            // The row is brought back to be flagged, and created if it isn't stored, then deleted again.
            systemDataRow.RejectChanges();
            // After RejectChanges the row is current again with its original values, so its
            // columns can be written. The flag set here is what Create's follow-up Update stores
            // when the id is new.
            systemDataRow[FIELD_WEBSITEISDELETED] = true;

            // When the id is already stored, no flag write is sent here; only WEBSITE_DELETE runs
            // for it.
            exists = Exists(id);

            if (!exists)
            {
                exists = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            // Marking the row Deleted again restores the state Save(table) expects, so its
            // AcceptChanges afterwards removes the row from the table.
            systemDataRow.Delete();

            System.Data.OleDb.OleDbParameter[] arrayOfOleDbParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter oleDbParameter;

            oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEID_PARAMETERNAME, id);

            arrayOfOleDbParameters[WEBSITEID_INDEX] = oleDbParameter;

            // The delete is sent by id whether or not the flag write above succeeded.
            exists = userDAOHandler.ExecuteSproc(SP_DELETE, arrayOfOleDbParameters, userDAOHandler.UserConnectionString);

            return exists;
        }

        /// <summary>
        /// Queries the store for one id. It returns the matching rows, an empty array when none
        /// match, or null when the returned table lacks a WEBSITEID column. Exists treats both null
        /// and empty as absent.
        /// </summary>
        public System.Data.DataRow[] Find(int id)
        {
            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] arrayOfOleDbParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter oleDbParameter;

            oleDbParameter = new System.Data.OleDb.OleDbParameter(WEBSITEID_PARAMETERNAME, id);

            arrayOfOleDbParameters[WEBSITEID_INDEX] = oleDbParameter;

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT, arrayOfOleDbParameters, TABLE_NAME);

            System.Data.DataRow[] userDataRows = null;

            if (userDataTable.Columns.Contains(FIELD_WEBSITEID))
            {
                // The procedure already targets the id, and this filter keeps only the rows whose
                // WEBSITEID matches it.
                userDataRows = userDataTable.Select(FIELD_WEBSITEID + " = " + id);
            }

            userDAOHandler = null;
            userDataTable = null;

            return userDataRows;
        }

        /// <summary>
        /// Searches a table already loaded, with no store call, and returns the first row for the
        /// id, or null when none matches.
        /// </summary>
        public System.Data.DataRow Find(System.Data.DataTable userDataTable, int id)
        {
            System.Data.DataRow foundUserDataRow = null;

            System.Data.DataRow[] userDataRows = userDataTable.Select(FIELD_WEBSITEID + " = " + id);

            if (userDataRows != null)
            {
                if (userDataRows.Length > 0)
                {
                    foundUserDataRow = userDataRows[0];
                }
            }

            return foundUserDataRow;
        }
        
        /// <summary>
        /// Queries the store by category item, then keeps only the rows whose WEBSITECATEGORYITEMID
        /// equals the id. A null table, or one without that column, gives an empty array, never
        /// null.
        /// </summary>
        public System.Data.DataRow[] FindByCategoryItem(int categoryItemID)
        {
            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] arrayOfOleDbParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter oleDbParameter;

            oleDbParameter = new System.Data.OleDb.OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);

            arrayOfOleDbParameters[WEBSITEID_INDEX] = oleDbParameter;

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYCATEGORYITEM, arrayOfOleDbParameters, TABLE_NAME);

            System.Data.DataRow[] userDataRows = new System.Data.DataRow[0];

            if (userDataTable != null)
            {
                if (userDataTable.Columns.Contains(FIELD_WEBSITECATEGORYITEMID))
                {
                    // categoryItemID is an int, so the filter text is a plain number, for example
                    // WEBSITECATEGORYITEMID = 5.
                    userDataRows = userDataTable.Select(FIELD_WEBSITECATEGORYITEMID + " = " + categoryItemID);
                }
            }

            userDAOHandler = null;
            userDataTable = null;

            return userDataRows;
        }

        /// <summary>
        /// Each call runs WEBSITE_SELECT against the store, so Create and Update each cost one
        /// query before their write.
        /// </summary>
        public bool Exists(int id)
        {
            bool exists = false;

            System.Data.DataRow[] userDataRows = Find(id);

            // Any row returned for the id counts as existing, whatever its deleted flag.
            if (!(userDataRows == null || userDataRows.Length <= 0))
            {
                exists = true;
            }

            return exists;
        }

        /// <summary>
        /// Compares ten columns as text, last-updated and change code among them, so a row that
        /// differs only in those still counts as changed. It returns false when either row is null,
        /// and both rows must have every compared column or the indexer throws.
        /// </summary>
        public bool IsChanged(System.Data.DataRow userDataRow, System.Data.DataRow systemDataRow)
        {
            bool isChanged = false;

            if (!(userDataRow == null || systemDataRow == null))
            {
                if (
                    (userDataRow[FIELD_WEBSITEID].ToString() != systemDataRow[FIELD_WEBSITEID].ToString()) ||

                    (userDataRow[FIELD_WEBSITENAME].ToString() != systemDataRow[FIELD_WEBSITENAME].ToString()) ||

                    (userDataRow[FIELD_WEBSITEURL].ToString() != systemDataRow[FIELD_WEBSITEURL].ToString()) ||

                    (userDataRow[FIELD_WEBSITEDESCRIPTION].ToString() != systemDataRow[FIELD_WEBSITEDESCRIPTION].ToString()) ||

                    (userDataRow[FIELD_WEBSITERATINGID].ToString() != systemDataRow[FIELD_WEBSITERATINGID].ToString()) ||

                    (userDataRow[FIELD_WEBSITEIMAGEFILENAME].ToString() != systemDataRow[FIELD_WEBSITEIMAGEFILENAME].ToString()) ||

                    (userDataRow[FIELD_WEBSITEEMBEDDEDIMAGE].ToString() != systemDataRow[FIELD_WEBSITEEMBEDDEDIMAGE].ToString()) ||

                    (userDataRow[FIELD_WEBSITELASTUPDATED].ToString() != systemDataRow[FIELD_WEBSITELASTUPDATED].ToString()) ||

                    (userDataRow[FIELD_WEBSITEISDELETED].ToString() != systemDataRow[FIELD_WEBSITEISDELETED].ToString()) ||

                    (userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString())

                    )
                {
                    isChanged = true;
                }
            }

            return isChanged;
        }

        /// <summary>
        /// Passes the last id held in nextID, the MAXID procedure, the table and the key column to
        /// the handler, stores the handler's answer in nextID and returns it.
        /// </summary>
        public int GetNextID()
        {
            easyWebsitesSystemUserDAO_Handler userDAOHandler = new easyWebsitesSystemUserDAO_Handler();

            // The handler's answer replaces nextID, so a second call on the same instance passes
            // it the first answer.
            nextID = userDAOHandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_WEBSITEID);

            userDAOHandler = null;

            return nextID;
        }

        /// <summary>
        /// Seeds nextID with the given value and then runs GetNextID, so the handler receives
        /// nextid instead of the previous result.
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
