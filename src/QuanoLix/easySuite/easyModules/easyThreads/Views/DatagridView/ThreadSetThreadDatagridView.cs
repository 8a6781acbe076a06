/*
 * Two grid views over thread data: thread-set entries with brand, color, amount and location, and
 * variegated colors with color family, red, green and blue values. Each class derives from
 * IDatagridView and follows the same cycle. The constructor builds the grid and creates a matching
 * controller, then gives that controller the shared dgTableStyle. GetDataTable loads the table and
 * passes it to the controller, and GetDataView wraps it in a sorted, filtered view. AddRow,
 * UpdateRow and DeleteRow forward the change to the controller, then set IsDirty and add an
 * undo/redo entry built from the selected rows. GetDataTable must run before GetDataView, because
 * GetDataView builds a new view only when dataTable is set.
 */
using System.Data;
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView
{
	/// <summary>
	/// Grid view for the threads in a thread set, with a ThreadSetThreadDatagridController behind
	/// it; its data and column names come from a ThreadSetThreads object.
	/// </summary>
	public class ThreadSetThreadDatagridView : IDatagridView
	{
		private const string MODULENAME = "ThreadSetThreadDatagridView.cs";

		//*****************************************************************
		/// <summary>
		/// Returns (Read-only) the CurrentDisplayName
		/// </summary>
		//*****************************************************************
		public string CurrentDisplayName
		{
			get
			{
				// Stays empty when there is no current row or the row has been detached, so the
				// status bar then shows a blank name.
				string currentDisplayName = "";
				CommonFormatFunctions commonFormatFunctions;

				if (this.CurrentDataRow != null)
				{
					// A detached row no longer belongs to a table, so its values are not read.
					if (this.CurrentDataRow.RowState != DataRowState.Detached)
					{
						commonFormatFunctions = new CommonFormatFunctions();
						// Color comes first, then one space, then the name, each passed through
						// FormatStringForDisplay; color "310" and name "Black" give "310 Black",
						// and two empty fields give a single space.
						currentDisplayName = commonFormatFunctions.FormatStringForDisplay(this.CurrentDataRow[COLUMNNAME_THREADCOLOR].ToString()) + " ";
						currentDisplayName += commonFormatFunctions.FormatStringForDisplay(this.CurrentDataRow[COLUMNNAME_THREADNAME].ToString());
						commonFormatFunctions = null;
					}
				}
				return currentDisplayName;
			}
		}

		//*****************************************************************
		///<summary> 
		/// Constructor 
		///</summary>
		//*****************************************************************
		public ThreadSetThreadDatagridView(string tableName, 
			SuiteStatusBar suitestatusbar,
			easyModule currentmodule)
		{
			InitializeComponent();

			// Both names start as the argument; GetDataTable later replaces TableName with the
			// loader's TABLE_NAME.
			TableName = tableName;
			ParentTableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			CurrentChartType = ChartTypes.ThreadSetThreads;
			// The grid is set up here, before this constructor assigns datagridController.
			InitializeDatagridView();

			InitializeToolTip();
			this.datagridController = new
				ThreadSetThreadDatagridController(tableName,
				suitestatusbar,
				currentmodule);
			// SetChartTypeID has to run before the next line copies CurrentChartTypeID from the
			// controller, or the view would copy the controller's earlier value.
			this.datagridController.SetChartTypeID();

			this.CurrentChartTypeID = datagridController.CurrentChartTypeID;

			//*********************************************
			// Tell the controller where dgTableStyle is
			//*********************************************
			datagridController.dgTableStyle = this.dgTableStyle;
		}

		//*****************************************************************
		/// <summary>
		/// Get the datatable
		/// </summary>
		/// <returns>The datatable</returns>
		//*****************************************************************
		public override DataTable GetDataTable()
		{
			// Loads the full thread-set-thread table. The table's name and the view's TableName
			// are both set to the loader's TABLE_NAME so they match, and the controller is given
			// the table only after dataTable has been assigned.
			ThreadSetThreads threadsetthreads = new ThreadSetThreads();

			dataTable = threadsetthreads.Load();
			dataTable.TableName = threadsetthreads.TABLE_NAME;
			this.TableName = threadsetthreads.TABLE_NAME;
			this.SetControllerDataTable();

			return dataTable;
		}

		//*****************************************************************
		/// <summary>
		/// Get the Parent datatable
		/// </summary>
		/// <returns>The parent datatable</returns>
		//*****************************************************************
		public override DataTable GetParentDataTable()
		{
			ThreadSets threadsets = new ThreadSets();

			// Load is called with no argument, so the parent table is whatever the ThreadSets
			// loader returns by default. The variegated view below filters its parent load by ID.
			parentDataTable = threadsets.Load();
			parentDataTable.TableName = threadsets.TABLE_NAME;
			return parentDataTable;
		}

		//*****************************************************************
		/// <summary>
		/// Get the dataview
		/// </summary>
		/// <returns>Dataview</returns>
		//*****************************************************************
		public override DataView GetDataView()
		{
			// Sort and filter are read again on every call, so changes to them show up in the next
			// view.
			sort = this.GetSort();
			rowFilter = this.GetRowFilter();

			// If GetDataTable has not run yet, no view is built and the earlier CurrentDataView,
			// which may be null, is returned.
			if (dataTable != null)
			{
				// CurrentRows leaves out rows marked Deleted, so Count and row positions in this
				// view skip them.
				CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			}

			return CurrentDataView;
		}

		//*****************************************************************
		/// <summary>
		/// Initialize class variables.
		/// </summary>
		//*****************************************************************
		public override void InitializeVariables()
		{
			// Category info, program directory and edition type are set up first. The base class's
			// column-name fields are then pointed at the ThreadSetThreads field names, and column
			// widths are set last, once those names are known.
			InitializeCategoryInfo();
			SetProgramDirectory();
			SetCurrentEditionType();			
			ThreadSetThreads threadsetthreads = new ThreadSetThreads();
			
			this.COLUMNNAME_PARENTID = threadsetthreads.FIELD_THREADSETTHREADTHREADSETID;
			// ID and ROWID both map to the thread-set-thread ID field, and the parent ID is the
			// thread set's ID.
			this.COLUMNNAME_ID = threadsetthreads.FIELD_THREADSETTHREADID;
			this.COLUMNNAME_ROWID = threadsetthreads.FIELD_THREADSETTHREADID;
			this.COLUMNNAME_THREADID = threadsetthreads.FIELD_THREADSETTHREADTHREADID;
			this.COLUMNNAME_BRANDID = threadsetthreads.FIELD_THREADSETTHREADBRANDID;
			this.COLUMNNAME_THREADSETTHREADAMOUNT = threadsetthreads.FIELD_THREADSETTHREADAMOUNT;
			this.COLUMNNAME_THREADSETTHREADLOCATION = threadsetthreads.FIELD_THREADSETTHREADLOCATION;
			this.COLUMNNAME_ISDELETED = threadsetthreads.FIELD_THREADSETTHREADISDELETED;
			this.CurrentIDFieldName = threadsetthreads.FIELD_THREADSETTHREADID;
			this.CurrentParentIDFieldName = threadsetthreads.FIELD_THREADSETTHREADTHREADSETID;
			// There is no grandparent level, so its field name is empty.
			this.CurrentGrandparentIDFieldName = "";

			InitializeColumnWidths();
			
			threadsetthreads = null;
		}

		//*****************************************************************
		/// <summary>
		/// Tell the controller to add a row
		/// </summary>
		/// <param name="threadid">threadid</param>
		//*****************************************************************
		public override void AddRow(int threadid)
		{
			// Appends at the end by default. With 4 rows in the view the index is 4; after the
			// controller adds a row the count is 5, so the index equals Count-1 and the row is not
			// moved. With no view the index is 0.
			int intRowIndex = 0;

			if (CurrentDataView != null)
			{
				intRowIndex = CurrentDataView.Count;
			}

			this.AddRow(intRowIndex, threadid);
		}

		//*****************************************************************
		/// <summary>
		/// Tell the controller to add a row
		/// </summary>
		/// <param name="rowIndex">The row index where the new row will be added</param>
		/// <param name="threadid">threadid</param>
		//*****************************************************************
		public override void AddRow(int rowIndex, int threadid)
		{
			// The brand comes from the controller's lookup for this thread, and stays 0 when there
			// is no controller.
			int intBrandID = 0;

			if (this.datagridController != null)
			{
				intBrandID = this.datagridController.GetBrandID(threadid);
			}

			this.AddRow(rowIndex, intBrandID, threadid);
		}

		//*****************************************************************
		/// <summary>
		/// Tell the controller to add an row
		/// </summary>
		/// <param name="rowIndex">The row index where the new row will be added</param>
		//*****************************************************************
		public override void AddRow(int rowIndex, int brandid, int threadid)
		{
			if (this.datagridController != null)
			{
				// The code below treats the view's last row as the row the controller has just
				// added.
				this.datagridController.AddRow(brandid, threadid);
			}

			if (CurrentDataView != null)
			{
				// An index of -1, or one that is already the last position, leaves the new row
				// where it is. Any other index moves it. For example, with 5 rows after the add
				// and rowIndex 2, the row at position 4 is moved to position 2.
				if ((rowIndex == -1)
					|| (rowIndex == CurrentDataView.Count - 1))
				{
					rowIndex = CurrentDataView.Count - 1;
				}
				else
				{
					MoveRow(CurrentDataView.Count - 1, rowIndex);
				}
			}

			// The undo strings are built after SetCurrentRow, from the rows that are then
			// selected.
			SetCurrentRow(rowIndex);
			IsDirty = true;
			string undoMetaData = this.getUndoMetaData();
			string undoData = this.getUndoDataForSelectedRows();
			string undoString = undoMetaData + undoData;
			// Undo and redo carry the same metadata-plus-row string; the action index tells the
			// list the entry is an add.
			string redoString = undoString;
			AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoString, redoString);
		}

		//*****************************************************************
		/// <summary>
		/// Tell the controller to delete a row, and remove that row from the datagrid.
		/// </summary>
		//*****************************************************************
		public override void DeleteRow()
		{
			// Undo data is taken before the controller deletes anything, while the selected rows
			// still hold their values.
			string undoData = this.getUndoDataForSelectedRows();
			ThreadSetThreads threadsetthreads = new ThreadSetThreads();
			int intThreadSetThreadID = 0;

			// With no current row, ID 0 is passed to the controller.
			if (CurrentDataRow != null)
			{
				// The ID goes through ToString and Convert.ToInt32, so the column must hold a
				// numeric value; an empty string raises a FormatException.
				intThreadSetThreadID = System.Convert.ToInt32(this.CurrentDataRow[threadsetthreads.FIELD_THREADSETTHREADID].ToString());
			}

			// Any cell edit still open in the row is ended before the controller removes it.
			EndCellEditInItsRow();
			if (this.datagridController != null)
			{
				this.datagridController.DeleteRow(intThreadSetThreadID);
			}
			// Runs only after the controller's delete, so it sees the shortened row set.
			BindAgainAtLastRowIfPast();

			// An undo entry, with its metadata prefix, is added only when there was selected-row
			// data. IsDirty is set in both cases.
			if (undoData != "")
			{
				undoData = this.getUndoMetaData() + undoData;
				string redoString = undoData;
				AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undoData, redoString);
			}

			threadsetthreads = null;
			IsDirty = true;
		}

		//*****************************************************************
		/// <summary>
		/// Defines the columns in the datatable for easyThreads.  
		/// Any column that we don't want shown will be set after this function
		/// is called.
		/// </summary>
		//*****************************************************************
		public override void AddDefaultColumns()
		{
			// Each AddColumn call passes the type, a flag, the column name, a heading, a
			// default-value text, three further settings, a number and an alignment. AddTableStyle
			// is called only after every column has been added.
			this.AddColumn(Type.GetType("System.Int32"),
				false,
				this.COLUMNNAME_ID,
				"ID",								//*********************** Column Heading
				"0",
				5,
				true,
				true,
				30,
				HorizontalAlignment.Right);

			// The two internal row-number columns differ only by the "1" or "2" suffix on the same
			// prefixed name. Both have empty headings and 0 as the ninth argument.
			this.AddColumn(Type.GetType("System.Int32"),
				true,
				"INTERNAL" + COLUMNNAME_ROWNUMBER + "1",
				"",
				"0",
				5,
				false,
				true,
				0,
				HorizontalAlignment.Right);

			this.AddColumn(Type.GetType("System.Int32"),
				true,
				"INTERNAL" + COLUMNNAME_ROWNUMBER + "2",
				"",
				"0",
				5,
				false,
				true,
				0,
				HorizontalAlignment.Right);

			// Thread and brand IDs have empty headings and 0 as the ninth argument, like the other
			// unlabeled columns.
			this.AddColumn(Type.GetType("System.Int32"),
				false,
				this.COLUMNNAME_THREADID,
				"",					//*********************** Column Heading
				"0",
				10,
				true,
				false,
				0,
				HorizontalAlignment.Right);
			this.AddColumn(Type.GetType("System.Int32"),
				false,
				this.COLUMNNAME_BRANDID,
				"",					//*********************** Column Heading
				"0",
				10,
				true,
				false,
				0,
				HorizontalAlignment.Right);
			this.AddColumn(Type.GetType("System.String"),
				true,
				this.COLUMNNAME_THREADSWATCH,
				"Swatch",							//*********************** Column Heading
				"",
				100,
				true,
				false,
				50,
				HorizontalAlignment.Center);
			this.AddColumn(Type.GetType("System.String"),
				true,
				this.COLUMNNAME_BRANDDISPLAYNAME,
				"Brand",						//*********************** Column Heading
				"",
				100,
				true,
				false,
				100,
				HorizontalAlignment.Left);
			this.AddColumn(Type.GetType("System.String"),
				true,
				this.COLUMNNAME_THREADCOLOR,
				"Color",						//*********************** Column Heading
				"",
				50,
				true,
				false,
				40,
				HorizontalAlignment.Left);
			this.AddColumn(Type.GetType("System.String"),
				true,
				this.COLUMNNAME_THREADNAME,
				"Name",						//*********************** Column Heading
				"",
				50,
				true,
				false,
				90,
				HorizontalAlignment.Left);

			this.AddColumn(Type.GetType("System.String"),
				true,
				this.COLUMNNAME_THREADCOLORFAMILYDISPLAYNAME,
				"Color Family",						//*********************** Column Heading
				"",
				100,
				true,
				false,
				100,
				HorizontalAlignment.Left);

			// Amount is declared as a String column, even though its default text is "0".
			this.AddColumn(Type.GetType("System.String"),
				true,
				this.COLUMNNAME_THREADSETTHREADAMOUNT,						
				"Amount",						//*********************** Column Heading
				"0",
				4,
				false,
				false,
				50,
				HorizontalAlignment.Left);
			
			this.AddColumn(Type.GetType("System.String"),
				true,				
				this.COLUMNNAME_THREADSETTHREADLOCATION,
				"Location",						//*********************** Column Heading
				"",
				50,
				false,
				false,
				255,
				HorizontalAlignment.Left);
			
			// In Inventory and IsDeleted are Boolean columns with the default text "false".
			this.AddColumn(Type.GetType("System.Boolean"),
				true,
				this.COLUMNNAME_ISININVENTORY,
				"In Inventory?",						//*********************** Column Heading
				"false",
				1,
				false,
				false,
				70,
				HorizontalAlignment.Center);

			this.AddColumn(Type.GetType("System.Boolean"),
				true,
				this.COLUMNNAME_ISDELETED,
				"",						//*********************** Column Heading
				"false",
				1,
				false,
				false,
				0,
				HorizontalAlignment.Center);

			this.AddTableStyle();
		}

		//*****************************************************************
		/// <summary>
		/// This function sets the status bar
		/// </summary>
		//*****************************************************************
		public override void SetStatusBar()
		{
			// Shows the color and name of the current row, or a blank when there is none.
			this.SetStatusBar(this.CurrentDisplayName);
		}
	}

	/// <summary>
	/// Grid view for the variegated colors of one thread, with a VariegatedThreadDatagridController
	/// behind it; colors come from a Variegateds object and the parent thread from a Threads
	/// object.
	/// </summary>
	public class VariegatedThreadDatagridView : IDatagridView
	{
		private const string MODULENAME = "VariegatedThreadDatagridView.cs";

		//*****************************************************************
		/// <summary>
		/// Returns (Read-only) the CurrentDisplayName
		/// </summary>
		//*****************************************************************
		public string CurrentThreadThreadDisplayName
		{
			get
			{
				string currentDisplayName = "";
				CommonFormatFunctions commonFormatFunctions;

				if (this.CurrentDataRow != null)
				{
					if (this.CurrentDataRow.RowState != DataRowState.Detached)
					{
						// The name is read only if the row's table has a column called
						// COLUMNNAME_NAME; otherwise the result stays empty.
						if (this.CurrentDataRow.Table.Columns.Contains(this.COLUMNNAME_NAME))
						{
							commonFormatFunctions = new CommonFormatFunctions();
							currentDisplayName = commonFormatFunctions.FormatStringForDisplay(this.CurrentDataRow[COLUMNNAME_NAME].ToString());
							commonFormatFunctions = null;
						}
					}
				}
				return currentDisplayName;
			}
		}

		//*****************************************************************
		///<summary> 
		/// Constructor 
		///</summary>
		//*****************************************************************
		public VariegatedThreadDatagridView(string tableName, 
			SuiteStatusBar suitestatusbar,
			easyModule currentmodule)
		{
			InitializeComponent();

			// The Threads and Variegateds objects are used here only for their TABLE_NAME values
			// and are released right after.
			Threads threads = new Threads();
			Variegateds variegateds = new Variegateds();
			this.TableName = variegateds.TABLE_NAME;
			this.ParentTableName = threads.TABLE_NAME; 
			suiteStatusBar = suitestatusbar;
			this.currentModule = currentmodule;
			this.CurrentChartType = ChartTypes.Variegated;
			threads = null;
			variegateds = null;
			InitializeDatagridView();
			
			InitializeToolTip();
			// The controller gets the constructor's tableName argument, not the TableName set
			// above from Variegateds.
			this.datagridController = new
				VariegatedThreadDatagridController(tableName, 
				suitestatusbar,
				currentmodule);
			this.datagridController.SetChartTypeID();

			this.CurrentChartTypeID = datagridController.CurrentChartTypeID;

			//*********************************************
			// Tell the controller where dgTableStyle is
			//*********************************************
			this.datagridController.dgTableStyle = this.dgTableStyle;
		}

		//*****************************************************************
		/// <summary>
		/// Get the datatable
		/// </summary>
		/// <returns>The datatable</returns>
		//*****************************************************************
		public override DataTable GetDataTable()
		{
			// Same load-and-hand-over order as the thread-set view: assign dataTable and its name
			// first, then pass it to the controller.
			Variegateds variegateds = new Variegateds();

			this.dataTable = variegateds.Load();
			this.dataTable.TableName = variegateds.TABLE_NAME;
			this.TableName = variegateds.TABLE_NAME;
			this.SetControllerDataTable();

			return dataTable;
		}

		//*****************************************************************
		/// <summary>
		/// Get the Parent datatable
		/// </summary>
		/// <returns>The parent datatable</returns>
		//*****************************************************************
		public override DataTable GetParentDataTable()
		{
			Threads threads = new Threads();

			// The parent load is given CurrentParentID, so that ID must be set before this runs.
			this.parentDataTable = threads.Load(this.CurrentParentID);
			this.parentDataTable.TableName = threads.TABLE_NAME;
			return this.parentDataTable;
		}

		//*****************************************************************
		/// <summary>
		/// Get the dataview
		/// </summary>
		/// <returns>Dataview</returns>
		//*****************************************************************
		public override DataView GetDataView()
		{
			// Sort and filter are read again on each call; with no dataTable, the earlier
			// CurrentDataView is returned.
			this.sort = this.GetSort();
			this.rowFilter = this.GetRowFilter();

			if (this.dataTable != null)
			{
				this.CurrentDataView = new DataView(this.dataTable, this.rowFilter, this.sort, DataViewRowState.CurrentRows);
			}

			return this.CurrentDataView;
		}

		//*****************************************************************
		/// <summary>
		/// Initialize class variables.
		/// </summary>
		//*****************************************************************
		public override void InitializeVariables()
		{
			InitializeCategoryInfo();
			this.SetProgramDirectory();
			this.SetCurrentEditionType();			
			Variegateds variegateds = new Variegateds();
			
			// A color row is keyed by its color ID, which serves as both ID and ROWID, and its
			// parent is the thread given by the color's thread-ID field.
			this.COLUMNNAME_PARENTID = variegateds.FIELD_COLORTHREADID;
			this.COLUMNNAME_ID = variegateds.FIELD_COLORID;
			this.COLUMNNAME_ROWID = variegateds.FIELD_COLORID;
			
			// Swatch, color family and the red, green and blue columns are mapped here so that
			// AddDefaultColumns can name them.
			this.COLUMNNAME_COLORSWATCH = variegateds.FIELD_COLORSWATCH;
			this.COLUMNNAME_COLORCOLORFAMILYID = variegateds.FIELD_COLORCOLORFAMILYID;
			this.COLUMNNAME_COLORCOLORFAMILYDISPLAYNAME = variegateds.FIELD_COLORFAMILYNAME;
			this.COLUMNNAME_COLORRED = variegateds.FIELD_COLORRED;
			this.COLUMNNAME_COLORGREEN = variegateds.FIELD_COLORGREEN;
			this.COLUMNNAME_COLORBLUE = variegateds.FIELD_COLORBLUE;

			this.COLUMNNAME_ISDELETED = variegateds.FIELD_COLORISDELETED;
			this.CurrentIDFieldName = variegateds.FIELD_COLORID;
			this.CurrentParentIDFieldName = variegateds.FIELD_COLORTHREADID;
			this.CurrentGrandparentIDFieldName = "";

			this.InitializeColumnWidths();

			variegateds = null;
		}

		//*****************************************************************
		/// <summary>
		/// Tell the controller to add an row
		/// </summary>
		/// <param name="rowIndex">The row index where the new row will be added</param>
		//*****************************************************************
		public override void AddRow(int rowIndex, int threadid, int colorfamilyid, 
			                        int red, int green, int blue, string swatch)
		{
			// The controller receives the color data without a row index; positioning happens
			// below.
			if (this.datagridController != null)
			{
				this.datagridController.AddRow(threadid, colorfamilyid, red, green, blue, swatch);
			}

			// The index here comes from the view's row count, so rows hidden by the filter or
			// deleted rows are not included in it.
			if (CurrentDataView != null)
			{
				// Only -1 leaves the row at the end. Any other index calls MoveRow, even when it
				// is already the last position: with 3 rows after the add and rowIndex 2,
				// MoveRow(2, 2) runs.
				if (rowIndex == -1)
				{
					rowIndex = CurrentDataView.Count - 1;
				}
				else
				{
					MoveRow(CurrentDataView.Count - 1, rowIndex);
				}
			}

			SetCurrentRow(rowIndex);
			IsDirty = true;
			// The heading column is resized after the change and before the undo strings are
			// built.
			this.resizeHeadingColumn();
			string undoMetaData = this.getUndoMetaData();
			string undoData = this.getUndoDataForSelectedRows();
			string undoString = undoMetaData + undoData;
			string redoString = undoString;
			AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoString, redoString);
		}

		//*****************************************************************
		/// <summary>
		/// Update the Row
		/// </summary>
		//*****************************************************************
		public override void UpdateRow(int rowIndex, int variegatedid, int threadid,
			                        int colorfamilyid,
			                        int red, int green, int blue, string swatch)
		{
			// The controller updates the color given by variegatedid. This method does not call
			// SetCurrentRow, so the undo data comes from whatever rows are selected at the time.
			if (this.datagridController != null)
			{
				this.datagridController.UpdateRow(variegatedid, threadid, colorfamilyid, red, green, blue, swatch);				
			}

			IsDirty = true;
			this.resizeHeadingColumn();
			string undoMetaData = this.getUndoMetaData();
			string undoData = this.getUndoDataForSelectedRows();
			string undoString = undoMetaData + undoData;
			string redoString = undoString;
			AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoString, redoString);
		}

		//*****************************************************************
		/// <summary>
		/// Tell the controller to delete an row, and remove that row from the datagrid.
		/// </summary>
		//*****************************************************************
		public override void DeleteRow()
		{
			// Undo data is captured before the delete, while the row still exists.
			string undoData = this.getUndoDataForSelectedRows();
			Variegateds variegateds = new Variegateds();
			int intThreadID = 0;
			int intColorID = 0;

			if (CurrentDataRow != null)
			{
				// Thread and color ID together identify the row for the controller; both stay 0
				// when there is no current row, and each column must hold a number for
				// Convert.ToInt32.
				intThreadID = System.Convert.ToInt32(this.CurrentDataRow[variegateds.FIELD_THREADID].ToString());
				intColorID = System.Convert.ToInt32(this.CurrentDataRow[variegateds.FIELD_COLORID].ToString());
			}

			if (this.datagridController != null)
			{
				this.datagridController.DeleteRow(intThreadID, intColorID);				
			}

			// An undo entry is added only when there was selected-row data; IsDirty is set in both
			// cases.
			if (undoData != "")
			{
				undoData = this.getUndoMetaData() + undoData;
				string redoString = undoData;
				AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undoData, redoString);
			}

			variegateds = null;
			IsDirty = true;
		}

		//*****************************************************************
		/// <summary>
		/// Defines the columns in the datatable for easyThreads.  
		/// Any column that we don't want shown will be set after this function
		/// is called.
		/// </summary>
		//*****************************************************************
		public override void AddDefaultColumns()
		{
			// Color ID comes first, followed by swatch, color family ID and name, the red, green
			// and blue values, and the IsDeleted flag; AddTableStyle is called after the last
			// AddColumn.
			this.AddColumn(Type.GetType("System.Int32"),
				false,
				this.COLUMNNAME_COLORID,
				"ColorID",								//*********************** Column Heading
				"0",
				5,
				true,
				true,
				30,
				HorizontalAlignment.Right);

			this.AddColumn(Type.GetType("System.String"),
				false,
				this.COLUMNNAME_COLORSWATCH,
				"Swatch",							//*********************** Column Heading
				"",
				100,
				true,
				false,
				50,
				HorizontalAlignment.Center);

			// The color family ID has an empty heading and 0 as its ninth argument; the Color
			// Family column after it shows the family's name.
			this.AddColumn(Type.GetType("System.Int32"),
				true,
				this.COLUMNNAME_COLORCOLORFAMILYID,
				"", 
				"0",
				10,
				false,
				false,
				0,
				HorizontalAlignment.Left);

			this.AddColumn(Type.GetType("System.String"),
				true,
				this.COLUMNNAME_COLORCOLORFAMILYDISPLAYNAME,						
				"Color Family",						//*********************** Column Heading
				"",
				100,
				false,
				false,
				50,
				HorizontalAlignment.Left);
			// Red, Green and Blue are Int32 columns with the default text "0".
			this.AddColumn(Type.GetType("System.Int32"),
				false,
				this.COLUMNNAME_COLORRED,				
				"Red",						//*********************** Column Heading
				"0",
				5,
				false,
				false,
				50,
				HorizontalAlignment.Right);

			this.AddColumn(Type.GetType("System.Int32"),
				false,
				this.COLUMNNAME_COLORGREEN,
				"Green",						//*********************** Column Heading
				"0",
				15,
				false,
				false,
				50,
				HorizontalAlignment.Right);

			this.AddColumn(Type.GetType("System.Int32"),
				false,				
				this.COLUMNNAME_COLORBLUE,
				"Blue",						//*********************** Column Heading
				"0",
				50,
				false,
				false,
				50,
				HorizontalAlignment.Right);

			this.AddColumn(Type.GetType("System.Boolean"),
				true,
				this.COLUMNNAME_ISDELETED,
				"",						//*********************** Column Heading
				"false",
				1,
				false,
				false,
				0,
				HorizontalAlignment.Center);

			this.AddTableStyle();
		}

		//*****************************************************************
		/// <summary>
		/// This function sets the status bar
		/// </summary>
		//*****************************************************************
		public override void SetStatusBar()
		{
			// Shows the formatted name from CurrentThreadThreadDisplayName, which is blank when
			// the row's table has no name column.
			this.SetStatusBar(this.CurrentThreadThreadDisplayName);
		}
	}
}
