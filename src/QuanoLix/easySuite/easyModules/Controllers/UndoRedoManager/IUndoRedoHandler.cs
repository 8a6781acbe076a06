using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager
{
	/// <summary>
	/// Base of a module's undo/redo handler: the Edit menu and easyModule talk to a module's handler
	/// through these members. The virtual members do nothing here; a module's UndoRedoHandler
	/// overrides them with its charts' undo and redo lists.
	/// </summary>
	public class IUndoRedoHandler
	{
		/// <summary>
		/// Kinds of undoable action; stored in the lists by number.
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

		public IRedoHandler redoHandler;
		public char[] charDelimiter = ",".ToCharArray();
		public char[] charParameterDelimiter = "|".ToCharArray();

		// The control being edited when an action is recorded or replayed
		public TextBox currentControl_TextBox;
		public DataGridTextBox currentControl_DataGridTextBox;
		public Control currentControl_Unknown;
		public DataRow currentControl_DataRows;
		public int previousRowNumber;
		public int previousColumnNumber;

		public System.Type typeTextBox = null;
		public System.Type typeLabel = null;

		public IUndoRedoHandler()
		{}

		#region Overridable
		public virtual void Undo(object sender, EventArgs e)
		{}

		public virtual void Redo(object sender, EventArgs e)
		{}

		public virtual void AddToUndoList(int currentActionIndex, string detail)
		{}

		public virtual void AddToUndoList(ActionType actionType, string detail)
		{}

		public virtual void AddToRedoList(int currentActionIndex, string detail)
		{}

		public virtual void AddToRedoList(ActionType actionType, string detail)
		{}

		public virtual void SetUndoEnabled(bool blnUndoEnabled)
		{}

		public virtual void SetRedoEnabled(bool blnRedoEnabled)
		{}

		public virtual string GetRowIDColumnName()
		{
			return "";
		}

		public virtual void UnselectAllRows()
		{}

		public virtual void SetCurrentControl()
		{}

		public virtual void SetControl(int rowNumber, int columnNumber)
		{}

		public virtual void ClearCurrentControls()
		{}

		public virtual void SetExplicitCurrentControl(Control objControl)
		{}

		public virtual void ResetCurrentControl()
		{}

		public virtual TextBox GetCurrentTextBox(Form currentForm)
		{
			return null;
		}

		public virtual TextBox GetTextBox(Control control)
		{
			return null;
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Finds a type by its full name in the loaded assemblies (the Windows Forms types included).
		/// </summary>
		public System.Type getType(string typeName)
		{
			System.Type type = System.Type.GetType(typeName);
			if (type == null)
			{
				foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					type = assembly.GetType(typeName);
					if (type != null)
					{
						break;
					}
				}
			}
			return type;
		}

		public bool IsNumber(string numberText)
		{
			int number;
			return Int32.TryParse(numberText, out number);
		}

		/// <summary>
		/// The number in the text, or 0 when the text holds none.
		/// </summary>
		public int GetNumber(string numberText)
		{
			int number;
			if (!Int32.TryParse(numberText, out number))
			{
				number = 0;
			}
			return number;
		}

		public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons messageBoxButtons)
		{
			return MessageBox.Show(message, caption, messageBoxButtons);
		}
		#endregion
	}
}
