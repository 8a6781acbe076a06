using System;
using System.Collections.Generic;
using System.Data;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.UndoRedoManager
{
    /// <summary>
    /// Undo and redo of the row actions of the module's chart grids. The grids record each action
    /// with the data of the rows it touched ("count;chart type;chart index;" followed by each
    /// row's values, its first value being the row's id). Undoing an added row marks it deleted
    /// again, undoing a deletion brings the rows back, and undoing an edit puts the edited row
    /// back as it was loaded; redo does the reverse. A new action empties its grid's redo list. Undo
    /// and Redo act on the last action of the grid in front; the other grids' actions stay listed.
    /// </summary>
    public class UndoRedoHandler : IUndoRedoHandler
    {
        private const string MODULENAME = "UndoRedoHandler.cs";

        /// <summary>
        /// One recorded action: what was done and the data of the rows it touched.
        /// </summary>
        private class UndoRedoAction
        {
            public ActionType actionType;
            public string undoData;
            public string redoData;
            public IDatagridView grid;
        }

        public OpenChartsManager openChartsManager;
        public ErrorLogger errorLogger = new ErrorLogger();

        private List<UndoRedoAction> undoList = new List<UndoRedoAction>();
        private List<UndoRedoAction> redoList = new List<UndoRedoAction>();

        public UndoRedoHandler(OpenChartsManager openchartsmanager)
        {
            openChartsManager = openchartsmanager;
        }

        #region lists
        /// <summary>
        /// Records a new action; whatever could be redone before in its grid is dropped.
        /// </summary>
        public override void AddToUndoList(ActionType actionType, string detail)
        {
            UndoRedoAction action = new UndoRedoAction();
            action.actionType = actionType;
            action.undoData = detail;
            action.redoData = detail;
            action.grid = getCurrentGrid();

            undoList.Add(action);
            redoList.RemoveAll(redoAction => redoAction.grid == action.grid);
        }

        public override void AddToUndoList(int currentActionIndex, string detail)
        {
            AddToUndoList((ActionType)currentActionIndex, detail);
        }

        /// <summary>
        /// Keeps the redo data of the action just recorded.
        /// </summary>
        public override void AddToRedoList(ActionType actionType, string detail)
        {
            if ((undoList.Count > 0) && (undoList[undoList.Count - 1].actionType == actionType))
            {
                undoList[undoList.Count - 1].redoData = detail;
            }
        }

        public override void AddToRedoList(int currentActionIndex, string detail)
        {
            AddToRedoList((ActionType)currentActionIndex, detail);
        }
        #endregion

        #region undo and redo
        public override void Undo(object sender, EventArgs e)
        {
            int index = lastIndexOfCurrentGrid(undoList);
            if (index >= 0)
            {
                UndoRedoAction action = undoList[index];
                undoList.RemoveAt(index);

                if (apply(action.actionType, action.undoData, true))
                {
                    redoList.Add(action);
                }
            }
        }

        public override void Redo(object sender, EventArgs e)
        {
            int index = lastIndexOfCurrentGrid(redoList);
            if (index >= 0)
            {
                UndoRedoAction action = redoList[index];
                redoList.RemoveAt(index);

                if (apply(action.actionType, action.redoData, false))
                {
                    undoList.Add(action);
                }
            }
        }

        /// <summary>
        /// Undoes (or redoes) the action on the rows of the current chart's grid whose ids the
        /// data lists. Returns false when there is no grid to act on.
        /// </summary>
        private bool apply(ActionType actionType, string data, bool isUndo)
        {
            IDatagridView grid = getCurrentGrid();
            if ((grid == null) || (grid.dataTable == null))
            {
                return false;
            }

            try
            {
                // A name cell left open (the new row's after an Add, or one the user clicked) is ended in
                // its own row before rows go or come back, or the grid, bound again, writes its text into
                // the row that then stands at its place, and Mono's grid keeps its box drawn there.
                grid.EndEdit(grid.dgTableStyle.GridColumnStyles[grid.CurrentCell.ColumnNumber], grid.CurrentRowIndex, false);
                grid.BindingContext[grid.DataSource, grid.DataMember].EndCurrentEdit();
                // A grid on an empty view lets go of it while rows come back (bound, Mono's grid keeps
                // its current row where it was); it is bound again below.
                if (grid.CurrentDataView.Count == 0)
                {
                    grid.SetDataBinding(null, "");
                }

                foreach (DataRow dataRow in findRows(grid, data))
                {
                    switch (actionType)
                    {
                        case ActionType.AddRow:
                            setDeleted(grid, dataRow, isUndo);
                            break;

                        case ActionType.DeleteRow:
                        case ActionType.ClearRows:
                            setDeleted(grid, dataRow, !isUndo);
                            break;

                        case ActionType.Text:
                            if (isUndo && (dataRow.RowState == DataRowState.Modified))
                            {
                                dataRow.RejectChanges();
                            }
                            break;
                    }
                }

                grid.IsDirty = true;
                // Bound again, so the grid lays out the rows now shown (under Mono a grid bound to a
                // view that went empty shows none of the rows that come back).
                grid.SetDataBinding(null, "");
                grid.SetDataBinding(grid.CurrentDataView, "");
                grid.ApplyFilter(grid.CurrentParentID, grid.CurrentShowDeleted);
                grid.Refresh();
            }
            catch (Exception applyEx)
            {
                errorLogger.LogError(MODULENAME, "apply()", applyEx.Message, "HANDLED ERROR - " + applyEx.StackTrace, applyEx);
                return false;
            }

            return true;
        }

        private void setDeleted(IDatagridView grid, DataRow dataRow, bool isDeleted)
        {
            if (dataRow.Table.Columns.Contains(grid.COLUMNNAME_ISDELETED))
            {
                dataRow[grid.COLUMNNAME_ISDELETED] = isDeleted;
            }
        }

        /// <summary>
        /// The grid rows whose ids the recorded data names. Each row's entry starts with its id, so
        /// the data "2;Chart;1;5,Name,...,0;7,Name,...,1;" names rows 5 and 7.
        /// </summary>
        private List<DataRow> findRows(IDatagridView grid, string data)
        {
            List<DataRow> rows = new List<DataRow>();

            if (string.IsNullOrEmpty(data) || !grid.dataTable.Columns.Contains(grid.COLUMNNAME_ID))
            {
                return rows;
            }

            string[] entries = data.Split(grid.undoRedoDelimiter.ToCharArray());
            for (int i = 3; i < entries.Length; i++)
            {
                string[] values = entries[i].Split(grid.delimiter.ToCharArray());
                int id;
                if ((values.Length > 0) && int.TryParse(values[0].Trim(), out id))
                {
                    foreach (DataRow dataRow in grid.dataTable.Rows)
                    {
                        if ((dataRow.RowState != DataRowState.Deleted) && (dataRow[grid.COLUMNNAME_ID].ToString() == id.ToString()) && !rows.Contains(dataRow))
                        {
                            rows.Add(dataRow);
                        }
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// Whether the grid in front has an action to undo (Edit > Undo is lit then).
        /// </summary>
        public bool CanUndo()
        {
            return lastIndexOfCurrentGrid(undoList) >= 0;
        }

        /// <summary>
        /// Whether the grid in front has an action to redo (Edit > Redo is lit then).
        /// </summary>
        public bool CanRedo()
        {
            return lastIndexOfCurrentGrid(redoList) >= 0;
        }

        /// <summary>
        /// The place in the list of the last action done in the grid in front, or -1.
        /// </summary>
        private int lastIndexOfCurrentGrid(List<UndoRedoAction> list)
        {
            IDatagridView grid = getCurrentGrid();
            return (grid == null) ? -1 : list.FindLastIndex(action => action.grid == grid);
        }

        private IDatagridView getCurrentGrid()
        {
            IDatagridView grid = null;

            if ((openChartsManager != null) && (openChartsManager.currentChart != null))
            {
                grid = openChartsManager.currentChart.currentGrid;
            }

            return grid;
        }
        #endregion
    }
}
