using System;

namespace QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager
{
	/// <summary>
	/// Base of a module's redo list, laid out as IUndoHandler's undo list.
	/// performRemoveFromRedoList tells whether replaying an entry also takes it off the list.
	/// </summary>
	public class IRedoHandler
	{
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
