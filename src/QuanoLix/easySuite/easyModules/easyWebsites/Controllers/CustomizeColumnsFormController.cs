/*
 * Keeps a grid's column layout (header text, width, alignment) in step with rows of per-chart-type
 * column settings, and lets a caller move through the columns and edit them one at a time.
 * Initialize picks the settings rows for the chart type, writes the grid's live layout into the
 * settings table and selects a starting column. The SetField_ methods edit the row of the column
 * last chosen by SetCurrentColumn, ResetToDefault swaps in default rows, and applyChanges copies
 * the rows onto the grid's column styles and redraws it. isVisibleColumn counts a column as
 * visible when it is wider than zero and not mapped as SpacerSwatch.
 */
#region

using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView;

#endregion

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.
    CustomizeColumnsController
{
    public class CustomizeColumnsFormController
    {
        #region Fields (08)

        /// <summary>
        /// Supplies the settings field names and the lookup by chart type and mapping name; both
        /// constructors create it.
        /// </summary>
        public Columns columns;

        /// <summary>
        /// Chart view whose grid is read and changed; each method that reaches the grid first
        /// checks this and its currentGrid for null.
        /// </summary>
        public IChartView currentChart;

        public int currentChartTypeID;

        /// <summary>
        /// Index of the last column selected; GetPreviousColumnIndex and GetNextColumnIndex start
        /// from it instead of the grid's current cell when the grid's data view has no rows.
        /// </summary>
        public int currentColumnIndex;

        /// <summary>
        /// Set by SetColumnsDataTable from the Columns object after the grid's layout has been
        /// written into it.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// Settings rows for the current chart type, filled for example by Initialize or
        /// ResetToDefault; applyChanges, findDataRow and SetDataGridColumns read them, and the
        /// SetField_ methods edit them in place.
        /// </summary>
        public DataRow[] currentDataRows;
        /// <summary>
        /// Mapping name of the column chosen by SetCurrentColumn; findDataRow uses it to send each
        /// SetField_ edit to that column's row.
        /// </summary>
        public string currentColumnMappingName;

        public ErrorLogger errorLogger = new ErrorLogger();

        #endregion Fields

        #region Instances (01)

        private const string MODULENAME = "CustomizeColumnsFormController.cs";

        #endregion Instances

        #region Constructors (2)

        /// <summary>
        /// Leaves currentChart unassigned; the grid methods act only once a caller sets it.
        /// </summary>
        public CustomizeColumnsFormController()
        {
            columns = new Columns();

            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    columns.currentDataTable =
                        currentChart.currentGrid.columnsDataTable;
                }
            }
        }

        /// <summary>
        /// The Columns object starts out holding the same settings table as the chart's grid.
        /// </summary>
        public CustomizeColumnsFormController(IChartView currentchart)
        {
            currentChart = currentchart;

            columns = new Columns();

            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    columns.currentDataTable =
                        currentChart.currentGrid.columnsDataTable;
                }
            }
        }

        #endregion Constructors

        #region Methods (21)

        /// <summary>
        /// Applies currentDataRows to the grid, then takes the grid's settings table from their
        /// first row; when a grid exists, currentDataRows must be non-null and hold at least one
        /// row, because that first row is read directly.
        /// </summary>
        public void SetDataGridColumns()
        {
            setGridColumns(currentDataRows);

            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    currentChart.currentGrid.columnsDataTable =
                        currentDataRows[0].Table;
                }
            }
        }

        /// <summary>
        /// Copies the collection into an array in its own order, so three rows become an array of
        /// length three for the array-based setGridColumns; a null collection is passed on as null.
        /// </summary>
        public void SetDataGridColumns(DataRowCollection dataRows)
        {
            DataRow[] dataRowArray = null;

            if (dataRows != null)
            {
                dataRowArray = new DataRow[dataRows.Count];

                var i = 0;
                foreach (DataRow dataRow in dataRows)
                {
                    dataRowArray[i] = dataRow;

                    i++;
                }
            }

            setGridColumns(dataRowArray);
        }

        /// <summary>
        /// The first row's table becomes the grid's settings table only when rows are present; the
        /// rows are then handed to the grid together with its column styles and the grid is
        /// redrawn, which happens only when the grid has a table style.
        /// </summary>
        private void setGridColumns(DataRow[] dataRows)
        {
            var info = new Columns();
            var ccfunctions = new CommonConvertFunctions();

            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    if (dataRows != null && dataRows.Length > 0)
                    {
                        currentChart.currentGrid.columnsDataTable =
                            dataRows[0].Table;
                    }

                    if (currentChart.currentGrid.dgTableStyle != null)
                    {
                        currentChart.currentGrid.SetUserColumns(
                            dataRows,
                            currentChart.currentGrid.dgTableStyle.
                                GridColumnStyles);

                        currentChart.currentGrid.Refresh();
                    }
                }
            }

            info = null;
            ccfunctions = null;
        }

        /// <summary>
        /// Captures the grid's live layout into the settings table: for each column style it finds
        /// the row for this chart type and mapping name and overwrites alignment (as the enum name
        /// text), width and header text, so the table then matches what the grid shows.
        /// </summary>
        public void SetColumnsDataTable()
        {
            if (columns != null)
            {
                if (currentChart != null)
                {
                    if (currentChart.currentGrid != null)
                    {
                        columns.currentDataTable =
                            currentChart.currentGrid.columnsDataTable;
                    }

                    if (currentChart.currentGrid != null &&
                        currentChart.currentGrid.dgTableStyle != null)
                    {
                        if (currentChart.currentGrid.dgTableStyle.
                                GridColumnStyles != null)
                        {
                            for (var columnIndex = 0;
                                 columnIndex <
                                 currentChart.currentGrid.dgTableStyle.
                                     GridColumnStyles.Count;
                                 columnIndex++)
                            {
                                var columnStyle =
                                    currentChart.currentGrid.
                                        dgTableStyle.GridColumnStyles[
                                            columnIndex];
                                var columnMappingName = columnStyle.MappingName;

                                var columnRow =
                                    columns.Find(currentChartTypeID,
                                                 columnMappingName);

                                // A style with no matching settings row is passed over, so that
                                // grid column's layout is not recorded.
                                if (columnRow != null)
                                {
                                    // Stored through ToString, the same text form that
                                    // applyChanges compares the style's alignment against.
                                    columnRow[columns.FIELD_COLUMNALIGNMENT] =
                                        columnStyle.Alignment.ToString();
                                    columnRow[columns.FIELD_COLUMNWIDTH] =
                                        columnStyle.Width;
                                    columnRow[columns.FIELD_COLUMNNAME] =
                                        columnStyle.HeaderText;
                                }
                            }
                        }
                    }
                }

                // Runs even when no chart is attached, and then takes whatever table the Columns
                // object already holds.
                currentDataTable = columns.currentDataTable;
            }
        }

        /// <summary>
        /// Reads the chart type from the attached chart, selects that type's settings rows, then
        /// writes the grid's layout into the settings table and selects the starting column;
        /// without a chart or grid the selection is skipped and currentChartTypeID keeps its
        /// earlier value.
        /// </summary>
        public void Initialize()
        {
            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    currentChartTypeID = currentChart.CurrentChartTypeID;

                    if (currentChart.currentGrid.columnsDataTable !=
                        null)
                    {
                        // For chart type 3 the filter reads Convert(<chart type field>,
                        // 'System.Int32') = 3, so a value stored as the text "3" matches as well
                        // as the number 3.
                        currentDataRows =
                            currentChart.currentGrid.columnsDataTable.
                                Select("Convert(" +
                                       columns.FIELD_COLUMNCHARTTYPEID +
                                       ", 'System.Int32') = " +
                                       currentChartTypeID);
                    }
                }
            }

            SetCurrentColumnWidths();
            SetCurrentColumn();
        }

        /// <summary>
        /// Despite its name it stores alignment and header text as well as width, by delegating to
        /// SetColumnsDataTable.
        /// </summary>
        public void SetCurrentColumnWidths()
        {
            SetColumnsDataTable();
        }

        /// <summary>
        /// Starts from the grid's current cell column and, if that column has zero width, moves
        /// right towards the next column that has a width.
        /// </summary>
        public void SetCurrentColumn()
        {
            currentColumnIndex = GetCurrentColumnIndex();

            SetCurrentColumn(currentColumnIndex, true);
        }

        /// <summary>
        /// Selects columnIndex when it is in range and wider than zero: records it, moves the
        /// grid's current cell there, scrolls to it and stores its mapping name for the SetField_
        /// methods. A zero-width column makes it recurse on the neighbour in the chosen direction.
        /// Visibility here is width alone; SpacerSwatch is not excluded as it is in
        /// isVisibleColumn.
        /// </summary>
        public void SetCurrentColumn(int columnIndex, bool incrementing)
        {
            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    if (currentChart.currentGrid.dgTableStyle != null)
                    {
                        if (currentChart.currentGrid.dgTableStyle.
                                GridColumnStyles != null)
                        {
                            if (columnIndex >= 0 &&
                                columnIndex <
                                currentChart.currentGrid.dgTableStyle.
                                    GridColumnStyles.Count)
                            {
                                if (currentChart.currentGrid.
                                        dgTableStyle.GridColumnStyles[
                                            columnIndex].Width > 0)
                                {
                                    currentColumnIndex = columnIndex;

                                    // The current cell is read, its column number changed and the
                                    // whole cell assigned back to the grid.
                                    var currentCell =
                                        currentChart.currentGrid.
                                            CurrentCell;
                                    currentCell.ColumnNumber = columnIndex;

                                    // A failing first assignment is tried once more; the second
                                    // attempt is not guarded, so a repeated failure reaches the
                                    // caller.
                                    try
                                    {
                                        currentChart.currentGrid.
                                            CurrentCell = currentCell;
                                    }
                                    catch (Exception)
                                    {
                                        currentChart.currentGrid.
                                            CurrentCell = currentCell;
                                    }

                                    currentChart.currentGrid.
                                        ScrollToColumn(columnIndex);

                                    currentColumnMappingName =
                                        currentChart.currentGrid.
                                            dgTableStyle.GridColumnStyles[
                                                columnIndex].MappingName;
                                }
                                else
                                {
                                    // Stepping happens only from an index below the last one. With
                                    // widths [0, 80, 0, 0]: from 0 incrementing it moves to 1 and
                                    // selects it; from 2 incrementing it reaches 3, which is
                                    // hidden and last, and stops with nothing selected.
                                    // Decrementing from 0 steps to -1, which fails the range
                                    // check, and a hidden last column stops at once in either
                                    // direction.
                                    if (columnIndex <
                                        currentChart.currentGrid.
                                            dgTableStyle.GridColumnStyles.
                                            Count - 1 &&
                                        columnIndex >= 0)
                                    {
                                        if (incrementing)
                                        {
                                            columnIndex++;
                                        }
                                        else
                                        {
                                            columnIndex--;
                                        }

                                        SetCurrentColumn(columnIndex,
                                                         incrementing);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when no chart or grid is attached, otherwise the column number of the grid's
        /// current cell.
        /// </summary>
        public int GetCurrentColumnIndex()
        {
            var columnIndex = 0;

            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    columnIndex =
                        currentChart.currentGrid.CurrentCell.
                            ColumnNumber;
                }
            }

            return columnIndex;
        }

        /// <summary>
        /// Scans leftward from the column before columnIndex and reports true when none is visible;
        /// the column itself is not tested. With widths [0, 50, 60]: index 2 finds column 1 visible
        /// and gives false, index 1 finds only hidden column 0 and gives true, and index 0 gives
        /// true without scanning.
        /// </summary>
        public bool isFirstVisibleColumn(int columnIndex)
        {
            var isFirstVisible = true;

            for (var i = columnIndex - 1; i >= 0; i--)
            {
                if (isVisibleColumn(i))
                {
                    isFirstVisible = false;
                    break;
                }
            }

            return isFirstVisible;
        }

        /// <summary>
        /// Rightward mirror of isFirstVisibleColumn; it also reports true when no chart, grid or
        /// table style is attached, since the scan then never runs.
        /// </summary>
        public virtual bool isLastVisibleColumn(int columnIndex)
        {
            var isLastVisible = true;

            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    if (currentChart.currentGrid.dgTableStyle != null)
                    {
                        if (currentChart.currentGrid.dgTableStyle.
                                GridColumnStyles != null)
                        {
                            for (var i = columnIndex + 1;
                                 i <
                                 currentChart.currentGrid.dgTableStyle.
                                     GridColumnStyles.Count;
                                 i++)
                            {
                                if (isVisibleColumn(i))
                                {
                                    isLastVisible = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return isLastVisible;
        }

        /// <summary>
        /// Reports false without a chart, grid or table style and for an index at or past the
        /// column count; columnIndex must not be negative, as the style is read by that index.
        /// Otherwise a column is visible when it is wider than zero and mapped to anything but
        /// SpacerSwatch.
        /// </summary>
        public virtual bool isVisibleColumn(int columnIndex)
        {
            var isVisible = false;

            var info = new Columns();

            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    if (currentChart.currentGrid.dgTableStyle != null)
                    {
                        if (currentChart.currentGrid.dgTableStyle.
                                GridColumnStyles != null)
                        {
                            if (columnIndex <
                                currentChart.currentGrid.dgTableStyle.
                                    GridColumnStyles.Count)
                            {
                                var colWidth =
                                    currentChart.currentGrid.
                                        dgTableStyle.GridColumnStyles[
                                            columnIndex].Width.ToString();

                                if (!isNumber(colWidth))
                                {
                                    if (currentDataTable != null)
                                    {
                                        if (columnIndex <
                                            currentDataTable.Rows.Count)
                                        {
                                            currentDataTable.Rows[columnIndex][
                                                info.FIELD_COLUMNWIDTH] = "0";
                                        }
                                    }

                                    colWidth = "0";
                                }

                                if (currentChart.currentGrid.
                                        dgTableStyle.GridColumnStyles[
                                            columnIndex].MappingName ==
                                    "SpacerSwatch")
                                {
                                    isVisible = false;
                                }
                                else
                                {
                                    if (Convert.ToInt32(colWidth) > 0)
                                    {
                                        if (columnIndex <
                                            currentChart.currentGrid.
                                                dgTableStyle.GridColumnStyles.
                                                Count)
                                        {
                                            isVisible = true;
                                        }
                                        else
                                        {
                                            isVisible = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            info = null;

            return isVisible;
        }

        /// <summary>
        /// For each grid column style it finds the first settings row with the same mapping name,
        /// compared in upper case, and copies header text, width and alignment onto the style
        /// wherever their text forms differ; it then resizes and redraws the grid and resizes the
        /// info panel.
        /// </summary>
        public virtual void applyChanges()
        {
            var info = new Columns();
            var ccfunctions = new CommonConvertFunctions();

            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    if (currentChart.currentGrid.dgTableStyle != null)
                    {
                        if (currentChart.currentGrid.dgTableStyle.
                                GridColumnStyles != null)
                        {
                            for (var i = 0;
                                 i <
                                 currentChart.currentGrid.dgTableStyle.
                                     GridColumnStyles.Count;
                                 i++)
                            {
                                var mappingName =
                                    currentChart.currentGrid.
                                        dgTableStyle.GridColumnStyles[i].
                                        MappingName.ToUpper();

                                // currentDataRows is used when set; otherwise every row of the
                                // grid's settings table is walked, whatever its chart type. The
                                // cast gives both sides of ?? one type.
                                foreach (
                                    DataRow dataRow in
                                        (System.Collections.IEnumerable)currentDataRows ??
                                        currentChart.currentGrid.
                                            columnsDataTable.Rows)
                                {
                                    if (dataRow[info.FIELD_COLUMNMAPPINGNAME].
                                            ToString().ToUpper() == mappingName)
                                    {
                                        var headerText =
                                            currentChart.currentGrid.
                                                dgTableStyle.GridColumnStyles[i]
                                                .HeaderText.ToString();
                                        var columnName =
                                            dataRow[info.FIELD_COLUMNNAME].
                                                ToString();

                                        if (headerText != (columnName))
                                        {
                                            currentChart.currentGrid.
                                                dgTableStyle.GridColumnStyles[i]
                                                .HeaderText =
                                                dataRow[info.FIELD_COLUMNNAME]
                                                    .ToString();
                                        }

                                        var colWidth =
                                            currentChart.currentGrid.
                                                dgTableStyle.GridColumnStyles[i]
                                                .Width.ToString();
                                        var dbColWidth =
                                            dataRow[info.FIELD_COLUMNWIDTH].
                                                ToString();

                                        // Width is compared as text and the row value parsed with
                                        // Convert.ToInt32: "120" becomes 120, while an empty or
                                        // non-numeric width throws FormatException.
                                        if ((colWidth) != (dbColWidth))
                                        {
                                            currentChart.currentGrid.
                                                dgTableStyle.GridColumnStyles[i]
                                                .Width =
                                                Convert.ToInt32(
                                                    dataRow[info.
                                                                FIELD_COLUMNWIDTH]
                                                        .ToString());
                                        }

                                        var alignment =
                                            currentChart.currentGrid.
                                                dgTableStyle.GridColumnStyles[i]
                                                .Alignment.ToString();
                                        var columnAlign =
                                            dataRow[info.FIELD_COLUMNALIGNMENT].
                                                ToString();

                                        // The row holds the enum name text that
                                        // SetColumnsDataTable stores, so an unchanged alignment is
                                        // equal here and is not converted again.
                                        if (alignment != (columnAlign))
                                        {
                                            currentChart.currentGrid.
                                                dgTableStyle.GridColumnStyles[i]
                                                .Alignment =
                                                ccfunctions.
                                                    ConvertHorizontalAlignment(
                                                        dataRow[
                                                            info.
                                                                FIELD_COLUMNALIGNMENT]
                                                            .ToString());
                                        }

                                        // Only the first matching row is used; later rows with the
                                        // same mapping name are not read.
                                        break;
                                    }
                                }
                            }
                        }

                        // Resize and redraw run whenever the grid has a table style, even when no
                        // style changed.
                        currentChart.currentGrid.resizeGrid();

                        currentChart.currentGrid.Refresh();
                    }
                }

                // Runs whenever a chart is attached, with or without a grid.
                if (currentChart.currentInfoPanelView != null)
                {
                    currentChart.currentInfoPanelView.ResizePanel(30);
                }
            }

            info = null;
            ccfunctions = null;
        }

        /// <summary>
        /// Returns the nearest visible column left of the grid's current cell, or 999 when there is
        /// none or no chart or grid is attached. With widths [40, 0, 0, 50] and the cell on column
        /// 3, columns 2 and 1 are hidden, so 0 is returned; from column 0 the result is 999.
        /// </summary>
        public int GetPreviousColumnIndex()
        {
            var previousColumnIndex = 999;

            var columnIndex = 0;

            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    columnIndex =
                        currentChart.currentGrid.CurrentCell.
                            ColumnNumber;

                    // On an empty data view the stored currentColumnIndex is the starting point
                    // instead of the grid's current cell.
                    if (currentChart.currentGrid.CurrentDataView !=
                        null)
                    {
                        if (currentChart.currentGrid.CurrentDataView.
                                Count == 0)
                        {
                            columnIndex = currentColumnIndex;
                        }
                    }
                }
            }

            for (var i = columnIndex - 1; i >= 0; i--)
            {
                if (isVisibleColumn(i))
                {
                    previousColumnIndex = i;
                    break;
                }
            }

            return previousColumnIndex;
        }

        /// <summary>
        /// Rightward counterpart of GetPreviousColumnIndex, with the same 999 result when nothing
        /// is found or no chart or grid is attached.
        /// </summary>
        public int GetNextColumnIndex()
        {
            var nextColumnIndex = 999;

            var columnIndex = 0;

            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    columnIndex =
                        currentChart.currentGrid.CurrentCell.
                            ColumnNumber;

                    if (currentChart.currentGrid.CurrentDataView !=
                        null)
                    {
                        if (currentChart.currentGrid.CurrentDataView.
                                Count == 0)
                        {
                            columnIndex = currentColumnIndex;
                        }
                    }

                    if (currentChart.currentGrid.dgTableStyle != null)
                    {
                        if (currentChart.currentGrid.dgTableStyle.
                                GridColumnStyles != null)
                        {
                            // The bound includes the column count itself, but isVisibleColumn
                            // reports that index as hidden, so the result is a real column index
                            // or 999.
                            for (var i = columnIndex + 1;
                                 i <=
                                 currentChart.currentGrid.dgTableStyle.
                                     GridColumnStyles.Count;
                                 i++)
                            {
                                if (isVisibleColumn(i))
                                {
                                    nextColumnIndex = i;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return nextColumnIndex;
        }

        /// <summary>
        /// Replaces currentDataRows with the chart type's default rows in table order; the grid is
        /// unchanged until applyChanges runs, and when LoadDefault gives null the current rows
        /// stay.
        /// </summary>
        public void ResetToDefault()
        {
            var info = new Columns();

            var defaultTable = info.LoadDefault(currentChartTypeID);
            if (defaultTable != null)
            {
                var dataRows = new DataRow[defaultTable.Rows.Count];
                var i = 0;

                foreach (DataRow dataRow in defaultTable.Rows)
                {
                    dataRows[i] = dataRow;
                    i++;
                }

                currentDataRows = dataRows;
            }

            info = null;
            defaultTable = null;
        }

        /// <summary>
        /// The row is found by currentColumnMappingName, so the edit lands on the grid column's own row,
        /// whatever its place in the list.
        /// The edit reaches the grid only after it is applied.
        /// </summary>
        public void SetField_Name(string name)
        {
            // Both values depend on earlier calls, the rows for example from Initialize or
            // ResetToDefault and the mapping name from a successful SetCurrentColumn; when either
            // is missing, or no row matches, the name is dropped without error.
            if (currentDataRows != null)
            {
                if (currentColumnMappingName != null)
                {
                    var dataRow = findDataRow(currentColumnMappingName);
                    if (dataRow != null)
                    {
                        dataRow[columns.FIELD_COLUMNNAME] = name;
                    }
                }
            }
        }

        /// <summary>
        /// The width is stored as an int, and applyChanges later parses it from its text form, so
        /// 120 becomes a column width of 120.
        /// </summary>
        public void SetField_Width(int width)
        {
            if (currentDataRows != null)
            {
                if (currentColumnMappingName != null)
                {
                    var dataRow = findDataRow(currentColumnMappingName);
                    if (dataRow != null)
                    {
                        dataRow[columns.FIELD_COLUMNWIDTH] = width;
                    }
                }
            }
        }

        /// <summary>
        /// applyChanges compares the stored text with the style's Alignment.ToString() and converts
        /// it through ConvertHorizontalAlignment only when they differ.
        /// </summary>
        public void SetField_Alignment(string alignment)
        {
            if (currentDataRows != null)
            {
                if (currentColumnMappingName != null)
                {
                    var dataRow = findDataRow(currentColumnMappingName);

                    if (dataRow != null)
                    {
                        dataRow[columns.FIELD_COLUMNALIGNMENT] = alignment;
                    }
                }
            }
        }

        /// <summary>
        /// Linear, case-insensitive search: "Name" matches a row mapped "NAME". Returns the first
        /// match, or null when the rows or the name are null or nothing matches.
        /// </summary>
        public DataRow findDataRow(string columnMappingName)
        {
            DataRow dataRow = null;

            var info = new Columns();

            if (currentDataRows != null && columnMappingName != null)
            {
                for (var i = 0; i < currentDataRows.Length; i++)
                {
                    if (currentDataRows[i][info.FIELD_COLUMNMAPPINGNAME].
                            ToString().ToUpper() == columnMappingName.ToUpper())
                    {
                        dataRow = currentDataRows[i];

                        break;
                    }
                }
            }

            return dataRow;
        }

        /// <summary>
        /// Tries an int parse: "42" gives true, "" and "abc" give false, and "3000000000" gives
        /// false because the overflow exception is caught too; a null string converts to 0 and
        /// gives true.
        /// </summary>
        public bool isNumber(string strNumber)
        {
            try
            {
                var num = Convert.ToInt32(strNumber);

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
