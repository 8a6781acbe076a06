/*
 * Fills the three combo boxes on the sewing pattern details tab with manufacturers for the current
 * module, ratings, and the items of the SEWINGPATTERNSIZES category. Each loader clears the box,
 * loads a DataTable through a SystemUserDAO class, and wraps it in a DataView that leaves out rows
 * whose deleted flag is true and sorts the rest. It then passes the view and the display column to
 * LoadComboBox and returns the same box. The manufacturer list depends on currentModuleID, which
 * only the constructor taking an easyModule assigns.
 */
using System;

using System.Windows.Forms;
using System.Data;


using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController
{
	/// <summary>
	/// This child class of AddEditItemController contains Add/Edit Item functions specific to the Projects module.
	/// </summary>
	public class SewingPatternAddEditItemController : IAddEditItemController
	{
		#region Constuctors
			/// <summary>
			/// Accepts currentid but does not store it, and assigns neither currentModule nor
			/// currentModuleID.
			/// </summary>
			public SewingPatternAddEditItemController(DataRow datarow,
													  string mode,
													  int currentid,
													  System.Windows.Forms.Form mdiparent)
			{
				currentDataRow = datarow;
				currentMode = GetMode(mode);
				mdiParent = mdiparent;
			}
			public SewingPatternAddEditItemController(DataRow datarow,
													  string mode,
													  int currentid,
													  Form mdiparent,
													  easyModule currentmodule)
			{
				currentDataRow	= datarow;
				currentMode		= GetMode(mode);
				mdiParent		= mdiparent;
				currentModule	= currentmodule;
				// A null module is accepted: currentModuleID then keeps whatever value it already
				// had, and the manufacturer list is loaded for that id.
				if (currentModule != null)
				{
					currentModuleID = currentModule.currentModuleID;
				}
			}
		#endregion
		#region SewingPattern specific variables
			private const string MODULENAME  = "SewingPatternAddEditItemController.cs";
		#endregion
		#region SewingPattern Specific member functions
			/// <summary>
			/// This function loads all the the manufacturers into the manufacturercomboBox in the tabDetails tabpage in the SewingPattern's module
			/// </summary>
			public override ComboBox LoadSewingPatternManufacturerComboBox(ComboBox comboBoxSewingPatternManufacturer)
			{
				ClearComboBox(comboBoxSewingPatternManufacturer);
					
				SystemUserDAO.Manufacturers manufacturers = new Manufacturers();
					
				DataTable manufacturerstable				= manufacturers.LoadByModule(currentModuleID);
				// The deleted column is converted to System.Boolean inside the filter expression,
				// so only rows whose flag converts to false remain; a row flagged true is left out
				// of the list.
				string manufactureristrash					= "Convert(" + manufacturers.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false";
				string manufacturerstablename				= manufacturers.TABLE_NAME;
				string manufacturersfieldsortexpression		= manufacturers.FIELD_MANUFACTURERNAME;
				// CurrentRows shows the current version of each row and leaves out rows marked
				// Deleted in the table; the sort names no direction, so manufacturer names come
				// out ascending.
				DataView dv					= new DataView(manufacturerstable, manufactureristrash, manufacturersfieldsortexpression, DataViewRowState.CurrentRows);
				LoadComboBox(comboBoxSewingPatternManufacturer, dv, manufacturers.FIELD_MANUFACTURERNAME);
				// Returns the same instance that was passed in, now holding the filtered and
				// sorted manufacturer names.
				return comboBoxSewingPatternManufacturer;
			}
			/// <summary>
			/// This function loads the ratings into the RatingComboBox in the tabDetails tabpage in the SewingPattern's module
			/// </summary>
			public override ComboBox LoadSewingPatternRatingComboBox(ComboBox comboBoxSewingPatternRating)
			{
				ClearComboBox(comboBoxSewingPatternRating);
					
				SystemUserDAO.Ratings ratings = new Ratings();
					
				// Ratings are loaded without a module id, so this list does not depend on
				// currentModuleID.
				DataTable ratingstable				= ratings.Load();
				string ratingistrash				= "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";
				string ratingstablename				= ratings.TABLE_NAME;
				// Ratings are sorted by name in descending order, unlike the other two lists.
				string ratingsfieldsortexpression	= ratings.FIELD_RATINGNAME + " DESC";
				DataView dv							= new DataView(ratingstable, ratingistrash, ratingsfieldsortexpression, DataViewRowState.CurrentRows);
				LoadComboBox(comboBoxSewingPatternRating, dv, ratings.FIELD_RATINGNAME);
				return comboBoxSewingPatternRating;
			}
			/// <summary>
			/// This function loads the sizes that the seiing pattern comes in
			/// </summary>
			public override ComboBox LoadSewingPatternSizesComboBox(ComboBox comboBoxSewingPatternSizes)
			{
				ClearComboBox(comboBoxSewingPatternSizes);

				SystemUserDAO.CategoryItems categoryitems	= new CategoryItems();
				
				// The sizes list is found through the category code SEWINGPATTERNSIZES, which
				// GetCategoryID turns into an id before the items of that category are loaded.
				int categoryitemidsizes						= GetCategoryID("SEWINGPATTERNSIZES");
				DataTable categoryitemstable				= categoryitems.LoadByCategory(categoryitemidsizes);
				string categoryitemstableistrash			= "Convert(" + categoryitems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
				string categoryitemstablename				= categoryitems.TABLE_NAME;
				// The sort is on the category id column, not on the item name, even though the
				// item name is the column shown in the box.
				string categoryitemstablefieldsortexpression= categoryitems.FIELD_CATEGORYITEMCATEGORYID + " ASC";
				DataView dv									= new DataView(categoryitemstable, categoryitemstableistrash, categoryitemstablefieldsortexpression, DataViewRowState.CurrentRows);
				LoadComboBox(comboBoxSewingPatternSizes, dv, categoryitems.FIELD_CATEGORYITEMNAME);
				return comboBoxSewingPatternSizes;
			}
		#endregion
	}
}
