/*
 * Sets up the add/edit controller for columns. It stores only the data row and the module, so
 * mdiParent stays null and the other base-class fields keep their defaults.
 */
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController
{
	public class ColumnAddEditItemController : IAddEditItemController
	{
		//module name
		private const string MODULENAME = "ColumnAddEditItemController.cs";

		public ColumnAddEditItemController(DataRow datarow, string mode, easyModule currentmodule)
		{
			this.currentDataRow = datarow;
            this.currentModule = currentmodule;
        }
	}
}
