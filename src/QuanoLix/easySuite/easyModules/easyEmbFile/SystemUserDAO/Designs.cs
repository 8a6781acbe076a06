/*
 * Gives the program a DataTable view of design records, read through
 * easyEmbFileSystemUserDAO_Handler either by stored procedure with positional OLE DB parameters or
 * by a SQL string built from the handler's fragments. Each load passes a non-null system result
 * through a matching UserDesigns method, sets the table name, stores the table in currentDataTable
 * and calls AcceptChanges. The Find, Add, Change and Remove methods then filter or edit that
 * shared table; most of them load one first when it is null or empty, and the overloads that take
 * a DataTable replace it before they run. Edits stay in memory until Save hands the tables to
 * UserDesigns, and new rows take their ids from GetNextID, which caches the highest id seen.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;

#endregion

namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
    /// <summary>
    /// Data access for design records. Each load stores its result in currentDataTable, and most
    /// Find, Add, Change and Remove calls work on that table, so the last load decides what they
    /// see. Changes stay in memory until Save passes them to UserDesigns.
    /// </summary>
    public class Designs
    {
        #region Public DataTable Objects

        /// <summary>
        /// The table the last load, find or save left behind. A null table, or one with no columns
        /// and no rows (a bare new DataTable), counts as "not loaded" and makes the Find and Add
        /// methods load first.
        /// </summary>
        public DataTable currentDataTable;
        /// <summary>
        /// Only the parameterless Load and Save fill this. Save hands it to UserDesigns next to
        /// currentDataTable.
        /// </summary>
        public DataTable userDataTable;
        /// <summary>
        /// Passed to UserDesigns before each save. Save adopts the one UserDesigns returns only
        /// while this is still null.
        /// </summary>
        public DataTable moduleItemCategoryItemDataTable;

        #endregion

        #region Strings Variables for Table Names, Field Names

        /// <summary>
        /// Every loaded table is renamed to this value after the UserDesigns merge, and the SQL
        /// scripts use it after FROM. DESIGN_TABLE_NAME holds the same text and qualifies the
        /// columns in those scripts.
        /// </summary>
        public readonly string TABLE_NAME = "DESIGN";
        public readonly string PLURAL_TABLE_NAME = "DESIGNS";
        /// <summary>
        /// This name and the other table names below are used only by the two SQL builders, as join
        /// targets and as column qualifiers.
        /// </summary>
        public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
        public readonly string MODULEITEMCATEGORYITEM_TABLE_NAME = "MODULEITEMCATEGORYITEM";
        public readonly string DESIGN_TABLE_NAME = "DESIGN";
        public readonly string KEYWORD_TABLE_NAME = "KEYWORD";
        public readonly string MODULEITEMKEYWORD_TABLE_NAME = "MODULEITEMKEYWORD";
        public readonly string RATING_TABLE_NAME = "RATING";

        /// <summary>
        /// The Find filters match on this column and Add fills it from GetNextID, so it has to be
        /// present in a table for lookups by id to find anything.
        /// </summary>
        public readonly string FIELD_DESIGNID = "DESIGNID";
        public readonly string FIELD_DESIGNCATEGORYITEMID = "DESIGNCATEGORYITEMID";
        public readonly string FIELD_DESIGNNAME = "DESIGNNAME";
        /// <summary>
        /// FindAllByFileLocation filters on this column, and Add and Change write it only after
        /// ConvertSpecialCharacters, so the stored text may differ from the path the caller passed.
        /// </summary>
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
        /// <summary>
        /// Remove sets this flag to true instead of deleting the row, and Add sets it to false on
        /// each new row.
        /// </summary>
        public readonly string FIELD_DESIGNISDELETED = "DESIGNISDELETED";
        public readonly string FIELD_DESIGNCHANGECODE = "CHANGECODE";
        /// <summary>
        /// Add writes this column through ConvertBooleanToInt, so it holds a number.
        /// </summary>
        public readonly string FIELD_DESIGNNEEDSTOBEIMPORTED = "DESIGNNEEDSTOBEIMPORTED";
        /// <summary>
        /// GetMaxID reads this column from the last row of the max-id procedure's result.
        /// </summary>
        public readonly string FIELD_DESIGNMAXID = "MAXID";

        /// <summary>
        /// getMainSelectScript uses this name as the alias for the category link's category id.
        /// LoadByCategoryItem(string) reads it from the CategoryItems result, and
        /// FindByCategoryItem(int) filters on it.
        /// </summary>
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        /// <summary>
        /// FindByCategoryItem(string) filters on this column with LIKE, so it has to be present in
        /// the current table.
        /// </summary>
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";

        /// <summary>
        /// Find(designID, moduleItemCategoryItemID) needs this column next to DESIGNID. Otherwise
        /// it finds nothing.
        /// </summary>
        public readonly string FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
        /// <summary>
        /// These two link columns form the join path in getMainSelectScript: design id to module
        /// item id, then category item id to CATEGORYITEM.
        /// </summary>
        public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMID = "MODULEITEMCATEGORYITEMMODULEITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMISDELETED = "MODULEITEMCATEGORYITEMISDELETED";

        /// <summary>
        /// Serves as the join key into KEYWORD and also as the alias given to the link table's
        /// keyword id in getMainSelectScript_Keyword.
        /// </summary>
        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        /// <summary>
        /// FindByKeyword matches on this column from the keyword join.
        /// </summary>
        public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";

        /// <summary>
        /// The keyword link table is joined on these two columns, module item id to design id and
        /// keyword id to KEYWORD.
        /// </summary>
        public readonly string FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMID = "MODULEITEMKEYWORDMODULEITEMID";
        public readonly string FIELD_MODULEITEMKEYWORDISDELETED = "MODULEITEMKEYWORDISDELETED";

        /// <summary>
        /// Each SQL builder joins RATING on this column, matched against the design's rating id.
        /// </summary>
        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";
        public readonly string FIELD_RATINGIMAGEFILENAME = "RATINGIMAGEFILENAME";
        public readonly string FIELD_RATINGEMBEDDEDIMAGE = "RATINGEMBEDDEDIMAGE";

        /// <summary>
        /// These are stored procedure names passed to GetSystemDataTable. Each has to exist in the
        /// database with the parameters, in the positions, that the calling method fills.
        /// </summary>
        public readonly string SP_SELECT = "DESIGN_SELECT";
        public readonly string SP_SELECT_ALL = "DESIGN_SELECT_ALL";
        public readonly string SP_SELECT_ALL_WOPICS = "DESIGN_SELECT_ALL_WOPICS";
        public readonly string SP_SELECT_BYNAME = "DESIGN_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMODULE = "DESIGN_SELECT_BYMODULE";
        public readonly string SP_SELECT_BYCATEGORYITEM = "DESIGN_SELECT_BYCATEGORYITEM";
        public readonly string SP_SELECT_BYCATEGORYITEMNAME = "DESIGN_SELECT_BYCATEGORYITEMNAME";
        /// <summary>
        /// The two ...ANDISDELETED procedures and their WOPICS form get two parameters each: the
        /// category item or keyword id in slot 0 and the flag in slot 1.
        /// </summary>
        public readonly string SP_SELECT_BYCATEGORYITEMANDISDELETED = "DESIGN_SELECT_BYCATEGORYITEMANDISDELETED";
        public readonly string SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS = "DESIGN_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS";
        public readonly string SP_SELECT_BYFILELOCATION = "DESIGN_SELECT_BYFILELOCATION";
        public readonly string SP_SELECT_BYKEYWORD = "DESIGN_SELECT_BYKEYWORD";
        public readonly string SP_SELECT_BYKEYWORDANDISDELETED = "DESIGN_SELECT_BYKEYWORDANDISDELETED";
        /// <summary>
        /// LoadTop gets a row count as its only parameter. Add calls it with 1 to get a table
        /// layout.
        /// </summary>
        public readonly string SP_SELECT_TOP = "DESIGN_SELECT_TOP";
        /// <summary>
        /// Called with no parameters. GetMaxID expects a MAXID column in its result.
        /// </summary>
        public readonly string SP_SELECT_MAXID = "DESIGN_SELECT_MAXID";

        public readonly string SP_INSERT = "DESIGN_INSERT";
        public readonly string SP_UPDATE = "DESIGN_UPDATE";
        public readonly string SP_DELETE = "DESIGN_DELETE";

        #endregion

        #region Integer Variables for Table Field Indexes

        /// <summary>
        /// These indexes are also used as slots in the OLE DB parameter arrays below: 0 for the
        /// first parameter, 1 for the second. OLE DB binds parameters by position, not by name, so
        /// changing these values changes which value each stored procedure receives.
        /// </summary>
        public readonly int DESIGNID_INDEX = 0;
        /// <summary>
        /// The two-parameter loads use this index as slot 1 of the parameter array, whatever the
        /// parameter is.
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
        public readonly int DESIGNCHANGECODE_INDEX = 14;

        #endregion

        #region String Variables for SQLServer Parameter Names

        /// <summary>
        /// The names label the OLE DB parameters. Because binding is by position, the slot each one
        /// takes in the array decides which procedure argument receives it.
        /// </summary>
        public readonly string DESIGNID_PARAMETERNAME = "@DesignID";
        public readonly string DESIGNNAME_PARAMETERNAME = "@DesignName";
        public readonly string DESIGNFILELOCATION_PARAMETERNAME = "@DesignFileLocation";
        public readonly string DESIGNSTITCHCOUNT_PARAMETERNAME = "@DesignStitchCount";
        public readonly string DESIGNDESIGNSIZE_WIDTH_PARAMETERNAME = "@DesignDesignSize_Width";
        public readonly string DESIGNDESIGNSIZE_HEIGHT_PARAMETERNAME = "@DesignDesignSize_Height";
        public readonly string DESIGNDESIGNSIZE_MEASUREMENT_PARAMETERNAME = "@DesignDesignSize_Measurement";
        public readonly string DESIGNDESIGNEDBY_PARAMETERNAME = "@DesignDesignedBy";
        public readonly string DESIGNCOPMANYNAME_PARAMETERNAME = "@DesignCompanyName";
        public readonly string DESIGNRATINGID_PARAMETERNAME = "@DesignRatingID";
        public readonly string DESIGNNEMBEDDEDIMAGE_PARAMETERNAME = "@DesignEmbeddedImage";
        public readonly string DESIGNLASTUPDATED_PARAMETERNAME = "@DesignLastUpdated";
        /// <summary>
        /// LoadByCategoryItem and LoadByKeyword use this name for the flag, while
        /// GetCountByCategoryItem uses ISDELETED_PARAMETERNAME. Both go into slot 1, so the same
        /// procedure gets the flag in the same place.
        /// </summary>
        public readonly string DESIGNISDELETED_PARAMETERNAME = "@DesignIsDeleted";
        public readonly string DESIGNCHANGECODE_PARAMETERNAME = "@DesignChangeCode";
        public readonly string MODULEDESIGNMODULEID_PARAMETERNAME = "@ModuleDesignModuleID";
        /// <summary>
        /// Used only by LoadTop, as the single parameter in slot 0.
        /// </summary>
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        /// <summary>
        /// Goes in slot 0 for the category-item procedures. KEYWORDID_PARAMETERNAME takes the same
        /// slot for the keyword procedures.
        /// </summary>
        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string CATEGORYITEMNAME_PARAMETERNAME = "@CategoryItemName";
        public readonly string KEYWORDID_PARAMETERNAME = "@KeywordID";
        public readonly string ISDELETED_PARAMETERNAME = "@IsDeleted";

        #endregion

        #region Private Integer Variables

        /// <summary>
        /// Cache for GetNextID. Zero means "not yet read from the database". After the first call
        /// it holds the last number handed out, so numbers keep rising within one instance without
        /// a new query each time.
        /// </summary>
        private int nextID = 0;

        #endregion

        #region Constructor

        /// <summary>
        /// Nothing is loaded here. The three tables start null and nextID starts at zero, so the
        /// first Find, Add, Change or Remove triggers the needed load.
        /// </summary>
        public Designs()
        {
        }

        #endregion

        #region Load DataTable Methods

        /// <summary>
        /// Loads every design, then lets UserDesigns merge in its own rows. This is the only load
        /// that also keeps the user-level table, which Save needs.
        /// </summary>
        public DataTable Load()
        {
            // The empty table is only a starting value. The handler's result replaces it, so a
            // null from the handler is returned as null.
            DataTable dataTable = new DataTable();

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            // A null parameter array, because the select-all procedure takes no arguments.
            dataTable = easyEmbFileSystemUserDAO_Handler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dataTable != null)
            {
                UserDesigns userDesigns = new UserDesigns();
                // UserDesigns gets the system rows and returns the table that is used from here
                // on. It may not be the same object that went in.
                dataTable = userDesigns.Load(dataTable);
                // The name is set after the merge, so the returned table carries TABLE_NAME
                // whatever UserDesigns called it.
                dataTable.TableName = TABLE_NAME;

                this.currentDataTable = dataTable;
                // userDataTable is set here, from the UserDesigns instance that did the merge.
                // Save gives it back to UserDesigns.
                this.userDataTable = userDesigns.userDataTable;

                // Marks every loaded row as Unchanged, so rows that were only read are not treated
                // as additions or edits when the table is saved later.
                this.currentDataTable.AcceptChanges();

                // Dropping the reference only lets the helper be collected. No other cleanup
                // happens here.
                userDesigns = null;
            }

            // When the handler returns null, neither currentDataTable nor userDataTable changes,
            // and the caller gets null.
            easyEmbFileSystemUserDAO_Handler = null;

            return dataTable;
        }

        /// <summary>
        /// Same as Load, but from the procedure that leaves out pictures. userDataTable is left as
        /// it was.
        /// </summary>
        public DataTable LoadWithoutPics()
        {
            DataTable dataTable = new DataTable();

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            // Same call as in Load, but with the procedure that leaves out pictures. The table
            // name argument stays the same.
            dataTable = easyEmbFileSystemUserDAO_Handler.GetSystemDataTable(SP_SELECT_ALL_WOPICS, null, TABLE_NAME);
            if (dataTable != null)
            {
                UserDesigns userDesigns = new UserDesigns();
                // The no-pictures merge is done by its own UserDesigns method, so user rows also
                // come in without pictures.
                dataTable = userDesigns.LoadWithoutPics(dataTable);
                dataTable.TableName = TABLE_NAME;

                this.currentDataTable = dataTable;

                // The rows are marked Unchanged just as in Load. A later Save then sees only edits
                // made after this call.
                this.currentDataTable.AcceptChanges();

                userDesigns = null;
            }

            easyEmbFileSystemUserDAO_Handler = null;

            return dataTable;
        }

        /// <summary>
        /// Loads one design by id. Returns null when the handler returns null, and currentDataTable
        /// then keeps its old value.
        /// </summary>
        public DataTable Load(int id)
        {
            DataTable dataTable = new DataTable();

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            // One slot is enough, because the select-by-id procedure takes a single argument at
            // position 0.
            OleDbParameter[] sqlParam = new OleDbParameter[1];
            OleDbParameter sp = new OleDbParameter(DESIGNID_PARAMETERNAME, id);
            sqlParam[DESIGNID_INDEX] = sp;
            dataTable = easyEmbFileSystemUserDAO_Handler.GetSystemDataTable(SP_SELECT, sqlParam, TABLE_NAME);
            if (dataTable != null)
            {
                UserDesigns userDesigns = new UserDesigns();
                // The id goes to UserDesigns as well, so user-level rows are limited to the same
                // design.
                dataTable = userDesigns.Load(dataTable, id);
                dataTable.TableName = TABLE_NAME;

                this.currentDataTable = dataTable;

                this.currentDataTable.AcceptChanges();

                userDesigns = null;
            }

            easyEmbFileSystemUserDAO_Handler = null;

            return dataTable;
        }

        /// <summary>
        /// Returns null and leaves currentDataTable unchanged when the handler returns null, just
        /// as Load(id) does.
        /// </summary>
        public DataTable Load(string name)
        {
            DataTable dataTable = new DataTable();

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            OleDbParameter[] sqlParam = new OleDbParameter[1];
            // The name goes through FormatStringForSave so it is in the same form as stored names
            // when it reaches the procedure.
            OleDbParameter sp = new OleDbParameter(DESIGNNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(name));
            // Slot 0 through DESIGNID_INDEX, even though this parameter carries the name.
            sqlParam[DESIGNID_INDEX] = sp;
            dataTable = easyEmbFileSystemUserDAO_Handler.GetSystemDataTable(SP_SELECT_BYNAME, sqlParam, TABLE_NAME);
            if (dataTable != null)
            {
                UserDesigns userDesigns = new UserDesigns();
                // UserDesigns gets the unformatted name, while the procedure got the formatted
                // one.
                dataTable = userDesigns.Load(dataTable, name);
                dataTable.TableName = TABLE_NAME;

                this.currentDataTable = dataTable;

                this.currentDataTable.AcceptChanges();

                userDesigns = null;
            }

            easyEmbFileSystemUserDAO_Handler = null;
            commonFormatFunctions = null;

            return dataTable;
        }

        /// <summary>
        /// The path is formatted the same way as in a name search before it reaches the procedure,
        /// while the raw path goes to UserDesigns.
        /// </summary>
        public DataTable LoadByFileLocation(string fileLocation)
        {
            DataTable dataTable = new DataTable();

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            OleDbParameter[] sqlParam = new OleDbParameter[1];
            // The same FormatStringForSave step as in Load(string) is applied to the path sent to
            // the procedure.
            OleDbParameter sp = new OleDbParameter(DESIGNFILELOCATION_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(fileLocation));
            sqlParam[DESIGNID_INDEX] = sp;
            dataTable = easyEmbFileSystemUserDAO_Handler.GetSystemDataTable(SP_SELECT_BYFILELOCATION, sqlParam, TABLE_NAME);
            if (dataTable != null)
            {
                UserDesigns userDesigns = new UserDesigns();
                // UserDesigns gets the raw path. Any conversion for its own rows is left to it.
                dataTable = userDesigns.LoadByFileLocation(dataTable, fileLocation);
                dataTable.TableName = TABLE_NAME;

                this.currentDataTable = dataTable;

                this.currentDataTable.AcceptChanges();

                userDesigns = null;
            }

            easyEmbFileSystemUserDAO_Handler = null;
            commonFormatFunctions = null;

            return dataTable;
        }

        /// <summary>
        /// Mainly used by Add to get the table's column layout from a single row when nothing has
        /// been loaded yet.
        /// </summary>
        public DataTable LoadTop(int numberOfRows)
        {
            // When the handler returns null, the caller gets null, and currentDataTable keeps
            // whatever it held before.
            DataTable dataTable = new DataTable();

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] sqlParam = new OleDbParameter[1];
            // Add passes 1 here. A larger number returns more rows, all of which stay in
            // currentDataTable.
            OleDbParameter sp = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            sqlParam[DESIGNID_INDEX] = sp;
            dataTable = easyEmbFileSystemUserDAO_Handler.GetSystemDataTable(SP_SELECT_TOP, sqlParam, TABLE_NAME);
            if (dataTable != null)
            {
                UserDesigns userDesigns = new UserDesigns();
                // numberOfRows also goes to UserDesigns, so it can limit its own rows the same
                // way.
                dataTable = userDesigns.LoadTop(dataTable, numberOfRows);
                dataTable.TableName = TABLE_NAME;

                this.currentDataTable = dataTable;

                this.currentDataTable.AcceptChanges();

                userDesigns = null;
            }

            easyEmbFileSystemUserDAO_Handler = null;

            return dataTable;
        }

        /// <summary>
        /// Returns all designs of one category item, with no deleted-flag filter. Only the category
        /// id is sent.
        /// </summary>
        public DataTable LoadByCategoryItem(int categoryItemID)
        {
            DataTable dataTable = new DataTable();

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] sqlParam = new OleDbParameter[1];
            // For example, categoryItemID 7 is sent as the only argument, in slot 0.
            OleDbParameter sp = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            sqlParam[DESIGNID_INDEX] = sp;
            dataTable = easyEmbFileSystemUserDAO_Handler.GetSystemDataTable(SP_SELECT_BYCATEGORYITEM, sqlParam, TABLE_NAME);
            if (dataTable != null)
            {
                UserDesigns userDesigns = new UserDesigns();
                // UserDesigns adds or filters its own rows for the same category id.
                dataTable = userDesigns.LoadByCategoryItem(dataTable, categoryItemID);
                dataTable.TableName = TABLE_NAME;

                this.currentDataTable = dataTable;

                this.currentDataTable.AcceptChanges();

                userDesigns = null;
            }

            easyEmbFileSystemUserDAO_Handler = null;

            return dataTable;
        }

        /// <summary>
        /// Two positional parameters: category item id first, deleted flag second. They must stay
        /// in the order the procedure declares them.
        /// </summary>
        public DataTable LoadByCategoryItem(int categoryItemID, bool isDeleted)
        {
            DataTable dataTable = new DataTable();

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            // Two slots, because the procedure expects the id and the deleted flag by position.
            OleDbParameter[] sqlParam = new OleDbParameter[2];
            OleDbParameter sp = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            sqlParam[DESIGNID_INDEX] = sp;
            sp = new OleDbParameter(DESIGNISDELETED_PARAMETERNAME, isDeleted);
            // DESIGNNAME_INDEX is 1 and is used here only as the number of the second slot.
            sqlParam[DESIGNNAME_INDEX] = sp;
            dataTable = easyEmbFileSystemUserDAO_Handler.GetSystemDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED, sqlParam, TABLE_NAME);

            if (dataTable != null)
            {
                UserDesigns userDesigns = new UserDesigns();
                // The flag also goes to UserDesigns, so its rows can be filtered the same way.
                dataTable = userDesigns.LoadByCategoryItem(dataTable, categoryItemID, isDeleted);
                userDesigns = null;
                easyEmbFileSystemUserDAO_Handler = null;

                dataTable.TableName = TABLE_NAME;

                this.currentDataTable = dataTable;

                this.currentDataTable.AcceptChanges();

                userDesigns = null;
            }

            easyEmbFileSystemUserDAO_Handler = null;
            return dataTable;
        }

        /// <summary>
        /// When the name matches no category item, id 0 is used, so the result is whatever the
        /// procedure returns for category 0.
        /// </summary>
        public DataTable LoadByCategoryItem(string categoryItemName)
        {
            // Stays 0 when CategoryItems returns null or no rows, and that 0 is what the int
            // overload then queries.
            int categoryItemID = 0;
            CategoryItems categoryItems = new CategoryItems();
            // A separate CategoryItems instance looks the name up. Its own tables do not touch
            // this instance's currentDataTable.
            DataTable dataTable_CategoryItems = categoryItems.Load(categoryItemName);
            if (dataTable_CategoryItems != null)
                if (dataTable_CategoryItems.Rows.Count > 0)
                    categoryItemID = Convert.ToInt32(dataTable_CategoryItems.Rows[0][FIELD_CATEGORYITEMID].ToString());

            // The int overload does the load and also replaces currentDataTable.
            DataTable dataTable = LoadByCategoryItem(categoryItemID);
            return dataTable;
        }

        /// <summary>
        /// Same pattern as LoadByCategoryItem(int), but keyed on a keyword id and run through the
        /// keyword procedure.
        /// </summary>
        public DataTable LoadByKeyword(int keywordID)
        {
            DataTable dataTable = new DataTable();

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] sqlParam = new OleDbParameter[1];
            // The keyword id takes slot 0, just as the category id does in the category
            // procedures.
            OleDbParameter sp = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
            sqlParam[DESIGNID_INDEX] = sp;
            dataTable = easyEmbFileSystemUserDAO_Handler.GetSystemDataTable(SP_SELECT_BYKEYWORD, sqlParam, TABLE_NAME);
            if (dataTable != null)
            {
                UserDesigns userDesigns = new UserDesigns();
                // UserDesigns gets the keyword id, so it can add or filter its own rows for that
                // keyword.
                dataTable = userDesigns.LoadByKeyword(dataTable, keywordID);
                userDesigns = null;
                easyEmbFileSystemUserDAO_Handler = null;

                dataTable.TableName = TABLE_NAME;

                this.currentDataTable = dataTable;

                this.currentDataTable.AcceptChanges();

                userDesigns = null;
            }

            easyEmbFileSystemUserDAO_Handler = null;
            return dataTable;
        }

        /// <summary>
        /// Like LoadByKeyword(int) with a deleted-flag filter added. The keyword id goes in slot 0
        /// and the flag in slot 1.
        /// </summary>
        public DataTable LoadByKeyword(int keywordID, bool isDeleted)
        {
            DataTable dataTable = new DataTable();

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] sqlParam = new OleDbParameter[2];
            OleDbParameter sp = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
            sqlParam[DESIGNID_INDEX] = sp;
            sp = new OleDbParameter(DESIGNISDELETED_PARAMETERNAME, isDeleted);
            sqlParam[DESIGNNAME_INDEX] = sp;
            dataTable = easyEmbFileSystemUserDAO_Handler.GetSystemDataTable(SP_SELECT_BYKEYWORDANDISDELETED, sqlParam, TABLE_NAME);

            if (dataTable != null)
            {
                UserDesigns userDesigns = new UserDesigns();
                // The flag goes to UserDesigns too, so the merged rows follow the same deleted
                // filter.
                dataTable = userDesigns.LoadByKeyword(dataTable, keywordID, isDeleted);
                userDesigns = null;
                easyEmbFileSystemUserDAO_Handler = null;

                dataTable.TableName = TABLE_NAME;

                this.currentDataTable = dataTable;

                this.currentDataTable.AcceptChanges();

                userDesigns = null;
            }

            easyEmbFileSystemUserDAO_Handler = null;
            return dataTable;
        }

        /// <summary>
        /// Same parameters as LoadByCategoryItem(int, bool), but the procedure and the UserDesigns
        /// merge leave out pictures.
        /// </summary>
        public DataTable LoadByCategoryItemWithoutPics(int categoryItemID, bool isDeleted)
        {
            DataTable dataTable = new DataTable();

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] sqlParam = new OleDbParameter[2];
            OleDbParameter sp = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            sqlParam[DESIGNID_INDEX] = sp;
            sp = new OleDbParameter(DESIGNISDELETED_PARAMETERNAME, isDeleted);
            sqlParam[DESIGNNAME_INDEX] = sp;
            dataTable = easyEmbFileSystemUserDAO_Handler.GetSystemDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS, sqlParam, TABLE_NAME);

            if (dataTable != null)
            {
                UserDesigns userDesigns = new UserDesigns();
                // The no-pictures merge keeps user rows in line with the picture-free system rows.
                dataTable = userDesigns.LoadByCategoryItemWithoutPics(dataTable, categoryItemID, isDeleted);
                userDesigns = null;
                easyEmbFileSystemUserDAO_Handler = null;

                dataTable.TableName = TABLE_NAME;

                this.currentDataTable = dataTable;

                this.currentDataTable.AcceptChanges();

                userDesigns = null;
            }

            easyEmbFileSystemUserDAO_Handler = null;
            return dataTable;
        }

        /// <summary>
        /// Runs the keyword join query as plain SQL instead of a stored procedure. Keyword columns
        /// come from left joins, so designs without keywords still come back, with empty keyword
        /// fields.
        /// </summary>
        public DataTable LoadForKeyword()
        {
            // A design with several keywords gives several rows here, one for each keyword.
            DataTable dataTable = new DataTable();

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            // The SQL text is rebuilt on each call from the handler's fragments and this class's
            // names.
            string sqlString = getMainSelectScript_Keyword();
            // This handler overload takes SQL text and a table name, with no parameter array. The
            // script is assembled only from this class's fixed names, with no caller value in it.
            dataTable = easyEmbFileSystemUserDAO_Handler.GetSystemDataTable(sqlString, TABLE_NAME);
            if (dataTable != null)
            {
                UserDesigns userDesigns = new UserDesigns();
                // UserDesigns gets the joined rows and returns the table used from here on.
                dataTable = userDesigns.LoadForKeyword(dataTable);
                userDesigns = null;
                easyEmbFileSystemUserDAO_Handler = null;

                dataTable.TableName = TABLE_NAME;

                this.currentDataTable = dataTable;

                this.currentDataTable.AcceptChanges();

                userDesigns = null;
            }

            easyEmbFileSystemUserDAO_Handler = null;
            return dataTable;
        }

        /// <summary>
        /// Builds a SELECT of design columns joined to the category link, category and rating
        /// tables. The category link's category id is aliased to CATEGORYITEMID, so it reads like
        /// the category's own id.
        /// </summary>
        private string getMainSelectScript()
        {
            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            // Each design column is qualified with DESIGN_TABLE_NAME and aliased back to its own
            // name, so the result columns keep plain field names. There are three left outer
            // joins, and each ON condition sits in its own parentheses inside the outer nesting.
            // The string ends in a space.
            string sqlString =
                easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_SELECT + FIELD_DESIGNID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                MODULEITEMCATEGORYITEM_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_CATEGORYITEMID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                CATEGORYITEM_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_CATEGORYITEMNAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNNAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER + FIELD_DESIGNFILELOCATION + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNRATINGID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNNAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNNAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNFILELOCATION + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNFILELOCATION + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNSTITCHCOUNT + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNSTITCHCOUNT + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNDESIGNSIZE_WIDTH + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNDESIGNSIZE_WIDTH + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNDESIGNSIZE_HEIGHT + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNDESIGNSIZE_HEIGHT + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNDESIGNSIZE_MEASUREMENT + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNDESIGNSIZE_MEASUREMENT + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNDESIGNEDBY + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNDESIGNEDBY + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNCOMPANYNAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNCOMPANYNAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNRATINGID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNRATINGID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNEMBEDDEDIMAGE + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNEMBEDDEDIMAGE + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNDESCRIPTION + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNLASTUPDATED + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNISDELETED + " " + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FROM + "((((" + TABLE_NAME + " " + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_LEFTOUTERJOIN + MODULEITEMCATEGORYITEM_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_ON + "(" + TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_EQUALS + MODULEITEMCATEGORYITEM_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + ")) " + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_LEFTOUTERJOIN + CATEGORYITEM_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_ON + "(" + MODULEITEMCATEGORYITEM_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_EQUALS + CATEGORYITEM_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_CATEGORYITEMID + ")) " + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_LEFTOUTERJOIN + RATING_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_ON + "(" + TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNRATINGID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_EQUALS + RATING_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_RATINGID + ")))" +
                " ";

            // The handler is created only to read its SQL fragments. It runs no query here.
            easyEmbFileSystemUserDAO_Handler = null;
            return sqlString;
        }

        /// <summary>
        /// Built from the handler's SQL fragments. The keyword link id is aliased to KEYWORDID so
        /// callers can read it under that name. The parentheses around each join follow the nested
        /// form that OLE DB/Access SQL expects for several joins.
        /// </summary>
        private string getMainSelectScript_Keyword()
        {
            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            // Same column list as getMainSelectScript, except that the keyword id and keyword name
            // take the place of the category columns. The joins follow the same nesting, with the
            // keyword link and KEYWORD in place of the category tables.
            string sqlString =
                easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_SELECT + FIELD_DESIGNID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                MODULEITEMKEYWORD_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_MODULEITEMKEYWORDKEYWORDID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_KEYWORDID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                KEYWORD_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_KEYWORDNAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNNAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER + FIELD_DESIGNFILELOCATION + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_DESIGNRATINGID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNNAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNNAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNFILELOCATION + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNFILELOCATION + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNSTITCHCOUNT + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNSTITCHCOUNT + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNDESIGNSIZE_WIDTH + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNDESIGNSIZE_WIDTH + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNDESIGNSIZE_HEIGHT + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNDESIGNSIZE_HEIGHT + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNDESIGNSIZE_MEASUREMENT + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNDESIGNSIZE_MEASUREMENT + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNDESIGNEDBY + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNDESIGNEDBY + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNCOMPANYNAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNCOMPANYNAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNRATINGID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNRATINGID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNEMBEDDEDIMAGE + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_AS + FIELD_DESIGNEMBEDDEDIMAGE + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNDESCRIPTION + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNLASTUPDATED + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FIELDDELIMITER +
                DESIGN_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNISDELETED + " " + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_FROM + "((((" + TABLE_NAME + " " + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_LEFTOUTERJOIN + MODULEITEMKEYWORD_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_ON + "(" + TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_EQUALS + MODULEITEMKEYWORD_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_MODULEITEMKEYWORDMODULEITEMID + ")) " + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_LEFTOUTERJOIN + KEYWORD_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_ON + "(" + MODULEITEMKEYWORD_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_MODULEITEMKEYWORDKEYWORDID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_EQUALS + KEYWORD_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_KEYWORDID + ")) " + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_LEFTOUTERJOIN + RATING_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_ON + "(" + TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_DESIGNRATINGID + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_EQUALS + RATING_TABLE_NAME + easyEmbFileSystemUserDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_RATINGID + ")))" +
                " ";

            easyEmbFileSystemUserDAO_Handler = null;
            return sqlString;
        }

        /// <summary>
        /// Runs the full category query and returns its row count. As a side effect,
        /// currentDataTable is replaced by the result.
        /// </summary>
        public int GetCountByCategoryItem(int categoryItemID, bool isDeleted)
        {
            // Zero is returned when the handler gives null, because the row count is read only
            // from a non-null table.
            int recordCount = 0;

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] sqlParam = new OleDbParameter[2];
            OleDbParameter sp = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
            sqlParam[DESIGNID_INDEX] = sp;
            // Same order as in LoadByCategoryItem: the id goes in slot 0 and the flag in slot 1.
            sp = new OleDbParameter(ISDELETED_PARAMETERNAME, isDeleted);
            sqlParam[DESIGNNAME_INDEX] = sp;
            // Runs the same procedure as LoadByCategoryItem(int, bool), so the count is taken
            // after UserDesigns has merged its rows, not from the system rows alone.
            DataTable dataTable = easyEmbFileSystemUserDAO_Handler.GetSystemDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED, sqlParam, TABLE_NAME);

            if (dataTable != null)
            {
                UserDesigns userDesigns = new UserDesigns();
                // The merged table is both the counted result and the new currentDataTable.
                // Calling this before Find or Add therefore changes what those methods see.
                dataTable = userDesigns.LoadByCategoryItem(dataTable, categoryItemID, isDeleted);
                userDesigns = null;
                easyEmbFileSystemUserDAO_Handler = null;

                dataTable.TableName = TABLE_NAME;

                this.currentDataTable = dataTable;

                this.currentDataTable.AcceptChanges();

                userDesigns = null;
            }

            easyEmbFileSystemUserDAO_Handler = null;

            // For example, 5 system rows that UserDesigns returns as 7 give a count of 7.
            if (dataTable != null)
                recordCount = dataTable.Rows.Count;
            return recordCount;
        }

        /// <summary>
        /// Hands the in-memory tables to UserDesigns. After the call, currentDataTable always holds
        /// what UserDesigns returned. The user and category-link tables take the returned ones only
        /// if they were null before.
        /// </summary>
        public bool Save()
        {
            // The result is whatever UserDesigns.Save reports.
            bool saved = false;

            UserDesigns userDesigns = new UserDesigns();
            // The link table has to be handed over before Save runs. UserDesigns works with
            // whatever it is given, including null.
            userDesigns.moduleItemCategoryItemDataTable = moduleItemCategoryItemDataTable;
            // Both the design table and the user table go in together. A null userDataTable is
            // passed as null.
            saved = userDesigns.Save(this.currentDataTable, this.userDataTable);
            // Only a null userDataTable is filled from UserDesigns' currentDataTable. An existing
            // table stays in place, even if UserDesigns now holds a different one.
            if (this.userDataTable == null)
                this.userDataTable = userDesigns.currentDataTable;
            // The same rule as for userDataTable: the returned link table is kept only when this
            // instance had none.
            if (this.moduleItemCategoryItemDataTable == null)
                this.moduleItemCategoryItemDataTable = userDesigns.moduleItemCategoryItemDataTable;

            // Replaced whether the save succeeded or not. Callers that kept a reference to the old
            // table should read currentDataTable again afterwards.
            this.currentDataTable = userDesigns.currentDataTable;
            userDesigns = null;

            return saved;
        }

        /// <summary>
        /// Makes the given table current and saves it. userDataTable keeps its previous value,
        /// which may be null.
        /// </summary>
        public bool Save(DataTable dataTable)
        {
            bool saved = false;

            this.currentDataTable = dataTable;

            saved = Save();

            return saved;
        }

        /// <summary>
        /// Replaces both tables before saving, so the user table passed here is the one UserDesigns
        /// gets.
        /// </summary>
        public bool Save(DataTable dataTable, DataTable userdatatable)
        {
            bool saved = false;

            this.currentDataTable = dataTable;
            this.userDataTable = userdatatable;

            saved = Save();

            return saved;
        }

        #endregion

        #region Find DataRow Methods

        /// <summary>
        /// Overloads that take a DataTable make it the current table first, so later calls work on
        /// the caller's table too.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            // The given table becomes current even when the search finds nothing, and it stays
            // current for later calls.
            this.currentDataTable = dataTable;
            DataRow dataRow = Find(id);
            return dataRow;
        }

        /// <summary>
        /// Returns the first row whose DESIGNID equals id. Returns null when the table lacks that
        /// column or no row matches.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow dataRow = null;

            // A missing table or an empty placeholder is filled with just this design. After that
            // the search runs on whatever is current, so a design that is absent from an already
            // loaded table is not found.
            if ((this.currentDataTable == null) || ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                // Load(id) replaces currentDataTable. Afterwards the table holds only this design
                // and whatever user rows UserDesigns adds.
                this.currentDataTable = Load(id);
            }

            // A table without DESIGNID, such as an unexpected result, skips the search and leaves
            // the result null.
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNID))
            {
                // Converting to Int32 inside the filter makes the match work whether the id column
                // holds numbers or text.
                DataRow[] dataRows = this.currentDataTable.Select("Convert(" + FIELD_DESIGNID + ", 'System.Int32') = " + id);
                if (dataRows != null)
                {
                    if (dataRows.Length > 0)
                    {
                        // Only the first match is returned. Further rows with the same id are not
                        // seen by Change or Remove.
                        dataRow = dataRows[0];
                    }
                }
            }

            return dataRow;
        }

        /// <summary>
        /// The given table becomes current. A name that is not in it is not loaded from the
        /// database, because the table is no longer empty.
        /// </summary>
        public DataRow Find(DataTable dataTable, string name)
        {
            this.currentDataTable = dataTable;
            DataRow dataRow = Find(name);
            return dataRow;
        }

        /// <summary>
        /// Name matching is left to the handler's Find on the DESIGNNAME column.
        /// </summary>
        public DataRow Find(string name)
        {
            // Stays null unless the handler's Find returns a row.
            DataRow dataRow = null;

            if ((this.currentDataTable == null) || ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                // Load(name) fills an empty or missing table with the designs that match the name.
                this.currentDataTable = Load(name);
            }

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            // The handler gets the current table, the raw name and the column to search. How names
            // are compared is decided there.
            dataRow = easyEmbFileSystemUserDAO_Handler.Find(this.currentDataTable, name, FIELD_DESIGNNAME);
            easyEmbFileSystemUserDAO_Handler = null;

            return dataRow;
        }

        /// <summary>
        /// Like the other table overloads, this one changes currentDataTable for all later calls.
        /// </summary>
        public DataRow FindByFileLocation(DataTable dataTable, string fileLocation)
        {
            this.currentDataTable = dataTable;
            DataRow dataRow = FindByFileLocation(fileLocation);
            return dataRow;
        }

        /// <summary>
        /// Returns the first row that FindAllByFileLocation gives, or null when that is null or
        /// empty.
        /// </summary>
        public DataRow FindByFileLocation(string fileLocation)
        {
            DataRow dataRow = null;
            DataRow[] dataRows = FindAllByFileLocation(fileLocation);
            if (dataRows != null)
            {
                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
            }

            return dataRow;
        }

        /// <summary>
        /// The given table becomes current before the search, so the search never loads from the
        /// database unless that table is null or empty.
        /// </summary>
        public DataRow[] FindAllByFileLocation(DataTable dataTable, string fileLocation)
        {
            this.currentDataTable = dataTable;
            DataRow[] dataRows = FindAllByFileLocation(fileLocation);
            return dataRows;
        }

        /// <summary>
        /// Stored paths may be saved in different escaped forms, so up to three filters are tried
        /// in turn, each only when the one before found nothing. Returns null for a null or empty
        /// path.
        /// </summary>
        public DataRow[] FindAllByFileLocation(string fileLocation)
        {
            // Stays null when the path is null or empty, when the table is null or when it has no
            // file-location column. It holds an empty array when a filter ran but matched nothing.
            DataRow[] dataRows = null;
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            string fileLocationRe;
            string fileLocationQuote;

            if ((this.currentDataTable == null) || ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                // The load runs before the null or empty path check below, so an empty path on an
                // unloaded instance still reaches the database.
                this.currentDataTable = LoadByFileLocation(fileLocation);
            }

            if (!String.IsNullOrEmpty(fileLocation))
            {
                if (this.currentDataTable != null)
                {
                    if (this.currentDataTable.Columns.Contains(FIELD_DESIGNFILELOCATION))
                    {
                        // First form: HTML-style entities. Example: O'Brien[1]%.pes becomes
                        // O&apos;Brien&#91;1&#93;&#37;.pes. Because none of the filter's special
                        // characters remain, the value can be placed inside quotes in the Select
                        // expression.
                        fileLocationRe = fileLocation;
                        fileLocationRe = fileLocationRe.Replace("'", "&apos;");
                        fileLocationRe = fileLocationRe.Replace("%", "&#37;");
                        fileLocationRe = fileLocationRe.Replace("[", "&#91;");
                        fileLocationRe = fileLocationRe.Replace("]", "&#93;");
                        // Column and value are joined straight into the filter. Only the entity
                        // form produced above keeps quotes and brackets out of it.
                        dataRows = currentDataTable.Select(FIELD_DESIGNFILELOCATION + " = '" + fileLocationRe + "'");
                        if ((dataRows == null) || (dataRows.Length == 0))
                        {
                            // Second form: the text as FormatStringForSave produces it.
                            fileLocationQuote = commonFormatFunctions.FormatStringForSave(fileLocation);
                            // The second filter runs only when the first returned nothing, so a
                            // path stored in entity form never reaches this step.
                            dataRows = currentDataTable.Select(FIELD_DESIGNFILELOCATION + " = '" + fileLocationQuote + "'");
                            if ((dataRows == null) || (dataRows.Length == 0))
                            {
                                // Third form: the same text, with each "apos;" turned into a
                                // doubled quote, which DataTable.Select reads as one literal
                                // quote.
                                fileLocationQuote = fileLocationQuote.Replace("apos;", "''");
                                // The third filter reuses the formatted text from the second step
                                // rather than the raw path.
                                dataRows = currentDataTable.Select(FIELD_DESIGNFILELOCATION + " = '" + fileLocationQuote + "'");
                            }
                        }
                    }
                }
            }

            commonFormatFunctions = null;
            return dataRows;
        }

        /// <summary>
        /// Sets the table first. A table without CATEGORYITEMID then gives an empty array.
        /// </summary>
        public DataRow[] FindByCategoryItem(DataTable dataTable, int categoryItemID)
        {
            this.currentDataTable = dataTable;
            DataRow[] dataRows = FindByCategoryItem(categoryItemID);
            return dataRows;
        }

        /// <summary>
        /// Only a null table starts a load here; an empty placeholder does not. A table without a
        /// category item column gives an empty array, never null.
        /// </summary>
        public DataRow[] FindByCategoryItem(int categoryItemID)
        {
            // Unlike the Find methods above, an empty placeholder table is not reloaded here, so
            // it gives no rows.
            DataRow[] dataRows;

            if ((this.currentDataTable == null))
            {
                // The load is limited to this category, so only its designs can match after it.
                this.currentDataTable = LoadByCategoryItem(categoryItemID);
            }
            // Starts empty, so callers get a zero-length array and not null when the column is
            // missing.
            dataRows = new DataRow[0];
            if (this.currentDataTable.Columns.Contains(FIELD_CATEGORYITEMID))
            {
                // For 7 the filter is CATEGORYITEMID = 7, a numeric comparison on the column.
                dataRows = currentDataTable.Select(FIELD_CATEGORYITEMID + " = " + categoryItemID);
            }

            return dataRows;
        }

        /// <summary>
        /// The given table is set first but is then replaced by the reload inside
        /// FindByCategoryItem(string).
        /// </summary>
        public DataRow[] FindByCategoryItem(DataTable dataTable, string categoryItemName)
        {
            this.currentDataTable = dataTable;
            DataRow[] dataRows = FindByCategoryItem(categoryItemName);
            return dataRows;
        }

        /// <summary>
        /// The pattern is placed after LIKE as it is, with single quotes doubled so a name such as
        /// Kid's is read as one literal. No wildcards are added, so the match is exact unless the
        /// caller includes * or %.
        /// </summary>
        public DataRow[] FindByCategoryItem(string categoryItemName)
        {
            // Returns the rows whose category name matches after the reload, or an empty array
            // when the reloaded table has no category-name column.
            DataRow[] dataRows;
            DataTable dataTable;

            if ((this.currentDataTable == null))
            {
                // This full load is replaced on the next line anyway, so it only matters when the
                // table was null.
                this.currentDataTable = Load();
            }
            // Starts as an empty array, so the result is never null.
            dataRows = new DataRow[0];
            // This result is not used, but the call replaces currentDataTable with the designs for
            // the named category before the filter runs.
            dataTable = LoadByCategoryItem(categoryItemName);
            if (this.currentDataTable.Columns.Contains(FIELD_CATEGORYITEMNAME))
            {
                // For the name Kid's the filter is CATEGORYITEMNAME LIKE 'Kid''s'. A null name
                // becomes an empty pattern, which matches only empty names. With the default
                // DataTable settings, case is ignored.
                dataRows = currentDataTable.Select(FIELD_CATEGORYITEMNAME + " LIKE '" + (categoryItemName ?? String.Empty).Replace("'", "''") + "'");
            }

            return dataRows;
        }

        /// <summary>
        /// The given table is set only briefly, because FindByKeyword(string) reloads right away
        /// and replaces it.
        /// </summary>
        public DataRow[] FindByKeyword(DataTable dataTable, string keyword)
        {
            this.currentDataTable = dataTable;
            DataRow[] dataRows = FindByKeyword(keyword);
            return dataRows;
        }

        /// <summary>
        /// Always reloads the keyword join, whatever table was current. A design appears once for
        /// each keyword it has, so the same design can come back in more than one row.
        /// </summary>
        public DataRow[] FindByKeyword(string keywordName)
        {
            // Replaces currentDataTable with the keyword join. Later Find or Add calls then work
            // on that table.
            this.currentDataTable = LoadForKeyword();
            DataRow[] dataRows = new DataRow[0];
            if (this.currentDataTable.Columns.Contains(FIELD_KEYWORDNAME))
            {
                // A keyword Roses gives KEYWORDNAME LIKE 'Roses'. Single quotes are doubled as in
                // the category search, and a null keyword becomes an empty pattern.
                dataRows = currentDataTable.Select(FIELD_KEYWORDNAME + " LIKE '" + (keywordName ?? String.Empty).Replace("'", "''") + "'");
            }

            return dataRows;
        }

        /// <summary>
        /// Sets the table and then looks for one design in one category link.
        /// </summary>
        public DataRow Find(DataTable dataTable, int designID, int moduleItemCategoryItemID)
        {
            this.currentDataTable = dataTable;
            DataRow dataRow = Find(designID, moduleItemCategoryItemID);
            return dataRow;
        }

        /// <summary>
        /// Needs both the design id and the category-link id columns. Only the full Load provides
        /// the category link columns. Other tables return null here.
        /// </summary>
        public DataRow Find(int designID, int moduleItemCategoryItemID)
        {
            // Stays null unless both columns exist and a row has both ids.
            DataRow dataRow = null;

            if ((this.currentDataTable == null) || ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                // The full Load is used, because it is the only load whose table is handed on with
                // userDataTable. Whether the category link columns are there depends on what the
                // select-all procedure and UserDesigns return.
                this.currentDataTable = Load();
            }

            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNID) && this.currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMID))
            {
                // For design 12 in link 3 the filter is Convert(DESIGNID, 'System.Int32') = 12 AND
                // Convert(MODULEITEMCATEGORYITEMID, 'System.Int32') = 3.
                DataRow[] dataRows = this.currentDataTable.Select("Convert(" + FIELD_DESIGNID + ", 'System.Int32') = " + designID + " AND Convert(" + FIELD_MODULEITEMCATEGORYITEMID + ", 'System.Int32') = " + moduleItemCategoryItemID);
                if (dataRows != null)
                {
                    if (dataRows.Length > 0)
                    {
                        dataRow = dataRows[0];
                    }
                }
            }

            return dataRow;
        }

        #endregion

        #region Add, Change, Remove DataRow Methods

        /// <summary>
        /// Makes the given table current and adds the new row to it. The table's schema decides
        /// which fields are filled.
        /// </summary>
        public bool Add(DataTable dataTable, string name, string filelocation, int stitchCount, decimal designSize_Width, decimal designSize_Height, string designSize_Measurement, string designedBy, string companyName, int ratingid, string embeddedimage, string description, bool needsToBeImported)
        {
            bool added = false;

            this.currentDataTable = dataTable;

            added = Add(name, filelocation, stitchCount, designSize_Width, designSize_Height, designSize_Measurement, designedBy, companyName, ratingid, embeddedimage, description, needsToBeImported);
            return added;
        }

        /// <summary>
        /// Builds a new row with the next free id and default values: last updated is now, the
        /// deleted flag is false. Fields whose column is missing from the current table are left
        /// out. Returns false when the row cannot be added, for example when the new id clashes
        /// with a primary key.
        /// </summary>
        public bool Add(string name, string filelocation, int stitchCount, decimal designSize_Width, decimal designSize_Height, string designSize_Measurement, string designedBy, string companyName, int ratingid, string embeddedimage, string description, bool needsToBeImported)
        {
            bool added = false;
            // The handler is needed here only for ConvertSpecialCharacters and
            // ConvertBooleanToInt.
            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();

            if ((this.currentDataTable == null) || ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                // A single row is enough to get the column layout. The loaded row stays in the
                // table, beside the new one.
                this.currentDataTable = LoadTop(1);
            }

            // NewRow takes the current schema but does not attach the row. Values are set first
            // and the row is added at the end.
            DataRow dataRow = currentDataTable.NewRow();
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNID))
            {
                // The first call on an instance may query the database for the highest id. Later
                // calls use the cached number.
                dataRow[FIELD_DESIGNID] = GetNextID();
            }
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNNAME))
            {
                dataRow[FIELD_DESIGNNAME] = name;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNFILELOCATION))
            {
                // Only the file location is converted before it is stored. The other text fields
                // are stored as passed.
                dataRow[FIELD_DESIGNFILELOCATION] = easyEmbFileSystemUserDAO_Handler.ConvertSpecialCharacters(filelocation, true);
            }
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNSTITCHCOUNT))
            {
                dataRow[FIELD_DESIGNSTITCHCOUNT] = stitchCount;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNDESIGNSIZE_WIDTH))
            {
                dataRow[FIELD_DESIGNDESIGNSIZE_WIDTH] = designSize_Width;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNDESIGNSIZE_HEIGHT))
            {
                dataRow[FIELD_DESIGNDESIGNSIZE_HEIGHT] = designSize_Height;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNDESIGNSIZE_MEASUREMENT))
            {
                dataRow[FIELD_DESIGNDESIGNSIZE_MEASUREMENT] = designSize_Measurement;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNDESIGNEDBY))
            {
                dataRow[FIELD_DESIGNDESIGNEDBY] = designedBy;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNCOMPANYNAME))
            {
                dataRow[FIELD_DESIGNCOMPANYNAME] = companyName;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNDESCRIPTION))
            {
                dataRow[FIELD_DESIGNDESCRIPTION] = description;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNRATINGID))
            {
                dataRow[FIELD_DESIGNRATINGID] = ratingid;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNEMBEDDEDIMAGE))
            {
                // The image argument is stored as the string it is. The row does not load or check
                // any file.
                dataRow[FIELD_DESIGNEMBEDDEDIMAGE] = embeddedimage;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNLASTUPDATED))
            {
                // Local time on this machine, taken when the row is built.
                dataRow[FIELD_DESIGNLASTUPDATED] = DateTime.Now;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNISDELETED))
            {
                dataRow[FIELD_DESIGNISDELETED] = false;
            }
            if (this.currentDataTable.Columns.Contains(FIELD_DESIGNNEEDSTOBEIMPORTED))
            {
                // Stored as a number, not a bool.
                dataRow[FIELD_DESIGNNEEDSTOBEIMPORTED] = easyEmbFileSystemUserDAO_Handler.ConvertBooleanToInt(needsToBeImported);
            }

            try
            {
                // Rows.Add can throw on constraint breaches, such as a duplicate primary key or a
                // null in a non-null column. The new row has the Added state, so Save treats it as
                // an insert.
                this.currentDataTable.Rows.Add(dataRow);
                added = true;
            }
            catch (Exception e)
            {
                // Any exception from Rows.Add ends up here and is reported only as false. The row
                // is not in the table, but the id it took from GetNextID stays used.
                String message = e.Message;
                String stackTrace = e.StackTrace;
                added = false;
            }

            return added;
        }

        /// <summary>
        /// Makes the given table current, so Find(id) searches it without loading as long as it is
        /// not empty.
        /// </summary>
        public bool Change(DataTable dataTable, int id, string name, string filelocation, int stitchCount, decimal designSize_Width, decimal designSize_Height, string designSize_Measurement, string designedBy, string companyName, int ratingid, string embeddedimage, string description, bool needsToBeImported)
        {
            bool changed = false;

            this.currentDataTable = dataTable;

            changed = Change(id, name, filelocation, stitchCount, designSize_Width, designSize_Height, designSize_Measurement, designedBy, companyName, ratingid, embeddedimage, description, needsToBeImported);
            return changed;
        }

        /// <summary>
        /// Updates fields one at a time and stops at the first SetField that fails. Fields set
        /// before that failure keep their new values. When no row has this id, a new design is
        /// added instead; it gets the next free id, not the one passed in.
        /// </summary>
        public bool Change(int id, string name, string filelocation, int stitchCount, decimal designSize_Width, decimal designSize_Height, string designSize_Measurement, string designedBy, string companyName, int ratingid, string embeddedimage, string description, bool needsToBeImported)
        {
            bool changed = false;

            // Find can load this single design first, which replaces currentDataTable before any
            // field is set.
            DataRow designDataRow = Find(id);
            if (designDataRow != null)
            {
                easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
                // Each SetField call gets the table and the row. The next field is tried only
                // while every earlier one has returned true.
                changed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNNAME, name);
                if (changed)
                {
                    // The path is converted the same way Add converts it, so a changed row is
                    // stored in the same form.
                    changed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNFILELOCATION, easyEmbFileSystemUserDAO_Handler.ConvertSpecialCharacters(filelocation, true));
                }
                if (changed)
                {
                    changed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNSTITCHCOUNT, stitchCount);
                }
                if (changed)
                {
                    changed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNDESIGNSIZE_WIDTH, designSize_Width);
                }
                if (changed)
                {
                    changed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNDESIGNSIZE_HEIGHT, designSize_Height);
                }
                if (changed)
                {
                    changed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNDESIGNSIZE_MEASUREMENT, designSize_Measurement);
                }
                if (changed)
                {
                    changed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNDESIGNEDBY, designedBy);
                }
                if (changed)
                {
                    changed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNCOMPANYNAME, companyName);
                }
                if (changed)
                {
                    changed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNRATINGID, ratingid);
                }
                if (changed)
                {
                    changed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNEMBEDDEDIMAGE, embeddedimage);
                }
                if (changed)
                {
                    changed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNDESCRIPTION, description);
                }
                if (changed)
                {
                    // Set after the other fields, so the timestamp is updated only when all of
                    // them succeeded.
                    changed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNLASTUPDATED, DateTime.Now);
                }
                if (changed)
                {
                    // The last step. Its result is what Change returns when every earlier field
                    // succeeded.
                    changed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNNEEDSTOBEIMPORTED, needsToBeImported);
                }

                easyEmbFileSystemUserDAO_Handler = null;
            }
            else
            {
                // The added row goes into whatever table is now current. That may be the one
                // Find(id) just loaded.
                changed = Add(name, filelocation, stitchCount, designSize_Width, designSize_Height, designSize_Measurement, designedBy, companyName, ratingid, embeddedimage, description, needsToBeImported);
            }

            return changed;
        }

        /// <summary>
        /// Makes the given table current before the lookup by id.
        /// </summary>
        public bool Remove(DataTable dataTable, int id)
        {
            bool removed = false;

            this.currentDataTable = dataTable;

            removed = Remove(id);

            return removed;
        }

        /// <summary>
        /// Soft delete: the row stays in the table and only its deleted flag is set. Nothing
        /// reaches the database until Save.
        /// </summary>
        public bool Remove(int id)
        {
            bool removed = false;

            // As in Change, Find can first replace currentDataTable with a load of this one id.
            DataRow designDataRow = Find(id);
            if (designDataRow != null)
            {
                easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
                // The result of SetField is returned, and false comes back when no row was found.
                removed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNISDELETED, true);

                easyEmbFileSystemUserDAO_Handler = null;
            }

            return removed;
        }

        /// <summary>
        /// Makes the given table current before the lookup by name.
        /// </summary>
        public bool Remove(DataTable dataTable, string name)
        {
            bool removed = false;

            this.currentDataTable = dataTable;

            removed = Remove(name);

            return removed;
        }

        public bool Remove(string name)
        {
            bool removed = false;

            // Find(name) uses the handler's name match. Only the row it returns is flagged, even
            // if other rows have the same name.
            DataRow designDataRow = Find(name);
            if (designDataRow != null)
            {
                easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
                removed = easyEmbFileSystemUserDAO_Handler.SetField(this.currentDataTable, designDataRow, FIELD_DESIGNISDELETED, true);

                easyEmbFileSystemUserDAO_Handler = null;
            }

            return removed;
        }

        /// <summary>
        /// Takes the larger of the highest id in the system table and the highest the user layer
        /// reports, so a new id is above both. The last row of the max-id result is read.
        /// </summary>
        public int GetMaxID()
        {
            // Both stay 0 when the handler returns null. The method then returns 0.
            int returnValue = 0;
            int returnValue2 = 0;

            easyEmbFileSystemUserDAO_Handler easyEmbFileSystemUserDAO_Handler = new easyEmbFileSystemUserDAO_Handler();
            // The max-id procedure takes no parameters.
            DataTable dataTable_ModuleItems_MaxID = easyEmbFileSystemUserDAO_Handler.GetSystemDataTable(SP_SELECT_MAXID, null, TABLE_NAME);
            if (dataTable_ModuleItems_MaxID != null)
            {
                if (dataTable_ModuleItems_MaxID.Rows.Count > 0)
                    returnValue = Convert.ToInt32(dataTable_ModuleItems_MaxID.Rows[dataTable_ModuleItems_MaxID.Rows.Count - 1][FIELD_DESIGNMAXID].ToString());
                UserDesigns userDesigns = new UserDesigns();
                // UserDesigns gets the same system result and returns its own highest id.
                returnValue2 = userDesigns.GetMaxID(dataTable_ModuleItems_MaxID);
                userDesigns = null;
            }
            easyEmbFileSystemUserDAO_Handler = null;

            // For example, 120 from the system table and 135 from the user layer give 135.
            int moduleDesignsmaxid = Math.Max(returnValue, returnValue2);
            return moduleDesignsmaxid;
        }

        /// <summary>
        /// The database is asked only on the first call, or while the cache is still zero. Each
        /// call then lets UserDesigns step on from the last number given. Two instances each keep
        /// their own cache and do not see each other's numbers.
        /// </summary>
        public int GetNextID()
        {
            // Zero is the sign for "not read yet". The check on the next call depends on what
            // UserDesigns returns below.
            if (nextID == 0)
            {
                // GetMaxID may give 0 when nothing is found. That 0 still goes to UserDesigns,
                // which decides the first number.
                nextID = GetMaxID();
            }

            UserDesigns userDesigns = new UserDesigns();
            // The cache keeps UserDesigns' answer, so the next call starts from the number just
            // handed out and not from the database.
            nextID = userDesigns.GetNextID(nextID);
            userDesigns = null;

            return nextID;
        }

        #endregion
    }
}
