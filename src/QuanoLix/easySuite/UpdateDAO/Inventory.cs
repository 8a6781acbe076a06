/*
 * Holds one inventory record as plain get and set properties, with no checks, loading or saving;
 * its seven values match the columns Inventories selects, apart from the deleted flag.
 */
using System;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.UpdateDAO
{

    /// <summary>
    /// Summary description for INVENTORY.
    /// </summary>
    public class Inventory
    {
        /// <summary>
        /// Until they are set, the ID is 0, the strings are null and inventoryLastUpdated is
        /// DateTime.MinValue.
        /// </summary>
        private int inventoryID;
        private string inventoryName;
        private string inventoryImageFileName;
        private string inventoryEmbeddedImage;
        private DateTime inventoryLastUpdated;
        private string inventoryNotes;
        private string inventorySort;

        /// <summary>
        /// Summary description for INVENTORY.
        /// </summary>
        public Inventory()
        {
        }

        /// <summary>
        /// Setters store any value as given, including zero or negative IDs and null strings.
        /// </summary>
        public int InventoryID
        {
            get { return this.inventoryID; }
            set { this.inventoryID = value; }
        }
        public string InventoryName
        {
            get { return this.inventoryName; }
            set { this.inventoryName = value; }
        }
        public string InventoryImageFileName
        {
            get { return this.inventoryImageFileName; }
            set { this.inventoryImageFileName = value; }
        }
        public string InventoryEmbeddedImage
        {
            get { return this.inventoryEmbeddedImage; }
            set { this.inventoryEmbeddedImage = value; }
        }
        public DateTime InventoryLastUpdated
        {
            get { return this.inventoryLastUpdated; }
            set { this.inventoryLastUpdated = value; }
        }
        public string InventoryNotes
        {
            get { return this.inventoryNotes; }
            set { this.inventoryNotes = value; }
        }
        public string InventorySort
        {
            get { return this.inventorySort; }
            set { this.inventorySort = value; }
        }
    }
}
