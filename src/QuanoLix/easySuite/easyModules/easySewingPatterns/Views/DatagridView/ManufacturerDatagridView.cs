using System;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController;


namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView
{
	/// <summary>
	/// Grid of the pattern makers, which act as the parent of the pattern grid. The manufacturer
	/// table serves as both the grid's table and its parent table.
	/// </summary>
	public class ManufacturerDatagridView : IDatagridView
	{
		private const string MODULENAME = "ManufacturerDatagridView.cs";

		/// <summary>
		/// Display name of the current manufacturer
		/// </summary>
		public string CurrentThreadBrandDisplayName
		{
			// Returns empty when there is no current row or the row is detached.
			get
			{
				string CurrentThreadBrandDisplayName = "";
				if (CurrentDataRow != null)
				{
					if (CurrentDataRow.RowState != DataRowState.Detached)
					{
						CommonFormatFunctions		fmt = new CommonFormatFunctions();
						CurrentThreadBrandDisplayName = fmt.FormatStringForDisplay(CurrentDataRow[this.COLUMNNAME_NAME].ToString());
					}
				}
				return CurrentThreadBrandDisplayName;
			}
		}


		#region Constructor


		/// <summary>
		/// Constructor for Manufacturer table
		/// </summary>
		public ManufacturerDatagridView(	string tableName, 
											QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, 
											easyModule currentmodule,
											Form mdiparent)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Get the table name
			TableName						= tableName;
			//	manufacturers is the parent and sewing pattern is the child
			ParentTableName					= tableName;

			// Get the status bar
			this.suiteStatusBar				= suitestatusbar;
			this.currentModule				= currentmodule;
			this.mdiParent					= mdiparent;

			// The chart type and table style are given to the controller before InitializeDataGrid
			// runs, so the grid setup can use them.
			this.CurrentChartType			= IDatagridView.ChartTypes.Manufacturers;

			// instantiate the controller
			this.datagridController			= new ManufacturerDatagridController(tableName, suitestatusbar, currentmodule, mdiparent);
			this.datagridController.SetChartTypeID();
			this.CurrentChartTypeID			= this.datagridController.CurrentChartTypeID;
			this.datagridController.dgTableStyle = this.dgTableStyle;

			// identify some fields for table
			this.COLUMNNAME_ISDELETED		= "MANUFACTURERISDELETED";
			// The name and deleted columns are set early so that the sort and filter work before
			// InitializeVariables assigns them from the DAO.
			this.COLUMNNAME_NAME			= "MANUFACTURERNAME";

			this.InitializeDataGrid();
			this.InitializeToolTip();
		}
		//	End Constructor for Manufacturer
		#endregion

		#region Methods
		/// <summary>
		/// GetDataTable() for Manufacturer table
		/// </summary>
		/// <returns></returns>
		public override DataTable GetDataTable()
		{
			// Get the data for the grid
			Manufacturers	dao					= new Manufacturers();
			// This throws if the module is null, since there is no guard here, unlike in the
			// pattern grid.
			this.dataTable						= dao.LoadByModule(this.currentModule.currentModuleID);
			this.dataTable.TableName			= dao.TABLE_NAME;
			this.TableName						= dao.TABLE_NAME;

			// Initialize the datagrid controller
			this.SetControllerDataTable();
			
			return this.dataTable;
		}
		//	End GetDataTable() for Manufacturer


		/// <summary>
		/// GetParentDataTable() for Manufacturer table
		/// </summary>
		/// <returns></returns>
		public override DataTable GetParentDataTable()
		{
			// Makers have no parent, so the grid's own table is used as the parent table.
			this.parentDataTable				= this.dataTable;
			return this.parentDataTable;
		}


		/// <summary>
		/// GetDataView() for Manufacturer table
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
				this.CurrentDataView	= new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			}
			return this.CurrentDataView;
		}
		//	End GetDataView() for Manufacturer


		/// <summary>
		/// GetSort() for Manufacturer table
		/// </summary>
		/// <returns></returns>
		public override string GetSort()
		{
			string sort		= "";
			if (dataTable != null)
			{
				// When the name column is missing, the sort is empty and the natural table order
				// is kept.
				if (this.dataTable.Columns.Contains(COLUMNNAME_NAME))
				{
					sort		= COLUMNNAME_NAME;
				}
			}
			return sort;
		}
		//	End GetSort() for Manufacturer


		/// <summary>
		/// GetRowFilter() for Manufacturer table
		/// </summary>
		/// <returns></returns>
		public override string GetRowFilter()
		{
			string rowFilter;
			rowFilter	= "";
			if (dataTable != null)
			{
				if (this.dataTable.Columns.Contains(COLUMNNAME_ID))
				{
					// Rows with ID 0 are always left out, both here and whenever this method is
					// used.
					rowFilter	= "Convert(" + COLUMNNAME_ID + ", 'System.Int32') <> 0";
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
			return rowFilter;
		}
		//	End GetRowFilter() for Manufacturer


		/// <summary>
		/// InitializeVariables() for Manufacturer table
		/// </summary>
		public override void InitializeVariables()
		{
			this.SetProgramDirectory();
			this.SetCurrentEditionType();

			// Chart type is based on Manufacturer
			this.CurrentChartTypeID			= System.Convert.ToInt32(System.Enum.Parse(typeof(IDatagridView.ChartTypes), IDatagridView.ChartTypes.Manufacturers.ToString()));

			// Get the columns for the table
			Manufacturers	dao					= new Manufacturers();
			this.COLUMNNAME_ID				= dao.FIELD_MANUFACTURERID;
			this.COLUMNNAME_ROWID			= dao.FIELD_MANUFACTURERID;
			this.COLUMNNAME_NAME			= dao.FIELD_MANUFACTURERNAME;
			this.COLUMNNAME_DESCRIPTION		= dao.FIELD_MANUFACTURERDESCRIPTION;
			this.COLUMNNAME_WEBSITEURL		= dao.FIELD_MANUFACTURERWEBSITEURL;
			this.COLUMNNAME_ISDELETED		= dao.FIELD_MANUFACTURERISDELETED;

			// Set current chart identities
			this.CurrentIDFieldName			= dao.FIELD_MANUFACTURERID;
			this.CurrentParentIDFieldName	= "";
			this.CurrentGrandparentIDFieldName= "";


			// Unlike the other calls on the controller, this one is not guarded against a null
			// controller.
			this.datagridController.initializeColumnWidths();
			dao		= null;
		}
		//	End InitializeVariables() for Manufacturer


		/// <summary>
		/// AddRow() for Manufacturer table
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <param name="name"></param>
		/// <param name="websiteurl"></param>
		/// <param name="description"></param>
		public override void
		AddRow(int rowIndex, string name, string websiteurl, string description)
		{
			if(this.datagridController!=null)
			{
				this.datagridController.AddRow(name, websiteurl, description);
			}

			if (this.CurrentDataView != null)
			{
				// -1 means the new row is left as the last table row, selected where the view
				// shows it. Any other index moves it there. Nothing happens if the view is null.
				if (rowIndex == -1)
				{
					rowIndex						= getRowIndex(CurrentDataView.Table.Rows[CurrentDataView.Table.Rows.Count - 1]);
				}
				else
				{
					MoveRow(CurrentDataView.Table.Rows.Count - 1, rowIndex);
				}
			}
			// This runs even when the view is null, with whatever index was passed in.
			this.SetCurrentRow((int)rowIndex);
			this.IsDirty						= true;
			this.resizeHeadingColumn();

			string	undoItem					= this.getUndoMetaData() + this.getUndoDataForSelectedRows();
			string	redoItem					= undoItem;
			this.AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoItem, redoItem);
			this.setRowsToMinimumHeight();
		}
		//	End AddRow for Manufacturer

		/// <summary>
		/// AddDefaultColumns() for Manufacturer table
		/// </summary>
		public override void AddDefaultColumns()
		{
			this.AddColumn(System.Type.GetType("System.Int32"), 
				false, 
				this.COLUMNNAME_ROWID, 
				"ID", 
				"0", 
				5, 
				true, 
				true, 
				30, 
				HorizontalAlignment.Right);
			this.AddColumn(System.Type.GetType("System.String"), 
				false, 
				this.COLUMNNAME_NAME, 
				"Name", 
				"", 
				50, 
				false, 
				false, 
				100, 
				HorizontalAlignment.Left);

			this.AddColumn(System.Type.GetType("System.String"), 
				true, 
				this.COLUMNNAME_WEBSITEURL, 
				"Website URL", 
				"", 
				125, 
				false, 
				false, 
				125, 
				HorizontalAlignment.Left);
			this.AddColumn(System.Type.GetType("System.String"), 
				true, 
				this.COLUMNNAME_DESCRIPTION, 
				"Description", 
				"", 
				200, 
				false, 
				false, 
				200, 
				HorizontalAlignment.Left);
			this.AddColumn(System.Type.GetType("System.Boolean"), 
				true, 
				this.COLUMNNAME_ISDELETED, 
				"", 
				"false", 
				1, 
				false, 
				false, 
				0, 
				HorizontalAlignment.Center);

			// add the table style
			this.AddTableStyle();
		}
		//	End AddDefaultColumns() for Manufacturer


		/// <summary>
		/// SetStatusBar() for Manufacturer table
		/// </summary>
		public override void SetStatusBar()
		{
			// Sends the maker name to the base status-bar update. An empty string is sent when
			// there is no current row.
			base.SetStatusBar(this.CurrentThreadBrandDisplayName);
		}
		//	End SetStatusBar() for Manufacturer


		/// <summary>
		/// ApplyFilter() for Manufacturer table
		/// </summary>
		/// <param name="showDeleted"></param>
		public override void ApplyFilter(bool showDeleted)
		{
			if (showDeleted)
			{
				// Showing deleted rows clears the deleted filter but keeps the ID-0 exclusion
				// from GetRowFilter.
				this.rowFilter	= "";
				if (this.dataTable != null && this.dataTable.Columns.Contains(this.COLUMNNAME_ID))
				{
					this.rowFilter	= "Convert(" + this.COLUMNNAME_ID + ", 'System.Int32') <> 0";
				}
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
				// Hiding deleted rows also replaces the filter and keeps the ID-0 exclusion.
				this.rowFilter	= "Convert(" + this.COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
				if (this.dataTable != null && this.dataTable.Columns.Contains(this.COLUMNNAME_ID))
				{
					this.rowFilter	= "Convert(" + this.COLUMNNAME_ID + ", 'System.Int32') <> 0 and " + this.rowFilter;
				}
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
				this.CurrentDataView.RowFilter	= this.rowFilter;
				// With an empty view the current row and status bar keep their earlier state.
				if (this.CurrentDataView.Count > 0)
				{
					this.SetCurrentRow(0);
					this.ScrollToRow(0);
					this.SetStatusBar();
					this.setRowsToMinimumHeight();
				}
			}
		}
		//	End ApplyFilter() for Manufacturer


		#endregion

		//	End ManufacturerDatagridView Class
	}
}
