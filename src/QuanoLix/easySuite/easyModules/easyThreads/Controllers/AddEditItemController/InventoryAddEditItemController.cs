/*
 * Sets up the add/edit controller for inventories. The constructor stores the row, MDI parent and
 * module. The override replaces the base duplicate check, which always returns false, with a
 * lookup through the Inventories data-access object.
 */
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController
{
	public class InventoryAddEditItemController : IAddEditItemController
	{
		//module name
		private const string MODULENAME = "InventoryAddEditItemController.cs";

		public InventoryAddEditItemController(DataRow datarow,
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

			// A new Inventories object is created on every call. The result is true exactly when
			// Find returns a row for the name.
			Inventories inventories = new Inventories();

			DataRow foundDuplicateRow = inventories.Find(newName);
			if (foundDuplicateRow != null)
				returnValue = true;

			inventories = null;

			return returnValue;
		}
	}
}
