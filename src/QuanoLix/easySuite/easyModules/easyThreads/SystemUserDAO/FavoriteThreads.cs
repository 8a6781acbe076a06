/*
 * Keeps an in-memory DataTable of favorite-thread rows, each tying a favorite ID to a brand and
 * thread plus a matching brand and thread, and edits that table before it is saved. The Load
 * methods run a named stored procedure through the handler, mark the result unchanged, store it in
 * currentDataTable and usually fill display columns through SetForeignKeys. Find, Add, Change and
 * Remove all work on currentDataTable and load it on demand when it is null or has neither columns
 * nor rows; their overloads that take a DataTable replace it first. Removal sets a deleted flag on
 * the row instead of deleting it, and Save hands the whole table to UserFavoriteThreads.Save. New
 * IDs come from a counter cached in nextID, and row numbers are counted separately for each
 * favorite.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
#endregion

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    // Represents the Table FAVORITETHREAD in an object class
    public class FavoriteThreads
    {
        #region Variables
        // Property Variables
        public DataTable currentDataTable;
        // Table and column names to be used for general querying after strongly typed queries have converted to general
        public readonly string TABLE_NAME = "FAVORITETHREAD";
        public readonly string PLURAL_TABLE_NAME = "FAVORITETHREADS";
        public readonly string FAVORITE_TABLE_NAME = "FAVORITE";
        public readonly string BRAND_TABLE_NAME = "BRAND";
        public readonly string THREAD_TABLE_NAME = "THREAD";
        /// <summary>
        /// FTID is the primary key column: Find, Change and Remove filter on it, and GetNextID
        /// starts from its highest value.
        /// </summary>
        public readonly string FIELD_FAVORITETHREADID = "FTID";
        public readonly string FIELD_FAVORITETHREADROWNUMBER = "FAVORITETHREADROWNUMBER";
        public readonly string FIELD_FAVORITETHREADFAVORITEID = "FAVORITETHREADFAVORITEID";
        public readonly string FIELD_FAVORITENAME = "FAVORITENAME";
        public readonly string FIELD_FAVORITETHREADBRANDID = "FAVORITETHREADBRANDID";
        /// <summary>
        /// Display columns such as this brand name are filled by SetForeignKeys from the ID
        /// columns, so they hold lookup results rather than keys.
        /// </summary>
        public readonly string FIELD_BRANDNAME = "BRANDDISPLAYNAME";
        public readonly string FIELD_FAVORITETHREADTHREADID = "FAVORITETHREADTHREADID";
        public readonly string FIELD_THREADSWATCH = "THREADSWATCH";
        public readonly string FIELD_THREADCOLOR = "THREADCOLOR";
        public readonly string FIELD_THREADNAME = "THREADNAME";
        public readonly string FIELD_THREADCOLORFAMILYID = "COLORFAMILYID";
        public readonly string FIELD_THREADCOLORFAMILYNAME = "COLORFAMILYDISPLAYNAME";
        /// <summary>
        /// The MATCH columns mirror the brand and thread columns for the second, matching thread of
        /// each row, and SetForeignKeys fills them the same way.
        /// </summary>
        public readonly string FIELD_FAVORITETHREADMATCHBRANDID = "FAVORITETHREADMATCHBRANDID";
        public readonly string FIELD_MATCHBRANDNAME = "MATCHBRANDDISPLAYNAME";
        public readonly string FIELD_FAVORITETHREADMATCHTHREADID = "FAVORITETHREADMATCHTHREADID";
        public readonly string FIELD_MATCHTHREADSWATCH = "MATCHTHREADSWATCH";
        public readonly string FIELD_MATCHTHREADCOLOR = "MATCHTHREADCOLOR";
        public readonly string FIELD_MATCHTHREADNAME = "MATCHTHREADNAME";
        public readonly string FIELD_MATCHTHREADCOLORFAMILYID = "MATCHCOLORFAMILYID";
        public readonly string FIELD_MATCHTHREADCOLORFAMILYNAME = "MATCHCOLORFAMILYDISPLAYNAME";
        /// <summary>
        /// The inventory columns are filled by SetForeignKeys_Inventory, keyed on the match thread
        /// ID column.
        /// </summary>
        public readonly string FIELD_FAVORITETHREADISININVENTORY = "ISININVENTORY";
        public readonly string FIELD_FAVORITETHREADISDELETED = "FAVORITETHREADISDELETED";
        public readonly string FIELD_INVENTORYAMOUNT = "INVENTORYAMOUNT";
        public readonly string FIELD_INVENTORYLOCATION = "INVENTORYLOCATION";
        public readonly string FIELD_INVENTORYNOTES = "INVENTORYNOTES";
        public readonly string FIELD_FAVORITEID = "FAVORITEID";
        public readonly string FIELD_BRANDID = "BRANDID";
        public readonly string FIELD_THREADID = "THREADID";
        // Stored Procedure Names
        public readonly string SP_SELECT = "FAVORITETHREAD_SELECT";
        /// <summary>
        /// The select-all procedure takes no parameters and is run by both Load() and
        /// LoadByWhereClause.
        /// </summary>
        public readonly string SP_SELECT_ALL = "FAVORITETHREAD_SELECT_ALL";
        public readonly string SP_SELECT_BYFAVORITE = "FAVORITETHREAD_SELECT_BYFAVORITE";
        public readonly string SP_SELECT_BYFAVORITES = "FAVORITETHREAD_SELECT_BYFAVORITES";
        public readonly string SP_SELECT_BYTHREAD = "FAVORITETHREAD_SELECT_BYTHREAD";
        // Table field index fields
        public readonly int FAVORITETHREADID_INDEX = 0;
        public readonly int FAVORITETHREADROWNUMBER_INDEX = 1;
        public readonly int FAVORITETHREADFAVORITEID_INDEX = 2;
        public readonly int FAVORITETHREADBRANDID_INDEX = 3;
        public readonly int FAVORITETHREADTHREADID_INDEX = 4;
        public readonly int FAVORITETHREADMATCHBRANDID_INDEX = 5;
        public readonly int FAVORITETHREADMATCHTHREADID_INDEX = 6;
        // Command parameter names
        public readonly string FAVORITETHREADID_PARAMETERNAME = "@FavoriteThreadID";
        public readonly string FAVORITETHREADROWNUMBER_PARAMETERNAME = "@FavoriteThreadRowNumber";
        public readonly string FAVORITETHREADFAVORITEID_PARAMETERNAME = "@FavoriteThreadFavoriteID";
        public readonly string FAVORITETHREADBRANDID_PARAMETERNAME = "@FavoriteThreadBrandID";
        public readonly string FAVORITETHREADTHREADID_PARAMETERNAME = "@FavoriteThreadThreadID";
        public readonly string FAVORITETHREADMATCHBRANDID_PARAMETERNAME = "@FavoriteThreadMatchBrandID";
        public readonly string FAVORITETHREADMATCHTHREADID_PARAMETERNAME = "@FavoriteThreadMatchThreadID";
        /// <summary>
        /// Holds the last ID handed out; 0 means not yet seeded, so GetNextID reads the table's
        /// highest ID before advancing.
        /// </summary>
        private int nextID = 0;
        #endregion

        #region Methods
        /// <summary>
        /// The Load method is an overloaded method that routes the class to the database
        /// to load the object with the Favorite data
        /// </summary>
        public DataTable Load()
        {
            // Each load method builds its own handler, so no connection or handler state is kept
            // between calls.
            easyThreadsSystemUserDAO_Handler eSUDHandler = new easyThreadsSystemUserDAO_Handler();
            // The select-all procedure is called with a null parameter array because it needs no
            // arguments.
            DataTable dataTable = eSUDHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // A null result leaves currentDataTable as it was; a table that came back replaces it.
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                // AcceptChanges sets every loaded row to Unchanged, so rows added or edited
                // afterwards are the only ones with an Added or Modified state when the table is
                // saved.
                currentDataTable.AcceptChanges();
            }
            SetForeignKeys();

            eSUDHandler = null;

            return dataTable;
        }
        /// <summary>
        /// Loads through the single-row select procedure, passing id as the only parameter, and
        /// makes the result the current table.
        /// </summary>
        public DataTable Load(int id)
        {
            easyThreadsSystemUserDAO_Handler eSUDHandler = new easyThreadsSystemUserDAO_Handler();
            // Fill parameter array
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(FAVORITETHREADTHREADID_PARAMETERNAME, id);
            // FAVORITETHREADID_INDEX is 0, so the parameter goes into the one slot of the
            // one-element array.
            parameters[FAVORITETHREADID_INDEX] = parameter;

            // Set up command and fill dataset
            DataTable dataTable = eSUDHandler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }
            SetForeignKeys();

            eSUDHandler = null;

            return dataTable;
        }
        /// <summary>
        /// Loads the rows for one favorite through the by-favorite procedure, with favoriteid as
        /// its only parameter.
        /// </summary>
        public DataTable LoadByFavorite(int favoriteid)
        {
            easyThreadsSystemUserDAO_Handler eSUDHandler = new easyThreadsSystemUserDAO_Handler();
            // Fill parameter array
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(FAVORITETHREADFAVORITEID_PARAMETERNAME, favoriteid);
            parameters[FAVORITETHREADID_INDEX] = parameter;

            // Set up command and fill dataset
            DataTable dataTable = eSUDHandler.GetUserDataTable(SP_SELECT_BYFAVORITE, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }
            SetForeignKeys();

            eSUDHandler = null;

            return dataTable;
        }
        /// <summary>
        /// Passes the whole favoriteChartIDs string as a single parameter to the by-favorites
        /// procedure; how the list is split is left to the database.
        /// </summary>
        public DataTable LoadByFavorites(string favoriteChartIDs, bool addForeignValues)
        {
            easyThreadsSystemUserDAO_Handler eSUDHandler = new easyThreadsSystemUserDAO_Handler();
            // Fill parameter array
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(FAVORITETHREADFAVORITEID_PARAMETERNAME, favoriteChartIDs);
            parameters[FAVORITETHREADID_INDEX] = parameter;

            // Set up command and fill dataset
            DataTable dataTable = eSUDHandler.GetUserDataTable(SP_SELECT_BYFAVORITES, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }
            // When addForeignValues is false, the brand, thread, inventory and color family
            // display columns stay unfilled, which makes the load cheaper when only key columns
            // are needed.
            if (addForeignValues)
            {
                SetForeignKeys();
            }

            eSUDHandler = null;

            return dataTable;
        }
        /// <summary>
        /// Loads the rows that reference one thread through the by-thread procedure.
        /// </summary>
        public DataTable LoadByThread(int threadid)
        {
            easyThreadsSystemUserDAO_Handler eSUDHandler = new easyThreadsSystemUserDAO_Handler();
            // Fill parameter array
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(FAVORITETHREADTHREADID_PARAMETERNAME, threadid);
            parameters[FAVORITETHREADID_INDEX] = parameter;

            // Set up command and fill dataset
            DataTable dataTable = eSUDHandler.GetUserDataTable(SP_SELECT_BYTHREAD, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }
            SetForeignKeys();

            eSUDHandler = null;

            return dataTable;
        }
        /// <summary>
        /// Runs the same select-all procedure as Load() and returns its full result.
        /// </summary>
        public DataTable LoadByWhereClause(string whereClause)
        {
            easyThreadsSystemUserDAO_Handler eSUDHandler = new easyThreadsSystemUserDAO_Handler();
            DataTable dataTable = eSUDHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }
            SetForeignKeys();

            eSUDHandler = null;

            return dataTable;
        }
        /// <summary>
        /// The SetForeignKeys method is used to load the linked tables with their primary
        /// keys based upon this table's foreign keys
        /// </summary>
        public void SetForeignKeys()
        {
            // Each call below fills a group of display columns in currentDataTable from an ID
            // column. The two brand calls and the two thread calls cover the main pair and the
            // match pair of each row.
            easyThreadsSystemUserDAO_Handler eSUDHandler = new easyThreadsSystemUserDAO_Handler();
            eSUDHandler.SetForeignKeys_Brand(currentDataTable, FIELD_FAVORITETHREADBRANDID, FIELD_BRANDNAME);
            eSUDHandler.SetForeignKeys_Brand(currentDataTable, FIELD_FAVORITETHREADMATCHBRANDID, FIELD_MATCHBRANDNAME);
            eSUDHandler.SetForeignKeys_Thread(currentDataTable, FIELD_FAVORITETHREADTHREADID, FIELD_THREADSWATCH, FIELD_THREADCOLOR, FIELD_THREADNAME, FIELD_THREADCOLORFAMILYID);
            eSUDHandler.SetForeignKeys_Thread(currentDataTable, FIELD_FAVORITETHREADMATCHTHREADID, FIELD_MATCHTHREADSWATCH, FIELD_MATCHTHREADCOLOR, FIELD_MATCHTHREADNAME, FIELD_MATCHTHREADCOLORFAMILYID);
            // Inventory details are looked up from the match thread ID column.
            eSUDHandler.SetForeignKeys_Inventory(currentDataTable, FIELD_FAVORITETHREADMATCHTHREADID, FIELD_FAVORITETHREADISININVENTORY, FIELD_INVENTORYAMOUNT, FIELD_INVENTORYLOCATION, FIELD_INVENTORYNOTES);
            // The color family calls come last because they read the color family ID columns that
            // the thread calls above are given to fill; putting them first would look up IDs that
            // are not set yet.
            eSUDHandler.SetForeignKeys_ColorFamily(currentDataTable, FIELD_THREADCOLORFAMILYID, FIELD_THREADCOLORFAMILYNAME);
            eSUDHandler.SetForeignKeys_ColorFamily(currentDataTable, FIELD_MATCHTHREADCOLORFAMILYID, FIELD_MATCHTHREADCOLORFAMILYNAME);

            eSUDHandler = null;
        }
        /// <summary>
        /// The Save method is routed to the database to save the current data from the 
        /// object to the database
        /// </summary>
        /// <returns>boolean indicating success or fail</returns>
        public bool Save()
        {
            bool retVal = false;

            // Saving is delegated to UserFavoriteThreads, which gets the whole current table; its
            // return value is passed straight through.
            UserFavoriteThreads favoriteThread = new UserFavoriteThreads();
            retVal = favoriteThread.Save(currentDataTable);
            favoriteThread = null;

            return retVal;
        }
        public bool Save(DataTable dataTable)
        {
            bool retVal = false;

            // Replaces the current table with the caller's, so any later Find, Add or Change on
            // this object works on that table.
            currentDataTable = dataTable;
            retVal = this.Save();

            return retVal;
        }
        /// <summary>
        /// The Find method is an overloaded method that locates a data row(s) based
        /// upon the primary key value provided and returns the Data Row with the
        /// dataTable of the object
        /// </summary>
        /// <param name="id">int</param>
        /// <returns>datarow</returns>
        public DataRow[] Find(DataTable dataTable, int id)
        {
            // The caller's table becomes the current table before searching, even if it is null,
            // in which case Find loads one.
            currentDataTable = dataTable;
            return Find(id);
        }
        /// <summary>
        /// Searches currentDataTable for rows whose FTID equals id. It returns null when the table
        /// has no FTID column and an empty array when nothing matches.
        /// </summary>
        public DataRow[] Find(int id)
        {
            DataRow[] aryDataRow;
            // If the current object currentDataTable is empty, fill it using the Load method
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // Only a table with neither columns nor rows counts as empty; a loaded table with
                // columns but zero rows is searched as is and is not reloaded.
                currentDataTable = Load(id);
            }

            aryDataRow = null;
            // Converting the column to Int32 in the filter lets the match work whatever type the
            // column holds; for id 12 the filter reads "Convert(FTID, 'System.Int32') = 12".
            if (currentDataTable.Columns.Contains(FIELD_FAVORITETHREADID))
            {
                // Search the data table for row(s) with the specified id
                aryDataRow = currentDataTable.Select("Convert(" + FIELD_FAVORITETHREADID + ", 'System.Int32') = " + id);
            }

            return aryDataRow;
        }
        public DataRow[] FindByFavorite(DataTable dataTable, int favoriteid)
        {
            currentDataTable = dataTable;
            return this.FindByFavorite(favoriteid);
        }
        /// <summary>
        /// Same lookup pattern as Find, on the favorite ID column, loading by favorite when the
        /// table is empty.
        /// </summary>
        public DataRow[] FindByFavorite(int favoriteid)
        {
            DataRow[] aryDataRow = null;

            // If the current object currentDataTable is empty, fill it using the Load method
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = LoadByFavorite(favoriteid);
            }

            // For favoriteid 5 the filter is "Convert(FAVORITETHREADFAVORITEID, 'System.Int32') =
            // 5"; null is returned if the column is absent.
            if (currentDataTable.Columns.Contains(FIELD_FAVORITETHREADFAVORITEID))
            {
                // Search the data table for row(s) with the specified id
                aryDataRow = currentDataTable.Select("Convert(" + FIELD_FAVORITETHREADFAVORITEID + ", 'System.Int32') = " + favoriteid);
            }

            return aryDataRow;
        }
        public DataRow[] FindByFavorite(DataTable dataTable, int favoriteid, int threadid)
        {
            currentDataTable = dataTable;
            return this.FindByFavorite(favoriteid, threadid);
        }
        /// <summary>
        /// Narrows the favorite lookup to one thread; both columns must exist or the result is
        /// null.
        /// </summary>
        public DataRow[] FindByFavorite(int favoriteid, int threadid)
        {
            DataRow[] aryDataRow = null;

            // If the current object currentDataTable is empty, fill it using the Load method
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = LoadByFavorite(favoriteid);
            }

            // For favoriteid 5 and threadid 9, rows must satisfy both conversions: favorite 5 AND
            // thread 9.
            if (currentDataTable.Columns.Contains(FIELD_FAVORITETHREADFAVORITEID) &&
                currentDataTable.Columns.Contains(FIELD_FAVORITETHREADTHREADID))
            {
                // Search the data table for row(s) with the specified ids
                aryDataRow = currentDataTable.Select("Convert(" + FIELD_FAVORITETHREADFAVORITEID + ", 'System.Int32') = " + favoriteid +
                                                     " AND Convert(" + FIELD_FAVORITETHREADTHREADID + ", 'System.Int32') = " + threadid);
            }

            return aryDataRow;
        }
        public DataRow[] FindByThread(DataTable dataTable, int threadid)
        {
            currentDataTable = dataTable;
            return this.FindByThread(threadid);
        }
        /// <summary>
        /// Same pattern on the thread ID column, loading by thread when the table is empty.
        /// </summary>
        public DataRow[] FindByThread(int threadid)
        {
            DataRow[] aryDataRow = null;

            // If the current object currentDataTable is empty, fill it using the Load method
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = LoadByThread(threadid);
            }

            // A row is returned for each favorite that references threadid.
            if (currentDataTable.Columns.Contains(FIELD_FAVORITETHREADTHREADID))
            {
                // Search the data table for row(s) with the specified id
                aryDataRow = currentDataTable.Select("Convert(" + FIELD_FAVORITETHREADTHREADID + ", 'System.Int32') = " + threadid);
            }

            return aryDataRow;
        }
        /// <summary>
        /// The Add method is used to add new records to the current data table
        /// with the appropriate pointers to the foreign table data rows
        /// </summary>
        /// <param name="dataTable">optional data table</param>
        /// <param name="favoriteid">required int foreign key</param>
        /// <param name="brandid">required int foreign key</param>
        /// <param name="threadid">required int foreign key</param>
        /// <param name="matchbrandid">required int foreign key</param>
        /// <param name="matchthreadid">required int foreign key</param>
        /// <returns></returns>
        public bool Add(DataTable dataTable, int favoriteid, int brandid, int threadid, int matchbrandid, int matchthreadid)
        {
            bool retVal = false;

            currentDataTable = dataTable;
            retVal = this.Add(favoriteid, brandid, threadid, matchbrandid, matchthreadid);

            return retVal;
        }
        /// <summary>
        /// Builds a new row in memory only; nothing reaches the database until Save. When the table
        /// is empty, the full table is loaded first so that the next ID and row number are worked
        /// out against existing rows.
        /// </summary>
        public bool Add(int favoriteid, int brandid, int threadid, int matchbrandid, int matchthreadid)
        {
            bool retVal = false;

            // If the current object currentDataTable is empty, fill it using the Load method
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // Load() replaces currentDataTable with the select-all result and fills its
                // display columns.
                currentDataTable = Load();
            }

            easyThreadsSystemUserDAO_Handler eSUDHandler = new easyThreadsSystemUserDAO_Handler();

            // NewRow gives a detached row with the table's schema; each value below is set only
            // when its column exists, so a table missing a column leaves that value at its
            // default.
            DataRow dataRow = currentDataTable.NewRow();

            if (currentDataTable.Columns.Contains(FIELD_FAVORITETHREADID))
            {
                // The ID comes from the cached counter, so repeated Adds on the same object get
                // increasing IDs without re-reading the table each time.
                dataRow[FIELD_FAVORITETHREADID] = GetNextID();
            }
            if (currentDataTable.Columns.Contains(FIELD_FAVORITETHREADROWNUMBER))
            {
                // The row number is one past the highest row number already used by this favorite;
                // for example, existing rows 1 and 3 give 4.
                dataRow[FIELD_FAVORITETHREADROWNUMBER] = GetNextRowNumber(currentDataTable, favoriteid);
            }
            if (currentDataTable.Columns.Contains(FIELD_FAVORITETHREADID))
            {
                dataRow[FIELD_FAVORITETHREADFAVORITEID] = favoriteid;
            }
            if (currentDataTable.Columns.Contains(FIELD_FAVORITETHREADBRANDID))
            {
                dataRow[FIELD_FAVORITETHREADBRANDID] = brandid;
            }
            if (currentDataTable.Columns.Contains(FIELD_FAVORITETHREADTHREADID))
            {
                dataRow[FIELD_FAVORITETHREADTHREADID] = threadid;
            }
            if (currentDataTable.Columns.Contains(FIELD_FAVORITETHREADMATCHBRANDID))
            {
                dataRow[FIELD_FAVORITETHREADMATCHBRANDID] = matchbrandid;
            }
            if (currentDataTable.Columns.Contains(FIELD_FAVORITETHREADMATCHBRANDID))
            {
                dataRow[FIELD_FAVORITETHREADMATCHBRANDID] = matchbrandid;
            }
            if (currentDataTable.Columns.Contains(FIELD_FAVORITETHREADMATCHBRANDID))
            {
                dataRow[FIELD_FAVORITETHREADMATCHBRANDID] = matchbrandid;
            }
            if (currentDataTable.Columns.Contains(FIELD_FAVORITETHREADMATCHTHREADID))
            {
                dataRow[FIELD_FAVORITETHREADMATCHTHREADID] = matchthreadid;
            }
            // New rows always start with the deleted flag off.
            if (currentDataTable.Columns.Contains(FIELD_FAVORITETHREADISDELETED))
            {
                dataRow[FIELD_FAVORITETHREADISDELETED] = false;
            }

            // An exception from Rows.Add, such as a constraint violation, is caught and reported
            // as false, and the row is not added to the table.
            try
            {
                currentDataTable.Rows.Add(dataRow);
                retVal = true;
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                string stackTrace = ex.StackTrace;
                retVal = false;
            }

            eSUDHandler = null;

            return retVal;
        }
        /// <summary>
        /// The Change method is used to alter the current data for a specific existing record
        /// </summary>
        /// <param name="dataTable">optional data table</param>
        /// <param name="id">required int primary key</param>
        /// <param name="favoriteid">required int foreign key</param>
        /// <param name="brandid">required int foreign key</param>
        /// <param name="threadid">required int foreign key</param>
        /// <param name="matchbrandid">required int foreign key</param>
        /// <param name="matchthreadid">required int foreign key</param>
        /// <returns></returns>
        public bool Change(DataTable dataTable, int id, int rownumber, int favoriteid, int brandid, int threadid,
                           int matchbrandid, int matchthreadid)
        {
            bool retVal = false;

            currentDataTable = dataTable;
            retVal = this.Change(id, rownumber, favoriteid, brandid, threadid, matchbrandid, matchthreadid);

            return retVal;
        }
        /// <summary>
        /// Updates the rows with FTID id, but only those whose favorite ID equals favoriteid; other
        /// favorites' rows with the same ID are left alone.
        /// </summary>
        public bool Change(int id, int rownumber, int favoriteid, int brandid, int threadid, int matchbrandid, int matchthreadid)
        {
            bool retVal = false;

            easyThreadsSystemUserDAO_Handler eSUDHandler = new easyThreadsSystemUserDAO_Handler();

            // Find may load the table by id if it is empty.
            DataRow[] dataRows = this.Find(id);
            foreach (DataRow dataRow in dataRows)
            {
                // The favorite ID is read through ToString and Convert.ToInt32, so a stored string
                // or number both compare as an integer.
                if (Convert.ToInt32(dataRow[FIELD_FAVORITETHREADFAVORITEID].ToString()) == favoriteid)
                {
                    // The fields are set in a chain: each SetField runs only if the one before
                    // succeeded, so the first failure stops the rest for that row. retVal is reset
                    // by the first call for each matching row, so the result reflects the last row
                    // processed and is false if no row matched. The favorite ID itself is never
                    // changed.
                    retVal = eSUDHandler.SetField(currentDataTable, dataRow, FIELD_FAVORITETHREADROWNUMBER, rownumber);
                    if (retVal)
                    {
                        retVal = eSUDHandler.SetField(currentDataTable, dataRow, FIELD_FAVORITETHREADBRANDID, brandid);
                    }
                    if (retVal)
                    {
                        retVal = eSUDHandler.SetField(currentDataTable, dataRow, FIELD_FAVORITETHREADTHREADID, threadid);
                    }
                    if (retVal)
                    {
                        retVal = eSUDHandler.SetField(currentDataTable, dataRow, FIELD_FAVORITETHREADMATCHBRANDID, matchbrandid);
                    }
                    if (retVal)
                    {
                        retVal = eSUDHandler.SetField(currentDataTable, dataRow, FIELD_FAVORITETHREADMATCHTHREADID, matchthreadid);
                    }
                }
            }

            eSUDHandler = null;

            return retVal;
        }
        /// <summary>
        /// The Remove method is used to remove one or more records with a specific id value
        /// </summary>
        /// <param name="dataTable">optional data table</param>
        /// <param name="id">required id to remove</param>
        /// <returns></returns>
        public bool Remove(DataTable dataTable, int id)
        {
            bool retVal = false;

            currentDataTable = dataTable;
            retVal = this.Remove(id);

            return retVal;
        }
        /// <summary>
        /// Marks each row with FTID id as deleted without removing it, so it stays in the table
        /// with its flag set and still comes back from Find.
        /// </summary>
        public bool Remove(int id)
        {
            bool retVal = false;

            // A fresh handler is made for each row, and the result is that of the last row; with
            // no matching rows, false is returned.
            DataRow[] dataRows = this.Find(id);
            foreach (DataRow dataRow in dataRows)
            {
                easyThreadsSystemUserDAO_Handler eSUDHandler = new easyThreadsSystemUserDAO_Handler();
                retVal = eSUDHandler.SetField(currentDataTable, dataRow, FIELD_FAVORITETHREADISDELETED, true);
                eSUDHandler = null;
            }

            return retVal;
        }
        public bool Remove(DataTable dataTable, int id, int favoriteid)
        {
            bool retVal = false;

            currentDataTable = dataTable;
            retVal = this.Remove(id, favoriteid);

            return retVal;
        }
        /// <summary>
        /// Like Remove(id), but flags only the rows that also belong to favoriteid; with no such
        /// row it returns false.
        /// </summary>
        public bool Remove(int id, int favoriteid)
        {
            bool retVal = false;

            easyThreadsSystemUserDAO_Handler eSUDHandler = new easyThreadsSystemUserDAO_Handler();

            DataRow[] dataRows = this.Find(id);
            foreach (DataRow dataRow in dataRows)
            {
                if (Convert.ToInt32(dataRow[FIELD_FAVORITETHREADFAVORITEID].ToString()) == favoriteid)
                {
                    retVal = eSUDHandler.SetField(currentDataTable, dataRow, FIELD_FAVORITETHREADISDELETED, true);
                }
            }

            eSUDHandler = null;

            return retVal;
        }
        public bool RemoveByFavorite(DataTable dataTable, int favoriteid)
        {
            bool retVal = false;

            currentDataTable = dataTable;
            retVal = this.RemoveByFavorite(favoriteid);

            return retVal;
        }
        /// <summary>
        /// Flags every row of one favorite as deleted, using FindByFavorite, which may load the
        /// table by favorite first.
        /// </summary>
        public bool RemoveByFavorite(int favoriteid)
        {
            bool retVal = false;

            easyThreadsSystemUserDAO_Handler eSUDHandler = new easyThreadsSystemUserDAO_Handler();
            DataRow[] dataRows = FindByFavorite(favoriteid);
            // No rows for the favorite counts as success, so removing an empty favorite returns
            // true.
            if (dataRows.Length == 0)
            {
                retVal = true;
            }
            else
            {
                foreach (DataRow dataRow in dataRows)
                {
                    // The rows already match on favorite ID, so this check is always true for
                    // them; the result is that of the last SetField.
                    if (Convert.ToInt32(dataRow[FIELD_FAVORITETHREADFAVORITEID].ToString()) == favoriteid)
                    {
                        retVal = eSUDHandler.SetField(currentDataTable, dataRow, FIELD_FAVORITETHREADISDELETED, true);
                    }
                }
            }

            eSUDHandler = null;

            return retVal;
        }
        /// <summary>
        /// Seeds the counter from the table's highest FTID on first use, then asks
        /// UserFavoriteThreads for the next value after it and stores that back in nextID. Later
        /// calls on this instance advance from the stored value instead of scanning the table
        /// again.
        /// </summary>
        public int GetNextID()
        {
            // nextID starts at 0, so only the first call, or any call while the stored value is
            // still 0, reads the current table.
            if (nextID == 0)
            {
                easyThreadsSystemUserDAO_Handler eSUDHandler = new easyThreadsSystemUserDAO_Handler();
                nextID = eSUDHandler.GetCurrentHighestID(currentDataTable, FIELD_FAVORITETHREADID);
                eSUDHandler = null;
            }

            // The step from the current value to the next one is decided by
            // UserFavoriteThreads.GetNextID.
            UserFavoriteThreads favoriteThread = new UserFavoriteThreads();
            nextID = favoriteThread.GetNextID(nextID);
            favoriteThread = null;

            return nextID;
        }
        /// <summary>
        /// Counts row numbers separately for each favorite: it returns one more than the highest
        /// row number among this favorite's rows, or 1 when it has none. The currentDataTable
        /// parameter hides the field of the same name, so the table passed in is the one scanned.
        /// </summary>
        public int GetNextRowNumber(DataTable currentDataTable, int favoriteID)
        {
            int maxRow = 0;

            // The column name is read from a fresh instance; its readonly value is the same string
            // this instance holds.
            FavoriteThreads favoriteThreads = new FavoriteThreads();
            foreach (DataRow dataRow in currentDataTable.Rows)
            {
                // Rows in the Deleted state are skipped because reading their values throws; rows
                // only flagged through the deleted column are still counted.
                if (dataRow.RowState != DataRowState.Deleted)
                {
                    if (dataRow.RowState != DataRowState.Deleted)
                    {
                        int favoriteId = Convert.ToInt32(dataRow[favoriteThreads.FIELD_FAVORITETHREADFAVORITEID].ToString());
                        if (favoriteId == favoriteID)
                        {
                            // For favorite 7 with rows numbered 2 and 5, maxRow ends at 5 and the
                            // method returns 6; rows of other favorites do not affect it.
                            maxRow = Math.Max(maxRow, Convert.ToInt32(dataRow[FIELD_FAVORITETHREADROWNUMBER].ToString()));
                        }
                    }
                }
            }
            // With no matching rows maxRow stays 0, so numbering starts at 1.
            int newRow = maxRow + 1;

            favoriteThreads = null;

            return newRow;
        }
        #endregion
    }
}
