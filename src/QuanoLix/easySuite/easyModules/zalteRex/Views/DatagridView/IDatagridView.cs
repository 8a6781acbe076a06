using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.zalteRex.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView
{
	/// <summary>
	/// The grid of a table chart (projects, keywords ...): binds a view of the chart's table, keeps
	/// the table style its columns are shown with, tracks the current row and the selected rows,
	/// writes the undo data of its changes and prints itself. Each grid sets its table, columns,
	/// filter and sort in the overridable Get and Set methods, and does its data work through its
	/// datagrid controller.
	/// </summary>
	public class IDatagridView : System.Windows.Forms.DataGrid
	{
		#region Members
		private const string MODULENAME = "IDatagridView.cs";

		/// <summary>
		/// The CHARTTYPE ids of the table charts the grids are shown in.
		/// </summary>
		public enum ChartTypes
		{
			Projects = 38,
			CategoryItems = 9,
			Columns = 10,
			Ratings = 17,
			Keywords = 18
		}

		/// <summary>
		/// The names are the names of the module's modes, which the charts hand to the grid.
		/// </summary>
		public enum EditionType
		{
			Trial = 0,
			Standard = 1,
			Pro = 2
		}

		public ErrorLogger errorLogger = new ErrorLogger();

		public IDatagridController datagridController;
		public easyModule currentModule;
		public SuiteStatusBar suiteStatusBar;
		public Form mdiParent;

		/// <summary>
		/// The grid of the chart this grid's panel adds to, for a grid in the available panel.
		/// </summary>
		public IDatagridView currentChartsDataGrid;

		public DataTable dataTable;
		public DataTable parentDataTable;
		public DataTable columnsDataTable;
		public Columns columns;
		public DataGridTableStyle dgTableStyle;

		public string TableName = "";
		public string sort = "";
		public string rowFilter = "";
		public string currentFilePath = "";

		public string COLUMNNAME_ROWID = "";
		public string COLUMNNAME_ID = "";
		public string COLUMNNAME_PROJECTID = "PROJECTID";
		public string COLUMNNAME_NAME = "";
		public string COLUMNNAME_DESCRIPTION = "";
		public string COLUMNNAME_RATINGID = "";
		public string COLUMNNAME_RATINGNAME = "RATINGNAME";
		public string COLUMNNAME_PROJECTRATINGID = "PROJECTRATINGID";
		public string COLUMNNAME_PROJECTURL = "PROJECTURL";
		public string COLUMNNAME_IMAGEFILENAME = "";
		public string COLUMNNAME_EMBEDDEDIMAGE = "";
		public string COLUMNNAME_LASTUPDATED = "";
		public string COLUMNNAME_ISDELETED = "";

		public string CurrentIDFieldName = "";
		public string CurrentParentIDFieldName = "";
		public string CurrentGrandparentIDFieldName = "";
		public string CurrentChildIDFieldName = "";
		public string CurrentParentDisplayName = "";
		public string CurrentEditionTypeName = "Trial";
		public EditionType CurrentEditionType = EditionType.Trial;

		public int CurrentChartTypeID;
		public int CurrentChartIndex;
		public int CurrentID;
		public int CurrentParentID;
		public DataRow CurrentDataRow;
		public DataView CurrentDataView;

		public int[] currentSelectedRowIndexes = new int[0];
		public int currentColumnIndex = -1;

		/// <summary>
		/// The left edge of the grid's first data column, so an info panel's column headings can
		/// be lined up with it.
		/// </summary>
		public int spacerLeft = 2;
		public int widthMargin = 4;
		public int heightMargin = 2;

		// Undo/redo: the kinds of change a grid records, and the delimiters of its undo data.
		public int undoRedo_ActionIndex_AddRow = 1;
		public int undoRedo_ActionIndex_DeleteRow = 3;
		public int undoRedo_ActionIndex_UpdateRow = 8;
		public int undoRedo_ActionIndex_MoveRow = 9;
		public string undoRedoDelimiter = ";";
		public string delimiter = ",";

		// Printing: the lines above the grid on the first page, and the font sizes of the title
		// lines relative to the grid's font.
		public string[,] pageHeaderRows;
		public int pageHeaderRowsCount = 0;
		public double largeMultiplier = 1.5;
		public double mediumLargeMultiplier = 1.25;
		private int printRowIndex = 0;

		private bool isDirty = false;
		private ToolTip toolTip;
		private IContainer components = null;

		/// <summary>
		/// Has the grid's data been changed since it was loaded or saved?
		/// </summary>
		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}

		/// <summary>
		/// The rows selected in the grid (the current row when none is), by index in the view.
		/// </summary>
		public int[] CurrentSelectedRowIndexes
		{
			get { return currentSelectedRowIndexes; }
		}
		#endregion

		#region Initialize
		public IDatagridView()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		public void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.DataMember = "";
			this.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.Name = "IDatagridView";
			this.Size = new System.Drawing.Size(400, 200);
			this.CurrentCellChanged += new System.EventHandler(this.dataGrid_CurrentCellChanged);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGrid_MouseUp);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}

		/// <summary>
		/// Sets the grid's look; the columns come with Load.
		/// </summary>
		public void InitializeDataGrid()
		{
			this.CaptionVisible = false;
			this.AllowSorting = true;
			this.BackgroundColor = SystemColors.Window;
			this.GridLineColor = SystemColors.ControlDark;
			this.ReadOnly = false;
			this.RowHeaderWidth = 20;

			// The grids look at the table style's columns before they add their own.
			this.dgTableStyle = new DataGridTableStyle();
			this.dgTableStyle.MappingName = this.TableName;
			this.dgTableStyle.RowHeaderWidth = this.RowHeaderWidth;
		}

		public void InitializeToolTip()
		{
			this.toolTip = new ToolTip(this.components);
			this.toolTip.InitialDelay = 1000;
		}

		public virtual void InitializeVariables()
		{
		}

		/// <summary>
		/// Takes the program directory from the controller, which reads it from the registry.
		/// </summary>
		public void SetProgramDirectory()
		{
			if (this.datagridController != null)
			{
				this.datagridController.SetProgramDirectory();
			}
		}

		public virtual void SetControllerDataTable()
		{
			if (this.datagridController != null)
			{
				this.datagridController.dataTable = this.dataTable;
			}
			if (this.dataTable != null)
			{
				this.dataTable.ColumnChanged += new DataColumnChangeEventHandler(dataTable_ColumnChanged);
			}
		}
		#endregion

		#region Load
		public virtual void Load()
		{
		}

		public virtual DataTable GetDataTable()
		{
			return this.dataTable;
		}

		public virtual DataTable GetParentDataTable()
		{
			return this.parentDataTable;
		}

		public virtual DataView GetDataView()
		{
			if (this.dataTable != null)
			{
				this.CurrentDataView = new DataView(this.dataTable, GetRowFilter(), GetSort(), DataViewRowState.CurrentRows);
			}
			return this.CurrentDataView;
		}

		public virtual string GetSort()
		{
			return this.sort;
		}

		public virtual string GetRowFilter()
		{
			return this.rowFilter;
		}

		public virtual void setHeaderInfo()
		{
		}

		public virtual void SetStatusBar()
		{
			if (this.suiteStatusBar != null && this.CurrentDataView != null)
			{
				this.suiteStatusBar.UpdateCurrentChildPanel(this.CurrentDataView.Count + " Rows");
			}
		}

		public virtual string GetDeleteMessage()
		{
			return "Are you sure you want to delete the selected rows?";
		}
		#endregion

		#region Columns
		/// <summary>
		/// Adds the column to the table (or takes the one it has) and a column style for it.
		/// </summary>
		public void AddColumn(System.Type dataType, bool allowDBNull, string columnName, string caption, string defaultValue,
			int maxLength, bool isReadOnly, bool isIncrementColumn, int width, HorizontalAlignment horizontalAlignment)
		{
			DataColumn dataColumn;

			if (this.dataTable != null)
			{
				if (this.dataTable.Columns.Contains(columnName))
				{
					dataColumn = this.dataTable.Columns[columnName];
				}
				else
				{
					dataColumn = new DataColumn(columnName, dataType);
					dataColumn.AllowDBNull = allowDBNull;
					if (isIncrementColumn && dataType == typeof(System.Int32))
					{
						dataColumn.AutoIncrement = true;
						dataColumn.AutoIncrementSeed = 1;
						dataColumn.AutoIncrementStep = 1;
					}
					else if (defaultValue != null)
					{
						if (dataType == typeof(System.Boolean))
						{
							dataColumn.DefaultValue = Convert.ToBoolean(defaultValue);
						}
						else if (dataType == typeof(System.Int32))
						{
							dataColumn.DefaultValue = Convert.ToInt32(defaultValue);
						}
						else if (dataType == typeof(System.String))
						{
							dataColumn.DefaultValue = defaultValue;
							if (maxLength > 0)
							{
								dataColumn.MaxLength = maxLength;
							}
						}
					}
					this.dataTable.Columns.Add(dataColumn);
				}
				dataColumn.Caption = caption;

				SetColumnStyle(dataType, columnName, caption, isReadOnly, width, horizontalAlignment);
			}
		}

		/// <summary>
		/// Adds the column's style to the table style: a check box column for a Yes/No column, a
		/// text box column otherwise. A width of 0 keeps the column hidden.
		/// </summary>
		public void SetColumnStyle(System.Type dataType, string columnName, string caption, bool isReadOnly, int width, HorizontalAlignment horizontalAlignment)
		{
			if (this.dgTableStyle == null)
			{
				this.dgTableStyle = new DataGridTableStyle();
				this.dgTableStyle.MappingName = this.TableName;
				this.dgTableStyle.RowHeaderWidth = this.RowHeaderWidth;
			}

			if (!this.dgTableStyle.GridColumnStyles.Contains(columnName))
			{
				DataGridColumnStyle columnStyle;
				if (dataType == typeof(System.Boolean))
				{
					DataGridBoolColumn boolColumn = new DataGridBoolColumn();
					boolColumn.AllowNull = false;
					columnStyle = boolColumn;
				}
				else
				{
					columnStyle = new DataGridTextBoxColumn();
					((DataGridTextBoxColumn)columnStyle).TextBox.TextChanged += new EventHandler(dataGridTextBox_TextChanged);
				}
				columnStyle.MappingName = columnName;
				columnStyle.HeaderText = caption;
				columnStyle.ReadOnly = isReadOnly;
				columnStyle.Width = width;
				columnStyle.Alignment = horizontalAlignment;
				columnStyle.NullText = "";
				this.dgTableStyle.GridColumnStyles.Add(columnStyle);
			}
		}

		public virtual void AddDefaultColumns()
		{
		}

		public virtual void SetColumns()
		{
		}

		/// <summary>
		/// Puts the table style in use.
		/// </summary>
		public void AddTableStyle()
		{
			if (this.dgTableStyle != null)
			{
				this.dgTableStyle.MappingName = this.TableName;
				if (!this.TableStyles.Contains(this.dgTableStyle))
				{
					this.TableStyles.Clear();
					this.TableStyles.Add(this.dgTableStyle);
				}
			}
		}

		public virtual void resizeHeadingColumn()
		{
		}
		#endregion

		#region Size
		public virtual void resizeGrid(int containerWidth, int containerHeight, int top)
		{
			this.Dock = DockStyle.None;
			Point location = new Point(2, top);
			if (this.Location != location)
			{
				this.Location = location;
			}
			Size size = new Size(containerWidth - this.widthMargin - this.Left, containerHeight - top - this.heightMargin);
			if (this.Size != size)
			{
				this.Size = size;
			}
		}

		/// <summary>
		/// Sets every row to the height of one line of the grid's font.
		/// </summary>
		public bool setRowsToMinimumHeight()
		{
			int lineHeight = this.Font.Height + 3;
			if (this.PreferredRowHeight != lineHeight)
			{
				this.PreferredRowHeight = lineHeight;
			}
			if (this.dgTableStyle != null && this.dgTableStyle.PreferredRowHeight != lineHeight)
			{
				this.dgTableStyle.PreferredRowHeight = lineHeight;
			}
			this.Refresh();
			return true;
		}
		#endregion

		#region Current Row
		/// <summary>
		/// Makes the row at rowIndex of the view the current and selected row, and takes its id.
		/// </summary>
		public void SetCurrentRow(int rowIndex)
		{
			if (this.CurrentDataView != null && rowIndex >= 0 && rowIndex < this.CurrentDataView.Count)
			{
				// A grid that is not on screen yet has no current cell to move; its ids are
				// taken all the same.
				if (this.IsHandleCreated)
				{
					try
					{
						this.CurrentRowIndex = rowIndex;
						this.Select(rowIndex);
					}
					catch (Exception ex)
					{
						errorLogger.LogError(MODULENAME, "SetCurrentRow(int rowIndex)", ex.Message, ex.StackTrace, ex);
					}
				}
				SetCurrentIDs(rowIndex);
			}
		}

		/// <summary>
		/// Makes the first row whose name starts with the text the current row.
		/// </summary>
		public void SetCurrentRow(string findText)
		{
			if (this.CurrentDataView != null && !string.IsNullOrEmpty(findText) && COLUMNNAME_NAME != "")
			{
				string text = findText.ToLower();
				for (int i = 0; i < this.CurrentDataView.Count; i++)
				{
					if (this.CurrentDataView[i][COLUMNNAME_NAME].ToString().ToLower().StartsWith(text))
					{
						UnselectAllRows();
						SetCurrentRow(i);
						break;
					}
				}
			}
			this.EnableMenuItems();
		}

		private void SetCurrentIDs(int rowIndex)
		{
			this.CurrentDataRow = this.CurrentDataView[rowIndex].Row;
			this.CurrentID = 0;
			if (this.CurrentIDFieldName != "" && this.CurrentDataRow.Table.Columns.Contains(this.CurrentIDFieldName))
			{
				int id;
				if (int.TryParse(this.CurrentDataRow[this.CurrentIDFieldName].ToString(), out id))
				{
					this.CurrentID = id;
				}
			}
		}

		/// <summary>
		/// Takes the rows selected in the grid; with none selected, the current row.
		/// </summary>
		public void setCurrentSelectedRows()
		{
			System.Collections.Generic.List<int> indexes = new System.Collections.Generic.List<int>();
			if (this.CurrentDataView != null)
			{
				for (int i = 0; i < this.CurrentDataView.Count; i++)
				{
					if (this.IsSelected(i))
					{
						indexes.Add(i);
					}
				}
				if (indexes.Count == 0 && this.CurrentRowIndex >= 0 && this.CurrentRowIndex < this.CurrentDataView.Count)
				{
					indexes.Add(this.CurrentRowIndex);
				}
			}
			this.currentSelectedRowIndexes = indexes.ToArray();
		}

		public void unselectAllRows()
		{
			UnselectAllRows();
		}

		public void UnselectAllRows()
		{
			if (this.CurrentDataView != null)
			{
				for (int i = 0; i < this.CurrentDataView.Count; i++)
				{
					this.UnSelect(i);
				}
			}
		}

		public void ScrollToRow(int rowIndex)
		{
			if (this.CurrentDataView != null && rowIndex >= 0 && rowIndex < this.CurrentDataView.Count)
			{
				try
				{
					this.GridVScrolled(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, rowIndex));
				}
				catch (Exception ex)
				{
					errorLogger.LogError(MODULENAME, "ScrollToRow(int rowIndex)", ex.Message, ex.StackTrace, ex);
				}
			}
		}

		public void SetAllowNew(bool allowNew)
		{
			if (this.CurrentDataView != null)
			{
				this.CurrentDataView.AllowNew = allowNew;
			}
		}

		private void dataGrid_CurrentCellChanged(object sender, EventArgs e)
		{
			this.currentColumnIndex = this.CurrentCell.ColumnNumber;
			if (this.CurrentDataView != null && this.CurrentCell.RowNumber >= 0 && this.CurrentCell.RowNumber < this.CurrentDataView.Count)
			{
				SetCurrentIDs(this.CurrentCell.RowNumber);
			}
			this.SetStatusBar();
			this.EnableMenuItems();
		}

		/// <summary>
		/// A value typed into a cell marks the grid changed, as a delete or a move does.
		/// </summary>
		public void dataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			this.IsDirty = true;
			this.EnableMenuItems();
		}

		/// <summary>
		/// Text typed into a cell marks the grid changed while the cell is still open, as easyThreads'
		/// column marks a cell a typed key opens: the edit reaches the table only when it ends, and
		/// Save, Save All and Close end it only once they see the grid changed. The cell's own value,
		/// put into the hidden box as its edit begins, changes nothing.
		/// </summary>
		private void dataGridTextBox_TextChanged(object sender, EventArgs e)
		{
			TextBox textBox = (TextBox)sender;
			if (textBox.Visible && textBox.Text != this[this.CurrentCell].ToString())
			{
				this.IsDirty = true;
				this.EnableMenuItems();
			}
		}

		private void dataGrid_MouseUp(object sender, MouseEventArgs e)
		{
			DataGrid.HitTestInfo hitInfo = this.HitTest(e.X, e.Y);
			if (hitInfo.Type == DataGrid.HitTestType.Cell || hitInfo.Type == DataGrid.HitTestType.RowHeader)
			{
				this.currentColumnIndex = hitInfo.Column;
				setCurrentSelectedRows();
			}
		}
		#endregion

		#region Rows
		public virtual bool AddRow(int rowIndex, string name, string description, int ratingid, string imagefilename, string embeddedimage)
		{
			return false;
		}

		public virtual void AddRow(DataRow dataRowNew)
		{
		}

		public virtual void UpdateRow(int rowIndex, int id, string name, string description)
		{
		}

		public virtual void UpdateRow(int rowIndex, int id, string name, string description, int ratingid, string imagefilename, string embeddedimage)
		{
		}

		/// <summary>
		/// Marks the selected rows deleted (or removes a row not yet saved) and records the undo
		/// data.
		/// </summary>
		public virtual void DeleteRow()
		{
			string undoData = this.getUndoDataForSelectedRows();
			if (undoData != "")
			{
				undoData = this.getUndoMetaData() + undoData;
				// A cell still being typed in is ended without its text before the rows go, as
				// easyThreads' DeleteRow ends it first: Mono's grid wrote it in when the current row
				// was set back, the view sorted the row away and the row then at its place went.
				if (this.DataSource != null) this.EndEdit(this.dgTableStyle.GridColumnStyles[this.CurrentCell.ColumnNumber], this.CurrentRowIndex, true);
				// The current row is set back before the rows go, as easyFabrics' DeleteRow does: Mono's
				// grid keeps its current row on a deleted last row and the next click throws.
				this.SetCurrentRow(this.currentSelectedRowIndexes[this.currentSelectedRowIndexes.Length - 1] - this.currentSelectedRowIndexes.Length);
				for (int i = this.currentSelectedRowIndexes.Length - 1; i >= 0; i--)
				{
					int rowIndex = this.currentSelectedRowIndexes[i];
					if (this.CurrentDataView != null && rowIndex < this.CurrentDataView.Count)
					{
						DataRow dataRow = this.CurrentDataView[rowIndex].Row;
						if (COLUMNNAME_ISDELETED != "" && dataRow.Table.Columns.Contains(COLUMNNAME_ISDELETED) && dataRow.RowState != DataRowState.Added)
						{
							dataRow[COLUMNNAME_ISDELETED] = true;
						}
						else
						{
							dataRow.Delete();
						}
					}
				}
				this.AddToUndoRedoList(this.undoRedo_ActionIndex_DeleteRow, undoData, undoData);
				this.IsDirty = true;
				this.EnableMenuItems();
			}
		}

		/// <summary>
		/// Moves a row in the view by sorting on the row id column: the moved row takes the id of
		/// the place it goes to, and the rows between shift by one.
		/// </summary>
		public void MoveRow(int rowIndexFrom, int rowIndexTo)
		{
			if (this.CurrentDataView == null || rowIndexFrom == rowIndexTo || rowIndexFrom < 0 || rowIndexTo < 0
				|| rowIndexFrom >= this.CurrentDataView.Count || rowIndexTo >= this.CurrentDataView.Count)
			{
				return;
			}

			SetCurrentRow(rowIndexFrom);
			string undoData = this.getUndoMetaData() + this.getUndoDataForSelectedRows() + rowIndexFrom + this.delimiter + rowIndexTo;

			DataRow[] rows = new DataRow[this.CurrentDataView.Count];
			for (int i = 0; i < rows.Length; i++)
			{
				rows[i] = this.CurrentDataView[i].Row;
			}
			DataRow moved = rows[rowIndexFrom];
			System.Collections.Generic.List<DataRow> order = new System.Collections.Generic.List<DataRow>(rows);
			order.RemoveAt(rowIndexFrom);
			order.Insert(rowIndexTo, moved);

			// A grid whose row id is the record's own key has no row numbers to move by: its keys
			// stay as they are (as in ResetRowIDs).
			if (this.COLUMNNAME_ROWID != "" && this.COLUMNNAME_ROWID != this.COLUMNNAME_ID && this.dataTable != null && this.dataTable.Columns.Contains(this.COLUMNNAME_ROWID))
			{
				object[] ids = new object[rows.Length];
				for (int i = 0; i < rows.Length; i++)
				{
					ids[i] = rows[i][this.COLUMNNAME_ROWID];
				}
				// The row numbers are handed out in ascending order, so the view sorted on them
				// shows the new order.
				Array.Sort(ids, (a, b) => Convert.ToDouble(a).CompareTo(Convert.ToDouble(b)));
				bool isReadOnly = this.dataTable.Columns[this.COLUMNNAME_ROWID].ReadOnly;
				this.dataTable.Columns[this.COLUMNNAME_ROWID].ReadOnly = false;
				for (int i = 0; i < order.Count; i++)
				{
					order[i][this.COLUMNNAME_ROWID] = ids[i];
				}
				this.dataTable.Columns[this.COLUMNNAME_ROWID].ReadOnly = isReadOnly;
				this.CurrentDataView.Sort = this.COLUMNNAME_ROWID + " ASC";
			}

			this.AddToUndoRedoList(this.undoRedo_ActionIndex_MoveRow, undoData, undoData);
			this.IsDirty = true;
			UnselectAllRows();
			SetCurrentRow(rowIndexTo);
			this.EnableMenuItems();
			this.Refresh();
		}

		/// <summary>
		/// Numbers the rows 1, 2, 3 ... in the order the view shows them.
		/// </summary>
		public virtual void ResetRowIDs()
		{
			// A grid whose row id is the record's own key (the projects grid) has no row numbers
			// to renumber: its keys stay as they are.
			if (this.CurrentDataView != null && this.COLUMNNAME_ROWID != "" && this.COLUMNNAME_ROWID != this.COLUMNNAME_ID
				&& this.CurrentDataView.Table.Columns.Contains(this.COLUMNNAME_ROWID))
			{
				DataRow[] rows = new DataRow[this.CurrentDataView.Count];
				for (int i = 0; i < rows.Length; i++)
				{
					rows[i] = this.CurrentDataView[i].Row;
				}
				DataColumn column = this.CurrentDataView.Table.Columns[this.COLUMNNAME_ROWID];
				bool isReadOnly = column.ReadOnly;
				column.ReadOnly = false;
				for (int i = 0; i < rows.Length; i++)
				{
					if (rows[i][this.COLUMNNAME_ROWID].ToString() != (i + 1).ToString())
					{
						rows[i][this.COLUMNNAME_ROWID] = i + 1;
					}
				}
				column.ReadOnly = isReadOnly;
				this.IsDirty = true;
			}
		}
		#endregion

		#region Filter
		/// <summary>
		/// Shows the rows of the parent with this id (all rows when the grid has no parent).
		/// </summary>
		public virtual void ApplyFilter(int id)
		{
			ApplyFilter(id, false);
		}

		/// <summary>
		/// Shows the rows of the parent with this id, with or without the deleted ones.
		/// </summary>
		public virtual void ApplyFilter(int id, bool showDeleted)
		{
			this.CurrentParentID = id;
			string filter = "";
			if (this.CurrentParentIDFieldName != "" && this.dataTable != null && this.dataTable.Columns.Contains(this.CurrentParentIDFieldName))
			{
				filter = "Convert(" + this.CurrentParentIDFieldName + ", 'System.Int32') = " + id;
			}
			ApplyRowFilter(filter, showDeleted);
		}

		public virtual void ApplyFilter(bool showDeleted)
		{
			string filter = "";
			if (this.CurrentParentIDFieldName != "" && this.dataTable != null && this.dataTable.Columns.Contains(this.CurrentParentIDFieldName) && this.CurrentParentID != 0)
			{
				filter = "Convert(" + this.CurrentParentIDFieldName + ", 'System.Int32') = " + this.CurrentParentID;
			}
			ApplyRowFilter(filter, showDeleted);
		}

		private void ApplyRowFilter(string filter, bool showDeleted)
		{
			if (!showDeleted && this.COLUMNNAME_ISDELETED != "" && this.dataTable != null && this.dataTable.Columns.Contains(this.COLUMNNAME_ISDELETED))
			{
				filter = (filter == "" ? "" : filter + " AND ") + "Convert(" + this.COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
			}
			this.rowFilter = filter;
			if (this.CurrentDataView != null)
			{
				try
				{
					this.CurrentDataView.RowFilter = filter;
					if (this.CurrentDataView.Count > 0)
					{
						this.SetCurrentRow(0);
						this.ScrollToRow(0);
					}
					this.SetStatusBar();
					this.setRowsToMinimumHeight();
				}
				catch (Exception ex)
				{
					errorLogger.LogError(MODULENAME, "ApplyFilter()", ex.Message, ex.StackTrace, ex);
				}
			}
		}
		#endregion

		#region Undo Redo
		/// <summary>
		/// The count of selected rows, the chart type and the chart index, each ended by ";".
		/// </summary>
		public virtual string getUndoMetaData()
		{
			setCurrentSelectedRows();
			return this.currentSelectedRowIndexes.Length + undoRedoDelimiter + CurrentChartTypeID + undoRedoDelimiter + CurrentChartIndex + undoRedoDelimiter;
		}

		/// <summary>
		/// Each selected row (last selected first): its values, "," and its index, then ";".
		/// </summary>
		public virtual string getUndoDataForSelectedRows()
		{
			string data = "";
			setCurrentSelectedRows();
			if (this.datagridController != null)
			{
				// The controller reads the rows' values by the columns of the grid's table.
				this.datagridController.dataTable = this.dataTable;
			}
			for (int i = this.currentSelectedRowIndexes.Length - 1; i >= 0; i--)
			{
				int rowIndex = this.currentSelectedRowIndexes[i];
				if (this.CurrentDataView != null && rowIndex < this.CurrentDataView.Count)
				{
					DataRow dataRow = this.CurrentDataView[rowIndex].Row;
					if (dataRow.RowState != DataRowState.Deleted)
					{
						string values = "";
						if (this.datagridController != null)
						{
							values = this.datagridController.getDataFromRow(dataRow);
						}
						data = data + values + delimiter + rowIndex + undoRedoDelimiter;
					}
				}
			}
			return data;
		}

		public void AddToUndoRedoList(int actionIndex, string undoData, string redoData)
		{
			if (this.currentModule != null)
			{
				this.currentModule.AddToUndoRedoList(actionIndex, undoData, redoData);
			}
		}
		#endregion

		#region Menus
		public virtual void EnableMenuItems()
		{
			EnableMenuItems(this.IsDirty);
		}

		/// <summary>
		/// Sets the menus for the grid, with Save enabled when isDirty.
		/// </summary>
		public virtual void EnableMenuItems(bool isDirty)
		{
			if (this.datagridController != null)
			{
				// The controller sets the File menu from its own flag, so it is given the grid's.
				this.datagridController.IsDirty = isDirty;
				this.datagridController.EnableMenuItems(this.CurrentDataView);
			}
		}
		#endregion

		#region Matches
		/// <summary>
		/// A grid whose chart keeps matches adds one here; the others keep none.
		/// </summary>
		public virtual void AddMatch(int rowIndex, int matchID)
		{
		}
		#endregion

		#region Save
		public virtual bool Save()
		{
			bool saved = true;
			// A cell still being typed in and the row's edit are ended first, as easySewingPatterns'
			// Save ends them: the typed text stays in the grid's text box until then, and the row went without it.
			// A grid laying out no rows (Mono's, for rows a filter brought into a view that showed none) has no
			// cell to end, and its EndEdit throws.
			if (this.DataSource != null && this.VisibleRowCount > 0)
			{
				this.EndEdit(this.dgTableStyle.GridColumnStyles[this.CurrentCell.ColumnNumber], this.CurrentRowIndex, false);
				this.ListManager.EndCurrentEdit();
			}
			if (this.datagridController != null)
			{
				this.datagridController.dataTable = this.dataTable;
				saved = this.datagridController.Save();
			}
			if (saved)
			{
				// The data classes leave the table's rows as they were: the rows stored are taken
				// as stored, so a row deleted after this save is flagged deleted, not dropped.
				if (this.dataTable != null)
				{
					this.dataTable.AcceptChanges();
				}
				this.IsDirty = false;
			}
			return saved;
		}
		#endregion

		#region Print
		/// <summary>
		/// Prints the page's share of the grid: the header lines on the first page, then the
		/// visible columns' headings and as many rows as the page holds.
		/// </summary>
		public void Print(object sender, PrintPageEventArgs e, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog,
			PrintDialog printDialog, PrinterSettings printerSettings, bool printSourceMatchHeading)
		{
			Graphics g = e.Graphics;
			Rectangle bounds = e.MarginBounds;
			float y = bounds.Top;
			Font font = this.Font;
			Font headingFont = new Font(font, FontStyle.Bold);
			float lineHeight = font.GetHeight(g) + 4;

			if (this.printRowIndex == 0)
			{
				setHeaderInfo();
				if (this.pageHeaderRows != null)
				{
					for (int i = 0; i < this.pageHeaderRows.GetLength(0); i++)
					{
						string text = this.pageHeaderRows[i, 0];
						if (!string.IsNullOrEmpty(text))
						{
							// The columns hold the text, the font name, its size and its style.
							string fontName = this.pageHeaderRows.GetLength(1) > 1 && !string.IsNullOrEmpty(this.pageHeaderRows[i, 1]) ? this.pageHeaderRows[i, 1] : font.FontFamily.Name;
							float size = font.Size;
							float parsed;
							if (this.pageHeaderRows.GetLength(1) > 2 && float.TryParse(this.pageHeaderRows[i, 2], out parsed) && parsed > 0)
							{
								size = parsed;
							}
							FontStyle style = FontStyle.Regular;
							if (this.pageHeaderRows.GetLength(1) > 3 && !string.IsNullOrEmpty(this.pageHeaderRows[i, 3]))
							{
								try
								{
									style = (FontStyle)Enum.Parse(typeof(FontStyle), this.pageHeaderRows[i, 3]);
								}
								catch (ArgumentException)
								{
									style = FontStyle.Regular;
								}
							}
							using (Font lineFont = new Font(fontName, size, style))
							{
								PrintFunctions.DrawString(g, text, lineFont, Brushes.Black, bounds.Left, y);
								y += lineFont.GetHeight(g) + 2;
							}
						}
					}
					y += lineHeight;
				}
			}

			System.Collections.Generic.List<DataGridColumnStyle> printColumns = new System.Collections.Generic.List<DataGridColumnStyle>();
			int totalWidth = 0;
			if (this.dgTableStyle != null)
			{
				foreach (DataGridColumnStyle columnStyle in this.dgTableStyle.GridColumnStyles)
				{
					if (columnStyle.Width > 0)
					{
						printColumns.Add(columnStyle);
						totalWidth += columnStyle.Width;
					}
				}
			}
			float scale = (totalWidth > bounds.Width && totalWidth > 0) ? (float)bounds.Width / totalWidth : 1f;

			float x = bounds.Left;
			foreach (DataGridColumnStyle columnStyle in printColumns)
			{
				PrintFunctions.DrawString(g, columnStyle.HeaderText, headingFont, Brushes.Black, new RectangleF(x, y, columnStyle.Width * scale, lineHeight));
				x += columnStyle.Width * scale;
			}
			y += lineHeight;
			g.DrawLine(Pens.Black, bounds.Left, y - 2, bounds.Right, y - 2);

			int rowCount = this.CurrentDataView != null ? this.CurrentDataView.Count : 0;
			while (this.printRowIndex < rowCount && y + lineHeight <= bounds.Bottom)
			{
				DataRowView rowView = this.CurrentDataView[this.printRowIndex];
				x = bounds.Left;
				foreach (DataGridColumnStyle columnStyle in printColumns)
				{
					string text = rowView.Row.Table.Columns.Contains(columnStyle.MappingName) ? rowView[columnStyle.MappingName].ToString() : "";
					PrintFunctions.DrawString(g, text, font, Brushes.Black, new RectangleF(x, y, columnStyle.Width * scale, lineHeight));
					x += columnStyle.Width * scale;
				}
				y += lineHeight;
				this.printRowIndex++;
			}

			e.HasMorePages = this.printRowIndex < rowCount;
			if (!e.HasMorePages)
			{
				this.printRowIndex = 0;
			}
			headingFont.Dispose();
		}
		#endregion
	}
}
