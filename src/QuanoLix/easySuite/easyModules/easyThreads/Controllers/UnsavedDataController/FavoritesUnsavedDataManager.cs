using System;
using System.Collections.Generic;
using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController
{
    /// <summary>
    /// Represents the unsaved data manager for the favorites table
    /// </summary>
    public class FavoritesUnsavedDataManager : IUnsavedDataManager
    {
        /// <summary>
        /// Gets or sets the module name
        /// </summary>
        private const string MODULENAME = "FavoritesUnsavedDataManager.cs";

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoritesUnsavedDataManager"/> class
        /// </summary>
        /// <param name="openchartsmanager">An instance of type <see cref="OpenChartsManager"/> that holds the open charts</param>
        /// <param name="suitestatusbar">An instance of type <see cref="SuiteStatusBar"/> that represents the status bar</param>
        /// <param name="availablethreadscurrentgrid">An instance of type <see cref="IDatagridView"/> that represents the threads grid</param>
        /// <param name="availablethreadsinformationpanel">An instance of type <see cref="IInfoPanelView"/> that represents the information panel</param>
        public FavoritesUnsavedDataManager(OpenChartsManager openchartsmanager, SuiteStatusBar suitestatusbar, IDatagridView availablethreadscurrentgrid, IInfoPanelView availablethreadsinformationpanel)
        {
            openChartsManager = openchartsmanager;
            suiteStatusBar = suitestatusbar;
            availableThreadsCurrentGrid = availablethreadscurrentgrid;
            availableThreadsCurrentInformationPanel = availablethreadsinformationpanel;
        }

        /// <summary>
        /// Updates the unsaved data
        /// </summary>
        public override bool UpdateUnsavedDataInChart()
        {
            // ret is true only when a dependent chart is open and every manager that runs
            // succeeds. It stays false when none is open.
            bool ret = false;
            bool failed = false;

            IChartView brandChart = GetOpenedChart(IChartView.ChartTypes.Favorites);
            // Every dependent manager receives the favourites type id. That id is resolved back to
            // the favourites chart as their target.
            int chartTypeID = GetChartTypeID(IChartView.ChartTypes.Favorites);

            // An open Brands chart triggers the brand manager, which copies its edits into the
            // favourites chart.
            IChartView threadChart = GetOpenedChart(IChartView.ChartTypes.Brands);          
            if (threadChart != null)
            {
                BrandUnsavedDataManager brandUnsavedDataManager = new BrandUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                ret = brandUnsavedDataManager.UpdateUnsavedDataInChart(chartTypeID);
                failed |= !ret;
            }
            IChartView matchChart = GetOpenedChart(IChartView.ChartTypes.Threads);
            if (matchChart != null)
            {
                ThreadUnsavedDataManager threadUnsavedDataManager = new ThreadUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                ret = threadUnsavedDataManager.UpdateUnsavedDataInChart(chartTypeID);
                failed |= !ret;
            }
            IChartView categoryItemChart = GetOpenedChart(IChartView.ChartTypes.CategoryItems);
            if (categoryItemChart != null)
            {
                // This manager is built without the information panel, unlike the others.
                CategoryItemUnsavedDataManager categoryItemUnsavedDataManager = new CategoryItemUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid);
                ret = categoryItemUnsavedDataManager.UpdateUnsavedDataInChart(chartTypeID);
                failed |= !ret;
            }
            IChartView inventoryChart = GetOpenedChart(IChartView.ChartTypes.Inventory);
            if (inventoryChart != null)
            {
                InventoryUnsavedDataManager inventoryUnsavedDataManager = new InventoryUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid, availableThreadsCurrentInformationPanel);
                ret = inventoryUnsavedDataManager.UpdateUnsavedDataInChart(chartTypeID);
                failed |= !ret;
            }
            return ret && !failed;
        }

        /// <summary>
        /// Updates the unsaved data for the given table
        /// </summary>
        /// <param name="chartypeid">An integer that represents the chart type</param>
        public override bool UpdateUnsavedDataInChart(int chartypeid)
        {
            // Same flow as the column manager, but with the favourites grid as source and the
            // favourite-thread table as target. A clean favourites chart returns true without
            // copying anything.
            bool ret = false;

            IChartView favoritesChart = GetOpenedChart(IChartView.ChartTypes.Favorites);
            if (favoritesChart != null)
            {
                bool hasChanges = IsChartDirty(favoritesChart);
                if (hasChanges)
                {
                    SetSourceDataTable();

                    IChartView.ChartTypes chartType = GetChartType(chartypeid);
                    IChartView openedChart = GetOpenedChart(chartType);
                    if (openedChart != null)
                    {
                        // The target table is set before the three steps because they all read and
                        // write it.
                        targetDataTable = GetDataTable(openedChart, TABLENAME_FAVORITETHREAD);
                        // The caller gets true when any of the three steps synced rows. Add and Change run first so
                        // that Remove sees rows that were just copied or updated.
                        ret = Add();
                        ret = Change() | ret;
                        ret = Remove() | ret;
                    }
                }
                else
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Sets the source data table (where we get our changes from)
        /// </summary>
        public override bool SetSourceDataTable()
        {
            // If no favourites chart or grid is open, the earlier source table stays in use and
            // the method still returns true.
            IChartView openedChart = GetOpenedChart(IChartView.ChartTypes.Favorites);
            if (openedChart != null)
            {
                if (openedChart.currentDatagridView != null)
                {
                    sourceDataTable = openedChart.currentDatagridView.dataTable;
                }
            }
            return true;
        }

        #region Changing Data

        /// <summary>
        /// Adds new table contents that are only new
        /// </summary>
        protected override bool Add()
        {
            bool ret = false;
            if (sourceDataTable != null)
            {
                SystemUserDAO.FavoriteThreads favoriteThreads = new SystemUserDAO.FavoriteThreads();

                string filter = "";
                // DataViewRowState.Added skips loaded and merely edited rows.
                DataRow[] newFavoriteThreads = sourceDataTable.Select(filter, "", DataViewRowState.Added);
                if (newFavoriteThreads != null)
                {
                    if (newFavoriteThreads.Length > 0)
                    {
                        foreach (DataRow favoriteThread in newFavoriteThreads)
                        {
                            // Every id field, including the row number, must hold a number. An
                            // empty cell throws FormatException.
                            int favoriteThreadID = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADID].ToString());
                            int favoriteThreadRowNumber = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADROWNUMBER].ToString());
                            int favoriteThreadFavoritesID = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADFAVORITEID].ToString());
                            int favoriteThreadBrandID = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADBRANDID].ToString());
                            int favoriteThreadThreadID = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADTHREADID].ToString());
                            int favoriteThreadMatchBrandID = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADMATCHBRANDID].ToString());
                            int favoriteThreadMatchThreadID = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADMATCHTHREADID].ToString());
                            bool favoriteThreadIsDeleted = commonConvertFunctions.ConvertStringToBoolean(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADISDELETED].ToString());
                            ret = add(favoriteThreadID, favoriteThreadRowNumber, favoriteThreadFavoritesID, favoriteThreadBrandID, favoriteThreadThreadID, favoriteThreadMatchBrandID, favoriteThreadMatchThreadID, favoriteThreadIsDeleted);
                        }
                    }
                }
                favoriteThreads = null;
            }
            return ret;
        }

        /// <summary>
        /// Adds new contents
        /// </summary>
        /// <param name="favoriteThreadID">An integer that represents the favorite threads id</param>
        /// <param name="favoriteThreadRowNumber">An integer that represents the favorite threads row number</param>
        /// <param name="favoriteThreadFavoritesID">An integer that represents the favorite threads favorites id</param>
        /// <param name="favoriteThreadBrandID">An integer that represents the favorite threads brand id</param>
        /// <param name="favoriteThreadThreadID">An integer that represents the favorite threads thread id</param>
        /// <param name="favoriteThreadMatchBrandID">An integer that represents the favorite threads match brand id</param>
        /// <param name="favoriteThreadMatchThreadID">An integer that represents the favorite threads matched thread id</param>
        /// <param name="favoriteThreadIsDeleted">A boolean that shows if the row is virtual deleted</param>
        private bool add(int favoriteThreadID, int favoriteThreadRowNumber, int favoriteThreadFavoritesID, int favoriteThreadBrandID, int favoriteThreadThreadID, int favoriteThreadMatchBrandID, int favoriteThreadMatchThreadID, bool favoriteThreadIsDeleted)
        {
            bool ret = false;

            SystemUserDAO.FavoriteThreads favoriteThreads = new FavoriteThreads();

            // The id must still exist in the source, or nothing happens.
            DataRow[] favoriteThread = favoriteThreads.Find(sourceDataTable, favoriteThreadID);
            if (favoriteThread != null)
            {
                // A new row is written only when Find returns no rows for this id in the
                // target, once for each source row found for this id.
                DataRow[] matchFavoriteThreads = favoriteThreads.Find(targetDataTable, favoriteThreadID);
                if (matchFavoriteThreads == null || matchFavoriteThreads.Length == 0)
                {
                    foreach (DataRow matchFavoriteThread in favoriteThread)
                    {
                        if (targetDataTable != null)
                        {
                            // Nothing is written when the target lacks the favourite-thread id
                            // column.
                            if (targetDataTable.Columns.Contains(favoriteThreads.FIELD_FAVORITETHREADID))
                            {
                                DataRow newFavoriteThread = targetDataTable.NewRow();
                                newFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADID] = favoriteThreadID;
                                newFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADFAVORITEID] = favoriteThreadFavoritesID;
                                newFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADBRANDID] = favoriteThreadBrandID;
                                newFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADTHREADID] = favoriteThreadThreadID;
                                newFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADMATCHBRANDID] = favoriteThreadMatchBrandID;
                                newFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADMATCHTHREADID] = favoriteThreadMatchThreadID;
                                newFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADISDELETED] = favoriteThreadIsDeleted;
                                targetDataTable.Rows.Add(newFavoriteThread);
                                hasChanges = true;
                            }
                        }
                    }
                }
            }
            // Returns true whatever was written.
            ret = true;

            favoriteThreads = null;

            return ret;
        }

        /// <summary>
        /// Changes the table contents
        /// </summary>
        protected override bool Change()
        {
            bool ret = false;
            if (sourceDataTable != null)
            {
                SystemUserDAO.FavoriteThreads favoriteThreads = new SystemUserDAO.FavoriteThreads();

                string filter = "";
                // ModifiedCurrent returns edited rows with their new values. Added rows are left
                // to Add.
                DataRow[] changedFavoriteThreads = sourceDataTable.Select(filter, "", DataViewRowState.ModifiedCurrent);
                if (changedFavoriteThreads != null)
                {
                    if (changedFavoriteThreads.Length > 0)
                    {
                        foreach (DataRow favoriteThread in changedFavoriteThreads)
                        {
                            // An empty numeric cell makes Convert.ToInt32 throw FormatException.
                            int favoriteThreadID = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADID].ToString());
                            int favoriteThreadRowNumber = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADROWNUMBER].ToString());
                            int favoriteThreadFavoritesID = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADFAVORITEID].ToString());
                            int favoriteThreadBrandID = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADBRANDID].ToString());
                            int favoriteThreadThreadID = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADTHREADID].ToString());
                            int favoriteThreadMatchBrandID = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADMATCHBRANDID].ToString());
                            int favoriteThreadMatchThreadID = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADMATCHTHREADID].ToString());
                            bool favoriteThreadIsDeleted = commonConvertFunctions.ConvertStringToBoolean(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADISDELETED].ToString());
                            ret = change(favoriteThreadID, favoriteThreadRowNumber, favoriteThreadFavoritesID, favoriteThreadBrandID, favoriteThreadThreadID, favoriteThreadMatchBrandID, favoriteThreadMatchThreadID, favoriteThreadIsDeleted);
                        }
                    }
                }
                favoriteThreads = null;
            }
            return ret;
        }

        /// <summary>
        /// Changes the content
        /// </summary>
        /// <param name="favoriteThreadID">An integer that represents the favorite threads id</param>
        /// <param name="favoriteThreadRowNumber">An integer that represents the favorite threads row number</param>
        /// <param name="favoriteThreadFavoritesID">An integer that represents the favorite threads favorites id</param>
        /// <param name="favoriteThreadBrandID">An integer that represents the favorite threads brand id</param>
        /// <param name="favoriteThreadThreadID">An integer that represents the favorite threads thread id</param>
        /// <param name="favoriteThreadMatchBrandID">An integer that represents the favorite threads match brand id</param>
        /// <param name="favoriteThreadMatchThreadID">An integer that represents the favorite threads matched thread id</param>
        /// <param name="favoriteThreadIsDeleted">A boolean that shows if the row is virtual deleted</param>
        private bool change(int favoriteThreadID, int favoriteThreadRowNumber, int favoriteThreadFavoritesID, int favoriteThreadBrandID, int favoriteThreadThreadID, int favoriteThreadMatchBrandID, int favoriteThreadMatchThreadID, bool favoriteThreadIsDeleted)
        {
            bool ret = false;

            SystemUserDAO.FavoriteThreads favoriteThreads = new FavoriteThreads();

            DataRow[] matchFavoriteThreads = favoriteThreads.Find(targetDataTable, favoriteThreadID);
            if (matchFavoriteThreads != null)
            {
                foreach (DataRow matchFavoriteThread in matchFavoriteThreads)
                {
                    // Each field is written only when it differs, so hasChanges is set only for a
                    // real difference.
                    if (Convert.ToInt32(matchFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADFAVORITEID].ToString()) != favoriteThreadFavoritesID)
                    {
                        matchFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADFAVORITEID] = favoriteThreadFavoritesID;
                        hasChanges = true;
                    }
                    if (Convert.ToInt32(matchFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADBRANDID].ToString()) != favoriteThreadBrandID)
                    {
                        matchFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADBRANDID] = favoriteThreadBrandID;
                        hasChanges = true;
                    }
                    if (Convert.ToInt32(matchFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADTHREADID].ToString()) != favoriteThreadThreadID)
                    {
                        matchFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADTHREADID] = favoriteThreadThreadID;
                        hasChanges = true;
                    }
                    if (Convert.ToInt32(matchFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADMATCHBRANDID].ToString()) != favoriteThreadMatchBrandID)
                    {
                        matchFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADMATCHBRANDID] = favoriteThreadMatchBrandID;
                        hasChanges = true;
                    }
                    if (Convert.ToInt32(matchFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADMATCHTHREADID].ToString()) != favoriteThreadMatchThreadID)
                    {
                        matchFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADMATCHTHREADID] = favoriteThreadMatchThreadID;
                        hasChanges = true;
                    }
                }
            }
            ret = true;

            favoriteThreads = null;

            return ret;
        }

        /// <summary>
        /// Removes the deleted contents
        /// </summary>
        protected override bool Remove()
        {
            bool ret = false;
            if (sourceDataTable != null)
            {
                SystemUserDAO.FavoriteThreads favoriteThreads = new SystemUserDAO.FavoriteThreads();

                DataRow[] deletedFavoriteThreads = null;
                if (sourceDataTable.Columns.Contains(favoriteThreads.FIELD_FAVORITETHREADISDELETED))
                {
                    // The text True is appended. Convert in the expression compares the stored
                    // flag as a boolean.
                    string filter = "Convert(" + favoriteThreads.FIELD_FAVORITETHREADISDELETED + ", 'System.Boolean') = " + true;
                    deletedFavoriteThreads = sourceDataTable.Select(filter, "");
                }
                if (deletedFavoriteThreads != null)
                {
                    if (deletedFavoriteThreads.Length > 0)
                    {
                        foreach (DataRow favoriteThread in deletedFavoriteThreads)
                        {
                            int favoriteThreadID = Convert.ToInt32(favoriteThread[favoriteThreads.FIELD_FAVORITETHREADID].ToString());
                            ret = remove(favoriteThreadID);
                        }
                    }
                }
                favoriteThreads = null;
            }
            return ret;
        }

        /// <summary>
        /// removes the given content
        /// </summary>
        /// <param name="favoriteThreadID">An integer that represents the favorite threads id</param>
        private bool remove(int favoriteThreadID)
        {
            bool ret = false;

            SystemUserDAO.FavoriteThreads favoriteThreads = new FavoriteThreads();

            DataRow[] matchFavoriteThreads = favoriteThreads.Find(targetDataTable, favoriteThreadID);
            if (matchFavoriteThreads != null)
            {       
                foreach (DataRow matchFavoriteThread in matchFavoriteThreads)
                { 
                    if (!commonConvertFunctions.ConvertStringToBoolean(matchFavoriteThread[favoriteThreads.FIELD_FAVORITETHREADISDELETED].ToString()))
                    {
                        // The call takes the id, not the matched row, so it may touch every row
                        // with that id. Later passes of the loop still see rows from the earlier
                        // Find.
                        favoriteThreads.Remove(targetDataTable, favoriteThreadID);
                        hasChanges = true;
                    }
                }
            }
            ret = true;

            favoriteThreads = null;

            return ret;
        }

        #endregion
    }
}
