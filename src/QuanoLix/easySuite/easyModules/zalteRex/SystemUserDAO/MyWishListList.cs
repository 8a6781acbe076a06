#region Class header
//**************************************************************************
// MyWishListList (TABLE NAME - MYWISHLISTLIST)
// Filename:  MyWishListList.cs
//
// Associated Files:
//   MyWishListLists.cs
//		UserMyWishListLists.cs
//**************************************************************************
#endregion

using System;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
    #region MyWishListList class
    /// <summary>
    /// Holds a wish list's ID, name, image file name, notes and sort value as private fields. The
    /// table's module ID, embedded image, last-updated and deleted-flag columns have no field here.
    /// </summary>
    public class MyWishListList
    {
        #region Member variables

        private int myWishListListID;
        private string myWishListListName;
        private string myWishListListImageFileName;
        private string myWishListListNotes;
        private string myWishListListSort;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// The constructor leaves every field at its default: 0 for the ID and null for the
        /// strings.
        /// </summary>
        public MyWishListList()
        {
            return;
        }
        #endregion
        #region Properties


        #endregion

    }
    #endregion
}
