/*
 * Sets up the add/edit controller for keywords by storing constructor arguments in fields
 * inherited from IAddEditItemController; no methods are declared here, so all behaviour comes from
 * the base. The overloads differ by whether a DataRow, a keyword name or an easyModule is passed,
 * and each field an overload does not take is left unassigned by that constructor.
 */
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController
{
	public class KeywordAddEditItemController : IAddEditItemController
	{
		private const string MODULENAME = "KeywordAddEditItemController.cs";

		#region "Constructors"

		/// <summary>
		/// The currentmoduleid argument is stored in currentID; no constructor here sets
		/// currentModuleID.
		/// </summary>
		public KeywordAddEditItemController( DataRow datarow, string mode, int currentmoduleid, Form mdiparent )
		{
			currentDataRow = datarow ;
			currentID = currentmoduleid ;
			// The inherited GetMode turns the mode string into the stored mode.
			currentMode = GetMode( mode ) ;
			mdiParent = mdiparent ;
		}
		public KeywordAddEditItemController( DataRow datarow, string mode, int currentmoduleid, Form mdiparent, easyModule currentmodule )
		{
			currentDataRow = datarow ;
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			mdiParent = mdiparent ;
			// The module is kept as given; unlike the fabric controller, its currentModuleID is
			// not copied here.
			currentModule = currentmodule ;
		}
		
		public KeywordAddEditItemController( string mode, int currentmoduleid, Form mdiparent )
		{
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			mdiParent = mdiparent ;
		}

		public KeywordAddEditItemController( string mode, int currentmoduleid, Form mdiparent, easyModule currentmodule )
		{
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			mdiParent = mdiparent ;
			currentModule = currentmodule ;
		}
		
		public KeywordAddEditItemController( DataRow datarow, string mode, int currentmoduleid, string name, Form mdiparent )
		{
			currentDataRow = datarow ;
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			// Only the ID resolved by the inherited GetKeywordID is kept; the name string itself
			// is not stored.
			currentKeywordID = GetKeywordID( name );
			mdiParent = mdiparent ;
		}
		public KeywordAddEditItemController( DataRow datarow, string mode, int currentmoduleid, string name, Form mdiparent, easyModule currentmodule )
		{
			currentDataRow = datarow ;
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			currentKeywordID = GetKeywordID( name );
			mdiParent = mdiparent ;
			currentModule = currentmodule ;
		}
		
		/// <summary>
		/// Same name-to-ID lookup, but with no DataRow, so currentDataRow is left unassigned.
		/// </summary>
		public KeywordAddEditItemController( string mode, int currentmoduleid, string name, Form mdiparent )
		{
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			currentKeywordID = GetKeywordID( name );
			mdiParent = mdiparent ;
		}
		public KeywordAddEditItemController( string mode, int currentmoduleid, string name, Form mdiparent, easyModule currentmodule )
		{
			currentID = currentmoduleid ;
			currentMode = GetMode( mode ) ;
			currentKeywordID = GetKeywordID( name );
			mdiParent = mdiparent ;
			currentModule = currentmodule ;
		}
		#endregion
	}
}
