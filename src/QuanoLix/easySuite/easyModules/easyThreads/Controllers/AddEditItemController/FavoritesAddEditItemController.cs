/*
 * Sets up the add/edit controller for favorites and replaces the base duplicate-name check, which
 * always returns false, with a lookup through the Favorites data-access object.
 */
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController
{
	public class FavoritesAddEditItemController : IAddEditItemController
	{
		//module name
		private const string MODULENAME = "FavoritesAddEditItemController.cs";

		public FavoritesAddEditItemController(DataRow datarow,
			string mode,
			Form mdiparent,
            easyModule currentmodule)
		{
			this.currentDataRow = datarow;

			this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
		
		
		/// <summary>
		/// returns TRUE if there was a duplicate; FALSE otherwise
		/// </summary>
		/// <param name="newName"></param>
		/// <returns></returns>
		public override bool IsDuplicateName(string newName)
		{
			bool returnValue = false;

			// A new Favorites object is created on every call and nothing is cached. The result is
			// true exactly when Find returns a row for the name.
			Favorites favorites = new Favorites();

			DataRow foundDuplicateRow = favorites.Find(newName);
			if (foundDuplicateRow != null)
				returnValue = true;

			favorites = null;

			return returnValue;
		}
	}
}
