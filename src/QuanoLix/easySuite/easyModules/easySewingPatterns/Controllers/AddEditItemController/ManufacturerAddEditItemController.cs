/*
 * Records a data row, parent form and module for a manufacturer entry, inheriting everything else
 * from IAddEditItemController.
 */
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController
{
    public class ManufacturerAddEditItemController : IAddEditItemController
    {
        #region Data Members
        private const string MODULENAME = "ManufacturerAddEditItemController.cs";
        #endregion
        #region Constructors
        /// <summary>
        /// The only constructor, so every instance gets a row, parent form and module together.
        /// </summary>
        public ManufacturerAddEditItemController(System.Data.DataRow datarow, string mode, System.Windows.Forms.Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        #endregion
    }
}
