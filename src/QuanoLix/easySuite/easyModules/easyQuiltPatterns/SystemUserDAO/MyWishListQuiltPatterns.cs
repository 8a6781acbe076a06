/*
 * Keeps an in-memory DataTable of wish-list quilt pattern rows and offers loading, lookup, adding,
 * changing, soft removal and saving over it. Every operation works on the shared currentDataTable
 * field: each overload that takes a DataTable stores it there first and then calls the matching
 * parameterless form, and the lookup and add paths fill it from the database when it is null or
 * has neither columns nor rows. Loading goes through stored procedures via the handler class or
 * through UserMyWishListQuiltPatterns. Edits touch only the table until Save hands it on, and
 * removal sets the deleted column to true instead of dropping rows.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    public class MyWishListQuiltPatterns
    {
        /// <summary>
        /// The working table that every method reads and writes; each load that returns a table
        /// replaces it, so rows found earlier still belong to the old table afterwards.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// Passed to the handler on every load and, in every load except the parameterless Load,
        /// also written onto the returned table's TableName.
        /// </summary>
        public readonly string TABLE_NAME = "MYWISHLISTQUILTPATTERN";
        public readonly string PLURAL_TABLE_NAME = "MYWISHLISTQUILTPATTERNS";
        public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
        public readonly string MODULEITEMCATEGORYITEM_TABLE_NAME = "MODULEITEMCATEGORYITEM";
        public readonly string MYWISHLISTQUILTPATTERN_TABLE_NAME = "MYWISHLISTQUILTPATTERN";
        public readonly string MYWISHLISTLIST_TABLE_NAME = "MYWISHLISTLIST";
        /// <summary>
        /// Copied into the handler before foreign values are looked up; it stays 0 until set
        /// directly or through SetForeignKeys(int).
        /// </summary>
        public int currentModuleID = 0;

        /// <summary>
        /// Column names in the wish-list table. Add and Change write by these names, so each must
        /// match a column in the loaded table or the DataRow indexer throws.
        /// </summary>
        public readonly string FIELD_MYWISHLISTQUILTPATTERNID = "MYWISHLISTQUILTPATTERNID";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID = "MYWISHLISTQUILTPATTERNQUILTPATTERNID";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNAMOUNT = "MYWISHLISTQUILTPATTERNAMOUNT";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID = "MYWISHLISTQUILTPATTERNQUILTSIZEID";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNCATEGORYITEMID = "MYWISHLISTQUILTPATTERNCATEGORYITEMID";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNKEYWORDID = "MYWISHLISTQUILTPATTERNKEYWORDID";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNDESCRIPTION = "MYWISHLISTQUILTPATTERNDESCRIPTION";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNRATINGID = "MYWISHLISTQUILTPATTERNRATINGID";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID = "MYWISHLISTQUILTPATTERNMYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNLASTUPDATED = "MYWISHLISTQUILTPATTERNLASTUPDATED";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNISDELETED = "MYWISHLISTQUILTPATTERNISDELETED";

        /// <summary>
        /// Columns from related tables; SetForeignKeys passes them as the target column names for
        /// looked-up values such as the pattern name, image file name and embedded image.
        /// </summary>
        public readonly string FIELD_QUILTPATTERNID = "QUILTPATTERNID";
        public readonly string FIELD_QUILTPATTERNNAME = "QUILTPATTERNNAME";
        public readonly string FIELD_QUILTPATTERNIMAGEFILENAME = "QUILTPATTERNIMAGEFILENAME";
        public readonly string FIELD_QUILTPATTERNEMBEDDEDIMAGE = "QUILTPATTERNEMBEDDEDIMAGE";

        public readonly string FIELD_QUILTPATTERNCOLORFAMILYID = "QUILTPATTERNCOLORFAMILYID";
        public readonly string FIELD_QUILTPATTERNCOLORFAMILYNAME = "QUILTPATTERNCOLORFAMILYNAME";

        public readonly string FIELD_QUILTSIZEID = "QUILTSIZEID";
        public readonly string FIELD_QUILTSIZENAME = "QUILTSIZENAME";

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
        /// Stored procedure names handed to the handler: Load uses SELECT_ALL, Load(id) uses
        /// SELECT, LoadTop uses SELECT_TOP and LoadByMyWishListLists uses SELECT_BYMYWISHLISTLISTS.
        /// </summary>
        public readonly string SP_SELECT = "MYWISHLISTQUILTPATTERN_SELECT";
        public readonly string SP_SELECT_ALL = "MYWISHLISTQUILTPATTERN_SELECT_ALL";
        public readonly string SP_SELECT_TOP = "MYWISHLISTQUILTPATTERN_SELECT_TOP";
        public readonly string SP_SELECT_BYMYWISHLISTLISTS = "MYWISHLISTQUILTPATTERN_SELECT_BYMYWISHLISTLISTS";
        public readonly string SP_INSERT = "MYWISHLISTQUILTPATTERN_INSERT";
        public readonly string SP_UPDATE = "MYWISHLISTQUILTPATTERN_UPDATE";
        public readonly string SP_DELETE = "MYWISHLISTQUILTPATTERN_DELETE";
        public readonly string SP_DELETE_BYMYWISHLISTLIST = "MYWISHLISTQUILTPATTERN_DELETE_BYMYWISHLISTLIST";

        /// <summary>
        /// Parameter positions. The single-parameter calls below place their one value at slot 0
        /// through the first of these, whatever that parameter means.
        /// </summary>
        public readonly int MYWISHLISTQUILTPATTERNID_INDEX = 0;
        public readonly int MYWISHLISTQUILTPATTERNQUILTPATTERNID_INDEX = 1;
        public readonly int MYWISHLISTQUILTPATTERNAMOUNT_INDEX = 2;
        public readonly int MYWISHLISTQUILTPATTERNQUILTSIZEID_INDEX = 3;
        public readonly int MYWISHLISTQUILTPATTERNMYWISHLISTLISTID_INDEX = 4;
        public readonly int MYWISHLISTQUILTPATTERNDESCRIPTIONVALUE_INDEX = 5;
        public readonly int MYWISHLISTQUILTPATTERNLASTUPDATED_INDEX = 6;
        public readonly int MYWISHLISTQUILTPATTERNISDELETED_INDEX = 7;
        public readonly int MYWISHLISTQUILTPATTERNCHANGECODE_INDEX = 8;

        public readonly string MYWISHLISTQUILTPATTERNID_PARAMETERNAME = "@MyWishListQuiltPatternID";
        public readonly string MYWISHLISTQUILTPATTERNQUILTPATTERNID_PARAMETERNAME = "@MyWishListQuiltPatternQuiltPatternID";
        public readonly string MYWISHLISTQUILTPATTERNAMOUNT_PARAMETERNAME = "@MyWishListQuiltPatternAmount";
        public readonly string MYWISHLISTQUILTPATTERNQUILTSIZEID_PARAMETERNAME = "@MyWishListQuiltPatternQuiltSizeID";
        public readonly string MYWISHLISTQUILTPATTERNMYWISHLISTLISTID_PARAMETERNAME = "@MyWishListQuiltPatternMyWishListListID";
        public readonly string MYWISHLISTQUILTPATTERNDESCRIPTION_PARAMETERNAME = "@MyWishListQuiltPatternDescription";
        public readonly string MYWISHLISTQUILTPATTERNLASTUPDATED_PARAMETERNAME = "@MyWishListQuiltPatternLastUpdated";
        public readonly string MYWISHLISTQUILTPATTERNISDELETED_PARAMETERNAME = "@MyWishListQuiltPatternIsDeleted";
        public readonly string MYWISHLISTQUILTPATTERNCHANGECODE_PARAMETERNAME = "@MyWishListQuiltPatternChangeCode";

        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";

        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string MYWISHLISTQUILTPATTERNMYWISHLISTLISTIDS_PARAMETERNAME = "@MyWishListQuiltPatternMyWishListListIDS";
        /// <summary>
        /// The last ID handed out by GetNextID on this instance; 0 means it has not yet been seeded
        /// from the table.
        /// </summary>
        private int nextID = 0;

        public MyWishListQuiltPatterns()
        {
        }

        public DataTable Load()
        {
            easyQuiltPatternsSystemUserDAO_Handler userDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            // Fetches every row through SP_SELECT_ALL with no parameters. On a null result the
            // previous currentDataTable stays in place while null is returned.
            DataTable dataTable = userDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (dataTable != null)
            {
                currentDataTable = dataTable;
                // AcceptChanges sets each loaded row to Unchanged, so a later Save sees only rows
                // added or edited after this point as changes.
                currentDataTable.AcceptChanges();
            }
            userDAO = null;

            return dataTable;
        }

        public DataTable Load(int id)
        {
            easyQuiltPatternsSystemUserDAO_Handler userDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];

            // The ID goes to SP_SELECT as its only parameter. A non-null result replaces the whole
            // working table, so any rows loaded before are no longer in it.
            OleDbParameter param1 = new OleDbParameter(MYWISHLISTQUILTPATTERNID_PARAMETERNAME, id);
            parameters[MYWISHLISTQUILTPATTERNID_INDEX] = param1;
            DataTable dataTable = userDAO.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }
            userDAO = null;

            return dataTable;
        }

        public DataTable LoadTop(int numberOfRows)
        {
            easyQuiltPatternsSystemUserDAO_Handler userDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            // The requested count is passed straight through; no range check is made here, so zero
            // or a negative number reaches SP_SELECT_TOP unchanged.
            OleDbParameter param1 = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            parameters[MYWISHLISTQUILTPATTERNID_INDEX] = param1;

            DataTable dataTable = userDAO.GetUserDataTable(SP_SELECT_TOP, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }
            userDAO = null;

            return dataTable;
        }

        public DataTable LoadByMyWishListList(int wishListListID, bool addForeignValues)
        {
            // Rows for a single wish-list list come from UserMyWishListQuiltPatterns rather than
            // from the handler used by the other loads.
            UserMyWishListQuiltPatterns userMyWishListQuiltPatterns = new UserMyWishListQuiltPatterns();
            DataTable dataTable = userMyWishListQuiltPatterns.LoadByMyWishListList(wishListListID);

            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }
            // Foreign values are filled in after the table is replaced, using currentModuleID as
            // it already stands.
            if (addForeignValues)
            {
                SetForeignKeys();
            }

            userMyWishListQuiltPatterns = null;

            return dataTable;
        }

        public DataTable LoadByMyWishListLists(string wishListListIDs, bool addForeignValues)
        {
            easyQuiltPatternsSystemUserDAO_Handler userDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];

            // All list IDs travel as one string parameter. How they are split is up to
            // SP_SELECT_BYMYWISHLISTLISTS, so the string's format must match what that procedure
            // expects.
            OleDbParameter param1 = new OleDbParameter(MYWISHLISTQUILTPATTERNMYWISHLISTLISTIDS_PARAMETERNAME, wishListListIDs);
            parameters[MYWISHLISTQUILTPATTERNID_INDEX] = param1;
            DataTable dataTable = userDAO.GetUserDataTable(SP_SELECT_BYMYWISHLISTLISTS, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }
            if (addForeignValues)
            {
                // Passing currentModuleID back into SetForeignKeys(int) reassigns the same value,
                // so this acts like the parameterless call.
                SetForeignKeys(currentModuleID);
            }

            userDAO = null;

            return dataTable;
        }

        public void SetForeignKeys(int moduleid)
        {
            // The module ID is stored first because the parameterless overload copies
            // currentModuleID into the handler.
            currentModuleID = moduleid;
            SetForeignKeys();

        }


        public void SetForeignKeys()
        {
            // The working table is handed over by reference, so any columns the handler fills
            // appear in currentDataTable itself; nothing is returned. The handler also needs the
            // module ID before any lookup runs.
            easyQuiltPatternsSystemUserDAO_Handler userDAO = new easyQuiltPatternsSystemUserDAO_Handler();
            userDAO.currentModuleID = currentModuleID;

            //1.  MyWishListQuiltPattern.MyWishListQuiltPatternQuiltSizeID = QuiltSize.QuiltSizeName
            userDAO.SetForeignKeys_CategoryItem(currentDataTable, FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID, FIELD_QUILTSIZENAME);
            //2. MyWishListQuiltPattern.MyWishListQuiltPatternQuiltPatternID = QuiltPattern.QuiltPatternName
            userDAO.SetForeignKeys_QuiltPattern(currentDataTable, FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID, FIELD_QUILTPATTERNNAME);
            // The same quilt pattern ID column drives three lookups, each filling a different
            // target column: the name, then the image file name, then the embedded image.
            userDAO.SetForeignKeys_QuiltPattern(currentDataTable, FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID, FIELD_QUILTPATTERNIMAGEFILENAME);
            userDAO.SetForeignKeys_QuiltPattern(currentDataTable, FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID, FIELD_QUILTPATTERNEMBEDDEDIMAGE);
            //3. MyWishListQuiltPattern.MyWishListQuiltPatternRatingID = Rating.RatingName
            userDAO.SetForeignKeys_Rating(currentDataTable, FIELD_MYWISHLISTQUILTPATTERNRATINGID, FIELD_RATINGNAME);
            userDAO = null;
        }

        public bool Save()
        {
            bool saved = false;

            UserMyWishListQuiltPatterns userQuiltPatterns = new UserMyWishListQuiltPatterns();

            // The whole working table goes to UserMyWishListQuiltPatterns.Save and that result is
            // returned as is. Soft-removed rows are still in the table at this point, with their
            // deleted column set to true.
            saved = userQuiltPatterns.Save(currentDataTable);
            userQuiltPatterns = null;

            return saved;
        }

        public bool Save(DataTable dataTable)
        {
            bool saved = false;
            // Replaces the working table before saving, so later calls on this instance keep
            // working on the table passed here.
            currentDataTable = dataTable;
            saved = Save();

            return saved;
        }

        public DataRow Find(DataTable dataTable, int id)
        {
            // Like every DataTable overload in this class, this swaps the working table first, so
            // both this search and any later call act on the given table.
            currentDataTable = dataTable;
            DataRow foundDataRow = Find(id);

            return foundDataRow;
        }

        public DataRow Find(int id)
        {
            DataRow foundDataRow = null;
            DataRow[] foundDataRows;

            // Loading happens only when there is no table, or the table has no columns and no
            // rows. A table with columns but no rows is searched as it is and yields null. The
            // load fetches only the requested ID and replaces the working table.
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load(id);
            }

            // When the ID column is missing, the method returns null instead of letting Select
            // fail.
            if (currentDataTable.Columns.Contains(FIELD_MYWISHLISTQUILTPATTERNID))
            {

                // Converting to System.Int32 makes the comparison numeric even if the column holds
                // strings. For id 12 the filter reads Convert(MYWISHLISTQUILTPATTERNID,
                // 'System.Int32') = 12, and only the first matching row is returned.
                foundDataRows =
                    currentDataTable.Select("Convert(" + FIELD_MYWISHLISTQUILTPATTERNID + ", 'System.Int32') = " + id);

                if (foundDataRows != null)
                {
                    if (foundDataRows.Length > 0)
                    {
                        foundDataRow = foundDataRows[0];
                    }
                }
            }

            return foundDataRow;
        }

        public DataRow[] FindByMyWishListList(DataTable dataTable, int wishListlistid)
        {
            currentDataTable = dataTable;
            DataRow[] findDataRows = FindByMyWishListList(wishListlistid);

            return findDataRows;
        }

        public DataRow[] FindByMyWishListList(int wishListlistid)
        {
            DataRow[] findDataRows = null;

            // Uses the same lazy rule as Find, but here the load fetches the whole list through
            // LoadByMyWishListList with foreign values added.
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                bool addForeignValues = true;
                currentDataTable = LoadByMyWishListList(wishListlistid, addForeignValues);
            }

            // Returns null when the list ID column is missing, and an empty array rather than null
            // when the column exists but no row matches.
            if (currentDataTable.Columns.Contains(FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID))
            {

                findDataRows =
                    currentDataTable.Select("Convert(" + FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID + ", 'System.Int32') = " + wishListlistid);

            }

            return findDataRows;
        }

        public DataRow[] FindByMyWishListList(DataTable dataTable, int wishListlistid, int quiltPatternID)
        {
            currentDataTable = dataTable;
            DataRow[] findDataRows = FindByMyWishListList(wishListlistid, quiltPatternID);

            return findDataRows;
        }

        public DataRow[] FindByMyWishListList(int wishListlistid, int quiltPatternID)
        {
            DataRow[] findDataRows = null;
            DataRow[] findOriginalDataRows = FindByMyWishListList(wishListlistid);
            DataRow[] findDataRows2;

            // Null is returned when the list lookup gives null or no rows.
            if ((findOriginalDataRows != null) && (findOriginalDataRows.Length > 0))
            {
                // The scratch array is sized for the case where every list row matches. Matches
                // are packed from index 0, so any unfilled slots sit at the end.
                findDataRows = new DataRow[findOriginalDataRows.Length];
                int counter = 0;

                foreach (DataRow findRow in findOriginalDataRows)
                {
                    // The pattern ID is read as text and then parsed, so a DBNull cell becomes an
                    // empty string and Convert.ToInt32 throws a FormatException.
                    int foundQuiltPatternID = Convert.ToInt32(findRow[FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID].ToString());
                    if (foundQuiltPatternID == quiltPatternID)
                    {
                        findDataRows[counter] = findRow; ;
                        counter++;
                    }
                }

                // Copies the packed matches into an array of exactly counter elements. Example:
                // list rows with pattern IDs 5, 7, 5 and quiltPatternID 5 give the scratch array
                // [row0, row2, null] with counter 2; the null is skipped, so the result is [row0,
                // row2].
                findDataRows2 = new DataRow[counter];

                if (findDataRows.Length > 0)
                {
                    int index = 0;
                    foreach (DataRow findRow in findDataRows)
                    {
                        if (findRow != null)
                        {
                            findDataRows2[index] = findRow;
                        }
                        index++;
                    }
                }

                findDataRows = findDataRows2;
            }

            return findDataRows;
        }

        public bool Add(DataTable dataTable, int quiltPatternID, decimal amount, int quiltSizeID, int ratingID, int myWishListListID, string description)
        {
            bool added = false;

            currentDataTable = dataTable;
            added = Add(quiltPatternID, amount, quiltSizeID, ratingID, myWishListListID, description);

            return added;
        }

        public bool Add(int quiltPatternID, decimal amount, int quiltSizeID, int ratingID, int myWishListListID, string description)
        {
            bool added = false;

            // An absent table, or one with no columns and no rows, triggers a load of every row,
            // so the new row gets the full schema and GetNextID can see the highest existing ID.
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            DataRow dataRow = currentDataTable.NewRow();

            // The new ID always comes from GetNextID, which may call into the database layer;
            // callers cannot choose it.
            dataRow[FIELD_MYWISHLISTQUILTPATTERNID] = GetNextID();
            dataRow[FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID] = quiltPatternID;
            dataRow[FIELD_MYWISHLISTQUILTPATTERNAMOUNT] = amount;
            dataRow[FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID] = quiltSizeID;
            dataRow[FIELD_MYWISHLISTQUILTPATTERNRATINGID] = ratingID;
            dataRow[FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID] = myWishListListID;
            dataRow[FIELD_MYWISHLISTQUILTPATTERNDESCRIPTION] = description;
            // Each new row starts as not deleted and is stamped with local time. NewRow alone does
            // not put the row into the table; Rows.Add below does.
            dataRow[FIELD_MYWISHLISTQUILTPATTERNLASTUPDATED] = DateTime.Now;
            dataRow[FIELD_MYWISHLISTQUILTPATTERNISDELETED] = false;

            // Rows.Add can throw, for example on a constraint or column type violation. In that
            // case the row is not added and false is returned, and the exception details are read
            // but not passed on.
            try
            {
                currentDataTable.Rows.Add(dataRow);
                added = true;
            }
            catch (Exception exception)
            {

                string exceptionException = exception.Message;
                string exceptionStackTrace = exception.StackTrace;

                added = false;
            }

            return added;
        }

        public bool Change(DataTable dataTable, int id, int quiltPatternID, decimal amount, int quiltSizeID, int ratingID, int myWishListListID, string description)
        {
            bool changed = false;

            currentDataTable = dataTable;
            changed = Change(id, quiltPatternID, amount, quiltSizeID, ratingID, myWishListListID, description);

            return changed;
        }

        public bool Change(int id, int quiltPatternID, decimal amount, int quiltSizeID, int ratingID, int myWishListListID, string description)
        {
            bool changed = false;

            // Find may replace an empty working table with the result of Load(id) before this
            // search runs.
            DataRow changeDataRow1 = Find(id);
            if (changeDataRow1 != null)
            {
                easyQuiltPatternsSystemUserDAO_Handler userDAO = new easyQuiltPatternsSystemUserDAO_Handler();
                // Fields are set one at a time, and the chain stops at the first SetField that
                // returns false: fields set before it stay changed and later ones are skipped. The
                // deleted flag is never touched, so changing a removed row leaves it removed.
                changed =
                    userDAO.SetField(currentDataTable, changeDataRow1, FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID, quiltPatternID);
                if (changed)
                {
                    changed =
                        userDAO.SetField(currentDataTable, changeDataRow1, FIELD_MYWISHLISTQUILTPATTERNAMOUNT, amount);
                }
                if (changed)
                {
                    changed =
                        userDAO.SetField(currentDataTable, changeDataRow1, FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID, quiltSizeID);
                }
                if (changed)
                {
                    changed =
                        userDAO.SetField(currentDataTable, changeDataRow1, FIELD_MYWISHLISTQUILTPATTERNRATINGID, ratingID);
                }
                if (changed)
                {
                    changed =
                        userDAO.SetField(currentDataTable, changeDataRow1, FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID, myWishListListID);
                }
                if (changed)
                {
                    changed =
                        userDAO.SetField(currentDataTable, changeDataRow1, FIELD_MYWISHLISTQUILTPATTERNDESCRIPTION, description);
                }
                if (changed)
                {
                    changed =
                        userDAO.SetField(currentDataTable, changeDataRow1, FIELD_MYWISHLISTQUILTPATTERNLASTUPDATED, DateTime.Now);
                }

                userDAO = null;
            }
            else
            {
                // With no row for this ID, Change falls back to Add, which takes its ID from
                // GetNextID instead of the id given here.
                changed = Add(quiltPatternID, amount, quiltSizeID, ratingID, myWishListListID, description);
            }

            return changed;
        }

        public bool Remove(DataTable dataTable, int id)
        {
            bool removed = false;

            currentDataTable = dataTable;
            removed = Remove(id);

            return removed;
        }

        public bool Remove(int id)
        {
            bool removed = false;

            // Removal is soft: the row stays in the table with its deleted column set to true, so
            // Save later passes it on like any other edit. An unknown ID returns false.
            DataRow removeDataRow1 = Find(id);
            if (removeDataRow1 != null)
            {
                easyQuiltPatternsSystemUserDAO_Handler userDAO = new easyQuiltPatternsSystemUserDAO_Handler();
                removed =
                    userDAO.SetField(currentDataTable, removeDataRow1, FIELD_MYWISHLISTQUILTPATTERNISDELETED, true);

                userDAO = null;
            }

            return removed;
        }

        public bool Remove(DataTable dataTable, int mywishListlistid, int quiltPatternid)
        {
            bool removed = false;

            currentDataTable = dataTable;
            removed = Remove(mywishListlistid, quiltPatternid);

            return removed;
        }

        public bool Remove(int mywishlistlistid, int quiltPatternid)
        {
            bool removed = false;

            // Every row matching both the list and the pattern is marked. The result reflects only
            // the last SetField call, and stays false when nothing matches.
            DataRow[] removeDataRows = FindByMyWishListList(mywishlistlistid, quiltPatternid);
            if (removeDataRows != null)
            {
                if (removeDataRows.Length > 0)
                {
                    easyQuiltPatternsSystemUserDAO_Handler userDAO = new easyQuiltPatternsSystemUserDAO_Handler();
                    foreach (DataRow removeDataRow1 in removeDataRows)
                    {
                        removed = userDAO.SetField(currentDataTable, removeDataRow1, FIELD_MYWISHLISTQUILTPATTERNISDELETED, true);
                    }

                    userDAO = null;
                }
            }

            return removed;
        }

        public bool RemoveByMyWishListList(DataTable dataTable, int wishListlistid)
        {
            bool removed = false;

            currentDataTable = dataTable;
            removed = RemoveByMyWishListList(wishListlistid);

            return removed;
        }

        public bool RemoveByMyWishListList(int wishListlistid)
        {
            bool removed = false;

            easyQuiltPatternsSystemUserDAO_Handler userDAO = new easyQuiltPatternsSystemUserDAO_Handler();

            // These rows come from the list-ID filter in FindByMyWishListList, so the ID check
            // inside the loop re-tests what Select already matched.
            DataRow[] removeDataRows = FindByMyWishListList(wishListlistid);

            // A list with no rows counts as removed and returns true; otherwise the result is that
            // of the last row marked.
            if (removeDataRows.Length == 0)
            {
                removed = true;
            }
            else
            {
                foreach (DataRow removeDataRow in removeDataRows)
                {
                    int wishListListIDToRemove = Convert.ToInt32(removeDataRow[FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID].ToString());

                    if (wishListListIDToRemove == wishListlistid)
                    {
                        removed =
                        userDAO.SetField(currentDataTable, removeDataRow, FIELD_MYWISHLISTQUILTPATTERNISDELETED, true);

                    }
                }
            }

            userDAO = null;

            return removed;
        }

        //This function gets the current highest ID and updates the nextID counter
        public int GetNextID()
        {
            // The counter is seeded from the highest ID in the working table, normally once per
            // instance; while it remains 0, every call seeds it again.
            if (nextID == 0)
            {
                easyQuiltPatternsSystemUserDAO_Handler userDAO = new easyQuiltPatternsSystemUserDAO_Handler();
                nextID = userDAO.GetCurrentHighestID(currentDataTable, FIELD_MYWISHLISTQUILTPATTERNID);
                userDAO = null;
            }

            // Each call hands the current value to UserMyWishListQuiltPatterns.GetNextID and keeps
            // the result, so successive Add calls on one instance build on the last ID handed out
            // instead of rescanning the table.
            UserMyWishListQuiltPatterns userMyWishListQuiltPattern = new UserMyWishListQuiltPatterns();
            nextID = userMyWishListQuiltPattern.GetNextID(nextID);
            userMyWishListQuiltPattern = null;

            return nextID;
        }
    }
}
