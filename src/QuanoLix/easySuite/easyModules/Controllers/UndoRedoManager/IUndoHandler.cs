using System;

namespace QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager
{
	/// <summary>
	/// Base of a module's undo list: one row per action, the action number in column
	/// listIndex_Action and its detail in column listIndex_Detail; undoCurrentActionIndex points at
	/// the newest row (-1 when empty).
	/// </summary>
	public class IUndoHandler
	{
		/// <summary>
		/// The action numbers the undo list holds, as the grids record them.
		/// </summary>
		public enum UndoActions
		{
			Text = 0,
			AddRow = 1,
			Link = 2,
			Delete = 3,
			UnLink = 4,
			ClearList = 6,
			Convert = 7,
			Accept = 8,
			MoveRow = 9
		}

		public int maxActions = 10000;
		public string[,] undoArrayList;
		public int undoCurrentActionIndex = -1;
		public int listIndex_Action = 0;
		public int listIndex_Detail = 1;
		public bool isUndoing = false;
		public string rowIDColumnName = "";

		public IUndoHandler()
		{
			undoArrayList = new string[maxActions, 2];
		}

		public virtual void Undo(object sender, EventArgs e)
		{}

		public virtual void RemoveFromUndoList()
		{}

		public virtual void ClearUndoList()
		{}

		public virtual void IncrementUndoCurrentActionIndex()
		{}

		public virtual void DecrementUndoCurrentActionIndex()
		{}
	}
}
