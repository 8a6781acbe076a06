using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView;
using QuanoLix.easySuite.Controllers.MenuUtility;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.UndoRedoManager
{
	/*	This file defines the Undo handler for easyWebsites option
	 */
public	class UndoRedoHandler:IUndoRedoHandler
	{
		private const string MODULENAME = "UndoRedoHandler.cs";

		// declare member variables
		public OpenChartsManager openChartsManager;

		// declare module level variables
		public UndoHandler			moduleUndoHandler;
		public RedoHandler			moduleRedoHandler; 

/// <summary>
/// This constructor leaves openChartsManager and both handlers null, so Undo, Redo and the list
/// methods do nothing until they are set.
/// </summary>
public	UndoRedoHandler()
		{
			// The control types are looked up only once, while they are still unset.
			if(typeTextBox==null)
			{
				typeTextBox = base.getType("System.Windows.Forms.TextBox");
				typeLabel = base.getType("System.Windows.Forms.Label");
			}
		}

		public UndoRedoHandler(OpenChartsManager openchartsmanager)
		{
			// Store the type of the control in a variable.
			if(typeTextBox==null)
			{
				typeTextBox = base.getType("System.Windows.Forms.TextBox");
				typeLabel = base.getType("System.Windows.Forms.Label");
			}
			openChartsManager = openchartsmanager;
			// Both handlers receive this instance so they can call back for control lookups and
			// list updates.
			moduleUndoHandler = new UndoHandler(openChartsManager, this);
			moduleRedoHandler = new RedoHandler(openChartsManager, this);
			// The undo side clears the redo list through the base class's redoHandler.
			redoHandler = moduleRedoHandler;
		}

		public override void Undo(object sender, System.EventArgs e)
		{
			if(moduleUndoHandler!=null)
				moduleUndoHandler.Undo(sender, e);
		}

		public override void Redo(object sender, System.EventArgs e)
		{
			if(moduleRedoHandler!=null)
				moduleRedoHandler.Redo(sender, e);
		}

		/// <summary>
		/// Does nothing; enabling or disabling undo is not handled here.
		/// </summary>
		public override void SetUndoEnabled(bool blnUndoEnabled)
		{

		}

		public override void SetRedoEnabled(bool blnRedoEnabled)
		{

		}

		/// <summary>
		/// Returns an empty string when there is no manager or chart open.
		/// </summary>
		public override string GetRowIDColumnName()
		{
			string strRowIDColumn = "";
			if(openChartsManager!=null)
			{
				if(openChartsManager.currentChart!=null)
				{
					strRowIDColumn = openChartsManager.currentChart.getRowIDColumnName();
				}
			}

			return strRowIDColumn;
		}

		public override void UnselectAllRows()
		{
			if(openChartsManager!=null)
			{
				if(openChartsManager.currentChart!=null)
				{
					if(openChartsManager.currentChart.currentGrid!=null)
					{
						openChartsManager.currentChart.currentGrid.unselectAllRows();
					}
				}
			}
		}

		public override void SetCurrentControl()
		{
			// check if row has been selected
			int intNumberOfRows = 0;
			if(openChartsManager!=null)
			{
				if(openChartsManager.currentChart!=null)
				{
					if(openChartsManager.currentChart.currentGrid!=null)
					{
						intNumberOfRows = openChartsManager.currentChart.currentGrid.getNumberOfSelectedRows();
					}
				}
			}
			if(intNumberOfRows>0)
			{
				// check if standard controls are there
				if(openChartsManager!=null)
				{
					if(openChartsManager.currentChart!=null)
					{
						if(openChartsManager.currentChart.currentGrid!=null)
						{
							if(openChartsManager.currentChart.currentGrid.dataTable!=null)
							{
								// The selected rows are not read here; the grid's current row
								// index picks the DataRow at that place in the grid's current view.
								currentControl_DataRows = openChartsManager.currentChart.currentGrid.CurrentDataRow;
							}
						}
					}
				}
			}
			else
			{
				// store the current control (text box control, if it is) to the global variable
				if(openChartsManager!=null && openChartsManager.currentChart!=null)
				{
					// The search only runs when no grid row is selected; if no focused text box is
					// found on the form, the editing box of the grid's current cell is used
					// instead.
					currentControl_TextBox = GetCurrentTextBox((Form)openChartsManager.currentChart);
					if(currentControl_TextBox == null && openChartsManager.currentChart.currentGrid!=null)
					{
						currentControl_DataGridTextBox = getCurrentDataGridTextBox(openChartsManager.currentChart);
					}
				}
			}
		}

		public override void SetControl(int rowNumber, int columnNumber)
		{
			// move to the given Row number and Column Number
			if(openChartsManager!=null)
			{
				if(openChartsManager.currentChart!=null)
				{
					if(openChartsManager.currentChart.currentGrid!=null)
					{
						DataGridCell datacell = ((DataGrid)this.openChartsManager.currentChart.currentGrid).CurrentCell;
						// The cell is saved before moving so ResetCurrentControl can return the
						// grid to where it was; call SetControl and ResetCurrentControl in pairs,
						// since a second SetControl overwrites the saved cell.
						this.previousRowNumber = ((DataGrid)openChartsManager.currentChart.currentGrid).CurrentCell.RowNumber;
						this.previousColumnNumber = ((DataGrid)openChartsManager.currentChart.currentGrid).CurrentCell.ColumnNumber;

						// DataGridCell is a struct, so changing datacell does not move the grid;
						// the grid moves only when the modified copy is assigned back to
						// CurrentCell.
						datacell.RowNumber = rowNumber;
						datacell.ColumnNumber = columnNumber;
						((DataGrid)this.openChartsManager.currentChart.currentGrid).CurrentCell = datacell;
						// The text box is looked up after the move so that it belongs to the new
						// current column.
						this.currentControl_DataGridTextBox = this.getCurrentDataGridTextBox(this.openChartsManager.currentChart);
					}
				}
			}
		}

		/// <summary>
		/// Forgets the remembered text box, grid text box and explicit control so a later lookup
		/// starts fresh.
		/// </summary>
		public override void ClearCurrentControls()
		{
			currentControl_TextBox = null;
			currentControl_DataGridTextBox = null;
			currentControl_Unknown = null;
		}

		/// <summary>
		/// Returns null when the current column is a combo box column; any other column style is
		/// assumed to be a DataGridTextBoxColumn, and the cast fails if it is not. Only the first
		/// table style is looked at.
		/// </summary>
		private DataGridTextBox getCurrentDataGridTextBox(IChartView currentFormChart)
		{
			DataGridTextBox dataGridTextBox = null;
			DataGridTextBoxColumn dataGridTextBoxObject;

			// check whether the current column is a combobox column; if it is combobox column, then ignore
			if(! (((DataGridTableStyle)((DataGrid)openChartsManager.currentChart.currentGrid).TableStyles[0]).GridColumnStyles[((DataGrid)openChartsManager.currentChart.currentGrid).CurrentCell.ColumnNumber].GetType()== System.Type.GetType("QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridView.DataGridComboBoxColumn")))
			{
			// retrieve the current textbox cell of the data grid
				dataGridTextBoxObject = ((DataGridTextBoxColumn)((DataGrid)currentFormChart.currentGrid).TableStyles[0].GridColumnStyles[((DataGrid)openChartsManager.currentChart.currentGrid).CurrentCell.ColumnNumber]);
				dataGridTextBox = (DataGridTextBox)dataGridTextBoxObject.TextBox;
			}
			return dataGridTextBox;
		}

		/// <summary>
		/// Stores a control that the caller has picked, for cases where the text box and grid
		/// lookups do not apply.
		/// </summary>
		public override void SetExplicitCurrentControl(Control objControl)
		{
			currentControl_Unknown = objControl;
		}

		public override void ResetCurrentControl()
		{
			if(openChartsManager!=null)
			{
				if(openChartsManager.currentChart!=null)
				{
					if(openChartsManager.currentChart.currentGrid!=null)
					{
						DataGridCell datacell = ((DataGrid)this.openChartsManager.currentChart.currentGrid).CurrentCell;
						datacell.RowNumber = this.previousRowNumber;
						datacell.ColumnNumber = this.previousColumnNumber;
						((DataGrid)this.openChartsManager.currentChart.currentGrid).CurrentCell = datacell;
					}
				}
			}
		}

		/// <summary>
		/// The search is limited to this form's controls, and the focused text box that is found
		/// also becomes currentControl_TextBox.
		/// </summary>
		public override TextBox GetCurrentTextBox(Form objCurrentForm)
		{
			currentControl_TextBox = null;

			for (int intIndex = 0; intIndex < objCurrentForm.Controls.Count; intIndex++)
			{
				// The comparison is on the exact type, so controls derived from TextBox are not
				// matched here and are searched as containers instead.
				if(objCurrentForm.Controls[intIndex].GetType()==typeTextBox)
				{
					currentControl_TextBox = (TextBox) objCurrentForm.Controls[intIndex];
					// Only a focused text box counts; an unfocused one is dropped and the search
					// moves on.
					if(currentControl_TextBox.Focused)
					{
						break;
					}
					currentControl_TextBox = null;
				}
				else
				{
					currentControl_TextBox = null;
					if(objCurrentForm.Controls[intIndex].Controls.Count > 0)
					{
						// Child controls are searched depth first, and the first focused text box
						// found ends the whole search.
						currentControl_TextBox = GetTextBox(objCurrentForm.Controls[intIndex]);
						if(currentControl_TextBox != null)
						{
							break;
						}
					}
				}
			}
			return currentControl_TextBox;
		}

		/// <summary>
		/// Searches objControl's children recursively for the focused text box and returns null if
		/// there is none; currentControl_TextBox is left holding the same result.
		/// </summary>
		public override TextBox GetTextBox(Control objControl)
		{
			currentControl_TextBox = null;

			for (int intIndex = 0; intIndex < objControl.Controls.Count; intIndex++)
			{
				if(objControl.Controls[intIndex].GetType()==typeTextBox)
				{
					currentControl_TextBox = (TextBox) objControl.Controls[intIndex];
					if(currentControl_TextBox.Focused)
					{
						break;
					}
					currentControl_TextBox = null;
				}
				else
				{
					if(objControl.Controls[intIndex].Controls.Count > 0)
					{
						currentControl_TextBox = GetTextBox(objControl.Controls[intIndex]);
						if(currentControl_TextBox != null)
						{
							break;
						}
					}
				}
			}
			return currentControl_TextBox;
		}

		public int GetNextRowIndex(int rowIndex)
		{
			// store the rowIndex value into the variable to be reset.
			int intRemainingRowIndex = rowIndex;	
			int intNumberOfRows = 0;
			if(openChartsManager!=null)
			{
				if(openChartsManager.currentChart!=null)
				{
					if(openChartsManager.currentChart.currentGrid!=null)
					{
						if(openChartsManager.currentChart.currentGrid.CurrentDataView!=null)
						{
							intNumberOfRows = openChartsManager.currentChart.currentGrid.CurrentDataView.Count;
						}
					}
				}
			}
			if(intNumberOfRows!=0)
			{
				// check whether the prospected row index is lying within the range of visible rows
				if(intRemainingRowIndex> (intNumberOfRows-1) )
				{
					intRemainingRowIndex = intNumberOfRows -1;
				}
			}

			return intRemainingRowIndex;
		}

		public override void AddToUndoList(int currentActionIndex, string strDetail)
		{
			// if undo is currently undoing, then don't update the undo list; otherwise update the undo list
			if(moduleUndoHandler!=null)
			{
				// While an undo is running, the actions it replays are not recorded again, so the
				// undo list only holds user actions.
				if(moduleUndoHandler.isUndoing)
				{
				}
				else
				{
					// Increment the action index and store the string that was pushed in to the array list
					moduleUndoHandler.IncrementUndoCurrentActionIndex();
					moduleUndoHandler.undoArrayList[moduleUndoHandler.undoCurrentActionIndex,moduleUndoHandler.listIndex_Action] = Convert.ToString(currentActionIndex);
					moduleUndoHandler.undoArrayList[moduleUndoHandler.undoCurrentActionIndex,moduleUndoHandler.listIndex_Detail] = strDetail;
				}
			}
		}

		public override void AddToUndoList(ActionType actionType, string strDetail)
		{
			// The enum value is converted to its integer code so that entries from both overloads
			// are stored the same way.
			int currentActionIndex = (int) Enum.Parse(typeof(QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager.IUndoRedoHandler.ActionType), actionType.ToString());
			
			// if undo is currently undoing, then don't update the undo list; otherwise update the undo list
			if(moduleUndoHandler!=null)
			{
				if(moduleUndoHandler.isUndoing)
				{
				}
				else
				{
					// Increment the action index and store the string that was pushed in to the array list
					moduleUndoHandler.IncrementUndoCurrentActionIndex();
					moduleUndoHandler.undoArrayList[moduleUndoHandler.undoCurrentActionIndex,moduleUndoHandler.listIndex_Action] = Convert.ToString(currentActionIndex);
					moduleUndoHandler.undoArrayList[moduleUndoHandler.undoCurrentActionIndex,moduleUndoHandler.listIndex_Detail] = strDetail;
				}
			}
		}

		public override void AddToRedoList(int currentActionIndex, string strDetail)
		{
			// if redo or undo is currently updating the redo list, then don't update the redo list; otherwise update the redo list
			if(moduleRedoHandler!=null && moduleUndoHandler!=null)
			{
				// Nothing is recorded while either a redo or an undo is running, so replaying an
				// action never adds to the redo list. If either handler is null, nothing is
				// recorded at all.
				if(moduleRedoHandler.isRedoing || moduleUndoHandler.isUndoing)
				{
				}
				else
				{
					// Increment the action index and store the string that was pushed in to the array list
					moduleRedoHandler.IncrementRedoCurrentActionIndex();
					moduleRedoHandler.redoArrayList[moduleRedoHandler.redoCurrentActionIndex,moduleRedoHandler.listIndex_Action] = Convert.ToString(currentActionIndex);
					moduleRedoHandler.redoArrayList[moduleRedoHandler.redoCurrentActionIndex,moduleRedoHandler.listIndex_Detail] = strDetail;
				}
			}
		}

		public override void AddToRedoList(ActionType actionType, string strDetail)
		{
			int currentActionIndex = (int) Enum.Parse(typeof(QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager.IUndoRedoHandler.ActionType), actionType.ToString());
			
			// if redo or undo is currently updating the redo list, then don't update the redo list; otherwise update the redo list
			if(moduleRedoHandler!=null && moduleUndoHandler!=null)
			{
				if(moduleRedoHandler.isRedoing || moduleUndoHandler.isUndoing)
				{
				}
				else
				{
					// Increment the action index and store the string that was pushed in to the array list
					moduleRedoHandler.IncrementRedoCurrentActionIndex();
					moduleRedoHandler.redoArrayList[moduleRedoHandler.redoCurrentActionIndex,moduleRedoHandler.listIndex_Action] = Convert.ToString(currentActionIndex);
					moduleRedoHandler.redoArrayList[moduleRedoHandler.redoCurrentActionIndex,moduleRedoHandler.listIndex_Detail] = strDetail;
					// A new action ends the redo of the actions undone before it.
					moduleRedoHandler.redoArrayList[moduleRedoHandler.redoCurrentActionIndex + 1,moduleRedoHandler.listIndex_Action] = null;
				}
			}
		}

		public easyModule GetCurrentModule()
		{
			easyModule objModule = null;
			if(openChartsManager!=null)
			{
				objModule = openChartsManager.currentModule;
			}

			return objModule;
		}

		// ============================
		// Support methods
		// ============================
		public DataView GetDataView()
		{
			DataView objDataView = null;
			if(openChartsManager!=null)
			{
				if(openChartsManager.currentChart!=null)
				{
					if(openChartsManager.currentChart.currentGrid!=null)
					{
						if(openChartsManager.currentChart.currentGrid.CurrentDataView!=null)
						{
							objDataView = openChartsManager.currentChart.currentGrid.CurrentDataView;
						}
					}
				}
			}
			return objDataView;
		}

		public IChartView GetChartView()
		{
			IChartView objIChartView = null;
			if(openChartsManager!=null)
			{
				if(openChartsManager.currentChart!=null)
				{
					objIChartView= openChartsManager.currentChart;
				}
			}
			return objIChartView;
		}

		public IDatagridView GetDatagridView()
		{
			IDatagridView objIDataGridView = null;
			if(openChartsManager!=null)
			{
				if(openChartsManager.currentChart!=null)
				{
					if(openChartsManager.currentChart.currentGrid!=null)
					{
						objIDataGridView = openChartsManager.currentChart.currentGrid;
					}
				}
			}
			return objIDataGridView;
		}
	}
}
