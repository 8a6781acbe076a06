/*
 * Keeps one DataTable of inventory quilt pattern rows in the shared field currentDataTable and
 * works on it in memory. The Load methods fetch rows through the handler or
 * UserMyInventoryQuiltPatterns, make the result the current table and call AcceptChanges so
 * fetched rows count as unchanged. Add, Change and Remove edit that table: Remove only sets the
 * deleted flag column, and Save hands the whole table to UserMyInventoryQuiltPatterns. Each
 * overload that takes a DataTable first makes it the current table and then calls its twin. Find,
 * FindByMyInventoryList and Add load data themselves when the current table is null or has neither
 * columns nor rows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Serialization;


namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
	public class MyInventoryQuiltPatterns
	{
		/// <summary>
		/// Shared by every method; any overload given a DataTable replaces it, and later calls
		/// without one keep working on that table.
		/// </summary>
		public DataTable currentDataTable;
		
		public readonly string TABLE_NAME = "MYINVENTORYQUILTPATTERN";
		public readonly string PLURAL_TABLE_NAME = "MYINVENTORYQUILTPATTERNS";
		
		public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
		public readonly string MODULEITEMCATEGORYITEM_TABLE_NAME = "MODULEITEMCATEGORYITEM";
		
		/// <summary>
		/// Has the same value as TABLE_NAME.
		/// </summary>
		public readonly string MYINVENTORYQUILTPATTERN_TABLE_NAME = "MYINVENTORYQUILTPATTERN";
		public readonly string MYINVENTORYLIST_TABLE_NAME = "MYINVENTORYLIST";
		
		public readonly string FIELD_MYINVENTORYQUILTPATTERNID = "MYINVENTORYQUILTPATTERNID";
		public readonly string FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID = "MYINVENTORYQUILTPATTERNQUILTPATTERNID";
		public readonly string FIELD_MYINVENTORYQUILTPATTERNAMOUNT = "MYINVENTORYQUILTPATTERNAMOUNT";
		public readonly string FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID = "MYINVENTORYQUILTPATTERNQUILTSIZEID";
		public readonly string FIELD_MYINVENTORYQUILTPATTERNCATEGORYITEMID = "MYINVENTORYQUILTPATTERNCATEGORYITEMID";
		public readonly string FIELD_MYINVENTORYQUILTPATTERNKEYWORDID = "MYINVENTORYQUILTPATTERNKEYWORDID";
		public readonly string FIELD_MYINVENTORYQUILTPATTERNDESCRIPTION = "MYINVENTORYQUILTPATTERNDESCRIPTION";
		public readonly string FIELD_MYINVENTORYQUILTPATTERNRATINGID = "MYINVENTORYQUILTPATTERNRATINGID";
		public readonly string FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID = "MYINVENTORYQUILTPATTERNMYINVENTORYLISTID";
		public readonly string FIELD_MYINVENTORYQUILTPATTERNLASTUPDATED = "MYINVENTORYQUILTPATTERNLASTUPDATED";
		public readonly string FIELD_MYINVENTORYQUILTPATTERNISDELETED = "MYINVENTORYQUILTPATTERNISDELETED";
		
		public readonly string FIELD_QUILTPATTERNID = "QUILTPATTERNID";
		public readonly string FIELD_QUILTPATTERNNAME = "QUILTPATTERNNAME";
		public readonly string FIELD_QUILTPATTERNIMAGEFILENAME = "QUILTPATTERNIMAGEFILENAME";
		public readonly string FIELD_QUILTPATTERNEMBEDDEDIMAGE = "QUILTPATTERNEMBEDDEDIMAGE";
		
		public readonly string FIELD_QUILTPATTERNCOLORFAMILYID = "QUILTPATTERNCOLORFAMILYID";
		public readonly string FIELD_QUILTPATTERNCOLORFAMILYNAME = "QUILTPATTERNCOLORFAMILYNAME";
		
		public readonly string FIELD_COLORFAMILYNAME = "COLORFAMILYNAME";
		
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
		public readonly string FIELD_RATINGNAME = "RATINGNAME";
		
		public readonly string FIELD_MYINVENTORYLISTID = "MYINVENTORYLISTID";
		public readonly string FIELD_MYINVENTORYLISTNAME = "MYINVENTORYLISTNAME";

		/// <summary>
		/// Command names passed as the first argument to the handler's GetUserDataTable; the
		/// handler decides how they are run.
		/// </summary>
		public readonly string SP_SELECT = "MYINVENTORYQUILTPATTERN_SELECT";
		public readonly string SP_SELECT_ALL = "MYINVENTORYQUILTPATTERN_SELECT_ALL";
		public readonly string SP_SELECT_TOP = "MYINVENTORYQUILTPATTERN_SELECT_TOP";
		public readonly string SP_SELECT_BYMYINVENTORYLISTS = "MYINVENTORYQUILTPATTERN_SELECT_BYMYINVENTORYLISTS";
		public readonly string SP_INSERT = "MYINVENTORYQUILTPATTERN_INSERT";
		public readonly string SP_UPDATE = "MYINVENTORYQUILTPATTERN_UPDATE";
		public readonly string SP_DELETE = "MYINVENTORYQUILTPATTERN_DELETE";
		public readonly string SP_DELETE_BYMYINVENTORYLIST = "MYINVENTORYQUILTPATTERN_DELETE_BYMYINVENTORYLIST";
		
		/// <summary>
		/// Of these, the shown code only uses MYINVENTORYQUILTPATTERNID_INDEX, as slot 0 of the
		/// one-element parameter arrays in Load(id), LoadTop and LoadByMyInventoryLists, including
		/// for the row count and list ID parameters; any value but 0 would make those assignments
		/// throw IndexOutOfRangeException.
		/// </summary>
		public readonly int MYINVENTORYQUILTPATTERNID_INDEX = 0;
		public readonly int MYINVENTORYQUILTPATTERNQUILTPATTERNID_INDEX = 1;
		public readonly int MYINVENTORYQUILTPATTERNAMOUNT_INDEX = 2;
		public readonly int MYINVENTORYQUILTPATTERNQUILTSIZEID_INDEX = 3;
		public readonly int MYINVENTORYQUILTPATTERNMYINVENTORYLISTID_INDEX = 4;
		public readonly int MYINVENTORYQUILTPATTERNDESCRIPTIONVALUE_INDEX = 5;
		public readonly int MYINVENTORYQUILTPATTERNLASTUPDATED_INDEX = 6;
		public readonly int MYINVENTORYQUILTPATTERNISDELETED_INDEX = 7;
		public readonly int MYINVENTORYQUILTPATTERNCHANGECODE_INDEX = 8;
 
		public readonly string MYINVENTORYQUILTPATTERNID_PARAMETERNAME = "@MyInventoryQuiltPatternID";
		public readonly string MYINVENTORYQUILTPATTERNQUILTPATTERNID_PARAMETERNAME = "@MyInventoryQuiltPatternQuiltPatternID";
		public readonly string MYINVENTORYQUILTPATTERNAMOUNT_PARAMETERNAME = "@MyInventoryQuiltPatternAmount";
		public readonly string MYINVENTORYQUILTPATTERNQUILTSIZEID_PARAMETERNAME = "@MyInventoryQuiltPatternQuiltSizeID";
		public readonly string MYINVENTORYQUILTPATTERNMYINVENTORYLISTID_PARAMETERNAME = "@MyInventoryQuiltPatternMyInventoryListID";
		public readonly string MYINVENTORYQUILTPATTERNDESCRIPTION_PARAMETERNAME = "@MyInventoryQuiltPatternDescription";
		public readonly string MYINVENTORYQUILTPATTERNLASTUPDATED_PARAMETERNAME = "@MyInventoryQuiltPatternLastUpdated";
		public readonly string MYINVENTORYQUILTPATTERNISDELETED_PARAMETERNAME = "@MyInventoryQuiltPatternIsDeleted";
		public readonly string MYINVENTORYQUILTPATTERNCHANGECODE_PARAMETERNAME = "@MyInventoryQuiltPatternChangeCode";

		public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
		public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
		public readonly string MYINVENTORYQUILTPATTERNMYINVENTORYLISTIDS_PARAMETERNAME = "@MyInventoryQuiltPatternMyInventoryListIDS";
		
		/// <summary>
		/// Zero means not yet seeded. GetNextID seeds it once from the highest ID in whichever
		/// table is current at that first call, then keeps the last value it handed out.
		/// </summary>
		private int nextID = 0;
		/// <summary>
		/// Copied onto each handler in SetForeignKeys; LoadByMyInventoryLists passes it back in
		/// unchanged.
		/// </summary>
		public int currentModuleID = 0;

		public MyInventoryQuiltPatterns()
		{
			
		}
		
		/// <summary>
		/// Fetches every row with no parameters. On a null result currentDataTable keeps its old
		/// value but null is still returned; AcceptChanges marks fetched rows Unchanged so they are
		/// not seen as new.
		/// </summary>
		public DataTable Load()
		{
			easyQuiltPatternsSystemUserDAO_Handler easyQuiltPatternsSystemUserDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();			
			DataTable myInventoryQuiltPatterns = easyQuiltPatternsSystemUserDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			if (myInventoryQuiltPatterns != null)
			{
				currentDataTable = myInventoryQuiltPatterns;
				currentDataTable.AcceptChanges();
			}
			
			easyQuiltPatternsSystemUserDAOHandler = null;
			return myInventoryQuiltPatterns;
		}
		
		/// <summary>
		/// Fetches one row by ID with a single parameter and renames the result to TABLE_NAME
		/// before storing it.
		/// </summary>
		public DataTable Load(int id)
		{			
			easyQuiltPatternsSystemUserDAO_Handler easyQuiltPatternsSystemUserDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();
			OleDbParameter[] myInventoryQuiltPatternParameters = new OleDbParameter[1];
			
			OleDbParameter parameterID = new System.Data.OleDb.OleDbParameter(MYINVENTORYQUILTPATTERNID_PARAMETERNAME, id);
			myInventoryQuiltPatternParameters[MYINVENTORYQUILTPATTERNID_INDEX] = parameterID;
			
			DataTable myInventoryQuiltPatterns = easyQuiltPatternsSystemUserDAOHandler.GetUserDataTable(SP_SELECT, myInventoryQuiltPatternParameters, TABLE_NAME);
			
			if (myInventoryQuiltPatterns != null)
			{
				myInventoryQuiltPatterns.TableName = TABLE_NAME;
				currentDataTable = myInventoryQuiltPatterns;
				currentDataTable.AcceptChanges();
			}
			
			easyQuiltPatternsSystemUserDAOHandler = null;
			
			return myInventoryQuiltPatterns;
		}
		
		/// <summary>
		/// Asks the handler for at most numberOfRows rows through SP_SELECT_TOP; the row limit
		/// travels as the only parameter.
		/// </summary>
		public DataTable LoadTop(int numberOfRows)
		{			
			easyQuiltPatternsSystemUserDAO_Handler easyQuiltPatternsSystemUserDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();
			OleDbParameter[] ecSQLServerParameters = new OleDbParameter[1];
			
			OleDbParameter parameterNumberOfRows = new System.Data.OleDb.OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
			ecSQLServerParameters[MYINVENTORYQUILTPATTERNID_INDEX] = parameterNumberOfRows;
			
			DataTable myInventoryQuiltPatterns = easyQuiltPatternsSystemUserDAOHandler.GetUserDataTable(SP_SELECT_TOP, ecSQLServerParameters, TABLE_NAME);
			
			if (myInventoryQuiltPatterns != null)
			{
				myInventoryQuiltPatterns.TableName = TABLE_NAME;
				currentDataTable = myInventoryQuiltPatterns;
				currentDataTable.AcceptChanges();
			}
			
			easyQuiltPatternsSystemUserDAOHandler = null;
			
			return myInventoryQuiltPatterns;
		}
		
		/// <summary>
		/// Uses UserMyInventoryQuiltPatterns instead of the handler. When addForeignValues is true,
		/// SetForeignKeys runs with whatever currentModuleID already holds.
		/// </summary>
		public DataTable LoadByMyInventoryList(int inventoryListID, bool addForeignValues)
		{
			UserMyInventoryQuiltPatterns userMyInventoryQuiltPatterns = new UserMyInventoryQuiltPatterns();
			DataTable myInventoryQuiltPatterns = userMyInventoryQuiltPatterns.LoadByMyInventoryList(inventoryListID);
			
			if (myInventoryQuiltPatterns != null)
			{
				myInventoryQuiltPatterns.TableName = TABLE_NAME;
				currentDataTable = myInventoryQuiltPatterns;
				currentDataTable.AcceptChanges();
			}
			
			if (addForeignValues)
			{
				SetForeignKeys();
			}
			
			userMyInventoryQuiltPatterns = null;
			return myInventoryQuiltPatterns;
		}
		
		/// <summary>
		/// inventoryListIDs goes to the handler as one string parameter; this class neither splits
		/// nor checks it.
		/// </summary>
		public DataTable LoadByMyInventoryLists(string inventoryListIDs, bool addForeignValues)
		{
			easyQuiltPatternsSystemUserDAO_Handler easyQuiltPatternsSystemUserDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();
			OleDbParameter[] myInventoryQuiltPatternParameters = new OleDbParameter[1];
			
			OleDbParameter parameterMyInventoryListIDS = new System.Data.OleDb.OleDbParameter(MYINVENTORYQUILTPATTERNMYINVENTORYLISTIDS_PARAMETERNAME, inventoryListIDs);
			myInventoryQuiltPatternParameters[MYINVENTORYQUILTPATTERNID_INDEX] = parameterMyInventoryListIDS;
			
			DataTable myInventoryQuiltPatterns = easyQuiltPatternsSystemUserDAOHandler.GetUserDataTable(SP_SELECT_BYMYINVENTORYLISTS, myInventoryQuiltPatternParameters, TABLE_NAME);
			
			if (myInventoryQuiltPatterns != null)
			{
				myInventoryQuiltPatterns.TableName = TABLE_NAME;
				currentDataTable = myInventoryQuiltPatterns;
				currentDataTable.AcceptChanges();
			}
			
			if (addForeignValues)
			{
				SetForeignKeys(currentModuleID);
			}
			
			easyQuiltPatternsSystemUserDAOHandler = null;
			
			return myInventoryQuiltPatterns;
		}
		
		/// <summary>
		/// Stores the module ID first so the parameterless overload copies it onto the handler.
		/// </summary>
		public void SetForeignKeys(int moduleid)
		{
			currentModuleID = moduleid;
			
			SetForeignKeys();
		}
		
		/// <summary>
		/// Has the handler fill display columns on currentDataTable from its key columns: the size
		/// name via the category item lookup, then three pattern values (name, image file name,
		/// embedded image) from the same pattern key, then the rating name. The table must be
		/// loaded first, and currentModuleID must be set before the call.
		/// </summary>
		public void SetForeignKeys()
		{
			easyQuiltPatternsSystemUserDAO_Handler easyQuiltPatternsSystemUserDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();
			
			easyQuiltPatternsSystemUserDAOHandler.currentModuleID = currentModuleID;
			
			easyQuiltPatternsSystemUserDAOHandler.SetForeignKeys_CategoryItem(currentDataTable, FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID, FIELD_QUILTSIZENAME);
			
			easyQuiltPatternsSystemUserDAOHandler.SetForeignKeys_QuiltPattern(currentDataTable, FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID, FIELD_QUILTPATTERNNAME);
			easyQuiltPatternsSystemUserDAOHandler.SetForeignKeys_QuiltPattern(currentDataTable, FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID, FIELD_QUILTPATTERNIMAGEFILENAME);
			easyQuiltPatternsSystemUserDAOHandler.SetForeignKeys_QuiltPattern(currentDataTable, FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID, FIELD_QUILTPATTERNEMBEDDEDIMAGE);
			
			easyQuiltPatternsSystemUserDAOHandler.SetForeignKeys_Rating(currentDataTable, FIELD_MYINVENTORYQUILTPATTERNRATINGID, FIELD_RATINGNAME);
			
			easyQuiltPatternsSystemUserDAOHandler = null;
		}
		
		/// <summary>
		/// Passes the whole current table to UserMyInventoryQuiltPatterns.Save and returns its
		/// result; soft-deleted rows go with it, since nothing here drops them.
		/// </summary>
		public bool Save()
		{
			bool ecResult = false;
			
			UserMyInventoryQuiltPatterns userMyInventoryQuiltPatterns = new UserMyInventoryQuiltPatterns();
			
			ecResult = userMyInventoryQuiltPatterns.Save(currentDataTable);
			
			userMyInventoryQuiltPatterns = null;
			
			return ecResult;
		}
		
		/// <summary>
		/// Replaces the current table with the one given, so later calls without a table also use
		/// it.
		/// </summary>
		public bool Save(DataTable dataTable)
		{
			bool ecResult = false;
			currentDataTable = dataTable;

			ecResult = Save();
			
			return ecResult;
		}
		
		public DataRow Find(DataTable dataTable, int id)
		{			
			currentDataTable = dataTable;
			DataRow ecResult = Find(id);
			
			return ecResult;
		}
		
		/// <summary>
		/// If there is no table, or it has neither columns nor rows, only row id is loaded and
		/// becomes the current table. The filter converts the column to Int32 before comparing; for
		/// id 7 it reads Convert(MYINVENTORYQUILTPATTERNID, 'System.Int32') = 7. Returns the first
		/// match, or null when nothing matches or the ID column is absent.
		/// </summary>
		public DataRow Find(int id)
		{			
			DataRow ecResult = null;
			
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = Load(id);
			}
			
			if (currentDataTable.Columns.Contains(FIELD_MYINVENTORYQUILTPATTERNID)) 
			{
				DataRow[] dataRows = currentDataTable.Select("Convert(" + FIELD_MYINVENTORYQUILTPATTERNID + ", 'System.Int32') = " + id);

				if (dataRows != null)
				{
					if (dataRows.Length > 0)
					{
						ecResult = dataRows[0];
					}
				}				
			}
			
			return ecResult;
		}

		public DataRow[] FindByMyInventoryList(DataTable dataTable, int inventorylistid)
		{
			currentDataTable = dataTable;
			
			DataRow[] ecResult = FindByMyInventoryList(inventorylistid);
			
			return ecResult;
		}
		
		/// <summary>
		/// Lazily loads the rows for this list with foreign values added. Returns null when the
		/// list ID column is missing, and an empty array when it exists but nothing matches;
		/// soft-deleted rows are included.
		/// </summary>
		public DataRow[] FindByMyInventoryList(int inventorylistid)
		{
			DataRow[] ecResult = null;
			
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				bool addForeignValues = true;
				currentDataTable = LoadByMyInventoryList(inventorylistid, addForeignValues);
			}
			
			if (currentDataTable.Columns.Contains(FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID)) 
			{
				DataRow[] dataRows = currentDataTable.Select("Convert(" + FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID + ", 'System.Int32') = " + inventorylistid);
				
				ecResult = dataRows;
			}
			
			return ecResult;
		}
		
		public DataRow[] FindByMyInventoryList(DataTable dataTable, int inventorylistid, int quiltPatternID)
		{
			currentDataTable = dataTable;
			
			DataRow[] ecResult = FindByMyInventoryList(inventorylistid, quiltPatternID);
			
			return ecResult;
		}
		
		/// <summary>
		/// Narrows the list's rows to one pattern. Matches are packed at the front of an array
		/// sized to all list rows, then copied into an exactly sized array. For three rows with
		/// pattern IDs 5, 9, 5 and quiltPatternID 5, the first array is [r0, r2, null], index ends
		/// at 2, and the result is [r0, r2]. Returns null, not an empty array, when the list has no
		/// rows.
		/// </summary>
		public DataRow[] FindByMyInventoryList(int inventorylistid, int quiltPatternID)
		{
			DataRow[] ecResult = null;
			
			DataRow[] filteredDataRows = FindByMyInventoryList(inventorylistid);
			
			if (filteredDataRows != null && filteredDataRows.Length > 0)
			{
				ecResult = new DataRow[filteredDataRows.Length];
				int index = 0;
				
				foreach(DataRow dataRow in filteredDataRows)
				{
					// The ID is parsed from its string form, so a DBNull value, whose string is
					// empty, makes Convert throw FormatException.
					int currentDataRowQuiltPatternID = Convert.ToInt32(dataRow[FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID].ToString());
					
					if (currentDataRowQuiltPatternID == quiltPatternID)
					{
						ecResult[index] = dataRow;
						
						index++;
					}
					
				}
				
				DataRow[] ecResults = new DataRow[index];
				
				// Nulls sit only after the first index entries, so runTimes never writes past the
				// end of ecResults.
				if (ecResult.Length > 0)
				{
					int runTimes = 0;
					foreach (DataRow dataRow in ecResult)
					{
						if (dataRow != null)
						{
							ecResults[runTimes] = dataRow;
						}
						
						runTimes++;
					}
				}
				
				ecResult = ecResults;
			}
			
			return ecResult;
		}
		
		public bool Add(DataTable dataTable, int quiltPatternID, decimal amount, int quiltSizeID, int ratingID, int myInventoryListID, string description)
		{
			bool ecResult = false;
			
			currentDataTable = dataTable;
			
			ecResult = Add(quiltPatternID, amount, quiltSizeID, ratingID, myInventoryListID, description);
			
			return ecResult;
		}
		
		/// <summary>
		/// If the table is null or has neither columns nor rows, all rows are loaded first so the
		/// new row gets their schema. The column assignments sit outside the try, so a missing
		/// column throws to the caller. Only the Rows.Add failure is caught and turns into false.
		/// </summary>
		public bool Add(int quiltPatternID, decimal amount, int quiltSizeID, int ratingID, int myInventoryListID, string description)
		{
			bool ecResult = false;
			
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = Load();
			}
			
			DataRow myInventoryQuiltPatternsRow = currentDataTable.NewRow();

			// GetNextID runs before Rows.Add and advances nextID, so a failed add still uses up
			// that ID.
			myInventoryQuiltPatternsRow[FIELD_MYINVENTORYQUILTPATTERNID] = GetNextID();
			myInventoryQuiltPatternsRow[FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID] = quiltPatternID;
			myInventoryQuiltPatternsRow[FIELD_MYINVENTORYQUILTPATTERNAMOUNT] = amount;
			myInventoryQuiltPatternsRow[FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID] = quiltSizeID;
			myInventoryQuiltPatternsRow[FIELD_MYINVENTORYQUILTPATTERNRATINGID] = ratingID;
			myInventoryQuiltPatternsRow[FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID] = myInventoryListID;
			myInventoryQuiltPatternsRow[FIELD_MYINVENTORYQUILTPATTERNDESCRIPTION] = description;
			myInventoryQuiltPatternsRow[FIELD_MYINVENTORYQUILTPATTERNLASTUPDATED] = DateTime.Now;
			myInventoryQuiltPatternsRow[FIELD_MYINVENTORYQUILTPATTERNISDELETED] = false;
			
			try
			{
				currentDataTable.Rows.Add(myInventoryQuiltPatternsRow);
				
				ecResult = true;
			}
			catch(Exception ex)
			{
				string exceptionMessage = ex.Message;
				string exceptionStackTrace = ex.StackTrace;
				ecResult = false;
			}
			
			return ecResult;
		}
		
		public bool Change(DataTable dataTable, int id, int quiltPatternID, decimal amount, int quiltSizeID, int ratingID, int myInventoryListID, string description)
		{
			bool ecResult = false;
			currentDataTable = dataTable;
			
			ecResult = Change(id, quiltPatternID, amount, quiltSizeID, ratingID, myInventoryListID, description);
			
			return ecResult;
		}
		
		/// <summary>
		/// Updates the row found by id one column at a time, stopping at the first SetField that
		/// returns false; earlier columns stay changed. The deleted flag is left alone. If no row
		/// has that id, a new row is added with an ID from GetNextID instead of id.
		/// </summary>
		public bool Change(int id, int quiltPatternID, decimal amount, int quiltSizeID, int ratingID, int myInventoryListID, string description)
		{
			bool ecResult = false;
			
			DataRow dataRow = Find(id);
			
			if (dataRow != null)
			{
				easyQuiltPatternsSystemUserDAO_Handler easyQuiltPatternsSystemUserDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();

				ecResult = easyQuiltPatternsSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYINVENTORYQUILTPATTERNQUILTPATTERNID, quiltPatternID);
				if (ecResult) {ecResult = easyQuiltPatternsSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYINVENTORYQUILTPATTERNAMOUNT, amount);}
				if (ecResult) {ecResult = easyQuiltPatternsSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYINVENTORYQUILTPATTERNQUILTSIZEID, quiltSizeID);}
				if (ecResult) {ecResult = easyQuiltPatternsSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYINVENTORYQUILTPATTERNRATINGID, ratingID);}
				if (ecResult) {ecResult = easyQuiltPatternsSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID, myInventoryListID);}
				if (ecResult) {ecResult = easyQuiltPatternsSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYINVENTORYQUILTPATTERNDESCRIPTION, description);}
				if (ecResult) {ecResult = easyQuiltPatternsSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYINVENTORYQUILTPATTERNLASTUPDATED, DateTime.Now);}
				
				easyQuiltPatternsSystemUserDAOHandler = null;				
			}
			else
			{
				ecResult = Add(quiltPatternID, amount, quiltSizeID, ratingID, myInventoryListID, description);
			}

			return ecResult;
		}

		public bool Remove(DataTable dataTable, int id)
		{
			bool ecResult = false;
			currentDataTable = dataTable;
			
			ecResult = Remove(id);
			
			return ecResult;
		}
		
		/// <summary>
		/// Soft delete: the row stays in the table with its deleted flag set to true. Returns false
		/// when no row has that id.
		/// </summary>
		public bool Remove(int id)
		{
			bool ecResult = false;
			
			DataRow dataRow = Find(id);
			
			if (dataRow != null)
			{
				easyQuiltPatternsSystemUserDAO_Handler easyQuiltPatternsSystemUserDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();
				ecResult = easyQuiltPatternsSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYINVENTORYQUILTPATTERNISDELETED, true);
				easyQuiltPatternsSystemUserDAOHandler = null;
			}
			
			return ecResult;
		}
		
		public bool Remove(DataTable dataTable, int myinventorylistid, int quiltPatternid)
		{
			bool ecResult = false;
			
			currentDataTable = dataTable;
			
			ecResult = Remove(myinventorylistid, quiltPatternid);
			
			return ecResult;
		}
		
		/// <summary>
		/// Flags every row for this list and pattern; the result reflects only the last SetField
		/// call and is false when nothing matches.
		/// </summary>
		public bool Remove(int mywishlistlistid, int quiltPatternid)
		{
			bool ecResult = false;
			
			DataRow[] dataRows = FindByMyInventoryList(mywishlistlistid, quiltPatternid);
			
			if (dataRows != null && dataRows.Length > 0)
			{
				easyQuiltPatternsSystemUserDAO_Handler easyQuiltPatternsSystemUserDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();
				
				foreach(DataRow dataRow in dataRows)
				{
					ecResult = easyQuiltPatternsSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYINVENTORYQUILTPATTERNISDELETED, true);
				}
				
				easyQuiltPatternsSystemUserDAOHandler = null;
			}
			
			return ecResult;
		}
		
		public bool RemoveByMyInventoryList(DataTable dataTable, int inventorylistid)
		{
			bool ecResult = false;
			currentDataTable = dataTable;
			
			ecResult = RemoveByMyInventoryList(inventorylistid);
			
			return ecResult;
		}
		
		/// <summary>
		/// An empty match counts as success and returns true; otherwise the result is that of the
		/// last SetField call. Rows stay in the table and are only flagged.
		/// </summary>
		public bool RemoveByMyInventoryList(int inventorylistid)
		{
			bool ecResult = false;
			
			easyQuiltPatternsSystemUserDAO_Handler easyQuiltPatternsSystemUserDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();
			DataRow[] dataRows = FindByMyInventoryList(inventorylistid);
			if (dataRows.Length == 0)
			{
				ecResult = true;
			}
			else
			{
				foreach(DataRow currentDataRow in dataRows)
				{
					if (Convert.ToInt32(currentDataRow[FIELD_MYINVENTORYQUILTPATTERNMYINVENTORYLISTID].ToString()) == inventorylistid)
					{
						ecResult = easyQuiltPatternsSystemUserDAOHandler.SetField(currentDataTable, currentDataRow, FIELD_MYINVENTORYQUILTPATTERNISDELETED, true);	
					}
				}
			}
			
			easyQuiltPatternsSystemUserDAOHandler = null;
			
			return ecResult;
		}

		/// <summary>
		/// On the first call nextID is seeded from the highest existing ID in the current table;
		/// each call then passes the cached value to UserMyInventoryQuiltPatterns.GetNextID. The
		/// value returned is both cached and handed out, so the next call starts from it.
		/// </summary>
		public int GetNextID()
		{
			easyQuiltPatternsSystemUserDAO_Handler easyQuiltPatternsSystemUserDAOHandler;
			
			if (nextID == 0) {
				easyQuiltPatternsSystemUserDAOHandler = new easyQuiltPatternsSystemUserDAO_Handler();
				nextID = easyQuiltPatternsSystemUserDAOHandler.GetCurrentHighestID(currentDataTable, FIELD_MYINVENTORYQUILTPATTERNID);
				easyQuiltPatternsSystemUserDAOHandler = null;
			}
			
			UserMyInventoryQuiltPatterns userMyInventoryQuiltPatterns = new UserMyInventoryQuiltPatterns();
			
			nextID = userMyInventoryQuiltPatterns.GetNextID(nextID);
			
			userMyInventoryQuiltPatterns = null;
			
			return nextID;
		}
	}
}
