/*
 * Manages inventory sewing-pattern rows held in a cached DataTable: it loads them through stored
 * procedures, adds, changes and soft-deletes rows in memory, and hands the table on for saving.
 * The field currentDataTable is the shared state. Every overload taking a DataTable replaces it
 * before delegating, the load methods replace it when a table comes back, and Find,
 * FindByMyInventoryList and Add load it on demand when it is null or has neither columns nor rows.
 * Reads go through easySewingPatternsSystemUserDAO_Handler with a one-element OleDbParameter
 * array. List loading, saving and final ID selection go through UserMyInventorySewingPatterns.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Data.SqlTypes;

using System.Resources;
using System.Collections;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
	/// <summary>
	/// Summary description for MyInventorySewingPatterns.
	/// </summary>
	public class MyInventorySewingPatterns
	{
		/// <summary>
		/// Cached data
		/// </summary>
		public	System.Data.DataTable currentDataTable;
	
		/// <summary>
		/// My table
		/// </summary>
		public readonly string TABLE_NAME = "MYINVENTORYSEWINGPATTERN";
		/// <summary>
		/// TABLE_NAME and MYINVENTORYSEWINGPATTERN_TABLE_NAME hold the same string; Load(id),
		/// LoadTop and the list loads stamp TABLE_NAME onto the returned table, while Load() keeps
		/// whatever name the handler gives it.
		/// </summary>
		public readonly string PLURAL_TABLE_NAME = "MYINVENTORYSEWINGPATTERNS";

		public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
		public readonly string MODULEITEMCATEGORYITEM_TABLE_NAME = "MODULEITEMCATEGORYITEM";

		public readonly string MYINVENTORYSEWINGPATTERN_TABLE_NAME = "MYINVENTORYSEWINGPATTERN";
		public readonly string MYINVENTORYLIST_TABLE_NAME = "MYINVENTORYLIST";


		/// <summary>
		/// Field names
		/// </summary>		
		public readonly string FIELD_MYINVENTORYSEWINGPATTERNID = "MYINVENTORYSEWINGPATTERNID";
		/// <summary>
		/// These strings serve as DataTable column names when rows are read and written and inside
		/// Select filter expressions, so they must match the columns the stored procedures return.
		/// </summary>
		public readonly string FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID = "MYINVENTORYSEWINGPATTERNSEWINGPATTERNID";
		public readonly string FIELD_MYINVENTORYSEWINGPATTERNAMOUNT = "MYINVENTORYSEWINGPATTERNAMOUNT";
		public readonly string FIELD_MYINVENTORYSEWINGPATTERNSIZEID = "MYINVENTORYSEWINGPATTERNSIZEID";
        public readonly string FIELD_MYINVENTORYSEWINGPATTERNCATEGORYITEMID = "MYINVENTORYSEWINGPATTERNCATEGORYITEMID";
		public readonly string FIELD_MYINVENTORYSEWINGPATTERNKEYWORDID = "MYINVENTORYSEWINGPATTERNKEYWORDID";
		public readonly string FIELD_MYINVENTORYSEWINGPATTERNDESCRIPTION = "MYINVENTORYSEWINGPATTERNDESCRIPTION";
		public readonly string FIELD_MYINVENTORYSEWINGPATTERNRATINGID = "MYINVENTORYSEWINGPATTERNRATINGID";
		public readonly string FIELD_MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID = "MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID";
		public readonly string FIELD_MYINVENTORYSEWINGPATTERNLASTUPDATED = "MYINVENTORYSEWINGPATTERNLASTUPDATED";
		public readonly string FIELD_MYINVENTORYSEWINGPATTERNISDELETED = "MYINVENTORYSEWINGPATTERNISDELETED";
		
		/// <summary>
		/// Foreign key field names
		/// </summary>		
		public readonly string FIELD_SEWINGPATTERNID = "SEWINGPATTERNID";

		/// <summary>
		/// Display column names that SetForeignKeys passes to the handler as target columns, each
		/// paired with the sewing-pattern, size or rating ID column to look up.
		/// </summary>
		public readonly string FIELD_SEWINGPATTERNNUMBER = "SEWINGPATTERNNUMBER";
		public readonly string FIELD_SEWINGPATTERNNAME = "SEWINGPATTERNNAME";

		public readonly string FIELD_MODULEITEMIMAGEIMAGEFILENAME		= "MODULEITEMIMAGEIMAGEFILENAME";
		public readonly string FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE		= "MODULEITEMIMAGEEMBEDDEDIMAGE";

		public readonly string FIELD_SEWINGPATTERNCOLORFAMILYID = "SEWINGPATTERNCOLORFAMILYID";
		public readonly string FIELD_SEWINGPATTERNCOLORFAMILYNAME = "SEWINGPATTERNCOLORFAMILYNAME";
		public readonly string FIELD_COLORFAMILYNAME = "COLORFAMILYNAME";
	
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
		public readonly string FIELD_RATINGNAME = "RATINGNAME";
	
		public readonly string FIELD_MYINVENTORYLISTID = "MYINVENTORYLISTID";
		public readonly string FIELD_MYINVENTORYLISTNAME = "MYINVENTORYLISTNAME";

		/// <summary>
		/// Stored-procedure names handed to the handler; the four select names are the ones the
		/// load methods here call.
		/// </summary>
		public readonly string SP_SELECT				= "MYINVENTORYSEWINGPATTERN_SELECT";
		public readonly string SP_SELECT_ALL			= "MYINVENTORYSEWINGPATTERN_SELECT_ALL";
		public readonly string SP_SELECT_TOP			= "MYINVENTORYSEWINGPATTERN_SELECT_TOP";
		public readonly string SP_SELECT_BYMYINVENTORYLISTS	= "MYINVENTORYSEWINGPATTERN_SELECT_BYMYINVENTORYLISTS";
		
		public readonly string SP_INSERT	            = "MYINVENTORYSEWINGPATTERN_INSERT";
		public readonly string SP_UPDATE	            = "MYINVENTORYSEWINGPATTERN_UPDATE";
		public readonly string SP_DELETE	            = "MYINVENTORYSEWINGPATTERN_DELETE";
		public readonly string SP_DELETE_BYMYINVENTORYLIST = "MYINVENTORYSEWINGPATTERN_DELETE_BYMYINVENTORYLIST";

		/// <summary>
		/// MYINVENTORYSEWINGPATTERNID_INDEX is used as the slot for every one-element parameter
		/// array, including the row-count and list-IDs parameters; the arrays have length 1, so any
		/// value other than 0 would throw IndexOutOfRangeException.
		/// </summary>
		public readonly int MYINVENTORYSEWINGPATTERNID_INDEX = 0;
		public readonly int MYINVENTORYSEWINGPATTERNSEWINGPATTERNID_INDEX = 1;
		public readonly int MYINVENTORYSEWINGPATTERNAMOUNT_INDEX = 2;
		public readonly int MYINVENTORYSEWINGPATTERNSIZEID_INDEX = 3;
		public readonly int MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID_INDEX		= 4;
		public readonly int MYINVENTORYSEWINGPATTERNDESCRIPTIONVALUE_INDEX		= 5;
		public readonly int MYINVENTORYSEWINGPATTERNLASTUPDATED_INDEX			= 6;
		public readonly int MYINVENTORYSEWINGPATTERNISDELETED_INDEX				= 7;

		public readonly int MYINVENTORYSEWINGPATTERNCHANGECODE_INDEX			= 8;
		
		/// <summary>
		/// Parameter names
		/// </summary>		
		public readonly string MYINVENTORYSEWINGPATTERNID_PARAMETERNAME = "@MyInventorySewingPatternID";
		/// <summary>
		/// OleDb parameter names; of these, the load methods here pass only the ID, the row count
		/// and the list IDs.
		/// </summary>
		public readonly string MYINVENTORYSEWINGPATTERNSEWINGPATTERNID_PARAMETERNAME = "@MyInventorySewingPatternSewingPatternID";
		public readonly string MYINVENTORYSEWINGPATTERNAMOUNT_PARAMETERNAME = "@MyInventorySewingPatternAmount";
		public readonly string MYINVENTORYSEWINGPATTERNSIZEID_PARAMETERNAME = "@MyInventorySewingPatternSewingSizeID";
		public readonly string MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID_PARAMETERNAME = "@MyInventorySewingPatternMyInventoryListID";
		public readonly string MYINVENTORYSEWINGPATTERNDESCRIPTION_PARAMETERNAME = "@MyInventorySewingPatternDescription";
		public readonly string MYINVENTORYSEWINGPATTERNLASTUPDATED_PARAMETERNAME = "@MyInventorySewingPatternLastUpdated";
		public readonly string MYINVENTORYSEWINGPATTERNISDELETED_PARAMETERNAME = "@MyInventorySewingPatternIsDeleted";
		
		public readonly string MYINVENTORYSEWINGPATTERNCHANGECODE_PARAMETERNAME = "@MyInventorySewingPatternChangeCode";
		
		public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
		public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
		public readonly string MYINVENTORYSEWINGPATTERNMYINVENTORYLISTIDS_PARAMETERNAME = "@MyInventorySewingPatternMyInventoryListIDS";
		
		/// <summary>
		/// Primary key
		/// </summary>		
		private int nextID = 0;
		
		/// <summary>
		/// current moduleid
		/// </summary>		
		public int currentModuleID = 0;
	
		/// <summary>
		/// Leaves currentDataTable null, so the first Find, FindByMyInventoryList or Add call loads
		/// data on its own.
		/// </summary>
		public MyInventorySewingPatterns()
		{
		}

		/// <summary>
		/// Adopts the caller's table as the cache by reference, so rows added or changed through
		/// this instance appear in the caller's table.
		/// </summary>
		public MyInventorySewingPatterns(System.Data.DataTable datatable)
		{
			currentDataTable	= datatable;
		}
		
		/// <summary>
		/// Reads every row through SP_SELECT_ALL. The local variable shadows the field, so the
		/// cache is replaced only when the handler returns a table; on null the earlier cache stays
		/// and null is returned. AcceptChanges sets every loaded row to Unchanged, so only later
		/// edits show as Added or Modified.
		/// </summary>
		public System.Data.DataTable Load()
		{
            easySewingPatternsSystemUserDAO_Handler dataAccess = new easySewingPatternsSystemUserDAO_Handler();

            System.Data.DataTable currentDataTable = dataAccess.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);		
		
            if (currentDataTable != null)
			{
				this.currentDataTable = currentDataTable;
				this.currentDataTable.AcceptChanges();
			}

            dataAccess = null;
			return currentDataTable;
		}
		
		/// <summary>
		/// Reads the single entry with this ID through SP_SELECT; caching follows the same rule as
		/// Load(), and the table name is forced to TABLE_NAME.
		/// </summary>
		public System.Data.DataTable Load(int id)
		{
            easySewingPatternsSystemUserDAO_Handler dataAccess = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter myinventorysewingpatternIDParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNID_PARAMETERNAME, id);
            parameters[MYINVENTORYSEWINGPATTERNID_INDEX] = myinventorysewingpatternIDParameter;

            System.Data.DataTable currentDataTable = dataAccess.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
		
            if (currentDataTable != null)
			{
				currentDataTable.TableName = TABLE_NAME;
				this.currentDataTable = currentDataTable;
				this.currentDataTable.AcceptChanges();
			}
            
            dataAccess = null;
			return currentDataTable;
		}

        /// <summary>
        /// Asks SP_SELECT_TOP for numberOfRows rows; which rows come back is decided by the
        /// procedure. The count goes in slot 0 through the ID index constant.
        /// </summary>
        public System.Data.DataTable LoadTop(int numberOfRows)
        {
            easySewingPatternsSystemUserDAO_Handler dataAccess = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter myinventorylistIDParameter = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            parameters[MYINVENTORYSEWINGPATTERNID_INDEX] = myinventorylistIDParameter;

            System.Data.DataTable currentDataTable = dataAccess.GetUserDataTable(SP_SELECT_TOP, parameters, TABLE_NAME);

            if (currentDataTable != null)
            {
                currentDataTable.TableName = TABLE_NAME;
                this.currentDataTable = currentDataTable;
                this.currentDataTable.AcceptChanges();
            }

            dataAccess = null;
            return currentDataTable;
        }

		/// <summary>
		/// Loads one list's entries through UserMyInventorySewingPatterns rather than the handler.
		/// SetForeignKeys runs against the cached field with the currentModuleID already set, so if
		/// the load returns null it works on the previously cached table.
		/// </summary>
		public System.Data.DataTable LoadByMyInventoryList(int inventoryListID, bool addForeignValues)
		{
            UserMyInventorySewingPatterns userMyInventorySewingPatterns = new UserMyInventorySewingPatterns();
			
            System.Data.DataTable currentDataTable = userMyInventorySewingPatterns.LoadByMyInventoryList(inventoryListID);
		
			if (currentDataTable != null)
			{
				currentDataTable.TableName = TABLE_NAME;
				this.currentDataTable = currentDataTable;
				this.currentDataTable.AcceptChanges();
			}
            
            if (addForeignValues)
            {
                this.SetForeignKeys();
            }
            userMyInventorySewingPatterns = null;
			return currentDataTable;
		}
		
		/// <summary>
		/// Loads entries for several lists at once. inventoryListIDs is passed unchanged as one
		/// string, so its format is whatever SP_SELECT_BYMYINVENTORYLISTS expects.
		/// SetForeignKeys(currentModuleID) writes back the same module ID, so it acts like the
		/// parameterless overload.
		/// </summary>
		public System.Data.DataTable LoadByMyInventoryLists(string inventoryListIDs, bool addForeignValues)
		{
            easySewingPatternsSystemUserDAO_Handler dataAccess = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter inventoryListIDsParameter = new OleDbParameter(MYINVENTORYSEWINGPATTERNMYINVENTORYLISTIDS_PARAMETERNAME, inventoryListIDs);
            parameters[MYINVENTORYSEWINGPATTERNID_INDEX] = inventoryListIDsParameter;

            System.Data.DataTable currentDataTable = dataAccess.GetUserDataTable(SP_SELECT_BYMYINVENTORYLISTS, parameters, TABLE_NAME);
		
            if (currentDataTable != null)
			{
				currentDataTable.TableName = TABLE_NAME;
				this.currentDataTable = currentDataTable;
				this.currentDataTable.AcceptChanges();
			}
            
            if (addForeignValues)
            {
                this.SetForeignKeys(currentModuleID);
            }

            dataAccess = null;
			return currentDataTable;
		}


        /// <summary>
        /// The module ID is stored before delegating because the parameterless overload copies
        /// currentModuleID to the handler; it also stays set for later calls.
        /// </summary>
        public void SetForeignKeys(int moduleid)
        {
            currentModuleID = moduleid;

            SetForeignKeys();
        }

		/// <summary>
		/// Passes the cached table to the handler once per display column, each time with the ID
		/// column to look up and the column to fill. The size ID feeds the size name. The
		/// sewing-pattern ID feeds the number, name, image file name and embedded image. The rating
		/// ID feeds the rating name. The handler receives currentModuleID before any lookup, so it
		/// must be set beforehand.
		/// </summary>
		public void SetForeignKeys()
		{
            easySewingPatternsSystemUserDAO_Handler dataAccess = new easySewingPatternsSystemUserDAO_Handler();

            dataAccess.currentModuleID = currentModuleID;

            // The size lookup goes through the handler's category-item helper, not a size-specific
            // one.
            dataAccess.SetForeignKeys_CategoryItem(currentDataTable,
				FIELD_MYINVENTORYSEWINGPATTERNSIZEID,
				FIELD_SEWINGPATTERNSIZENAME);

            dataAccess.SetForeignKeys_SewingPattern(currentDataTable,
				FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID,
				FIELD_SEWINGPATTERNNUMBER);

            dataAccess.SetForeignKeys_SewingPattern(currentDataTable,
				FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID,
				FIELD_SEWINGPATTERNNAME);

            dataAccess.SetForeignKeys_ModuleItemImage(currentDataTable,
				FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID,
				FIELD_MODULEITEMIMAGEIMAGEFILENAME);

            dataAccess.SetForeignKeys_ModuleItemImage(currentDataTable,
				FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID,
				FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE);

			dataAccess.SetForeignKeys_Rating(currentDataTable,
				FIELD_MYINVENTORYSEWINGPATTERNRATINGID,
				FIELD_RATINGNAME);

            dataAccess = null;

		}

		/// <summary>
		/// Hands the whole cached table to UserMyInventorySewingPatterns.Save and returns its
		/// result; Add, Change and Remove only alter rows in memory until this call.
		/// </summary>
		public bool Save()
		{
			bool success = false;	

			// Call user Save function
            UserMyInventorySewingPatterns myInventorySewingPatterns = new UserMyInventorySewingPatterns();
            success = myInventorySewingPatterns.Save(currentDataTable);
			
            myInventorySewingPatterns = null;
			return success;
		}

		
		/// <summary>
		/// Replaces the cache with the given table before saving, so later calls on this instance
		/// keep working on that table.
		/// </summary>
		public bool Save(System.Data.DataTable dataTable)
		{
			bool success = false;

			currentDataTable = dataTable;

			success	= Save();
			
			return success;
		}
		
		/// <summary>
		/// Makes the given table the cache and then searches it; passing null makes Find load just
		/// this ID.
		/// </summary>
		public DataRow Find(System.Data.DataTable dataTable, int id)
		{
			currentDataTable = dataTable;

			DataRow foundRow = Find(id);

			return foundRow;
		}
	
		/// <summary>
		/// Loads by ID only when the cache is null or has neither columns nor rows; a table with
		/// columns but no rows is searched as is and yields null. Convert(..., 'System.Int32')
		/// makes the comparison numeric even for a text-typed column: for id 7 the filter is
		/// Convert(MYINVENTORYSEWINGPATTERNID, 'System.Int32') = 7, and only the first match is
		/// returned.
		/// </summary>
		public DataRow Find(int id)
		{
			DataRow foundRow = null;
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = this.Load(id);
			}

			// Without the ID column there is nothing to match, and null is returned.
			if (currentDataTable.Columns.Contains(FIELD_MYINVENTORYSEWINGPATTERNID))
			{
				DataRow[] foundRows = currentDataTable.Select("Convert(" + FIELD_MYINVENTORYSEWINGPATTERNID + ", 'System.Int32') = " + id);
	
				if (foundRows != null)
				{
					if (foundRows.Length > 0)
					{
						foundRow = foundRows[0];
					}
				}
			}

			return foundRow;
		}
		
		public DataRow[] FindByMyInventoryList(System.Data.DataTable dataTable, int inventorylistid)
		{
			currentDataTable = dataTable;

			DataRow[] foundRow = FindByMyInventoryList(inventorylistid);

			return foundRow;
		}
	
		/// <summary>
		/// Uses the same lazy-load rule as Find, but loads the whole list with foreign values
		/// added. Returns null only when the list-ID column is missing, otherwise an array that is
		/// empty when nothing matches. Rows flagged as deleted are not filtered out.
		/// </summary>
		public DataRow[] FindByMyInventoryList(int inventorylistid)
		{
			DataRow[] foundRow = null;
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
                bool addForeignValues = true;

                currentDataTable = this.LoadByMyInventoryList(inventorylistid, addForeignValues);
			}

			if (currentDataTable.Columns.Contains(FIELD_MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID))
			{
				foundRow = currentDataTable.Select("Convert(" + FIELD_MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID + ", 'System.Int32') = " + inventorylistid);
			}

			return foundRow;
		}

        public DataRow[] FindByMyInventoryList(System.Data.DataTable dataTable, int inventorylistid, int sewingPatternID)
        {
            currentDataTable = dataTable;

            DataRow[] foundRow = FindByMyInventoryList(inventorylistid, sewingPatternID);

            return foundRow;
        }

        /// <summary>
        /// Narrows the list's rows to those with this sewing-pattern ID. An array sized to the
        /// whole list is filled from the front, then copied into one of exactly the match count.
        /// For 3 rows where rows 1 and 3 match, foundRow is [r1, r3, null] and finalRow [r1, r3].
        /// Returns null when the list lookup gives null or no rows, and an empty array when none
        /// match.
        /// </summary>
        public DataRow[] FindByMyInventoryList(int inventorylistid, int sewingPatternID)
        {
            DataRow[] foundRow = null;
            DataRow[] inventoryListSewingPatterns = this.FindByMyInventoryList(inventorylistid);

            if (inventoryListSewingPatterns != null && inventoryListSewingPatterns.Length > 0)
            {
                foundRow = new DataRow[inventoryListSewingPatterns.Length];
                int index = 0;
                foreach (DataRow inventoryListSewingPattern in inventoryListSewingPatterns)
                {
                    // The value goes through ToString and Convert.ToInt32, so every row in the
                    // list must hold an integer-formatted sewing-pattern ID; DBNull becomes an
                    // empty string and throws FormatException.
                    int inventorySewingPatternID = System.Convert.ToInt32(inventoryListSewingPattern[this.FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID].ToString());
                    if (inventorySewingPatternID == sewingPatternID)
                    {
                        foundRow[index] = inventoryListSewingPattern;
                        index++;
                    }
                }

                // Only the first index slots are filled, so skipping nulls copies exactly the
                // matches in their original order.
                DataRow[] finalRow = new DataRow[index];
                if (foundRow.Length > 0)
                {
                    int index2 = 0;
                    foreach (DataRow inventoryListSewingPattern in foundRow)
					{
                        if (inventoryListSewingPattern != null)
                        {
                            finalRow[index2] = inventoryListSewingPattern;
                            index2++;
                        }
					}
                }
                foundRow = finalRow;
            }
			 

			return foundRow;
        }
		
		public bool Add(System.Data.DataTable dataTable, int sewingPatternID, decimal amount, int sewingSizeID, 
			int ratingID, int myInventoryListID, string description)
		{
			bool success = false;

			currentDataTable = dataTable;

			success			= Add(sewingPatternID, amount, sewingSizeID, ratingID, myInventoryListID, description);
			
			return success;
		}

		/// <summary>
		/// Loads all rows when the cache is null or empty, so the new row gets the table's columns.
		/// The ID comes from GetNextID over the current cache, the timestamp is the local time now
		/// and the deleted flag starts false. The row is only added in memory; Save must follow.
		/// </summary>
		public bool Add(int sewingPatternID, decimal amount, int sewingSizeID, 
			int ratingID, int myInventoryListID, string description)
		{
			bool success = false;
			
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
                this.currentDataTable = this.Load();
			}

			// These assignments run outside the try, so a missing column or a value the column
			// type rejects throws to the caller instead of returning false.
			DataRow newRow		= currentDataTable.NewRow();
			newRow[FIELD_MYINVENTORYSEWINGPATTERNID] = GetNextID();
			newRow[FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID] = sewingPatternID;
			newRow[FIELD_MYINVENTORYSEWINGPATTERNAMOUNT] = amount;
            newRow[FIELD_MYINVENTORYSEWINGPATTERNSIZEID] = sewingSizeID;
			newRow[FIELD_MYINVENTORYSEWINGPATTERNRATINGID] = ratingID;
			newRow[FIELD_MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID] = myInventoryListID;
			newRow[FIELD_MYINVENTORYSEWINGPATTERNDESCRIPTION] = description;
			newRow[FIELD_MYINVENTORYSEWINGPATTERNLASTUPDATED] = System.DateTime.Now;
			newRow[FIELD_MYINVENTORYSEWINGPATTERNISDELETED] = false;
			
			// Rows.Add can throw on table constraints such as a duplicate unique key; the
			// exception is swallowed and reported only as false.
			try
			{
				currentDataTable.Rows.Add(newRow);
				success = true;
			}
			catch (Exception exception)
			{
				string Message	= exception.Message;
				string Stack	= exception.StackTrace;
				success			= false;
			}

			return success;
		}

		public bool Change(System.Data.DataTable dataTable, int id, int sewingPatternID, decimal amount, int sewingSizeID, 
			int ratingID, int myInventoryListID, string description)
		{
			bool success = false;
			currentDataTable = dataTable;

			success			= Change(id, sewingPatternID, amount, sewingSizeID, 
						ratingID, myInventoryListID, description);
			
			return success;
		}
		
		/// <summary>
		/// Updates the matching row field by field through the handler's SetField, stopping at the
		/// first false; fields set before the failure keep their new values, and the deleted flag
		/// is never touched. With no row for the ID the values are added as a new row whose ID
		/// comes from GetNextID, so Change(42, ...) with no row 42 inserts a row with a fresh ID.
		/// </summary>
		public bool Change(int id, int sewingPatternID, decimal amount, int sewingSizeID, 
			int ratingID, int myInventoryListID, string description)
		{
			bool success = false;

			DataRow foundRow = this.Find(id);
			if  (foundRow != null)
			{
                easySewingPatternsSystemUserDAO_Handler dataAccess = new easySewingPatternsSystemUserDAO_Handler();

                success = dataAccess.SetField(this.currentDataTable, foundRow, this.FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID, sewingPatternID);
				if (success)
				{
                    success = dataAccess.SetField(this.currentDataTable, foundRow, this.FIELD_MYINVENTORYSEWINGPATTERNAMOUNT, amount);
				}
			
                if (success)
				{
                    success = dataAccess.SetField(this.currentDataTable, foundRow, this.FIELD_MYINVENTORYSEWINGPATTERNSIZEID, sewingSizeID);
				}

                if (success)
				{
                    success = dataAccess.SetField(this.currentDataTable, foundRow, this.FIELD_MYINVENTORYSEWINGPATTERNRATINGID, ratingID);
				}
			
                if (success)
				{
                    success = dataAccess.SetField(this.currentDataTable, foundRow, this.FIELD_MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID, myInventoryListID);
				}
			
                if (success)
				{
                    success = dataAccess.SetField(this.currentDataTable, foundRow, this.FIELD_MYINVENTORYSEWINGPATTERNDESCRIPTION, description);
				}
			
                if (success)
				{
                    // The timestamp is set last, so it is refreshed only when every earlier field
                    // was set.
                    success = dataAccess.SetField(this.currentDataTable, foundRow, this.FIELD_MYINVENTORYSEWINGPATTERNLASTUPDATED, System.DateTime.Now);
				}
                dataAccess = null;
			}
			else
			{
                success = this.Add(sewingPatternID, amount, sewingSizeID, ratingID, 
							myInventoryListID, description);
			}
			
			return success;
		}
		
		public bool Remove(System.Data.DataTable dataTable, int id)
		{
			bool success = false;
			currentDataTable = dataTable;

			success			= this.Remove(id);
			
			return success;
		}
	
		/// <summary>
		/// Soft-deletes by setting the deleted flag, so the row stays in the table; returns false
		/// when no row has the ID.
		/// </summary>
		public bool Remove(int id)
		{
			bool success = false;

			DataRow foundRow = this.Find(id);
			if (foundRow != null)
			{
                easySewingPatternsSystemUserDAO_Handler dataAccess = new easySewingPatternsSystemUserDAO_Handler();

                success = dataAccess.SetField(this.currentDataTable, foundRow, this.FIELD_MYINVENTORYSEWINGPATTERNISDELETED, true);
                dataAccess = null;
			}

			return success;
		}
		
		public bool Remove(System.Data.DataTable dataTable, int myinventorylistid, int sewingPatternid)
		{
			bool success = false;
			currentDataTable = dataTable;

			success			= Remove(myinventorylistid, sewingPatternid);
			
			return success;
		}
	
		/// <summary>
		/// Flags every row in the list that references the sewing pattern. success holds only the
		/// last SetField result, so an earlier failure is hidden when the last one succeeds. It
		/// stays false when nothing matches.
		/// </summary>
		public bool Remove(int mywishlistlistid, int sewingPatternid)
		{
			bool success = false;

			DataRow[] foundRow = this.FindByMyInventoryList(mywishlistlistid, sewingPatternid);

			if (foundRow != null)
			{
                if (foundRow.Length > 0)
				{
                    easySewingPatternsSystemUserDAO_Handler dataAccess = new easySewingPatternsSystemUserDAO_Handler();

                    foreach (DataRow row in foundRow)
					{
						success = dataAccess.SetField(this.currentDataTable, row, this.FIELD_MYINVENTORYSEWINGPATTERNISDELETED, true);
					}
                    dataAccess = null;
				}
			}

			return success;
		}
		
		public bool RemoveByMyInventoryList(System.Data.DataTable dataTable, int inventorylistid)
		{
			bool success = false;
			currentDataTable = dataTable;

			success			= RemoveByMyInventoryList(inventorylistid);
			
			return success;
		}
	
		/// <summary>
		/// Flags every row of the list as deleted; no matches count as success, otherwise the
		/// result is the last SetField outcome.
		/// </summary>
		public bool RemoveByMyInventoryList(int inventorylistid)
		{
			bool success = false;

            easySewingPatternsSystemUserDAO_Handler dataAccess = new easySewingPatternsSystemUserDAO_Handler();

			DataRow[] foundRows = this.FindByMyInventoryList(inventorylistid);
			
			if (foundRows.Length == 0)
			{
				success = true;
			}
			else
			{
				foreach (DataRow foundRow in foundRows)
				{
                    // The Select in FindByMyInventoryList already filtered by list ID; this
                    // repeats the check per row and needs the same integer-formatted values.
                    if (System.Convert.ToInt32(foundRow[this.FIELD_MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID].ToString()) == inventorylistid)
					{
                        success = dataAccess.SetField(this.currentDataTable, foundRow, this.FIELD_MYINVENTORYSEWINGPATTERNISDELETED, true);
					}
				}
			}
            dataAccess = null;
			return success;
		}

		/// <summary>
		/// Switches the cache to the given table so the next ID is computed from its rows.
		/// </summary>
		public int GetNextID(System.Data.DataTable datatable)
		{
			currentDataTable		= datatable;
			int retval				= GetNextID();
			
			return retval;
		}
		
		/// <summary>
		/// The highest ID in the cache is handed to UserMyInventorySewingPatterns.GetNextID, which
		/// chooses the final value; nextID is overwritten on each call and reflects only the last
		/// result.
		/// </summary>
		public int GetNextID()
		{
			nextID					= GetCurrentHighestID();

            UserMyInventorySewingPatterns myInventorySewingPatterns = new UserMyInventorySewingPatterns();
            nextID = myInventorySewingPatterns.GetNextID(nextID);
            myInventorySewingPatterns = null;
			return nextID;
		}
		
		/// <summary>
		/// Asks the handler for the highest value of the ID column in the cached table; how an
		/// empty table is treated is left to the handler.
		/// </summary>
		public int GetCurrentHighestID()
		{
            easySewingPatternsSystemUserDAO_Handler dataAccess = new easySewingPatternsSystemUserDAO_Handler();

            int highestID = dataAccess.GetCurrentHighestID(currentDataTable, this.FIELD_MYINVENTORYSEWINGPATTERNID);
            dataAccess = null;
			return highestID;
		}
	}
}
