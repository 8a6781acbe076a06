/*
 * Converts the thread rows of a grid view into matched threads of another brand, and provides
 * lookups that return the threads matching a swatch or thread ID. Convert walks the grid's rows,
 * either the selected ones or all of them depending on the "SELECT" option. For each row it finds
 * one match through the FindMatchingThreads overloads, writes it with AddMatch, and records a
 * before/after snapshot as one undo step, while a progress form on the grid can cancel the
 * remaining lookups. Every lookup reads its settings from a convert-options table that is loaded
 * once and cached, and the matching-thread lookups share currentMatchingDataTable, adopting the
 * first table the data layer hands back. During one conversion, source/match pairs are kept in
 * currentMatchingPairs so that a thread appearing twice reuses its first match. The progress,
 * cursor and refresh helpers act through the current grid and its MDI parent, and do nothing when
 * either is null.
 */
using System;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MatchController
{
    /// <summary>
    /// One instance carries state between calls: the cached options table, the shared matching
    /// table, the pair list of the last conversion and the no-match flag. Reusing an instance keeps
    /// both cached tables, while each Convert call resets the pair list and the flag.
    /// </summary>
    public class MatchManager
    {

        private const string MODULENAME = "MatchManager.cs";


        //this is the data used to match thread, to be more spesific, the datatable that store the matched thread between 1 thread and other thread brand
        public DataTable currentMatchingDataTable = null;

        #region properties

        private ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// setFilterManager replaces this with a new FilterManager on every call of the
        /// five-argument FindMatches, and the new one is then handed to the MatchFinder. Callers
        /// can read the filter that was used last.
        /// </summary>
        public FilterManager filterManager = null;
        /// <summary>
        /// The target of every grid operation. Convert(IDatagridView) overwrites it, and the
        /// progress, cursor and refresh helpers do nothing while it is null.
        /// </summary>
        public IDatagridView currentDatagridView = null;

        /// <summary>
        /// Loaded by GetConvertOptionSelectionsValue(string) on first use and reused afterwards.
        /// Set it to null to force a reload of changed options.
        /// </summary>
        public DataTable convertOptionSelectionsDataTable = null;

        /// <summary>
        /// Each row holds one converted thread as source brand, source thread, matched brand,
        /// matched thread. Convert allocates one more row than the grid has rows, and each grid row
        /// is processed at most once per run, so the writes stay inside it.
        /// </summary>
        public int[,] currentMatchingPairs = null;
        /// <summary>
        /// The number of filled rows in currentMatchingPairs, which is also the row addMatchToRow
        /// writes next. It is reset to 0 at the start of every conversion.
        /// </summary>
        public int currentMatchingPairsCount = 0;


        /// <summary>
        /// Cleared by Convert, set by addMatchToRow when a lookup returns an empty array, and read
        /// once after the loop by displayNoMatchFound. One message therefore covers every unmatched
        /// row.
        /// </summary>
        public bool noMatchFound = false;
        /// <summary>
        /// displayNoMatchFound shows this as-is, and the embedded \n sequences set where the
        /// message box breaks its lines.
        /// </summary>
        public string noMatchFoundMessageText = "There were some thread(s) that a match in this thread \nbrand could not be found.  To remedy this, simply right \nclick on the thread row and select 'Show Matches...', \nthen select a match from those presented.  You may also \nchange your Matching Preferences by selecting Preferences \nfrom the File menu.";

        #region threaded progress

        /// <summary>
        /// setFilterManager copies this into FilterManager.BrandID, so that filter's brand comes
        /// from this field rather than from the convert options.
        /// </summary>
        public int brandID = 0;
        public QuanoLix.easySuite.Views.ThreadedProgressView.ThreadedProgressViewForm threadedProgressView = new QuanoLix.easySuite.Views.ThreadedProgressView.ThreadedProgressViewForm();

        public bool isCancellingProgress = false;

        #endregion

        /// <summary>
        /// Only the three-argument FindMatchingThreads passes this to its data-access object.
        /// </summary>
        public String includedBrandIDsList = "";

        #endregion


        #region Constructor and Destructor Section
        /* ****************************************************************************
        Constructor:
        **************************************************************************** */
        public MatchManager()
        {
        }//end constructor

        /* ****************************************************************************
        Constructor sets the current datagrid view:
        **************************************************************************** */
        public MatchManager(IDatagridView currentgrid)
        {
            // Only stores the grid, so a later Convert() with no argument works on it.
            currentDatagridView = currentgrid;
        }//end constructor

        #endregion


        #region general convert

        /* *********************************************************************
   * bool function.  Convert
   * 
   * This function converts current selections.
   *
   * RETURNS:               bool: returns True if the function executed successfully, False otherwise
   *
   * *********************************************************************/
        public bool Convert()
        {

            // Delegates with the stored grid, so it returns false and does nothing when no grid
            // has been set.
            bool result = Convert(currentDatagridView);

            return result;
        }//end bool function.  Convert


        /* *********************************************************************
  * bool function.  Convert
  * 
  * This function converts current selections.
  *
  * RETURNS:               bool: returns True if the function executed successfully, False otherwise
  *
  * *********************************************************************/
        public bool Convert(IDatagridView currentdatagridview)
        {
            // Stays false only when the grid or its MDI parent is null. Otherwise it ends as the
            // result of displayNoMatchFound, which always returns true.
            bool result = false;
            int tempRowIndex;

            bool isInRow;

            // Stored before the null checks because every helper called below reads the field
            // rather than the parameter.
            currentDatagridView = currentdatagridview;

            if (currentDatagridView != null)
            {
                // Without an MDI parent the whole conversion is skipped, including the undo record
                // and the progress form.
                if (currentDatagridView.mdiParent != null)
                {
                    //Make the cursor a 'wait' cursor
                    setCursor(Cursors.WaitCursor);
                    // Cleared for each run so that a no-match result from an earlier conversion
                    // does not raise the message again.
                    noMatchFound = false;
                    int[] tempIntArray = null;

                    // The selection is captured before SelectAllRows can change it. This copy is
                    // restored before each row test and again after the loop.
                    currentDatagridView.SetCurrentSelectedRows();
                    tempIntArray = currentDatagridView.currentSelectedRowIndexes;
                    // With SELECT false the whole grid is converted. Selecting every row first
                    // makes the undo snapshot below cover all rows.
                    bool shouldProcessSelected = ConvertStringToBoolean(GetConvertOptionSelectionsValue("SELECT"));

                    if (shouldProcessSelected == false)
                    {
                        currentDatagridView.SelectAllRows();
                    }

                    string oldDataString;
                    // A snapshot of the selected rows taken before any match is written. It is
                    // paired with the snapshot taken after the loop to form one undo step.
                    oldDataString = currentDatagridView.getUndoDataForSelectedRows();

                    if (currentDatagridView.CurrentDataView != null)
                    {
                        string progressMessage;

                        // The bar is sized at four steps per grid row, e.g. 25 rows give a maximum
                        // of 100.
                        int maximum = currentDatagridView.CurrentDataView.Count * 4;
                        progressMessage = "Converting ... ";

                        // openProgress creates the form on the grid when none exists, and
                        // initializeProgress only acts on an existing form, so this order is
                        // needed.
                        openProgress(0, 1, maximum, progressMessage);
                        initializeProgress(0, 1, maximum, progressMessage);
                        refresh();

                        // Rebuilt for each conversion, so matches are reused only between rows of
                        // the same run.
                        currentMatchingPairs = new int[currentDatagridView.CurrentDataView.Count + 1, 4];
                        currentMatchingPairsCount = 0;

                        DataRow tempDataRow;
                        for (int rowCounter = 0; rowCounter < currentDatagridView.CurrentDataView.Count; rowCounter++)
                        {
                            // Restored on every pass so that shouldProcessRow tests against the
                            // selection captured before the loop, whatever state the previous
                            // pass's UnselectAllRows and SetCurrentRow left in the grid.
                            currentDatagridView.currentSelectedRowIndexes = tempIntArray;
                            isInRow = shouldProcessRow(rowCounter);

                            if (isInRow)
                            {
                                tempDataRow = currentDatagridView.CurrentDataView[rowCounter].Row;
                                // The grid is left with only this row set as current while its
                                // match is added.
                                currentDatagridView.UnselectAllRows();
                                tempRowIndex = rowCounter;
                                currentDatagridView.SetCurrentRow(tempRowIndex);

                                // rowCounter is zero-based, so the third of 40 rows gives a
                                // message ending in "Row 3 of 40".
                                progressMessage = "Converting " + getThreadProgressMessage(tempDataRow) + "\nRow " + (rowCounter + 1) + " of " + currentDatagridView.CurrentDataView.Count;

                                // A cancel does not end the loop. Each later processed row asks
                                // the form again and is skipped while it reports cancelling, and
                                // the undo record and selection restore below still run.
                                bool isCanceling = updateProgress(progressMessage);
                                if (!isCanceling)
                                {
                                    // The value returned here is overwritten after the loop, so it
                                    // does not reach the caller.
                                    result = addMatchToRow(tempDataRow, rowCounter);
                                }

                            }

                        }


                    }

                    // The grid is marked dirty even when no row was processed or every lookup was
                    // cancelled.
                    currentDatagridView.IsDirty = true;
                    ((Control)currentDatagridView).Refresh();

                    refresh();

                    // Restores the captured indexes. In the whole-grid case it then selects all
                    // rows again and restores the captured indexes once more after SelectAllRows.
                    currentDatagridView.currentSelectedRowIndexes = tempIntArray;
                    if (shouldProcessSelected == false)
                    {
                        currentDatagridView.SelectAllRows();
                        currentDatagridView.currentSelectedRowIndexes = tempIntArray;
                    }
                    else
                    {
                        // Each pass of the loop unselected all rows and set only its own row, so
                        // each captured row is set again here.
                        setSelectedRows();
                    }

                    // Metadata is prefixed to both snapshots. The new snapshot is taken after the
                    // selection is restored, so it covers the same rows as the old one.
                    oldDataString = currentDatagridView.getUndoMetaData() + oldDataString;
                    string newDataString;
                    newDataString = currentDatagridView.getUndoMetaData() + currentDatagridView.getUndoDataForSelectedRows();
                    currentDatagridView.AddToUndoRedoList(currentDatagridView.undoRedo_ActionIndex_AddMatch, oldDataString, newDataString);

                    result = setSelectedRows();

                    // Closing the form also clears the grid's reference to it, so the next
                    // conversion opens a fresh form.
                    closeProgress();
                    result = displayNoMatchFound();
                    setCursor(Cursors.Default);
                    refresh();

                }//end if currentDatagridView.mdiParent not null
            }//end if currentDatagridView not null

            return result;

        }//end bool function.  Convert


        /* *********************************************************************
   * bool function.  addMatchToRow
   * 
   * This function ads matches to a row.
   *
   * RETURNS:               bool: returns True if the function executed successfully, False otherwise
   *
   * *********************************************************************/
        private bool addMatchToRow(DataRow dataRow, int rowCount)
        {
            // Always returns true. A row without a match still gets an AddMatch call, with both
            // IDs left at 0.
            bool result = false;
            int matchedThreadID = 0;
            int matchedBrandID = 0;

            int currentThreadID = ConvertStringToInt(dataRow[currentDatagridView.COLUMNNAME_THREADID].ToString());
            int currentBrandID = ConvertStringToInt(dataRow[currentDatagridView.COLUMNNAME_BRANDID].ToString());
            // A thread already seen in this run, identified by brand and thread ID, reuses the
            // stored match without another lookup. For example, two rows holding brand 3, thread
            // 120 cause only one lookup.
            bool alreadyMatched = isAlreadyMatched(currentBrandID, currentThreadID);
            if (alreadyMatched)
            {
                int[,] alreadyMatchedPair;

                alreadyMatchedPair = getAlreadyMatched(currentBrandID, currentThreadID);
                matchedBrandID = alreadyMatchedPair[0, 0];
                matchedThreadID = alreadyMatchedPair[0, 1];
            }
            else
            {
                Threads threadDAO = new Threads();

                int colorFID;
                colorFID = 0;

                // A missing or non-numeric color family leaves colorFID at 0.
                if (isNumber(dataRow[currentDatagridView.COLUMNNAME_THREADCOLORFAMILYID].ToString()))
                {
                    colorFID = ConvertStringToInt(dataRow[currentDatagridView.COLUMNNAME_THREADCOLORFAMILYID].ToString());
                }

                // Asks for a single row. With four arguments this resolves to the overload that
                // passes brand 0, so the target brand comes from the convert options.
                DataRow[] threadDataRows = FindMatchingThreads(dataRow[currentDatagridView.COLUMNNAME_THREADSWATCH].ToString(),
                                                                ConvertStringToInt(dataRow[currentDatagridView.COLUMNNAME_THREADID].ToString()),
                                                                colorFID,
                                                                1);

                // A null result, which the five-argument lookup returns after a cancel, leaves
                // both IDs at 0 without setting noMatchFound. Only an empty array counts as no
                // match.
                if (threadDataRows != null)
                {
                    if (threadDataRows.Length > 0)
                    {
                        matchedThreadID = ConvertStringToInt(threadDataRows[0][threadDAO.FIELD_THREADID].ToString());
                        matchedBrandID = ConvertStringToInt(threadDataRows[0][threadDAO.FIELD_THREADBRANDID].ToString());
                    }
                    else
                    {
                        noMatchFound = true;
                    }
                }

            }

            // Called for every processed row, whether the match was found, reused or not found.
            currentDatagridView.AddMatch(rowCount, matchedThreadID, matchedBrandID);

            // A repeated thread is recorded again as a new row, so the pair table grows by exactly
            // one row per processed grid row.
            currentMatchingPairs[currentMatchingPairsCount, 0] = currentBrandID;
            currentMatchingPairs[currentMatchingPairsCount, 1] = currentThreadID;
            currentMatchingPairs[currentMatchingPairsCount, 2] = matchedBrandID;
            currentMatchingPairs[currentMatchingPairsCount, 3] = matchedThreadID;
            currentMatchingPairsCount++;

            result = true;
            return result;
        }//end bool function.  addMatchToRow

        //is already matched
        private bool isAlreadyMatched(int brandID, int threadID)
        {
            // Scans the pair table for a row with the same source brand and thread. It returns
            // false when no conversion has allocated the table yet.
            bool result = false;
            int counter;

            if (currentMatchingPairs != null)
            {
                for (counter = 0; counter < currentMatchingPairs.GetLength(0); counter++)
                {
                    if (currentMatchingPairs[counter, 0] == brandID && currentMatchingPairs[counter, 1] == threadID)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }//end is already matched


        //get already matched
        private int[,] getAlreadyMatched(int brandID, int threadID)
        {
            // Returns [matched brand, matched thread] from the first row with that source. If no
            // row matches it stays [0, 0], so addMatchToRow calls this only after isAlreadyMatched
            // returns true.
            int[,] result = new int[1, 2];
            int counter;

            if (currentMatchingPairs != null)
            {
                for (counter = 0; counter < currentMatchingPairs.GetLength(0); counter++)
                {
                    if (currentMatchingPairs[counter, 0] == brandID && currentMatchingPairs[counter, 1] == threadID)
                    {
                        result[0, 0] = currentMatchingPairs[counter, 2];
                        result[0, 1] = currentMatchingPairs[counter, 3];

                        break;
                    }
                }
            }

            return result;
        }//end get already matched

        #endregion


        #region selection

        /* *********************************************************************
   * bool function.  setSelectedRows
   * 
   * This function sets selected rows.
   *
   * RETURNS:               bool: returns True if the function executed successfully, False otherwise
   *
   * *********************************************************************/
        private bool setSelectedRows()
        {
            bool result = false;

            // Clears the grid and then sets each stored index as the current row.
            // currentSelectedRowIndexes must not be null, because foreach over null throws.
            currentDatagridView.UnselectAllRows();
            foreach (int rowCounter in currentDatagridView.currentSelectedRowIndexes)
            {
                currentDatagridView.SetCurrentRow(rowCounter);
            }

            result = true;
            return result;
        }//end bool function.  setSelectedRows


        #endregion


        #region helper

        /* *********************************************************************
   * bool function.  updateColumn
   * 
   * This function updates column for the given data row.
   *
   * RETURNS:               bool: returns True if the function executed successfully, False otherwise
   *
   * *********************************************************************/
        private bool updateColumn(DataRow dataRow, string columnName, string columnValue)
        {
            bool result = false;
            bool isReadOnly;

            if (dataRow != null)
            {

                // A read-only column is opened just for this write and closed again afterwards.
                // columnName must exist in the table, because Columns[name] gives null for an
                // unknown name and the ReadOnly access would then throw.
                isReadOnly = dataRow.Table.Columns[columnName].ReadOnly;
                if (isReadOnly)
                {
                    dataRow.Table.Columns[columnName].ReadOnly = false;
                }

                dataRow[columnName] = columnValue;

                if (isReadOnly)
                {
                    dataRow.Table.Columns[columnName].ReadOnly = true;
                }

                result = true;

            }

            // False only when the row is null.
            return result;
        }//end bool function.  updateColumn


        /* *********************************************************************
   * bool function.  shouldProcessRow
   * 
   * This function checks to see if a certain row should be processed.
   *
   * RETURNS:               bool: returns True if the row should be processed, False otherwise
   *
   * *********************************************************************/
        private bool shouldProcessRow(int rowIndex)
        {
            bool result = false;

            // Re-read for every row, which is cheap because the options table is cached after the
            // first call.
            bool shouldProcessSelected = ConvertStringToBoolean(GetConvertOptionSelectionsValue("SELECT"));

            // With SELECT true and a selection of {2, 5}, row 5 is processed and row 3 is not, and
            // a null selection processes nothing. With SELECT false every row is processed.
            if (shouldProcessSelected)
            {
                if (currentDatagridView != null)
                {
                    if (currentDatagridView.currentSelectedRowIndexes != null)
                    {
                        int tempInt;
                        foreach (int rowCounter in currentDatagridView.currentSelectedRowIndexes)
                        {
                            tempInt = rowCounter;
                            if (tempInt == rowIndex)
                            {
                                result = true;
                                break;
                            }
                        }

                    }
                }

            }
            else
            {
                result = true;
            }
            return result;
        }//end bool function.  shouldProcessRow



        /* *********************************************************************
   * bool function.  displayNoMatchFound
   * 
   * This function displays a message for thread (s) that no match is found.
   *
   * RETURNS:               bool: returns True if the function executed successfully, False otherwise
   *
   * *********************************************************************/
        private bool displayNoMatchFound()
        {
            bool result = false;

            // Shown at most once per conversion, however many rows lacked a match. The method
            // returns true either way.
            if (noMatchFound)
            {
                CommonFormFunctions messageBox = new CommonFormFunctions();
                messageBox.MsgBox(null, noMatchFoundMessageText, "", MessageBoxButtons.OK);
                messageBox = null;
            }
            result = true;
            return result;
        }//end bool function.  displayNoMatchFound


        /* *********************************************************************
   *  Datatable function.  FindMatches
   * 
   * This function finds matching threads given swatch and brandid parameters.
   *
   * RETURNS:               Datatable: 
   *
   * *********************************************************************/
        public DataTable FindMatches(string swatch, int brandid, int numberOfRows)
        {
            DataTable result = null;
            // Here the matching percentage is read as an int from the MATCHINGPERCENTAGE key,
            // while the four- and five-argument lookups read it as a decimal.
            SystemUserDAO.MatchingThreads matchingThreads = new MatchingThreads();

            // new attrib
            matchingThreads.LimitMatches = true;
            matchingThreads.MaxMatches = numberOfRows;

            // old attrib
            matchingThreads.BrandID = brandid;
            matchingThreads.Swatch = swatch;
            matchingThreads.MatchingPercentage = ConvertStringToInt(GetConvertOptionSelectionsValue("MATCHINGPERCENTAGE"));
            // Unlike the FindMatchingThreads overloads, this neither uses nor fills
            // currentMatchingDataTable, and it shows no progress.
            result = matchingThreads.Load();

            return result;
        }//end Datatable function.  FindMatches

        /* *********************************************************************
   *  DataRow[] function.  FindMatchingThreads
   * 
   * This function finds matching threads given swatch and brandid parameters.
   *
   * RETURNS:               DataRow[]: 
   *
   * *********************************************************************/
        public DataRow[] FindMatchingThreads(string swatch, int brandid, int numberOfRows)
        {
            DataRow[] result = null;
            SystemUserDAO.MatchingThreads matchingThreads = new MatchingThreads();

            //pass in included brand for color palette

            matchingThreads.includedBrandIDsList = includedBrandIDsList;


            // new attrib
            matchingThreads.LimitMatches = true;
            matchingThreads.MaxMatches = numberOfRows;

            // old attrib
            matchingThreads.BrandID = brandid;
            matchingThreads.Swatch = swatch;
            matchingThreads.MatchingPercentage = ConvertStringToInt(GetConvertOptionSelectionsValue("MATCHINGPERCENTAGE"));
            // Hands the shared table to the data-access object when one exists. After loading, a
            // still-null field takes that object's table, so the first lookup seeds the table
            // later lookups reuse.
            if (currentMatchingDataTable != null)
            {
                matchingThreads.currentMatchingDataTable = currentMatchingDataTable;
            }
            result = matchingThreads.LoadMatchingThreads();
            if (currentMatchingDataTable == null)
            {
                currentMatchingDataTable = matchingThreads.currentMatchingDataTable;
            }


            return result;

        }//end DataRow[] function.  FindMatchingThreads


        /* *********************************************************************
  * Datatable function.  FindMatches
  * 
  * This function finds matching threads given swatch and brandid parameters.
  *
  * RETURNS:               DataTable: 
  *
  * *********************************************************************/
        public DataTable FindMatches(string swatch, int threadid, int colorfamilyid, int numberOfRows)
        {
            DataTable result = null;

            // Builds the query from the thread ID and the convert options, reading each option
            // through the cached table.
            SystemUserDAO.Threads currentThreadDAO = new Threads();
            SystemUserDAO.MatchingThreads matchDAO = new MatchingThreads(threadid);
            ConfigDAO.ConvertOptionSelection convertOptionSelection = new ConfigDAO.ConvertOptionSelection();

            matchDAO.MatchingPercentage = ConvertStringToDecimal(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_MATCHINGPERCENTAGE));
            matchDAO.LimitMatches = true;
            matchDAO.MaxMatches = numberOfRows;

            matchDAO.ShowOnlyInventory = ConvertStringToBoolean(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_SHOWONLYINVENTORY));
            matchDAO.InventoryListIDs = GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_INVENTORYCHARTIDS);

            matchDAO.UseMyFavoritesFirst = ConvertStringToBoolean(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_USEMYFAVORITESFIRST));
            matchDAO.FavoritesListIDs = GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_FAVORITECHARTIDS);

            matchDAO.SourceForMatch = ConvertStringToBoolean(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_SOURCEFORMATCH));

            matchDAO.ThreadID = threadid;
            // The target brand always comes from the options here. The five-argument
            // FindMatchingThreads lets a caller override it.
            matchDAO.BrandID = ConvertStringToInt(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADBRANDID));

            matchDAO.BrandTypeID = ConvertStringToInt(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADBRANDTYPEID));
            matchDAO.BrandWeightID = ConvertStringToInt(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADBRANDWEIGHTID));
            matchDAO.BrandSpoolSizeID = ConvertStringToInt(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADBRANDSPOOLID));

            matchDAO.ColorFamilyID = ConvertStringToInt(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADCOLORFAMILYID));

            matchDAO.IncludeVariegatedThreads = ConvertStringToBoolean(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_INCLUDEVARIEGATEDTHREAD));

            // Looked up only to build the progress text. A null row gives the generic message.
            DataRow tempRow = currentThreadDAO.Find(threadid, false);

            string progressMessage;
            progressMessage = getThreadProgressMessage(tempRow);
            bool isCanceling = updateProgress(progressMessage);

            // When the form reports cancelling, Load is skipped and null is returned.
            if (!isCanceling)
            {
                result = matchDAO.Load();
            }

            if (result != null)
            {
                // Named after the data-access object's table, so callers can address the result by
                // that name.
                result.TableName = matchDAO.TABLE_NAME;
            }

            currentThreadDAO = null;
            tempRow = null;
            convertOptionSelection = null;
            return result;
        }//end DataTable function.  FindMatches


        /* *********************************************************************
   *  DataRow[] function.  FindMatchingThreads
   * 
   * This function finds matching threads given swatch and brandid parameters.
   *
   * RETURNS:               DataRow[]: 
   *
   * *********************************************************************/
        public DataRow[] FindMatchingThreads(string swatch, int threadid, int colorfamilyid, int numberOfRows)
        {

            // Brand 0 tells the five-argument overload to take the brand from the THREADBRANDID
            // option.
            int brandID = 0;

            DataRow[] result = FindMatchingThreads(swatch, brandID, threadid, colorfamilyid, numberOfRows);

            return result;

        }//end DataRow[] function.  FindMatchingThreads

        /* *********************************************************************
   *  DataRow[] function.  FindMatchingThreads
   * 
   * This function finds matching threads given swatch and brandid parameters.
   *
   * RETURNS:               DataRow[]: 
   *
   * *********************************************************************/
        public DataRow[] FindMatchingThreads(string swatch, int brandID, int threadid, int colorfamilyid, int numberOfRows)
        {


            DataRow[] result = null;

            SystemUserDAO.Threads currentThreadDAO = new Threads();
            SystemUserDAO.MatchingThreads matchDAO = new MatchingThreads(threadid);
            ConfigDAO.ConvertOptionSelection convertOptionSelection = new ConfigDAO.ConvertOptionSelection();

            matchDAO.MatchingPercentage = ConvertStringToDecimal(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_MATCHINGPERCENTAGE));
            matchDAO.LimitMatches = true;
            matchDAO.MaxMatches = numberOfRows;

            matchDAO.ShowOnlyInventory = ConvertStringToBoolean(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_SHOWONLYINVENTORY));
            matchDAO.InventoryListIDs = GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_INVENTORYCHARTIDS);

            matchDAO.UseMyFavoritesFirst = ConvertStringToBoolean(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_USEMYFAVORITESFIRST));
            matchDAO.FavoritesListIDs = GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_FAVORITECHARTIDS);

            matchDAO.SourceForMatch = ConvertStringToBoolean(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_SOURCEFORMATCH));

            matchDAO.ThreadID = threadid;


            // For example, brandID 7 queries brand 7, while 0 falls back to the THREADBRANDID
            // option.
            if (brandID != 0)
            {
                matchDAO.BrandID = brandID;
            }
            else
            {
                matchDAO.BrandID = ConvertStringToInt(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADBRANDID));
            }

            matchDAO.BrandTypeID = ConvertStringToInt(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADBRANDTYPEID));
            matchDAO.BrandWeightID = ConvertStringToInt(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADBRANDWEIGHTID));
            matchDAO.BrandSpoolSizeID = ConvertStringToInt(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADBRANDSPOOLID));

            matchDAO.ColorFamilyID = ConvertStringToInt(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADCOLORFAMILYID));

            matchDAO.IncludeVariegatedThreads = ConvertStringToBoolean(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_INCLUDEVARIEGATEDTHREAD));

            // Looked up only for the progress text shown before the load.
            DataRow tempRow = currentThreadDAO.Find(threadid, false);

            string progressMessage;
            progressMessage = getThreadProgressMessage(tempRow);
            bool isCanceling = updateProgress(progressMessage);

            // A cancel skips the load and leaves the result null, which addMatchToRow treats as no
            // lookup rather than as no match.
            if (!isCanceling)
            {
                if (currentMatchingDataTable != null)
                {
                    matchDAO.currentMatchingDataTable = currentMatchingDataTable;
                }
                result = matchDAO.LoadMatchingThreads();
                if (currentMatchingDataTable == null)
                {
                    currentMatchingDataTable = matchDAO.currentMatchingDataTable;
                }
            }

            currentThreadDAO = null;
            tempRow = null;
            convertOptionSelection = null;
            return result;

        }//end DataRow[] function.  FindMatchingThreads

        /* *********************************************************************
*  DataTable function.  FindMatches
* 
* This function finds matching threads given swatch and brandid parameters.
*
* RETURNS:               DataTable: 
*
* *********************************************************************/
        public DataTable FindMatches(string swatch, int threadid, int colorfamilyid, int numberOfRows, bool limitMatches)
        {
            DataTable result = null;

            MatchFinder matchFinder = new MatchFinder();

            ConvertOptionSelection convertOptionSelection = new ConvertOptionSelection();
            Threads currentThreadDAO = new Threads();
            MatchingThreads matchDAO = new MatchingThreads(threadid);

            bool filterWorked = false;
            // Builds a fresh filterManager for this swatch, thread and color family before it is
            // handed to the MatchFinder. The returned flag is always true.
            filterWorked = setFilterManager(swatch, threadid, colorfamilyid);

            matchFinder.filterManager = filterManager;
            matchFinder.MatchingPercentage = ConvertStringToDecimal(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_MATCHINGPERCENTAGE));
            matchFinder.NumberOfRows = numberOfRows;
            matchFinder.ShowOnlyInventory = ConvertStringToBoolean(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_SHOWONLYINVENTORY));
            matchFinder.InventoryChartIDs = GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_INVENTORYCHARTIDS);

            matchFinder.UseMyFavoritesFirst = ConvertStringToBoolean(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_USEMYFAVORITESFIRST));
            matchFinder.FavoritesChartIDs = GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_FAVORITECHARTIDS);
            // For example, ",3,7," becomes "3,7". The inventory chart IDs are passed on without
            // this trimming.
            matchFinder.FavoritesChartIDs = removeFirstAndLastDelimiters(matchFinder.FavoritesChartIDs, ",");

            matchFinder.SourceForMatch = ConvertStringToBoolean(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_SOURCEFORMATCH));
            matchFinder.ThreadID = threadid;
            matchFinder.BrandID = ConvertStringToInt(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADBRANDID));
            matchFinder.Swatch = swatch;
            matchFinder.ColorFamilyID = ConvertStringToInt(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADCOLORFAMILYID));

            matchFinder.IncludeVariegated = ConvertStringToBoolean(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_INCLUDEVARIEGATEDTHREAD));
            // Whether results are capped comes from the LIMITMATCHES option, and NumberOfRows
            // gives the size of the cap.
            matchFinder.LimitMatches = ConvertStringToBoolean(GetConvertOptionSelectionsValue(convertOptionSelection.FIELD_LIMITMATCHES));

            // Uses the single-argument Find, unlike the other overloads.
            DataRow tempRow = currentThreadDAO.Find(threadid);

            string progressMessage;
            progressMessage = getThreadProgressMessage(tempRow);
            bool isCanceling = updateProgress(progressMessage);

            if (!isCanceling)
            {
                result = matchFinder.FindMatches();
            }

            if (result != null)
            {
                // matchDAO is created only to supply this table name.
                result.TableName = matchDAO.TABLE_NAME;
            }

            currentThreadDAO = null;
            tempRow = null;
            convertOptionSelection = null;
            return result;
        }//end DataTable function.  FindMatches


        /* *********************************************************************
   * string function.  removeFirstAndLastDelimiters
   * 
   * This function removes delimiters from the 
   * beginning and end of a string.  This function 
   * checks to see if a string starts with 
   * or ends with a delimiter.  If so, it removes.
   *
   * RETURNS:               string: 
   *
   * *********************************************************************/
        private string removeFirstAndLastDelimiters(string idList, string delimiter)
        {
            // Strips at most one delimiter from each end: ",,3," gives ",3" and "," gives "". An
            // empty string is returned unchanged, and idList must not be null.
            string result = idList;

            if (result.StartsWith(delimiter))
            {
                result = result.Substring(delimiter.Length);
            }

            if (result.EndsWith(delimiter))
            {
                result = result.Substring(0, result.Length - delimiter.Length);
            }

            return result;
        }//end string function.  removeFirstAndLastDelimiters


        /* *********************************************************************
   * bool function.  setFilterManager
   * 
   * This function set filter manager parameters.
   *
   * RETURNS:               bool: returns True if the function executed successfully, False otherwise
   *
   * *********************************************************************/
        private bool setFilterManager(string swatch, int threadid, int colorfamilyid)
        {
            bool result = false;

            // A new manager replaces any previous one, so filters from an earlier lookup do not
            // carry over.
            filterManager = new FilterManager(swatch);
            filterManager.Swatch = swatch;
            // The brand comes from the public brandID field, which is 0 unless a caller sets it.
            filterManager.BrandID = brandID;
            filterManager.ColorFamilyID = colorfamilyid;
            filterManager.ThreadID = threadid;
            // The same thread ID also serves as the inventory and favorite thread IDs.
            filterManager.InventoryThreadID = threadid;
            filterManager.FavoriteThreadID = threadid;
            // Module ID and mode are copied only when the grid and its module exist. Otherwise
            // they keep FilterManager's own values.
            if (currentDatagridView != null)
            {
                if (currentDatagridView.currentModule != null)
                {
                    filterManager.currentModuleID = currentDatagridView.currentModule.currentModuleID;
                    filterManager.currentModeNumber = currentDatagridView.currentModule.currentModeNumber;
                }
            }

            result = true;

            return result;
        }//end bool function.  setFilterManager

        #endregion


        #region methods

        /* *********************************************************************
         * string function.  GetConvertOptionSelectionsValue
         * 
         * This function gets convert option selections value.
         *
         * RETURNS:               string: 
         *
         * *********************************************************************/
        public string GetConvertOptionSelectionsValue(string keyName)
        {
            string result = "";

            // Loaded once per instance. Later calls reuse the table even if the stored options
            // change.
            if (convertOptionSelectionsDataTable == null)
            {
                ConvertOptionSelections convertOptionSelections = new ConvertOptionSelections();
                convertOptionSelectionsDataTable = convertOptionSelections.Load();
                convertOptionSelections = null;
            }

            result = GetConvertOptionSelectionsValue(convertOptionSelectionsDataTable, keyName);

            return result;
        }//end string function.  GetConvertOptionSelectionsValue

        /* *********************************************************************
         * string function.  GetConvertOptionSelectionsValue
         * 
         * This function gets convert option selections value.
         *
         * RETURNS:               string: 
         *
         * *********************************************************************/
        public string GetConvertOptionSelectionsValue(DataTable convertOptionsTable, string keyName)
        {
            // Returns an empty string when the key is absent, which ConvertStringToInt and
            // ConvertStringToDecimal turn into 0.
            string result = "";

            ConvertOptionSelections convertOptionSelections = new ConvertOptionSelections();

            // Keys are upper-cased, so "select" and "SELECT" find the same row. A null key throws
            // here.
            keyName = keyName.ToUpper();

            DataRow convertOptionSelectionRow = convertOptionSelections.Find(convertOptionsTable, keyName);

            if (convertOptionSelectionRow != null)
            {
                result = convertOptionSelectionRow[convertOptionSelections.FIELD_KEYVALUE].ToString();
            }

            convertOptionSelections = null;


            return result;
        }//end string function.  GetConvertOptionSelectionsValue



        /* *********************************************************************
   * bool function.  convertStringToBoolean
   * 
   * This function converts strings to boolean.
   *
   * RETURNS:               bool: the converted value
   *
   * *********************************************************************/
        public bool ConvertStringToBoolean(string booleanText)
        {
            easyThreadsSystemUserDAO_Handler systemUserDAO = new easyThreadsSystemUserDAO_Handler();

            // Delegates to the shared handler. This class does not itself decide which text counts
            // as true.
            bool result = systemUserDAO.ConvertStringToBoolean(booleanText);

            systemUserDAO = null;

            return result;
        }//end bool function.  ConvertStringToBoolean



        /* *********************************************************************
   * decimal function.  ConvertStringToDecimal
   * 
   * This function converts a string to decimal.
   *
   * RETURNS:               decimal: 
   *
   * *********************************************************************/
        public decimal ConvertStringToDecimal(string decimalText)
        {
            decimal result = 0;

            easyThreadsSystemUserDAO_Handler systemUserDAO = new easyThreadsSystemUserDAO_Handler();

            // Non-numeric text gives 0: "abc" gives 0 and "2.5" gives 2.5. Both the test and the
            // conversion use the current culture's number format.
            if (isNumber(decimalText))
            {
                result = System.Convert.ToDecimal(decimalText);
            }

            systemUserDAO = null;

            return result;
        }//end decimal function.  ConvertStringToDecimal


        /* *********************************************************************
   * int function.  ConvertStringToInt
   * 
   * This function converts a string to int.
   *
   * RETURNS:               int: 
   *
   * *********************************************************************/
        public int ConvertStringToInt(string intText)
        {
            int result = 0;

            easyThreadsSystemUserDAO_Handler systemUserDAO = new easyThreadsSystemUserDAO_Handler();
            // Text that only passes the decimal test, such as "2.5", gives 0 here.
            if (isNumber(intText))
            {
                int.TryParse(intText, out result);
            }
            systemUserDAO = null;

            return result;
        }//end int function.  ConvertStringToInt


        /* *********************************************************************
   * bool function.  isNumber
   * 
   * This function checks to see whether a string is int or decimal.
   *
   * RETURNS:               bool: returns True if the string is a number, False otherwise
   *
   * *********************************************************************/
        private bool isNumber(string strNumber)
        {

            // Tries int first, then decimal, using exceptions as the test. "42" passes the first,
            // "2.5" and "3000000000" pass the second, and "" and "abc" pass neither. A null string
            // counts as a number, because Convert returns 0 for null.
            try
            {
                int tempInt = System.Convert.ToInt32(strNumber);
                return (true);
            }
            catch
            {
                try
                {
                    decimal tempDecimal = System.Convert.ToDecimal(strNumber);
                    return (true);
                }
                catch
                {
                    return (false);
                }

            }
        }//end bool function.  isNumber



        #endregion



        #region threaded progress


        /* *********************************************************************
   * bool function.  openProgress
   * 
   * This function opens the thread progress view.
   *
   * RETURNS:               bool: returns True if the function executed successfully, False otherwise
   *
   * *********************************************************************/
        private bool openProgress(int minimum, int step, int maximum, string progressMessage)
        {
            // Creates the progress form on the grid only when it has none, then opens it. It
            // returns true even when there is no grid.
            bool result = false;

            if (currentDatagridView != null)
            {
                if (currentDatagridView.threadedProgressView == null)
                {
                    currentDatagridView.threadedProgressView = new QuanoLix.easySuite.Views.ThreadedProgressView.ThreadedProgressViewForm();
                }

                currentDatagridView.threadedProgressView.OpenProgress(minimum, step, maximum, progressMessage);
            }

            result = true;
            return result;
        }//end bool function.  openProgress

        /* *********************************************************************
   * bool function.  initializeProgress
   * 
   * This function intializes the progress.
   *
   * RETURNS:               bool: returns True if the function executed successfully, False otherwise
   *
   * *********************************************************************/
        private bool initializeProgress(int minimum, int step, int maximum, string progressMessage)
        {
            bool result = false;

            if (currentDatagridView != null)
            {
                // Does nothing unless openProgress has already created the form.
                if (currentDatagridView.threadedProgressView != null)
                {
                    currentDatagridView.threadedProgressView.InitializeProgress(minimum, step, maximum, progressMessage);
                }
            }

            result = true;
            return result;
        }//end bool function.  initializeProgress


        /* *********************************************************************
   * bool function.  updateProgress
   * 
   * This function updates progress.
   *
   * RETURNS:               bool: returns True if the progress is being cancelled, False otherwise
   *
   * *********************************************************************/
        private bool updateProgress(string progressMessage)
        {
            bool result = false;

            if (currentDatagridView != null)
            {
                if (currentDatagridView.threadedProgressView != null)
                {
                    // The form's cancel answer is stored on the grid, so it persists after this
                    // call. The appended \n adds a line break after the message.
                    currentDatagridView.isCancellingProgress = currentDatagridView.threadedProgressView.UpdateProgress(progressMessage + "\n");
                }
            }
            // Without a form, the grid's stored flag is returned unchanged, so an earlier cancel
            // still reads as cancelling. Without a grid, the result is false.
            if (currentDatagridView != null)
            {
                result = currentDatagridView.isCancellingProgress;
            }

            return result;
        }//end bool function.  updateProgress

        /* *********************************************************************
 * function.  closeProgress
 * 
 * This function closes the progress.
 *
 * *********************************************************************/
        private void closeProgress()
        {
            if (currentDatagridView != null)
            {
                if (currentDatagridView.threadedProgressView != null)
                {
                    currentDatagridView.threadedProgressView.CloseProgress();
                    // Dropping the reference makes the next openProgress build a new form.
                    currentDatagridView.threadedProgressView = null;
                }

            }

        }//end function.  closeProgress


        /* *********************************************************************
   *  string function.  getThreadProgressMessage
   * 
   * This function gets a thread progress message for the given datarow.
   *
   * RETURNS:               string: 
   *
   * *********************************************************************/
        private string getThreadProgressMessage(DataRow dataRow)
        {
            // Used when the row is null or lacks any of the brand name, color and thread name
            // columns.
            string result = "Finding matches for thread ... ";

            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Threads threadDAO = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Threads();
            if (dataRow != null)
            {
                if (dataRow.Table.Columns.Contains(threadDAO.FIELD_BRANDNAME) && dataRow.Table.Columns.Contains(threadDAO.FIELD_THREADCOLOR) && dataRow.Table.Columns.Contains(threadDAO.FIELD_THREADNAME))
                {
                    // Joins brand name, color and thread name with single spaces, giving "Finding
                    // matches for <brand> <color> <name> ... ".
                    result = "Finding matches for " + dataRow[threadDAO.FIELD_BRANDNAME].ToString() + " " + dataRow[threadDAO.FIELD_THREADCOLOR].ToString() + " " + dataRow[threadDAO.FIELD_THREADNAME].ToString() + " ... ";
                }
            }

            threadDAO = null;
            return result;
        }//end string function.  getThreadProgressMessage


        #endregion


        #region opencvoms

        /// <summary>
        /// Applies the cursor to the MDI parent, and does nothing without a grid or parent.
        /// </summary>
        private void setCursor(Cursor cursor)
        {
            if (currentDatagridView != null)
            {
                if (currentDatagridView.mdiParent != null)
                {
                    currentDatagridView.mdiParent.Cursor = cursor;
                }
            }
        }//end void function.  setCursor

        /// <summary>
        /// Repaints the MDI parent, and does nothing without a grid or parent.
        /// </summary>
        private void refresh()
        {
            if (currentDatagridView != null)
            {
                if (currentDatagridView.mdiParent != null)
                {
                    currentDatagridView.mdiParent.Refresh();
                }
            }
        }

        #endregion

    }//end MatchManager
}//end namespace
