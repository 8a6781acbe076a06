using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;
using System.Drawing.Drawing2D;
using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.DatagridController
{
	//##########################################################################
	/// <summary>
	///		ColumnsController.
	///		Description:	Provides common datagrid controller functions, 
	///						such as: Add, Save, Delete, Refresh, etc. 
	///						for the Columns Datagrid table.
	/// </summary>
	public class ColumnDatagridController : IDatagridController
	{
		#region	Member Variables
		private const string MODULENAME = "ColumnDatagridController.cs";
		#endregion

		#region	Constructors
		//--------------------------------------------------------------------------
		/// <summary> Constructor </summary>
		//--------------------------------------------------------------------------
		public ColumnDatagridController(string tableName,
			SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			// Marks this controller as holding column layouts, not module data.
			CurrentChartType = ChartTypes.Columns;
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
			Columns columns = new Columns();
			// Category info is set up first, before the column field names are assigned.
			InitializeCategoryInfo();
			// Columns are grouped by chart type, so the chart type ID acts as the parent ID.
			COLUMNNAME_PARENTID = columns.FIELD_COLUMNCHARTTYPEID;
			COLUMNNAME_ID = columns.FIELD_COLUMNID;
			COLUMNNAME_ROWID = columns.FIELD_COLUMNID;
			COLUMNNAME_NAME = columns.FIELD_COLUMNNAME;
			COLUMNNAME_MAPPINGNAME = columns.FIELD_COLUMNMAPPINGNAME;
			COLUMNNAME_WIDTH = columns.FIELD_COLUMNWIDTH;
			COLUMNNAME_ALIGNMENT = columns.FIELD_COLUMNALIGNMENT;
			COLUMNNAME_ISDELETED = columns.FIELD_COLUMNISDELETED;

			//Get Program Directory
			SetProgramDirectory();

			//Get Program Edition Type
			CurrentEditionType = (EditionType)(Enum.Parse(
				typeof(EditionType), CurrentEditionTypeName));

			//Set Current Report Table name
			CurrentIDFieldName = columns.FIELD_COLUMNID;
			// Rows belong to a chart type, so the parent field is the chart type ID.
			CurrentParentIDFieldName = columns.FIELD_COLUMNCHARTTYPEID;
			CurrentGrandparentIDFieldName = "";

			//Initialize the Column Width Dictionary
			initializeColumnWidths();

			//Cleanup
			columns = null;
		}
	
		//--------------------------------------------------------------------------
		/// <summary> Updates Menu Items File menu options </summary>
		//--------------------------------------------------------------------------
		public override void EnableMenuItems_File(bool isDirty)
		{
			// Update the File menu if appropriate
			bool FileNew = true;
			bool FileSave = isDirty;
			bool FileSaveAs = true;
			bool FileRevert = false;
			bool FileClose = true;
			bool FilePageSetup = true;
			bool FilePrintPreview = false;
			bool FilePrint = true;
			bool FileExit = false;

			// Both the module and its file menu are checked, so a missing module leaves the menu
			// unchanged.
			if(currentModule != null)
			{
				if(currentModule.fileMenuUtility != null)	
				{
					currentModule.fileMenuUtility.EnableMenuItems(FileNew, FileSave, 
						FileSaveAs, FileRevert, FileClose, FilePageSetup,
						FilePrintPreview, FilePrint, FileExit);
				}
			}
		}

		//--------------------------------------------------------------------------
		/// <summary> Updates Menu Items Tools menu options </summary>
		//--------------------------------------------------------------------------
		public override void EnableMenuItems_Tools(DataView currentDataView)
		{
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
				// Only an empty view turns off Update, Insert and Delete; a null view leaves them
				// on.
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
		/// Adds a layout row for one chart type; the row is then found again by name.
		/// </summary>
		public override void Add(int charttypeid, string mappingname, string name,
			int width, string alignment)
		{
			//Get the column item DAO object
			Columns columns = new Columns();
			
			//Add to database
			bool result = columns.Add(dataTable, charttypeid, mappingname,
				name, width, alignment);
			
			//Get the id of the new row
			DataRow dataRow = columns.Find(dataTable, name);
			// If the name is not found, no ID is read and the method still ends normally.
			if(dataRow != null)
			{
				int newid = System.Convert.ToInt32(dataRow[columns.FIELD_COLUMNID].ToString());
			}

			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			columns = null;
		}

		public override DataTable Update(int columnid, int charttypeid,
			string mappingname, string name, int width, string alignment)
		{
			//Get the columns DAO object
			Columns columns = new Columns();
			
			//Update the database
			bool result = columns.Change(dataTable, columnid, charttypeid,
				mappingname, name, width, alignment);
			
			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			columns = null;

			//Get the updated datatable
			return dataTable;
		}

		public override void Delete(int columnID)
		{
			//Get the items DAO object
			Columns columns = new Columns();
			
			//Delete from database
			bool result = columns.Remove(dataTable, columnID);

			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			columns = null;
		}		
		
		/// <summary>
		/// Save To Database 
		/// </summary>
		public override bool Save()
		{
			bool result = false;
			Columns columns = new Columns();
			// base.SaveColumnData runs only after the column rows save; the result is false if
			// either step fails.
			result = columns.Save(dataTable);
			
			if(result) 
			{
				//Save Column Data
				result = base.SaveColumnData();
			}
			
			//Cleanup
			columns = null;
		
			return result;
		}
		
		#endregion
	}
}
