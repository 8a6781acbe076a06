/*
 * Looks up threads whose colour is close to a source thread or to an R,G,B swatch, and keeps the
 * result in DataTables that callers can extend and edit. Load and LoadAll fetch every thread
 * through easyThreadsSystemUserDAO_Handler, pass the table to UserMatchingThreads together with a
 * copy of this object's settings, and add inventory and display values. Load then makes
 * PERCENTAGEMATCH a computed column and filters it with an expression joined from the brand,
 * colour family, variegated, inventory, percentage and source-thread parts. Find, Add, Remove and
 * ResetRowIDs work on the shared currentDataTable, loading it first when it is missing or has
 * neither columns nor rows. The settings fields are read when a filter is built, and Load or
 * getMinsAndMaxs can change some of them.
 */
#region using
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite;
#endregion

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	/// <summary>
	/// Summary description for MatchingThreads.
	/// </summary>
	public class MatchingThreads
	{
		#region TABLE STUFF
		/// <summary>
		/// Load and LoadAll set it, and so do the overloads that take a DataTable. Find, the Add
		/// methods, Remove, ResetRowIDs, GetNextID and the no-argument SetForeignKeys all read it.
		/// </summary>
		public DataTable currentDataTable; //dataTable with all the data we worked with...
		/// <summary>
		/// LoadMatchingThreads fills this once through LoadAll and reuses it on later calls,
		/// recomputing only the percentage column and the filter.
		/// </summary>
		public DataTable currentMatchingDataTable; //dataTable with all the matching data for this thread...
		public readonly string TABLE_NAME = "MATCHINGTHREAD";
		public readonly string PLURAL_TABLE_NAME = "MATCHINGTHREADS";
		public readonly string BRAND_TABLE_NAME = "BRAND";
		public readonly string THREAD_TABLE_NAME = "THREAD";
		public readonly string MATCHINGTHREAD_TABLE_NAME = "MATCHINGTHREAD";
		public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM"; //the name of the CategoryItem DataTable...
		public readonly string INVENTORYMATCHINGTHREAD_TABLE_NAME = "INVENTORYMATCHINGTHREAD";
		public readonly string INVENTORYTHREAD_TABLE_NAME = "INVENTORYTHREAD";
		public readonly string FAVORITEMATCHINGTHREAD_TABLE_NAME = "FAVORITEMATCHINGTHREAD";
		public readonly string FAVORITETHREAD_TABLE_NAME = "FAVORITETHREAD";

		public readonly string FIELD_MATCHINGTHREADID = "MATCHINGTHREADID";
		public readonly string FIELD_MATCHINGTHREADBRANDID = "THREADBRANDID";
		public readonly string FIELD_BRANDDISPLAYNAME = "BRANDDISPLAYNAME";
		public readonly string FIELD_MATCHINGTHREADTHREADID = "THREADID";
		public readonly string FIELD_MATCHINGTHREADSWATCH = "THREADSWATCH";
		public readonly string FIELD_MATCHINGTHREADCOLOR = "THREADCOLOR";
		public readonly string FIELD_MATCHINGTHREADNAME = "THREADNAME";
		public readonly string FIELD_MATCHINGTHREADCOLORFAMILYID = "COLORFAMILYID";
		public readonly string FIELD_COLORFAMILYDISPLAYNAME = "COLORFAMILYDISPLAYNAME";
		public readonly string FIELD_MATCHINGTHREADRED = "RED";
		public readonly string FIELD_MATCHINGTHREADGREEN = "GREEN";
		public readonly string FIELD_MATCHINGTHREADBLUE = "BLUE";
		public readonly string FIELD_ISININVENTORY = "ISININVENTORY";
		public readonly string FIELD_INVENTORYAMOUNT = "INVENTORYAMOUNT";
		public readonly string FIELD_INVENTORYLOCATION = "INVENTORYLOCATION";
		public readonly string FIELD_INVENTORYNOTES = "INVENTORYNOTES";
		public readonly string FIELD_MATCHINGTHREADPERCENTAGEMATCH = "PERCENTAGEMATCH";
		public readonly string FIELD_MATCHINGTHREADISDELETED = "THREADISDELETED";

		public readonly string FIELD_BRANDID = "BRANDID";
		public readonly string FIELD_THREADID = "THREADID";
		public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
		public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
		public readonly string FIELD_INVENTORYMATCHINGTHREADID = "INVENTORYMATCHINGTHREADID";
		public readonly string FIELD_INVENTORYMATCHINGTHREADINVENTORYID = "INVENTORYMATCHINGTHREADINVENTORYID";
		public readonly string FIELD_INVENTORYTHREADTHREADID = "INVENTORYTHREADTHREADID";
		public readonly string FIELD_INVENTORYTHREADINVENTORYID = "INVENTORYTHREADINVENTORYID";
		public readonly string FIELD_FAVORITETHREADTHREADID = "FAVORITETHREADTHREADID";
		public readonly string FIELD_FAVORITETHREADFAVORITEID = "FAVORITETHREADFAVORITEID";
		public readonly string FIELD_FAVORITEMATCHINGTHREADID = "FAVORITEMATCHINGTHREADID";
		public readonly string FIELD_FAVORITEMATCHINGTHREADFAVORITEID = "FAVORITEMATCHINGTHREADFAVORITEID";

		public readonly string SP_SELECT = "THREAD_SELECT";
		public readonly string SP_SELECT_ALL = "THREAD_SELECT_ALL";
		public readonly string SP_SELECT_BYRGB = "MATCHINGTHREAD_SELECT_BYRGB";
		public readonly string SP_SELECT_BYBRANDS = "THREAD_SELECT_BYBRANDS";

		public readonly int MATCHINGTHREADID_INDEX = 0;
		public readonly int MATCHINGTHREADBRANDID_INDEX = 1;
		public readonly int MATCHINGTHREADCOLORFAMILYID_INDEX = 2;
		public readonly int MATCHINGTHREADNAME_INDEX = 3;
		public readonly int MATCHINGTHREADCOLOR_INDEX = 4;
		public readonly int MATCHINGTHREADRED_INDEX = 5;
		public readonly int MATCHINGTHREADGREEN_INDEX = 6;
		public readonly int MATCHINGTHREADBLUE_INDEX = 7;
		public readonly int MATCHINGTHREADSWATCH_INDEX = 8;
		public readonly int MATCHINGTHREADISVARIEGATED_INDEX = 9;
		public readonly int MATCHINGTHREADISDELETED_INDEX = 10;

		public readonly string MATCHINGTHREADID_PARAMETERNAME = "@ThreadID";
		public readonly string MATCHINGTHREADBRANDID_PARAMETERNAME = "@ThreadBrandID";
		public readonly string MATCHINGTHREADCOLORFAMILYID_PARAMETERNAME = "@ThreadColorFamilyID";
		public readonly string MATCHINGTHREADNAME_PARAMETERNAME = "@ThreadName";
		public readonly string MATCHINGTHREADCOLOR_PARAMETERNAME = "@ThreadColor";
		public readonly string MATCHINGTHREADRED_PARAMETERNAME = "@ThreadRed";
		public readonly string MATCHINGTHREADGREEN_PARAMETERNAME = "@ThreadGreen";
		public readonly string MATCHINGTHREADBLUE_PARAMETERNAME = "@ThreadBlue";
		public readonly string MATCHINGTHREADSWATCH_PARAMETERNAME = "@ThreadSwatch";
		public readonly string MATCHINGTHREADISVARIEGATED_PARAMETERNAME = "@ThreadOsVaroegated";
		public readonly string MATCHINGTHREADISDELETED_PARAMETERNAME = "@ThreadIsDeleted";

		public readonly string MATCHINGTHREADMATCHINGPERCENTAGE_PARAMETERNAME = "@MatchingPercentage";
		public readonly string MATCHINGTHREADIDSLIST_PARAMETERNAME = "@ThreadIDsList";
		public readonly string BRANDIDSLIST_PARAMETERNAME = "@BrandIDsList";
		public readonly string MATCHINGTHREADREDMIN_PARAMETERNAME = "@ThreadRedMin";
		public readonly string MATCHINGTHREADREDMAX_PARAMETERNAME = "@ThreadRedMax";
		public readonly string MATCHINGTHREADGREENMIN_PARAMETERNAME = "@ThreadGreenMin";
		public readonly string MATCHINGTHREADGREENMAX_PARAMETERNAME = "@ThreadGreenMax";
		public readonly string MATCHINGTHREADBLUEMIN_PARAMETERNAME = "@ThreadBlueMin";
		public readonly string MATCHINGTHREADBLUEMAX_PARAMETERNAME = "@ThreadBlueMax";
		public readonly string ISININVENTORY_PARAMETERNAME = "@IsInInventory";
		public readonly string SAMEASINVENTORY_PARAMETERNAME = "@SameAsInventory";
		public readonly string INVENTORYCHARTIDSLIST_PARAMETERNAME = "@InventoryChartIDsList";
		public readonly string INCLUDEVARIEGATED_PARAMETERNAME = "@IncludeVariegated";
		public readonly string NOTMATCHINGTHREADID_PARAMETERNAME = "@NotThreadID";
		public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
		public readonly string BRANDISINCLUDED_PARAMETERNAME = "@BrandIsIncluded";
		public readonly string REDMIN_PARAMETERNAME = "@RedMin";
		public readonly string REDMAX_PARAMETERNAME = "@RedMax";
		public readonly string GREENMIN_PARAMETERNAME = "@GreenMin";
		public readonly string GREENMAX_PARAMETERNAME = "@GreenMax";
		public readonly string BLUEMIN_PARAMETERNAME = "@BlueMin";
		public readonly string BLUEMAX_PARAMETERNAME = "@BlueMax";

		/// <summary>
		/// Positions of the six channel bounds in the array that both getMinsAndMaxs overloads
		/// return.
		/// </summary>
		public readonly int REDMIN_INDEX = 0;
		public readonly int REDMAX_INDEX = 1;
		public readonly int GREENMIN_INDEX = 2;
		public readonly int GREENMAX_INDEX = 3;
		public readonly int BLUEMIN_INDEX = 4;
		public readonly int BLUEMAX_INDEX = 5;
		#endregion
		#region GLOBAL VARIABLES/PROPERTIES

		/// <summary>
		/// Separator for the ID lists. getIncludedBrandIDList wraps every ID in it, as in ",3,", so
		/// that IndexOf can test whole IDs.
		/// </summary>
		string delimiter = ",";
		/// <summary>
		/// Each filter part starts with this text, and getFilterExpression removes it once from the
		/// front of the joined expression.
		/// </summary>
		string and = " AND ";

		/// <summary>
		/// Zero means the highest row ID has not been read yet. See GetNextID.
		/// </summary>
		int nextID = 0;
		int threadID = 0;
		/// <summary>
		/// Filled only by the inventory filter. It holds the current threadID when sourceForMatch is
		/// set, and is empty otherwise.
		/// </summary>
		string threadIDList = "";
		string swatch = "";
		int brandID = 0;
		string brandIDList = "";
		int brandTypeID = 0;
		int brandWeightID = 0;
		int brandSpoolSizeID = 0;
		int colorFamilyID = 0;
		bool includeVariegatedThreads = false;
		bool colorFamilyMatch = false;
		bool showOnlyInventory = false;
		bool sourceForMatch = false;
		string inventoryListIDs = "";
		/// <summary>
		/// May be given as a fraction such as 0.65 or as a whole percentage such as 65.
		/// getMinsAndMaxs rewrites a value above 1 here as value / 100.
		/// </summary>
		decimal matchingPercentage = 0;
		bool limitMatches = false;
		int maxMatches = 0;
		bool useMyFavoritesFirst = false;
		string favoritesListIDs = "";
		/// <summary>
		/// Public, and read only by LoadAll, which passes it on to UserMatchingThreads.
		/// </summary>
		public string includedBrandIDsList = "";


		#endregion
		#region Constructor(s)
		
		public MatchingThreads()
		{
		}

		public MatchingThreads(int threadid)
		{
			threadID = threadid;
		}
		
		/// <summary>
		/// Takes the sixteen settings in the same order in which Load and LoadAll pass them to the
		/// UserMatchingThreads constructor.
		/// </summary>
		public MatchingThreads(int threadid, int brandid, int brandtypeid, int brandweightid, 
			int brandspoolsizeid, int colorfamilyid, bool includevariegatedthreads, bool colorfamilymatch, 
			bool showonlyinventory, bool sourceformatch, string inventorylistids, decimal matchingpercentage,
			bool limitmatches, int maxmatches, bool usemyfavoritesfirst, string favoriteslistids)
		{
			threadID = threadid;
			brandID = brandid;
			brandTypeID = brandtypeid;
			brandWeightID = brandweightid;
			brandSpoolSizeID = brandspoolsizeid;
			colorFamilyID = colorfamilyid;
			includeVariegatedThreads = includevariegatedthreads;
			colorFamilyMatch = colorfamilymatch;
			showOnlyInventory = showonlyinventory;
			sourceForMatch = sourceformatch;
			inventoryListIDs = inventorylistids;
			matchingPercentage = matchingpercentage;
			limitMatches = limitmatches;
			maxMatches = maxmatches;
			useMyFavoritesFirst = usemyfavoritesfirst;
			favoritesListIDs = favoriteslistids;
		}
		#endregion

		#region Property(ies)
		/// <summary>
		/// Load and LoadMatchingThreads can overwrite this with the ID of a favourite's matching
		/// thread when UseMyFavoritesFirst is set.
		/// </summary>
		public int ThreadID
		{
			get { return threadID; }
			set { threadID = value; }
		}

		public string Swatch
		{
			get { return swatch; }
			set { swatch = value; }
		}

		public int BrandID
		{
			get { return brandID; }
			set { brandID = value; }
		}

		public string BrandIDList
		{
			get { return brandIDList; }
			set { brandIDList = value; }
		}

		public int BrandTypeID
		{
			get { return brandTypeID; }
			set { brandTypeID = value; }
		}

		public int BrandWeightID
		{
			get { return brandWeightID; }
			set { brandWeightID = value; }
		}

		public int BrandSpoolSizeID
		{
			get { return brandSpoolSizeID; }
			set { brandSpoolSizeID = value; }
		}

		public int ColorFamilyID
		{
			get { return colorFamilyID; }
			set { colorFamilyID = value; }
		}

		public bool IncludeVariegatedThreads
		{
			get { return includeVariegatedThreads; }
			set { includeVariegatedThreads = value; }
		}

		public bool ColorFamilyMatch
		{
			get { return colorFamilyMatch; }
			set { colorFamilyMatch = value; }
		}

		public bool ShowOnlyInventory
		{
			get { return showOnlyInventory; }
			set { showOnlyInventory = value; }
		}

		/// <summary>
		/// Load and LoadMatchingThreads clear this for a moment during their fallback search and
		/// set it back to true afterwards.
		/// </summary>
		public bool SourceForMatch
		{
			get { return sourceForMatch; }
			set { sourceForMatch = value; }
		}
		
		public string InventoryListIDs
		{
			get { return inventoryListIDs; }
			set { inventoryListIDs = value; }
		}

		public decimal MatchingPercentage
		{
			get { return matchingPercentage; }
			set { matchingPercentage = value; }
		}

		public bool LimitMatches
		{
			get { return limitMatches; }
			set { limitMatches = value; }
		}
		
		public int MaxMatches
		{
			get { return maxMatches; }
			set { maxMatches = value; }
		}
		
		public bool UseMyFavoritesFirst
		{
			get { return useMyFavoritesFirst; }
			set { useMyFavoritesFirst = value; }
		}
		
		public string FavoritesListIDs
		{
			get { return favoritesListIDs; }
			set { favoritesListIDs = value; }
		}
		#endregion
		#region LOADING THREADS STUFF
		/** Methods for Loading different kinds of DataTable(s)
		 *  Load() - Loads all of the data & returns that DataTable object...
		 *  Load(int id) - Loads all of the data & returns the requested rows...
		 */

		public DataTable Load()
		{
			DataTable dataTable = null;
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
			
			//see if we need to check the favorites table first...
			if (useMyFavoritesFirst == true) //use the Favorites list FIRST
			{
				// Only the first favourite row is used. It replaces the source thread and swatch,
				// and a percentage of 1 makes the filter accept only rows whose computed match is
				// at least 1. These changes stay on the instance after the call.
				DataRow[] dataRows = FindFavoriteThread(threadID);
				if (dataRows != null)
				{
					if (dataRows.Length > 0)
					{
						DataRow dataRow = dataRows[0];
						FavoriteThreads favoriteThreads = new FavoriteThreads();
						threadID = Convert.ToInt32(dataRow[favoriteThreads.FIELD_FAVORITETHREADMATCHTHREADID].ToString());
						this.Swatch = dataRow[favoriteThreads.FIELD_MATCHTHREADSWATCH].ToString();
						this.matchingPercentage = 1M;
						favoriteThreads = null;
					}
				}
			}
			//Always do the SELECT_ALL to get the data table...
    		dataTable = easyThreadsSystemUserDAOHandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			
			// UserMatchingThreads gets the settings after any favourite substitution above, so it
			// sees the new threadID and matchingPercentage.
			UserMatchingThreads userMatchingThreads = new UserMatchingThreads(threadID, brandID, brandTypeID, brandWeightID, brandSpoolSizeID, colorFamilyID, 
				includeVariegatedThreads, colorFamilyMatch, showOnlyInventory, sourceForMatch, inventoryListIDs, matchingPercentage, limitMatches, maxMatches, useMyFavoritesFirst, favoritesListIDs);
			userMatchingThreads.Swatch = this.Swatch;
			dataTable = userMatchingThreads.Load(dataTable);	
			
			dataTable = easyThreadsSystemUserDAOHandler.SetInventoryForeignValues(dataTable, FIELD_MATCHINGTHREADTHREADID, false); 
					
			// SetForeignKeys() works on currentDataTable, which is assigned only further down. At
			// this point it still holds whatever table the instance had before this call, or null
			// on the first load.
			SetForeignKeys();
			if(dataTable != null)
			{
				if (dataTable.Columns.Contains(FIELD_MATCHINGTHREADPERCENTAGEMATCH))
				{
					// The column becomes a per-row computed closeness to the source colour, so the
					// DESC sort below puts the closest threads first.
					dataTable.Columns[FIELD_MATCHINGTHREADPERCENTAGEMATCH].Expression = this.getExpression_MatchingPercentage();
				}

				
				string filterExpression = getFilterExpression();
				DataRow[] dataRows = null;

				//First try with the filter set to the sliders information
				//If not MatchThreads then it will look for anything thats close.
				try
				{
					// If the expression fails, for example because it names a column the table
					// lacks, the catch retries with an empty filter. That returns every row, still
					// sorted by match.
					dataRows = dataTable.Select(filterExpression, this.FIELD_MATCHINGTHREADPERCENTAGEMATCH + " DESC");
				
				}
				catch (Exception e)
				{
					String strErrorMessage = e.Message;
					String strErrorStack = e.StackTrace;
						
					try
					{
						filterExpression = "";
						dataRows = dataTable.Select(filterExpression, this.FIELD_MATCHINGTHREADPERCENTAGEMATCH + " DESC");
					}
					catch (Exception ex2)
					{
						String strErrorMessage2 = ex2.Message;
						String strErrorStack2 = ex2.StackTrace;
					}
				}

				//If we didnt get any records back but we want to match with the color family... lets search the entire set
				//and match the nearest...
				if (SourceForMatch && dataRows != null && dataRows.Length == 0)
				{
					SourceForMatch = false;
					try
					{
						filterExpression = getFilterExpression();
						dataRows = dataTable.Select(filterExpression, this.FIELD_MATCHINGTHREADPERCENTAGEMATCH + " DESC");
					}
					catch (Exception e)
					{
						String strErrorMessage = e.Message;
						String strErrorStack = e.StackTrace;
						
					}
					// Set back to true, not to its earlier value. This branch is entered only when
					// it was already true.
					SourceForMatch = true; 
				}

				// The returned table is built from the selected rows, passing limitMatches and
				// maxMatches to the handler. When the first search and its fallback both throw,
				// dataRows is still null here.
				dataTable = easyThreadsSystemUserDAOHandler.GetDataTableFromDataRows(dataTable, dataRows, limitMatches, maxMatches, TABLE_NAME);

				if (dataTable != null)
				{
					dataTable.TableName = TABLE_NAME;
					currentDataTable = dataTable;
					// Marks all loaded rows as unchanged, so the RowState values seen later show
					// only edits made after the load.
					currentDataTable.AcceptChanges();
				}			
			}

			easyThreadsSystemUserDAOHandler = null;

  		    return dataTable;
		}

		/// <summary>
		/// Returns the matching rows without building a new table and without the limitMatches cut
		/// that Load applies. It shares the favourite substitution and the select-with-fallback
		/// steps with Load.
		/// </summary>
		public DataRow[] LoadMatchingThreads()
		{

			//load matching dataTable...
			//get datarows...  
			DataRow[] dataRows = null;
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
			
			//see if we need to check the favorites table first...
			if (useMyFavoritesFirst == true) //use the Favorites list FIRST
			{
				DataRow[] favoriteDataRows = FindFavoriteThread(threadID);
				if (favoriteDataRows != null)
				{
					if (favoriteDataRows.Length > 0)
					{
						DataRow dataRow = favoriteDataRows[0];
						FavoriteThreads favoriteThreads = new FavoriteThreads();
						threadID = Convert.ToInt32(dataRow[favoriteThreads.FIELD_FAVORITETHREADMATCHTHREADID].ToString());
						this.Swatch = dataRow[favoriteThreads.FIELD_MATCHTHREADSWATCH].ToString();
						this.matchingPercentage = 1M;
						// getThreadDataRow returns null when the thread has no row. In that case
						// the rows are loaded below as usual.
						DataRow tmpDataRow = this.getThreadDataRow(threadID);
						// The rows returned are all rows of the table that holds the favourite's
						// thread row, not a search over the matching data.
						if (tmpDataRow != null) dataRows = tmpDataRow.Table.Select();
						favoriteThreads = null;
					}
				}
			}
			// Still null here when favourites are off, when no favourite matched, or when the
			// favourite's thread row was missing.
			if (dataRows == null)
			{
				DataTable dataTable = null;
				// Only the first call loads. Later calls reuse the cached table even if the
				// settings have changed since then.
				if (this.currentMatchingDataTable == null) currentMatchingDataTable = this.LoadAll();

				dataTable = this.currentMatchingDataTable;
				
			if (dataTable != null)
			{
				if (dataTable.Columns.Contains(FIELD_MATCHINGTHREADPERCENTAGEMATCH))
				{
					dataTable.Columns[FIELD_MATCHINGTHREADPERCENTAGEMATCH].Expression = this.getExpression_MatchingPercentage();
				}
				
				string filterExpression = getFilterExpression();

				//First try with the filter set to the sliders information
				//If not MatchThreads then it will look for anything thats close.
				try
				{
					dataRows = dataTable.Select(filterExpression, this.FIELD_MATCHINGTHREADPERCENTAGEMATCH + " DESC");
				
				}
				catch (Exception e)
				{
					String strErrorMessage = e.Message;
					String strErrorStack = e.StackTrace;
						
					try
					{
						filterExpression = "";
						dataRows = dataTable.Select(filterExpression, this.FIELD_MATCHINGTHREADPERCENTAGEMATCH + " DESC");
					}
					catch (Exception ex2)
					{
						String strErrorMessage2 = ex2.Message;
						String strErrorStack2 = ex2.StackTrace;
					}
				}

				//If we didnt get any records back but we want to match with the color family... lets search the entire set
				//and match the nearest...
				if (SourceForMatch && dataRows != null && dataRows.Length == 0)
				{
					SourceForMatch = false;
					try
					{
						filterExpression = getFilterExpression();
						dataRows = dataTable.Select(filterExpression, this.FIELD_MATCHINGTHREADPERCENTAGEMATCH + " DESC");
					}
					catch (Exception e)
					{
						String strErrorMessage = e.Message;
						String strErrorStack = e.StackTrace;
						
					}
					SourceForMatch = true; 
				}
			}
			
			}

			easyThreadsSystemUserDAOHandler = null;

  		    return dataRows;


		}


		/// <summary>
		/// Loads every thread with loadAllRows set and applies no filter, sort or limit here.
		/// Unlike Load, it passes includedBrandIDsList on to UserMatchingThreads.
		/// </summary>
		public DataTable LoadAll()
		{
			DataTable dataTable = null;
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();

			//Always do the SELECT_ALL to get the data table...
			dataTable = easyThreadsSystemUserDAOHandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			
			UserMatchingThreads userMatchingThreads = new UserMatchingThreads(threadID, brandID, brandTypeID, brandWeightID, brandSpoolSizeID, colorFamilyID, 
				includeVariegatedThreads, colorFamilyMatch, showOnlyInventory, sourceForMatch, inventoryListIDs, matchingPercentage, limitMatches, maxMatches, useMyFavoritesFirst, favoritesListIDs);
			userMatchingThreads.Swatch = this.Swatch;
			userMatchingThreads.includedBrandIDsList = this.includedBrandIDsList;
			Boolean loadAllRows = true;
			dataTable = userMatchingThreads.Load(dataTable, loadAllRows);	
			
			dataTable = easyThreadsSystemUserDAOHandler.SetInventoryForeignValues(dataTable, FIELD_MATCHINGTHREADTHREADID, false); 
					
			
			// As in Load, this runs on the earlier currentDataTable, because the new table is
			// assigned to that field only in the block below.
			SetForeignKeys();
			if(dataTable != null)
			{
				dataTable.TableName = TABLE_NAME;
				currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
			}

			easyThreadsSystemUserDAOHandler = null;

            return dataTable;
		}

		/// <summary>
		/// Sets threadID before loading, so the new value stays in place for the filters that later
		/// calls build.
		/// </summary>
		public DataTable Load(int id)
		{
			//set the object property... 
			threadID = id;

			//call the standard Load Method...
			DataTable dataTable = this.Load();	

			return dataTable;
		}


		#endregion
		#region
		/// <summary>
		/// Fills the brand name, thread details, colour family name and inventory columns of
		/// currentDataTable through the handler, using this class's field names.
		/// </summary>
		public void SetForeignKeys()
		{
			//create the easyThreadsSystemUserDAOHandler...
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();

			//add the Brand DisplayName value...
			easyThreadsSystemUserDAOHandler.SetForeignKeys_Brand(currentDataTable, FIELD_MATCHINGTHREADBRANDID, FIELD_BRANDDISPLAYNAME);
			//add the Thread DisplayName value...
			easyThreadsSystemUserDAOHandler.SetForeignKeys_Thread(currentDataTable, FIELD_MATCHINGTHREADTHREADID, FIELD_MATCHINGTHREADSWATCH, FIELD_MATCHINGTHREADCOLOR, FIELD_MATCHINGTHREADNAME, FIELD_MATCHINGTHREADCOLORFAMILYID);
			//add the ColorFamily DisplayName value...
			easyThreadsSystemUserDAOHandler.SetForeignKeys_ColorFamily(currentDataTable, FIELD_MATCHINGTHREADCOLORFAMILYID, FIELD_COLORFAMILYDISPLAYNAME);
			//add the Inventory information
			easyThreadsSystemUserDAOHandler.SetForeignKeys_Inventory(currentDataTable, this.FIELD_MATCHINGTHREADTHREADID, this.FIELD_ISININVENTORY, this.FIELD_INVENTORYAMOUNT, this.FIELD_INVENTORYLOCATION, this.FIELD_INVENTORYNOTES);			
			//get rid of the handler...
			easyThreadsSystemUserDAOHandler = null;
		}

		/// <summary>
		/// Does the same lookups as SetForeignKeys() on a table given by the caller, and leaves
		/// currentDataTable untouched.
		/// </summary>
		public void SetForeignKeys(DataTable dataTable)
		{
			//create the easyThreadsSystemUserDAOHandler...
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();

			//add the Brand DisplayName value...
			easyThreadsSystemUserDAOHandler.SetForeignKeys_Brand(dataTable, FIELD_MATCHINGTHREADBRANDID, FIELD_BRANDDISPLAYNAME);
			//add the Thread DisplayName value...
			easyThreadsSystemUserDAOHandler.SetForeignKeys_Thread(dataTable, FIELD_MATCHINGTHREADTHREADID, FIELD_MATCHINGTHREADSWATCH, FIELD_MATCHINGTHREADCOLOR, FIELD_MATCHINGTHREADNAME, FIELD_MATCHINGTHREADCOLORFAMILYID);
			//add the ColorFamily DisplayName value...
			easyThreadsSystemUserDAOHandler.SetForeignKeys_ColorFamily(dataTable, FIELD_MATCHINGTHREADCOLORFAMILYID, FIELD_COLORFAMILYDISPLAYNAME);
			//add the Inventory information
			easyThreadsSystemUserDAOHandler.SetForeignKeys_Inventory(dataTable, this.FIELD_MATCHINGTHREADTHREADID, this.FIELD_ISININVENTORY, this.FIELD_INVENTORYAMOUNT, this.FIELD_INVENTORYLOCATION, this.FIELD_INVENTORYNOTES);			
			//get rid of the handler...
			easyThreadsSystemUserDAOHandler = null;
		}

		#endregion
		#region Find...
		// This method is overloaded:

		public DataRow[] Find(DataTable dataTable, int id)
		{
			//set currentDataTable...
			currentDataTable = dataTable;	
			
			DataRow[] dataRows = Find(id);  //calls the other find method...

			return dataRows;
		}

		/// <summary>
		/// A table counts as missing when it is null or has neither columns nor rows. In that case
		/// it is loaded with Load(id), which also sets threadID to id.
		/// </summary>
		public DataRow[] Find(int id)
		{
			DataRow[] dataRows = null;
			
			//Make sure the dataTable is filled with the datat...
			if (currentDataTable == null || (currentDataTable != null && currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				//load the data... 
				currentDataTable = Load(id);
			}
		
			//find the correct row(s) to change...
			if (currentDataTable.Columns.Contains(FIELD_MATCHINGTHREADID))
			{
				// Convert makes the comparison numeric whatever type the ID column has. When the
				// table has no MATCHINGTHREADID column, the method returns null, not an empty
				// array.
				dataRows = currentDataTable.Select("Convert(" + FIELD_MATCHINGTHREADID + ", 'System.Int32') = " + id);
			}
			
			return dataRows;
		}

		public DataRow[] FindFavoriteThread(int id)
		{
			DataRow[] dataRows = null;
			
			//create the FavoriteThreads object...
			FavoriteThreads favoriteThreads = new FavoriteThreads();
			// The rows returned come from the Select over favoriteThreads.currentDataTable below,
			// and that Select replaces the result of FindByThread.
			dataRows = favoriteThreads.FindByThread(id);
			// With true, the filter uses the favourite table's column names and leaves out the
			// matching-percentage and variegated parts.
			string filterExpression = getFilterExpression(true);
			dataRows = favoriteThreads.currentDataTable.Select(filterExpression);
			favoriteThreads = null;
			
			return dataRows;
		}
		#endregion

		#region Add...
		// This method is overloaded:

		public bool Add(DataTable dataTable, int threadid)
		{
			bool success = false;
			
			//set currentDataTable...
			currentDataTable = dataTable;	
			
			success = Add(threadid);  //calls the other Add method...
		
			return success;
		}

		/// <summary>
		/// Copies the thread's brand, swatch, colour and name from Threads.Find into a new row,
		/// with a match of 0 and not deleted. It returns false when the thread is not found or
		/// Rows.Add throws.
		/// </summary>
		public bool Add(int threadid)
		{
			bool success = false;

			//Make sure the dataTable is filled with the datat...
			if (currentDataTable == null || (currentDataTable != null && currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				//load the data... 
				currentDataTable = this.Load();
			}
			
			Threads threads = new Threads();
			DataRow drThreads = threads.Find(threadid);
			if (drThreads != null)
			{
				DataRow drCurrentDataTable = currentDataTable.NewRow();
				// GetNextID returns one more than the last ID it gave out, so each row added
				// through one instance gets its own ID.
				drCurrentDataTable[FIELD_MATCHINGTHREADID] = GetNextID();
				drCurrentDataTable[FIELD_MATCHINGTHREADBRANDID] = drThreads[threads.FIELD_THREADBRANDID].ToString();
				drCurrentDataTable[FIELD_MATCHINGTHREADTHREADID] = threadid;
				drCurrentDataTable[FIELD_MATCHINGTHREADSWATCH] = drThreads[threads.FIELD_THREADSWATCH].ToString();
				drCurrentDataTable[FIELD_MATCHINGTHREADCOLOR] = drThreads[threads.FIELD_THREADCOLOR].ToString();
				drCurrentDataTable[FIELD_MATCHINGTHREADNAME] = drThreads[threads.FIELD_THREADNAME].ToString();
				drCurrentDataTable[FIELD_MATCHINGTHREADPERCENTAGEMATCH] = Convert.ToDecimal(0.00);
				drCurrentDataTable[FIELD_MATCHINGTHREADISDELETED] = false;	
				//add the current dataRow to the currentDataTable...
				try
				{
					currentDataTable.Rows.Add(drCurrentDataTable);
					success = true;		
				}
				catch(Exception e)
				{
					string errorMessage = e.Message;
					String errorStackTrace = e.StackTrace;

					success = false;  //are not in the proper format...
				
				}
			}

			threads = null;

			return success;
		}

		// This method is overloaded:

		public bool Add(DataTable dataTable, int brandid, int threadid)
		{
			bool success = false;
			
			//set currentDataTable...
			currentDataTable = dataTable;	
			
			success = Add(brandid, threadid);  //calls the other Add method...
		
			return success;
		}

		/// <summary>
		/// Like Add(threadid), but takes the brand from the caller and also fills the brand and
		/// colour family display names and the inventory values.
		/// </summary>
		public bool Add(int brandid, int threadid)
		{
			bool success = false;

			//Make sure the dataTable is filled with the datat...
			if (currentDataTable == null || (currentDataTable != null && currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				//load the data... 
				currentDataTable = this.Load();
			}
			
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
			Brands brands = new Brands();
			Threads threads = new Threads();
			CategoryItems categoryItems = new CategoryItems();
			// drCategoryItems is used without a null check, so a missing colour family stops the
			// method with an exception.
			DataRow drBrands = brands.Find(brandid);
			DataRow drThreads = threads.Find(threadid);
			if(drThreads != null && drBrands != null)
			{
				DataRow drCategoryItems = categoryItems.Find(Convert.ToInt32(drThreads[threads.FIELD_THREADCOLORFAMILYID].ToString()));
			
				DataRow drCurrentDataTable = currentDataTable.NewRow();
				drCurrentDataTable[FIELD_MATCHINGTHREADID] = GetNextID();
				drCurrentDataTable[FIELD_MATCHINGTHREADBRANDID] = brandid;
				drCurrentDataTable[FIELD_BRANDDISPLAYNAME] = drBrands[brands.FIELD_BRANDDISPLAYNAME].ToString();
				drCurrentDataTable[FIELD_MATCHINGTHREADTHREADID] = threadid;
				drCurrentDataTable[FIELD_MATCHINGTHREADSWATCH] = drThreads[threads.FIELD_THREADSWATCH].ToString();
				drCurrentDataTable[FIELD_MATCHINGTHREADCOLOR] = drThreads[threads.FIELD_THREADCOLOR].ToString();
				drCurrentDataTable[FIELD_MATCHINGTHREADNAME] = drThreads[threads.FIELD_THREADNAME].ToString();
				drCurrentDataTable[FIELD_COLORFAMILYDISPLAYNAME] = drCategoryItems[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
				drCurrentDataTable[FIELD_MATCHINGTHREADPERCENTAGEMATCH] = Convert.ToDecimal(0.00);
				drCurrentDataTable[FIELD_MATCHINGTHREADISDELETED] = false;	
				// The handler returns the row it fills, and the code goes on with that returned
				// row.
				drCurrentDataTable = easyThreadsSystemUserDAOHandler.SetInventoryForeignValues(drCurrentDataTable, threadid, false);	
				//add the current dataRow to the currentDataTable...
				try
				{
					currentDataTable.Rows.Add(drCurrentDataTable);
					success = true;		
				}
				catch(Exception e)
				{
					string errorMessage = e.Message;
					String errorStackTrace = e.StackTrace;

					success = false;  //are not in the proper format...
				
				}
			}

			easyThreadsSystemUserDAOHandler = null;
			brands = null;
			threads = null;
			categoryItems = null;
			
			return success;
		}

		// This method is overloaded:

		public bool Add(DataTable dataTable, int brandid, int threadid, decimal matchingpercentage)
		{
			bool success = false;
			
			//set currentDataTable...
			currentDataTable = dataTable;	
			
			success = Add(brandid, threadid, matchingpercentage);  //calls the other Add method...
		
			return success;
		}

		/// <summary>
		/// Uses the given match value instead of 0, and sets ISININVENTORY by whether
		/// InventoryThreads.Find returns any rows for the thread before the handler adds its
		/// inventory values.
		/// </summary>
		public bool Add(int brandid, int threadid, decimal matchingpercentage)
		{
			bool success = false;

			//Make sure the dataTable is filled with the datat...
			if (currentDataTable == null || (currentDataTable != null && currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				//load the data... 
				currentDataTable = this.Load();
			}
			
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
			Brands brands = new Brands();
			Threads threads = new Threads();
			CategoryItems categoryItems = new CategoryItems();
			InventoryThreads inventoryThreads = new InventoryThreads();
			DataRow drBrands = brands.Find(brandid);
			// Called with a second argument of false, which the other Add overloads do not pass.
			DataRow drThreads = threads.Find(threadid, false);
			if (drThreads != null && drBrands != null)
			{
				DataRow drCategoryItems = categoryItems.Find(Convert.ToInt32(drThreads[threads.FIELD_THREADCOLORFAMILYID].ToString()));
				DataRow[] drInventoryThreads = inventoryThreads.Find(threadid);
				DataRow drCurrentDataTable = currentDataTable.NewRow();
				drCurrentDataTable[FIELD_MATCHINGTHREADID] = GetNextID();
				drCurrentDataTable[FIELD_MATCHINGTHREADBRANDID] = brandid;
				drCurrentDataTable[FIELD_BRANDDISPLAYNAME] = drBrands[brands.FIELD_BRANDDISPLAYNAME].ToString();
				drCurrentDataTable[FIELD_MATCHINGTHREADTHREADID] = threadid;
				drCurrentDataTable[FIELD_MATCHINGTHREADSWATCH] = drThreads[threads.FIELD_THREADSWATCH].ToString();
				drCurrentDataTable[FIELD_MATCHINGTHREADCOLOR] = drThreads[threads.FIELD_THREADCOLOR].ToString();
				drCurrentDataTable[FIELD_MATCHINGTHREADNAME] = drThreads[threads.FIELD_THREADNAME].ToString();
				drCurrentDataTable[FIELD_COLORFAMILYDISPLAYNAME] = drCategoryItems[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
				drCurrentDataTable[FIELD_MATCHINGTHREADPERCENTAGEMATCH] = matchingpercentage;
				drCurrentDataTable[FIELD_MATCHINGTHREADISDELETED] = false;	
				// drInventoryThreads is read without a null check, so Find must return an array,
				// empty when the thread is not in inventory.
				if (drInventoryThreads.Length > 0)
				{
					drCurrentDataTable[FIELD_ISININVENTORY] = true;
				}
				else
				{
					drCurrentDataTable[FIELD_ISININVENTORY] = false;
				}
				drCurrentDataTable = easyThreadsSystemUserDAOHandler.SetInventoryForeignValues(drCurrentDataTable, threadid, false);	
				//add the current dataRow to the currentDataTable...
				try
				{
					currentDataTable.Rows.Add(drCurrentDataTable);
					success = true;		
				}
				catch(Exception e)
				{
					string errorMessage = e.Message;
					String errorStackTrace = e.StackTrace;

					success = false;  //are not in the proper format...
				
				}
			}

			easyThreadsSystemUserDAOHandler = null;
			brands = null;
			threads = null;
			categoryItems = null;
			
			return success;
		}
		
		/// <summary>
		/// Does no lookups. Every value comes from the caller. The display name and percentage
		/// columns are written only when the table has them, and the deleted flag is left at the
		/// column default.
		/// </summary>
		public bool Add(int brandid, string branddisplayname, int threadid, string threadswatch, string threadcolor, string threadname, string colorfamilydisplayname, decimal matchingpercentage, bool isininventory)		
		{
			bool success = false;
				
			//Make sure the dataTable is filled with the datat...
			if (currentDataTable == null || (currentDataTable != null && currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				//load the data... 
				currentDataTable = this.Load();
			}
			
		
				DataRow drCurrentDataTable = currentDataTable.NewRow();
				drCurrentDataTable[FIELD_MATCHINGTHREADID] = GetNextID();
				drCurrentDataTable[FIELD_MATCHINGTHREADBRANDID] = brandid;
				if (currentDataTable.Columns.Contains(FIELD_BRANDDISPLAYNAME))
				{
					drCurrentDataTable[FIELD_BRANDDISPLAYNAME] = branddisplayname;
				}
				drCurrentDataTable[FIELD_MATCHINGTHREADTHREADID] = threadid;
				drCurrentDataTable[FIELD_MATCHINGTHREADSWATCH] = threadswatch;
				drCurrentDataTable[FIELD_MATCHINGTHREADCOLOR] = threadcolor;
				drCurrentDataTable[FIELD_MATCHINGTHREADNAME] = threadname;
				if (currentDataTable.Columns.Contains(FIELD_COLORFAMILYDISPLAYNAME))
				{
					drCurrentDataTable[FIELD_COLORFAMILYDISPLAYNAME] = colorfamilydisplayname;	
				}
				if (currentDataTable.Columns.Contains(FIELD_MATCHINGTHREADPERCENTAGEMATCH))
				{
					drCurrentDataTable[FIELD_MATCHINGTHREADPERCENTAGEMATCH] = matchingpercentage;
				}
				try
				{
					currentDataTable.Rows.Add(drCurrentDataTable);
					success = true;		
				}
				catch(Exception e)
				{
					string errorMessage = e.Message;
					String errorStackTrace = e.StackTrace;

					success = false;  //are not in the proper format...
					
				}
			return success;
		}
		#endregion

		#region Remove...
		// This method is overloaded:

		public bool Remove(DataTable dataTable, int id)
		{
			bool success = false;

			//set currentDataTable...
			currentDataTable = dataTable;

      	    success = Remove(id);  //calls the other Remove method...
		
			return success;
		}

		/// <summary>
		/// Deletes softly by setting THREADISDELETED to true on each row Find returns, so the rows
		/// stay in the table. The result is that of the last SetField call, and it is false when no
		/// rows match.
		/// </summary>
		public bool Remove(int id)
		{
			bool success = false;

			//find the requested row(s)...
			DataRow[] dataRows = Find(id);

			//now mark those rows for delete...
			if(dataRows != null)
			{
				foreach (DataRow dataRow in dataRows)
				{
					
					easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
					success = easyThreadsSystemUserDAOHandler.SetField(currentDataTable, dataRow, this.FIELD_MATCHINGTHREADISDELETED, true);
					easyThreadsSystemUserDAOHandler = null;

				}
			}
			return success;
		}
		#endregion
		#region ResetRowIDs
		/// <summary>
		/// Numbers the first maxmatches rows of the filtered, sorted view as 1, 2, 3 and so on.
		/// Rows past that count keep their IDs, and a maxmatches of 0 or less changes nothing but
		/// still returns true when the table exists.
		/// </summary>
		public bool ResetRowIDs(string sort, string filterExpression, int maxmatches)
		{
			bool success = false;
			if (currentDataTable != null)
			{
				
				// CurrentRows leaves out rows whose RowState is Deleted.
				DataView dv = new DataView(currentDataTable, filterExpression, sort, DataViewRowState.CurrentRows);
				for(int i = 0; i < maxmatches; i++)
				{
					if (i < dv.Count)
					{
						dv[i][this.FIELD_MATCHINGTHREADID] = i+1;
					}
					
				}
				// Commits the new IDs at once, so they do not show as pending changes.
				currentDataTable.AcceptChanges();
				success = true;
			}


			return success;
			
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// The highest ID is read from currentDataTable only while nextID is 0. The cached value
		/// is then incremented on each call.
		/// </summary>
		public	int GetNextID()
		{
			// Example: if the highest ID in the table is 7, the calls return 8, then 9. nextID is
			// not reset when currentDataTable is replaced, so counting goes on from the first
			// value read.
			if(nextID == 0)
			{
				easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
				nextID = easyThreadsSystemUserDAOHandler.GetCurrentHighestID(currentDataTable, FIELD_MATCHINGTHREADID);
				easyThreadsSystemUserDAOHandler = null;
			}

			nextID = nextID + 1;
			return nextID;
			
		}


		/// <summary>
		/// Returns the first row of the table that Threads.Load gives back, or null when that table
		/// is null or empty. Callers test for null.
		/// </summary>
		private DataRow getThreadDataRow(int threadid)
		{
			DataRow dataRow = null;
			Threads threads = new Threads();
			DataTable dataTable = threads.Load(threadID);
			if (dataTable != null)
			{
				if (dataTable.Rows.Count > 0)
				{
					dataRow = dataTable.Rows[0];
				}
			}
			dataTable = null;
			threads = null;
			return dataRow;
		}

		/// <summary>
		/// Builds six channel bounds as {redMin, redMax, greenMin, greenMax, blueMin, blueMax}
		/// around the source thread's colour. When the thread has no row, all three channels keep
		/// the full range from 0 to 255.
		/// </summary>
		public int[] getMinsAndMaxs()
		{
			int[] minsAndMaxs = new int[6];
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();


			//here to set in case the threadid was negative...
		    minsAndMaxs[0] = 0;
			minsAndMaxs[1] = 255;
			minsAndMaxs[2] = 0;
			minsAndMaxs[3] = 255;
			minsAndMaxs[4] = 0;
			minsAndMaxs[5] = 255;

			Threads threads = new Threads();
			DataTable dataTable = threads.Load(threadID);
			if (dataTable != null)
			{
				if (dataTable.Rows.Count > 0)
				{
					DataRow dataRow = dataTable.Rows[0];
					// This rescales the field itself, so later filters and expressions see the
					// fraction. Example: 65 becomes 0.65.
					if (matchingPercentage > 1) 
					{
						//if they used a number (like 65) convert it to a decimal 
						//(to make it 0.65) 
						//so it gets used properly...
						matchingPercentage = matchingPercentage / 100;
					}
					// The allowed distance per channel. Example: 0.65 gives 255 - 165.75 = 89.25,
					// which Convert.ToInt32 rounds to 89, so a red of 100 gives bounds 11 and 189.
					int range = Convert.ToInt32(255 - (255 * matchingPercentage));
					minsAndMaxs[this.REDMIN_INDEX] = getMin(dataRow[threads.FIELD_RED].ToString(), range);
					minsAndMaxs[this.REDMAX_INDEX] = getMax(dataRow[threads.FIELD_RED].ToString(), range);
					minsAndMaxs[this.GREENMIN_INDEX] = getMin(dataRow[threads.FIELD_GREEN].ToString(), range);
					minsAndMaxs[this.GREENMAX_INDEX] = getMax(dataRow[threads.FIELD_GREEN].ToString(), range);
					minsAndMaxs[this.BLUEMIN_INDEX] = getMin(dataRow[threads.FIELD_BLUE].ToString(), range);
					minsAndMaxs[this.BLUEMAX_INDEX] = getMax(dataRow[threads.FIELD_BLUE].ToString(), range);
				}
			}
			easyThreadsSystemUserDAOHandler = null;
			threads = null;
            return minsAndMaxs;
		}
		/// <summary>
		/// Same bounds as the overload above, but taken from a "R,G,B" swatch string. A variegated
		/// swatch containing "/" yields an empty array, so every channel keeps the full range from
		/// 0 to 255.
		/// </summary>
		public int[] getMinsAndMaxs(string threadSwatch)
		{
			int[] minsAndMaxs = new int[6];

			//here to set in case the threadid was negative...
			minsAndMaxs[0] = 0;
			minsAndMaxs[1] = 255;
			minsAndMaxs[2] = 0;
			minsAndMaxs[3] = 255;
			minsAndMaxs[4] = 0;
			minsAndMaxs[5] = 255;

			if (matchingPercentage > 1) 
			{
				//if they used a number (like 65) convert it to a decimal 
				//(to make it 0.65) 
				//so it gets used properly...
				matchingPercentage = matchingPercentage / 100;
			}
			//Is it a list....
			int[] threadSwatchArray = getSwatchArray(threadSwatch);
			int range = Convert.ToInt32(255 - (255 * matchingPercentage));

			// Each channel is filled only when the swatch has that many parts. Example: "120,40"
			// sets red and green and leaves blue at 0 to 255.
			if (threadSwatchArray.Length > 0)
			{
				minsAndMaxs[0] = getMin(threadSwatchArray[0].ToString(), range);
				minsAndMaxs[1] = getMax(threadSwatchArray[0].ToString(), range);
			}
			if (threadSwatchArray.Length > 1)
			{
				minsAndMaxs[2] = getMin(threadSwatchArray[1].ToString(), range);
				minsAndMaxs[3] = getMax(threadSwatchArray[1].ToString(), range);
			}
			if (threadSwatchArray.Length > 2)
			{
				minsAndMaxs[4] = getMin(threadSwatchArray[2].ToString(), range);
				minsAndMaxs[5] = getMax(threadSwatchArray[2].ToString(), range);
			}
        	return minsAndMaxs;
		}

		/// <summary>
		/// A value that is not a number gives 0, and a result below 0 is raised to 0. Example: 30
		/// with range 89 gives 0.
		/// </summary>
		private int getMin(string value, int range)
		{
			int minValue = 0;

			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
			if (easyThreadsSystemUserDAOHandler.isNumber(value))
			{
				minValue = Convert.ToInt32(value) - range;
			}

			if (minValue < 0)
			{
				minValue = 0;  //can't go below zero!
			}

			//else they entered some strange value... so we just want to return all
			//threads (allow for a full range of values)

			easyThreadsSystemUserDAOHandler = null;
			return minValue;
		}

		/// <summary>
		/// A value that is not a number gives 255, and a result above 255 is lowered to 255.
		/// Example: 200 with range 89 gives 255.
		/// </summary>
		private int getMax(string value, int range)
		{
			int maxValue = 255;

			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
			if (easyThreadsSystemUserDAOHandler.isNumber(value))
			{
				maxValue = Convert.ToInt32(value) + range;
			}

			if (maxValue > 255)
			{
				maxValue = 255;  //can't go above 255!
			}

			//else they entered some strange value... so we just want to return all
			//threads (allow for a full range of values)

			easyThreadsSystemUserDAOHandler = null;
			return maxValue;
		}

		/// <summary>
		/// Builds the filter for the matching table, not for the favourites table.
		/// </summary>
		private string getFilterExpression()
		{
			string filterExpression = this.getFilterExpression(false);

			return filterExpression;
		}


		/// <summary>
		/// Each part returns either "" or text that starts with " AND ". After the parts are
		/// joined, a single leading " AND " is removed. Example: a brand part and a thread part
		/// give "THREADBRANDID IN (...) AND Convert(THREADID, 'System.Int32') &lt;&gt; 42".
		/// </summary>
		private string getFilterExpression(bool forFavoriteThreads)
		{
			string filterExpression = "";
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();

			filterExpression += this.getFilterExpression_Brand(forFavoriteThreads);
			
			filterExpression += this.getFilterExpression_ColorFamily(forFavoriteThreads);
			
			filterExpression += this.getFilterExpression_Variegated(forFavoriteThreads);
		
			filterExpression += this.getFilterExpression_Inventory(forFavoriteThreads);

			if (forFavoriteThreads == false)
			{
				filterExpression += this.getFilterExpression_MatchingPercentage(forFavoriteThreads);
			}
			
			filterExpression += this.getFilterExpression_Thread(forFavoriteThreads);

			if (filterExpression != "")
			{
				if (filterExpression.StartsWith(this.and))
				{
					filterExpression = filterExpression.Substring(this.and.Length);
				}
			}

			easyThreadsSystemUserDAOHandler = null;
	
			return filterExpression;
		}


		/// <summary>
		/// Builds an IN clause of brand IDs. Example: brandID 3 and brandTypeID 7, with 7 in the
		/// included list, give ",3," + ",7," = ",3,,7,". Collapsing and trimming delimiters then
		/// turns this into "3,7".
		/// </summary>
		private string getFilterExpression_Brand(bool forFavoriteThreads)
		{
			string filterExpressionBrand = "";
			string brandlist = "";
			
			string includedBrandIDList = this.getIncludedBrandIDList();
			
			//create the easyThreadssSystemUserDAOHandler...
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
			Threads threads = new Threads();

			if(this.brandID != 0)
			{
				brandlist = this.delimiter + this.brandID + this.delimiter;
			}
			// The type, weight and spool size IDs are looked up as whole entries in the included
			// brand ID list, and only the ones found there are added.
			if(this.brandTypeID != 0 || this.brandWeightID != 0 || this.brandSpoolSizeID != 0)
			{
				if(includedBrandIDList.IndexOf(this.delimiter + this.brandTypeID + this.delimiter) != -1)
				{
					brandlist = brandlist + this.delimiter + this.brandTypeID + this.delimiter;
				}
				if(includedBrandIDList.IndexOf(this.delimiter + this.brandWeightID + this.delimiter) != -1)
				{
					brandlist = brandlist + this.delimiter + this.brandWeightID + this.delimiter;
				}
				if(includedBrandIDList.IndexOf(this.delimiter + this.brandSpoolSizeID + this.delimiter) != -1)
				{
					brandlist = brandlist + this.delimiter + this.brandSpoolSizeID + this.delimiter;
				}
			}
			// With no explicit brand, the clause falls back to every brand marked as included.
			// When that list is empty too, no brand part is added.
			if(brandlist == "")
			{
				brandlist = includedBrandIDList;
			}
			if (brandlist != "")
			{
				// Collapses each doubled delimiter, then removes one at each end. This needs at
				// least one character, which the test above ensures.
				brandlist = brandlist.Replace(this.delimiter + this.delimiter, this.delimiter);
				
				if(brandlist.Substring(0,this.delimiter.Length) == this.delimiter)
				{
					brandlist = brandlist.Substring(this.delimiter.Length);
				}
				if(brandlist.Substring(brandlist.Length - this.delimiter.Length,this.delimiter.Length) == this.delimiter)
				{
					brandlist = brandlist.Substring(0,brandlist.Length - this.delimiter.Length);
				}
		
				string field = threads.FIELD_THREADBRANDID;
				if (forFavoriteThreads == true)
				{
					FavoriteThreads favoriteThreads = new FavoriteThreads();
					field = favoriteThreads.FIELD_FAVORITETHREADMATCHBRANDID;
					favoriteThreads = null;
				}
				if (string.IsNullOrEmpty(brandlist) == false)
				{
					filterExpressionBrand = this.and + field + easyThreadsSystemUserDAOHandler.SQLSCRIPT_IN + easyThreadsSystemUserDAOHandler.SQLSCRIPT_LEFT_PARENTHESIS + brandlist + easyThreadsSystemUserDAOHandler.SQLSCRIPT_RIGHT_PARENTHESIS;
				}
			}
			
			easyThreadsSystemUserDAOHandler = null;
			threads = null;

			return filterExpressionBrand;
		}

		/// <summary>
		/// Returns each included brand ID wrapped in delimiters, such as ",1,,2,", with duplicates
		/// skipped, so that callers can test an ID with IndexOf(",2,").
		/// </summary>
		private string getIncludedBrandIDList()
		{
			string includedBrandIDList = "";
			Brands brands = new Brands();
			bool brandIsIncluded = true;
			DataTable dataTable = brands.Load(brandIsIncluded);

			foreach (DataRow dataRow in dataTable.Rows)
			{
				if (Convert.ToBoolean(dataRow[brands.FIELD_BRANDISINCLUDED].ToString())) //if it's included...
				{
					if (includedBrandIDList.IndexOf(delimiter + dataRow[brands.FIELD_BRANDID].ToString() + delimiter) == -1) // if it's not already in the list...
					{
						includedBrandIDList = includedBrandIDList + delimiter + dataRow[brands.FIELD_BRANDID].ToString() + delimiter;
					}
				}
			}
			brands = null;
			dataTable = null;
			return includedBrandIDList;
		
		}
		/// <summary>
		/// Returns the included brand IDs as a plain list such as "1,2,3", with the trailing
		/// delimiter removed. Duplicates are not skipped here.
		/// </summary>
		private string getParameterIncludedBrandIDList()
		{
			string includedBrandIDList = "";
			Brands brands = new Brands();
			bool brandIsIncluded = true;
			DataTable dataTable = brands.Load(brandIsIncluded);

			foreach (DataRow dataRow in dataTable.Rows)
			{
				if (Convert.ToBoolean(dataRow[brands.FIELD_BRANDISINCLUDED].ToString())) //if it's included...
				{
					includedBrandIDList = includedBrandIDList + dataRow[brands.FIELD_BRANDID].ToString() + delimiter;
				}
			}
			brands = null;
			dataTable = null;
			if (includedBrandIDList.EndsWith(delimiter))
			{
				includedBrandIDList = includedBrandIDList.Substring(0,includedBrandIDList.Length -1);
			}
			return includedBrandIDList;
		
		}

		/// <summary>
		/// colorFamilyID adds an equality on the given family, and colorFamilyMatch adds one on the
		/// source thread's family. When both are set, both clauses are joined with AND. The second
		/// is skipped when the source thread has no row.
		/// </summary>
		private string getFilterExpression_ColorFamily(bool forFavoriteThreads)
		{
			string filterExpressionColorFamilyID = "";

			//create the easyThreadssSystemUserDAOHandler...
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
			Threads threads = new Threads();
			string field = this.FIELD_MATCHINGTHREADCOLORFAMILYID;
			if (forFavoriteThreads == true)
			{
				FavoriteThreads favoriteThreads = new FavoriteThreads();
    			field = favoriteThreads.FIELD_MATCHTHREADCOLORFAMILYID;
				favoriteThreads = null;
			}
			if(colorFamilyID != 0)
			{
				filterExpressionColorFamilyID = and + "Convert(" + field + ", 'System.Int32') = " + colorFamilyID;	
			}
			if(colorFamilyMatch == true)
			{
				DataRow dataRow = this.getThreadDataRow(this.threadID);
				if (dataRow != null)
				{
					filterExpressionColorFamilyID = filterExpressionColorFamilyID + this.and + "Convert(" + field + ", 'System.Int32') = " + dataRow[threads.FIELD_THREADCOLORFAMILYID].ToString();
				}
				dataRow = null;
			}
			
			easyThreadsSystemUserDAOHandler = null;
			threads = null;

			return filterExpressionColorFamilyID;
		}

		/// <summary>
		/// Leaves out variegated threads unless they are asked for. For favourites it adds no part
		/// at all.
		/// </summary>
		private string getFilterExpression_Variegated(bool forFavoriteThreads)
		{
			string filterExpressionVariegated = "";
			
			//create the easyThreadssSystemUserDAOHandler...
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
			Threads threads = new Threads();
	
			if(includeVariegatedThreads == false)
			{
				string field = threads.FIELD_THREADISVARIEGATED;
				if (forFavoriteThreads == false)  // not avaiable for Favorite Threads...
				{
					filterExpressionVariegated = and + "Convert(" + field + ", 'System.Boolean') = false";
			
				}
			}
			
			easyThreadsSystemUserDAOHandler = null;
			threads = null;

			return filterExpressionVariegated;
		}

		/// <summary>
		/// Example: showOnlyInventory and sourceForMatch set, threadID 42 and inventoryListIDs
		/// ",4,,0,9" give " AND (Convert(THREADID, 'System.Int32') = 42 AND Convert(ISININVENTORY,
		/// 'System.Boolean') = true AND INVENTORYTHREADINVENTORYID IN (4,9))".
		/// </summary>
		private string getFilterExpression_Inventory(bool forFavoriteThreads)
		{
			string filterExpressionInventory = "";
			
			//create the easyThreadssSystemUserDAOHandler...
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
			
			if(showOnlyInventory == true)
			{
				// The shared threadIDList is rebuilt on every call, and it stays empty unless
				// sourceForMatch is set.
				threadIDList = "";
				if(sourceForMatch == true)
				{
					threadIDList = this.delimiter + threadID; 
				}
				
				if(threadIDList != "") 
				{
					if(threadIDList.StartsWith(delimiter))
					{
						threadIDList = threadIDList.Substring(this.delimiter.Length);
					}
					string field = this.FIELD_THREADID;
					if (forFavoriteThreads == true)
					{
						FavoriteThreads favoriteThreads = new FavoriteThreads();
						field = favoriteThreads.FIELD_FAVORITETHREADMATCHTHREADID;
						favoriteThreads = null;
					}
					filterExpressionInventory = "Convert(" + field + ", 'System.Int32') = " + threadIDList; 
				}
				if(filterExpressionInventory != "")
				{
					filterExpressionInventory = filterExpressionInventory + " AND ";
				}
				string isInInvetoryField = this.FIELD_ISININVENTORY;
				if (forFavoriteThreads == true)
				{
					FavoriteThreads favoriteThreads = new FavoriteThreads();
					isInInvetoryField = favoriteThreads.FIELD_FAVORITETHREADISININVENTORY;
					favoriteThreads = null;
				}
				// The in-inventory test is added after the ID clause built above.
				filterExpressionInventory = filterExpressionInventory + "Convert(" + isInInvetoryField + ", 'System.Boolean') = true";
				if(this.inventoryListIDs != "") 
				{
					string tmpInventoryListIDs = "";
					char[] tmpChar = delimiter.ToCharArray();
					string[] arrayInventoryListIDs = inventoryListIDs.Split(tmpChar);
					foreach(string id in arrayInventoryListIDs)
					{
						// Empty entries and "0" are dropped, so ",4,,0,9" keeps only 4 and 9. When
						// nothing is left, the inventory ID clause is left out.
						if(id != delimiter && id != "" && id != "0")
							tmpInventoryListIDs = tmpInventoryListIDs + id + delimiter;
					}
					if(string.IsNullOrEmpty(tmpInventoryListIDs) == false)
					{
						if(tmpInventoryListIDs.EndsWith(delimiter))
						{
							tmpInventoryListIDs = tmpInventoryListIDs.Substring(0,tmpInventoryListIDs.Length - delimiter.Length);
						}
					}
					string field = this.FIELD_INVENTORYTHREADINVENTORYID;
					if (string.IsNullOrEmpty(tmpInventoryListIDs) == false)
					{
						filterExpressionInventory = filterExpressionInventory + and + field + easyThreadsSystemUserDAOHandler.SQLSCRIPT_IN + easyThreadsSystemUserDAOHandler.SQLSCRIPT_LEFT_PARENTHESIS + tmpInventoryListIDs + easyThreadsSystemUserDAOHandler.SQLSCRIPT_RIGHT_PARENTHESIS;
					}

				}
				// The whole inventory part is put in parentheses so that its inner ANDs stay
				// grouped.
				filterExpressionInventory = and + easyThreadsSystemUserDAOHandler.SQLSCRIPT_LEFT_PARENTHESIS + filterExpressionInventory + easyThreadsSystemUserDAOHandler.SQLSCRIPT_RIGHT_PARENTHESIS;
			}

			easyThreadsSystemUserDAOHandler = null;

			return filterExpressionInventory;
		}

		/// <summary>
		/// A value above 1 is read as a whole percentage, so 65 and 0.65 give the same
		/// threshold.
		/// </summary>
		private string getFilterExpression_MatchingPercentage(bool forFavoriteThreads)
		{
			string filterExpressionMatchingPercentage = "";

			//create the easyThreadssSystemUserDAOHandler...
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
			string field = this.FIELD_MATCHINGTHREADPERCENTAGEMATCH;
			// InvariantCulture always writes the value with a '.' decimal point, which the
			// DataTable expression parser needs. Example: 65 gives ">= 0.65" by way of the
			// handler's comparison text.
			filterExpressionMatchingPercentage = and + "Convert(" + field + ", 'System.Decimal') " + easyThreadsSystemUserDAOHandler.SQLSCRIPT_GREATERTHANOREQUALTO + (matchingPercentage > 1 ? matchingPercentage / 100 : matchingPercentage).ToString(System.Globalization.CultureInfo.InvariantCulture); 


			easyThreadsSystemUserDAOHandler = null;

			return filterExpressionMatchingPercentage;
		}
	
		/// <summary>
		/// Builds a favourites clause from threadIDList and favoritesListIDs. One leading and one
		/// trailing delimiter are removed from favoritesListIDs, and the field itself keeps the
		/// trimmed value. A list of "0" adds no favourites ID clause.
		/// </summary>
		private string getFilterExpression_Favorites(bool forFavoriteThreads)
		{
			string filterExpressionFavorites = "";

			//create the easyThreadssSystemUserDAOHandler...
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();

			if(useMyFavoritesFirst == true) //use the Favorites list FIRST
			{
				if (string.IsNullOrEmpty(threadIDList) == false) 
				{
					filterExpressionFavorites = this.FIELD_FAVORITETHREADTHREADID + easyThreadsSystemUserDAOHandler.SQLSCRIPT_IN + easyThreadsSystemUserDAOHandler.SQLSCRIPT_LEFT_PARENTHESIS + threadIDList + easyThreadsSystemUserDAOHandler.SQLSCRIPT_RIGHT_PARENTHESIS;
				}

				if(favoritesListIDs != "") //only check the favorites list if the user checked the box and the list isn't empty
				{
					if (favoritesListIDs.Substring(0,delimiter.Length) == delimiter)
					{
						favoritesListIDs = favoritesListIDs.Substring(delimiter.Length);
					}
					if (favoritesListIDs.Substring(favoritesListIDs.Length - delimiter.Length, delimiter.Length) == delimiter)
					{
						favoritesListIDs = favoritesListIDs.Substring(0,favoritesListIDs.Length - delimiter.Length);
					}
					if (string.IsNullOrEmpty(favoritesListIDs) == false && favoritesListIDs != "0")
					{
						filterExpressionFavorites = filterExpressionFavorites + this.and + this.FIELD_FAVORITETHREADFAVORITEID + easyThreadsSystemUserDAOHandler.SQLSCRIPT_IN + easyThreadsSystemUserDAOHandler.SQLSCRIPT_LEFT_PARENTHESIS + favoritesListIDs + easyThreadsSystemUserDAOHandler.SQLSCRIPT_RIGHT_PARENTHESIS;
					}
				}
				filterExpressionFavorites = and + easyThreadsSystemUserDAOHandler.SQLSCRIPT_LEFT_PARENTHESIS + filterExpressionFavorites + easyThreadsSystemUserDAOHandler.SQLSCRIPT_RIGHT_PARENTHESIS;
			}

			easyThreadsSystemUserDAOHandler = null;

			return filterExpressionFavorites;
		}

		/// <summary>
		/// Leaves the source thread out of its own matches, except when the inventory filter is
		/// already pinned to that thread, that is, when showing inventory for a source match.
		/// </summary>
		private string getFilterExpression_Thread(bool forFavoriteThreads)
		{
			string filterExpressionThreadID = "";

			//create the easyThreadssSystemUserDAOHandler...
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
			Threads threads = new Threads();
			
			if (showOnlyInventory == false || (showOnlyInventory == true && sourceForMatch == false))
			{
				string field = FIELD_MATCHINGTHREADTHREADID;
				if (forFavoriteThreads == true)
				{
					FavoriteThreads favoriteThreads = new FavoriteThreads();
					field = favoriteThreads.FIELD_FAVORITETHREADMATCHTHREADID;
					favoriteThreads = null;
				}
				filterExpressionThreadID = and + "Convert(" + field + ", 'System.Int32') <> " + threadID;
			}
			easyThreadsSystemUserDAOHandler = null;
			threads = null;

			return filterExpressionThreadID;
		}


		/// <summary>
		/// Returns an expression that rates each row's closeness to a swatch, averaged over the
		/// three channels, with 0 when the result is null. An empty swatch counts as "0,0,0". Each
		/// swatch, or each segment split by "/", must have at least three comma-separated parts.
		/// </summary>
		private string getExpression(string swatch)
		{
			if (swatch == "")
			{
				swatch = "0,0,0";
			}
			string swatchDelimiter = "/";
			char[] swatchDelimiterChar = swatchDelimiter.ToCharArray();
			string delimiter = ",";
			char[] delimiterChar = delimiter.ToCharArray();
			
			string red = "";
			string green = "";
			string blue = "";
			string expression = "";

			if (swatch.IndexOf(swatchDelimiter) == -1)
			{
				string[] swatchArray = swatch.Split(delimiterChar);
				red = "(1-(ABS(RED - " + swatchArray[0] + ")/255))";
				green = "(1-(ABS(GREEN - " + swatchArray[1] + ")/255))";
				blue = "(1-(ABS(BLUE - " + swatchArray[2] + ")/255))";

				expression = "((" + red + " + " + green + " + " + blue + ")/3)";
				expression = "(IIF(ISNULL(" + expression + "), 0, " + expression + "))";
				expression = "(CDbl(" + expression + "))";
			}
			else
			{
				int index = 0;
				// For a variegated swatch such as "10,20,30/200,10,0", each segment gets its own
				// closeness expression. Nested IIFs keep the larger one, so a row is rated by its
				// best-matching segment.
				string[] variegatedSwatchArray = swatch.Split(swatchDelimiterChar);
				foreach (string tmpSwatch in variegatedSwatchArray)
				{
					string[] swatchArray = tmpSwatch.Split(delimiterChar);
					red = "(1-(ABS(RED - " + swatchArray[0] + ")/255))";
					green = "(1-(ABS(GREEN - " + swatchArray[1] + ")/255))";
					blue = "(1-(ABS(BLUE - " + swatchArray[2] + ")/255))";
					string tmpExpression = "((" + red + " + " + green + " + " + blue + ")/3)";
					tmpExpression = "(IIF(ISNULL(" + tmpExpression + "), 0, " + tmpExpression + "))";
					tmpExpression = "(CDbl(" + tmpExpression + "))";
					if (index == 0)
					{
						expression = tmpExpression;
					}
					else
					{
						expression = "(IIF(" + expression + " > " + tmpExpression + ", " + expression + ", " + tmpExpression + "))";
					}
					index = index + 1;
				}
			}
			return expression;
		}
		
		/// <summary>
		/// For a swatch containing "/", returns one closeness expression per segment, each named
		/// SWATCHPART0, SWATCHPART1 and so on and followed by ", ". A swatch without "/" gives "".
		/// </summary>
		private string getMultipleVariegatedExpression(string swatch)
		{
			string multipleExpression = "";
			string swatchDelimiter = "/";
			char[] swatchDelimiterChar = swatchDelimiter.ToCharArray();
			string delimiter = ",";
			char[] delimiterChar = delimiter.ToCharArray();
			if (swatch.IndexOf(swatchDelimiter) != -1)
			{
				if (swatch == "")
				{
					swatch = "0,0,0";
				}
				string red = "";
				string green = "";
				string blue = "";
				string[] swatches = swatch.Split(swatchDelimiterChar);
				for (int i = 0; i < swatches.Length; i ++)
				{
					string[] colors = swatches[i].Split(delimiterChar);
					// The IIF subtracts in whichever order gives a result that is not negative, so
					// each term is 1 - |colour - channel| / 255.
					red = "(IIF(" + colors[0] + " > RED, 1-((" + colors[0] + "-RED)/255), 1-((RED-" + colors[0] + ")/255)))";
					green = "(IIF(" + colors[1] + " > GREEN, 1-((" + colors[1] + "-GREEN)/255), 1-((GREEN-" + colors[1] + ")/255)))";
					blue = "(IIF(" + colors[2] + " > BLUE, 1-((" + colors[2] + "-BLUE)/255), 1-((BLUE-" + colors[2] + ")/255)))";
					string tmpExpression = "((" + red + " + " + green + " + " + blue + ")/3)";
					tmpExpression = "(IIF(ISNULL(" + tmpExpression + "), 0, " + tmpExpression + "))";
					tmpExpression = "(CDbl(" + tmpExpression + "))" + " AS SWATCHPART" + i.ToString() + ", ";
					multipleExpression = multipleExpression + tmpExpression;
				}
			}
			return multipleExpression;
		}
		/// <summary>
		/// Keeps a running halfway average, not a true mean. Example: [100, 200, 50] gives 100,
		/// then 150, then 100. A running value of 0 is replaced by the next colour, so [0, 80]
		/// gives 80.
		/// </summary>
		private int getAverage(int[] colors)
		{
			int average = 0;
			foreach (int color in colors)
			{
				if (average == 0)
				{
					average = color;
				}
				else
				{
					average = (average + color)/2;
				}
			}
			return average;
		}

		/// <summary>
		/// Builds the expression for the PERCENTAGEMATCH column. For each channel it takes 1 -
		/// |column - reference| / 255 and divides the sum by 3. Example: a reference red of 100 and
		/// a row RED of 110 give the red term 1 - 10/255.
		/// </summary>
		private string getExpression_MatchingPercentage()
		{
			string expression = "";
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
			Threads threads = new Threads();
			int red = 0;
			int green = 0;
			int blue = 0;
			// A nonzero ThreadID takes priority over Swatch. When that thread has no row, the
			// reference stays at 0,0,0.
			if (ThreadID != 0)
			{
				DataRow dataRow = this.getThreadDataRow(threadID);
				if (dataRow != null) 
				{
					red = Convert.ToInt32(dataRow[threads.FIELD_RED].ToString());
					green = Convert.ToInt32(dataRow[threads.FIELD_GREEN].ToString());
					blue = Convert.ToInt32(dataRow[threads.FIELD_BLUE].ToString());
				}
				dataRow = null;
			}
			else
			{
				if (Swatch != "") //IF THET USED A SWATCH...
				{
					// Only the parts that are present are used. For example "120" sets only red,
					// and a variegated swatch with "/" gives an empty array, so the reference
					// stays black.
					int[] threadSwatchArray = this.getSwatchArray(Swatch);
					if (threadSwatchArray.Length > 0) {red = threadSwatchArray[0];}
					if (threadSwatchArray.Length > 1) {green = threadSwatchArray[1];}
					if (threadSwatchArray.Length > 2) {blue = threadSwatchArray[2];}
				}
			}
			string redExpression = "(1 - (IIF(" + threads.FIELD_RED + " - " + red.ToString() + @" < 0, " + red.ToString() + " - " + threads.FIELD_RED + ", " + threads.FIELD_RED + " - " + red.ToString() + @") / 255)) ";
			string greenExpression = "(1 - (IIF(" + threads.FIELD_GREEN + " - " + green.ToString() + @" < 0, " + green.ToString() + " - " + threads.FIELD_GREEN + ", " + threads.FIELD_GREEN + " - " + green.ToString() + @") / 255)) ";
			string blueExpression = "(1 - (IIF(" + threads.FIELD_BLUE + " - " + blue.ToString() + @" < 0, " + blue.ToString() + " - " + threads.FIELD_BLUE + ", " + threads.FIELD_BLUE + " - " + blue.ToString() + @") / 255)) ";
			
			expression = "Convert(((" + redExpression + " + " + greenExpression + " + " + blueExpression + @") / 3), 'System.Decimal')";
		
			easyThreadsSystemUserDAOHandler = null;
			threads = null;
			return expression;
		}

		/// <summary>
		/// Reads the THREADSWATCH field from the first row that Threads.Load returns, or returns ""
		/// when there is no row.
		/// </summary>
		private string getSwatch()
		{
			string swatch = "";
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();
			Threads threads = new Threads();
			DataTable dataTable = threads.Load(threadID);
			if (dataTable != null)
			{
				if (dataTable.Rows.Count > 0)
				{
					DataRow dataRow = dataTable.Rows[0];
					swatch = dataRow[this.FIELD_MATCHINGTHREADSWATCH].ToString();
				}
			}
			easyThreadsSystemUserDAOHandler = null;
			threads = null;
			return swatch;
		}
		/// <summary>
		/// Example: "12,x,56" gives [12, 0, 56], because parts that are not numbers stay 0. A
		/// swatch containing "/" gives an empty array.
		/// </summary>
		private int[] getSwatchArray(string threadSwatch)
		{
			int[] swatch = new int[0];
			string tmpDelimiter = "/";
			char[] tmpDelimiterChar = tmpDelimiter.ToCharArray();
			string delimiter = ",";
			char[] delimiterChar = delimiter.ToCharArray();
			if (threadSwatch.IndexOf(tmpDelimiter) == -1)
			{
				string[] colors = threadSwatch.Split(delimiterChar);
				swatch = new int[colors.Length];
				for (int i = 0; i < colors.Length; i ++)
				{
					if (isNumber(colors[i].ToString()))
					{
						swatch[i] = Convert.ToInt32(colors[i]);
					}
				}
			}
			return swatch;
		}
		/// <summary>
		/// Returns one row per "/" segment with three channel slots. Parts that are not numbers
		/// stay 0. Each segment must have at most three comma-separated parts, because j indexes a
		/// dimension of size 3.
		/// </summary>
		private int[,] getVariegatedSwatchArray(string threadSwatch)
		{
			int[,] variegatedThreadSwatchArray = new int[0,0];
			string tmpDelimiter = "/";
			char[] tmpDelimiterChar = tmpDelimiter.ToCharArray();
			string delimiter = ",";
			char[] delimiterChar = delimiter.ToCharArray();
			if (threadSwatch.IndexOf(tmpDelimiter) != -1)
			{
				string[] colorSwatches = threadSwatch.Split(tmpDelimiterChar);
				variegatedThreadSwatchArray = new int[colorSwatches.Length, 3];
				for (int i = 0; i < colorSwatches.Length; i ++)
				{
					string[] colors = colorSwatches[i].Split(delimiterChar);
					int[] colorSwatch = new int[colors.Length];
					for (int j = 0; j < colors.Length; j ++)
					{
						if (isNumber(colors[j].ToString()))
						{
							variegatedThreadSwatchArray[i, j] = Convert.ToInt32(colors[j]);
						}
					}
				
				}
			}
			return variegatedThreadSwatchArray;
		}
		/// <summary>
		/// Reports whether Convert.ToInt32 accepts the text, using the current culture, and treats
		/// any exception as not a number.
		/// </summary>
		private bool isNumber(string strNumber)
		{
			try
			{
				int i = Convert.ToInt32(strNumber);
				return true;
			}
			catch
			{
				return false;
			}
		}	
		#endregion
		

	}
}
