/*
 * Sets up the add/edit controller for category items. The category id goes into currentID, which
 * is the filter value the inherited LoadCategoryItemParentComboBox uses, while currentCategoryID
 * keeps its default of 0.
 */
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController
{
	public class CategoryItemAddEditItemController : IAddEditItemController
	{
		//module name
		private const string MODULENAME = "CategoryItemAddEditItemController.cs";

		public CategoryItemAddEditItemController(DataRow datarow,
            string mode,
            int currentcategoryid,
			Form mdiparent,
            easyModule currentmodule)
		{
			this.currentDataRow = datarow;
			this.currentID = currentcategoryid;
			this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
		}
	}
}
