/*
 * Holds one variegated colour record in memory as plain get/set properties over private fields,
 * with no validation or database access. Besides the colour, thread and colour-family IDs, it
 * keeps display names for the thread and the family, the red, green and blue values, a swatch
 * string and a deleted flag.
 */
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    public class Variegated
    {
        int colorID;
        int colorThreadID;
        string colorThreadName;
        int colorColorFamilyID;
        string colorColorFamilyName;
        /// <summary>
        /// The colour values are plain ints, and the setters accept any value without checking a
        /// range.
        /// </summary>
        int colorred;
        int colorgreen;
        int colorblue;
        string colorSwatch;
        /// <summary>
        /// A new instance starts with false here, zero in every ID and colour value, and null in
        /// each string field.
        /// </summary>
        bool colorIsDeleted;

        public Variegated()
        {
        }

        public int ColorID
        {
            get { return colorID; }
            set { colorID = value; }
        }

        public int ColorThreadID
        {
            get { return colorThreadID; }
            set { colorThreadID = value; }
        }

        public string ColorThreadName
        {
            get { return colorThreadName; }
            set { colorThreadName = value; }
        }

        public int ColorColorFamilyID
        {
            get { return colorColorFamilyID; }
            set { colorColorFamilyID = value; }
        }

        public string ColorColorFamilyName
        {
            get { return colorColorFamilyName; }
            set { colorColorFamilyName = value; }
        }

        public int ColorRed
        {
            get { return colorred; }
            set { colorred = value; }
        }

        public int ColorGreen
        {
            get { return colorgreen; }
            set { colorgreen = value; }
        }

        public int ColorBlue
        {
            get { return colorblue; }
            set { colorblue = value; }
        }

        public string ColorSwatch
        {
            get { return colorSwatch; }
            set { colorSwatch = value; }
        }

        public bool ColorIsDeleted
        {
            get { return colorIsDeleted; }
            set { colorIsDeleted = value; }
        }
    }
}
