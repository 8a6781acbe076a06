/*
 * Holds the state for Edit-menu undo and redo. History lives in two fixed two-column string tables
 * whose columns are chosen by listIndex_Action and listIndex_Detail. Current-position indexes
 * start at -1. The class also holds integer action codes and an ActionType enum describing edit
 * actions. The constructor looks up the TextBox and Label types by name through getType, which
 * subscribes MyResolver so those WinForms names resolve without an assembly qualifier.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.Controllers.MenuUtility
{
	/// <summary>
	/// EditMenuFunctions - Provides functionality to Edit menu items.
	/// </summary>
	public class EditMenuFunctions
	{
		private const		string MODULENAME	= "EditMenuFunctions.cs";

		public easyModule							currentModule;
		//
		public string[,]							undoList;
		public string[,]							redoList;
		public string[]								copyRowDetail;

		private ErrorLogger							errorLogger = new ErrorLogger();

		/// <summary>
		/// Row count for both undoList and redoList, used once at construction. The arrays do not
		/// grow, so 10,000 rows is the most either can hold. Each table has 10,000 × 2 = 20,000
		/// slots, all null until filled.
		/// </summary>
		private int									maxActions = 10000;
		/// <summary>
		/// Values 0 and 1 are the only valid second indexes of the two-column lists, so these pick
		/// one of the two cells in a row.
		/// </summary>
		public  int									listIndex_Action = 0;
		public  int									listIndex_Detail = 1;
		/// <summary>
		/// -1 is not a valid row, since row indexes run from 0 to maxActions - 1, which is 9,999.
		/// </summary>
		public  int									undoCurrentActionIndex = -1;
		public  int									redoCurrentActionIndex = -1;
		public  string								delimiter = ";";
		public  bool								isUndoing = false;
		public  bool								isRedoing = false;

		//.NET Framework types/assemblies
		private System.Type							typeTextBox = null;
		private System.Type							typeLabel = null;
		// Constants for menu edit action
		public const int							actionIndex_Text = 0;
		/// <summary>
		/// These continue from actionIndex_Text at 0 up to 9. They are plain ints, separate from
		/// the ActionType enum, whose members take their own values 0 to 7 in declaration order.
		/// </summary>
		public const int							actionIndex_AddColorSwatch = 1;
		public const int							actionIndex_EditColorSwatch = 2;
		public const int							actionIndex_RemoveColorSwatch = 3;
		public const int							actionIndex_AddNewRow = 4;
		public const int							actionIndex_Convert = 5;
		public const int							actionIndex_DeleteRow = 6;
		public const int							actionIndex_Accept = 7;
		public const int							actionIndex_RemoveMatch = 8;
		public const int							actionIndex_AddMatch = 9;

		#region Constructors
		public EditMenuFunctions()
		{
			// typeTextBox is initialised to null, so this test is true in every constructor call
			// and both lookups run once per new instance.
			if (typeTextBox == null)
			{
				typeTextBox = this.getType("System.Windows.Forms.TextBox");
				typeLabel = this.getType("System.Windows.Forms.Label");
			}
			undoList = new string[maxActions,2];
			redoList = new string[maxActions,2];
		}
		#endregion

		#region Menu/Toolbar Items
		//
		// Edit Methods
		//
		public void Cut ( object sender, System.EventArgs e)
		{
		}

		public void Copy ( object sender, System.EventArgs e)
		{
		}

		public void Paste ( object sender, System.EventArgs e)
		{
		}

		public void DisplayMenuEdit(
										bool blnDisplayUndo,
										bool blnDisplayRedo,
										bool blnDisplaySeparator1,
										bool blnDisplayCut,
										bool blnDisplayCopy,
										bool blnDisplayPaste,
										bool blnDisplayPasteSpecial,
										bool blnDisplaySeparator2,
										bool blnDisplayClear,
										bool blnDisplaySelectAll,
										bool blnDisplaySeparator3,
										bool blnDisplayFind,
										bool blnDisplayReplace,
										bool blnDisplayGoTo,
										bool blnDisplaySeparator4
										)
		{
		}

		public void EnableMenuEdit(
									bool blnEnableUndo,
									bool blnEnableRedo,
									bool blnEnableSeparator1,
									bool blnEnableCut,
									bool blnEnableCopy,
									bool blnEnablePaste,
									bool blnEnablePasteSpecial,
									bool blnEnableSeparator2,
									bool blnEnableClear,
									bool blnEnableSelectAll,
									bool blnEnableSeparator3,
									bool blnEnableFind,
									bool blnEnableReplace,
									bool blnEnableGoTo
									)
		{
		}

		//
		// Tools Methods
		//
		public void DisplayMenuTools(
										bool blnDisplayConvert,
										bool blnDisplayShowMatches,
										bool blnDisplayViewSwatches,
										bool blnDisplaySeparator1,
										bool blnDisplayAccept,
										bool blnDisplaySeparator2,
										bool blnDisplayRemoveMatch,
										bool blnDisplayDeleteRow,
										bool blnDisplaySeparator3,
										bool blnDisplayReorderColorStops
										)
		{
		}

		public void EnableMenuTools(
										bool blnEnableConvert,
										bool blnEnableShowMatches,
										bool blnEnableViewSwatches,
										bool blnEnableSeparator1,
										bool blnEnableAccept,
										bool blnEnableSeparator2,
										bool blnEnableRemoveMatch,
										bool blnEnableDeleteRow,
										bool blnEnableSeparator3,
										bool blnEnableReorderColorStops,
										bool blnIsThreadList
										)
		{
		}
		
		public void EnableMenuFile(
										bool blnEnableFileClose,
										bool blnEnableFileSave,
										bool blnEnableFileSaveAs,
										bool blnEnableFilePrintPreview,
										bool blnEnableFilePrint,
										bool blnEnableFileInformation
										)
		{
		}
		#endregion

		#region Internal Methods
		public void SetExplicitCurrentControl(System.Windows.Forms.Control objControl)
		{
		}

		private void SetCurrentControl()
		{
		}

		private void setControl(int intRowNumber, int intColumnNumber)
		{
		}

		private void resetCurrentControl()
		{
		}

		private void setPasteEnabled(bool blnPasteEnabled)
		{
		}

		private void setUndoEnabled(bool blnUndoEnabled)
		{
		}		

		public void setRedoEnabled(bool blnRedoEnabled)
		{
		}

		private void clearCurrentControls()
		{
		}

		private System.Windows.Forms.TextBox getCurrentTextBox(Form objCurrentForm)
		{
			return new TextBox();
		}

		private System.Windows.Forms.TextBox getTextBox(Control objControl)
		{
			return new TextBox();
		}

		/// <summary>
		/// Returns null rather than throwing when the type cannot be loaded, since GetType is
		/// called with throwOnError set and the exception is swallowed. Each call removes and re-adds
		/// its TypeResolve handler, so one stays attached to the AppDomain.
		/// </summary>
		private System.Type getType(string strTypeName)
		{
			System.Type objType = null; // object representing the type
			System.AppDomain thisDomain = System.AppDomain.CurrentDomain; // the current application domain
			// The delegate wraps a static method, so this removal also matches a subscription
			// added by an earlier instance. That leaves one MyResolver subscription no matter how
			// many instances are created.
			thisDomain.TypeResolve -= new System.ResolveEventHandler(MyResolver);
			thisDomain.TypeResolve += new System.ResolveEventHandler(MyResolver);
			try
			{
				// A name without an assembly is searched only in the calling assembly and
				// mscorlib. When that fails, the runtime raises TypeResolve, MyResolver hands back
				// the WinForms assembly, and the type is found there.
				objType = System.Type.GetType(strTypeName, true);
			}
			catch
			{
				objType = null;
			}

			return objType;
		}

		/// <summary>
		/// Ignores args.Name and answers every type-resolve request in the AppDomain with the
		/// WinForms assembly. While it is subscribed, it also applies to failed type lookups made
		/// elsewhere in the program.
		/// </summary>
		private static System.Reflection.Assembly MyResolver(object sender, System.ResolveEventArgs args)
		{
			// return the assembly that contains the type we are looking for
			return typeof(System.Windows.Forms.TextBox).Assembly;
		}
		#endregion

		#region Menu/Toolbar Events
		//
		// Undo Events
		//
		public void Undo ( object sender, System.EventArgs e)
		{
		}

		//
		// Redo Events
		//
		public void Redo ( object sender, System.EventArgs e)
		{
		}

		private void performUndoAction()
		{
		}

		private void performRedoAction()
		{
		}

		private void unselectAllRows()
		{
		}

		private void addBackThreadType(string strThreadTypeID)
		{
		}
		#endregion
		#region Undo-Redo
		public void addToUndoList(EditMenuFunctions.ActionType actionType, string strDetail)
		{
		}

		public void removeFromUndoList()
		{
		}

		public void clearUndoList()
		{
		}

		public void addToRedoList(EditMenuFunctions.ActionType actionType, string strDetail)
		{
		}

		public void removeFromRedoList()
		{
		}

		public void clearRedoList()
		{
		}

		private void incrementUndoCurrentActionIndex()
		{
		}
		private void decrementUndoCurrentActionIndex()
		{
		}
		private void incrementRedoCurrentActionIndex()
		{
		}
		private void decrementRedoCurrentActionIndex()
		{
		}
		#endregion

		/// <summary>
		/// Members take the default values 0 to 7 in declaration order. Inserting or reordering
		/// members changes the numbers behind existing values.
		/// </summary>
		public enum ActionType 
		{
			Text,
			AddRow,
			AddMatch,
			DeleteRow,
			DeleteMatch,
			ClearRows,
			Convert,
			Accept
		}
	}
}
