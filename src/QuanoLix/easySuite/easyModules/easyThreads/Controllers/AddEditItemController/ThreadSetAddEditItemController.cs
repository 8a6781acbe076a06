/*
 * Sets up the add/edit controller for thread sets. The constructor stores only the data row, MDI
 * parent and module, so currentID and the other context fields keep their base-class defaults.
 */
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController
{
	public class ThreadSetAddEditItemController: IAddEditItemController
	{
		//module name
		private const string MODULENAME="ThreadSetAddEditItemController.cs";

		public ThreadSetAddEditItemController(DataRow datarow,
			string mode,
			int currentid,
			Form mdiparent,
            easyModule currentmodule)
		{
			this.currentDataRow = datarow;

			this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }
	}
}
