using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView
{
	/// <summary>
	/// Base of the easyWebsites grids (categories, keywords, ratings, columns). The grid binds a
	/// DataView of its table and shows it through one table style; the subclasses load the table,
	/// add the default columns and fill in the add, update, filter and delete actions, while the
	/// grid's controller keeps the column layout, the read-only rules and the menus.
	/// </summary>
	public class IDatagridView : System.Windows.Forms.DataGrid
	{
		#region Constants
		private const string MODULENAME = "IDatagridView.cs";
		private const int WM_KEYDOWN = 0x100;
		#endregion

		#region Enums
		/// <summary>
		/// The chart type numbers shared with the chart views and the grid controller.
		/// </summary>
		public enum ChartTypes
		{
			CategoryItems = 9,
			Columns = 10,
			WebsiteChart = 14,
			WebsitesChart = 15,
			AvailableWebsites = 16,
			Ratings = 17,
			Keywords = 18,
			CategoryItemWebsitesChart = 19
		}

		public enum EditionType { Trial, Standard, Pro };
		#endregion

		#region Controllers and objects
		public ErrorLogger errorLogger = new ErrorLogger();
		public IDatagridController datagridController;
		public IDatagridView currentChartsDataGrid;

		public easyModule currentModule;
		public SuiteStatusBar suiteStatusBar;
		public Form mdiParent;
		public string programDirectory = "";

		public SystemUserDAO.Columns columns;
		public DataTable columnsDataTable;
		public SystemUserDAO.Categories categories;

		public DataTable dataTable;
		public DataTable parentDataTable;
		public DataGridTableStyle dgTableStyle;

		private System.ComponentModel.IContainer components = null;
		private ToolTip toolTip;
		#endregion

		#region Column names
		public string COLUMNNAME_ID = "ID";
		public string COLUMNNAME_ROWID = "ROWID";
		public string COLUMNNAME_NAME = "NAME";
		public string COLUMNNAME_VALUE = "VALUE";
		public string COLUMNNAME_DESCRIPTION = "DESCRIPTION";
		public string COLUMNNAME_PARENTID = "PARENTID";
		public string COLUMNNAME_IMAGEFILENAME = "IMAGEFILENAME";
		public string COLUMNNAME_EMBEDDEDIMAGE = "EMBEDDEDIMAGE";
		public string COLUMNNAME_LASTUPDATED = "LASTUPDATED";
		public string COLUMNNAME_ISDELETED = "ISDELETED";

		public string COLUMNNAME_MAPPINGNAME = "COLUMNMAPPINGNAME";
		public string COLUMNNAME_WIDTH = "COLUMNWIDTH";
		public string COLUMNNAME_ALIGNMENT = "COLUMNALIGNMENT";

		public string COLUMNNAME_CATEGORYITEMCATEGORYID = "CATEGORYITEMCATEGORYID";
		public string COLUMNNAME_CATEGORYITEMNAME = "CATEGORYITEMNAME";
		public string COLUMNNAME_CATEGORYITEMDESCRIPTION = "CATEGORYITEMDESCRIPTION";
		public string COLUMNNAME_CATEGORYITEMPARENTID = "CATEGORYITEMPARENTID";
		public string COLUMNNAME_CATEGORYITEMIMAGEFILENAME = "CATEGORYITEMIMAGEFILENAME";
		public string COLUMNNAME_CATEGORYITEMEMBEDDEDIMAGE = "CATEGORYITEMEMBEDDEDIMAGE";
		#endregion

		#region View state
		public string rowFilter = "";
		public string sort = "";
		public bool shouldShowDeleted = false;
		public bool isLoading = false;
		public bool preProcessMessage = false;
		public bool doResizeHeadingColumn = false;

		public int currentColumnIndex = 0;
		public int currentDragID = 0;
		public int currentParentDragID = 0;
		public int spacerLeft = 0;
		public int[] currentSelectedRowIndexes = null;
		public MouseButtons currentMouseButton = MouseButtons.None;
		#endregion

		#region Undo and redo
		/// <summary>
		/// Action numbers recorded with the undo lists (IUndoRedoHandler.ActionType). An undo entry
		/// is "rows,chart type,chart index," followed by one "field|field|...|row index," per row.
		/// </summary>
		public int undoRedo_ActionIndex_Text = 0;
		public int undoRedo_ActionIndex_AddRow = 1;
		public int undoRedo_ActionIndex_DeleteRow = 3;
		public int undoRedo_ActionIndex_ClearRows = 6;
		// A changed row is recorded as a text change: undo has no row to put back for it.
		public int undoRedo_ActionIndex_UpdateRow = 0;
		public string delimiter = ",";
		public string fieldDelimiter = "|";
		#endregion

		#region Printing
		public int pageHeaderRowsCount = 0;
		public string[,] pageHeaderRows;
		public double largeMultiplier = 1.5;
		public double mediumLargeMultiplier = 1.2;
		public double mediumMultiplier = 1.1;
		public double smallMultiplier = 0.75;

		private int printRowIndex = 0;
		private int printPageNumber = 0;
		#endregion

		#region Properties
		private string tableName = "";
		private DataView currentDataView;
		private int currentParentID = 0;
		private string currentParentDisplayName = "";
		private string currentChildIDFieldName = "";
		private string currentIDFieldName = "";
		private string currentParentIDFieldName = "";
		private string currentGrandparentIDFieldName = "";
		private int currentChartTypeID = 0;
		private int currentChartIndex = 0;
		private string currentEditionTypeName = EditionType.Trial.ToString();
		private EditionType currentEditionType = EditionType.Trial;
		private bool isDirty = false;

		public string TableName
		{
			get { return tableName; }
			set { tableName = value; }
		}

		public DataView CurrentDataView
		{
			get { return currentDataView; }
			set { currentDataView = value; }
		}

		/// <summary>
		/// The row under the grid's current row; null when the view is empty or the index is out
		/// of it.
		/// </summary>
		public DataRow CurrentDataRow
		{
			get
			{
				DataRow dataRow = null;
				if(currentDataView != null)
				{
					int rowIndex = this.CurrentRowIndex;
					if(rowIndex >= 0 && rowIndex < currentDataView.Count)
					{
						dataRow = currentDataView[rowIndex].Row;
					}
				}
				return dataRow;
			}
		}

		/// <summary>
		/// The id of the current row, 0 when there is none.
		/// </summary>
		public int CurrentID
		{
			get
			{
				int id = 0;
				DataRow dataRow = CurrentDataRow;
				if(dataRow != null && dataRow.RowState != DataRowState.Deleted && dataRow.RowState != DataRowState.Detached)
				{
					if(dataRow.Table.Columns.Contains(COLUMNNAME_ID))
					{
						Int32.TryParse(dataRow[COLUMNNAME_ID].ToString(), out id);
					}
				}
				return id;
			}
			set
			{
				// Selects the row of the current view whose id is the given one.
				DataView dataView = CurrentDataView;
				if(dataView == null)
				{
					return;
				}
				for(int i = 0; i < dataView.Count; i++)
				{
					DataRow dataRow = dataView[i].Row;
					if(dataRow.Table.Columns.Contains(COLUMNNAME_ID) && dataRow[COLUMNNAME_ID].ToString() == value.ToString())
					{
						SetCurrentRow(i);
						break;
					}
				}
			}
		}

		public int CurrentParentID
		{
			get { return currentParentID; }
			set
			{
				currentParentID = value;
				if(datagridController != null)
				{
					datagridController.CurrentParentID = value;
				}
			}
		}

		public string CurrentParentDisplayName
		{
			get { return currentParentDisplayName; }
			set { currentParentDisplayName = value; }
		}

		public string CurrentChildIDFieldName
		{
			get { return currentChildIDFieldName; }
			set { currentChildIDFieldName = value; }
		}

		public string CurrentIDFieldName
		{
			get { return currentIDFieldName; }
			set { currentIDFieldName = value; }
		}

		public string CurrentParentIDFieldName
		{
			get { return currentParentIDFieldName; }
			set { currentParentIDFieldName = value; }
		}

		public string CurrentGrandparentIDFieldName
		{
			get { return currentGrandparentIDFieldName; }
			set { currentGrandparentIDFieldName = value; }
		}

		public int CurrentChartTypeID
		{
			get { return currentChartTypeID; }
			set { currentChartTypeID = value; }
		}

		/// <summary>
		/// The slot of the chart holding this grid in the open charts; the undo entries carry it.
		/// </summary>
		public int CurrentChartIndex
		{
			get { return currentChartIndex; }
			set { currentChartIndex = value; }
		}

		/// <summary>
		/// The edition as text ("Trial", "Standard" or "Pro"); the controller gets the same value.
		/// </summary>
		public string CurrentEditionTypeName
		{
			get { return currentEditionTypeName; }
			set
			{
				currentEditionTypeName = value;
				if(datagridController != null)
				{
					datagridController.CurrentEditionTypeName = value;
				}
			}
		}

		public EditionType CurrentEditionType
		{
			get { return currentEditionType; }
			set { currentEditionType = value; }
		}

		public bool IsDirty
		{
			get { return isDirty; }
			set
			{
				isDirty = value;
				if(datagridController != null)
				{
					datagridController.IsDirty = value;
				}
			}
		}

		public int[] CurrentSelectedRowIndexes
		{
			get { return currentSelectedRowIndexes; }
			set { currentSelectedRowIndexes = value; }
		}

		/// <summary>
		/// The columns whose cells undo never writes back; kept by the controller.
		/// </summary>
		public int[] readOnlyColumnIndexes
		{
			get
			{
				int[] indexes = null;
				if(datagridController != null)
				{
					indexes = datagridController.readOnlyColumnIndexes;
				}
				return indexes;
			}
		}
		#endregion

		#region Constructor and dispose
		public IDatagridView() : base()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
				columns = null;
				columnsDataTable = null;
			}
			base.Dispose(disposing);
		}

		public void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Sets the grid's look and its one table style, and hooks the mouse, key and cell
		/// events. The subclasses call it from their constructors once the controller exists.
		/// </summary>
		public void InitializeDataGrid()
		{
			this.CaptionVisible = false;
			this.RowHeadersVisible = true;
			this.AllowSorting = true;
			this.BackgroundColor = SystemColors.Window;
			this.BorderStyle = BorderStyle.None;
			this.Dock = DockStyle.None;
			this.ReadOnly = false;

			dgTableStyle = new DataGridTableStyle();
			dgTableStyle.MappingName = TableName;
			dgTableStyle.AllowSorting = true;
			dgTableStyle.RowHeadersVisible = true;

			if(datagridController != null)
			{
				datagridController.dgTableStyle = dgTableStyle;
				datagridController.dataGrid = this;
				datagridController.suiteStatusBar = suiteStatusBar;
				datagridController.currentModule = currentModule;
				this.Font = datagridController.GetUneditableFont();
			}

			this.Click += new EventHandler(this.dataGrid_Click);
			this.MouseDown += new MouseEventHandler(this.dataGrid_MouseDown);
			this.MouseUp += new MouseEventHandler(this.dataGrid_MouseUp);
			this.CurrentCellChanged += new EventHandler(this.dataGrid_CurrentCellChanged);
		}

		public void InitializeToolTip()
		{
			toolTip = new ToolTip(components);
			toolTip.ShowAlways = true;
			toolTip.SetToolTip(this, "");
		}
		#endregion

		#region Loading
		public virtual void Load() { }

		public virtual DataTable GetDataTable()
		{
			return dataTable;
		}

		public virtual DataTable GetParentDataTable()
		{
			return parentDataTable;
		}

		public virtual DataView GetDataView()
		{
			return CurrentDataView;
		}

		public virtual string GetSort()
		{
			return "";
		}

		public virtual string GetRowFilter()
		{
			return "";
		}

		public virtual void InitializeVariables() { }

		public virtual void SetControllerDataTable()
		{
			if(datagridController != null)
			{
				datagridController.dataTable = dataTable;
			}
		}

		public void SetProgramDirectory()
		{
			if(currentModule != null)
			{
				if(currentModule.systemConfig_System != null)
				{
					programDirectory = currentModule.systemConfig_System.Directory_Program;
				}
			}
		}

		public DataTable getCategoryComboBoxTable(int categoryID)
		{
			DataTable comboBoxTable = null;
			if(datagridController != null)
			{
				comboBoxTable = datagridController.getCategoryComboBoxTable(categoryID);
			}
			return comboBoxTable;
		}

		/// <summary>
		/// New rows come only through AddRow, which lets the view take one while it adds it.
		/// </summary>
		public void SetAllowNew(bool allowNew)
		{
			if(CurrentDataView != null)
			{
				CurrentDataView.AllowNew = allowNew;
			}
		}
		#endregion

		#region Columns
		public virtual void AddDefaultColumns() { }

		public virtual void SetColumns() { }

		/// <summary>
		/// Adds the column to the table (or takes the one the table has) and gives it a column
		/// style: a check box for Yes/No columns, a drop-down list of the categories for a
		/// category's parent, a text column for the others.
		/// </summary>
		public void AddColumn(System.Type dataType, bool allowDBNull, string columnName, string caption, string defaultValue,
			int maxLength, bool isReadOnly, bool isIncrementColumn, int width, HorizontalAlignment horizontalAlignment)
		{
			if(dataTable == null)
			{
				return;
			}

			DataColumn dataColumn = dataTable.Columns[columnName];
			bool isNewColumn = (dataColumn == null);
			if(isNewColumn)
			{
				dataColumn = new DataColumn(columnName, dataType);
			}

			dataColumn.Caption = caption;
			if(isNewColumn)
			{
				dataColumn.AllowDBNull = allowDBNull;
				if(!isIncrementColumn && defaultValue != null)
				{
					if(dataType == typeof(System.Boolean))
					{
						dataColumn.DefaultValue = Convert.ToBoolean(defaultValue);
					}
					else if(dataType == typeof(System.Int32))
					{
						dataColumn.DefaultValue = Convert.ToInt32(defaultValue);
					}
					else if(dataType == typeof(System.String))
					{
						dataColumn.DefaultValue = defaultValue;
					}
				}
				dataTable.Columns.Add(dataColumn);
			}

			if(dgTableStyle.GridColumnStyles[columnName] == null)
			{
				DataGridColumnStyle columnStyle;
				if(dataType == typeof(System.Boolean))
				{
					columnStyle = new DatagridViewCheckBoxColumn(columnName, caption, this, currentModule);
				}
				else if(columnName == COLUMNNAME_CATEGORYITEMPARENTID)
				{
					// A category's parent is picked from the categories of the same category.
					DataTable comboBoxTable = getCategoryComboBoxTable(CurrentParentID);
					columnStyle = new DatagridViewComboBoxColumn(columnName, comboBoxTable, "Name", "ID", this);
				}
				else
				{
					columnStyle = new ColumnStyleView(this, isReadOnly);
				}
				columnStyle.MappingName = columnName;
				columnStyle.HeaderText = caption;
				columnStyle.Width = width;
				columnStyle.Alignment = horizontalAlignment;
				columnStyle.ReadOnly = isReadOnly;
				dgTableStyle.GridColumnStyles.Add(columnStyle);
			}
		}

		/// <summary>
		/// Puts the table style on the grid once.
		/// </summary>
		public void AddTableStyle()
		{
			if(dgTableStyle != null)
			{
				dgTableStyle.MappingName = TableName;
				if(!TableStyles.Contains(dgTableStyle))
				{
					TableStyles.Add(dgTableStyle);
				}
			}
		}

		public int getColumnIndexByName(string columnName)
		{
			int columnIndex = 0;
			if(datagridController != null)
			{
				datagridController.dataTable = dataTable;
				columnIndex = datagridController.getColumnIndexByName(columnName);
			}
			return columnIndex;
		}

		public void setAllColumnsReadOnly(bool isReadOnly)
		{
			if(datagridController != null)
			{
				datagridController.dataTable = dataTable;
				datagridController.setAllColumnsReadOnly(isReadOnly);
			}
		}

		/// <summary>
		/// The grid column under the mouse, -1 when the mouse is not over a column.
		/// </summary>
		public int GetCurrentColumnIndex()
		{
			Point point = getMousePositionPoint();
			DataGrid.HitTestInfo hitTestInfo = this.HitTest(point.X, point.Y);
			return hitTestInfo.Column;
		}

		/// <summary>
		/// Widens the heading of the columns after the user resized one with the mouse.
		/// </summary>
		public virtual void resizeHeadingColumn()
		{
			doResizeHeadingColumn = false;
			this.Invalidate();
		}

		/// <summary>
		/// Gives the columns the captions, widths and alignments of the column rows, through the
		/// controller.
		/// </summary>
		public bool SetUserColumns(DataRow[] dataRows, GridColumnStylesCollection gridColumnStyles)
		{
			bool isSet = false;
			if(datagridController != null && dataRows != null)
			{
				datagridController.dgTableStyle = dgTableStyle;
				datagridController.dataTable = dataTable;
				isSet = datagridController.SetUserColumns(dataRows);
			}
			return isSet;
		}

		/// <summary>
		/// Scrolls the grid sideways so the column's left edge shows.
		/// </summary>
		public void ScrollToColumn(int columnIndex)
		{
			int scrollPosition = 0;
			if(datagridController != null && dgTableStyle != null && columnIndex >= 0 && columnIndex < dgTableStyle.GridColumnStyles.Count)
			{
				datagridController.dgTableStyle = dgTableStyle;
				scrollPosition = datagridController.getColumnWidths(columnIndex) - dgTableStyle.GridColumnStyles[columnIndex].Width;
			}
			if(scrollPosition >= this.HorizScrollBar.Minimum && scrollPosition <= this.HorizScrollBar.Maximum)
			{
				this.GridHScrolled(this, new ScrollEventArgs(ScrollEventType.LargeIncrement, scrollPosition));
			}
		}

		/// <summary>
		/// Fits the grid again into its container, keeping its top.
		/// </summary>
		public virtual void resizeGrid()
		{
			if(this.Parent != null)
			{
				resizeGrid(this.Parent.ClientSize.Width, this.Parent.ClientSize.Height, this.Top);
			}
		}

		public virtual void resizeGrid(int containerWidth, int containerHeight, int top)
		{
			Dock = DockStyle.None;
			if(Top != top)
			{
				Top = top;
			}
			Size newSize = new Size(containerWidth - Left, containerHeight - top);
			if(Size != newSize)
			{
				Size = newSize;
			}
		}
		#endregion

		#region Rows
		/// <summary>
		/// Selects the row in the view, makes it the current row and keeps the controller's current
		/// row in step.
		/// </summary>
		public void SetCurrentRow(int rowIndex)
		{
			// A grid not shown yet has no current cell to move (setting it throws before the
			// window exists).
			if(IsHandleCreated && CurrentDataView != null && rowIndex >= 0 && rowIndex < CurrentDataView.Count)
			{
				this.CurrentRowIndex = rowIndex;
				this.Select(rowIndex);
				if(datagridController != null)
				{
					datagridController.CurrentDataView = CurrentDataView;
				}
				SetStatusBar();
			}
		}

		public void ScrollToRow(int rowIndex)
		{
			// A grid not shown yet has no current cell to move (setting it throws before the
			// window exists); it starts at the first row.
			if(IsHandleCreated && CurrentDataView != null && rowIndex >= 0 && rowIndex < CurrentDataView.Count)
			{
				this.CurrentRowIndex = rowIndex;
			}
		}

		/// <summary>
		/// Moves the row of the table at rowIndexFrom to rowIndexTo, keeping its values.
		/// </summary>
		public void MoveRow(int rowIndexFrom, int rowIndexTo)
		{
			if(dataTable == null || rowIndexFrom == rowIndexTo)
			{
				return;
			}
			if(rowIndexFrom < 0 || rowIndexFrom >= dataTable.Rows.Count || rowIndexTo < 0 || rowIndexTo >= dataTable.Rows.Count)
			{
				return;
			}
			// The cell and row edits are ended first, as DeleteRows ends them: Mono's grid kept a clicked cell's edit
			// open and wrote its text into the row that came to its place.
			EndEdit(dgTableStyle.GridColumnStyles[CurrentCell.ColumnNumber], CurrentRowIndex, false);
			ListManager.EndCurrentEdit();

			bool[] readOnlyColumns = new bool[dataTable.Columns.Count];
			for(int i = 0; i < dataTable.Columns.Count; i++)
			{
				readOnlyColumns[i] = dataTable.Columns[i].ReadOnly;
				if(dataTable.Columns[i].Expression == "")
				{
					dataTable.Columns[i].ReadOnly = false;
				}
			}

			DataRow oldRow = dataTable.Rows[rowIndexFrom];
			object[] values = oldRow.ItemArray;
			DataRow newRow = dataTable.NewRow();
			newRow.ItemArray = values;
			dataTable.Rows.Remove(oldRow);
			dataTable.Rows.InsertAt(newRow, rowIndexTo);

			for(int i = 0; i < dataTable.Columns.Count; i++)
			{
				if(dataTable.Columns[i].Expression == "")
				{
					dataTable.Columns[i].ReadOnly = readOnlyColumns[i];
				}
			}

			IsDirty = true;
		}

		/// <summary>
		/// Keeps the rows at the height of one line of the grid's font.
		/// </summary>
		public bool setRowsToMinimumHeight()
		{
			this.PreferredRowHeight = Math.Max(this.Font.Height + 4, 16);
			return true;
		}

		/// <summary>
		/// Collects the indexes of the selected rows, the current row when none is selected.
		/// </summary>
		public void setCurrentSelectedRows()
		{
			ArrayList selectedRows = new ArrayList();
			if(CurrentDataView != null)
			{
				for(int i = 0; i < CurrentDataView.Count; i++)
				{
					if(this.IsSelected(i))
					{
						selectedRows.Add(i);
					}
				}
				if(selectedRows.Count == 0 && this.CurrentRowIndex >= 0 && this.CurrentRowIndex < CurrentDataView.Count)
				{
					selectedRows.Add(this.CurrentRowIndex);
				}
			}
			currentSelectedRowIndexes = (int[])selectedRows.ToArray(typeof(int));
			if(datagridController != null)
			{
				datagridController.currentSelectedRowIndexes = currentSelectedRowIndexes;
			}
		}

		public int getNumberOfSelectedRows()
		{
			int selectedRows = 0;
			if(CurrentDataView != null)
			{
				for(int i = 0; i < CurrentDataView.Count; i++)
				{
					if(this.IsSelected(i))
					{
						selectedRows++;
					}
				}
			}
			return selectedRows;
		}

		public void unselectAllRows()
		{
			if(CurrentDataView != null)
			{
				for(int i = 0; i < CurrentDataView.Count; i++)
				{
					this.UnSelect(i);
				}
			}
		}

		public virtual void AddRow(DataRow dataRowNew) { }
		public virtual void AddRow(int rowIndex, int moduleid, string name) { }
		public virtual void AddRow(int rowIndex, int moduleid, string name, string value, string imagefilename, string embeddedimage) { }
		public virtual void AddRow(int rowIndex, int charttypeid, string mappingname, string name, int width, string alignment) { }
		public virtual void AddRow(int rowIndex, int categoryid, string name, string description, int parentid, string imagefilename, string embeddedimage) { }
		public virtual void UpdateRow(int rowIndex, int keywordid, int moduleid, string name) { }
		public virtual void UpdateRow(int rowIndex, int ratingid, int moduleid, string name, string value, int parentid, string imagefilename, string embeddedimage) { }

		/// <summary>
		/// Deletes the selected rows (the current row when none is selected) through the
		/// controller and records them for undo.
		/// </summary>
		public virtual void DeleteRow()
		{
			setCurrentSelectedRows();
			if(currentSelectedRowIndexes == null || currentSelectedRowIndexes.Length == 0)
			{
				return;
			}

			string undoData = getUndoMetaData() + getUndoDataForSelectedRows();

			DeleteRows((int[])currentSelectedRowIndexes.Clone());

			AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undoData, undoData);
			EnableMenuItems();
		}

		/// <summary>
		/// Deletes the rows of the view at the given indexes, in ascending order, highest first (Tools > Delete Row,
		/// Edit > Redo of it).
		/// </summary>
		public void DeleteRows(int[] selectedRowIndexes)
		{
			// The current row is set back as easyThreads' DeleteSelectedRows does, but before the rows go:
			// Mono's grid keeps its current row on a deleted last row and can't be moved off it after.
			// Setting it ends the cell edit and the row's; a first row has none before it, so both are ended where
			// they are first (Mono's grid kept the cell edit open and wrote its text into the row that came to its place).
			EndEdit(dgTableStyle.GridColumnStyles[CurrentCell.ColumnNumber], CurrentRowIndex, false);
			ListManager.EndCurrentEdit();
			SetCurrentRow(selectedRowIndexes[selectedRowIndexes.Length - 1] - selectedRowIndexes.Length);
			for(int i = selectedRowIndexes.Length - 1; i >= 0; i--)
			{
				DeleteRow(selectedRowIndexes[i]);
			}
		}

		/// <summary>
		/// Deletes one row of the view: the controller removes it from its table by its id.
		/// </summary>
		public virtual void DeleteRow(int rowIndex)
		{
			if(CurrentDataView == null || rowIndex < 0 || rowIndex >= CurrentDataView.Count)
			{
				return;
			}

			DataRow dataRow = CurrentDataView[rowIndex].Row;
			int id = 0;
			if(dataRow.Table.Columns.Contains(COLUMNNAME_ID))
			{
				Int32.TryParse(dataRow[COLUMNNAME_ID].ToString(), out id);
			}

			if(datagridController != null)
			{
				datagridController.dataTable = dataTable;
				datagridController.Delete(id);
			}
			IsDirty = true;
		}

		/// <summary>
		/// Removes every row of the view, recording them for undo.
		/// </summary>
		public virtual void ClearRows()
		{
			if(CurrentDataView == null || CurrentDataView.Count == 0)
			{
				return;
			}
			for(int i = 0; i < CurrentDataView.Count; i++)
			{
				this.Select(i);
			}
			setCurrentSelectedRows();
			string undoData = getUndoMetaData() + getUndoDataForSelectedRows();
			for(int i = CurrentDataView.Count - 1; i >= 0; i--)
			{
				DeleteRow(i);
			}
			AddToUndoRedoList(undoRedo_ActionIndex_ClearRows, undoData, undoData);
			EnableMenuItems();
		}

		public virtual void RemoveMatch(int rowIndex)
		{
			if(datagridController != null)
			{
				datagridController.RemoveMatch(rowIndex);
			}
		}

		public void ResetRowIDs()
		{
			if(datagridController != null)
			{
				datagridController.CurrentDataView = CurrentDataView;
				datagridController.ResetRowIDs();
			}
			IsDirty = true;
		}

		public int GetDeletedRowCount()
		{
			int deletedRowCount = 0;
			if(datagridController != null)
			{
				datagridController.CurrentDataView = CurrentDataView;
				deletedRowCount = datagridController.GetDeletedRowCount();
			}
			return deletedRowCount;
		}

		public string getDataFromRow(DataRow dataRow)
		{
			string dataFromRow = "";
			if(datagridController != null)
			{
				datagridController.dataTable = dataTable;
				dataFromRow = datagridController.getDataFromRow(dataRow);
			}
			return dataFromRow;
		}
		#endregion

		#region Undo and redo data
		/// <summary>
		/// "rows,chart type,chart index," for the selected rows.
		/// </summary>
		public virtual string getUndoMetaData()
		{
			int numberOfRows = 0;
			if(currentSelectedRowIndexes != null)
			{
				numberOfRows = currentSelectedRowIndexes.Length;
			}
			string chartTypeName = Enum.GetName(typeof(ChartTypes), CurrentChartTypeID);
			if(chartTypeName == null)
			{
				chartTypeName = CurrentChartTypeID.ToString();
			}
			return numberOfRows + delimiter + chartTypeName + delimiter + CurrentChartIndex + delimiter;
		}

		/// <summary>
		/// One "field|field|...|row index" per selected row, the fields in the table's column
		/// order, the rows apart by commas (none after the last: every entry holds a row).
		/// </summary>
		public virtual string getUndoDataForSelectedRows()
		{
			string undoData = "";
			setCurrentSelectedRows();
			if(currentSelectedRowIndexes != null && CurrentDataView != null)
			{
				foreach(int rowIndex in currentSelectedRowIndexes)
				{
					if(rowIndex < CurrentDataView.Count)
					{
						DataRow dataRow = CurrentDataView[rowIndex].Row;
						string rowData = "";
						foreach(object value in dataRow.ItemArray)
						{
							rowData += value.ToString().Replace(delimiter, " ").Replace(fieldDelimiter, " ") + fieldDelimiter;
						}
						undoData += (undoData == "" ? "" : delimiter) + rowData + rowIndex;
					}
				}
			}
			return undoData;
		}

		public void AddToUndoRedoList(int actionIndex, string undoData, string redoData)
		{
			if(currentModule != null)
			{
				currentModule.AddToUndoRedoList(actionIndex, undoData, redoData);
			}
		}
		#endregion

		#region Drawing
		/// <summary>
		/// Selected rows are drawn in the selection colours, deleted ones greyed.
		/// </summary>
		public Brush getBackBrush(string mappingName, int rowNum)
		{
			Brush brush = new SolidBrush(this.BackColor);
			if(this.IsSelected(rowNum) || rowNum == this.CurrentRowIndex)
			{
				brush = new SolidBrush(this.SelectionBackColor);
			}
			return brush;
		}

		public Brush getForeBrush(string mappingName, int rowNum)
		{
			Brush brush = new SolidBrush(this.ForeColor);
			if(this.IsSelected(rowNum) || rowNum == this.CurrentRowIndex)
			{
				brush = new SolidBrush(this.SelectionForeColor);
			}
			else if(CurrentDataView != null && rowNum >= 0 && rowNum < CurrentDataView.Count)
			{
				DataRowView dataRowView = CurrentDataView[rowNum];
				if(dataRowView.Row.Table.Columns.Contains(COLUMNNAME_ISDELETED))
				{
					if(dataRowView[COLUMNNAME_ISDELETED].ToString().ToLower() == "true")
					{
						brush = new SolidBrush(SystemColors.GrayText);
					}
				}
			}
			return brush;
		}

		/// <summary>
		/// The mouse position in the grid's coordinates.
		/// </summary>
		public Point getMousePositionPoint()
		{
			return this.PointToClient(Control.MousePosition);
		}
		#endregion

		#region Events
		public virtual void dataGrid_Click(object sender, EventArgs e)
		{
			if(currentMouseButton != MouseButtons.Right)
			{
				SetStatusBar();
			}
			EnableMenuItems();
		}

		public virtual void dataGrid_MouseDown(object sender, MouseEventArgs e)
		{
			currentMouseButton = e.Button;
			currentColumnIndex = GetCurrentColumnIndex();
			setCurrentSelectedRows();

			if((e.Button & MouseButtons.Right) == MouseButtons.Right)
			{
				this.Focus();
				if(currentModule != null)
				{
					currentModule.SetCurrentMdiChild(CurrentChartIndex);
				}
			}
			else
			{
				currentDragID = CurrentID;
				currentParentDragID = CurrentParentID;
				if(currentModule != null)
				{
					currentModule.SetDragIDs(currentParentDragID, currentDragID);
				}
			}
		}

		public virtual void dataGrid_MouseUp(object sender, MouseEventArgs e)
		{
			DataGrid.HitTestInfo hitTestInfo = this.HitTest(e.X, e.Y);
			if(((e.Button & MouseButtons.Left) == MouseButtons.Left) && hitTestInfo.Type == DataGrid.HitTestType.ColumnResize)
			{
				doResizeHeadingColumn = true;
				resizeHeadingColumn();
			}
		}

		public virtual void dataGrid_CurrentCellChanged(object sender, EventArgs e)
		{
			SetStatusBar();
			EnableMenuItems();
		}

		/// <summary>
		/// The Delete key asks before it deletes the selected rows through DeleteRow.
		/// </summary>
		public override bool PreProcessMessage(ref Message msg)
		{
			Keys keyPressed = (Keys)(int)msg.WParam & Keys.KeyCode;
			if(msg.Msg == WM_KEYDOWN && keyPressed == Keys.Delete)
			{
				if(CurrentDataView != null && CurrentDataView.AllowDelete)
				{
					if(MessageBox.Show(GetDeleteMessage(), "Confirm Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						DeleteRow();
					}
					preProcessMessage = true;
					return true;
				}
			}
			return base.PreProcessMessage(ref msg);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData == Keys.Delete && preProcessMessage)
			{
				preProcessMessage = false;
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion

		#region Filter, status bar and menus
		public virtual void ApplyFilter(int id, bool showDeleted) { }

		public virtual void SetStatusBar() { }

		/// <summary>
		/// The grid's File, Edit and Tools menu items, through its controller.
		/// </summary>
		public virtual void EnableMenuItems()
		{
			if(datagridController != null)
			{
				datagridController.CurrentDataView = CurrentDataView;
				datagridController.IsDirty = IsDirty;
				datagridController.EnableMenuItems(CurrentDataView);
			}
		}

		public virtual void EnableMenuItems(bool isDirty)
		{
			if(datagridController != null)
			{
				datagridController.CurrentDataView = CurrentDataView;
				datagridController.EnableMenuItems(CurrentDataView, isDirty);
			}
		}

		public virtual string GetDeleteMessage()
		{
			return "";
		}
		#endregion

		#region Save
		/// <summary>
		/// Saves the grid's table through the controller and clears the dirty flag when it was
		/// saved.
		/// </summary>
		public virtual bool Save()
		{
			bool isSaved = true;
			// A cell still being typed in and the row's edit are ended first, as DeleteRows ends them: the typed
			// text stays in the grid's text box until then, and the row went without it.
			// A grid laying out no rows (Mono's, for rows a filter brought into a view that showed none) has no
			// cell to end, and its EndEdit throws.
			if(DataSource != null && VisibleRowCount > 0)
			{
				EndEdit(dgTableStyle.GridColumnStyles[CurrentCell.ColumnNumber], CurrentRowIndex, false);
				ListManager.EndCurrentEdit();
			}
			if(datagridController != null)
			{
				datagridController.dataTable = dataTable;
				isSaved = datagridController.Save();
			}
			if(isSaved)
			{
				IsDirty = false;
			}
			return isSaved;
		}
		#endregion

		#region Print
		public virtual void setHeaderInfo() { }

		/// <summary>
		/// Prints the header rows set by setHeaderInfo, then the visible columns of the rows in the
		/// view, as many as fit on each page.
		/// </summary>
		public void Print(object sender, PrintPageEventArgs e, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog,
			PrintDialog printDialog, PrinterSettings printerSettings, bool printSourceMatchHeading)
		{
			if(printPageNumber == 0)
			{
				printRowIndex = 0;
				setHeaderInfo();
			}
			printPageNumber++;

			Graphics graphics = e.Graphics;
			float left = e.MarginBounds.Left;
			float y = e.MarginBounds.Top;
			float bottom = e.MarginBounds.Bottom;

			string fontName = this.Font.Name;
			float fontSize = this.Font.Size;
			if(currentModule != null && currentModule.systemPreference != null)
			{
				if(!string.IsNullOrEmpty(currentModule.systemPreference.DefaultFontName))
				{
					fontName = currentModule.systemPreference.DefaultFontName;
				}
				float preferredSize;
				if(float.TryParse(Convert.ToString(currentModule.systemPreference.DefaultFontSize), out preferredSize) && preferredSize > 0)
				{
					fontSize = preferredSize;
				}
			}

			using(Font font = new Font(fontName, fontSize))
			using(Font boldFont = new Font(fontName, fontSize, FontStyle.Bold))
			{
				if(printPageNumber == 1 && pageHeaderRows != null)
				{
					for(int i = 0; i < pageHeaderRowsCount; i++)
					{
						string text = pageHeaderRows[i, 0];
						float rowFontSize = fontSize;
						float.TryParse(pageHeaderRows[i, 2], out rowFontSize);
						if(rowFontSize <= 0)
						{
							rowFontSize = fontSize;
						}
						FontStyle fontStyle = FontStyle.Regular;
						if(pageHeaderRows[i, 3] == FontStyle.Bold.ToString())
						{
							fontStyle = FontStyle.Bold;
						}
						using(Font headerFont = new Font(fontName, rowFontSize, fontStyle))
						{
							PrintFunctions.DrawString(graphics, text, headerFont, Brushes.Black, new RectangleF(left, y, e.MarginBounds.Width, headerFont.GetHeight(graphics)));
							y += headerFont.GetHeight(graphics);
						}
					}
				}

				float lineHeight = font.GetHeight(graphics) + 2;
				if(dgTableStyle != null)
				{
					float x = left;
					foreach(DataGridColumnStyle columnStyle in dgTableStyle.GridColumnStyles)
					{
						if(columnStyle.Width > 0)
						{
							PrintFunctions.DrawString(graphics, columnStyle.HeaderText, boldFont, Brushes.Black, new RectangleF(x, y, columnStyle.Width, lineHeight));
							x += columnStyle.Width;
						}
					}
					y += lineHeight;

					while(CurrentDataView != null && printRowIndex < CurrentDataView.Count && y + lineHeight <= bottom)
					{
						DataRowView dataRowView = CurrentDataView[printRowIndex];
						x = left;
						foreach(DataGridColumnStyle columnStyle in dgTableStyle.GridColumnStyles)
						{
							if(columnStyle.Width > 0)
							{
								string text = "";
								if(dataRowView.Row.Table.Columns.Contains(columnStyle.MappingName))
								{
									text = dataRowView[columnStyle.MappingName].ToString();
								}
								PrintFunctions.DrawString(graphics, text, font, Brushes.Black, new RectangleF(x, y, columnStyle.Width, lineHeight));
								x += columnStyle.Width;
							}
						}
						y += lineHeight;
						printRowIndex++;
					}
				}
			}

			e.HasMorePages = (CurrentDataView != null && printRowIndex < CurrentDataView.Count);
			if(!e.HasMorePages)
			{
				printPageNumber = 0;
				printRowIndex = 0;
			}
		}
		#endregion
	}
}
