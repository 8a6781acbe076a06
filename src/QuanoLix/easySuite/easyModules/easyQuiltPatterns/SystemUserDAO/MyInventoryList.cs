/*
 * Holds one inventory list record as plain values: its ID, name, owning module ID, image as a file
 * name or embedded string, notes, sort value, last-updated time and deleted flag. Each property
 * simply reads or writes its backing field, with no validation or change tracking.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    public class MyInventoryList
    {
        private int myInventoryListID;
        private string myInventoryListName;
        /// <summary>
        /// Ties the list to a module by number only; no module object is held or checked here.
        /// </summary>
        private int myInventoryListModuleID;
        private string myInventoryListImageFileName;
        private string myInventoryListEmbeddedImage;
        private DateTime myInventoryListLastUpdated;
        private bool myInventoryListIsDeleted;
        private string myInventoryListNotes;
        /// <summary>
        /// Held as a string, so any ordering on it is by text, where "10" sorts before "9", unless
        /// the reader parses it first.
        /// </summary>
        private string myInventoryListSort;

        /// <summary>
        /// The constructor sets nothing: IDs start at 0, strings at null, LastUpdated at
        /// DateTime.MinValue and IsDeleted at false.
        /// </summary>
        public MyInventoryList()
        {
        }

        public int MyInventoryListID
        {
            get
            {
                return myInventoryListID;
            }
            set
            {
                myInventoryListID = value;
            }
        }

        public string MyInventoryListName
        {
            get
            {
                return myInventoryListName;
            }
            set
            {
                myInventoryListName = value;
            }
        }

        public int MyInventoryListModuleID
        {
            get
            {
                return myInventoryListModuleID;
            }
            set
            {
                myInventoryListModuleID = value;
            }
        }

        public string MyInventoryListImageFileName
        {
            get
            {
                return myInventoryListImageFileName;
            }
            set
            {
                myInventoryListImageFileName = value;
            }
        }

        public string MyInventoryListEmbeddedImage
        {
            get
            {
                return myInventoryListEmbeddedImage;
            }
            set
            {
                myInventoryListEmbeddedImage = value;
            }
        }

        public DateTime MyInventoryListLastUpdated
        {
            get
            {
                return myInventoryListLastUpdated;
            }
            set
            {
                myInventoryListLastUpdated = value;
            }
        }

        public string MyInventoryListNotes
        {
            get
            {
                return myInventoryListNotes;
            }
            set
            {
                myInventoryListNotes = value;
            }
        }

        public string MyInventoryListSort
        {
            get
            {
                return myInventoryListSort;
            }
            set
            {
                myInventoryListSort = value;
            }
        }

        public bool MyInventoryListIsDeleted
        {
            get
            {
                return myInventoryListIsDeleted;
            }
            set
            {
                myInventoryListIsDeleted = value;
            }
        }
    }
}
