/*
 * Connects the module's undo and redo handlers to whichever chart and data grid the
 * OpenChartsManager currently has open. It creates one UndoHandler and one RedoHandler, passes
 * itself to both, records actions into their two-column arrays and forwards Undo and Redo calls to
 * them. For replay it exposes the current chart, grid, data view and row-ID column name, each
 * looked up afresh through the manager. It also tracks the control being edited: a selected grid
 * row, a focused TextBox found by walking the form's control tree, or the text box of the grid's
 * current column. SetControl moves the grid's current cell and keeps the old one, so that
 * ResetCurrentControl can put it back.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UndoRedoManager
{
    using System;
    using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;
    using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
    using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
    using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

    using System.Data;
    using System.Windows.Forms;
    

    /// <summary>
    /// The current-control references, the previous cell numbers, the delimiters and the TextBox
    /// type are members of the base class IUndoRedoHandler. The handlers read them back through the
    /// reference passed to them.
    /// </summary>
    public class UndoRedoHandler : IUndoRedoHandler {
        
        private const string MODULENAME = "UndoRedoHandler.cs";

        /// <summary>
        /// These three are set only by the second constructor. After the parameterless one they
        /// stay null, so Undo, Redo and the AddTo methods do nothing, and the lookups below return
        /// null.
        /// </summary>
        public OpenChartsManager openChartsManager;
        public UndoHandler moduleUndoHandler;
        public RedoHandler moduleRedoHandler;

        /// <summary>
        /// Resolves the TextBox and Label types only while typeTextBox is still null, so an
        /// existing value is left alone. GetCurrentTextBox and GetTextBox compare controls against
        /// typeTextBox.
        /// </summary>
        public UndoRedoHandler()
        {
            if (typeTextBox == null)
            {
                typeTextBox = getType("System.Windows.Forms.TextBox");
                typeLabel = getType("System.Windows.Forms.Label");
            }
        }

        /// <summary>
        /// Sets the delimiters and the manager before creating the undo and redo handlers. Each
        /// handler gets this object so it can call back into the lookups and control tracking
        /// below.
        /// </summary>
        public UndoRedoHandler(OpenChartsManager openchartsmanager) 
        {
            if (typeTextBox == null)
            {
                typeTextBox = getType("System.Windows.Forms.TextBox");
                typeLabel = getType("System.Windows.Forms.Label");
            }

            // The module's grids write an undo entry as "count;chart type;chart index;" and then one
            // "field,field,...,row index;" per row (IDatagridView.undoRedoDelimiter and Delimiter),
            // so the handlers split the entries on ";" and a row's values on ",".
            charDelimiter = ";".ToCharArray();
            charParameterDelimiter = ",".ToCharArray();

            openChartsManager = openchartsmanager;
            moduleUndoHandler = new UndoHandler(openChartsManager, this);
            moduleRedoHandler = new RedoHandler(openChartsManager, this);
        }

        /// <summary>
        /// Forwards to the undo handler; without one, as after the parameterless constructor, the
        /// call is ignored.
        /// </summary>
        public override void Undo(object sender, EventArgs e)
        {
            if (moduleUndoHandler != null)
            {
                moduleUndoHandler.Undo(sender, e);
            }
        }

        public override void Redo(object sender, EventArgs e)
        {
            if (moduleRedoHandler != null)
            {
                moduleRedoHandler.Redo(sender, e);
            }
        }

        public override void SetUndoEnabled(bool blnUndoEnabled)
        {
        }

        public override void SetRedoEnabled(bool blnRedoEnabled)
        {
        }

        /// <summary>
        /// Returns an empty string, not null, when no chart view is current.
        /// </summary>
        public override string GetRowIDColumnName()
        {
            String rowIDColumnName = "";

            IChartView chartView = GetChartView();
            if (chartView != null)
            {
                rowIDColumnName = chartView.GetRowIDColumnName();
            }

            return rowIDColumnName;
        }

        /// <summary>
        /// Clears the selection in the current grid, and does nothing when no grid is open.
        /// </summary>
        public override void UnselectAllRows()
        {
            IDatagridView datagrid = GetDatagridView();
            if (datagrid != null)
            {
                datagrid.UnselectAllRows();
            }
        }

        /// <summary>
        /// Records what an undo or redo step will act on: the grid row under the grid's current
        /// cell when any rows are selected. Otherwise it is the focused TextBox on the chart form,
        /// and only when none is found, the text box of the grid's current column.
        /// </summary>
        public override void SetCurrentControl()
        {
            int numberOfSelectedRows = 0;    

            IDatagridView datagrid = GetDatagridView();
            if (datagrid != null)
            {
                numberOfSelectedRows = datagrid.getNumberOfSelectedRows();
            }

            if (numberOfSelectedRows > 0)
            {
                DataRow rowField;
                // This branch runs only when the grid returned a selected-row count above zero, so
                // the grid is not null here. The grid's current row index is turned into a string
                // and read back with GetNumber, then used as a position in the grid's current view.
                rowField = datagrid.CurrentDataView[GetNumber(((DataGrid)datagrid).CurrentRowIndex.ToString())].Row;

                // Only the DataRow is updated on this branch; the text box references keep their
                // earlier values unless ClearCurrentControls has run.
                this.currentControl_DataRows = rowField;
            }
            else
            {
                IChartView chartView = GetChartView();
                if (chartView != null)
                {
                    // The chart view is cast to Form, so this branch needs the current chart view
                    // to be a Form.
                    this.currentControl_TextBox = GetCurrentTextBox((Form)chartView);
                    if (this.currentControl_TextBox == null)
                    {
                        this.currentControl_DataGridTextBox = this.getCurrentDataGridTextBox(chartView);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the grid's current cell to the given row and column. The old position goes into
        /// previousRowNumber and previousColumnNumber for ResetCurrentControl.
        /// </summary>
        public override void SetControl(int rowNumber, int columnNumber)
        {
            IDatagridView dg;

            dg = GetDatagridView();
            if (dg != null)
            {
                System.Windows.Forms.DataGridCell currentCell;
                
                // DataGridCell is a struct, so currentCell is a copy; changing it has no effect
                // until it is assigned back to CurrentCell below.
                currentCell = ((DataGrid)dg).CurrentCell;
                
                this.previousRowNumber = ((DataGrid)dg).CurrentCell.RowNumber;
                this.previousColumnNumber = ((DataGrid)dg).CurrentCell.ColumnNumber;
                
                currentCell.RowNumber = rowNumber;
                currentCell.ColumnNumber = columnNumber;
                
                ((DataGrid)dg).CurrentCell = currentCell;
                // Moving the cell can change which column editor is active, so the grid text box
                // is looked up again after the move.
                IChartView chartView;
                chartView = GetChartView();
                if (chartView != null)
                {
                    this.currentControl_DataGridTextBox = this.getCurrentDataGridTextBox(chartView);
                }
            }//if (dg != null)
        }

        /// <summary>
        /// Clears the TextBox, the grid text box and the explicit control, but leaves
        /// currentControl_DataRows as it was.
        /// </summary>
        public override void ClearCurrentControls()
        {
            this.currentControl_TextBox = null;
            this.currentControl_DataGridTextBox = null;
            this.currentControl_Unknown = null;
        }

        /// <summary>
        /// Returns the editing text box of the grid's current column. It returns null when there is
        /// no grid, or when the column style is the module's combo-box column type.
        /// </summary>
        private DataGridTextBox getCurrentDataGridTextBox(IChartView currentFormChart)
        {
            DataGridTextBox currentControl_DataGridTextBox = null;
            IDatagridView datagrid = null;
            datagrid = GetDatagridView();
            if (datagrid != null)
            {
                // Only the first table style is consulted, and the column index comes from the
                // grid's current cell. The type to skip is resolved by its name with Type.GetType.
                if (((DataGrid)datagrid).TableStyles[0].GridColumnStyles[((DataGrid)datagrid).CurrentCell.ColumnNumber].GetType() != System.Type.GetType("QuanoLix.easySuite.easyModules.easyThreads.Controllers.Datagrid.DataGridComboBoxColumn"))
                {
                    // The style is read from the passed chart view's grid, while the index comes
                    // from the manager's current grid. The cast needs that style to be a
                    // DataGridTextBoxColumn.
                    var columnDataGridTextBox = (DataGridTextBoxColumn)((DataGrid)currentFormChart.currentDatagridView).TableStyles[0].GridColumnStyles[((DataGrid)datagrid).CurrentCell.ColumnNumber];
                    currentControl_DataGridTextBox = (DataGridTextBox)columnDataGridTextBox.TextBox;
                }
            }
            return currentControl_DataGridTextBox;
        }

        /// <summary>
        /// Keeps a control that the caller names directly; ClearCurrentControls is the only method
        /// here that clears it.
        /// </summary>
        public override void SetExplicitCurrentControl(Control objControl)
        {
            this.currentControl_Unknown = objControl;
        }

        /// <summary>
        /// Puts the current cell back to the position saved by the last SetControl. Without an
        /// earlier SetControl it uses whatever values those fields already hold.
        /// </summary>
        public override void ResetCurrentControl()
        {
            IDatagridView datagrid;
            datagrid = this.GetDatagridView();
            if (datagrid != null)
            {
                System.Windows.Forms.DataGridCell currentControlDataGridTextBox;

                // As in SetControl, the struct copy must be assigned back to CurrentCell for the
                // move to take effect.
                currentControlDataGridTextBox = ((DataGrid)datagrid).CurrentCell;
                currentControlDataGridTextBox.RowNumber = this.previousRowNumber;
                currentControlDataGridTextBox.ColumnNumber = this.previousColumnNumber;
                ((DataGrid)datagrid).CurrentCell = currentControlDataGridTextBox;
            }
        }

        /// <summary>
        /// Scans the form's direct children in order. A TextBox child is kept, and the scan ends if
        /// it has focus. Any other child first clears the result and, if it has children, is
        /// searched with GetTextBox, and the scan ends when that finds a focused TextBox. With
        /// children [TextBox A unfocused, Panel], the Panel clears A and the result is null. With
        /// [Panel, TextBox A unfocused], the result is A.
        /// </summary>
        public override TextBox GetCurrentTextBox(Form currentForm)
        {
            // The result lives in the shared currentControl_TextBox field, which GetTextBox also
            // overwrites during the search.
            currentControl_TextBox = null;
            if (currentForm != null)
            {
                for (int j = 0; j < currentForm.Controls.Count; j++)
                {
                    // Matching uses exact runtime type equality with typeTextBox, so a subclass of
                    // that type is not matched here and is searched as a container instead.
                    if (currentForm.Controls[j].GetType() == typeTextBox)
                    {
                        currentControl_TextBox = (TextBox)currentForm.Controls[j];
                        if (currentControl_TextBox.Focused)
                        {
                            break;
                        }
                    }
                    else
                    {
                        this.currentControl_TextBox = null;
                        if (currentForm.Controls[j].Controls.Count > 0)
                        {
                            this.currentControl_TextBox = GetTextBox(currentForm.Controls[j]);
                            if (this.currentControl_TextBox != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return this.currentControl_TextBox;
        }

        /// <summary>
        /// Searches the control's subtree depth-first for a focused TextBox, stopping at the first
        /// one found in child order. Unlike GetCurrentTextBox, it returns null rather than an
        /// unfocused TextBox.
        /// </summary>
        public override TextBox GetTextBox(Control control)
        {
            this.currentControl_TextBox = null;
            if (control != null)
            {
                for (int j = 0; j < control.Controls.Count; j++)
                {
                    if (control.Controls[j].GetType() == typeTextBox)
                    {
                        this.currentControl_TextBox = (TextBox)control.Controls[j];
                        if (this.currentControl_TextBox.Focused)
                        {
                            break;
                        }
                        // An unfocused TextBox is dropped so that the search goes on and cannot
                        // return it.
                        this.currentControl_TextBox = null;
                    }
                    else
                    {
                        if (control.Controls[j].Controls.Count > 0)
                        {
                            this.currentControl_TextBox = GetTextBox(control.Controls[j]);
                            if (this.currentControl_TextBox != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return this.currentControl_TextBox;
        }

        /// <summary>
        /// Clamps a row index to the last row of the grid's current view; for example, 7 with 5
        /// rows becomes 4. Indexes below zero come back unchanged, as does any index when there is
        /// no grid or the view is empty.
        /// </summary>
        public int GetNextRowIndex(int rowIndex)
        {
            int returnRowIndex;
            var datagrid = GetDatagridView();

            returnRowIndex = rowIndex;
            if (datagrid != null)
            {
                int countDataViewRows;
                var temp_var = datagrid.CurrentDataView.Count;
                countDataViewRows = Convert.ToInt32(temp_var);
                if (countDataViewRows != 0)
                {
                    if (returnRowIndex > (countDataViewRows - 1))
                    {
                        returnRowIndex = countDataViewRows - 1;
                    }
                }
            }
            return returnRowIndex;
        }
        
        /// <summary>
        /// Appends an action to the undo list unless the undo handler is replaying an undo, which
        /// keeps the undo step itself from being recorded. The index is advanced first, so the
        /// entry lands in the next slot, with the action number stored as a decimal string beside
        /// its detail.
        /// </summary>
        public override void AddToUndoList(int currentActionIndex, string detail)
        {
            if (this.moduleUndoHandler != null)
            {
                if (this.moduleUndoHandler != null)
                {
                    if (!moduleUndoHandler.isUndoing)
                    {
                        this.moduleUndoHandler.IncrementUndoCurrentActionIndex();
                        this.moduleUndoHandler.undoArrayList[this.moduleUndoHandler.undoCurrentActionIndex, this.moduleUndoHandler.listIndex_Action] = System.Convert.ToString(currentActionIndex);
                        this.moduleUndoHandler.undoArrayList[this.moduleUndoHandler.undoCurrentActionIndex, this.moduleUndoHandler.listIndex_Detail] = detail;
                    }
                }
            }
        }
        
        /// <summary>
        /// Records the same way as the integer overload. The enum is turned into its name and
        /// parsed back, giving the action's integer value, which is stored as a string.
        /// </summary>
        public override void AddToUndoList(IUndoRedoHandler.ActionType actionType, string strDetail)
        {
            int actionTypeIndex = (int)System.Enum.Parse(typeof(ActionType), actionType.ToString());
            if (this.moduleUndoHandler != null)
            {
                if (!moduleUndoHandler.isUndoing)
                {
                    this.moduleUndoHandler.IncrementUndoCurrentActionIndex();
                    this.moduleUndoHandler.undoArrayList[this.moduleUndoHandler.undoCurrentActionIndex, this.moduleUndoHandler.listIndex_Action] = System.Convert.ToString(actionTypeIndex);
                    this.moduleUndoHandler.undoArrayList[this.moduleUndoHandler.undoCurrentActionIndex, this.moduleUndoHandler.listIndex_Detail] = strDetail;
                }
            }
        }

        /// <summary>
        /// Appends to the redo list only when neither a redo nor an undo is being replayed. The
        /// check reads moduleUndoHandler as well, which exists whenever moduleRedoHandler does,
        /// since the second constructor creates both.
        /// </summary>
        public override void AddToRedoList(int currentActionIndex, string strDetail)
        {
            if (this.moduleRedoHandler != null)
            {
                if (!this.moduleRedoHandler.isRedoing && !this.moduleUndoHandler.isUndoing)
                {
                    this.moduleRedoHandler.IncrementRedoCurrentActionIndex();
                    this.moduleRedoHandler.redoArrayList[this.moduleRedoHandler.redoCurrentActionIndex, this.moduleRedoHandler.listIndex_Action] = System.Convert.ToString(currentActionIndex);
                    this.moduleRedoHandler.redoArrayList[this.moduleRedoHandler.redoCurrentActionIndex, this.moduleRedoHandler.listIndex_Detail] = strDetail;
                }//if (!this.moduleRedoHandler.isRedoing && !this.moduleUndoHandler.isUndoing)
            }
        }

        /// <summary>
        /// Uses the same guard and entry layout as the integer overload. It also clears the action
        /// in the following slot, so redoArrayList must have a slot after the current index.
        /// </summary>
        public override void AddToRedoList(IUndoRedoHandler.ActionType actionType, string strDetail)
        {
            int actionTypeIndex = (int)System.Enum.Parse(typeof(ActionType), actionType.ToString());
            if (this.moduleRedoHandler != null)
            {
                if (!this.moduleRedoHandler.isRedoing && !this.moduleUndoHandler.isUndoing)
                {
                    this.moduleRedoHandler.IncrementRedoCurrentActionIndex();
                    this.moduleRedoHandler.redoArrayList[moduleRedoHandler.redoCurrentActionIndex, moduleRedoHandler.listIndex_Action] = System.Convert.ToString(actionTypeIndex);
                    this.moduleRedoHandler.redoArrayList[moduleRedoHandler.redoCurrentActionIndex, moduleRedoHandler.listIndex_Detail] = strDetail;
                    // A new action ends the redo of the actions undone before it.
                    this.moduleRedoHandler.redoArrayList[moduleRedoHandler.redoCurrentActionIndex + 1, moduleRedoHandler.listIndex_Action] = null;
                }//if (!this.moduleRedoHandler.isRedoing && !this.moduleUndoHandler.isUndoing)
            }
        }
        
        /// <summary>
        /// Returns the manager's current module, or null when there is no manager.
        /// </summary>
        public easyModule GetCurrentModule()
        {
            easyModule currentModule = null;

            if (this.openChartsManager != null)
            {
                currentModule = this.openChartsManager.currentModule;
            }//if (this.openChartsManager != null)

            return currentModule;
        }

        /// <summary>
        /// This and the lookups below read the manager's current chart each time, so results follow
        /// whichever chart is current at call time. The first missing link among manager, chart
        /// view, grid and view yields null.
        /// </summary>
        public DataView GetDataView()
        {
            DataView returnDataView = null;

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChartView != null)
                {
                    if (this.openChartsManager.currentChartView.currentDatagridView != null)
                    {
                        if (this.openChartsManager.currentChartView.currentDatagridView.CurrentDataView != null)
                        {
                            returnDataView = this.openChartsManager.currentChartView.currentDatagridView.CurrentDataView;
                        }//if (this.openChartsManager.currentChartView.currentDatagridView.CurrentDataView != null)
                    }//if (this.openChartsManager.currentChartView.currentDatagridView != null)
                }//if (this.openChartsManager.currentChartView != null)
            }//if (this.openChartsManager != null)

            return returnDataView;
        }

        /// <summary>
        /// Returns null when there is no manager or no current chart view.
        /// </summary>
        public IChartView GetChartView()
        {
            IChartView currentChartView = null;

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChartView != null)
                {
                    currentChartView = this.openChartsManager.currentChartView;
                }//if (this.openChartsManager.currentChartView != null)
            }//if (this.openChartsManager != null)

            return currentChartView;
        }

        /// <summary>
        /// Returns the current chart's grid, or null when the manager, chart view or grid is
        /// missing.
        /// </summary>
        public IDatagridView GetDatagridView()
        {
            IDatagridView currentChartTextbox = null;

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChartView != null)
                {
                    if (this.openChartsManager.currentChartView.currentDatagridView != null)
                    {
                        currentChartTextbox = this.openChartsManager.currentChartView.currentDatagridView;
                    }//if (this.openChartsManager.currentChartView.currentDatagridView != null)
                }//if (this.openChartsManager.currentChartView != null)
            }//if (this.openChartsManager != null)

            return currentChartTextbox;
        }
    }
}
