using System.Windows.Forms;
using System.Data;


using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController
{
	/// <summary>
	/// This child class of AddEditItemController contains Add/Edit Item functions specific to the Projects module.
	/// </summary>
	public class KeywordAddEditItemController : IAddEditItemController
	{
		#region Constuctors
		/// <summary>
		/// Edits an existing keyword row; currentKeywordID is not set, so it keeps its default.
		/// </summary>
		public KeywordAddEditItemController(DataRow datarow,
											string mode,
											int currentmoduleid,
											Form mdiparent)
		{
			currentDataRow = datarow;
			currentID = currentmoduleid;
			currentMode = GetMode(mode);
			mdiParent = mdiparent;
		}
		public KeywordAddEditItemController(DataRow datarow,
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
		/// No row is passed, so currentDataRow stays unassigned. Callers that need it must use an
		/// overload that takes a row.
		/// </summary>
		public KeywordAddEditItemController(string mode,
											int currentmoduleid,
											Form mdiparent)
		{
			currentID = currentmoduleid;
			currentMode = GetMode(mode);
			mdiParent = mdiparent;
		}
		public KeywordAddEditItemController(string mode,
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
		/// This constructor is used to Edit X where mode = "EDIT", name = X, and you want the module to changed to the project module.
		/// </summary>
		public KeywordAddEditItemController(DataRow datarow,
											string mode,
											int currentmoduleid,
											string name,
											Form mdiparent)
		{
			currentDataRow		= datarow;
			currentID			= currentmoduleid;
			currentMode			= GetMode(mode);
			// The keyword name is resolved to an id while the object is being built. A failed
			// lookup therefore surfaces from the constructor, before any screen uses the
			// controller.
			currentKeywordID	= GetKeywordID(name);
			mdiParent			= mdiparent;
		}

		public KeywordAddEditItemController(DataRow datarow,
											string mode,
											int currentmoduleid,
											string name,
											Form mdiparent,
											easyModule currentmodule)
		{
			currentDataRow		= datarow;
			currentID			= currentmoduleid;
			currentMode			= GetMode(mode);
			currentKeywordID	= GetKeywordID(name);
			mdiParent			= mdiparent;
			currentModule		= currentmodule;
		}
		/// <summary>
		/// This constructor is used to Edit X where mode = "EDIT", name = X, and you want the module to changed to the project module.
		/// </summary>
		public KeywordAddEditItemController(string mode,
											int currentmoduleid,
											string name,
											Form mdiparent)
		{
			currentID = currentmoduleid;
			currentMode = GetMode(mode);
			// Same name-to-id lookup as above, but without a data row; only the resolved id
			// identifies the keyword.
			currentKeywordID = GetKeywordID(name);
			mdiParent	= mdiparent;
		}

		/// <summary>
		/// This constructor is used to Edit X where mode = "EDIT", name = X, and you want the module to changed to the project module.
		/// </summary>
		public KeywordAddEditItemController(string mode,
											int currentmoduleid,
											string name,
											Form mdiparent,
											easyModule currentmodule)
		{
			currentID = currentmoduleid;
			currentMode = GetMode(mode);
			currentKeywordID = GetKeywordID(name);
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}
		#endregion
		
		#region Keyword specific variables
			private const string MODULENAME  = "KeywordAddEditItemController.cs";
		#endregion
	}
}
