/*
 * Carries one thread record as a plain set of get/set properties, each backed by its own private
 * field, with no validation, conversion or logic linking one value to another.
 */
namespace QuanoLix.easySuite.UpdateDAO
{
    public class Thread
    {
        /// <summary>
        /// The three id fields start at 0 until set, and nothing here checks that an id is positive
        /// or unique.
        /// </summary>
        private int threadID;
        private int threadBrandID;
        /// <summary>
        /// Each brand and color family name is stored beside its id, and nothing here keeps the
        /// name in step with the id.
        /// </summary>
        private string threadBrandName;
        private int threadColorFamilyID;
        private string threadColorFamilyName;
        private string threadName;
        private string threadColor;
        /// <summary>
        /// No range check is applied to red, green or blue, so any int is stored unchanged.
        /// </summary>
        private int red;
        private int green;
        private int blue;
        private bool threadIsVariegated;
        private string threadSwatch;
        /// <summary>
        /// Setting this flag only changes the stored value; it removes nothing by itself.
        /// </summary>
        private bool threadIsDeleted;

        /// <summary>
        /// Leaves every field at its default: 0 for ints, false for bools, null for strings.
        /// </summary>
        public Thread()
        {

        }

        public int ThreadID
        {
            get { return threadID; }
            set { threadID = value; }
        }

        public int ThreadBrandID
        {
            get { return threadBrandID; }
            set { threadBrandID = value; }
        }

        public string ThreadBrandName
        {
            get { return threadBrandName; }
            set { threadBrandName = value; }
        }

        public int ThreadColorFamilyID
        {
            get { return threadColorFamilyID; }
            set { threadColorFamilyID = value; }
        }

        public string ThreadColorFamilyName
        {
            get { return threadColorFamilyName; }
            set { threadColorFamilyName = value; }
        }

        public string ThreadName
        {
            get { return threadName; }
            set { threadName = value; }
        }

        public string ThreadColor
        {
            get { return threadColor; }
            set { threadColor = value; }
        }

        public int Red
        {
            get { return red; }
            set { red = value; }
        }

        public int Green
        {
            get { return green; }
            set { green = value; }
        }

        public int Blue
        {
            get { return blue; }
            set { blue = value; }
        }

        public bool ThreadIsVariegated
        {
            get { return threadIsVariegated; }
            set { threadIsVariegated = value; }
        }

        public string ThreadSwatch
        {
            get { return threadSwatch; }
            set { threadSwatch = value; }
        }

        public bool ThreadIsDeleted
        {
            get { return threadIsDeleted; }
            set { threadIsDeleted = value; }
        }
    }
}
