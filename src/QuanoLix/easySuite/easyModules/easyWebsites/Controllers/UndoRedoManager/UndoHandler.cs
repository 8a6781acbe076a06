/*
 * Undoes the newest entry of a two-column undo list against the chart grids that OpenChartsManager
 * keeps open. Each row of the list holds an action code and a detail string split by the module's
 * delimiters. performUndoAction removes the entry through RemoveFromUndoList, which also steps
 * back the redo index, and then passes the split detail to one handler per action code. Most
 * handlers first give the detail header (row count, chart type name, chart index) to setVariables,
 * which switches the current chart so that the grid calls after it act on the chart the action was
 * recorded in. When the list is empty, a focused find text box gets its own Undo instead.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Forms;
using System.Text;
using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.UndoRedoManager
{
    /// <summary>
    /// Fields such as undoArrayList, undoCurrentActionIndex, listIndex_Action, listIndex_Detail and
    /// isUndoing are inherited from IUndoHandler. The override keyword on its methods shows that
    /// IUndoHandler is a base class and not an interface.
    /// </summary>
    public class UndoHandler : IUndoHandler
    {
        /// <summary>
        /// Supplies the current module, chart and grid; setVariables changes its current chart
        /// before a handler touches the grid.
        /// </summary>
        OpenChartsManager openChartsManager;
        /// <summary>
        /// Set by setVariables from header entry [0] of a detail.
        /// </summary>
        int numberOfRows = 0;
        /// <summary>
        /// Set by setVariables from header entry [1], the chart type name parsed to its enum value.
        /// </summary>
        int chartTypeID = 0;
        /// <summary>
        /// Set by setVariables from header entry [2]; compared with the current chart index to
        /// decide whether to switch charts.
        /// </summary>
        int chartIndex = 0;
        /// <summary>
        /// Gives the delimiters, the control being edited, the redo handler and the Undo/Redo
        /// enable switches to every handler here.
        /// </summary>
        UndoRedoHandler moduleUndoRedoHandler;

        /// <summary>
        /// Both collaborators are kept as given and are read on each undo, so they must be set up
        /// before the first Undo.
        /// </summary>
        public UndoHandler(OpenChartsManager openchartsmanager, UndoRedoHandler moduleundoredohandler) 
            : base()
        {
            // One row per recordable action and two columns, addressed by listIndex_Action and
            // listIndex_Detail; maxActions comes from the base class.
            undoArrayList = new string[maxActions, 2];
            openChartsManager = openchartsmanager;
            moduleUndoRedoHandler = moduleundoredohandler;
        }

        /// <summary>
        /// Fits an event handler signature so it can be wired straight to a menu or button; sender
        /// and e are not read.
        /// </summary>
        public override void Undo(object sender, EventArgs e)
        {
            performUndoAction();
        }


        /// <summary>
        /// The single undo step: it pops the newest entry, decodes it and dispatches it, and
        /// Undo_Text may call it again to skip an entry whose row is gone.
        /// </summary>
        private void performUndoAction()
        {
            int index;
            TextBox tb;
            // The normal path and the empty-list return both reset this flag, so it is true only
            // while an undo runs.
            isUndoing = true;
            // Read again on each undo, so a change of column name in the module takes effect on
            // the next call.
            rowIDColumnName = moduleUndoRedoHandler.GetRowIDColumnName();

            // A negative action or detail index means nothing is left to undo; only the find box's
            // own text undo can happen then.
            if (undoCurrentActionIndex < 0 || listIndex_Detail < 0) 
            {
                // Stays 0 when there is no current module, though the Controls lookup below needs
                // a module and is skipped in that case.
                index = 0;

                if (openChartsManager != null 
                    && openChartsManager.currentModule != null)
                {
                    index = openChartsManager.currentModule.getControlIndex("findTextBox");

                    // The suite has no find box of that name: the control found is cast only when it is a TextBox.
                    if (openChartsManager.currentModule.mdiParent != null
                        && openChartsManager.currentModule.mdiParent.Controls[index].GetType() == System.Type.GetType("System.Windows.Forms.TextBox"))
                    {
                        tb = (TextBox)openChartsManager.currentModule.mdiParent.Controls[index];

                        // The find box's undo runs only when it has focus, so an Undo issued from
                        // elsewhere with an empty list does nothing.
                        if (tb.Focused)
                        {
                            tb.Undo();
                        }
                    }
                }
                isUndoing = false;

                return;
            }
            
            // A null detail slot becomes "".Split(...), which yields a one-element array [""]; the
            // handlers test entry [0] against "" and then skip their grid work.
            String[] currentUndoArrayListDetail;
            if (undoArrayList[undoCurrentActionIndex, listIndex_Detail] == null)
            {
                currentUndoArrayListDetail = "".Split(moduleUndoRedoHandler.charDelimiter);
            }
            else
            {
                currentUndoArrayListDetail = undoArrayList[undoCurrentActionIndex, listIndex_Detail].Split(moduleUndoRedoHandler.charDelimiter);
            }

            // The action code is stored as text; Convert.ToInt32 on a null string gives 0.
            int currentUndoActionIndex = Convert.ToInt32(undoArrayList[undoCurrentActionIndex, listIndex_Action]);

            // The entry is popped before dispatch, so undoCurrentActionIndex already points at the
            // next older entry when a handler runs. This is what lets the recursive call in
            // Undo_Text reach that entry.
            RemoveFromUndoList();

            switch (currentUndoActionIndex)
            {
                case ((int)(UndoActions.Text)):
                    Undo_Text(currentUndoArrayListDetail);
                    break;
                case ((int)(UndoActions.AddRow)):
                    Undo_AddRow(currentUndoArrayListDetail);
                    break;
                case ((int)(UndoActions.Delete)):
                    Undo_DeleteRow(currentUndoArrayListDetail);
                    break;
                case ((int)(UndoActions.Link)):
                    Undo_AddMatch(currentUndoArrayListDetail);
                    break;
                case ((int)(UndoActions.UnLink)):
                    Undo_RemoveMatch(currentUndoArrayListDetail);
                    break;
                case ((int)(UndoActions.ClearList)):
                    Undo_ClearRows(currentUndoArrayListDetail);
                    break;
                case ((int)(UndoActions.Convert)):
                    Undo_Convert(currentUndoArrayListDetail);
                    break;
                case ((int)(UndoActions.Accept)):
                    Undo_Accept(currentUndoArrayListDetail);
                    break;
                case ((int)(UndoActions.MoveRow)):
                    Undo_MoveRow(currentUndoArrayListDetail);
                    break;
                // The entry has already been removed by this point, so an unknown action code is
                // dropped after the message is shown.
                default:
                    CommonFormFunctions cff = new CommonFormFunctions();
                    cff.MsgBox(null, "Undo is not available for this action.", "", MessageBoxButtons.OK);
                    cff = null;

                    break;
            }


            isUndoing = false;
        }

        /// <summary>
        /// Two cases: a plain TextBox chosen by SetCurrentControl, or else a grid cell's edit box
        /// located by the detail's [row, column] pair.
        /// </summary>
        private void Undo_Text(String[] currentUndoArrayListDetail)
        {
            // Sets currentControl_TextBox or leaves it null; ClearCurrentControls at the end
            // releases whichever control was chosen.
            moduleUndoRedoHandler.SetCurrentControl();
            bool isReadOnly = false;

            //Control Text (TextBox)
            if (moduleUndoRedoHandler.currentControl_TextBox != null)
            {
                if (moduleUndoRedoHandler.currentControl_TextBox.CanUndo)
                {
                    moduleUndoRedoHandler.currentControl_TextBox.Undo();
                    // TextBoxBase.Undo swaps between the last two states, so clearing its buffer
                    // stops a second Undo from bringing the edit back.
                    moduleUndoRedoHandler.currentControl_TextBox.ClearUndo();
                }

                moduleUndoRedoHandler.currentControl_TextBox.Focus();
            }

            //DataGridView Cell Text  (DataGridTextBox)
            else
            {
                // The cell path needs exactly a row and a column, e.g. ["4","2"]; any other shape
                // leaves without touching a cell.
                if (currentUndoArrayListDetail.Length != 2)
                {
                    return;
                }

                // Both values index the grid: [0] is the row in CurrentDataView and [1] is the
                // column.
                moduleUndoRedoHandler.SetControl(Convert.ToInt32(currentUndoArrayListDetail[0]), Convert.ToInt32(currentUndoArrayListDetail[1]));

                if (moduleUndoRedoHandler.currentControl_DataGridTextBox != null)
                {
                    if (moduleUndoRedoHandler.currentControl_DataGridTextBox.CanUndo)
                    {
                        moduleUndoRedoHandler.currentControl_DataGridTextBox.Undo();
                        moduleUndoRedoHandler.currentControl_DataGridTextBox.ClearUndo();
                    }
                    else
                    {
                        //clear text
                        moduleUndoRedoHandler.currentControl_DataGridTextBox.ResetText();

                        // The recorded row no longer exists in the view (row 5 while the view
                        // holds rows 0 to 4). This entry is then passed over and the next older
                        // one is undone by calling performUndoAction again.
                        if (Convert.ToInt32(currentUndoArrayListDetail[0]) >= 
                            openChartsManager.currentChart.currentGrid.CurrentDataView.Count)
                        {
                            this.performUndoAction();
                        }
                        else
                        {
                            DataRowView dr1 = openChartsManager.currentChart.currentGrid.CurrentDataView[
                                            Convert.ToInt32(currentUndoArrayListDetail[0])];


                            // After ResetText the box holds an empty string. A cell with "abc"
                            // therefore differs and is set to "" unless its column is listed as
                            // read-only.
                            if (dr1[Convert.ToInt32(currentUndoArrayListDetail[1])].ToString()
                                    != moduleUndoRedoHandler.currentControl_DataGridTextBox.Text)
                            {
                                // A null list means that no column is protected, and the write
                                // goes ahead.
                                if (openChartsManager.currentChart.currentGrid.readOnlyColumnIndexes != null)
                                {
                                    for (int i = 0; i < openChartsManager.currentChart.currentGrid.readOnlyColumnIndexes.Length; i++)
                                    {
                                        if (openChartsManager.currentChart.currentGrid.readOnlyColumnIndexes[i] == Convert.ToInt32(currentUndoArrayListDetail[1]))
                                        {
                                            isReadOnly = true;
                                            break;
                                        }
                                    }
                                }

                                if (!isReadOnly)
                                {
                                    dr1[Convert.ToInt32(currentUndoArrayListDetail[1])] = moduleUndoRedoHandler.currentControl_DataGridTextBox.Text;
                                }
                            }
                        }


                    }
                }

                // Checked again because SetControl in the cell path may have left no edit box.
                if (moduleUndoRedoHandler.currentControl_DataGridTextBox != null)
                {
                    moduleUndoRedoHandler.currentControl_DataGridTextBox.Focus();
                }
            }


            moduleUndoRedoHandler.ClearCurrentControls();
        }

        /// <summary>
        /// Takes away the rows an add recorded. Layout: [0] row count, [1] chart type name, [2]
        /// chart index, then one entry per row whose fields (in the table's column order) are split
        /// by charParameterDelimiter and whose last field is the row index.
        /// </summary>
        private void Undo_AddRow(String[] currentUndoArrayListDetail)
        {
            // An empty count means the detail slot was null, and the grid is left as it is.
            if (currentUndoArrayListDetail[0] != "")
            {
                // Must run before the grid is read, since it may switch the current chart.
                this.setVariables(currentUndoArrayListDetail);
                IDatagridView dgv = openChartsManager.currentChart.currentGrid;

                // The rows added go as Edit > Redo of a Delete takes rows away: each found by its id where the grid
                // shows it (added anew here, each came in twice).
                System.Collections.ArrayList rowIndexes = new System.Collections.ArrayList();
                for (int i = 3; i < currentUndoArrayListDetail.Length; i++)
                {
                    // Each row entry is split into fields laid out in the order of the table's
                    // columns.
                    String[] wb = currentUndoArrayListDetail[i].Split(moduleUndoRedoHandler.charParameterDelimiter);
                    for (int j = 0; j < dgv.CurrentDataView.Count; j++)
                    {
                        // The id is compared as text with the entry's field at the id column's
                        // table position. Every view row holding that id is collected, so a
                        // repeated id yields several indexes.
                        if (dgv.CurrentDataView[j][dgv.COLUMNNAME_ID].ToString() == wb[dgv.dataTable.Columns.IndexOf(dgv.COLUMNNAME_ID)])
                        {
                            rowIndexes.Add(j);
                        }
                    }
                }
                // The indexes are sorted into ascending order and handed to DeleteRows as one int
                // array, so the rows go in a single call.
                rowIndexes.Sort();
                if (rowIndexes.Count > 0)
                {
                    dgv.DeleteRows((int[])rowIndexes.ToArray(typeof(int)));
                }
                // Runs whenever the detail is not empty, even when no row matched.
                dgv.EnableMenuItems();
            }
            // Undo stays enabled whether or not any row was taken away.
            this.moduleUndoRedoHandler.SetUndoEnabled(true);
        }

        /// <summary>
        /// Re-inserts deleted rows using the same detail layout as Undo_AddRow, walked in reverse order.
        /// </summary>
        private void Undo_DeleteRow(String[] currentUndoArrayListDetail)
        {
            // The walk runs from the last entry down to index 3, so the final value comes from
            // entry 3, the first row recorded; SetCurrentRow later uses it.
            int rowIndex = 0;
            IDatagridView dgv = null;

            if (currentUndoArrayListDetail[0] != "")
            {
                this.setVariables(currentUndoArrayListDetail);

                if (openChartsManager.currentChart != null)
                {
                    // The grid is taken once setVariables has switched to the chart the Delete was done in.
                    dgv = openChartsManager.currentChart.currentGrid;
                    // The selection is cleared and every column is made writable before the
                    // deleted flags are reset.
                    openChartsManager.currentChart.currentGrid.unselectAllRows();
                    openChartsManager.currentChart.currentGrid.setAllColumnsReadOnly(false);

                    // The entries are walked in reverse down to index 3; entries 0 to 2 are the
                    // header.
                    for (int i = currentUndoArrayListDetail.Length - 1; i > 2; i--)
                    {
                        String[] wb = currentUndoArrayListDetail[i].Split(moduleUndoRedoHandler.charParameterDelimiter);
                        // The last field of each row entry is the row's index in the grid.
                        rowIndex = Convert.ToInt32(wb[wb.Length - 1]);

                        // Chart types with no case here leave the row untouched, but the current
                        // row is still set afterwards.
                        switch (openChartsManager.currentChart.CurrentChartType)
                        {
                            case (IChartView.ChartTypes.CategoryItemsGrid):
                                easyWebsites.SystemUserDAO.CategoryItems cItems = 
                                    new easyWebsites.SystemUserDAO.CategoryItems();
                                easyWebsites.SystemUserDAO.easyWebsitesSystemUserDAO_Handler itemHandler =
                                    new easyWebsites.SystemUserDAO.easyWebsitesSystemUserDAO_Handler();

                                // The deleted category itself comes back, as a rating does, in its place and under
                                // its id (added anew, it was stored as a copy under a new id beside the category left
                                // deleted).
                                int categoryItemID = Convert.ToInt32(wb[dgv.dataTable.Columns.IndexOf(cItems.FIELD_CATEGORYITEMID)]);
                                // The binding is dropped around SetField for the same reason given
                                // for keywords below, and restored to CurrentDataView afterwards.
                                dgv.SetDataBinding(null, "");
                                itemHandler.SetField(dgv.dataTable, cItems.Find(dgv.dataTable, categoryItemID), cItems.FIELD_CATEGORYITEMISDELETED, false);
                                dgv.SetDataBinding(dgv.CurrentDataView, "");
                                // Marks the grid as changed so that the restored flag is treated
                                // as unsaved.
                                dgv.IsDirty = true;

                                cItems = null;
                                break;
                            case (IChartView.ChartTypes.KeywordsGrid):
                                easyWebsites.SystemUserDAO.Keywords kwrds = 
                                    new easyWebsites.SystemUserDAO.Keywords();
                                easyWebsites.SystemUserDAO.easyWebsitesSystemUserDAO_Handler handler =
                                    new easyWebsites.SystemUserDAO.easyWebsitesSystemUserDAO_Handler();

                                // The deleted keyword itself comes back with its module link: both
                                // were only marked deleted (the row's fields are in table order).
                                int keywordID = Convert.ToInt32(wb[dgv.dataTable.Columns.IndexOf(kwrds.FIELD_KEYWORDID)]);
                                // The grid lets go of its view while the keyword comes back: under Mono a grid
                                // bound to a view that went empty lays out none of the rows that come back, and
                                // the current row set on one ended in IndexOutOfRange.
                                dgv.SetDataBinding(null, "");
                                // Find locates the keyword's row by id in the full table, which
                                // includes rows hidden as deleted, and clears its deleted flag.
                                handler.SetField(dgv.dataTable, kwrds.Find(dgv.dataTable, keywordID), kwrds.FIELD_KEYWORDISDELETED, false);
                                dgv.SetDataBinding(dgv.CurrentDataView, "");
                                // Module links sit in a separate table owned by the grid's
                                // controller.
                                DataTable links = dgv.datagridController.moduleKeywordsDataTable;
                                // The filter converts the link's keyword-id column to Int32 so the
                                // match is numeric, e.g. "Convert(<column>, 'System.Int32') = 12".
                                // Every matching link has its deleted flag cleared.
                                foreach (DataRow link in links.Select("Convert(" + kwrds.FIELD_MODULEKEYWORDKEYWORDID + ", 'System.Int32') = " + keywordID))
                                {
                                    handler.SetField(links, link, "MODULEKEYWORDISDELETED", false);
                                }
                                dgv.IsDirty = true;
                                kwrds = null;
                                break;
                            case (IChartView.ChartTypes.Ratings):
                                easyWebsites.SystemUserDAO.Ratings ratings = 
                                    new easyWebsites.SystemUserDAO.Ratings();
                                easyWebsites.SystemUserDAO.easyWebsitesSystemUserDAO_Handler ratingHandler =
                                    new easyWebsites.SystemUserDAO.easyWebsitesSystemUserDAO_Handler();

                                // The deleted rating itself comes back with its module link, as a keyword does, in
                                // its place and under its id (added anew, it went to the grid's index in the table,
                                // whose deleted rows are hidden, and Redo did not find it).
                                int ratingID = Convert.ToInt32(wb[dgv.dataTable.Columns.IndexOf(ratings.FIELD_RATINGID)]);
                                // The binding is released and restored around SetField here as
                                // well, as in the keyword case.
                                dgv.SetDataBinding(null, "");
                                ratingHandler.SetField(dgv.dataTable, ratings.Find(dgv.dataTable, ratingID), ratings.FIELD_RATINGISDELETED, false);
                                dgv.SetDataBinding(dgv.CurrentDataView, "");
                                DataTable ratingLinks = dgv.datagridController.moduleRatingsDataTable;
                                // Same numeric filter as for keywords, applied to the rating links
                                // table.
                                foreach (DataRow link in ratingLinks.Select("Convert(" + ratings.FIELD_MODULERATINGRATINGID + ", 'System.Int32') = " + ratingID))
                                {
                                    ratingHandler.SetField(ratingLinks, link, "MODULERATINGISDELETED", false);
                                }
                                dgv.IsDirty = true;
                                ratings = null;
                                break;
                        }
                    }
                    // Runs once after the loop with the first recorded row's index, and only when
                    // a chart was current.
                    openChartsManager.currentChart.currentGrid.SetCurrentRow(rowIndex);
                }
            }

            // The delete stays on the redo list: Redo deletes the rows again.
        }

        /// <summary>
        /// Switches to the recorded chart and clears the selection when the grid shows rows.
        /// Entries past the header are read only for their last field. The redo list is then
        /// emptied and Redo disabled, so a Link that was undone cannot be redone.
        /// </summary>
        private void Undo_AddMatch(String[] currentUndoArrayListDetail)
        {
            int rowIndex;

            if (currentUndoArrayListDetail[0] != "")
            {
                this.setVariables(currentUndoArrayListDetail);
                rowIndex = 0;

                if (openChartsManager.currentChart.currentGrid.CurrentDataView.Count != 0)
                {
                    openChartsManager.currentChart.currentGrid.unselectAllRows();
                    for (int i = currentUndoArrayListDetail.Length - 1; i > 2; i--)
                    {
                        if (currentUndoArrayListDetail[i] != "")
                        {
                            String[] wb = currentUndoArrayListDetail[i].Split(moduleUndoRedoHandler.charParameterDelimiter);
                            rowIndex = Convert.ToInt32(wb[wb.Length - 1]);
                        }
                    }
                }
            }
            // Runs even when the detail was empty, so any undo of this action discards all pending
            // redos.
            this.moduleUndoRedoHandler.redoHandler.ClearRedoList();
            this.moduleUndoRedoHandler.SetRedoEnabled(false);
        }

        /// <summary>
        /// Follows the same steps as Undo_AddMatch: chart switch, selection cleared, a read of each
        /// entry's last field, and the redo list emptied with Redo disabled.
        /// </summary>
        private void Undo_RemoveMatch(String[] currentUndoArrayListDetail)
        {
            int rowIndex;

            if (currentUndoArrayListDetail[0] != "")
            {
                this.setVariables(currentUndoArrayListDetail);
                rowIndex = 0;

                if (openChartsManager.currentChart.currentGrid.CurrentDataView.Count != 0)
                {
                    openChartsManager.currentChart.currentGrid.unselectAllRows();
                    for (int i = currentUndoArrayListDetail.Length - 1; i > 2; i--)
                    {
                        if (currentUndoArrayListDetail[i] != "")
                        {
                            String[] wb = currentUndoArrayListDetail[i].Split(moduleUndoRedoHandler.charParameterDelimiter);
                            rowIndex = Convert.ToInt32(wb[wb.Length - 1]);
                        }
                    }
                }
            }
            // Runs whatever the detail held, as in Undo_AddMatch.
            this.moduleUndoRedoHandler.redoHandler.ClearRedoList();
            this.moduleUndoRedoHandler.SetRedoEnabled(false);
        }

        /// <summary>
        /// Detail for a cleared list, as a Delete records it: [0] is the row count, [1] the chart
        /// type, [2] the chart index, and entries from index 3 each hold one row.
        /// </summary>
        private void Undo_ClearRows(String[] currentUndoArrayListDetail)
        {
            //group count
            //-> group count
                //-> delete 1..count
            String groupCount = currentUndoArrayListDetail[1];

            // Starts at 3 because [0] to [2] are the header; each row entry is brought back once.
            for (int i = 3; i < currentUndoArrayListDetail.Length; i++)
            {
                // Builds a single-row detail for Undo_DeleteRow, the entry kept whole, as
                // Undo_DeleteRow splits each row itself. For the entry "a|b|7" of a clear in chart
                // 0, the result is ["1", groupCount, "0", "a|b|7"].
                String[] data = { "1", groupCount, currentUndoArrayListDetail[2], currentUndoArrayListDetail[i] };

                // Each row gets its own call, so setVariables runs once per row and switches
                // charts only the first time. The current row ends on the last row entry's index.
                Undo_DeleteRow(data);
            }
        }

        /// <summary>
        /// Same steps as Undo_AddMatch: chart switch, selection cleared, entries read, and then
        /// redo cleared and disabled.
        /// </summary>
        private void Undo_Convert(String[] currentUndoArrayListDetail)
        {
            int rowIndex;

            if (currentUndoArrayListDetail[0] != "")
            {
                this.setVariables(currentUndoArrayListDetail);
                rowIndex = 0;

                if (openChartsManager.currentChart.currentGrid.CurrentDataView.Count != 0)
                {
                    openChartsManager.currentChart.currentGrid.unselectAllRows();
                    for (int i = currentUndoArrayListDetail.Length - 1; i > 2; i--)
                    {
                        if (currentUndoArrayListDetail[i] != "")
                        {
                            String[] wb = currentUndoArrayListDetail[i].Split(moduleUndoRedoHandler.charParameterDelimiter);
                            rowIndex = Convert.ToInt32(wb[wb.Length - 1]);
                        }
                    }
                }
            }
            this.moduleUndoRedoHandler.redoHandler.ClearRedoList();
            this.moduleUndoRedoHandler.SetRedoEnabled(false);
        }

        /// <summary>
        /// Same steps as Undo_AddMatch, ending with an empty redo list and Redo disabled.
        /// </summary>
        private void Undo_Accept(String[] currentUndoArrayListDetail)
        {
            int rowIndex;

            if (currentUndoArrayListDetail[0] != "")
            {
                this.setVariables(currentUndoArrayListDetail);
                rowIndex = 0;

                if (openChartsManager.currentChart.currentGrid.CurrentDataView.Count != 0)
                {
                    openChartsManager.currentChart.currentGrid.unselectAllRows();
                    for (int i = currentUndoArrayListDetail.Length - 1; i > 2; i--)
                    {
                        if (currentUndoArrayListDetail[i] != "")
                        {
                            String[] wb = currentUndoArrayListDetail[i].Split(moduleUndoRedoHandler.charParameterDelimiter);
                            rowIndex = Convert.ToInt32(wb[wb.Length - 1]);
                        }
                    }
                }
            }
            this.moduleUndoRedoHandler.redoHandler.ClearRedoList();
            this.moduleUndoRedoHandler.SetRedoEnabled(false);
        }

        /// <summary>
        /// Reverses recorded row moves. Each entry ends with the first and the last selected row
        /// index, and the entries are walked from newest to oldest so that later moves are taken
        /// back first.
        /// </summary>
        private void Undo_MoveRow(String[] currentUndoArrayListDetail)
        {
            int firstSelectedRowIndex;
            int lastSelectedRowIndex;

            if (currentUndoArrayListDetail[0] != "")
            {
                this.setVariables(currentUndoArrayListDetail);
                firstSelectedRowIndex = 0;
                lastSelectedRowIndex = 0;

                if (openChartsManager.currentChart.currentGrid.CurrentDataView.Count != 0)
                {
                    openChartsManager.currentChart.currentGrid.unselectAllRows();
                    for (int i = currentUndoArrayListDetail.Length - 1; i > 2; i--)    //skips the three 'header' entries - number of rows, chart type & chart index
                    {
                        if (currentUndoArrayListDetail[i] != "")
                        {
                            String[] wb = currentUndoArrayListDetail[i].Split(moduleUndoRedoHandler.charParameterDelimiter);

                            firstSelectedRowIndex = Convert.ToInt32(wb[wb.Length - 2]);
                            lastSelectedRowIndex = Convert.ToInt32(wb[wb.Length - 1]);

                            // The arguments are swapped relative to the record. For an entry
                            // ending "...|2|5" the row now at 5 goes back to 2.
                            openChartsManager.currentChart.currentGrid.MoveRow(lastSelectedRowIndex, firstSelectedRowIndex);
                        }
                    }
                }
            }
            // After a move has been undone, Redo is emptied and disabled whatever the detail held.
            this.moduleUndoRedoHandler.redoHandler.ClearRedoList();
            this.moduleUndoRedoHandler.SetRedoEnabled(false);
        }

        #region internal methods
        /// <summary>
        /// Re-inserts rows from a detail laid out like the Delete one. Fields are located by
        /// getColumnIndexByName on the grid, and each kind of chart has its own AddRow overload.
        /// </summary>
        private void AddRow_WebsitesChart(String[] rowDetailArray, int rowIndex)
        {
            IDatagridView dgv = null;

            if (rowDetailArray[0] != "")
            {
                // Switches to the recorded chart before the grid is fetched.
                this.setVariables(rowDetailArray);

                /// Set Datagridview - (if module using)
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChart != null)
                    {
                        if (openChartsManager.currentChart.currentGrid != null)
                        {
                            dgv = openChartsManager.currentChart.currentGrid;
                        }
                    }
                }

                // dgv stays null if any link of the manager/chart/grid chain is missing.
                dgv.unselectAllRows();

                // Every non-empty entry is inserted at the same rowIndex passed in, walking from
                // the last entry to index 3.
                for (int i = rowDetailArray.Length - 1; i > 2; i--)     //skips the three 'header' entries - number of rows, chart type & chart index
                {
                    if (rowDetailArray[i] != "")
                    {
                        String[] temp1 = rowDetailArray[i].Split(moduleUndoRedoHandler.charParameterDelimiter);

                        switch (openChartsManager.currentChart.CurrentChartType)
                        {
                            case (IChartView.ChartTypes.CategoryItemsGrid):
                                easyWebsites.SystemUserDAO.CategoryItems cItems = new easyWebsites.SystemUserDAO.CategoryItems();

                                int categoryID = Convert.ToInt32(temp1[dgv.getColumnIndexByName(cItems.FIELD_CATEGORYITEMCATEGORYID)]);
                                string nameText = Convert.ToString(temp1[dgv.getColumnIndexByName(cItems.FIELD_CATEGORYITEMNAME)]);
                                string descriptionText = Convert.ToString(temp1[dgv.getColumnIndexByName(cItems.FIELD_CATEGORYITEMDESCRIPTION)]);
                                int parentID = Convert.ToInt32(temp1[dgv.getColumnIndexByName(cItems.FIELD_CATEGORYITEMPARENTID)]);
                                string imageFileName = Convert.ToString(temp1[dgv.getColumnIndexByName(cItems.FIELD_CATEGORYITEMIMAGEFILENAME)]);
                                string embeddedImage = Convert.ToString(temp1[dgv.getColumnIndexByName(cItems.FIELD_CATEGORYITEMEMBEDDEDIMAGE)]);

                                cItems = null;

                                dgv.AddRow(rowIndex, categoryID, nameText, descriptionText, parentID, imageFileName, embeddedImage);
                                break;
                            case (IChartView.ChartTypes.KeywordsGrid):
                                easyWebsites.SystemUserDAO.Keywords kwrds = new easyWebsites.SystemUserDAO.Keywords();

                                int moduleID = Convert.ToInt32(temp1[dgv.getColumnIndexByName(kwrds.FIELD_KEYWORDMODULEID)]);
                                // nameText and moduleID are declared in earlier case sections; a
                                // switch block is one scope, and each case assigns them before
                                // use.
                                nameText = Convert.ToString(temp1[dgv.getColumnIndexByName(kwrds.FIELD_KEYWORDNAME)]);

                                dgv.AddRow(rowIndex, moduleID, nameText);
                                kwrds = null;
                                break;
                            case (IChartView.ChartTypes.Ratings):
                                easyWebsites.SystemUserDAO.Ratings ratings = new easyWebsites.SystemUserDAO.Ratings();

                                moduleID = Convert.ToInt32(temp1[dgv.getColumnIndexByName(ratings.FIELD_MODULERATINGMODULEID)]);
                                nameText = Convert.ToString(temp1[dgv.getColumnIndexByName(ratings.FIELD_RATINGNAME)]);
                                string valueText = Convert.ToString(temp1[dgv.getColumnIndexByName(ratings.FIELD_RATINGVALUE)]);
                                string imageFileName2 = Convert.ToString(temp1[dgv.getColumnIndexByName(ratings.FIELD_RATINGIMAGEFILENAME)]);
                                string embeddedImage2 = Convert.ToString(temp1[dgv.getColumnIndexByName(ratings.FIELD_RATINGEMBEDDEDIMAGE)]);

                                dgv.AddRow(rowIndex, moduleID, nameText, valueText, imageFileName2, embeddedImage2);
                                ratings = null;

                                break;
                        }
                    }

                    // Called once per entry inside the loop, empty entries included, so the
                    // current row stays at rowIndex.
                    dgv.SetCurrentRow(rowIndex);
                }
            }
            // Undo is re-enabled whether or not the detail was empty.
            this.moduleUndoRedoHandler.SetUndoEnabled(true);
        }

        /// <summary>
        /// Clears the current action and detail slots and then steps the undo index back. The redo
        /// index is also lowered, so Redo replays the action just undone.
        /// </summary>
        public override void RemoveFromUndoList()
        {
            if (undoArrayList != null)
            {
                if (undoCurrentActionIndex >= 0 && listIndex_Action >= 0)
                {
                    // With two columns GetUpperBound(1) is 1, so this test passes only while
                    // listIndex_Action is 0; the row index must be below the last row's index.
                    if (undoArrayList.GetUpperBound(0) > undoCurrentActionIndex && undoArrayList.GetUpperBound(1) > listIndex_Action)
                    {
                        undoArrayList[undoCurrentActionIndex, listIndex_Action] = null;           //clear out current index
                        undoArrayList[undoCurrentActionIndex, listIndex_Detail] = null;           //clear out current 'detail'
                        // GetUpperBound(0) is 0 only for a one-row list, that is a maxActions of
                        // 1.
                        if (undoArrayList.GetUpperBound(0) == 0)
                        {
                            this.moduleUndoRedoHandler.SetUndoEnabled(false);
                        }
                    }
                    // The action undone is the one Redo replays next: the redo list's index, which stands on the
                    // newest action done, comes down with the undo list's.
                    this.moduleUndoRedoHandler.moduleRedoHandler.DecrementRedoCurrentActionIndex();
                }
            }
            // Runs on every call, even when the list is null or no slot was cleared.
            DecrementUndoCurrentActionIndex();
        }

        /// <summary>
        /// Clears rows from 0 upward and stops at the first empty action slot, since entries are
        /// stored from 0 without gaps. It then disables Undo and sets the index back to 0.
        /// </summary>
        public override void ClearUndoList()
        {
            for (int i = 0; i < undoArrayList.Length; i++)
            {
                if (undoArrayList[i, listIndex_Action] == null)
                {
                    break;
                }
                undoArrayList[i, listIndex_Action] = null;           //clear out action
                undoArrayList[i, listIndex_Detail] = null;           //clear out detail
            }
            this.moduleUndoRedoHandler.SetUndoEnabled(false);
            undoCurrentActionIndex = 0;
        }

        public override void IncrementUndoCurrentActionIndex()
        {
            undoCurrentActionIndex = undoCurrentActionIndex + 1;
        }

        /// <summary>
        /// performUndoAction treats a negative value as an empty list.
        /// </summary>
        public override void DecrementUndoCurrentActionIndex()
        {
            undoCurrentActionIndex -= 1;
        }

        /// <summary>
        /// Decodes the header and switches charts when needed. For ["2","KeywordsGrid","1"] it
        /// stores 2 rows, the KeywordsGrid enum value and chart 1, and switches to chart 1 if chart
        /// 0 is current.
        /// </summary>
        private void setVariables(String[] currentUndoArrayListDetail)
        {
            if (currentUndoArrayListDetail[0] != "")
            {
                numberOfRows = Convert.ToInt32(currentUndoArrayListDetail[0]);
                // Enum.Parse takes a member name or a numeric string; any other text throws
                // ArgumentException, which stops the undo.
                chartTypeID = (Int32)Enum.Parse(typeof(IChartView.ChartTypes),
                    currentUndoArrayListDetail[1].ToString());
                chartIndex = Convert.ToInt32(currentUndoArrayListDetail[2]);

                if (openChartsManager.currentChart.currentChartIndex != chartIndex)
                {
                    this.openChartsManager.SetCurrentChart(chartIndex);
                }
            }
        }

        /// <summary>
        /// This getter and the three below pass the call to moduleUndoRedoHandler and return null
        /// when it is null, so callers must check for null.
        /// </summary>
        private easyModule getCurrentModule()
        {
            easyModule m = null;
            if (this.moduleUndoRedoHandler != null)
            {
                m = this.moduleUndoRedoHandler.GetCurrentModule();
            }

            return m;
        }

        private System.Data.DataView getDataView()
        {
            System.Data.DataView dv = null;
            if (this.moduleUndoRedoHandler != null)
            {
                dv = this.moduleUndoRedoHandler.GetDataView();
            }
            return dv;
        }

        private IChartView getChartView()
        {
            IChartView chartview = null;
            if (this.moduleUndoRedoHandler != null)
            {
                chartview = this.moduleUndoRedoHandler.GetChartView();
            }

            return chartview;
        }

        private IDatagridView getDatagridView()
        {
            IDatagridView dgv = null;
            if (this.moduleUndoRedoHandler != null)
            {
                dgv = this.moduleUndoRedoHandler.GetDatagridView();
            }

            return dgv;
        }
        #endregion

    }
}
