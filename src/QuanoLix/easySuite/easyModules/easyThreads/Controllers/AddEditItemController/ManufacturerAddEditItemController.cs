/*
 * Sets up the add/edit controller for manufacturers. The constructor copies the data row, MDI
 * parent form and module into the base-class fields. All other behaviour is inherited from
 * IAddEditItemController.
 */
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController
{
	public class ManufacturerAddEditItemController : IAddEditItemController
	{
		//module name
		private const string MODULENAME = "ManufacturerAddEditItemController.cs";

		public ManufacturerAddEditItemController(DataRow datarow,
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
