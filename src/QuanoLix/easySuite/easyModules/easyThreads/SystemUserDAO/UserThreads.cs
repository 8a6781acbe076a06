/*
 * Connects a thread colour catalogue held in a caller's system DataTable with the user's own rows
 * in the THREAD table, reached over OleDb stored procedures through
 * easyThreadsSystemUserDAO_Handler. Each Load overload fetches user rows and passes them with the
 * system table to LoadUserData, keyed by THREADID and ISDELETED. The colour-match Load first turns
 * an "R,G,B" swatch, or several joined by "/", into per-channel bounds, then narrows the fetched
 * rows in memory with DataTable.Select. Save dispatches each changed row on its RowState to
 * Create, Update or Delete, which each run their own existence query and hand off to one another
 * when a row is, or is not, already stored. The instance keeps the last table produced, the save
 * target chosen at construction and the last id from GetNextID.
 */
using System;
using System.Data;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	public class UserThreads
	{
		/// <summary>
		/// Holds the last table this instance produced: the filtered user table from the
		/// colour-match Load, after AcceptChanges, or the system table passed to Save(DataTable).
		/// </summary>
		public System.Data.DataTable currentDataTable;

		/// <summary>
		/// Set as the TableName of every fetched user table and passed to the handler's
		/// GetUserDataTable and GetNextID calls.
		/// </summary>
		public readonly string TABLE_NAME = "THREAD";
		public readonly string PLURAL_TABLE_NAME = "THREADS";
		public readonly string BRAND_TABLE_NAME = "BRAND";
		public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
		public readonly string COLOR_TABLE_NAME = "TYPE_CATEGORYITEM";

		/// <summary>
		/// Column names of a THREAD row. THREADID is the key for every lookup, filter and merge in
		/// this class, and ISDELETED is passed with it to every LoadUserData call.
		/// </summary>
		public readonly string FIELD_THREADID = "THREADID";
		public readonly string FIELD_THREADBRANDID = "THREADBRANDID";
		public readonly string FIELD_BRANDNAME = "BRANDNAME";
		public readonly string FIELD_THREADCOLORFAMILYID = "COLORFAMILYID";
		public readonly string FIELD_COLORFAMILYNAME = "COLORFAMILYNAME";
		public readonly string FIELD_THREADNAME = "THREADNAME";
		public readonly string FIELD_THREADCOLOR = "THREADCOLOR";
		public readonly string FIELD_RED = "RED";
		public readonly string FIELD_GREEN = "GREEN";
		public readonly string FIELD_BLUE = "BLUE";
		public readonly string FIELD_THREADISVARIEGATED = "ISVARIEGATED";
		public readonly string FIELD_THREADSWATCH = "THREADSWATCH";
		public readonly string FIELD_THREADISDELETED = "ISDELETED";
		public readonly string FIELD_THREADPERCENTAGEMATCH = "PERCENTAGEMATCH";
		public readonly string FIELD_CHANGECODE = "CHANGECODE";

		public readonly string FIELD_BRANDID = "BRANDID";

		public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
		public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";

		/// <summary>
		/// These two columns are read only in limitResults, which adds their filters only when the
		/// fetched table actually has them.
		/// </summary>
		public readonly string FIELD_INVENTORYTHREADTHREADID = "INVENTORYTHREADTHREADID";
		public readonly string FIELD_INVENTORYID = "INVENTORYID";

		/// <summary>
		/// Stored procedure names. Reads go through GetUserDataTable, and writes go through
		/// ExecuteSproc with the connection string chosen by saveSystemThreads.
		/// </summary>
		public readonly string SP_SELECT = "THREAD_SELECT";
		public readonly string SP_SELECT_ALL = "THREAD_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "THREAD_SELECT_BYNAME";
		public readonly string SP_SELECT_BYTHREADS = "THREAD_SELECT_BYTHREADS";
		public readonly string SP_SELECT_BYBRAND = "THREAD_SELECT_BYBRAND";
		public readonly string SP_SELECT_BYBRANDS = "THREAD_SELECT_BYBRANDS";
		public readonly string SP_SELECT_BYISINCLUDED = "THREAD_SELECT_BYISINCLUDED";
		public readonly string SP_SELECT_BYBRANDS_ISINCLUDED = "THREAD_SELECT_BYBRANDS_ISINCLUDED";
		public readonly string SP_SELECT_MATCHES = "THREAD_SELECT_MATCHES_BYRGB";
		public readonly string SP_SELECT_MAXID = "THREAD_SELECT_MAXID";
		public readonly string SP_INSERT = "THREAD_INSERT";
		public readonly string SP_UPDATE = "THREAD_UPDATE";
		public readonly string SP_DELETE = "THREAD_DELETE";

		/// <summary>
		/// Slot positions in the OleDb parameter arrays, following the column order the insert
		/// uses. Shorter arrays elsewhere reuse them as plain slots 0, 1, and so on, whatever
		/// parameter they hold.
		/// </summary>
		public readonly int THREADID_INDEX = 0;
		public readonly int THREADBRANDID_INDEX = 1;
		public readonly int THREADCOLORFAMILYID_INDEX = 2;
		public readonly int THREADNAME_INDEX = 3;
		public readonly int THREADCOLOR_INDEX = 4;
		public readonly int THREADRED_INDEX = 5;
		public readonly int THREADGREEN_INDEX = 6;
		public readonly int THREADBLUE_INDEX = 7;
		public readonly int THREADSWATCH_INDEX = 8;
		public readonly int THREADISVARIEGATED_INDEX = 9;
		public readonly int THREADISDELETED_INDEX = 10;
		public readonly int CHANGECODE_INDEX = 11;

		/// <summary>
		/// Parameter names for the insert, update, delete and single-key selects; each one pairs
		/// with the slot constant of the same column above.
		/// </summary>
		public readonly string THREADID_PARAMETERNAME = "@ThreadID";
		public readonly string THREADBRANDID_PARAMETERNAME = "@ThreadBrandID";
		public readonly string THREADCOLORFAMILYID_PARAMETERNAME = "@ThreadColorFamilyID";
		public readonly string THREADNAME_PARAMETERNAME = "@ThreadName";
		public readonly string THREADCOLOR_PARAMETERNAME = "@ThreadColor";
		public readonly string THREADRED_PARAMETERNAME = "@ThreadRed";
		public readonly string THREADGREEN_PARAMETERNAME = "@ThreadGreen";
		public readonly string THREADBLUE_PARAMETERNAME = "@ThreadBlue";
		public readonly string THREADSWATCH_PARAMETERNAME = "@ThreadSwatch";
		public readonly string THREADISVARIEGATED_PARAMETERNAME = "@ThreadIsVariegated";
		public readonly string THREADISDELETED_PARAMETERNAME = "@ThreadIsDeleted";

		public readonly string THREADMATCHINGPERCENTAGE_PARAMETERNAME = "@MatchingPercentage";
		public readonly string THREADIDSLIST_PARAMETERNAME = "@ThreadIDsList";
		public readonly string BRANDIDSLIST_PARAMETERNAME = "@BrandIDsList";
		public readonly string THREADREDMIN_PARAMETERNAME = "@ThreadRedMin";
		public readonly string THREADREDMAX_PARAMETERNAME = "@ThreadRedMax";
		public readonly string THREADGREENMIN_PARAMETERNAME = "@ThreadGreenMin";
		public readonly string THREADGREENMAX_PARAMETERNAME = "@ThreadGreenMax";
		public readonly string THREADBLUEMIN_PARAMETERNAME = "@ThreadBlueMin";
		public readonly string THREADBLUEMAX_PARAMETERNAME = "@ThreadBlueMax";
		public readonly string ISININVENTORY_PARAMETERNAME = "@IsInInventory";
		public readonly string SAMEASINVENTORY_PARAMETERNAME = "@SameAsInventory";
		public readonly string INVENTORYCHARTIDSLIST_PARAMETERNAME = "@InventoryChartIDsList";
		public readonly string INCLUDEVARIEGATED_PARAMETERNAME = "@IncludeVariegated";
		public readonly string NOTTHREADID_PARAMETERNAME = "@NotThreadID";
		public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
		public readonly string BRANDISINCLUDED_PARAMETERNAME = "@BrandIsIncluded";
		public readonly string CHANGECODE_PARAMETERNAME = "@ChangeCode";

		/// <summary>
		/// Positions within the six-element array that getColorLimits returns, read back by the two
		/// swatch Load overloads.
		/// </summary>
		public readonly int REDMIN_INDEX = 0;
		public readonly int REDMAX_INDEX = 1;
		public readonly int GREENMIN_INDEX = 2;
		public readonly int GREENMAX_INDEX = 3;
		public readonly int BLUEMIN_INDEX = 4;
		public readonly int BLUEMAX_INDEX = 5;

		/// <summary>
		/// Seed and result of GetNextID. It is kept between calls, so each call starts from the
		/// value the previous call returned on this instance.
		/// </summary>
		private int nextID = 0;
		/// <summary>
		/// When true, Create and Update write through the handler's SystemConnectionString instead
		/// of UserConnectionString.
		/// </summary>
		public bool saveSystemThreads = false;

		public UserThreads() { }
		/// <summary>
		/// Picks the save target once for the life of the instance; the parameterless constructor
		/// leaves it false, which writes to the user store.
		/// </summary>
		public UserThreads(bool savesystemthreads)
		{
			saveSystemThreads = savesystemthreads;
		}

		/// <summary>
		/// Fetches every user THREAD row and merges them into the supplied system table. The merged
		/// table is returned, so callers should use the result rather than rely on their argument.
		/// </summary>
		public DataTable Load(System.Data.DataTable systemDataTable)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			DataTable userDataTable = dao.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			// LoadUserData gets the key and deleted-flag column names; the other overloads add a
			// column and value or list to narrow which system rows the merge covers.
			systemDataTable = dao.LoadUserData(systemDataTable, userDataTable, FIELD_THREADID, FIELD_THREADISDELETED);

			dao = null;
			userDataTable = null;

			return systemDataTable;
		}
		/// <summary>
		/// Loads the single user row with the given THREADID and merges it, passing the id on so
		/// LoadUserData can narrow the merge to that row.
		/// </summary>
		public DataTable Load(System.Data.DataTable systemDataTable, int id)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[1];
			System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(this.THREADID_PARAMETERNAME, id);
			parameters[this.THREADID_INDEX] = parameter;

			DataTable userDataTable = dao.GetUserDataTable(SP_SELECT, parameters, this.TABLE_NAME);

			// The id is given to LoadUserData as well as to the query, so the merge and the fetch
			// agree on the one row.
			systemDataTable = dao.LoadUserData(systemDataTable, userDataTable, this.FIELD_THREADID, this.FIELD_THREADISDELETED, id);

			dao = null;
			userDataTable = null;

			return systemDataTable;
		}
		/// <summary>
		/// Loads the user rows with the given THREADNAME and merges them, passing the name column
		/// and value on to LoadUserData.
		/// </summary>
		public DataTable Load(System.Data.DataTable systemDataTable, string name)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[1];
			System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(this.THREADNAME_PARAMETERNAME, name);
			parameters[this.THREADID_INDEX] = parameter;

			DataTable userDataTable = dao.GetUserDataTable(SP_SELECT_BYNAME, parameters, this.TABLE_NAME);

			systemDataTable = dao.LoadUserData(systemDataTable, userDataTable, this.FIELD_THREADID, this.FIELD_THREADISDELETED, this.FIELD_THREADNAME, name);

			dao = null;
			userDataTable = null;
			commonFormatFunctions = null;

			return systemDataTable;
		}
		/// <summary>
		/// Loads user threads for a comma-separated brand id list together with an included flag.
		/// Both values go to THREAD_SELECT_BYBRANDS_ISINCLUDED as parameters.
		/// </summary>
		public DataTable Load(System.Data.DataTable systemDataTable, bool isIncluded, string brandIDList)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[2];
			System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(this.BRANDIDSLIST_PARAMETERNAME, brandIDList);
			// THREADID_INDEX and THREADBRANDID_INDEX are used here only as slots 0 and 1 of the
			// two-element array.
			parameters[this.THREADID_INDEX] = parameter;

			parameter = new System.Data.OleDb.OleDbParameter(this.BRANDISINCLUDED_PARAMETERNAME, isIncluded);
			parameters[this.THREADBRANDID_INDEX] = parameter;

			DataTable userDataTable = dao.GetUserDataTable(SP_SELECT_BYBRANDS_ISINCLUDED, parameters, this.TABLE_NAME);

			systemDataTable = dao.LoadUserData(systemDataTable, userDataTable, this.FIELD_THREADID, this.FIELD_THREADISDELETED);

			dao = null;
			userDataTable = null;

			return systemDataTable;
		}
		/// <summary>
		/// Colour search over a brand id list. It converts the swatch and percentage into channel
		/// bounds and calls the full Load with no name, colour or exclusion filters and no row
		/// limit.
		/// </summary>
		public DataTable Load(System.Data.DataTable systemDataTable, int threadID, string brandIDList, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated)
		{
			// For example, swatch "200,100,50" at 10 gives red 175 to 225, green 75 to 125 and
			// blue 25 to 75.
			int[] limits = getColorLimits(swatch, matchingPercentage);
			string threadName = "";
			string threadColor = "";
			bool isInInventory = false;
			bool sameAsInventory = true;
			string notIDsList = "";
			int number = 0;
			int notThreadID = 0;
			bool limitMatches = false;

			DataTable dataTable = this.Load(systemDataTable, threadID, brandIDList, colorFamilyID, threadName, threadColor, limits[REDMIN_INDEX], limits[REDMAX_INDEX], limits[GREENMIN_INDEX], limits[GREENMAX_INDEX], limits[BLUEMIN_INDEX], limits[BLUEMAX_INDEX], isInInventory, sameAsInventory, notIDsList, includeVariegated, number, limitMatches, notThreadID);
			return dataTable;
		}
		/// <summary>
		/// Same colour search, but for a single brand. A brandID of 0 is widened by getBrandIDsList
		/// to every included brand, with type, weight and spool all left at 0.
		/// </summary>
		public DataTable Load(System.Data.DataTable systemDataTable, int threadID, int brandID, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated)
		{
			int[] limits = getColorLimits(swatch, matchingPercentage);
			int brandTypeID = 0;
			int brandWeightID = 0;
			int brandSpoolID = 0;
			// A non-zero brandID becomes a one-item list, such as "12"; only 0 triggers the brand
			// lookup.
			string brandIDList = getBrandIDsList(brandID, brandTypeID, brandWeightID, brandSpoolID);
			string threadName = "";
			string threadColor = "";
			bool isInInventory = false;
			bool sameAsInventory = true;
			string notIDsList = "";
			int number = 0;
			int notThreadID = 0;
			bool limitMatches = false;

			DataTable dataTable = this.Load(systemDataTable, threadID, brandIDList, colorFamilyID, threadName, threadColor, limits[REDMIN_INDEX], limits[REDMAX_INDEX], limits[GREENMIN_INDEX], limits[GREENMAX_INDEX], limits[BLUEMIN_INDEX], limits[BLUEMAX_INDEX], isInInventory, sameAsInventory, notIDsList, includeVariegated, number, limitMatches, notThreadID);
			return dataTable;
		}
		/// <summary>
		/// Runs the colour-match query, filters its rows in memory with limitResults, keeps the
		/// result in currentDataTable and then merges it into the system table.
		/// </summary>
		public DataTable Load(System.Data.DataTable systemDataTable, int threadID, string brandIDsList, int colorFamilyID, string threadName, string threadColor, int redMin, int redMax, int greenMin, int greenMax, int blueMin, int blueMax, bool isInInventory, bool sameAsInventory, string inventoryChartIDsList, bool includeVariegated, int numberOfRows, bool limitMatches, int notThreadID)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			// Fifteen slots, of which only slots 4 to 9 are filled below; the rest stay null.
			System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[15];
			System.Data.OleDb.OleDbParameter parameter = null;

			string sprocName = "";
			string whereClause = "";

			// A bound of 0 adds no parameter. A minimum clamped to 0, for example red 10 with
			// range 25, therefore sends nothing for that side.
			if(redMin != 0)
			{
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADREDMIN_PARAMETERNAME, redMin);
				parameters[this.THREADCOLOR_INDEX] = parameter;
			}
			if(redMax != 0)
			{
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADREDMAX_PARAMETERNAME, redMax);
				parameters[this.THREADRED_INDEX] = parameter;
			}
			if(greenMin != 0)
			{
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADGREENMIN_PARAMETERNAME, greenMin);
				parameters[this.THREADGREEN_INDEX] = parameter;
			}
			if(greenMax != 0)
			{
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADGREENMAX_PARAMETERNAME, greenMax);
				parameters[this.THREADBLUE_INDEX] = parameter;
			}
			if(blueMin != 0)
			{
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADBLUEMIN_PARAMETERNAME, blueMin);
				parameters[this.THREADSWATCH_INDEX] = parameter;
			}
			if(blueMax != 0)
			{
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADBLUEMAX_PARAMETERNAME, blueMax);
				parameters[this.THREADISVARIEGATED_INDEX] = parameter;
			}
			
			if(whereClause != "")
			{
				if(whereClause.Substring(0, 3) == "AND")
				{
					whereClause = whereClause.Substring(3);
				}
			}
			if(whereClause == "")
			{
				sprocName = this.SP_SELECT_ALL;
			}
			else
			{
				sprocName = sprocName + this.SP_SELECT_MATCHES + whereClause;
			}

			// The array goes through RemoveNullParameters before the call, so the unfilled slots
			// are dealt with before the query runs.
			parameters = dao.RemoveNullParameters(parameters);
			DataTable userDataTable = dao.GetUserDataTable(sprocName, parameters, this.TABLE_NAME);
			// Name, colour, brand, inventory, variegated and exclusion filters are applied here on
			// the fetched rows, not in the query.
			userDataTable = limitResults(userDataTable, threadID, brandIDsList, colorFamilyID, threadName, threadColor, sameAsInventory, inventoryChartIDsList, includeVariegated, numberOfRows, limitMatches, notThreadID);

			// The table is renamed and its changes accepted before it is kept, so currentDataTable
			// starts with every row Unchanged.
			if(userDataTable != null)
			{
				userDataTable.TableName = this.TABLE_NAME;
				currentDataTable = userDataTable;
				currentDataTable.AcceptChanges();
			}
			systemDataTable = dao.LoadUserData(systemDataTable, userDataTable, this.FIELD_THREADID, this.FIELD_THREADISDELETED);

			dao = null;
			return systemDataTable;
		}
		/// <summary>
		/// Builds a DataTable.Select filter from the arguments, with each condition added only if
		/// its column exists in the fetched table. It then passes the matching rows, limitMatches
		/// and numberOfRows to GetDataTableFromDataRows to build the returned table.
		/// </summary>
		public DataTable limitResults(DataTable userDataTable, int threadID, string brandIDsList, int colorFamilyID, string threadName, string threadColor, bool sameAsInventory, string inventoryChartIDsList, bool includeVariegated, int numberOfRows, bool limitMatches, int notThreadID)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			string and = "AND ";
			string addedWhereClause = "";

			// An empty list adds no brand filter. The list is inserted as-is into an IN
			// expression, so it must be comma-separated numbers, such as "3,7".
			if(brandIDsList != "")
			{
				if(userDataTable.Columns.Contains(this.FIELD_THREADBRANDID))
				{
					addedWhereClause = addedWhereClause + and + this.FIELD_THREADBRANDID + " IN (" + brandIDsList + ")";
				}
			}
			if(colorFamilyID != 0)
			{
				if(userDataTable.Columns.Contains(this.FIELD_THREADCOLORFAMILYID))
				{
					// Convert(..., 'System.Int32') makes the comparison numeric even when the
					// column holds the id as text.
					addedWhereClause = addedWhereClause + and + "Convert(" + this.FIELD_THREADCOLORFAMILYID + ", 'System.Int32') = " + colorFamilyID;
				}
			}
			if(threadName != "")
			{
				if(userDataTable.Columns.Contains(this.FIELD_THREADNAME))
				{
					// Quotes are doubled so a name such as O'Hara stays a valid string literal in
					// the Select expression.
					addedWhereClause = addedWhereClause + and + this.FIELD_THREADNAME + " = '" + (threadName ?? "").Replace("'", "''") + "'";
				}
			}
			if(threadColor != "")
			{
				if(userDataTable.Columns.Contains(this.FIELD_THREADCOLOR))
				{
					addedWhereClause = addedWhereClause + and + this.FIELD_THREADCOLOR + " = '" + (threadColor ?? "").Replace("'", "''") + "'";
				}
			}

			// This filter has no zero check, so whenever the column is present the rows are
			// limited to that threadID, including a threadID of 0.
			if(userDataTable.Columns.Contains(this.FIELD_INVENTORYTHREADTHREADID))
			{
				addedWhereClause = addedWhereClause + and + "Convert(" + this.FIELD_INVENTORYTHREADTHREADID + ", 'System.Int32') = " + threadID;
			}

			if(inventoryChartIDsList != "")
			{
				if(userDataTable.Columns.Contains(this.FIELD_INVENTORYID))
				{
					addedWhereClause = addedWhereClause + and + this.FIELD_INVENTORYID + " IN (" + inventoryChartIDsList + ")";
				}
			}

			// Variegated rows are dropped unless includeVariegated is true; rows whose flag
			// converts to 1 fail the "= 0" test.
			if(includeVariegated == false && userDataTable.Columns.Contains(this.FIELD_THREADISVARIEGATED))
			{
				addedWhereClause = addedWhereClause + and + "Convert(" + this.FIELD_THREADISVARIEGATED + ", 'System.Int32') = " + 0;
			}

			if(notThreadID != 0)
			{
				if(userDataTable.Columns.Contains(this.FIELD_THREADID))
				{
					addedWhereClause = addedWhereClause + and + "Convert(" + this.FIELD_THREADID + ", 'System.Int32') <> " + notThreadID;
				}
			}

			// Every condition is added with a leading "AND ", so only the first has to be
			// stripped: "AND THREADBRANDID IN (3,7)" becomes "THREADBRANDID IN (3,7)".
			if(addedWhereClause != "")
			{
				if(addedWhereClause.Substring(0, and.Length) == and)
				{
					addedWhereClause = addedWhereClause.Substring(and.Length);
				}
			}

			// With no conditions the filter is an empty string, and DataTable.Select then returns
			// all rows.
			DataRow[] rows = userDataTable.Select(addedWhereClause);
			DataTable updatedDataTable = dao.GetDataTableFromDataRows(userDataTable, rows, limitMatches, numberOfRows, this.TABLE_NAME);

			dao = null;
			return updatedDataTable;
		}
		/// <summary>
		/// Loads user threads for one brand and merges them, passing the brand column and id so
		/// LoadUserData can narrow the merge to that brand.
		/// </summary>
		public System.Data.DataTable LoadByBrand(System.Data.DataTable systemDataTable, int brandid)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[1];

			System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(THREADBRANDID_PARAMETERNAME, brandid);
			parameters[this.THREADID_INDEX] = parameter;

			System.Data.DataTable userDataTable = dao.GetUserDataTable(SP_SELECT_BYBRAND, parameters, this.TABLE_NAME);

			systemDataTable = dao.LoadUserData(systemDataTable, userDataTable, this.FIELD_THREADID, this.FIELD_THREADISDELETED, this.FIELD_THREADBRANDID, brandid);

			dao = null;

			return systemDataTable;
		}
		/// <summary>
		/// An empty list skips the query and returns the system table unchanged. Otherwise the list
		/// goes to the query and to LoadUserData, with "," given as its separator.
		/// </summary>
		public System.Data.DataTable LoadByBrands(System.Data.DataTable systemDataTable, string brandIDList)
		{
			if(brandIDList != "")
			{
				easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

				System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[1];

				System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(this.BRANDIDSLIST_PARAMETERNAME, brandIDList);
				parameters[this.THREADID_INDEX] = parameter;

				System.Data.DataTable userDataTable = dao.GetUserDataTable(this.SP_SELECT_BYBRANDS, parameters, this.TABLE_NAME);

				systemDataTable = dao.LoadUserData(systemDataTable, userDataTable, this.FIELD_THREADID, this.FIELD_THREADISDELETED, this.FIELD_THREADBRANDID, brandIDList, ",");

				dao = null;
				userDataTable = null;
			}
			return systemDataTable;
		}
		/// <summary>
		/// An empty id list returns the system table untouched. Otherwise numberOfRows travels as
		/// the second parameter, and the list is passed again to LoadUserData, split on ",".
		/// </summary>
		public System.Data.DataTable LoadByList(System.Data.DataTable systemDataTable, string threadIDList, int numberOfRows)
		{
			if(threadIDList != "")
			{
				easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

				System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[2];

				System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(this.THREADIDSLIST_PARAMETERNAME, threadIDList);
				parameters[this.THREADID_INDEX] = parameter;
				parameter = new System.Data.OleDb.OleDbParameter(this.NUMBEROFROWS_PARAMETERNAME, numberOfRows);
				parameters[this.THREADBRANDID_INDEX] = parameter;

				System.Data.DataTable userDataTable = dao.GetUserDataTable(this.SP_SELECT_BYTHREADS, parameters, this.TABLE_NAME);

				systemDataTable = dao.LoadUserData(systemDataTable, userDataTable, this.FIELD_THREADID, this.FIELD_THREADISDELETED, this.FIELD_THREADID, threadIDList, ",");

				dao = null;
				userDataTable = null;
			}
			return systemDataTable;
		}

		/// <summary>
		/// Writes every Added, Modified or Deleted row of the system table to the store, then
		/// accepts the changes. It returns true whatever the individual writes report.
		/// </summary>
		public bool Save(System.Data.DataTable systemDataTable)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			// A snapshot of the stored rows taken before any write; Update compares against it to
			// decide whether a row needs sending.
			DataTable userDataTable = dao.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			if(systemDataTable != null)
			{
				foreach(System.Data.DataRow systemDataRow in systemDataTable.Rows)
				{
					// Unchanged rows are skipped. Detached rows reach SaveData, but it has no case
					// for them.
					if(systemDataRow.RowState != System.Data.DataRowState.Unchanged)
					{
						userDataTable = SaveData(userDataTable, systemDataRow);
					}
				}
			}
			if(systemDataTable != null)
			{
				// AcceptChanges must come after the loop. It resets every RowState and removes
				// Deleted rows, which SaveData relies on to pick the operation.
				systemDataTable.AcceptChanges();
			}
			currentDataTable = systemDataTable;

			dao = null;
			userDataTable = null;
			return true;
		}
		/// <summary>
		/// Saves only the system row with the given THREADID. Unlike Save(DataTable), it does not
		/// accept changes, so the row keeps its state for later saves.
		/// </summary>
		public System.Data.DataTable Save(System.Data.DataTable systemDataTable, int id)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[1];

			System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(this.THREADID_PARAMETERNAME, id);
			parameters[this.THREADID_INDEX] = parameter;

			DataTable userDataTable = dao.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

			if(systemDataTable != null)
			{
				if(systemDataTable.Columns.Contains(FIELD_THREADID))
				{
					// Select sees only current rows, so a row already marked Deleted is not found
					// here and nothing is written for it. If several rows match, only the first is
					// saved.
					System.Data.DataRow[] systemDataRows = systemDataTable.Select(FIELD_THREADID + " = " + id);
					if(systemDataRows.Length > 0)
					{
						userDataTable = SaveData(userDataTable, systemDataRows[0]);
					}
				}
			}

			dao = null;
			userDataTable = null;
			return systemDataTable;
		}
		/// <summary>
		/// Saves only the first system row whose THREADNAME matches. As with Save by id, row states
		/// are left as they are.
		/// </summary>
		public System.Data.DataTable Save(System.Data.DataTable systemDataTable, string name)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[1];

			System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(this.THREADNAME_PARAMETERNAME, name);
			parameters[this.THREADID_INDEX] = parameter;

			DataTable userDataTable = dao.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);

			if(systemDataTable != null)
			{
				if(systemDataTable.Columns.Contains(FIELD_THREADNAME))
				{
					// The name goes through FormatStringForSave before it is placed in the quoted
					// filter literal.
					System.Data.DataRow[] systemDataRows = systemDataTable.Select(FIELD_THREADNAME + " = '" + commonFormatFunctions.FormatStringForSave(name) + "'");
					if(systemDataRows.Length > 0)
					{
						userDataTable = SaveData(userDataTable, systemDataRows[0]);
					}
				}
			}
			dao = null;
			userDataTable = null;
			commonFormatFunctions = null;
			return systemDataTable;
		}

		/// <summary>
		/// Chooses the write from the row state; any other state leaves the table as it is and
		/// writes nothing.
		/// </summary>
		private DataTable SaveData(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
		{
			switch(systemDataRow.RowState)
			{
				case System.Data.DataRowState.Added:
					userDataTable = this.Create(userDataTable, systemDataRow);
					break;
				case System.Data.DataRowState.Modified:
					userDataTable = this.Update(userDataTable, systemDataRow);
					break;
				// A row already in the Deleted state is deleted by its original id inside Delete,
				// because reading its current values would throw DeletedRowInaccessibleException.
				case System.Data.DataRowState.Deleted:
					userDataTable = this.Delete(userDataTable, systemDataRow);
					break;
			}
			return userDataTable;
		}
		private bool SaveData(string sqlScript)
		{
			bool rv = false;
			string connectionString = "";

			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
			if(saveSystemThreads == true)
			{
				connectionString = dao.SystemConnectionString;
			}
			else
			{
				connectionString = dao.UserConnectionString;
			}
			rv = dao.ExecuteScript(sqlScript, connectionString);
			dao = null;
			return rv;
		}
		/// <summary>
		/// Insert entry point for Added rows. The change code text is the enum member name in upper
		/// case, "ADD".
		/// </summary>
		private DataTable Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
		{
			string currentChangeCodeText = System.Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

			userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
			return userDataTable;
		}
		/// <summary>
		/// Inserts the row, or forwards to Update when THREADID already exists in the store. Either
		/// way the stored row ends up matching the system row.
		/// </summary>
		private DataTable Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
		{
			int id = System.Convert.ToInt32(systemDataRow[FIELD_THREADID].ToString());

			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();


			// Exists runs its own SP_SELECT query, so each create costs one extra round trip
			// before the insert.
			bool alreadyExists = this.Exists(id);

			if(alreadyExists == true)
			{
				userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				// Eleven slots filled in THREAD column order from ID to ISDELETED; OleDb binds
				// parameters by position, so this order is what the procedure receives.
				System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[11];

				System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(this.THREADID_PARAMETERNAME, systemDataRow[this.FIELD_THREADID]);
				parameters[this.THREADID_INDEX] = parameter;
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADBRANDID_PARAMETERNAME, systemDataRow[this.FIELD_THREADBRANDID]);
				parameters[this.THREADBRANDID_INDEX] = parameter;
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADCOLORFAMILYID_PARAMETERNAME, systemDataRow[this.FIELD_THREADCOLORFAMILYID]);
				parameters[this.THREADCOLORFAMILYID_INDEX] = parameter;
				// Text columns go through FormatStringForSave, while the swatch is passed as plain
				// text and the flags as raw row values.
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_THREADNAME].ToString()));
				parameters[this.THREADNAME_INDEX] = parameter;
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADCOLOR_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_THREADCOLOR].ToString()));
				parameters[this.THREADCOLOR_INDEX] = parameter;
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADRED_PARAMETERNAME, systemDataRow[this.FIELD_RED]);
				parameters[this.THREADRED_INDEX] = parameter;
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADGREEN_PARAMETERNAME, systemDataRow[this.FIELD_GREEN]);
				parameters[this.THREADGREEN_INDEX] = parameter;
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADBLUE_PARAMETERNAME, systemDataRow[this.FIELD_BLUE]);
				parameters[this.THREADBLUE_INDEX] = parameter;
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADSWATCH_PARAMETERNAME, systemDataRow[this.FIELD_THREADSWATCH].ToString());
				parameters[this.THREADSWATCH_INDEX] = parameter;
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADISVARIEGATED_PARAMETERNAME, systemDataRow[this.FIELD_THREADISVARIEGATED]);
				parameters[this.THREADISVARIEGATED_INDEX] = parameter;
				parameter = new System.Data.OleDb.OleDbParameter(this.THREADISDELETED_PARAMETERNAME, systemDataRow[this.FIELD_THREADISDELETED]);
				parameters[this.THREADISDELETED_INDEX] = parameter;

				// The insert goes to the system store only when saveSystemThreads is set.
				string connectionString = dao.UserConnectionString;
				if(this.saveSystemThreads == true)
				{
					connectionString = dao.SystemConnectionString;
				}

				bool success = dao.ExecuteSproc(SP_INSERT, parameters, connectionString);
			}
			dao = null;
			commonFormatFunctions = null;
			return userDataTable;
		}
		/// <summary>
		/// Update entry point for Modified rows, with change code text "CHANGE".
		/// </summary>
		private DataTable Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
		{
			string currentChangeCodeText = System.Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

			userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
			return userDataTable;
		}
		/// <summary>
		/// Makes sure the row exists, inserting it first if needed, and then either deletes it,
		/// when ISDELETED is true, or sends SP_UPDATE if the row differs from the snapshot.
		/// </summary>
		private DataTable Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
		{
			int id = System.Convert.ToInt32(systemDataRow[FIELD_THREADID].ToString());

			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			// For a new id, Create runs, finds the id still missing and inserts it. Control then
			// returns here, and because the snapshot predates the insert, Find returns null and
			// the update is also sent.
			bool alreadyExists = this.Exists(id);
			if(alreadyExists == false)
			{
				userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
			}

			// A row flagged as deleted is handed to Delete instead of being updated.
			bool isDeleted = dao.ConvertStringToBoolean(systemDataRow[FIELD_THREADISDELETED].ToString());
			if(isDeleted == true)
			{
				userDataTable = this.Delete(userDataTable, systemDataRow);
			}
			else
			{
				// The lookup runs against the snapshot taken by the calling Save, not a fresh
				// query.
				System.Data.DataRow userDataRow = this.Find(userDataTable, id);
				bool isChanged = false;
				if(userDataRow != null)
				{
					isChanged = this.IsChanged(userDataRow, systemDataRow);
				}
				else
				{
					isChanged = true;
				}

				if(isChanged == true)
				{
					System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[11];

					System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(this.THREADID_PARAMETERNAME, systemDataRow[this.FIELD_THREADID]);
					parameters[this.THREADISDELETED_INDEX] = parameter;
					parameter = new System.Data.OleDb.OleDbParameter(this.THREADBRANDID_PARAMETERNAME, systemDataRow[this.FIELD_THREADBRANDID]);
					parameters[this.THREADID_INDEX] = parameter;
					parameter = new System.Data.OleDb.OleDbParameter(this.THREADCOLORFAMILYID_PARAMETERNAME, systemDataRow[this.FIELD_THREADCOLORFAMILYID]);
					parameters[this.THREADBRANDID_INDEX] = parameter;
					parameter = new System.Data.OleDb.OleDbParameter(this.THREADNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_THREADNAME].ToString()));
					parameters[this.THREADCOLORFAMILYID_INDEX] = parameter;
					parameter = new System.Data.OleDb.OleDbParameter(this.THREADCOLOR_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_THREADCOLOR].ToString()));
					parameters[this.THREADNAME_INDEX] = parameter;
					parameter = new System.Data.OleDb.OleDbParameter(this.THREADRED_PARAMETERNAME, systemDataRow[this.FIELD_RED]);
					parameters[this.THREADCOLOR_INDEX] = parameter;
					parameter = new System.Data.OleDb.OleDbParameter(this.THREADGREEN_PARAMETERNAME, systemDataRow[this.FIELD_GREEN]);
					parameters[this.THREADRED_INDEX] = parameter;
					parameter = new System.Data.OleDb.OleDbParameter(this.THREADBLUE_PARAMETERNAME, systemDataRow[this.FIELD_BLUE]);
					parameters[this.THREADGREEN_INDEX] = parameter;
					parameter = new System.Data.OleDb.OleDbParameter(this.THREADSWATCH_PARAMETERNAME, systemDataRow[this.FIELD_THREADSWATCH].ToString());
					parameters[this.THREADBLUE_INDEX] = parameter;
					parameter = new System.Data.OleDb.OleDbParameter(this.THREADISVARIEGATED_PARAMETERNAME, dao.ConvertBooleanToInt(dao.ConvertStringToBoolean(systemDataRow[this.FIELD_THREADISVARIEGATED].ToString())));
					parameters[this.THREADSWATCH_INDEX] = parameter;
					parameter = new System.Data.OleDb.OleDbParameter(this.THREADISDELETED_PARAMETERNAME, dao.ConvertBooleanToInt(dao.ConvertStringToBoolean(systemDataRow[this.FIELD_THREADISDELETED].ToString())));
					parameters[this.THREADISVARIEGATED_INDEX] = parameter;

					string connectionString = dao.UserConnectionString;
					if(this.saveSystemThreads == true)
					{
						connectionString = dao.SystemConnectionString;
					}

					bool success = dao.ExecuteSproc(SP_UPDATE, parameters, connectionString);
				}
			}

			dao = null;
			commonFormatFunctions = null;
			return userDataTable;
		}
		/// <summary>
		/// Removes a stored thread with SP_DELETE. A live row is first flagged as deleted and
		/// inserted if missing; a row already Deleted is removed by its original THREADID.
		/// </summary>
		private DataTable Delete(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
			string currentChangeCodeText = System.Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

			if(systemDataRow.RowState != System.Data.DataRowState.Deleted)
			{
				int id = System.Convert.ToInt32(systemDataRow[this.FIELD_THREADID].ToString());
				// The flag is set before the Create call, so a row inserted here is stored already
				// marked as deleted.
				systemDataRow[this.FIELD_THREADISDELETED] = true;
				bool alreadyExists = this.Exists(id);
				if(alreadyExists == false)
				{
					userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
				}

				System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[1];

				System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(THREADID_PARAMETERNAME, systemDataRow[this.FIELD_THREADID]);
				parameters[this.THREADID_INDEX] = parameter;

				bool success = dao.ExecuteSproc(SP_DELETE, parameters, dao.UserConnectionString);
			}
			else
			{
				System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[1];
				parameters[this.THREADID_INDEX] = new System.Data.OleDb.OleDbParameter(THREADID_PARAMETERNAME, systemDataRow[this.FIELD_THREADID, System.Data.DataRowVersion.Original]);
				bool success = dao.ExecuteSproc(SP_DELETE, parameters, dao.UserConnectionString);
			}
			dao = null;

			return userDataTable;
		}
		/// <summary>
		/// Queries the store for one id and filters the result again by THREADID. It returns an
		/// empty array, never null, when there is no match, provided the query returns a table.
		/// </summary>
		public System.Data.DataRow[] Find(int id)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[1];

			System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(THREADID_PARAMETERNAME, id);
			parameters[this.THREADID_INDEX] = parameter;

			DataTable userDataTable = dao.GetUserDataTable(SP_SELECT, parameters, this.TABLE_NAME);
			System.Data.DataRow[] userDataRows = userDataTable.Select(FIELD_THREADID + " = " + id);

			dao = null;
			userDataTable = null;

			return userDataRows;
		}
		/// <summary>
		/// Returns the first row in the given table with that THREADID, or null when there is none.
		/// No query is run.
		/// </summary>
		public System.Data.DataRow Find(System.Data.DataTable userDataTable, int id)
		{
			System.Data.DataRow userDataRow = null;
			System.Data.DataRow[] userDataRows = userDataTable.Select(FIELD_THREADID + " = " + id);
			if(userDataRows != null)
			{
				if(userDataRows.Length > 0)
				{
					userDataRow = userDataRows[0];
				}
			}
			return userDataRow;
		}

		/// <summary>
		/// True when the store query for the id returns at least one row. Each call is a separate
		/// round trip.
		/// </summary>
		public bool Exists(int id)
		{
			bool rv = false;
			System.Data.DataRow[] userDataRows = this.Find(id);
			if(userDataRows.Length > 0)
			{
				rv = true;
			}
			return rv;
		}

		/// <summary>
		/// A non-zero brandID becomes the list on its own. Otherwise the included brands loaded by
		/// Brands.Load are joined with commas, and "0" stands in when none are included.
		/// </summary>
		private string getBrandIDsList(int brandID, int brandTypeID, int brandWeightID, int brandSpoolID)
		{
			string brandIDsList = "";

			string delimiter = ",";

			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			if(brandID != 0)
			{
				brandIDsList = brandID.ToString();
			}
			else
			{
				Brands brands = new Brands();
				System.Data.DataTable dataTable = brands.Load(brandTypeID, brandWeightID, brandSpoolID, true);

				foreach(System.Data.DataRow dataRow in dataTable.Rows)
				{
					// Rows whose included flag does not parse as true are left out. The flag text
					// must be "True" or "False", or Convert.ToBoolean throws.
					if(System.Convert.ToBoolean(dataRow[brands.FIELD_BRANDISINCLUDED].ToString()) == true)
					{
						brandIDsList = brandIDsList + dataRow[brands.FIELD_BRANDID].ToString() + delimiter;
					}
				}
				// Removes the trailing comma, so "4,9," becomes "4,9".
				if(brandIDsList != "")
				{
					brandIDsList = brandIDsList.Substring(0, brandIDsList.Length - delimiter.Length);
				}
				if(brandIDsList == "")
				{
					brandIDsList = "0";
				}

				dataTable = null;
				brands = null;
			}
			return brandIDsList;
		}

		private string getColorWhereClause(string swatch, decimal matchingPercentage)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			string whereClause = "";

			int range = 255 - System.Convert.ToInt32(255 * matchingPercentage);

			string delimiter = "/";
			char[] delimiters1 = delimiter.ToCharArray();

			string delimiter2 = ",";
			char[] delimiters2 = delimiter2.ToCharArray();

			int red = 0;
			int green = 0;
			int blue = 0;

			if(swatch.IndexOf(delimiter) == -1)
			{
				string[] strColor = swatch.Split(delimiters2);
				red = System.Convert.ToInt32(strColor[0]);
				green = System.Convert.ToInt32(strColor[1]);
				blue = System.Convert.ToInt32(strColor[2]);

				whereClause = whereClause + getColorWhereClause(FIELD_RED, red, range);
				whereClause = whereClause + dao.SQLSCRIPT_OR + getColorWhereClause(FIELD_GREEN, green, range);
				whereClause = whereClause + dao.SQLSCRIPT_OR + getColorWhereClause(FIELD_BLUE, blue, range);
			}
			else
			{
				string[] colors = swatch.Split(delimiters1);
				for(int i = 0; i < colors.Length; i++)
				{
					string[] strColor = colors[i].Split(delimiters2);
					red = System.Convert.ToInt32(strColor[0]);
					green = System.Convert.ToInt32(strColor[1]);
					blue = System.Convert.ToInt32(strColor[2]);

					whereClause = whereClause + dao.SQLSCRIPT_LEFT_PARENTHESIS;
					whereClause = whereClause + getColorWhereClause(FIELD_RED, red, range);
					whereClause = whereClause + dao.SQLSCRIPT_OR + getColorWhereClause(FIELD_GREEN, green, range);
					whereClause = whereClause + dao.SQLSCRIPT_OR + getColorWhereClause(FIELD_BLUE, blue, range);
					whereClause = whereClause + dao.SQLSCRIPT_RIGHT_PARENTHESIS + dao.SQLSCRIPT_OR;
				}
				whereClause = whereClause.Substring(0, whereClause.Length - dao.SQLSCRIPT_OR.Length);
			}
			whereClause = dao.SQLSCRIPT_LEFT_PARENTHESIS + whereClause + dao.SQLSCRIPT_RIGHT_PARENTHESIS;

			dao = null;
			return whereClause;
		}
		private string getColorWhereClause(string fieldName, int color, int range)
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			string whereClause = "";

			int minRange = color - range;
			if(minRange < 0)
			{
				minRange = 0;
			}
			int maxRange = color + range;
			if(maxRange > 255)
			{
				maxRange = 255;
			}

			whereClause = dao.SQLSCRIPT_LEFT_PARENTHESIS + fieldName + " >= " + minRange + dao.SQLSCRIPT_AND + fieldName + " <= " + maxRange + dao.SQLSCRIPT_RIGHT_PARENTHESIS;

			dao = null;
			return whereClause;
		}

		/// <summary>
		/// Turns a swatch and a matching percentage into red, green and blue minimum and maximum
		/// bounds in 0 to 255, stored in slots REDMIN_INDEX to BLUEMAX_INDEX.
		/// </summary>
		private int[] getColorLimits(string swatch, decimal matchingPercentage)
		{
			int[] limits = new int[6];
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

			string delimiter1 = "/";
			char[] delimiters1 = delimiter1.ToCharArray();

			string delimiter2 = ",";
			char[] delimiters2 = delimiter2.ToCharArray();

			// The percentage comes in as 0 to 100. For example, 10 becomes 0.10, and (int)(255 *
			// 0.10) gives a range of 25. A percentage of 0 gives range 0, so each bound equals the
			// channel value.
			if(matchingPercentage > 0)
			{
				matchingPercentage = matchingPercentage / 100;
			}
			int range = (int)(255 * matchingPercentage);

			// A single swatch is read from this comma split; a part that is missing or rejected by
			// dao.isNumber leaves that channel at 0.
			string[] colors = swatch.Split(delimiters2);
			if(swatch.IndexOf(delimiter1) == -1)
			{
				string[] strColor = swatch.Split(delimiters2);
				int red = 0;
				int green = 0;
				int blue = 0;

				if(colors.Length > 0)
				{
					if(dao.isNumber(colors[0]) == true)
					{
						red = System.Convert.ToInt32(colors[0]);
					}
				}
				if(colors.Length > 1)
				{
					if(dao.isNumber(colors[1]) == true)
					{
						green = System.Convert.ToInt32(colors[1]);
					}
				}
				if(colors.Length > 2)
				{
					if(dao.isNumber(colors[2]) == true)
					{
						blue = System.Convert.ToInt32(colors[2]);
					}
				}

				limits[REDMIN_INDEX] = getColorLimit_Min(red, range);
				limits[REDMAX_INDEX] = getColorLimit_Max(red, range);

				limits[GREENMIN_INDEX] = getColorLimit_Min(green, range);
				limits[GREENMAX_INDEX] = getColorLimit_Max(green, range);

				limits[BLUEMIN_INDEX] = getColorLimit_Min(blue, range);
				limits[BLUEMAX_INDEX] = getColorLimit_Max(blue, range);
			}
			else
			{
				// Several swatch colours are separated by "/". For "200,100,50/10,240,0" at range
				// 25, the bounds widen to red 0 to 225, green 75 to 255 and blue 0 to 75.
				string[] colors2 = swatch.Split(delimiters1);
				for(int i = 0; i < colors2.Length; i++)
				{
					string[] strColor = colors2[i].Split(delimiters2);
					int red = 0;
					int green = 0;
					int blue = 0;

					if(strColor.Length > 0)
					{
						if(dao.isNumber(strColor[0]) == true)
						{
							red = System.Convert.ToInt32(strColor[0]);
						}
					}
					if(strColor.Length > 1)
					{
						if(dao.isNumber(strColor[1]) == true)
						{
							green = System.Convert.ToInt32(strColor[1]);
						}
					}
					if(strColor.Length > 2)
					{
						if(dao.isNumber(strColor[2]) == true)
						{
							blue = System.Convert.ToInt32(strColor[2]);
						}
					}

					// The first swatch colour sets each minimum. A stored maximum of 0 counts as
					// "not yet set", so the next swatch colour's maximum simply replaces it rather
					// than being compared. After that, each limit keeps the
					// lowest minimum and the highest maximum across all swatch colours.
					if(i == 0)
					{
						limits[this.REDMIN_INDEX] = getColorLimit_Min(red, range);
					}
					else
					{
						int currentRedMin = getColorLimit_Min(red, range);
						if(currentRedMin < limits[this.REDMIN_INDEX])
						{
							limits[this.REDMIN_INDEX] = currentRedMin;
						}
					}
					if(limits[this.REDMAX_INDEX] == 0)
					{
						limits[this.REDMAX_INDEX] = getColorLimit_Max(red, range);
					}
					else
					{
						int currentRedMax = getColorLimit_Max(red, range);
						if(currentRedMax > limits[this.REDMAX_INDEX])
						{
							limits[this.REDMAX_INDEX] = currentRedMax;
						}
					}

					if(i == 0)
					{
						limits[this.GREENMIN_INDEX] = getColorLimit_Min(green, range);
					}
					else
					{
						int currentGreenMin = getColorLimit_Min(green, range);
						if(currentGreenMin < limits[this.GREENMIN_INDEX])
						{
							limits[this.GREENMIN_INDEX] = currentGreenMin;
						}
					}
					if(limits[this.GREENMAX_INDEX] == 0)
					{
						limits[this.GREENMAX_INDEX] = getColorLimit_Max(green, range);
					}
					else
					{
						int currentGreenMax = getColorLimit_Max(green, range);
						if(currentGreenMax > limits[this.GREENMAX_INDEX])
						{
							limits[this.GREENMAX_INDEX] = currentGreenMax;
						}
					}

					if(i == 0)
					{
						limits[this.BLUEMIN_INDEX] = getColorLimit_Min(blue, range);
					}
					else
					{
						int currentBlueMin = getColorLimit_Min(blue, range);
						if(currentBlueMin < limits[this.BLUEMIN_INDEX])
						{
							limits[this.BLUEMIN_INDEX] = currentBlueMin;
						}
					}
					if(limits[this.BLUEMAX_INDEX] == 0)
					{
						limits[this.BLUEMAX_INDEX] = getColorLimit_Max(blue, range);
					}
					else
					{
						int currentBlueMax = getColorLimit_Max(blue, range);
						if(currentBlueMax > limits[this.BLUEMAX_INDEX])
						{
							limits[this.BLUEMAX_INDEX] = currentBlueMax;
						}
					}
				}
			}
			dao = null;
			return limits;
		}

		/// <summary>
		/// Lower bound clamped at 0. For example, 200 with range 25 gives 175, and 10 with range 25
		/// gives 0.
		/// </summary>
		private int getColorLimit_Min(int color, int range)
		{
			int limit = 0;
			if(color - range > 0)
			{
				limit = color - range;
			}
			else
			{
				limit = 0;
			}
			return limit;
		}
		/// <summary>
		/// Upper bound clamped at 255. For example, 100 with range 25 gives 125, and 240 with range
		/// 25 gives 255.
		/// </summary>
		private int getColorLimit_Max(int color, int range)
		{
			int limit = 0;
			if(color + range < 256)
			{
				limit = color + range;
			}
			else
			{
				limit = 255;
			}
			return limit;
		}

		/// <summary>
		/// Compares twelve columns, CHANGECODE included, by their string form; any difference makes
		/// the row count as changed. Both rows must have every one of these columns, or the DataRow
		/// indexer throws. If either row is null, the result is false.
		/// </summary>
		public bool IsChanged(System.Data.DataRow userDataRow, System.Data.DataRow systemDataRow)
		{
			bool rv = false;
			if(userDataRow != null && systemDataRow != null)
			{
				if(userDataRow[this.FIELD_THREADID].ToString() != systemDataRow[this.FIELD_THREADID].ToString() ||
					userDataRow[this.FIELD_THREADBRANDID].ToString() != systemDataRow[this.FIELD_THREADBRANDID].ToString() ||
					userDataRow[this.FIELD_THREADCOLORFAMILYID].ToString() != systemDataRow[this.FIELD_THREADCOLORFAMILYID].ToString() ||
					userDataRow[this.FIELD_THREADNAME].ToString() != systemDataRow[this.FIELD_THREADNAME].ToString() ||
					userDataRow[this.FIELD_THREADCOLOR].ToString() != systemDataRow[this.FIELD_THREADCOLOR].ToString() ||
					userDataRow[this.FIELD_RED].ToString() != systemDataRow[this.FIELD_RED].ToString() ||
					userDataRow[this.FIELD_GREEN].ToString() != systemDataRow[this.FIELD_GREEN].ToString() ||
					userDataRow[this.FIELD_BLUE].ToString() != systemDataRow[this.FIELD_BLUE].ToString() ||
					userDataRow[this.FIELD_THREADSWATCH].ToString() != systemDataRow[this.FIELD_THREADSWATCH].ToString() ||
					userDataRow[this.FIELD_THREADISVARIEGATED].ToString() != systemDataRow[this.FIELD_THREADISVARIEGATED].ToString() ||
					userDataRow[this.FIELD_THREADISDELETED].ToString() != systemDataRow[this.FIELD_THREADISDELETED].ToString() ||
					userDataRow[this.FIELD_CHANGECODE].ToString() != systemDataRow[this.FIELD_CHANGECODE].ToString()
					)
				{
					rv = true;
				}
			}
			return rv;
		}

		/// <summary>
		/// Passes the current nextID and the max-id procedure to dao.GetNextID and keeps the
		/// answer. Repeated calls on one instance chain from the last value returned.
		/// </summary>
		public int GetNextID()
		{
			easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
			nextID = dao.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_THREADID);

			dao = null;

			return nextID;
		}

		/// <summary>
		/// Seeds nextID with the caller's value before asking the handler, so the next id is worked
		/// out from that seed and not from what this instance held.
		/// </summary>
		public int GetNextID(int nextid)
		{
			nextID = nextid;
			nextID = GetNextID();
			return nextID;
		}
	}
}
