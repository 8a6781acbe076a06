using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView
{
	/// <summary>
	/// Base class of easyEmbFile's grids (the keywords and ratings tables). It binds a table to
	/// the grid through a view that hides deleted rows, keeps the current row, and deletes,
	/// selects, sizes and prints rows; the grids say which table they show and how it is saved.
	/// </summary>
	public class IDatagridView : System.Windows.Forms.DataGrid
	{
		private const string MODULENAME = "IDatagridView.cs";

		#region Variables
		public DataTable dataTable;
		public DataGridTableStyle dgTableStyle = new DataGridTableStyle();

		public Form mdiParent;
		public SuiteStatusBar suiteStatusBar;
		public easyModule currentModule;

		/// <summary>
		/// The grid of the chart that rows from this one are added to, when there is one.
		/// </summary>
		public IDatagridView currentChartsDataGrid;
		public int[] currentSelectedRowIndexes = new int[0];
		public int currentColumnIndex = 0;

		public int spacerLeft = 0;
		public int currentDragID;
		public int currentParentDragID;

		public string TableName = "";
		public string COLUMNNAME_ID = "";
		public string COLUMNNAME_ROWID = "";
		public string COLUMNNAME_DESIGNID = "DESIGNID";
		public string COLUMNNAME_NAME = "";
		public string COLUMNNAME_LASTUPDATED = "";
		public string COLUMNNAME_ISDELETED = "";
		/// <summary>
		/// The column that holds the row's parent (its category, its chart type); when set, the
		/// grid shows the rows of CurrentParentID only.
		/// </summary>
		public string COLUMNNAME_PARENTID = "";

		protected string rowFilter = "";
		protected string sort = "";
		protected bool shouldShowDeleted = false;

		private DataView currentDataView;
		private int currentParentID;
		private string currentParentDisplayName = "";
		private string currentEditionTypeName = "";
		private bool isDirty = false;

		/// <summary>
		/// The next row to print, while a print job runs over several pages.
		/// </summary>
		private int nextPrintRow = 0;

		public ErrorLogger errorLogger = new ErrorLogger();
		#endregion

		#region Properties
		public DataView CurrentDataView
		{
			get { return currentDataView; }
			set { currentDataView = value; }
		}

		/// <summary>
		/// The row under the grid's current cell; null when there is none.
		/// </summary>
		public DataRow CurrentDataRow
		{
			get
			{
				DataRow dataRow = null;
				if (currentDataView != null && this.CurrentRowIndex >= 0 && this.CurrentRowIndex < currentDataView.Count)
				{
					dataRow = currentDataView[this.CurrentRowIndex].Row;
				}
				return dataRow;
			}
		}

		/// <summary>
		/// The id of the current row; 0 when there is none.
		/// </summary>
		public int CurrentID
		{
			get
			{
				int id = 0;
				DataRow dataRow = CurrentDataRow;
				if (dataRow != null && dataRow.Table.Columns.Contains(COLUMNNAME_ID))
				{
					int.TryParse(dataRow[COLUMNNAME_ID].ToString(), out id);
				}
				return id;
			}
		}

		/// <summary>
		/// The id the grid's rows belong to (the module, for the keywords and ratings).
		/// </summary>
		public int CurrentParentID
		{
			get { return currentParentID; }
			set { currentParentID = value; }
		}

		public string CurrentParentDisplayName
		{
			get { return currentParentDisplayName; }
			set { currentParentDisplayName = value; }
		}

		public string CurrentEditionTypeName
		{
			get { return currentEditionTypeName; }
			set { currentEditionTypeName = value; }
		}

		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}
		#endregion

		#region Constructor and set-up
		public IDatagridView()
		{
		}

		public void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.Name = "datagridView";
			this.CaptionVisible = false;
			this.AllowNavigation = false;
			this.ReadOnly = true;
			this.RowHeaderWidth = 20;
			this.Dock = DockStyle.None;
			this.CurrentCellChanged += new EventHandler(this.datagridView_CurrentCellChanged);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}

		/// <summary>
		/// Adds a column to the grid's table style, for the table's column of the given name.
		/// </summary>
		public void AddColumn(string mappingName, string headerText, int width, HorizontalAlignment alignment)
		{
			DataGridTextBoxColumn column = new DataGridTextBoxColumn();
			column.MappingName = mappingName;
			column.HeaderText = headerText;
			column.Width = width;
			column.Alignment = alignment;
			column.ReadOnly = true;
			dgTableStyle.GridColumnStyles.Add(column);
		}

		/// <summary>
		/// Binds the table through a view that hides the deleted rows, under the grid's table
		/// style.
		/// </summary>
		public void SetDataBinding()
		{
			dgTableStyle.MappingName = dataTable.TableName;
			if (!this.TableStyles.Contains(dgTableStyle))
			{
				this.TableStyles.Add(dgTableStyle);
			}

			rowFilter = GetRowFilter();
			currentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			currentDataView.AllowNew = false;
			this.SetDataBinding(currentDataView, "");
		}

		private string GetRowFilter()
		{
			string filter = "";
			if (!shouldShowDeleted && dataTable != null && dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
			{
				filter = "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
			}
			if (COLUMNNAME_PARENTID != "" && CurrentParentID != 0 && dataTable != null && dataTable.Columns.Contains(COLUMNNAME_PARENTID))
			{
				filter = ((filter != "") ? filter + " AND " : "") + COLUMNNAME_PARENTID + " = " + CurrentParentID;
			}
			return filter;
		}
		#endregion

		#region Virtual methods
		/// <summary>
		/// Loads the grid's table and binds it; the grids override this.
		/// </summary>
		public virtual void Load()
		{
		}

		/// <summary>
		/// Writes the grid's changes; the grids override this.
		/// </summary>
		public virtual bool Save()
		{
			return true;
		}

		/// <summary>
		/// Shows the current row's name on the status bar.
		/// </summary>
		public virtual void SetStatusBar()
		{
			if (suiteStatusBar != null)
			{
				string name = "";
				DataRow dataRow = CurrentDataRow;
				if (dataRow != null && dataRow.Table.Columns.Contains(COLUMNNAME_NAME))
				{
					CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
					name = commonFormatFunctions.FormatStringForDisplay(dataRow[COLUMNNAME_NAME].ToString());
					commonFormatFunctions = null;
				}
				suiteStatusBar.UpdateCurrentChildPanel(name);
			}
		}

		/// <summary>
		/// Places the grid under the given top and fills the container's width (less a margin)
		/// and height.
		/// </summary>
		public virtual void resizeGrid(int containerWidth, int containerHeight, int top)
		{
			this.Dock = DockStyle.None;

			Point newLocation = new Point(0, top);
			if (this.Location != newLocation)
			{
				this.Location = newLocation;
			}

			Size newSize = new Size(containerWidth - 4 - this.Left, Math.Max(containerHeight - top, 0));
			if (this.Size != newSize)
			{
				this.Size = newSize;
			}
		}

		/// <summary>
		/// Adds a row of a category item; only a category items grid has them.
		/// </summary>
		public virtual void AddRow(int rowIndex, int categoryID, string name, string description, int parentID, string imageFileName, string embeddedImage)
		{
		}

		/// <summary>
		/// Changes a row of a category item; only a category items grid has them.
		/// </summary>
		public virtual void UpdateRow(int rowIndex, int id, int categoryID, string name, string description, int parentID, string imageFileName, string embeddedImage)
		{
		}

		/// <summary>
		/// Adds the item with the given id as the match of the row; only a grid with matches has
		/// them.
		/// </summary>
		public virtual void AddMatch(int rowIndex, int id)
		{
		}
		#endregion

		#region Filter
		/// <summary>
		/// Shows the rows of the given parent, with or without the deleted ones (the deleted
		/// column is shown only with them), and selects the first row.
		/// </summary>
		public virtual void ApplyFilter(int id, bool showDeleted)
		{
			shouldShowDeleted = showDeleted;
			CurrentParentID = id;

			rowFilter = GetRowFilter();
			foreach (DataGridColumnStyle columnStyle in dgTableStyle.GridColumnStyles)
			{
				if (columnStyle.MappingName == COLUMNNAME_ISDELETED)
				{
					columnStyle.HeaderText = showDeleted ? "Deleted?" : "";
					columnStyle.Width = showDeleted ? 75 : 0;
				}
			}

			if (currentDataView != null)
			{
				currentDataView.RowFilter = rowFilter;
				if (currentDataView.Count > 0)
				{
					SetCurrentRow(0);
					ScrollToRow(0);
					SetStatusBar();
				}
			}
		}

		public void ApplyFilter(int id)
		{
			ApplyFilter(id, shouldShowDeleted);
		}
		#endregion

		#region Rows
		/// <summary>
		/// Makes the row the current one and selects it.
		/// </summary>
		public void SetCurrentRow(int rowIndex)
		{
			if (currentDataView != null && rowIndex >= 0 && rowIndex < currentDataView.Count)
			{
				this.CurrentRowIndex = rowIndex;
				this.Select(rowIndex);
			}
		}

		/// <summary>
		/// Makes the first row whose name starts with the text the current one.
		/// </summary>
		public void SetCurrentRow(string name)
		{
			if (currentDataView != null && !string.IsNullOrEmpty(name) && dataTable != null && dataTable.Columns.Contains(COLUMNNAME_NAME))
			{
				for (int i = 0; i < currentDataView.Count; i++)
				{
					if (currentDataView[i].Row[COLUMNNAME_NAME].ToString().StartsWith(name, StringComparison.OrdinalIgnoreCase))
					{
						unselectAllRows();
						SetCurrentRow(i);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Scrolls the grid so the row shows.
		/// </summary>
		public void ScrollToRow(int rowIndex)
		{
			if (currentDataView != null && rowIndex >= 0 && rowIndex < currentDataView.Count)
			{
				this.CurrentCell = new DataGridCell(rowIndex, 0);
			}
		}

		public void unselectAllRows()
		{
			if (currentDataView != null)
			{
				for (int i = 0; i < currentDataView.Count; i++)
				{
					this.UnSelect(i);
				}
			}
		}

		/// <summary>
		/// Takes the selected rows (or the current one when none is selected) as the rows to work
		/// on.
		/// </summary>
		public void setCurrentSelectedRows()
		{
			System.Collections.Generic.List<int> selectedRows = new System.Collections.Generic.List<int>();
			if (currentDataView != null)
			{
				for (int i = 0; i < currentDataView.Count; i++)
				{
					if (this.IsSelected(i))
					{
						selectedRows.Add(i);
					}
				}
				if (selectedRows.Count == 0 && this.CurrentRowIndex >= 0 && this.CurrentRowIndex < currentDataView.Count)
				{
					selectedRows.Add(this.CurrentRowIndex);
				}
			}
			currentSelectedRowIndexes = selectedRows.ToArray();
		}

		/// <summary>
		/// The question asked before the current row is deleted.
		/// </summary>
		public string GetDeleteMessage()
		{
			string name = "this row";
			DataRow dataRow = CurrentDataRow;
			if (dataRow != null && dataRow.Table.Columns.Contains(COLUMNNAME_NAME))
			{
				CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
				name = commonFormatFunctions.FormatStringForDisplay(dataRow[COLUMNNAME_NAME].ToString());
				commonFormatFunctions = null;
			}
			return "Are you sure you want to delete " + name + "?";
		}

		/// <summary>
		/// Marks the current row deleted (the view then hides it); Save writes it.
		/// </summary>
		public void DeleteRow()
		{
			DataRow dataRow = CurrentDataRow;
			if (dataRow != null)
			{
				if (dataRow.Table.Columns.Contains(COLUMNNAME_ISDELETED))
				{
					dataRow[COLUMNNAME_ISDELETED] = true;
					if (dataRow.Table.Columns.Contains(COLUMNNAME_LASTUPDATED))
					{
						dataRow[COLUMNNAME_LASTUPDATED] = DateTime.Now;
					}
				}
				else
				{
					dataRow.Delete();
				}
				IsDirty = true;
				SetStatusBar();
			}
		}

		/// <summary>
		/// Numbers the rows 1, 2, 3 ... in the order they show, in the row number column when the
		/// table has one apart from its id.
		/// </summary>
		public void ResetRowIDs()
		{
			if (currentDataView != null && !string.IsNullOrEmpty(COLUMNNAME_ROWID) && COLUMNNAME_ROWID != COLUMNNAME_ID
				&& dataTable != null && dataTable.Columns.Contains(COLUMNNAME_ROWID))
			{
				DataRow[] rows = new DataRow[currentDataView.Count];
				for (int i = 0; i < currentDataView.Count; i++)
				{
					rows[i] = currentDataView[i].Row;
				}
				for (int i = 0; i < rows.Length; i++)
				{
					rows[i][COLUMNNAME_ROWID] = i + 1;
				}
				IsDirty = true;
			}
		}

		/// <summary>
		/// Sets the module's menus for the grid.
		/// </summary>
		public void EnableMenuItems()
		{
			if (currentModule != null)
			{
				currentModule.EnableMenuItems();
			}
		}

		private void datagridView_CurrentCellChanged(object sender, EventArgs e)
		{
			currentColumnIndex = this.CurrentCell.ColumnNumber;
			SetStatusBar();
			if (currentModule != null)
			{
				currentModule.EnableEditButtons();
			}
		}
		#endregion

		#region Print
		/// <summary>
		/// Prints the grid's rows as shown: the column headings, then a line per row, as many rows
		/// as the page holds; the next page goes on from the next row.
		/// </summary>
		public void Print(object sender, PrintPageEventArgs e, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog,
			PrintDialog printDialog, PrinterSettings printerSettings, bool printSourceMatchHeading)
		{
			Font printFont = new Font("Microsoft Sans Serif", 8.25F);
			Font headingFont = new Font(printFont, FontStyle.Bold);
			float lineHeight = printFont.GetHeight(e.Graphics) + 3;
			Rectangle bounds = e.MarginBounds;
			float y = bounds.Top;

			int columnCount = 0;
			int totalWidth = 0;
			foreach (DataGridColumnStyle columnStyle in dgTableStyle.GridColumnStyles)
			{
				if (columnStyle.Width > 0)
				{
					columnCount++;
					totalWidth += columnStyle.Width;
				}
			}
			float scale = (totalWidth > bounds.Width && totalWidth > 0) ? bounds.Width / (float)totalWidth : 1F;

			float x = bounds.Left;
			foreach (DataGridColumnStyle columnStyle in dgTableStyle.GridColumnStyles)
			{
				if (columnStyle.Width > 0)
				{
					PrintFunctions.DrawString(e.Graphics, columnStyle.HeaderText, headingFont, Brushes.Black, new RectangleF(x, y, columnStyle.Width * scale, lineHeight));
					x += columnStyle.Width * scale;
				}
			}
			y += lineHeight;
			e.Graphics.DrawLine(Pens.Black, bounds.Left, y, bounds.Right, y);
			y += 2;

			int row = nextPrintRow;
			while (currentDataView != null && row < currentDataView.Count && y + lineHeight <= bounds.Bottom)
			{
				x = bounds.Left;
				foreach (DataGridColumnStyle columnStyle in dgTableStyle.GridColumnStyles)
				{
					if (columnStyle.Width > 0)
					{
						string text = currentDataView[row].Row.Table.Columns.Contains(columnStyle.MappingName)
							? currentDataView[row].Row[columnStyle.MappingName].ToString() : "";
						PrintFunctions.DrawString(e.Graphics, text, printFont, Brushes.Black, new RectangleF(x, y, columnStyle.Width * scale, lineHeight));
						x += columnStyle.Width * scale;
					}
				}
				y += lineHeight;
				row++;
			}

			e.HasMorePages = (currentDataView != null && row < currentDataView.Count);
			nextPrintRow = e.HasMorePages ? row : 0;

			printFont.Dispose();
			headingFont.Dispose();
		}
		#endregion
	}
}
