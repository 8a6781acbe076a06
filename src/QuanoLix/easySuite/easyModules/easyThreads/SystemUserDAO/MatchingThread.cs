/*
 * Holds one matching thread record as plain get/set properties over private fields, covering
 * brand, thread, color family, inventory details and a deleted flag. There is no logic or
 * validation: every setter stores its value as given, and unset fields keep their default values.
 */
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    public class MatchingThread
    {
        private int matchingThreadID;
        private int matchingThreadBrandID;
        private string matchingThreadBrandName;
        private int matchingThreadThreadID;
        private string matchingThreadThreadSwatch;
        private string matchingThreadThreadColor;
        private string matchingThreadThreadName;
        /// <summary>
        /// The color family ID is kept as a string, unlike the integer brand and thread IDs, so
        /// callers must convert it themselves.
        /// </summary>
        private string matchingThreadThreadColorFamilyID;
        private string matchingThreadThreadColorFamilyName;
        /// <summary>
        /// The in-inventory flag is stored as text, while the deleted flag below is a real bool.
        /// </summary>
        private string matchingThreadThreadIsInInventory;
        /// <summary>
        /// Amount, location and notes are all free strings, so any numeric amount must be parsed by
        /// the caller.
        /// </summary>
        private string matchingThreadInventoryAmount;
        private string matchingThreadInventoryLocation;
        private string matchingThreadInventoryNotes;
        private bool matchingThreadIsDeleted;

        /// <summary>
        /// The constructor sets nothing, so the integer IDs start at zero, the strings at null and
        /// the deleted flag at false.
        /// </summary>
        public MatchingThread()
        {
        }

        public int MatchingThreadID
        {
            get { return matchingThreadID; }
            set { matchingThreadID = value; }
        }

        public int MatchingThreadBrandID
        {
            get { return matchingThreadBrandID; }
            set { matchingThreadBrandID = value; }
        }

        public string MatchingThreadBrandName
        {
            get { return matchingThreadBrandName; }
            set { matchingThreadBrandName = value; }
        }

        public int MatchingThreadThreadID
        {
            get { return matchingThreadThreadID; }
            set { matchingThreadThreadID = value; }
        }

        public string MatchingThreadThreadSwatch
        {
            get { return matchingThreadThreadSwatch; }
            set { matchingThreadThreadSwatch = value; }
        }

        public string MatchingThreadThreadColor
        {
            get { return matchingThreadThreadColor; }
            set { matchingThreadThreadColor = value; }
        }

        public string MatchingThreadThreadName
        {
            get { return matchingThreadThreadName; }
            set { matchingThreadThreadName = value; }
        }

        public string MatchingThreadThreadColorFamilyID
        {
            get { return matchingThreadThreadColorFamilyID; }
            set { matchingThreadThreadColorFamilyID = value; }
        }

        public string MatchingThreadThreadColorFamilyName
        {
            get { return matchingThreadThreadColorFamilyName; }
            set { matchingThreadThreadColorFamilyName = value; }
        }

        public string MatchingThreadThreadIsInInventory
        {
            get { return matchingThreadThreadIsInInventory; }
            set { matchingThreadThreadIsInInventory = value; }
        }

        public string MatchingThreadInventoryAmount
        {
            get { return matchingThreadInventoryAmount; }
            set { matchingThreadInventoryAmount = value; }
        }

        public string MatchingThreadInventoryLocation
        {
            get { return matchingThreadInventoryLocation; }
            set { matchingThreadInventoryLocation = value; }
        }

        public string MatchingThreadInventoryNotes
        {
            get { return matchingThreadInventoryNotes; }
            set { matchingThreadInventoryNotes = value; }
        }

        public bool MatchingThreadIsDeleted
        {
            get { return matchingThreadIsDeleted; }
            set { matchingThreadIsDeleted = value; }
        }

    }
}
