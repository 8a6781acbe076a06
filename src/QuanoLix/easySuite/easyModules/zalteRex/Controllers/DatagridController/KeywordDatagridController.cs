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
	///		KeywordController.
	///		Description:	Provides common datagrid controller functions, such as: 
	///						Add, Save, Delete, Refresh, etc. for the Keyword
	///						Datagrid table.
	/// </summary>
	public class KeywordDatagridController : IDatagridController
	{
		#region	Member Variables
		private const string MODULENAME = "KeywordDatagridController.cs";
		#endregion

		#region	Constructors
		//--------------------------------------------------------------------------
		/// <summary> Constructor </summary>
		//--------------------------------------------------------------------------
		public KeywordDatagridController(string tableName, 
			SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			// Marks this controller as holding keywords.
			CurrentChartType = ChartTypes.Keywords;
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
			Keywords keywords = new Keywords();
			COLUMNNAME_ID = keywords.FIELD_KEYWORDID;
			COLUMNNAME_ROWID = keywords.FIELD_KEYWORDID;
			COLUMNNAME_NAME = keywords.FIELD_KEYWORDNAME;
			COLUMNNAME_LASTUPDATED = keywords.FIELD_KEYWORDLASTUPDATED;
			COLUMNNAME_ISDELETED = keywords.FIELD_KEYWORDISDELETED;

			//Get Program Directory
			SetProgramDirectory();

			//Get Program Edition Type
			CurrentEditionType = (EditionType)(Enum.Parse(
				typeof(EditionType), CurrentEditionTypeName));

			//Set Current Report Table name
			CurrentIDFieldName = keywords.FIELD_KEYWORDID;
			// Keywords belong to a module, so the module ID acts as the parent ID.
			CurrentParentIDFieldName = keywords.FIELD_KEYWORDMODULEID;
			CurrentGrandparentIDFieldName = "";

			initializeColumnWidths();

			//Cleanup
			keywords = null;
		}

		/// <summary>
		/// The keyword is added first, then linked to moduleid in the module-keyword join table.
		/// </summary>
		public override void Add(int moduleid, string name)
		{
			//Get the DAO objects
			Keywords keywords = new Keywords();
			ModuleKeywords moduleKeywords = new ModuleKeywords();
			
			//Add to Keywords datavalue to database
			bool result = keywords.Add(dataTable, moduleid, name);
			// The table is replaced with the DAO's current table so the lookup below searches the
			// updated rows.
			dataTable = keywords.currentDataTable;

			//Get the id of the new row
			DataRow dataRow = keywords.Find(dataTable, name);
			if(dataRow != null)
			{
				//Get the ID of the inserted Keyword
				int newid = System.Convert.ToInt32(dataRow[keywords.FIELD_KEYWORDID].ToString());

				//Insert datavalue to ModuleKeyword DB
				if(moduleKeywordsDataTable == null || moduleKeywordsDataTable.GetChanges() == null)
				{
					// This loads without a module filter, while Delete loads only rows for the
					// current module; it is read anew while unchanged, so the link Keywords.Add
					// stored is found and not added twice.
					moduleKeywordsDataTable = moduleKeywords.Load();
				}				
				if(moduleKeywords.Find(moduleKeywordsDataTable, moduleid, newid) == null)
				result = moduleKeywords.Add(moduleKeywordsDataTable, moduleid, newid);
				// The table is replaced with the DAO's current table so the link just added is
				// kept for Save.
				moduleKeywordsDataTable = moduleKeywords.currentDataTable;
			}

			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			keywords = null;
			moduleKeywords = null;
		}

		public override DataTable Update(int keywordid, int moduleid,
			string name)
		{
			//Get the Keyword DAO object
			Keywords keywords = new Keywords();
			ModuleKeywords moduleKeywords = new ModuleKeywords();

			//Update the database
			bool result = keywords.Change(dataTable, keywordid, moduleid, name);
			
			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			keywords = null;
			moduleKeywords = null;

			return dataTable;
		}

		public override void Delete(int keywordID)
		{
			//Get the DAO objects
			Keywords keywords = new Keywords();
			ModuleKeywords moduleKeywords = new ModuleKeywords();
			// Two join tables are cleared: module-keyword links and module-item-keyword links.
			ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();

			//Remove from Keywords DB
			bool result = keywords.Remove(dataTable, keywordID);

			//Remove from join table (ModuleKeywords)			
			if(moduleKeywordsDataTable == null)
			{
				moduleKeywordsDataTable = moduleKeywords.LoadByModule(
					currentModule.currentModuleID);
			}
			// Links are removed only if the keyword remove worked, so no link is dropped for a
			// keyword that is still there.
			if(result)
			{
				moduleKeywords.Remove(moduleKeywordsDataTable,
					currentModule.currentModuleID, keywordID);
			}

			//Remove from join table (ModuleItemKeywords)
			if(moduleItemKeywordsDataTable == null)
			{
				moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModule(
					currentModule.currentModuleID);
			}
			if(result)
			{
				moduleItemKeywords.Remove(moduleItemKeywordsDataTable, 
					currentModule.currentModuleID, keywordID);
			}

			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			keywords = null;
			moduleKeywords = null;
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

		/// <summary> Save To Database </summary>
		public override bool Save()
		{
			bool result = false;
			Keywords keywords = new Keywords();
			result = keywords.Save(dataTable);
			
			ModuleKeywords moduleKeywords = null;
			int moduleid;
			
			if(result)
			{
				//Save Column Data
				result = base.SaveColumnData();
			}
			
			if(result)
			{
				//Save ModuleKeywords
				moduleKeywords = new ModuleKeywords();
				moduleid = 0;

				if(currentModule != null)
				{
					moduleid = currentModule.currentModuleID;
				}

				// The module-keyword join table is saved here; item-keyword changes made in
				// Delete are saved below.
				result = moduleKeywords.Save(moduleKeywordsDataTable);
			}

			if(result && moduleItemKeywordsDataTable != null)
			{
				//Save ModuleItemKeywords
				ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
				result = moduleItemKeywords.Save(moduleItemKeywordsDataTable);
			}
		
			//Cleanup
			keywords = null;
		
			return result;
		}
		#endregion
	}
}
