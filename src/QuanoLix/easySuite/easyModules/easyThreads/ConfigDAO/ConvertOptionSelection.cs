/*
 * Holds one set of thread conversion options as typed fields and moves them to and from a
 * key/value settings table read through ConvertOptionSelections. Load fetches every row and, for
 * each row whose KEYNAME equals one of the FIELD_ key strings, parses KEYVALUE into the matching
 * field. Save fetches the table again, writes each field into the row with the matching name, and
 * hands the whole table to ConvertOptionSelections.Save. Both methods touch only keys that already
 * have a row, so a key missing from the store is neither read nor created, and its field keeps its
 * current value.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO
{
    /// <summary>
    /// The properties read and write the fields directly, so setting one changes nothing in the
    /// store until Save is called. A new instance holds 0, false and null until Load fills whatever
    /// keys the table has.
    /// </summary>
    public class ConvertOptionSelection
    {
        #region File header
        private const string MODULENAME = "ConvertOptionSelection.cs";
        #endregion

        #region Member fields area
        private int threadBrandID;
        private int threadBrandTypeID;
        private int threadBrandWeightID;
        private int threadBrandSpoolID;
        private int threadColorFamilyID;
        private bool matchEachThreadColorFamily;
        private bool includeVariegatedThread;
        private int select;
        private bool showOnlyInventory;
        private string inventoryChartIDs;
        private bool sourceForMatch;
        private decimal matchingPercentage;
        private bool limitMatches;
        private int maxMatches;
        private bool useMyFavoritesFirst;
        private string favoriteChartIDs;
        private bool rememberSettings;
        private bool advanced;
        /// <summary>
        /// The FIELD_ strings from THREADBRANDID onward are KEYNAME values looked up in the table.
        /// They are compared with C# string ==, which is ordinal and case-sensitive, so each must
        /// match the stored name exactly. FIELD_KEYNAME and FIELD_KEYVALUE name the two columns
        /// instead.
        /// </summary>
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";
        public readonly string FIELD_THREADBRANDID = "THREADBRANDID";
        public readonly string FIELD_THREADBRANDTYPEID = "THREADBRANDTYPEID";
        public readonly string FIELD_THREADBRANDWEIGHTID = "THREADBRANDWEIGHTID";
        public readonly string FIELD_THREADBRANDSPOOLID = "THREADBRANDSPOOLID";
        public readonly string FIELD_THREADCOLORFAMILYID = "THREADCOLORFAMILYID";
        public readonly string FIELD_MATCHEACHTHREADCOLORFAMILY = "MATCHEACHTHREADCOLORFAMILY";
        public readonly string FIELD_INCLUDEVARIEGATEDTHREAD = "INCLUDEVARIEGATEDTHREAD";
        public readonly string FIELD_SELECT = "SELECT";
        public readonly string FIELD_SHOWONLYINVENTORY = "SHOWONLYINVENTORY";
        public readonly string FIELD_INVENTORYCHARTIDS = "INVENTORYCHARTIDS";
        public readonly string FIELD_SOURCEFORMATCH = "SOURCEFORMATCH";
        public readonly string FIELD_MATCHINGPERCENTAGE = "MATCHINGPERCENTAGE";
        public readonly string FIELD_LIMITMATCHES = "LIMITMATCHES";
        public readonly string FIELD_MAXMATCHES = "MAXMATCHES";
        public readonly string FIELD_USEMYFAVORITESFIRST = "USEMYFAVORITESFIRST";
        public readonly string FIELD_FAVORITECHARTIDS = "FAVORITECHARTIDS";
        public readonly string FIELD_REMEMBERSETTINGS = "REMEMBERSETTINGS";
        public readonly string FIELD_ADVANCED = "ADVANCED";
        #endregion

        #region Constructor, destructor area
        public ConvertOptionSelection()
        {
        }
        #endregion

        #region Properties area
        public int ThreadBrandID
        {
            get { return threadBrandID; }
            set { threadBrandID = value; }
        }
        public int ThreadBrandTypeID
        {
            get { return threadBrandTypeID; }
            set { threadBrandTypeID = value; }
        }
        public int ThreadBrandWeightID
        {
            get { return threadBrandWeightID; }
            set { threadBrandWeightID = value; }
        }
        public int ThreadBrandSpoolID
        {
            get { return threadBrandSpoolID; }
            set { threadBrandSpoolID = value; }
        }
        public int ThreadColorFamilyID
        {
            get { return threadColorFamilyID; }
            set { threadColorFamilyID = value; }
        }
        public bool MatchEachThreadColorFamily
        {
            get { return matchEachThreadColorFamily; }
            set { matchEachThreadColorFamily = value; }
        }
        public bool IncludeVariegatedThread
        {
            get { return includeVariegatedThread; }
            set { includeVariegatedThread = value; }
        }
        public int Select
        {
            get { return select; }
            set { select = value; }
        }
        public bool ShowOnlyInventory
        {
            get { return showOnlyInventory; }
            set { showOnlyInventory = value; }
        }
        public string InventoryChartIDs
        {
            get { return inventoryChartIDs; }
            set { inventoryChartIDs = value; }
        }
        public bool SourceForMatch
        {
            get { return sourceForMatch; }
            set { sourceForMatch = value; }
        }
        public decimal MatchingPercentage
        {
            get { return matchingPercentage; }
            set { matchingPercentage = value; }
        }
        public bool LimitMatches
        {
            get { return limitMatches; }
            set { limitMatches = value; }
        }
        public int MaxMatches
        {
            get { return maxMatches; }
            set { maxMatches = value; }
        }
        public bool UseMyFavoritesFirst
        {
            get { return useMyFavoritesFirst; }
            set { useMyFavoritesFirst = value; }
        }
        public string FavoriteChartIDs
        {
            get { return favoriteChartIDs; }
            set { favoriteChartIDs = value; }
        }
        public bool RememberSettings
        {
            get { return rememberSettings; }
            set { rememberSettings = value; }
        }
        public bool Advanced
        {
            get { return advanced; }
            set { advanced = value; }
        }
        #endregion

        #region Load, Save area
        /// <summary>
        /// Returns true whenever it finishes, and a failure surfaces as an exception instead. For
        /// example, Convert.ToInt32 throws when a numeric key holds empty or non-numeric text, and
        /// a DBNull value becomes empty text through ToString. Only the rows are read here, and
        /// nothing is written back.
        /// </summary>
        public bool Load()
        {
            easyThreadsConfigDAO_Handler easyThreadsConfigDAO_handler = new easyThreadsConfigDAO_Handler();

            ConvertOptionSelections convertOptionSelections = new ConvertOptionSelections();
            DataTable dataTable = convertOptionSelections.Load();

            // Each row is tested against every key instead of stopping at the first hit. If the
            // store holds two rows with the same KEYNAME, the later row in table order sets the
            // field.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_THREADBRANDID)
                {
                    threadBrandID = Convert.ToInt32(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_THREADBRANDTYPEID)
                {
                    threadBrandTypeID = Convert.ToInt32(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_THREADBRANDWEIGHTID)
                {
                    threadBrandWeightID = Convert.ToInt32(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_THREADBRANDSPOOLID)
                {
                    threadBrandSpoolID = Convert.ToInt32(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_THREADCOLORFAMILYID)
                {
                    threadColorFamilyID = Convert.ToInt32(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_MATCHEACHTHREADCOLORFAMILY)
                {
                    matchEachThreadColorFamily = 
                        easyThreadsConfigDAO_handler.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()); ;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_INCLUDEVARIEGATEDTHREAD)
                {
                    includeVariegatedThread =
                        easyThreadsConfigDAO_handler.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_SELECT)
                {
                    // The stored text goes through a boolean before it becomes an int, so only the
                    // two values ConvertBooleanToInt gives for true and false can be loaded into
                    // select.
                    select = easyThreadsConfigDAO_handler.ConvertBooleanToInt(
                        easyThreadsConfigDAO_handler.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString()));
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_SHOWONLYINVENTORY)
                {
                    showOnlyInventory = 
                        easyThreadsConfigDAO_handler.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_INVENTORYCHARTIDS)
                {
                    // Text keys are copied as stored, with no parsing. An empty or DBNull value
                    // gives an empty string here, not null.
                    inventoryChartIDs = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_SOURCEFORMATCH)
                {
                    sourceForMatch = 
                        easyThreadsConfigDAO_handler.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_MATCHINGPERCENTAGE)
                {
                    // Convert.ToDecimal with no format provider parses with the current culture,
                    // so the decimal separator in the stored text must match the machine's
                    // culture. For example, "12.5" reads as 12.5 only under a culture that uses a
                    // dot.
                    matchingPercentage = Convert.ToDecimal(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LIMITMATCHES)
                {
                    limitMatches = easyThreadsConfigDAO_handler.ConvertStringToBoolean(
                        dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_MAXMATCHES)
                {
                    maxMatches = Convert.ToInt32(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_USEMYFAVORITESFIRST)
                {
                    useMyFavoritesFirst = easyThreadsConfigDAO_handler.ConvertStringToBoolean(
                        dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FAVORITECHARTIDS)
                {
                    favoriteChartIDs = dataRow[FIELD_KEYVALUE].ToString();
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_REMEMBERSETTINGS)
                {
                    rememberSettings = 
                        easyThreadsConfigDAO_handler.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString());
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_ADVANCED)
                {
                    advanced = 
                        easyThreadsConfigDAO_handler.ConvertStringToBoolean(dataRow[FIELD_KEYVALUE].ToString());
                }
            }
            convertOptionSelections = null;
            dataTable = null;

            easyThreadsConfigDAO_handler = null;
            return true;
        }
        /// <summary>
        /// Reloads the table instead of reusing the one Load read, so the write starts from the
        /// store's current rows, which ConvertOptionSelections.Load leaves with changes accepted.
        /// The field assignments below are then the table's only pending edits. The result is
        /// whatever ConvertOptionSelections.Save reports.
        /// </summary>
        public bool Save()
        {
            bool saved = false;
            easyThreadsConfigDAO_Handler easyThreadsConfigDAO_handler =
                new easyThreadsConfigDAO_Handler();

            #region Fetch DataRows array
            ConvertOptionSelections convertOptionSelections = new ConvertOptionSelections();
            DataTable dataTable = convertOptionSelections.Load();

            // Rows whose KEYNAME matches no FIELD_ key are left as they are and still go back with
            // the table. Fields with no matching row are not saved, because nothing here adds
            // rows.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_THREADBRANDID)
                {
                    // Values are assigned as int, bool, decimal or string objects, and the
                    // KEYVALUE column's own type decides how they are held. Whatever ends up
                    // stored has to parse back through the matching conversion in Load.
                    dataRow[FIELD_KEYVALUE] = threadBrandID;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_THREADBRANDTYPEID)
                {
                    dataRow[FIELD_KEYVALUE] = threadBrandTypeID;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_THREADBRANDWEIGHTID)
                {
                    dataRow[FIELD_KEYVALUE] = threadBrandWeightID;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_THREADBRANDSPOOLID)
                {
                    dataRow[FIELD_KEYVALUE] = threadBrandSpoolID;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_THREADCOLORFAMILYID)
                {
                    dataRow[FIELD_KEYVALUE] = threadColorFamilyID;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_MATCHEACHTHREADCOLORFAMILY)
                {
                    dataRow[FIELD_KEYVALUE] = matchEachThreadColorFamily;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_INCLUDEVARIEGATEDTHREAD)
                {
                    dataRow[FIELD_KEYVALUE] = includeVariegatedThread;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_SELECT)
                {
                    // Written as its int value, although Load reads this key back through the
                    // boolean conversion.
                    dataRow[FIELD_KEYVALUE] = select;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_SHOWONLYINVENTORY)
                {
                    dataRow[FIELD_KEYVALUE] = showOnlyInventory;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_INVENTORYCHARTIDS)
                {
                    dataRow[FIELD_KEYVALUE] = inventoryChartIDs;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_SOURCEFORMATCH)
                {
                    dataRow[FIELD_KEYVALUE] = sourceForMatch;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_MATCHINGPERCENTAGE)
                {
                    dataRow[FIELD_KEYVALUE] = matchingPercentage;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_LIMITMATCHES)
                {
                    dataRow[FIELD_KEYVALUE] = limitMatches;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_MAXMATCHES)
                {
                    dataRow[FIELD_KEYVALUE] = maxMatches;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_USEMYFAVORITESFIRST)
                {
                    dataRow[FIELD_KEYVALUE] = useMyFavoritesFirst;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_FAVORITECHARTIDS)
                {
                    dataRow[FIELD_KEYVALUE] = favoriteChartIDs;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_REMEMBERSETTINGS)
                {
                    dataRow[FIELD_KEYVALUE] = rememberSettings;
                }
                if (dataRow[FIELD_KEYNAME].ToString() == FIELD_ADVANCED)
                {
                    dataRow[FIELD_KEYVALUE] = advanced;
                }
            }
            #endregion

            // ConvertOptionSelections.Save caches the filled table and then delegates the write,
            // so saved stays false unless that call reports success.
            saved = convertOptionSelections.Save(dataTable);
            convertOptionSelections = null;
            dataTable = null;

            easyThreadsConfigDAO_handler = null;
            return saved;
        }
        #endregion
    }
}
