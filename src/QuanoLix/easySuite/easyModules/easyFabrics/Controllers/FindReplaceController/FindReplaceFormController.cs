using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.OpenChartsController;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.FindReplaceController
{
    /// <summary>
    /// Find Replace Form Controller.
    /// This is a controller for the easyFabrics.FindReplaceForm
    /// </summary>
    public class FindReplaceFormController : Form
    {

        #region vars
        /// <summary>
        /// Identifies this file to the error logger.
        /// </summary>
        private const string MODULENAME = "FindReplaceFormController.cs";

        /// <summary>
        /// EasyModule this class is controlling.
        /// </summary>
        public easyModule currentModule;

        /// <summary>
        /// Controller error logger of this class.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// String delimiter between items in text list.
        /// </summary>
        private string delimiter = ";x;x;";

        /// <summary>
        /// List of characters for split by delimiter.
        /// </summary>
        private char[] charDelimiter;

        /// <summary>
        /// Maximum number of items to be handled.
        /// </summary>
        private int maxItems = 100;

        /// <summary>
        /// Index of the searched open charts.
        /// </summary>
        private int[] searchedOpenChartIndexes;

        /// <summary>
        /// Index of the first chart to begin searching.
        /// </summary>
        private int beginChartIndex = 0;

        /// <summary>
        /// Index of the first row to begin searching.
        /// </summary>
        private int beginRowIndex = 0;

        /// <summary>
        /// Index of the first column to begin searching.
        /// </summary>
        private int beginColumnIndex = 0;

        /// <summary>
        /// Flag to mark first chart, don't keep searching this chart.
        /// </summary>
        private bool lookingAtFirstChart = false;

        /// <summary>
        /// Chart controller of currently found text.
        /// </summary>
        private IChartView currentChart;

        /// <summary>
        /// Unfound index number.
        /// </summary>
        private int unfoundRowIndex = 9999;

        /// <summary>
        /// Unfound index number.
        /// </summary>
        private int unfoundColumnIndex = 9999;

        /// <summary>
        /// Row index of currently found text.
        /// </summary>
        public int currentRowIndex;

        /// <summary>
        /// Index of currently found text.
        /// </summary>
        public int currentColumnIndex;

        /// <summary>
        /// True when the last FindNext stopped on a match (currentRowIndex and currentColumnIndex
        /// then hold its cell).
        /// </summary>
        public bool IsFound
        {
            get { return currentRowIndex != unfoundRowIndex && currentColumnIndex != unfoundColumnIndex; }
        }

        private string currentColumnName;

        /// <summary>
        /// Number of found items, number of items in the search result.
        /// </summary>
        private int foundCount = 0;

        private string currentSearchText;

        private string currentReplaceText;

        /// <summary>
        /// Match case option of the last find, used when replacing.
        /// </summary>
        private bool lastMatchCase = true;

        /// <summary>
        /// List of searched text.
        /// </summary>
        public string[] currentSearchTextList;

        /// <summary>
        /// List of replaced text.
        /// </summary>
        public string[] currentReplaceTextList;

        /// <summary>
        /// Opened charts' manager of this module.
        /// </summary>
        public OpenChartsManager openChartsManager;

        /// <summary>
        /// Number of successfully replaced occurrence(s).
        /// </summary>
        public int replacedCount = 0;

        /// <summary>
        /// Parent form this form will be set to.
        /// </summary>
        public Form mdiParent;

        /// <summary>
        /// Enum in Find and Replace mode.
        /// </summary>
        public enum Mode
        {
            Find,
            Replace
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Without an OpenChartsManager, currentChart stays null, so the Find and Replace methods
        /// do nothing until one is assigned.
        /// </summary>
        public FindReplaceFormController(easyModule currentmodule)
        {
            charDelimiter = delimiter.ToCharArray();

            currentModule = currentmodule;
        }

        public FindReplaceFormController(OpenChartsManager openchartsmanager, easyModule currentmodule)
        {
            openChartsManager = openchartsmanager;
            if (openchartsmanager != null)
            {
                currentChart = openchartsmanager.currentChart;
            }

            charDelimiter = delimiter.ToCharArray();

            currentModule = currentmodule;
        }

        public FindReplaceFormController(OpenChartsManager openchartsmanager, Form mdiparent, easyModule currentmodule)
        {
            openChartsManager = openchartsmanager;
            if (openchartsmanager != null)
            {
                currentChart = openchartsmanager.currentChart;
            }

            charDelimiter = delimiter.ToCharArray();

            mdiParent = mdiparent;

            currentModule = currentmodule;
        }
        #endregion

        /// <summary>
        /// Reset all controller variables to reset a Find-Replace operation.
        /// </summary>
        public void ResetVariables(bool all, string newSearchText, string newReplaceText)
        {
            //set current chart view the active mdi child
            if (currentChart != null)
            {
                if (currentChart.mdiParent != null)
                {
                    if (currentChart.mdiParent.ActiveMdiChild != null)
                    {
                        // Follows whichever chart window the user activated since the last search,
                        // so the search runs on the visible chart.
                        if (currentChart != currentChart.mdiParent.ActiveMdiChild)
                        {
                            currentChart = (IChartView)currentChart.mdiParent.ActiveMdiChild; //reset chart controller
                            if (openChartsManager != null) //set chart switched
                            {
                                openChartsManager.SwitchToChart(currentChart.currentChartIndex);
                            }
                        }
                    }
                }
            }

            //reset search and replace text
            currentSearchText = newSearchText;
            currentReplaceText = newReplaceText;

            // A partial reset only swaps the search and replace texts and keeps the current
            // position, so Find Next continues from the last match.
            if (all)
            {
                //set new search parameters
                searchedOpenChartIndexes = new int[maxItems];
                for (int k = 0; k < searchedOpenChartIndexes.Length; k++)
                {
                    searchedOpenChartIndexes[k] = -1;
                }

                replacedCount = 0;
                foundCount = 0;

                //set beginning search points for "All" operation
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChart != null)
                    {
                        // The start cell is stored so the all-charts search can stop when it comes
                        // back around to it.
                        beginChartIndex = openChartsManager.currentChart.currentChartIndex;
                        if (openChartsManager.currentChart.currentGrid != null)
                        {
                            beginRowIndex = openChartsManager.currentChart.currentGrid.CurrentCell.RowNumber;
                            beginColumnIndex = openChartsManager.currentChart.currentGrid.CurrentCell.ColumnNumber;
                        }
                    }
                }

                // Back to the first pass, so no stop is reported until setNextChart wraps again.
                lookingAtFirstChart = false;
                currentRowIndex = 0;
                currentColumnIndex = 0;
            }
        }

        /// <summary>
        /// Get search and replace text lists from module preference, split by ';x;x;'.
        /// Save results into currentSearchTextList and currentReplaceTextList.
        /// </summary>
        public void GetTextLists()
        {
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    // Empty or null preferences leave the current lists unchanged rather than
                    // clearing them.
                    if (currentModule.modulePreference.SearchText != null && currentModule.modulePreference.SearchText != "") //get search text list
                        currentSearchTextList = currentModule.modulePreference.SearchText.Split(new string[] { delimiter }, StringSplitOptions.None);

                    if (currentModule.modulePreference.ReplaceText != null && currentModule.modulePreference.ReplaceText != "") //get replace text list
                        currentReplaceTextList = currentModule.modulePreference.ReplaceText.Split(new string[] { delimiter }, StringSplitOptions.None);
                }
            }
        }

        /// <summary>
        /// Set currentSearchTextList and currentReplaceTextList into module preference, merge all text with delimiter ';x;x;'.
        /// </summary>
        public void SaveTextLists()
        {
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    // Writes both lists together, then saves once.
                    currentModule.modulePreference.SearchText = mergeTextList(currentSearchTextList);
                    currentModule.modulePreference.ReplaceText = mergeTextList(currentReplaceTextList);

                    currentModule.modulePreference.Save(); //save preference
                }
            }
        }

        /// <summary>
        /// Merge list of text with delimiter ';x;x;'.
        /// </summary>
        private string mergeTextList(string[] textList)
        {
            string mergedText = "";

            if (textList != null)
            {
                foreach (string text in textList)
                {
                    // Empty entries are dropped, so they never produce adjacent delimiters.
                    if (text != "")
                    {
                        mergedText = mergedText + text + delimiter;
                    }
                }
            }

            //delete final delimiter
            if (mergedText != "")
            {
                // Trims the single trailing delimiter. For example, {"a","b"} builds
                // "a;x;x;b;x;x;" and returns "a;x;x;b".
                if (mergedText.Substring((mergedText.Length - delimiter.Length), delimiter.Length) == delimiter)
                {
                    mergedText = mergedText.Substring(0, ((mergedText.Length - delimiter.Length)));
                }
            }

            return mergedText;
        }

        /// <summary>
        /// Add text into text list as index 0, prevent duplicates.
        /// </summary>
        /// <param name="textList">Text list to be added.</param>
        /// <param name="text">Text to be added.</param>
        /// <returns>Added text list.</returns>
        public string[]AddToTextList(string[] textList, string text)
        {
            // A text already in the list returns the same array instance unchanged, so its
            // position is not moved.
            bool existInTextList = existsInTextList(textList, text);
            string[] addedTextList = textList;
            int size, i;

            if(!existInTextList)
            {
                size = 0;

                if (textList == null)
                {
                    size = 1;
                }
                else
                {
                    size = (textList.Length + 1);
                }
                    
                // The new text goes first and older entries shift down by one. For example, 3
                // entries become 4, with the new one at index 0.
                addedTextList = new string[size];
                addedTextList[0] = text;
                for (i = 0; i < size-1; i++)
                {
                    addedTextList[i+1] = textList[i];
                }
            }

            return addedTextList;
        }

        /// <summary>
        /// Checks if text exists in text list.
        /// </summary>
        private bool existsInTextList(string[] textList, string text)
        {
            bool exists = false;
            int i;

            if (textList != null)
            {

                for (i = 0; i < textList.Length; i++)
                {
                    // A null entry is treated as the end of the list, so entries after it are not
                    // compared.
                    if (textList[i] == null)
                    {
                        break;
                    }
                    else if (textList[i] == text)
                    {
                        exists = true;
                        break;
                    }
                }
            }
            return exists;
        }

        /// <summary>
        /// Display message of text not found.
        /// </summary>
        public void DisplayNotFound()
        {
            //display error message
            string messageText = "The specified text was not found.";
            DisplayMessage(messageText);
        }

        /// <summary>
        /// Display message of no more text can be found.
        /// </summary>
        public void DisplayNoMoreFound()
        {
            //display error message
            string messageText = "Find reached the starting point of the search.";
            DisplayMessage(messageText);
        }

        /// <summary>
        /// Display message of all occurrences are replaced.
        /// </summary>
        public void DisplayReplacedAll()
        {
            //display error message
            string messageText = replacedCount + " occurrence(s) replaced.";
            DisplayMessage(messageText);
        }

        /// <summary>
        /// The message box has no owner and no title.
        /// </summary>
        public void DisplayMessage(string message)
        {
            //display error message
            CommonFormFunctions cff = new CommonFormFunctions();
            cff.MsgBox(null, message, "", MessageBoxButtons.OK);
            cff = null;
        }

        #region Highlight Text Found
        /// <summary>
        /// Find the next occurrence of the search text.
        /// </summary>
        /// <param name="searchUp">True for searching upwards, otherwise false.</param>
        /// <param name="allOpenCharts">True for all opened charts, otherwise false.</param>
        /// <param name="matchWholeWord">True for matching whole word, otherwise false.</param>
        /// <param name="matchCase">True for matching text's case, otherwise false.</param>
        public void FindNext(bool searchUp, bool allOpenCharts, bool matchWholeWord, bool matchCase)
        {
            // When the previous position is the "no match" marker, the search restarts from row 0,
            // column 0.
            int previousRowIndex = 0;
            int previousColumnIndex = 0;
            bool nextFind = true;
            lastMatchCase = matchCase;
            
            //get previous index
            if(currentRowIndex != unfoundRowIndex)
            {
                previousRowIndex = currentRowIndex;
            }

            if (currentColumnIndex != unfoundColumnIndex)
            {
                previousColumnIndex = currentColumnIndex;
            }

            // Both indices are set to the marker before searching. FindNext_Up and FindNext_Down
            // only overwrite them on a match, so an unchanged marker after the call means "not
            // found".
            currentRowIndex = unfoundRowIndex;
            currentColumnIndex = unfoundColumnIndex;

            //find next
            if (nextFind)
            {
                if(searchUp)
                {
                    // Up starts one column left of the previous match on the same row, and down
                    // starts one column right. For example, a previous match at (3,2) starts up at
                    // (3,1) and down at (3,3).
                    FindNext_Up(previousRowIndex, previousColumnIndex, allOpenCharts, matchWholeWord, matchCase);
                }
                else
                {
                    FindNext_Down(previousRowIndex, previousColumnIndex, allOpenCharts, matchWholeWord, matchCase);
                }
                

                //if not found and search on all open charts
                if(allOpenCharts)
                {
                    // Nothing was found in this chart. The chart is recorded as searched, the next
                    // open chart becomes current, and the search repeats. The recursion ends once
                    // the current chart is already recorded or no other chart exists.
                    if (currentRowIndex == unfoundRowIndex && currentColumnIndex == unfoundColumnIndex)
                    {
                        if (currentChart != null)
                        {
                            if (!existsInSearchedChartIndex(currentChart.currentChartIndex))
                            {
                                addSearchedChartIndex(currentChart.currentChartIndex);

                                //set next chart controller
                                setNextChart();

                                //get chart to the first visible line
                                if(currentChart != null)
                                {
                                    // When the search arrives at the chart it first recorded, the
                                    // grid moves to row 0 before searching again.
                                    if(currentChart.currentChartIndex == searchedOpenChartIndexes[0])
                                    {
                                        if(currentChart.currentGrid != null)
                                        {
                                            if (currentChart.currentGrid.CurrentDataView.Count > 0)
                                            {
                                                currentChart.currentGrid.SetCurrentRow(0);
                                            }
                                        }
                                    }
                                }

                                FindNext(searchUp, allOpenCharts, matchWholeWord, matchCase);
                            }   
                        }
                    }
                }

                //update found count
                if (currentRowIndex != unfoundRowIndex && currentColumnIndex != unfoundColumnIndex)
                {
                    foundCount++;
                }
            }
        }

        /// <summary>
        /// Scans rows from previousRowIndex back to 0, and columns right to left within each row.
        /// Stops at the first cell whose text matches.
        /// </summary>
        public void FindNext_Up(int previousRowIndex, int previousColumnIndex, bool allOpenCharts, bool matchWholeWord, bool matchCase)
        {
            DataView dataView;
            int i;
            int j;
            string text;
            bool contains;

            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    dataView = currentChart.currentGrid.CurrentDataView;
                    if (dataView != null)
                    {
                        if (previousRowIndex >= 0)
                        {
                            for (i = previousRowIndex; i >= 0; i--)
                            {
                                // Rows other than the starting one are scanned from their last
                                // column.
                                j = (dataView.Table.Columns.Count - 1);
                                if (i == previousRowIndex)
                                {
                                    if (previousColumnIndex != 0)
                                    {
                                        j = previousColumnIndex - 1;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }

                                for (; j >= 0; j--)
                                {
                                    text = Convert.ToString(dataView[i][j]);

                                    contains = containsText(currentSearchText, text, matchWholeWord, matchCase);

                                    if (contains)
                                    {
                                        currentRowIndex = i;
                                        currentColumnIndex = j;
                                        currentColumnName = dataView.Table.Columns[j].ColumnName;
                                        break;
                                    }
                                }

                                // Leaves the row loop as soon as the inner loop has recorded a
                                // match.
                                if (currentRowIndex != unfoundRowIndex)
                                {
                                    break;
                                }
                            }
                        }

                        //to set stop position for allOpenCharts==true
                        if (isPassedBeginning_Up(currentRowIndex, currentColumnIndex, allOpenCharts))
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
        /// Find next data with specified string.
        /// </summary>
        public void FindNext_Down(int previousRowIndex, int previousColumnIndex, bool allOpenCharts, bool matchWholeWord, bool matchCase)
        {
            DataView dataView;
            int i;
            int j;
            string text;
            bool contains;

            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    dataView = currentChart.currentGrid.CurrentDataView;
                    if (dataView != null)
                    {
                        // A starting row outside the table skips the scan entirely and leaves the
                        // "no match" marker set.
                        if (previousRowIndex < dataView.Table.Rows.Count && previousRowIndex >= 0)
                        {
                            for(i=previousRowIndex; i<dataView.Table.Rows.Count; i++)
                            {
                                // Rows after the starting one are scanned from column 0.
                                j = 0;
                                if (i == previousRowIndex)
                                {
                                    if ((previousColumnIndex + 1) < dataView.Table.Columns.Count)
                                    {
                                        j = previousColumnIndex + 1;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }

                                for (; j < dataView.Table.Columns.Count; j++)
                                {
                                    // Rows are counted from the table, but cells are read only
                                    // while the index is inside the view, because the view can
                                    // hold fewer rows than the table.
                                    if (i < dataView.Count)
                                    {
                                        text = Convert.ToString(dataView[i][j]);

                                        contains = containsText(currentSearchText, text, matchWholeWord, matchCase);

                                        if (contains)
                                        {
                                            currentRowIndex = i;
                                            currentColumnIndex = j;
                                            currentColumnName = dataView.Table.Columns[j].ColumnName;
                                            break;
                                        }
                                    }
                                }
                            
                                if (currentRowIndex != unfoundRowIndex)
                                {
                                    break;
                                }
                            }

                            //to set stop position for allOpenCharts==true
                            if (isPassedBeginning_Down(currentRowIndex, currentColumnIndex, allOpenCharts))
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
        /// Returns true only after a wrap to a lower chart index, in all-charts mode, on the start
        /// chart, when the position is before the start cell. For example, with the start at (5,2),
        /// a position of (5,1) or (4,9) returns true.
        /// </summary>
        private bool isPassedBeginning_Up(int previousRowIndex, int previousColumnIndex, bool allOpenCharts)
        {
            bool passed = false;

            if(lookingAtFirstChart)
            {
                if (allOpenCharts)
                {
                    if (currentChart != null)
                    {
                        if (currentChart.currentChartIndex == beginChartIndex)
                        {
                            if (previousRowIndex < beginRowIndex)
                            {
                                passed = true;
                            }
                            else if (previousRowIndex == beginRowIndex)
                            {
                                if (previousColumnIndex < beginColumnIndex)
                                {
                                    passed = true;
                                }
                            }
                        }
                    }
                }
            }

            return passed;
        }

        /// <summary>
        /// The mirror of the upward check. With the start at (5,2), a position of (5,3) or (6,0)
        /// returns true, and (5,2) itself does not.
        /// </summary>
        private bool isPassedBeginning_Down(int previousRowIndex, int previousColumnIndex, bool allOpenCharts)
        {
            bool passed = false;

            if (lookingAtFirstChart)
            {
                if (allOpenCharts)
                {
                    if (currentChart != null)
                    {
                        if (currentChart.currentChartIndex == beginChartIndex)
                        {
                            if (previousRowIndex > beginRowIndex)
                            {
                                passed = true;
                            }
                            else if (previousRowIndex == beginRowIndex)
                            {
                                if (previousColumnIndex > beginColumnIndex)
                                {
                                    passed = true;
                                }
                            }
                        }
                    }
                }
            }

            return passed;
        }

        /// <summary>
        /// Checks if text contains searchText.
        /// </summary>
        private bool containsText(string searchText, string text, bool matchWholeWord, bool matchCase)
        {
            bool contain = false;
            string newSearchText = setText(searchText, matchCase);
            string newText = setText(text, matchCase);
            
            // "Whole word" here means the entire cell text must equal the search text, not a word
            // inside it.
            if(matchWholeWord)
            {
                if (newText == newSearchText)
                {
                    contain = true;
                }
            }
            else
            {
                // Without whole-word matching, any substring matches. For example, "ab" matches
                // the cell text "cabin".
                if (newText.IndexOf(newSearchText) != -1)
                {
                    contain = true;
                }
            }

            return contain;
        }

        /// <summary>
        /// Convert to uppercase if not matching case.
        /// </summary>
        private string setText(string text, bool matchCase)
        {
            string newText = text;
            // Both sides go through this method, so upper-casing both makes the comparison ignore
            // case.
            if (!matchCase)
            {
                newText = newText.ToUpper();
            }
            
            return newText;
        }

        /// <summary>
        /// Makes the next open chart with a higher index current. If there is none, it wraps to the
        /// lowest index below the current one and marks the wrap. If it finds neither, currentChart
        /// becomes null, which ends the all-charts search.
        /// </summary>
        private void setNextChart()
        {
            int i = 0;
            if (currentChart!=null)
            {
                if(currentChart!=null)
                {
                    i = currentChart.currentChartIndex;
                }
            }
            // Cleared first, so a null result after both loops means "no other open chart".
            currentChart = null;
            int lastChartIndex = i;

            if(openChartsManager != null)
            {
                if(openChartsManager.openedCharts!=null)
                {
                    //first look for higher index
                    for (i = (i+1); i < openChartsManager.openedCharts.Length; i++)
                    {
                        if (openChartsManager.openedCharts[i] != null)
                        {
                            currentChart = openChartsManager.openedCharts[i];
                            openChartsManager.SwitchToChart(currentChart.currentChartIndex);
                            break;
                        }
                    }

                    //second look from index 0 (first), up to the previous chart
                    if (currentChart == null)
                    {
                        for (i = 0; i < lastChartIndex; i++)
                        {
                            if (openChartsManager.openedCharts[i] != null)
                            {
                                currentChart = openChartsManager.openedCharts[i];
                                openChartsManager.SwitchToChart(currentChart.currentChartIndex);
                                // Only a wrap to a lower index turns on the start-cell stop check.
                                lookingAtFirstChart = true;
                                break;
                            }
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Add chart index into the searchedOpenChartIndexes.
        /// </summary>
        private void addSearchedChartIndex(int chartIndex)
        {
            bool exists = existsInSearchedChartIndex(chartIndex);
            int i;
            int[] temp;

            if(!exists)
            {
                // The array grows by one each time. The new index is written at the first -1 entry
                // or at the end.
                if (searchedOpenChartIndexes != null)
                {
                    i = 0;
                    temp = new int[(searchedOpenChartIndexes.Length + 1)];
                    for (i = 0; i < temp.Length; i++)
                    {
                        temp[i] = -1;
                    }
                    for (i = 0; i < searchedOpenChartIndexes.Length; i++)
                    {
                        if(searchedOpenChartIndexes[i] == -1)
                        {
                            break;
                        }
                        else
                        {
                            temp[i] = searchedOpenChartIndexes[i];
                        }
                    }

                    // After the loop, i is either the first -1 slot or the old length. Both fit in
                    // the new array.
                    temp[i] = chartIndex;

                    searchedOpenChartIndexes = temp;
                }
            }
        }

        private bool existsInSearchedChartIndex(int chartIndex)
        {
            bool exists = false;
            int i;

            if(searchedOpenChartIndexes != null)
            {
                for (i = 0; i < searchedOpenChartIndexes.Length; i ++)
                {
                    // Unused slots hold -1, so they never equal a chart index.
                    if(searchedOpenChartIndexes[i] == chartIndex)
                    {
                        exists = true;
                        break;
                    }
                }
            }

            return exists;
        }

        /// <summary>
        /// Highlight text found in the chart.
        /// </summary>
        public void HighlightFoundText()
        {
            if (currentChart != null)
            {
                //ensure mdi child form is the currentChart view
                if (currentChart.mdiParent != null)
                {
                    // Follows the active chart window before highlighting, so the selected row is
                    // in the chart the user sees.
                    if (currentChart != currentChart.mdiParent.ActiveMdiChild)
                    {
                        //switch charts
                        currentChart = (IChartView)currentChart.mdiParent.ActiveMdiChild; //reset chart controller

                        if (openChartsManager != null) //set chart switched
                        {
                            openChartsManager.SwitchToChart(currentChart.currentChartIndex);
                        }
                    }
                }

                if (currentChart.currentGrid != null)
                {
                    // Clears the previous selection so only the found row stays selected.
                    currentChart.currentGrid.unselectAllRows();
                    currentChart.currentGrid.SetCurrentRow(currentRowIndex);
                    currentChart.currentGrid.ScrollToRow(currentRowIndex);
                    currentChart.currentGrid.Refresh();
                }

                // The parent window is refreshed first, and this dialog is brought to the front
                // after it so it stays on top.
                if (mdiParent != null)
                {
                    mdiParent.Refresh();
                    mdiParent.BringToFront();
                }
            }


            //set current form to front most
            this.Focus();
            this.BringToFront();
        }

        /// <summary>
        /// Get the DataGridTextBox of the currently found column.
        /// </summary>
        /// <returns>Current DataGridTextBox of the chart grid. Null if does not exist.</returns>
        private DataGridTextBox getCurrentDataGridTextBox()
        {
            DataGridTextBox dataGridTextBox = null;
            DataGridTextBoxColumn dataGridTextBoxColumn = null;
            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    // Uses the first table style's column styles. Combo box columns are skipped
                    // because they have no DataGridTextBox.
                    if(currentColumnIndex < currentChart.currentGrid.TableStyles[0].GridColumnStyles.Count)
                    {
                        if(currentChart.currentGrid.TableStyles[0].GridColumnStyles[currentColumnIndex].GetType() != System.Type.GetType("QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridView.DataGridComboBoxColumn"))
                        {
                            if (currentColumnName != "" && currentColumnName != null)
                            {
                                // The column style is looked up by the found column's name rather
                                // than its index.
                                dataGridTextBoxColumn = (DataGridTextBoxColumn)currentChart.currentGrid.TableStyles[0].GridColumnStyles[currentColumnName];
                            
                                if(dataGridTextBoxColumn != null)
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
        /// Unhighlight highlighted text found in the chart.
        /// </summary>
        public void UnhighlightFoundText()
        {
            //clear text box selection
            DataGridTextBox dataGridTextBox = getCurrentDataGridTextBox();

            if (dataGridTextBox != null)
            {
                // Clears only the selection in the cell editor and leaves the text unchanged.
                dataGridTextBox.SelectionLength = 0;
            }
        }

        /// <summary>
        /// Set current cell and unselect all rows.
        /// </summary>
        /// <param name="offset">Offset of index. Adding 1 to move forward, or subtract 1 to move backward.</param>
        public void SetCurrentCell(int offset) 
        {
            DataGridCell newDataGridCell;
            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    // DataGridCell is a struct, so the edited copy takes effect only when it is
                    // assigned back to CurrentCell.
                    newDataGridCell = (DataGridCell)currentChart.currentGrid.CurrentCell;

                    // Moves within the row while the new column exists. Otherwise it wraps to
                    // column 0 of the next row. Past the last row, it sets the "no match" marker.
                    if (currentColumnIndex + offset < currentChart.currentGrid.dataTable.Columns.Count)
                    {
                        newDataGridCell.ColumnNumber = currentColumnIndex + offset;
                    }
                    else
                    {
                        //proceed to the next row
                        currentColumnIndex = 0;
                        newDataGridCell.ColumnNumber = currentColumnIndex;
                        if (currentRowIndex + 1 < currentChart.currentGrid.CurrentDataView.Count)
                        {
                            currentRowIndex = currentRowIndex + 1;
                        }
                        else
                        {
                            //match not found
                            currentRowIndex = this.unfoundRowIndex;
                            currentColumnIndex = this.unfoundColumnIndex;
                        }
                    }

                    currentChart.currentGrid.CurrentCell = newDataGridCell;
                    // The grid may adjust the requested cell, so the indices are read back from
                    // what it actually selected.
                    if (currentRowIndex != unfoundRowIndex)
                    {
                        //get row & colimn in case of column style differences
                        currentRowIndex = ((DataGrid)currentChart.currentGrid).CurrentCell.RowNumber;
                        currentColumnIndex = ((DataGrid)currentChart.currentGrid).CurrentCell.ColumnNumber;
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the current row's cell at the found column. Read-only columns, an out-of-range
        /// index and the "no match" marker leave the data unchanged.
        /// </summary>
        public void Replace()
        {
            DataRow dataRow;
            string text;
            if (currentChart != null)
            {
                if (currentChart.currentGrid != null)
                {
                    dataRow = currentChart.currentGrid.CurrentDataRow;

                    if (dataRow != null)
                    {
                        text = "";

                        if (currentColumnIndex != unfoundColumnIndex)
                        {
                            if (currentColumnIndex < dataRow.Table.Columns.Count)
                            {
                                if (!dataRow.Table.Columns[currentColumnIndex].ReadOnly)
                                {
                                    // A cell left open is ended in its own row first: ended later, it would write its old text back over
                                    // the replacement.
                                    currentChart.currentGrid.EndEdit(currentChart.currentGrid.TableStyles[0].GridColumnStyles[currentChart.currentGrid.CurrentCell.ColumnNumber], currentChart.currentGrid.CurrentRowIndex, false);
                                    text = dataRow[currentColumnIndex].ToString();

                                    // Every occurrence in the cell is replaced, comparing with or
                                    // without case as in the last find.
                                    if (lastMatchCase)
                                    {
                                        dataRow[currentColumnIndex] = text.Replace(currentSearchText, currentReplaceText);
                                    }
                                    else
                                    {
                                        dataRow[currentColumnIndex] = System.Text.RegularExpressions.Regex.Replace(text, System.Text.RegularExpressions.Regex.Escape(currentSearchText), currentReplaceText.Replace("$", "$$"), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                    }
                                    // The table is marked changed, so its Close offers to store the replacement.
                                    currentChart.currentGrid.IsDirty = true;
                                }
                            }
                        }
                    }
                }
            }

            // Runs even when nothing was replaced, so the found row stays highlighted.
            HighlightFoundText();
        }
        #endregion

    }
}
