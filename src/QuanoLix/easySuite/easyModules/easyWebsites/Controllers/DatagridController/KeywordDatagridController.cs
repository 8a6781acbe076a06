/*
 * Drives a module's keyword grid and keeps the links between keywords, the module and the module's
 * websites in step. Add puts in a keyword through a Keywords helper and then takes that helper's
 * current table as the grid's dataTable. Delete removes the keyword and then its module links and
 * website links. Those links are held in moduleKeywordsDataTable and moduleItemKeywordsDataTable,
 * two tables loaded for the current module on first use and kept on the controller. Save then
 * writes keywords, column data, module links and website links in that order, each step only after
 * the one before it succeeded.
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
	/// Summary description for KeywordDatagridController.
	/// </summary>
	public class KeywordDatagridController : QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController.IDatagridController
	{
		private const string MODULENAME = "KeywordDatagridController.cs";

		public KeywordDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			base.TableName = tableName;
			suiteStatusBar = suitestatusbar;
			base.currentModule = currentmodule;
			base.CurrentChartType = ChartTypes.Keywords;

			SetChartTypeID();
		}

		/// <summary>
		/// A keyword row's parent is its module: the module ID field becomes
		/// CurrentParentIDFieldName, and the grandparent field is blank.
		/// </summary>
		public override void InitializeVariables()
		{
			Keywords keywords = new Keywords();

			base.COLUMNNAME_ID					= keywords.FIELD_KEYWORDID;
			base.COLUMNNAME_ROWID				= keywords.FIELD_KEYWORDID;
			base.COLUMNNAME_NAME				= keywords.FIELD_KEYWORDNAME;
			base.COLUMNNAME_LASTUPDATED			= keywords.FIELD_KEYWORDLASTUPDATED;
			base.COLUMNNAME_ISDELETED			= keywords.FIELD_KEYWORDISDELETED;

			SetProgramDirectory();

			base.CurrentEditionType = (EditionType)Enum.Parse(typeof(EditionType), base.CurrentEditionTypeName);
			base.CurrentIDFieldName = keywords.FIELD_KEYWORDID;
			base.CurrentParentIDFieldName = keywords.FIELD_KEYWORDMODULEID;
			base.CurrentGrandparentIDFieldName = "";

			initializeColumnWidths();

			keywords = null;
		}
	
		#region CRUD Methods
		public override void Add(int moduleid, string name)
		{
			Keywords			keywords				= new Keywords();
			
			// The keyword's link to the module is written when the keyword is saved (Keywords.Save).
			bool result	= keywords.Add(dataTable, 
									   moduleid,
									   name);

			// From here on dataTable is the table the helper holds after the add, so later Update,
			// Delete and Save calls act on that table.
			dataTable = keywords.currentDataTable;

			EnableMenuItems(this.CurrentDataView);

			keywords		= null;
		}

		/// <summary>
		/// The module ID goes to Keywords.Change together with the name, and no link table is
		/// touched. The table returned is the controller's dataTable field.
		/// </summary>
		public override DataTable Update(int keywordid, int moduleid, string name)
		{
			Keywords			keywords				= new Keywords();
			ModuleKeywords		modulekeywords			= new ModuleKeywords();
			
			bool result	= keywords.Change(dataTable,
										  keywordid,
										  moduleid,
										  name);

			EnableMenuItems (this.CurrentDataView);

			keywords		= null;
			modulekeywords	= null;

			return dataTable;
		}

		public override void Delete(int keywordID)
		{
			Keywords			keywords				= new Keywords();
			ModuleKeywords		modulekeywords			= new ModuleKeywords();
			ModuleItemKeywords	moduleitemkeywords		= new ModuleItemKeywords();
			bool				result					= keywords.Remove(dataTable, keywordID);

			// The link table is loaded once, for currentModule.currentModuleID, even when the
			// keyword removal failed. Later Delete and Save calls reuse this same table.
			if(this.moduleKeywordsDataTable == null)
			{
				this.moduleKeywordsDataTable = modulekeywords.LoadByModule(currentModule.currentModuleID);
			}

			if(result)
			{
				// A keyword saved after the table was loaded has its link written then
				// (Keywords.Save): the keyword's links the table lacks are taken in from the store
				// first, so that they are removed too.
				foreach(DataRow link in modulekeywords.LoadByModule(currentModule.currentModuleID).Select(modulekeywords.FIELD_MODULEKEYWORDKEYWORDID + " = " + keywordID))
				{
					// A stored link is imported only if the cached table has no row with its link
					// ID, so no link is doubled. For example, if the store holds links 5 and 9 for
					// the keyword and 5 is already cached, only 9 is brought in.
					if(moduleKeywordsDataTable.Select(modulekeywords.FIELD_MODULEKEYWORDID + " = " + link[modulekeywords.FIELD_MODULEKEYWORDID]).Length == 0)
					{
						moduleKeywordsDataTable.ImportRow(link);
					}
				}
				// Runs after the import, so links just brought in are removed along with the
				// cached ones.
				modulekeywords.Remove(moduleKeywordsDataTable, currentModule.currentModuleID, keywordID);
			}

			// The website link table follows the same load-once rule. Unlike the module links, it
			// is not first merged with the store.
			if(this.moduleItemKeywordsDataTable == null)
			{
				this.moduleItemKeywordsDataTable = moduleitemkeywords.LoadByModule(currentModule.currentModuleID);
			}

			// Website links are removed only when the keyword itself was removed.
			if(result)
			{
				moduleitemkeywords.Remove(moduleItemKeywordsDataTable, currentModule.currentModuleID, keywordID);
			}

			EnableMenuItems(this.CurrentDataView);

			keywords		= null;
			modulekeywords	= null;
		}
		#endregion

		#region Main Methods
		/// <summary>
		/// Only the dirty flag follows the caller, and Save, Print and Export stay off. The file
		/// menu utility is checked for null before it is used.
		/// </summary>
		public override void EnableMenuItems_File(bool isDirty)
		{
			bool new_isEnabled			= true;
			bool new_isDirty			= isDirty;
			bool new_isClosable			= true;
			bool new_isSaveable			= false;
			bool new_isSaveAsable		= true;
			bool new_isReloadable		= true;
			bool new_isPrintable		= false;
			bool new_isImportable		= true;
			bool new_isExportable		= false;

			if(this.currentModule.fileMenuUtility != null)
			{
				this.currentModule.fileMenuUtility.EnableMenuItems(new_isEnabled,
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
		/// Follows the same rules as the other grids, plus four sub-system-table flags that are all
		/// off. These are sent through the longer EnableMenuItems_Tools overload.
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
			bool IsAddSubSystemTableAvailable	= false;
			bool IsRemoveSubSystemTableAvailable= false;
			bool IsSortSubSystemTableAvailable	= false;
			bool IsFindInSubSystemTableAvailable= false;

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
														 IsClearColumnDataAvailable,
														 IsAddSubSystemTableAvailable,
														 IsRemoveSubSystemTableAvailable,
														 IsSortSubSystemTableAvailable,
														 IsFindInSubSystemTableAvailable);
			}
		}

		/// <summary>
		/// The module links, then the links to the module's websites, save only after the keywords and
		/// column data have saved.
		/// </summary>
		public override bool Save()
		{
			bool					isSuccessful					= false;
			Keywords				keywords						= new Keywords();
			ModuleKeywords			moduleKeywords;
			int						currentModuleID;

			isSuccessful = keywords.Save(this.dataTable);

			if(isSuccessful)
			{
				isSuccessful = this.SaveColumnData();
			}

			if(isSuccessful)
			{
				moduleKeywords		= new ModuleKeywords();
				currentModuleID		= 0;
				
				if(currentModule != null)
				{
					currentModuleID = currentModule.currentModuleID;
				}

				// The cached module link table is written as it stands after any Delete calls.
				isSuccessful = moduleKeywords.Save(this.moduleKeywordsDataTable);
			}

			// Skipped when no Delete ever loaded the website links, in which case isSuccessful
			// keeps the value from the module link save.
			if(isSuccessful && this.moduleItemKeywordsDataTable != null)
			{
				// The links Delete removed between the keywords and the module's websites: those of a
				// keyword whose Delete was undone take back the flag they were loaded with (Undo brings
				// back the keyword and its module link only).
				ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
				// An empty filter and sort with DataViewRowState.ModifiedCurrent return only the
				// link rows changed since they were loaded or last accepted.
				foreach(DataRow link in this.moduleItemKeywordsDataTable.Select("", "", DataViewRowState.ModifiedCurrent))
				{
					// The keyword is looked up by the link's keyword ID in dataTable. A missing
					// keyword, or one still flagged deleted, leaves the link's change in place.
					DataRow keyword = keywords.Find(this.dataTable, Convert.ToInt32(link[moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString()));
					if(keyword != null && !Convert.ToBoolean(keyword[keywords.FIELD_KEYWORDISDELETED]))
					{
						// Copies the Original version of the deleted flag over the Current one.
						// For example, a link loaded with false and set to true by Delete goes
						// back to false once its keyword is no longer deleted.
						link[moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED] = link[moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED, DataRowVersion.Original];
					}
				}
				isSuccessful = moduleItemKeywords.Save(this.moduleItemKeywordsDataTable);
			}
			
			keywords = null;

			return isSuccessful;
		}

		#endregion Main Methods
	}
}
