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
    /// Syncs the dropdown tables (colour family and thread brand type, weight and spool), which
    /// hold only ID and Name, from the category items chart's category item rows.
    /// </summary>
    public class CategoryItemDropdownUnsavedDataManager:IUnsavedDataManager
    {
        private const string MODULENAME = "CategoryItemDropdownUnsavedDataManager.cs";
        /// <summary>
        /// The target tables must use these exact column names; every Select and write below relies
        /// on them.
        /// </summary>
        public string COLUMNNAME_ID = "ID";
        public string COLUMNNAME_NAME = "Name";

        public CategoryItemDropdownUnsavedDataManager(IChartView chart
            , DataTable sourcedatatable
            , DataTable targetdatatable
            , OpenChartsManager openchartsmanager
            , QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar
            , IDatagridView availablethreadscurrentgrid)
        {
            currentOpenChart = chart;
            sourceDataTable = sourcedatatable;
            targetDataTable = targetdatatable;
            openChartsManager = openchartsmanager;
            suiteStatusBar = suitestatusbar;
            availableThreadsCurrentGrid = availablethreadscurrentgrid;
        }

        /// <summary>
        /// This method copies all data from the dataproviding datatable and updates all the dropdowns
        /// in the opened charts with the same resource. Used for updating the Color Family, Thread 
        /// Brand Type, Thread Brand Weight and Thread Brand Spool values in any opened chart.
        /// </summary>
        public override bool UpdateUnsavedDataInChart(int chartypeid)
        {
            bool results = false;

            // Add, Change and Remove run in that order, and only Remove's result is returned.
            if (targetDataTable != null)
            {
                results = Add();
                results = Change();
                results = Remove();
            }

            return results;
        }

        /// <summary>
        /// Add the rows that were added in the source grid to the target grid.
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
                                // As in the full manager, a generated ID is written straight into
                                // the dropdown, because this add() does not check that the ID
                                // exists in the source.
                                categoryItemID = categoryitems.GetNextID();
                            }
                            string categoryItemName = row[categoryitems.FIELD_CATEGORYITEMNAME].ToString();
                            results = add(categoryItemID
                                , categoryItemName);
                        }
                    }
                }

                categoryitems = null;
            }

            return results;
        }

        private bool add(int categoryItemID, string categoryItemName)
        {
            bool results = false;
            // Convert makes the compare work whether ID is stored as a number or as a string. An
            // existing row with this ID stops the add, so no duplicates are created.
            DataRow[] targetrows = targetDataTable.Select("Convert(" + COLUMNNAME_ID + ", System.Int32) = " + categoryItemID + "");
            bool added = false;

            if (targetrows == null)
            {
                added = true;
            }
            else
            {
                if (targetrows.Length == 0)
                {
                    added = true;
                }
            }

            if (added)
            {
                if (targetDataTable != null)
                {
                    // Only the ID column is checked; the Name column is assumed to be present too.
                    if (targetDataTable.Columns.Contains(COLUMNNAME_ID))
                    {
                        DataRow newTargetrow = targetDataTable.NewRow();
                        newTargetrow[COLUMNNAME_ID] = categoryItemID;
                        newTargetrow[COLUMNNAME_NAME] = categoryItemName;
                        targetDataTable.Rows.Add(newTargetrow);
                        hasChanges = true;
                    }
                }
            }            
            results = true;

            return results;
        }

        /// <summary>
        /// Update the rows that were updated in the source grid to the target grid.
        /// </summary>
        protected override bool Change()
        {
            bool results = false;

            if (sourceDataTable != null)
            {
                CategoryItems categoryitems = new CategoryItems();
                string selectargument = "";
                DataRow[] changedRows = sourceDataTable.Select(selectargument, "", DataViewRowState.ModifiedCurrent);

                if (changedRows != null)
                {
                    if (changedRows.Length > 0)
                    {
                        foreach (DataRow row in changedRows)
                        {
                            int categoryItemID = 0;

                            //The field may be null in the event that the row is being added by the end user at the time.
                            if (row[categoryitems.FIELD_CATEGORYITEMID].ToString() != "")
                            {
                                categoryItemID = System.Convert.ToInt32(row[categoryitems.FIELD_CATEGORYITEMID].ToString());
                            }
                            string categoryItemName = row[categoryitems.FIELD_CATEGORYITEMNAME].ToString();
                            results = change(categoryItemID
                                , categoryItemName);
                        }
                    }
                }
                categoryitems = null;
            }

            return results;
        }

        private bool change(int categoryItemID
            , string categoryItemName)
        {
            bool results = false;
            DataRow[] targetrows = targetDataTable.Select("Convert(" + COLUMNNAME_ID + ", System.Int32) = " + categoryItemID + "");

            if (targetrows != null)
            {
                // Every row with this ID is renamed, in case the dropdown holds duplicate IDs.
                foreach (DataRow targetrow in targetrows)
                {
                    if (targetrow[COLUMNNAME_NAME].ToString() != categoryItemName)
                    {
                        targetrow[COLUMNNAME_NAME] = categoryItemName;
                        hasChanges = true;
                    }
                }
            }
            results = true;

            return results;
        }

        /// <summary>
        /// Remove the rows that were removed from the sourceGrid in the targetGrid.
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
                            results = remove(categoryItemID);
                        }
                    }
                }
                categoryitems = null;
            }

            return results;
        }

        private bool remove(int categoryItemID)
        {
            bool results = false;
            DataRow[] targetrows = null;

            // This checks for the ID column on the source table, while the Select runs on the
            // target. If the source has no "ID" column, no rows are removed.
            if (sourceDataTable.Columns.Contains(COLUMNNAME_ID))
            {
                targetrows = targetDataTable.Select("Convert(" + COLUMNNAME_ID + ", System.Int32) = " + categoryItemID + "");
            }

            if (targetrows != null)
            {
                foreach (DataRow targetrow in targetrows)
                {
                    // The rows are removed outright, with no deleted flag kept, so they vanish
                    // from the dropdown at once.
                    targetDataTable.Rows.Remove(targetrow);
                    hasChanges = true;
                }
            }
            results = true;

            return results;
        }
    }
}
