using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MoveRowController
{
    public class MoveRowFormController
    {
        private const string MODULENAME = "MoveRowFormController.cs";
        public OpenChartsManager openChartsManager;
        public ErrorLogger errorLogger = new ErrorLogger();
        private int toRowIndex = 0;
        private int[] currentSelectedRowIndexes;
        /// <summary>
        /// The chart chosen in the form: of two open charts of one title it is the one meant.
        /// </summary>
        public IChartView selectedChartView;

        // Constructors
        public MoveRowFormController() { }

        public MoveRowFormController
            (
                OpenChartsManager openchartsmanager
            )
        { openChartsManager = openchartsmanager; }

        /// <summary>
        /// This returns true whatever the copy or move reports. targetRowIndex is stored in
        /// toRowIndex so the helpers can advance it as they place rows.
        /// </summary>
        public bool PerformMove
            (
                string chartName, 
                int targetRowIndex, 
                bool moveRow
            )
        {
            bool result = false;
            toRowIndex = targetRowIndex;

            // moveRow false copies rows and leaves the source rows untouched.
            if (!moveRow)
            {
                CopyRows(chartName);
            }
            else
            {
                MoveRows(chartName);
            }
            // The stops of the chart the rows went to are numbered anew, in the order shown.
            IChartView targetChartView = GetSelectedChart(chartName);
            if (targetChartView != null && targetChartView.currentDatagridView != null)
            {
                targetChartView.currentDatagridView.ResetRowNumbers();
            }
            result = true;

            return result;
        }

        private bool CopyRows(string chartName)
        {
            bool result = false;
            IChartView chartView = GetSelectedChart(chartName);
            // This resolves the target list by chartName, the same text used to look up the chart.
            int targetListID = GetSelectedListID(chartName);
            string listIDFieldName = "";

            if (chartView != null) 
            { 
                listIDFieldName = getListIDFieldName(chartView.currentChartType); 
            }

            if (openChartsManager != null)
            {
                if (openChartsManager.currentChartView != null)
                {
                    IDatagridView currentDataGridView = openChartsManager.currentChartView.currentDatagridView;
                    IDatagridView targetDataGridView = chartView.currentDatagridView;
                    if (currentDataGridView != null)
                    {
                        currentDataGridView.SetCurrentSelectedRows();
                        currentSelectedRowIndexes = currentDataGridView.currentSelectedRowIndexes;
                        if (currentSelectedRowIndexes != null)
                        {
                            // The rows are read from the view at their indexes (made current and read as
                            // CurrentDataRow, the row current before was read again where Mono's grid could
                            // not make the row current), all before the first copy goes in: a copy into this
                            // chart shifts the rows shown after it.
                            DataRow[] selectedRows = new DataRow[currentSelectedRowIndexes.Length];
                            for (int i = 0; i < selectedRows.Length; i++)
                            {
                                selectedRows[i] = currentDataGridView.CurrentDataView[currentSelectedRowIndexes[i]].Row;
                            }
                            for (int i = 0; i < currentSelectedRowIndexes.Length; i++)
                            {
                                DataRow currentDataRow = selectedRows[i];
                                if (currentDataRow != null)
                                {
                                    // The values are copied through ItemArray into a new row of the
                                    // target chart's table, so both charts must lay out their
                                    // columns alike.
                                    object[] itemArray = currentDataRow.ItemArray;

                                    if (targetDataGridView.CurrentDataView != null)
                                    {
                                        DataRow newRow = targetDataGridView.CurrentDataView.Table.NewRow();
                                        newRow.ItemArray = itemArray;

                                        if (targetDataGridView.CurrentDataView.Table.Columns.Contains(targetDataGridView.COLUMNNAME_ID))
                                        {
                                            // The ID is set to the row count before the insert. A
                                            // table holding 10 rows gives the copy the ID 10.
                                            newRow[targetDataGridView.COLUMNNAME_ID] = targetDataGridView.CurrentDataView.Table.Rows.Count;
                                        }

                                        if (chartView != null)
                                        {
                                            // Only inventory and favourites charts carry a list ID
                                            // column. Other chart types keep the copied value.
                                            if (chartView.currentChartType == IChartView.ChartTypes.Inventory || 
                                                chartView.currentChartType == IChartView.ChartTypes.Favorites)
                                            {
                                                // listIDFieldName is empty for other chart types or
                                                // when chartView is null, so this check also guards
                                                // those cases.
                                                if (targetDataGridView.CurrentDataView.Table.Columns.Contains(listIDFieldName))
                                                {
                                                    // A targetListID of 0 means no list matched the
                                                    // name, and 0 is still written.
                                                    newRow[listIDFieldName] = targetListID;
                                                }
                                            }
                                        }                                        

                                        // After a move the view is sorted by an internal row number, which the
                                        // copy carries from its source row: the rows shown are numbered anew,
                                        // leaving the number at toRowIndex to the copy.
                                        string sortColumnName = targetDataGridView.CurrentDataView.Sort.Replace(" ASC", "");
                                        if (sortColumnName.StartsWith("INTERNAL" + targetDataGridView.COLUMNNAME_ROWNUMBER) && targetDataGridView.CurrentDataView.Table.Columns.Contains(sortColumnName))
                                        {
                                            DataRow[] shownRows = new DataRow[targetDataGridView.CurrentDataView.Count];
                                            for (int j = 0; j < shownRows.Length; j++)
                                            {
                                                shownRows[j] = targetDataGridView.CurrentDataView[j].Row;
                                            }
                                            for (int j = 0; j < shownRows.Length; j++)
                                            {
                                                shownRows[j][sortColumnName] = j < toRowIndex ? j + 1 : j + 2;
                                            }
                                            newRow[sortColumnName] = toRowIndex + 1;
                                        }

                                        // Inserting at toRowIndex and then incrementing keeps the
                                        // copies in their selection order. For example, a target
                                        // of 5 with three selected rows puts them at 5, 6 and 7. AllowNew is
                                        // true around the insert, as for Tools > Add Thread, so the grid lays out
                                        // the row also in a chart that was empty.
                                        targetDataGridView.CurrentDataView.AllowNew = true;
                                        targetDataGridView.CurrentDataView.Table.Rows.InsertAt(newRow, toRowIndex);
                                        targetDataGridView.CurrentDataView.AllowNew = false;
                                    }
                                }
                                toRowIndex++;
                            }
                        }
                    }
                    // This steps back from one past the last insert, so toRowIndex ends on the
                    // last row placed. In the example above it ends on 7. It is decremented even
                    // when nothing was selected.
                    toRowIndex--;
                    result = true;
                }
            }
            return result;
        }      

        private bool MoveRows(string chartName)
        {
            bool result = false;
            // chartView is null when no open chart matches chartName. The loop below dereferences
            // it whenever a row is selected.
            IChartView chartView = GetSelectedChart(chartName);

            if (openChartsManager != null)
            {
                if (openChartsManager.currentChartView != null)
                {
                    IDatagridView currentDataGridView = openChartsManager.currentChartView.currentDatagridView;
                    if (currentDataGridView != null)
                    {
                        currentDataGridView.SetCurrentSelectedRows();
                        currentSelectedRowIndexes = currentDataGridView.currentSelectedRowIndexes;
                        if (currentSelectedRowIndexes != null)
                        {
                            int rowsMovedDown = 0;
                            for (int i = 0; i < currentSelectedRowIndexes.Length; i++)
                            {
                                // When the named chart is the one on screen, rows are reordered in
                                // place. Otherwise they are copied into the named chart and the
                                // originals are deleted.
                                if (chartView.currentChartViewTitle == chartName)
                                {
                                    if (chartView == openChartsManager.currentChartView)
                                    {
                                        // Each selected row goes to toRowIndex, and the index then
                                        // advances so the rows keep their relative order. A row
                                        // moved down takes the rows after it one up, the next
                                        // highlighted ones among them, and the next row goes
                                        // before the same row again.
                                        int fromRowIndex = currentSelectedRowIndexes[i];
                                        bool movedDown = fromRowIndex < toRowIndex;
                                        if (movedDown)
                                        {
                                            fromRowIndex -= rowsMovedDown;
                                        }
                                        chartView.currentDatagridView.MoveRow(
                                            fromRowIndex, 
                                            toRowIndex);
                                        if (movedDown)
                                        {
                                            rowsMovedDown++;
                                            toRowIndex--;
                                        }
                                    }
                                    else
                                    {
                                        // CopyRows and RemoveRows each take all the highlighted rows: once.
                                        result = CopyRows(chartName);
                                        result = RemoveRows();
                                        break;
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
                    // As in CopyRows, this leaves toRowIndex on the last target position.
                    toRowIndex--;
                    result = true;
                }
            }
            return result;
        }

        private bool RemoveRows()
        {
            bool result = false;
            if (openChartsManager != null)
            {
                if (openChartsManager.currentChartView != null)
                {
                    IDatagridView currentDataGridView = openChartsManager.currentChartView.currentDatagridView;
                    if (currentDataGridView != null)
                    {
                        int removedRows = 0;
                        if (currentSelectedRowIndexes != null)
                        {
                            // The selection is walked from the start, each index less the rows taken
                            // out before it: walked from the end, a row taken out past the others left
                            // the grid's current row past the rows left, Mono's grid then could not make
                            // the next row current, and DeleteRow took out another row.
                            for (int i = 0; i < currentSelectedRowIndexes.Length; i++)
                            {
                                // This relies on currentSelectedRowIndexes having been filled by a
                                // preceding CopyRows or MoveRows call.
                                currentDataGridView.DeleteRow(currentSelectedRowIndexes[i] - removedRows);
                                removedRows++;
                            }
                        }
                        // A grid that showed only the rows moved away keeps its first shown row past
                        // the rows left under Mono and shows none: it goes back to the first row.
                        if (currentDataGridView.VisibleRowCount == 0)
                        {
                            currentDataGridView.ScrollToRow(0);
                        }
                        // A current row past the rows left goes back to the last one, as Tools >
                        // Delete Row sets it back.
                        currentDataGridView.SetCurrentRow(currentDataGridView.CurrentCell.RowNumber);
                        currentDataGridView.Refresh();
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Clearing the selection before setting the row leaves only the target row highlighted;
        /// setting it scrolls the grid only when the row is out of view, so no row above it is
        /// scrolled out of a grid that shows them all.
        /// </summary>
        public void SetCurrentRow
            (
                int rowIndex,
                string chartName
                )
        {
            IChartView chartView = GetSelectedChart(chartName);
            if (chartView != null)
            {
                if (chartView.currentDatagridView != null)
                {
                    chartView.currentDatagridView.UnselectAllRows();
                    chartView.currentDatagridView.SetCurrentRow(rowIndex);
                    // Both the chart and its grid are refreshed so the new current row is drawn.
                    chartView.Refresh();
                    chartView.currentDatagridView.Refresh();
                }
            }
        }

        /// <summary>
        /// A chart matches either by its title or, for inventory and favourites charts, by a list
        /// name in its combo box. The chart chosen in the form comes first, then the first match in
        /// openedCharts wins, and null is returned when nothing matches or no charts are open.
        /// </summary>
        public IChartView GetSelectedChart(string chartName)
        {
            IChartView Result = null;
            if (selectedChartView != null && selectedChartView.currentChartViewTitle == chartName)
            {
                Result = selectedChartView;
            }
            else if (openChartsManager != null)
            {
                if (openChartsManager.openedCharts != null)
                {
                    for (int i = 0; i < openChartsManager.openedCharts.Length; i++)
                    {
                        IChartView openedChart = openChartsManager.openedCharts[i];
                        if (openedChart != null)
                        {
                            if (openedChart.currentChartViewTitle == chartName)
                            {
                                Result = openedChart;
                                break;
                            }
                            else if (openedChart.currentChartType == IChartView.ChartTypes.Inventory || 
                                     openedChart.currentChartType == IChartView.ChartTypes.Favorites)
                            {
                                if (openedChart.currentInfoPanelView != null)
                                {
                                    if (openedChart.currentInfoPanelView.comboBox != null)
                                    {
                                        foreach (object comboItem in openedChart.currentInfoPanelView.comboBox.Items)
                                        {
                                            // The combo items are compared by ToString, so the
                                            // names must match exactly, including case.
                                            if (comboItem.ToString() == chartName)
                                            {
                                                Result = openedChart;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// This returns 0 when no inventory or favourites chart lists the name, or when the lookup
        /// finds no row.
        /// </summary>
        public int GetSelectedListID(string listName)
        {
            int Result = 0;
            if (openChartsManager != null)
            {
                if (openChartsManager.openedCharts != null)
                {
                    for (int i = 0; i < openChartsManager.openedCharts.Length; i++)
                    {
                        IChartView openedChart = openChartsManager.openedCharts[i];
                        if (openedChart != null)
                        {
                            if (openedChart.currentChartType == IChartView.ChartTypes.Inventory || 
                                openedChart.currentChartType == IChartView.ChartTypes.Favorites)
                            {
                                if (openedChart.currentInfoPanelView != null)
                                {
                                    if (openedChart.currentInfoPanelView.comboBox != null)
                                    {
                                        foreach (object comboItem in openedChart.currentInfoPanelView.comboBox.Items)
                                        {
                                            if (comboItem.ToString() == listName)
                                            {
                                                // The chart type decides which table the name is
                                                // looked up in, because the same name could exist in
                                                // both.
                                                if (openedChart.currentChartType == IChartView.ChartTypes.Inventory)
                                                {
                                                    Result = getInventoryListID(listName); 
                                                }
                                                else if (openedChart.currentChartType == IChartView.ChartTypes.Favorites)
                                                {
                                                    Result = getFavoriteListID(listName);
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return Result;
        }

        private int getInventoryListID(string listName)
        {
            int Result = 0;
            Inventories inventoryManager = new Inventories();
            DataRow inventoryDataRow = inventoryManager.Find(listName);
            if (inventoryDataRow != null)
            {
                // Going through ToString before Convert.ToInt32 accepts whatever type the ID
                // column holds, but it throws if the value is not numeric text.
                Result = Convert.ToInt32(inventoryDataRow[inventoryManager.FIELD_INVENTORYID].ToString());
            }
            inventoryManager = null;

            return Result;
        }

        private int getFavoriteListID(string listName)
        {
            int Result = 0;
            Favorites favoriteManager = new Favorites();
            DataRow favoriteDataRow = favoriteManager.Find(listName);
            if (favoriteDataRow != null)
            {
                // As with inventories, a non-numeric ID value throws here.
                Result = Convert.ToInt32(favoriteDataRow[favoriteManager.FIELD_FAVORITEID].ToString());
            }
            favoriteManager = null;

            return Result;
        }

        /// <summary>
        /// This gives the column that links a thread row to its list for the given chart type. It
        /// returns an empty string for any other type.
        /// </summary>
        private string getListIDFieldName(IChartView.ChartTypes chartType)
        {
            string Result = "";
            if (chartType == IChartView.ChartTypes.Inventory)
            {
                InventoryThreads inventoryThreadManager = new InventoryThreads();
                Result = inventoryThreadManager.FIELD_INVENTORYTHREADINVENTORYID;
                inventoryThreadManager = null;
            }
            else if (chartType == IChartView.ChartTypes.Favorites)
            {
                FavoriteThreads favoriteThreadManager = new FavoriteThreads();
                Result = favoriteThreadManager.FIELD_FAVORITETHREADFAVORITEID;
                favoriteThreadManager = null;
            }

            return Result;
        }

        /// <summary>
        /// This shows the message in an OK-only box with a fixed caption and no exception object
        /// attached.
        /// </summary>
        public void DisplayMessage(string message)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            string captionName = "Move Row(s)";

            commonFormFunctions.MsgBox(
                null,
                message,
                captionName,
                MessageBoxButtons.OK);

            commonFormFunctions = null;
        }

    }
}
