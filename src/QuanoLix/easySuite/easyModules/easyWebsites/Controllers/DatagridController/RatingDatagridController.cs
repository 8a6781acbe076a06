/*
 * Drives a module's rating grid. Each rating row carries a name, a value, an image file name and
 * an embedded image, and is tied to the module by a row in moduleRatingsDataTable. Add puts in the
 * rating and then a module link for the row it appended, and Delete removes the rating and then
 * its link. Both methods load the link table once and keep it on the controller. Save writes
 * ratings, then column data, then the module links, each step only when the previous one
 * succeeded.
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
	/// Summary description for RatingDatagridController.
	/// </summary>
	public class RatingDatagridController : QuanoLix.easySuite.easyModules.easyWebsites.Controllers.DatagridController.IDatagridController
	{
		private const string MODULENAME = "RatingDatagridController.cs";

		public RatingDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			base.TableName = tableName;
			suiteStatusBar = suitestatusbar;
			base.currentModule = currentmodule;
			base.CurrentChartType = ChartTypes.Ratings;

			SetChartTypeID();
		}

		/// <summary>
		/// Besides the ID and name, the value, image file name and embedded image columns are
		/// mapped. No parent ID field is set, and the grandparent field is blank.
		/// </summary>
		public override void InitializeVariables()
		{
			Ratings ratings = new Ratings();

			base.COLUMNNAME_ID					= ratings.FIELD_RATINGID;
			base.COLUMNNAME_ROWID				= ratings.FIELD_RATINGID;
			base.COLUMNNAME_NAME				= ratings.FIELD_RATINGNAME;
			base.COLUMNNAME_VALUE				= ratings.FIELD_RATINGVALUE;
			base.COLUMNNAME_IMAGEFILENAME		= ratings.FIELD_RATINGIMAGEFILENAME;
			base.COLUMNNAME_EMBEDDEDIMAGE		= ratings.FIELD_RATINGEMBEDDEDIMAGE;
			base.COLUMNNAME_LASTUPDATED			= ratings.FIELD_RATINGLASTUPDATED;
			base.COLUMNNAME_ISDELETED			= ratings.FIELD_RATINGISDELETED;

			SetProgramDirectory();

			base.CurrentEditionType = (EditionType)Enum.Parse(typeof(EditionType), base.CurrentEditionTypeName);
			base.CurrentIDFieldName = ratings.FIELD_RATINGID;
			base.CurrentGrandparentIDFieldName = "";

			initializeColumnWidths();

			ratings = null;
		}
	
		#region CRUD Methods
		public override void Add(int moduleid,
								 string name,
								 string value,
								 string imagefilename,
								 string embeddedimage)
		{
			Ratings				ratings				= new Ratings();
			ModuleRatings		moduleratings		= new ModuleRatings();
			DataRow				new_Rating			= null;
			int					ratingID;
			
			bool result	= ratings.Add(dataTable, 
									  moduleid,
									  name,
									  value,
									  imagefilename,
									  embeddedimage,
									  DateTime.Now);

			// The rating linked is the row Add appended; if the add fails, no module link is made. (Found by
			// name, a deleted rating of that name came first.)
			if(result)
			{
				// The last row of the helper's current table is taken: with 4 rows after the add,
				// that is Rows[3].
				new_Rating	= ratings.currentDataTable.Rows[ratings.currentDataTable.Rows.Count - 1];
			}

			if(new_Rating != null) 
			{
				ratingID = Convert.ToInt32(new_Rating[ratings.FIELD_RATINGID].ToString());
				
				// Whichever of Add and Delete runs first loads the link table. Add loads it for
				// the moduleid passed in, and Delete loads it for the current module's ID.
				if(this.moduleRatingsDataTable == null) 
				{
					this.moduleRatingsDataTable = moduleratings.LoadByModule(moduleid);
				}

				// From here result holds the outcome of the link add rather than the rating add.
				result = moduleratings.Add(this.moduleRatingsDataTable, moduleid, ratingID);
			}

			EnableMenuItems(this.CurrentDataView);

			ratings			= null;
			moduleratings	= null;
		}

		/// <summary>
		/// Ratings.Change receives the ID, name, value, image fields and the current time as the
		/// timestamp. Module links are left as they are, and the controller's dataTable field is
		/// returned.
		/// </summary>
		public override DataTable Update(int ratingid,
										 int moduleid,
								         string name,
								         string value,
								         int parentid,
										 string imagefilename,
										 string embeddedimage)
		{
			Ratings ratings = new Ratings();
			
			bool result	= ratings.Change(dataTable,
										 ratingid,
										 name,
										 value,
										 imagefilename,
										 embeddedimage,
										 DateTime.Now);

			EnableMenuItems (this.CurrentDataView);

			ratings = null;

			return dataTable;
		}

		public override void Delete(int ratingID)
		{
			Ratings			ratings				= new Ratings();
			ModuleRatings	moduleratings		= new ModuleRatings();
			bool			result				= ratings.Remove(dataTable, ratingID);

			// The link table is loaded even when the rating removal failed, but the link is
			// removed only when that removal succeeded.
			if(this.moduleRatingsDataTable == null)
			{
				this.moduleRatingsDataTable = moduleratings.LoadByModule(currentModule.currentModuleID);
			}

			if(result)
			{
				moduleratings.Remove(moduleRatingsDataTable, currentModule.currentModuleID, ratingID);
			}

			EnableMenuItems(this.CurrentDataView);

			ratings			= null;
			moduleratings	= null;
		}
		#endregion

		/// <summary>
		/// Both the module and its file menu utility are checked for null. Only the dirty flag
		/// varies, and Save, Print and Export stay off.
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

			if(this.currentModule != null)
			{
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
		}
			
		/// <summary>
		/// The view is stored in CurrentDataView. A view with zero rows turns off Add, Delete and
		/// Export, while a null view leaves them on.
		/// </summary>
		public override void EnableMenuItems_Tools(DataView currentdataview)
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

			CurrentDataView = currentdataview;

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

		/// <summary>
		/// Ratings save first, then column data, then the cached module link table. A failure stops
		/// the later steps and is returned as false.
		/// </summary>
		public override bool Save()
		{
			bool					isSuccessful					= false;
			Ratings					ratings							= new Ratings();
			ModuleRatings			moduleRatings;
			int						currentModuleID;
			
			isSuccessful = ratings.Save(this.dataTable);

			if(isSuccessful)
			{
				isSuccessful = this.SaveColumnData();
			}

			if(isSuccessful)
			{
				moduleRatings		= new ModuleRatings();
				currentModuleID		= 0;
				
				if(currentModule != null)
				{
					currentModuleID = currentModule.currentModuleID;
				}
				// Writes the link table that Add or Delete loaded and changed on this controller.
				isSuccessful = moduleRatings.Save(this.moduleRatingsDataTable);
			}
			
			ratings = null;

			return isSuccessful;
		}
	}
}
