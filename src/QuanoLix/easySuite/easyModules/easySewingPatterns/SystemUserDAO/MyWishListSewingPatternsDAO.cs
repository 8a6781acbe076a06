/*
 * Keeps a DataTable of wish-list sewing pattern rows in memory and edits it: it loads rows through
 * stored procedures, adds rows with generated IDs, updates fields, marks rows deleted by setting a
 * flag and hands the table to a save call. Most operations come in pairs, where the DataTable
 * overload first replaces currentDataTable and then runs the parameterless overload. All methods
 * therefore share that one field, and the last table passed in is the one later calls work on.
 * Lookups load lazily when the table is null or has neither columns nor rows. MyInventoryList is a
 * separate plain property holder with no logic.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    public class MyWishListSewingPatterns
    {
        /// <summary>
        /// Shared working table that every Load, Find, Add, Change, Remove, GetNextID and Save call
        /// reads or replaces. Calls for different tables on one instance swap the table under each
        /// other.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// Passed to the handler on every load and also set as the table name after Load(id),
        /// LoadTop and both list loads. MYWISHLISTSEWINGPATTERN_TABLE_NAME holds the same string.
        /// </summary>
        public readonly string TABLE_NAME = "MYWISHLISTSEWINGPATTERN";
        public readonly string PLURAL_TABLE_NAME = "MYWISHLISTSEWINGPATTERNS";
        public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
        public readonly string MODULEITEMCATEGORYITEM_TABLE_NAME = "MODULEITEMCATEGORYITEM";
        public readonly string MYWISHLISTSEWINGPATTERN_TABLE_NAME = "MYWISHLISTSEWINGPATTERN";
        public readonly string MYWISHLISTLIST_TABLE_NAME = "MYWISHLISTLIST";

        /// <summary>
        /// SetForeignKeys copies this into the handler before the lookups. It stays 0 until
        /// SetForeignKeys(int) sets it, and LoadByMyWishListLists passes the current value back in
        /// without changing it.
        /// </summary>
        public int currentModuleID = 0;

        public readonly string FIELD_MYWISHLISTSEWINGPATTERNID = "MYWISHLISTSEWINGPATTERNID";
        public readonly string FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID = "MYWISHLISTSEWINGPATTERNSEWINGPATTERNID";
        public readonly string FIELD_MYWISHLISTSEWINGPATTERNAMOUNT = "MYWISHLISTSEWINGPATTERNAMOUNT";
        public readonly string FIELD_MYWISHLISTSEWINGPATTERNSIZEID = "MYWISHLISTSEWINGPATTERNSIZEID";
        public readonly string FIELD_MYWISHLISTSEWINGPATTERNCATEGORYITEMID = "MYWISHLISTSEWINGPATTERNCATEGORYITEMID";
        public readonly string FIELD_MYWISHLISTSEWINGPATTERNKEYWORDID = "MYWISHLISTSEWINGPATTERNKEYWORDID";
        public readonly string FIELD_MYWISHLISTSEWINGPATTERNDESCRIPTION = "MYWISHLISTSEWINGPATTERNDESCRIPTION";
        public readonly string FIELD_MYWISHLISTSEWINGPATTERNRATINGID = "MYWISHLISTSEWINGPATTERNRATINGID";
        public readonly string FIELD_MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID = "MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTSEWINGPATTERNLASTUPDATED = "MYWISHLISTSEWINGPATTERNLASTUPDATED";
        public readonly string FIELD_MYWISHLISTSEWINGPATTERNISDELETED = "MYWISHLISTSEWINGPATTERNISDELETED";

        /// <summary>
        /// SetForeignKeys writes looked-up values into some of these columns: size name, pattern
        /// number and name, image file name, embedded image and rating name.
        /// </summary>
        public readonly string FIELD_SEWINGPATTERNID = "SEWINGPATTERNID";
        public readonly string FIELD_SEWINGPATTERNNUMBER = "SEWINGPATTERNNUMBER";
        public readonly string FIELD_SEWINGPATTERNNAME = "SEWINGPATTERNNAME";
        public readonly string FIELD_MODULEITEMIMAGEIMAGEFILENAME = "MODULEITEMIMAGEIMAGEFILENAME";
        public readonly string FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE = "MODULEITEMIMAGEEMBEDDEDIMAGE";
        public readonly string FIELD_SEWINGPATTERNCOLORFAMILYID = "SEWINGPATTERNCOLORFAMILYID";
        public readonly string FIELD_SEWINGPATTERNCOLORFAMILYNAME = "SEWINGPATTERNCOLORFAMILYNAME";
        public readonly string FIELD_SEWINGPATTERNSIZEID = "SEWINGPATTERNSIZEID";
        public readonly string FIELD_SEWINGPATTERNSIZENAME = "SEWINGPATTERNSIZENAME";
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
        public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMID = "MODULEITEMCATEGORYITEMMODULEITEMID";
        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";
        public readonly string FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMID = "MODULEITEMKEYWORDMODULEITEMID";
        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGAME";
        public readonly string FIELD_MYWISHLISTLISTID = "MYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTLISTNAME = "MYWISHLISTLISTNAME";

        /// <summary>
        /// Procedure names handed to the handler. SP_SELECT_BYMYWISHLISTLISTS takes one string of
        /// list IDs as its single parameter.
        /// </summary>
        public readonly string SP_SELECT            = "MYWISHLISTSEWINGPATTERN_SELECT";
        public readonly string SP_SELECT_ALL        = "MYWISHLISTSEWINGPATTERN_SELECT_ALL";
        public readonly string SP_SELECT_TOP        = "MYWISHLISTSEWINGPATTERN_SELECT_TOP";
        public readonly string SP_SELECT_BYMYWISHLISTLISTS
                                                    = "MYWISHLISTSEWINGPATTERN_SELECT_BYMYWISHLISTLISTS";
        public readonly string SP_INSERT            = "MYWISHLISTSEWINGPATTERN_INSERT";
        public readonly string SP_UPDATE            = "MYWISHLISTSEWINGPATTERN_UPDATE";
        public readonly string SP_DELETE            = "MYWISHLISTSEWINGPATTERN_DELETE";
        public readonly string SP_DELETE_BYMYWISHLISTLIST
                                                    = "MYWISHLISTSEWINGPATTERN_DELETE_BYMYWISHLISTLIST";

        /// <summary>
        /// Zero is the array slot that holds the single parameter in Load(id), LoadTop and
        /// LoadByMyWishListLists, whatever that parameter's name is.
        /// </summary>
        public readonly int MYWISHLISTSEWINGPATTERNID_INDEX = 0;
        public readonly int MYWISHLISTSEWINGPATTERNSEWINGPATTERNID_INDEX = 1;
        public readonly int MYWISHLISTSEWINGPATTERNAMOUNT_INDEX = 2;
        public readonly int MYWISHLISTSEWINGPATTERNSIZEID_INDEX = 3;
        public readonly int MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID_INDEX = 4;
        public readonly int MYWISHLISTSEWINGPATTERNDESCRIPTIONVALUE_INDEX = 5;
        public readonly int MYWISHLISTSEWINGPATTERNLASTUPDATED_INDEX = 6;
        public readonly int MYWISHLISTSEWINGPATTERNISDELETED_INDEX = 7;
        public readonly int MYWISHLISTSEWINGPATTERNCHANGECODE_INDEX = 8;

        public readonly string MYWISHLISTSEWINGPATTERNID_PARAMETERNAME = "@MyWishListSewingPatternID";
        public readonly string MYWISHLISTSEWINGPATTERNSEWINGPATTERNID_PARAMETERNAME = "@MyWishListSewingPatternSewingPatternID";
        public readonly string MYWISHLISTSEWINGPATTERNAMOUNT_PARAMETERNAME = "@MyWishListSewingPatternAmount";
        public readonly string MYWISHLISTSEWINGPATTERNSIZEID_PARAMETERNAME = "@MyWishListSewingPatternSewingSizeID";
        public readonly string MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID_PARAMETERNAME = "@MyWishListSewingPatternMyWishListListID";
        public readonly string MYWISHLISTSEWINGPATTERNDESCRIPTION_PARAMETERNAME = "@MyWishListSewingPatternDescription";
        public readonly string MYWISHLISTSEWINGPATTERNLASTUPDATED_PARAMETERNAME = "@MyWishListSewingPatternLastUpdated";
        public readonly string MYWISHLISTSEWINGPATTERNISDELETED_PARAMETERNAME = "@MyWishListSewingPatternIsDeleted";
        public readonly string MYWISHLISTSEWINGPATTERNCHANGECODE_PARAMETERNAME = "@MyWishListSewingPatternChangeCode";

        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string MYWISHLISTSEWINGPATTERNMYWISHLISTLISTIDS_PARAMETERNAME = "@MyWishListSewingPatternMyWishListListIDS";

        /// <summary>
        /// Holds the last value GetNextID produced. Each call recomputes it from the table's
        /// highest ID rather than carrying it forward.
        /// </summary>
        int nextID = 0;

        public MyWishListSewingPatterns()
        { }

        /// <summary>
        /// Wraps an existing table without loading, so lookups filter that table instead of
        /// querying.
        /// </summary>
        public MyWishListSewingPatterns(DataTable datatable)
        {
            currentDataTable = datatable;
        }

        /// <summary>
        /// Fetches all rows with SP_SELECT_ALL. On success the result becomes currentDataTable, and
        /// AcceptChanges marks every row Unchanged, so a later Save sees only edits made
        /// afterwards. On a null result currentDataTable keeps its previous value and null is
        /// returned.
        /// </summary>
        public DataTable Load()
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();
            DataTable datatable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (datatable != null)
            {
                this.currentDataTable = datatable;
                currentDataTable.AcceptChanges();
            }
            handler = null;
            return datatable;
        }

        /// <summary>
        /// Runs SP_SELECT with one ID parameter. Find calls this when no table is loaded, and the
        /// working table then holds only the rows the procedure returns for that ID.
        /// </summary>
        public DataTable Load(int id)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter param = new OleDbParameter(MYWISHLISTSEWINGPATTERNID_PARAMETERNAME, id);
            parameters[MYWISHLISTSEWINGPATTERNID_INDEX] = param;
            DataTable datatable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (datatable != null)
            {
                datatable.TableName = TABLE_NAME;
                this.currentDataTable = datatable;
                currentDataTable.AcceptChanges();
            }
            handler = null;
            return datatable;
        }

        public DataTable LoadTop(int numberOfRows)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter param = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            parameters[MYWISHLISTSEWINGPATTERNID_INDEX] = param;
            DataTable datatable = handler.GetUserDataTable(SP_SELECT_TOP, parameters, TABLE_NAME);
            if (datatable != null)
            {
                datatable.TableName = TABLE_NAME;
                this.currentDataTable = datatable;
                currentDataTable.AcceptChanges();
            }
            handler = null;
            return datatable;
        }

        /// <summary>
        /// Delegates the query to UserMyWishListSewingPatterns.LoadByMyWishListList. With
        /// addForeignValues, SetForeignKeys runs with the current module ID even when the load
        /// returned null. In that case it works on whichever table was current before.
        /// </summary>
        public DataTable LoadByMyWishListList(int wishListListID, bool addForeignValues)
        {
            UserMyWishListSewingPatterns objDAO = new UserMyWishListSewingPatterns();
            DataTable datatable = objDAO.LoadByMyWishListList(wishListListID);
            if (datatable != null)
            {
                datatable.TableName = TABLE_NAME;
                this.currentDataTable = datatable;
                currentDataTable.AcceptChanges();
            }
            if (addForeignValues)
            {
                SetForeignKeys();
            }
            objDAO = null;
            return datatable;
        }

        /// <summary>
        /// Passes the list-ID string unchanged as the single parameter.
        /// SetForeignKeys(currentModuleID) here behaves like SetForeignKeys(), because it assigns
        /// the module ID to itself.
        /// </summary>
        public DataTable LoadByMyWishListLists(string wishListListIDs, bool addForeignValues)
        {
            easySewingPatternsSystemUserDAO_Handler handler = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter param = new OleDbParameter(MYWISHLISTSEWINGPATTERNMYWISHLISTLISTIDS_PARAMETERNAME, wishListListIDs);
            parameters[MYWISHLISTSEWINGPATTERNID_INDEX] = param;
            DataTable datatable = handler.GetUserDataTable(SP_SELECT_BYMYWISHLISTLISTS, parameters, TABLE_NAME);
            if (datatable != null)
            {
                datatable.TableName = TABLE_NAME;
                this.currentDataTable = datatable;
                currentDataTable.AcceptChanges();
            }
            if (addForeignValues)
            {
                SetForeignKeys(currentModuleID);
            }
            handler = null;
            return datatable;
        }

        /// <summary>
        /// Stores the module ID first so that the parameterless overload passes it on to the
        /// handler.
        /// </summary>
        public void SetForeignKeys(int moduleid)
        {
            currentModuleID = moduleid;
            SetForeignKeys();
        }

        /// <summary>
        /// Fills display columns in currentDataTable through the handler: size name from category
        /// items keyed by the size ID, pattern number and name keyed by the pattern ID, image file
        /// name and embedded image also keyed by the pattern ID, and rating name keyed by the
        /// rating ID. It works on whatever table is current, so a load should have set
        /// currentDataTable first.
        /// </summary>
        public void SetForeignKeys()
        {
            easySewingPatternsSystemUserDAO_Handler objDAOHandler = new easySewingPatternsSystemUserDAO_Handler();
            objDAOHandler.currentModuleID = currentModuleID;
            objDAOHandler.SetForeignKeys_CategoryItem(currentDataTable, FIELD_MYWISHLISTSEWINGPATTERNSIZEID, FIELD_SEWINGPATTERNSIZENAME);
            objDAOHandler.SetForeignKeys_SewingPattern(currentDataTable, FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID, FIELD_SEWINGPATTERNNUMBER);
            objDAOHandler.SetForeignKeys_SewingPattern(currentDataTable, FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID, FIELD_SEWINGPATTERNNAME);
            objDAOHandler.SetForeignKeys_ModuleItemImage(currentDataTable, FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID, FIELD_MODULEITEMIMAGEIMAGEFILENAME);
            objDAOHandler.SetForeignKeys_ModuleItemImage(currentDataTable, FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID, FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE);
            objDAOHandler.SetForeignKeys_Rating(currentDataTable, FIELD_MYWISHLISTSEWINGPATTERNRATINGID, FIELD_RATINGNAME);

            objDAOHandler = null;
        }
        /// <summary>
        /// Passes currentDataTable, including rows added or edited since the last load, to
        /// UserMyWishListSewingPatterns.Save and returns its result unchanged.
        /// </summary>
        public bool Save()
        {
            bool hasSucceeded = false;
            UserMyWishListSewingPatterns objDAO = new UserMyWishListSewingPatterns();
            hasSucceeded = objDAO.Save(this.currentDataTable);
            objDAO = null;
            return hasSucceeded;
        }
        /// <summary>
        /// Replaces the working table before saving, so later calls on this instance also act on
        /// dataTable.
        /// </summary>
        public bool Save(DataTable dataTable)
        {
            bool hasSucceeded = false;
            this.currentDataTable = dataTable;
            hasSucceeded = this.Save();
            return hasSucceeded;
        }
        /// <summary>
        /// Replaces currentDataTable before searching. A null dataTable, or one with no columns and
        /// no rows, makes Find load by ID and keep that loaded table.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            this.currentDataTable = dataTable;
            DataRow row = Find(id);
            return row;
        }
        /// <summary>
        /// Returns the first row whose ID matches. The filter converts the ID column to Int32 so
        /// the comparison is numeric whatever type the column holds; for id 42 it reads
        /// Convert(MYWISHLISTSEWINGPATTERNID, 'System.Int32') = 42. It returns null when nothing
        /// matches or the ID column is absent. Rows flagged IsDeleted still match.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow row = null;

            // A table with columns but no rows counts as loaded and is searched as it is, so an
            // empty loaded table yields null rather than a reload.
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
                currentDataTable = Load(id);

            if (currentDataTable.Columns.Contains(FIELD_MYWISHLISTSEWINGPATTERNID))
            {
                DataRow[] rows = currentDataTable.Select("Convert(" + FIELD_MYWISHLISTSEWINGPATTERNID + ", 'System.Int32') = " + id);
                if (rows != null)
                {
                    if (rows.Length > 0)
                    {
                        row = rows[0];
                    }
                }
            }
            return row;
        }

        public DataRow[] FindByMyWishListList(DataTable dataTable, int wishListlistid)
        {
            this.currentDataTable = dataTable;
            DataRow[] rows = FindByMyWishListList(wishListlistid);
            return rows;
        }

        /// <summary>
        /// On an unloaded table it first loads this list with foreign values. The result is null
        /// when the list-ID column is missing and an empty array when no row matches; rows flagged
        /// IsDeleted are included.
        /// </summary>
        public DataRow[] FindByMyWishListList(int wishListlistid)
        {
            DataRow[] rows = null;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                bool addForeignValues = true;
                currentDataTable = LoadByMyWishListList(wishListlistid, addForeignValues);
            }

            if (currentDataTable.Columns.Contains(FIELD_MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID))
            {
                rows = currentDataTable.Select("Convert(" + FIELD_MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID + ", 'System.Int32') = " + wishListlistid);
            }
            return rows;
        }

        public DataRow[] FindByMyWishListList(DataTable dataTable, int wishListlistid, int sewingPatternID)
        {
            this.currentDataTable = dataTable;
            DataRow[] rows = FindByMyWishListList(wishListlistid, sewingPatternID);
            return rows;
        }

        /// <summary>
        /// Narrows the list's rows to one pattern in two passes. The first pass copies matches into
        /// an array sized for all list rows, leaving nulls at the end; the second copies the
        /// non-null entries into an array of exact size. With list rows whose pattern IDs are 7, 9,
        /// 7 and sewingPatternID 7, rows becomes [r0, r2, null], index is 2 and the result is [r0,
        /// r2]. Returns null when the list has no rows, and an empty array when it has rows but
        /// none match.
        /// </summary>
        public DataRow[] FindByMyWishListList(int wishListlistid, int sewingPatternID)
        {
            DataRow[] rows = null;

            DataRow[] myWishListListRows = FindByMyWishListList(wishListlistid);
            if (myWishListListRows != null)
            {
                if (myWishListListRows.Length > 0)
                {
                    rows = new DataRow[myWishListListRows.Length];

                    int index = 0;
                    foreach (DataRow row in myWishListListRows)
                    {
                        // The pattern ID is read through its string form, so it must parse as an
                        // integer. An empty or DBNull value gives "" and makes Convert.ToInt32
                        // throw FormatException.
                        int mywishListSewingPatternSewingPatternID = Convert.ToInt32(row[FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID].ToString());
                        if (mywishListSewingPatternSewingPatternID == sewingPatternID)
                        {
                            rows[index] = row;
                            index++;
                        }
                    }
                    DataRow[] rows2 = new DataRow[index];
                    if (rows.Length > 0)
                    {
                        int index2 = 0;
                        foreach (DataRow row in rows)
                        {
                            if (row != null)
                            {
                                rows2[index2] = row;
                                index2++;
                            }
                        }
                    }
                    rows = rows2;
                }
            }
            return rows;
        }

        public bool Add(DataTable dataTable, int sewingPatternID, decimal amount, int sewingSizeID, int ratingID, int myWishListListID, string description)
        {
            bool hasSucceeded = false;
            this.currentDataTable = dataTable;
            hasSucceeded = Add(sewingPatternID, amount, sewingSizeID, ratingID, myWishListListID, description);
            return hasSucceeded;
        }

        /// <summary>
        /// Builds a full row and appends it. A table with neither columns nor rows is first
        /// replaced by Load() so that NewRow has the schema. The new ID comes from GetNextID,
        /// LastUpdated is the local time and IsDeleted is false. The row is added only in memory
        /// and stays in the Added state until Save. An exception from Rows.Add, such as a
        /// constraint violation, is caught, leaves the row out of the table and returns false.
        /// </summary>
        public bool Add(int sewingPatternID, decimal amount, int sewingSizeID, int ratingID, int myWishListListID, string description)
        {
            bool hasSucceeded = false;

            // Create a schema if one is not found
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
                currentDataTable = Load();

            // Create a new row
            DataRow newDataRow = currentDataTable.NewRow();

            // Fill all the fields
            newDataRow[FIELD_MYWISHLISTSEWINGPATTERNID] = GetNextID();
            newDataRow[FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID] = sewingPatternID;
            newDataRow[FIELD_MYWISHLISTSEWINGPATTERNAMOUNT] = amount;
            newDataRow[FIELD_MYWISHLISTSEWINGPATTERNSIZEID] = sewingSizeID;
            newDataRow[FIELD_MYWISHLISTSEWINGPATTERNRATINGID] = ratingID;
            newDataRow[FIELD_MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID] = myWishListListID;
            newDataRow[FIELD_MYWISHLISTSEWINGPATTERNDESCRIPTION] = description;
            newDataRow[FIELD_MYWISHLISTSEWINGPATTERNLASTUPDATED] = DateTime.Now;
            // New rows start unflagged; Remove later sets this flag instead of deleting the row.
            newDataRow[FIELD_MYWISHLISTSEWINGPATTERNISDELETED] = false;
            try
            {
                currentDataTable.Rows.Add(newDataRow);
                hasSucceeded = true;
            }
            catch (Exception exc)
            {
                string message = exc.Message;
                string stacktrace = exc.StackTrace;
                hasSucceeded = false;
            }
            return hasSucceeded;
        }
        public bool Change(DataTable dataTable, int id, int sewingPatternID, decimal amount, int sewingSizeID, int ratingID, int myWishListListID, string description)
        {
            bool hasSucceeded = false;
            this.currentDataTable = dataTable;
            hasSucceeded = Change(id, sewingPatternID, amount, sewingSizeID, ratingID, myWishListListID, description);
            return hasSucceeded;
        }
        /// <summary>
        /// Updates an existing row field by field through the handler and stops at the first
        /// SetField that returns false. Fields already changed stay changed, and LastUpdated is
        /// stamped only when all the others succeeded. IsDeleted is not touched, so a flagged row
        /// stays flagged. When no row has the given ID it falls back to Add, which gives the new
        /// row an ID from GetNextID, not id.
        /// </summary>
        public bool Change(int id, int sewingPatternID, decimal amount, int sewingSizeID, int ratingID, int myWishListListID, string description)
        {
            bool hasSucceeded = false;
            DataRow row = this.Find(id);
            if (row != null)
            {
                easySewingPatternsSystemUserDAO_Handler objDAOHandler = new easySewingPatternsSystemUserDAO_Handler();

                hasSucceeded = objDAOHandler.SetField(currentDataTable, row, FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID, sewingPatternID);
                if (hasSucceeded)
                    hasSucceeded = objDAOHandler.SetField(currentDataTable, row, FIELD_MYWISHLISTSEWINGPATTERNAMOUNT, amount);
                if (hasSucceeded)
                    hasSucceeded = objDAOHandler.SetField(currentDataTable, row, FIELD_MYWISHLISTSEWINGPATTERNSIZEID, sewingSizeID);
                if (hasSucceeded)
                    hasSucceeded = objDAOHandler.SetField(currentDataTable, row, FIELD_MYWISHLISTSEWINGPATTERNRATINGID, ratingID);
                if (hasSucceeded)
                    hasSucceeded = objDAOHandler.SetField(currentDataTable, row, FIELD_MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID, myWishListListID);
                if (hasSucceeded)
                    hasSucceeded = objDAOHandler.SetField(currentDataTable, row, FIELD_MYWISHLISTSEWINGPATTERNDESCRIPTION, description);
                if (hasSucceeded)
                    hasSucceeded = objDAOHandler.SetField(currentDataTable, row, FIELD_MYWISHLISTSEWINGPATTERNLASTUPDATED, DateTime.Now);
                objDAOHandler = null;
            }
            else
            {
                hasSucceeded = Add(sewingPatternID, amount, sewingSizeID, ratingID, myWishListListID, description);
            }
            return hasSucceeded;
        }

        public bool Remove(DataTable dataTable, int id)
        {
            bool hasSucceeded = false;
            this.currentDataTable = dataTable;
            hasSucceeded = Remove(id);
            return hasSucceeded;
        }
        /// <summary>
        /// Marks the row by setting IsDeleted through the handler; the row itself stays in the
        /// table. Returns false when no row has the ID.
        /// </summary>
        public bool Remove(int id)
        {
            bool hasSucceeded = false;
            DataRow row = this.Find(id);
            if (row != null)
            {
                easySewingPatternsSystemUserDAO_Handler objDAOHandler = new easySewingPatternsSystemUserDAO_Handler();

                hasSucceeded = objDAOHandler.SetField(currentDataTable, row, FIELD_MYWISHLISTSEWINGPATTERNISDELETED, true);
                objDAOHandler = null;
            }
            return hasSucceeded;
        }
        public bool Remove(DataTable dataTable, int mywishListlistid, int sewingPatternid)
        {
            bool hasSucceeded = false;
            this.currentDataTable = dataTable;
            hasSucceeded = Remove(mywishListlistid, sewingPatternid);
            return hasSucceeded;
        }
        /// <summary>
        /// Flags every row for that list and pattern. The result is that of the last SetField, and
        /// false when nothing matches.
        /// </summary>
        public bool Remove(int mywishlistlistid, int sewingPatternid)
        {
            bool hasSucceeded = false;
            DataRow[] rows = FindByMyWishListList(mywishlistlistid, sewingPatternid);
            if (rows != null)
            {
                if (rows.Length > 0)
                {
                    easySewingPatternsSystemUserDAO_Handler objDAOHandler = new easySewingPatternsSystemUserDAO_Handler();
                    foreach (DataRow row in rows)
                    {
                        hasSucceeded = objDAOHandler.SetField(currentDataTable, row, FIELD_MYWISHLISTSEWINGPATTERNISDELETED, true);
                    }
                    objDAOHandler = null;
                }
            }
            return hasSucceeded;
        }
        public bool RemoveByMyWishListList(DataTable dataTable, int wishListlistid)
        {
            bool hasSucceeded = false;
            this.currentDataTable = dataTable;
            hasSucceeded = RemoveByMyWishListList(wishListlistid);
            return hasSucceeded;
        }
        /// <summary>
        /// Returns true for a list with no rows; otherwise it returns the result of the last row
        /// flagged. On an unloaded table, FindByMyWishListList loads the list first.
        /// </summary>
        public bool RemoveByMyWishListList(int wishListlistid)
        {
            bool hasSucceeded = false;
            easySewingPatternsSystemUserDAO_Handler objDAOHandler = new easySewingPatternsSystemUserDAO_Handler();
            DataRow[] rows = FindByMyWishListList(wishListlistid);
            if (rows.Length == 0)
            {
                hasSucceeded = true;
            }
            else
            {
                foreach (DataRow row in rows)
                {
                    if (Convert.ToInt32(row[FIELD_MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID].ToString()) == wishListlistid)
                    {
                        hasSucceeded = objDAOHandler.SetField(currentDataTable, row, FIELD_MYWISHLISTSEWINGPATTERNISDELETED, true);
                    }
                }
            }
            objDAOHandler = null;
            return hasSucceeded;
        }

        /// <summary>
        /// Replaces the working table before computing the ID, so later calls also act on
        /// datatable.
        /// </summary>
        public int GetNextID(DataTable datatable)
        {
            this.currentDataTable = datatable;
            int currentid = GetNextID();
            return currentid;
        }

        /// <summary>
        /// Starts from the highest ID the handler finds in currentDataTable's ID column and passes
        /// it to UserMyWishListSewingPatterns.GetNextID. That result is stored in nextID and
        /// returned.
        /// </summary>
        public int GetNextID()
        {
            nextID = GetCurrentHighestID();
            UserMyWishListSewingPatterns objDAO = new UserMyWishListSewingPatterns();
            nextID = objDAO.GetNextID(nextID);
            objDAO = null;
            return nextID;
        }
        public int GetCurrentHighestID()
        {
            easySewingPatternsSystemUserDAO_Handler objDAOHandler = new easySewingPatternsSystemUserDAO_Handler();
            int currentHighestID = objDAOHandler.GetCurrentHighestID(this.currentDataTable, FIELD_MYWISHLISTSEWINGPATTERNID);
            objDAOHandler = null;
            return currentHighestID;
        }
    }

    /// <summary>
    /// Plain data holder for an inventory list with name, module ID, image file name and content,
    /// notes, sort string, last-update time and deleted flag. Each property is a direct get/set
    /// over its field with no checks. A new instance has ID 0, null strings, LastUpdated at
    /// DateTime.MinValue and IsDeleted false.
    /// </summary>
    public class MyInventoryList
    {
        private int myInventoryListID;
        private string myInventoryListName;
        private int myInventoryListModuleID;
        private string myInventoryListImageFileName;
        private string myInventoryListEmbeddedImage;
        private DateTime myInventoryListLastUpdated;
        private bool myInventoryListIsDeleted;
        private string myInventoryListNotes;
        private string myInventoryListSort;

        public MyInventoryList()
        {

        }

        public int MyInventoryListID
        {
            get
            {
                return myInventoryListID;
            }
            set
            {
                myInventoryListID = value;
            }
        }
        public string MyInventoryListName
        {
            get
            {
                return myInventoryListName;
            }
            set
            {
                myInventoryListName = value;
            }
        }
        public int MyInventoryListModuleID
        {
            get
            {
                return myInventoryListModuleID;
            }
            set
            {
                myInventoryListModuleID = value;
            }
        }
        public string MyInventoryListImageFileName
        {
            get
            {
                return myInventoryListImageFileName;
            }
            set
            {
                myInventoryListImageFileName = value;
            }
        }
        public string MyInventoryListEmbeddedImage
        {
            get
            {
                return myInventoryListEmbeddedImage;
            }
            set
            {
                myInventoryListEmbeddedImage = value;
            }
        }
        public DateTime MyInventoryListLastUpdated
        {
            get
            {
                return myInventoryListLastUpdated;
            }
            set
            {
                myInventoryListLastUpdated = value;
            }
        }
        public string MyInventoryListNotes
        {
            get
            {
                return myInventoryListNotes;
            }
            set
            {
                myInventoryListNotes = value;
            }
        }
        /// <summary>
        /// Stored as a string exactly as set; the class does not parse or check it.
        /// </summary>
        public string MyInventoryListSort
        {
            get
            {
                return myInventoryListSort;
            }
            set
            {
                myInventoryListSort = value;
            }
        }
        public bool MyInventoryListIsDeleted
        {
            get
            {
                return myInventoryListIsDeleted;
            }
            set
            {
                myInventoryListIsDeleted = value;
            }
        }
    }
}
