using System;
using System.Collections.Generic;
using System.Data;

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// A Data Access Class for the use of updating and deleting <FavoriteThread> information.
    /// What this class is used for?
    /// Create new <FavoriteThread> using Add() method. Modify existing <FavoriteThread>
    /// information using Change() methods. Delete any existing <FavoriteThread> using 
    /// Remove() methods.
    /// </summary>
    public class FavoriteThreads
    {
        #region Variables
        
        // The datatable, that connects to the database.
        public DataTable currentDataTable = null;

        // Table that will be affected
        public readonly string TABLE_NAME = "FAVORITETHREAD";
        public readonly string PLURAL_TABLE_NAME = "FAVORITETHREADS";
        public readonly string FAVORITE_TABLE_NAME = "FAVORITE";
        public readonly string BRAND_TABLE_NAME = "BRAND";
        public readonly string THREAD_TABLE_NAME = "THREAD";
        // Fields of this table
        public readonly string FIELD_FAVORITETHREADID = "FTID";
        public readonly string FIELD_FAVORITETHREADROWNUMBER = "FAVORITETHREADROWNUMBER";
        public readonly string FIELD_FAVORITETHREADFAVORITEID = "FAVORITETHREADFAVORITEID";
        public readonly string FIELD_FAVORITENAME = "FAVORITENAME";
        public readonly string FIELD_FAVORITETHREADBRANDID = "FAVORITETHREADBRANDID";
        public readonly string FIELD_BRANDNAME = "BRANDDISPLAYNAME";
        public readonly string FIELD_FAVORITETHREADTHREADID = "FAVORITETHREADTHREADID";
        public readonly string FIELD_THREADSWATCH = "THREADSWATCH";
        public readonly string FIELD_THREADCOLOR = "THREADCOLOR";
        public readonly string FIELD_THREADNAME = "THREADNAME";
        public readonly string FIELD_THREADCOLORFAMILYID = "COLORFAMILYID";
        public readonly string FIELD_THREADCOLORFAMILYNAME = "COLORFAMILYDISPLAYNAME";
        public readonly string FIELD_FAVORITETHREADMATCHBRANDID = "FAVORITETHREADMATCHBRANDID";
        public readonly string FIELD_MATCHBRANDNAME = "MATCHBRANDDISPLAYNAME";
        public readonly string FIELD_FAVORITETHREADMATCHTHREADID = "FAVORITETHREADMATCHTHREADID";
        public readonly string FIELD_MATCHTHREADSWATCH = "MATCHTHREADSWATCH";
        public readonly string FIELD_MATCHTHREADCOLOR = "MATCHTHREADCOLOR";
        public readonly string FIELD_MATCHTHREADNAME = "MATCHTHREADNAME";
        public readonly string FIELD_MATCHTHREADCOLORFAMILYID = "MATCHCOLORFAMILYID";
        public readonly string FIELD_MATCHTHREADCOLORFAMILYNAME = "MATCHCOLORFAMILYDISPLAYNAME";
        public readonly string FIELD_FAVORITETHREADISININVENTORY = "ISININVENTORY";
        public readonly string FIELD_FAVORITETHREADISDELETED = "FAVORITETHREADISDELETED";
        public readonly string FIELD_INVENTORYAMOUNT = "INVENTORYAMOUNT";
        public readonly string FIELD_INVENTORYLOCATION = "INVENTORYLOCATION";
        public readonly string FIELD_INVENTORYNOTES = "INVENTORYNOTES";
        // Fields, which are used to join with other tables
        public readonly string FIELD_FAVORITEID = "FAVORITEID";
        public readonly string FIELD_BRANDID = "BRANDID";
        public readonly string FIELD_THREADID = "THREADID";

        #endregion
        #region Constructor(s)

        public FavoriteThreads()
        { }

        #endregion
        #region Load, Search and Save methods

        /// <summary>
        /// Load all <FavoriteThread> information.
        /// </summary>
        public DataTable Load()
        {
            easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
            string mainSql = this.getMainSelectScript();

            // The select fills brand, thread, colour family and inventory columns with empty or
            // zero placeholders, so SetForeignKeys must run after every load to fill them in from
            // the other tables.
            DataTable dataTable = dao.GetUserDataTable(mainSql, TABLE_NAME);
            dataTable.TableName = TABLE_NAME;
            this.currentDataTable = dataTable;
            // Must come after currentDataTable is assigned, because SetForeignKeys works only on
            // currentDataTable and not on the local table.
            this.SetForeignKeys();

            dao = null;
            return dataTable;
        }
        /// <summary>
        /// Load <FavoriteThread> in the database.
        /// </summary>
        /// <param name="id">The ID of the <FavoriteThread>.</param>
        public DataTable Load(int id)
        {
            easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
            string mainSql = this.getMainSelectScript();
            // The id is an int, so only digits and a sign can reach the SQL text. The main select
            // ends with a space, so WHERE can be appended directly.
            mainSql += dao.SQLSCRIPT_WHERE + this.FIELD_FAVORITETHREADID + " = " + id;

            DataTable dataTable = dao.GetUserDataTable(mainSql, TABLE_NAME);
            dataTable.TableName = TABLE_NAME;
            this.currentDataTable = dataTable;
            this.SetForeignKeys();

            dao = null;
            return dataTable;
        }
        /// <summary>
        /// Loads all the threads in a favorite chart
        /// </summary>
        /// <param name="favoriteid">The ID of the favorite chart whos threads we want</param>
        /// <returns>A table with all thread information</returns>
        public DataTable LoadByFavorite(int favoriteid)
        {
            easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
            string mainSql = this.getMainSelectScript();
            // Same rule as Load(int): an int cannot carry quotes or SQL text into the statement.
            mainSql += dao.SQLSCRIPT_WHERE + this.FIELD_FAVORITETHREADFAVORITEID + " = " + favoriteid;

            DataTable dataTable = dao.GetUserDataTable(mainSql, TABLE_NAME);
            dataTable.TableName = TABLE_NAME;
            this.currentDataTable = dataTable;
            this.SetForeignKeys();

            dao = null;
            return dataTable;
        }
        /// <summary>
        /// Loads all the threads in the specified favorite charts.
        /// </summary>
        /// <param name="favoriteChartIDs">A string consisting of the ID's of the favorite charts wanted. Have to be delimited by a ','.</param>
        /// <param name="addForeignValues">True/False. True: add foreign values, False: not add foreign values.</param>
        /// <returns>Returns all threads in the favorite chart.</returns>
        public DataTable LoadByFavorites(string favoriteChartIDs, bool addForeignValues)
        {
            easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
            string mainSql = this.getMainSelectScript();

            // An empty string adds no WHERE clause, so every favourite thread is loaded.
            if (favoriteChartIDs != "")
            {
                // Only parsed integers reach the IN list. For example, "3, x,7" becomes IN (3,7).
                // A null string, or one where no part parses, becomes IN (NULL), which matches no row.
                string numericIDs = this.GetNumericIDList(favoriteChartIDs);
                mainSql += dao.SQLSCRIPT_WHERE + this.FIELD_FAVORITETHREADFAVORITEID + dao.SQLSCRIPT_IN + dao.SQLSCRIPT_LEFT_PARENTHESIS
                           + (string.IsNullOrEmpty(numericIDs) ? "NULL" : numericIDs) + dao.SQLSCRIPT_RIGHT_PARENTHESIS;
            }
            DataTable dataTable = dao.GetUserDataTable(mainSql, TABLE_NAME);
            dataTable.TableName = TABLE_NAME;
            this.currentDataTable = dataTable;
            this.SetForeignKeys();

            dao = null;
            return dataTable;
        }

        /// <summary>
        /// Keeps only the numeric ID's of a ',' delimited list.
        /// </summary>
        private string GetNumericIDList(string ids)
        {
            // Null is passed straight through, and the caller then matches no row.
            if (ids == null)
            {
                return null;
            }
            List<string> numericIDs = new List<string>();
            foreach (string part in ids.Split(','))
            {
                int parsedID;
                // Each part is trimmed before parsing, so " 12" counts. Parts such as "1.5", "" or
                // values outside the Int32 range are dropped, not reported.
                if (int.TryParse(part.Trim(), out parsedID))
                {
                    // The parsed value is written back in place of the raw part, so spacing and
                    // leading zeros are normalised. For example, " 007" becomes "7".
                    numericIDs.Add(parsedID.ToString());
                }
            }
            return string.Join(",", numericIDs.ToArray());
        }

        /// <summary>
        /// Load <FavoriteThreads> information by using <FavoriteThread>-table's where clause.
        /// For example: LoadByWhereClause("WHERE FTID < 2")
        /// </summary>
        /// <param name="whereClause">Where clause.</param>
        public DataTable LoadByWhereClause(string whereClause)
        {
            easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
            string mainSql = this.getMainSelectScript();
            // The clause is appended to the main select as it stands. It must begin with WHERE and
            // a space, as in the example above, because the select ends with "...)) ".
            mainSql += whereClause;

            DataTable dataTable = dao.GetUserDataTable(mainSql, TABLE_NAME);
            dataTable.TableName = TABLE_NAME;
            this.currentDataTable = dataTable;
            this.SetForeignKeys();

            dao = null;
            return dataTable;
        }

        /// <summary>
        /// Returns the most usable SQL Select script.
        /// </summary>
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
            String SEP = "";
            String mainSql = "";
            // Only FTID, row number, favourite id, favourite name and the four brand and thread
            // ids are read from the database. Every other column is a literal ('' , 0 or false)
            // under the alias SetForeignKeys expects. The column order and aliases must match the
            // names used there.
            mainSql = dao.SQLSCRIPT_SELECT + this.FIELD_FAVORITETHREADID + dao.SQLSCRIPT_FIELDDELIMITER
                        + this.FIELD_FAVORITETHREADROWNUMBER + dao.SQLSCRIPT_FIELDDELIMITER
                        + this.FIELD_FAVORITETHREADFAVORITEID + dao.SQLSCRIPT_FIELDDELIMITER
                        + this.FAVORITE_TABLE_NAME + dao.SQLSCRIPT_TABLEDELIMITER
                        + this.FIELD_FAVORITENAME + dao.SQLSCRIPT_AS + this.FIELD_FAVORITENAME + dao.SQLSCRIPT_FIELDDELIMITER
                        + this.FIELD_FAVORITETHREADBRANDID + dao.SQLSCRIPT_FIELDDELIMITER
                        + "''" + dao.SQLSCRIPT_AS + this.FIELD_BRANDNAME + dao.SQLSCRIPT_FIELDDELIMITER
                        + this.FIELD_FAVORITETHREADTHREADID + dao.SQLSCRIPT_FIELDDELIMITER
                        + "''" + dao.SQLSCRIPT_AS + this.FIELD_THREADSWATCH + dao.SQLSCRIPT_FIELDDELIMITER
                        + "''" + dao.SQLSCRIPT_AS + this.FIELD_THREADCOLOR + dao.SQLSCRIPT_FIELDDELIMITER
                        + "''" + dao.SQLSCRIPT_AS + this.FIELD_THREADNAME + dao.SQLSCRIPT_FIELDDELIMITER
                        + "0" + dao.SQLSCRIPT_AS + this.FIELD_THREADCOLORFAMILYID + dao.SQLSCRIPT_FIELDDELIMITER
                        + "''" + dao.SQLSCRIPT_AS + this.FIELD_THREADCOLORFAMILYNAME + dao.SQLSCRIPT_FIELDDELIMITER
                        + this.FIELD_FAVORITETHREADMATCHBRANDID + dao.SQLSCRIPT_FIELDDELIMITER
                        + "''" + dao.SQLSCRIPT_AS + SEP + this.FIELD_MATCHBRANDNAME + dao.SQLSCRIPT_FIELDDELIMITER
                        + this.FIELD_FAVORITETHREADMATCHTHREADID + dao.SQLSCRIPT_FIELDDELIMITER
                        + "''" + dao.SQLSCRIPT_AS + SEP + this.FIELD_MATCHTHREADSWATCH + dao.SQLSCRIPT_FIELDDELIMITER
                        + "''" + dao.SQLSCRIPT_AS + SEP + this.FIELD_MATCHTHREADCOLOR + dao.SQLSCRIPT_FIELDDELIMITER
                        + "''" + dao.SQLSCRIPT_AS + SEP + this.FIELD_MATCHTHREADNAME + dao.SQLSCRIPT_FIELDDELIMITER
                        + "0" + dao.SQLSCRIPT_AS + SEP + this.FIELD_MATCHTHREADCOLORFAMILYID + dao.SQLSCRIPT_FIELDDELIMITER
                        + "''" + dao.SQLSCRIPT_AS + SEP + this.FIELD_MATCHTHREADCOLORFAMILYNAME + dao.SQLSCRIPT_FIELDDELIMITER
                        + "false" + dao.SQLSCRIPT_AS + this.FIELD_FAVORITETHREADISININVENTORY + " " + dao.SQLSCRIPT_FIELDDELIMITER
                        + "''" + dao.SQLSCRIPT_AS + this.FIELD_INVENTORYAMOUNT + " " + dao.SQLSCRIPT_FIELDDELIMITER
                        + "''" + dao.SQLSCRIPT_AS + this.FIELD_INVENTORYLOCATION + " " + dao.SQLSCRIPT_FIELDDELIMITER
                        + "''" + dao.SQLSCRIPT_AS + this.FIELD_INVENTORYNOTES + " " + dao.SQLSCRIPT_FIELDDELIMITER
                        + "false" + dao.SQLSCRIPT_AS + this.FIELD_FAVORITETHREADISDELETED + " " + dao.SQLSCRIPT_FROM
                        + "(" + this.TABLE_NAME + " " + dao.SQLSCRIPT_INNERJOIN
                        + this.FAVORITE_TABLE_NAME + dao.SQLSCRIPT_ON
                        + "(" + this.TABLE_NAME + dao.SQLSCRIPT_TABLEDELIMITER + this.FIELD_FAVORITETHREADFAVORITEID + dao.SQLSCRIPT_EQUALS
                        + this.FAVORITE_TABLE_NAME + dao.SQLSCRIPT_TABLEDELIMITER + this.FIELD_FAVORITEID + ")) ";
            dao = null;
            return mainSql;
        }

        /// <summary>
        /// Sets some of the columns to be forein keys
        /// </summary>
        public void SetForeignKeys()
        {
            // Brand and thread names are filled first. The colour family names come last because
            // they are looked up from the COLORFAMILYID values the thread step writes.
            easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
            // Set brand name
            dao.SetForeignKeys_Brand(this.currentDataTable, this.FIELD_FAVORITETHREADBRANDID, this.FIELD_BRANDNAME);
            // Set match brand name
            dao.SetForeignKeys_Brand(this.currentDataTable, this.FIELD_FAVORITETHREADMATCHBRANDID, this.FIELD_MATCHBRANDNAME);
            // Set thread information
            dao.SetForeignKeys_Thread(this.currentDataTable, this.FIELD_FAVORITETHREADTHREADID, this.FIELD_THREADSWATCH,
                                    this.FIELD_THREADCOLOR, this.FIELD_THREADNAME, this.FIELD_THREADCOLORFAMILYID);
            // Set matching thread information
            dao.SetForeignKeys_Thread(this.currentDataTable, this.FIELD_FAVORITETHREADMATCHTHREADID, this.FIELD_MATCHTHREADSWATCH,
                                    this.FIELD_MATCHTHREADCOLOR, this.FIELD_MATCHTHREADNAME, this.FIELD_MATCHTHREADCOLORFAMILYID);
            // Set inventory
            dao.SetForeignKeys_Inventory(this.currentDataTable, this.FIELD_FAVORITETHREADMATCHTHREADID,
                                        this.FIELD_FAVORITETHREADISININVENTORY, this.FIELD_INVENTORYAMOUNT,
                                        this.FIELD_INVENTORYLOCATION, this.FIELD_INVENTORYNOTES);
            // Thread color families
            dao.SetForeignKeys_ColorFamily(this.currentDataTable, this.FIELD_THREADCOLORFAMILYID, this.FIELD_THREADCOLORFAMILYNAME);
            // Match thread color Families
            dao.SetForeignKeys_ColorFamily(this.currentDataTable, this.FIELD_MATCHTHREADCOLORFAMILYID, this.FIELD_MATCHTHREADCOLORFAMILYNAME);
            dao = null;
        }

        /// <summary>
        /// Save the current state of the current datatable to database.
        /// </summary>
        public bool Save()
        {
            bool isSuccess = false;

            UserFavoriteThreads ufts = new UserFavoriteThreads();
            // Saving is handed to UserFavoriteThreads with the whole current table, so rows added,
            // changed or deleted here are written together. Its result is returned as is.
            isSuccess = ufts.Save(this.currentDataTable);
            ufts = null;

            return isSuccess;
        }

        /// <summary>
        /// Save information to database.
        /// This method will only save the rows that are marked new or modified.
        /// </summary>
        /// <param name="dataTable">DataTable.</param>
        public bool Save(DataTable dataTable)
        {
            bool isSuccess = false;

            // The given table replaces the one held by this object, and later calls without a
            // table parameter work on it.
            this.currentDataTable = dataTable;
            isSuccess = this.Save();

            return isSuccess;
        }
        #endregion
        #region Find methods

        /// <summary>
        /// Tries to find <FavoriteThread> from the <dataTable> with <id>.
        /// Returns null if not found.
        /// </summary>
        /// <param name="dataTable">DataTable.</param>
        /// <param name="id">The ID of the <FavoriteThread>.</param>
        public DataRow[] Find(DataTable dataTable, int id)
        {
            // Every overload that takes a DataTable first makes that table current, so later calls
            // without a table also act on it.
            this.currentDataTable = dataTable;
            DataRow[] selectedDataRow = this.Find(id);
            return selectedDataRow;
        }

        /// <summary>
        /// Tries to find <FavoriteThread> in the database with <id>. Returns null if not found.
        /// </summary>
        /// <param name="id">The ID of the <FavoriteThread></param>.
        public DataRow[] Find(int id)
        {

            // If no table is held yet, only the single row with this id is loaded, so a later Add
            // or GetNextID sees just that row and not the whole table.
            if (this.currentDataTable == null)
            {
                this.currentDataTable = this.Load(id);
            }

            DataRow[] foundrows = null;
            // If the table lacks the FTID column, null is returned. Otherwise an array is
            // returned, and it may be empty.
            if (this.currentDataTable.Columns.Contains(this.FIELD_FAVORITETHREADID))
            {
                // Convert to Int32 lets the filter match whether the column holds numbers or text.
                foundrows = this.currentDataTable.Select("Convert(" + this.FIELD_FAVORITETHREADID + ", 'System.Int32') = " + id);
            }
            return foundrows;
        }

        /// <summary>
        /// Tries to find threads from the <dataTable> with <favoriteid>. Returns null if not found.
        /// </summary>
        public DataRow[] FindByFavorite(DataTable dataTable, int favoriteid)
        {
            this.currentDataTable = dataTable;
            DataRow[] favoriteThreadRow = this.FindByFavorite(favoriteid);
            return favoriteThreadRow;
        }
        /// <summary>
        /// Tries to find a thread in the database with <favoriteid>. Returns null if not found.
        /// </summary>
        /// <param name="favoriteid">The ID of the <FavoriteName>.</param>
        public DataRow[] FindByFavorite(int favoriteid)
        {
            DataRow[] foundrows = null;
            // With no table held, only this favourite's rows are loaded before filtering.
            if (this.currentDataTable == null)
            {
                this.currentDataTable = this.LoadByFavorite(favoriteid);
            }
            if (this.currentDataTable.Columns.Contains(this.FIELD_FAVORITETHREADFAVORITEID))
            {
                foundrows = this.currentDataTable.Select("Convert(" + this.FIELD_FAVORITETHREADFAVORITEID + ", 'System.Int32') = " + favoriteid);
            }
            return foundrows;
        }

        /// <summary>
        /// Tries to find <FavoriteThread> in the database with <favoriteid>.
        /// Returns null if not found.
        /// </summary>
        public DataRow[] FindByFavorite(DataTable dataTable, int favoriteid, int threadid) 
        {
            this.currentDataTable = dataTable;
            DataRow[] favoriteThreadRow = this.FindByFavorite(favoriteid, threadid);
            return favoriteThreadRow;
        }
        /// <summary>
        /// Tries to find <FavoriteThread> in the database with <favoriteid>.
        /// Returns null if not found.
        /// </summary>
        /// <param name="favoriteid">The ID of the <Favorite>.</param>
        public DataRow[] FindByFavorite(int favoriteid, int threadid) 
        {
            DataRow[] foundrows = null;
            if (this.currentDataTable == null)
            {
                this.currentDataTable = this.LoadByFavorite(favoriteid);
            }
            // Both columns must exist. Otherwise null is returned rather than an empty array.
            if (this.currentDataTable.Columns.Contains(this.FIELD_FAVORITETHREADFAVORITEID)
                && this.currentDataTable.Columns.Contains(this.FIELD_FAVORITETHREADTHREADID))
            {
                foundrows = this.currentDataTable.Select("Convert(" + this.FIELD_FAVORITETHREADFAVORITEID + ", 'System.Int32') = " + favoriteid 
                                                        + " AND Convert(" + this.FIELD_FAVORITETHREADTHREADID + ", 'System.Int32') = " + threadid);
            }
            return foundrows;
        }

        #endregion
        #region DataTable manipulation methods

        /// <summary>
        /// Changes the state of this easySuiteUpdateDAO in the given datatable concerning this and other objects to be of good state.
        /// The dataTable is in the same state as the database before this function.
        /// </summary>
        /// <param name="dataTable">DataTable</param>
        /// <param name="favoriteid">The ID of the favorite chart</param>
        /// <param name="brandid">The ID of the brans</param>
        /// <param name="threadid">The ID of the thread</param>
        /// <param name="matchbrandid">The ID of the matching brand</param>
        /// <param name="matchthreadid">The ID of the matching thread</param>
        public bool Add(DataTable dataTable, int favoriteid, int brandid, int threadid, int matchbrandid, int matchthreadid)
        {
            bool isSuccessfull = false;

            this.currentDataTable = dataTable;
            isSuccessfull = this.Add(favoriteid, brandid, threadid, matchbrandid, matchthreadid);

            return isSuccessfull;
        }
        /// <summary>
        /// Changes the state of this dataTable in the given datatable concerning this and other objects to be of good state.
        /// The dataTable is in the same state as the database before this function.
        /// </summary>
        /// <param name="favoriteid">The ID of the favorite chart</param>
        /// <param name="brandid">The ID of the brans</param>
        /// <param name="threadid">The ID of the thread</param>
        /// <param name="matchbrandid">The ID of the matching brand</param>
        /// <param name="matchthreadid">The ID of the matching thread</param>
        public bool Add(
            int favoriteid,
            int brandid,
            int threadid,
            int matchbrandid,
            int matchthreadid)
        {

            bool dataRowAdded = false;

            // With no table held, every favourite thread is loaded. The new FTID and row number
            // are then computed from that full set.
            if (this.currentDataTable == null)
            {
                this.currentDataTable = this.Load();
            }

            easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();

            DataRow dataRow = this.currentDataTable.NewRow();
            if (this.currentDataTable.Columns.Contains(this.FIELD_FAVORITETHREADID))
            {
                // The new id is one more than the highest FTID among rows that are not deleted.
                // For example, ids 1, 4 and a deleted 9 give 5.
                dataRow[this.FIELD_FAVORITETHREADID] = this.GetNextID(this.currentDataTable);
            }
            if (this.currentDataTable.Columns.Contains(FIELD_FAVORITETHREADROWNUMBER))
            {
                // The row number counts only within this favourite chart. For example, if
                // favourite 2 has rows 1 and 3, the new row gets 4.
                dataRow[FIELD_FAVORITETHREADROWNUMBER] = this.GetNextRowNumber(this.currentDataTable, favoriteid);
            }
            if (this.currentDataTable.Columns.Contains(this.FIELD_FAVORITETHREADFAVORITEID))
            {
                dataRow[this.FIELD_FAVORITETHREADFAVORITEID] = favoriteid;
            }
            if (this.currentDataTable.Columns.Contains(this.FIELD_FAVORITETHREADBRANDID))
            {
                dataRow[this.FIELD_FAVORITETHREADBRANDID] = brandid;
            }
             if (this.currentDataTable.Columns.Contains(this.FIELD_FAVORITETHREADTHREADID))
            {
                dataRow[this.FIELD_FAVORITETHREADTHREADID] = threadid;
            }
             if (this.currentDataTable.Columns.Contains(this.FIELD_FAVORITETHREADMATCHBRANDID))
             {
                 dataRow[this.FIELD_FAVORITETHREADMATCHBRANDID] = matchbrandid;
             }
             if (this.currentDataTable.Columns.Contains(this.FIELD_FAVORITETHREADMATCHTHREADID))
             {
                 dataRow[this.FIELD_FAVORITETHREADMATCHTHREADID] = matchthreadid;
             }
             if (this.currentDataTable.Columns.Contains(this.FIELD_FAVORITETHREADISDELETED))
             {
                 // New rows start with the deleted flag off. The Remove methods set it on before
                 // deleting a row.
                 dataRow[this.FIELD_FAVORITETHREADISDELETED] = false;
             }

            try
            {
                // A failed Rows.Add, for example a constraint or type error, is turned into a
                // false return and is not thrown. The row is then not added.
                this.currentDataTable.Rows.Add(dataRow);
                dataRowAdded = true;
            }
            catch (Exception)
            {
                dataRowAdded = false;
            }

            dao = null;

            return dataRowAdded;
        }

        /// <summary>
        /// Changes the state of table 'FavoriteThread' in the given datatable concerning <id> and <favoriteid>
        /// to the given values. The dataTable is in the same state as the database before this function.
        /// </summary>
        public bool Change(DataTable dataTable, int id, int rownumber, int favoriteid, int brandid, int threadid, int matchbrandid, int matchthreadid)
        {
            bool isSuccessfull = false;

            this.currentDataTable = dataTable;
            isSuccessfull = this.Change(id, rownumber, favoriteid, brandid, threadid, matchbrandid, matchthreadid);

            return isSuccessfull;
        }

        /// <summary>
        /// Changes the state of table 'FavoriteThread' in the given datatable concerning <id> and <favoriteid>
        /// to the given values. The dataTable is in the same state as the database before this function.
        /// </summary>
        public bool Change(int id, int rownumber, int favoriteid, int brandid, int threadid, int matchbrandid, int matchthreadid)
        {
            bool dataRowChanged = false;

            easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
            // Find may load a single row if no table is held yet. The row is changed only when its
            // favourite id also matches, so a matching FTID under a different favourite is left
            // alone.
            DataRow[] foundrows = this.Find(id);
            if (foundrows != null)
            {
                foreach (DataRow dataRow in foundrows)
                {
                    // The value is parsed from its string form, so a DBNull or non-numeric
                    // favourite id throws here.
                    if (Convert.ToInt32(dataRow[this.FIELD_FAVORITETHREADFAVORITEID].ToString()) == favoriteid)
                    {
                        // The fields are set in order, and the chain stops at the first SetField
                        // that returns false. Fields after that keep their old values, and false
                        // is returned.
                        dataRowChanged = dao.SetField(this.currentDataTable, dataRow, this.FIELD_FAVORITETHREADROWNUMBER, rownumber);
                        if (dataRowChanged)
                        {
                            dataRowChanged = dao.SetField(this.currentDataTable, dataRow, this.FIELD_FAVORITETHREADBRANDID, brandid);
                        }
                        if (dataRowChanged)
                        {
                            dataRowChanged = dao.SetField(this.currentDataTable, dataRow, this.FIELD_FAVORITETHREADTHREADID, threadid);
                        }
                        if (dataRowChanged)
                        {
                            dataRowChanged = dao.SetField(this.currentDataTable, dataRow, this.FIELD_FAVORITETHREADMATCHBRANDID, matchbrandid);
                        }
                        if (dataRowChanged)
                        {
                            dataRowChanged = dao.SetField(this.currentDataTable, dataRow, this.FIELD_FAVORITETHREADMATCHTHREADID, matchthreadid);
                        }
                    }
                }
            }
            dao = null;
            // False is returned when no row has both this id and this favourite. The result
            // reflects only the last matching row.
            return dataRowChanged;
        }

        /// <summary>
        /// Changes the state of table 'FavoriteThread' in the given datatable concerning this and other objects to be of good state.
        /// The dataTable is in the same state as the database before this function.
        /// </summary>
        public bool Remove(DataTable dataTable, int id)
        {
            bool isSuccessfull = false;

            this.currentDataTable = dataTable;
            isSuccessfull = this.Remove(id);

            return isSuccessfull;
        }

        /// <summary>
        /// Changes the state of table 'FavoriteThread' in the given datatable concerning this and other objects to be of good state.
        /// The dataTable is in the same state as the database before this function.
        /// </summary>
        public bool Remove(int id)
        {

            bool dataRowRemoved = false;

            DataRow[] foundrows = this.Find(id);
            if (foundrows != null)
            {
                foreach (DataRow dataRow in foundrows)
                {
                    easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
                    // The deleted flag is set before Delete, while the row is still editable. Once
                    // deleted, its fields can no longer be written. The SetField result is
                    // overwritten, so true is returned whenever a row was found.
                    dataRowRemoved = dao.SetField(this.currentDataTable, dataRow, this.FIELD_FAVORITETHREADISDELETED, true);
                    // Delete only marks the row, or drops it if it was added and never saved. The
                    // database row goes away only when Save runs.
                    dataRow.Delete();
                    dataRowRemoved = true;
                    dao = null;
                }
            }

            return dataRowRemoved;
        }

        /// <summary>
        /// Changes the state of table 'FavoriteThread' in the given datatable concerning this and other objects to be of good state.
        /// The dataTable is in the same state as the database before this function.
        /// </summary>
        public bool Remove(DataTable dataTable, int id, int favoriteid)
        {
            bool isSuccessfull = false;

            this.currentDataTable = dataTable;
            isSuccessfull = this.Remove(id, favoriteid);

            return isSuccessfull;
        }

        /// <summary>
        /// Changes the state of table 'FavoriteThread' in the given datatable concerning this and other objects to be of good state.
        /// The dataTable is in the same state as the database before this function.
        /// </summary>
        public bool Remove(int id, int favoriteid)
        {

            bool dataRowRemoved = false;

            easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
            // Only rows whose favourite id also matches are flagged and deleted. With no match,
            // false is returned.
            DataRow[] foundrows = this.Find(id);
            if (foundrows != null)
            {
                foreach (DataRow dataRow in foundrows)
                {
                    if (Convert.ToInt32(dataRow[this.FIELD_FAVORITETHREADFAVORITEID].ToString()) == favoriteid)
                    {

                        dataRowRemoved = dao.SetField(this.currentDataTable, dataRow,
                                                        this.FIELD_FAVORITETHREADISDELETED, true);
                        dataRow.Delete();
                        dataRowRemoved = true;
                    }
                }
            }
            dao = null;

            return dataRowRemoved;
        }

        /// <summary>
        /// Changes the state of table 'FavoriteThread' in the given datatable concerning this and other objects to be of good state.
        /// The dataTable is in the same state as the database before this function.
        /// </summary>
        public bool RemoveByFavorite(DataTable dataTable, int favoriteid)
        {
            bool isSuccessfull = false;

            this.currentDataTable = dataTable;
            isSuccessfull = this.RemoveByFavorite(favoriteid);

            return isSuccessfull;
        }
        /// <summary>
        /// Changes the state of table 'FavoriteThread' in the given datatable concerning this and other objects to be of good state.
        /// The dataTable is in the same state as the database before this function.
        /// </summary>
        public bool RemoveByFavorite(int favoriteid)
        {
            bool dataRowRemoved = false;

            easySuiteUpdateDAO_Handler dao = new easySuiteUpdateDAO_Handler();
            // FindByFavorite may load this favourite's rows when no table is held. The favourite
            // id check below repeats the filter's test.
            DataRow[] foundrows = this.FindByFavorite(favoriteid);
            if (foundrows != null)
            {
                foreach (DataRow dataRow in foundrows)
                {
                    if (Convert.ToInt32(dataRow[this.FIELD_FAVORITETHREADFAVORITEID].ToString()) == favoriteid)
                    {
                        dataRowRemoved = dao.SetField(this.currentDataTable, dataRow,
                                                        this.FIELD_FAVORITETHREADISDELETED, true);
                        dataRow.Delete();
                        dataRowRemoved = true;
                    }
                }
            }
            dao = null;

            return dataRowRemoved;
        }

        public int GetNextID(DataTable currentDataTable)
        {
            int topID = 0;
            // Deleted rows are skipped because reading their current values throws. Their ids may
            // therefore be reused by new rows before Save. An empty table gives 1.
            foreach (DataRow currentRow in currentDataTable.Rows)
            {
                if (currentRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                if (currentRow.RowState != DataRowState.Deleted)
                {
                    // Every row that is not deleted must hold an FTID that parses to Int32.
                    // Otherwise the conversion throws.
                    topID = Math.Max(topID, Convert.ToInt32(currentRow[this.FIELD_FAVORITETHREADID].ToString()));
                }
            }

            int nextID = topID + 1;
            return nextID;
        }

        /// <summary>
        /// When creating an update datatable of user favorite thread change, the new row needs a rownumber.
        /// This is to get the next available rownumber within the given favorite.
        /// </summary>
        public int GetNextRowNumber(DataTable currentDataTable, int favoriteID)
        {
            int topRowNumber = 0;
            // A new instance is used only to read the field name constant.
            FavoriteThreads dao = new FavoriteThreads();
            // Rows from other favourites and deleted rows do not count. A favourite with no rows
            // starts at 1.
            foreach (DataRow currentRow in currentDataTable.Rows)
            {
                if (currentRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                if (currentRow.RowState != DataRowState.Deleted)
                {
                    int favID = Convert.ToInt32(currentRow[dao.FIELD_FAVORITETHREADFAVORITEID].ToString());
                    if (favID == favoriteID)
                    {
                        // Every row in this favourite must hold a numeric row number. A DBNull
                        // throws here.
                        topRowNumber = Math.Max(topRowNumber, Convert.ToInt32(currentRow[FIELD_FAVORITETHREADROWNUMBER].ToString()));
                    }
                }
            }
            int nextRowNumber = topRowNumber + 1;

            return nextRowNumber;
        }


        #endregion
    }
}
