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

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    #region MyWishListList class
    /// <summary>
    /// Plain holder for one wish list list record, with one property per MYWISHLISTLIST column and
    /// no validation or database access of its own.
    /// </summary>
    public class MyWishListList
    {
        #region Member variables

        /// <summary>
        /// Backing fields start at the language defaults: 0 for the ints, null for the strings and
        /// false for the flag.
        /// </summary>
        private int myWishListListID;
        private string myWishListListName;
        private int myWishListListModuleID;
        private string myWishListListImageFileName;
        private string myWishListListEmbeddedImage;
        /// <summary>
        /// Holds DateTime.MinValue until the setter is called.
        /// </summary>
        private DateTime myWishListListLastUpdated;
        private bool myWishListListIsDeleted;
        private string myWishListListNotes;
        private string myWishListListSort;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Leaves every field at its default; values are assigned through the properties
        /// afterwards.
        /// </summary>
        public MyWishListList()
        {
            return;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each property below reads and writes only its own field, so setting one never changes
        /// another.
        /// </summary>
        public int MyWishListListID
        {
            set { myWishListListID = value; }
            get { return myWishListListID; }
        }

        public string MyWishListListName
        {
            set { myWishListListName = value; }
            get { return myWishListListName; }
        }

        public int MyWishListListModuleID
        {
            set { myWishListListModuleID = value; }
            get { return myWishListListModuleID; }
        }

        public string MyWishListListImageFileName
        {
            set { myWishListListImageFileName = value; }
            get { return myWishListListImageFileName; }
        }

        public string MyWishListListEmbeddedImage
        {
            set { myWishListListEmbeddedImage = value; }
            get { return myWishListListEmbeddedImage; }
        }

        public DateTime MyWishListListLastUpdated
        {
            set { myWishListListLastUpdated = value; }
            get { return myWishListListLastUpdated; }
        }

        public string MyWishListListNotes
        {
            set { myWishListListNotes = value; }
            get { return myWishListListNotes; }
        }

        public string MyWishListListSort
        {
            set { myWishListListSort = value; }
            get { return myWishListListSort; }
        }

        /// <summary>
        /// Holds the deleted flag. Setting it changes only this object, not any stored row.
        /// </summary>
        public bool MyWishListListIsDeleted
        {
            set { myWishListListIsDeleted = value; }
            get { return myWishListListIsDeleted; }
        }

        #endregion

    }
    #endregion
}
