/*
 * Builds a rating add/edit controller through one of many constructor overloads, each of which
 * only copies its arguments into fields inherited from IAddEditItemController and passes the mode
 * string through GetMode. No other logic runs, so the overload chosen decides which fields are
 * filled. Overloads without a DataRow leave currentDataRow unassigned, overloads without an
 * easyModule leave currentModule unassigned, and only those taking parentid set parentID. The two
 * overloads that take loose rating values store them in their own fields and put the module id in
 * currentModuleID rather than currentID.
 */
using System.Windows.Forms;
using System.Data;


using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController
{
	/// <summary>
	/// This child class of AddEditItemController contains Add/Edit Item functions specific to the Projects module.
	/// </summary>
	public class RatingAddEditItemController : IAddEditItemController
	{
		#region Constuctors
		/// <summary>
		/// Row-based overload that keeps the DataRow, module id, mode and parent form, but sets no
		/// module and no parent id.
		/// </summary>
		public RatingAddEditItemController(DataRow datarow,
										   string mode,
										   int currentmoduleid,
										   Form mdiparent)
		{
			currentDataRow = datarow;
			currentID = currentmoduleid;
			currentMode = GetMode(mode);
			mdiParent   = mdiparent;
		}
		/// <summary>
		/// Same as the overload above, and also records the easyModule the controller works within.
		/// </summary>
		public RatingAddEditItemController(DataRow datarow,
										   string mode,
										   int currentmoduleid,
										   Form mdiparent,
										   easyModule currentmodule)
		{
			currentDataRow = datarow;
			currentID      = currentmoduleid;
			currentMode    = GetMode(mode);
			mdiParent      = mdiparent;
			currentModule  = currentmodule;
		}
		/// <summary>
		/// Row-based overload for a rating linked to a parent item; parentID is set here,
		/// currentModule is not.
		/// </summary>
		public RatingAddEditItemController(DataRow datarow,
										   string mode,
										   int currentmoduleid,
										   int parentid,
										   Form mdiparent)
		{
			currentDataRow = datarow;
			currentID      = currentmoduleid;
			currentMode    = GetMode(mode);
			parentID       = parentid;
			mdiParent      = mdiparent;
		}
		public RatingAddEditItemController(DataRow datarow,
										   string mode,
										   int currentmoduleid,
										   int parentid,
										   Form mdiparent,
										   easyModule currentmodule)
		{
			currentDataRow = datarow;
			currentID      = currentmoduleid;
			currentMode    = GetMode(mode);
			parentID       = parentid;
			mdiParent      = mdiparent;
			currentModule  = currentmodule;
		}
		/// <summary>
		/// Overload with no row: currentDataRow is not assigned here, only the id, mode and parent
		/// form.
		/// </summary>
		public RatingAddEditItemController(string mode,
										   int currentmoduleid,
										   Form mdiparent)
		{
			currentID   = currentmoduleid;
			currentMode = GetMode(mode);
			mdiParent   = mdiparent;
		}
		public RatingAddEditItemController(string mode,
										   int currentmoduleid,
										   Form mdiparent,
										   easyModule currentmodule)
		{
			currentID     = currentmoduleid;
			currentMode   = GetMode(mode);
			mdiParent     = mdiparent;
			currentModule = currentmodule;
		}
		/// <summary>
		/// Parent-linked overload with no row and no module.
		/// </summary>
		public RatingAddEditItemController(string mode,
										   int currentmoduleid,
										   int parentid,
										   Form mdiparent)
		{
			currentID   = currentmoduleid;
			currentMode = GetMode(mode);
			parentID    = parentid;
			mdiParent   = mdiparent;
		}
		public RatingAddEditItemController(string mode,
										   int currentmoduleid,
										   int parentid,
										   Form mdiparent,
										   easyModule currentmodule)
		{
			currentID     = currentmoduleid;
			currentMode   = GetMode(mode);
			parentID      = parentid;
			mdiParent     = mdiparent;
			currentModule = currentmodule;
		}
		/// <summary>
		/// Takes a name argument but assigns only the id, mode and parent form, so the resulting
		/// state matches the three-argument overload without a name.
		/// </summary>
		public RatingAddEditItemController(string mode,
										   int currentmoduleid,
										   string name,
										   Form mdiparent)
		{
			currentID   = currentmoduleid;
			currentMode = GetMode(mode);
			mdiParent   = mdiparent;
		}

		/// <summary>
		/// As above, with the module also recorded; the name is not stored.
		/// </summary>
		public RatingAddEditItemController(string mode,
										   int currentmoduleid,
										   string name,
										   Form mdiparent,
										   easyModule currentmodule)
		{
			currentID   = currentmoduleid;
			currentMode = GetMode(mode);
			mdiParent   = mdiparent;
			currentModule = currentmodule;
		}
		#endregion
		
		#region Rating specific variables
			private const string MODULENAME  = "RatingAddEditItemController.cs";
		#endregion

		#region Rating specific member functions.
			/// <summary>
			/// Builds the controller from loose rating values instead of a DataRow. Every rating
			/// detail arrives as a string, including the last-updated value and the embedded image,
			/// and is stored exactly as given without parsing. The module id goes into
			/// currentModuleID, not currentID.
			/// </summary>
			public RatingAddEditItemController(string mode,
											   int currentmoduleid,
											   string ratingName,
											   string ratingValue,
											   string lastUpdated,
											   string imageFileName,
											   string embeddedImage,
											   Form mdiparent)
			{
				currentModuleID     = currentmoduleid;
				currentRatingName   = ratingName;
				currentRatingValue   = ratingValue;
				currentLastUpdated  = lastUpdated;
				currentImageFileName= imageFileName;
				currentEmbeddedImage= embeddedImage;
				mdiParent           = mdiparent;
				currentMode  = GetMode(mode);
				mdiParent           = mdiparent;
			}
			public RatingAddEditItemController(string mode,
											   int currentmoduleid,
											   string ratingName,
											   string ratingValue,
											   string lastUpdated,
											   string imageFileName,
											   string embeddedImage,
											   Form mdiparent,
											   easyModule currentmodule)
			{
				currentModuleID     = currentmoduleid;
				currentRatingName   = ratingName;
				currentRatingValue   = ratingValue;
				currentLastUpdated  = lastUpdated;
				currentImageFileName= imageFileName;
				currentEmbeddedImage= embeddedImage;
				mdiParent           = mdiparent;
				currentMode  = GetMode(mode);
				mdiParent           = mdiparent;
				currentModule       = currentmodule;
			}
			/// <summary>
			/// Parent-linked overload with a name; only the id, mode, parent id and form are
			/// stored.
			/// </summary>
			public RatingAddEditItemController(string mode,
											   int currentmoduleid,
											   int parentid,
											   string name,
											   Form mdiparent)
			{
				currentID   = currentmoduleid;
				currentMode = GetMode(mode);
				parentID    = parentid;
				mdiParent   = mdiparent;
			}
			public RatingAddEditItemController(string mode,
											   int currentmoduleid,
											   int parentid,
											   string name,
											   Form mdiparent,
											   easyModule currentmodule)
			{
				currentID     = currentmoduleid;
				currentMode   = GetMode(mode);
				parentID      = parentid;
				mdiParent     = mdiparent;
				currentModule = currentmodule;
			}
		#endregion
	}
}
