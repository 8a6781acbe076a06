/*
 * Reads, edits and deletes inventory-to-thread link rows held in an in-memory DataTable, and
 * InventoryThread is a plain property holder for one such row. The Load methods build a SELECT
 * over INVENTORYTHREAD joined to INVENTORY and run it through easySuiteUpdateDAO_Handler. Each
 * stores the result in currentDataTable, and all but LoadWithoutDuplicates then pass the brand,
 * thread and colour-family columns to the handler. Find, Add, Change and Remove all work on
 * currentDataTable: overloads that take a DataTable replace it first, and when it is still null
 * the Find methods and Add load rows themselves. Save passes the current table to
 * UserInventoryThreads.Save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Holds one inventory-thread row. Each property reads and writes its own backing field with no
    /// checks. IDs default to 0, and the name, amount, location and notes strings default to null.
    /// The amount is kept as text, like the amount argument of InventoryThreads.Add.
    /// </summary>
    public class InventoryThread
    {
        private int inventoryThreadID = 0;
        private int inventoryThreadRowNumber = 0;
        private int inventoryThreadInventoryID = 0;
        private string inventoryThreadInventoryName;
        private int inventoryThreadBrandID = 0;
        private string inventoryThreadBrandName;
        private int inventoryThreadThreadID = 0;
        private string inventoryThreadThreadName;
        private string inventoryThreadAmount;
        private string inventoryThreadLocation;
        private string inventoryThreadNotes;

        public InventoryThread()
        { 
        }

        public int InventoryThreadID
        {
            get { return inventoryThreadID; }
            set { inventoryThreadID = value; }
        }

        public int InventoryThreadRowNumber
        {
            get { return inventoryThreadRowNumber; }
            set { inventoryThreadRowNumber = value; }
        }

        public int InventoryThreadInventoryID
        {
            get { return inventoryThreadInventoryID; }
            set { inventoryThreadInventoryID = value; }
        }

        public string InventoryThreadInventoryName
        {
            get { return inventoryThreadInventoryName; }
            set { inventoryThreadInventoryName = value; }
        }

        public int InventoryThreadBrandID
        {
            get { return inventoryThreadBrandID; }
            set { inventoryThreadBrandID = value; }
        }

        public string InventoryThreadBrandName
        {
            get { return inventoryThreadBrandName; }
            set { inventoryThreadBrandName = value; }
        }

        public int InventoryThreadThreadID
        {
            get { return inventoryThreadThreadID; }
            set { inventoryThreadThreadID = value; }
        }

        public string InventoryThreadThreadName
        {
            get { return inventoryThreadThreadName; }
            set { inventoryThreadThreadName = value; }
        }

        public string InventoryThreadAmount
        {
            get { return inventoryThreadAmount; }
            set { inventoryThreadAmount = value; }
        }

        public string InventoryThreadLocation
        {
            get { return inventoryThreadLocation; }
            set { inventoryThreadLocation = value; }
        }

        public string InventoryThreadNotes
        {
            get { return inventoryThreadNotes; }
            set { inventoryThreadNotes = value; }
        }
        
    }

    public class InventoryThreads
    {
        /// <summary>
        /// This is the table every method of this class reads and writes. Each Load and each
        /// overload taking a DataTable replaces it, so a Find after LoadByInventory(3) searches
        /// only inventory 3's rows instead of querying again. A table passed in by a caller is
        /// shared with this object, so edits land in the caller's table.
        /// </summary>
        public DataTable currentDataTable;

		/// <summary>
		/// These table names feed getMainSelectScript and the TableName given to each loaded table.
		/// LoadWithoutDuplicates spells the same names out in its own SQL text, so a rename must be
		/// made there as well.
		/// </summary>
		public readonly string TABLE_NAME = "INVENTORYTHREAD";
		public readonly string PLURAL_TABLE_NAME = "INVENTORYTHREADS";
        public readonly string INVENTORY_TABLE_NAME = "INVENTORY";
        public readonly string BRAND_TABLE_NAME = "BRAND";
        public readonly string THREAD_TABLE_NAME = "THREAD";


        /// <summary>
        /// Add, the Find filters and the Remove methods look columns up by these strings. Add skips
        /// the write for any column the table lacks.
        /// </summary>
        public readonly string FIELD_INVENTORYTHREADID = "ITID";
        public readonly string FIELD_INVENTORYTHREADROWNUMBER = "INVENTORYTHREADROWNUMBER";
        public readonly string FIELD_INVENTORYTHREADINVENTORYID = "INVENTORYTHREADINVENTORYID";
        public readonly string FIELD_INVENTORYNAME = "INVENTORYNAME";
        public readonly string FIELD_INVENTORYTHREADBRANDID = "INVENTORYTHREADBRANDID";
        /// <summary>
        /// This column is not stored in INVENTORYTHREAD: the select emits it as a constant, and
        /// SetForeignKeys passes it to the handler beside INVENTORYTHREADBRANDID.
        /// </summary>
        public readonly string FIELD_BRANDNAME = "BRANDDISPLAYNAME";
        public readonly string FIELD_INVENTORYTHREADTHREADID = "INVENTORYTHREADTHREADID";
        /// <summary>
        /// THREADSWATCH through COLORFAMILYDISPLAYNAME are also constant columns emitted by the
        /// select, and they are passed to the handler's thread and colour-family calls.
        /// </summary>
        public readonly string FIELD_THREADSWATCH = "THREADSWATCH";
        public readonly string FIELD_THREADCOLOR = "THREADCOLOR";
        public readonly string FIELD_THREADNAME = "THREADNAME";
        public readonly string FIELD_THREADCOLORFAMILYID =  "COLORFAMILYID";
        public readonly string FIELD_THREADCOLORFAMILYNAME = "COLORFAMILYDISPLAYNAME";
        public readonly string FIELD_INVENTORYTHREADAMOUNT = "INVENTORYTHREADAMOUNT";
        public readonly string FIELD_INVENTORYTHREADLOCATION = "INVENTORYTHREADLOCATION";
        public readonly string FIELD_INVENTORYTHREADNOTES = "INVENTORYTHREADNOTES";
        /// <summary>
        /// This is a computed column that the select returns as false on every row. Several Remove
        /// methods set it to true just before deleting a row.
        /// </summary>
        public readonly string FIELD_INVENTORYTHREADISDELETED = "INVENTORYTHREADISDELETED";

        /// <summary>
        /// This is the INVENTORY key column that the select's inner join matches against
        /// INVENTORYTHREADINVENTORYID.
        /// </summary>
        public readonly string FIELD_INVENTORYID = "INVENTORYID";
        public readonly string FIELD_BRANDID = "BRANDID";
        public readonly string FIELD_THREADID = "THREADID";

        public InventoryThreads()
        {
        }

        /// <summary>
        /// Loads every link row that has a matching INVENTORY row, since the inner join drops the
        /// others, and makes the result the current table.
        /// </summary>
        public DataTable Load()
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string mainSelectScript = getMainSelectScript();

            DataTable dataTable = handler.GetUserDataTable(mainSelectScript, this.TABLE_NAME);
            // Setting the name here makes the returned table carry TABLE_NAME regardless of what
            // name the handler gave it.
            dataTable.TableName = this.TABLE_NAME;
            currentDataTable = dataTable;

            // This call must follow the assignment above, because SetForeignKeys works on
            // currentDataTable rather than on a parameter; the same order holds in the other Load
            // methods.
            SetForeignKeys();

            handler = null;
            return dataTable;
        }

        public DataTable Load(int id)
        {
            DataTable dataTable = Load(id, true);
            return dataTable;
        }

        /// <summary>
        /// Loads only the link rows whose ITID equals id and makes them the current table, so later
        /// Find calls search just these rows.
        /// </summary>
        public DataTable Load(int id, bool addForeignValues)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string mainSelectScript = getMainSelectScript();
            // Appends the ITID filter to the join select; with id 42 the script ends with the
            // handler's WHERE text followed by ITID = 42.
            mainSelectScript = mainSelectScript + handler.SQLSCRIPT_WHERE + this.FIELD_INVENTORYTHREADID + " = " + id;

            DataTable dataTable = handler.GetUserDataTable(mainSelectScript, this.TABLE_NAME);
            dataTable.TableName = this.TABLE_NAME;
            currentDataTable = dataTable;

            SetForeignKeys();

            handler = null;
            return dataTable;
        }

        /// <summary>
        /// Loads all rows exactly as Load() does and replaces the current table.
        /// </summary>
        public DataTable Load(bool addForeignValues)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string mainSelectScript = getMainSelectScript();
            DataTable dataTable = handler.GetUserDataTable(mainSelectScript, this.TABLE_NAME);
            dataTable.TableName = this.TABLE_NAME;
            currentDataTable = dataTable;

            SetForeignKeys();

            handler = null;
            return dataTable;
        }

        /// <summary>
        /// Loads the links of one inventory; FindByInventory, and through it Change and
        /// RemoveByInventory, fall back on this when no table is current.
        /// </summary>
        public DataTable LoadByInventory(int inventoryid)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string mainSelectScript = getMainSelectScript();
            mainSelectScript = mainSelectScript + handler.SQLSCRIPT_WHERE + this.FIELD_INVENTORYTHREADINVENTORYID + " = " + inventoryid;

            DataTable dataTable = handler.GetUserDataTable(mainSelectScript, this.TABLE_NAME);
            dataTable.TableName = this.TABLE_NAME;
            currentDataTable = dataTable;

            SetForeignKeys();

            handler = null;
            return dataTable;
        }

        public DataTable LoadByThread(int threadid)
        {
            DataTable dataTable = LoadByThread(threadid, true);
            return dataTable;
        }

        /// <summary>
        /// Loads the links that point at one thread, across all inventories; FindByThread and both
        /// RemoveByThread methods fall back on this when no table is current.
        /// </summary>
        public DataTable LoadByThread(int threadid, bool addForeignThreads)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string mainSelectScript = getMainSelectScript();
            mainSelectScript = mainSelectScript + handler.SQLSCRIPT_WHERE + this.FIELD_INVENTORYTHREADTHREADID + " = " + threadid;

            DataTable dataTable = handler.GetUserDataTable(mainSelectScript, this.TABLE_NAME);
            dataTable.TableName = this.TABLE_NAME;
            currentDataTable = dataTable;

            SetForeignKeys();

            handler = null;
            return dataTable;
        }

        /// <summary>
        /// Loads the links of several inventories at once; an empty string skips the filter and
        /// loads every row, as Load() does.
        /// </summary>
        public DataTable LoadByInventories(string inventoryChartIDs, bool addForeignValues)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string mainSelectScript = getMainSelectScript();

            if (inventoryChartIDs != "")
            {
                // The list passes through formatIDList first, so with "3, 8" the text inside the
                // parentheses becomes 3,8.
                mainSelectScript = mainSelectScript + handler.SQLSCRIPT_WHERE + this.FIELD_INVENTORYTHREADINVENTORYID + handler.SQLSCRIPT_IN + handler.SQLSCRIPT_LEFT_PARENTHESIS + formatIDList(inventoryChartIDs) + handler.SQLSCRIPT_RIGHT_PARENTHESIS;
            }

            DataTable dataTable = handler.GetUserDataTable(mainSelectScript, this.TABLE_NAME);
            dataTable.TableName = this.TABLE_NAME;
            currentDataTable = dataTable;

            SetForeignKeys();

            handler = null;
            return dataTable;

        }

        /// <summary>
        /// Appends whereClause to the join select unchanged. The select ends right after the join,
        /// so the caller must supply its own keyword, such as WHERE or ORDER BY, and the text
        /// reaches the database as given.
        /// </summary>
        public DataTable LoadByWhereClause(string whereClause)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string mainSelectScript = getMainSelectScript() + whereClause;

            DataTable dataTable = handler.GetUserDataTable(mainSelectScript, this.TABLE_NAME);
            dataTable.TableName = this.TABLE_NAME;
            currentDataTable = dataTable;

            SetForeignKeys();

            handler = null;
            return dataTable; 

        }

        /// <summary>
        /// Does the same as LoadWithoutDuplicates with an empty list, which groups over every
        /// inventory.
        /// </summary>
        public DataTable LoadWithoutDuplicates()
        {
            DataTable dataTable = LoadWithoutDuplicates("");
            return dataTable;
        }

        /// <summary>
        /// Returns one row per thread ID rather than one per link row. It has no join to INVENTORY
        /// and no SetForeignKeys call, so the result lacks INVENTORYNAME, the display columns and
        /// the deleted flag that the other Loads provide.
        /// </summary>
        public DataTable LoadWithoutDuplicates(string inventoryChartIDs)
        { 
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            // The thread ID is the GROUP BY key, amounts are summed, and every other column takes
            // First() of its group. Two rows for thread 12, with amounts 3 and 4 in inventories 1
            // and 2, become one row with amount 7, whose ITID, inventory ID, location and notes
            // come from only one of the two rows.
            string mainSelectScript = "SELECT First(INVENTORYTHREAD.[ITID]) AS [ITID], First(INVENTORYTHREAD.[INVENTORYTHREADINVENTORYID]) AS [INVENTORYTHREADINVENTORYID], First(INVENTORYTHREAD.[INVENTORYTHREADBRANDID]) AS [INVENTORYTHREADBRANDID], INVENTORYTHREAD.[INVENTORYTHREADTHREADID] AS [INVENTORYTHREADTHREADID], First(INVENTORYTHREAD.[INVENTORYTHREADROWNUMBER]) AS [INVENTORYTHREADROWNUMBER], Sum(INVENTORYTHREAD.[INVENTORYTHREADAMOUNT]) AS [INVENTORYTHREADAMOUNT],  First(INVENTORYTHREAD.[INVENTORYTHREADLOCATION]) AS [INVENTORYTHREADLOCATION], First(INVENTORYTHREAD.[INVENTORYTHREADNOTES]) AS [INVENTORYTHREADNOTES] FROM INVENTORYTHREAD ";

            if (inventoryChartIDs != "")
            {
                // Unlike LoadByInventories, this method writes the WHERE text directly, but the id
                // list still passes through formatIDList.
                mainSelectScript = mainSelectScript + "WHERE INVENTORYTHREAD.[INVENTORYTHREADINVENTORYID] IN (" + formatIDList(inventoryChartIDs) + ")";
            }
            
            // GROUP BY is appended last so that it follows the optional WHERE; without a filter it
            // comes straight after FROM INVENTORYTHREAD and its trailing space.
            mainSelectScript = mainSelectScript + "GROUP BY INVENTORYTHREAD.[INVENTORYTHREADTHREADID]";
            
            DataTable dataTable = handler.GetUserDataTable(mainSelectScript, this.TABLE_NAME);
            dataTable.TableName = this.TABLE_NAME;
            currentDataTable = dataTable;

            handler = null;
            return dataTable;

        }
        
        /// <summary>
        /// Rebuilds a comma-separated id list from parsed integers, so only digits, signs and
        /// commas come back. Empty parts are dropped and surrounding spaces are allowed, so " 4,
        /// 7,,12 " becomes "4,7,12". Null, or a string of only commas, yields an empty list. A part
        /// that is not a number throws FormatException from int.Parse, and one too large for an int
        /// throws OverflowException.
        /// </summary>
        private static string formatIDList(string ids)
        {
            List<int> values = new List<int>();
            if (ids != null)
            {
                foreach (string part in ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    values.Add(int.Parse(part, NumberStyles.Integer, CultureInfo.InvariantCulture));
                }
            }
            return string.Join(",", values);
        }

        /// <summary>
        /// Builds the select that every Load except LoadWithoutDuplicates uses. It returns the link
        /// columns, INVENTORY.INVENTORYNAME, constant columns for the brand, thread and
        /// colour-family details, and a constant false deleted flag. The rows come from
        /// INVENTORYTHREAD inner-joined to INVENTORY on the inventory ID. The script ends with a
        /// space after the join, so callers can append clauses directly.
        /// </summary>
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            // Only INVENTORYNAME is qualified with its table. The quoted constants and the 0 give
            // the loaded table columns with these alias names before SetForeignKeys passes them to
            // the handler, so each alias must stay equal to the FIELD_ constant used there.
            string mainSelectScript = handler.SQLSCRIPT_SELECT + this.FIELD_INVENTORYTHREADID + handler.SQLSCRIPT_FIELDDELIMITER +
                                        this.FIELD_INVENTORYTHREADROWNUMBER + handler.SQLSCRIPT_FIELDDELIMITER +
                                        this.FIELD_INVENTORYTHREADINVENTORYID + handler.SQLSCRIPT_FIELDDELIMITER +
                                        this.INVENTORY_TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_INVENTORYNAME + handler.SQLSCRIPT_AS + this.FIELD_INVENTORYNAME + handler.SQLSCRIPT_FIELDDELIMITER + 
                                        this.FIELD_INVENTORYTHREADBRANDID + handler.SQLSCRIPT_FIELDDELIMITER + 
                                        "''" + handler.SQLSCRIPT_AS + this.FIELD_BRANDNAME+ handler.SQLSCRIPT_FIELDDELIMITER +
                                        this.FIELD_INVENTORYTHREADTHREADID + handler.SQLSCRIPT_FIELDDELIMITER +
                                        "''" + handler.SQLSCRIPT_AS + this.FIELD_THREADSWATCH +
                                        handler.SQLSCRIPT_FIELDDELIMITER +  "''" + handler.SQLSCRIPT_AS + this.FIELD_THREADCOLOR +
                                        handler.SQLSCRIPT_FIELDDELIMITER + "''" + handler.SQLSCRIPT_AS + this.FIELD_THREADNAME + 
                                        handler.SQLSCRIPT_FIELDDELIMITER + "0" + handler.SQLSCRIPT_AS + this.FIELD_THREADCOLORFAMILYID + 
                                        handler.SQLSCRIPT_FIELDDELIMITER + "''" + handler.SQLSCRIPT_AS + this.FIELD_THREADCOLORFAMILYNAME + 

                                        handler.SQLSCRIPT_FIELDDELIMITER +
                                        this.FIELD_INVENTORYTHREADAMOUNT + handler.SQLSCRIPT_FIELDDELIMITER +
                                        this.FIELD_INVENTORYTHREADLOCATION + handler.SQLSCRIPT_FIELDDELIMITER +
                                        this.FIELD_INVENTORYTHREADNOTES + handler.SQLSCRIPT_FIELDDELIMITER + 
                                        "false" + handler.SQLSCRIPT_AS + this.FIELD_INVENTORYTHREADISDELETED + " " +
                                        handler.SQLSCRIPT_FROM + "(" + this.TABLE_NAME + " " +
                                        handler.SQLSCRIPT_INNERJOIN + this.INVENTORY_TABLE_NAME + handler.SQLSCRIPT_ON + "(" +
                                        this.TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_INVENTORYTHREADINVENTORYID + handler.SQLSCRIPT_EQUALS + this.INVENTORY_TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_INVENTORYID + ")) " ;



            handler = null;
            return mainSelectScript;
        }

        /// <summary>
        /// Passes the brand, thread and colour-family key columns of currentDataTable to the
        /// handler, together with the display columns that the select emitted as constants. It must
        /// run after currentDataTable has been set.
        /// </summary>
        public void SetForeignKeys()
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            handler.SetForeignKeys_Brand(this.currentDataTable, this.FIELD_INVENTORYTHREADBRANDID, this.FIELD_BRANDNAME);
            handler.SetForeignKeys_Thread(this.currentDataTable, this.FIELD_INVENTORYTHREADTHREADID, this.FIELD_THREADSWATCH, this.FIELD_THREADCOLOR, this.FIELD_THREADNAME, this.FIELD_THREADCOLORFAMILYID);
            // The colour-family call comes after the thread call, which is also given
            // COLORFAMILYID; before any call, that column holds the select's constant 0.
            handler.SetForeignKeys_ColorFamily(this.currentDataTable, this.FIELD_THREADCOLORFAMILYID, this.FIELD_THREADCOLORFAMILYNAME);
            handler = null;
        
        }

		/// <summary>
		/// Saves the current dataTable through the user inventory threads and
		/// returns true if successful.
		/// </summary>
		/// <returns>True if the save was successful, false otherwise.</returns>
		public bool Save()
		{
			bool retval = false;

			UserInventoryThreads userIT = new UserInventoryThreads();
			// The whole current table, with its added, changed and deleted rows, goes to
			// UserInventoryThreads in one call.
			retval = userIT.Save(this.currentDataTable);
			userIT = null;

			return retval;
		}

		/// <summary>
		/// Calls Save() after setting the currentDataTable to the given
		/// field.
		/// </summary>
		/// <param name="dataTable">A datatable containing data to save.</param>
		/// <returns>True if the save was successful, false otherwise.</returns>
		public bool Save(DataTable dataTable)
		{
			bool retval = false;

			currentDataTable = dataTable;
			retval = this.Save();

			return retval;
		}
		/// <summary>
        /// Version of Find that searches the given dataTable for the given ID.
        /// </summary>
        /// <param name="id">The ID of the object whose rows you wish to extract.</param>
        /// <returns>The rows with the given ID.</returns>     
        public DataRow[] Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow[] selectedRows = Find(id);

            return selectedRows;
        }

        /// <summary>
        /// Filters currentDataTable by ITID, first loading just that id from the database when no
        /// table is current. It returns null when the table has no ITID column; otherwise it
        /// returns an array, which is empty when nothing matches.
        /// </summary>
        public DataRow[] Find(int id)
        {
            DataRow[] selectedRows = null;
            
            // if currentDataTable is null, load it with this information
            if (currentDataTable == null)
            {
                currentDataTable = Load(id);
            }

            if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADID))
            {
                // Convert(..., 'System.Int32') is DataColumn expression syntax that compares the
                // column as an integer whatever its loaded type, so a cell holding 7 as text still
                // matches id 7, while a non-numeric cell makes Select throw.
                selectedRows = currentDataTable.Select("Convert(" + FIELD_INVENTORYTHREADID + ", 'System.Int32') = " + id);
            }
            return selectedRows;
        }

        public DataRow[] Find(DataTable dataTable, int id, bool addForeignValues)
        {
        	currentDataTable = dataTable;
			DataRow[] selectedRows = Find(id, addForeignValues);
        	return selectedRows;
        }

        /// <summary>
        /// Works like Find(id), except that the fallback load goes through Load(id,
        /// addForeignValues).
        /// </summary>
        public DataRow[] Find(int id, bool addForeignValues)
        {
        	DataRow[] selectedRows = null;
			
			// if currentDataTable is null, load it with this information
			if (currentDataTable == null)
			{
				currentDataTable = Load(id, addForeignValues);
			}
			
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADID))
			{
				selectedRows = currentDataTable.Select("Convert(" + FIELD_INVENTORYTHREADID + ", 'System.Int32') = " + id);
			}
			return selectedRows;
        }

        public DataRow[] FindByThread(DataTable dataTable, int threadid, bool addForeignValues)
        {
            currentDataTable = dataTable;
            DataRow[] selectedRows = FindByThread(threadid, addForeignValues);
            return selectedRows;
        }

        /// <summary>
        /// Filters by thread ID; with no current table it first loads that thread's links from
        /// every inventory.
        /// </summary>
        public DataRow[] FindByThread(int threadid, bool addForeignValues)
        {
            DataRow[] selectedRows = null;

            // if currentDataTable is null, load it with this information
            if (currentDataTable == null)
            {
                currentDataTable = LoadByThread(threadid, addForeignValues);
            }

            if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADTHREADID))
            {
                selectedRows = currentDataTable.Select("Convert(" + FIELD_INVENTORYTHREADTHREADID + ", 'System.Int32') = " + threadid);
            }
            return selectedRows;
        }

        public DataRow[] FindByInventory(DataTable dataTable, int inventoryid)
        {
            currentDataTable = dataTable;
            DataRow[] selectedRows = FindByInventory(inventoryid);
            return selectedRows;
        }

        /// <summary>
        /// Filters by inventory ID; with no current table it first loads that inventory's links.
        /// </summary>
        public DataRow[] FindByInventory(int inventoryid)
        {
            DataRow[] selectedRows = null;

            // if currentDataTable is null, load it with this information
            if (currentDataTable == null)
            {
                currentDataTable = LoadByInventory(inventoryid);
            }

            if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADINVENTORYID))
            {
                selectedRows = currentDataTable.Select("Convert(" + FIELD_INVENTORYTHREADINVENTORYID + ", 'System.Int32') = " + inventoryid);
            }
            return selectedRows;
        }

        public DataRow[] FindByInventory(DataTable dataTable, int inventoryid, int threadid)
        {
            currentDataTable = dataTable;
            DataRow[] selectedRows = FindByInventory(inventoryid, threadid);
            return selectedRows;
        }

        /// <summary>
        /// Matches on both the inventory and the thread. The fallback load uses the inventory
        /// alone, which already holds every row the pair filter can match.
        /// </summary>
        public DataRow[] FindByInventory(int inventoryid, int threadid)
        {
            DataRow[] selectedRows = null;

            // if currentDataTable is null, load it with this information
            if (currentDataTable == null)
            {
                currentDataTable = LoadByInventory(inventoryid);
            }

            if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADINVENTORYID) || currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADTHREADID))
            {
                selectedRows = currentDataTable.Select("Convert(" + FIELD_INVENTORYTHREADINVENTORYID + ", 'System.Int32') = " + inventoryid + " AND Convert(" + FIELD_INVENTORYTHREADTHREADID + ", 'System.Int32') = " + threadid);
            }
            return selectedRows;
        }

        public bool Add(DataTable dataTable, int inventoryid, int brandid, int threadid)
        {
            bool retVal = false;

            currentDataTable = dataTable;
            retVal = Add(inventoryid, brandid, threadid);

            return retVal;
        }

        /// <summary>
        /// Sets the defaults for a new link: amount "1", blank location and notes, and
        /// addForeignValues true.
        /// </summary>
        public bool Add(int inventoryid, int brandid, int threadid)
        {
            bool retVal = false;
            string amount = "1";
            string location = "";
            string notes = "";

            retVal = Add(inventoryid, brandid, threadid, amount, location, notes, true);

            return retVal;

        }

        public bool Add(int inventoryid, int brandid, int threadid, bool addForeignValues)
        {
            bool retVal = false;
            string amount = "1";
            string location = "";
            string notes = "";
            retVal = Add(inventoryid, brandid, threadid, amount, location, notes, addForeignValues);

            return retVal;

        }

        public bool Add(DataTable dataTable, int inventoryid, int brandid, int threadid, string amount, string location, string notes)
        {
            bool retVal = false;
            currentDataTable = dataTable;
            retVal = Add(inventoryid, brandid, threadid, amount, location, notes, true);
            return retVal;

        }

        public bool Add(int inventoryid, int brandid, int threadid, string amount, string location, string notes)
        {
            bool retVal = Add(inventoryid, brandid, threadid, amount, location, notes, true);
            return retVal;

        }


        /// <summary>
        /// Creates one new row in currentDataTable, first loading every link row with Load() if no
        /// table is current. The row is only appended to the DataTable. Each column is written only
        /// when the table has it, so a table from LoadWithoutDuplicates gets no deleted flag.
        /// </summary>
        public bool Add(int inventoryid, int brandid, int threadid, string amount, string location, string notes, bool addForeignValues)
        {
            bool retVal = false;
            
            if (currentDataTable == null)
            {
                Load();
            }

            if (currentDataTable != null)
            {
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

                DataRow dataRow = this.currentDataTable.NewRow();
                if (this.currentDataTable.Columns.Contains(this.FIELD_INVENTORYTHREADID))
                {
                    // The ID is one more than the highest ITID among non-deleted rows (rows 3 and
                    // 7 give 8), computed from the table and not from the database; Change
                    // overwrites it with the caller's id when it adds a row.
                    dataRow[this.FIELD_INVENTORYTHREADID] = this.GetNextID(this.currentDataTable);
                }
                if (this.currentDataTable.Columns.Contains(this.FIELD_INVENTORYTHREADROWNUMBER))
                {
                    // The row number continues the sequence of this inventory only: if inventory 2
                    // holds rows numbered 1 and 4, the new row gets 5 whatever the other
                    // inventories hold.
                    dataRow[this.FIELD_INVENTORYTHREADROWNUMBER] = this.GetNextRowNumber(this.currentDataTable, inventoryid);
                }
                if (this.currentDataTable.Columns.Contains(this.FIELD_INVENTORYTHREADINVENTORYID))
                {
                    dataRow[this.FIELD_INVENTORYTHREADINVENTORYID] = inventoryid;
                }
                if (this.currentDataTable.Columns.Contains(this.FIELD_INVENTORYTHREADBRANDID))
                {
                    dataRow[this.FIELD_INVENTORYTHREADBRANDID] = brandid;
                }
                if (this.currentDataTable.Columns.Contains(this.FIELD_INVENTORYTHREADTHREADID))
                {
                    dataRow[this.FIELD_INVENTORYTHREADTHREADID] = threadid;
                }
                if (this.currentDataTable.Columns.Contains(this.FIELD_INVENTORYTHREADAMOUNT))
                {
                    // A null or empty amount is stored as "0", whereas the shorter Add overloads
                    // pass "1".
                    if (amount == null || amount == "")
                    {
                        amount = "0";
                    }

                    dataRow[this.FIELD_INVENTORYTHREADAMOUNT] = amount;
                }
                if (this.currentDataTable.Columns.Contains(this.FIELD_INVENTORYTHREADLOCATION))
                {
                    dataRow[this.FIELD_INVENTORYTHREADLOCATION] = location;
                }
                if (this.currentDataTable.Columns.Contains(this.FIELD_INVENTORYTHREADNOTES))
                {                    
                    dataRow[this.FIELD_INVENTORYTHREADNOTES] = notes;
                }
                if (this.currentDataTable.Columns.Contains(this.FIELD_INVENTORYTHREADISDELETED))
                {
                    dataRow[this.FIELD_INVENTORYTHREADISDELETED] = false;
                }

                // Rows.Add can throw, for example on a constraint the table enforces. The
                // exception is caught and reported as false, and the table is left without the new
                // row.
                try
                {
                    currentDataTable.Rows.Add(dataRow);
                    retVal = true;
                }
                catch (Exception)
                {
                    retVal = false;
                }

                handler = null;

            }

            return retVal;
        }

        public bool Change(DataTable dataTable, int id, int rownumber, int inventoryid, int brandid, int threadid, string amount, string location, string notes)
        {
            bool retVal = false;
            currentDataTable = dataTable;
            retVal = Change(id, rownumber, inventoryid, brandid, threadid, amount, location, notes);

            return retVal;
        }

        /// <summary>
        /// Upserts the link for the inventoryid/threadid pair. When the pair has no row, one is
        /// added and its ITID is set to id; otherwise every matching row gets the new row number,
        /// brand, thread, amount, location and notes. The id argument is used only when adding, and
        /// rownumber only when updating. When the table lacks both the inventory and thread
        /// columns, FindByInventory returns null and the result is false.
        /// </summary>
        public bool Change(int id, int rownumber, int inventoryid, int brandid, int threadid, string amount, string location, string notes)
        {
            bool retVal = false;
            DataRow[] selectedRows = this.FindByInventory(inventoryid, threadid);

            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            if (selectedRows != null)
            {
                if (selectedRows.Length == 0)
                {
                    // Goes through the DataTable overload, which reassigns currentDataTable to
                    // itself. Add computes the row number from the inventory's existing rows.
                    retVal = this.Add(this.currentDataTable, inventoryid, brandid, threadid, amount, location, notes);
                    // Rows.Add appends, so the new row is the last one in Rows; its generated ITID
                    // is replaced by the caller's id only when the add succeeded.
                    DataRow dataRow = this.currentDataTable.Rows[this.currentDataTable.Rows.Count - 1];
                    if (retVal)
                    {
                        retVal = handler.SetField(currentDataTable, dataRow, this.FIELD_INVENTORYTHREADID, id);
                    }

                }
                else
                {
                    foreach (DataRow dataRow in selectedRows)
                    {
                        // Each SetField below runs only while the previous one succeeded, so the
                        // first failure stops the chain and becomes the result; with several
                        // matching rows, the result is that of the last row.
                        if (Convert.ToInt32(dataRow[FIELD_INVENTORYTHREADINVENTORYID].ToString()) == inventoryid)
                        {
                            retVal = handler.SetField(currentDataTable, dataRow, this.FIELD_INVENTORYTHREADROWNUMBER, rownumber);
                            if (retVal)
                            {
                                retVal = handler.SetField(currentDataTable, dataRow, this.FIELD_INVENTORYTHREADBRANDID, brandid);
                            }
                            if (retVal)
                            {
                                retVal = handler.SetField(currentDataTable, dataRow, this.FIELD_INVENTORYTHREADTHREADID, threadid);
                            }
                            if (retVal)
                            {
                                retVal = handler.SetField(currentDataTable, dataRow, this.FIELD_INVENTORYTHREADAMOUNT, amount);
                            }
                            if (retVal)
                            {
                                retVal = handler.SetField(currentDataTable, dataRow, this.FIELD_INVENTORYTHREADLOCATION, location);
                            }
                            if (retVal)
                            {
                                retVal = handler.SetField(currentDataTable, dataRow, this.FIELD_INVENTORYTHREADNOTES, notes);
                            }
                        }
                    }

                }
            }

            handler = null;
            return retVal;
        } 

        public bool Remove(DataTable dataTable, int id)
        {
            bool retVal = false;
            currentDataTable = dataTable;
            retVal = Remove(id);
            return retVal;

        }

        /// <summary>
        /// Marks each row with the given ITID as deleted and then calls DataRow.Delete. The flag
        /// must be set first, because a row in the Deleted state can no longer be edited. The
        /// method returns the last SetField result, so no match, or a table without ITID, gives
        /// false.
        /// </summary>
        public bool Remove(int id)
        {
            bool retVal = false;
            DataRow[] selectedRows = this.Find(id);

            if (selectedRows != null)
            {
                foreach (DataRow dataRow in selectedRows)
                {
                    easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                    retVal = handler.SetField(currentDataTable, dataRow, this.FIELD_INVENTORYTHREADISDELETED, true);
                    dataRow.Delete();

                    handler = null;
                }
            }

            return retVal;
        }

        public bool Remove(DataTable dataTable, int id, int inventoryid)
        {
            bool retVal = false;
            currentDataTable = dataTable;
            retVal = Remove(id, inventoryid);
            return retVal;

        }

        /// <summary>
        /// Deletes only the rows with this ITID that belong to the given inventory, without setting
        /// the deleted flag first. It returns true when at least one row was deleted.
        /// </summary>
        public bool Remove(int id, int inventoryid)
        {
            bool retVal = false;
            DataRow[] selectedRows = this.Find(id);

            if (selectedRows != null)
            {
                foreach (DataRow dataRow in selectedRows)
                {
                    if (Convert.ToInt32(dataRow[FIELD_INVENTORYTHREADINVENTORYID].ToString()) == inventoryid)
                        {
                        easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                        dataRow.Delete();
                        retVal = true;
                        handler = null;
                    }
                }
            }

            return retVal;
        }

        public bool RemoveByInventory(DataTable dataTable, int inventoryid)
        {
            bool retVal = false;
            currentDataTable = dataTable;
            retVal = RemoveByInventory(inventoryid);
            return retVal;

        }

        /// <summary>
        /// Deletes every link of one inventory, setting the flag first as Remove(id) does. Unlike
        /// Remove(id), an inventory with no rows counts as success and returns true; a table
        /// without the inventory column returns false.
        /// </summary>
        public bool RemoveByInventory(int inventoryid)
        {
            bool retVal = false;

            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            DataRow[] selectedRows = this.FindByInventory(inventoryid);

            if (selectedRows != null)
            {
                if (selectedRows.Length == 0)
                {
                    retVal = true;
                }
                else
                {
                    foreach (DataRow dataRow in selectedRows)
                    {
                        if (Convert.ToInt32(dataRow[FIELD_INVENTORYTHREADINVENTORYID].ToString()) == inventoryid)
                        {
                            retVal = handler.SetField(currentDataTable, dataRow, this.FIELD_INVENTORYTHREADISDELETED, true);
                            dataRow.Delete();
                        }
                    }

                }
            }

            handler = null;
            return retVal;
        }

        public bool RemoveByThread(DataTable dataTable, int threadid)
        {
            bool retVal = false;
            currentDataTable = dataTable;
            retVal = RemoveByThread(threadid);
            return retVal;
        }

        /// <summary>
        /// Deletes every link to the thread across all inventories; with no current table, the rows
        /// come from LoadByThread. The flag is set only where that column exists, and retVal is
        /// assigned only by SetField. On a table without the flag column, rows are still deleted
        /// and the result stays false; no matching rows gives true.
        /// </summary>
        public bool RemoveByThread(int threadid)
        {
            bool retVal = false;

            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            DataRow[] selectedRows = FindByThread(threadid, false);

            if (selectedRows != null)
            {

                if (selectedRows.Length == 0)
                {
                    retVal = true;
                }

                else
                {
                    foreach (DataRow dataRow in selectedRows)
                    {
                        if (this.currentDataTable.Columns.Contains(this.FIELD_INVENTORYTHREADISDELETED))
                        {
                            retVal = handler.SetField(currentDataTable, dataRow, this.FIELD_INVENTORYTHREADISDELETED, true);                            
                        } 
                        dataRow.Delete();                        
                    }
                }
            }
            handler = null;
            return retVal;
        }

        public bool RemoveByThread(DataTable dataTable, int threadid, int inventoryid)
        {
            bool retVal = false;
            currentDataTable = dataTable;
            retVal = RemoveByThread(threadid, inventoryid);
            return retVal;
        }

        /// <summary>
        /// Works like RemoveByThread(threadid) but only for rows of one inventory. The flag and the
        /// delete each test the inventory ID, so rows of other inventories are left untouched. When
        /// the thread has rows but none in this inventory, the result is false.
        /// </summary>
        public bool RemoveByThread(int threadid, int inventoryid)
        {
            bool retVal = false;

            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            DataRow[] selectedRows = FindByThread(threadid, false);

            if (selectedRows != null)
            {
                
                if (selectedRows.Length == 0)
                {
                    retVal = true;
                }
                
                else
                {
                    foreach (DataRow dataRow in selectedRows)
                    {
                        if (this.currentDataTable.Columns.Contains(this.FIELD_INVENTORYTHREADISDELETED))
                        {
                            if (Convert.ToInt32(dataRow[FIELD_INVENTORYTHREADINVENTORYID]) == inventoryid)
                            {
                                retVal = handler.SetField(currentDataTable, dataRow, this.FIELD_INVENTORYTHREADISDELETED, true);
                            }
                        } 
                        if (Convert.ToInt32(dataRow[FIELD_INVENTORYTHREADINVENTORYID]) == inventoryid)
                        {
                            dataRow.Delete();
                        }
                    }
                    if (selectedRows.Length == 0)
                    {
                        retVal = true;
                    }

                }
            }
            handler = null;
            return retVal;
        } 

        /// <summary>
        /// Returns one more than the highest ITID among rows not marked Deleted, or 1 for an empty
        /// table or one without the column. Deleted rows are skipped because reading their current
        /// values throws, so a deleted highest ID can be handed out again: rows 3 and 9 with 9
        /// deleted give 4. Every remaining row needs a numeric ITID, since a DBNull cell fails
        /// Convert.ToInt32.
        /// </summary>
        public int GetNextID(DataTable currentDataTable)
        {
            int maxValue = 0;

            if (currentDataTable.Columns.Contains(this.FIELD_INVENTORYTHREADID))
            {
                foreach (DataRow dataRow in currentDataTable.Rows)
                {
                    if (dataRow.RowState != DataRowState.Deleted)
                    {
                        maxValue = Math.Max(maxValue, Convert.ToInt32(dataRow[FIELD_INVENTORYTHREADID].ToString()));
                    }
                }
            }

            int newValue = maxValue + 1;

            return newValue;
        }

        /// <summary>
        /// Scans non-deleted rows of the given inventory and returns their highest row number plus
        /// one, or 1 when the inventory has no rows yet. Unlike GetNextID, it does not check for
        /// its columns: the inventory ID column must hold a number on every live row, and the row
        /// number column must hold one on every live row of that inventory.
        /// </summary>
        public int GetNextRowNumber(DataTable currentDataTable, int inventoryID)
        {
            int maxValue = 0;

            // A new instance is created only to read the FIELD_INVENTORYTHREADINVENTORYID name,
            // which this object also holds.
            InventoryThreads threads = new InventoryThreads();
            int inventoryThreadInventoryID;

            foreach (DataRow dataRow in currentDataTable.Rows)
            {


                if (dataRow.RowState != DataRowState.Deleted)
                {
                    if (dataRow.RowState != DataRowState.Deleted)
                    {
                        inventoryThreadInventoryID = Convert.ToInt32(dataRow[threads.FIELD_INVENTORYTHREADINVENTORYID].ToString());

                        if (inventoryThreadInventoryID == inventoryID)
                        {
                            maxValue = Math.Max(maxValue, Convert.ToInt32(dataRow[FIELD_INVENTORYTHREADROWNUMBER].ToString()));
                        }
                    }
                }
            }

            int newValue = maxValue + 1;

            return newValue;
        }
    }
}
