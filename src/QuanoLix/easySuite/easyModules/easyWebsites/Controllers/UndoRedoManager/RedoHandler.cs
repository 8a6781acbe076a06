/*
 * Replays the most recently undone edit of a chart's grid, reading from a two-column string table
 * where each row holds an action-type number and a delimited detail string. Redo checks the next
 * row, advances the shared index, splits the detail and dispatches on the action type to one
 * method per action. Detail fields 0 to 2 give a row count, a chart type name and a chart index.
 * setVariables uses them to switch to that chart before the grid is touched, and later fields
 * describe one row each. The add and delete methods push the same detail back onto the module's
 * undo list, and most methods re-enable Redo on the way out.
 */
using System;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.UndoRedoManager
{
    /// <summary>
    /// Reads and writes the redo table and index members it inherits; entries from any open chart
    /// are replayed through the same openChartsManager, which setVariables points at the entry's
    /// chart.
    /// </summary>
    public class RedoHandler : IRedoHandler
    {
        #region Local Variables

        #region Class Objects

        /// <summary>
        /// Handlers reach the grid through currentChart here, so the chart picked by setVariables
        /// decides which grid is edited.
        /// </summary>
        private OpenChartsManager openChartsManager = null;
        /// <summary>
        /// Shared with the undo side: it supplies both delimiters, receives the re-added undo
        /// entries and switches the Undo and Redo menu states.
        /// </summary>
        public UndoRedoHandler moduleUndoRedoHandler = null;

        #endregion //Class Objects

        #region Other Variables

        /// <summary>
        /// Set by setVariables from detail fields 0, 1 and 2; they keep the values of the last
        /// entry whose field 0 was not empty.
        /// </summary>
        private int numberOfRows = 0;
        private int chartTypeID = 0;
        private int chartIndex = 0;

        #endregion /Other Variables

        #endregion //Local Variables

        #region Constructors

        /// <summary>
        /// The table gets maxActions rows of two strings, all null; a null action cell marks a row
        /// as empty, which both the redo guard and ClearRedoList rely on.
        /// </summary>
        public RedoHandler(OpenChartsManager openchartsmanager, UndoRedoHandler moduleundoredohandler)
        {
            this.redoArrayList = new string[this.maxActions, 2];
            this.openChartsManager = openchartsmanager;
            this.moduleUndoRedoHandler = moduleundoredohandler;
        }

        #endregion //Constructors
        #region Method Overrides

        /// <summary>
        /// Event-handler signature so it can be wired to a UI event; sender and e are not read.
        /// </summary>
        public override void Redo(object sender, EventArgs e)
        {
            this.performRedoAction();
        }

        /// <summary>
        /// Order is guard, advance index, split detail, dispatch, optional removal, reset
        /// isRedoing. isRedoing stays true from here until either return, and an exception from a
        /// handler leaves it true, since there is no finally.
        /// </summary>
        private void performRedoAction()
        {
            this.isRedoing = true;
            // The entry after the newest action done is the newest one undone: with none (or the index below
            // the list, after an undo cleared it), nothing is redone; a negative detail column index means the
            // list is not set up; either way nothing is replayed and isRedoing is reset before returning.
            if (redoCurrentActionIndex < -1 || this.redoArrayList[redoCurrentActionIndex + 1, listIndex_Action] == null || listIndex_Detail < 0)
            {
                // Each link of the chain is null-checked before the find control is looked up.
                if (this.openChartsManager != null)
                {
                    if (this.openChartsManager.currentModule != null)
                    {
                        // The index returned here is used directly as an index into
                        // mdiParent.Controls.
                        int controlIndex = this.openChartsManager.currentModule.getControlIndex("findTextBox");
                        // The suite has no find box of that name: the control found is cast only when it is a TextBox.
                        if (this.openChartsManager.currentModule.mdiParent != null
                            && this.openChartsManager.currentModule.mdiParent.Controls[controlIndex].GetType() == System.Type.GetType("System.Windows.Forms.TextBox"))
                        {
                            TextBox txtBox = (TextBox)this.openChartsManager.currentModule.mdiParent.Controls[controlIndex];
                        }
                    }
                }
                // The early exit resets isRedoing just as the end of the method does.
                isRedoing = false;
                return;
            }
            // The action redone is done again.
            this.IncrementRedoCurrentActionIndex();

            // A null detail becomes "".Split(...), which yields one empty string; field 0 is then
            // "", and the handlers guarded on field 0 skip their grid work.
            string[] currentDetailArray;
            if (this.redoArrayList[redoCurrentActionIndex, listIndex_Detail] == null)
            {
                string empty = "";
                currentDetailArray = empty.Split(this.moduleUndoRedoHandler.charDelimiter);
            }
            else
            {
                currentDetailArray = this.redoArrayList[redoCurrentActionIndex, listIndex_Detail].Split(this.moduleUndoRedoHandler.charDelimiter);
            }
            // The action cell holds the numeric value of an UndoRedoActionTypes member as text; a
            // non-numeric cell makes Convert.ToInt32 throw before any handler runs.
            int actionType = Convert.ToInt32(this.redoArrayList[redoCurrentActionIndex, listIndex_Action]);

            // Cleared before dispatch so RemoveFromRedoList runs only if the chosen handler sets
            // the flag.
            this.performRemoveFromRedoList = false;
            switch (actionType)
            {
                case (int)UndoRedoActionTypes.TextChange:
                    this.redo_Text(currentDetailArray);
                    break;
                case (int)UndoRedoActionTypes.AddRow:
                    this.redo_AddRow(currentDetailArray);
                    break;
                case (int)UndoRedoActionTypes.DeleteRow:
                    this.redo_DeleteRow(currentDetailArray);
                    break;
                case (int)UndoRedoActionTypes.AddMatch:
                    this.redo_AddMatch(currentDetailArray);
                    break;
                case (int)UndoRedoActionTypes.RemoveMatch:
                    this.redo_RemoveMatch(currentDetailArray);
                    break;
                case (int)UndoRedoActionTypes.ClearRows:
                    this.redo_ClearRows(currentDetailArray);
                    break;
                case (int)UndoRedoActionTypes.ConvertChart:
                    this.redo_Convert(currentDetailArray);
                    break;
                case (int)UndoRedoActionTypes.Accept:
                    this.redo_Accept(currentDetailArray);
                    break;
                // Any other type only shows a message; the index has already moved onto this
                // entry, so the next Redo looks at the one after it.
                default:
                    QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions cff = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();
                    cff.MsgBox(null, "Redo is not available for this action.", "", MessageBoxButtons.OK);
                    cff = null;
                    break;
            }

            if (this.performRemoveFromRedoList)
            {
                this.RemoveFromRedoList();
            }
            isRedoing = false;
        }

        #region redo

        /// <summary>
        /// Only asks the module handler to set its current control; the detail fields are not read
        /// and Redo is not re-enabled here.
        /// </summary>
        private void redo_Text(string[] currentRedoArrayListDetail)
        {
            this.moduleUndoRedoHandler.SetCurrentControl();
        }

        private void redo_AddRow(string[] currentRedoArrayListDetail)
        {
            // Field 0 is the row count; when it is empty nothing is replayed and only Redo is
            // re-enabled.
            if (currentRedoArrayListDetail[0] != "")
            {
                // Must run before the grid is read on the next lines, because it may switch the
                // current chart.
                setVariables(currentRedoArrayListDetail);
                int id = 0;
                IDatagridView datagridView = this.openChartsManager.currentChart.currentGrid;
                // This DAO handler is used only for SetField on the grid table and on the link
                // tables.
                QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.easyWebsitesSystemUserDAO_Handler handler = new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.easyWebsitesSystemUserDAO_Handler();

                // The rows Undo took away come back as Edit > Undo of a Delete brings a keyword or a rating back:
                // flagged back with their module links, in their place and under their id (the fields are in table
                // order, the row index last).
                for (int i = 3; i < currentRedoArrayListDetail.Length; i++)
                {
                    string[] detailData = currentRedoArrayListDetail[i].Split(this.moduleUndoRedoHandler.charParameterDelimiter);
                    // The id comes from the field at the position of the ID column in the grid's
                    // DataTable, so field order must match the table's column order.
                    id = Convert.ToInt32(detailData[datagridView.dataTable.Columns.IndexOf(datagridView.COLUMNNAME_ID)]);
                    // The grid lets go of its view while the row comes back, as in Undo_DeleteRow (Mono).
                    datagridView.SetDataBinding(null, "");
                    // Convert(..., 'System.Int32') in the DataTable filter compares the column
                    // numerically; for example, id 42 gives "... = 42". Every matching row, not
                    // just the first, is marked not deleted.
                    foreach (DataRow row in datagridView.dataTable.Select("Convert(" + datagridView.COLUMNNAME_ID + ", 'System.Int32') = " + id))
                    {
                        handler.SetField(datagridView.dataTable, row, datagridView.COLUMNNAME_ISDELETED, false);
                    }
                    datagridView.SetDataBinding(datagridView.CurrentDataView, "");
                    DataTable links = null;
                    string linkIDColumnName = "";
                    string linkDeletedColumnName = "";
                    // links stays null for chart types other than keywords and ratings, so for
                    // those only the row's own flag is reset.
                    switch (this.openChartsManager.currentChart.CurrentChartType)
                    {
                        case IChartView.ChartTypes._KeywordsGrid:
                            links = datagridView.datagridController.moduleKeywordsDataTable;
                            linkIDColumnName = new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Keywords().FIELD_MODULEKEYWORDKEYWORDID;
                            linkDeletedColumnName = "MODULEKEYWORDISDELETED";
                            break;
                        case IChartView.ChartTypes._RatingsGrid:
                            links = datagridView.datagridController.moduleRatingsDataTable;
                            linkIDColumnName = new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Ratings().FIELD_MODULERATINGRATINGID;
                            linkDeletedColumnName = "MODULERATINGISDELETED";
                            break;
                    }
                    // A keyword's links are loaded with its first delete (a keyword added has none till saved).
                    if (links != null)
                    {
                        // Link rows whose keyword or rating id column equals the row's id get
                        // their deleted flag set back to false.
                        foreach (DataRow link in links.Select("Convert(" + linkIDColumnName + ", 'System.Int32') = " + id))
                        {
                            handler.SetField(links, link, linkDeletedColumnName, false);
                        }
                    }
                }
                // id is that of the last entry processed; with no row entries (exactly three
                // fields) it stays 0.
                datagridView.CurrentID = id;
                datagridView.IsDirty = true;
                datagridView.EnableMenuItems();

                // The add goes back on the undo list: Undo takes the rows away again in this chart.
                this.moduleUndoRedoHandler.AddToUndoList((int)UndoRedoActionTypes.AddRow, this.redoArrayList[this.redoCurrentActionIndex, this.listIndex_Detail]);
                this.moduleUndoRedoHandler.SetUndoEnabled(true);
            }
            this.moduleUndoRedoHandler.SetRedoEnabled(true);
        }

        private void redo_DeleteRow(string[] currentRedoArrayListDetail)
        {
            if (currentRedoArrayListDetail[0] != "")
            {
                setVariables(currentRedoArrayListDetail);
                int currentRowIndex = 0;

                // The rows are the ones the entry records (fields in table order, the row index last), not the rows
                // chosen since: each is found by its id, as Undo_DeleteRow brings a keyword or a rating back, or at its
                // recorded index where Undo_DeleteRow added it anew (a folder).
                IDatagridView datagridView = this.openChartsManager.currentChart.currentGrid;
                // One slot per row entry, from field 3 onward; a detail of Length 5 gives two
                // indexes.
                int[] selectedRowIndexes = new int[currentRedoArrayListDetail.Length - 3];
                for (int i = 3; i < currentRedoArrayListDetail.Length; i++)
                {
                    string[] detailData = currentRedoArrayListDetail[i].Split(this.moduleUndoRedoHandler.charParameterDelimiter);
                    // Starts as the recorded index (the last field). It is replaced below by the
                    // view position of the row with the same id if that row is in CurrentDataView;
                    // when ids repeat, the last matching position wins.
                    selectedRowIndexes[i - 3] = Convert.ToInt32(detailData[detailData.Length - 1]);
                    for (int j = 0; j < datagridView.CurrentDataView.Count; j++)
                    {
                        // Ids are compared as strings: the view cell's ToString against the raw
                        // field text.
                        if (datagridView.CurrentDataView[j][datagridView.COLUMNNAME_ID].ToString() == detailData[datagridView.dataTable.Columns.IndexOf(datagridView.COLUMNNAME_ID)])
                        {
                            selectedRowIndexes[i - 3] = j;
                        }
                    }
                }
                // Sorted ascending before DeleteRows gets them, so {4, 2} becomes {2, 4}.
                Array.Sort(selectedRowIndexes);
                // The rows go as by Tools > Delete Row: the current row set back first, the highest index first.
                datagridView.DeleteRows(selectedRowIndexes);

                // currentRowIndex is still 0 here, so GetNextRowIndex receives -1, and its result
                // becomes the current row.
                int rowCount = this.moduleUndoRedoHandler.GetNextRowIndex(currentRowIndex - 1);

                this.openChartsManager.currentChart.currentGrid.SetCurrentRow(rowCount);
                // The menus follow the deleted rows as after Tools > Delete Row: Save is lit.
                this.openChartsManager.currentChart.currentGrid.EnableMenuItems();

                // The delete goes back on the undo list: Undo restores the rows again in this chart.
                this.moduleUndoRedoHandler.AddToUndoList((int)UndoRedoActionTypes.DeleteRow, this.redoArrayList[this.redoCurrentActionIndex, this.listIndex_Detail]);
                this.moduleUndoRedoHandler.SetUndoEnabled(true);
            }
            this.moduleUndoRedoHandler.SetRedoEnabled(true);
        }

        private void redo_AddMatch(string[] currentRedoArrayListDetail)
        {
            if (currentRedoArrayListDetail[0] != "")
            {
                setVariables(currentRedoArrayListDetail);
                // The chart is switched first, then the grid records its current selection.
                this.openChartsManager.currentChart.currentGrid.setCurrentSelectedRows();

                if (this.openChartsManager.currentChart.currentGrid.CurrentDataView.Count > 0)
                {
                    // Walks row entries from the last one down to field 3, skipping empty ones,
                    // and splits each into its fields.
                    for (int i = currentRedoArrayListDetail.Length - 1; i > 2; i--)
                    {
                        if (currentRedoArrayListDetail[i] != "")
                        {
                            string[] detailData = currentRedoArrayListDetail[i].Split(this.moduleUndoRedoHandler.charParameterDelimiter);
                        }
                    }
                }
            }
            this.moduleUndoRedoHandler.SetRedoEnabled(true);
        }

        /// <summary>
        /// Remove the match from the selected rows
        /// </summary>
        private void redo_RemoveMatch(string[] currentRedoArrayListDetail)
        {
            if (currentRedoArrayListDetail[0] != "")
            {
                // Unlike the add and delete handlers, this one takes its rows from the grid's
                // current selection, not from the entry's row fields; the entry only supplies the
                // chart.
                setVariables(currentRedoArrayListDetail);
                int currentRowIndex = 0;
                if (this.openChartsManager.currentChart.currentGrid.CurrentDataView.Count > 0)
                {
                    this.openChartsManager.currentChart.currentGrid.setCurrentSelectedRows();
                    int[] selectedRowIndexes = this.openChartsManager.currentChart.currentGrid.currentSelectedRowIndexes;

                    // The selection is walked last element first, so the row set current
                    // afterwards is selectedRowIndexes[0], or 0 if the selection is empty.
                    for (int i = selectedRowIndexes.Length - 1; i >= 0; i--)
                    {
                        currentRowIndex = selectedRowIndexes[i];
                        this.openChartsManager.currentChart.currentGrid.RemoveMatch(currentRowIndex);
                    }

                    this.openChartsManager.currentChart.currentGrid.unselectAllRows();
                    this.openChartsManager.currentChart.currentGrid.SetCurrentRow(currentRowIndex);
                }
            }
            this.moduleUndoRedoHandler.SetRedoEnabled(true);
        }

        /// <summary>
        /// Clear all rows of the current grid
        /// </summary>
        private void redo_ClearRows(string[] currentRedoArrayListDetail)
        {
            // No chart switch and no guard on field 0: this clears the grid of whatever chart is
            // current, and the detail is ignored.
            this.openChartsManager.currentChart.currentGrid.ClearRows();
            this.moduleUndoRedoHandler.SetRedoEnabled(true);
        }

        /// <summary>
        /// Redo is ignored for a convert chart
        /// </summary>
        /// <remarks>Redo for convert chart is meaningless</remarks>
        private void redo_Convert(string[] currentRedoArrayListDetail)
        {
            // Needs at least five detail fields with numbers at positions 2 and 4; otherwise
            // indexing or Convert.ToInt32 throws. The grid is not changed, and Redo is not
            // re-enabled here.
            int[] viewIndexes = new int[1];
            int[] tableIndexes = new int[1];

            viewIndexes[0] = Convert.ToInt32(currentRedoArrayListDetail[2]);
            tableIndexes[0] = Convert.ToInt32(currentRedoArrayListDetail[4]);

            // Kept false, so the entry is not removed from the redo list although the index has
            // moved onto it.
            this.performRemoveFromRedoList = false;
        }

        private void redo_Accept(string[] currentRedoArrayListDetail)
        {
            if (currentRedoArrayListDetail[0] != "")
            {
                setVariables(currentRedoArrayListDetail);
                int currentRowIndex = 0;
                if (this.openChartsManager.currentChart.currentGrid.CurrentDataView.Count > 0)
                {
                    // Clears the selection, then reads the row index (last field) of each
                    // non-empty entry, last to first, so currentRowIndex ends as the index of the
                    // first non-empty entry.
                    this.openChartsManager.currentChart.currentGrid.unselectAllRows();
                    for (int i = currentRedoArrayListDetail.Length - 1; i > 2; i--)
                    {
                        if (currentRedoArrayListDetail[i] != "")
                        {
                            string[] detailData = currentRedoArrayListDetail[i].Split(this.moduleUndoRedoHandler.charParameterDelimiter);
                            currentRowIndex = Convert.ToInt32(detailData[detailData.Length - 1]);
                        }
                    }
                }
            }
            this.moduleUndoRedoHandler.SetRedoEnabled(true);
        }

        /// <summary>
        /// Each entry's last two fields are two row indexes; MoveRow gets the last field first and
        /// the one before it second, with entries taken last to first after the selection is
        /// cleared.
        /// </summary>
        private void redo_MoveRow(string[] currentRedoArrayListDetail)
        {
            if (currentRedoArrayListDetail[0] != "")
            {
                setVariables(currentRedoArrayListDetail);
                int currentRowIndex_0 = 0;
                int currentRowIndex_1 = 0;
                if (this.openChartsManager.currentChart.currentGrid.CurrentDataView.Count > 0)
                {
                    this.openChartsManager.currentChart.currentGrid.unselectAllRows();
                    for (int i = currentRedoArrayListDetail.Length - 1; i > 2; i--)
                    {
                        if (currentRedoArrayListDetail[i] != "")
                        {
                            string[] detailData = currentRedoArrayListDetail[i].Split(this.moduleUndoRedoHandler.charParameterDelimiter);
                            currentRowIndex_0 = Convert.ToInt32(detailData[detailData.Length - 2]);
                            currentRowIndex_1 = Convert.ToInt32(detailData[detailData.Length - 1]);
                            this.openChartsManager.currentChart.currentGrid.MoveRow(currentRowIndex_1, currentRowIndex_0);
                        }
                    }
                }
            }
            this.moduleUndoRedoHandler.SetRedoEnabled(true);
        }

        #endregion#End of redo

        /// <summary>
        /// Empties the entry at the current index and steps back one. For example, at index 0 row 0
        /// is emptied, Redo is disabled because row 0 column 0 is now null, and the index becomes
        /// -1. At -1 or lower nothing happens.
        /// </summary>
        public override void RemoveFromRedoList()
        {
            if (this.redoCurrentActionIndex >= 0)
            {
                this.redoArrayList[this.redoCurrentActionIndex, this.listIndex_Action] = null;
                this.redoArrayList[this.redoCurrentActionIndex, this.listIndex_Detail] = null;
                // Row 0, column 0 decides whether Redo stays enabled: an empty first row is read
                // as an empty list.
                if (redoArrayList[0, 0] == null)
                {
                    moduleUndoRedoHandler.SetRedoEnabled(false);
                }

                DecrementRedoCurrentActionIndex();
            }
        }

        /// <summary>
        /// Clear out the redo list
        /// </summary>
        public override void ClearRedoList()
        {
            // Stops at the first empty action cell, so only rows filled contiguously from row 0
            // are cleared.
            for (int i = 0; i < this.redoArrayList.GetLength(0); i++)
            {
                if (this.redoArrayList[i, this.listIndex_Action] == null)
                {
                    break;
                }
                this.redoArrayList[i, this.listIndex_Action] = null;
                this.redoArrayList[i, this.listIndex_Detail] = null;
            }
            this.moduleUndoRedoHandler.SetRedoEnabled(false);
            // The index becomes 0, not -1, so performRedoAction next checks row 1.
            this.redoCurrentActionIndex = 0;
        }

        /// <summary>
        /// No bounds check here; performRedoAction checks the index and the next row before calling
        /// this.
        /// </summary>
        public override void IncrementRedoCurrentActionIndex()
        {
            this.redoCurrentActionIndex++;
        }

        /// <summary>
        /// No lower bound; performRedoAction's guard returns early for any index below -1.
        /// </summary>
        public override void DecrementRedoCurrentActionIndex()
        {
            this.redoCurrentActionIndex--;
        }

        #endregion //Method Overrides
        #region Variable setters

        /// <summary>
        /// Field 0 is the row count, field 1 a ChartTypes member name, and field 2 the chart index.
        /// </summary>
        private void setVariables(string[] currentRedoArrayListDetail)
        {
            if (currentRedoArrayListDetail[0] != "")
            {
                this.numberOfRows = Convert.ToInt32(currentRedoArrayListDetail[0]);
                // Enum.Parse takes the member name as text (a numeric string also parses); an
                // undefined name throws ArgumentException.
                this.chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), currentRedoArrayListDetail[1].ToString());
                this.chartIndex = Convert.ToInt32(currentRedoArrayListDetail[2]);

                // The action is redone in the chart it was done in, as UndoHandler.setVariables undoes it there.
                if (openChartsManager.currentChart.currentChartIndex != chartIndex)
                {
                    this.openChartsManager.SetCurrentChart(chartIndex);
                }
            }
        }

        #endregion //Variable setters

        #region Overriden Functions

        /// <summary>
        /// Each helper from here on delegates to moduleUndoRedoHandler and falls back to a default
        /// when it is null: null, false, DialogResult.OK, 0 or a comma.
        /// </summary>
        private easyModule getCurrentModule()
        {
            easyModule curEasyModule = null;
            if (this.moduleUndoRedoHandler != null)
            {
                curEasyModule = this.moduleUndoRedoHandler.GetCurrentModule();
            }
            return curEasyModule;
        }

        private DataView getDataView()
        {
            DataView curDataView = null;
            if (this.moduleUndoRedoHandler != null)
            {
                curDataView = this.moduleUndoRedoHandler.GetDataView();
            }
            return curDataView;
        }
        private IChartView getChartView()
        {
            IChartView curChartView = null;
            if (this.moduleUndoRedoHandler != null)
            {
                curChartView = this.moduleUndoRedoHandler.GetChartView();
            }
            return curChartView;
        }
        private IDatagridView getDatagridView()
        {
            IDatagridView curDatagridView = null;
            if (this.moduleUndoRedoHandler != null)
            {
                curDatagridView = this.moduleUndoRedoHandler.GetDatagridView();
            }
            return curDatagridView;
        }

        private Boolean IsNumber(string numberText)
        {
            bool isNumber = false;
            if (this.moduleUndoRedoHandler != null)
            {
                isNumber = this.moduleUndoRedoHandler.IsNumber(numberText);
            }
            return isNumber;
        }

        private DialogResult displayMessage(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            DialogResult messageReturn = DialogResult.OK;
            if (this.moduleUndoRedoHandler != null)
            {
                messageReturn = this.moduleUndoRedoHandler.DisplayMessage(message, caption, messageBoxButtons);
            }
            return messageReturn;
        }

        /// <summary>
        /// Get the numeric portion of the string that is passed in the numberText value
        /// </summary>
        /// <param name="numberText">The numberText</param>
        private int getNumber(string numberText)
        {
            int number = 0;
            if (this.moduleUndoRedoHandler != null)
            {
                number = this.moduleUndoRedoHandler.GetNumber(numberText);
            }
            return number;
        }

        /// <summary>
        /// Both delimiter helpers fall back to a single comma, while performRedoAction reads the
        /// module handler's delimiters directly.
        /// </summary>
        private char[] getCharDelimiter()
        {
            char[] charDelimiter = ",".ToCharArray();
            if (this.moduleUndoRedoHandler != null)
            {
                charDelimiter = this.moduleUndoRedoHandler.charDelimiter;
            }
            return charDelimiter;
        }
        private char[] getCharParameterDelimiter()
        {
            char[] charParameterDelimiter = ",".ToCharArray();
            if (this.moduleUndoRedoHandler != null)
            {
                charParameterDelimiter = this.moduleUndoRedoHandler.charParameterDelimiter;
            }
            return charParameterDelimiter;
        }

        #endregion //Overriden Functions
    }
}
