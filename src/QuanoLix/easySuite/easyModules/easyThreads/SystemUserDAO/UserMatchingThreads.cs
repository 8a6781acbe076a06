/*
 * Builds per-channel colour bounds for a thread search and uses them to fetch matching rows, which
 * are then merged into a caller's table. Load takes the reference colour from a stored thread when
 * ThreadID is non-zero, otherwise from the comma-separated Swatch text. Each red, green and blue
 * value is widened by 255 - 255 * MatchingPercentage and clamped to 0–255, giving six bounds.
 * Those bounds go as OLE DB parameters to the MATCHINGTHREAD_SELECT_BYRGB procedure through
 * easyThreadsSystemUserDAO_Handler, and the handler merges the result into the system table. All
 * settings live on the instance, so ThreadID or Swatch, MatchingPercentage and, for the bool
 * overload, includedBrandIDsList must be set before Load is called.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO 
{
	/// <summary>
	/// Holds one search's reference thread or swatch, tolerance and filter settings, together with
	/// the table, column, procedure and parameter names that Load passes to the handler.
	/// </summary>
	public class UserMatchingThreads
	{
		//Public instance variables    
        public DataTable currentDataTable;

        //Public database constants
        public readonly string TABLE_NAME = "MATCHINGTHREAD";
        public readonly string PLURAL_TABLE_NAME = "MATCHINGTHREADS";
        public readonly string BRAND_TABLE_NAME = "BRAND";
        public readonly string THREAD_TABLE_NAME = "THREAD";
        public readonly string MATCHINGTHREAD_TABLE_NAME = "MATCHINGTHREAD";
        public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
        public readonly string INVENTORYMATCHINGTHREAD_TABLE_NAME = "INVENTORYMATCHINGTHREAD";
        public readonly string INVENTORYTHREAD_TABLE_NAME = "INVENTORYTHREAD";
        public readonly string FAVORITEMATCHINGTHREAD_TABLE_NAME = "FAVORITEMATCHINGTHREAD";
        public readonly string FAVORITETHREAD_TABLE_NAME = "FAVORITETHREAD";

        /// <summary>
        /// Column name that Load hands to LoadUserData for the merge; FIELD_MATCHINGTHREADTHREADID
        /// and FIELD_THREADID hold the same text.
        /// </summary>
        public readonly string FIELD_MATCHINGTHREADID = "THREADID";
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
        /// <summary>
        /// Second column name that Load hands to LoadUserData with each merge.
        /// </summary>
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
        /// <summary>
        /// The only procedure Load runs; it receives the six colour-bound parameters below.
        /// </summary>
        public readonly string SP_SELECT_BYRGB = "MATCHINGTHREAD_SELECT_BYRGB";

        
        /// <summary>
        /// Load uses the first six of these, with values 0 to 5, as slot numbers for its six colour
        /// bounds.
        /// </summary>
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
        /// <summary>
        /// Load sends these six in the order red min, red max, green min, green max, blue min, blue
        /// max.
        /// </summary>
        public readonly string REDMIN_PARAMETERNAME = "@RedMin";
        public readonly string REDMAX_PARAMETERNAME = "@RedMax";
        public readonly string GREENMIN_PARAMETERNAME = "@GreenMin";
        public readonly string GREENMAX_PARAMETERNAME = "@GreenMax";
        public readonly string BLUEMIN_PARAMETERNAME = "@BlueMin";
        public readonly string BLUEMAX_PARAMETERNAME = "@BlueMax";

        /// <summary>
        /// Positions in the array from getMinsAndMaxs: even slots hold a channel's lower bound, odd
        /// slots its upper bound.
        /// </summary>
        public readonly int REDMIN_INDEX = 0;
        public readonly int REDMAX_INDEX = 1;
        public readonly int GREENMIN_INDEX = 2;
        public readonly int GREENMAX_INDEX = 3;
        public readonly int BLUEMIN_INDEX = 4;
        public readonly int BLUEMAX_INDEX = 5;

        //Public Searching variables
        public string includedBrandIDsList = "";

        //Properites
        private int threadID;
        /// <summary>
        /// A non-zero value makes Load take its bounds from the stored thread with this ID. Zero
        /// makes it parse Swatch instead.
        /// </summary>
        public int ThreadID
        {
            get { return threadID; }
            set { threadID = value; }
        }

        private string swatch;
        /// <summary>
        /// Red,green,blue text such as 200,10,30, read by Load when ThreadID is 0. Text containing
        /// / parses to nothing and leaves every bound at 0–255.
        /// </summary>
        public string Swatch
        {
            get { return swatch; }
            set { swatch = value; }
        }

        private int brandID;
        public int BrandID
        {
            get { return brandID; }
            set { brandID = value; }
        }

        //Properites used in searching
        private string brandIDList;
        public string BrandIDList
        {
            get { return brandIDList; }
            set { brandIDList = value; }
        }
        private int brandTypeID;
        public int BrandTypeID
        {
            get { return brandTypeID; }
            set { brandTypeID = value; }
        }
        private int brandWeightID;
        public int BrandWeightID
        {
            get { return brandWeightID; }
            set { brandWeightID = value; }
        }
        private int brandSpoolSizeID;
        public int BrandSpoolSizeID
        {
            get { return brandSpoolSizeID; }
            set { brandSpoolSizeID = value; }
        }
        private int colorFamilyID;
        public int ColorFamilyID
        {
            get { return colorFamilyID; }
            set { colorFamilyID = value; }
        }
        private bool includeVariegatedThreads;
        public bool IncludeVariegatedThreads
        {
            get { return includeVariegatedThreads; }
            set { includeVariegatedThreads = value; }
        }
        private bool colorFamilyMatch;
        public bool ColorFamilyMatch
        {
            get { return colorFamilyMatch; }
            set { colorFamilyMatch = value; }
        }
        private bool showOnlyInventory;
        public bool ShowOnlyInventory
        {
            get { return showOnlyInventory; }
            set { showOnlyInventory = value; }
        }
        private bool sourceForMatch;
        public bool SourceForMatch
        {
            get { return sourceForMatch; }
            set { sourceForMatch = value; }
        }
        private string inventoryListIDs;
        public string InventoryListIDs
        {
            get { return inventoryListIDs; }
            set { inventoryListIDs = value; }
        }
        private decimal matchingPercentage;
        /// <summary>
        /// A value of 1 gives a zero-width band around each channel value, and 0 widens it to the
        /// whole 0–255 scale. The swatch path divides values above 1 by 100 and stores the result.
        /// </summary>
        public decimal MatchingPercentage
        {
            get { return matchingPercentage; }
            set { matchingPercentage = value; }
        }
        private bool limitMatches;
        public bool LimitMatches
        {
            get { return limitMatches; }
            set { limitMatches = value; }
        }
        private int maxMatches;
        public int MaxMatches
        {
            get { return maxMatches; }
            set { maxMatches = value; }
        }
        private bool useMyFavoritesFirst;
        public bool UseMyFavoritesFirst
        {
            get { return useMyFavoritesFirst; }
            set { useMyFavoritesFirst = value; }
        }
        private string favoritesListIDs;
        public string FavoritesListIDs
        {
            get { return favoritesListIDs; }
            set { favoritesListIDs = value; }
        }

		//Public functions
		public UserMatchingThreads()
		{

		}
		public UserMatchingThreads(int threadid)
		{
			threadID = threadid;
		}
        /// <summary>
        /// Copies each search setting exactly as given, with no range checks or percent conversion.
        /// </summary>
        public UserMatchingThreads(int threadid, int brandid, int brandtypeid, int brandweightid, int brandspoolsizeid, int colorfamilyid, bool includevariegatedthreads, bool colorfamilymatch, bool showonlyinventory, bool sourceformatch, string inventorylistids, decimal matchingpercentage, bool limitmatches, int maxmatches, bool usemyfavoritesfirst, string favoriteslistids)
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
        #region Load
        //Main Load function to get a User datatable based upon the stored procedures parameters
        public DataTable Load(DataTable systemDataTable)
        {
            easyThreadsSystemUserDAO_Handler tg = new easyThreadsSystemUserDAO_Handler();

            int[] rgbMinsAndMaxs = new int[6];
            // A stored thread takes priority: Swatch is read only when ThreadID is 0.
            if (ThreadID != 0)
            {
                rgbMinsAndMaxs = getMinsAndMaxs();
            }
            else
            {
                // A null or empty Swatch parses to no values, so all six bounds keep their 0–255
                // defaults.
                rgbMinsAndMaxs = getMinsAndMaxs(Swatch);
            }  
            //Set the parameter array
            Int32 threadArrayMax = 6;
            OleDbParameter[] selectByRGBParameters = new OleDbParameter[threadArrayMax];      
            // Slot n receives rgbMinsAndMaxs[n], so the parameter order matches REDMIN_INDEX
            // through BLUEMAX_INDEX.
            selectByRGBParameters[MATCHINGTHREADID_INDEX] = new OleDbParameter(REDMIN_PARAMETERNAME, rgbMinsAndMaxs[0]);
            selectByRGBParameters[MATCHINGTHREADBRANDID_INDEX] = new OleDbParameter(REDMAX_PARAMETERNAME, rgbMinsAndMaxs[1]);
            selectByRGBParameters[MATCHINGTHREADCOLORFAMILYID_INDEX] = new OleDbParameter(GREENMIN_PARAMETERNAME, rgbMinsAndMaxs[2]);
            selectByRGBParameters[MATCHINGTHREADNAME_INDEX] = new OleDbParameter(GREENMAX_PARAMETERNAME, rgbMinsAndMaxs[3]);
            selectByRGBParameters[MATCHINGTHREADCOLOR_INDEX] = new OleDbParameter(BLUEMIN_PARAMETERNAME, rgbMinsAndMaxs[4]);
            selectByRGBParameters[MATCHINGTHREADRED_INDEX] = new OleDbParameter(BLUEMAX_PARAMETERNAME, rgbMinsAndMaxs[5]);

            //This datatable holds the User datatable data
            DataTable userDataTable = tg.GetUserDataTable(SP_SELECT_BYRGB, selectByRGBParameters, TABLE_NAME);
            //Merge the User datatable with the System datatable
            systemDataTable = tg.LoadUserData(systemDataTable, userDataTable, FIELD_MATCHINGTHREADID, FIELD_MATCHINGTHREADISDELETED);

            tg = null;
            userDataTable = null;
            return systemDataTable;
        }
        //Main Load function to get a User datatable based upon the stored procedures parameters
        public DataTable Load(DataTable systemDataTable, bool isIncluded)
        {
            easyThreadsSystemUserDAO_Handler tg = new easyThreadsSystemUserDAO_Handler();
            // The handler gets this instance's brand list before the query; its default is an
            // empty string.
            tg.includedBrandIDsList = includedBrandIDsList;

            int[] rgbMinsAndMaxs = new int[6];
            if (ThreadID != 0)
            {
                rgbMinsAndMaxs = getMinsAndMaxs();
            }
            else
            {
                rgbMinsAndMaxs = getMinsAndMaxs(Swatch);
            }
            //Set the parameter array
            Int32 threadArrayMax = 6;
            // Builds the same six bounds in the same slot order as the first overload. This
            // overload differs only in the brand list and the brand column passed to LoadUserData.
            OleDbParameter[] selectByRGBParameters = new OleDbParameter[threadArrayMax];     
            selectByRGBParameters[MATCHINGTHREADID_INDEX] = new OleDbParameter(REDMIN_PARAMETERNAME, rgbMinsAndMaxs[0]);
            selectByRGBParameters[MATCHINGTHREADBRANDID_INDEX] = new OleDbParameter(REDMAX_PARAMETERNAME, rgbMinsAndMaxs[1]);
            selectByRGBParameters[MATCHINGTHREADCOLORFAMILYID_INDEX] = new OleDbParameter(GREENMIN_PARAMETERNAME, rgbMinsAndMaxs[2]);
            selectByRGBParameters[MATCHINGTHREADNAME_INDEX] = new OleDbParameter(GREENMAX_PARAMETERNAME, rgbMinsAndMaxs[3]);
            selectByRGBParameters[MATCHINGTHREADCOLOR_INDEX] = new OleDbParameter(BLUEMIN_PARAMETERNAME, rgbMinsAndMaxs[4]);
            selectByRGBParameters[MATCHINGTHREADRED_INDEX] = new OleDbParameter(BLUEMAX_PARAMETERNAME, rgbMinsAndMaxs[5]);

            //This datatable holds the User datatable data
            DataTable userDataTable = tg.GetUserDataTable(SP_SELECT_BYRGB, selectByRGBParameters, TABLE_NAME);
            //Merge the User datatable with the System datatable
            systemDataTable = tg.LoadUserData(systemDataTable, userDataTable, FIELD_MATCHINGTHREADID, FIELD_MATCHINGTHREADISDELETED, FIELD_MATCHINGTHREADBRANDID);

            tg = null;
            userDataTable = null;
            return systemDataTable;
        }
        //Main Load function to get a User datatable based upon the stored procedures parameters
        public DataTable Load(DataTable systemDataTable, int id)
        {
            // The ID stays on the instance for later calls and sends the inner Load down the
            // stored-thread branch.
            threadID = id;
            DataTable userDataTable = Load(systemDataTable);

            return systemDataTable;
        }
        #endregion
        /// <summary>
        /// Builds the six bounds from the RED, GREEN and BLUE columns of the thread loaded by
        /// threadID, using the column names defined on Threads. If the load returns null or no
        /// rows, every channel keeps the full 0–255 range.
        /// </summary>
        public int[] getMinsAndMaxs()
        {
            int[] redGreenBlueArray = new int[6];

            easyThreadsSystemUserDAO_Handler tg = new easyThreadsSystemUserDAO_Handler();
            //defaults
            redGreenBlueArray[0] = 0;
            // The fallback bounds sit at the ends of the 0–255 scale for every channel.
            redGreenBlueArray[1] = 255;
            redGreenBlueArray[2] = 0;
            redGreenBlueArray[3] = 255;
            redGreenBlueArray[4] = 0;
            redGreenBlueArray[5] = 255;
            //Get all of the items used in thie function
            Threads threadTable = new Threads();
            DataTable localThreadDataTable = threadTable.Load(threadID);
            if (localThreadDataTable != null && localThreadDataTable.Rows.Count > 0)
            {
                // Only the first returned row is used.
                DataRow localThreadDatarow = localThreadDataTable.Rows[0];
                //The write the mins and maxs for each function, based upon the range * percentage and the min value needs to be greater than zero
                decimal decMatchingPercentage = (255 - (255 * matchingPercentage));
                // Example: a MatchingPercentage of 0.9 gives 255 - 229.5 = 25.5, which
                // Convert.ToInt32 rounds to the even 26. A stored red of 100 then yields bounds 74
                // and 126.
                int matchingPercentagePlusRange = Convert.ToInt32(decMatchingPercentage);
                redGreenBlueArray[0] = getMin(localThreadDatarow[threadTable.FIELD_RED].ToString(), matchingPercentagePlusRange);
                redGreenBlueArray[1] = getMax(localThreadDatarow[threadTable.FIELD_RED].ToString(), matchingPercentagePlusRange);
                redGreenBlueArray[2] = getMin(localThreadDatarow[threadTable.FIELD_GREEN].ToString(),  matchingPercentagePlusRange);
                redGreenBlueArray[3] = getMax(localThreadDatarow[threadTable.FIELD_GREEN].ToString(), matchingPercentagePlusRange);
                redGreenBlueArray[4] = getMin(localThreadDatarow[threadTable.FIELD_BLUE].ToString(), matchingPercentagePlusRange);
                redGreenBlueArray[5] = getMax(localThreadDatarow[threadTable.FIELD_BLUE].ToString(), matchingPercentagePlusRange);
            }
            tg = null;
            threadTable = null;
            return redGreenBlueArray;
        }
        /// <summary>
        /// Same bounds as the no-argument overload, but read from swatch text instead of a stored
        /// thread. This overload also converts a whole-number percentage to a fraction first.
        /// </summary>
        public int[] getMinsAndMaxs(string threadSwatch)
        {
            int[] redGreenBlueArray = new int[6];
            //defaults
            redGreenBlueArray[0] = 0;
            redGreenBlueArray[1] = 255;
            redGreenBlueArray[2] = 0;
            redGreenBlueArray[3] = 255;
            redGreenBlueArray[4] = 0;
            redGreenBlueArray[5] = 255;

            //Last check and make sure that the matching percentage is not a whole number
            if (matchingPercentage > 1)
            {
                // This writes back to the field, so a percent such as 90 becomes 0.9 for this call
                // and for every later call on the instance.
                matchingPercentage = (matchingPercentage / 100);
            }
            //We need to first get the threadSwatch for the mins and maxs

            int[] swatchArray = getSwatchArray(threadSwatch);
            decimal decMatchingPercentage = (255 - (255 * matchingPercentage));
            // With 0.9 this is 26. With 1 it is 0, so each bound equals the swatch value; with 0
            // it is 255, so every channel opens to 0–255.
            int matchingPercentagePlusRange = Convert.ToInt32(decMatchingPercentage);
            // A channel pair is filled only if the swatch supplied that many numbers. With range
            // 26, '200,10' gives red 174–226 and green 0–36 (10 - 26 = -16 is clamped to 0), while
            // blue stays 0–255.
            if (swatchArray.Length > 0)
            {
                redGreenBlueArray[0] = getMin(swatchArray[0].ToString(), matchingPercentagePlusRange);
                redGreenBlueArray[1] = getMax(swatchArray[0].ToString(), matchingPercentagePlusRange);
            }
            if (swatchArray.Length > 1)
            {
                redGreenBlueArray[2] = getMin(swatchArray[1].ToString(), matchingPercentagePlusRange);
                redGreenBlueArray[3] = getMax(swatchArray[1].ToString(), matchingPercentagePlusRange);
            }
            if (swatchArray.Length > 2)
            {
                redGreenBlueArray[4] = getMin(swatchArray[2].ToString(), matchingPercentagePlusRange);
                redGreenBlueArray[5] = getMax(swatchArray[2].ToString(), matchingPercentagePlusRange);
            }
            return redGreenBlueArray;
        }
        /// <summary>
        /// Subtracts range from the channel value and raises a negative result to 0. A value the
        /// handler's isNumber rejects gives 0.
        /// </summary>
        private int getMin(string value, int range)
        {
            int min = 0;
            easyThreadsSystemUserDAO_Handler tg = new easyThreadsSystemUserDAO_Handler();
            if (tg.isNumber(value))
            {
                min = (Convert.ToInt32(value) - range);
            }
            if(min < 0)
            {
                min = 0;
            }
            tg = null;
            return min;
        }
        /// <summary>
        /// Adds range to the channel value and caps the result at 255. A rejected value gives 255,
        /// so together with getMin an unreadable channel spans the whole scale.
        /// </summary>
        private int getMax(string value, int range)
        {
            int max = 255;
            easyThreadsSystemUserDAO_Handler tg = new easyThreadsSystemUserDAO_Handler();
            if (tg.isNumber(value))
            {
                max = (Convert.ToInt32(value) + range);
            }
            if (max > 255)
            {
                max = 255;
            }
            tg = null;
            return max;
        }
        /// <summary>
        /// Loads the thread by threadID and returns the THREADSWATCH text of its first row. Returns
        /// an empty string when the load gives null or no rows.
        /// </summary>
        private string getSwatch()
        {
            string threadSwatch = "";
            easyThreadsSystemUserDAO_Handler tg = new easyThreadsSystemUserDAO_Handler();
            //Get all of the items used in thie function
            Threads threadTable = new Threads();
            DataTable localThreadDataTable = threadTable.Load(threadID);
            if (localThreadDataTable != null && localThreadDataTable.Rows.Count > 0)
            {
                DataRow localThreadDatarow = localThreadDataTable.Rows[0];
                threadSwatch = localThreadDatarow[FIELD_MATCHINGTHREADSWATCH].ToString();
            }
            tg = null;
            threadTable = null;
            return threadSwatch;
        }
        /// <summary>
        /// Returns one integer per comma-separated piece, so '200,10,30' becomes {200,10,30}. Null,
        /// empty, or any text containing / gives an empty array, which getMinsAndMaxs reads as no
        /// channels.
        /// </summary>
        private int[] getSwatchArray(string threadSwatch)
        {
            int[] swatchArray = new int[0];
            string backslash = "/";
            char[] backslashArray = backslash.ToCharArray();
            string comma = ",";
            char[] commaArray = comma.ToCharArray();
            if (! string.IsNullOrEmpty(threadSwatch))
            {
                if (threadSwatch.IndexOf(backslash) == -1)
                {
                    string[] rgbSwatchArray = threadSwatch.Split(commaArray);
                    swatchArray = new int[rgbSwatchArray.Length];
                    for (int i = 0; i < rgbSwatchArray.Length; i++)
                    {
                        // A piece that fails isNumber keeps the default 0 instead of being
                        // dropped, so positions still line up with red, green and blue.
                        if (isNumber(rgbSwatchArray[i].ToString()))
                        {
                            swatchArray[i] = Convert.ToInt32(rgbSwatchArray[i]);
                        }
                    }
                }
            }
            return swatchArray;
        }
        /// <summary>
        /// Splits the Swatch property's text on / into rows, then each row on commas into columns
        /// of a rows-by-3 grid. For example, '10,20,30/40,50,60' gives {{10,20,30},{40,50,60}}.
        /// Short rows and non-numeric pieces leave zeros, and text without / returns a 0-by-0 grid.
        /// </summary>
        private int[,] getVariegatedSwatchArray(string threadSwatch)
        {
            //[swatchrow][rgb]
            int[,] variegatedSwatchArray = new int[0,0];
            string backslash = "/";
            char[] backslashArray = backslash.ToCharArray();
            string comma = ",";
            char[] commaArray = comma.ToCharArray();
            if (swatch.IndexOf(backslash) > -1)
            {
                string[] swatchArray = swatch.Split(backslashArray);
                variegatedSwatchArray = new int[swatchArray.Length, 3];
                for (int i = 0; i < swatchArray.Length; i++)
                {
                    string[] rgbSwatchArray = swatchArray[i].Split(commaArray);
                    int[] rgbArray = new int[rgbSwatchArray.Length];
                    for (int j = 0; j < rgbSwatchArray.Length; j++)
                    {
                        if (isNumber(rgbSwatchArray[j].ToString()))
                        {
                            variegatedSwatchArray[i,j] = Convert.ToInt32(rgbSwatchArray[j]);
                        }
                    }
                }
            }
            return variegatedSwatchArray;
        }
        /// <summary>
        /// True when Convert.ToInt32 parses the text as a whole number in Int32 range. Text such as
        /// '1.5', '' or '99999999999' throws inside and returns false. A null string converts to 0
        /// and counts as a number.
        /// </summary>
        private bool isNumber(string strNumber)
        {
            try
            {
                int value = Convert.ToInt32(strNumber);
                return true;
            }
            catch
            {
                return false;
            }
        }
	}
}
