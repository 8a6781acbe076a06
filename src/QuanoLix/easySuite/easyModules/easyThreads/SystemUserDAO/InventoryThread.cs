/*
 * Holds one inventory thread record as a mutable bag of values, where each public property reads
 * and writes its own private field with no checks, so callers fill it field by field and read it
 * back later.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    public class InventoryThread
    {
        //int
        int inventoryThreadID, inventoryThreadRowNumber, inventoryThreadInventoryID, inventoryThreadBrandID, inventoryThreadThreadID;

        //string
        string inventoryThreadInventoryName, inventoryThreadBrandName, inventoryThreadThreadName, inventoryThreadAmount, inventoryThreadLocation, inventoryThreadNotes;

        /// <summary>
        /// Leaves every field at its default, so the five ints start at 0 and the six strings at
        /// null until set; readers should check the names for null before use.
        /// </summary>
        public InventoryThread()
        {

        }

        /// <summary>
        /// The setter accepts any int, including zero or negative, and nothing ties this value to
        /// InventoryThreadRowNumber.
        /// </summary>
        public int InventoryThreadID
        {
            get
            {
                return inventoryThreadID;
            }
            set
            {
                inventoryThreadID = value;
            }
        }

        /// <summary>
        /// Stored apart from InventoryThreadID, so the two can differ; no ordering or range is
        /// enforced.
        /// </summary>
        public int InventoryThreadRowNumber
        {
            get
            {
                return inventoryThreadRowNumber;
            }
            set
            {
                inventoryThreadRowNumber = value;
            }
        }

        /// <summary>
        /// Kept independently of InventoryThreadInventoryName, so changing the ID leaves the name
        /// as it was; the brand and thread ID and name pairs behave the same.
        /// </summary>
        public int InventoryThreadInventoryID
        {
            get
            {
                return inventoryThreadInventoryID;
            }
            set
            {
                inventoryThreadInventoryID = value;
            }
        }

        public string InventoryThreadInventoryName
        {
            get
            {
                return inventoryThreadInventoryName;
            }
            set
            {
                inventoryThreadInventoryName = value;
            }
        }

        public int InventoryThreadBrandID
        {
            get
            {
                return inventoryThreadBrandID;
            }
            set
            {
                inventoryThreadBrandID = value;
            }
        }

        public string InventoryThreadBrandName
        {
            get
            {
                return inventoryThreadBrandName;
            }
            set
            {
                inventoryThreadBrandName = value;
            }
        }

        public int InventoryThreadThreadID
        {
            get
            {
                return inventoryThreadThreadID;
            }
            set
            {
                inventoryThreadThreadID = value;
            }
        }

        public string InventoryThreadThreadName
        {
            get
            {
                return inventoryThreadThreadName;
            }
            set
            {
                inventoryThreadThreadName = value;
            }
        }

        /// <summary>
        /// The amount is held as text, so no parsing, range check or arithmetic happens here; "12"
        /// stays a string, and null or empty input is stored as given.
        /// </summary>
        public string InventoryThreadAmount
        {
            get
            {
                return inventoryThreadAmount;
            }
            set
            {
                inventoryThreadAmount = value;
            }
        }

        public string InventoryThreadLocation
        {
            get
            {
                return inventoryThreadLocation;
            }
            set
            {
                inventoryThreadLocation = value;
            }
        }

        /// <summary>
        /// Like the other strings, the notes may be null or empty, and the setter stores whatever
        /// it is given.
        /// </summary>
        public string InventoryThreadNotes
        {
            get
            {
                return inventoryThreadNotes;
            }
            set
            {
                inventoryThreadNotes = value;
            }
        }
    }
}
