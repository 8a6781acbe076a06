/*
 * Keeps sewing patterns in the public currentDataTable and loads, finds, adds, changes,
 * soft-deletes and saves them. Each Load variant runs a stored procedure through the handler and
 * passes the result through the matching UserSewingPatterns method. It then stores that result,
 * renamed and with changes accepted, as the current table. Find, Add, Change and Remove edit that
 * table in memory, loading one first when it is null or has neither columns nor rows. Edits go out
 * only when Save hands the whole table to UserSewingPatterns.Save, and overloads taking a
 * DataTable first make it current and then delegate.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// State is shared through currentDataTable: each Load that gets a result replaces it, and the
    /// DataTable overloads overwrite it. Find, Add, Change, Remove, SetForeignKeys and
    /// GetCurrentHighestID all read it, so calls made on one instance affect each other.
    /// </summary>
    public class SewingPatterns
    {
        // variables
        public DataTable currentDataTable;

        // table names
        public readonly string TABLE_NAME = "SEWINGPATTERN";
        /// <summary>
        /// TABLE_NAME is passed to the handler and assigned as TableName to every table a Load
        /// stores, so reloaded tables all carry the same name.
        /// </summary>
        public readonly string PLURAL_TABLE_NAME = "SEWINGPATTERNS";
        public readonly string SEWINGPATTERN_TABLE_NAME = "SEWINGPATTERN";
        public readonly string FIELD_SEWINGPATTERNID = "SEWINGPATTERNID";
        public readonly string FIELD_SEWINGPATTERNMANUFACTURERID = "SEWINGPATTERNMANUFACTURERID";
        public readonly string FIELD_SEWINGPATTERNNUMBER = "SEWINGPATTERNNUMBER";
        public readonly string FIELD_SEWINGPATTERNNAME = "SEWINGPATTERNNAME";
        public readonly string FIELD_SEWINGPATTERNDESCRIPTION = "SEWINGPATTERNDESCRIPTION";
        public readonly string FIELD_SEWINGPATTERNRATINGID = "SEWINGPATTERNRATINGID";
        /// <summary>
        /// The two image columns carry a MODULEITEMIMAGE prefix rather than SEWINGPATTERN; Add and
        /// Change do not set them, so new rows leave them at the column default.
        /// </summary>
        public readonly string FIELD_MODULEITEMIMAGEIMAGEFILENAME = "MODULEITEMIMAGEIMAGEFILENAME";
        public readonly string FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE = "MODULEITEMIMAGEEMBEDDEDIMAGE";
        public readonly string FIELD_SEWINGPATTERNLASTUPDATED = "SEWINGPATTERNLASTUPDATED";
        public readonly string FIELD_SEWINGPATTERNISDELETED = "SEWINGPATTERNISDELETED";
        /// <summary>
        /// The change-code column name has no table prefix; Remove(int) writes "DELETE" into it
        /// alongside the deleted flag.
        /// </summary>
        public readonly string FIELD_SEWINGPATTERNCHANGECODE = "CHANGECODE";
        public readonly string FIELD_MANUFACTURERID = "MANUFACTURERID";
        public readonly string FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";
        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";
        /// <summary>
        /// FIELD_MODULEITEMCATEGORYITEMID names a column that the two-ID Find requires alongside
        /// the pattern ID; if the current table lacks it, that Find returns null.
        /// </summary>
        public readonly string FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMISDELETED = "MODULEITEMCATEGORYITEMISDELETED";
        public readonly string FIELD_MODULEITEMKEYWORDID = "MODULEITEMKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMID = "MODULEITEMKEYWORDMODULEITEMID";

        // sp's
        public readonly string SP_SELECT = "SEWINGPATTERN_SELECT";
        /// <summary>
        /// SP_SELECT_ALL and SP_SELECT_ALL_DOMESTIC are run with a null parameter array and the
        /// other SELECT procedures with one value. The ANDISDELETED and WOPICS procedures also get
        /// a second value, the deleted flag.
        /// </summary>
        public readonly string SP_SELECT_ALL = "SEWINGPATTERN_SELECT_ALL";
        public readonly string SP_SELECT_ALL_DOMESTIC = "SEWINGPATTERN_SELECT_ALL_DOMESTIC";
        public readonly string SP_SELECT_BYNAME = "SEWINGPATTERN_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMANUFACTURER = "SEWINGPATTERN_SELECT_BYMANUFACTURER";
        public readonly string SP_SELECT_BYCATEGORYITEM = "SEWINGPATTERN_SELECT_BYCATEGORYITEM";
        public readonly string SP_SELECT_BYCATEGORYITEMANDISDELETED = "SEWINGPATTERN_SELECT_BYCATEGORYITEMANDISDELETED";
        public readonly string SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS = "SEWINGPATTERN_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS";
        public readonly string SP_SELECT_BYKEYWORD = "SEWINGPATTERN_SELECT_BYKEYWORD";
        public readonly string SP_SELECT_BYKEYWORDANDISDELETED = "SEWINGPATTERN_SELECT_BYKEYWORDANDISDELETED";
        public readonly string SP_SELECT_TOP = "SEWINGPATTERN_SELECT_TOP";
        public readonly string SP_INSERT = "SEWINGPATTERN_INSERT";
        public readonly string SP_UPDATE = "SEWINGPATTERN_UPDATE";
        public readonly string SP_DELETE = "SEWINGPATTERN_DELETE";

        // field indinces
        public readonly int SEWINGPATTERNID_INDEX = 0;
        /// <summary>
        /// In the Load methods these values serve as parameter-array slots. SEWINGPATTERNID_INDEX
        /// (0) holds the first parameter of every query, whether ID, name, row count, manufacturer,
        /// category or keyword, and SEWINGPATTERNMANUFACTURERVALUE_INDEX (1) holds the deleted
        /// flag.
        /// </summary>
        public readonly int SEWINGPATTERNMANUFACTURERVALUE_INDEX = 1;
        public readonly int SEWINGPATTERNNUMBER_INDEX = 2;
        public readonly int SEWINGPATTERNNAME_INDEX = 3;
        public readonly int SEWINGPATTERNDESCRIPTION_INDEX = 4;
        public readonly int SEWINGPATTERNRATINGID_INDEX = 5;
        public readonly int SEWINGPATTERNLASTUPDATED_INDEX = 6;
        public readonly int SEWINGPATTERNISDELETED_INDEX = 7;
        public readonly int SEWINGPATTERNCHANGECODE_INDEX = 8;

        // parameter names
        public readonly string SEWINGPATTERNID_PARAMETERNAME = "@SewingPatternID";
        /// <summary>
        /// Names given to the OleDbParameter objects; OLE DB providers commonly bind parameters by
        /// position, so the order within each array matters as well as these names.
        /// </summary>
        public readonly string SEWINGPATTERNMANUFACTURERID_PARAMETERNAME = "@SewingPatternManufacturerID";
        public readonly string SEWINGPATTERNNUMBER_PARAMETERNAME = "@SewingPatternNumber";
        public readonly string SEWINGPATTERNNAME_PARAMETERNAME = "@SewingPatternName";
        public readonly string SEWINGPATTERNDESCRIPTION_PARAMETERNAME = "@SewingPatternDescription";
        public readonly string SEWINGPATTERNRATINGID_PARAMETERNAME = "@SewingPatternRatingID";
        public readonly string MODULEITEMIMAGEIMAGEFILENAME_PARAMETERNAME = "@ModuleItemImageImageFileName";
        public readonly string MODULEITEMIMAGEEMBEDDEDIMAGE_PARAMETERNAME = "@ModuleItemImageEmbeddedImage";
        public readonly string SEWINGPATTERNLASTUPDATED_PARAMETERNAME = "@SewingPatternLastUpdated";
        public readonly string SEWINGPATTERNISDELETED_PARAMETERNAME = "@SewingPatternIsDeleted";
        public readonly string SEWINGPATTERNCHANGECODE_PARAMETERNAME = "@SewingPatternChangeCode";
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string KEYWORDID_PARAMETERNAME = "@KeywordID";

        /// <summary>
        /// Holds the last value produced by GetNextID(); GetNextID(DataTable) declares a local of
        /// the same name, which shadows this field, but the inner call still updates it.
        /// </summary>
        private int nextID = 0;
        /// <summary>
        /// Module ID copied onto the handler each time SetForeignKeys runs; it stays 0 unless
        /// SetForeignKeys(int) or a caller sets it.
        /// </summary>
        public int currentModuleID = 0;

        public SewingPatterns()
        {
        }

        /// <summary>
        /// Adopts the given table as currentDataTable without loading or checking it, so later
        /// Find, Add and Change calls use it directly unless it is null or has neither columns nor
        /// rows.
        /// </summary>
        public SewingPatterns(DataTable datatable)
        {
            currentDataTable = datatable;
        }

        public DataTable Load()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            // SP_SELECT_ALL takes no parameters, so the parameter array is null.
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // When the query yields no table, currentDataTable keeps its previous value and null
            // is returned to the caller.
            if (queryTable != null)
            {
                UserSewingPatterns userTable = new UserSewingPatterns();
                // The raw result is replaced by whatever UserSewingPatterns.Load returns for it,
                // and that is the table stored and returned.
                queryTable = userTable.Load(queryTable);
                // The name is set after UserSewingPatterns returns, so the stored table is named
                // TABLE_NAME whatever that call did to it.
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                // AcceptChanges marks every loaded row Unchanged, so row states afterwards reflect
                // only edits made after loading.
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;

            return (queryTable);
        }

        public DataTable Load_Domestic()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_ALL_DOMESTIC, null, TABLE_NAME);

            if (queryTable != null)
            {
                UserSewingPatterns userTable = new UserSewingPatterns();
                queryTable = userTable.Load_Domestic(queryTable);
                queryTable.TableName = TABLE_NAME;
                // The domestic result replaces the current table just as Load() does, so a later
                // Find, Add or GetNextID works on the domestic rows alone.
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;

            return (queryTable);
        }

        public DataTable Load(int id)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(SEWINGPATTERNID_PARAMETERNAME, id);
            parameterArray[SEWINGPATTERNID_INDEX] = parameter;

            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserSewingPatterns userTable = new UserSewingPatterns();
                // UserSewingPatterns.Load receives the ID as well as the query result, unlike the
                // parameterless Load.
                queryTable = userTable.Load(queryTable, id);
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;
            // SetForeignKeys runs after the if block, so it also runs when the query returned
            // null, then working on whatever currentDataTable already held; of the Load methods
            // only this overload calls it.
            SetForeignKeys();

			return (queryTable);
        }

        public DataTable Load(string name)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            // The procedure receives the name after FormatStringForSave, while
            // UserSewingPatterns.Load below receives the name unformatted.
            OleDbParameter parameter = new OleDbParameter(SEWINGPATTERNNAME_PARAMETERNAME,
                                                            formatFunctions.FormatStringForSave(name));
            // The name parameter is stored through SEWINGPATTERNID_INDEX, which here is only
            // position 0 of a one-element array.
            parameterArray[SEWINGPATTERNID_INDEX] = parameter;

            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYNAME, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserSewingPatterns userTable = new UserSewingPatterns();
                queryTable = userTable.Load(queryTable, name);
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;
            formatFunctions = null;

            return (queryTable);
        }

        public DataTable LoadTop(int numberOfRows)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            // The row count is passed as the procedure's only parameter and again to
            // UserSewingPatterns.LoadTop; no check is made here for zero or negative counts.
            OleDbParameter parameter = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            parameterArray[SEWINGPATTERNID_INDEX] = parameter;

            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_TOP, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserSewingPatterns userTable = new UserSewingPatterns();
                queryTable = userTable.LoadTop(queryTable, numberOfRows);
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;

            return (queryTable);
        }

        public DataTable LoadByManufacturer(int manufacturerID)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(SEWINGPATTERNMANUFACTURERID_PARAMETERNAME, manufacturerID);
            parameterArray[SEWINGPATTERNID_INDEX] = parameter;

            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYMANUFACTURER, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserSewingPatterns userTable = new UserSewingPatterns();
                // The manufacturer ID goes to both the procedure and
                // UserSewingPatterns.LoadByManufacturer; the current table then holds this result,
                // so a later Find or GetNextID works on it alone.
                queryTable = userTable.LoadByManufacturer(queryTable, manufacturerID);
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;

            return (queryTable);
        }

        public DataTable LoadByCategoryItem(int categoryItemID)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            parameterArray[SEWINGPATTERNID_INDEX] = parameter;

            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYCATEGORYITEM, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserSewingPatterns userTable = new UserSewingPatterns();
                queryTable = userTable.LoadByCategoryItem(queryTable, categoryItemID);
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;

            return (queryTable);
        }

        public DataTable LoadByCategoryItem(int categoryItemID, bool isDeleted)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[2];
            // Category item ID goes in slot 0 and the deleted flag in slot 1; for example,
            // categoryItemID 5 with isDeleted false sends 5 and then false.
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            parameterArray[SEWINGPATTERNID_INDEX] = parameter;
            parameter = new OleDbParameter(SEWINGPATTERNISDELETED_PARAMETERNAME, isDeleted);
            parameterArray[SEWINGPATTERNMANUFACTURERVALUE_INDEX] = parameter;

            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserSewingPatterns userTable = new UserSewingPatterns();
                queryTable = userTable.LoadByCategoryItem(queryTable, categoryItemID, isDeleted);
                userTable = null;
                dbFunctions = null;
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;

            return (queryTable);
        }

        public DataTable LoadByKeyword(int keywordID)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            // The keyword ID is the only parameter; how patterns are matched to keywords is
            // decided by the procedure.
            OleDbParameter parameter = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
            parameterArray[SEWINGPATTERNID_INDEX] = parameter;

            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYKEYWORD, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserSewingPatterns userTable = new UserSewingPatterns();
                queryTable = userTable.LoadByKeyword(queryTable, keywordID);
                userTable = null;
                dbFunctions = null;
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;

            return (queryTable);
        }

        public DataTable LoadByKeyword(int keywordID, bool isDeleted)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[2];
            OleDbParameter parameter = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
            parameterArray[SEWINGPATTERNID_INDEX] = parameter;
            // Same two-slot layout as LoadByCategoryItem(int, bool): keyword ID first, deleted
            // flag second.
            parameter = new OleDbParameter(SEWINGPATTERNISDELETED_PARAMETERNAME, isDeleted);
            parameterArray[SEWINGPATTERNMANUFACTURERVALUE_INDEX] = parameter;

            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYKEYWORDANDISDELETED, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserSewingPatterns userTable = new UserSewingPatterns();
                queryTable = userTable.LoadByKeyword(queryTable, keywordID, isDeleted);
                userTable = null;
                dbFunctions = null;
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;

            return (queryTable);
        }

        public DataTable LoadByCategoryItemWithoutPics(int categoryItemID, bool isDeleted)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[2];
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            parameterArray[SEWINGPATTERNID_INDEX] = parameter;
            parameter = new OleDbParameter(SEWINGPATTERNISDELETED_PARAMETERNAME, isDeleted);
            parameterArray[SEWINGPATTERNMANUFACTURERVALUE_INDEX] = parameter;

            // Same parameters and slots as LoadByCategoryItem(int, bool); only the procedure and
            // the UserSewingPatterns method differ.
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserSewingPatterns userTable = new UserSewingPatterns();
                queryTable = userTable.LoadByCategoryItemWithoutPics(queryTable, categoryItemID, isDeleted);
                userTable = null;
                dbFunctions = null;
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;

            return (queryTable);
        }

        public void SetForeignKeys(int moduleid)
        {
            // The module ID is stored on the instance first, so later parameterless SetForeignKeys
            // calls reuse it.
            currentModuleID = moduleid;
            SetForeignKeys();
        }

        public void SetForeignKeys()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            // A new handler is created on each call, so the module ID has to be copied onto it
            // before the two lookups.
            dbFunctions.currentModuleID = currentModuleID;
            // Each call gets the current table with an ID column and its paired name column:
            // manufacturer ID with MANUFACTURERNAME, then rating ID with RATINGNAME.
            dbFunctions.SetForeignKeys_Manufacturer(currentDataTable, FIELD_SEWINGPATTERNMANUFACTURERID, FIELD_MANUFACTURERNAME);
            dbFunctions.SetForeignKeys_Rating(currentDataTable, FIELD_SEWINGPATTERNRATINGID, FIELD_RATINGNAME);
            dbFunctions = null;
        }

        public bool Save()
        {
            bool success = false;
            UserSewingPatterns sewingpatterns = new UserSewingPatterns();
            // The whole current table is handed over; which rows are written is decided by
            // UserSewingPatterns.Save, and its result is returned unchanged.
            success = sewingpatterns.Save(currentDataTable);
            return (success);
        }

        public bool Save(DataTable dataTable)
        {
            bool success = false;
            // The given table becomes the current one before saving and stays current afterwards.
            currentDataTable = dataTable;
            success = Save();
            return (success);
        }

        public DataRow Find(DataTable dataTable, int id)
        {
            // Replacing currentDataTable here means later calls on this instance also use the
            // given table.
            currentDataTable = dataTable;
            DataRow datarow = Find(id);
            return (datarow);
        }

        public DataRow Find(int id)
        {
            DataRow datarow = null;
            DataRow[] datarows;

            // A null table, or one with neither columns nor rows, counts as not loaded; a table
            // with columns but no rows does not trigger a load.
            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // Only this one ID is loaded, so currentDataTable afterwards holds the SP_SELECT
                // result for it rather than the full list.
                currentDataTable = Load(id);
            }

            // If the table has no SEWINGPATTERNID column, the search is skipped and null is
            // returned.
            if (currentDataTable.Columns.Contains(FIELD_SEWINGPATTERNID))
            {
                // Convert casts the column to Int32 inside the filter, so the comparison is
                // numeric whatever type the column stores; for id 42 the filter reads
                // Convert(SEWINGPATTERNID, 'System.Int32') = 42.
                datarows = currentDataTable.Select("Convert(" + FIELD_SEWINGPATTERNID + ", 'System.Int32') = " + id);

                if (datarows != null)
                {
                    if (datarows.Length > 0)
                    {
                        // Only the first match is returned; any further rows with the same ID are
                        // ignored.
                        datarow = datarows[0];
                    }
                }
            }

            return (datarow);
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            DataRow datarow = Find(name);
            return (datarow);
        }

        public DataRow Find(string name)
        {
            DataRow datarow = null;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // The fallback loads only patterns returned by SP_SELECT_BYNAME for this name.
                currentDataTable = Load(name);
            }

            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            // Matching on the name column is done by the handler's Find, not by a Select filter as
            // in the ID overloads.
            datarow = dbFunctions.Find(currentDataTable, name, FIELD_SEWINGPATTERNNAME);
            dbFunctions = null;

            return (datarow);
        }

        public DataRow Find(DataTable dataTable, int manufacturerID, string name)
        {
            currentDataTable = dataTable;
            DataRow datarow = Find(manufacturerID, name);
            return (datarow);
        }

        public DataRow Find(int manufacturerID, string name)
        {
            DataRow datarow = null;
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // The fallback loads by name only; the manufacturer is checked afterwards in the
                // filter.
                currentDataTable = Load(name);
            }

            DataRow[] datarows;

            if (currentDataTable.Columns.Contains(FIELD_SEWINGPATTERNNAME))
            {
                // Single quotes are doubled because DataTable.Select expressions delimit strings
                // with them: Mother's Day Dress becomes Mother''s Day Dress.
                string apostrophe = "'";
                if (name.Contains(apostrophe))
                {
                    string findToken = apostrophe;
                    string replaceToken = apostrophe + apostrophe;
                    if (findToken != replaceToken)
                    {
                        name = name.Replace(findToken, replaceToken);
                    }
                }

                // The filter requires both name and manufacturer: for manufacturerID 3 it reads
                // SEWINGPATTERNNAME = '<name after FormatStringForSave>' AND
                // Convert(SEWINGPATTERNMANUFACTURERID, 'System.Int32') = 3.
                datarows = currentDataTable.Select(FIELD_SEWINGPATTERNNAME + " = '" +
                                                        formatFunctions.FormatStringForSave(name) + "'" +
                                                        " AND Convert(" + FIELD_SEWINGPATTERNMANUFACTURERID + ", 'System.Int32') = " +
                                                        manufacturerID);

                if (datarows != null)
                {
                    if (datarows.Length > 0)
                    {
                        datarow = datarows[0];
                    }
                    else
                    {
                        // On no match, the search is retried with the name as it stands, without
                        // FormatStringForSave, but only when it holds no quote; a name that had
                        // quotes was doubled above and so skips the retry.
                        if (name != null)
                        {
                            if (name.IndexOf("'") == -1)
                            {
                                datarows = currentDataTable.Select(FIELD_SEWINGPATTERNNAME + " = '" +
                                                                        name + "'" +
                                                                        " AND Convert(" + FIELD_SEWINGPATTERNMANUFACTURERID + ", 'System.Int32') = " +
                                                                        manufacturerID);

                                if (datarows.Length > 0)
                                {
                                    datarow = datarows[0];
                                }
                            }
                        }
                    }
                }
            }

            formatFunctions = null;

            return (datarow);
        }

        public DataRow Find(DataTable dataTable, int sewingPatternID, int moduleItemCategoryItemID)
        {
            currentDataTable = dataTable;
            DataRow datarow = Find(sewingPatternID, moduleItemCategoryItemID);
            return (datarow);
        }

        public DataRow Find(int sewingPatternID, int moduleItemCategoryItemID)
        {
            DataRow datarow = null;
            DataRow[] datarows;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // Unlike the other Find fallbacks, this one loads the full list through Load().
                currentDataTable = Load();
            }

            // Both columns must exist; a table without MODULEITEMCATEGORYITEMID yields null even
            // when the pattern ID is present.
            if (currentDataTable.Columns.Contains(FIELD_SEWINGPATTERNID) &&
                currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMID))
            {
                // Both IDs are cast to Int32 in the filter; for 7 and 12 it reads
                // Convert(SEWINGPATTERNID, 'System.Int32') = 7 AND
                // Convert(MODULEITEMCATEGORYITEMID, 'System.Int32') = 12.
                datarows = currentDataTable.Select("Convert(" + FIELD_SEWINGPATTERNID + ", 'System.Int32') = " + sewingPatternID +
                                                    " AND Convert(" + FIELD_MODULEITEMCATEGORYITEMID + ", 'System.Int32') = " +
                                                     moduleItemCategoryItemID);

                if (datarows != null)
                {
                    if (datarows.Length > 0)
                    {
                        datarow = datarows[0];
                    }
                }
            }

            return (datarow);
        }

        public bool Add(DataTable dataTable, int manufacturerid, string number, string name, string description, int ratingid)
        {
            bool success = false;
            currentDataTable = dataTable;
            success = Add(manufacturerid, number, name, description, ratingid);
            return (success);
        }

        public bool Add(int manufacturerid, string number, string name, string description, int ratingid)
        {
            bool success = false;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // A missing or empty table is replaced by the full list, so the new ID is computed
                // against all loaded patterns.
                currentDataTable = Load();
            }

            // NewRow follows the table's schema; each column named below must exist, or the
            // indexer throws before the try block is reached.
            DataRow newRow = currentDataTable.NewRow();
            // The ID comes from GetNextID, which starts from the highest SEWINGPATTERNID in
            // currentDataTable as it stands at this moment.
            newRow[FIELD_SEWINGPATTERNID] = GetNextID();
            newRow[FIELD_SEWINGPATTERNMANUFACTURERID] = manufacturerid;
            newRow[FIELD_SEWINGPATTERNNUMBER] = number;
            newRow[FIELD_SEWINGPATTERNNAME] = name;
            newRow[FIELD_SEWINGPATTERNDESCRIPTION] = description;
            newRow[FIELD_SEWINGPATTERNRATINGID] = ratingid;
            // New rows start as not deleted and stamped with local time; the image columns and the
            // change code keep their defaults.
            newRow[FIELD_SEWINGPATTERNLASTUPDATED] = DateTime.Now;
            newRow[FIELD_SEWINGPATTERNISDELETED] = false;

            // Rows.Add can throw, for example on a duplicate key or a null in a column that
            // disallows it; the exception is caught, the row is not added and false is returned.
            try
            {
                currentDataTable.Rows.Add(newRow);
                success = true;
            }
            catch (System.Exception e)
            {
                string errorMessage = e.Message;
                string errorStackTrace = e.StackTrace;
                success = false;
            }

            return (success);
        }

        public bool Change(DataTable dataTable, int id, int manufacturerid, string number, string name, string description, int ratingid)
        {
            bool success = false;
            currentDataTable = dataTable;
            success = Change(id, manufacturerid, number, name, description, ratingid);
            return (success);
        }

        public bool Change(int id, int manufacturerID, string number, string name, string description, int ratingid)
        {
            bool success = false;
            // Find(id) may itself load the pattern when the current table is missing or empty.
            DataRow datarow = Find(id);

            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                // Each SetField runs only if the previous one succeeded, so a failure stops the
                // chain and leaves the fields written before it changed on the row.
                success = dbFunctions.SetField(currentDataTable, datarow, 
                                                FIELD_SEWINGPATTERNMANUFACTURERID, manufacturerID);
                if (success)
                {
                    success = dbFunctions.SetField(currentDataTable, datarow, 
                                                    FIELD_SEWINGPATTERNNUMBER, number);
                }
                if (success)
                {
                    success = dbFunctions.SetField(currentDataTable, datarow,
                                                    FIELD_SEWINGPATTERNNAME, name);
                }
                if (success)
                {
                    success = dbFunctions.SetField(currentDataTable, datarow,
                                                    FIELD_SEWINGPATTERNDESCRIPTION, description);
                }
                if (success)
                {
                    success = dbFunctions.SetField(currentDataTable, datarow,
                                                FIELD_SEWINGPATTERNRATINGID, ratingid);
                }
                if (success)
                {
                    // LastUpdated is stamped last, and only when every earlier field was set.
                    success = dbFunctions.SetField(currentDataTable, datarow,
                                                FIELD_SEWINGPATTERNLASTUPDATED, DateTime.Now);
                }

                dbFunctions = null;
            }
            else
            {
                // When no row has this ID, the values are added as a new row whose ID comes from
                // GetNextID, so Change(99, ...) with no row 99 creates a row that is not numbered
                // 99.
                success = Add(manufacturerID, number, name, description, ratingid);
            }

            return (success);
        }

        public bool Remove(DataTable dataTable, int id)
        {
            bool success = false;
            currentDataTable = dataTable;
            success = Remove(id);
            return (success);
        }

        public bool Remove(int id)
        {
            bool success = false;
            DataRow datarow = Find(id);

            // A missing ID leaves the table untouched and returns false.
            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

                // Removal is a soft delete: the row stays in the table with the deleted flag set
                // and the change code set to DELETE.
                success = dbFunctions.SetField(currentDataTable, datarow,
                           FIELD_SEWINGPATTERNISDELETED, true);

                success = dbFunctions.SetField(currentDataTable, datarow, 
                           FIELD_SEWINGPATTERNCHANGECODE, "DELETE");

                dbFunctions = null;
            }

            return (success);
        }

        public bool Remove(DataTable dataTable, string name)
        {
            bool success = false;
            currentDataTable = dataTable;
            success = Remove(name);
            return (success);
        }

        public bool Remove(string name)
        {
            bool success = false;
            // Find(name) may load by name when the table is missing or empty; the handler picks
            // the matching row.
            DataRow datarow = Find(name);

            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                // This overload sets only the deleted flag; unlike Remove(int), it writes no
                // change code.
                success = dbFunctions.SetField(currentDataTable, datarow,
                                               FIELD_SEWINGPATTERNISDELETED, true);
                dbFunctions = null;
            }

            return (success);
        }

        public int GetNextID(DataTable datatable)
        {
            // The given table becomes current, so the ID is computed from its rows and it stays
            // current afterwards.
            currentDataTable = datatable;
            int nextID = GetNextID();
            return (nextID);
        }

        public int GetNextID()
        {
            // The highest existing ID is fetched first and then handed to
            // UserSewingPatterns.GetNextID, whose result is stored in the field and returned.
            nextID = GetCurrentHighestID();
            UserSewingPatterns sewingpatterns = new UserSewingPatterns();
            nextID = sewingpatterns.GetNextID(nextID);
            sewingpatterns = null;
            return (nextID);
        }

        public int GetCurrentHighestID()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            // The handler computes the highest value of the SEWINGPATTERNID column in
            // currentDataTable; the table is not reloaded here.
            int currentHighestID = dbFunctions.GetCurrentHighestID(currentDataTable, FIELD_SEWINGPATTERNID);
            dbFunctions = null;
            return (currentHighestID);
        }
    }
}
