/*
 * Finds threads whose color matches a source thread and returns them as a DataTable. Callers set
 * the public criteria fields, then call FindMatches. FindMatches can try the favorites chart
 * first; if that gives no rows, it searches either inventory only or all threads. The favorites
 * path filters the loaded favorites in memory with DataTable.Select, then loads the matched
 * threads by a comma-separated ID list. The inventory and all-threads paths pass the criteria to
 * Threads.Load.
 */
using System.Data;
using System;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MatchController
{

    public class MatchFinder
    {

        private const string MODULENAME = "MatchFinder.cs";
        private ErrorLogger errorLogger = new ErrorLogger();

        public FilterManager filterManager;
        public bool UseMyFavoritesFirst = false;
        public bool ShowOnlyInventory = false;
        public bool SourceForMatch = false;

        public int ThreadID = 0;
        public int BrandID = 0;
        public int BrandTypeID = 0;
        public int BrandWeightID = 0;
        public int BrandSpoolID = 0;
        public string Swatch = "";
        public decimal MatchingPercentage = 0;
        /// <summary>
        /// Passed as the row-count argument to both Threads.LoadByList and Threads.Load.
        /// </summary>
        public int NumberOfRows = 1;
        public int ColorFamilyID = 0;
        public bool IncludeVariegated = false;
        public bool LimitMatches = false;
        public string InventoryChartIDs = "";
        public string FavoritesChartIDs = "";
        /// <summary>
        /// Read only by FindMatchesInThreads as the last argument to Threads.Load.
        /// </summary>
        public bool threadsForeignValues = true;
        /// <summary>
        /// Read only by FindMatchesInInventory as the last argument to Threads.Load.
        /// </summary>
        public bool inventoryForeignValues = true;

        public MatchFinder()
        {
        }

        public MatchFinder(FilterManager filtermanager)
        {
            this.filterManager = filtermanager;
        }

        /// <summary>
        /// Returns the favorites result when it has rows. Otherwise it returns the inventory or
        /// all-threads result, chosen by ShowOnlyInventory. For example, with UseMyFavoritesFirst
        /// true and no matching favorites, the result comes from FindMatchesInInventory or
        /// FindMatchesInThreads. The inventory path may return null if Threads.Load does.
        /// </summary>
        public DataTable FindMatches()
        {
            DataTable dt = null;
            if (this.UseMyFavoritesFirst)
                dt = this.FindMatchesInFavorites();
            // Both null and an empty table trigger the fallback, so an empty favorites table is
            // never returned.
            if (dt == null || dt.Rows.Count == 0)
            {
                if (this.ShowOnlyInventory)
                    dt = this.FindMatchesInInventory();
                else
                    dt = this.FindMatchesInThreads();
            }
            return dt;
        }

        /// <summary>
        /// Returns null when UseMyFavoritesFirst is false or when no favorite row passes the
        /// filter; FindMatches treats that as "search elsewhere".
        /// </summary>
        private DataTable FindMatchesInFavorites()
        {
            DataTable myMatchingFavorites = null;
            if (this.UseMyFavoritesFirst)
            {
                FavoriteThreads favoriteThreadsData = new FavoriteThreads();
                Threads threadsData = new Threads();

                DataTable dt = favoriteThreadsData.LoadByFavorites(FavoritesChartIDs, false);
                // Convert to Int32 makes the comparison numeric whatever the column's stored type.
                // The integer fields are concatenated without quotes.
                string filterExpression = "Convert(" + favoriteThreadsData.FIELD_FAVORITETHREADTHREADID + ", 'System.Int32') = " + ThreadID;
                // A nonzero BrandID takes precedence; brand type, weight and spool are used only
                // when BrandID is 0. If they give no brand IDs, no brand condition is added at
                // all.
                if (BrandID != 0)
                    filterExpression = filterExpression + " And Convert(" + favoriteThreadsData.FIELD_FAVORITETHREADMATCHBRANDID + ", 'System.Int32') = " + BrandID;
                else if (BrandTypeID != 0 || BrandWeightID != 0 || BrandSpoolID != 0)
                {
                    string brandIDString = this.getBrandIDList();
                    if (brandIDString != "")
                        filterExpression = filterExpression + " And " + favoriteThreadsData.FIELD_FAVORITETHREADMATCHBRANDID + " IN (" + brandIDString + ")";
                }
                if (ColorFamilyID != 0)
                    filterExpression = filterExpression + " And Convert(" + favoriteThreadsData.FIELD_MATCHTHREADCOLORFAMILYID + ", 'System.Int32') = " + ColorFamilyID;

                System.Data.DataRow[] favoriteRows;
                favoriteRows = dt.Select(filterExpression);
                if (favoriteRows.Length > 0)
                {
                    string delim = ",";
                    string matchThreadIDString = "";
                    foreach (System.Data.DataRow favoriteRow in favoriteRows)
                        matchThreadIDString = matchThreadIDString + favoriteRow[favoriteThreadsData.FIELD_FAVORITETHREADMATCHTHREADID].ToString() + delim;
                    // Drops the trailing delimiter. For example, matched IDs 12 and 45 give
                    // "12,45," and then "12,45". The Length > 0 check guarantees at least one
                    // delimiter to remove.
                    matchThreadIDString = matchThreadIDString.Substring(0, matchThreadIDString.Length - delim.Length);
                    threadsData.currentDataTable = null;
                    myMatchingFavorites = threadsData.LoadByList(matchThreadIDString, NumberOfRows);
                }
                favoriteThreadsData = null;
                threadsData = null;
            }
            return myMatchingFavorites;
        }

        /// <summary>
        /// Builds a comma-separated list of the BrandID values of the rows returned by Brands.Find
        /// for the type, weight and spool fields. Returns an empty string when Find returns no
        /// rows.
        /// </summary>
        private string getBrandIDList()
        {
            string brandIDString = "";
            string delim = ",";
            Brands brandData = new Brands();
            System.Data.DataRow[] dr = brandData.Find(this.BrandTypeID, this.BrandWeightID, this.BrandSpoolID);
            foreach (System.Data.DataRow r in dr)
                brandIDString = brandIDString + r[brandData.FIELD_BRANDID].ToString() + delim;
            // Trims the trailing comma only when something was appended. For example, brands 3 and
            // 7 give "3,7".
            if (brandIDString != string.Empty)
                if (brandIDString.EndsWith(delim))
                    brandIDString = brandIDString.Substring(0, brandIDString.Length - delim.Length);
            return brandIDString;
        }

        /// <summary>
        /// Returns null without loading when ShowOnlyInventory is false. Here ThreadID is passed as
        /// the first Load argument and 0 as the tenth, the reverse of FindMatchesInThreads.
        /// </summary>
        private DataTable FindMatchesInInventory()
        {
            DataTable myMatchingInventory = null;
            if (this.ShowOnlyInventory)
            {
                easyThreadsSystemUserDAO_Handler sysDAO = new easyThreadsSystemUserDAO_Handler();
                Threads threadsData = new Threads();

                myMatchingInventory = threadsData.Load(
                    this.ThreadID,
                    this.BrandID,
                    this.BrandTypeID,
                    this.BrandWeightID,
                    this.BrandSpoolID,
                    this.Swatch,
                    this.MatchingPercentage,
                    this.ColorFamilyID,
                    this.IncludeVariegated,
                    0,
                    this.ShowOnlyInventory,
                    this.InventoryChartIDs,
                    this.NumberOfRows,
                    this.LimitMatches,
                    this.inventoryForeignValues);
                // When SourceForMatch is set and the source thread's own row is among the results,
                // Load is called again with the same arguments. Its result replaces the first one.
                if (SourceForMatch)
                {
                    if (myMatchingInventory != null)
                    {

                        System.Data.DataRow[] sourceThreadRows = myMatchingInventory.Select("Convert(" + threadsData.FIELD_THREADID + ", 'System.Int32') = " + ThreadID);
                        if (sourceThreadRows.Length > 0)
                        {
                            myMatchingInventory = threadsData.Load(
                                this.ThreadID,
                                this.BrandID,
                                this.BrandTypeID,
                                this.BrandWeightID,
                                this.BrandSpoolID,
                                this.Swatch,
                                this.MatchingPercentage,
                                this.ColorFamilyID,
                                this.IncludeVariegated,
                                0,
                                this.ShowOnlyInventory,
                                this.InventoryChartIDs,
                                this.NumberOfRows,
                                this.LimitMatches,
                                this.inventoryForeignValues);
                        }
                    }
                }
                threadsData = null;
                sysDAO = null;
            }
            return myMatchingInventory;
        }

        /// <summary>
        /// Runs regardless of ShowOnlyInventory and passes that flag through to Load. ThreadID goes
        /// in the tenth argument, with 0 as the first, and threadsForeignValues replaces
        /// inventoryForeignValues.
        /// </summary>
        private DataTable FindMatchesInThreads()
        {
            Threads threadsData = new Threads();
            DataTable myMatchingThreads = null;

            myMatchingThreads = threadsData.Load(
            0,
            this.BrandID,
            this.BrandTypeID,
            this.BrandWeightID,
            this.BrandSpoolID,
            this.Swatch,
            this.MatchingPercentage,
            this.ColorFamilyID,
            this.IncludeVariegated,
            this.ThreadID,
            this.ShowOnlyInventory,
            this.InventoryChartIDs,
            this.NumberOfRows,
            this.LimitMatches,
            this.threadsForeignValues);

            threadsData = null;
            return myMatchingThreads;
        }

    }

}
