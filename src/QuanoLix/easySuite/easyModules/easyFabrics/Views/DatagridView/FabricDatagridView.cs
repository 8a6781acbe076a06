using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController;


namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView
{
	/// <summary>
	/// Grid of the fabrics that belong to one line. Rows are filtered by the chosen line's ID,
	/// and deleted rows are hidden unless ApplyFilter is asked to show them.
	/// </summary>
	public class FabricDatagridView : IDatagridView
	{
		private const string MODULENAME = "FabricDatagridView.cs";

		/// <summary>
		/// Display name of the current fabric
		/// </summary>
		public string CurrentThreadFabricDisplayName
		{
			get
			{
				// Stays empty when there is no current row or the row is detached, so the status
				// bar shows a blank instead of failing on a removed row.
				string CurrentThreadFabricDisplayName = "";
				if (CurrentDataRow != null)
				{
					if (CurrentDataRow.RowState != DataRowState.Detached)
					{
						CommonFormatFunctions		fmt = new CommonFormatFunctions();
						CurrentThreadFabricDisplayName = fmt.FormatStringForDisplay(CurrentDataRow[this.COLUMNNAME_NAME].ToString());
					}
				}
				return CurrentThreadFabricDisplayName;
			}
		}


		#region Constructor
		/// <summary>
		/// Constructor for Fabric table
		/// </summary>
		public FabricDatagridView(string tableName, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Get the table name
			TableName			= tableName;

			// Get the status bar
			this.suiteStatusBar			= suitestatusbar;
			this.currentModule			= currentmodule;

			// instantiate the controller
			this.datagridController		= new FabricDatagridController(tableName, suitestatusbar, currentmodule);

			// identify the deleted field for this table
			this.COLUMNNAME_ISDELETED	= "FABRICISDELETED";

			// The grid and tool tip are set up only after the table name, status bar, module,
			// controller and deleted-column name have been assigned, so that setup can see them.
			this.InitializeDataGrid();
			this.InitializeToolTip();
		}
		//	End Constructor for Fabric
		#endregion

		#region Methods
		/// <summary>
		/// InitializeVariables() for Fabric table
		/// </summary>
		public override void InitializeVariables()
		{
			// The controller may be null here, so every call on it in this method is guarded.
			if(this.datagridController!=null)
			{
				this.datagridController.InitializeCategoryInfo();
			}

			this.SetProgramDirectory();
			if(this.datagridController!=null)
			{
				this.datagridController.SetProgramDirectory();
			}

			// Get the columns for the table
			Fabrics		dao = new Fabrics();
			this.COLUMNNAME_ID						= dao.FIELD_FABRICID;
			// The row ID and the display ID are the same fabric ID column, because this table has
			// no separate row key.
			this.COLUMNNAME_ROWID					= dao.FIELD_FABRICID;
			this.COLUMNNAME_NAME					= dao.FIELD_FABRICNAME;
			this.COLUMNNAME_PARENTID				= dao.FIELD_FABRICLINEID;
			this.COLUMNNAME_LINENAME				= dao.FIELD_LINENAME;
			this.COLUMNNAME_URL						= dao.FIELD_FABRICURL;
			this.COLUMNNAME_DESCRIPTION				= dao.FIELD_FABRICDESCRIPTION;
			this.COLUMNNAME_RATINGID				= dao.FIELD_FABRICRATINGID;
			this.COLUMNNAME_IMAGEFILENAME			= dao.FIELD_FABRICIMAGEFILENAME;
			this.COLUMNNAME_EMBEDDEDIMAGE			= dao.FIELD_FABRICEMBEDDEDIMAGE;
			this.COLUMNNAME_LASTUPDATED				= dao.FIELD_FABRICLASTUPDATED;
			this.COLUMNNAME_ISDELETED				= dao.FIELD_FABRICISDELETED;

			// set edition type
			this.CurrentEditionType					= (EditionType)System.Enum.Parse(typeof(EditionType), this.CurrentEditionTypeName);

			// Set current chart identities
			this.CurrentIDFieldName					= dao.FIELD_FABRICID;
			// The line ID is the parent link for this grid. No grandparent level exists, so that
			// field name is empty.
			this.CurrentParentIDFieldName			= dao.FIELD_FABRICLINEID;
			this.CurrentGrandparentIDFieldName		= "";

			if(this.datagridController!=null)
			{
				this.datagridController.initializeColumnWidths();
			}
			this.CurrentChartTypeID					= System.Convert.ToInt32(System.Enum.Parse(typeof(IDatagridView.ChartTypes), IDatagridView.ChartTypes.Fabrics.ToString()));

			dao	= null;
		}
		//	End InitializeVariables() for Fabric

		/// <summary>
		/// Load() for Fabric table
		/// </summary>
		public override void Load()
		{
			// The column names must be set before loading, because the sort, the row filter and
			// the column setup all read them.
			this.InitializeVariables();
			if(this.datagridController!=null)
			{
				this.datagridController.InitializeVariables();
			}
			
			// Get the data
			this.dataTable				= this.GetDataTable();
			// The line table is loaded after the fabric table because SetColumns and the line
			// drop-down read both tables.
			this.parentDataTable		= this.GetParentDataTable();
			this.SetColumns();
			this.CurrentDataView		= this.GetDataView();

			// set the source for display
			this.SetDataBinding(this.CurrentDataView, "");
			// New rows are only added through AddRow, which turns AllowNew on for the duration of
			// the insert.
			this.SetAllowNew(false);
			this.AllowNavigation			= false;

			this.AllowDrop					= false;
			this.Dock						= DockStyle.None;
			this.HorizScrollBar.Visible		= true;
			this.VertScrollBar.Visible		= true;

			this.EnableMenuItems();
			if(this.datagridController!=null)
			{
				this.datagridController.EnableMenuItems(this.CurrentDataView);
			}

			// Put the pointer in the first row
			this.ScrollToRow(0);

		}
		//	End Load() for Fabric


		/// <summary>
		/// GetDataTable() for Fabric table
		/// </summary>
		/// <returns></returns>
		public override DataTable GetDataTable()
		{
			// initialize dao
			Fabrics	dao = new Fabrics();
			//	Get the data
			dataTable				= dao.Load();

			// The table and the grid both take the DAO's table name, replacing the name given to
			// the constructor.
			dataTable.TableName		= dao.TABLE_NAME;
			this.TableName			= dao.TABLE_NAME;

			this.CurrentChildIDFieldName	= dao.FIELD_FABRICLINEID;

			// Initialize the datagrid controller
			this.SetControllerDataTable();

			dao = null;
			return dataTable;
		}
		//	End GetDataTable() for Fabric

		public override DataTable GetParentDataTable()
		{
			// initialize dao
			Lines	dao = new Lines();
			//	Get the data
			parentDataTable				= dao.Load();
			parentDataTable.TableName	= dao.TABLE_NAME;
			dao = null;
			return parentDataTable;
		}

		/// <summary>
		/// GetDataView() for Fabric table
		/// </summary>
		/// <returns></returns>
		public override DataView GetDataView()
		{
			// get the sort for defaults
			this.sort					= this.GetSort();
			this.rowFilter				= this.GetRowFilter();

			//	Get the dataview
			if (dataTable != null)
			{
				// CurrentRows leaves out deleted rows but keeps added and modified ones, so
				// unsaved edits stay visible.
				this.CurrentDataView	= new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			}
			return this.CurrentDataView;
		}
		//	End GetDataView() for Fabric


		/// <summary>
		/// GetSort() for Fabric table
		/// </summary>
		/// <returns></returns>
		public override string GetSort()
		{
			// Fabrics always sort by name.
			string		sort	 = this.COLUMNNAME_NAME;
			return sort;
		}
		//	End GetSort() for Fabric

		/// <summary>
		/// GetRowFilter() for Fabric table
		/// </summary>
		/// <returns></returns>
		public override string GetRowFilter()
		{
			string		rowFilter;
			Fabrics dao = new Fabrics();
			rowFilter	= "";
			if (dataTable != null)
			{
				if (this.dataTable.Columns.Contains(dao.FIELD_FABRICLINEID))
				{
					// Convert is needed because the stored types of these columns are not fixed
					// here. For example, with CurrentParentID 3 the filter reads "Convert(<line
					// field>, 'System.Int32') = 3".
					rowFilter	= "Convert(" + dao.FIELD_FABRICLINEID + ", 'System.Int32') = " + this.CurrentParentID;
				}
				if (this.dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
				{
					// " and " is inserted only when a line clause is already present, so the
					// filter never starts with a dangling "and".
					if(rowFilter!="")
					{
						rowFilter	+= " and ";
					}
					rowFilter	+= "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
				}
			}
			dao = null;
			return rowFilter;
		}


		/// <summary>
		/// resizeGrid() for Fabric table
		/// </summary>
		/// <param name="containerWidth"></param>
		/// <param name="containerHeight"></param>
		/// <param name="top"></param>
		public override void resizeGrid(int containerWidth, int containerHeight, int top)
		{
			this.Dock					= DockStyle.None;
			Point		thisLocation	= new Point(0, top);
			// Location and Size are only assigned when they actually change, which avoids layout
			// passes that do nothing.
			if(this.Location!=thisLocation)
			{
				this.Location				= thisLocation;
			}
			// The grid starts at x = 0 and stops 4 pixels short of the right edge. For example,
			// with a container width of 800 and Left at 0, the grid is 796 wide.
			Size		thisSize		= new Size(containerWidth - 4 - this.Left, containerHeight - top);
			if (this.Size!=thisSize)
			{
				this.Size				= thisSize;
			}
		}
		//	End resizeGrid

		/// <summary>
		/// AddRow() for Fabric table: adds a copy of the row at the end of the view.
		/// </summary>
		public override void AddRow(DataRow dataRowNew)
		{
			if (dataRowNew != null)
			{
				Fabrics	dao				= new Fabrics();
				int				rowIndex		= 0;
				if (this.CurrentDataView != null)
				{
					// Uses the current view count as the insert position, so the new row goes to
					// the end of the visible rows.
					rowIndex	= this.CurrentDataView.Count;
				}
				int		_lineID					= getInt(dataRowNew, dao.FIELD_FABRICLINEID);
				string	_name					= dataRowNew[dao.FIELD_FABRICNAME].ToString();
				string	_url					= dataRowNew[dao.FIELD_FABRICURL].ToString();
				string	_description			= dataRowNew[dao.FIELD_FABRICDESCRIPTION].ToString();
				int		_ratingID				= getInt(dataRowNew, dao.FIELD_FABRICRATINGID);
				int		_colorFamilyID			= getInt(dataRowNew, dao.FIELD_FABRICCOLORFAMILYID);
				string	_imagefilename			= dataRowNew[dao.FIELD_FABRICIMAGEFILENAME].ToString();
				string	_embeddedimage			= dataRowNew[dao.FIELD_FABRICEMBEDDEDIMAGE].ToString();

				this.AddRow(rowIndex, _lineID, _name, _url, _description, _ratingID, _colorFamilyID, _imagefilename, _embeddedimage);
				dao = null;
			}
		}

		public override bool AddRow(int rowIndex, int lineid, string name, string url, string description, int ratingid, int colorfamilyid, string imagefilename, string embeddedimage)
		{
			bool addSuccessful			= false;
			if (this.CurrentDataView != null)
			{
				Fabrics	dao					= new Fabrics();
				this.CurrentDataView.AllowNew		= true;
				addSuccessful						= datagridController.Add(lineid, name, url, description, ratingid, colorfamilyid, imagefilename, embeddedimage);
				// With -1 the new row (the last table row) is taken where the sorted view shows it.
				// Any other index moves that row to the given position.
				if (rowIndex == -1)
				{
					rowIndex						= getRowIndex(CurrentDataView.Table.Rows[CurrentDataView.Table.Rows.Count - 1]);
				}
				else
				{
					MoveRow(CurrentDataView.Table.Rows.Count - 1, rowIndex);
				}
				// AllowNew is switched back off once the insert is done, so the grid itself never
				// creates rows.
				this.CurrentDataView.AllowNew		= false;
				// The row selected before is cleared, so the undo data covers the new row alone.
				this.unselectAllRows();
				this.SetCurrentRow(rowIndex);
				this.IsDirty						= true;
				datagridController.EnableMenuItems(this.CurrentDataView);
				this.resizeHeadingColumn();

				string	undoItem					= this.getUndoMetaData() + this.getUndoDataForSelectedRows();
				string	redoItem					= undoItem;
				this.AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoItem, redoItem);
				// The stored row is found again by line and name to learn the ID it was given. If
				// two fabrics share a line and name, the first match wins.
				DataRow		dataRow	= datagridController.Find(lineid, name);
				if(dataRow!=null)
				{
					this.CurrentID						= System.Convert.ToInt32(dataRow[dao.FIELD_FABRICID].ToString());
					if(this.currentModule!=null)
					{
						this.currentModule.AddToAvailablePanel(dataRow, this.CurrentChartTypeID, this.CurrentID);
					}
				}
				if(this.currentModule!=null)
				{
					this.currentModule.ReloadFabricsInOpenCharts(this.CurrentDataView);
				}
				dao			= null;
			}
			return addSuccessful;
		}


		//	End AddRow for Fabric

		public override void UpdateRow(int rowIndex, int fabricID, int lineid, string name, string url, string description, int ratingid, int colorfamilyid, string imagefilename, string embeddedimage)
		{
			Fabrics	dao					= new Fabrics();
			// The controller returns the table, which replaces this grid's table, and the existing
			// view is kept.
			this.dataTable			= datagridController.Update(fabricID, lineid, name, url, description, ratingid, colorfamilyid, imagefilename, embeddedimage);
			this.unselectAllRows();
			this.SetCurrentRow(rowIndex);
			this.IsDirty						= true;
			this.resizeHeadingColumn();

			string	undoItem					= this.getUndoMetaData() + this.getUndoDataForSelectedRows();
			string	redoItem					= undoItem;
			this.AddToUndoRedoList(undoRedo_ActionIndex_UpdateRow, undoItem, redoItem);

			DataRow dataRow						= dao.Find(this.dataTable, fabricID);
			if(dataRow!=null && this.currentModule!=null)
			{
				bool	updateSuccessful				= this.currentModule.UpdateAvailablePanel(dataRow, this.CurrentChartTypeID, fabricID);
			}
			if(this.currentModule!=null)
			{
				this.currentModule.ReloadFabricsInOpenCharts(this.CurrentDataView);
			}

			dao			= null;
		}

		/// <summary>
		/// An id column's value as a number, 0 when it is empty.
		/// </summary>
		private int getInt(DataRow dataRow, string columnName)
		{
			int value = 0;
			if (dataRow.Table.Columns.Contains(columnName) && IsNumber(dataRow[columnName].ToString()))
			{
				value = System.Convert.ToInt32(dataRow[columnName].ToString());
			}
			return value;
		}


		/// <summary>
		/// AddDefaultColumns() for Fabric table
		/// </summary>
		public override void AddDefaultColumns()
		{
			// Only the ID and the boolean columns are given fixed types here. Rating ID and
			// deleted have a width of 0 and start hidden, and ApplyFilter widens the deleted
			// column on demand.
			this.AddColumn(System.Type.GetType("System.Int32"), false, this.COLUMNNAME_ID, "ID", "0", 5, true, true, 30, HorizontalAlignment.Right);
			this.AddColumn(System.Type.GetType("System.String"), false, this.COLUMNNAME_NAME, "Name", "", 100, false, false, 100, HorizontalAlignment.Left);
			this.AddColumn(System.Type.GetType("System.String"), true, this.COLUMNNAME_URL, "Website", "", 125, false, false, 125, HorizontalAlignment.Left);
			this.AddColumn(System.Type.GetType("System.String"), true, this.COLUMNNAME_DESCRIPTION, "Description", "", 200, false, false, 200, HorizontalAlignment.Left);
			this.AddColumn(System.Type.GetType("System.Int32"), true, this.COLUMNNAME_RATINGID, "", "0", 0, false, false, 0, HorizontalAlignment.Right);
			this.AddColumn(System.Type.GetType("System.Boolean"), true, this.COLUMNNAME_ISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);

			// add the table style
			this.AddTableStyle();
		}
		//	End AddDefaultColumns() for Fabric


		/// <summary>
		/// SetColumns() for Fabric table
		/// </summary>
		public override void SetColumns()
		{
			if(this.dataTable!=null)
			{
				// initialize the columns
				if(this.columns==null)
				{
					this.columns		= new Columns();
				}
				//	Get the column name and header names
				if(this.columnsDataTable==null)
				{
					// The column definitions are loaded once per chart type and kept for later
					// calls.
					this.columnsDataTable = this.columns.LoadByChartType(this.CurrentChartTypeID);
				}
				// Default columns are added only when no column style exists yet, so repeated
				// loads do not add the same columns twice.
				if (this.dgTableStyle.GridColumnStyles.Count == 0)
				{
					this.AddDefaultColumns();
				}

				this.datagridController.SetChartTypeID();
				bool	columnsSet	= this.datagridController.SetUserColumns();
			}
		}
		//	End SetColumns() for Fabric



		/// <summary>
		/// SetStatusBar() for Fabric table
		/// </summary>
		public override void SetStatusBar()
		{
			string	childPanelDisplayText	= this.CurrentThreadFabricDisplayName;
			this.suiteStatusBar.UpdateCurrentChildPanel(childPanelDisplayText);
		}
		//	End SetStatusBar() for Fabric


		/// <summary>
		/// ApplyFilter() for Fabric table
		/// </summary>
		/// <param name="id"></param>
		/// <param name="showDeleted"></param>
		public override void ApplyFilter(int id, bool showDeleted)
		{
			Categories				cDao		= new Categories();
			Fabrics			dao			= new Fabrics();
			CommonFormatFunctions	fmt			= new CommonFormatFunctions();
			
			this.CurrentParentID		= id;
			// The line's name is stored for the report header.
			this.CurrentParentDisplayName	= this.datagridController.GetLineName(id);
			
			// This replaces any earlier filter. The line clause is always present, and the
			// deleted clause is added only when deleted rows are hidden.
			this.rowFilter				= "Convert(" + dao.FIELD_FABRICLINEID + ", 'System.Int32') = " + id;
			if (showDeleted)
			{
				// rowFilter was just set to a non-null string, so this line never changes it.
				this.rowFilter			= this.rowFilter ?? "";
				if(this.datagridController!=null)
				{
					DataGridColumnStyle	columnStyle	= this.datagridController.getColumnStyle(this.COLUMNNAME_ISDELETED);
					if(columnStyle!=null)
					{
						columnStyle.HeaderText		= "Deleted?";
						columnStyle.Width			= 75;
					}
				}
			}
			else 
			{
				// Hiding the deleted column is done by a zero width and an empty header, not by
				// removing it, so it can be shown again.
				this.rowFilter				= this.rowFilter + " and Convert(" + this.COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
				if(this.datagridController!=null)
				{
					DataGridColumnStyle	columnStyle	= this.datagridController.getColumnStyle(this.COLUMNNAME_ISDELETED);
					if(columnStyle!=null)
					{
						columnStyle.HeaderText		= "";
						columnStyle.Width			= 0;
					}
				}
			}
			if (this.CurrentDataView != null)
			{
				// The grid lets go of the view before its filter changes and is bound again after,
				// as easyQuiltPatterns' grid does: a grid still bound to an empty view that fills
				// moves to a row it has not laid out and can no longer change its current row.
				this.SetDataBinding(null, "");
				this.CurrentDataView.RowFilter	= this.rowFilter;
				this.SetDataBinding(this.CurrentDataView, "");
				// On an empty view the current row, scroll position and status bar are left as
				// they were.
				if (this.CurrentDataView.Count > 0)
				{
					this.SetCurrentRow(0);
					this.ScrollToRow(0);
					this.SetStatusBar();
					this.setRowsToMinimumHeight();
				}
			}
			cDao	= null;
			dao		= null;
			fmt		= null;
		}


		//	End resetComboBoxColumn() for Fabric




		//	added to allow manipulation of the header text in the report
		/// <summary>
		/// setHeaderInfo() for Fabric table
		/// </summary>
		public override void setHeaderInfo()
		{
			// constants

			string							blankString		=	"";
			string							underscoreString=	"_";
			char							underscoreChar	=	System.Convert.ToChar(underscoreString);
			int								stringIndex		=	0;
			int								fontIndex		=	1;
			int								sizeIndex		=	2;
			int								styleIndex		=	3;
			

			// initialize variables
			string							fontName		=	"";
			decimal							fontSize		=	0;
			if(this.currentModule!=null)
			{
				if(this.currentModule.systemPreference!=null)
				{
					fontName		=	this.currentModule.systemPreference.DefaultFontName;
					// With no module or no preferences, the name stays empty and the size stays 0,
					// so the scaled sizes are also 0.
					fontSize		=	System.Convert.ToDecimal(this.currentModule.systemPreference.DefaultFontSize);
				}
			}


			// count and specify the lines
			this.pageHeaderRowsCount	=	7;
			// The header has 7 rows. Each row holds 4 columns, used in this order: text, font
			// name, size and style.
			this.pageHeaderRows			=	new string[pageHeaderRowsCount, 4];

			for (int i = 0; i < this.pageHeaderRowsCount; i++)
			{
				this.pageHeaderRows[i, stringIndex]	=	blankString;
				this.pageHeaderRows[i, fontIndex]	=	fontName;
				this.pageHeaderRows[i, sizeIndex]	=	System.Convert.ToString(fontSize);
				this.pageHeaderRows[i, styleIndex]	=	System.Convert.ToString(FontStyle.Regular);
			}


			// initialize a row index
			int								index				=	0;
			// Sizes are stored as strings, scaled from the default size. For example, 10 × 1.5
			// gives "15".
			string							largeSize			=	System.Convert.ToString(fontSize * (decimal)largeMultiplier);
			string							mediumLargeSize		=	System.Convert.ToString(fontSize * (decimal)mediumLargeMultiplier);

			// set each line
			this.pageHeaderRows[index, stringIndex]			=	blankString;
			index++;
			this.pageHeaderRows[index, stringIndex]			= "Fabrics";
			this.pageHeaderRows[index, sizeIndex]			=	largeSize;
			this.pageHeaderRows[index, styleIndex]			=	System.Convert.ToString(FontStyle.Bold);
			index++;
			// PadRight(150) produces a line of 150 underscores as a divider.
			this.pageHeaderRows[index, stringIndex]			=	underscoreString.PadRight(150, underscoreChar);
			index++;
			this.pageHeaderRows[index, stringIndex]			= "Line:  " + this.CurrentParentDisplayName;
			this.pageHeaderRows[index, sizeIndex]			=	mediumLargeSize;
			this.pageHeaderRows[index, styleIndex]			=	System.Convert.ToString(FontStyle.Bold);
			index++;
			this.pageHeaderRows[index, stringIndex]			=	blankString;
			index++;
			this.pageHeaderRows[index, stringIndex]			=	underscoreString.PadRight(150, underscoreChar);
			index++;
			this.pageHeaderRows[index, stringIndex]			=	blankString;
			index++;

		}
		//	End setHeaderInfo() for Fabric

		//	added to allow manipulation of the delete message
		/// <summary>
		/// GetDeleteMessage() for Fabric table
		/// </summary>
		/// <returns></returns>
		public override string GetDeleteMessage()
		{
			Fabrics			dao				=	new Fabrics();
			CommonFormatFunctions	fmt				=	new CommonFormatFunctions();

			string					and				=	" and ";
			string					the				=	" the ";
			string s_fabric					=	" Fabric";
			this.setCurrentSelectedRows();
			if (CurrentSelectedRowIndexes != null)
			{
				int	_countnum							= CurrentSelectedRowIndexes.Length;
				// Three or more selected rows are counted, not named. For example, 4 rows give
				// "Are you sure you want to delete these 4 Fabrics?".
				if(_countnum>2)
				{
					the										= " these " + _countnum;
					s_fabric							= " Fabrics";
				}
				else
				{
					int		lastIndex					= 0;
					if (CurrentSelectedRowIndexes.Length > 0)
					{
						lastIndex							= CurrentSelectedRowIndexes[CurrentSelectedRowIndexes.Length - 1];
					}
					// With one or two rows, their names are read from the view and joined by " and
					// ". The first row read is the last one selected, and it gets no "and" before
					// it.
					for (int currentRow = _countnum-1; currentRow >= 0; currentRow--)
					{
						int		rowIndex					= CurrentSelectedRowIndexes[currentRow];
						if(rowIndex!=lastIndex)
						{
							the							+= and;
							s_fabric				= " Fabrics";
						}
						the								+= fmt.FormatStringForDisplay(CurrentDataView[rowIndex][dao.FIELD_FABRICNAME].ToString());
					}
				}
			}

			// With nothing selected, the message reads "Are you sure you want to delete the
			// Fabric?".
			string				message					= "Are you sure you want to delete" + the + s_fabric + "?";
			dao		= null;
			fmt		= null;
			return message;
		}
		//	End GetDeleteMessage() for FabricDatagridView

		#endregion

		//	End FabricDatagridView Class
	}
}
