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
	///		ProjectController.
	///		Description:	Provides common datagrid controller functions, such as: 
	///						Add, Save, Delete, Refresh, etc. for the Project
	///						Datagrid table.
	/// </summary>
	public class ProjectDatagridController : IDatagridController
	{
		#region	Member Variables
		private const string MODULENAME = "ProjectDatagridController.cs";
		#endregion

		#region	Constructors
		//--------------------------------------------------------------------------
		/// <summary> Constructor </summary>
		//--------------------------------------------------------------------------
		public ProjectDatagridController(string tableName, 
			SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			// Marks this controller as holding projects.
			CurrentChartType = ChartTypes.Projects;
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
			Projects projects = new Projects();
			COLUMNNAME_ID = projects.FIELD_PROJECTID;
			COLUMNNAME_ROWID = projects.FIELD_PROJECTID;
			COLUMNNAME_NAME = projects.FIELD_PROJECTNAME;
			COLUMNNAME_LASTUPDATED = projects.FIELD_PROJECTLASTUPDATED;
			COLUMNNAME_ISDELETED = projects.FIELD_PROJECTISDELETED;
			
			//Get Program Directory
			SetProgramDirectory();

			//Get Program Edition Type
			CurrentEditionType = (EditionType)(Enum.Parse(
				typeof(EditionType), CurrentEditionTypeName));

			//Set Current Report Table name
			CurrentIDFieldName = projects.FIELD_PROJECTID;
			// Projects are top-level rows, so there is no parent or grandparent field.
			CurrentParentIDFieldName = "";
			CurrentGrandparentIDFieldName = "";

			initializeColumnWidths();

			//Cleanup
			projects	= null;
		}

		//--------------------------------------------------------------------------
		/// <summary> Updates Menu Items File menu options </summary>
		//--------------------------------------------------------------------------
		public override void EnableMenuItems_File(bool isDirty)
		{
			//Update the File menu if appropriate
			bool FileNew = true;
			bool FileSave = isDirty;
			bool FileSaveAs = true;
			bool FileRevert = false;
			bool FileClose = true;
			bool FilePageSetup = true;
			bool FilePrintPreview = false;
			bool FilePrint = true;
			bool FileExit = false;
			// currentModule is used without a null check, so a null module throws here.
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
		/// Adds the project, finds it again by name to get its ID, then links it to the default
		/// category item.
		/// </summary>
		public override bool Add(string name, string description, int ratingid,
			string imagefilename, string embeddedimage)
		{
			//Get the Projects DAO object
			Projects projects = new Projects();
			
			//Add to database
			bool result = projects.Add(dataTable, name, description, ratingid,
				imagefilename, embeddedimage);
			
			//Get the id of the new row
			int projectid = 0;
			// The new project is the row Add appended (found by name, a deleted project of that name
			// came first).
			DataRow dataRow = result ? projects.currentDataTable.Rows[projects.currentDataTable.Rows.Count - 1] : null;
			if(dataRow != null)
			{
				// If no row is found, projectid stays 0 and the category link below is skipped.
				projectid = System.Convert.ToInt32(dataRow[projects.FIELD_PROJECTID].ToString());
			}
			//Add it to the default category
			int categoryItemID = GetCategoryItemID(DEFAULTCATEGORYITEMNAME);
			// The value returned reports both the add and the category link.
			result = result && AddModuleItemToCategoryItem(projectid, categoryItemID);

			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			projects = null;

			return result;
		}

		public override DataTable Update(int projectID, string name,
			string description, int ratingid, string imagefilename,
			string embeddedimage)
		{
			//Get the Projects DAO object
			Projects projects = new Projects();
			
			//Update the database
			bool result = projects.Change(dataTable, projectID, name,
				description, ratingid, imagefilename, embeddedimage);

			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			projects = null;

			return dataTable;
		}

		public override void Delete(int projectID)
		{
			//Get the items DAO object
			Projects projects = new Projects();
			
			//Delete from database
			bool result = projects.Remove(dataTable, projectID);

			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			projects = null;
		}		
		
		/// <summary> Save To Database </summary>
		public override bool Save()
		{
			bool result = false;
			Projects projects = new Projects();
			result = projects.Save(dataTable);
			
			// The steps run in order: projects, then column data, then category links. Each runs
			// only if the one before it worked.
			if(result)
			{
				//Save Column Data
				result = base.SaveColumnData();
			}
			// A link added this session is flagged deleted while its project's Add stands undone (the
			// row gone from the table), so it is not stored (UserModuleItemCategoryItems.SaveData).
			if(moduleItemCategoryItemsDataTable != null)
			{
				ModuleItemCategoryItems links = new ModuleItemCategoryItems();
				foreach(DataRow link in moduleItemCategoryItemsDataTable.Select("", "", DataViewRowState.Added))
				{
					link[links.FIELD_MODULEITEMCATEGORYITEMISDELETED] = projects.Find(dataTable, Convert.ToInt32(link[links.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString())) == null;
				}
			}
			if(result)
			{
				//Save Category Report Data
				result = base.SaveModuleItemCategoryItemData();
			}

			//Cleanup
			projects = null;
		
			return result;
		}

		/// <summary>
		/// Returns null when no project has this name.
		/// </summary>
		public override DataRow Find(string projectName)
		{
			DataRow dataRow = null;

			//Get the DAO object
			Projects projects = new Projects();
			
			//Find the row in the table
			dataRow = projects.Find(dataTable, projectName);

			//Cleanup
			projects = null;

			return dataRow;
		}
		#endregion
	}
}
