/*
 * Checks whether a wish list name is already in use. The constructor keeps the passed row, parent
 * form and module in inherited fields. IsDuplicateName asks MyWishListLists to find a row for the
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
    public class MyWishListListAddEditItemController : IAddEditItemController
    {
        #region Member Variables
        private const string MODULENAME = "MyWishListListAddEditItemController.cs";
        #endregion
        #region Constructors
        public MyWishListListAddEditItemController ( DataRow datarow, string mode, Form mdiparent,  easyModule currentmodule)
        {
            currentDataRow = datarow;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }

        #endregion
        #region Class Methods    

        /// <summary>
        /// Returns true when MyWishListLists.Find returns a row for newName, meaning the name is
        /// taken, and false otherwise. The matching rule belongs to Find.
        /// </summary>
        public override bool IsDuplicateName(string newName)
        {
            bool success = false;
            MyWishListLists myWishListlists = new MyWishListLists();
            DataRow row = myWishListlists.Find(newName);
            if (row != null)
            {
                success = true;
            }
            myWishListlists = null;
            return success;
        } // end IsDuplicateName

        #endregion
    }
}
