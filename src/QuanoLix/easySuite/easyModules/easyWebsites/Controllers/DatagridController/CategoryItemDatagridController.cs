/*
 * Drives the category item grid. The constructor records the table name, status bar, owning module
 * and chart type, and InitializeVariables then points the base class's column-name slots at the
 * CategoryItems field names. Add, Update and Delete each make a short-lived CategoryItems helper,
 * change the shared dataTable and then refresh the menus from CurrentDataView, which is the view
 * last handed to EnableMenuItems_Tools. Save writes dataTable, then the column data, and then asks
 * the module to update its available panel.
 */
using System;
using System.Data;
using System.Windows.Forms;


using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.Views;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController
{
	/// <summary>
	/// Summary description for CategoryItemDatagridController.
	/// </summary>
	public class CategoryItemDatagridController : QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController.IDatagridController
	{
		private const string MODULENAME = "CategoryItemDatagridController.cs";

		/// <summary>
		/// CurrentChartType is assigned before SetChartTypeID is called, and that call is the last
		/// step of construction.
		/// </summary>
		public CategoryItemDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			base.TableName = tableName;
			suiteStatusBar = suitestatusbar;
			base.currentModule = currentmodule;
			base.CurrentChartType = ChartTypes.CategoryItems;

			SetChartTypeID();
		}

		public override void InitializeVariables()
		{			
			CategoryItems categoryitems = new CategoryItems();

			// The ID and the row ID both name the category item ID field, so a row is identified
			// by the same column either way.
			base.COLUMNNAME_ID = categoryitems.FIELD_CATEGORYITEMID;
			base.COLUMNNAME_ROWID = categoryitems.FIELD_CATEGORYITEMID;
			base.COLUMNNAME_NAME = categoryitems.FIELD_CATEGORYITEMNAME;
			base.COLUMNNAME_LASTUPDATED = categoryitems.FIELD_CATEGORYITEMLASTUPDATED;
			base.COLUMNNAME_ISDELETED = categoryitems.FIELD_CATEGORYITEMISDELETED;

			SetProgramDirectory();

			// Enum.Parse is case-sensitive here. It throws ArgumentException when
			// CurrentEditionTypeName matches no EditionType member, and ArgumentNullException when
			// the name is null.
			base.CurrentEditionType = (EditionType)Enum.Parse(typeof(EditionType), base.CurrentEditionTypeName);
			base.CurrentIDFieldName = categoryitems.FIELD_CATEGORYITEMID;
			// No parent ID field is set for category items, and the grandparent ID field is left
			// blank.
			base.CurrentGrandparentIDFieldName = "";

			initializeColumnWidths();

			categoryitems = null;
		}		
	
		/// <summary>
		/// Only the dirty flag follows the caller: Save, Print and Export stay disabled and the
		/// rest stay enabled. Nothing is sent when the module has no file menu utility.
		/// </summary>
		public override void EnableMenuItems_File(bool isDirty)
		{
			bool new_isEnabled = true;
			bool new_isDirty = isDirty;
			bool new_isClosable = true;
			bool new_isSaveable = false;
			bool new_isSaveAsable = true;
			bool new_isReloadable = true;
			bool new_isPrintable = false;
			bool new_isImportable = true;
			bool new_isExportable = false;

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
			
		/// <summary>
		/// System-table items are refreshed first. A view with a Count of 0, for example one whose
		/// filter matches no rows, turns off Add, Delete and Export. A null view leaves all three
		/// on. The view is kept in CurrentDataView for the later menu refreshes made by the CRUD
		/// methods.
		/// </summary>
		public override void EnableMenuItems_Tools(DataView currentDataView)
		{
			EnableMenuItems_Tools_SystemTables();

			bool IsColumnsAvailable				= false;
			bool IsFindAvailable				= false;
			bool IsPreviewAvailable				= false;
			bool IsPrintAvailable				= false;
			bool IsSortingAvailable				= false;
			bool IsSortingTableAvailable		= false;
			bool IsSettingsAvailable			= false;
			bool IsPropertiesAvailable			= false;
			bool IsAddAvailable					= true;
			bool IsDeleteAvailable				= true;
			bool IsImportAvailable				= true;
			bool IsExportAvailable				= true;
			bool IsCopyColumnDataAvailable		= true;
			bool IsClearColumnDataAvailable		= true;

			CurrentDataView = currentDataView;

			if(CurrentDataView != null)
			{
				if(CurrentDataView.Count == 0)
				{
					IsAddAvailable				= false;
					IsDeleteAvailable			= false;
					IsExportAvailable			= false;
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
		/// The helper receives DateTime.Now as the row's timestamp. The menus are refreshed
		/// whatever the add returns.
		/// </summary>
		public override void Add(int categoryID,
								 string name,
								 string description,
								 int parentid,
								 string imagefilename,
								 string embeddedimage)
		{
			DataRow new_CategoryItem = null;

			CategoryItems categoryitems = new CategoryItems();
			
			bool result	= categoryitems.Add(dataTable,
											categoryID,
											name,
											description,
											parentid,
											DateTime.Now,
											imagefilename,
											embeddedimage);
			
			new_CategoryItem = categoryitems.Find(dataTable, name);

			EnableMenuItems(this.CurrentDataView);

			categoryitems = null;
		}

		/// <summary>
		/// The row is changed through the helper, also stamped with the current time. The table
		/// returned is the controller's own dataTable field.
		/// </summary>
		public override DataTable Update(int categoryItemID,
								 int categoryID,
								 string name,
								 string description,
								 int parentid,
								 string imagefilename,
								 string embeddedimage)
		{
			CategoryItems categoryitems = new CategoryItems();
			
			bool result	= categoryitems.Change(dataTable,
											   categoryItemID,
											   categoryID,
											   name,
											   description,
											   parentid,
											   DateTime.Now,
											   imagefilename,
											   embeddedimage);

			EnableMenuItems (this.CurrentDataView);

			categoryitems = null;

			return dataTable;
		}

		/// <summary>
		/// Removal goes through the CategoryItems helper on the controller's table, and the menus
		/// are then refreshed from CurrentDataView.
		/// </summary>
		public override void Delete(int categoryItemID)
		{
			CategoryItems categoryitems = new CategoryItems();
			
			bool result	= categoryitems.Remove(this.dataTable,
											   categoryItemID);

			EnableMenuItems(this.CurrentDataView);

			categoryitems = null;
		}

		/// <summary>
		/// Column data is saved only if the table save succeeds, so the result is true only when
		/// both succeed. The module's available panel is updated either way, as long as a module is
		/// present.
		/// </summary>
		public override bool Save()
		{
			bool 			isSuccessful	= false;
			CategoryItems	categoryitems	= new CategoryItems();
			
			isSuccessful = categoryitems.Save(this.dataTable);

			if(isSuccessful)
			{
				isSuccessful = this.SaveColumnData();
			}

			if(currentModule != null)
			{
				currentModule.UpdateAvailablePanel();
			}

			categoryitems = null;

			return isSuccessful;
		}

		#endregion CRUD Methods
	}
}
