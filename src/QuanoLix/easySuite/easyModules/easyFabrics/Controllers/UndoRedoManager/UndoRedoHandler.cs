using System;
using System.Collections.Generic;
using System.Data;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.UndoRedoManager
{
    /// <summary>
    /// Undo and redo of the row actions of the module's chart grids. The grids record each action
    /// with the data of the rows it touched ("count;chart type;chart index;" followed by each
    /// row's values and its index in the view, the first value being the row's id). Undoing an
    /// added row marks it deleted again, undoing a deletion brings the rows back, undoing an edit
    /// puts the row back as it was loaded (redo writes the recorded values again), and undoing a
    /// move moves the row back. A new action empties the redo list.
    /// </summary>
    public class UndoRedoHandler : IUndoRedoHandler
    {
        private const string MODULENAME = "UndoRedoHandler.cs";

        // The grids' numbers for the actions the suite's ActionType does not name
        // (IDatagridView.undoRedo_ActionIndex_MoveRow and undoRedo_ActionIndex_UpdateRow).
        private const int ACTION_MOVEROW = 9;
        private const int ACTION_UPDATEROW = 10;

        /// <summary>
        /// One recorded action: what was done and the data of the rows it touched.
        /// </summary>
        private class UndoRedoAction
        {
            public int actionType;
            public string undoData;
            public string redoData;
        }

        public OpenChartsManager openChartsManager;
        public ErrorLogger errorLogger = new ErrorLogger();

        private List<UndoRedoAction> undoList = new List<UndoRedoAction>();
        private List<UndoRedoAction> redoList = new List<UndoRedoAction>();

        // Set while an action is undone or redone: the grid calls made then (a move, for
        // instance) record nothing.
        private bool isApplying = false;

        public UndoRedoHandler(OpenChartsManager openchartsmanager)
        {
            openChartsManager = openchartsmanager;
        }

        #region lists
        /// <summary>
        /// Records a new action; whatever could be redone before is dropped.
        /// </summary>
        public override void AddToUndoList(int currentActionIndex, string detail)
        {
            if (isApplying)
            {
                return;
            }

            UndoRedoAction action = new UndoRedoAction();
            action.actionType = currentActionIndex;
            action.undoData = detail;
            action.redoData = detail;

            undoList.Add(action);
            redoList.Clear();
        }

        public override void AddToUndoList(ActionType actionType, string detail)
        {
            AddToUndoList((int)actionType, detail);
        }

        /// <summary>
        /// Keeps the redo data of the action just recorded.
        /// </summary>
        public override void AddToRedoList(int currentActionIndex, string detail)
        {
            if (isApplying)
            {
                return;
            }

            if ((undoList.Count > 0) && (undoList[undoList.Count - 1].actionType == currentActionIndex))
            {
                undoList[undoList.Count - 1].redoData = detail;
            }
        }

        public override void AddToRedoList(ActionType actionType, string detail)
        {
            AddToRedoList((int)actionType, detail);
        }

        public bool CanUndo
        {
            get { return undoList.Count > 0; }
        }

        public bool CanRedo
        {
            get { return redoList.Count > 0; }
        }
        #endregion

        #region undo and redo
        public override void Undo(object sender, EventArgs e)
        {
            if (undoList.Count > 0)
            {
                UndoRedoAction action = undoList[undoList.Count - 1];
                undoList.RemoveAt(undoList.Count - 1);

                if (apply(action.actionType, action.undoData, true))
                {
                    redoList.Add(action);
                }
            }
        }

        public override void Redo(object sender, EventArgs e)
        {
            if (redoList.Count > 0)
            {
                UndoRedoAction action = redoList[redoList.Count - 1];
                redoList.RemoveAt(redoList.Count - 1);

                if (apply(action.actionType, action.redoData, false))
                {
                    undoList.Add(action);
                }
            }
        }

        /// <summary>
        /// Undoes (or redoes) the action on the grid of the chart it was recorded in. Returns false
        /// when that grid is gone.
        /// </summary>
        private bool apply(int actionType, string data, bool isUndo)
        {
            IDatagridView grid = getGrid(data);
            if ((grid == null) || (grid.dataTable == null))
            {
                return false;
            }

            isApplying = true;
            try
            {
                if (actionType == ACTION_MOVEROW)
                {
                    moveBack(grid, data, isUndo);
                }
                else
                {
                    List<KeyValuePair<DataRow, string[]>> rows = findRows(grid, data);
                    // An Add undone and a delete redone flag their rows deleted: the current row is set
                    // back first, as IDatagridView.DeleteRow does (Mono's grid keeps its current row on a
                    // deleted last row, and the next click into the grid ends in IndexOutOfRange).
                    if ((actionType == (int)ActionType.AddRow) ? isUndo : (!isUndo && ((actionType == (int)ActionType.DeleteRow) || (actionType == (int)ActionType.ClearRows))))
                    {
                        setCurrentRowBefore(grid, rows);
                    }
                    // As at an Add (IInfoPanelView), a grid on an empty view lets go of it while rows come back.
                    if (grid.CurrentDataView.Count == 0)
                    {
                        grid.SetDataBinding(null, "");
                    }

                    foreach (KeyValuePair<DataRow, string[]> entry in rows)
                    {
                        DataRow dataRow = entry.Key;
                        switch (actionType)
                        {
                            case (int)ActionType.AddRow:
                                setDeleted(grid, dataRow, isUndo);
                                break;

                            case (int)ActionType.DeleteRow:
                            case (int)ActionType.ClearRows:
                                setDeleted(grid, dataRow, !isUndo);
                                break;

                            case (int)ActionType.Text:
                            case ACTION_UPDATEROW:
                                if (isUndo)
                                {
                                    if (dataRow.RowState == DataRowState.Modified)
                                    {
                                        dataRow.RejectChanges();
                                    }
                                }
                                else
                                {
                                    setValues(dataRow, entry.Value);
                                }
                                break;
                        }
                    }
                    if (grid.DataSource == null)
                    {
                        grid.SetDataBinding(grid.CurrentDataView, "");
                    }
                }

                grid.IsDirty = true;
                grid.Refresh();
            }
            catch (Exception applyEx)
            {
                errorLogger.LogError(MODULENAME, "apply()", applyEx.Message, "HANDLED ERROR - " + applyEx.StackTrace, applyEx);
                return false;
            }
            finally
            {
                isApplying = false;
            }

            return true;
        }

        /// <summary>
        /// Sets the grid's current row back before the rows about to be flagged deleted, as
        /// IDatagridView.DeleteRow does: the last of their places in the view less their count.
        /// </summary>
        private void setCurrentRowBefore(IDatagridView grid, List<KeyValuePair<DataRow, string[]>> rows)
        {
            int last = -1;
            int count = 0;
            for (int i = 0; (grid.CurrentDataView != null) && (i < grid.CurrentDataView.Count); i++)
            {
                foreach (KeyValuePair<DataRow, string[]> entry in rows)
                {
                    if (grid.CurrentDataView[i].Row == entry.Key)
                    {
                        last = i;
                        count++;
                    }
                }
            }

            if (count > 0)
            {
                grid.SetCurrentRow(last - count);
            }
        }

        private void setDeleted(IDatagridView grid, DataRow dataRow, bool isDeleted)
        {
            if (dataRow.Table.Columns.Contains(grid.COLUMNNAME_ISDELETED))
            {
                dataRow[grid.COLUMNNAME_ISDELETED] = isDeleted;
            }
        }

        /// <summary>
        /// Writes the recorded values back, column by column; read-only columns and values that
        /// do not convert are left as they are.
        /// </summary>
        private void setValues(DataRow dataRow, string[] values)
        {
            for (int i = 0; i < dataRow.Table.Columns.Count && i < values.Length; i++)
            {
                DataColumn column = dataRow.Table.Columns[i];
                if (column.ReadOnly)
                {
                    continue;
                }

                try
                {
                    object value = (values[i] == "" && column.DataType != typeof(string)) ? (object)DBNull.Value : Convert.ChangeType(values[i], column.DataType);
                    if (!dataRow[i].Equals(value))
                    {
                        dataRow[i] = value;
                    }
                }
                catch (Exception)
                {
                    // A value that does not fit the column stays as it is.
                }
            }
        }

        /// <summary>
        /// A move is recorded with "from,to" after the rows; undo moves the row from "to" back to
        /// "from", redo moves it again.
        /// </summary>
        private void moveBack(IDatagridView grid, string data, bool isUndo)
        {
            string[] entries = data.Split(grid.undoRedoDelimiter.ToCharArray());
            string[] fromTo = entries[entries.Length - 1].Split(grid.delimiter.ToCharArray());
            int from, to;
            if ((fromTo.Length >= 2) && int.TryParse(fromTo[0].Trim(), out from) && int.TryParse(fromTo[1].Trim(), out to))
            {
                if (isUndo)
                {
                    grid.MoveRow(to, from);
                    grid.SetCurrentRow(from);
                }
                else
                {
                    grid.MoveRow(from, to);
                    grid.SetCurrentRow(to);
                }
            }
        }

        /// <summary>
        /// The grid rows whose ids the recorded data names, each with its recorded values. Each
        /// row's entry starts with its id, so the data "2;Fabric;1;5,Name,...,0;7,Name,...,1;"
        /// names rows 5 and 7.
        /// </summary>
        private List<KeyValuePair<DataRow, string[]>> findRows(IDatagridView grid, string data)
        {
            List<KeyValuePair<DataRow, string[]>> rows = new List<KeyValuePair<DataRow, string[]>>();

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
                        if ((dataRow.RowState != DataRowState.Deleted) && (dataRow[grid.COLUMNNAME_ID].ToString() == id.ToString()))
                        {
                            rows.Add(new KeyValuePair<DataRow, string[]>(dataRow, values));
                            break;
                        }
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// The grid of the chart whose index the data records ("count;chart type;chart index;"),
        /// else the grid of the chart in front.
        /// </summary>
        private IDatagridView getGrid(string data)
        {
            IDatagridView grid = null;

            if (openChartsManager != null)
            {
                string[] entries = (data ?? "").Split(';');
                int chartIndex;
                if ((entries.Length > 2) && int.TryParse(entries[2].Trim(), out chartIndex) && (openChartsManager.openedCharts != null))
                {
                    foreach (IChartView chart in openChartsManager.openedCharts)
                    {
                        if ((chart != null) && !chart.IsDisposed && (chart.currentChartIndex == chartIndex))
                        {
                            grid = chart.currentGrid;
                            break;
                        }
                    }
                }

                if ((grid == null) && (openChartsManager.currentChart != null))
                {
                    grid = openChartsManager.currentChart.currentGrid;
                }
            }

            return grid;
        }
        #endregion
    }
}
