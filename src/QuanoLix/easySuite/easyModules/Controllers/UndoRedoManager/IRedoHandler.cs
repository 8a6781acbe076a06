using System;

namespace QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager
{
	/// <summary>
	/// Base of a module's redo list, laid out as IUndoHandler's undo list.
	/// performRemoveFromRedoList tells whether replaying an entry also takes it off the list.
	/// </summary>
	public class IRedoHandler
	{
		/// <summary>
		/// The action numbers the redo list holds, as the grids record them.
		/// </summary>
		public enum UndoRedoActionTypes
		{
			TextChange = 0,
			AddRow = 1,
			AddMatch = 2,
			DeleteRow = 3,
			RemoveMatch = 4,
			ClearRows = 6,
			ConvertChart = 7,
			Accept = 8
		}

		public int maxActions = 10000;
		public string[,] redoArrayList;
		public int redoCurrentActionIndex = -1;
		public int listIndex_Action = 0;
		public int listIndex_Detail = 1;
		public bool isRedoing = false;
		public bool performRemoveFromRedoList = true;

		public IRedoHandler()
		{
			redoArrayList = new string[maxActions, 2];
		}

		public virtual void Redo(object sender, EventArgs e)
		{}

		public virtual void RemoveFromRedoList()
		{}

		public virtual void ClearRedoList()
		{}

		public virtual void IncrementRedoCurrentActionIndex()
		{}

		public virtual void DecrementRedoCurrentActionIndex()
		{}
	}
}
