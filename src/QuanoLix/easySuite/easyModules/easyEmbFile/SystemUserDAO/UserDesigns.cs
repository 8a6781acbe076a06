/*
 * Reads and writes DESIGN records in the user database through named stored procedures over OLE
 * DB, and merges what it fetches into a DataTable the caller owns. Each Load variant builds a
 * positional OleDbParameter array, fetches rows with the handler's GetUserDataTable, and passes
 * them, with the ID and deleted-flag column names, to the handler's LoadUserData or
 * LoadSystemData. Save walks a table's pending rows and lets each row's state pick Create, Update
 * or Delete. These three call one another to turn inserts into updates and back, decide by looking
 * the ID up in the cached userDataTable, and save a category link afterwards. The cached tables
 * and nextID persist between calls, so a table loaded once is reused by later lookups and saves.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
    public class UserDesigns
    {
        // Table Name
        public System.Data.DataTable currentDataTable;
        /// <summary>
        /// Cached copy of the user database's design rows. Load, LoadWithoutPics and Find fill it
        /// lazily, and Save(DataTable, DataTable) replaces it with the table it is given, reloading
        /// without pictures when that is null. Find, Exists(int) and Update search it, so whichever
        /// query filled it first decides whether picture columns are present. currentDataTable,
        /// declared just above, is set by Load(DataTable) and by Save. GetNextID numbers from it,
        /// and Find loads it when no user table is cached.
        /// </summary>
        public System.Data.DataTable userDataTable;// add for userdatabase
        /// <summary>
        /// Link-table cache that SaveModuleItemCategoryItem loads once and then reuses for every
        /// later link this instance adds.
        /// </summary>
        public System.Data.DataTable moduleItemCategoryItemDataTable;// add for userdatabase

        /// <summary>
        /// Table name passed to GetUserDataTable for every design query; DESIGN_TABLE_NAME holds
        /// the same text.
        /// </summary>
        public readonly string TABLE_NAME = "DESIGN";
        public readonly string PLURAL_TABLE_NAME = "DESIGNS";
        public readonly string DESIGN_TABLE_NAME = "DESIGN";
        public readonly string MODULEITEMCATEGORYITEM_TABLE_NAME = "MODULEITEMCATEGORYITEM";
        public readonly string KEYWORD_TABLE_NAME = "KEYWORD";
        public readonly string MODULEITEMKEYWORD_TABLE_NAME = "MODULEITEMKEYWORD";

        // Field Names
        public readonly string FIELD_DESIGNID = "DESIGNID";
        /// <summary>
        /// Holds the same column name as FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID. Create and
        /// Update read a design's category item from this column, and a non-empty value there is
        /// what triggers a category link after a write.
        /// </summary>
        public readonly string FIELD_DESIGNCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
        public readonly string FIELD_DESIGNNAME = "DESIGNNAME";
        public readonly string FIELD_DESIGNFILELOCATION = "DESIGNFILELOCATION";
        public readonly string FIELD_DESIGNSTITCHCOUNT = "DESIGNSTITCHCOUNT";
        public readonly string FIELD_DESIGNDESIGNSIZE_WIDTH = "DESIGNDESIGNSIZE_WIDTH";
        public readonly string FIELD_DESIGNDESIGNSIZE_HEIGHT = "DESIGNDESIGNSIZE_HEIGHT";
        public readonly string FIELD_DESIGNDESIGNSIZE_MEASUREMENT = "DESIGNDESIGNSIZE_MEASUREMENT";
        public readonly string FIELD_DESIGNDESIGNEDBY = "DESIGNDESIGNEDBY";
        public readonly string FIELD_DESIGNCOMPANYNAME = "DESIGNCOMPANYNAME";
        public readonly string FIELD_DESIGNDESCRIPTION = "DESIGNDESCRIPTION";
        public readonly string FIELD_DESIGNRATINGID = "DESIGNRATINGID";
        public readonly string FIELD_DESIGNEMBEDDEDIMAGE = "DESIGNEMBEDDEDIMAGE";
        public readonly string FIELD_DESIGNLASTUPDATED = "DESIGNLASTUPDATED";
        public readonly string FIELD_DESIGNISDELETED = "DESIGNISDELETED";
        public readonly string FIELD_CHANGECODE = "ChangeCode";
        public readonly string FIELD_DESIGNNEEDSTOBEIMPORTED = "DESIGNNEEDSTOBEIMPORTED";

        // Get MAXID Field Name
        public readonly string FIELD_DESIGNMAXID = "MAXID";//Get max design id
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";//Get category item id from moduleItems table

        public readonly string FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMID = "MODULEITEMCATEGORYITEMMODULEITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMISDELETED = "MODULEITEMCATEGORYITEMISDELETED";

        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";
        
        public readonly string FIELD_MODULEITEMKEYWORDID = "MODULEITEMKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMID = "MODULEITEMKEYWORDMODULEITEMID";
        
        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";
        public readonly string FIELD_RATINGIMAGEFILENAME = "RATINGIMAGEFILENAME";
        public readonly string FIELD_RATINGEMBEDDEDIMAGE = "RATINGEMBEDDEDIMAGE";


        // Stored Procedures Names
        public readonly string SP_SELECT = "DESIGN_SELECT";
        public readonly string SP_SELECT_ALL = "DESIGN_SELECT_ALL";
        public readonly string SP_SELECT_ALL_WOPICS = "DESIGN_SELECT_ALL_WOPICS";
        public readonly string SP_SELECT_BYNAME = "DESIGN_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMODULE = "DESIGN_SELECT_BYMODULE";
        public readonly string SP_SELECT_BYCATEGORYITEM = "DESIGN_SELECT_BYCATEGORYITEM";
        public readonly string SP_SELECT_BYCATEGORYITEMANDISDELETED = "DESIGN_SELECT_BYCATEGORYITEMANDISDELETED";
        public readonly string SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS = "DESIGN_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS";
        public readonly string SP_SELECT_BYFILELOCATION = "DESIGN_SELECT_BYFILELOCATION";

        public readonly string SP_SELECT_BYKEYWORD = "DESIGN_SELECT_BYKEYWORD";
        public readonly string SP_SELECT_BYKEYWORDANDISDELETED = "DESIGN_SELECT_BYKEYWORDANDISDELETED";
        
        public readonly string SP_SELECT_TOP = "DESIGN_SELECT_TOP";

        public readonly string SP_SELECT_MAXID = "DESIGN_SELECT_MAXID";//Get max design id
        /// <summary>
        /// Insert, update and delete take their arguments by position: Create sends 13 values,
        /// Update sends 14 with the ID last, and Delete sends only the ID.
        /// </summary>
        public readonly string SP_INSERT = "DESIGN_INSERT";
        public readonly string SP_UPDATE = "DESIGN_UPDATE";
        public readonly string SP_DELETE = "DESIGN_DELETE";
       
        // Table Column Index Values
        public readonly int DESIGNID_INDEX = 0;
        /// <summary>
        /// These index values are reused as plain slot numbers in every parameter array, so a
        /// constant's name does not always match what its slot holds. Each Load method puts its
        /// first argument in slot DESIGNID_INDEX, and Update shifts every field one slot down.
        /// </summary>
        public readonly int DESIGNNAME_INDEX = 1;
        public readonly int DESIGNFILELOCATION_INDEX = 2;
        public readonly int DESIGNSTITCHCOUNT_INDEX = 3;
        public readonly int DESIGNDESIGNSIZE_WIDTH_INDEX = 4;
        public readonly int DESIGNDESIGNSIZE_HEIGHT_INDEX = 5;
        public readonly int DESIGNDESIGNSIZE_MEASUREMENT_INDEX = 6;
        public readonly int DESIGNDESIGNEDBY_INDEX = 7;
        public readonly int DESIGNCOMPANYNAME_INDEX = 8;
        public readonly int DESIGNDESCRIPTION_INDEX = 9;
        public readonly int DESIGNRATINGID_INDEX = 10;
        public readonly int DESIGNEMBEDDEDIMAGE_INDEX = 11;
        public readonly int DESIGNLASTUPDATED_INDEX = 12;
        public readonly int DESIGNISDELETED_INDEX = 13;
        /// <summary>
        /// These two indexes lie past the arrays Create and Update allocate (13 and 14 slots), so
        /// they never serve as slots there; Create puts the import flag in slot
        /// DESIGNLASTUPDATED_INDEX instead.
        /// </summary>
        public readonly int DESIGNCHANGECODE_INDEX = 14;
        public readonly int DESIGNNEEDSTOBEIMPORTED_INDEX = 15;

        // Parameter Names
        public readonly string DESIGNID_PARAMETERNAME = "@DesignID";
        /// <summary>
        /// These names label the OleDbParameter objects, but OLE DB command parameters are bound by
        /// position, so the order of each array decides which procedure argument a value fills.
        /// </summary>
        public readonly string DESIGNNAME_PARAMETERNAME = "@DesignName";
        public readonly string DESIGNFILELOCATION_PARAMETERNAME = "@DesignFileLocation";
        public readonly string DESIGNSTITCHCOUNT_PARAMETERNAME = "@DesignStitchCount";
        public readonly string DESIGNDESIGNSIZE_WIDTH_PARAMETERNAME = "@DesignDesignSize_Width";
        public readonly string DESIGNDESIGNSIZE_HEIGHT_PARAMETERNAME = "@DesignDesignSize_Height";
        public readonly string DESIGNDESIGNSIZE_MEASUREMENT_PARAMETERNAME = "@DesignDesignSize_Measurement";
        public readonly string DESIGNDESIGNEDBY_PARAMETERNAME = "@DesignDesignedBy";
        public readonly string DESIGNCOMPANYNAME_PARAMETERNAME = "@DesignCompanyName";
        public readonly string DESIGNDESCRIPTION_PARAMETERNAME = "@DesignDescription";
        public readonly string DESIGNRATINGID_PARAMETERNAME = "@DesignRatingID";
        public readonly string DESIGNEMBEDDEDIMAGE_PARAMETERNAME = "@DesignEmbeddedImage";
        public readonly string DESIGNLASTUPDATED_PARAMETERNAME = "@DesignLastUpdated";
        public readonly string DESIGNISDELETED_PARAMETERNAME = "@DesignIsDeleted";
        public readonly string DESIGNCHANGECODE_PARAMETERNAME = "@DesignChangeCode";
        public readonly string DESIGNNEEDSTOBEIMPORTED_PARAMETERNAME = "@DesignNeedsToBeImported";

        public readonly string MODULEDESIGNMODULEID_PARAMETERNAME = "@ModuleDesignModuleID";

        /// <summary>
        /// The only argument of the top-N query in LoadTop.
        /// </summary>
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        
        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string KEYWORDID_PARAMETERNAME = "@KeywordID";

        /// <summary>
        /// Last number handed out by GetNextID, starting at 0 for a new instance. It is fed back
        /// into the handler on each call, and GetNextID(int) overwrites it to force a starting
        /// point.
        /// </summary>
        private int nextID = 0;
        
        /// <summary>
        /// No work is done here; tables are fetched on first use by Load, Save or Find.
        /// </summary>
        public UserDesigns()
        {            
        }

        /// <summary>
        /// Fetches all design rows once per instance and merges them into the caller's table. On
        /// the first call, two separate SP_SELECT_ALL queries fill userDataTable and
        /// currentDataTable, so the two are distinct tables. Later calls reuse them without asking
        /// the database again. A caller's table without a DESIGNID column comes back untouched.
        /// Otherwise the handler's LoadSystemData gets the cached rows as its source, plus the ID,
        /// category-item and deleted-flag column names. A null argument throws a
        /// NullReferenceException at the column check.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();
            if (userDataTable == null)
            {
                userDataTable = controller.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
                currentDataTable = controller.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            }

            if (systemDataTable.Columns.Contains(FIELD_DESIGNID))
            {
                // The caller's reference is replaced by the handler's result, so the returned
                // table is the one that holds the merged rows.
                systemDataTable = controller.LoadSystemData(currentDataTable, systemDataTable, FIELD_DESIGNID,FIELD_MODULEITEMCATEGORYITEMID, FIELD_DESIGNISDELETED);
            }
            controller = null;

            return systemDataTable;
        }

        /// <summary>
        /// Like Load, but it queries without picture columns and fills only userDataTable, leaving
        /// currentDataTable as it was. The fetch is skipped once userDataTable is set. So if Load
        /// ran first, the table it cached (with pictures) is what gets merged here, and the reverse
        /// holds too. The merge uses LoadUserData with the system table first and the user rows
        /// second.
        /// </summary>
        public DataTable LoadWithoutPics(DataTable systemDataTable)
        {
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();
            if (userDataTable == null)
            {
                userDataTable = controller.GetUserDataTable(SP_SELECT_ALL_WOPICS, null, TABLE_NAME);
            }

            if (systemDataTable.Columns.Contains(FIELD_DESIGNID))
            {
                systemDataTable = controller.LoadUserData(systemDataTable, userDataTable, FIELD_DESIGNID, FIELD_DESIGNISDELETED);
            }
            controller = null;

            return systemDataTable;
        }

        /// <summary>
        /// Fetches the single design with the given ID through SP_SELECT and merges it, passing the
        /// ID on to LoadUserData as well. Nothing is cached; each call queries the database.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];

            OleDbParameter sqlParameter = new OleDbParameter(DESIGNID_PARAMETERNAME, id);
            sqlParameters[DESIGNID_INDEX] = sqlParameter;

            // The fetched table is local to this call and is dropped after the merge, so
            // userDataTable is unaffected.
            DataTable designControllerTable = controller.GetUserDataTable(SP_SELECT, sqlParameters, TABLE_NAME);

            systemDataTable = controller.LoadUserData(systemDataTable, designControllerTable, FIELD_DESIGNID, FIELD_DESIGNISDELETED, id);


            controller = null;
            designControllerTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Looks a design up by name. SP_SELECT_BYNAME receives the name after FormatStringForSave,
        /// while LoadUserData receives the raw name together with the name column.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, string name)
        {
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();
            CommonFormatFunctions format = new CommonFormatFunctions();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];

            OleDbParameter sqlParameter = new OleDbParameter(DESIGNNAME_PARAMETERNAME, format.FormatStringForSave(name));
            sqlParameters[DESIGNID_INDEX] = sqlParameter;

            DataTable designControllerTable = controller.GetUserDataTable(SP_SELECT_BYNAME, sqlParameters, TABLE_NAME);
            systemDataTable = controller.LoadUserData(systemDataTable, designControllerTable, FIELD_DESIGNID, FIELD_DESIGNISDELETED, FIELD_DESIGNNAME, name);


            controller = null;
            designControllerTable = null;
            format = null;

            return systemDataTable;
        }

        /// <summary>
        /// Same pattern as the by-name Load, keyed on the file location column: the query gets the
        /// formatted path and the merge gets the raw path.
        /// </summary>
        public DataTable LoadByFileLocation(DataTable systemDataTable, string fileLocation)
        {
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();
            CommonFormatFunctions format = new CommonFormatFunctions();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];

            OleDbParameter sqlParameter = new OleDbParameter(DESIGNFILELOCATION_PARAMETERNAME, format.FormatStringForSave(fileLocation));
            sqlParameters[DESIGNID_INDEX] = sqlParameter;

            DataTable designControllerTable = controller.GetUserDataTable(SP_SELECT_BYFILELOCATION, sqlParameters, TABLE_NAME);
            systemDataTable = controller.LoadUserData(systemDataTable, designControllerTable, FIELD_DESIGNID, FIELD_DESIGNISDELETED, FIELD_DESIGNFILELOCATION, fileLocation);


            controller = null;
            designControllerTable = null;
            format = null;

            return systemDataTable;
        }

        /// <summary>
        /// Runs SP_SELECT_TOP with the row count as its only argument and merges the result with no
        /// key column or value. Which rows count as the top ones is decided by the stored
        /// procedure.
        /// </summary>
        public DataTable LoadTop(DataTable systemDataTable, int numberOfRows)
        {
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];

            OleDbParameter sqlParameter = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            sqlParameters[DESIGNID_INDEX] = sqlParameter;

            DataTable designControllerTable = controller.GetUserDataTable(SP_SELECT_TOP, sqlParameters, TABLE_NAME);
            systemDataTable = controller.LoadUserData(systemDataTable, designControllerTable, FIELD_DESIGNID, FIELD_DESIGNISDELETED);


            controller = null;
            designControllerTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Fetches the designs linked to one category item and merges them, giving LoadUserData the
        /// category-item column and the category ID to match on.
        /// </summary>
        public DataTable LoadByCategoryItem(DataTable systemDataTable, int categoryItemID)
        {
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];

            OleDbParameter sqlParameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            sqlParameters[DESIGNID_INDEX] = sqlParameter;

            DataTable designControllerTable = controller.GetUserDataTable(SP_SELECT_BYCATEGORYITEM, sqlParameters, TABLE_NAME);
            systemDataTable = controller.LoadUserData(systemDataTable, designControllerTable, FIELD_DESIGNID, FIELD_DESIGNISDELETED, FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, categoryItemID);


            controller = null;
            designControllerTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Adds a deleted-flag argument to the category query. The flag travels as an integer, with
        /// true as -1 and false as 0, so for isDeleted = true the two slots hold (categoryItemID,
        /// -1). The merge receives the bool itself rather than the category ID.
        /// </summary>
        public DataTable LoadByCategoryItem(DataTable systemDataTable, int categoryItemID, bool isDeleted)
        {
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();
            int tempDeleted = 0;
            if (isDeleted)
            {
                tempDeleted = -1;
            }

            OleDbParameter[] sqlParameters = new OleDbParameter[2];

            OleDbParameter sqlParameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            sqlParameters[DESIGNID_INDEX] = sqlParameter;

            sqlParameter = new OleDbParameter(DESIGNISDELETED_PARAMETERNAME, tempDeleted);
            // The second argument goes in slot 1, which is the value of DESIGNNAME_INDEX.
            sqlParameters[DESIGNNAME_INDEX] = sqlParameter;

            DataTable designControllerTable = controller.GetUserDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED, sqlParameters, TABLE_NAME);

            systemDataTable = controller.LoadUserData(systemDataTable, designControllerTable, FIELD_DESIGNID, FIELD_DESIGNISDELETED, isDeleted);


            controller = null;
            designControllerTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Identical to LoadByCategoryItem(int, int, bool) except that it calls the variant
        /// procedure without picture columns; the -1/0 flag encoding is the same.
        /// </summary>
        public DataTable LoadByCategoryItemWithoutPics(DataTable systemDataTable, int categoryItemID, bool isDeleted)
        {
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();
            int tempDeleted = 0;
            if (isDeleted)
            {
                tempDeleted = -1;
            }

            OleDbParameter[] sqlParameters = new OleDbParameter[2];

            OleDbParameter sqlParameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            sqlParameters[DESIGNID_INDEX] = sqlParameter;

            sqlParameter = new OleDbParameter(DESIGNISDELETED_PARAMETERNAME, tempDeleted);
            sqlParameters[DESIGNNAME_INDEX] = sqlParameter;

            DataTable designControllerTable = controller.GetUserDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS, sqlParameters, TABLE_NAME);

            systemDataTable = controller.LoadUserData(systemDataTable, designControllerTable, FIELD_DESIGNID, FIELD_DESIGNISDELETED, isDeleted);


            controller = null;
            designControllerTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Fetches the designs tagged with one keyword and merges them, giving LoadUserData the
        /// keyword link column MODULEITEMKEYWORDKEYWORDID and the keyword ID to match on.
        /// </summary>
        public DataTable LoadByKeyword(DataTable systemDataTable, int keywordID)
        {
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];

            OleDbParameter sqlParameter = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
            sqlParameters[DESIGNID_INDEX] = sqlParameter;

            DataTable designControllerTable = controller.GetUserDataTable(SP_SELECT_BYKEYWORD, sqlParameters, TABLE_NAME);
            systemDataTable = controller.LoadUserData(systemDataTable, designControllerTable, FIELD_DESIGNID, FIELD_DESIGNISDELETED, FIELD_MODULEITEMKEYWORDKEYWORDID, keywordID);


            controller = null;
            designControllerTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Keyword query narrowed by the deleted flag, with the same -1/0 integer encoding and bool
        /// merge argument as the category-item overload.
        /// </summary>
        public DataTable LoadByKeyword(DataTable systemDataTable, int keywordID, bool isDeleted)
        {
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();
            int tempDeleted = 0;
            if (isDeleted)
            {
                tempDeleted = -1;
            }

            OleDbParameter[] sqlParameters = new OleDbParameter[2];

            OleDbParameter sqlParameter = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
            sqlParameters[DESIGNID_INDEX] = sqlParameter;

            sqlParameter = new OleDbParameter(DESIGNISDELETED_PARAMETERNAME, tempDeleted);
            sqlParameters[DESIGNNAME_INDEX] = sqlParameter;

            DataTable designControllerTable = controller.GetUserDataTable(SP_SELECT_BYKEYWORDANDISDELETED, sqlParameters, TABLE_NAME);

            systemDataTable = controller.LoadUserData(systemDataTable, designControllerTable, FIELD_DESIGNID, FIELD_DESIGNISDELETED, isDeleted);


            controller = null;
            designControllerTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Fetches every design, pictures included, on each call and merges them with no key
        /// filter. Unlike Load, it never reads or fills userDataTable or currentDataTable.
        /// </summary>
        public DataTable LoadForKeyword(DataTable systemDataTable)
        {
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();

            DataTable designControllerTable = controller.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            systemDataTable = controller.LoadUserData(systemDataTable, designControllerTable, FIELD_DESIGNID, FIELD_DESIGNISDELETED);


            controller = null;
            designControllerTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Passes a null user table, which makes the two-table Save reload userDataTable from the
        /// database before writing.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            bool returnValue = false;
            DataTable userdatatable = null;
            returnValue = Save(systemDataTable,userdatatable);
            return returnValue;
        }

        /// <summary>
        /// Pushes every pending row of systemDataTable to the user database, accepting each row as
        /// it is written; the row that failed and the rows after it keep their changes for a later
        /// Save.
        /// </summary>
        public bool Save(DataTable systemDataTable, DataTable userdatatable)
        {
            bool returnValue = false;
            bool updated = false;

            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();
            // The argument always replaces the cached table, even when one is already cached. Find
            // searches this field whenever it is set, so the system table that the loop hands to
            // SaveData below does not override it. Existence checks for every row therefore run
            // against this cached copy.
            userDataTable = userdatatable;
            if (userDataTable == null)
            {
                // The reload uses the query without pictures, so picture columns take part in
                // IsChanged only if the picture-free result still carries them.
                userDataTable = controller.GetUserDataTable(SP_SELECT_ALL_WOPICS, null , TABLE_NAME);
            }
            if (systemDataTable != null)
            {
                // GetChanges returns null when nothing is pending, which skips the loop. The copy
                // is used only for that test.
                DataTable tempDataTable = systemDataTable.GetChanges();
                if (tempDataTable != null)
                {
                    // The same rows are read from the table itself into an array, so each can be
                    // accepted once written (accepting a Deleted row removes it from the table).
                    foreach (DataRow dataRow in systemDataTable.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted))
                    {
                        if (dataRow != null)
                        {
                            // The row's RowState picks Create, Update or Delete.
                            returnValue = SaveData(systemDataTable, dataRow);
                            // A Deleted row's values cannot be read or written, so the ID is
                            // assigned only on live rows. On those, assigning the column its own
                            // value leaves the row Added or Modified.
                            if (dataRow.RowState != DataRowState.Deleted)
                                dataRow[FIELD_DESIGNID] = dataRow[FIELD_DESIGNID];
                            updated = true;
                        }

                        // A failed write stops the walk before AcceptChanges, so the failing row
                        // and every row after it stay pending. Example: with three pending rows
                        // where the second fails, the first is accepted, the method returns false,
                        // and rows two and three wait for the next Save.
                        if (!returnValue)
                            break;
                        dataRow.AcceptChanges();
                    }
                }

                // The table is stored even when nothing was pending, and GetNextID numbers from it
                // afterwards.
                currentDataTable = systemDataTable;
            }

            controller = null;

            // With nothing written (a null table or no pending rows) the result is true; otherwise
            // it is the outcome of the last row attempted.
            if (!updated)
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Writes the caller's row with the given ID to the user database. The stored row is
        /// fetched fresh with SP_SELECT into a local table, which SaveData passes down. The row is
        /// not accepted afterwards, so it stays pending in the caller's table. Returns false when
        /// the table lacks the ID column, no row matches, or the row is unchanged.
        /// </summary>
        public bool Save(DataTable systemDataTable, int id)
        {
            bool returnValue = false;

            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];

            OleDbParameter sqlParameter = new OleDbParameter(DESIGNID_PARAMETERNAME, id);
            sqlParameters[DESIGNID_INDEX] = sqlParameter;

            DataTable userdatatable = controller.GetUserDataTable(SP_SELECT, sqlParameters, TABLE_NAME);
            if (systemDataTable.Columns.Contains(FIELD_DESIGNID))
            {
                // Select with only a filter returns current rows, so a row in Deleted state is
                // never found here and cannot be saved through this overload.
                DataRow[] dataRows = systemDataTable.Select(FIELD_DESIGNID + " = " + id);
                if (dataRows != null)
                {
                    if (dataRows.Length > 0)
                    {
                        // Only the first match is considered, even if several rows share the ID.
                        if (dataRows[0].RowState != DataRowState.Unchanged)
                        {
                            returnValue = SaveData(userdatatable, dataRows[0]);
                        }
                    }
                }
            }
            controller = null;
            userdatatable = null;

            return returnValue;
        }

        /// <summary>
        /// Name-keyed counterpart of Save(DataTable, int). The stored row is fetched by the
        /// formatted name, while the caller's table is filtered by the raw name, and only the first
        /// matching row that is not Unchanged is written.
        /// </summary>
        public bool Save(DataTable systemDataTable, string name)
        {
            bool returnValue = false;

            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();
            CommonFormatFunctions format = new CommonFormatFunctions();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];

            OleDbParameter sqlParameter = new OleDbParameter(DESIGNNAME_PARAMETERNAME, format.FormatStringForSave(name));
            sqlParameters[DESIGNID_INDEX] = sqlParameter;

            DataTable userdatatable = controller.GetUserDataTable(SP_SELECT_BYNAME, sqlParameters, TABLE_NAME);
            if (systemDataTable.Columns.Contains(FIELD_DESIGNNAME))
            {
                // Quotes are doubled so the name forms a valid filter literal; O'Brien becomes
                // DESIGNNAME = 'O''Brien'. A null name filters on the empty string.
                DataRow[] dataRows = systemDataTable.Select(FIELD_DESIGNNAME + " = '" + (name ?? string.Empty).Replace("'", "''") + "'");
                if (dataRows != null)
                {
                    if (dataRows.Length > 0)
                    {
                        if (dataRows[0].RowState != DataRowState.Unchanged)
                        {
                            returnValue = SaveData(userdatatable, dataRows[0]);
                        }
                    }
                }
            }
            controller = null;
            userdatatable = null;
            format = null;

            return returnValue;
        }

        /// <summary>
        /// Dispatches on RowState: Added goes to Create, Modified to Update, and Deleted to Delete.
        /// Unchanged or Detached rows return false.
        /// </summary>
        private bool SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            bool returnValue = false;

            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    returnValue = Create(userDataTable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    returnValue = Update(userDataTable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    returnValue = Delete(userDataTable, systemDataRow);
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Tags an insert with the uppercase name of the handler's ADD change code and hands it to
        /// the three-argument Create.
        /// </summary>
        private bool Create(DataTable userDataTable, DataRow systemDataRow)
        {
            bool returnValue = false;

            string currentChangeCodeText = System.Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            returnValue = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return returnValue;
        }

        /// <summary>
        /// Inserts a design unless the cached user table already holds its ID; in that case the row
        /// goes to Update with the same change code. Update routes back here only when the ID is
        /// absent, so for one state of the cache the two never bounce back and forth.
        /// </summary>
        private bool Create(DataTable userdatatable, DataRow systemDataRow, string currentChangeCodeText)
        {
            bool returnValue = false;

            // The ID column must hold integer text. An empty or DBNull ID prints as an empty
            // string, and Convert.ToInt32 then throws a FormatException.
            int id = Convert.ToInt32(systemDataRow[FIELD_DESIGNID].ToString());

            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();
            CommonFormatFunctions format = new CommonFormatFunctions();
            CommonConvertFunctions convert = new CommonConvertFunctions();

            // The table argument decides only while no user table is cached; Find otherwise
            // searches the cached field.
            bool exists = Exists(userdatatable, id);
            if (exists)
            {
                returnValue = Update(userdatatable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The 13 slots run from 0 to DESIGNLASTUPDATED_INDEX, covering ID through embedded
                // image in index order, with the import flag last. Last-updated, the deleted flag
                // and the change code are not sent on insert.
                OleDbParameter[] sqlParameters = new OleDbParameter[DESIGNLASTUPDATED_INDEX + 1];

                OleDbParameter sqlParameter = new OleDbParameter(DESIGNID_PARAMETERNAME, systemDataRow[FIELD_DESIGNID]);
                sqlParameters[DESIGNID_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(DESIGNNAME_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_DESIGNNAME].ToString()));
                sqlParameters[DESIGNNAME_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(DESIGNFILELOCATION_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_DESIGNFILELOCATION].ToString()));
                sqlParameters[DESIGNFILELOCATION_INDEX] = sqlParameter;

                // When the handler's isNumber rejects the text, the stitch count goes out as 0.
                // Width and height below get the same default from isDecimal and are parsed as
                // decimals.
                int designStitchCount = 0;
                if (controller.isNumber(systemDataRow[FIELD_DESIGNSTITCHCOUNT].ToString()))
                {
                    designStitchCount = Convert.ToInt32(systemDataRow[FIELD_DESIGNSTITCHCOUNT].ToString());
                }
                sqlParameter = new OleDbParameter(DESIGNSTITCHCOUNT_PARAMETERNAME, designStitchCount);
                sqlParameters[DESIGNSTITCHCOUNT_INDEX] = sqlParameter;

                decimal designDesignSize_width = 0;
                if (controller.isDecimal(systemDataRow[FIELD_DESIGNDESIGNSIZE_WIDTH].ToString()))
                {
                    designDesignSize_width = Convert.ToDecimal(systemDataRow[FIELD_DESIGNDESIGNSIZE_WIDTH].ToString());
                }
                sqlParameter = new OleDbParameter(DESIGNDESIGNSIZE_WIDTH_PARAMETERNAME, designDesignSize_width);
                sqlParameters[DESIGNDESIGNSIZE_WIDTH_INDEX] = sqlParameter;

                decimal designDesignSize_height = 0;
                if (controller.isDecimal(systemDataRow[FIELD_DESIGNDESIGNSIZE_HEIGHT].ToString()))
                {
                    designDesignSize_height = Convert.ToDecimal(systemDataRow[FIELD_DESIGNDESIGNSIZE_HEIGHT].ToString());
                }
                sqlParameter = new OleDbParameter(DESIGNDESIGNSIZE_HEIGHT_PARAMETERNAME, designDesignSize_height);
                sqlParameters[DESIGNDESIGNSIZE_HEIGHT_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(DESIGNDESIGNSIZE_MEASUREMENT_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_DESIGNDESIGNSIZE_MEASUREMENT].ToString()));
                sqlParameters[DESIGNDESIGNSIZE_MEASUREMENT_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(DESIGNDESIGNEDBY_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_DESIGNDESIGNEDBY].ToString()));
                sqlParameters[DESIGNDESIGNEDBY_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(DESIGNCOMPANYNAME_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_DESIGNCOMPANYNAME].ToString()));
                sqlParameters[DESIGNCOMPANYNAME_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(DESIGNDESCRIPTION_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_DESIGNDESCRIPTION].ToString()));
                sqlParameters[DESIGNDESCRIPTION_INDEX] = sqlParameter;

                // The rating is passed as the raw column value, without the parsing Update
                // applies.
                sqlParameter = new OleDbParameter(DESIGNRATINGID_PARAMETERNAME, systemDataRow[FIELD_DESIGNRATINGID]);
                sqlParameters[DESIGNRATINGID_INDEX] = sqlParameter;

                sqlParameter = new OleDbParameter(DESIGNEMBEDDEDIMAGE_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_DESIGNEMBEDDEDIMAGE].ToString()));
                sqlParameters[DESIGNEMBEDDEDIMAGE_INDEX] = sqlParameter;
 
                // The import flag is parsed from its text to a bool, then converted to the
                // handler's integer form.
                sqlParameter = new OleDbParameter(DESIGNNEEDSTOBEIMPORTED_PARAMETERNAME, controller.ConvertBooleanToInt(convert.ConvertStringToBoolean(systemDataRow[FIELD_DESIGNNEEDSTOBEIMPORTED].ToString())));
                sqlParameters[DESIGNLASTUPDATED_INDEX] = sqlParameter;

                returnValue = controller.ExecuteSproc(SP_INSERT, sqlParameters, controller.UserConnectionString);

                if (returnValue)
                {
                    // The ID slot's value is written back into the row only when its text differs
                    // from the row's ID.
                    if ((sqlParameters[DESIGNID_INDEX].Value.ToString() != systemDataRow[FIELD_DESIGNID].ToString()))
                    {
                        systemDataRow[FIELD_DESIGNID] = sqlParameters[DESIGNID_INDEX].Value;
                    }
                    // When the row names a category item, a link from that item to this design's
                    // ID is saved. The link's result becomes the method's result, so a failed link
                    // makes the whole insert report false.
                    if (!string.IsNullOrEmpty(systemDataRow[FIELD_DESIGNCATEGORYITEMID].ToString()))
                    {
                        int categoryItemID = Convert.ToInt32(systemDataRow[FIELD_DESIGNCATEGORYITEMID].ToString());
                        int moduleItemID = Convert.ToInt32(systemDataRow[FIELD_DESIGNID].ToString()); 
                        returnValue = SaveModuleItemCategoryItem(categoryItemID, moduleItemID);
                    }
                    
                }
            }
            controller = null;
            format = null;
            convert = null;
            return returnValue;
        }

        /// <summary>
        /// Tags a write with the uppercase name of the CHANGE code and hands it to the
        /// three-argument Update.
        /// </summary>
        private bool Update(DataTable userdatatable, DataRow systemDataRow)
        {
            bool returnValue = false;

            string currentChangeCodeText = System.Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            returnValue = Update(userdatatable, systemDataRow, currentChangeCodeText);

            return returnValue;
        }

        /// <summary>
        /// Writes a design that the cached user table already holds, or routes it to Create when
        /// the ID is absent. An unchanged row returns true without calling the database.
        /// </summary>
        private bool Update(DataTable userdatatable, DataRow systemDataRow, string currentChangeCodeText)
        {
            bool returnValue = false;

            int id = Convert.ToInt32(systemDataRow[FIELD_DESIGNID].ToString());

            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();
            CommonFormatFunctions format = new CommonFormatFunctions();
            CommonConvertFunctions convert = new CommonConvertFunctions();

            bool exists = Exists(userdatatable,id);
            if (!exists)//It is not yet online, we need to add it.
            {
                returnValue = Create(userdatatable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The lookup passes the userDataTable field, not the table argument. If the field
                // has no such row, the design is treated as changed and written anyway.
                DataRow userDataRow = Find(userDataTable, id);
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
                    // The 14 slots hold every value one place below its index name, with the ID in
                    // the last slot (DESIGNISDELETED_INDEX). Because arguments bind by position,
                    // the procedure receives the fields first and the ID last. Example: the name
                    // goes to slot 0 and the file location to slot 1.
                    OleDbParameter[] sqlParameters = new OleDbParameter[DESIGNISDELETED_INDEX + 1];

                    OleDbParameter sqlParameter = new OleDbParameter(DESIGNID_PARAMETERNAME, systemDataRow[FIELD_DESIGNID]);
                    sqlParameters[DESIGNISDELETED_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(DESIGNNAME_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_DESIGNNAME].ToString()));
                    sqlParameters[DESIGNID_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(DESIGNFILELOCATION_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_DESIGNFILELOCATION].ToString()));
                    sqlParameters[DESIGNNAME_INDEX] = sqlParameter;

                    int designStitchCount = 0;
                    if (controller.isNumber(systemDataRow[FIELD_DESIGNSTITCHCOUNT].ToString()))
                    {
                        designStitchCount = Convert.ToInt32(systemDataRow[FIELD_DESIGNSTITCHCOUNT].ToString());
                    }
                    sqlParameter = new OleDbParameter(DESIGNSTITCHCOUNT_PARAMETERNAME, designStitchCount);
                    sqlParameters[DESIGNFILELOCATION_INDEX] = sqlParameter;

                    decimal designDesignSize_width = 0;
                    if (controller.isDecimal(systemDataRow[FIELD_DESIGNDESIGNSIZE_WIDTH].ToString()))
                    {
                        designDesignSize_width = Convert.ToDecimal(systemDataRow[FIELD_DESIGNDESIGNSIZE_WIDTH].ToString());
                    }
                    sqlParameter = new OleDbParameter(DESIGNDESIGNSIZE_WIDTH_PARAMETERNAME, designDesignSize_width);
                    // Width, height and rating get explicit OleDb types (Decimal, Decimal,
                    // Integer) instead of the type inferred from the value.
                    sqlParameter.OleDbType = OleDbType.Decimal;
                    sqlParameters[DESIGNSTITCHCOUNT_INDEX] = sqlParameter;

                    decimal designDesignSize_height = 0;
                    if (controller.isDecimal(systemDataRow[FIELD_DESIGNDESIGNSIZE_HEIGHT].ToString()))
                    {
                        designDesignSize_height = Convert.ToDecimal(systemDataRow[FIELD_DESIGNDESIGNSIZE_HEIGHT].ToString());
                    }
                    sqlParameter = new OleDbParameter(DESIGNDESIGNSIZE_HEIGHT_PARAMETERNAME, designDesignSize_height);
                    sqlParameter.OleDbType = OleDbType.Decimal;
                    sqlParameters[DESIGNDESIGNSIZE_WIDTH_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(DESIGNDESIGNSIZE_MEASUREMENT_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_DESIGNDESIGNSIZE_MEASUREMENT].ToString()));
                    sqlParameters[DESIGNDESIGNSIZE_HEIGHT_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(DESIGNDESIGNEDBY_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_DESIGNDESIGNEDBY].ToString()));
                    sqlParameters[DESIGNDESIGNSIZE_MEASUREMENT_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(DESIGNCOMPANYNAME_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_DESIGNCOMPANYNAME].ToString()));
                    sqlParameters[DESIGNDESIGNEDBY_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(DESIGNDESCRIPTION_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_DESIGNDESCRIPTION].ToString()));
                    sqlParameters[DESIGNCOMPANYNAME_INDEX] = sqlParameter;

                    // Unlike in Create, the rating is parsed here; text that isNumber rejects goes
                    // out as 0.
                    int ratingID = 0;
                    if (controller.isNumber(systemDataRow[FIELD_DESIGNRATINGID].ToString()))
                    {
                        ratingID = Convert.ToInt32(systemDataRow[FIELD_DESIGNRATINGID].ToString());
                    }
                    sqlParameter = new OleDbParameter(DESIGNRATINGID_PARAMETERNAME, ratingID);
                    sqlParameter.OleDbType = OleDbType.Integer;
                    sqlParameters[DESIGNDESCRIPTION_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(DESIGNEMBEDDEDIMAGE_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_DESIGNEMBEDDEDIMAGE].ToString()));
                    sqlParameters[DESIGNRATINGID_INDEX] = sqlParameter;

                    // The deleted flag goes out in the handler's integer form, while the import
                    // flag in slot 12 is passed as a bool.
                    sqlParameter = new OleDbParameter(DESIGNISDELETED_PARAMETERNAME, controller.ConvertBooleanToInt(convert.ConvertStringToBoolean(systemDataRow[FIELD_DESIGNISDELETED].ToString())));
                    sqlParameters[DESIGNEMBEDDEDIMAGE_INDEX] = sqlParameter;

                    sqlParameter = new OleDbParameter(DESIGNNEEDSTOBEIMPORTED_PARAMETERNAME, convert.ConvertStringToBoolean(systemDataRow[FIELD_DESIGNNEEDSTOBEIMPORTED].ToString()));
                    sqlParameters[DESIGNLASTUPDATED_INDEX] = sqlParameter;

                    // The update's result is the method's result unless a category link is saved
                    // below.
                    returnValue = controller.ExecuteSproc(SP_UPDATE, sqlParameters, controller.UserConnectionString);

                    if (returnValue)
                    {
                        // As in Create, a successful write re-saves the category link when the row
                        // names one, and the link's result replaces the update's.
                        if (!string.IsNullOrEmpty(systemDataRow[FIELD_DESIGNCATEGORYITEMID].ToString()))
                        {
                            int categoryItemID = Convert.ToInt32(systemDataRow[FIELD_DESIGNCATEGORYITEMID].ToString());
                            int moduleItemID = Convert.ToInt32(systemDataRow[FIELD_DESIGNID].ToString()); 
                            returnValue = SaveModuleItemCategoryItem(categoryItemID, moduleItemID);
                        }
                    }
                }
                else
                {
                    returnValue = true;
                }

            }
            controller = null;
            format = null;
            convert = null;

            return returnValue;
        }

        /// <summary>
        /// Marks a design deleted in the user database. The deleted flag is set on a detached copy,
        /// so the row in the caller's table is left as it was. If the cached user table lacks the
        /// ID, the row is inserted first. SP_DELETE then runs with the ID, and Delete returns that
        /// procedure's result.
        /// </summary>
        private bool Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            bool returnValue = false;

            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();
            string currentChangeCodeText = System.Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            int id = 0;
            // Values of a row in Deleted state cannot be read, so such a row is first copied from
            // its original values into a detached row.
            if (systemDataRow.RowState == DataRowState.Deleted)
            {
                // NewRow gives a detached row with the table's schema, so the original values can
                // be copied column by column.
                DataRow originalRow = systemDataRow.Table.NewRow();
                foreach (DataColumn column in systemDataRow.Table.Columns)
                    originalRow[column] = systemDataRow[column, DataRowVersion.Original];
                systemDataRow = originalRow;
            }
            // The copy is detached, so this test passes for it and for any row that was never
            // deleted.
            if (systemDataRow.RowState != DataRowState.Deleted)
            {
                id = Convert.ToInt32(systemDataRow[FIELD_DESIGNID].ToString());
                systemDataRow[FIELD_DESIGNISDELETED] = true;

                // Exists(int) searches the cached user table; the userDataTable argument, which
                // shadows the field here, is used only by Create.
                bool exists = Exists(id);

                if (!exists)//If it is not in the database yet, add it.
                {
                    returnValue = Create(userDataTable, systemDataRow, currentChangeCodeText);
                }
                OleDbParameter[] sqlParameters = new OleDbParameter[1];

                OleDbParameter sqlParameter = new OleDbParameter(DESIGNID_PARAMETERNAME, systemDataRow[FIELD_DESIGNID]);
                sqlParameters[DESIGNID_INDEX] = sqlParameter;

                // This call runs whether or not the row had to be created first, and its result
                // overwrites Create's.
                returnValue = controller.ExecuteSproc(SP_DELETE, sqlParameters, controller.UserConnectionString);
            }
            controller = null;

            return returnValue;
        }

        /// <summary>
        /// Queries the database for one ID on every call and filters the result to that ID. Returns
        /// null when the result lacks the DESIGNID column and an empty array when no row matches;
        /// nothing is cached.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];

            OleDbParameter sqlParameter = new OleDbParameter(DESIGNID_PARAMETERNAME, id);
            sqlParameters[DESIGNID_INDEX] = sqlParameter;

            DataTable designControllerTable = controller.GetUserDataTable(SP_SELECT, sqlParameters, TABLE_NAME);

            DataRow[] dataRows = null;
            if (designControllerTable.Columns.Contains(FIELD_DESIGNID))
            {
                dataRows = designControllerTable.Select(FIELD_DESIGNID + " = " + id);
            }

            controller = null;
            designControllerTable = null;

            return dataRows;
        }

        /// <summary>
        /// Looks an ID up in the cached user table and returns the first match or null. The search
        /// always runs on the userDataTable field. An argument is used only when the field is still
        /// null, and it then becomes the cache. If both are null, the cache is filled by
        /// Load(currentDataTable), and that call's returned table is what gets stored.
        /// </summary>
        public DataRow Find(DataTable userdatatable, int id)
        {
            DataRow returnRow = null;
            DataRow[] dataRows;
            if (userdatatable == null)
            {
                userdatatable = this.userDataTable;                
            }
            if (this.userDataTable == null)
            {
              this.userDataTable = userdatatable;
            }
            if (this.userDataTable == null)
            {
                this.userDataTable = Load(this.currentDataTable);
            }
            // Convert casts the ID column so the comparison is numeric even when the column holds
            // text. For id 42 the filter reads Convert(DESIGNID, 'System.Int32') = 42.
            dataRows = this.userDataTable.Select("Convert(" + FIELD_DESIGNID + ", 'System.Int32') = " + id);
            if (dataRows != null)
            {
                if (dataRows.Length > 0)
                {
                    returnRow = dataRows[0];
                }
            }

            return returnRow;
        }

        /// <summary>
        /// Fetches by category item and keeps the rows whose category-item column equals the ID.
        /// Returns an empty array, never null, when the query gives no table, the column is
        /// missing, or nothing matches.
        /// </summary>
        public DataRow[] FindByCategoryItem(int categoryItemID)
        {
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();

            OleDbParameter[] sqlParameters = new OleDbParameter[1];

            OleDbParameter sqlParameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            sqlParameters[DESIGNID_INDEX] = sqlParameter;

            DataTable designControllerTable = controller.GetUserDataTable(SP_SELECT_BYCATEGORYITEM, sqlParameters, TABLE_NAME);
            DataRow[] dataRows = new DataRow[0];
            if (designControllerTable != null)
            {
                // The column checked is the same one FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID
                // names.
                if (designControllerTable.Columns.Contains(FIELD_DESIGNCATEGORYITEMID))
                {
                    dataRows = designControllerTable.Select(FIELD_DESIGNCATEGORYITEMID + " = " + categoryItemID);
                }
            }

            controller = null;
            designControllerTable = null;

            return dataRows;
        }

        /// <summary>
        /// True when Find locates the ID. Since Find searches the cached field whenever it is set,
        /// the table argument matters only while nothing is cached.
        /// </summary>
        public bool Exists(DataTable dataTable, int id)
        {
            bool returnValue = false;

            DataRow dataRow = Find(dataTable,id);

            if (dataRow != null)
            {
                returnValue = true;
            }

            return returnValue;

        }

        /// <summary>
        /// Same as the two-argument Exists, with the cached table passed in.
        /// </summary>
        public bool Exists(int id)
        {
            bool returnValue = false;

            DataRow dataRow = Find(userDataTable, id);

            if (dataRow != null)
            {
                returnValue = true;
            }

            return returnValue;

        }

        /// <summary>
        /// Compares sixteen columns by their string forms and returns true on the first difference;
        /// it returns false when either row is null. DBNull and an empty string both print as
        /// empty, so they count as equal. Equal decimals printed with different scale, such as 5
        /// and 5.0, count as changed. Both rows need every listed column, or the indexer throws.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool returnValue = false;

            if (userDataRow != null && systemDataRow != null)
            {
                if (userDataRow[FIELD_DESIGNID].ToString() != systemDataRow[FIELD_DESIGNID].ToString() ||
                    userDataRow[FIELD_DESIGNNAME].ToString() != systemDataRow[FIELD_DESIGNNAME].ToString() ||
                    userDataRow[FIELD_DESIGNFILELOCATION].ToString() != systemDataRow[FIELD_DESIGNFILELOCATION].ToString() ||
                    userDataRow[FIELD_DESIGNSTITCHCOUNT].ToString() != systemDataRow[FIELD_DESIGNSTITCHCOUNT].ToString() ||
                    userDataRow[FIELD_DESIGNDESIGNSIZE_WIDTH].ToString() != systemDataRow[FIELD_DESIGNDESIGNSIZE_WIDTH].ToString() ||
                    userDataRow[FIELD_DESIGNDESIGNSIZE_HEIGHT].ToString() != systemDataRow[FIELD_DESIGNDESIGNSIZE_HEIGHT].ToString() ||
                    userDataRow[FIELD_DESIGNDESIGNSIZE_MEASUREMENT].ToString() != systemDataRow[FIELD_DESIGNDESIGNSIZE_MEASUREMENT].ToString() ||
                    userDataRow[FIELD_DESIGNDESIGNEDBY].ToString() != systemDataRow[FIELD_DESIGNDESIGNEDBY].ToString() ||
                    userDataRow[FIELD_DESIGNCOMPANYNAME].ToString() != systemDataRow[FIELD_DESIGNCOMPANYNAME].ToString() ||
                    userDataRow[FIELD_DESIGNRATINGID].ToString() != systemDataRow[FIELD_DESIGNRATINGID].ToString() ||
                    userDataRow[FIELD_DESIGNDESCRIPTION].ToString() != systemDataRow[FIELD_DESIGNDESCRIPTION].ToString() ||
                    userDataRow[FIELD_DESIGNEMBEDDEDIMAGE].ToString() != systemDataRow[FIELD_DESIGNEMBEDDEDIMAGE].ToString() ||
                    userDataRow[FIELD_DESIGNLASTUPDATED].ToString() != systemDataRow[FIELD_DESIGNLASTUPDATED].ToString() ||
                    userDataRow[FIELD_DESIGNISDELETED].ToString() != systemDataRow[FIELD_DESIGNISDELETED].ToString() ||
                    userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString() ||
                    userDataRow[FIELD_DESIGNNEEDSTOBEIMPORTED].ToString() != systemDataRow[FIELD_DESIGNNEEDSTOBEIMPORTED].ToString()
                    )
                {
                    returnValue = true;
                }
                
            }

            return returnValue;

        }

        /// <summary>
        /// Adds a link between a category item and a design and saves it through
        /// ModuleItemCategoryItems, always with module ID 2. The link table is loaded once per
        /// instance into moduleItemCategoryItemDataTable and reused by later calls.
        /// </summary>
        private bool SaveModuleItemCategoryItem(int categoryItemID, int moduleItemID)
        {
            bool returnValue = false;

            int moduleID = 2;
            ModuleItemCategoryItems moduleItemsCategoryItems = new ModuleItemCategoryItems();
            if (moduleItemCategoryItemDataTable == null)
            {
                moduleItemCategoryItemDataTable = moduleItemsCategoryItems.Load();
            }

            returnValue = moduleItemsCategoryItems.Add(moduleItemCategoryItemDataTable, categoryItemID, moduleID, moduleItemID);
            // The returned value is Save's result.
            returnValue = moduleItemsCategoryItems.Save();

      
            moduleItemsCategoryItems = null;

            return returnValue;
        }

        /// <summary>
        /// Reads MAXID from the last row SP_SELECT_MAXID returns. A null table, no rows or an empty
        /// value give 0; a single row with MAXID 57 gives 57.
        /// </summary>
        public int GetMaxID(DataTable systemDataTable)
        {
            int returnValue = 0;
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();

            DataTable designControllerTable = controller.GetUserDataTable(SP_SELECT_MAXID, null, TABLE_NAME);

            if (designControllerTable != null && designControllerTable.Rows.Count > 0 && !string.IsNullOrEmpty(designControllerTable.Rows[designControllerTable.Rows.Count - 1][FIELD_DESIGNMAXID].ToString()))
            {
                returnValue = Convert.ToInt32(designControllerTable.Rows[designControllerTable.Rows.Count - 1][FIELD_DESIGNMAXID].ToString());
            }

            controller = null;

            return returnValue;
        }

        /// <summary>
        /// Determines the next ID using the max plus 1 method.
        /// </summary>
        /// <returns>nextID</returns>
        public int GetNextID()
        {
            // The handler receives currentDataTable, the last number handed out and the ID column
            // name. Its result becomes the stored nextID, so repeated calls build on one another.
            easyEmbFileSystemUserDAO_Handler controller = new easyEmbFileSystemUserDAO_Handler();

            nextID = controller.GetNextID(currentDataTable, nextID, FIELD_DESIGNID);
            controller = null;

            return nextID;
        }

        /// <summary>
        /// Determines the next id using the max + 1 method with a forced start number
        /// </summary>
        /// <param name="nextid"></param>
        /// <returns>the new id number</returns>
        public int GetNextID(int nextid)
        {
            // Setting nextID first lets the handler continue from the forced number instead of the
            // last one handed out.
            nextID = nextid;

            nextID = GetNextID();
            
            return nextID;
        }
    }
}
