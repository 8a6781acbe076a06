using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using QuanoLix;
using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;
using CommonFunctions = QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView
{
    /// <summary>
    /// The thread CategoryView is a user control derived from an IDatagridView, used to present data to the user 
    /// in a tabular format.
    /// </summary>
    public class CategoryDatagridView : IDatagridView
    {
        /// <summary>
        /// Module name used to identify this file in logged errors.
        /// </summary>
        private const string MODULENAME = "CategoryDatagridView.cs";

		/// <summary>
		/// The name of the thread category in the currently selected row of the datagrid.
		/// </summary>
		public string CurrentThreadBrandDisplayName
		{
			get
			{
				string threadCategory = "";

				if (CurrentDataRow != null)
				{
					// A detached row has no readable values, so the name stays empty.
					if (CurrentDataRow.RowState != DataRowState.Detached)
					{
						CommonFunctions.CommonFormatFunctions commonFormat = new CommonFunctions.CommonFormatFunctions();
						threadCategory = commonFormat.FormatStringForDisplay(CurrentDataRow[this.COLUMNNAME_NAME].ToString());
						commonFormat = null;
					}
				}

				return threadCategory;
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="tableName">Brands</param>
		/// <param name="suitestatusbar"></param>
		/// <param name="currentmodule"></param>
		public CategoryDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();

			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			CurrentChartType = ChartTypes.Categories;

			InitializeDatagridView();
			InitializeToolTip();

			datagridController = new Controllers.DatagridController.CategoryDatagridController(tableName, suitestatusbar, currentmodule);
			datagridController.SetChartTypeID();
			CurrentChartTypeID = datagridController.CurrentChartTypeID;

			datagridController.dgTableStyle = this.dgTableStyle;
		}
    
		/// <summary>
		/// Retrieves the table schema and data from the SystemUserDb.
		/// </summary>
		/// <returns></returns>
		public override DataTable GetDataTable()
		{
			SystemUserDAO.Categories categories = new SystemUserDAO.Categories();
			dataTable = categories.Load();
			dataTable.TableName = categories.TABLE_NAME;
			this.TableName = categories.TABLE_NAME;
			// Passes the newly loaded table to the controller so both work on the same rows.
			SetControllerDataTable();
			return dataTable;
		}

		/// <summary>
		/// Returns no parent datatable.
		/// </summary>
		/// <returns></returns>
		public override DataTable GetParentDataTable()
		{
			// Thread category's don't have a parent datatable.

			parentDataTable = null;
			// Always null; categories have no parent table.
			return parentDataTable;
		}


		/// <summary>
		/// Returns a DataView object from the dataTable, using the current sort and row filter.
		/// </summary>
		/// <returns></returns>
		public override DataView GetDataView()
		{
			sort = GetSort();
			rowFilter = GetRowFilter();

			if (dataTable != null)
			{
				// CurrentRows hides rows deleted but not yet committed.
				CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			}
			return CurrentDataView;
		}

		public override string GetRowFilter()
		{
			string rowFilter = "";
			
			if (dataTable != null)
			{
				if (dataTable.Columns.Contains(this.COLUMNNAME_ID))
				{
					// Hides the row with ID 0; Convert makes the comparison numeric whatever the
					// column's stored type.
					rowFilter = "Convert(" + COLUMNNAME_ID + ", 'System.Int32') <> 0";
				}
				if (dataTable.Columns.Contains(this.COLUMNNAME_ISDELETED))
				{
					// " and " is added only when the ID clause is already present, so the
					// expression stays valid when either column is missing.
					if (rowFilter != "")
					{
						rowFilter = rowFilter + " and ";
					}
			
					// Rows flagged deleted are hidden; with neither column present the filter is
					// empty and shows every row.
					rowFilter = rowFilter + "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
				}
			}
			return rowFilter;
		}

		/// <summary>
		/// Initializes the variables for the current thread Category View.
		/// </summary>
		public override void InitializeVariables()
		{
			SetProgramDirectory();
			SetCurrentEditionType();

			SystemUserDAO.Categories categories = new SystemUserDAO.Categories();

			COLUMNNAME_ID = categories.FIELD_CATEGORYID;
			COLUMNNAME_ROWID = categories.FIELD_CATEGORYID;
			COLUMNNAME_NAME = categories.FIELD_CATEGORYNAME;
			COLUMNNAME_DESCRIPTION = categories.FIELD_CATEGORYDESCRIPTION;
			COLUMNNAME_PARENTID = categories.FIELD_CATEGORYPARENTID;
			COLUMNNAME_ISDELETED = categories.FIELD_CATEGORYISDELETED;
			CurrentIDFieldName = categories.FIELD_CATEGORYID;
			// Categories have no parent ID field here, even though a parent column is shown.
			CurrentParentIDFieldName = "";
			CurrentGrandparentIDFieldName = "";
			// Runs after the column names are set, since widths are keyed on them.
			InitializeColumnWidths();

			categories = null;
		}

		public override void AddRow(int rowIndex, string name, int parentid, string description)
		{
			if (datagridController != null)
			{
				datagridController.AddRow(name, parentid, description);
			}
			if (CurrentDataView != null)
			{
				if (rowIndex == -1)
				{
					// Index -1 keeps the new row at the end of the table where the controller
					// appended it.
					rowIndex = CurrentDataView.Table.Rows.Count - 1;
				}
				else
				{
					// Otherwise the appended last row is moved to the requested index.
					MoveRow(CurrentDataView.Table.Rows.Count - 1, rowIndex);
				}
			}
			SetCurrentRow(rowIndex);
			IsDirty = true;
			resizeHeadingColumn();

			// Add this edit action to the undoRedoList
			string undoData = getUndoMetaData() + getUndoDataForSelectedRows();
			string redoData = undoData;
			AddToUndoRedoList(this.undoRedo_ActionIndex_AddRow, undoData, redoData);
		}

		/// <summary>
		/// Deletes the row from the datatable (does not commit the data change to the table).
		/// </summary>
		public override void DeleteRow()
		{
			// Captured before the delete, while the selected rows still hold their values.
			string undoData = getUndoDataForSelectedRows();

			SystemUserDAO.Categories categories = new SystemUserDAO.Categories();
			int categoryId = 0;
			
			if (CurrentDataRow != null)
			{
				// Stays 0 when no row is selected.
				categoryId = Convert.ToInt32(CurrentDataRow[categories.FIELD_CATEGORYID].ToString());
			}
			if (datagridController != null)
			{
				datagridController.DeleteRow(categoryId);
			}

			// No undo entry is added when nothing was captured.
			if (undoData != "")
			{
				// Add this edit action to the undoRedoList
				undoData = getUndoMetaData() + undoData;
				string redoData = undoData;
				AddToUndoRedoList(this.undoRedo_ActionIndex_DeleteRow, undoData, redoData);
			}

			categories = null;
			IsDirty = true;
		}

		public override void AddDefaultColumns()
		{
			AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ROWID, "ID", "0", 5, true, true, 30, HorizontalAlignment.Right);
			AddColumn(Type.GetType("System.String"), false, COLUMNNAME_NAME, "Name", "", 50, false, false, 100, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.Int32"), true, COLUMNNAME_PARENTID, "Parent", "0", 125, false, false, 125, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.String"), true, COLUMNNAME_DESCRIPTION, "Description", "", 200, false, false, 200, HorizontalAlignment.Left);
			// Width 0 keeps the is-deleted flag in the style but not visible.
			AddColumn(Type.GetType("System.Boolean"), true, COLUMNNAME_ISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);

			AddTableStyle();
		}

		/// <summary>
		/// Override from IDatagridView to set the text in the statusbar - overloaded version
		/// </summary>
		public override void SetStatusBar()
		{
			SetStatusBar(CurrentThreadBrandDisplayName);
		}
    }
}
