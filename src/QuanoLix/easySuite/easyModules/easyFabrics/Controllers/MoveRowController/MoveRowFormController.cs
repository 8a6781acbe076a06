/*
 * Copies or moves the rows selected in the open charts manager's current grid so that they land
 * one after another from a target row index, and selects a row in a chart found by its title.
 * PerformMove stores the target in toRowIndex and picks CopyRows or MoveRows. Both read the grid's
 * selection into currentSelectedRowIndexes, turn it into DataRow references with getSelectedRows
 * and find where those rows are now with getRowIndex. RemoveRows then deletes the positions that
 * CopyRows left in currentSelectedRowIndexes, so it must run after CopyRows. Nothing is done
 * unless openChartsManager has been set, which only the second constructor does.
 */
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using System.Windows.Forms;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.MoveRowController
{
   public class MoveRowFormController
    {
        private const string MODULENAME = "MoveRowFormController.cs";
        public ErrorLogger errorLogger = new ErrorLogger();

        public OpenChartsManager openChartsManager = null;
        /// <summary>
        /// Shared between CopyRows, MoveRows and RemoveRows: the selected rows' view positions,
        /// overwritten by CopyRows with their positions after the copies are inserted.
        /// </summary>
        private int[] currentSelectedRowIndexes = null;
        /// <summary>
        /// Next insert or move position; after a copy or move it is stepped back one so it points
        /// at the last row placed.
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
        /// moveRow false copies and true moves; returns false when there is no manager or no
        /// current chart.
        /// </summary>
        public bool  PerformMove(string chartName, int targetRowIndex, bool moveRow )
        {
            bool result = false;
            toRowIndex = targetRowIndex;
            if (! moveRow)
            {
                result = CopyRows(chartName);
            }
            else
            {
                result = MoveRows(chartName);
            }
            // Returns the result of CopyRows or MoveRows.
            return result;
        }
        /// <summary>
        /// Inserts a copy of each selected row into the current grid's table from toRowIndex on,
        /// giving each copy a new ID. It returns true whenever a current chart exists, even if
        /// there is no grid or no selection.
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
                    if (currentGrid != null)
                    {
                        currentGrid.setCurrentSelectedRows();
                        currentSelectedRowIndexes = currentGrid.currentSelectedRowIndexes;
                        if (currentSelectedRowIndexes != null)
                        {
                            // Copied so that overwriting the indexes later does not change the
                            // grid's own array.
                            currentSelectedRowIndexes = (int[])currentSelectedRowIndexes.Clone();
                            DataRow[] selectedRows = getSelectedRows(currentGrid);
                            for (int index = 0; index < currentSelectedRowIndexes.Length; index++)
                            {
                                // The selected rows are taken before the first copy goes in, as
                                // each copy shifts the rows shown after it.
                                DataRow currentRow = selectedRows[index];
                                if (currentRow != null)
                                {
                                    object[] rowValues = currentRow.ItemArray;
                                    if (currentGrid.CurrentDataView != null)
                                    {
                                        DataRow newRow = currentGrid.CurrentDataView.Table.NewRow();
                                        newRow.ItemArray = rowValues;
                                        // The copy is a new row of the user's, numbered as the DAO
                                        // classes number one (TABLE_SELECT_MAXID).
                                        DataTable table = currentGrid.CurrentDataView.Table;
                                        easyFabricsSystemUserDAO_Handler handler = new easyFabricsSystemUserDAO_Handler();
                                        // The table is passed as it stands, with copies from
                                        // earlier passes of this loop already in it.
                                        newRow[currentGrid.COLUMNNAME_ID] = handler.GetNextID(handler.GetCurrentHighestID(table, currentGrid.COLUMNNAME_ID), table.TableName + "_SELECT_MAXID", table.TableName, currentGrid.COLUMNNAME_ID);
                                        currentGrid.CurrentDataView.Table.Rows.InsertAt(newRow, toRowIndex);
                                    }
                                }
                                    // Advances even when a row is null, so a skipped row still
                                    // leaves a gap in the target positions.
                                    toRowIndex++;
                            }
                            // RemoveRows deletes the selected rows where they are shown now.
                            for (int index = 0; index < selectedRows.Length; index++)
                            {
                                currentSelectedRowIndexes[index] = getRowIndex(currentGrid, selectedRows[index]);
                            }
                        }
                    }
                    // With target 3 and two rows, copies go to 3 and 4, toRowIndex reaches 5 and
                    // ends at 4. With no grid it ends one below the target.
                    toRowIndex--;
                    result = true;
                }
            }

            return result;
        }
        /// <summary>
        /// When the named chart is the current one, each selected row is moved inside its grid.
        /// Otherwise the first pass runs CopyRows then RemoveRows and leaves the loop, and result
        /// is then set to true anyway.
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
                            currentSelectedRowIndexes = (int[])currentSelectedRowIndexes.Clone();
                            DataRow[] selectedRows = getSelectedRows(currentGrid);
                            for (int index = 0; index < currentSelectedRowIndexes.Length; index++)
                            {
                                 if (selectedChart == openChartsManager.currentChart)
                                {
                                    // Each selected row is moved from where it is shown now to the
                                    // advancing target, so the moved rows end up consecutive. A row
                                    // moved down goes before the row at the target, which then
                                    // stays at the target for the next row.
                                    int fromRowIndex = getRowIndex(currentGrid, selectedRows[index]);
                                    selectedChart.currentGrid.MoveRow(fromRowIndex, toRowIndex);
                                    // Moving up, e.g. rows at 6 and 7 to target 2: 6 goes to 2 and
                                    // the target becomes 3, then 7 goes to 3 and the target
                                    // becomes 4, so it ends at 3 after the final step back.
                                    if (fromRowIndex < toRowIndex)
                                    {
                                        toRowIndex--;
                                    }
                                }
                                else
                                {
                                    result = CopyRows(chartName);
                                    result = RemoveRows();
                                    break;
                                }
                                toRowIndex++;
                            }
                        }
                    }
                    toRowIndex--;
                    result = true;
                }
            }

            return result;
        }


        /// <summary>
        /// Deletes the rows at the positions held in currentSelectedRowIndexes, then redraws the
        /// grid; returns true when a current grid exists.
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
                        int rowDiff = 0;
                        if (currentSelectedRowIndexes != null)
                        {
                            // Going from the last entry to the first means that, when the
                            // positions are in ascending order, each deletion leaves the positions
                            // still to be deleted unchanged.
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
        /// Turns view positions into DataRow references, which keep pointing at the same rows while
        /// inserts and moves shift positions. Needs currentSelectedRowIndexes to be non-null and
        /// each position to be inside the view.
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
        /// Linear search by reference through the view, in its current sort and filter order;
        /// returns -1 if the row is not shown.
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
        /// Clears the selection, scrolls to the row, makes it current and redraws the chart and its
        /// grid; does nothing if no chart has that title.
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
        /// Returns the first opened chart whose title equals chartName, skipping null entries, or
        /// null if the manager, its chart array or a match is missing. With duplicate titles the
        /// earliest one wins.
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

        /// <summary>
        /// Shows the message in an OK-only box captioned "Move Row(s)" with no owner window.
        /// </summary>
        public void  DisplayMessage(string message)
        {
            CommonFormFunctions commonFormFunc = new CommonFormFunctions();
            string caption = "Move Row(s)";
            commonFormFunc.MsgBox(null, message, caption, MessageBoxButtons.OK);
            commonFormFunc = null;
        }
    }
}
