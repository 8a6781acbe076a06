/*
 * Sets up the add/edit controller for variegated threads. The constructor copies the data row, MDI
 * parent and module into the base-class fields, and all other behaviour is inherited.
 */
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController
{
	public class VariegatedThreadAddEditItemController : IAddEditItemController
	{
		//module name
		private const string MODULENAME = "VariegatedThreadAddEditItemController.cs";

		public VariegatedThreadAddEditItemController(DataRow datarow,
			string mode,
			Form mdiparent,
            easyModule currentmodule)
		{
			this.currentDataRow = datarow;

			this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
	}
}
