/*
 * Checks a proposed inventory list name against the existing lists and holds the row, parent form
 * and module it was created with.
 */
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController
{
    public class MyInventoryListAddEditItemController : IAddEditItemController
    {
        private const string MODULENAME = "MyInventoryListAddEditItemController.cs";

        /// <summary>
        /// The mode argument is accepted but not stored. The controller keeps only the row, the
        /// parent form and the module.
        /// </summary>
        public MyInventoryListAddEditItemController(DataRow datarow, string mode, Form mdiparent, easyModule currentmodule)
        {
            currentDataRow = datarow;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }

        /// <summary>
        /// Checks to see if this is a duplicate name
        /// </summary>
        /// <param name="newName"></param>
        /// <returns></returns>
        public override bool IsDuplicateName(string newName)
        {
            // Returns true when MyInventoryLists.Find returns a row for the given name, and false
            // when it returns null.
            bool result = false;
            MyInventoryLists myInventoryLists = new MyInventoryLists();
            DataRow findRow = myInventoryLists.Find(newName);
            if (findRow != null)
            {
                result = true;
            }
            myInventoryLists = null;
            return result;
        }

    }
}
