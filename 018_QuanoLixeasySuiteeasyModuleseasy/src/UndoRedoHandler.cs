using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.UndoRedoManager
{
	public class UndoRedoHandler : QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager.IUndoRedoHandler
	{
	}
}
