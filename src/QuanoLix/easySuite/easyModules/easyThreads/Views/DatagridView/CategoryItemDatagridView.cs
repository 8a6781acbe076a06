/*
 * Shows thread category items in a grid, limited to the items of the current parent category and
 * hiding rows flagged as deleted. The constructor creates a CategoryItemDatagridController and
 * gives it the view's table style. GetDataTable loads the items and hands the table to the
 * controller. GetDataView then builds a view from GetSort and GetRowFilter. InitializeVariables
 * points the generic column-name fields at the CategoryItems schema, and AddDefaultColumns,
 * GetRowFilter and the display-name property all read those fields. AddRow and DeleteRow let the
 * controller change the data, then adjust the selection, mark the view dirty and record an undo
 * entry.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using QuanoLix;
using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;
using CommonFunctions = QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView
{
    /// <summary>
    /// The thread CategoryItemView is a user control derived from an IDatagridView, used to present data to the user 
    /// in a tabular format.
    /// </summary>
    public class CategoryItemDatagridView : IDatagridView
    {
        private const string MODULENAME = "CategoryItemDatagridView.cs";


		/// <summary>
		/// The name of the thread CategoryItem in the currently selected row of the datagrid.
		/// </summary>
		public string CurrentThreadCategoryItemDisplayName
		{
			get
			{
				string threadCategoryItem = "";

				if (CurrentDataRow != null)
				{
					// A detached row is not read, so the property returns an empty string for it.
					if (CurrentDataRow.RowState != DataRowState.Detached)
					{
						CommonFunctions.CommonFormatFunctions commonFormat = new CommonFunctions.CommonFormatFunctions();
						// The name comes from the column chosen by InitializeVariables, so the
						// property is empty-safe only after that call has set COLUMNNAME_NAME.
						threadCategoryItem = commonFormat.FormatStringForDisplay(CurrentDataRow[this.COLUMNNAME_NAME].ToString());
						commonFormat = null;
					}
				}

				return threadCategoryItem;
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="tableName">Brands</param>
		/// <param name="suitestatusbar"></param>
		/// <param name="currentmodule"></param>
        public CategoryItemDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();

			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			CurrentChartType = ChartTypes.CategoryItems;

			InitializeDatagridView();
			InitializeToolTip();

			datagridController = new Controllers.DatagridController.CategoryItemDatagridController(tableName, suitestatusbar, currentmodule);
			// The chart type ID is worked out by the controller and copied back, so the view and
			// its controller report the same ID.
			datagridController.SetChartTypeID();
			CurrentChartTypeID = datagridController.CurrentChartTypeID;

			datagridController.dgTableStyle = this.dgTableStyle;
		}

		/// <summary>
		/// Retrieves the table schema and data from the SystemUserDb.CategoryItems datatable.
		/// </summary>
		/// <returns></returns>
		public override DataTable GetDataTable()
		{
			SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
			dataTable = categoryItems.Load(true);
			dataTable.TableName = categoryItems.TABLE_NAME;
			TableName = categoryItems.TABLE_NAME;
			// The child link is the items' own parent-ID field, not the category-ID field used by
			// the row filter.
			CurrentChildIDFieldName = categoryItems.FIELD_CATEGORYITEMPARENTID;
			SetControllerDataTable();

			categoryItems = null;

			return dataTable;
		}

		/// <summary>
		/// Retrieves the table schema and data from the SystemUserDb.
		/// </summary>
		/// <returns></returns>
		public override DataTable GetParentDataTable()
		{
			SystemUserDAO.Categories categories = new SystemUserDAO.Categories();
			parentDataTable = categories.Load();
			parentDataTable.TableName = categories.TABLE_NAME;
			categories = null;
			return parentDataTable;
		}


		/// <summary>
		/// Returns a DataView object from the dataTable, using the current sort and row filter.
		/// </summary>
		/// <returns></returns>
		public override DataView GetDataView()
		{
			SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();

			sort = GetSort();
			rowFilter = GetRowFilter();

			if (dataTable != null)
			{
				CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			}

			categoryItems = null;

			return CurrentDataView;
		}

		public override string GetRowFilter()
		{
			string rowFilter = "";
			SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();

			if (dataTable != null)
			{
				if (dataTable.Columns.Contains(categoryItems.FIELD_CATEGORYITEMCATEGORYID))
				{
					// With CurrentParentID 7, the finished filter reads "Convert(<category id
					// field>, 'System.Int32') = 7 and Convert(<deleted field>, 'System.Boolean') =
					// false". Only items of category 7 that are not flagged deleted pass.
					rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + CurrentParentID;
				}
				// Each clause is added only when its column exists, so a table without these
				// columns gets an empty filter and every current row shows.
				if (dataTable.Columns.Contains(this.COLUMNNAME_ISDELETED))
				{
					if (rowFilter != "")
					{
						rowFilter = rowFilter + " and ";
					}
			
					rowFilter = rowFilter + "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
				}
			}
			categoryItems = null;
			return rowFilter;
		}

		/// <summary>
		/// Initializes the variables for the current thread CategoryItem View.
		/// </summary>
		public override void InitializeVariables()
		{
			InitializeCategoryInfo();
			SetProgramDirectory();
			SetCurrentEditionType();

			SystemUserDAO.CategoryItems tci = new SystemUserDAO.CategoryItems();

			COLUMNNAME_ID = tci.FIELD_CATEGORYITEMID;
			COLUMNNAME_ROWID = tci.FIELD_CATEGORYITEMID;
			COLUMNNAME_NAME = tci.FIELD_CATEGORYITEMNAME;
			COLUMNNAME_DESCRIPTION = tci.FIELD_CATEGORYITEMDESCRIPTION;
			// COLUMNNAME_PARENTID names the parent-item field, while CurrentParentIDFieldName
			// below names the category field that drives filtering.
			COLUMNNAME_PARENTID = tci.FIELD_CATEGORYITEMPARENTID;
			COLUMNNAME_PARENTNAME = tci.FIELD_CATEGORYITEMPARENTNAME;
			COLUMNNAME_IMAGEFILENAME = tci.FIELD_CATEGORYITEMIMAGEFILENAME;
			COLUMNNAME_EMBEDDEDIMAGE = tci.FIELD_CATEGORYITEMEMBEDDEDIMAGE;
			COLUMNNAME_LASTUPDATED = tci.FIELD_CATEGORYITEMLASTUPDATED;
			COLUMNNAME_ISDELETED = tci.FIELD_CATEGORYITEMISDELETED;
			CurrentIDFieldName = tci.FIELD_CATEGORYITEMID;
			CurrentParentIDFieldName = tci.FIELD_CATEGORYITEMCATEGORYID;
			CurrentGrandparentIDFieldName = "";
			InitializeColumnWidths();
			tci = null;
		}


		public override void AddRow(int rowIndex, int categoryid, string name, string description, int parentid, string imagefilename, string embeddedimage)
		{
			if (datagridController != null)
			{
				datagridController.AddRow(categoryid, name, description, parentid, imagefilename, embeddedimage);
			}
			if (CurrentDataView != null)
			{
				// An index of -1 selects the new row. It is taken to be the table's last row, so
				// with 5 rows after the add the index becomes 4.
				if (rowIndex == -1)
				{
					rowIndex = CurrentDataView.Table.Rows.Count - 1;
				}
				else
				{
					// For any other index, the last table row is moved to the requested position,
					// which then becomes the selection.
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
			// The undo data is taken before the delete, while the row is still present; when it is
			// empty, no undo entry is recorded.
			string undoData = getUndoDataForSelectedRows();

			SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
			// Without a current row the ID stays 0, and that is what the controller is asked to
			// delete.
			int categoryId = 0;
			
			if (CurrentDataRow != null)
			{
				categoryId = Convert.ToInt32(CurrentDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
			}
			// Any open cell edit is ended before the controller removes the row. The grid is then
			// rebound if the position lies past the last row.
			EndCellEditInItsRow();
			if (datagridController != null)
			{
				datagridController.DeleteRow(categoryId);
			}
			BindAgainAtLastRowIfPast();

			if (undoData != "")
			{
				// Add this edit action to the undoRedoList
				undoData = getUndoMetaData() + undoData;
				string redoData = undoData;
				AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undoData, redoData);
			}

			categoryItems = null;
			// The change is only marked dirty here; nothing is written to the database by this
			// method.
			IsDirty = true;
		}

		public override void AddDefaultColumns()
		{
			AddColumn(Type.GetType("System.Int32"), true, COLUMNNAME_ID, "ID", "0", 5, true, true, 30, HorizontalAlignment.Right);
			AddColumn(Type.GetType("System.String"), true, COLUMNNAME_NAME, "Name", "", 50, false, false, 100, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.String"), true, COLUMNNAME_DESCRIPTION, "Description", "", 255, false, false, 100, HorizontalAlignment.Left);
			// The Parent column shows the parent's name rather than its numeric ID.
			AddColumn(Type.GetType("System.String"), true, COLUMNNAME_PARENTNAME, "Parent", "", 125, false, false, 125, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.String"), true, COLUMNNAME_IMAGEFILENAME, "Image File Name", "", 200, false, false, 200, HorizontalAlignment.Left);
			AddColumn(Type.GetType("System.String"), true, COLUMNNAME_EMBEDDEDIMAGE, "Embedded Image", "", 900000, false, false, 200, HorizontalAlignment.Left);
			// The deleted flag is given no caption; the row filter reads it to hide deleted items.
			AddColumn(Type.GetType("System.Boolean"), true, COLUMNNAME_ISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);

			AddTableStyle();
		}

		/// <summary>
		/// Override from IDatagridView to set the text in the statusbar - overloaded version
		/// </summary>
		public override void SetStatusBar()
		{
			// The status bar shows the formatted name of the selected item, or an empty string
			// when no row is selected.
			SetStatusBar(CurrentThreadCategoryItemDisplayName);
		}
    }
}
