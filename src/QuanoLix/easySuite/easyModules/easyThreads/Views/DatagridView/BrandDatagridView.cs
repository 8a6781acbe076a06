using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using QuanoLix;
using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;
using CommonFunctions = QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView
{
    /// <summary>
    /// The BrandView is a user control derived from an IDatagridView, used to present data to the user 
    /// in a tabular format.
    /// </summary>
    public class BrandDatagridView : IDatagridView
    {
        /// <summary>
        /// Module name used to identify this file in logged errors.
        /// </summary>
        private const string MODULENAME = "BrandDatagridView.cs";

		/// <summary>
		/// The value of the thread BrandDisplayName in the currently selected row of the datagrid.
		/// </summary>
		public string CurrentThreadBrandDisplayName
		{
			get
			{
				string threadBrand = "";

				if (CurrentDataRow != null)
				{
					// A detached row, such as one just removed, has no readable values, so the
					// display name stays empty.
					if (CurrentDataRow.RowState != DataRowState.Detached)
					{
						CommonFunctions.CommonFormatFunctions commonFormat = new CommonFunctions.CommonFormatFunctions();
						threadBrand = commonFormat.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_DISPLAYNAME].ToString());
						commonFormat = null;
					}
				}

				return threadBrand;
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="tableName">Brands</param>
		/// <param name="suitestatusbar"></param>
		/// <param name="currentmodule"></param>
		public BrandDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();

			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			CurrentChartType = ChartTypes.Brands;

			InitializeDatagridView();
			InitializeToolTip();

			datagridController = new Controllers.DatagridController.BrandDatagridController(tableName, suitestatusbar, currentmodule);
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
			SystemUserDAO.Brands brands = new SystemUserDAO.Brands();
			// The table name is overwritten with the DAO's table name so later lookups use the
			// stored name rather than the constructor argument.
			dataTable = brands.Load();
			dataTable.TableName = brands.TABLE_NAME;
			this.TableName = brands.TABLE_NAME;
			// Passes the newly loaded table to the controller so both work on the same rows.
			SetControllerDataTable();
			return dataTable;
		}

		/// <summary>
		/// Retrieves the table schema and data from the SystemUserDb.
		/// </summary>
		/// <returns></returns>
		public override DataTable GetParentDataTable()
		{
			SystemUserDAO.Manufacturers manufacturers = new SystemUserDAO.Manufacturers();
			// Manufacturers are the parent table; brands link to them through the manufacturer ID
			// column.
			parentDataTable = manufacturers.Load();
			parentDataTable.TableName = manufacturers.TABLE_NAME;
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
				// CurrentRows excludes deleted rows, so a deleted row that has not been committed
				// disappears from the grid.
				CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			}
			// If dataTable is null the previous view is returned unchanged.
			return CurrentDataView;
		}

		/// <summary>
		/// Initializes the variables for the current thread brand View.
		/// </summary>
		public override void InitializeVariables()
		{
			InitializeCategoryInfo();
			SetProgramDirectory();
			SetCurrentEditionType();

			SystemUserDAO.Brands brands = new SystemUserDAO.Brands();
			COLUMNNAME_ID = brands.FIELD_BRANDID;
			COLUMNNAME_BRANDID = brands.FIELD_BRANDID;
			// The parent ID column is the manufacturer ID, matching CurrentParentIDFieldName
			// below.
			this.COLUMNNAME_PARENTID = brands.FIELD_BRANDMANUFACTURERID;
			COLUMNNAME_ID = brands.FIELD_BRANDID;
			COLUMNNAME_ROWID = brands.FIELD_BRANDID;
			this.COLUMNNAME_NAME = brands.FIELD_BRANDNAME;
			this.COLUMNNAME_DISPLAYNAME = brands.FIELD_BRANDDISPLAYNAME;
			COLUMNNAME_TYPEID = brands.FIELD_BRANDTYPEID;
			COLUMNNAME_WEIGHTID = brands.FIELD_BRANDWEIGHTID;
			COLUMNNAME_SPOOLSIZEID = brands.FIELD_BRANDSPOOLID;
			COLUMNNAME_DESCRIPTION = brands.FIELD_BRANDDESCRIPTION;
			COLUMNNAME_ISINCLUDED = brands.FIELD_BRANDISINCLUDED;
			COLUMNNAME_ISDELETED = brands.FIELD_BRANDISDELETED;
			CurrentIDFieldName = brands.FIELD_BRANDID;
			CurrentParentIDFieldName = brands.FIELD_BRANDMANUFACTURERID;
			// Brands have no grandparent level.
			CurrentGrandparentIDFieldName = "";
			// Runs after the column names are set, since column widths are keyed on them.
			InitializeColumnWidths();

			brands = null;
		}

		public override void AddRow(int rowIndex, int manufacturerid, string name, string displayname, int typeid, int weightid, int spoolsizeid, string description)
		{
			if (datagridController != null)
			{
				datagridController.AddRow(manufacturerid, name, displayname, typeid, weightid, spoolsizeid, description);
			}
			if (CurrentDataView != null)
			{
				// Index -1 selects the new row where the controller appended it, at the end of the
				// table.
				if (rowIndex == -1)
				{
					rowIndex = GetAddedRowViewIndex();
				}
				else
				{
					// Otherwise the appended row, the last in the table, is moved to the requested
					// index.
					MoveRow(GetAddedRowViewIndex(), rowIndex);
				}
			}
			SetCurrentRow(rowIndex);
			this.IsDirty = true;
			resizeHeadingColumn();

			// Add this edit action to the undoRedoList
			string undoData = getUndoMetaData() + getUndoDataForSelectedRows();
			// Undo and redo share the same data; the action index tells which operation to reverse
			// or repeat.
			string redoData = undoData;
			AddToUndoRedoList(this.undoRedo_ActionIndex_AddRow, undoData, redoData);
		}

		/// <summary>
		/// Returns the position in the current view of the row last appended to the table.
		/// </summary>
		private int GetAddedRowViewIndex()
		{
			DataTable table = CurrentDataView.Table;
			if (table.Rows.Count > 0)
			{
				DataRow addedRow = table.Rows[table.Rows.Count - 1];
				for (int i = 0; i < CurrentDataView.Count; i++)
				{
					if (CurrentDataView[i].Row == addedRow)
					{
						return i;
					}
				}
			}
			return CurrentDataView.Count - 1;
		}

		public override void AddDefaultColumns()
		{
			AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ID, "ID", "0", 5, true, true, 30, HorizontalAlignment.Right);
			AddColumn(Type.GetType("System.String"), false, COLUMNNAME_NAME, "Name", "", 255, false, false, 100, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.String"), true, COLUMNNAME_DISPLAYNAME, "Display Name", "", 255, false, false, 100, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.Int32"), true, COLUMNNAME_TYPEID, "Type", "0", 3, false, false, 100, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.Int32"), true, COLUMNNAME_WEIGHTID, "Weight", "0", 3, false, false, 100, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.Int32"), true, COLUMNNAME_SPOOLSIZEID, "Spool Size", "0", 3, false, false, 100, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.Boolean"), true, COLUMNNAME_ISINCLUDED, "Included?", "true", 1, false, false, 70, HorizontalAlignment.Center);
			// Width 0 keeps the is-deleted flag in the style but not visible.
			AddColumn(Type.GetType("System.Boolean"), true, COLUMNNAME_ISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);
			AddColumn(Type.GetType("System.String"), true, COLUMNNAME_DESCRIPTION, "Description", "", 255, false, false, 200, HorizontalAlignment.Left);

			AddTableStyle();
		}

		/// <summary>
		/// Deletes the row from the datatable (does not commit the data change to the table).
		/// </summary>
		public override void DeleteRow()
		{
			// Captured before the delete, while the selected rows still hold their values.
			string undoData = getUndoDataForSelectedRows();

			SystemUserDAO.Brands brands = new SystemUserDAO.Brands();
			int brandId = 0;

			if (CurrentDataRow != null)
			{
				// Stays 0 when no row is selected, and the controller is still called with that
				// ID.
				brandId = Convert.ToInt32(CurrentDataRow[brands.FIELD_BRANDID].ToString());
			}
			EndCellEditInItsRow();
			if (datagridController != null)
			{
				datagridController.DeleteRow(brandId);
			}
			BindAgainAtLastRowIfPast();

			// No undo entry is added when no row data was captured.
			if (undoData != "")
			{
				// Add this edit action to the undoRedoList
				undoData = getUndoMetaData() + undoData;
				string redoData = undoData;
				AddToUndoRedoList(this.undoRedo_ActionIndex_DeleteRow, undoData, redoData);
			}

			brands = null;
			this.IsDirty = true;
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
