/*
 * Copies or moves the rows selected in the active chart's grid to a position in a chart picked by
 * its title, and scrolls a chart's grid to a given row. PerformMove stores the target index and
 * hands off to CopyRows or MoveRows. Both use the grid of openChartsManager.currentChart as the
 * source. They capture the selected rows as DataRow objects first and find them again by reference
 * as positions shift. The selected indexes and the advancing target index live in fields, so
 * CopyRows leaves behind the positions that RemoveRows then deletes; a move into another chart is
 * done this way.
 */
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using System.Windows.Forms;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.MoveRowController
{
   public class MoveRowFormController
    {
        private const string MODULENAME = "MoveRowFormController.cs";
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Supplies the open charts, the active chart and the module. While it is null, copying,
        /// moving, SetCurrentRow and GetSelectedChart change nothing.
        /// </summary>
        public OpenChartsManager openChartsManager = null;
        /// <summary>
        /// Shared between calls. CopyRows and MoveRows fill it from the source grid's selection.
        /// CopyRows then rewrites it with the rows' current view positions, and RemoveRows deletes
        /// at those positions.
        /// </summary>
        private int[] currentSelectedRowIndexes = null;
        /// <summary>
        /// Target index for the next row. Each handled row advances it by one, so the rows land one
        /// after another from the starting index.
        /// </summary>
        private int toRowIndex = 0;

        public MoveRowFormController()
        {
        }

        public MoveRowFormController(OpenChartsManager openchartsmanager)
        {
            openChartsManager = openchartsmanager;
        }

        /// <summary>
        /// The target index is stored before dispatching because CopyRows and MoveRows read it from
        /// the field. Their results are not passed back, so this reports true even when no chart or
        /// selection was found.
        /// </summary>
        public bool  PerformMove(string chartName, int targetRowIndex, bool moveRow )
        {
            bool result = false;
            toRowIndex = targetRowIndex;
            if (! moveRow)
            {
                CopyRows(chartName);
            }
            else
            {
                MoveRows(chartName);
            }
            result = true;
            return result;
        }
        /// <summary>
        /// Inserts a copy of every selected source row into the table of the chart named chartName,
        /// in selection order, starting at toRowIndex. Each copy takes all values of its source and
        /// then gets a fresh ID. Nothing is copied when the named chart, the active chart or its
        /// grid is missing, but true is still returned as long as an active chart exists.
        /// </summary>
        private bool CopyRows(string chartName)
        {
            bool result = false;

            IChartView selectedChart = GetSelectedChart(chartName);
            if (openChartsManager != null)
            {
                if (openChartsManager.currentChart != null)
                {
                    IDatagridView currentGrid = openChartsManager.currentChart.currentGrid;
                    if (currentGrid != null && selectedChart != null)
                    {
                        // The copies go into the grid of the chart chosen in the form.
                        IDatagridView targetGrid = selectedChart.currentGrid;
                        easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
                        // The grid refreshes its selection list first. The array it exposes is
                        // then cloned, so rewriting the positions at the end of this method leaves
                        // the grid's own array untouched.
                        currentGrid.setCurrentSelectedRows();
                        currentSelectedRowIndexes = currentGrid.currentSelectedRowIndexes;
                        if (currentSelectedRowIndexes != null)
                        {
                            currentSelectedRowIndexes = (int[])currentSelectedRowIndexes.Clone();
                            DataRow[] selectedRows = getSelectedRows(currentGrid);
                            for (int index = 0; index < currentSelectedRowIndexes.Length; index++)
                            {
                                // The selected rows are taken before the first copy goes in, as
                                // a copy into the same chart shifts the rows shown after it.
                                DataRow currentRow = selectedRows[index];
                                if (currentRow != null)
                                {
                                    object[] rowValues = currentRow.ItemArray;
                                    if (targetGrid.CurrentDataView != null)
                                    {
                                        DataTable targetTable = targetGrid.CurrentDataView.Table;
                                        DataRow newRow = targetTable.NewRow();
                                        // Values are assigned by column position, so the target
                                        // table is expected to share the source's column layout.
                                        // The copied ID value is overwritten on the next line.
                                        newRow.ItemArray = rowValues;
                                        // The ID column is the table's key: the copy is a new row
                                        // of the user's, numbered as the DAO classes number one
                                        // (TABLE_SELECT_MAXID), and the chart now has changes.
                                        newRow[targetGrid.COLUMNNAME_ID] = handler.GetNextID(handler.GetCurrentHighestID(targetTable, targetGrid.COLUMNNAME_ID), targetTable.TableName + "_SELECT_MAXID", targetTable.TableName, targetGrid.COLUMNNAME_ID);
                                        // InsertAt places the row at that position in the table's
                                        // row collection, which can differ from its place in the
                                        // grid's view. A position past the last row appends it.
                                        targetTable.Rows.InsertAt(newRow, toRowIndex);
                                        // A copied rating is linked to the module, as the grid's own
                                        // Add links a new one, so it stays listed (a copied keyword is
                                        // linked as it is saved, by Keywords.Save).
                                        int moduleID = openChartsManager.currentModule.currentModuleID;
                                        // The ID is read back from the row, so the rating link
                                        // uses exactly the value that was stored.
                                        int copyID = System.Convert.ToInt32(newRow[targetGrid.COLUMNNAME_ID]);
                                        if (selectedChart.CurrentChartType == IChartView.ChartTypes.Ratings)
                                        {
                                            ModuleRatings moduleRatings = new ModuleRatings();
                                            // The returned currentDataTable replaces the
                                            // controller's table, so the grid works with the table
                                            // that holds the new link.
                                            moduleRatings.Add(targetGrid.datagridController.moduleRatingsDataTable, moduleID, copyID);
                                            targetGrid.datagridController.moduleRatingsDataTable = moduleRatings.currentDataTable;
                                        }
                                        // Marks the target grid as changed and refreshes its menu
                                        // items once per copied row.
                                        targetGrid.IsDirty = true;
                                        targetGrid.EnableMenuItems();
                                    }
                                }
                                    // Advanced even when a source row is null, so every selected
                                    // row keeps its own slot counted from the starting index.
                                    toRowIndex++;
                            }
                            // RemoveRows deletes the selected rows where they are shown now.
                            for (int index = 0; index < selectedRows.Length; index++)
                            {
                                // Example: rows shown at 2 and 3, copied into the same unsorted
                                // chart at position 0, are found at 3 and 4 afterwards. A row the
                                // view no longer shows gets -1.
                                currentSelectedRowIndexes[index] = getRowIndex(currentGrid, selectedRows[index]);
                            }
                        }
                    }
                    // Steps back from the slot after the last copy to the last slot filled. With
                    // target 5 and two rows, the copies go to 5 and 6 and toRowIndex ends at 6.
                    // This also runs when nothing was copied, leaving the target minus one.
                    toRowIndex--;
                    result = true;
                }
            }

            return result;
        }
        /// <summary>
        /// Within the active chart, each selected row is moved in turn with the grid's MoveRow.
        /// When chartName does not name the active chart, the first iteration instead copies every
        /// selected row through CopyRows, removes them from the source with RemoveRows and leaves
        /// the loop.
        /// </summary>
        private bool MoveRows(string chartName)
        {
            bool result = false;

            IChartView selectedChart = GetSelectedChart(chartName);
            if (openChartsManager != null)
            {
                if (openChartsManager.currentChart != null)
                {
                    IDatagridView currentGrid = openChartsManager.currentChart.currentGrid;
                    if (currentGrid != null)
                    {
                        currentGrid.setCurrentSelectedRows();
                        currentSelectedRowIndexes = currentGrid.currentSelectedRowIndexes;
                        if (currentSelectedRowIndexes != null)
                        {
                            DataRow[] selectedRows = getSelectedRows(currentGrid);
                            for (int index = 0; index < currentSelectedRowIndexes.Length; index++)
                            {
                                 // This is a reference comparison between the object
                                 // GetSelectedChart returned and the active chart. Neither changes
                                 // inside the loop, so every iteration takes the same branch.
                                 if (selectedChart == openChartsManager.currentChart)
                                {
                                    // Each selected index is moved to the advancing target, so the
                                    // moved rows end up consecutive from the target index. The indexes are
                                    // the grid's; MoveRow takes the table's, which holds the deleted rows
                                    // too, hidden, so each is handed the table index of the row shown there.
                                    // Each row is looked up where it is shown now. A row moved down
                                    // takes the target's place, so a later row from above goes to the
                                    // place of the row moved before it, which then ends up before it.
                                    DataView view = selectedChart.currentGrid.CurrentDataView;
                                    // Gives -1 when the row is no longer shown in the view.
                                    int fromRowIndex = getRowIndex(currentGrid, selectedRows[index]);
                                    // Example: with target 5, toRowIndex is 6 after the first row.
                                    // If the second row is now shown at 3, which is above 6, the
                                    // target drops back to 5. The first row is never adjusted.
                                    if (index > 0 && fromRowIndex < toRowIndex)
                                    {
                                        toRowIndex--;
                                    }
                                    // Either argument becomes -1 when the row cannot be found or
                                    // the target lies past the last shown row; MoveRow receives
                                    // that value as is.
                                    selectedChart.currentGrid.MoveRow((fromRowIndex >= 0) ? view.Table.Rows.IndexOf(view[fromRowIndex].Row) : -1,
                                        (toRowIndex < view.Count) ? view.Table.Rows.IndexOf(view[toRowIndex].Row) : -1);
                                }
                                else
                                {
                                    // CopyRows re-reads the selection, inserts at the current
                                    // toRowIndex and rewrites currentSelectedRowIndexes to the
                                    // rows' present positions, which RemoveRows relies on. The
                                    // CopyRows result is replaced by that of RemoveRows.
                                    result = CopyRows(chartName);
                                    result = RemoveRows();
                                    break;
                                }
                                toRowIndex++;
                            }
                        }
                    }
                    // On the same-chart path this leaves the index used for the last moved row.
                    toRowIndex--;
                    result = true;
                }
            }

            return result;
        }


        /// <summary>
        /// Deletes the rows at the positions stored in currentSelectedRowIndexes from the active
        /// chart's grid, then repaints it. It reads those positions as the last CopyRows or
        /// MoveRows left them, so it must run after one of them.
        /// </summary>
        private bool RemoveRows()
        {
            bool result = false;

               if (openChartsManager != null)
            {
                if (openChartsManager.currentChart != null)
                {
                    IDatagridView currentGrid = openChartsManager.currentChart.currentGrid;
                    if (currentGrid != null)
                    {
                        // rowDiff stays 0, so each stored position is used unchanged.
                        int rowDiff = 0;
                        if (currentSelectedRowIndexes != null)
                        {
                            // When the entries are ascending, walking from last to first means
                            // each deletion only shifts rows below it. The positions still to be
                            // deleted stay valid.
                            for (int index = currentSelectedRowIndexes.Length-1; index >= 0; index--)
                            {
                                 currentGrid.DeleteRow(currentSelectedRowIndexes[index] + rowDiff);
                            }
                        }
                        ((Control)currentGrid).Refresh();
                        result = true;

                    }
                }
            }

            return result;

        }

        /// <summary>
        /// Maps each stored view position to the DataRow behind it, in the same order.
        /// currentSelectedRowIndexes must be non-null and every entry must be a valid index into
        /// the grid's current view.
        /// </summary>
        private DataRow[] getSelectedRows(IDatagridView grid)
        {
            DataRow[] rows = new DataRow[currentSelectedRowIndexes.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = grid.CurrentDataView[currentSelectedRowIndexes[i]].Row;
            }
            return rows;
        }

        /// <summary>
        /// Searches the view linearly for the same DataRow object, compared by reference. Returns
        /// the first matching position, or -1 when the view does not show that row.
        /// </summary>
        private int getRowIndex(IDatagridView grid, DataRow row)
        {
            for (int i = 0; i < grid.CurrentDataView.Count; i++)
            {
                if (grid.CurrentDataView[i].Row == row)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Clears the selection before scrolling and setting the current row, so earlier selections
        /// are not left standing beside it. Does nothing when no open chart has that title or the
        /// chart has no grid.
        /// </summary>
        public void SetCurrentRow(int rowIndex, string chartName)
        {
            IChartView selectedChart = GetSelectedChart(chartName);
            if (selectedChart != null)
            {
                if (selectedChart.currentGrid != null)
                {
                    selectedChart.currentGrid.unselectAllRows();
                    selectedChart.currentGrid.ScrollToRow(rowIndex);
                    selectedChart.currentGrid.SetCurrentRow(rowIndex);
                    ((Control)selectedChart).Refresh();
                    ((Control)selectedChart.currentGrid).Refresh();
                }
            }
        }


        /// <summary>
        /// Returns the first open chart whose title equals chartName exactly (case-sensitive,
        /// ordinal), skipping null slots. With duplicate titles, later charts are never returned.
        /// Returns null when there is no manager, no chart list or no match.
        /// </summary>
        public IChartView GetSelectedChart(string chartName)
        {
            IChartView result = null;
            if (openChartsManager != null)
            {
                if (openChartsManager.openedCharts != null)
                {
                    for (int index = 0; index < openChartsManager.openedCharts.Length; index++)
                    {
                        if (openChartsManager.openedCharts[index] != null)
                        {
                            if (openChartsManager.openedCharts[index].currentChartTitle == chartName)
                            {
                                result = openChartsManager.openedCharts[index];
                                break; // we find the chart, then exit
                            }
                        }
                    }
                }
            }
            return result;
        }

        public void  DisplayMessage(string message)
        {
            CommonFormFunctions commonFormFunc = new CommonFormFunctions();
            string caption = "Move Row(s)";
            commonFormFunc.MsgBox(null, message, caption, MessageBoxButtons.OK);
            commonFormFunc = null;
        }
    }
}
