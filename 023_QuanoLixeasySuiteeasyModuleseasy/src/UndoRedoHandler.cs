using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.UndoRedoManager
{
	// SKELETON
	public class UndoRedoHandler : QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager.IUndoRedoHandler
	{
	}
}
