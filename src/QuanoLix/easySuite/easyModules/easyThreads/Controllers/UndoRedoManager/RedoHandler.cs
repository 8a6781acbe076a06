/*
 * Replays undone edits on a chart's data grid from a fixed-size table of action and detail
 * strings. Redo checks the slot just past redoCurrentActionIndex, moves the index onto it, splits
 * its detail with the module's delimiter and passes the fields to one redo_ method chosen by the
 * numeric action ID. Most of those methods first make the entry's chart current through
 * setVariables and OpenChartsManager, then change rows or matches through the grid view, and turn
 * the redo command back on. Views, number parsing, delimiters, messages and the redo command all
 * go through moduleUndoRedoHandler; when it is null, the helpers return null, 0, false, OK or a
 * comma instead.
 */
using System;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;


namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UndoRedoManager
{
    /// <summary>
    /// Holds redo entries in redoArrayList, one row per action: the action ID sits in column
    /// listIndex_Action and the delimited detail in column listIndex_Detail. redoCurrentActionIndex
    /// points at the entry last replayed, and RemoveFromRedoList and ClearRedoList move it back.
    /// </summary>
    public class RedoHandler : easyModules.Controllers.UndoRedoManager.IRedoHandler
    {
        #region Instance Variables
        /// <summary>
        /// Read only by setVariables, to make the chart an entry was recorded in the current chart
        /// before that entry is replayed.
        /// </summary>
        private OpenChartsManager openChartsManager;

        /// <summary>
        /// Supplies the current module, chart view, grid view, number parsing, delimiters, message
        /// box and the redo command switch; each helper below checks it for null and falls back to
        /// a default value.
        /// </summary>
        public UndoRedoHandler moduleUndoRedoHandler;

        /// <summary>
        /// These three fields are filled by setVariables from the first three detail fields: the
        /// row count, the chart type parsed from its enum name, and the chart index.
        /// </summary>
        private int numberOfRows = 0;
        private int chartTypeID = 0;
        private int chartIndex = 0;
        #endregion

        #region Constructor
        public RedoHandler(OpenChartsManager openchartsmanager, UndoRedoHandler moduleundoredohandler) : base()
        {
            // Sized maxActions by 2, so each slot holds an action ID string and its detail string;
            // empty slots stay null, and Redo and ClearRedoList read a null action as the end of
            // the list.
            redoArrayList = new string[maxActions, 2];
            openChartsManager = openchartsmanager;
            moduleUndoRedoHandler = moduleundoredohandler;

        }
        #endregion

        #region Public Methods
        #region Redo
        /// <summary>
        /// Perform the last "undone" command.
        /// </summary>
        /// <param name="sender">The reference to the object that called the Redo() method.</param>
        /// <param name="e">EventArgs parameter info.</param>
        public override void Redo(object sender, EventArgs e)
        {
            // All the work is in performRedoAction, so sender and e are not read.
            performRedoAction();
        }

        /// <summary>
        /// Performs the newest entry of the Redo list that was undone.
        /// </summary>
        private void performRedoAction()
        {
            // isRedoing stays true until whichever branch runs has finished, so code that reads it
            // sees the replay as in progress.
            isRedoing = true;

            // Validate redo: the entry after the newest action done is the newest one undone;
            // with none, nothing is redone.
            if ((redoArrayList[redoCurrentActionIndex + 1, listIndex_Action] == null) || (listIndex_Detail < 0))
            {
                // With nothing to redo, the code only looks up the module's find text box: it
                // takes the index of the control named findTextBox and keeps the control at that
                // index in mdiParent.Controls only if its exact type is TextBox.
                easyModule mod = getCurrentModule();

                int findTextBoxIndex = 0;
                TextBox findTextBox = null;
                if (mod != null)
                {
                    findTextBoxIndex = mod.getControlIndex("findTextBox");
                    if (mod.mdiParent != null)
                    {
                        if (mod.mdiParent.Controls[findTextBoxIndex] != null)
                        {
                            if (mod.mdiParent.Controls[findTextBoxIndex].GetType() == System.Type.GetType("System.Windows.Forms.TextBox"))
                            {
                                findTextBox = (TextBox)mod.mdiParent.Controls[findTextBoxIndex];
                            }
                        }
                    }
                }
                if (findTextBox != null)
                {
                    if (findTextBox.Focused)
                    {
                    }
                }

                isRedoing = false;
            }
            else
            {
                // The action redone is done again.
                IncrementRedoCurrentActionIndex();
                // The index was moved just above, so redoCurrentActionIndex now names the slot the
                // check found filled; the delimiter splits that slot's detail into its fields.
                char[] charDelimiter = getCharDelimiter();

                string[] currentRedoArrayListDetail;
                // A null detail is replaced by splitting an empty string, which gives a single
                // empty field, and each handler that checks field 0 against "" then skips its grid
                // work. A stored detail splits into field 0 for the row count, field 1 for the
                // chart type name, field 2 for the chart index and field 3 onward for one field
                // per row.
                if (redoArrayList[redoCurrentActionIndex, listIndex_Detail] is string == false)
                {
                    string emptyString = "";
                    currentRedoArrayListDetail = emptyString.Split(charDelimiter);
                }
                else
                {
                    currentRedoArrayListDetail = redoArrayList[redoCurrentActionIndex, listIndex_Detail].Split(charDelimiter);
                }
                // getNumber gives 0 when moduleUndoRedoHandler is null, and 0 selects the Text
                // case.
                int actionID = getNumber(redoArrayList[redoCurrentActionIndex, listIndex_Action]);

                bool displayInventoryMessageSetting = false;
                IDatagridView datagridView = getDatagridView();
                if (datagridView != null)
                {
                    // The inventory message flag is saved and switched off while the grid is
                    // changed, then put back after the switch, so the replayed row edits run with
                    // that message off.
                    displayInventoryMessageSetting = datagridView.m_blnDisplayInventoryMessage;

                    datagridView.m_blnDisplayInventoryMessage = false;
                }

                // Cleared before each handler runs; RemoveFromRedoList is called afterwards only
                // if the flag is true at that point.
                performRemoveFromRedoList = false;
                // The numeric IDs are not in order: 3 is DeleteRow and 2 is AddMatch. Any ID with
                // no case, such as 5, shows the "not available" message.
                switch (actionID)
                {
                    case 0: //Text
                        redo_Text(currentRedoArrayListDetail);
                        break;
                    case 1: // AddRow
                        redo_AddRow(currentRedoArrayListDetail);
                        break;
                    case 3: // DeleteRow
                        redo_DeleteRow(currentRedoArrayListDetail);
                        break;
                    case 2: // AddMatch
                        redo_AddMatch(currentRedoArrayListDetail);
                        break;
                    case 4: // RemoveMatch
                        redo_RemoveMatch(currentRedoArrayListDetail);
                        break;
                    case 6: // ClearRows
                        redo_ClearRows(currentRedoArrayListDetail);
                        break;
                    case 7: // Convert()
                        redo_Convert(currentRedoArrayListDetail);
                        break;
                    case 8: // Accept()
                        redo_Accept(currentRedoArrayListDetail);
                        break;
                    case 9: // MoveRow
                        redo_MoveRow(currentRedoArrayListDetail);
                        break;
                    default:
                        string message = "Redo is not available for this action.";
                        string caption = "";
                        // The message goes through moduleUndoRedoHandler, so with no handler
                        // nothing is shown.
                        displayMessage(message, caption, MessageBoxButtons.OK);
                        break;
                }
                if (performRemoveFromRedoList == true)
                {
                    RemoveFromRedoList();
                }

                if (datagridView != null)
                {
                    datagridView.m_blnDisplayInventoryMessage = displayInventoryMessageSetting;
                }

                isRedoing = false;
            }
        }
        #endregion

        #region redo_Text
        /// <summary>
        /// Replays a text edit only by asking moduleUndoRedoHandler to set its current control; the
        /// detail fields are not read.
        /// </summary>
        private void redo_Text(string[] currentRedoArrayListDetail)
        {
            if (moduleUndoRedoHandler != null)
            {
                moduleUndoRedoHandler.SetCurrentControl();
            }
        }
        #endregion

        #region redo_AddRow
        /// <summary>
        /// Adds back each stored row at the index held in the last value of its field, reading the
        /// thread and brand IDs at the positions of the grid's THREADID and BRANDID columns.
        /// </summary>
        private void redo_AddRow(string[] currentRedoArrayListDetail)
        {
            if (currentRedoArrayListDetail[0] != "")
            {
                // Set appropriate variables
                setVariables(currentRedoArrayListDetail);

                int rowIndex = 0;
                int threadID = 0;
                int brandID = 0;
                // Get Current Datagridview
                IDatagridView datagridView = getDatagridView();
                if (datagridView != null)
                {
                    datagridView.UnselectAllRows();

                    // Fields are walked from the last one down to index 3, so the three header
                    // fields are never read as rows. Example: with five fields the loop reads
                    // field 4, then field 3, and stops.
                    for (int rowCount = currentRedoArrayListDetail.Length - 1; rowCount > 2; rowCount--)
                    {
                        if (currentRedoArrayListDetail[rowCount] != "")
                        {
                            char[] charParameterDelimiter = getCharParameterDelimiter();
                            string[] parameters = currentRedoArrayListDetail[rowCount].Split(charParameterDelimiter);

                            int threadIDIndex = datagridView.GetColumnIndexByName(datagridView.COLUMNNAME_THREADID);
                            threadID = getNumber(parameters[threadIDIndex]);
                            brandID = getNumber(parameters[datagridView.GetColumnIndexByName(datagridView.COLUMNNAME_BRANDID)]);

                            // The last value of a row field is its grid row index; a field ending
                            // in 12 puts the row back at index 12.
                            rowIndex = getNumber(parameters[parameters.Length - 1]);

                            IChartView chartView = getChartView();
                            if (chartView != null)
                            {
                                // Every chart type makes the same AddRow call, so only a null
                                // chart view skips the add.
                                switch (chartView.currentChartType)
                                {
                                    case IChartView.ChartTypes.DesignChart:
                                        datagridView.AddRow(rowIndex, brandID, threadID);
                                        break;
                                    case IChartView.ChartTypes.Inventory:
                                        datagridView.AddRow(rowIndex, brandID, threadID);
                                        break;
                                    case IChartView.ChartTypes.Favorites:
                                        datagridView.AddRow(rowIndex, brandID, threadID);
                                        break;
                                    default:
                                        datagridView.AddRow(rowIndex, brandID, threadID);
                                        break;
                                }
                            }
                        }
                        // This runs for every field, empty ones included, so the current row ends
                        // on the last index read, or 0 if no index was read.
                        datagridView.SetCurrentRow(rowIndex);              
                  }
                }
            }
            if (moduleUndoRedoHandler != null)
            {
                // The redo command is switched back on even when the entry had no rows to add.
                moduleUndoRedoHandler.SetRedoEnabled(true);
            }
        }
        #endregion

        #region redo_DeleteRow()
        /// <summary>
        /// Deletes each row the entry names, then moves the current row next to where the last
        /// deletion happened.
        /// </summary>
        private void redo_DeleteRow(string[] currentRedoArrayListDetail)
        {
            if (currentRedoArrayListDetail[0] != "")
            {
                // Set appropriate variables
                setVariables(currentRedoArrayListDetail);

                int rowIndex = 0;
                // Get Current Datagridview
                IDatagridView datagridView = getDatagridView();
                if (datagridView != null)
                {
                    datagridView.UnselectAllRows();

                    // The rows the entry names are deleted, each at the row index that ends its
                    // values. The entry lists them from the highest index down, so the lower
                    // indexes stay valid while rows are removed.
                    for (int rowCount = 3; rowCount < currentRedoArrayListDetail.Length; rowCount++)
                    {
                        if (currentRedoArrayListDetail[rowCount] != "")
                        {
                            string[] parameters = currentRedoArrayListDetail[rowCount].Split(getCharParameterDelimiter());
                            // The row index is the last value in the field, the same position
                            // redo_AddRow reads.
                            rowIndex = getNumber(parameters[parameters.Length - 1]);
                            datagridView.DeleteRow(rowIndex);
                        }
                    }

                    // If no row field was read, rowIndex stays 0 and -1 is passed. Example:
                    // deleting rows 7 and then 4 leaves rowIndex at 4, so GetNextRowIndex is asked
                    // for 3; with no handler the current row becomes 0.
                    int nextRowIndex = 0;
                    if (moduleUndoRedoHandler != null)
                    {
                        // The row before the last one deleted becomes the current row.
                        nextRowIndex = moduleUndoRedoHandler.GetNextRowIndex(rowIndex - 1);
                    }
                    datagridView.SetCurrentRow(nextRowIndex); 
                }
            }
            if (moduleUndoRedoHandler != null)
            {
                moduleUndoRedoHandler.SetRedoEnabled(true);
            }
        }
        #endregion

        #region redo_AddMatch()
        /// <summary>
        /// Restores matches only when the grid's current data view has rows; an empty view leaves
        /// the grid unchanged, but the redo command is still switched on.
        /// </summary>
        private void redo_AddMatch(string[] currentRedoArrayListDetail)
        {
            if (currentRedoArrayListDetail[0] != "")
            {
                // Set appropriate variables
                setVariables(currentRedoArrayListDetail);

                int rowIndex = 0;
                // Get Current Datagridview
                IDatagridView datagridView = getDatagridView();
                if (datagridView != null)
                {
                    datagridView.UnselectAllRows();

                    if (datagridView.CurrentDataView.Count != 0)
                    {
                        // Each stored row gets back its own match, at the row index that ends
                        // its values, as Undo_AddMatch does.
                        for (int rowCount = currentRedoArrayListDetail.Length - 1; rowCount > 2; rowCount--)
                        {
                            if (currentRedoArrayListDetail[rowCount] != "")
                            {
                                char[] charParameterDelimiter = getCharParameterDelimiter();
                                string[] parameters = currentRedoArrayListDetail[rowCount].Split(charParameterDelimiter);

                                int matchIDIndex = datagridView.GetColumnIndexByName(datagridView.COLUMNNAME_MATCHTHREADID);
                                // The match thread ID sits two places after the grid's MATCHTHREADID
                                // column index, as Undo_AddMatch reads it.
                                int matchThreadID = getNumber(parameters[matchIDIndex + 2]);

                                rowIndex = getNumber(parameters[parameters.Length - 1]);

                                // Example: with MATCHTHREADID at column 6, the value at position 8
                                // of the field is parsed as the match thread ID, and the field's
                                // last value as the row.
                                datagridView.AddMatch(rowIndex, matchThreadID);
                            }
                        }
                    }
                }
            }
            if (moduleUndoRedoHandler != null)
            {
                moduleUndoRedoHandler.SetRedoEnabled(true);
            }
        }
        #endregion

        #region redo_RemoveMatch()
        /// <summary>
        /// Works on the grid's current selection rather than on the stored row fields: setVariables
        /// still switches the chart, then SetCurrentSelectedRows fills currentSelectedRowIndexes.
        /// </summary>
        private void redo_RemoveMatch(string[] currentRedoArrayListDetail)
        {
            if (currentRedoArrayListDetail[0] != "")
            {
                // Set appropriate variables
                setVariables(currentRedoArrayListDetail);

                int rowIndex = 0;
                // Get Current Datagridview
                IDatagridView datagridView = getDatagridView();
                if (datagridView != null)
                {
                    if (datagridView.CurrentDataView.Count != 0)
                    {
                        datagridView.SetCurrentSelectedRows();
                        int[] selectedIndexes = datagridView.currentSelectedRowIndexes;
                        // Selected indexes are handled from the last entry to the first, so
                        // rowIndex ends on the first entry, which becomes the current row once the
                        // selection is cleared; with no selection it stays 0.
                        for (int rowCount = selectedIndexes.Length - 1; rowCount >= 0; rowCount--)
                        {
                            rowIndex = selectedIndexes[rowCount];

                            datagridView.RemoveMatch(rowIndex);
                        }
                        datagridView.UnselectAllRows();
                        datagridView.SetCurrentRow(rowIndex); 
                    }
                }
            }
            if (moduleUndoRedoHandler != null)
            {
                moduleUndoRedoHandler.SetRedoEnabled(true);
            }
        }
        #endregion

        #region redo_ClearRows()
        /// <summary>
        /// Field 0 is not checked here; when it is empty, setVariables leaves the chart as it is
        /// and the grid that is current gets cleared.
        /// </summary>
        private void redo_ClearRows(string[] currentRedoArrayListDetail)
        {
            // The rows are cleared in the chart the Clear was made in, as Undo_ClearRows brings them back there.
            setVariables(currentRedoArrayListDetail);
            // Get Current Datagridview
            IDatagridView datagridView = getDatagridView();
            if (datagridView != null)
            {
                datagridView.ClearRows();
            }
            if (moduleUndoRedoHandler != null)
            {
                moduleUndoRedoHandler.SetRedoEnabled(true);
            }
        }
        #endregion

        #region redo_Convert()
        /// <summary>
        /// Reads the converted row from field 2 and the selected row from field 4 into one-element
        /// arrays, so the detail needs at least five fields, and Convert.ToInt32 throws
        /// FormatException for text that is not a number.
        /// </summary>
        private void redo_Convert(string[] currentRedoArrayListDetail)
        {
            int[] convertedRowIndexes = new int[1];
            int[] currentSelectedRowIndexes = new int[1];

            convertedRowIndexes[0] = Convert.ToInt32(currentRedoArrayListDetail[2]);
            currentSelectedRowIndexes[0] = Convert.ToInt32(currentRedoArrayListDetail[4]);

            // The flag stays false, so this entry is not taken out of the redo list after this
            // case.
            performRemoveFromRedoList = false;
        }
        #endregion

        #region redo_Accept()
        /// <summary>
        /// Re-adds matches from each row field, reading the match thread ID at the grid's
        /// MATCHTHREADID column position, where redo_AddMatch reads two places further on.
        /// </summary>
        private void redo_Accept(string[] currentRedoArrayListDetail)
        {
            if (currentRedoArrayListDetail[0] != "")
            {
                // Set appropriate variables
                setVariables(currentRedoArrayListDetail);

                int rowIndex = 0;
                // Get Current Datagridview
                IDatagridView datagridView = getDatagridView();
                if (datagridView != null)
                {
                    if (datagridView.CurrentDataView.Count != 0)
                    {
                        datagridView.UnselectAllRows();

                        char[] charParameterDelimiter = getCharParameterDelimiter();
                        for (int rowCount = currentRedoArrayListDetail.Length - 1; rowCount > 2; rowCount--)
                        {
                            if (currentRedoArrayListDetail[rowCount] != "")
                            {
                                string[] parameters = currentRedoArrayListDetail[rowCount].Split(charParameterDelimiter);
                                // Convert.ToInt32 throws FormatException on a value that is not a
                                // number, and returns 0 for null.
                                rowIndex = Convert.ToInt32(parameters[parameters.Length - 1]);

                                int matchIDIndex = datagridView.GetColumnIndexByName(datagridView.COLUMNNAME_MATCHTHREADID);
                                int matchThreadID = Convert.ToInt32(parameters[matchIDIndex]);

                                datagridView.AddMatch(rowIndex, matchThreadID);
                            }
                        }
                    }
                }
            }
            if (moduleUndoRedoHandler != null)
            {
                moduleUndoRedoHandler.SetRedoEnabled(true);
            }
        }
        #endregion

        #region redo_MoveRow()
        /// <summary>
        /// Replays one move, reading only the entry's last field.
        /// </summary>
        private void redo_MoveRow(string[] currentRedoArrayListDetail)
        {
            if (currentRedoArrayListDetail[0] != "")
            {
                // Set appropriate variables
                setVariables(currentRedoArrayListDetail);

                int rowIndex = 0;
                int newRowIndex = 0;
                // Get Current Datagridview
                IDatagridView datagridView = getDatagridView();
                if (datagridView != null)
                {
                    if (datagridView.CurrentDataView.Count != 0)
                    {
                        datagridView.UnselectAllRows();

                        char[] charParameterDelimiter = getCharParameterDelimiter();
                        // A move entry ends with a field of two indexes: where the row came from,
                        // then the row it was put before (the fields before it hold the rows'
                        // data). MoveRow takes them in that order.
                        string[] parameters = currentRedoArrayListDetail[currentRedoArrayListDetail.Length - 1].Split(charParameterDelimiter);
                        // Example: a last field holding 5 and 2 moves row 5 before row 2.
                        rowIndex = getNumber(parameters[0]);
                        newRowIndex = getNumber(parameters[1]);

                        datagridView.MoveRow(rowIndex, newRowIndex);
                        // As after Tools > Move Threads, the stops are numbered in the order shown.
                        datagridView.ResetRowNumbers();
                    }
                }
            }
            if (moduleUndoRedoHandler != null)
            {
                moduleUndoRedoHandler.SetRedoEnabled(true);
            }
        }
        #endregion
        #endregion

        #region Supporting Methods
        #region RemoveFromRedoList
        /// <summary>
        /// Subroutine of Redo()
        /// Removes the last item that was redone from the Redo list and resets the RedoIndex.
        /// This allows the re-insertion of actions into the Redo list when a change is performed)
        /// </summary>
        public override void RemoveFromRedoList()
        {
            // A negative index means no entry is current, so nothing is cleared. Example: at index
            // 0 the slot is set to null, slot 0 is now empty so the redo command is switched off,
            // and the index drops to -1.
            if (redoCurrentActionIndex >= 0)
            {
                redoArrayList[redoCurrentActionIndex, listIndex_Action] = null;
                redoArrayList[redoCurrentActionIndex, listIndex_Detail] = null;
                // Only slot 0 is checked, so the command stays on while slot 0 still holds an
                // entry.
                if (redoArrayList[0, 0] == null)
                {
                    if (moduleUndoRedoHandler != null)
                    {
                        moduleUndoRedoHandler.SetRedoEnabled(false);
                    }
                }
                DecrementRedoCurrentActionIndex();
            }
        }
        #endregion

        #region ClearRedoList
        /// <summary>
        /// Clears the entire Redo list of all entries.
        /// </summary>
        public override void ClearRedoList()
        {
            // Clears slots from 0 up to the first one with a null action, so any entries after a
            // gap stay in place.
            if (redoArrayList != null)
            {
                for (int rowCount = 0; rowCount < redoArrayList.GetLength(0); rowCount++)
                {
                    if (redoArrayList[rowCount, listIndex_Action] == null)
                    {
                        break;
                    }
                    else
                    {
                        redoArrayList[rowCount, listIndex_Action] = null;
                        redoArrayList[rowCount, listIndex_Detail] = null;
                    }
                }
            }
            if (moduleUndoRedoHandler != null)
            {
                moduleUndoRedoHandler.SetRedoEnabled(false);
            }
            // The index is reset to 0, not -1, and the redo command has been switched off whatever
            // the list held.
            redoCurrentActionIndex = 0;
        }
        #endregion

        #region IncrementRedoCurrentActionIndex
        /// <summary>
        /// Called by Redo after the next slot is found filled; there is no bounds check here.
        /// </summary>
        public override void IncrementRedoCurrentActionIndex()
        {
            redoCurrentActionIndex++;
        }
        #endregion

        #region DecrementRedoCurrentActionIndex
        /// <summary>
        /// Called by RemoveFromRedoList after the current slot is emptied; the index can reach -1.
        /// </summary>
        public override void DecrementRedoCurrentActionIndex()
        {
            redoCurrentActionIndex--;
        }
        #endregion

        #region setVariables()
        /// <summary>
        /// Field 1 must be the name of a ChartTypes member, since Enum.Parse throws
        /// ArgumentException for any other text; fields 0 and 2 go through getNumber, so they give
        /// 0 with no handler.
        /// </summary>
        private void setVariables(string[] currentRedoArrayListDetail)
        {
            if (currentRedoArrayListDetail[0] != "")
            {
                numberOfRows = this.getNumber(currentRedoArrayListDetail[0]);
                chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), currentRedoArrayListDetail[1].ToString());
                chartIndex = getNumber(currentRedoArrayListDetail[2]);

                // As undo does, the chart the action was made in becomes the current chart.
                IChartView chartView = getChartView();
                // The chart is switched only when its index differs from the entry's, so replaying
                // in the chart already shown does not call SetCurrentChart.
                if (chartView != null && chartView.currentChartIndex != chartIndex && openChartsManager != null)
                {
                    openChartsManager.SetCurrentChart(chartIndex);
                }
            }
        }
        #endregion

        #region Module Convenience Methods
        /// <summary>
        /// This and the next helpers pass the call to moduleUndoRedoHandler and return its answer;
        /// with no handler they return null.
        /// </summary>
        private easyModule getCurrentModule()
        {
            easyModule myModule = null;
            if (moduleUndoRedoHandler != null)
            {
                myModule = moduleUndoRedoHandler.GetCurrentModule();
            }
            return myModule;
        }

        private DataView getDataView()
        {
            DataView dataView = null;
            if (moduleUndoRedoHandler != null)
            {
                dataView = moduleUndoRedoHandler.GetDataView();
            }
            return dataView;
        }

        private IChartView getChartView()
        {
            IChartView chartView = null;
            if (moduleUndoRedoHandler != null)
            {
                chartView = moduleUndoRedoHandler.GetChartView();
            }
            return chartView;
        }

        private IDatagridView getDatagridView()
        {
            IDatagridView datagridView = null;
            if (moduleUndoRedoHandler != null)
            {
                datagridView = moduleUndoRedoHandler.GetDatagridView();
            }
            return datagridView;
        }

        /// <summary>
        /// Returns false when there is no handler.
        /// </summary>
        private bool IsNumber(string numberText)
        {
            bool theresult = false;
            if (moduleUndoRedoHandler != null)
            {
                theresult = moduleUndoRedoHandler.IsNumber(numberText);
            }
            return theresult;
        }

        /// <summary>
        /// With no handler, no message is shown and OK is returned.
        /// </summary>
        private DialogResult displayMessage(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            DialogResult theResult = DialogResult.OK;

            if (moduleUndoRedoHandler != null)
            {
                theResult = moduleUndoRedoHandler.DisplayMessage(message, caption, messageBoxButtons);
            }
            return theResult;
        }

        /// <summary>
        /// With no handler, any text is read as 0.
        /// </summary>
        private int getNumber(string numberText)
        {
            int theResult = 0;
            if (moduleUndoRedoHandler != null)
            {
                theResult = moduleUndoRedoHandler.GetNumber(numberText);
            }

            return theResult;
        }

        /// <summary>
        /// Splits a detail into its fields; falls back to a comma when there is no handler.
        /// </summary>
        private char[] getCharDelimiter()
        {
            char[] theResult = ",".ToCharArray();
            if (moduleUndoRedoHandler != null)
            {
                theResult = moduleUndoRedoHandler.charDelimiter;
            }

            return theResult;
        }

        /// <summary>
        /// Splits one row field into its values; also falls back to a comma when there is no
        /// handler.
        /// </summary>
        private char[] getCharParameterDelimiter()
        {
            char[] theResult = ",".ToCharArray();
            if (moduleUndoRedoHandler != null)
            {
                theResult = moduleUndoRedoHandler.charParameterDelimiter;
            }

            return theResult;
        }
        #endregion
        #endregion
    }
}
