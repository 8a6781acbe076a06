/*
 * Drives the grid of column definitions, whose rows carry a chart type ID, a mapping name, a
 * display name, a width and an alignment. The constructor stores the table name, status bar,
 * module and chart type. InitializeVariables loads category info and then ties the base
 * column-name slots, including the parent slot, to the Columns field names. Add, Update and Delete
 * each use a fresh Columns helper on the shared dataTable and end with a menu refresh from
 * CurrentDataView. Save writes dataTable before the column data.
 */
using System;
using System.Data;

using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.Views;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController
{
	/// <summary>
	/// Summary description for ColumnDatagridController.
	/// </summary>
	public class ColumnDatagridController : QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController.IDatagridController
	{
		private const string MODULENAME = "ColumnDatagridController.cs";

		public ColumnDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			base.TableName = tableName;
			suiteStatusBar = suitestatusbar;
			base.currentModule = currentmodule;
			base.CurrentChartType = ChartTypes.Columns;

			SetChartTypeID();
		}

		/// <summary>
		/// InitializeCategoryInfo is called before any column-name slot is assigned.
		/// </summary>
		public override void InitializeVariables()
		{
			Columns column = new Columns();

			InitializeCategoryInfo();

			// The chart type ID is the parent of a column row. It fills COLUMNNAME_PARENTID here
			// and CurrentParentIDFieldName below.
			base.COLUMNNAME_PARENTID = column.FIELD_COLUMNCHARTTYPEID;
			base.COLUMNNAME_ID = column.FIELD_COLUMNID;
			base.COLUMNNAME_ROWID = column.FIELD_COLUMNID;
			base.COLUMNNAME_NAME = column.FIELD_COLUMNNAME;
			base.COLUMNNAME_MAPPINGNAME	= column.FIELD_COLUMNMAPPINGNAME;
			base.COLUMNNAME_WIDTH = column.FIELD_COLUMNWIDTH;
			base.COLUMNNAME_ALIGNMENT = column.FIELD_COLUMNALIGNMENT;
			base.COLUMNNAME_ISDELETED = column.FIELD_COLUMNISDELETED;

			SetProgramDirectory();

			// Enum.Parse throws ArgumentException when CurrentEditionTypeName names no EditionType
			// member.
			base.CurrentEditionType = (EditionType)Enum.Parse(typeof(EditionType), base.CurrentEditionTypeName);
			base.CurrentIDFieldName = column.FIELD_COLUMNID;
			base.CurrentParentIDFieldName = column.FIELD_COLUMNCHARTTYPEID;
			base.CurrentGrandparentIDFieldName = "";

			initializeColumnWidths();

			column = null;
		}

		#region Main Methods
		/// <summary>
		/// Both the module and its file menu utility are checked for null before the flags are
		/// sent. Only the dirty flag varies, and Save, Print and Export stay off.
		/// </summary>
		public override void EnableMenuItems_File(bool isDirty)
		{
			bool new_isEnabled		= true;			// whether isEnabled or not
			bool new_isDirty		= isDirty;		// isDirty (saved or not)
			bool new_isClosable		= true;			// isClosable
			bool new_isSaveable		= false;		// isSaveable
			bool new_isSaveAsable	= true;			// isSaveAsable
			bool new_isReloadable	= true;			// isReloadable
			bool new_isPrintable	= false;		// isPrintable
			bool new_isImportable	= true;			// isImportable
			bool new_isExportable	= false;		// isExportable

			if(this.currentModule != null)
			{
				if(currentModule.fileMenuUtility != null)
				{
					currentModule.fileMenuUtility.EnableMenuItems(new_isEnabled,
																  new_isDirty,
																  new_isClosable,
																  new_isSaveable,
																  new_isSaveAsable,
																  new_isReloadable,
																  new_isPrintable,
																  new_isImportable,
																  new_isExportable);
				}
			}
		}

		/// <summary>
		/// A view with zero rows switches off Add, Delete and Export. A null view keeps them on,
		/// and CurrentDataView is still set to that null.
		/// </summary>
		public override void EnableMenuItems_Tools(DataView currentDataView)
		{
			EnableMenuItems_Tools_SystemTables();

			bool IsColumnsAvailable = false;
			bool IsFindAvailable = false;
			bool IsPreviewAvailable = false;
			bool IsPrintAvailable = false;
			bool IsSortingAvailable = false;
			bool IsSortingTableAvailable = false;
			bool IsSettingsAvailable = false;
			bool IsPropertiesAvailable = false;
			bool IsAddAvailable = true;
			bool IsDeleteAvailable = true;
			bool IsImportAvailable = true;
			bool IsExportAvailable = true;
			bool IsCopyColumnDataAvailable = true;
			bool IsClearColumnDataAvailable = true;

			CurrentDataView = currentDataView;

			if(CurrentDataView != null)
			{
				if(CurrentDataView.Count == 0)
				{
					IsAddAvailable					= false;
					IsDeleteAvailable				= false;
					IsExportAvailable				= false;
				}
			}

			if(this.currentModule != null)
			{
				this.currentModule.EnableMenuItems_Tools(IsColumnsAvailable,
														 IsFindAvailable,
														 IsPreviewAvailable,
														 IsPrintAvailable,
														 IsSortingAvailable,
														 IsSortingTableAvailable,
														 IsSettingsAvailable,
														 IsPropertiesAvailable,
														 IsAddAvailable,
														 IsDeleteAvailable,
														 IsImportAvailable,
														 IsExportAvailable,
														 IsCopyColumnDataAvailable,
														 IsClearColumnDataAvailable);
			}
		}

		#region CRUD Methods
		/// <summary>
		/// No timestamp is passed to Columns.Add, unlike the category item and rating adds. After
		/// the add, the row is fetched again by its display name.
		/// </summary>
		public override void Add(int charttypeid,
								 string mappingname,
								 string name,
								 int width,
								 string alignment)
		{
			DataRow 	new_Column 	= null;
			Columns 	columns	= new Columns();
			int			columnID;

			bool result	= columns.Add(dataTable,
									  charttypeid,
									  mappingname,
									  name,
									  width,
									  alignment);

			new_Column = columns.Find(dataTable, name);
			
			if(new_Column != null)
			{
				// The ID is read through its string form. An ID cell that does not hold an integer
				// string makes Convert.ToInt32 throw FormatException.
				columnID = Convert.ToInt32(new_Column[columns.FIELD_COLUMNID].ToString());
			}

			EnableMenuItems(this.CurrentDataView);

			columns = null;
		}

		public override DataTable Update(int columnid,
								 int charttypeid,
								 string mappingname,
								 string name,
								 int width,
								 string alignment)
		{
			Columns columns = new Columns();
			
			// Width and alignment are replaced along with the names. The table returned is the
			// controller's own dataTable field.
			bool result	= columns.Change(dataTable,
										 columnid,
										 charttypeid,
										 mappingname,
										 name,
										 width,
										 alignment);

			EnableMenuItems (this.CurrentDataView);

			columns = null;
		
			return dataTable;
		}

		public override void Delete(int columnID)
		{
			Columns columns = new Columns();
			bool result	= columns.Remove(this.dataTable,
										columnID);

			EnableMenuItems(this.CurrentDataView);

			columns = null;
		}

		/// <summary>
		/// Column data is written only after the column table saves. Unlike the category item
		/// controller, no panel update follows.
		/// </summary>
		public override bool Save()
		{
			bool isSuccessful		= false;
			Columns columns			= new Columns();
			
			isSuccessful = columns.Save(this.dataTable);

			if(isSuccessful)
			{
				isSuccessful = this.SaveColumnData();
			}

			columns	= null;

			return isSuccessful;
		}
		#endregion

		#endregion
	}
}
