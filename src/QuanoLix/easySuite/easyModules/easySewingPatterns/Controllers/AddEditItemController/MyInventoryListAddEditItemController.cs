/*
 * Checks whether a list name is already taken. The constructor keeps the passed row, parent form
 * and module in inherited fields. IsDuplicateName asks MyInventoryLists to find a row for the
 * proposed name.
 */
using System.Windows.Forms;
using System.Data; 
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easySewingPatterns;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using IO = QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController
{
    public class MyInventoryListAddEditItemController : IAddEditItemController
    {
        #region Member Variables
        private const string MODULENAME = "MyInventoryListAddEditItemController.cs";
        #endregion
        #region Constructors
        public MyInventoryListAddEditItemController ( DataRow datarow, string mode, Form mdiparent,  easyModule currentmodule)
        {
            currentDataRow = datarow;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }

        #endregion
        #region Class Methods    

        /// <summary>
        /// True means a row already exists for newName, so the name is taken; false means it is
        /// free. How names are matched is left to MyInventoryLists.Find.
        /// </summary>
        public override bool IsDuplicateName(string newName)
        {
            bool success = false;
            MyInventoryLists myInventorylists = new MyInventoryLists();
            DataRow row = myInventorylists.Find(newName);
            if (row != null)
            {
                success = true;
            }
            myInventorylists = null;
            return success;
        } // end IsDuplicateName

        #endregion
    }
}
