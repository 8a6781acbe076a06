using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.FindReplaceController
{
    /// <summary>
    /// Finds and replaces text in the grid of the chart in front. The texts searched for and
    /// replaced with are remembered, newest first, for the form's lists.
    /// </summary>
    public class FindReplaceFormController
    {
        private const string MODULENAME = "FindReplaceFormController.cs";

        public OpenChartsManager openChartsManager;
        public string[] currentSearchTextList = new string[0];
        public string[] currentReplaceTextList = new string[0];

        public FindReplaceFormController(OpenChartsManager openchartsmanager)
        {
            openChartsManager = openchartsmanager;
        }

        /// <summary>
        /// Puts the text at the front of the list, once.
        /// </summary>
        public string[] Remember(string[] list, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return list;
            }

            System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
            texts.Add(text);
            foreach (string listText in list)
            {
                if (listText != text)
                {
                    texts.Add(listText);
                }
            }

            return texts.ToArray();
        }

        private IDatagridView getGrid()
        {
            IDatagridView grid = null;

            if ((openChartsManager != null) && (openChartsManager.currentChart != null))
            {
                grid = openChartsManager.currentChart.currentGrid;
            }

            return grid;
        }

        private static bool contains(string value, string searchText, bool matchCase)
        {
            return value.IndexOf(searchText, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Moves to the next row, after the current one and wrapping round, with the text in one
        /// of its shown text columns. False when no row has it.
        /// </summary>
        public bool FindNext(string searchText, bool matchCase)
        {
            IDatagridView grid = getGrid();
            if ((grid == null) || (grid.CurrentDataView == null) || string.IsNullOrEmpty(searchText))
            {
                return false;
            }

            currentSearchTextList = Remember(currentSearchTextList, searchText);

            int count = grid.CurrentDataView.Count;
            int start = grid.CurrentRowIndex;

            for (int step = 1; step <= count; step++)
            {
                int rowIndex = (start + step) % count;
                if (findColumn(grid, grid.CurrentDataView[rowIndex].Row, searchText, matchCase) >= 0)
                {
                    grid.SetCurrentRow(rowIndex);
                    grid.ScrollToRow(rowIndex);
                    grid.SetStatusBar();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The index of the first shown, editable text column of the row holding the text, or -1.
        /// </summary>
        private int findColumn(IDatagridView grid, DataRow dataRow, string searchText, bool matchCase)
        {
            if (grid.dgTableStyle == null)
            {
                return -1;
            }

            for (int i = 0; i < grid.dgTableStyle.GridColumnStyles.Count; i++)
            {
                DataGridColumnStyle columnStyle = grid.dgTableStyle.GridColumnStyles[i];
                if ((columnStyle.Width > 0) && dataRow.Table.Columns.Contains(columnStyle.MappingName)
                    && (dataRow.Table.Columns[columnStyle.MappingName].DataType == typeof(string))
                    && contains(dataRow[columnStyle.MappingName].ToString(), searchText, matchCase))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Replaces the text in the current row's first column holding it. False when the current
        /// row does not hold it.
        /// </summary>
        public bool Replace(string searchText, string replaceText, bool matchCase)
        {
            IDatagridView grid = getGrid();
            if ((grid == null) || (grid.CurrentDataRow == null) || string.IsNullOrEmpty(searchText))
            {
                return false;
            }

            currentSearchTextList = Remember(currentSearchTextList, searchText);
            currentReplaceTextList = Remember(currentReplaceTextList, replaceText);

            return replaceInRow(grid, grid.CurrentDataRow, searchText, replaceText, matchCase);
        }

        /// <summary>
        /// Replaces the text in every shown row; returns how many rows changed.
        /// </summary>
        public int ReplaceAll(string searchText, string replaceText, bool matchCase)
        {
            IDatagridView grid = getGrid();
            int changed = 0;

            if ((grid == null) || (grid.CurrentDataView == null) || string.IsNullOrEmpty(searchText))
            {
                return changed;
            }

            currentSearchTextList = Remember(currentSearchTextList, searchText);
            currentReplaceTextList = Remember(currentReplaceTextList, replaceText);

            DataRow[] rows = new DataRow[grid.CurrentDataView.Count];
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = grid.CurrentDataView[i].Row;
            }

            foreach (DataRow dataRow in rows)
            {
                if (replaceInRow(grid, dataRow, searchText, replaceText, matchCase))
                {
                    changed++;
                }
            }

            return changed;
        }

        private bool replaceInRow(IDatagridView grid, DataRow dataRow, string searchText, string replaceText, bool matchCase)
        {
            // A cell left open is ended in its own row first: ended later, it wrote its old text back over the replacement.
            grid.EndEdit(grid.dgTableStyle.GridColumnStyles[grid.CurrentCell.ColumnNumber], grid.CurrentRowIndex, false);
            int columnIndex = findColumn(grid, dataRow, searchText, matchCase);
            if (columnIndex < 0)
            {
                return false;
            }

            string columnName = grid.dgTableStyle.GridColumnStyles[columnIndex].MappingName;
            if (dataRow.Table.Columns[columnName].ReadOnly)
            {
                return false;
            }

            string value = dataRow[columnName].ToString();
            int position = value.IndexOf(searchText, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
            dataRow[columnName] = value.Substring(0, position) + replaceText + value.Substring(position + searchText.Length);
            grid.IsDirty = true;

            return true;
        }
    }
}
