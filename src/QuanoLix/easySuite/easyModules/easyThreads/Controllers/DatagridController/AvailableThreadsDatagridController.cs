/*
 * Supplies the grid data and menu state for a list of threads belonging to one brand. GetDataView
 * loads the threads of the module's default brand, or brand 0 when there is no module or
 * preference, and hides rows whose deleted flag is true. ApplyFilter later swaps in another
 * brand's threads while reusing the same rowFilter, and puts the brand's display name on the
 * status bar. AddRow parses an "r,g,b" swatch string into colour components, adds a thread row and
 * can add a matching row to the sibling INVENTORYTHREAD table. The EnableMenuItems_* methods
 * compute fixed visibility flags, adjust them for an empty view, and pass them to the module's
 * menu utilities.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLixEntities = QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLixControllers = QuanoLix.easySuite.Controllers;
using QuanoLixViews=QuanoLix.easySuite.Views;

using logger=QuanoLix.easySuite.Controllers.Logger;
using CommonFunctions=QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController
{
	public class AvailableThreadsDatagridController : Controllers.DatagridController.IDatagridController
	{
		#region Variable Declarations

		private const string MODULENAME = "AvailableThreadsDatagridController.cs";


		#endregion

		#region Constructors

		/// <summary>
		/// The module may be null; mdiParent is copied only when a module is supplied.
		/// CurrentChartType is assigned before SetChartTypeID runs.
		/// </summary>
		public AvailableThreadsDatagridController(string tablename, QuanoLixViews.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			TableName = tablename;
			suiteStatusBar = suitestatusbar;		
			currentModule = currentmodule;

			if (currentModule != null)
			{
				mdiParent = currentModule.mdiParent;
			}

			CurrentChartType = ChartTypes.AvailableThreads;
			SetChartTypeID();

		}

		#endregion

		#region General Methods

		/// <summary>
		/// SetChartTypeID and InitializeVariables run first so that the field names and the cached
		/// brands table exist before the load.
		/// </summary>
		public override DataView GetDataView()
		{
			SetChartTypeID();
			InitializeVariables();

			int currentbrandid = 0;
			
			if (currentModule != null)
			{
				if (currentModule.modulePreference != null)
				{
					currentbrandid = currentModule.modulePreference.DefaultBrandID;
				}
			}
			
			QuanoLixEntities.SystemUserDAO.Threads threads = new QuanoLixEntities.SystemUserDAO.Threads();
			dataTable = threads.LoadByBrand(currentbrandid, true, true); ;

			// Concatenating the bool gives "False", so the filter reads "Convert(<deleted field>,
			// 'System.Boolean') = False". ApplyFilter reuses this stored filter when it rebuilds
			// the view.
			rowFilter = "Convert(" + threads.FIELD_THREADISDELETED + ", 'System.Boolean') = " + false;

			// When LoadByBrand returns null, CurrentDataView keeps its earlier value, which may be
			// null, and that value is returned.
			if (dataTable != null)
			{
				CurrentDataView = new DataView(dataTable, rowFilter, "", DataViewRowState.CurrentRows);
			}

			threads = null;
			
			return CurrentDataView;
		}

		public override void InitializeVariables()
		{
			QuanoLixEntities.SystemUserDAO.Threads threads = new QuanoLixEntities.SystemUserDAO.Threads();

			SetProgramDirectory();
			SetCurrentEditionType();
			COLUMNNAME_BRANDID = threads.FIELD_THREADBRANDID;
			CurrentIDFieldName = threads.FIELD_THREADID;
			CurrentParentIDFieldName = threads.FIELD_THREADBRANDID;

			// The brands table is loaded only once and then kept, because ApplyFilter looks brand
			// names up in it.
			if (brandsDataTable == null)
			{
				QuanoLixEntities.SystemUserDAO.Brands brands = new QuanoLixEntities.SystemUserDAO.Brands();
				brandsDataTable = brands.Load(true);
				brands = null;
			}

			threads = null;
		}

		/// <summary>
		/// threadswatch must not be null, because Split is called on it directly.
		/// </summary>
		public override void AddRow(int brandid, int threadid, string threadname, string threadcolor, string threadswatch, int colorfamilyid, bool isininventory, string amount, string location, string notes)
		{
			bool retval = false;
			QuanoLixEntities.SystemUserDAO.Threads threads = new QuanoLixEntities.SystemUserDAO.Threads();
			QuanoLixEntities.SystemUserDAO.InventoryThreads inventorythreads = new QuanoLixEntities.SystemUserDAO.InventoryThreads();
			
			// AllowNew is turned on only for the duration of the add, and is set back to false
			// afterwards.
			if (CurrentDataView != null)
			{
				CurrentDataView.AllowNew = true;
			}

			string commadelimiter = ",";
			char[] delimeterchars = commadelimiter.ToCharArray();

			// Each component defaults to 255 and is replaced only by a numeric part. For example,
			// "12,34" gives 12,34,255 and "abc" gives 255,255,255.
			int redvalue = 255;
			int greenvalue = 255;
			int bluevalue = 255;

			string[] rgbsplit = threadswatch.Split(delimeterchars);

			if (rgbsplit.Length > 0)
			{
				if (isNumber(rgbsplit[0]) == true)
				{
					redvalue = Convert.ToInt32(rgbsplit[0]);
				}
			}

			if (rgbsplit.Length > 1)
			{
				if (isNumber(rgbsplit[1]) == true)
				{
					greenvalue = Convert.ToInt32(rgbsplit[1]);
				}
			}

			if (rgbsplit.Length > 2)
			{
				if (isNumber(rgbsplit[2]) == true)
				{
					bluevalue = Convert.ToInt32(rgbsplit[2]);
				}
			}

			retval = threads.Add(dataTable, brandid, colorfamilyid, threadname, threadcolor, redvalue, greenvalue, bluevalue, false, threadswatch);

			// The inventory row is added only when isininventory is set and the thread table's
			// DataSet holds an INVENTORYTHREAD table. When that table is absent, this step is
			// skipped.
			if (isininventory == true)
			{
				if (dataTable != null)
				{
					if (dataTable != null)
					{
						DataTable inventorythreadstable = dataTable.DataSet.Tables["INVENTORYTHREAD"];

						if (inventorythreadstable != null)
						{
							retval = inventorythreads.Add(inventorythreadstable, 48, brandid, threadid, amount, location, notes);
						}
					}
				}
			}

			if (CurrentDataView != null)
			{
				CurrentDataView.AllowNew = false;
			}

			EnableMenuItems();

			inventorythreads = null;
		}

		
		public override void ResetRowIDs()
		{
			
		}

		/// <summary>
		/// Nothing happens until a view exists or when the same brand is requested again. If the
		/// load returns null, the method returns before CurrentParentID changes, so the same id
		/// will be tried again on the next call.
		/// </summary>
		public override void ApplyFilter(int id)
		{
			if (CurrentDataView != null)
			{
				if (CurrentParentID != id)
				{
					QuanoLixEntities.SystemUserDAO.Brands brands = new QuanoLixEntities.SystemUserDAO.Brands();
					QuanoLixEntities.SystemUserDAO.Threads threads = new QuanoLixEntities.SystemUserDAO.Threads();

					DataTable loadedtable = threads.LoadByBrand(id, true, true);
					if (loadedtable == null)
					{
						return;
					}
					dataTable = loadedtable;
					// AcceptChanges marks the freshly loaded rows as unchanged before the view is
					// built over them.
					dataTable.AcceptChanges();
					CurrentDataView = new DataView(dataTable, rowFilter, "", DataViewRowState.CurrentRows);

					// The display name and status bar are updated only when the brand is found in
					// the cached brands table. Otherwise the previous name stays in place.
					DataRow brandrow = brands.Find(brandsDataTable, id);
					if (brandrow != null)
					{
						CommonFunctions.CommonFormatFunctions CommonFormatFunctions = new CommonFunctions.CommonFormatFunctions();
						CurrentParentDisplayName = CommonFormatFunctions.FormatStringForDisplay(brandrow[brands.FIELD_BRANDDISPLAYNAME].ToString());
						CommonFormatFunctions = null;
						SetStatusBar();
					}

					CurrentParentID = id;
					brands = null;
					threads = null;
				}
			}
		}

		/// <summary>
		/// When a chart-views controller is attached, the call is handed to it with that
		/// controller's own IsDirty, and the isDirty argument is ignored. Otherwise copy and print
		/// are shown and print stays disabled.
		/// </summary>
		public override void EnableMenuItems_File(bool isDirty)
		{
			bool cutvisible = false;
			bool cutenabled = false;
			bool copyvisible = true;
			bool pastevisible = false;
			bool pasteenabled = false;
			bool deletevisible = false;
			bool deleteenabled = false;
			bool printvisible = true;
			bool printenabled = false;
			
			if (currentChartViewsDatagridController != null)
			{
				currentChartViewsDatagridController.EnableMenuItems_File(currentChartViewsDatagridController.IsDirty);
			}
			else if (currentModule != null)
			{
				if (currentModule.fileMenuUtility != null)
				{
					currentModule.fileMenuUtility.EnableMenuItems(cutvisible, cutenabled, copyvisible, pastevisible, pasteenabled, deletevisible, deleteenabled, printvisible, printenabled);
				}	
			}
		}

		public override void EnableMenuItems_Edit()
		{
			bool moveupvisible = false;
			bool moveupenabled = false;
			bool movedownvisible = false;
			bool movedownenabled = false;
			bool findvisible = false;
			bool findenabled = false;
			bool nextvisible = false;
			bool nextenabled = false;
			bool editrecordvisible = false;
			bool editrecordenabled = false;
			bool addrecordvisible = false;
			bool addrecordenabled = true;
			bool deleterecordvisible = false;
			bool deleterecordenabled = false;

			// Add record is disabled only for an empty view. It stays enabled when no view exists.
			if (CurrentDataView != null)
			{
				if (CurrentDataView.Count == 0)
				{
					addrecordenabled = false;
				}
			}

			if (currentModule != null)
			{
				if (currentModule.editMenuUtility != null)
				{
					currentModule.editMenuUtility.EnableMenuItems(moveupvisible, moveupenabled, movedownvisible, movedownenabled, findvisible, findenabled, nextvisible, nextenabled, editrecordvisible, editrecordenabled, addrecordvisible, addrecordenabled, deleterecordvisible, deleterecordenabled);
				}
			}
		}

		/// <summary>
		/// The system-table items are set first. An empty view disables convert colours and hides
		/// the errors and remove-brand-strip items.
		/// </summary>
		public override void EnableMenuItems_Tools()
		{
			EnableMenuItems_Tools_SystemTables();

			bool convertcolorsvisible = false;
			bool convertcolorsenabled = true;
			bool removebrandstripvisible = true;
			bool removebrandstripenabled = false;
			bool convertthreadsvisible = false;
			bool convertthreadsenabled = false;
			bool replacemissingwithdashesvisible = false;
			bool replacemissingwithdashesenabled = false;
			bool emptydividingbandvisible = true;
			bool duplicatesvisible = true;
			bool errorsvisible = true;

			if (CurrentDataView != null)
			{
				if (CurrentDataView.Count == 0)
				{
					convertcolorsenabled = false;
					errorsvisible = false;
					removebrandstripvisible = false;
				}
			}

			if (currentModule != null)
			{
				if (currentModule.toolsMenuUtility != null)
				{
					currentModule.toolsMenuUtility.EnableMenuItems(convertcolorsvisible, convertcolorsenabled, removebrandstripvisible, removebrandstripenabled, convertthreadsvisible, convertthreadsenabled, replacemissingwithdashesvisible, replacemissingwithdashesenabled, emptydividingbandvisible, duplicatesvisible, errorsvisible);
				}
			}
		}
		
		#endregion


	}
}
