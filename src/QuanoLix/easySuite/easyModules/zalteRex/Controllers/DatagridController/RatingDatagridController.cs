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
	///		RatingController.
	///		Description:	Provides common datagrid controller functions, such as: 
	///						Add, Save, Delete, Refresh, etc. for the Rating
	///						Datagrid table.
	/// </summary>
	public class RatingDatagridController : IDatagridController
	{
		#region	Member Variables
		private const string MODULENAME = "RatingDatagridController.cs";
		#endregion

		#region	Constructors
		//--------------------------------------------------------------------------
		/// <summary> Constructor </summary>
		//--------------------------------------------------------------------------
		public RatingDatagridController(string tableName, 
			SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			// Marks this controller as holding ratings.
			CurrentChartType = ChartTypes.Ratings;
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
			Ratings ratings = new Ratings();
			COLUMNNAME_ID = ratings.FIELD_RATINGID;
			COLUMNNAME_ROWID = ratings.FIELD_RATINGID;
			COLUMNNAME_NAME = ratings.FIELD_RATINGNAME;
			// Ratings also carry a value and an image, so those columns are mapped too.
			COLUMNNAME_VALUE = ratings.FIELD_RATINGVALUE;
			COLUMNNAME_IMAGEFILENAME = ratings.FIELD_RATINGIMAGEFILENAME;
			COLUMNNAME_EMBEDDEDIMAGE = ratings.FIELD_RATINGEMBEDDEDIMAGE;
			COLUMNNAME_LASTUPDATED = ratings.FIELD_RATINGLASTUPDATED;
			COLUMNNAME_ISDELETED = ratings.FIELD_RATINGISDELETED;

			//Get Program Directory
			SetProgramDirectory();

			//Get Program Edition Type
			CurrentEditionType = (EditionType)(Enum.Parse(
				typeof(EditionType), CurrentEditionTypeName));

			//Set Current Report Table name
			CurrentIDFieldName = ratings.FIELD_RATINGID;
			CurrentGrandparentIDFieldName = "";

			initializeColumnWidths();

			//Cleanup
			ratings = null;
		}

		/// <summary>
		/// The rating is linked to moduleid in the join table only if it can be found again by name
		/// after the add.
		/// </summary>
		public override void Add(int moduleid, string name,  string value,
			string imagefilename, String embeddedimage)
		{
			//Get the rating item DAO object
			Ratings ratings = new Ratings();
			ModuleRatings moduleRatings = new ModuleRatings();
			
			//Add to database
			bool result = ratings.Add(dataTable, name, value, imagefilename, embeddedimage, 
				DateTime.Now);

			//Get the id of the new row
			DataRow dataRow = ratings.Find(dataTable, name);
			if(dataRow != null)
			{
				int newid = System.Convert.ToInt32(dataRow[ratings.FIELD_RATINGID].ToString());
			
				// The join table is loaded once for this module and kept, so later adds go into
				// the same table.
				if(moduleRatingsDataTable == null)
				{
					moduleRatingsDataTable = moduleRatings.LoadByModule(moduleid);
				}

				//Add record to join table
				result = moduleRatings.Add(moduleRatingsDataTable, moduleid, newid);
			}

			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			ratings = null;
			moduleRatings = null;
		}

		/// <summary>
		/// parentid and moduleid are taken but not passed on; only the rating row is changed.
		/// </summary>
		public override DataTable Update(int ratingid, int moduleid,
			string name, string value, int parentid, string imagefilename,
			string embeddedimage)
		{
			//Get the rating item DAO object
			Ratings ratings = new Ratings();
			
			//Update the database
			bool result = ratings.Change(dataTable, ratingid, name, value, 
				imagefilename, embeddedimage, DateTime.Now);
			
			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			ratings = null;

			return dataTable;
		}

		public override void Delete(int ratingID)
		{
			//Get the items DAO object
			Ratings ratings = new Ratings();
			// currentModule is used without a null check, so a null module throws here.
			ModuleRatings moduleRatings = new ModuleRatings();
			
			//Delete from database
			bool result = ratings.Remove(dataTable, ratingID);

			//Remove from join table
			
			if(moduleRatingsDataTable == null)
			{
				// The join table is loaded even when the remove failed, but it is only changed if
				// the remove worked.
				moduleRatingsDataTable = moduleRatings.LoadByModule(currentModule.currentModuleID);
			}
			
			//Removed item from join table
			if(result)
			{
				moduleRatings.Remove(moduleRatingsDataTable, currentModule.currentModuleID, ratingID);
			}

			//Update menu
			EnableMenuItems(CurrentDataView);

			//Cleanup
			ratings = null;
			moduleRatings = null;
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
			Ratings ratings = new Ratings();
			// The steps run in order: ratings, then column data, then the rating join table. Each
			// runs only if the one before it worked.
			result = ratings.Save(dataTable);

			ModuleRatings moduleRatings = null;
			int moduleid;
			
			if(result)
			{
				//Save Column Data
				result = base.SaveColumnData();
			}
			
			if(result)
			{
				//Save ModuleRatings
				moduleRatings = new ModuleRatings();
				moduleid = 0;

				if(currentModule != null)
				{
					moduleid = currentModule.currentModuleID;
				}

				// The join table is saved whether or not it was loaded; moduleid is worked out
				// here but not used.
				result = moduleRatings.Save(moduleRatingsDataTable);
			}

			//Cleanup
			ratings = null;
		
			return result;
		}
		#endregion
	}
}
