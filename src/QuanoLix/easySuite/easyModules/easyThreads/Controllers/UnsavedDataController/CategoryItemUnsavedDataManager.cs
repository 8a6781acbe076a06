/*
 * Copies pending edits from the category items chart into the category item tables of other views:
 * rows added, rows modified, and rows flagged as deleted. The source is the grid table of the open
 * category items chart, which SetSourceDataTable sets. Each sync writes into the shared
 * targetDataTable field, which is reassigned for each view before Add, Change and Remove, or the
 * base UpdateUnsavedData, run against it. Rows are matched by category item ID through
 * CategoryItems.Find. hasChanges is set only when a target row is actually added, altered or
 * removed. SetSourceDataTable must run before any sync, because Add, Change and Remove read
 * sourceDataTable directly.
 */
using System.Data;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController
{
    /// <summary>
    /// Copies unsaved category item edits from the category items chart's table into other open views.
    /// Four table names are handed to the dropdown manager, which only syncs ID and Name; any other
    /// category item table gets the full column copy below.
    /// </summary>
    public class CategoryItemUnsavedDataManager:IUnsavedDataManager
    {
        private const string MODULENAME = "CategoryItemUnsavedDataManager.cs";

        /// <summary>
        /// Only stores the shared collaborators; the source and target tables are not set here, and
        /// SetSourceDataTable and GetDataTable assign them before any copy.
        /// </summary>
        public CategoryItemUnsavedDataManager(OpenChartsManager openchartsmanager
            , QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar
            , IDatagridView availablethreadscurrentgrid)
        {
            openChartsManager = openchartsmanager;
            suiteStatusBar = suitestatusbar;
            availableThreadsCurrentGrid = availablethreadscurrentgrid;
        }

        /// <summary>
        /// Method cobsolidates all the necesssary unsaved changes for the opened chart.
        /// </summary>
        /// <param name="chartypeid">Suite module identifier for the current chart.</param>
        /// <returns>True if changes are saved; otherwise, false.</returns>
        public override bool UpdateUnsavedDataInChart(int chartypeid)
        {
            bool results = false;
            // Everything here keys off the category items chart: if it is not open, nothing is copied and
            // the method returns false.
            IChartView settingsChart = GetOpenedChart(IChartView.ChartTypes.CategoryItems);

            if (settingsChart != null)
            {
                // A category items chart with no pending edits counts as success, so the caller sees true
                // even though nothing was copied.
                bool resultdirty = IsChartDirty(settingsChart);

                if (resultdirty)
                {
                    SetSourceDataTable();
                    // The type id names the chart to copy into, so a caller passing the design
                    // chart's id gets the design chart's category item table as the target.
                    IChartView.ChartTypes chartType = GetChartType(chartypeid);
                    IChartView openChart = GetOpenedChart(chartType);

                    if (openChart != null)
                    {
                        // No category ID is passed here, unlike the per-category lookup in
                        // UpdateUnsavedDataInOpenCharts.
                        targetDataTable = GetDataTable(openChart, TABLENAME_CATEGORYITEM);

                        if (targetDataTable != null)
                        {
                            // These four names are string literals here, while
                            // UpdateUnsavedDataInOpenCharts compares against TABLENAME_ constants,
                            // so keep both lists in step when a table name changes.
                            if (targetDataTable.TableName == "ColorFamily" ||
                                targetDataTable.TableName == "ThreadBrandType" ||
                                targetDataTable.TableName == "ThreadBrandWeight" ||
                                targetDataTable.TableName == "ThreadBrandSpool")
                            {
                                // The delegate gets this manager's current sourceDataTable and
                                // targetDataTable. results takes its return value, which is the
                                // outcome of its Remove step.
                                CategoryItemDropdownUnsavedDataManager unsavedDataManager = new CategoryItemDropdownUnsavedDataManager(openChart
                                     , sourceDataTable
                                     , targetDataTable
                                     , openChartsManager
                                     , suiteStatusBar
                                     , availableThreadsCurrentGrid);
                                results = unsavedDataManager.UpdateUnsavedDataInChart(chartypeid);
                                unsavedDataManager = null;
                            }
                            else
                            {
                                // Add, Change and Remove run in that order so that a row added and
                                // then deleted in the same edit is first copied and then removed.
                                // The result is true when any of them synced rows.
                                if (targetDataTable != null)
                                {
                                    results = Add();
                                    // Using | rather than || makes Change and Remove run even
                                    // after an earlier step has already returned true.
                                    results = Change() | results;
                                    results = Remove() | results;
                                }
                            }
                        }
                    }
                }
                else
                {
                    results = true;
                }
            }

            return results;
        }

        /// <summary>
        /// Pushes the category items chart's pending edits into the available threads grid first, then
        /// into every open chart of the listed types that has a category item table for categoryID.
        /// results holds only the outcome of the last chart handled.
        /// </summary>
        public override bool UpdateUnsavedDataInOpenCharts(int categoryID)
        {
            bool results = false;

            // The source is set first, so the available threads grid and every chart below are
            // synced from the current category items grid.
            SetSourceDataTable();
            // The available threads grid is synced before any chart, with no categoryID argument
            // in its table lookup.
            targetDataTable = GetDataTable(availableThreadsCurrentGrid, TABLENAME_CATEGORYITEM);

            // This result is overwritten by the result of each later chart that has a category
            // item table, so it is returned only when no such chart exists.
            results = UpdateUnsavedData();

            if (openChartsManager != null)
            {
                foreach (IChartView chart in openChartsManager.openedCharts)
                {
                    if (chart != null)
                    {
                        // CategoryItems is left out of this list, so the source view is never copied
                        // into itself.
                        if (chart.currentChartType == IChartView.ChartTypes.Brands ||
                            chart.currentChartType == IChartView.ChartTypes.Inventory ||
                            chart.currentChartType == IChartView.ChartTypes.MatchingThread ||
                            chart.currentChartType == IChartView.ChartTypes.ThreadSetThreads ||
                            chart.currentChartType == IChartView.ChartTypes.Threads ||
                            chart.currentChartType == IChartView.ChartTypes.Favorites ||
                            chart.currentChartType == IChartView.ChartTypes.DesignChart)
                        {
                            // targetDataTable is reassigned for each chart, so the calls below
                            // write into this chart's table. A chart with no table for this
                            // categoryID is skipped entirely, including its grid refresh.
                            targetDataTable = GetDataTable(chart, TABLENAME_CATEGORYITEM, categoryID);

                            // Only charts with a table are refreshed. The refresh casts the
                            // chart's grid view to System.Windows.Forms.Control, which throws
                            // InvalidCastException for any grid view that is not a Control.
                            if (targetDataTable != null)
                            {
                                if (targetDataTable.TableName == TABLENAME_COLORFAMILY ||
                                    targetDataTable.TableName == TABLENAME_THREADBRANDTYPE ||
                                    targetDataTable.TableName == TABLENAME_THREADBRANDWEIGHT ||
                                    targetDataTable.TableName == TABLENAME_THREADBRANDSPOOL)
                                {
                                    CategoryItemDropdownUnsavedDataManager unsavedDataManager = new CategoryItemDropdownUnsavedDataManager(chart
                                         , sourceDataTable
                                         , targetDataTable
                                         , openChartsManager
                                         , suiteStatusBar
                                         , availableThreadsCurrentGrid);
                                    int chartypeid = GetChartTypeID(chart.currentChartType);
                                    results = unsavedDataManager.UpdateUnsavedDataInChart(chartypeid);
                                    unsavedDataManager = null;
                                }
                                else
                                {
                                    // Tables other than the four dropdown tables go through the
                                    // base UpdateUnsavedData, with targetDataTable already
                                    // pointing at this chart's table.
                                    results = UpdateUnsavedData();
                                }
                                ((System.Windows.Forms.Control)chart.currentDatagridView).Refresh();
                            }
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// This method sets the source datatable as the current datatable on the currently
        /// opened chart. This is the datatable from which data will be copied.
        /// </summary>
        public override bool SetSourceDataTable()
        {
            // If the category items chart or its grid is missing, sourceDataTable keeps its previous
            // value. The method still returns true either way.
            IChartView currentChart = GetOpenedChart(IChartView.ChartTypes.CategoryItems);

            if (currentChart != null)
            {
                if (currentChart.currentDatagridView != null)
                {
                    // The grid's bound table is used as it stands, so its row states drive what
                    // Add and Change pick up. Accepting changes on it before a sync would leave
                    // nothing in Added or ModifiedCurrent state to copy.
                    sourceDataTable = currentChart.currentDatagridView.dataTable;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when sourceDataTable is set and holds at least one row in Added state,
        /// because add always returns true. Two added rows give true; no added rows, or no source
        /// table, give false.
        /// </summary>
        protected override bool Add()
        {
            bool results = false;
            CategoryItems categoryitems = null;
            CommonConvertFunctions commonconvertfunctions = null;

            if (sourceDataTable != null)
            {
                categoryitems = new CategoryItems();
                commonconvertfunctions = new CommonConvertFunctions();

                string selectargument = "";
                // DataViewRowState.Added selects only rows added since the table last accepted
                // changes; the empty filter and sort keep every such row.
                DataRow[] addedRows = sourceDataTable.Select(selectargument, "", DataViewRowState.Added);

                if (addedRows != null)
                {
                    if (addedRows.Length > 0)
                    {
                        foreach (DataRow row in addedRows)
                        {
                            int categoryItemID = 0;

                            //The field may be null in the event that the row is being added by the end user at the time.
                            if (row[categoryitems.FIELD_CATEGORYITEMID].ToString() != "")
                            {
                                categoryItemID = System.Convert.ToInt32(row[categoryitems.FIELD_CATEGORYITEMID].ToString());
                            }
                            else
                            {
                                // A blank ID, as on a row still being typed, takes
                                // categoryitems.GetNextID() instead of 0.
                                categoryItemID = categoryitems.GetNextID();
                            }
                            // Category ID and parent ID are parsed with no blank check, so these
                            // columns must hold integer text on every added row, or
                            // Convert.ToInt32 throws a FormatException.
                            int categoryID = System.Convert.ToInt32(row[categoryitems.FIELD_CATEGORYITEMCATEGORYID].ToString());
                            string categoryItemName = row[categoryitems.FIELD_CATEGORYITEMNAME].ToString();
                            string categoryItemDescription = row[categoryitems.FIELD_CATEGORYITEMDESCRIPTION].ToString();
                            int categoryItemParentID = System.Convert.ToInt32(row[categoryitems.FIELD_CATEGORYITEMPARENTID].ToString());
                            string categoryItemLastUpdated = row[categoryitems.FIELD_CATEGORYITEMLASTUPDATED].ToString();
                            string categoryItemImageFileName = row[categoryitems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
                            string categoryItemEmbeddedImage = row[categoryitems.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
                            // The flag is read as text and turned into a bool, so the target row
                            // receives a real Boolean value.
                            bool categoryItemIsDeleted = commonconvertfunctions.ConvertStringToBoolean(row[categoryitems.FIELD_CATEGORYITEMISDELETED].ToString());
                            results = add(categoryItemID
                                , categoryID
                                , categoryItemName
                                , categoryItemDescription
                                , categoryItemParentID
                                , categoryItemLastUpdated
                                , categoryItemImageFileName
                                , categoryItemEmbeddedImage
                                , categoryItemIsDeleted);
                        }
                    }
                }

                categoryitems = null;
            }

            return results;
        }

        /// <summary>
        /// Adds a target row only when CategoryItems.Find locates the ID in the source table and
        /// not yet in the target. An ID already in the target is left for Change, so repeating the
        /// call never creates a duplicate. It returns true in every case, including when nothing is
        /// added.
        /// </summary>
        private bool add(int categoryItemID
            , int categoryID
            , string categoryItemName
            , string categoryItemDescription
            , int categoryItemParentID
            , string categoryItemLastUpdated
            , string categoryItemImageFileName
            , string categoryItemEmbeddedImage
            , bool categoryItemIsDeleted)
        {
            bool results = false;
            CategoryItems categoryitems = new CategoryItems();

            DataRow sourceRow = categoryitems.Find(sourceDataTable, categoryItemID);

            if (sourceRow != null)
            {
                DataRow targetRow = categoryitems.Find(targetDataTable, categoryItemID);

                if (targetRow == null)
                {
                    if (targetDataTable != null)
                    {
                        // Only the ID column is checked, so the other eight column names written
                        // below must also exist in the target, or the DataRow indexer throws an
                        // ArgumentException.
                        if (targetDataTable.Columns.Contains(categoryitems.FIELD_CATEGORYITEMID))
                        {
                            targetRow = targetDataTable.NewRow();
                            targetRow[categoryitems.FIELD_CATEGORYITEMID] = categoryItemID;
                            targetRow[categoryitems.FIELD_CATEGORYITEMCATEGORYID] = categoryID;
                            targetRow[categoryitems.FIELD_CATEGORYITEMNAME] = categoryItemName;
                            targetRow[categoryitems.FIELD_CATEGORYITEMDESCRIPTION] = categoryItemDescription;
                            targetRow[categoryitems.FIELD_CATEGORYITEMPARENTID] = categoryItemParentID;
                            targetRow[categoryitems.FIELD_CATEGORYITEMLASTUPDATED] = categoryItemLastUpdated;
                            targetRow[categoryitems.FIELD_CATEGORYITEMIMAGEFILENAME] = categoryItemImageFileName;
                            targetRow[categoryitems.FIELD_CATEGORYITEMEMBEDDEDIMAGE] = categoryItemEmbeddedImage;
                            targetRow[categoryitems.FIELD_CATEGORYITEMISDELETED] = categoryItemIsDeleted;
                            targetDataTable.Rows.Add(targetRow);
                            // hasChanges is raised only here, when a row is actually inserted.
                            hasChanges = true;
                        }
                    }
                }
            }
            results = true;

            categoryitems = null;

            return results;
        }

        /// <summary>
        /// Overwrites the target row that has the same ID with each modified source row, and
        /// returns true when at least one modified row exists. Rows added and not yet accepted stay
        /// in Added state rather than ModifiedCurrent, so only Add handles them.
        /// </summary>
        protected override bool Change()
        {
            bool results = false;

            if (sourceDataTable != null)
            {
                CategoryItems categoryitems = new CategoryItems();
                string selectargument = "";
                // ModifiedCurrent yields the current values of rows edited since the last accept,
                // not their original values.
                DataRow[] changedRows = sourceDataTable.Select(selectargument, "", DataViewRowState.ModifiedCurrent);

                if (changedRows != null)
                {
                    if (changedRows.Length > 0)
                    {
                        foreach (DataRow row in changedRows)
                        {
                            // Unlike Add, a blank ID stays 0 here, so change looks up the target
                            // row with ID 0.
                            int categoryItemID = 0;

                            //The field may be null in the event that the row is being added by the end user at the time.
                            if (row[categoryitems.FIELD_CATEGORYITEMID].ToString() != "")
                            {
                                categoryItemID = System.Convert.ToInt32(row[categoryitems.FIELD_CATEGORYITEMID].ToString());
                            }
                            int categoryID = System.Convert.ToInt32(row[categoryitems.FIELD_CATEGORYITEMCATEGORYID].ToString());
                            string categoryItemName = row[categoryitems.FIELD_CATEGORYITEMNAME].ToString();
                            string categoryItemDescription = row[categoryitems.FIELD_CATEGORYITEMDESCRIPTION].ToString();
                            int categoryItemParentID = System.Convert.ToInt32(row[categoryitems.FIELD_CATEGORYITEMPARENTID].ToString());
                            string categoryItemLastUpdated = row[categoryitems.FIELD_CATEGORYITEMLASTUPDATED].ToString();
                            string categoryItemImageFileName = row[categoryitems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
                            string categoryItemEmbeddedImage = row[categoryitems.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
                            bool categoryItemIsDeleted = commonConvertFunctions.ConvertStringToBoolean(row[categoryitems.FIELD_CATEGORYITEMISDELETED].ToString());
                            results = change(categoryItemID
                                , categoryID
                                , categoryItemName
                                , categoryItemDescription
                                , categoryItemParentID
                                , categoryItemLastUpdated
                                , categoryItemImageFileName
                                , categoryItemEmbeddedImage
                                , categoryItemIsDeleted);
                        }
                    }
                }
                categoryitems = null;
            }

            return results;
        }

        /// <summary>
        /// Writes a field only when it differs from the target's current value. If every value
        /// already matches, hasChanges is left untouched, and a missing target row changes nothing.
        /// The method still returns true. For example, if only the name goes from Red to Crimson,
        /// only the name column is written.
        /// </summary>
        private bool change(int categoryItemID
            , int categoryID
            , string categoryItemName
            , string categoryItemDescription
            , int categoryItemParentID
            , string categoryItemLastUpdated
            , string categoryItemImageFileName
            , string categoryItemEmbeddedImage
            , bool categoryItemIsDeleted)
        {
            bool results = false;
            CategoryItems categoryitems = new CategoryItems();

            DataRow targetRow = categoryitems.Find(targetDataTable, categoryItemID);

            if (targetRow != null)
            {
                // The two integer fields are compared as parsed numbers, so target text 7 equals
                // categoryID 7. The target's category ID and parent ID must therefore hold integer
                // text.
                if (System.Convert.ToInt32(targetRow[categoryitems.FIELD_CATEGORYITEMCATEGORYID].ToString()) != categoryID)
                {
                    targetRow[categoryitems.FIELD_CATEGORYITEMCATEGORYID] = categoryID;
                    hasChanges = true;
                }

                if (targetRow[categoryitems.FIELD_CATEGORYITEMNAME].ToString() != categoryItemName)
                {
                    targetRow[categoryitems.FIELD_CATEGORYITEMNAME] = categoryItemName;
                    hasChanges = true;
                }

                if (targetRow[categoryitems.FIELD_CATEGORYITEMDESCRIPTION].ToString() != categoryItemDescription)
                {
                    targetRow[categoryitems.FIELD_CATEGORYITEMDESCRIPTION] = categoryItemDescription;
                    hasChanges = true;
                }

                if (System.Convert.ToInt32(targetRow[categoryitems.FIELD_CATEGORYITEMPARENTID].ToString()) != categoryItemParentID)
                {
                    targetRow[categoryitems.FIELD_CATEGORYITEMPARENTID] = categoryItemParentID;
                    hasChanges = true;
                }

                // The last-updated value is compared and stored as text, so any difference in its
                // string form counts as a change.
                if (targetRow[categoryitems.FIELD_CATEGORYITEMLASTUPDATED].ToString() != categoryItemLastUpdated)
                {
                    targetRow[categoryitems.FIELD_CATEGORYITEMLASTUPDATED] = categoryItemLastUpdated;
                    hasChanges = true;
                }

                if (targetRow[categoryitems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString() != categoryItemImageFileName)
                {
                    targetRow[categoryitems.FIELD_CATEGORYITEMIMAGEFILENAME] = categoryItemImageFileName;
                    hasChanges = true;
                }

                if (targetRow[categoryitems.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString() != categoryItemEmbeddedImage)
                {
                    targetRow[categoryitems.FIELD_CATEGORYITEMEMBEDDEDIMAGE] = categoryItemEmbeddedImage;
                    hasChanges = true;
                }
                // The flag is compared after conversion to bool on both sides, so differently
                // written text for the same truth value does not count as a change.
                if (commonConvertFunctions.ConvertStringToBoolean(targetRow[categoryitems.FIELD_CATEGORYITEMISDELETED].ToString()) != categoryItemIsDeleted)
                {
                    targetRow[categoryitems.FIELD_CATEGORYITEMISDELETED] = categoryItemIsDeleted;
                    hasChanges = true;
                }
            }
            results = true;
            categoryitems = null;

            return results;
        }

        /// <summary>
        /// Deletion here is a flag: the method selects source rows whose deleted column converts to
        /// true, not rows in Deleted state. Select with only a filter and a sort looks at current
        /// rows, so a row removed with DataRow.Delete is never seen. If the source has no deleted
        /// column, deletedRows stays null and the method returns false.
        /// </summary>
        protected override bool Remove()
        {
            bool results = false;
            DataRow[] deletedRows = null;

            if (sourceDataTable != null)
            {
                CategoryItems categoryitems = new CategoryItems();

                if (sourceDataTable.Columns.Contains(categoryitems.FIELD_CATEGORYITEMISDELETED))
                {
                    // true concatenates as True, so the filter reads Convert(<deleted column>,
                    // 'System.Boolean') = True.
                    string selectargument = "Convert(" + categoryitems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = " + true + "";
                    deletedRows = sourceDataTable.Select(selectargument, "");
                }

                if (deletedRows != null)
                {
                    if (deletedRows.Length > 0)
                    {
                        foreach (DataRow row in deletedRows)
                        {
                            int categoryItemID = 0;

                            //The field may be null in the event that the row is being added by the end user at the time.
                            if (row[categoryitems.FIELD_CATEGORYITEMID].ToString() != "")
                            {
                                categoryItemID = System.Convert.ToInt32(row[categoryitems.FIELD_CATEGORYITEMID].ToString());
                            }
                            // results ends true whenever at least one flagged row exists, because
                            // remove always returns true.
                            results = remove(categoryItemID);
                        }
                    }
                }
                categoryitems = null;
            }

            return results;
        }

        /// <summary>
        /// Drops the target row for this ID through CategoryItems.Remove, but only while that row's
        /// own deleted flag is still false. A target row already flagged, or no matching row, is
        /// left as it is, and the method returns true either way.
        /// </summary>
        private bool remove(int categoryItemID)
        {
            bool results = false;
            CategoryItems categoryitems = new CategoryItems();
            DataRow targetRow = categoryitems.Find(targetDataTable, categoryItemID);

            if (targetRow != null)
            {
                if (commonConvertFunctions.ConvertStringToBoolean(targetRow[categoryitems.FIELD_CATEGORYITEMISDELETED].ToString()) == false)
                {
                    categoryitems.Remove(targetDataTable, categoryItemID);
                    hasChanges = true;
                }
            }
            results = true;

            categoryitems = null;

            return results;
        }
    }
}
