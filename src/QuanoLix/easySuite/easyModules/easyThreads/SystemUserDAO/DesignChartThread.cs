/*
 * Holds one design chart thread record as plain mutable values: a design chart reference, a thread
 * with its brand and descriptive fields, and a second, parallel set of the same thread fields
 * under the Match prefix. Each property reads and writes its own private field directly, so
 * callers can fill and read the object in any order.
 */
using System;
using System.Data.SqlClient;
using SDS = QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;


namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// The class declares no constructor, so a new instance starts with every Int32 at 0 and every
    /// String at null until assigned; code reading the names should allow for null.
    /// </summary>
    public class DesignChartThread
    {
        #region Variables
        private Int32 designChartThreadID;
        /// <summary>
        /// The design chart ID and name are stored side by side, but nothing links them, so setting
        /// one never updates the other.
        /// </summary>
        private Int32 designChartThreadDesignChartID;
        private String designChartThreadDesignChartName;
        /// <summary>
        /// Brand ID and name, thread ID, swatch, color, name and color family together describe the
        /// first thread.
        /// </summary>
        private Int32 designChartThreadBrandID;
        private String designChartThreadBrandName;
        private Int32 designChartThreadThreadID;
        private String designChartThreadThreadSwatch;
        private String designChartThreadThreadColor;
        private String designChartThreadThreadName;
        private String designChartThreadThreadColorFamilyName;
        /// <summary>
        /// From here on the fields mirror the first thread's set one for one under the Match
        /// prefix; they are separate values, not derived from the first set.
        /// </summary>
        private Int32 designChartThreadMatchBrandID;
        private String designChartThreadMatchBrandName;
        private Int32 designChartThreadMatchThreadID;
        private String designChartThreadMatchThreadSwatch;
        private String designChartThreadMatchThreadColor;
        private String designChartThreadMatchThreadName;
        private String designChartThreadMatchThreadColorFamilyName;
        #endregion
        #region Properties
        /// <summary>
        /// Each property is a direct pass-through to its field with no validation, so negative IDs
        /// or empty strings are stored as given.
        /// </summary>
        public Int32 DesignChartThreadID{ get { return designChartThreadID; } set { designChartThreadID = value; } }
        public Int32 DesignChartThreadDesignChartID{ get { return designChartThreadDesignChartID; } set { designChartThreadDesignChartID = value; } }
        public String DesignChartThreadDesignChartName{ get { return designChartThreadDesignChartName; } set { designChartThreadDesignChartName = value; } }
        public Int32 DesignChartThreadBrandID{ get { return designChartThreadBrandID; } set { designChartThreadBrandID = value; } }
        public String DesignChartThreadBrandName{ get { return designChartThreadBrandName; } set { designChartThreadBrandName = value; } }
        public Int32 DesignChartThreadThreadID{ get { return designChartThreadThreadID; } set { designChartThreadThreadID = value; } }
        public String DesignChartThreadThreadSwatch{ get { return designChartThreadThreadSwatch; } set { designChartThreadThreadSwatch = value; } }
        public String DesignChartThreadThreadColor{ get { return designChartThreadThreadColor; } set { designChartThreadThreadColor = value; } }
        public String DesignChartThreadThreadName{ get { return designChartThreadThreadName; } set { designChartThreadThreadName = value; } }
        public String DesignChartThreadThreadColorFamilyName { get { return designChartThreadThreadColorFamilyName; } set { designChartThreadThreadColorFamilyName = value; } }
        public Int32 DesignChartThreadMatchBrandID{ get { return designChartThreadMatchBrandID; } set { designChartThreadMatchBrandID = value; } }
        public String DesignChartThreadMatchBrandName{ get { return designChartThreadMatchBrandName; } set { designChartThreadMatchBrandName = value; } }
        public Int32 DesignChartThreadMatchThreadID{ get { return designChartThreadMatchThreadID; } set { designChartThreadMatchThreadID = value; } }
        public String DesignChartThreadMatchThreadSwatch{ get { return designChartThreadMatchThreadSwatch; } set { designChartThreadMatchThreadSwatch = value; } }
        public String DesignChartThreadMatchThreadColor{ get { return designChartThreadMatchThreadColor; } set { designChartThreadMatchThreadColor = value; } }
        public String DesignChartThreadMatchThreadName{ get { return designChartThreadMatchThreadName; } set { designChartThreadMatchThreadName = value; } }
        /// <summary>
        /// Last member of the Match set; it pairs with DesignChartThreadThreadColorFamilyName
        /// above.
        /// </summary>
        public String DesignChartThreadMatchThreadColorFamilyName { get { return designChartThreadMatchThreadColorFamilyName; } set { designChartThreadMatchThreadColorFamilyName = value; } }

        #endregion
    }
}
