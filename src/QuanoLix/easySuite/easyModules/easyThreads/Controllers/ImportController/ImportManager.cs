/*
 * Checks the chosen files, turns their contents into pairs of thread IDs, and adds those pairs to
 * a chart, a list or a brand. ReadThreads goes through the file names. It sends text files to
 * readTextFile, which resolves brand and thread names through findThread and GetBrandID. It sends
 * design files to readDesignFile, which matches each colour with findNearestThread. Both readers
 * append {threadID, matchThreadID} arrays to one shared list and update the importedCount and
 * notFoundCount fields. The list then goes to ImportIntoChart, ImportIntoInventory or
 * ImportIntoFavorites, while ImportIntoBrand reads designs itself. errorMessage, the counters and
 * the cached tables are fields shared across calls, so ReadThreads has to run before the import
 * methods that take its list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController
{
    /// <summary>
    /// Does the import wizard's work: checks the chosen files, reads the threads a file names (a
    /// thread list saved as text, or the colours of an embroidery design matched to a brand's
    /// threads) and adds them to a thread chart, an inventory list, a favourites list or a
    /// brand's threads. Progress is shown on the wizard's progress bar and label.
    /// </summary>
    public class ImportManager
    {
        #region Constants
        private const string MODULENAME = "ImportManager.cs";
        #endregion

        #region Enums
        /// <summary>
        /// The text file extensions the wizard imports; any other extension must be an embroidery
        /// design's.
        /// </summary>
        public enum FileExtension
        {
            /// <summary>
            /// The members are compared through ToString with GetExtension's lower-cased result, so
            /// their names must stay lower case for csv and txt files to be recognised.
            /// </summary>
            csv,
            txt
        }

        /// <summary>
        /// WindowsText is a thread list saved as text; Binary is an embroidery design file.
        /// </summary>
        public enum FileType
        {
            WindowsText,
            Binary
        }
        #endregion

        #region Variables
        public ErrorLogger errorLogger = new ErrorLogger();
        public easyModule currentModule;
        public int currentModuleID = 0;
        public OpenChartsManager openChartsManager;
        /// <summary>
        /// Owner window of the message boxes DisplayMessage shows; it stays null unless the longest
        /// constructor was used.
        /// </summary>
        public Form mdiParent;
        /// <summary>
        /// progressBar and labelCurrentProcess stay null when the constructor taking only a module
        /// ID was used; every progress method checks them before use.
        /// </summary>
        public ProgressBar progressBar;
        public Label labelCurrentProcess;

        /// <summary>
        /// ReadThreads clears this; readers and import methods overwrite it, so after a run of
        /// several files only the last problem text survives.
        /// </summary>
        public string errorMessage = "";
        /// <summary>
        /// Threads of the file that were found and imported, and lines or colours that were not.
        /// </summary>
        public int importedCount = 0;
        public int notFoundCount = 0;

        /// <summary>
        /// These are filled by SetDataTables. While they are null, GetBrandID loads the brands
        /// table and keeps it here, but GetManufacturerID, GetDefaultBrandName and
        /// HasIncludedBrands load a fresh copy on each call without storing it.
        /// </summary>
        public DataTable manufacturersDataTable;
        public DataTable brandsDataTable;
        /// <summary>
        /// Holds the inventories or favourites for the chart type, or null for any other chart
        /// type; the import methods load their own list tables rather than reading this one.
        /// </summary>
        public DataTable listDataTable;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves currentModuleID at 0 and openChartsManager and mdiParent null.
        /// </summary>
        public ImportManager(ProgressBar progressbar, Label labelcurrentprocess, easyModule currentmodule)
        {
            progressBar = progressbar;
            labelCurrentProcess = labelcurrentprocess;
            currentModule = currentmodule;
        }

        /// <summary>
        /// Without progress controls the progress methods only update nothing and pump messages, so
        /// this form suits non-visual use.
        /// </summary>
        public ImportManager(int moduleid, easyModule currentmodule)
        {
            currentModuleID = moduleid;
            currentModule = currentmodule;
        }

        /// <summary>
        /// Each longer constructor first runs the next shorter one and then sets its one extra
        /// field, so all shared fields are set the same way.
        /// </summary>
        public ImportManager(int moduleid, ProgressBar progressbar, Label labelcurrentprocess, easyModule currentmodule)
            : this(progressbar, labelcurrentprocess, currentmodule)
        {
            currentModuleID = moduleid;
        }

        public ImportManager(OpenChartsManager openchartsmanager, int moduleid, ProgressBar progressbar, Label labelcurrentprocess, easyModule currentmodule)
            : this(moduleid, progressbar, labelcurrentprocess, currentmodule)
        {
            openChartsManager = openchartsmanager;
        }

        public ImportManager(OpenChartsManager openchartsmanager, int moduleid, Form mdiparent, ProgressBar progressbar, Label labelcurrentprocess, easyModule currentmodule)
            : this(openchartsmanager, moduleid, progressbar, labelcurrentprocess, currentmodule)
        {
            mdiParent = mdiparent;
        }
        #endregion

        #region File Methods
        public bool IsExistingFile(string filePath)
        {
            // A null or empty path returns false without touching the disk; surrounding spaces are
            // trimmed only for the existence check.
            return !string.IsNullOrEmpty(filePath) && File.Exists(filePath.Trim());
        }

        /// <summary>
        /// The extension in lower case, without the dot; "" when there is none.
        /// </summary>
        public string GetExtension(string filePath)
        {
            string extension = "";
            if (!string.IsNullOrEmpty(filePath))
            {
                // The last dot decides, e.g. "rose.old.CSV " gives "csv" after the trailing space
                // is trimmed and the text lower-cased, and "name." gives "".
                int position = filePath.LastIndexOf(".");
                if (position >= 0)
                {
                    extension = filePath.Substring(position + 1).Trim().ToLower();
                }
            }
            return extension;
        }

        /// <summary>
        /// A csv or txt file, or a file with one of the embroidery design extensions.
        /// </summary>
        public bool IsLegalFileExtension(string filePath)
        {
            string extension = GetExtension(filePath);

            if (extension == FileExtension.csv.ToString() || extension == FileExtension.txt.ToString())
            {
                return true;
            }

            // Splitting on both ';' and ',' accepts the built "*.pes;*.dst" list; each pattern is
            // trimmed and stripped of leading '*' and '.', so "*.pes" becomes "pes". The extension
            // != "" test stops an extensionless file from matching the empty pattern that an empty
            // config ("*.") produces.
            foreach (string pattern in GetEmbroideryExtensionList().Split(';', ','))
            {
                if (pattern.Trim().TrimStart('*', '.').ToLower() == extension && extension != "")
                {
                    return true;
                }
            }

            return false;
        }

        public FileType GetFileType(string filePath, string extension)
        {
            // Only the extension decides the type: anything not csv or txt, including an empty
            // extension, is treated as an embroidery design.
            FileType fileType = FileType.Binary;
            if (extension == FileExtension.csv.ToString() || extension == FileExtension.txt.ToString())
            {
                fileType = FileType.WindowsText;
            }
            return fileType;
        }

        /// <summary>
        /// The embroidery design patterns the suite reads: the system config lists the extensions
        /// comma separated ("pes,dst"), which gives "*.pes;*.dst".
        /// </summary>
        public string GetEmbroideryExtensionList()
        {
            string extensions = "";
            if (currentModule != null && currentModule.systemConfig_System != null)
            {
                extensions = currentModule.systemConfig_System.Extension_EmbroideryFiles;
            }
            // Without a module or system config the extensions are "" and the result is just "*.",
            // which adds no usable pattern.
            return "*." + extensions.Replace(",", ";*.");
        }

        /// <summary>
        /// Asks for one or more files; their paths come back joined by commas, or "" when the
        /// dialog was cancelled.
        /// </summary>
        public string OpenFileDialog(string title, string filter)
        {
            CommonOpenDialogFunctions commonOpenDialogFunctions = new CommonOpenDialogFunctions(currentModule);
            string initialFolderPath = "";
            // The dialog starts in the folder last used for import or export, or in "" when there
            // are no preferences.
            if (currentModule != null && currentModule.modulePreference != null)
            {
                initialFolderPath = currentModule.modulePreference.LastDirectory_ImportExport;
            }

            string fileNames = commonOpenDialogFunctions.OpenAFileDialog(title, "csv", initialFolderPath, filter, true);
            commonOpenDialogFunctions = null;

            if (!string.IsNullOrEmpty(fileNames) && currentModule != null && currentModule.modulePreference != null)
            {
                // The paths come back comma-joined, so the folder of the first one is taken and
                // saved at once as the next starting folder; an empty folder leaves the preference
                // unchanged.
                string folder = Path.GetDirectoryName(fileNames.Split(',')[0]);
                if (!string.IsNullOrEmpty(folder))
                {
                    currentModule.modulePreference.LastDirectory_ImportExport = folder;
                    currentModule.modulePreference.Save();
                }
            }

            // A null from the dialog becomes "", so callers only need to test for the empty string
            // to detect a cancel.
            return (fileNames == null) ? "" : fileNames;
        }
        #endregion

        #region Names and Lookups
        public string GetProgramName()
        {
            string programName = "";
            if (currentModule != null && currentModule.moduleConfig_Module != null)
            {
                // Used as the message box title in DisplayMessage and inside the "no threads"
                // message of ReadThreads.
                programName = currentModule.moduleConfig_Module.ProgramName;
            }
            return programName;
        }

        public string GetModuleName(int moduleID)
        {
            string moduleName = "";
            QuanoLix.easySuite.ConfigDAO.Modules modules = new QuanoLix.easySuite.ConfigDAO.Modules();
            // An unknown ID or an empty result gives "".
            DataTable dataTable = modules.Load(moduleID);
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                moduleName = dataTable.Rows[0][modules.FIELD_MODULENAME].ToString();
            }
            modules = null;
            return moduleName;
        }

        /// <summary>
        /// Loads the manufacturers and brands the wizard's lists are filled from, and the lists
        /// (inventories or favourites) a file can be imported into.
        /// </summary>
        public bool SetDataTables(IChartView.ChartTypes chartType)
        {
            Manufacturers manufacturers = new Manufacturers();
            Brands brands = new Brands();
            // The return value depends only on these two tables; a null list table for Inventory
            // or Favorites still gives true.
            manufacturersDataTable = manufacturers.Load();
            brandsDataTable = brands.Load();

            switch (chartType)
            {
                case IChartView.ChartTypes.Inventory:
                    Inventories inventories = new Inventories();
                    listDataTable = inventories.Load();
                    break;
                case IChartView.ChartTypes.Favorites:
                    Favorites favorites = new Favorites();
                    listDataTable = favorites.Load();
                    break;
                default:
                    listDataTable = null;
                    break;
            }

            return manufacturersDataTable != null && brandsDataTable != null;
        }

        public int GetManufacturerID(string manufacturerName)
        {
            int manufacturerID = 0;
            Manufacturers manufacturers = new Manufacturers();
            // Uses the cached table when SetDataTables ran, otherwise loads one just for this
            // lookup; 0 means no manufacturer of that name was found.
            DataRow dataRow = manufacturers.Find(manufacturersDataTable ?? manufacturers.Load(), manufacturerName);
            if (dataRow != null)
            {
                manufacturerID = Convert.ToInt32(dataRow[manufacturers.FIELD_MANUFACTURERID].ToString());
            }
            manufacturers = null;
            return manufacturerID;
        }

        /// <summary>
        /// The brand with this name or display name.
        /// </summary>
        public int GetBrandID(string brandName)
        {
            int brandID = 0;
            Brands brands = new Brands();
            // This is the one lookup that keeps the table it loads, so the repeated calls
            // findThread makes for each line of a file share a single load.
            if (brandsDataTable == null)
            {
                brandsDataTable = brands.Load();
            }

            DataRow dataRow = brands.Find(brandsDataTable, brandName);
            if (dataRow == null && brandsDataTable != null && brandName != null)
            {
                // Falls back on the display name when Find gives no row. Quotes are doubled
                // because DataTable.Select parses an expression with quoted literals, e.g. A'B
                // becomes 'A''B'.
                DataRow[] rows = brandsDataTable.Select(brands.FIELD_BRANDDISPLAYNAME + " = '" + brandName.Replace("'", "''") + "'");
                if (rows.Length > 0)
                {
                    // When several brands share a display name, the first row Select returns is
                    // used.
                    dataRow = rows[0];
                }
            }
            if (dataRow != null)
            {
                brandID = Convert.ToInt32(dataRow[brands.FIELD_BRANDID].ToString());
            }
            brands = null;
            return brandID;
        }

        /// <summary>
        /// The display name of the brand the user chose as default in the preferences.
        /// </summary>
        public string GetDefaultBrandName()
        {
            string brandName = "";
            if (currentModule != null && currentModule.modulePreference != null)
            {
                Brands brands = new Brands();
                // Finds the row by ID; an unknown DefaultBrandID, or no module preferences, gives
                // "".
                DataRow dataRow = brands.Find(brandsDataTable ?? brands.Load(), currentModule.modulePreference.DefaultBrandID);
                if (dataRow != null)
                {
                    brandName = dataRow[brands.FIELD_BRANDDISPLAYNAME].ToString();
                }
                brands = null;
            }
            return brandName;
        }

        /// <summary>
        /// True when the manufacturer (or, for 0, any manufacturer) has a brand that takes part in
        /// matching.
        /// </summary>
        public bool HasIncludedBrands(int manufacturerID)
        {
            Brands brands = new Brands();
            DataTable dataTable = brandsDataTable ?? brands.Load();
            bool hasIncludedBrands = false;

            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Deleted rows are skipped because reading a field of a deleted DataRow throws
                    // an exception.
                    if (dataRow.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    // Both flags are read as text through ConvertToBoolean, which hands the cell's
                    // ToString to the DAO handler.
                    bool included = ConvertToBoolean(dataRow[brands.FIELD_BRANDISINCLUDED]);
                    bool deleted = ConvertToBoolean(dataRow[brands.FIELD_BRANDISDELETED]);
                    // Manufacturer IDs are compared as text, e.g. 7 matches a cell whose text is
                    // "7"; the first included, undeleted brand ends the search.
                    if (included && !deleted && (manufacturerID == 0 || dataRow[brands.FIELD_BRANDMANUFACTURERID].ToString() == manufacturerID.ToString()))
                    {
                        hasIncludedBrands = true;
                        break;
                    }
                }
            }

            brands = null;
            return hasIncludedBrands;
        }

        /// <summary>
        /// Adds a brand to the manufacturer and saves it; the type, weight and spool are given by
        /// the names of their category items.
        /// </summary>
        public bool AddBrand(int manufacturerID, string name, string displayName, string typeName, string weightName, string spoolName, string description, bool isIncluded)
        {
            easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();
            // Each category is looked up by its key first, then the item by name within that
            // category.
            int typeID = handler.GetCategoryItemID(handler.GetCategoryID("THREADTYPE"), typeName);
            int weightID = handler.GetCategoryItemID(handler.GetCategoryID("THREADWEIGHT"), weightName);
            int spoolID = handler.GetCategoryItemID(handler.GetCategoryID("THREADSPOOL"), spoolName);
            handler = null;

            Brands brands = new Brands();
            // The table is reloaded before adding, so the new row joins the current stored rows
            // rather than an older cached copy.
            brandsDataTable = brands.Load();
            bool isAdded = brands.Add(brandsDataTable, manufacturerID, name, displayName, typeID, weightID, spoolID, description, isIncluded);
            if (isAdded)
            {
                isAdded = brands.Save(brandsDataTable);
                // Reloaded after saving so the cache that GetBrandID and the others read holds the
                // brand as stored; the reload only happens when Add succeeded.
                brandsDataTable = brands.Load();
            }
            brands = null;

            return isAdded;
        }
        #endregion

        #region Import Methods
        /// <summary>
        /// Reads the threads of every file: the brand and thread of each line of a text file
        /// (the layout of the export: row, brand, thread colour, thread name, then the same three
        /// for a match), or each colour of an embroidery design matched to the nearest thread of
        /// brandID. Each thread found is handed to addThread with its match, if any.
        /// </summary>
        public List<int[]> ReadThreads(string[] fileNames, int brandID)
        {
            // Each entry is {threadID, matchThreadID}, where matchThreadID 0 means no match.
            List<int[]> threadPairs = new List<int[]>();
            // The counters and message are reset for every call; ImportIntoBrand adds to
            // importedCount without resetting it.
            importedCount = 0;
            notFoundCount = 0;
            errorMessage = "";

            foreach (string name in fileNames)
            {
                string fileName = name.Trim();
                // Blank names, e.g. from a trailing comma in the selection, are skipped.
                if (fileName == "")
                {
                    continue;
                }

                // The extension alone picks the reader, so any .csv or .txt goes to the text
                // reader whatever it contains.
                if (GetFileType(fileName, GetExtension(fileName)) == FileType.WindowsText)
                {
                    readTextFile(fileName, brandID, threadPairs);
                }
                else
                {
                    readDesignFile(fileName, brandID, threadPairs);
                }
            }

            // The general message is set only when no reader left a more specific one, e.g. when
            // files were read but no line matched a thread.
            if (threadPairs.Count == 0 && errorMessage == "")
            {
                errorMessage = "No threads of " + GetProgramName() + " were found in the file(s).";
            }

            return threadPairs;
        }

        private void readTextFile(string fileName, int brandID, List<int[]> threadPairs)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(fileName);
            }
            catch (Exception ex)
            {
                // A failed read stores the exception text and skips only this file; the remaining
                // files are still read.
                errorMessage = ex.Message;
                return;
            }

            // Tabs are used only for a .txt whose first line contains a tab, e.g. a .txt starting
            // "1\tBrand\t..." splits on tabs. Every .csv, and any other .txt, splits on commas.
            char delimiter = (GetExtension(fileName) == FileExtension.txt.ToString() && lines.Length > 0 && lines[0].IndexOf('\t') >= 0) ? '\t' : ',';

            // The bar gets one step per line, blank lines included, so it reaches its maximum as
            // the last line is read.
            InitializeProgressBar("Reading " + Path.GetFileName(fileName), 0, lines.Length, 1);
            foreach (string line in lines)
            {
                UpdateProgressBar("Reading " + Path.GetFileName(fileName));
                string[] fields = line.Split(delimiter);
                if (fields.Length == 0 || line.Trim() == "")
                {
                    continue;
                }

                // A leading row number is skipped; a heading line has no thread to find.
                int start = IsNumber(fields[0].Trim()) ? 1 : 0;
                // At least a brand and a colour must follow the optional number, e.g. "3,Brand"
                // leaves one field after the number and is skipped.
                if (fields.Length - start < 2)
                {
                    continue;
                }

                // The thread is looked for in the line's brand, falling back to brandID when that
                // field is blank or names no known brand.
                int threadID = findThread(getField(fields, start), getField(fields, start + 1), getField(fields, start + 2), brandID);
                int matchThreadID = 0;
                // The export writes each thread as brand, colour, name and colour family, so the
                // match begins after the thread's colour family.
                if (fields.Length - start >= 5)
                {
                    // E.g. "1,BrandA,1801,Red,Reds,BrandB,2001,Scarlet" gives start 1; 7 fields
                    // follow, so the match is read from fields 5 to 7. The fallback brand here is
                    // 0, so a match with a blank or unknown brand gives no match.
                    matchThreadID = findThread(getField(fields, start + 4), getField(fields, start + 5), getField(fields, start + 6), 0);
                }

                // A line whose own thread isn't found is dropped even when its match was found.
                if (threadID != 0)
                {
                    threadPairs.Add(new int[] { threadID, matchThreadID });
                    importedCount++;
                }
                else if (start == 1)
                {
                    notFoundCount++;
                }
            }
            TerminateProgressBar();
        }

        /// <summary>
        /// Reads the design's colours with the thumbnail control and takes, for each, the thread of
        /// the brand whose colour is nearest.
        /// </summary>
        private void readDesignFile(string fileName, int brandID, List<int[]> threadPairs)
        {
            if (brandID == 0)
            {
                errorMessage = "Select the brand whose threads the design's colours are matched to.";
                return;
            }

            Threads threads = new Threads();
            // The brand's threads are loaded once and reused for every colour of the design.
            DataTable brandThreads = threads.LoadByBrand(brandID);

            using (AxData7EmbThumbnailOCXLib.AxData7EmbThumbnail thumbnail = new AxData7EmbThumbnailOCXLib.AxData7EmbThumbnail())
            {
                ((System.ComponentModel.ISupportInitialize)thumbnail).BeginInit();
                ((System.ComponentModel.ISupportInitialize)thumbnail).EndInit();

                // A nonzero return from ShowDesign, or a colour count of zero or less, is treated
                // as unreadable. The return leaves the using block, which disposes the control,
                // and no pairs come from this file.
                if (thumbnail.ShowDesign(fileName) != 0 || thumbnail.Colours <= 0)
                {
                    errorMessage = "The colours of the design " + Path.GetFileName(fileName) + " could not be read.";
                    return;
                }

                InitializeProgressBar("Matching the colours of " + Path.GetFileName(fileName), 0, thumbnail.Colours, 1);
                for (short colour = 0; colour < thumbnail.Colours; colour++)
                {
                    UpdateProgressBar("Matching the colours of " + Path.GetFileName(fileName));
                    // ColourNumber is set before Red, Green and Blue are read, so each pass reads
                    // the colour at that position.
                    thumbnail.ColourNumber = colour;
                    int threadID = findNearestThread(brandThreads, thumbnail.Red, thumbnail.Green, thumbnail.Blue);
                    if (threadID != 0)
                    {
                        threadPairs.Add(new int[] { threadID, 0 });
                        importedCount++;
                    }
                    else
                    {
                        // Counted as not found only when findNearestThread gets no usable row,
                        // e.g. when the brand has no threads or none has an integer red value.
                        notFoundCount++;
                    }
                }
                TerminateProgressBar();
            }

            threads = null;
        }

        private int findNearestThread(DataTable brandThreads, int red, int green, int blue)
        {
            Threads threads = new Threads();
            int threadID = 0;
            // Starting at long.MaxValue means the first usable row always becomes the current
            // nearest.
            long nearest = long.MaxValue;

            if (brandThreads != null)
            {
                foreach (DataRow dataRow in brandThreads.Rows)
                {
                    // A row is usable when it is not deleted and its red value parses as an
                    // integer.
                    if (dataRow.RowState == DataRowState.Deleted || !IsNumber(dataRow[threads.FIELD_RED].ToString()))
                    {
                        continue;
                    }
                    long dr = Convert.ToInt32(dataRow[threads.FIELD_RED].ToString()) - red;
                    long dg = Convert.ToInt32(dataRow[threads.FIELD_GREEN].ToString()) - green;
                    long db = Convert.ToInt32(dataRow[threads.FIELD_BLUE].ToString()) - blue;
                    // The squared RGB distance, with no square root needed to compare. E.g. thread
                    // (255,0,0) against colour (250,10,0) gives 25 + 100 + 0 = 125.
                    long distance = dr * dr + dg * dg + db * db;
                    // The strict comparison keeps the first row on a tie.
                    if (distance < nearest)
                    {
                        nearest = distance;
                        threadID = Convert.ToInt32(dataRow[threads.FIELD_THREADID].ToString());
                    }
                }
            }

            threads = null;
            return threadID;
        }

        /// <summary>
        /// The thread of the named brand (or of defaultBrandID when the line names none) whose
        /// colour number or name is given; 0 when there is none.
        /// </summary>
        private int findThread(string brandName, string threadColor, string threadName, int defaultBrandID)
        {
            // E.g. with defaultBrandID 4, a blank brand or an unknown brand name both search brand
            // 4; with a default of 0 such lines find nothing.
            int brandID = (brandName != "") ? GetBrandID(brandName) : defaultBrandID;
            if (brandID == 0)
            {
                brandID = defaultBrandID;
            }
            if (brandID == 0 || (threadColor == "" && threadName == ""))
            {
                return 0;
            }

            Threads threads = new Threads();
            // The brand's threads are loaded anew on every call, which is once for each line and
            // once more for each match.
            DataTable dataTable = threads.LoadByBrand(brandID);
            int threadID = 0;

            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    if (dataRow.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    // The colour number takes precedence: the name is compared only when the
                    // colour field is empty. Both tests ignore case, and the first matching row is
                    // taken.
                    bool sameColor = threadColor != "" && string.Equals(dataRow[threads.FIELD_THREADCOLOR].ToString(), threadColor, StringComparison.OrdinalIgnoreCase);
                    bool sameName = threadColor == "" && string.Equals(dataRow[threads.FIELD_THREADNAME].ToString(), threadName, StringComparison.OrdinalIgnoreCase);
                    if (sameColor || sameName)
                    {
                        threadID = Convert.ToInt32(dataRow[threads.FIELD_THREADID].ToString());
                        break;
                    }
                }
            }

            threads = null;
            return threadID;
        }

        private string getField(string[] fields, int index)
        {
            // An index past the end gives "", so short lines read as blanks. A backslash before a
            // comma is removed, then spaces and surrounding quotes are trimmed, e.g. the tab-split
            // field ` "Red\,dark" ` gives `Red,dark`.
            return (index < fields.Length) ? fields[index].Replace("\\,", ",").Trim().Trim('"') : "";
        }

        /// <summary>
        /// Adds the threads to the grid of an open thread chart, each with its match.
        /// </summary>
        public bool ImportIntoChart(IChartView chartView, List<int[]> threadPairs)
        {
            bool success = false;

            if (chartView != null && chartView.currentDatagridView != null)
            {
                InitializeProgressBar("Adding the threads to " + chartView.Text, 0, threadPairs.Count, 1);
                foreach (int[] pair in threadPairs)
                {
                    UpdateProgressBar("Adding the threads to " + chartView.Text);
                    // The match goes to index Count - 1 of CurrentDataView, so it relies on AddRow
                    // having placed the new thread last in that view.
                    chartView.currentDatagridView.AddRow(pair[0]);
                    if (pair[1] != 0 && chartView.currentDatagridView.CurrentDataView != null)
                    {
                        chartView.currentDatagridView.AddMatch(chartView.currentDatagridView.CurrentDataView.Count - 1, pair[1]);
                    }
                }
                TerminateProgressBar();

                // The chart and its grid are both marked dirty so the additions show as unsaved;
                // nothing is saved here.
                chartView.SetAllDirtyFlag(true);
                chartView.currentDatagridView.IsDirty = true;
                success = true;
            }
            else
            {
                errorMessage = "There is no thread chart to import the threads into.";
            }

            return success;
        }

        /// <summary>
        /// Adds the threads (not those already on it) to the inventory list with this name, or
        /// to a new list of that name, and saves them.
        /// </summary>
        public bool ImportIntoInventory(string listName, List<int[]> threadPairs)
        {
            Inventories inventories = new Inventories();
            DataTable inventoriesDataTable = inventories.Load();
            // The list is found by name. A missing name creates a list with the current time and
            // empty fields, saves it, and reloads the table so Find returns the stored row with
            // its ID.
            DataRow listRow = inventories.Find(inventoriesDataTable, listName);
            if (listRow == null)
            {
                inventories.Add(inventoriesDataTable, listName, "", "", DateTime.Now, "", "");
                inventories.Save(inventoriesDataTable);
                inventoriesDataTable = inventories.Load();
                listRow = inventories.Find(inventoriesDataTable, listName);
            }
            // listRow can still be null here when the save failed or Find can't see the new list.
            if (listRow == null)
            {
                errorMessage = "The inventory list " + listName + " could not be made.";
                return false;
            }

            int inventoryID = Convert.ToInt32(listRow[inventories.FIELD_INVENTORYID].ToString());
            InventoryThreads inventoryThreads = new InventoryThreads();
            Threads threads = new Threads();
            DataTable inventoryThreadsDataTable = inventoryThreads.LoadByInventory(inventoryID);

            foreach (int[] pair in threadPairs)
            {
                // Threads already on the list are skipped. Select also returns rows added to the
                // table earlier in this loop, since they are current rows. The match in pair[1] is
                // not stored for inventories.
                if (inventoryThreadsDataTable.Select(inventoryThreads.FIELD_INVENTORYTHREADTHREADID + " = " + pair[0]).Length == 0)
                {
                    DataRow thread = threads.Find(pair[0]);
                    // A thread ID that Find can't resolve is still added, with brand 0.
                    int brandID = (thread != null) ? Convert.ToInt32(thread[threads.FIELD_THREADBRANDID].ToString()) : 0;
                    inventoryThreads.Add(inventoryThreadsDataTable, inventoryID, brandID, pair[0]);
                }
            }

            bool success = inventoryThreads.Save(inventoryThreadsDataTable);
            // The module's inventory is refreshed only after a successful save.
            if (success && currentModule != null)
            {
                currentModule.RefreshInventory();
            }
            return success;
        }

        /// <summary>
        /// Adds the threads, with their matches, to the favourites list with this name, or to a
        /// new list of that name, and saves them.
        /// </summary>
        public bool ImportIntoFavorites(string listName, List<int[]> threadPairs)
        {
            Favorites favorites = new Favorites();
            DataTable favoritesDataTable = favorites.Load();
            DataRow listRow = favorites.Find(favoritesDataTable, listName);
            if (listRow == null)
            {
                favorites.Add(favoritesDataTable, listName, "", "", DateTime.Now, "", "");
                favorites.Save(favoritesDataTable);
                favoritesDataTable = favorites.Load();
                listRow = favorites.Find(favoritesDataTable, listName);
            }
            if (listRow == null)
            {
                errorMessage = "The favorites list " + listName + " could not be made.";
                return false;
            }

            int favoriteID = Convert.ToInt32(listRow[favorites.FIELD_FAVORITEID].ToString());
            FavoriteThreads favoriteThreads = new FavoriteThreads();
            Threads threads = new Threads();
            DataTable favoriteThreadsDataTable = favoriteThreads.LoadByFavorite(favoriteID);

            foreach (int[] pair in threadPairs)
            {
                // Every pair is added, including threads already on the list, each with its own
                // brand and its match's brand; a match of 0 gives a match brand of 0.
                DataRow thread = threads.Find(pair[0]);
                DataRow match = (pair[1] != 0) ? threads.Find(pair[1]) : null;
                int brandID = (thread != null) ? Convert.ToInt32(thread[threads.FIELD_THREADBRANDID].ToString()) : 0;
                int matchBrandID = (match != null) ? Convert.ToInt32(match[threads.FIELD_THREADBRANDID].ToString()) : 0;
                favoriteThreads.Add(favoriteThreadsDataTable, favoriteID, brandID, pair[0], matchBrandID, pair[1]);
            }

            return favoriteThreads.Save(favoriteThreadsDataTable);
        }

        /// <summary>
        /// Adds each colour of a design as a new thread of the brand (its colour number the
        /// colour's position), and saves them.
        /// </summary>
        public bool ImportIntoBrand(string[] fileNames, int brandID)
        {
            if (brandID == 0)
            {
                errorMessage = "Select the brand to add the threads to.";
                return false;
            }

            Threads threads = new Threads();
            DataTable threadsDataTable = threads.LoadByBrand(brandID);
            bool success = false;

            foreach (string name in fileNames)
            {
                string fileName = name.Trim();
                // Only design files are read; text files in the selection are passed over without
                // a message.
                if (fileName == "" || GetFileType(fileName, GetExtension(fileName)) != FileType.Binary)
                {
                    continue;
                }

                using (AxData7EmbThumbnailOCXLib.AxData7EmbThumbnail thumbnail = new AxData7EmbThumbnailOCXLib.AxData7EmbThumbnail())
                {
                    // A design that fails to show is skipped without a message; the other files
                    // are still read.
                    if (thumbnail.ShowDesign(fileName) == 0)
                    {
                        for (short colour = 0; colour < thumbnail.Colours; colour++)
                        {
                            thumbnail.ColourNumber = colour;
                            // The swatch is the colour as "r,g,b" text, e.g. "255,0,0".
                            string swatch = thumbnail.Red + "," + thumbnail.Green + "," + thumbnail.Blue;
                            // The name is the design's file name plus the 1-based colour position,
                            // e.g. colour index 2 of rose.pes gives the name "rose 3" and the
                            // colour number "3".
                            threads.Add(threadsDataTable, brandID, 0, Path.GetFileNameWithoutExtension(fileName) + " " + (colour + 1), (colour + 1).ToString(), thumbnail.Red, thumbnail.Green, thumbnail.Blue, false, swatch);
                            importedCount++;
                            success = true;
                        }
                    }
                }
            }

            // Saving happens only when at least one colour was read; success then reflects the
            // save alone.
            if (success)
            {
                success = threads.Save(threadsDataTable);
            }
            else
            {
                errorMessage = "No colours could be read from the design file(s).";
            }

            return success;
        }
        #endregion

        #region Progress Methods
        public void InitializeProgressBar(string text, int minimum, int maximum, int step)
        {
            if (progressBar != null)
            {
                progressBar.Minimum = minimum;
                // Math.Max keeps Maximum from falling below Minimum, e.g. an empty file or an
                // empty pair list gives the range 0 to 0.
                progressBar.Maximum = Math.Max(minimum, maximum);
                progressBar.Step = step;
                progressBar.Value = minimum;
                progressBar.Visible = true;
            }
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = text;
            }
        }

        public void UpdateProgressBar(string text)
        {
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = text;
            }
            // Stepping stops once Value reaches Maximum, so extra calls leave the bar full.
            if (progressBar != null && progressBar.Value < progressBar.Maximum)
            {
                progressBar.PerformStep();
            }
            // DoEvents runs even without a progress bar, letting the form repaint the bar and
            // label and handle other input during long loops.
            Application.DoEvents();
        }

        public void TerminateProgressBar()
        {
            if (progressBar != null)
            {
                // Fills the bar at the end even when the loop was cut short or had no steps; the
                // bar is left visible.
                progressBar.Value = progressBar.Maximum;
            }
        }
        #endregion

        #region Other Methods
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            // mdiParent is null unless the longest constructor was used; the program name is the
            // title.
            DialogResult result = commonFormFunctions.MsgBox(mdiParent, message, GetProgramName(), messageBoxButtons);
            commonFormFunctions = null;
            return result;
        }

        public bool IsNumber(string numberText)
        {
            int number;
            // Only whole numbers within Int32 count, e.g. "12" is true while "12.5" and "" are
            // false.
            return Int32.TryParse(numberText, out number);
        }

        private bool ConvertToBoolean(object value)
        {
            easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();
            // The cell is passed as text, so a DBNull value reaches the handler as an empty
            // string.
            bool result = handler.ConvertStringToBoolean(value.ToString());
            handler = null;
            return result;
        }
        #endregion
    }
}
