using System;
using System.Collections.Generic;

using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.UndoRedoManager
{
	/// <summary>
	/// easyEmbFile's undo and redo lists. The module records the changes made in its design tree
	/// (rows deleted or moved), which stay unsaved until the tree is saved: undoing one puts the
	/// tree back as it was saved, and redoing a deletion deletes the same rows again.
	/// </summary>
	public class UndoRedoHandler : IUndoRedoHandler
	{
		private const string MODULENAME = "UndoRedoHandler.cs";

		public OpenChartsManager openChartsManager;

		/// <summary>
		/// An action as recorded: its type and the data it was recorded with, for undo and for
		/// redo.
		/// </summary>
		private class UndoRedoAction
		{
			public ActionType actionType;
			public string undoDetail;
			public string redoDetail;
		}

		private List<UndoRedoAction> undoList = new List<UndoRedoAction>();
		private List<UndoRedoAction> redoList = new List<UndoRedoAction>();
		private char[] charUndoRedoDelimiter = ";".ToCharArray();

		/// <summary>
		/// True while an action is redone, so the change it makes is not recorded again.
		/// </summary>
		private bool isRedoing = false;

		public UndoRedoHandler(OpenChartsManager openchartsmanager)
		{
			openChartsManager = openchartsmanager;
		}

		#region Recording
		/// <summary>
		/// Records a new action; a new action ends what could be redone.
		/// </summary>
		public override void AddToUndoList(ActionType actionType, string detail)
		{
			if (isRedoing)
			{
				return;
			}

			UndoRedoAction action = new UndoRedoAction();
			action.actionType = actionType;
			action.undoDetail = detail;
			undoList.Add(action);
			redoList.Clear();
			SetUndoEnabled(true);
			SetRedoEnabled(false);
		}

		/// <summary>
		/// Gives the last recorded action the data it is redone with.
		/// </summary>
		public override void AddToRedoList(ActionType actionType, string detail)
		{
			if (!isRedoing && undoList.Count > 0 && undoList[undoList.Count - 1].actionType == actionType)
			{
				undoList[undoList.Count - 1].redoDetail = detail;
			}
		}

		public override void SetUndoEnabled(bool blnUndoEnabled)
		{
			if (openChartsManager != null && openChartsManager.currentModule != null && openChartsManager.currentModule.editMenuUtility != null
				&& openChartsManager.currentModule.editMenuUtility.menuItemEditUndo != null)
			{
				openChartsManager.currentModule.editMenuUtility.menuItemEditUndo.Enabled = blnUndoEnabled;
			}
		}

		public override void SetRedoEnabled(bool blnRedoEnabled)
		{
			if (openChartsManager != null && openChartsManager.currentModule != null && openChartsManager.currentModule.editMenuUtility != null
				&& openChartsManager.currentModule.editMenuUtility.menuItemEditRedo != null)
			{
				openChartsManager.currentModule.editMenuUtility.menuItemEditRedo.Enabled = blnRedoEnabled;
			}
		}
		#endregion

		#region Undo and redo
		/// <summary>
		/// Undoes the tree's unsaved changes: the tree is read again as it was saved, so every
		/// tree change recorded since goes to the redo list, the last one first.
		/// </summary>
		public override void Undo(object sender, EventArgs e)
		{
			if (undoList.Count == 0)
			{
				return;
			}

			while (undoList.Count > 0)
			{
				UndoRedoAction action = undoList[undoList.Count - 1];
				undoList.RemoveAt(undoList.Count - 1);
				redoList.Add(action);
			}

			if (openChartsManager != null && openChartsManager.currentModule != null)
			{
				openChartsManager.currentModule.ReloadAvailablePanel();
			}

			SetUndoEnabled(false);
			SetRedoEnabled(redoList.Count > 0);
		}

		/// <summary>
		/// Redoes the last undone action: a deletion deletes its rows from the tree again, by
		/// their ids; an action that cannot be applied again is dropped.
		/// </summary>
		public override void Redo(object sender, EventArgs e)
		{
			if (redoList.Count == 0)
			{
				return;
			}

			UndoRedoAction action = redoList[redoList.Count - 1];
			redoList.RemoveAt(redoList.Count - 1);

			isRedoing = true;
			if (action.actionType == ActionType.DeleteRow && redoDeletedRows(action.redoDetail ?? action.undoDetail))
			{
				undoList.Add(action);
			}
			isRedoing = false;

			SetUndoEnabled(undoList.Count > 0);
			SetRedoEnabled(redoList.Count > 0);
		}

		/// <summary>
		/// Deletes again the tree's rows in the detail ("count;chart type;chart index;" and then
		/// each row's values, the first of them its id, and its place, ";" after each row).
		/// </summary>
		private bool redoDeletedRows(string detail)
		{
			bool isDone = false;

			if (string.IsNullOrEmpty(detail) || openChartsManager == null || openChartsManager.availableDesignsPanelView == null
				|| openChartsManager.availableDesignsPanelView.currentTreeViewView == null)
			{
				return isDone;
			}

			Views.TreeViewView.ITreeViewView treeViewView = openChartsManager.availableDesignsPanelView.currentTreeViewView;
			string[] parts = detail.Split(charUndoRedoDelimiter, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 3; i < parts.Length; i++)
			{
				string[] values = parts[i].Split(charDelimiter);
				int id = GetNumber(values[0]);
				if (id != 0 && treeViewView.treeViewController != null)
				{
					System.Windows.Forms.TreeNode treeNode = treeViewView.treeViewController.FindTreeNode(treeViewView.Nodes, id);
					if (treeNode != null)
					{
						treeViewView.DeleteTreeNode(treeNode);
						isDone = true;
					}
				}
			}

			return isDone;
		}

		public override string GetRowIDColumnName()
		{
			string rowIDColumnName = "";
			if (openChartsManager != null && openChartsManager.currentChart != null)
			{
				rowIDColumnName = openChartsManager.currentChart.getRowIDColumnName();
			}
			return rowIDColumnName;
		}
		#endregion
	}
}
