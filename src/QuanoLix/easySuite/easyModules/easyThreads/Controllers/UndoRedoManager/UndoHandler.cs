/*
 * Undoes edits in the thread charts and their grids by replaying, in reverse, the newest entry of
 * a two-column string table that holds an action code and a delimited detail. Undo calls
 * performUndoAction. When no entry is indexed, it first lets a focused find box undo itself. It
 * then reads the entry, removes it while stepping the redo index down, and dispatches on the code
 * to one Undo_ method. Those methods switch to the chart named in the entry through setVariables,
 * edit its grid, and most clear the redo list. All lookups go through the module UndoRedoHandler,
 * with fallbacks when it is null.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UndoRedoManager
{   
    using System;
    using System.Windows.Forms;
    using QuanoLix.easySuite.easyModules;
    using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
    using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
    using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

    using System.Data;

    /// <summary>
    /// Reads one entry of undoArrayList per Undo call. Row undoCurrentActionIndex holds the action
    /// code in column listIndex_Action and the detail text in column listIndex_Detail. The detail
    /// is split by charDelimiter into fields: field 0 is a count, field 1 a chart type name, field
    /// 2 a chart index, and each later field is one row split again by charParameterDelimiter.
    /// </summary>
    public class UndoHandler : IUndoHandler
    {
        /// <summary>
        /// Used by setVariables to make the recorded chart current, and by Undo_DeleteRow to reach
        /// every open chart when a thread comes back.
        /// </summary>
        private OpenChartsManager openChartsManager;
        /// <summary>
        /// Supplies the grid, view, chart, delimiters, number parsing, message box and menu
        /// enabling. Every helper below checks it for null and falls back to zero, null, a comma or
        /// DialogResult.OK.
        /// </summary>
        private UndoRedoHandler moduleUndoRedoHandler;

        /// <summary>
        /// Set by setVariables from field 0 of each entry; reset to 0 before it is read.
        /// </summary>
        private int numberOfRows = 0;
        /// <summary>
        /// Set by setVariables from the chart type name in field 1. It keeps its previous value
        /// when an entry has fewer than two fields.
        /// </summary>
        private int chartTypeID = 0;
        /// <summary>
        /// Set by setVariables from field 2, defaulting to 0. It selects which open chart the undo
        /// is applied to.
        /// </summary>
        private int chartIndex = 0;

        public UndoHandler(OpenChartsManager openchartsmanager, UndoRedoHandler moduleundoredohandler)
        {
            // The table has maxActions rows and two columns (action code and detail), and is owned
            // by this handler alone.
            undoArrayList = new string[maxActions, 2];
            openChartsManager = openchartsmanager;
            moduleUndoRedoHandler = moduleundoredohandler;
        }

        /// <summary>
        /// The sender and event arguments are ignored, so any event source can trigger one undo
        /// step.
        /// </summary>
        public override void Undo(object sender, System.EventArgs e)
        {
            performUndoAction();
        }
        
        private void performUndoAction()
        {
            // This flag stays set for the whole step on the normal path. On the find-box path it
            // takes Undo_FindBoxText's result instead, so it is already false when the method
            // returns early.
            isUndoing = true;
                
            // Cached from the module handler; it is empty when there is no handler.
            rowIDColumnName = getRowIDColumnName();

            string[] currentUndoArrayListDetail;
            int actionIndex;
            bool displayInventoryMessage;
            bool actionPerformed;
 
            // A negative index means there is no table entry. When the module has an MDI parent,
            // Undo_FindBoxText returns false and the step ends here. Otherwise the step goes on:
            // getUndoDetail returns an empty array and getActionIndex returns 0, so Undo_Text runs
            // and only a focused plain text box is undone.
            if (undoCurrentActionIndex < 0 || listIndex_Detail < 0)
            {
                isUndoing = Undo_FindBoxText();
                if (isUndoing == false)
                {
                    return;
                }
            }

            // The detail and the code must be read before RemoveFromUndoList, because it nulls
            // both cells and moves the index down.
            currentUndoArrayListDetail = getUndoDetail();
            actionIndex = getActionIndex();

            // The entry is removed before it is replayed. A nested performUndoAction started from
            // Undo_Text therefore reads the next older entry, not this one.
            RemoveFromUndoList();

            displayInventoryMessage = shouldDisplayInventoryMessage();
            actionPerformed = performUndoAction(actionIndex, currentUndoArrayListDetail);
            setDisplayInventoryMessage(displayInventoryMessage);

            isUndoing = false;
        }

        /// <summary>
        /// Maps the stored action code to its reverse operation. Code 5 has no case. The result is
        /// true on every path, including the default one.
        /// </summary>
        private bool performUndoAction(int actionIndex, string[] currentUndoArrayListDetail)
        {
            bool actionPerformed = false;

            switch (actionIndex)
            {
                // Undo TEXT
                case 0:
                    Undo_Text(currentUndoArrayListDetail);
                    break;

                // Undo ADD ROW
                case 1:
                    Undo_AddRow(currentUndoArrayListDetail);
                    break;

                // Undo DELETE ROW
                case 3:
                    Undo_DeleteRow(currentUndoArrayListDetail);
                    break;

                // Undo ADD MATCH
                case 2:
                    Undo_AddMatch(currentUndoArrayListDetail);
                    break;

                // Undo REMOVE MATCH
                case 4:
                    Undo_RemoveMatch(currentUndoArrayListDetail);
                    break;

                // Undo CLEAR ROWS
                case 6:
                    Undo_ClearRows(currentUndoArrayListDetail);
                    break;

                // Undo CONVERT
                case 7:
                    Undo_Convert(currentUndoArrayListDetail);
                    break;

                // Undo ACCEPT
                case 8:
                    Undo_Accept(currentUndoArrayListDetail);
                    break;

                // Undo MOVE ROW
                case 9:
                    Undo_MoveRow(currentUndoArrayListDetail);
                    break;

                // Code 5, any negative code and any code above 9 reach here. A missing or
                // non-numeric code never does, because getActionIndex turns it into 0, which is
                // Undo_Text.
                default:
                    string message = "Undo is not available for this action.";
                    string caption = "";

                    displayMessage(message, caption, MessageBoxButtons.OK);
                    break;
            }

            actionPerformed = true;

            return actionPerformed;
        }

        /// <summary>
        /// Returns false (stop the undo) whenever the current module has an MDI parent, whether or
        /// not the find box had focus. It returns true only when there is no module or no MDI
        /// parent, and then the caller carries on with the table entry.
        /// </summary>
        private bool Undo_FindBoxText()
        {
            bool isUndoing = true;

            easyModule module = getCurrentModule();

            if (module != null)
            {
                // The index comes from the module's name lookup and is used directly as an index
                // into the MDI parent's Controls collection.
                int findControlIndex = module.getControlIndex("findBox");

                if (module.mdiParent != null)
                {
                    TextBox findControlTextBox = null;

                    if (module.mdiParent != null)
                    {
                        if (module.mdiParent.Controls[findControlIndex] != null)
                        {
                            // This is an exact type comparison, so a control derived from TextBox
                            // is not taken as the find box.
                            if (module.mdiParent.Controls[findControlIndex].GetType() == System.Type.GetType("System.Windows.Forms.TextBox"))
                            {
                                findControlTextBox = (TextBox)module.mdiParent.Controls[findControlIndex];
                            }
                        }
                    }

                    if (findControlTextBox != null)
                    {
                        // The box is undone only while it has focus; an unfocused find box is left
                        // alone, but the step still stops.
                        if (findControlTextBox.Focused)
                        {
                            findControlTextBox.Undo();
                        }
                    }

                    isUndoing = false;
                }
            }

            return isUndoing;
        }

        /// <summary>
        /// Two routes. If the module handler reports a plain TextBox as the current control, that
        /// box undoes itself. Otherwise the entry must give a row and a column; the grid cell's
        /// edit box is chosen by SetControl and undone, or reset and written back to the data row.
        /// </summary>
        private void Undo_Text(string[] currentUndoArrayListDetail)
        {
            int rowIndex;
            int columnIndex;
            DataGridTextBox currentDataGridTextBox;
            IDatagridView datagridView;

            if (moduleUndoRedoHandler != null)
            {
                // This asks the module handler to pick up the focused control, so
                // currentControl_TextBox reflects what the user is editing now.
                moduleUndoRedoHandler.SetCurrentControl();

                if (moduleUndoRedoHandler.currentControl_TextBox != null)
                {
                    Undo_TextBox(moduleUndoRedoHandler.currentControl_TextBox);
                }
                else
                {
                    // The detail must be exactly two fields, row then column, for example "3,2".
                    // The return also skips ClearCurrentControls at the end of this method.
                    if (currentUndoArrayListDetail.Length != 2)
                    {
                        return;
                    }

                    // With the detail "3,2" this gives row 3 and then column 2. SetControl
                    // receives them in that order.
                    rowIndex = getNumber(currentUndoArrayListDetail[0].ToString());
                    columnIndex = getNumber(currentUndoArrayListDetail[1].ToString());

                    moduleUndoRedoHandler.SetControl(rowIndex, columnIndex);

                    currentDataGridTextBox = getDataGridTextBox();

                    if (currentDataGridTextBox != null)
                    {
                        if (currentDataGridTextBox.CanUndo)
                        {
                            Undo_TextBox(currentDataGridTextBox);
                        }
                        else
                        {
                            // When the edit box has nothing to undo, its text is reset to the
                            // default and that value is pushed into the cell, so the cell and the
                            // box agree again.
                            currentDataGridTextBox.ResetText();

                            datagridView = getDatagridView();
                            DataView currentDataView = getDataView();

                            // If the row is past the end of the current view, the cell cannot be
                            // written. Undo then recurses and consumes the next older entry, and
                            // the inner call clears isUndoing when it finishes.
                            if (rowIndex >= currentDataView.Count)
                            {
                                performUndoAction();
                            }
                            else
                            {
                                DataRowView dataRow = currentDataView[rowIndex];

                                if (dataRow != null)
                                {
                                    // The cell is written only when its text differs from the box,
                                    // so an unchanged row is not touched.
                                    if (dataRow[columnIndex].ToString() != currentDataGridTextBox.Text)
                                    {
                                        // Columns listed in the grid's readOnlyColumnIndexes keep
                                        // their value even when the box differs.
                                        bool cellReadOnly = isReadOnly(datagridView.readOnlyColumnIndexes, columnIndex);

                                        if (!cellReadOnly)
                                        {
                                            dataRow[columnIndex] = currentDataGridTextBox.Text;
                                        }
                                    }
                                }
                            }
                        }

                        // Focus goes back to the cell's edit box whichever branch ran.
                        currentDataGridTextBox.Focus();   
                    }
                }

                // Releases the controls that SetCurrentControl and SetControl picked, so the next
                // undo looks them up afresh.
                moduleUndoRedoHandler.ClearCurrentControls();
            }
        }

        /// <summary>
        /// TextBox keeps a single undo level, and a second Undo call would redo the change.
        /// ClearUndo after Undo makes CanUndo false, so repeating the command does not flip the
        /// text back.
        /// </summary>
        private void Undo_TextBox(TextBox textBox)
        {
            if (textBox != null)
            {
                if (textBox.CanUndo)
                {
                    textBox.Undo();
                    textBox.ClearUndo();
                }
                textBox.Focus();
            }
        }

        /// <summary>
        /// Reverses an add by deleting each added row. The detail is fields 0 to 2 (count, chart
        /// type, chart index) and then one field per row, whose last sub-field is the row index.
        /// Nothing is deleted when the view is empty.
        /// </summary>
        private void Undo_AddRow(string[] undoArrayListDetail)
        {
            if (undoArrayListDetail != null)
            {
                if (undoArrayListDetail[0] != "")
                {
                    // The chart recorded in the entry is made current before the view and grid are
                    // fetched, so the rows are removed from that chart.
                    setVariables(undoArrayListDetail);

                    int rowIndex = 0;

                    DataView currentDataView = getDataView();
                    if (currentDataView != null)
                    {
                        if (currentDataView.Count != 0)
                        {
                            IDatagridView datagridView = getDatagridView();
                            if (datagridView != null)
                            {
                                datagridView.UnselectAllRows();

                                // The row fields are walked from the last one down to field 3.
                                // After the loop, rowIndex holds the row of field 3.
                                for (int undoArrayListDetailIndex = undoArrayListDetail.Length - 1; undoArrayListDetailIndex > 2; undoArrayListDetailIndex--)
                                {
                                    if (undoArrayListDetail[undoArrayListDetailIndex] != "")
                                    {
                                        // The sub-field separator is a different delimiter from
                                        // the one that split the entry into fields.
                                        char[] arrayParameterDelimiter = getCharParameterDelimiter();

                                        string[] arrayDetailColumns = undoArrayListDetail[undoArrayListDetailIndex].Split(arrayParameterDelimiter);

                                        rowIndex = getNumber(arrayDetailColumns[arrayDetailColumns.Length - 1]);

                                        datagridView.DeleteRow(rowIndex);
                                    }
                                }

                                int nextRowIndex = 0;

                                if (moduleUndoRedoHandler != null)
                                {
                                    // The current row is set next to the first deleted row. For
                                    // example, if field 3 held row 5, the handler is asked for
                                    // GetNextRowIndex(4). Without a handler, row 0 becomes
                                    // current.
                                    nextRowIndex = moduleUndoRedoHandler.GetNextRowIndex(rowIndex - 1);
                                }

                                datagridView.SetCurrentRow(nextRowIndex);
                            }
                        }
                    }
                }

                // The redo list is cleared whenever the detail is not null, even if field 0 was
                // empty and nothing was deleted.
                resetRedo();
            }
        }

        /// <summary>
        /// Restores deleted rows field by field, from field 3 upward in reverse order. In each
        /// row's sub-fields, 0 is an id or thread number, 1 a second number, 6 a row id, and the
        /// last is the row index. How a row comes back depends on the current chart type: it is
        /// rebuilt, un-flagged, or re-added.
        /// </summary>
        private void Undo_DeleteRow(string[] undoArrayListDetail)
        {
            int rowIndex = 0;
            int rowIDNumber = 0;
            string rowIDText = "";

            IChartView chartView;
            IDatagridView datagridView;

            if (undoArrayListDetail != null)
            {
                if (undoArrayListDetail.Length > 0)
                {
                    if (!string.IsNullOrEmpty(undoArrayListDetail[0]))
                    {
                        setVariables(undoArrayListDetail);

                        chartView = getChartView();
                        datagridView = getDatagridView();

                        if (datagridView != null)
                        {
                            datagridView.UnselectAllRows();
                            // The columns are made writable so the restored values, and
                            // AddRow_ThreadChart's later edits, can be stored.
                            datagridView.SetAllColumnsReadOnly(false);
                            
                            for (int undoArrayListDetailIndex = undoArrayListDetail.Length - 1; undoArrayListDetailIndex > 2; undoArrayListDetailIndex--)
                            {
                                if (!string.IsNullOrEmpty(undoArrayListDetail[undoArrayListDetailIndex]))
                                {
                                    char[] arrayParameterDelimiter = getCharParameterDelimiter();
                                    
                                    string[] arrayDetailColumns = undoArrayListDetail[undoArrayListDetailIndex].Split(arrayParameterDelimiter);

                                    // Reading sub-field 6 means each row field must have at least
                                    // seven sub-fields.
                                    rowIDNumber = getNumber(arrayDetailColumns[6]);
                                    // This row index is used by AddRow_ThreadChart for the design
                                    // chart. After the loop it holds field 3's row, which is made
                                    // current.
                                    rowIndex = getNumber(arrayDetailColumns[arrayDetailColumns.Length - 1]); // last item of array is always the rowIndex


                                    int Number1 = getNumber(arrayDetailColumns[0]);

                                    int Number2 = 0;
                                    
                                    if (arrayDetailColumns.Length > 1)
                                    {
                                        Number2 = getNumber(arrayDetailColumns[1]);
                                    }

                                    if (chartView != null)
                                    {
                                        switch (chartView.currentChartType)
                                        {
                                            // In a design chart the row is rebuilt from its saved
                                            // sub-fields and moved back to its old index.
                                            case IChartView.ChartTypes.DesignChart:
                                                AddRow_ThreadChart(arrayDetailColumns, rowIndex);
                                                rowIDText = "";
                                                break;

                                            case IChartView.ChartTypes.Inventory:
                                            case IChartView.ChartTypes.Favorites:
                                            case IChartView.ChartTypes.Manufacturers:
                                            case IChartView.ChartTypes.Brands:
                                            case IChartView.ChartTypes.Threads:
                                            case IChartView.ChartTypes.ThreadSets:
                                            case IChartView.ChartTypes.ThreadSetThreads:
                                            case IChartView.ChartTypes.CategoryItems:
                                                // My Inventory, My Favorites and the system tables only flag a row deleted,
                                                // and value 0 of the entry is its id: the flag is cleared,
                                                // so the row shows again in its own list, in its place,
                                                // with its amount, notes and match. Mono's grid, left with
                                                // no row, takes no current row again once a row shows up
                                                // in it so: it is unbound meanwhile and bound again, and its
                                                // current row, left on the row the one brought back pushed down,
                                                // goes to the cell it shows, so the row picked below is current.
                                                datagridView.DataSource = null;
                                                // The id column is converted to Int32 in the filter
                                                // so it compares numerically whatever its stored
                                                // type. For example, Number1 42 gives "Convert(<row
                                                // id column>, 'System.Int32') = 42". Every matching
                                                // row loses its deleted flag.
                                                foreach (DataRow deletedRow in datagridView.dataTable.Select(
                                                    "Convert(" + datagridView.COLUMNNAME_ROWID + ", 'System.Int32') = " + Number1))
                                                {
                                                    deletedRow[datagridView.COLUMNNAME_ISDELETED] = false;
                                                }
                                                datagridView.DataSource = datagridView.CurrentDataView;
                                                // The currency position follows the cell the grid
                                                // shows, so the bound row and the highlighted row
                                                // are the same.
                                                datagridView.BindingContext[datagridView.DataSource, datagridView.DataMember].Position = datagridView.CurrentCell.RowNumber;
                                                // Marks the grid as changed so the restored row is
                                                // included when the chart is saved.
                                                datagridView.IsDirty = true;
                                                // A thread comes back too in the open charts its Delete Row took it from
                                                // (easyThread.DeleteThreadInOpenCharts), only in the rows it took out (remembered
                                                // in the chart's table), and the chart is marked changed, so Save All stores them
                                                // and Close asks; a grid on an empty view lets go of it meanwhile, as above.
                                                foreach (IChartView openChart in openChartsManager.openedCharts)
                                                {
                                                    // This applies only when the undo happens in the
                                                    // Threads chart, and only to open charts of another
                                                    // type whose table has a thread-id column.
                                                    if (chartView.currentChartType == IChartView.ChartTypes.Threads && openChart != null && openChart.currentChartType != IChartView.ChartTypes.Threads
                                                        && openChart.currentDatagridView != null && openChart.currentDatagridView.dataTable != null && openChart.currentDatagridView.dataTable.Columns.Contains(openChart.currentDatagridView.COLUMNNAME_THREADID))
                                                    {
                                                        IDatagridView openGrid = openChart.currentDatagridView;
                                                        if (openGrid.CurrentDataView.Count == 0)
                                                        {
                                                            openGrid.DataSource = null;
                                                        }
                                                        // Only rows of this thread that are still flagged
                                                        // deleted are candidates.
                                                        foreach (DataRow threadRow in openGrid.dataTable.Select("Convert(" + openGrid.COLUMNNAME_THREADID + ", 'System.Int32') = " + Number1
                                                            + " AND Convert(" + openGrid.COLUMNNAME_ISDELETED + ", 'System.Boolean') = true"))
                                                        {
                                                            // The table's ExtendedProperties is used as a set of
                                                            // row keys. A row is restored only if it is a key
                                                            // there, and removing the key stops a later undo
                                                            // from restoring it twice.
                                                            if (openGrid.dataTable.ExtendedProperties.Contains(threadRow))
                                                            {
                                                                threadRow[openGrid.COLUMNNAME_ISDELETED] = false;
                                                                openGrid.dataTable.ExtendedProperties.Remove(threadRow);
                                                                openGrid.IsDirty = true;
                                                            }
                                                        }
                                                        if (openGrid.DataSource == null)
                                                        {
                                                            openGrid.DataSource = openGrid.CurrentDataView;
                                                        }
                                                    }
                                                }
                                                break;

                                            default:
                                                // For every other chart type, the row is recreated
                                                // from its first two numbers. Number2 stays 0 when
                                                // the row has only one sub-field.
                                                datagridView.AddRow(Number1, Number2);
                                                break;
                                        }
                                    }

                                    if (rowIDText != "")
                                    {
                                        DataView dataView = getDataView();
                                        DataRowView RowView = dataView[dataView.Count - 1];

                                        RowView[rowIDText] = System.Convert.ToString(rowIDNumber);
                                    }
                                }
                            }

                            // After all rows are back, the row from field 3 becomes current. If no
                            // row field was processed, row 0 does.
                            datagridView.SetCurrentRow(rowIndex);
                        }
                    }
                }
            }

            // The redo list is cleared on every path, even when the detail was null or empty.
            resetRedo();
        }

        /// <summary>
        /// Reverses an add-match by calling AddMatch for each row field from the last down to field
        /// 3. The row is the last sub-field, and the thread is the sub-field two past the
        /// match-thread column's index. For example, if that column is index 4, sub-field 6 is
        /// used.
        /// </summary>
        private void Undo_AddMatch(string[] currentUndoArrayListDetail)
        {
            if (currentUndoArrayListDetail[0] != "")
            {
                // The chart recorded in the entry is made current first, so the grid and view
                // below belong to it.
                setVariables(currentUndoArrayListDetail);

                int rowIndex = 0;

                DataView currentDataView = getDataView();
                if (currentDataView != null)
                {
                    if (currentDataView.Count != 0)
                    {
                        IDatagridView datagridView = getDatagridView();
                        if (datagridView != null)
                        {
                            datagridView.UnselectAllRows();
                            
                            // The sub-field delimiter is fetched once, before the loop.
                            char[] arrayParameterDelimiter = getCharParameterDelimiter();

                            for (int undoArrayListDetailIndex = currentUndoArrayListDetail.Length - 1; undoArrayListDetailIndex > 2; undoArrayListDetailIndex--)
                            {
                                if (currentUndoArrayListDetail[undoArrayListDetailIndex] != "")
                                {
                                    string[] arrayDetailColumns = currentUndoArrayListDetail[undoArrayListDetailIndex].Split(arrayParameterDelimiter);

                                    if (arrayDetailColumns != null)
                                    {
                                        rowIndex = getNumber(arrayDetailColumns[arrayDetailColumns.Length - 1]);
                                        // The column index is looked up by name on the current
                                        // grid, so the offset follows that grid's column order.
                                        int matchThreadIDIndex = datagridView.GetColumnIndexByName(datagridView.COLUMNNAME_MATCHTHREADID);

                                        datagridView.AddMatch(rowIndex, getNumber(arrayDetailColumns[matchThreadIDIndex + 2]));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            resetRedo();
        }

        /// <summary>
        /// Puts back a removed match. Unlike Undo_AddMatch, the row index is sub-field 0, not the
        /// last sub-field. The thread is again the sub-field two past the match-thread column's
        /// index.
        /// </summary>
        private void Undo_RemoveMatch(string[] currentUndoArrayListDetail)
        {
            if (currentUndoArrayListDetail[0] != "")
            {
                setVariables(currentUndoArrayListDetail);

                int rowIndex = 0;

                DataView currentDataView = getDataView();
                if (currentDataView != null)
                {
                    if (currentDataView.Count != 0)
                    {
                        IDatagridView datagridView = getDatagridView();
                        if (datagridView != null)
                        {
                            datagridView.UnselectAllRows();

                            for (int undoArrayListDetailIndex = currentUndoArrayListDetail.Length - 1; undoArrayListDetailIndex > 2; undoArrayListDetailIndex--)
                            {
                                if (currentUndoArrayListDetail[undoArrayListDetailIndex] != "")
                                {
                                    char[] arrayParameterDelimiter = getCharParameterDelimiter();

                                    string[] arrayDetailColumns = currentUndoArrayListDetail[undoArrayListDetailIndex].Split(arrayParameterDelimiter);

                                    if (arrayDetailColumns != null)
                                    {
                                        // The row index is read from the first sub-field here, not
                                        // the last.
                                        rowIndex = getNumber(arrayDetailColumns[0]);

                                        int matchThreadIDIndex = datagridView.GetColumnIndexByName(datagridView.COLUMNNAME_MATCHTHREADID);
                                        int firstThreadID = getNumber(arrayDetailColumns[matchThreadIDIndex + 2]);

                                        // AddMatch receives the recorded first thread id for that
                                        // row, which restores the match that was taken out.
                                        datagridView.AddMatch(rowIndex, firstThreadID);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            resetRedo();
        }       

        private void Undo_ClearRows(string[] currentUndoArrayListDetail)
        {
            // The rows go back in the chart the Clear was made in, each once, the entry's last
            // (its first row) first, as Undo_DeleteRow brings them back.
            setVariables(currentUndoArrayListDetail);

            // The walk covers every field, including fields 0 to 2. Those split into single
            // sub-fields and are skipped by the length test below.
            for (int subArrayIndex = currentUndoArrayListDetail.Length - 1; subArrayIndex >= 0; subArrayIndex--)
            {
                char[] arrayParameterDelimiter = getCharParameterDelimiter();
                string[] arrayRowColumns = currentUndoArrayListDetail[subArrayIndex].Split(arrayParameterDelimiter);

                if (arrayRowColumns != null)
                {
                    // Only a field with more than three sub-fields is treated as a saved row. Each
                    // such row goes to Undo_ClearRow, which clears redo and sets the current row
                    // every time.
                    if (arrayRowColumns.Length > 3)
                    {
                        Undo_ClearRow(arrayRowColumns);
                    }
                }
            }
        }

        /// <summary>
        /// Restores one cleared row from its own sub-fields: 0 is the row id, 2 a value stored
        /// under rowIDText, 5 and 7 the AddRow numbers, and the last the row index. It does not
        /// call setVariables, so it relies on Undo_ClearRows having switched to the recorded chart.
        /// </summary>
        private void Undo_ClearRow(string[] undoArrayListDetail)
        {
            int fillColorIndex = 0;
            int rowIndex = 0;
            string rowIDText = "";

            IChartView chartView;
            IDatagridView datagridView;

            if (undoArrayListDetail != null)
            {
                if (undoArrayListDetail.Length > 0)
                {
                    if (!string.IsNullOrEmpty(undoArrayListDetail[0]))
                    {
                        // At least seven sub-fields are required before any of them are read.
                        if (undoArrayListDetail.Length > 6)
                        {
                            chartView = getChartView();
                            datagridView = getDatagridView();

                            if (datagridView != null)
                            {
                                datagridView.UnselectAllRows();
                                datagridView.SetAllColumnsReadOnly(false);

                                fillColorIndex = getNumber(undoArrayListDetail[2]);
                                rowIndex = getNumber(undoArrayListDetail[undoArrayListDetail.Length - 1]);

                                int Number1 = getNumber(undoArrayListDetail[5]);

                                int Number2 = 0;

                                if (undoArrayListDetail.Length > 1)
                                {
                                    Number2 = getNumber(undoArrayListDetail[7]);
                                }

                                if (chartView != null)
                                {
                                    switch (chartView.currentChartType)
                                    {
                                        case IChartView.ChartTypes.DesignChart:
                                            // A design chart row is rebuilt and moved back to its
                                            // index, as in Undo_DeleteRow.
                                            AddRow_ThreadChart(undoArrayListDetail, rowIndex);
                                            rowIDText = "";
                                            break;

                                        case IChartView.ChartTypes.Inventory:
                                        case IChartView.ChartTypes.Favorites:
                                            // Clear only flags the list's rows deleted there, and value 0
                                            // of the entry is the row's id: the flag is cleared, as in
                                            // Undo_DeleteRow. Mono's grid, emptied by the Clear, takes no
                                            // current row again once a row shows up in it so: it is
                                            // unbound meanwhile and bound again.
                                            datagridView.DataSource = null;
                                            // The row id from sub-field 0 is converted to Int32 in
                                            // the filter, so only the cleared row with that id
                                            // gets its flag reset.
                                            foreach (DataRow clearedRow in datagridView.dataTable.Select(
                                                "Convert(" + datagridView.COLUMNNAME_ROWID + ", 'System.Int32') = " + getNumber(undoArrayListDetail[0])))
                                            {
                                                clearedRow[datagridView.COLUMNNAME_ISDELETED] = false;
                                            }
                                            datagridView.DataSource = datagridView.CurrentDataView;
                                            // Marks the grid as changed so the un-flagged rows are
                                            // saved.
                                            datagridView.IsDirty = true;
                                            break;

                                        default:
                                            // For other chart types, the row is re-added from
                                            // sub-fields 5 and 7.
                                            datagridView.AddRow(Number1, Number2);
                                            break;
                                    }
                                }

                                if (rowIDText != "")
                                {
                                     DataView dataView = getDataView();
                                     DataRowView RowView = dataView[dataView.Count - 1];

                                     RowView[rowIDText] = System.Convert.ToString(fillColorIndex);
                                }
                                
                                // Each restored row is made current in turn. The one restored
                                // last, the lowest-numbered row field, ends up current.
                                datagridView.SetCurrentRow(rowIndex);
                            }
                        }
                    }
                }
            }

            resetRedo();
        }

        /// <summary>
        /// Reverses a conversion by calling AddMatch for each row field from the last down to field
        /// 3. The row is the last sub-field, and the thread is read at the match-thread column's
        /// own index, with no offset of two.
        /// </summary>
        private void Undo_Convert(string[] currentUndoArrayListDetail)
        {
            if (currentUndoArrayListDetail != null)
            {
                if (currentUndoArrayListDetail[0] != "")
                {
                    // The converted chart, named by field 2, is made current before its grid is
                    // changed.
                    setVariables(currentUndoArrayListDetail);

                    int rowIndex = 0;

                    DataView currentDataView = getDataView();
                    if (currentDataView != null)
                    {
                        if (currentDataView.Count != 0)
                        {
                            IDatagridView datagridView = getDatagridView();
                            if (datagridView != null)
                            {
                                datagridView.UnselectAllRows();
                                
                                char[] arrayParameterDelimiter = getCharParameterDelimiter();

                                for (int undoArrayListDetailIndex = currentUndoArrayListDetail.Length - 1; undoArrayListDetailIndex > 2; undoArrayListDetailIndex--)
                                {
                                    if (currentUndoArrayListDetail[undoArrayListDetailIndex] != "")
                                    {
                                        string[] arrayDetailColumns = currentUndoArrayListDetail[undoArrayListDetailIndex].Split(arrayParameterDelimiter);

                                        rowIndex = getNumber(arrayDetailColumns[arrayDetailColumns.Length - 1]);

                                        int matchThreadIDIndex = datagridView.GetColumnIndexByName(datagridView.COLUMNNAME_MATCHTHREADID);
                                        // For example, if the match-thread column is index 4,
                                        // sub-field 4 of the saved row becomes the match again.
                                        datagridView.AddMatch(rowIndex, getNumber(arrayDetailColumns[matchThreadIDIndex]));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            resetRedo();
        }

        /// <summary>
        /// Reverses an accept in the same way as Undo_Convert. For each row field from the last
        /// down to field 3, AddMatch gets the last sub-field as the row and the sub-field at the
        /// match-thread column's index as the thread.
        /// </summary>
        private void Undo_Accept(string[] currentUndoArrayListDetail)
        {
            if (currentUndoArrayListDetail[0] != "")
            {
                // The chart the accept was made in becomes current first.
                setVariables(currentUndoArrayListDetail);

                int rowIndex = 0;

                DataView currentDataView = getDataView();
                if (currentDataView != null)
                {
                    if (currentDataView.Count != 0)
                    {
                        IDatagridView datagridView = getDatagridView();
                        if (datagridView != null)
                        {
                            datagridView.UnselectAllRows();

                            char[] arrayParameterDelimiter = getCharParameterDelimiter();

                            for (int undoArrayListDetailIndex = currentUndoArrayListDetail.Length - 1; undoArrayListDetailIndex > 2; undoArrayListDetailIndex--)
                            {
                                if (currentUndoArrayListDetail[undoArrayListDetailIndex] != "")
                                {
                                    string[] arrayDetailColumns = currentUndoArrayListDetail[undoArrayListDetailIndex].Split(arrayParameterDelimiter);
                                    
                                    rowIndex = getNumber(arrayDetailColumns[arrayDetailColumns.Length - 1]);
                                    
                                    int matchThreadIDIndex = datagridView.GetColumnIndexByName(datagridView.COLUMNNAME_MATCHTHREADID);
                                    // The column index is taken from the current grid, so the
                                    // saved row must use that grid's column order.
                                    datagridView.AddMatch(rowIndex, getNumber(arrayDetailColumns[matchThreadIDIndex]));
                                }
                            }
                        }
                    }
                }
            }

            resetRedo();
        }

        /// <summary>
        /// Only the entry's last field is read. Its first two sub-fields give the original row and
        /// the row it was put before, and the move is reversed with one MoveRow call.
        /// </summary>
        private void Undo_MoveRow(string[] currentUndoArrayListDetail)
        {
            if (currentUndoArrayListDetail[0] != "")
            {
                int toRowIndex = 0;
                int fromRowIndex = 0;

                // The move is undone on the chart it was made in.
                setVariables(currentUndoArrayListDetail);

                DataView currentDataView = getDataView();
                if (currentDataView != null)
                {
                    if (currentDataView.Count != 0)
                    {
                        IDatagridView datagridView = getDatagridView();
                        if (datagridView != null)
                        {
                            datagridView.UnselectAllRows();
                           
                            char[] arrayParameterDelimiter1 = getCharParameterDelimiter();

                            // The last field holds where the row came from and the row it was put
                            // before (the fields before it hold the rows' data). The row stands there,
                            // or one row higher where it went down, and goes back before the row that
                            // followed it.
                            string[] arrayDetailColumns = currentUndoArrayListDetail[currentUndoArrayListDetail.Length - 1].Split(arrayParameterDelimiter1);
                            fromRowIndex = getNumber(arrayDetailColumns[0]);
                            toRowIndex = getNumber(arrayDetailColumns[1]);

                            // Moving down, from 2 to before 5, leaves the row at 4, so MoveRow(4,
                            // 2) brings it back. Moving up, from 5 to before 2, leaves it at 2,
                            // and the row that followed it is still 6, so MoveRow(2, 6) is used.
                            if (fromRowIndex < toRowIndex)
                            {
                                datagridView.MoveRow(toRowIndex - 1, fromRowIndex);
                            }
                            else
                            {
                                datagridView.MoveRow(toRowIndex, fromRowIndex + 1);
                            }
                            // As after Tools > Move Threads, the stops are numbered in the order shown.
                            datagridView.ResetRowNumbers();
                        }
                    }
                }
            }
            
            // The redo list is cleared even when field 0 was empty and nothing moved.
            resetRedo();
        }

        /// <summary>
        /// Splits the detail cell of the current row by charDelimiter. A null cell becomes
        /// "".Split, which gives one empty field, so the Undo_ methods see field 0 as "". A
        /// negative index, or one not below the table's upper bounds, gives a zero-length array.
        /// </summary>
        private string[] getUndoDetail()
        {
            char[] charDelimiter = getCharDelimiter();

            string[] arrayDetail = new string[0];

            if (undoArrayList != null)
            {
                if (!(undoCurrentActionIndex < 0 || listIndex_Action < 0))
                {
                    // Both indices are compared with the upper bound of their own dimension before
                    // the cell is read, so the table access stays in range.
                    if (undoArrayList.GetUpperBound(0) > undoCurrentActionIndex
                        && undoArrayList.GetUpperBound(1) > listIndex_Action)
                    {
                        if (undoArrayList[undoCurrentActionIndex, listIndex_Detail] == null)
                        {
                            string text = "";
                            arrayDetail = text.Split(charDelimiter);
                        }
                        else
                        {
                            arrayDetail = undoArrayList[undoCurrentActionIndex, listIndex_Detail].Split(charDelimiter);
                        }
                    }
                }
            }

            return arrayDetail;
        }

        /// <summary>
        /// Returns 0 when the index is negative, out of range, or the cell is not numeric according
        /// to the module handler. That 0 dispatches to Undo_Text.
        /// </summary>
        private int getActionIndex()
        {
            int actionIndex = 0;

            if (undoArrayList != null)
            {
                if (!(undoCurrentActionIndex < 0 || listIndex_Action < 0))
                {
                    if (undoArrayList.GetUpperBound(0) > undoCurrentActionIndex
                        && undoArrayList.GetUpperBound(1) > listIndex_Action)
                    {
                        if (IsNumber(undoArrayList[undoCurrentActionIndex, listIndex_Action]))
                        {
                            // The cell has already passed IsNumber, so Convert.ToInt32 reads it as
                            // a decimal integer.
                            actionIndex = System.Convert.ToInt32(undoArrayList[undoCurrentActionIndex, listIndex_Action]);
                        }
                    }
                }
            }

            return actionIndex;
        }

        /// <summary>
        /// Reads the grid's inventory-message flag and clears it in the same call. It pairs with
        /// setDisplayInventoryMessage, which puts the saved value back after the replay.
        /// </summary>
        private bool shouldDisplayInventoryMessage()
        {
            bool displayInventoryMessage = false;

            IDatagridView datagridView = getDatagridView();
            if (datagridView != null)
            {
                displayInventoryMessage = datagridView.m_blnDisplayInventoryMessage;
                // The flag is cleared on the grid that is current before the replay.
                datagridView.m_blnDisplayInventoryMessage = false;
            }

            return displayInventoryMessage;
        }

        /// <summary>
        /// Writes the saved flag to whichever grid is current now. Without a grid, nothing is
        /// written and the saved value is dropped.
        /// </summary>
        private void setDisplayInventoryMessage(bool displayInventoryMessage)
        {
            IDatagridView datagridView = getDatagridView();
            if (datagridView != null)
            {
                datagridView.m_blnDisplayInventoryMessage = displayInventoryMessage;
            }
        }

        /// <summary>
        /// Returns the grid edit box the module handler picked through SetControl, or null when
        /// there is none or no handler.
        /// </summary>
        private DataGridTextBox getDataGridTextBox()
        {
            DataGridTextBox currentDataGridTextBox = null;

            if (moduleUndoRedoHandler != null)
            {
                if (moduleUndoRedoHandler.currentControl_DataGridTextBox != null)
                {
                    currentDataGridTextBox = moduleUndoRedoHandler.currentControl_DataGridTextBox;
                }
            }

            return currentDataGridTextBox;
        }

        /// <summary>
        /// Linear search over the grid's read-only column list. A null list means every column is
        /// writable. For example, indexes {0, 3} and column 3 give true, while column 2 gives
        /// false.
        /// </summary>
        private bool isReadOnly(int[] columnIndexes, int columnNumber)
        {
            bool cellReadOnly = false;

            if (columnIndexes != null)
            {
                for (int columnIndex = 0; columnIndex < columnIndexes.Length; columnIndex++)
                {
                    if (columnIndexes[columnIndex] == columnNumber)
                    {
                        cellReadOnly = true;
                        break;
                    }
                }
            }

            return cellReadOnly;
        }

        /// <summary>
        /// Rebuilds one design-chart row from its saved sub-fields: 5 is the thread passed to
        /// AddRow, 15 the match passed to AddMatch, 0 the row id, and the sixth from the end the
        /// colour stop. At least sixteen sub-fields are needed. With twenty sub-fields, the stop is
        /// read from sub-field 14.
        /// </summary>
        private void AddRow_ThreadChart(string[] rowDetailArray, int rowIndex)
        {
            IDatagridView datagridView = getDatagridView();
            
            if (datagridView != null)
            {
                // AddRow makes the new row current, which is why the AddMatch call and the
                // CurrentDataRow writes below land on that row.
                datagridView.AddRow(System.Convert.ToInt32(rowDetailArray[5]));
                datagridView.AddMatch(System.Convert.ToInt32(rowDetailArray[15]));
                
                // The restored row takes back its saved id, so later saves and undos find it under
                // its old key.
                datagridView.CurrentDataRow[datagridView.COLUMNNAME_ROWID]
                    = rowDetailArray[0];
                // The old colour stop too: it stands sixth from the end (after it come the two
                // internal row numbers, the spacer column, an empty value and the row index).
                datagridView.CurrentDataRow[datagridView.COLUMNNAME_ROWNUMBER]
                    = rowDetailArray[rowDetailArray.Length - 6];
                
                // AddRow appends the row at the end of the view. Moving it from the last position
                // to rowIndex puts it back in its old place.
                // As after Tools > Move Threads, the stops and the row numbers the file is saved by
                // are then set to the order shown, once the Color Stop box Mono's grid opens on the
                // row made current is ended, where it would write its stop back later, and the edit
                // it holds the row in, where they would stay proposed values; the columns stay
                // writable for the entry's next row.
                datagridView.MoveRow(datagridView.CurrentDataView.Count - 1, rowIndex);
                // EndEdit with shouldAbort false commits the ROWNUMBER column's edit on the
                // current grid row instead of discarding it.
                datagridView.EndEdit(datagridView.TableStyles[0].GridColumnStyles[datagridView.COLUMNNAME_ROWNUMBER], datagridView.CurrentCell.RowNumber, false);
                // The currency manager's EndCurrentEdit commits the row's proposed values to the
                // table before the numbers are reset.
                datagridView.BindingContext[datagridView.DataSource, datagridView.DataMember].EndCurrentEdit();
                datagridView.ResetRowNumbers();
                datagridView.SetAllColumnsReadOnly(false);

                // Repaints the grid so the moved and renumbered row shows at once.
                datagridView.Refresh();                
            }
        }

        /// <summary>
        /// Removes the current entry: both of its cells are set to null, the redo index steps down,
        /// and the undo index steps down. For example, index 2 clears row 2 and leaves the index at
        /// 1, so the next undo reads row 1.
        /// </summary>
        public override void RemoveFromUndoList()
        {
            if (undoArrayList != null)
            {
                if (!(undoCurrentActionIndex < 0 || listIndex_Action < 0))
                {
                    if (undoArrayList.GetUpperBound(0) > undoCurrentActionIndex && undoArrayList.GetUpperBound(1) > listIndex_Action)
                    {
                        undoArrayList[undoCurrentActionIndex, listIndex_Action] = null;
                        undoArrayList[undoCurrentActionIndex, listIndex_Detail] = null;

                        if (undoArrayList.GetUpperBound(0) == 0)
                        {
                            if (moduleUndoRedoHandler != null)
                            {
                                moduleUndoRedoHandler.SetUndoEnabled(false);
                            }
                        }
                    }

                    // The action undone is the one Redo replays next: the redo list's index, which
                    // stands on the newest action done, comes down with the undo list's.
                    if (moduleUndoRedoHandler != null && moduleUndoRedoHandler.moduleRedoHandler != null)
                    {
                        // The redo index moves down whenever the undo index was not negative, even
                        // if the cells were out of range.
                        moduleUndoRedoHandler.moduleRedoHandler.DecrementRedoCurrentActionIndex();
                    }
                }
            }

            // This runs on every call, including when the index is already negative, so -1 becomes
            // -2.
            DecrementUndoCurrentActionIndex();
        }

        /// <summary>
        /// Clears rows from the top, stops at the first row whose action cell is null, disables
        /// Undo, and puts the index back to 0.
        /// </summary>
        public override void ClearUndoList()
        {
            for (int arrayIndex = 0; arrayIndex < undoArrayList.GetLength(0); arrayIndex++)
            {
                if (undoArrayList[arrayIndex, listIndex_Action] == null)
                {
                    break;
                }

                undoArrayList[arrayIndex, listIndex_Action] = null;
                undoArrayList[arrayIndex, listIndex_Detail] = null;
            }

            if (moduleUndoRedoHandler != null)
            {
                moduleUndoRedoHandler.SetUndoEnabled(false);
            }

            // After clearing, the index is 0, not -1, so the next lookup points at row 0, whose
            // cells are now null.
            undoCurrentActionIndex = 0;
        }

        /// <summary>
        /// No bound check is made here; getUndoDetail, getActionIndex and RemoveFromUndoList check
        /// the bounds when the index is used.
        /// </summary>
        public override void IncrementUndoCurrentActionIndex()
        {
            undoCurrentActionIndex = undoCurrentActionIndex + 1;
        }

        /// <summary>
        /// This can go below zero. The negative value then makes the lookups return empty results
        /// and sends Undo to the find box.
        /// </summary>
        public override void DecrementUndoCurrentActionIndex()
        {
            undoCurrentActionIndex = undoCurrentActionIndex - 1;
        }

        /// <summary>
        /// Reads fields 0 to 2 of an entry and switches to the recorded chart. For example,
        /// "2,Threads,1" sets numberOfRows 2, chartTypeID to the Threads value and chartIndex 1. If
        /// the current chart's index is 0, chart 1 is made current. An empty field 0 leaves
        /// everything unchanged.
        /// </summary>
        private void setVariables(string[] currentUndoArrayListDetail)
        {
            IChartView chartView;

            if (currentUndoArrayListDetail != null)
            {
                if (currentUndoArrayListDetail[0] != "")
                {
                    
                    // sets the global int numberOfRows, the number of rows deleted. Stored in array as string.
                    numberOfRows = 0;
                    if (currentUndoArrayListDetail.Length > 0)
                    {
                        numberOfRows = getNumber(currentUndoArrayListDetail[0]);
                    }
                   
                    // sets chartTypeID, gets the chartTypeIndex from arrayUndo and parses its value to chartTypeEnum
                    //      then converts this value to an int.
                    // this is used to FIND out which chart you are using.
                    if (currentUndoArrayListDetail.Length > 1)
                    {
                        // Enum.Parse accepts either a member name or its number, and throws on an
                        // unknown name, so field 1 must hold a valid chart type.
                        chartTypeID = (int)System.Enum.Parse(typeof(IChartView.ChartTypes),
                            currentUndoArrayListDetail[1].ToString());
                    }

                    // gets chartIndex from arrayUndo
                    // this is used to FIND which chart was converted.
                    chartIndex = 0;
                    if (currentUndoArrayListDetail.Length > 2)
                    {
                        chartIndex = getNumber(currentUndoArrayListDetail[2]);
                    }

                    chartView = getChartView();

                    // sets the chart if we are not the current chart.
                    if (chartView != null)
                    {
                        // The chart is switched only when the indices differ. The Undo_ methods
                        // fetch the grid and view only after this call.
                        if (chartView.currentChartIndex != chartIndex)
                        {
                            if (openChartsManager != null)
                            {
                                // switches to the chart using the chartIndex as the desired Index
                                openChartsManager.SetCurrentChart(chartIndex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the module handler's row-id column name, or an empty string without a handler.
        /// </summary>
        private string getRowIDColumnName()
        {
            string rowIDColumnName = "";

            if (moduleUndoRedoHandler != null)
            {
                rowIDColumnName = moduleUndoRedoHandler.GetRowIDColumnName();
            }

            return rowIDColumnName;
        }

        /// <summary>
        /// Returns the field separator for splitting an entry. Without a handler it is a comma.
        /// </summary>
        private char[] getCharDelimiter()
        {
            char[] charDelimiter = ",".ToCharArray();

            if (moduleUndoRedoHandler != null)
            {
                charDelimiter = moduleUndoRedoHandler.charDelimiter;
            }

            return charDelimiter;
        }

        /// <summary>
        /// Returns the separator for a row's sub-fields. Without a handler it is also a comma, the
        /// same as the field separator.
        /// </summary>
        private char[] getCharParameterDelimiter()
        {
            char[] charParameterDelimiter = (",".ToCharArray());

            if (moduleUndoRedoHandler != null)
            {
                charParameterDelimiter = moduleUndoRedoHandler.charParameterDelimiter;
            }

            return charParameterDelimiter;
        }

        /// <summary>
        /// Empties the redo list and disables Redo after a structural undo, so an older redo cannot
        /// replay over the restored rows.
        /// </summary>
        private void resetRedo()
        {
            if (moduleUndoRedoHandler != null)
            {
                if (moduleUndoRedoHandler.redoHandler != null)
                {
                    moduleUndoRedoHandler.redoHandler.ClearRedoList();
                }

                moduleUndoRedoHandler.SetRedoEnabled(false);
            }
        }

        /// <summary>
        /// Without a handler every text counts as not a number, which makes getActionIndex return
        /// 0.
        /// </summary>
        private bool IsNumber(string numberText)
        {
            bool isNumber = false;

            if (moduleUndoRedoHandler != null)
            {
                isNumber = moduleUndoRedoHandler.IsNumber(numberText);
            }

            return isNumber;
        }

        /// <summary>
        /// Without a handler no box is shown and DialogResult.OK is returned.
        /// </summary>
        private DialogResult displayMessage(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            DialogResult displayMessage = DialogResult.OK;

            if (moduleUndoRedoHandler != null)
            {
                displayMessage = moduleUndoRedoHandler.DisplayMessage(message, caption, messageBoxButtons);
            }

            return displayMessage;
        }

        /// <summary>
        /// Without a handler every field reads as 0, so row and thread indices default to the first
        /// row.
        /// </summary>
        private int getNumber(string numberText)
        {
            int number = 0;

            if (moduleUndoRedoHandler != null)
            {
                number = moduleUndoRedoHandler.GetNumber(numberText);
            }

            return number;
        }

        /// <summary>
        /// Returns the module whose MDI parent holds the find box, or null, in which case
        /// Undo_FindBoxText lets the undo continue.
        /// </summary>
        private easyModule getCurrentModule()
        {
            easyModule module = null;

            if (moduleUndoRedoHandler != null)
            {
                module = moduleUndoRedoHandler.GetCurrentModule();
            }

            return module;
        }

        /// <summary>
        /// Returns the current chart's data view from the module handler. Callers check it for null
        /// and for a zero count before deleting or matching rows.
        /// </summary>
        private DataView getDataView()
        {
            DataView dataView = null;

            if (moduleUndoRedoHandler != null)
            {
                dataView = moduleUndoRedoHandler.GetDataView();
            }

            return dataView;
        }

        /// <summary>
        /// Returns the current chart from the module handler. Its type decides how Undo_DeleteRow
        /// and Undo_ClearRow restore rows.
        /// </summary>
        private IChartView getChartView()
        {
            IChartView openChartView = null;
            
            if (moduleUndoRedoHandler != null)
            {
                openChartView = moduleUndoRedoHandler.GetChartView();
            }

            return openChartView;
        }

        /// <summary>
        /// Returns the current chart's grid, which every Undo_ method edits. It can change after
        /// setVariables switches chart.
        /// </summary>
        private IDatagridView getDatagridView()
        {
            IDatagridView datagridView = null;

            if (moduleUndoRedoHandler != null)
            {
                datagridView = moduleUndoRedoHandler.GetDatagridView();
            }

            return datagridView;
        }
    }
}
