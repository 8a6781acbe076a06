using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.DatagridController
{
	//##########################################################################
	/// <summary>
	///		CategoryItemsController.
	///		Description:	Provides common datagrid controller functions, such as: 
	///						Add, Save, Delete, Refresh, etc. for the CategoryItem
	///						Datagrid table.
	/// </summary>
	public class CategoryItemDatagridController : IDatagridController
	{
		#region	Member Variables
		private const string MODULENAME = "CategoryItemDatagridController.cs";
		#endregion

		#region	Constructors
		//--------------------------------------------------------------------------
		/// <summary> Constructor </summary>
		//--------------------------------------------------------------------------
		public CategoryItemDatagridController(string tableName,
			SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			// Stores the table name, status bar and owning module for later calls; the module may
			// be null, and some methods below guard it while others do not.
			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			CurrentChartType = ChartTypes.CategoryItems;
			// Runs after CurrentChartType is set, because the chart type ID is taken from the
			// chart type.
			SetChartTypeID();
		}
		#endregion

		#region	Member Functions
		//--------------------------------------------------------------------------
		/// <summary> 
		/// Initializes protected member variables for use with the datagrid
		/// and database
		/// </summary>
		//--------------------------------------------------------------------------
		public override void InitializeVariables()
		{
			CategoryItems categoryItems = new CategoryItems();
			// ID and row ID share the same field, so this grid keys rows on the category item ID.
			COLUMNNAME_ID = categoryItems.FIELD_CATEGORYITEMID;
			COLUMNNAME_ROWID = categoryItems.FIELD_CATEGORYITEMID;
			COLUMNNAME_NAME = categoryItems.FIELD_CATEGORYITEMNAME;
			COLUMNNAME_LASTUPDATED = categoryItems.FIELD_CATEGORYITEMLASTUPDATED;
			COLUMNNAME_ISDELETED = categoryItems.FIELD_CATEGORYITEMISDELETED;

			//Get Program Directory
			SetProgramDirectory();

			//Get Program Edition Type
			CurrentEditionType = (EditionType)(Enum.Parse(
				typeof(EditionType), CurrentEditionTypeName));

			//Set Current Report Table name
			CurrentIDFieldName = categoryItems.FIELD_CATEGORYITEMID;
			// Category items have no grandparent level, so this is set empty rather than left at
			// any earlier value.
			CurrentGrandparentIDFieldName = "";

			// Runs after the field names above are set.
			initializeColumnWidths();

			//Cleanup
			categoryItems = null;
		}

		//--------------------------------------------------------------------------
		/// <summary> Updates Menu Items File menu options </summary>
		//--------------------------------------------------------------------------
		public override void EnableMenuItems_File(bool isDirty)
		{
			//Update the File menu if appropriate
			bool FileNew = true;
			// Save is on only while the grid has unsaved edits; New, Save As, Close, Page Setup
			// and Print stay on.
			bool FileSave = isDirty;
			bool FileSaveAs = true;
			bool FileRevert = false;
			bool FileClose = true;
			bool FilePageSetup = true;
			bool FilePrintPreview = false;
			bool FilePrint = true;
			bool FileExit = false;
			// currentModule is not checked for null here, so calling this with no module throws.
			if(currentModule.fileMenuUtility != null)	
			{
				currentModule.fileMenuUtility.EnableMenuItems(FileNew, FileSave, 
					FileSaveAs, FileRevert, FileClose, FilePageSetup,
					FilePrintPreview, FilePrint, FileExit);
			}
		}

		//--------------------------------------------------------------------------
		/// <summary> Updates Menu Items Tools menu options </summary>
		//--------------------------------------------------------------------------
		public override void EnableMenuItems_Tools(DataView currentDataView)
		{
			// The shared system-table step runs first, and the module call below then applies this
			// grid's flags.
			EnableMenuItems_Tools_SystemTables();

			bool toolsSystemTables = true;
			bool toolsToolbar = false;
			bool toolsThemeSystemPrint = false;
			bool toolsDefaults = false;
			bool toolsBASEPY = false;
			bool toolsSendmailerV2 = false;
			bool toolsToolboxMessageP = false;
			bool toolsBasePython = false;
			bool toolsUpdateRecords = true;
			bool toolsInsertRecords = true;
			bool toolsDeleteRecords = true;
			bool toolsWarehouseP = true;
			bool toolsAllowDecimals = true;
			bool toolsProductShipCodes = true;
			bool toolsDesignLabels = false;
			bool toolsPackingLabel = false;
			bool toolsShippingInvoiceBarcode = false;
			bool toolsChange1and2to0 = false;
			bool toolsCheckImageSyntax = false;
			bool toolsListUsedImages = false;

			this.CurrentDataView = currentDataView;
			//Enable Update, Insert and Delete if there are records
			if(CurrentDataView != null)
			{
				// A null view leaves Update, Insert and Delete on; only a view with zero rows
				// turns them off.
				if(CurrentDataView.Count == 0)
				{
					toolsUpdateRecords = false;
					toolsInsertRecords = false;
					toolsDeleteRecords = false;
				}
			}

			//Enable update database if delete checked 
			if(currentModule != null) 
			{
				currentModule.EnableMenuItems_Tools(toolsSystemTables, 
					toolsToolbar, toolsThemeSystemPrint, toolsDefaults,
					toolsBASEPY, toolsSendmailerV2, toolsToolboxMessageP, 
					toolsBasePython, toolsUpdateRecords, toolsInsertRecords, 
					toolsDeleteRecords, toolsWarehouseP, toolsAllowDecimals,
					toolsProductShipCodes, toolsDesignLabels,
					toolsPackingLabel, toolsShippingInvoiceBarcode,
					toolsChange1and2to0, toolsCheckImageSyntax,
					toolsListUsedImages);
			}
		}
		#endregion

		#region	Database Access Functions
		/// <summary>
		/// Adds the row to the in-memory table only; nothing is written until Save is called.
		/// </summary>
		public override void Add(int categoryID, string name, string description,
			int parentid, string imagefilename, string embeddedimage)
		{
			//Get the category item DAO object
			CategoryItems categoryItems = new CategoryItems();
			
			//Add to database
			bool result = categoryItems.Add(dataTable, categoryID, name,
				description, parentid, DateTime.Now, imagefilename, embeddedimage);
			
			//Get the id of the new row
			DataRow dataRow = categoryItems.Find(dataTable, name);

			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			categoryItems = null;
		}

		/// <summary>
		/// Changes the row in the in-memory table and returns that same table so the caller can
		/// rebind it.
		/// </summary>
		public override DataTable Update(int categoryItemID, int categoryID,
			string name, string description, int parentid, string imagefilename,
			string embeddedimage)
		{
			//Get the category item DAO object
			CategoryItems categoryItems = new CategoryItems();
			
			//Update the database
			bool result = categoryItems.Change(dataTable, categoryItemID,
				categoryID, name, description, parentid, DateTime.Now,
				imagefilename, embeddedimage);
			
			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			categoryItems = null;

			return dataTable;
		}

		/// <summary>
		/// Removes the row from the in-memory table; the change is kept only after Save.
		/// </summary>
		public override void Delete(int categoryItemID)
		{
			//Get the category item DAO object
			CategoryItems categoryItems = new CategoryItems();
			
			//Delete from database
			bool result = categoryItems.Remove(dataTable, categoryItemID);

			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			categoryItems = null;
		}		
		
		/// <summary> Save To Database </summary>
		public override bool Save()
		{
			bool result = false;
			CategoryItems categoryItems = new CategoryItems();
			// Column layout is saved only if the category items saved, so a failed save leaves the
			// layout as it was.
			result = categoryItems.Save(dataTable);
			
			if(result) 
			{
				//Save Column Data
				result = SaveColumnData();
			}

			//Cause the available panel to be updated
			if(currentModule != null)
			{
				// The available panel is refreshed whether or not the save worked.
				currentModule.UpdateAvailablePanel();
			}

			//Cleanup
			categoryItems = null;

			return result;
		}
		#endregion
	}
}
