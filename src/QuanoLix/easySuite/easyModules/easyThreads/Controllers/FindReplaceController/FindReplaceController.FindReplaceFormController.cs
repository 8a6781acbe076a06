/*
 * Drives find and replace over the data grids of open charts. ResetVariables takes the search and
 * replace texts and, for a new search, records the starting chart and cell and clears the counts.
 * Each FindNext then scans the current chart's DataView cell by cell, up or down from the last
 * match. When searching all open charts finds nothing in the current chart, FindNext marks it
 * searched, moves to the next open chart through the OpenChartsManager and searches again. A match
 * is kept in currentRowIndex, currentColumnIndex and currentColumnName, with 9999 meaning none,
 * and HighlightFoundText, SetCurrentCell and Replace then act on that position.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.FindReplaceController
{
    public class FindReplaceFormController : Form
    {
        #region Variables ...................................................................

        private const string MODULENAME = "FindReplaceFormController.cs";

        public ErrorLogger errorLogger = new ErrorLogger();
        public easyModule currentModule;
        public OpenChartsManager openChartsManager;
        /// <summary>
        /// Separator between entries when the text lists are stored as one preference string.
        /// GetTextLists splits by it and mergeTextList joins with it, so an entry that contains it
        /// comes back as two entries on the next load.
        /// </summary>
        private string delimiter = ";x;x;";
        private char[] charDelimiter;
        /// <summary>
        /// Length of the searched chart list that ResetVariables creates. addSearchedChartIndex
        /// grows the array by one on each call, so this is a starting size, not a limit.
        /// </summary>
        private int maxItems = 100;

        /// <summary>
        /// Chart indexes already searched in this all-charts pass, ended by the first -1 entry.
        /// Entry 0 is the first chart marked searched, and FindNext compares against it to spot the
        /// return to that chart.
        /// </summary>
        private int[] searchedOpenChartIndexes;
        /// <summary>
        /// The chart being searched. ResetVariables and HighlightFoundText swap it for the active
        /// MDI child when the user has switched charts.
        /// </summary>
        private IChartView currentChart;
        /// <summary>
        /// Row of the last match in the DataView, or unfoundRowIndex after a search that found
        /// nothing. FindNext resumes from this position.
        /// </summary>
        public int currentRowIndex;
        public int currentColumnIndex;
        /// <summary>
        /// Name of the matched column. getCurrentDataGridTextBox looks up the column style by this
        /// name.
        /// </summary>
        private string currentColumnName;
        private string currentSearchText;
        private string currentReplaceText;
        /// <summary>
        /// Match case option of the last find, used when replacing.
        /// </summary>
        private bool lastMatchCase = true;
        public string[] currentSearchTextList;
        public string[] currentReplaceTextList;

        /// <summary>
        /// Chart and cell where a new search began, taken from the grid's current cell in
        /// ResetVariables. The isPassedBeginning checks compare each match against them to end a
        /// search that has come all the way round.
        /// </summary>
        private int beginChartIndex = 0;
        private int beginRowIndex = 0;
        private int beginColumnIndex = 0;
        /// <summary>
        /// Set by setNextChart only when it wraps back to a lower chart index. Only while this is
        /// set can the isPassedBeginning checks report a wrap.
        /// </summary>
        bool lookingAtFirstChart = false;
        /// <summary>
        /// Marker for no match. FindNext reads it as row and column 0 when choosing where to
        /// resume, so a search after a miss starts at the top of the grid.
        /// </summary>
        private int unfoundRowIndex = 9999;
        private int unfoundColumnIndex = 9999;
        /// <summary>
        /// Reset by ResetVariables when all is true. foundCount is raised in FindNext, and
        /// replacedCount is read by DisplayReplacedAll.
        /// </summary>
        public int foundCount = 0;
        public int replacedCount = 0;
        /// <summary>
        /// Window brought to the front after a highlight, before this form takes the front again.
        /// </summary>
        public Form mdiParent;

        public enum Mode { Find = 0, Replace };

        #endregion

        #region Constructors ................................................................
        public FindReplaceFormController()
        {
            charDelimiter = delimiter.ToCharArray();
        }

        public FindReplaceFormController(easyModule currentmodule)
        {
            charDelimiter = delimiter.ToCharArray();
            currentModule = currentmodule;
        }

        /// <summary>
        /// Takes the manager's current chart view as the chart to search. With a null manager
        /// currentChart stays null, and every search step skips its work on a null chart.
        /// </summary>
        public FindReplaceFormController(OpenChartsManager openchartsmanager)
        {
            openChartsManager = openchartsmanager;
            if (openchartsmanager != null)
            {
                currentChart = openchartsmanager.currentChartView;
            }
            charDelimiter = delimiter.ToCharArray();
        }

        public FindReplaceFormController(OpenChartsManager openchartsmanager, easyModule currentmodule)
        {
            openChartsManager = openchartsmanager;
            if (openchartsmanager != null)
            {
                currentChart = openchartsmanager.currentChartView;
            }
            charDelimiter = delimiter.ToCharArray();
            currentModule = currentmodule;
        }

        public FindReplaceFormController(OpenChartsManager openchartsmanager, Form mdiparent)
        {
            openChartsManager = openchartsmanager;
            if (openchartsmanager != null)
            {
                currentChart = openchartsmanager.currentChartView;
            }
            charDelimiter = delimiter.ToCharArray();
            mdiParent = mdiparent;
        }

        public FindReplaceFormController(OpenChartsManager openchartsmanager, Form mdiparent, easyModule currentmodule)
        {
            openChartsManager = openchartsmanager;
            if (openchartsmanager != null)
            {
                currentChart = openchartsmanager.currentChartView;
            }
            charDelimiter = delimiter.ToCharArray();
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        #endregion

        #region Functions ...................................................................

        /// <summary>
        /// Prepares a search: follows the chart the user made active, stores the texts and, when
        /// all is true, starts a new search. Calls with all false keep the position, so the next
        /// FindNext resumes after the last match.
        /// </summary>
        public void ResetVariables(bool all, string newSearchText, string newReplaceText)
        {
            if (currentChart != null)
            {
                if (currentChart.mdiParent != null)
                {
                    if (currentChart.mdiParent.ActiveMdiChild != null)
                    {
                        // The active MDI child is cast to IChartView, so this expects the chart's
                        // MDI siblings to be charts. SwitchToChart keeps the manager pointed at
                        // the same chart.
                        if (currentChart != currentChart.mdiParent.ActiveMdiChild)
                        {
                            currentChart = (IChartView)currentChart.mdiParent.ActiveMdiChild;
                            if (openChartsManager != null)
                            {
                                openChartsManager.SwitchToChart(currentChart.currentChartIndex);
                            }
                        }
                    }
                }                
            }

            currentSearchText = newSearchText;
            currentReplaceText = newReplaceText;

            if (all == true)
            {
                // A fresh array of maxItems -1 entries. The helpers treat a -1 entry as the end
                // of the list.
                searchedOpenChartIndexes = new int[maxItems];
                for (int k = 0; k < searchedOpenChartIndexes.Length; k++)
                {
                    searchedOpenChartIndexes[k] = -1;
                }

                replacedCount = 0;
                foundCount = 0;
                // The begin position is the grid's current cell. With no manager, chart view or
                // grid, the previous begin values stay.
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChartView != null)
                    {
                        beginChartIndex = openChartsManager.currentChartView.currentChartIndex;
                        if (openChartsManager.currentChartView.currentDatagridView != null)
                        {
                            beginRowIndex = openChartsManager.currentChartView.currentDatagridView.CurrentCell.RowNumber;
                            beginColumnIndex = openChartsManager.currentChartView.currentDatagridView.CurrentCell.ColumnNumber;
                        }
                    }
                }
                // The first FindNext resumes from row 0, column 0 rather than from the begin cell
                // recorded above; the begin cell only marks where a wrapped search stops.
                lookingAtFirstChart = false;
                currentRowIndex = 0;
                currentColumnIndex = 0;
            }
        }

        /// <summary>
        /// Loads the recent texts from the module preference by splitting on the delimiter. An
        /// empty or missing stored string leaves the current array as it is.
        /// </summary>
        public void GetTextLists()
        {
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    if (string.IsNullOrEmpty(currentModule.modulePreference.SearchText) == false)
                    {
                        // StringSplitOptions.None keeps empty entries, so "a;x;x;;x;x;b" gives
                        // "a", "" and "b".
                        currentSearchTextList = currentModule.modulePreference.SearchText.Split(new string[] { delimiter }, StringSplitOptions.None);
                    }
                    if (string.IsNullOrEmpty(currentModule.modulePreference.ReplaceText) == false)
                    {
                        currentReplaceTextList = currentModule.modulePreference.ReplaceText.Split(new string[] { delimiter }, StringSplitOptions.None);
                    }
                }
            }
        }

        /// <summary>
        /// Joins both arrays and saves the preference. With no module or preference, nothing is
        /// stored.
        /// </summary>
        public void SaveTextLists()
        {
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    currentModule.modulePreference.SearchText = mergeTextList(currentSearchTextList);
                    currentModule.modulePreference.ReplaceText = mergeTextList(currentReplaceTextList);
                    currentModule.modulePreference.Save();
                }
            }
        }

        /// <summary>
        /// Joins the entries with the delimiter, skipping empty strings and dropping the trailing
        /// delimiter. For example, ["a", "", "b"] builds "a;x;x;b;x;x;" and returns "a;x;x;b". A
        /// null or all-empty list returns an empty string.
        /// </summary>
        private string mergeTextList(string[] textList)
        {
            string mergedResult = "";
            if (textList != null)
            {
                foreach (string text in textList)
                {
                    if (text != "")
                    {
                        mergedResult = mergedResult + text + delimiter;
                    }
                }
            }
            if (mergedResult != "")
            {
                // Each appended entry is followed by the delimiter, so a non-empty result always
                // ends with one to remove here.
                if (mergedResult.Substring(mergedResult.Length - delimiter.Length, delimiter.Length) == delimiter)
                {
                    mergedResult = mergedResult.Substring(0, mergedResult.Length - delimiter.Length);
                }
            }

            return mergedResult;
        }

        /// <summary>
        /// Puts a new text at the front of the list and returns a new array one entry longer. A
        /// text already present returns the same array unchanged, so its place does not move.
        /// Example: ["b", "c"] with "a" gives ["a", "b", "c"], while ["b", "c"] with "c" gives
        /// ["b", "c"]. A null list gives a one-entry array.
        /// </summary>
        public string[] AddToTextList(string[] textList, string text)
        {
            bool exists = existsInTextList(textList, text);
            string[] currentTextList = textList;

            if (exists == false)
            {
                int arraySize = 0;
                if (textList == null)
                {
                    arraySize = 1;
                }
                else
                {
                    arraySize = textList.Length + 1;
                }
                currentTextList = new string[arraySize];
                currentTextList[0] = text;
                // Shifts the old entries one place right, behind the new one.
                for (int index = 0; index < arraySize - 1; index++)
                {
                    if (textList != null)
                    {
                        currentTextList[index + 1] = textList[index];
                    }
                }
            }

            return currentTextList;
        }

        /// <summary>
        /// String == compares ordinally, so "A" and "a" are different entries. The scan stops at
        /// the first null entry, so entries after it count as absent.
        /// </summary>
        private bool existsInTextList(string[] textList, string text)
        {
            bool exists = false;
            if (textList != null)
            {
                for (int index = 0; index < textList.Length; index++)
                {
                    if (textList[index] == null)
                    {
                        break;
                    }
                    if (textList[index] == text)
                    {
                        exists = true;
                        break;
                    }
                }
            }
            return exists;
        }

        public void DisplayNotFound()
        {
            string message = "The specified text was not found.";
            DisplayMessage(message);
        }
        public void DisplayNoMoreFound()
        {
            string message = "Find reached the starting point of the search.";
            DisplayMessage(message);
        }

        public void DisplayReplacedAll()
        {
            string message = replacedCount + " occurrence(s) replaced.";
            DisplayMessage(message);
        }

        /// <summary>
        /// Shows the text in an OK message box with no owner and an empty caption.
        /// </summary>
        public void DisplayMessage(string message)
        {
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			commonFormFunctions.MsgBox(null, message, "", MessageBoxButtons.OK); commonFormFunctions = null;
        }

        /// <summary>
        /// Finds the next match after the last one and leaves it in currentRowIndex and
        /// currentColumnIndex, or both at the 9999 marker when there is none. The match-case choice
        /// is stored so that Replace compares the same way.
        /// </summary>
        public void FindNext(bool searchUp, bool allOpenCharts, bool matchWholeWord, bool matchCase)
        {
            lastMatchCase = matchCase;
            // A miss leaves the marker, which lies past any grid, so the search then resumes from
            // row 0, column 0.
            int previousRowIndex = 0;
            if (currentRowIndex != unfoundRowIndex)
            {
                previousRowIndex = currentRowIndex;
            }
            int previousColumnIndex = 0;
            if (currentColumnIndex != unfoundColumnIndex)
            {
                previousColumnIndex = currentColumnIndex;
            }
            // Cleared first so the direction methods show a match by moving these fields off the
            // marker.
            currentRowIndex = unfoundRowIndex;
            currentColumnIndex = unfoundColumnIndex;

            bool datagridIsAlive = true;
            // An empty Find what finds nothing: it matches every cell, and string.Replace of it ends the program.
            if (datagridIsAlive == true && currentSearchText != "")
            {
                if(searchUp == true)
                {
                    FindNext_Up(previousRowIndex, previousColumnIndex, allOpenCharts, matchWholeWord, matchCase);
                }
                else
                {
                    FindNext_Down(previousRowIndex, previousColumnIndex, allOpenCharts, matchWholeWord, matchCase);
                }

                // When searching all charts, a miss marks this chart searched, moves to the next
                // open chart and searches again by recursion. The recursion ends once it reaches a
                // chart already in the searched list, or when no other chart is open.
                if (allOpenCharts == true)
                {
                    if (currentRowIndex == unfoundRowIndex && currentColumnIndex == unfoundColumnIndex)
                    {
                        if (currentChart != null)
                        {
                            if (existsInSearchedChartIndex(currentChart.currentChartIndex) == false)
                            {
                                addSearchedChartIndex(currentChart.currentChartIndex);
                                setNextChart();
                                if (currentChart != null)
                                {
                                    // Back at the first chart marked searched, that chart's grid
                                    // is put on row 0.
                                    if (currentChart.currentChartIndex == searchedOpenChartIndexes[0])
                                    {
                                        if (currentChart.currentDatagridView != null)
                                        {
                                            if (currentChart.currentDatagridView.CurrentDataView.Count > 0)
                                            {
                                                 currentChart.currentDatagridView.SetCurrentRow(0);
                                            }
                                        }
                                    }
                                }
                                // The fields still hold the marker, so the recursive call searches
                                // the next chart from its top.
                                FindNext(searchUp, allOpenCharts, matchWholeWord, matchCase);
                            }
                        }
                    }
                }

                // foundCount rises whenever this call ends with a match stored.
                if (currentRowIndex != unfoundRowIndex && currentColumnIndex != unfoundColumnIndex)
                {
                    foundCount = foundCount + 1;
                }
            }
        }

        /// <summary>
        /// Scans upward from the cell before the last match: the rest of that row right to left,
        /// then each earlier row from its last column. Example with 5 columns and a last match at
        /// row 3, column 2: columns 1 and 0 of row 3, then row 2 from column 4 down. From column 0
        /// the row is skipped. Rows are DataView positions, so the order follows the view's sort
        /// and filter.
        /// </summary>
        public void FindNext_Up(int previousRowIndex, int previousColumnIndex, bool allOpenCharts, bool matchWholeWord, bool matchCase)
        {
            if (currentChart != null)
            {
                if (currentChart.currentDatagridView != null)
                {
                    DataView dataView = currentChart.currentDatagridView.CurrentDataView;
                    if (dataView != null)
                    {
                        if (previousRowIndex >= 0)
                        {
                            for (int rowIndex = previousRowIndex; rowIndex >= 0; rowIndex--)
                            {
                                int columnBegin = dataView.Table.Columns.Count - 1;
                                if (rowIndex == previousRowIndex)
                                {
                                    if (previousColumnIndex != 0)
                                    {
                                        columnBegin = previousColumnIndex - 1;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                for (int columnIndex = columnBegin; columnIndex >= 0; columnIndex--)
                                {
                                    // Convert.ToString turns DBNull into an empty string, so an
                                    // empty cell is compared as "" rather than null.
                                    string text = Convert.ToString(dataView[rowIndex][columnIndex]);
                                    // A check-box column holds no text to find or replace.
                                    bool columnFound = dataView.Table.Columns[columnIndex].DataType != typeof(bool) && containsText(currentSearchText, text, matchWholeWord, matchCase);
                                    if (columnFound == true)
                                    {
                                        currentRowIndex = rowIndex;
                                        currentColumnIndex = columnIndex;
                                        currentColumnName = dataView.Table.Columns[columnIndex].ColumnName;
                                        break;
                                    }
                                }
                                // The inner break only leaves the column loop; this one stops the
                                // row loop once a match is stored.
                                if (currentRowIndex != unfoundRowIndex)
                                {
                                    break;
                                }
                            }
                        }
                        // In a wrapped all-charts search, a match beyond the start cell is
                        // dropped, so the search reports nothing more.
                        if (isPassedBeginning_Up(currentRowIndex, currentColumnIndex, allOpenCharts) == true)
                        {
                            currentRowIndex = unfoundRowIndex;
                            currentColumnIndex = unfoundColumnIndex;
                            currentColumnName = "";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans downward from the cell after the last match: the rest of that row left to right,
        /// then each later row from column 0. Example with 6 columns and a last match at row 3,
        /// column 4: column 5 of row 3, then row 4 from column 0. From the last column the scan
        /// goes straight to the next row.
        /// </summary>
        public void FindNext_Down(int previousRowIndex, int previousColumnIndex, bool allOpenCharts, bool matchWholeWord, bool matchCase)
        {
            if (currentChart != null)
            {
                if (currentChart.currentDatagridView != null)
                {
                    DataView dataView = currentChart.currentDatagridView.CurrentDataView;
                    if (dataView != null)
                    {
                        // A previous row outside the table skips the scan and leaves the marker,
                        // which reads as no match.
                        if (previousRowIndex < dataView.Table.Rows.Count && previousRowIndex >= 0)
                        {
                            for (int rowIndex = previousRowIndex; rowIndex < dataView.Table.Rows.Count; rowIndex++)
                            {
                                int columnStart = 0;
                                if (rowIndex == previousRowIndex)
                                {
                                    if (previousColumnIndex + 1 < dataView.Table.Columns.Count)
                                    {
                                        columnStart = previousColumnIndex + 1;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                for (int columnIndex = columnStart; columnIndex < dataView.Table.Columns.Count; columnIndex++)
                                {
                                    // The loop runs to the table's row count, but a filtered view
                                    // can hold fewer rows, so positions past the view's count are
                                    // not read.
                                    if (rowIndex < dataView.Count)
                                    {
                                        string text = Convert.ToString(dataView[rowIndex][columnIndex]);

                                        // A check-box column holds no text to find or replace.
                                        bool columnFound = dataView.Table.Columns[columnIndex].DataType != typeof(bool) && containsText(currentSearchText, text, matchWholeWord, matchCase);
                                        if (columnFound == true)
                                        {
                                            currentRowIndex = rowIndex;
                                            currentColumnIndex = columnIndex;
                                            currentColumnName = dataView.Table.Columns[columnIndex].ColumnName;
                                            break;
                                        }
                                    }
                                }
                                if (currentRowIndex != unfoundRowIndex)
                                {
                                    break;
                                } 
                            }
                            // In a wrapped all-charts search, a match beyond the start cell is
                            // dropped, so the search reports nothing more.
                            if (isPassedBeginning_Down(currentRowIndex, currentColumnIndex, allOpenCharts) == true)
                            {
                                currentRowIndex = unfoundRowIndex;
                                currentColumnIndex = unfoundColumnIndex;
                                currentColumnName = "";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only in an all-charts search that has wrapped back to the begin chart, when
        /// the given cell lies before the begin cell. With a begin cell of row 5, column 2, a match
        /// at row 5, column 1 or anywhere in row 4 gives true. Callers pass the new match position.
        /// </summary>
        private bool isPassedBeginning_Up(int previousRowIndex, int previousColumnIndex, bool allOpenCharts)
        {
            bool isPassedBeginning = false;
            if (lookingAtFirstChart == true)
            {
                if (allOpenCharts == true)
                {
                    if (currentChart != null)
                    {
                        if (currentChart.currentChartIndex == beginChartIndex)
                        {
                            if (previousRowIndex < beginRowIndex)
                            {
                                isPassedBeginning = true;
                            }
                            else if (previousRowIndex == beginRowIndex && previousColumnIndex < beginColumnIndex)
                            {
                                isPassedBeginning = true;
                            }
                        }
                    }
                }
            }
            return isPassedBeginning;
        }

        /// <summary>
        /// Downward counterpart of isPassedBeginning_Up. With a begin cell of row 5, column 2, a
        /// match at row 5, column 3 or in row 6 or later gives true. The 9999 marker also compares
        /// as past, which leaves the position at the marker.
        /// </summary>
        private bool isPassedBeginning_Down(int previousRowIndex, int previousColumnIndex, bool allOpenCharts)
        {
            bool isPassedBeginning = false;
            if (lookingAtFirstChart == true)
            {
                if (allOpenCharts == true)
                {
                    if (currentChart != null)
                    {
                        if (currentChart.currentChartIndex == beginChartIndex)
                        {
                            if (previousRowIndex > beginRowIndex)
                            {
                                isPassedBeginning = true;
                            }
                            else if (previousRowIndex == beginRowIndex && previousColumnIndex > beginColumnIndex)
                            {
                                isPassedBeginning = true;
                            }
                        }
                    }
                }
            }
            return isPassedBeginning;
        }

        /// <summary>
        /// When case does not matter, both texts are upper-cased before comparing. With
        /// matchWholeWord the whole cell must equal the search text; otherwise the cell only has to
        /// contain it. Example: search "ab" in cell "xAby" with matchCase false compares "XABY"
        /// with "AB", so a contains test gives true but a whole-word test gives false.
        /// </summary>
        private bool containsText(string searchText, string text, bool matchWholeWord, bool matchCase)
        {
            bool contained = false;
            string currentSearchText = setText(searchText, matchCase);
            string currentText = setText(text, matchCase);
            if (matchWholeWord == true)
            {
                if (currentText == currentSearchText)
                {
                    contained = true;
                }
            }
            else
            {
                if (currentText.IndexOf(currentSearchText) != -1)
                {
                    contained = true;
                }
            }
            return contained;
        }

        private string setText(string text, bool matchCase)
        {
            string currentText = text;
            if (matchCase == false)
            {
                // ToUpper with no argument uses the current culture's casing rules.
                currentText = currentText.ToUpper();
            }
            return currentText;
        }

        /// <summary>
        /// Moves to the next open chart after the current chart's index, wrapping to the lowest
        /// index when none follows, and switches the manager to it. Example: with open charts at 0,
        /// 2 and 3, current 2 gives 3, and current 3 gives 0 and sets lookingAtFirstChart. The
        /// current chart itself is never chosen, so with only one open chart currentChart ends
        /// null.
        /// </summary>
        private void setNextChart()
        {
            int currentChartIndex = 0;
            if (currentChart != null)
            {
                if (currentChart != null)
                {
                    currentChartIndex = currentChart.currentChartIndex;
                }
            }
            // Cleared first so that a null after both loops means no other chart is open.
            currentChart = null;
            if (openChartsManager != null)
            {
                if (openChartsManager.openedCharts != null)
                {
                    for (int index = currentChartIndex + 1; index < openChartsManager.openedCharts.Length; index++)
                    {
                        if (openChartsManager.openedCharts[index] != null)
                        {
                            currentChart = openChartsManager.openedCharts[index];
                            openChartsManager.SwitchToChart(currentChart.currentChartIndex);
                            break;
                        }
                    }
                    if (currentChart == null)
                    {
                        for (int index = 0; index < currentChartIndex; index++)
                        {
                            if (openChartsManager.openedCharts[index] != null)
                            {
                                currentChart = openChartsManager.openedCharts[index];
                                openChartsManager.SwitchToChart(currentChart.currentChartIndex);
                                lookingAtFirstChart = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Grows the array by one each call. Copying stops at the first -1 entry, and the new
        /// index is written at that position.
        /// </summary>
        private void addSearchedChartIndex(int chartIndex)
        {
            bool exists = existsInSearchedChartIndex(chartIndex);
            if (exists == false)
            {
                if (searchedOpenChartIndexes != null)
                {
                    int index = 0;
                    int[] newSearchedChartIndexes = new int[searchedOpenChartIndexes.Length + 1];
                    // Filled with -1 so the entries after the new index still read as the end of
                    // the list.
                    for (index = 0; index < newSearchedChartIndexes.Length; index++)
                    {
                        newSearchedChartIndexes[index] = -1;
                    }
                    for (index = 0; index < searchedOpenChartIndexes.Length; index++)
                    {
                        if (searchedOpenChartIndexes[index] == -1)
                        {
                            break;
                        }
                        newSearchedChartIndexes[index] = searchedOpenChartIndexes[index];
                    }
                    // index is where copying stopped: the first -1 entry, or the old length if
                    // there is none. Example: [4, -1, ...] with 7 gives [4, 7, -1, ...].
                    newSearchedChartIndexes[index] = chartIndex;
                    searchedOpenChartIndexes = newSearchedChartIndexes;
                }
            }
        }

        private bool existsInSearchedChartIndex(int chartIndex)
        {
            bool exists = false;
            if (searchedOpenChartIndexes != null)
            {
                for (int index = 0; index < searchedOpenChartIndexes.Length; index++)
                {
                    if (searchedOpenChartIndexes[index] == chartIndex)
                    {
                        exists = true;
                        break;
                    }
                }
            }
            return exists;
        }

        /// <summary>
        /// Shows the last match: follows the active chart, makes the matched row current, scrolls
        /// to it and repaints. It then brings the MDI parent and this form to the front, in that
        /// order, so the dialog stays above the chart.
        /// </summary>
        public void HighlightFoundText()
        {
            if (currentChart != null)
            {
                if (currentChart.mdiParent != null)
                {
                    // Same sync to the active MDI child as in ResetVariables, so the highlight
                    // goes to the chart the user is looking at.
                    if (currentChart != currentChart.mdiParent.ActiveMdiChild)
                    {
                        currentChart = (IChartView)currentChart.mdiParent.ActiveMdiChild;
                        if (openChartsManager != null)
                        {
                            openChartsManager.SwitchToChart(currentChart.currentChartIndex);
                        }
                    }
                }
                // A search that found no more (the 9999 marker) leaves the grid where it is: under
                // Mono the grid went to row 9999 and its next current cell ended the program.
                if (currentChart.currentDatagridView != null && currentRowIndex != unfoundRowIndex)
                {
                    // Only the row moves here; SetCurrentCell moves the column.
                    currentChart.currentDatagridView.UnselectAllRows();
                    currentChart.currentDatagridView.SetCurrentRow(currentRowIndex);
                    currentChart.currentDatagridView.ScrollToRow(currentRowIndex);
                    currentChart.currentDatagridView.Refresh();
                }
                if (mdiParent != null)
                {
                    mdiParent.Refresh();
                    mdiParent.BringToFront();
                }
            }
            this.Focus();
            this.BringToFront();
        }

        /// <summary>
        /// Finds the text box editor of the matched column through the grid's first table style.
        /// Combo box columns and an empty column name give null. The cast expects any other column
        /// style to be a DataGridTextBoxColumn.
        /// </summary>
        private DataGridTextBox getCurrentDataGridTextBox()
        {
            DataGridTextBox dataGridTextBox = null;
            DataGridTextBoxColumn dataGridTextBoxColumn = null;
            if (currentChart != null)
            {
                if (currentChart.currentDatagridView != null)
                {
                    if (currentColumnIndex < currentChart.currentDatagridView.TableStyles[0].GridColumnStyles.Count)
                    {
                        if (!(currentChart.currentDatagridView.TableStyles[0].GridColumnStyles[currentColumnName] is DatagridComboBoxColumnView))
                        {
                            if (string.IsNullOrEmpty(currentColumnName) == false)
                            {
                                dataGridTextBoxColumn = (DataGridTextBoxColumn)currentChart.currentDatagridView.TableStyles[0].GridColumnStyles[currentColumnName];
                                if (dataGridTextBoxColumn != null)
                                {
                                    dataGridTextBox = (DataGridTextBox)dataGridTextBoxColumn.TextBox;
                                }
                            }
                        }
                    }
                }
            }
            return dataGridTextBox;
        }

        /// <summary>
        /// Clears the text selection in the matched column's editor, if there is one.
        /// </summary>
        public void UnhighlightFoundText()
        {
            DataGridTextBox dataGridTextBox = getCurrentDataGridTextBox();
            if (dataGridTextBox != null)
            {
                dataGridTextBox.SelectionLength = 0;
            }
        }

        /// <summary>
        /// Moves the grid's current cell to the matched column plus offset. The row stays the
        /// grid's current row. With no match (the 9999 marker) the cell stays.
        /// </summary>
        public void SetCurrentCell(int offset)
        {
            if (currentChart != null)
            {
                if (currentChart.currentDatagridView != null && currentColumnIndex != unfoundColumnIndex)
                {
                    // DataGridCell is a struct, so the copy is changed and then assigned back to
                    // move the grid's cell.
                    DataGridCell dataGridCell = currentChart.currentDatagridView.CurrentCell;
                    dataGridCell.ColumnNumber = currentColumnIndex + offset;
                    currentChart.currentDatagridView.CurrentCell = dataGridCell;
                }
            }
        }


        /// <summary>
        /// Replaces every occurrence of the search text in the matched column of the grid's current
        /// row, then highlights again. The row is the grid's current row, which HighlightFoundText
        /// set to the match. Read-only columns and a column at the marker are left unchanged.
        /// </summary>
        public void Replace()
        {
            if (currentChart != null)
            {
                if (currentChart.currentDatagridView != null)
                {
                    DataRow dataRow = currentChart.currentDatagridView.CurrentDataRow;
                    if (dataRow != null)
                    {
                        string text = "";
                        if (currentColumnIndex != unfoundColumnIndex)
                        {
                            if (currentColumnIndex < dataRow.Table.Columns.Count)
                            {
                                if (dataRow.Table.Columns[currentColumnIndex].ReadOnly == false)
                                {
                                    text = dataRow[currentColumnIndex].ToString();
                                    // Match case uses string.Replace, which compares ordinally.
                                    // Otherwise the search text is escaped so it matches
                                    // literally, and each $ in the replacement is doubled so Regex
                                    // does not read it as a group reference. Example: search
                                    // "a.b", replace "$1", cell "A.B x" gives "$1 x".
                                    if (lastMatchCase)
                                    {
                                        dataRow[currentColumnIndex] = text.Replace(currentSearchText, currentReplaceText);
                                    }
                                    else
                                    {
                                        dataRow[currentColumnIndex] = System.Text.RegularExpressions.Regex.Replace(text, System.Text.RegularExpressions.Regex.Escape(currentSearchText), currentReplaceText.Replace("$", "$$"), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                    }
                                    // The row is taken out of the grid's edit and the table marked changed, so its Close
                                    // offers to store the replacement, and the open charts and the Available Threads
                                    // panel take it, as after the panel's Edit.
                                    dataRow.EndEdit();
                                    currentChart.currentDatagridView.IsDirty = true;
                                    currentChart.currentDatagridView.currentModule.UpdateUnsavedDataInOpenCharts(currentChart.currentDatagridView.CurrentChartTypeID);
                                }
                            }
                        }
                    }
                }
            }
            HighlightFoundText();
        }
        #endregion
    }
}
