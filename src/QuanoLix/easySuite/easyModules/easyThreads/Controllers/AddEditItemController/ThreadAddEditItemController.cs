/*
 * Sets up the add/edit controller for threads. The constructor stores the data row, MDI parent and
 * module. The inherited inventory helpers rely on that row's DataSet to find the inventory table.
 */
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController
{
	public class ThreadAddEditItemController : IAddEditItemController
	{
		//module name
		private const string MODULENAME = "ThreadAddEditItemController.cs";

		public ThreadAddEditItemController(DataRow datarow,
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
