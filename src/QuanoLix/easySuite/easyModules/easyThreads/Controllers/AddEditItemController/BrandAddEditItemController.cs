/*
 * Sets up the add/edit controller for brands. The constructor copies the data row, the MDI parent
 * form and the module into the base-class fields. Combo-box loading, lookups and validation all
 * come from IAddEditItemController.
 */
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController
{
	public class BrandAddEditItemController : IAddEditItemController
	{
		//module name
		private const string MODULENAME = "BrandAddEditItemController.cs";

		public BrandAddEditItemController(DataRow datarow,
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
