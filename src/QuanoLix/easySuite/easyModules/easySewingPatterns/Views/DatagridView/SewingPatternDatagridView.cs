/*
 * Shows the sewing pattern rows that belong to one parent row in a grid. The parent is picked
 * through the manufacturer ID column. Load runs the steps in order: InitializeVariables fills the
 * column names and chart type, GetDataTable and GetParentDataTable load the pattern and
 * manufacturer tables through their DAOs, SetColumns builds the column styles, and GetDataView
 * wraps the table in a view sorted by name and filtered to the current parent and non-deleted
 * rows. ApplyFilter later swaps the parent and rebuilds that filter. AddRow and UpdateRow go
 * through the controller, mark the grid dirty, record one undo entry and ask the module to refresh
 * open charts and the available panel. GetDeleteMessage builds the confirmation text from the
 * selected rows.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController;


namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView
{
	/// <summary>
	/// The view, its controller and the module share the data table, the current view and
	/// CurrentParentID, so each change to the filter or the rows goes through this class.
	/// </summary>
	public class SewingPatternDatagridView : IDatagridView
	{
		private const string MODULENAME = "SewingPatternDatagridView.cs";

		/// <summary>
		/// Display name of the current sewing pattern
		/// </summary>
		public string CurrentThreadSewingPatternDisplayName
		{
			get
			{
				// Starts empty so the status bar shows nothing when no row is current.
				string CurrentThreadSewingPatternDisplayName = "";
				if (CurrentDataRow != null)
				{
					// Detached rows are not part of the table, so only attached rows give a name.
					if (CurrentDataRow.RowState != DataRowState.Detached)
					{
						CommonFormatFunctions		fmt = new CommonFormatFunctions();
						// Reads the name column that InitializeVariables sets and passes it
						// through the display formatter.
						CurrentThreadSewingPatternDisplayName = fmt.FormatStringForDisplay(CurrentDataRow[this.COLUMNNAME_NAME].ToString());
					}
				}
				return CurrentThreadSewingPatternDisplayName;
			}
		}


		#region Constructor
		/// <summary>
		/// Constructor for SewingPattern table
		/// </summary>
		public SewingPatternDatagridView(string tableName, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Get the table name
			TableName			= tableName;

			// Get the status bar
			this.suiteStatusBar			= suitestatusbar;
			// The table name, status bar and module are stored before the controller is built from
			// the same arguments.
			this.currentModule			= currentmodule;

			// instantiate the controller
			this.datagridController		= new SewingPatternDatagridController(tableName, suitestatusbar, currentmodule);

			// identify the deleted field for this table
			this.COLUMNNAME_ISDELETED	= "SEWINGPATTERNISDELETED";

			// COLUMNNAME_ISDELETED is given a literal here before InitializeDataGrid runs.
			// InitializeVariables later assigns it again from the DAO.
			this.InitializeDataGrid();
			this.InitializeToolTip();
		}
		//	End Constructor for SewingPattern
		#endregion

		#region Methods
		/// <summary>
		/// InitializeVariables() for SewingPattern table
		/// </summary>
		public override void InitializeVariables()
		{
			// Category info is loaded through the controller before any column names are set. Each
			// controller call in this method is skipped when there is no controller.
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
			SewingPatterns		dao = new SewingPatterns();
			// The ID and row ID both point to the pattern ID column, so rows are identified by
			// their database key.
			this.COLUMNNAME_ID						= dao.FIELD_SEWINGPATTERNID;
			this.COLUMNNAME_ROWID					= dao.FIELD_SEWINGPATTERNID;
			this.COLUMNNAME_NAME					= dao.FIELD_SEWINGPATTERNNAME;
			this.COLUMNNAME_MANUFACTURERID			= dao.FIELD_SEWINGPATTERNMANUFACTURERID;
			this.COLUMNNAME_SEWINGPATTERNNUMBER		= dao.FIELD_SEWINGPATTERNNUMBER;
			this.COLUMNNAME_DESCRIPTION				= dao.FIELD_SEWINGPATTERNDESCRIPTION;
			this.COLUMNNAME_RATINGID				= dao.FIELD_SEWINGPATTERNRATINGID;
			this.COLUMNNAME_IMAGEFILENAME			= dao.FIELD_MODULEITEMIMAGEIMAGEFILENAME;
			this.COLUMNNAME_EMBEDDEDIMAGE			= dao.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE;
			this.COLUMNNAME_LASTUPDATED				= dao.FIELD_SEWINGPATTERNLASTUPDATED;
			this.COLUMNNAME_ISDELETED				= dao.FIELD_SEWINGPATTERNISDELETED;

			// set edition type
			this.CurrentEditionType					= (EditionType)System.Enum.Parse(typeof(EditionType), this.CurrentEditionTypeName);

			// Set current chart identities
			this.CurrentIDFieldName					= dao.FIELD_SEWINGPATTERNID;
			// The parent link is the manufacturer ID column, and no level exists above it.
			// GetRowFilter and ApplyFilter filter on the same column.
			this.CurrentParentIDFieldName			= dao.FIELD_SEWINGPATTERNMANUFACTURERID;
			this.CurrentGrandparentIDFieldName		= "";

			if(this.datagridController!=null)
			{
				this.datagridController.initializeColumnWidths();
			}
			// Enum.Parse of the member's own name, then Convert.ToInt32, gives the integer value
			// of ChartTypes.SewingPatterns.
			this.CurrentChartTypeID					= System.Convert.ToInt32(System.Enum.Parse(typeof(IDatagridView.ChartTypes), IDatagridView.ChartTypes.SewingPatterns.ToString()));

			dao	= null;
		}
		//	End InitializeVariables() for SewingPattern

		/// <summary>
		/// Load() for SewingPattern table
		/// </summary>
		public override void Load()
		{
			// The order matters: InitializeVariables sets the column names and chart type ID that
			// GetDataTable, SetColumns, GetSort and GetRowFilter read. SetColumns does nothing
			// until dataTable is set, and GetDataView needs the table as well.
			this.InitializeVariables();
			if(this.datagridController!=null)
			{
				this.datagridController.InitializeVariables();
			}
			
			// Get the data
			this.dataTable				= this.GetDataTable();
			// The manufacturer table is loaded as a separate table and is not filtered.
			this.parentDataTable		= this.GetParentDataTable();
			this.SetColumns();
			this.CurrentDataView		= this.GetDataView();

			// set the source for display
			this.SetDataBinding(this.CurrentDataView, "");
			// New rows can't be typed into the grid. AddRow turns AllowNew on only while the
			// controller adds a row.
			this.SetAllowNew(false);
			this.AllowNavigation			= false;

			this.AllowDrop					= false;
			this.Dock						= DockStyle.None;
			this.HorizScrollBar.Visible		= true;
			this.VertScrollBar.Visible		= true;

			// Menu items are enabled for the grid first, then by the controller from the row count
			// in the current view.
			this.EnableMenuItems();
			if(this.datagridController!=null)
			{
				this.datagridController.EnableMenuItems(this.CurrentDataView);
			}

			// Put the pointer in the first row
			this.ScrollToRow(0);

		}
		//	End Load() for SewingPattern


		/// <summary>
		/// GetDataTable() for SewingPattern table
		/// </summary>
		/// <returns></returns>
		public override DataTable GetDataTable()
		{
			// initialize dao
			SewingPatterns	dao = new SewingPatterns();
			// Without a module the DAO keeps its own module ID.
			if(this.currentModule!=null)
			{
				dao.currentModuleID = this.currentModule.currentModuleID;
			}
			//	Get the data
			dataTable				= dao.Load();

			// create primary and foreign keys
			dao.SetForeignKeys();
			// The table and this view take the DAO's table name, so later lookups by name match.
			dataTable.TableName		= dao.TABLE_NAME;
			this.TableName			= dao.TABLE_NAME;

			// The manufacturer ID column is recorded as the child link field for this table.
			this.CurrentChildIDFieldName	= dao.FIELD_SEWINGPATTERNMANUFACTURERID;

			// Initialize the datagrid controller
			this.SetControllerDataTable();

			dao = null;
			return dataTable;
		}
		//	End GetDataTable() for SewingPattern

		public override DataTable GetParentDataTable()
		{
			// initialize dao
			Manufacturers	dao = new Manufacturers();
			//	Get the data
			parentDataTable				= dao.Load();
			// The parent table is named after its DAO so it can be told apart from the pattern
			// table.
			parentDataTable.TableName	= dao.TABLE_NAME;
			dao = null;
			return parentDataTable;
		}

		/// <summary>
		/// GetDataView() for SewingPattern table
		/// </summary>
		/// <returns></returns>
		public override DataView GetDataView()
		{
			// get the sort for defaults
			this.sort					= this.GetSort();
			// The filter reads CurrentParentID, so ApplyFilter must set the parent before a view
			// built here shows the right rows.
			this.rowFilter				= this.GetRowFilter();

			//	Get the dataview
			if (dataTable != null)
			{
				// CurrentRows keeps added, modified and unchanged rows. If dataTable is null the
				// previous CurrentDataView is returned as it was.
				this.CurrentDataView	= new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			}
			return this.CurrentDataView;
		}
		//	End GetDataView() for SewingPattern


		/// <summary>
		/// GetSort() for SewingPattern table
		/// </summary>
		/// <returns></returns>
		public override string GetSort()
		{
			// The name column is returned without checking that the table holds it.
			string		sort	 = this.COLUMNNAME_NAME;
			return sort;
		}
		//	End GetSort() for SewingPattern

		/// <summary>
		/// GetRowFilter() for SewingPattern table
		/// </summary>
		/// <returns></returns>
		public override string GetRowFilter()
		{
			string		rowFilter;
			SewingPatterns dao = new SewingPatterns();
			rowFilter	= "";
			if (dataTable != null)
			{
				if (this.dataTable.Columns.Contains(dao.FIELD_SEWINGPATTERNMANUFACTURERID))
				{
					// Example: with CurrentParentID 7 and both columns present, the result is
					// "Convert(<manufacturer id>, 'System.Int32') = 7 and Convert(<deleted>,
					// 'System.Boolean') = false". With only the deleted column, just the second
					// clause is used. With no table the result is empty, which filters nothing.
					rowFilter	= "Convert(" + dao.FIELD_SEWINGPATTERNMANUFACTURERID + ", 'System.Int32') = " + this.CurrentParentID;
				}
				if (this.dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
				{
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
		/// resizeGrid() for SewingPattern table
		/// </summary>
		/// <param name="containerWidth"></param>
		/// <param name="containerHeight"></param>
		/// <param name="top"></param>
		public override void resizeGrid(int containerWidth, int containerHeight, int top)
		{
			// Docking is turned off so the explicit Location and Size take effect.
			this.Dock					= DockStyle.None;
			Point		thisLocation	= new Point(0, top);
			if(this.Location!=thisLocation)
			{
				this.Location				= thisLocation;
			}
			// Once the grid sits at x 0, Left is 0, so for a 800 by 600 container and top 40 the
			// size is 796 by 560. Location and Size are assigned only when they differ, so
			// unchanged values are not written again.
			Size		thisSize		= new Size(containerWidth - 4 - this.Left, containerHeight - top);
			if (this.Size!=thisSize)
			{
				this.Size				= thisSize;
			}
		}
		//	End resizeGrid

		/// <summary>
		/// AddRow() for SewingPattern table
		/// </summary>
		/// <param name="dataRowNew"></param>
		public override void AddRow(DataRow dataRowNew)
		{
			// A null row is ignored.
			if (dataRowNew != null)
			{
				SewingPatterns	dao				= new SewingPatterns();
				int				rowIndex		= 0;
				if (this.CurrentDataView != null)
				{
					// The new row's position is the number of rows the view shows, just past the
					// last visible row. It stays 0 if there is no view.
					rowIndex	= this.CurrentDataView.Count;
				}
				// The manufacturer and rating columns must hold integer text. An empty value makes
				// Convert.ToInt32 throw FormatException.
				int		_manufacturerID			= System.Convert.ToInt32(dataRowNew[dao.FIELD_SEWINGPATTERNMANUFACTURERID].ToString());
				string	_number					= dataRowNew[dao.FIELD_SEWINGPATTERNNUMBER].ToString();
				string	_name					= dataRowNew[dao.FIELD_SEWINGPATTERNNAME].ToString();
				string	_description			= dataRowNew[dao.FIELD_SEWINGPATTERNDESCRIPTION].ToString();
				int		_ratingID				= System.Convert.ToInt32(dataRowNew[dao.FIELD_SEWINGPATTERNRATINGID].ToString());
				string	_imagefilename			= dataRowNew[dao.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString();
				string	_embeddedimage			= dataRowNew[dao.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString();

				this.AddRow(rowIndex, _manufacturerID, _number, _name, _description, _ratingID, _imagefilename, _embeddedimage);
			}
		}

		public override bool
		AddRow(int rowIndex, int manufacturerid, string name, string url, string description, int ratingid, string imagefilename, string embeddedimage)
		{
			// Returns false and changes nothing when no view exists. Otherwise it returns whatever
			// the controller's Add reports.
			bool addSuccessful			= false;
			if (this.CurrentDataView != null)
			{
				SewingPatterns	dao					= new SewingPatterns();
				// AllowNew is opened only around the controller's add and closed again before
				// selection and undo run.
				this.CurrentDataView.AllowNew		= true;
				addSuccessful						= datagridController.Add(manufacturerid, 
																			name, 
																			url, 
																			description, 
																			ratingid, 
																			imagefilename, 
																			embeddedimage)
																		;
				// With -1 the new row, the last table row, is selected where the sorted view shows
				// it. Any other index moves that row to the given position.
				if (rowIndex == -1)
				{
					// The controller's add leaves the new row last in the table. getRowIndex turns
					// it into its position in the sorted, filtered view.
					rowIndex						= getRowIndex(CurrentDataView.Table.Rows[CurrentDataView.Table.Rows.Count - 1]);
				}
				else
				{
					// For any other index, the last table row is moved to that position.
					MoveRow(CurrentDataView.Table.Rows.Count - 1, rowIndex);
				}
				this.CurrentDataView.AllowNew		= false;
				this.SetCurrentRow((int)rowIndex);
				this.IsDirty						= true;
				datagridController.EnableMenuItems(this.CurrentDataView);
				this.resizeHeadingColumn();

				// Undo and redo get the same text, taken after SetCurrentRow so that the selected
				// rows are the new one.
				string	undoItem					= this.getUndoMetaData() + this.getUndoDataForSelectedRows();
				string	redoItem					= undoItem;
				this.AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoItem, redoItem);
				// The new row is looked up again by manufacturer and name. CurrentID changes only
				// if a match is found.
				DataRow		dataRow	= datagridController.Find(manufacturerid, name);
				if(dataRow!=null)
				{
					this.CurrentID						= System.Convert.ToInt32(dataRow[dao.FIELD_SEWINGPATTERNID].ToString());
				}
				if(this.currentModule!=null)
				{
					// The module is told about the new row after the grid state and undo entry are
					// settled.
					this.currentModule.ReloadSewingPatternsInOpenCharts(this.CurrentDataView);
					this.currentModule.AddToAvailablePanel(dataRow, this.CurrentChartTypeID, this.CurrentID);
				}
				dao			= null;
			}
			return addSuccessful;
		}
		//	End AddRow for SewingPattern

		public override void UpdateRow(int rowIndex, int sewingPatternID, int manufacturerid, string name, string description)
		{
			SewingPatterns	dao					= new SewingPatterns();
			// The controller's Update returns the table that replaces dataTable. Rows are
			// unselected before SetCurrentRow so only the updated row is selected when the undo
			// data is read.
			this.dataTable			= datagridController.Update(sewingPatternID, manufacturerid, name, description);
			this.unselectAllRows();
			this.SetCurrentRow((int)rowIndex);
			this.IsDirty						= true;
			this.resizeHeadingColumn();

			string	undoItem					= this.getUndoMetaData() + this.getUndoDataForSelectedRows();
			string	redoItem					= undoItem;
			this.AddToUndoRedoList(undoRedo_ActionIndex_UpdateRow, undoItem, redoItem);

			// The updated row is looked up in the refreshed table by manufacturer and name. The
			// available panel is updated only when both the row and the module exist.
			DataRow dataRow						= dao.Find(this.dataTable, manufacturerid, name);
			if(dataRow!=null && this.currentModule!=null)
			{
				bool	updateSuccessful				= this.currentModule.UpdateAvailablePanel(dataRow, this.CurrentChartTypeID, System.Convert.ToInt32(sewingPatternID));
			}
			if(this.currentModule!=null)
			{
				this.currentModule.ReloadSewingPatternsInOpenCharts(this.CurrentDataView);
			}

			dao			= null;
		}


		/// <summary>
		/// AddDefaultColumns() for SewingPattern table
		/// </summary>
		public override void AddDefaultColumns()
		{
			this.AddColumn(System.Type.GetType("System.Int32"), false, this.COLUMNNAME_ID, "ID", "0", 5, true, true, 30, HorizontalAlignment.Right);
			this.AddColumn(System.Type.GetType("System.String"), false, this.COLUMNNAME_SEWINGPATTERNNUMBER, "Number", "", 50, false, false, 100, HorizontalAlignment.Left);
			this.AddColumn(System.Type.GetType("System.String"), false, this.COLUMNNAME_NAME, "Name", "", 100, false, false, 100, HorizontalAlignment.Left);
			this.AddColumn(System.Type.GetType("System.String"), true, this.COLUMNNAME_DESCRIPTION, "Description", "", 200, false, false, 200, HorizontalAlignment.Left);
			this.AddColumn(System.Type.GetType("System.Int32"), true, this.COLUMNNAME_SEWINGPATTERNRATINGID, "", "0", 0, false, false, 0, HorizontalAlignment.Right);
			this.AddColumn(System.Type.GetType("System.String"), true, this.COLUMNNAME_RATINGNAME, "Rating", "", 200, true, false, 200, HorizontalAlignment.Left);
			// ApplyFilter finds this column's style again by COLUMNNAME_ISDELETED to show or hide
			// it.
			this.AddColumn(System.Type.GetType("System.Boolean"), true, this.COLUMNNAME_ISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);

			// add the table style
			this.AddTableStyle();
		}
		//	End AddDefaultColumns() for SewingPattern


		/// <summary>
		/// SetColumns() for SewingPattern table
		/// </summary>
		public override void SetColumns()
		{
			// Does nothing until a data table exists. The column loader and the column table are
			// created once and reused on later calls.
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
					this.columnsDataTable = this.columns.LoadByChartType(this.CurrentChartTypeID);
				}
				// Default columns are added only while the table style has no column styles, so
				// repeated calls don't add them twice.
				if (this.dgTableStyle.GridColumnStyles.Count == 0)
				{
					this.AddDefaultColumns();
				}

				// The controller refreshes its chart type before applying the user's saved
				// columns.
				this.datagridController.SetChartTypeID();
				bool	columnsSet	= this.datagridController.SetUserColumns();
			}
		}
		//	End SetColumns() for SewingPattern



		/// <summary>
		/// SetStatusBar() for SewingPattern table
		/// </summary>
		public override void SetStatusBar()
		{
			// Only the child panel of the status bar is updated, with the current row's formatted
			// name or an empty string.
			string	childPanelDisplayText	= this.CurrentThreadSewingPatternDisplayName;
			this.suiteStatusBar.UpdateCurrentChildPanel(childPanelDisplayText);
		}
		//	End SetStatusBar() for SewingPattern


		/// <summary>
		/// ApplyFilter() for SewingPattern table
		/// </summary>
		/// <param name="id"></param>
		/// <param name="showDeleted"></param>
		public override void ApplyFilter(int id, bool showDeleted)
		{
			Categories				cDao		= new Categories();
			SewingPatterns			dao			= new SewingPatterns();
			CommonFormatFunctions	fmt			= new CommonFormatFunctions();
			
			// The parent ID and display name are set before the filter, so GetRowFilter and
			// setHeaderInfo see the new parent.
			this.CurrentParentID		= id;
			this.CurrentParentDisplayName	= this.datagridController.GetManufacturerName(id);
			
			// Example: for id 3 the filter is "Convert(<manufacturer id>, 'System.Int32') = 3".
			// When deleted rows are hidden, "and Convert(<deleted>, 'System.Boolean') = false" is
			// added.
			this.rowFilter				= "Convert(" + dao.FIELD_SEWINGPATTERNMANUFACTURERID + ", 'System.Int32') = " + id;
			if (showDeleted)
			{
				this.rowFilter			= this.rowFilter ?? "";
				if(this.datagridController!=null)
				{
					DataGridColumnStyle	columnStyle	= this.datagridController.getColumnStyle(this.COLUMNNAME_ISDELETED);
					if(columnStyle!=null)
					{
						// Showing deleted rows gives the deleted column a "Deleted?" header and a
						// width of 75. The else branch hides it again with width 0.
						columnStyle.HeaderText		= "Deleted?";
						columnStyle.Width			= 75;
					}
				}
			}
			else 
			{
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
				// The new filter replaces the whole filter string on the view.
				this.CurrentDataView.RowFilter	= this.rowFilter;
				// Bound again, as UndoRedoHandler.apply does: under Mono a grid bound to a view that
				// went empty lays out none of the rows that come back, and a click on them throws.
				this.SetDataBinding(null, "");
				this.SetDataBinding(this.CurrentDataView, "");
				// With an empty result no row is made current and the status bar is left as it
				// was.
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


		/// <summary>
		/// resetComboBoxColumn() for SewingPattern table
		/// </summary>
		private void resetComboBoxColumn()
		{
			SewingPatterns	dao					= new SewingPatterns();
			DataTable		dataTable			= getCategoryComboBoxTable(this.CurrentParentID);
			dataTable.TableName					= "ParentSewingPatterns";

			DatagridViewComboBoxColumn	cbColumn = (DatagridViewComboBoxColumn)this.dgTableStyle.GridColumnStyles[dao.FIELD_SEWINGPATTERNMANUFACTURERID];
			cbColumn.datagridController._comboBox.DataSource = dataTable;
			dao = null;
		}	
		//	End resetComboBoxColumn() for SewingPattern




		//	added to allow manipulation of the header text in the report
		/// <summary>
		/// setHeaderInfo() for SewingPattern table
		/// </summary>
		public override void setHeaderInfo()
		{
			// constants

			string							blankString		=	"";
			// The header is a 7 by 4 string table. Its columns are text, font name, size and
			// style, indexed 0 to 3.
			string							underscoreString=	"_";
			char							underscoreChar	=	System.Convert.ToChar(underscoreString);
			int								stringIndex		=	0;
			int								fontIndex		=	1;
			int								sizeIndex		=	2;
			int								styleIndex		=	3;
			

			// initialize variables
			string							fontName		=	"";
			decimal							fontSize		=	0;
			// Without a module or system preference, the font name is empty and the size is 0.
			if(this.currentModule!=null)
			{
				if(this.currentModule.systemPreference!=null)
				{
					fontName		=	this.currentModule.systemPreference.DefaultFontName;
					fontSize		=	System.Convert.ToDecimal(this.currentModule.systemPreference.DefaultFontSize);
				}
			}


			// count and specify the lines
			this.pageHeaderRowsCount	=	7;
			// Every row first gets blank text and the default font, size and Regular style. The
			// lines below then override only what differs.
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
			// The large and medium-large sizes are the default size scaled by the inherited
			// multipliers and stored as text.
			string							largeSize			=	System.Convert.ToString(fontSize * (decimal)largeMultiplier);
			string							mediumLargeSize		=	System.Convert.ToString(fontSize * (decimal)mediumLargeMultiplier);

			// set each line
			this.pageHeaderRows[index, stringIndex]			=	blankString;
			index++;
			// Row 1 is the bold, large title. Rows 0, 4 and 6 stay blank.
			this.pageHeaderRows[index, stringIndex]			= "Category Items";
			this.pageHeaderRows[index, sizeIndex]			=	largeSize;
			this.pageHeaderRows[index, styleIndex]			=	System.Convert.ToString(FontStyle.Bold);
			index++;
			// PadRight(150) on a one-character string gives a rule of 150 underscores, used in
			// rows 2 and 5.
			this.pageHeaderRows[index, stringIndex]			=	underscoreString.PadRight(150, underscoreChar);
			index++;
			// Row 3 shows the current parent's display name, which ApplyFilter sets.
			this.pageHeaderRows[index, stringIndex]			= "Category:  " + this.CurrentParentDisplayName;
			this.pageHeaderRows[index, sizeIndex]			=	mediumLargeSize;
			this.pageHeaderRows[index, styleIndex]			=	System.Convert.ToString(FontStyle.Bold);
			index++;
			this.pageHeaderRows[index, stringIndex]			=	blankString;
			index++;
			this.pageHeaderRows[index, stringIndex]			=	underscoreString.PadRight(150, underscoreChar);
			index++;
			this.pageHeaderRows[index, stringIndex]			=	blankString;
			// After the last line the index is 7, equal to pageHeaderRowsCount.
			index++;

		}
		//	End setHeaderInfo() for SewingPattern

		//	added to allow manipulation of the delete message
		/// <summary>
		/// GetDeleteMessage() for SewingPattern table
		/// </summary>
		/// <returns></returns>
		public override string GetDeleteMessage()
		{
			SewingPatterns			dao				=	new SewingPatterns();
			CommonFormatFunctions	fmt				=	new CommonFormatFunctions();

			string					and				=	" and ";
			string					the				=	" the ";
			string s_sewingPattern					=	" SewingPattern";
			// Reads the current selection into CurrentSelectedRowIndexes before the message is
			// built.
			this.setCurrentSelectedRows();
			if (CurrentSelectedRowIndexes != null)
			{
				int	_countnum							= CurrentSelectedRowIndexes.Length;
				if(_countnum>2)
				{
					// With more than two rows selected, the names are left out: for 5 rows the
					// message is "Are you sure you want to delete these 5 SewingPatterns?".
					the										= " these " + _countnum;
					s_sewingPattern							= " SewingPatterns";
				}
				else
				{
					int		lastIndex					= 0;
					if (CurrentSelectedRowIndexes.Length > 0)
					{
						lastIndex							= (int)CurrentSelectedRowIndexes[CurrentSelectedRowIndexes.Length - 1];
					}
					// For one or two rows the loop runs from the last selected index back to the
					// first. Only rows whose index differs from the last one get " and " in front
					// and make the noun plural. For indexes [2, 5] the result is " the <row 5
					// name> and <row 2 name>" with " SewingPatterns".
					for (int currentRow = _countnum-1; currentRow >= 0; currentRow--)
					{
						int		rowIndex					= System.Convert.ToInt32(CurrentSelectedRowIndexes[currentRow]);
						if(rowIndex!=lastIndex)
						{
							the							+= and;
							s_sewingPattern				= " SewingPatterns";
						}
						// Names are read from the view by view index, so they match what the grid
						// shows under the current sort and filter.
						the								+= fmt.FormatStringForDisplay(CurrentDataView[rowIndex][dao.FIELD_SEWINGPATTERNNAME].ToString());
					}
				}
			}

			// With one row selected the result is "Are you sure you want to delete the <name>
			// SewingPattern?".
			string				message					= "Are you sure you want to delete" + the + s_sewingPattern + "?";
			dao		= null;
			fmt		= null;
			return message;
		}
		//	End GetDeleteMessage() for SewingPatternDatagridView

		#endregion

		//	End SewingPatternDatagridView Class
	}
}
