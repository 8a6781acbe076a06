/*
 * Sets up the add/edit controller for ratings by storing constructor arguments in fields inherited
 * from IAddEditItemController; no methods are declared here, so all behaviour comes from the base.
 * The overloads differ in what they pass: an existing DataRow, a parent ID, a name, or a full set
 * of rating values as strings. Each has a twin that also takes an easyModule, and anything an
 * overload does not take is left unassigned by it.
 */
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController
{
	public class RatingAddEditItemController : IAddEditItemController
	{
		private const string MODULENAME = "RatingAddEditItemController.cs";

		#region "Constructors"

		/// <summary>
		/// Like the other ID-only overloads, this one stores the currentmoduleid argument in
		/// currentID.
		/// </summary>
		public RatingAddEditItemController( DataRow datarow, string mode, int currentmoduleid, Form mdiparent )
		{
			currentDataRow = datarow ;
			currentID = currentmoduleid ;
			// The mode string is converted by the inherited GetMode before it is stored.
			currentMode = GetMode( mode ) ;
			mdiParent = mdiparent ;
		}
		/// <summary>
		/// The easyModule is stored as given; currentModuleID is not derived from it here.
		/// </summary>
		public RatingAddEditItemController( DataRow datarow, string mode, int currentmoduleid, Form mdiparent, easyModule currentmodule )
		{
			currentDataRow = datarow ;
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			mdiParent = mdiparent ;
			currentModule = currentmodule ;
		}
		
		/// <summary>
		/// Overloads taking parentid store it in parentID, which all the other overloads leave
		/// unassigned.
		/// </summary>
		public RatingAddEditItemController( DataRow datarow, string mode, int currentmoduleid, int parentid, Form mdiparent )
		{
			currentDataRow = datarow ;
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			parentID = parentid ;
			mdiParent = mdiparent ;
		}
		public RatingAddEditItemController( DataRow datarow, string mode, int currentmoduleid, int parentid, Form mdiparent, easyModule currentmodule )
		{
			currentDataRow = datarow ;
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			parentID = parentid ;
			mdiParent = mdiparent ;
			currentModule = currentmodule ;
		}
		
		/// <summary>
		/// Without a DataRow, currentDataRow is left unassigned by this constructor.
		/// </summary>
		public RatingAddEditItemController( string mode, int currentmoduleid, Form mdiparent )
		{
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			mdiParent = mdiparent ;
		}

		public RatingAddEditItemController( string mode, int currentmoduleid, Form mdiparent, easyModule currentmodule )
		{
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			mdiParent = mdiparent ;
			currentModule = currentmodule ;
		}
		
		public RatingAddEditItemController( string mode, int currentmoduleid, int parentid, Form mdiparent )
		{
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			parentID = parentid ;
			mdiParent = mdiparent ;
		}

		/// <summary>
		/// Twin of the parentid overload above that also keeps the module.
		/// </summary>
		public RatingAddEditItemController( string mode, int currentmoduleid, int parentid, Form mdiparent, easyModule currentmodule )
		{
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			parentID = parentid ;
			mdiParent = mdiparent ;
			currentModule = currentmodule ;
		}
		
		public RatingAddEditItemController( string mode, int currentmoduleid, string name, Form mdiparent )
		{
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			mdiParent = mdiparent ;
		}
		public RatingAddEditItemController( string mode, int currentmoduleid, string name, Form mdiparent, easyModule currentmodule )
		{
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			mdiParent = mdiparent ;
			currentModule = currentmodule ;
		}
		
		/// <summary>
		/// Here the ID goes to currentModuleID instead of currentID, and the rating name, value,
		/// last-updated time, image file name and embedded image are kept as the strings passed in,
		/// with no parsing or checks.
		/// </summary>
		public RatingAddEditItemController( string mode, int currentmoduleid, string ratingName, string ratingValue, string lastUpdated, string imageFileName, string embeddedImage, Form mdiparent )
		{
			currentModuleID = currentmoduleid;
			currentRatingName = ratingName;
			currentRatingValue = ratingValue;
			currentLastUpdated = lastUpdated;
			currentImageFileName = imageFileName;
			currentEmbeddedImage = embeddedImage;
			mdiParent = mdiparent ;
			currentMode = GetMode( mode ) ;
			mdiParent = mdiparent ;
		}

		/// <summary>
		/// Same as the previous overload, plus the easyModule stored as given.
		/// </summary>
		public RatingAddEditItemController( string mode, int currentmoduleid, string ratingName, string ratingValue, string lastUpdated, string imageFileName, string embeddedImage, Form mdiparent, easyModule currentmodule )
		{
			currentModuleID = currentmoduleid;
			currentRatingName = ratingName;
			currentRatingValue = ratingValue;
			currentLastUpdated = lastUpdated;
			currentImageFileName = imageFileName;
			currentEmbeddedImage = embeddedImage;
			mdiParent = mdiparent ;
			currentMode = GetMode( mode ) ;
			mdiParent = mdiparent ;
			currentModule = currentmodule ;
		}
		
		/// <summary>
		/// Stores the ID, mode and parent ID in the same way as the other parentid overloads.
		/// </summary>
		public RatingAddEditItemController( string mode, int currentmoduleid, int parentid, string name, Form mdiparent )
		{
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			parentID = parentid ;
			mdiParent = mdiparent ;
		}
		public RatingAddEditItemController( string mode, int currentmoduleid, int parentid, string name, Form mdiparent, easyModule currentmodule )
		{
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			parentID = parentid ;
			mdiParent = mdiparent ;
			currentModule = currentmodule ;
		}
		#endregion
	}
}
