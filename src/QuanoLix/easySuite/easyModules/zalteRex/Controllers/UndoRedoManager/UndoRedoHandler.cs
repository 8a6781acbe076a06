using System;
using System.Collections.Generic;
using System.Data;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.UndoRedoManager
{
	/// <summary>
	/// The projects module's undo and redo of the grid changes its charts record: added, deleted
	/// and moved rows. A grid records a change (through easyModule.AddToUndoRedoList and the
	/// module manager) as its action number and one string of data:
	/// "count;chartTypeID;chartIndex;" then, for each row, the row's values each ended by ",",
	/// a "," and the row's index, ended by ";"; a moved row's data ends with "from,to".
	/// Undo works the change back on the grid of the chart it was made in, redo does it again.
	/// An updated row records only its new values, so an update is kept in the lists but not
	/// worked back.
	/// </summary>
	public class UndoRedoHandler : IUndoRedoHandler
	{
		private const string MODULENAME = "UndoRedoHandler.cs";
		private ErrorLogger errorLogger = new ErrorLogger();

		// The action numbers the module's grids record (IDatagridView.undoRedo_ActionIndex_*).
		public const int ACTION_ADDROW = 1;
		public const int ACTION_DELETEROW = 3;
		public const int ACTION_UPDATEROW = 8;
		public const int ACTION_MOVEROW = 9;

		// At most this many changes are kept; the oldest goes first.
		public int maxActions = 50;

		public OpenChartsManager openChartsManager;

		private class UndoRedoAction
		{
			public int actionIndex;
			public string undoData = "";
			public string redoData = "";
		}

		private List<UndoRedoAction> undoList = new List<UndoRedoAction>();
		private List<UndoRedoAction> redoList = new List<UndoRedoAction>();

		public UndoRedoHandler(OpenChartsManager openchartsmanager)
		{
			this.openChartsManager = openchartsmanager;
		}

		public bool CanUndo
		{
			get { return this.undoList.Count > 0; }
		}

		public bool CanRedo
		{
			get { return this.redoList.Count > 0; }
		}

		#region recording
		/// <summary>
		/// A new change: it goes on the undo list, and what was undone before can no longer be
		/// redone.
		/// </summary>
		public override void AddToUndoList(ActionType actionType, string detail)
		{
			UndoRedoAction action = new UndoRedoAction();
			action.actionIndex = (int)actionType;
			action.undoData = detail;
			action.redoData = detail;

			this.undoList.Add(action);
			if (this.undoList.Count > this.maxActions)
			{
				this.undoList.RemoveAt(0);
			}
			this.redoList.Clear();
		}

		public override void AddToUndoList(int currentActionIndex, string detail)
		{
			this.AddToUndoList((ActionType)currentActionIndex, detail);
		}

		/// <summary>
		/// The redo data of the change just recorded.
		/// </summary>
		public override void AddToRedoList(ActionType actionType, string detail)
		{
			if (this.undoList.Count > 0)
			{
				UndoRedoAction action = this.undoList[this.undoList.Count - 1];
				if (action.actionIndex == (int)actionType)
				{
					action.redoData = detail;
				}
			}
		}

		public override void AddToRedoList(int currentActionIndex, string detail)
		{
			this.AddToRedoList((ActionType)currentActionIndex, detail);
		}
		#endregion

		#region undo and redo
		public override void Undo(object sender, EventArgs e)
		{
			if (this.undoList.Count > 0)
			{
				UndoRedoAction action = this.undoList[this.undoList.Count - 1];
				this.undoList.RemoveAt(this.undoList.Count - 1);

				try
				{
					this.apply(action.actionIndex, action.undoData, true);
				}
				catch (Exception ex)
				{
					errorLogger.LogError(MODULENAME, "Undo()", ex.Message, ex.StackTrace, ex);
				}

				this.redoList.Add(action);
			}
		}

		public override void Redo(object sender, EventArgs e)
		{
			if (this.redoList.Count > 0)
			{
				UndoRedoAction action = this.redoList[this.redoList.Count - 1];
				this.redoList.RemoveAt(this.redoList.Count - 1);

				try
				{
					this.apply(action.actionIndex, action.redoData, false);
				}
				catch (Exception ex)
				{
					errorLogger.LogError(MODULENAME, "Redo()", ex.Message, ex.StackTrace, ex);
				}

				this.undoList.Add(action);
			}
		}

		/// <summary>
		/// Works one recorded change back (undo) or again (redo) on the grid it was made in.
		/// </summary>
		private void apply(int actionIndex, string data, bool isUndo)
		{
			string[] parts = data.Split(this.charDelimiter_Rows);
			if (parts.Length < 3)
			{
				return;
			}

			int chartIndex = this.toInt(parts[2], -1);
			IDatagridView grid = this.getGrid(chartIndex);
			if (grid == null || grid.dataTable == null)
			{
				return;
			}

			switch (actionIndex)
			{
				case ACTION_ADDROW:
					// Undoing an add deletes the rows again; redoing it brings them back.
					this.forEachRow(parts, grid, !isUndo);
					break;
				case ACTION_DELETEROW:
					// Undoing a delete brings the rows back; redoing it deletes them again.
					this.forEachRow(parts, grid, isUndo);
					break;
				case ACTION_MOVEROW:
					string[] fromTo = parts[parts.Length - 1].Split(this.charDelimiter);
					if (fromTo.Length >= 2)
					{
						int from = this.toInt(fromTo[0], -1);
						int to = this.toInt(fromTo[1], -1);
						if (from >= 0 && to >= 0)
						{
							if (isUndo)
							{
								grid.MoveRow(to, from);
							}
							else
							{
								grid.MoveRow(from, to);
							}
						}
					}
					break;
				default:
					// An update records only the row's new values: there is nothing to put back.
					return;
			}

			grid.IsDirty = true;
			grid.EnableMenuItems();
		}

		/// <summary>
		/// Brings back (restore) or deletes each row named in the change's data: the row's first
		/// value is its ID.
		/// </summary>
		private void forEachRow(string[] parts, IDatagridView grid, bool restore)
		{
			// As at an Add (KeywordInfoPanelView), a grid on an empty view lets go of it while rows come back.
			if (grid.CurrentDataView.Count == 0)
			{
				grid.SetDataBinding(null, "");
			}
			for (int index = 3; index < parts.Length; index++)
			{
				if (parts[index] == "")
				{
					continue;
				}

				string[] values = parts[index].Split(this.charDelimiter);
				if (values.Length < grid.dataTable.Columns.Count + 2)
				{
					// Not a row's data (a moved row's "from,to" ends the data of a move).
					continue;
				}

				string idColumnName = grid.COLUMNNAME_ID;
				if (idColumnName == "" || !grid.dataTable.Columns.Contains(idColumnName))
				{
					idColumnName = grid.dataTable.Columns[0].ColumnName;
				}
				int idColumnIndex = grid.dataTable.Columns[idColumnName].Ordinal;

				DataRow dataRow = this.findRow(grid.dataTable, idColumnName, values[idColumnIndex]);
				bool hasDeletedColumn = grid.COLUMNNAME_ISDELETED != "" && grid.dataTable.Columns.Contains(grid.COLUMNNAME_ISDELETED);

				if (restore)
				{
					if (dataRow != null)
					{
						if (hasDeletedColumn)
						{
							dataRow[grid.COLUMNNAME_ISDELETED] = false;
						}
					}
					else
					{
						DataRow newRow = grid.dataTable.NewRow();
						for (int column = 0; column < grid.dataTable.Columns.Count; column++)
						{
							this.setValue(newRow, grid.dataTable.Columns[column], values[column]);
						}
						if (hasDeletedColumn)
						{
							newRow[grid.COLUMNNAME_ISDELETED] = false;
						}
						grid.dataTable.Rows.Add(newRow);
					}
				}
				else if (dataRow != null)
				{
					// The current row is set back before the row goes, as IDatagridView.DeleteRow does.
					for (int i = 0; grid.CurrentDataView != null && i < grid.CurrentDataView.Count; i++)
					{
						if (grid.CurrentDataView[i].Row == dataRow)
						{
							grid.SetCurrentRow(i - 1);
							break;
						}
					}
					if (hasDeletedColumn && dataRow.RowState != DataRowState.Added)
					{
						dataRow[grid.COLUMNNAME_ISDELETED] = true;
					}
					else
					{
						dataRow.Delete();
					}
				}
			}
			if (grid.DataSource == null)
			{
				grid.SetDataBinding(grid.CurrentDataView, "");
			}
		}

		private DataRow findRow(DataTable dataTable, string columnName, string value)
		{
			foreach (DataRow dataRow in dataTable.Rows)
			{
				if (dataRow.RowState != DataRowState.Deleted && dataRow[columnName].ToString() == value)
				{
					return dataRow;
				}
			}
			return null;
		}

		private void setValue(DataRow dataRow, DataColumn column, string value)
		{
			if (value == "")
			{
				if (column.AllowDBNull)
				{
					dataRow[column] = DBNull.Value;
				}
				return;
			}

			try
			{
				dataRow[column] = Convert.ChangeType(value, column.DataType);
			}
			catch (Exception)
			{
				if (column.AllowDBNull)
				{
					dataRow[column] = DBNull.Value;
				}
			}
		}

		/// <summary>
		/// The grid of the open chart with the given chart index, the current chart's first; the
		/// current chart's grid when none has it.
		/// </summary>
		private IDatagridView getGrid(int chartIndex)
		{
			if (this.openChartsManager == null)
			{
				return null;
			}

			// The current chart's grid first: the Edit menu works on the current chart.
			IChartView current = this.openChartsManager.currentChart;
			if (current != null && current.currentGrid != null && current.currentGrid.CurrentChartIndex == chartIndex)
			{
				return current.currentGrid;
			}

			if (this.openChartsManager.openedCharts != null)
			{
				foreach (IChartView chart in this.openChartsManager.openedCharts)
				{
					if (chart != null && chart.currentGrid != null && chart.currentGrid.CurrentChartIndex == chartIndex)
					{
						return chart.currentGrid;
					}
				}
			}

			if (this.openChartsManager.currentChart != null)
			{
				return this.openChartsManager.currentChart.currentGrid;
			}

			return null;
		}

		private int toInt(string text, int defaultValue)
		{
			int value;
			if (int.TryParse(text, out value))
			{
				return value;
			}
			return defaultValue;
		}

		private char[] charDelimiter_Rows = ";".ToCharArray();
		#endregion
	}
}
