/*
 * Add/edit controller for wish list lists whose only own logic is a duplicate-name check against
 * the stored lists; the constructor keeps the row, parent form and module in inherited fields.
 */
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController
{
	public class MyWishListListAddEditItemController : IAddEditItemController
	{
		private const string MODULENAME = "MyWishListListAddEditItemController.cs";

		#region "Constructors"

		public MyWishListListAddEditItemController( DataRow datarow, string mode, Form mdiparent, easyModule currentmodule )
		{
			currentDataRow	= datarow ;
			mdiParent			= mdiparent ;
			currentModule	= currentmodule ;
		}

		#endregion

		#region "Methods"

		public override bool IsDuplicateName( string newName )
		{
			bool	exists = false;

			MyWishListLists     lists = new MyWishListLists();
			// A name counts as a duplicate when MyWishListLists.Find returns any row for it, and
			// as new when it returns null.
			DataRow datarow = lists.Find( newName );
			if ( datarow != null )
			{
				exists = true;
			}

			lists = null;

			return exists;
		}

		#endregion
	}
}
