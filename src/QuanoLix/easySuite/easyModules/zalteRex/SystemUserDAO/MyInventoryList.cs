/*
 * Holds one inventory-list record as plain get/set properties over private fields, with no
 * validation, conversion or change tracking; each setter stores the value as given and each getter
 * returns it unchanged.
 */
using System;

using QuanoLix.easySuite;

namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
    /// <summary>
    /// A freshly constructed instance has an ID and a module ID of 0, null strings, a LastUpdated
    /// of DateTime.MinValue and an IsDeleted of false until a caller assigns them.
    /// </summary>
    public class MyInventoryList
    {
        private int myInventoryListID;
        public int MyInventoryListID
        {
            get { return myInventoryListID; }
            set { myInventoryListID = value; }
        }


        private string myInventoryListName;
        public string MyInventoryListName
        {
            get { return myInventoryListName; }
            set { myInventoryListName = value; }
        }

        private int myInventoryListModuleID;
        public int MyInventoryListModuleID
        {
            get { return myInventoryListModuleID; }
            set { myInventoryListModuleID = value; }
        }

        private string myInventoryListImageFileName;
        public string MyInventoryListImageFileName
        {
            get { return myInventoryListImageFileName; }
            set { myInventoryListImageFileName = value; }
        }

        /// <summary>
        /// The embedded image is kept as a string, separate from the image file name, and the class
        /// imposes no encoding or length on it.
        /// </summary>
        private string myInventoryListEmbeddedImage;
        public string MyInventoryListEmbeddedImage
        {
            get { return myInventoryListEmbeddedImage; }
            set { myInventoryListEmbeddedImage = value; }
        }

        private DateTime myInventoryListLastUpdated;
        public DateTime MyInventoryListLastUpdated
        {
            get { return myInventoryListLastUpdated; }
            set { myInventoryListLastUpdated = value; }
        }

        /// <summary>
        /// Deletion is represented by this boolean flag, and nothing in this class filters or acts
        /// on it.
        /// </summary>
        private bool myInventoryListIsDeleted;
        public bool MyInventoryListIsDeleted
        {
            get { return myInventoryListIsDeleted; }
            set { myInventoryListIsDeleted = value; }
        }


        private string myInventoryListNotes;
        public string MyInventoryListNotes
        {
            get { return myInventoryListNotes; }
            set { myInventoryListNotes = value; }
        }

        private string myInventoryListSort;
        public string MyInventoryListSort
        {
            get { return myInventoryListSort; }
            set { myInventoryListSort = value; }
        }

    }
}
