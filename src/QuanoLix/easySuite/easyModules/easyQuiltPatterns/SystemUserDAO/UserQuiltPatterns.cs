/*
 * Maps quilt pattern rows between an in-memory DataTable and a user database reached through
 * easyQuiltPatternsSystemUserDAO_Handler. Load methods run a named stored procedure, get its rows
 * back as a DataTable, and hand them with key and filter column names to the handler's
 * LoadUserData, returning whatever table it gives back. Save methods pick rows whose RowState is
 * not Unchanged and send them through SaveData, which routes Added rows to Create, Modified rows
 * to Update and Deleted rows to Delete. Create and Update each check Exists first and hand off to
 * the other when the database disagrees with the row state. Find, Exists and IsChanged support
 * that routing, and GetNextID keeps the last ID it received in a field between calls.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;


using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    /// <summary>
    /// Every method creates its own handler and helper objects and drops them before returning. The
    /// only state the methods here read or write across calls is nextID, so one instance can serve
    /// many loads and saves.
    /// </summary>
    public class UserQuiltPatterns
    {
        public DataTable currentDataTable;

        #region CONSTANTS

        /// <summary>
        /// TABLE_NAME is the table name handed to GetUserDataTable by every query in this class.
        /// </summary>
        public readonly String TABLE_NAME = "QUILTPATTERN";
        public readonly String PLURAL_TABLE_NAME = "QUILTPATTERNS";
        public readonly String QUILTPATTERN_TABLE_NAME = "QUILTPATTERN";

        /// <summary>
        /// These column names are used both to read DataRow values and to build DataTable.Select
        /// filters. They must match the columns of the tables the handler returns and of the
        /// caller's table, because the DataRow string indexers used below throw when a column is
        /// missing.
        /// </summary>
        public readonly String FIELD_QUILTPATTERNID = "QUILTPATTERNID";
        public readonly String FIELD_QUILTPATTERNNAME = "QUILTPATTERNNAME";
        public readonly String FIELD_QUILTPATTERNURL = "QUILTPATTERNURL";
        public readonly String FIELD_QUILTPATTERNDESCRIPTION = "QUILTPATTERNDESCRIPTION";
        public readonly String FIELD_QUILTPATTERNMANUFACTURERID = "QUILTPATTERNMANUFACTURERID";
        public readonly String FIELD_QUILTPATTERNRATINGID = "QUILTPATTERNRATINGID";
        public readonly String FIELD_QUILTPATTERNIMAGEFILENAME = "QUILTPATTERNIMAGEFILENAME";
        public readonly String FIELD_QUILTPATTERNEMBEDDEDIMAGE = "QUILTPATTERNEMBEDDEDIMAGE";
        public readonly String FIELD_QUILTPATTERNLASTUPDATED = "QUILTPATTERNLASTUPDATED";
        public readonly String FIELD_QUILTPATTERNISDELETED = "QUILTPATTERNISDELETED";
        /// <summary>
        /// This column holds the change code text written by Create and Update, such as ADD or
        /// DELETE. IsChanged compares it like any other column.
        /// </summary>
        public readonly String FIELD_CHANGECODE = "ChangeCode";

        //From joins
        public readonly String FIELD_MANUFACTURERID = "MANUFACTURERID";
        public readonly String FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";

        public readonly String FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        /// <summary>
        /// Only the single-argument Load passes this column to LoadUserData, alongside the ID and
        /// deleted-flag columns.
        /// </summary>
        public readonly String FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
        /// <summary>
        /// LoadByCategoryItem(table, id) gives this filter column to LoadUserData together with the
        /// category item ID.
        /// </summary>
        public readonly String FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
        public readonly String FIELD_MODULEITEMCATEGORYITEMMODULEITEMID = "MODULEITEMCATEGORYITEMMODULEITEMID";
        public readonly String FIELD_MODULEITEMCATEGORYITEMISDELETED = "MODULEITEMCATEGORYITEMISDELETED";

        public readonly String FIELD_KEYWORDID = "KEYWORDID";
        public readonly String FIELD_KEYWORDNAME = "KEYWORDNAME";

        public readonly String FIELD_MODULEITEMKEYWORDID = "MODULEITEMKEYWORDID";
        /// <summary>
        /// LoadByKeyword(table, keywordID) gives this filter column to LoadUserData together with
        /// the keyword ID.
        /// </summary>
        public readonly String FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";
        public readonly String FIELD_MODULEITEMKEYWORDMODULEITEMID = "MODULEITEMKEYWORDMODULEITEMID";


        /// <summary>
        /// These stored procedure names are passed to the handler. As the methods below build them,
        /// SP_SELECT takes the ID, SP_SELECT_BYNAME the formatted name, SP_SELECT_TOP a row count,
        /// SP_INSERT and SP_UPDATE ten values each, and SP_DELETE the ID alone.
        /// </summary>
        public readonly String SP_SELECT = "QUILTPATTERN_SELECT";
        public readonly String SP_SELECT_ALL = "QUILTPATTERN_SELECT_ALL";
        public readonly String SP_SELECT_ALL_DOMESTIC = "QUILTPATTERN_SELECT_ALL_DOMESTIC";
        public readonly String SP_SELECT_BYNAME = "QUILTPATTERN_SELECT_BYNAME";
        public readonly String SP_SELECT_BYMANUFACTURER = "QUILTPATTERN_SELECT_BYMANUFACTURER";
        public readonly String SP_SELECT_BYCATEGORYITEM = "QUILTPATTERN_SELECT_BYCATEGORYITEM";
        public readonly String SP_SELECT_BYCATEGORYITEMANDISDELETED = "QUILTPATTERN_SELECT_BYCATEGORYITEMANDISDELETED";
        public readonly String SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS = "QUILTPATTERN_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS";
        public readonly String SP_SELECT_BYKEYWORD = "QUILTPATTERN_SELECT_BYKEYWORD";
        public readonly String SP_SELECT_BYKEYWORDANDISDELETED = "QUILTPATTERN_SELECT_BYKEYWORDANDISDELETED";
        public readonly String SP_SELECT_TOP = "QUILTPATTERN_SELECT_TOP";
        public readonly String SP_SELECT_MAXID = "QUILTPATTERN_SELECT_MAXID";
        public readonly String SP_INSERT = "QUILTPATTERN_INSERT";
        public readonly String SP_UPDATE = "QUILTPATTERN_UPDATE";
        public readonly String SP_DELETE = "QUILTPATTERN_DELETE";

        //Stored Procedure Parameter Names
        public readonly Int32 QUILTPATTERNID_INDEX = 0;
        /// <summary>
        /// These integers serve only as positions in the OleDbParameter arrays built below. The
        /// one- and two-parameter queries reuse slots 0 and 1 for unrelated parameters, and Create
        /// and Update store values at slots whose constant names differ from the value placed
        /// there, so the slot order is what defines each procedure's parameter list.
        /// </summary>
        public readonly Int32 QUILTPATTERNNAME_INDEX = 1;
        public readonly Int32 QUILTPATTERNURL_INDEX = 2;
        public readonly Int32 QUILTPATTERNDESCRIPTION_INDEX = 3;
        public readonly Int32 QUILTPATTERNMANUFACTURERID_INDEX = 4;
        public readonly Int32 QUILTPATTERNRATINGID_INDEX = 5;
        public readonly Int32 QUILTPATTERNIMAGEFILENAME_INDEX = 6;
        public readonly Int32 QUILTPATTERNEMBEDDEDIMAGE_INDEX = 7;
        public readonly Int32 QUILTPATTERNLASTUPDATED_INDEX = 8;
        public readonly Int32 QUILTPATTERNISDELETED_INDEX = 9;
        public readonly Int32 QUILTPATTERNCHANGECODE_INDEX = 10;

        /// <summary>
        /// Each OleDbParameter is given one of these names. The insert and update layouts below
        /// differ in the slot each parameter is stored at, not in the names.
        /// </summary>
        public readonly String QUILTPATTERNID_PARAMETERNAME = "@QuiltPatternID";
        public readonly String QUILTPATTERNNAME_PARAMETERNAME = "@QuiltPatternName";
        public readonly String QUILTPATTERNURL_PARAMETERNAME = "@QuiltPatternUrl";
        public readonly String QUILTPATTERNDESCRIPTION_PARAMETERNAME = "@QuiltPatternDescription";
        public readonly String QUILTPATTERNMANUFACTURERID_PARAMETERNAME = "@QuiltPatternManufacturerID";
        public readonly String QUILTPATTERNRATINGID_PARAMETERNAME = "@QuiltPatternRatingID";
        public readonly String QUILTPATTERNIMAGEFILENAME_PARAMETERNAME = "@QuiltPatternImageFileName";
        public readonly String QUILTPATTERNEMBEDDEDIMAGE_PARAMETERNAME = "@QuiltPatternEmbeddedImage";
        public readonly String QUILTPATTERNLASTUPDATED_PARAMETERNAME = "@QuiltPatternLastUpdated";
        public readonly String QUILTPATTERNISDELETED_PARAMETERNAME = "@QuiltPatternIsDeleted";
        public readonly String QUILTPATTERNCHANGECODE_PARAMETERNAME = "@QuiltPatternChangeCode";

        public readonly String MODULEQUILTPATTERNMODULEID_PARAMETERNAME = "@ModuleQuiltPatternModuleID";
        /// <summary>
        /// These are the filter parameters for LoadTop, LoadByCategoryItem and LoadByKeyword; each
        /// goes in slot 0 of its array.
        /// </summary>
        public readonly String NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        public readonly String CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly String KEYWORDID_PARAMETERNAME = "@KeywordID";


        #endregion

        /// <summary>
        /// Holds the last value returned by the handler's GetNextID, starting at 0. It is passed
        /// back in on the next call, so successive calls on one instance build on each other.
        /// </summary>
        private int nextID = 0;

        public UserQuiltPatterns()
        {
        }

        #region LOAD

        /// <summary>
        /// Loads all stored patterns into the caller's table, but only when that table already has
        /// the ID column. Otherwise the table is returned as it came in, even though the query has
        /// still run.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            //*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            // SP_SELECT_ALL runs without parameters, so every row the procedure returns is fetched
            // even when the guard below skips the merge.
            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            //*Load the entire existing datatable into the system datatable*/
            if (systemDataTable.Columns.Contains(FIELD_QUILTPATTERNID))
            {
                // The table LoadUserData returns replaces the argument, so callers should keep the
                // returned table rather than rely on the one they passed.
                systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                    , FIELD_QUILTPATTERNID, FIELD_MODULEITEMCATEGORYITEMID, FIELD_QUILTPATTERNISDELETED);
            }

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Follows the same flow as the single-argument Load but runs SP_SELECT_ALL_DOMESTIC and
        /// leaves the category item column out of the LoadUserData call. The target table is
        /// returned untouched when it lacks the ID column.
        /// </summary>
        public DataTable Load_Domestic(DataTable systemDataTable)
        {
            //*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_ALL_DOMESTIC, null, TABLE_NAME);

            //*Load the entire existing datatable into the system datatable*/
            if (systemDataTable.Columns.Contains(FIELD_QUILTPATTERNID))
            {
                systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                    , FIELD_QUILTPATTERNID, FIELD_QUILTPATTERNISDELETED);
            }

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Loads the single row with this ID: the ID is the only parameter to SP_SELECT, and the
        /// same ID is passed to LoadUserData. Unlike the parameterless Load, this overload does not
        /// check that the target has the ID column.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            //*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(QUILTPATTERNID_PARAMETERNAME, id);
            // The array has one slot, so the parameter goes in slot 0 through QUILTPATTERNID_INDEX
            // whatever its name; the other single-parameter loads below do the same.
            parameters[QUILTPATTERNID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_QUILTPATTERNID, FIELD_QUILTPATTERNISDELETED, id);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// The query receives the name after FormatStringForSave, while LoadUserData receives the
        /// raw name with the name column as its filter. Whenever the formatter alters the name, the
        /// database lookup and the merge filter therefore see it in different forms.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, string name)
        {
            //*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions commonFunction = new CommonFormatFunctions();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(QUILTPATTERNNAME_PARAMETERNAME, commonFunction.FormatStringForSave(name));
            parameters[QUILTPATTERNID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);


            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_QUILTPATTERNID, FIELD_QUILTPATTERNISDELETED, FIELD_QUILTPATTERNNAME, name);

            systemUserDAO = null;
            userDataTable = null;
            commonFunction = null;
            return systemDataTable;
        }

        /// <summary>
        /// Sends numberOfRows as the only parameter to SP_SELECT_TOP. The result goes to
        /// LoadUserData with only the ID and deleted-flag columns, so no filter value accompanies
        /// it.
        /// </summary>
        public DataTable LoadTop(DataTable systemDataTable, int numberOfRows)
        {
            //*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            parameters[QUILTPATTERNID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_TOP, parameters, TABLE_NAME);


            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_QUILTPATTERNID, FIELD_QUILTPATTERNISDELETED);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Filters by manufacturer twice: the manufacturer ID goes to SP_SELECT_BYMANUFACTURER, and
        /// the same ID with the pattern's manufacturer column goes to LoadUserData.
        /// </summary>
        public DataTable LoadByManufacturer(DataTable systemDataTable, int manufacturerID)
        {
            //*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(QUILTPATTERNMANUFACTURERID_PARAMETERNAME, manufacturerID);
            parameters[QUILTPATTERNID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYMANUFACTURER, parameters, TABLE_NAME);


            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_QUILTPATTERNID, FIELD_QUILTPATTERNISDELETED, FIELD_QUILTPATTERNMANUFACTURERID, manufacturerID);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// The category item ID goes to SP_SELECT_BYCATEGORYITEM and, with the joined category item
        /// column name, to LoadUserData.
        /// </summary>
        public DataTable LoadByCategoryItem(DataTable systemDataTable, int categoryItemID)
        {
            //*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            parameters[QUILTPATTERNID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYCATEGORYITEM, parameters, TABLE_NAME);


            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_QUILTPATTERNID, FIELD_QUILTPATTERNISDELETED, FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, categoryItemID);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Loads patterns for a category item, restricted by deleted state. Here LoadUserData
        /// receives the Boolean isDeleted rather than the category item ID.
        /// </summary>
        public DataTable LoadByCategoryItem(DataTable systemDataTable, int categoryItemID, Boolean isDeleted)
        {
            //*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            // The flag goes to the procedure as an integer: true becomes -1 and false stays 0.
            int intDeleted = 0;
            if (isDeleted)
            {
                intDeleted = -1;
            }

            // The array has two slots: the category item ID at slot 0 and the deleted flag at slot
            // 1. The ID and name index constants are used only as positions here.
            OleDbParameter[] parameters = new OleDbParameter[2];
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            parameters[QUILTPATTERNID_INDEX] = parameter;
            parameter = new OleDbParameter(QUILTPATTERNISDELETED_PARAMETERNAME, intDeleted);
            parameters[QUILTPATTERNNAME_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED, parameters, TABLE_NAME);


            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_QUILTPATTERNID, FIELD_QUILTPATTERNISDELETED, isDeleted);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Uses the same parameters and merge as the Boolean LoadByCategoryItem overload; only the
        /// procedure differs, SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS.
        /// </summary>
        public DataTable LoadByCategoryItemWithoutPics(DataTable systemDataTable, int categoryItemID, Boolean isDeleted)
        {
            //*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            int intDeleted = 0;
            if (isDeleted)
            {
                intDeleted = -1;
            }

            OleDbParameter[] parameters = new OleDbParameter[2];
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            parameters[QUILTPATTERNID_INDEX] = parameter;
            parameter = new OleDbParameter(QUILTPATTERNISDELETED_PARAMETERNAME, intDeleted);
            parameters[QUILTPATTERNNAME_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS, parameters, TABLE_NAME);


            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_QUILTPATTERNID, FIELD_QUILTPATTERNISDELETED, isDeleted);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// The keyword ID goes to SP_SELECT_BYKEYWORD and, with the joined keyword column name, to
        /// LoadUserData.
        /// </summary>
        public DataTable LoadByKeyword(DataTable systemDataTable, int keywordID)
        {
            //*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
            parameters[QUILTPATTERNID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYKEYWORD, parameters, TABLE_NAME);


            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_QUILTPATTERNID, FIELD_QUILTPATTERNISDELETED, FIELD_MODULEITEMKEYWORDKEYWORDID, keywordID);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// This is the keyword counterpart of the Boolean LoadByCategoryItem overload. The keyword
        /// ID sits in slot 0, the deleted flag as -1 or 0 in slot 1, and isDeleted is handed to
        /// LoadUserData.
        /// </summary>
        public DataTable LoadByKeyword(DataTable systemDataTable, int keywordID, Boolean isDeleted)
        {
            //*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            int intDeleted = 0;
            if (isDeleted)
            {
                intDeleted = -1;
            }
            OleDbParameter[] parameters = new OleDbParameter[2];
            OleDbParameter parameter = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
            parameters[QUILTPATTERNID_INDEX] = parameter;
            parameter = new OleDbParameter(QUILTPATTERNISDELETED_PARAMETERNAME, intDeleted);
            parameters[QUILTPATTERNNAME_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYKEYWORDANDISDELETED
                , parameters, TABLE_NAME);

            //*Load the existing data row into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable
                , FIELD_QUILTPATTERNID, FIELD_QUILTPATTERNISDELETED, isDeleted);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Runs the same SP_SELECT_ALL query as the parameterless Load, but merges without the
        /// ID-column guard and without the category item column.
        /// </summary>
        public DataTable LoadForKeyword(DataTable systemDataTable)
        {
            //*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            //*Load the entire existing datatable into the system datatable*/
            systemDataTable = systemUserDAO.LoadUserData(systemDataTable, userDataTable, FIELD_QUILTPATTERNID
                , FIELD_QUILTPATTERNISDELETED);

            systemUserDAO = null;
            userDataTable = null;
            return systemDataTable;
        }

        #endregion

        #region SAVE

        /// <summary>
        /// Saves every changed row of the table against a snapshot of all stored rows. It returns
        /// false for a null table and true when no row was changed. Otherwise it returns the result
        /// for the last changed row handled, because each SaveData result overwrites the previous
        /// one.
        /// </summary>
        public Boolean Save(DataTable systemDataTable)
        {
            Boolean isSuccessful = false;
            Boolean isChanged = false;
            /*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            // The full snapshot lets Update compare each row with its stored version without
            // another query per row.
            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);


            /*Save the new data in the system datatable*/
            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    // Unchanged rows are skipped, so only rows in the Added, Modified or Deleted
                    // state reach SaveData.
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        isChanged = true;
                        isSuccessful = SaveData(userDataTable, systemDataRow);
                    }
                }
                // AcceptChanges runs whatever the save results were. Every row becomes Unchanged
                // and Deleted rows leave the table, so a row whose save failed is skipped by any
                // later Save.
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
        /// Saves only the first row whose ID equals id, and only if that row is not Unchanged. It
        /// returns false when the table lacks the ID column, no row matches, or the row is
        /// unchanged. The comparison snapshot holds just the stored row for that ID, and
        /// AcceptChanges is not called.
        /// </summary>
        public Boolean Save(DataTable systemDataTable, int id)
        {
            Boolean isSuccessful = false;
            //*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(QUILTPATTERNID_PARAMETERNAME, id);
            parameters[QUILTPATTERNID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);


            /*Save the new data in the system datatable*/
            if (systemDataTable.Columns.Contains(FIELD_QUILTPATTERNID))
            {
                // The filter is built from the integer, for example QUILTPATTERNID = 42.
                DataRow[] systemDataRows = systemDataTable.Select(FIELD_QUILTPATTERNID + " = " + id);
                if (systemDataRows != null)
                {
                    if (systemDataRows.Length > 0)
                    {
                        // Select without a row-state argument returns current rows only. A row in
                        // the Deleted state is never found here, so this overload saves only added
                        // and modified rows.
                        if (systemDataRows[0].RowState != DataRowState.Unchanged)
                        {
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
        /// This is the name-based counterpart of Save(table, id). The snapshot comes from
        /// SP_SELECT_BYNAME with the formatted name, and the first current row whose name column
        /// equals name is saved when it is not Unchanged.
        /// </summary>
        public Boolean Save(DataTable systemDataTable, String name)
        {
            Boolean isSuccessful = false;
            //*Load the existing Data Table*/
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions commonFunction = new CommonFormatFunctions();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(QUILTPATTERNNAME_PARAMETERNAME
                , commonFunction.FormatStringForSave(name));
            parameters[QUILTPATTERNID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);


            /*Save the new data in the system datatable*/
            if (systemDataTable.Columns.Contains(FIELD_QUILTPATTERNNAME))
            {
                // Single quotes are doubled for the filter expression, so Star's Path becomes the
                // literal 'Star''s Path'. A null name produces the filter QUILTPATTERNNAME = ''.
                String filterName = (name == null) ? null : name.Replace("'", "''");
                DataRow[] systemDataRows = systemDataTable.Select(FIELD_QUILTPATTERNNAME + " = '" + filterName + "'");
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
        /// Dispatches on RowState; any other state leaves the result false.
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

        /// <summary>
        /// Takes the change code text from the ChangeCode member ADD, upper-cased, and defers to
        /// the three-argument Create. That method uses the text only when the row turns out to
        /// exist already and goes to Update.
        /// </summary>
        private Boolean Create(DataTable userDataTable, DataRow systemDataRow)
        {
            Boolean isSuccessful = false;
            String currentChangeCodeText = easyQuiltPatternsSystemUserDAO_Handler.ChangeCode
                .GetName(typeof(easyQuiltPatternsSystemUserDAO_Handler.ChangeCode)
                , easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            isSuccessful = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return isSuccessful;
        }

        private Boolean Create(DataTable userDataTable, DataRow systemDataRow, String currentChangeCodeText)
        {
            Boolean isSuccessful = false;
            // The ID is read through its string form, so a DBNull or non-numeric ID makes
            // Convert.ToInt32 throw before anything is saved.
            int currentID = Convert.ToInt32(systemDataRow[FIELD_QUILTPATTERNID].ToString());

            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions commonStringFunction = new CommonFormatFunctions();
            CommonConvertFunctions commonConvertFunction = new CommonConvertFunctions();

            // Exists runs its own SP_SELECT query, so this check reflects the database at this
            // moment rather than userDataTable.
            Boolean exists = Exists(currentID);
            if (exists)
            {
                //If the row does exist then update instead
                isSuccessful = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // On insert, the change code comes from the row's own deleted flag: ADD when the
                // flag converts to 0, DELETE otherwise. This replaces any text passed in and is
                // written into the row before the parameters are built.
                if (systemUserDAO.ConvertBooleanToInt(commonConvertFunction.ConvertStringToBoolean(systemDataRow[FIELD_QUILTPATTERNISDELETED].ToString())) == 0)
                {
                    systemDataRow[FIELD_CHANGECODE] = "ADD";
                }
                else
                {
                    systemDataRow[FIELD_CHANGECODE] = "DELETE";
                }
                //If the row does not exist then create it
                OleDbParameter[] parameters = new OleDbParameter[10];
                // The insert layout has ten slots: ID, name, URL, description, manufacturer ID,
                // rating ID, image file name, embedded image, deleted flag and change code. Name,
                // URL and description are trimmed after formatting, the two image values are
                // formatted but not trimmed, and the manufacturer and rating values go through
                // unconverted.
                OleDbParameter parameter = new OleDbParameter(QUILTPATTERNID_PARAMETERNAME, systemDataRow[FIELD_QUILTPATTERNID]);
                parameters[QUILTPATTERNID_INDEX] = parameter;
                parameter = new OleDbParameter(QUILTPATTERNNAME_PARAMETERNAME
                    , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_QUILTPATTERNNAME].ToString()).Trim());
                parameters[QUILTPATTERNNAME_INDEX] = parameter;
                parameter = new OleDbParameter(QUILTPATTERNURL_PARAMETERNAME
                    , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_QUILTPATTERNURL].ToString()).Trim());
                parameters[QUILTPATTERNURL_INDEX] = parameter;
                parameter = new OleDbParameter(QUILTPATTERNDESCRIPTION_PARAMETERNAME
                    , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_QUILTPATTERNDESCRIPTION].ToString()).Trim());
                parameters[QUILTPATTERNDESCRIPTION_INDEX] = parameter;
                parameter = new OleDbParameter(QUILTPATTERNMANUFACTURERID_PARAMETERNAME
                    , systemDataRow[FIELD_QUILTPATTERNMANUFACTURERID]);
                parameters[QUILTPATTERNMANUFACTURERID_INDEX] = parameter;
                parameter = new OleDbParameter(QUILTPATTERNRATINGID_PARAMETERNAME
                    , systemDataRow[FIELD_QUILTPATTERNRATINGID]);
                parameters[QUILTPATTERNRATINGID_INDEX] = parameter;
                parameter = new OleDbParameter(QUILTPATTERNIMAGEFILENAME_PARAMETERNAME
                    , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_QUILTPATTERNIMAGEFILENAME].ToString()));
                parameters[QUILTPATTERNIMAGEFILENAME_INDEX] = parameter;
                parameter = new OleDbParameter(QUILTPATTERNEMBEDDEDIMAGE_PARAMETERNAME
                    , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_QUILTPATTERNEMBEDDEDIMAGE].ToString()));
                parameters[QUILTPATTERNEMBEDDEDIMAGE_INDEX] = parameter;
                parameter = new OleDbParameter(QUILTPATTERNISDELETED_PARAMETERNAME
                    , systemUserDAO.ConvertBooleanToInt(commonConvertFunction
                        .ConvertStringToBoolean(systemDataRow[FIELD_QUILTPATTERNISDELETED].ToString())));
                // The deleted flag sits in slot 8 and the change code in slot 9, the positions
                // named by the LASTUPDATED and ISDELETED indexes; no last-updated value is sent.
                parameters[QUILTPATTERNLASTUPDATED_INDEX] = parameter;
                parameter = new OleDbParameter(QUILTPATTERNCHANGECODE_PARAMETERNAME, systemDataRow[FIELD_CHANGECODE].ToString());
                parameters[QUILTPATTERNISDELETED_INDEX] = parameter;

                isSuccessful = systemUserDAO.ExecuteSproc(SP_INSERT, parameters, systemUserDAO.UserConnectionString);
                if (isSuccessful)
                {
                    // After a successful insert, the value held by the ID parameter is written
                    // back to the row's ID column.
                    systemDataRow[FIELD_QUILTPATTERNID] = parameters[QUILTPATTERNID_INDEX].Value;
                }
            }

            systemUserDAO = null;
            commonStringFunction = null;
            commonConvertFunction = null;
            return isSuccessful;
        }

        /// <summary>
        /// Uses the ChangeCode member CHANGE, upper-cased, as the code for an update. If the row is
        /// missing from the database, the three-argument Update hands off to Create, whose insert
        /// path sets its own code.
        /// </summary>
        private Boolean Update(DataTable userDataTable, DataRow systemDataRow)
        {
            Boolean isSuccessful = false;
            String currentChangeCodeText = easyQuiltPatternsSystemUserDAO_Handler.ChangeCode
                .GetName(typeof(easyQuiltPatternsSystemUserDAO_Handler.ChangeCode)
                , easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            isSuccessful = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return isSuccessful;
        }

        private Boolean Update(DataTable userDataTable, DataRow systemDataRow, String currentChangeCodeText)
        {
            Boolean isSuccessful = false;
            // Reads the ID the same string-based way as Create, with the same failure on a
            // non-numeric ID.
            int currentID = Convert.ToInt32(systemDataRow[FIELD_QUILTPATTERNID].ToString());

            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions commonStringFunction = new CommonFormatFunctions();
            CommonConvertFunctions commonConvertFunction = new CommonConvertFunctions();

            // Create and Update call each other only across a differing Exists result. Each
            // hand-off makes one further Exists query before the insert or update runs.
            Boolean exists = Exists(currentID);
            if (!exists)
            {
                //If the row does not exist then add it
                isSuccessful = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The change code DELETE has a shipped pattern read as deleted whatever its stored
                // flag, so a row brought back (Edit > Undo of a delete saved) is stored as changed.
                if ((systemDataRow[FIELD_CHANGECODE].ToString() == "DELETE")
                    && !commonConvertFunction.ConvertStringToBoolean(systemDataRow[FIELD_QUILTPATTERNISDELETED].ToString()))
                {
                    systemDataRow[FIELD_CHANGECODE] = currentChangeCodeText;
                }

                //If the row does exist then update it
                DataRow userDataRow = Find(userDataTable, currentID);
                // userDataTable is whatever snapshot the calling Save fetched. From Save(table,
                // name) it holds the rows for that name, so a row looked up by ID may be absent
                // and is then treated as different.
                Boolean isDifferent = false;
                if (userDataRow != null)
                {
                    // IsChanged compares eleven columns as strings, including last-updated and the
                    // change code. A row matching the stored one in all of them counts as
                    // unchanged.
                    isDifferent = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    isDifferent = true;
                }
                // When the row matches the stored one, no procedure runs and the method returns
                // false.
                if (isDifferent)
                {
                    OleDbParameter[] parameters = new OleDbParameter[10];
                    // In the update layout the ID is placed in slot 9 and every other value moves
                    // one slot down. The order sent is name, URL, description, manufacturer ID,
                    // rating ID, image file name, embedded image, deleted flag, change code, ID.
                    OleDbParameter parameter = new OleDbParameter(QUILTPATTERNID_PARAMETERNAME, systemDataRow[FIELD_QUILTPATTERNID]);
                    parameters[QUILTPATTERNISDELETED_INDEX] = parameter;
                    parameter = new OleDbParameter(QUILTPATTERNNAME_PARAMETERNAME
                        , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_QUILTPATTERNNAME].ToString()).Trim());
                    parameters[QUILTPATTERNID_INDEX] = parameter;
                    parameter = new OleDbParameter(QUILTPATTERNURL_PARAMETERNAME
                        , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_QUILTPATTERNURL].ToString()).Trim());
                    parameters[QUILTPATTERNNAME_INDEX] = parameter;
                    parameter = new OleDbParameter(QUILTPATTERNDESCRIPTION_PARAMETERNAME
                        , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_QUILTPATTERNDESCRIPTION].ToString()).Trim());
                    parameters[QUILTPATTERNURL_INDEX] = parameter;
                    // Unlike Create, the manufacturer and rating IDs are converted here. They fall
                    // back to 0 whenever the handler's isNumber rejects their text, and are typed
                    // as OleDbType.Integer.
                    int manufacturerID = 0;
                    if (systemUserDAO.isNumber(systemDataRow[FIELD_QUILTPATTERNMANUFACTURERID].ToString()))
                    {
                        manufacturerID = Convert.ToInt32(systemDataRow[FIELD_QUILTPATTERNMANUFACTURERID].ToString());
                    }
                    parameter = new OleDbParameter(QUILTPATTERNMANUFACTURERID_PARAMETERNAME, manufacturerID);
                    parameter.OleDbType = OleDbType.Integer;
                    parameters[QUILTPATTERNDESCRIPTION_INDEX] = parameter;
                    int ratingID = 0;
                    if (systemUserDAO.isNumber(systemDataRow[FIELD_QUILTPATTERNRATINGID].ToString()))
                    {
                        ratingID = Convert.ToInt32(systemDataRow[FIELD_QUILTPATTERNRATINGID].ToString());
                    }
                    parameter = new OleDbParameter(QUILTPATTERNRATINGID_PARAMETERNAME
                        , ratingID);
                    parameter.OleDbType = OleDbType.Integer;
                    parameters[QUILTPATTERNMANUFACTURERID_INDEX] = parameter;
                    parameter = new OleDbParameter(QUILTPATTERNIMAGEFILENAME_PARAMETERNAME
                        , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_QUILTPATTERNIMAGEFILENAME].ToString()));
                    parameters[QUILTPATTERNRATINGID_INDEX] = parameter;
                    parameter = new OleDbParameter(QUILTPATTERNEMBEDDEDIMAGE_PARAMETERNAME
                        , commonStringFunction.FormatStringForSave(systemDataRow[FIELD_QUILTPATTERNEMBEDDEDIMAGE].ToString()));
                    parameters[QUILTPATTERNIMAGEFILENAME_INDEX] = parameter;
                    parameter = new OleDbParameter(QUILTPATTERNISDELETED_PARAMETERNAME
                        , systemUserDAO.ConvertBooleanToInt(
                        commonConvertFunction.ConvertStringToBoolean(systemDataRow[FIELD_QUILTPATTERNISDELETED].ToString())));
                    parameters[QUILTPATTERNEMBEDDEDIMAGE_INDEX] = parameter;
                    parameter = new OleDbParameter(QUILTPATTERNCHANGECODE_PARAMETERNAME, systemDataRow[FIELD_CHANGECODE].ToString());
                    parameters[QUILTPATTERNLASTUPDATED_INDEX] = parameter;

                    isSuccessful = systemUserDAO.ExecuteSproc(SP_UPDATE, parameters, systemUserDAO.UserConnectionString);
                }
            }

            systemUserDAO = null;
            commonStringFunction = null;
            commonConvertFunction = null;
            return isSuccessful;
        }

        /// <summary>
        /// SaveData calls this only for rows in the Deleted state, which take the second branch.
        /// The first branch marks the row deleted, inserts it through Create with the DELETE code
        /// when it is not stored yet, and then runs SP_DELETE by ID, whose result replaces the
        /// insert's.
        /// </summary>
        private Boolean Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            Boolean isSuccessful = false;
            if (systemDataRow.RowState != DataRowState.Deleted)
            {
                easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
                String currentChangeCodeText = easyQuiltPatternsSystemUserDAO_Handler.ChangeCode
                    .GetName(typeof(easyQuiltPatternsSystemUserDAO_Handler.ChangeCode)
                    , easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
                int currentID = Convert.ToInt32(systemDataRow[FIELD_QUILTPATTERNID].ToString());

                // The flag is set before Create, so the insert path reads a set flag when it
                // chooses the change code and the stored flag value.
                systemDataRow[FIELD_QUILTPATTERNISDELETED] = true;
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
                OleDbParameter parameter = new OleDbParameter(QUILTPATTERNID_PARAMETERNAME, systemDataRow[FIELD_QUILTPATTERNID]);
                parameters[QUILTPATTERNID_INDEX] = parameter;

                // This runs whether or not the insert happened, and its result is the one
                // returned.
                isSuccessful = systemUserDAO.ExecuteSproc(SP_DELETE, parameters, systemUserDAO.UserConnectionString);
            }
            else
            {
                // A row in the Deleted state still exposes its original values, so its ID is read
                // from that version and the delete procedure runs by ID.
                easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();
                OleDbParameter[] parameters = new OleDbParameter[1];
                OleDbParameter parameter = new OleDbParameter(QUILTPATTERNID_PARAMETERNAME
                    , systemDataRow[FIELD_QUILTPATTERNID, DataRowVersion.Original]);
                parameters[QUILTPATTERNID_INDEX] = parameter;

                // The result comes straight from SP_DELETE; rows already in the Deleted state get
                // no existence check or insert.
                isSuccessful = systemUserDAO.ExecuteSproc(SP_DELETE, parameters, systemUserDAO.UserConnectionString);
                systemUserDAO = null;
            }

            return isSuccessful;
        }
        #endregion

        #region FIND

        /// <summary>
        /// Queries SP_SELECT for one ID and then filters the result by the same ID. It returns null
        /// when the result has no ID column, and otherwise an array that may be empty.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(QUILTPATTERNID_PARAMETERNAME, id);
            parameters[QUILTPATTERNID_INDEX] = parameter;

            DataTable userDataTable = systemUserDAO.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            DataRow[] userDataRows = null;
            /*Load the existing data row into the system datatable*/
            if (userDataTable.Columns.Contains(FIELD_QUILTPATTERNID))
            {
                userDataRows = userDataTable.Select(FIELD_QUILTPATTERNID + " = " + id);
            }

            systemUserDAO = null;
            userDataTable = null;
            return userDataRows;
        }

        /// <summary>
        /// Searches an already fetched table without running a query, returning the first row with
        /// the ID or null.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow userDataRow = null;

            DataRow[] userDataRows = userDataTable.Select(FIELD_QUILTPATTERNID + " = " + id);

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
        /// Returns true only when Find yields at least one row. Each call costs one SP_SELECT round
        /// trip, and Create, Update and Delete call it once per row they handle.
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
        /// Returns false when either row is null, and true as soon as any of the eleven compared
        /// columns differs in its ToString form. Both rows must have all these columns, as the
        /// string indexer throws otherwise.
        /// </summary>
        public Boolean IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            Boolean dataIsChanged = false;

            if (userDataRow != null && systemDataRow != null)
            {
                /*It compares every column to see if they have 
                 * changed or not.*/
                if (!(userDataRow[FIELD_QUILTPATTERNID].ToString() == systemDataRow[FIELD_QUILTPATTERNID].ToString() &&
                    userDataRow[FIELD_QUILTPATTERNNAME].ToString() == systemDataRow[FIELD_QUILTPATTERNNAME].ToString() &&
                    userDataRow[FIELD_QUILTPATTERNURL].ToString() == systemDataRow[FIELD_QUILTPATTERNURL].ToString() &&
                    userDataRow[FIELD_QUILTPATTERNDESCRIPTION].ToString() == systemDataRow[FIELD_QUILTPATTERNDESCRIPTION].ToString() &&
                    userDataRow[FIELD_QUILTPATTERNMANUFACTURERID].ToString() == systemDataRow[FIELD_QUILTPATTERNMANUFACTURERID].ToString() &&
                    userDataRow[FIELD_QUILTPATTERNRATINGID].ToString() == systemDataRow[FIELD_QUILTPATTERNRATINGID].ToString() &&
                    userDataRow[FIELD_QUILTPATTERNIMAGEFILENAME].ToString() == systemDataRow[FIELD_QUILTPATTERNIMAGEFILENAME].ToString() &&
                    userDataRow[FIELD_QUILTPATTERNEMBEDDEDIMAGE].ToString() == systemDataRow[FIELD_QUILTPATTERNEMBEDDEDIMAGE].ToString() &&
                    userDataRow[FIELD_QUILTPATTERNLASTUPDATED].ToString() == systemDataRow[FIELD_QUILTPATTERNLASTUPDATED].ToString() &&
                    userDataRow[FIELD_QUILTPATTERNISDELETED].ToString() == systemDataRow[FIELD_QUILTPATTERNISDELETED].ToString() &&
                    userDataRow[FIELD_CHANGECODE].ToString() == systemDataRow[FIELD_CHANGECODE].ToString()))
                {
                    // Because values are compared through ToString, DBNull and an empty string
                    // count as equal, and a Boolean true matches the text True.
                    dataIsChanged = true;
                }

            }

            return dataIsChanged;
        }
        #endregion

        #region NEXTID

        /// <summary>
        /// Hands the handler the last ID this instance received, together with SP_SELECT_MAXID, the
        /// table name and the ID column, and stores the result for the next call.
        /// </summary>
        public int GetNextID()
        {
            easyQuiltPatternsSystemUserDAO_Handler systemUserDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            nextID = systemUserDAO.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_QUILTPATTERNID);

            systemUserDAO = null;
            return nextID;
        }

        /// <summary>
        /// Seeds the stored ID with nextid before asking the handler, so the supplied value
        /// replaces whatever earlier calls left.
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
