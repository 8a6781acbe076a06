/*
 * Loads inventory-thread rows into a DataTable, edits them in memory and saves them back. Every
 * method works on the shared field currentDataTable. Load methods pass a select procedure name and
 * its parameters to easyThreadsSystemUserDAO_Handler, keep the result in that field and can add
 * brand, thread and color family display columns. Find methods filter the cached table with
 * DataTable.Select and load it only when it is null or has no columns and no rows. Add, Change and
 * Remove edit rows in place, with Remove setting a deleted flag instead of deleting rows, and Save
 * passes the table to UserInventoryThreads. Overloads that take a DataTable first replace
 * currentDataTable and then delegate, so any table a caller passes becomes the one that later
 * calls use.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	public class InventoryThreads
    {
		/// <summary>
		/// The table every Load, Find, Add, Change, Remove and Save call reads or replaces. It is
		/// public, so callers can also swap it directly.
		/// </summary>
		public DataTable currentDataTable;

		public readonly string TABLE_NAME = "INVENTORYTHREAD";
		public readonly string PLURAL_TABLE_NAME = "INVENTORYTHREADS";
        public readonly string INVENTORY_TABLE_NAME = "INVENTORY";
        public readonly string BRAND_TABLE_NAME = "BRAND";
        public readonly string THREAD_TABLE_NAME = "THREAD";

		/// <summary>
		/// Primary key column. Find, Remove and GetNextID match rows on it.
		/// </summary>
		public readonly string FIELD_INVENTORYTHREADID = "ITID";
		public readonly string FIELD_INVENTORYTHREADROWNUMBER = "INVENTORYTHREADROWNUMBER";
		public readonly string FIELD_INVENTORYTHREADINVENTORYID = "INVENTORYTHREADINVENTORYID";
		public readonly string FIELD_INVENTORYNAME = "INVENTORYNAME";
        public readonly string FIELD_INVENTORYTHREADBRANDID = "INVENTORYTHREADBRANDID";
        public readonly string FIELD_BRANDNAME = "BRANDDISPLAYNAME";
        public readonly string FIELD_INVENTORYTHREADTHREADID = "INVENTORYTHREADTHREADID";
        public readonly string FIELD_THREADSWATCH = "THREADSWATCH";
        public readonly string FIELD_THREADCOLOR = "THREADCOLOR";
        public readonly string FIELD_THREADNAME = "THREADNAME";
		public readonly string FIELD_THREADCOLORFAMILYID = "COLORFAMILYID";
        public readonly string FIELD_THREADCOLORFAMILYNAME = "COLORFAMILYDISPLAYNAME";
        public readonly string FIELD_INVENTORYTHREADAMOUNT = "INVENTORYTHREADAMOUNT";
		public readonly string FIELD_INVENTORYTHREADLOCATION = "INVENTORYTHREADLOCATION";
		public readonly string FIELD_INVENTORYTHREADNOTES = "INVENTORYTHREADNOTES";
		/// <summary>
		/// Soft-delete flag. Add sets it to false, and every Remove method sets it to true rather
		/// than deleting the row.
		/// </summary>
		public readonly string FIELD_INVENTORYTHREADISDELETED = "INVENTORYTHREADISDELETED";
		public readonly string FIELD_INVENTORYID = "INVENTORYID";
		public readonly string FIELD_BRANDID = "BRANDID";
		public readonly string FIELD_THREADID = "THREADID";

		public readonly string SP_SELECT = "INVENTORYTHREAD_SELECT";
		public readonly string SP_SELECT_ALL = "INVENTORYTHREAD_SELECT_ALL";
		public readonly string SP_SELECT_BYINVENTORY = "INVENTORYTHREAD_SELECT_BYINVENTORY";
		public readonly string SP_SELECT_BYTHREAD = "INVENTORYTHREAD_SELECT_BYTHREAD";
		public readonly string SP_SELECT_BYINVENTORIES = "INVENTORYTHREAD_SELECT_BYINVENTORYS";
		public readonly string SP_SELECT_NODUPS = "INVENTORYTHREAD_SELECT_NODUPS";
		public readonly string SP_SELECT_BYINVENTORIES_NODUPS = "INVENTORYTHREAD_SELECT_BYINVENTORIES_NODUPS";

		/// <summary>
		/// Position in the parameter arrays. Each parameterised load in this class sends one
		/// parameter, and each puts it in slot 0 through this constant.
		/// </summary>
		public readonly int INVENTORYTHREADID_INDEX = 0;
		public readonly int INVENTORYTHREADROWNUMBER_INDEX = 1;
		public readonly int INVENTORYTHREADINVENTORYID_INDEX = 2;
		public readonly int INVENTORYTHREADBRANDID_INDEX = 3;
		public readonly int INVENTORYTHREADTHREADID_INDEX = 4;
		public readonly int INVENTORYTHREADAMOUNT_INDEX = 5;
		public readonly int INVENTORYTHREADLOCATION_INDEX = 6;
		public readonly int INVENTORYTHREADNOTES_INDEX = 7;

		public readonly string INVENTORYTHREADID_PARAMETERNAME = "@InventoryThreadID";
		public readonly string INVENTORYTHREADROWNUMBER_PARAMETERNAME = "@InventoryThreadRowNumber";
		public readonly string INVENTORYTHREADINVENTORYID_PARAMETERNAME = "@InventoryThreadInventoryID";
		public readonly string INVENTORYTHREADBRANDID_PARAMETERNAME = "@InventoryThreadBrandID";
		public readonly string INVENTORYTHREADTHREADID_PARAMETERNAME = "@InventoryThreadThreadID";
		public readonly string INVENTORYTHREADAMOUNT_PARAMETERNAME = "@InventoryThreadAmount";
		public readonly string INVENTORYTHREADLOCATION_PARAMETERNAME = "@InventoryThreadLocation";
		public readonly string INVENTORYTHREADNOTES_PARAMETERNAME = "@InventoryThreadNotes";
		/// <summary>
		/// Used only by the filtered no-duplicates load. LoadByInventories sends its ID list under
		/// the single-inventory parameter name instead.
		/// </summary>
		public readonly string INVENTORYTHREADINVENTORYIDLIST_PARAMETERNAME = "@InventoryIDList";

        /// <summary>
        /// Cached seed for GetNextID. Zero means it has not been read from the table yet.
        /// </summary>
        private int nextID = 0;

		/*************
		 * CONSTRUCTOR
		 * ***********/
        public InventoryThreads()
		{
		}
		
		/*******************************
		 * LOAD METHODS (without filter)
		 * *****************************/
		public DataTable Load()
		{
			// A new handler is created for each call and released at the end, so no handler state
			// carries over between calls.
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
			DataTable returnValue = dao.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			if (returnValue != null)
			{
				// The table is renamed after loading so it always carries TABLE_NAME, whatever
				// name the handler returned.
				returnValue.TableName = TABLE_NAME;
				currentDataTable = returnValue;
                // AcceptChanges marks the loaded rows as unchanged, so only later Add, Change or
                // Remove edits appear as pending changes.
                currentDataTable.AcceptChanges();
			}

            // This runs even when the load returned null, and then it works on whatever table was
            // cached before.
            SetForeignKeys();
			dao = null;

			return returnValue;
		}

		/*******************************
		 * LOAD METHODS (based on filter)
		 * *****************************/
        public DataTable Load(int id)
        {
            // Foreign display columns are added by default.
            DataTable returnValue = Load(id, true);

            return returnValue;
        }

		public DataTable Load(int id, bool addForeignValues)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];

			// A single parameter carries the ITID to select.
			OleDbParameter param = new OleDbParameter(INVENTORYTHREADID_PARAMETERNAME, id);

			parameters[INVENTORYTHREADID_INDEX] = param;

			DataTable returnValue = dao.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

			if (returnValue != null)
			{
				returnValue.TableName = TABLE_NAME;
				currentDataTable = returnValue;
                currentDataTable.AcceptChanges();
			}

			// Pass false to skip the extra handler calls when only the raw columns are needed.
			if (addForeignValues)
			{
				SetForeignKeys();
			}

			dao = null;

			return returnValue;
		}

        /// <summary>
        /// Loads every row like Load(), but the caller chooses whether the foreign display columns
        /// are added.
        /// </summary>
        public DataTable Load(bool addForeignValues)
        {
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
            DataTable returnValue = dao.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (returnValue != null)
            {
                returnValue.TableName = TABLE_NAME;
                currentDataTable = returnValue;
                currentDataTable.AcceptChanges();
            }

            if (addForeignValues)
            {
                SetForeignKeys();
            }

            dao = null;

            return returnValue;
        }

		/// <summary>
		/// Always adds foreign values. The inventory ID goes in slot 0 under the inventory
		/// parameter name.
		/// </summary>
		public DataTable LoadByInventory(int inventoryid)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];

			OleDbParameter param = new OleDbParameter(INVENTORYTHREADINVENTORYID_PARAMETERNAME, inventoryid);

			parameters[INVENTORYTHREADID_INDEX] = param;

			DataTable returnValue = dao.GetUserDataTable(SP_SELECT_BYINVENTORY, parameters, TABLE_NAME);

			if (returnValue != null)
			{
				returnValue.TableName = TABLE_NAME;
				currentDataTable = returnValue;
                currentDataTable.AcceptChanges();
			}

			SetForeignKeys();
			dao = null;

			return returnValue;
		}

        public DataTable LoadByThread(int threadid)
        {
            DataTable returnValue = LoadByThread(threadid, true);

            return returnValue;
        }

		/// <summary>
		/// Same flow as Load(id, bool), but it uses the by-thread procedure and the thread
		/// parameter name.
		/// </summary>
		public DataTable LoadByThread(int threadid, bool addForeignThreads)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];

			OleDbParameter param = new OleDbParameter(INVENTORYTHREADTHREADID_PARAMETERNAME, threadid);

			parameters[INVENTORYTHREADID_INDEX] = param;

			DataTable returnValue = dao.GetUserDataTable(SP_SELECT_BYTHREAD, parameters, TABLE_NAME);

			if (returnValue != null)
			{
				returnValue.TableName = TABLE_NAME;
				currentDataTable = returnValue;
                currentDataTable.AcceptChanges();
			}
            
			if (addForeignThreads)
			{
				SetForeignKeys();
			}

			dao = null;

			return returnValue;
		}

		/// <summary>
		/// The IDs arrive as one string and are sent as a single parameter value, so any list
		/// format is left to the procedure to interpret.
		/// </summary>
		public DataTable LoadByInventories(string inventoryChartIDs, bool addForeignValues)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];

			OleDbParameter param = new OleDbParameter(INVENTORYTHREADINVENTORYID_PARAMETERNAME, inventoryChartIDs);

			parameters[INVENTORYTHREADID_INDEX] = param;

			DataTable returnValue = dao.GetUserDataTable(SP_SELECT_BYINVENTORIES, parameters, TABLE_NAME);

			if (returnValue != null)
			{
				returnValue.TableName = TABLE_NAME;
				currentDataTable = returnValue;
                currentDataTable.AcceptChanges();
			}

			if (addForeignValues)
			{
				SetForeignKeys();
			}

			dao = null;

			return returnValue;
		}

		/// <summary>
		/// Runs the same select-all procedure as Load() and adds foreign values. The whereClause
		/// argument is not passed to the handler.
		/// </summary>
		public DataTable LoadByWhereClause(string whereClause)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
			DataTable returnValue = dao.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			if (returnValue != null)
			{
				returnValue.TableName = TABLE_NAME;
				currentDataTable = returnValue;
                currentDataTable.AcceptChanges();
			}

            SetForeignKeys();
			dao = null;

			return returnValue;
		}

        public DataTable LoadWithoutDuplicates()
        {
            // An empty string picks the unfiltered procedure in the overload below.
            DataTable returnValue = LoadWithoutDuplicates(""); //default is not to filter by inventory

            return returnValue;
        }

		public DataTable LoadWithoutDuplicates(string inventoryChartIDs)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
			string sp_select = "";
			OleDbParameter[] parameters = new OleDbParameter[1];

			// Only the exact empty string takes the unfiltered path. A null list is not equal to
			// "" and so takes the filtered branch.
			if (inventoryChartIDs == "")
			{
				sp_select = SP_SELECT_NODUPS;
				// The unfiltered procedure is called with no parameter array.
				parameters = null;
			}
			else
			{
				sp_select = SP_SELECT_BYINVENTORIES_NODUPS;
				OleDbParameter param = new OleDbParameter(INVENTORYTHREADINVENTORYIDLIST_PARAMETERNAME, inventoryChartIDs);

				parameters[INVENTORYTHREADID_INDEX] = param;
			}
			// This load never calls SetForeignKeys, so the result has only the columns the
			// procedure returns.
			DataTable returnValue = dao.GetUserDataTable(sp_select, parameters, TABLE_NAME);

			if (returnValue != null)
			{
				returnValue.TableName = TABLE_NAME;
				currentDataTable = returnValue;
                currentDataTable.AcceptChanges();
			}

			dao = null;

			return returnValue;
		}

		/// <summary>
		/// Adds display columns to currentDataTable through the handler, in this order: brand name,
		/// then thread swatch, color, name and color family ID, then color family name.
		/// </summary>
		public void SetForeignKeys()
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
            dao.SetForeignKeys_Brand(currentDataTable, FIELD_INVENTORYTHREADBRANDID, FIELD_BRANDNAME);
            dao.SetForeignKeys_Thread(currentDataTable, FIELD_INVENTORYTHREADTHREADID, FIELD_THREADSWATCH, FIELD_THREADCOLOR, FIELD_THREADNAME, FIELD_THREADCOLORFAMILYID);
            // The color family call reads the column named by FIELD_THREADCOLORFAMILYID, which is
            // also passed to the thread call just before it, so these calls must stay in this
            // order.
            dao.SetForeignKeys_ColorFamily(currentDataTable, FIELD_THREADCOLORFAMILYID, FIELD_THREADCOLORFAMILYNAME);
			dao = null;
		}

        public bool Save()
        {
            bool returnValue = false;

            UserInventoryThreads newUserIT = new UserInventoryThreads();
            // Saving is handed to UserInventoryThreads with the whole cached table, and this
            // method returns its result.
            returnValue = newUserIT.Save(currentDataTable);

            newUserIT = null;

            return returnValue;

        }

        public bool Save(DataTable dataTable)
        {
            bool returnValue = false;

            // The passed table replaces the cache before saving, so later calls in this class work
            // on it too.
            currentDataTable = dataTable;

            returnValue = Save();

            return returnValue;
        }
		
		/*****************
		 * FIND METHODS
		 * ***************/
		public DataRow[] Find(DataTable dataTable, int id)
		{
			currentDataTable = dataTable;
			DataRow[] returnRows = Find(id);

			return returnRows;
		}

		public DataRow[] Find(int id)
		{
            DataRow[] returnRows = null;

			// A table counts as not loaded only when it has neither columns nor rows. A table with
			// columns but no rows is searched as it is and is not reloaded.
			if (currentDataTable ==null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = Load(id);
			}
			
			// When the key column is missing, the method returns null rather than an empty array.
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADID))
			{
				// Convert inside the Select expression compares the column as Int32 whatever its
				// stored type. For example, id 42 yields the filter "Convert(ITID, 'System.Int32')
				// = 42".
				returnRows = currentDataTable.Select("Convert(" + FIELD_INVENTORYTHREADID + ", 'System.Int32') = " + id);
			}
			return returnRows;
		}

        public DataRow[] Find(DataTable dataTable, int id, bool addForeignValues)
        {
            currentDataTable = dataTable;
            DataRow[] returnRows = Find(id, addForeignValues);

            return returnRows;
        }

        public DataRow[] Find(int id, bool addForeignValues)
        {
            DataRow[] returnRows = null;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // Unlike Find(id), the fallback load passes the caller's addForeignValues choice
                // through.
                currentDataTable = Load(id, addForeignValues);
            }

            if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADID))
            {
                returnRows = currentDataTable.Select("Convert(" + FIELD_INVENTORYTHREADID + ", 'System.Int32') = " + id);
            }
            return returnRows;
        }

		public DataRow[] FindByThread(DataTable dataTable, int threadid, bool addForeignValues)
		{
			currentDataTable = dataTable;
			DataRow[] returnRows = FindByThread(threadid, addForeignValues);

			return returnRows;
		}

		public DataRow[] FindByThread(int threadid, bool addForeignValues)
		{
            DataRow[] returnRows = null;

			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				// This fallback loads only rows for this thread. An existing cached table is
				// filtered as it is, which can include other threads.
				currentDataTable = LoadByThread(threadid, addForeignValues);
			}

			if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADTHREADID))
			{
				returnRows = currentDataTable.Select("Convert(" + FIELD_INVENTORYTHREADTHREADID + ", 'System.Int32') = " + threadid);
			}

			return returnRows;
		}

		public DataRow[] FindByInventory(DataTable dataTable, int inventoryid)
		{
			currentDataTable = dataTable;
			DataRow[] returnRows = FindByInventory(inventoryid);

			return returnRows;
		}

		public DataRow[] FindByInventory(int inventoryid)
		{
			DataRow[] returnRows = null;

			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				// The fallback loads this inventory's rows, with foreign values added.
				currentDataTable = LoadByInventory(inventoryid);
			}

			if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADINVENTORYID))
			{
				returnRows = currentDataTable.Select("Convert(" + FIELD_INVENTORYTHREADINVENTORYID + ", 'System.Int32') = " + inventoryid);
			}

			return returnRows;
		}

		public DataRow[] FindByInventory(DataTable dataTable, int inventoryid, int threadid)
		{
			currentDataTable = dataTable;
			DataRow[] returnRows = FindByInventory(inventoryid, threadid);

			return returnRows;
		}

		public DataRow[] FindByInventory(int inventoryid, int threadid)
		{

			DataRow[] returnRows = null;

			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = LoadByInventory(inventoryid);
			}

			// The filter uses both the inventory and the thread column, and a row is returned only
			// when both IDs match.
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADINVENTORYID) || currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADTHREADID))
			{
				returnRows = currentDataTable.Select("Convert(" + FIELD_INVENTORYTHREADINVENTORYID + ", 'System.Int32') = " + inventoryid + " AND Convert(" + FIELD_INVENTORYTHREADTHREADID + ", 'System.Int32') = " + threadid);
			}

			return returnRows;
		}

		/*****************
		 * ADD METHODS
		 * ***************/		
		public bool Add(DataTable dataTable, int inventoryid, int brandid, int threadid)
		{
			bool returnValue = false;

			currentDataTable = dataTable;

			returnValue = Add(inventoryid, brandid, threadid);

			return returnValue;
		}

		public bool Add(int inventoryid, int brandid, int threadid)
		{
			bool returnValue = false;

			// Defaults for the short overloads: an amount of one, and an empty location and empty
			// notes.
			string amount = "1";
			string location = "";
			string notes = "";

			returnValue = Add(inventoryid, brandid, threadid, amount, location, notes, true);

			return returnValue;
		}

		public bool Add(int inventoryid, int brandid, int threadid, bool addForeignValues)
		{
			bool returnValue = false;

			string amount = "1";
			string location = "";
			string notes = "";

			returnValue = Add(inventoryid, brandid, threadid, amount, location, notes, addForeignValues);

			return returnValue;
		}

		public bool Add(DataTable dataTable, int inventoryid, int brandid, int threadid, string amount, string location, string notes)
		{
			bool returnValue = false;

			currentDataTable = dataTable;

			returnValue = Add(inventoryid, brandid, threadid, amount, location, notes, true);

			return returnValue;
		}

		public bool Add(int inventoryid, int brandid, int threadid, string amount, string location, string notes)
		{
			bool returnValue = Add(inventoryid, brandid, threadid, amount, location, notes, true);

			return returnValue;
		}

		public bool Add(int inventoryid, int brandid, int threadid, string amount, string location, string notes, bool addForeignValues)
		{
			bool returnValue = false;

			// With nothing cached, every row is loaded first, so the new row gets the full column
			// set and the ID and row-number scans see the existing rows.
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				Load();
			}

			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			DataRow dr = currentDataTable.NewRow();

			// Each field is written only if its column exists, so tables loaded with fewer columns
			// still accept the new row.
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADID))
			{
				// GetNextID must run against the populated table, which is why the load above
				// comes first.
				dr[FIELD_INVENTORYTHREADID] = GetNextID();
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADROWNUMBER))
			{
				// The row number counts only within this inventory. For example, existing numbers
				// 1 and 3 for inventory 5 give a new row number of 4.
				dr[FIELD_INVENTORYTHREADROWNUMBER] = GetNextRowNumber(currentDataTable, inventoryid);
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADINVENTORYID))
			{
				dr[FIELD_INVENTORYTHREADINVENTORYID] = inventoryid;
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADBRANDID))
			{
				dr[FIELD_INVENTORYTHREADBRANDID] = brandid;
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADTHREADID))
			{
				dr[FIELD_INVENTORYTHREADTHREADID] = threadid;
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADAMOUNT))
			{
				// A null or empty amount is stored as "0". This differs from the "1" that the
				// short overloads pass in.
				if (amount == null || amount == "")
				{
					amount = "0";
				}
				dr[FIELD_INVENTORYTHREADAMOUNT] = amount;
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADLOCATION))
			{
				dr[FIELD_INVENTORYTHREADLOCATION] = location;
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADNOTES))
			{
				dr[FIELD_INVENTORYTHREADNOTES] = notes;
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYTHREADISDELETED))
			{
				dr[FIELD_INVENTORYTHREADISDELETED] = false;
			}

            try
            {
                // Rows.Add puts the row in the Added state. Any exception, such as a constraint
                // violation, is caught and reported only as false.
                currentDataTable.Rows.Add(dr);
                returnValue = true;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                string stacktrace = ex.StackTrace;

                returnValue = false;
            }
			dao = null;

			return returnValue;
		}

		/*****************
		 * CHANGE METHODS
		 * ***************/
		public bool Change(DataTable dataTable, int id, int rownumber, int inventoryid, int brandid, int threadid, string amount, string location, string notes)
		{
			bool returnValue = false;

			currentDataTable = dataTable;

			returnValue = Change(id, rownumber, inventoryid, brandid, threadid, amount, location, notes);

			return returnValue;
		}

		public bool Change(int id, int rownumber, int inventoryid, int brandid, int threadid, string amount, string location, string notes)
		{
			bool returnValue = false;

			// The row is located by inventory and thread. The id and rownumber arguments are not
			// used to find it.
			DataRow[] dRows = FindByInventory(inventoryid, threadid);
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			if (dRows.Length == 0)
			{
				// When no row exists, Change becomes an insert. Add with a table argument
				// reassigns currentDataTable to itself and adds foreign values.
				returnValue = Add(currentDataTable, inventoryid, brandid, threadid, amount, location, notes);
				// The newly added row is the last one in the table, so its generated ID is then
				// overwritten with the caller's id.
				DataRow dr = currentDataTable.Rows[currentDataTable.Rows.Count - 1];

				if (returnValue)
				{
					returnValue = dao.SetField(currentDataTable, dr, FIELD_INVENTORYTHREADID, id);
				}
			}
			else
			{
				foreach (DataRow dr in dRows)
				{
					// Fields are updated only on rows of the requested inventory. Within a row the
					// chain stops at the first SetField that returns false.
					if (Convert.ToInt32(dr[FIELD_INVENTORYTHREADINVENTORYID].ToString()) == inventoryid)
					{
						returnValue = dao.SetField(currentDataTable, dr, FIELD_INVENTORYTHREADROWNUMBER, rownumber);
						if (returnValue) { returnValue = dao.SetField(currentDataTable, dr, FIELD_INVENTORYTHREADBRANDID, brandid); }
						if (returnValue) { returnValue = dao.SetField(currentDataTable, dr, FIELD_INVENTORYTHREADTHREADID, threadid); }
						if (returnValue) { returnValue = dao.SetField(currentDataTable, dr, FIELD_INVENTORYTHREADAMOUNT, amount); }
						if (returnValue) { returnValue = dao.SetField(currentDataTable, dr, FIELD_INVENTORYTHREADLOCATION, location); }
						// With several matching rows, the return value is the result of the last
						// row processed. If no row matched the inventory, it stays false.
						if (returnValue) { returnValue = dao.SetField(currentDataTable, dr, FIELD_INVENTORYTHREADNOTES, notes); }
					}
				}
			}
			dao = null;

			return returnValue;
		}

		/*****************
		 * REMOVE METHODS
		 * ***************/
		public bool Remove(DataTable dataTable, int id)
		{
			bool returnValue = false;

			currentDataTable = dataTable;

			returnValue = Remove(id);

			return returnValue;
		}

		public bool Remove(int id)
		{
			bool returnValue = false;

			// Find may load the single row by ID when nothing is cached. If no row has this ID,
			// the loop does not run and the method returns false.
			DataRow[] dRows = Find(id);

			foreach (DataRow dr in dRows)
			{
				easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
				// The row is not deleted but flagged, so it stays in the table. The method returns
				// the flag result of the last row found.
				returnValue = dao.SetField(currentDataTable, dr, FIELD_INVENTORYTHREADISDELETED, true);
				dao = null;
			}

			return returnValue;
		}

		public bool Remove(DataTable dataTable, int id, int inventoryid)
		{
			bool returnValue = false;

			currentDataTable = dataTable;

			returnValue = Remove(id, inventoryid);

			return returnValue;
		}

		public bool Remove(int id, int inventoryid)
		{
			bool returnValue = false;

			DataRow[] dRows = Find(id);

			foreach (DataRow dr in dRows)
			{
				// Only rows that also belong to this inventory are flagged. If the ID exists only
				// under other inventories, the method returns false.
				if (Convert.ToInt32(dr[FIELD_INVENTORYTHREADINVENTORYID].ToString()) == inventoryid)
				{
					easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
					returnValue = dao.SetField(currentDataTable, dr, FIELD_INVENTORYTHREADISDELETED, true);
					dao = null;
				}
			}

			return returnValue;
		}

		public bool RemoveByInventory(DataTable dataTable, int inventoryid)
		{
			bool returnValue = false;

			currentDataTable = dataTable;
			returnValue = RemoveByInventory(inventoryid);

			return returnValue;
		}

		public bool RemoveByInventory(int inventoryid)
		{
			bool returnValue = false;

			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			DataRow[] dRows = FindByInventory(inventoryid);

			// If no rows match, there is nothing to remove, so this counts as success. This
			// differs from Remove(id), which returns false when nothing matches.
			if (dRows.Length == 0)
			{
				returnValue = true;
			}
			else
			{
				foreach (DataRow dr in dRows)
				{
					if (Convert.ToInt32(dr[FIELD_INVENTORYTHREADINVENTORYID].ToString()) == inventoryid)
					{
						returnValue = dao.SetField(currentDataTable, dr, FIELD_INVENTORYTHREADISDELETED, true);
					}
				}
			}
			dao = null;

			return returnValue;
		}

		public bool RemoveByThread(DataTable dataTable, int threadid)
		{
			bool returnValue = false;

			currentDataTable = dataTable;

			returnValue = RemoveByThread(threadid);

			return returnValue;
		}

		public bool RemoveByThread(int threadid)
		{
			bool returnValue = false;

			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

            // Passing false means that a fallback load skips the foreign display columns.
            DataRow[] dRows = FindByThread(threadid, false);

            if (dRows.Length == 0)
            {
                returnValue = true;
            }
            else
            {
                foreach (DataRow dr in dRows)
                {
                    returnValue = dao.SetField(currentDataTable, dr, FIELD_INVENTORYTHREADISDELETED, true);
                }
            }
			dao = null;

			return returnValue;
		}

		public bool RemoveByThread(DataTable dataTable, int threadid, int inventoryid)
		{
			bool returnValue = false;

			currentDataTable = dataTable;

			returnValue = RemoveByThread(threadid, inventoryid);

			return returnValue;
		}

		public bool RemoveByThread(int threadid, int inventoryid)
		{
			bool returnValue = false;

			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			DataRow[] dRows = FindByThread(threadid, false);

			if (dRows.Length == 0)
			{
				returnValue = true;
			}
			else
			{
				foreach (DataRow dr in dRows)
				{
					// Unlike the other inventory checks, this converts the cell value directly
					// rather than its string form.
					if (Convert.ToInt32(dr[FIELD_INVENTORYTHREADINVENTORYID]) == inventoryid)
					{
						returnValue = dao.SetField(currentDataTable, dr, FIELD_INVENTORYTHREADISDELETED, true);
					}
				}
			}
			dao = null;

			return returnValue;
		}
		
		/***********
		 * GET LATEST ID
		 * *************/
        public int GetNextID()
        {
            // The seed is read from the table once per instance. After that it is not recomputed,
            // even if currentDataTable is replaced.
            if (nextID == 0) //hasn't been set yet
            {
                easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
                nextID = dao.GetCurrentHighestID(currentDataTable, FIELD_INVENTORYTHREADID);
                dao = null;
            }

            UserInventoryThreads userIT = new UserInventoryThreads();
            // The seed passes through UserInventoryThreads.GetNextID, and the result is stored
            // back into nextID, so each call continues from the last ID it issued.
            nextID = userIT.GetNextID(nextID);
            userIT = null;

            return nextID;
        }
		
		/*******************************
		 * GET ROW NUMBER METHODS
		 * *****************************/
		public int GetNextRowNumber(DataTable currentDataTable, int inventoryID)
		{
			int returnValue = 0;

			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			foreach (DataRow dr in currentDataTable.Rows)
			{
				// Deleted rows are skipped, because reading their columns would throw.
				if (dr.RowState != DataRowState.Deleted)
				{
					if (dr.RowState != DataRowState.Deleted)
					{
						int id = 0;
						// A non-numeric inventory ID counts as 0, so such rows are counted only
						// when inventoryID is 0. A non-numeric row number also counts as 0.
						if (dao.isNumber(dr[FIELD_INVENTORYTHREADINVENTORYID].ToString()))
						{
							id = Convert.ToInt32(dr[FIELD_INVENTORYTHREADINVENTORYID].ToString());
						}

						if (id == inventoryID)
						{
							int currentID = 0;
							if (dao.isNumber(dr[FIELD_INVENTORYTHREADROWNUMBER].ToString()))
							{
								currentID = Convert.ToInt32(dr[FIELD_INVENTORYTHREADROWNUMBER].ToString());
							}
							returnValue = Math.Max(returnValue, currentID);
						}
					}
				}
			}

			// The highest row number in use plus one. An inventory with no rows, or only
			// non-numeric numbers, starts at 1.
			int returnValue2 = returnValue + 1;

			dao = null;
			return returnValue2;
		}
	}
}
