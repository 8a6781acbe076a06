/*
 * Imports fabric records from delimited text files into the application's tables, working on
 * in-memory DataTable caches that are written back through DAO classes. Import prepares a data
 * pack first: it runs an external unzip program, decrypts the extracted text file and saves it
 * unencrypted, then hands the file to Import_FromFile. Import_FromFile reads the file line by
 * line, skips the header row for the source type, splits each row on commas and passes it to the
 * setter for inventory, wishlist or data-pack rows. Those setters go through Add methods that look
 * names up in the caches, loading a cache on first use, and add makers, lines, folders, ratings
 * and lists when they are absent. Rows are saved in batches and once more at the end, in a fixed
 * table order, while an optional progress bar and label are refreshed and Windows messages are
 * pumped.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using SuiteConfigDAO = QuanoLix.easySuite.ConfigDAO;
using SuiteIOFunctions = QuanoLix.easySuite.Controllers.IOFunctions;
using SuiteCommonFunctions = QuanoLix.easySuite.Controllers.CommonFunctions;
using SuiteCommonDialogFunctions = QuanoLix.easySuite.CommonDialogFunctions;
using SuiteImageController = QuanoLix.easySuite.Controllers.ImageController;
using SuiteLogger = QuanoLix.easySuite.Controllers.Logger;
using SuiteEncryption = QuanoLix.easySuite.IOFunctions.EncryptDecrypt;
using SystemUserDAO = QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ImportController
{
    /// <summary>
    /// One instance carries the caches, the shared delimiter and the row state (parent line name,
    /// folder path) for one import run. The Add and lookup methods read and change the same cached
    /// tables, so each row sees what earlier rows added before anything is saved.
    /// </summary>
    public class ImportManager
    {
        #region Fields

        private const string MODULENAME = "ImportManager.cs";

        public easyModule currentModule;
        /// <summary>
        /// Module whose items, folders, lists and maker links are loaded and written. Only the
        /// four-argument constructor sets it, so with the other constructors it stays 0.
        /// </summary>
        public int currentModuleID;
        /// <summary>
        /// Import sets this to the fabrics category's ID before setDataTables loads that category.
        /// CategoryItemExists passes it to GetCategoryItem.
        /// </summary>
        public int currentCategoryID;

        /// <summary>
        /// Category rows, loaded by the first GetCategoryID call and reused for every later name
        /// lookup. No categories are added to it here.
        /// </summary>
        private DataTable categoriesDataTable;
        /// <summary>
        /// Cache of category items: the folder tree plus the measurement and pre-cut entries.
        /// AddCategoryItem adds rows to it, and a category-item save writes it back, so lookups see
        /// new items before they are saved.
        /// </summary>
        private DataTable categoryItemsDataTable;
        private DataTable moduleItemCategoryItemsDataTable;
        private DataTable fabricsDataTable;
        private DataTable manufacturersDataTable;
        /// <summary>
        /// Links between the module and its makers, loaded by the first AddModuleManufacturer call
        /// for the module ID passed in that call.
        /// </summary>
        private DataTable moduleManufacturersDataTable;
        // One for the whole import: each new link's id follows the last one it gave out.
        private SystemUserDAO.ModuleManufacturers moduleManufacturers = new SystemUserDAO.ModuleManufacturers();
        private DataTable linesDataTable;
        private DataTable ratingsDataTable;
        private DataTable myInventoryFabricsDataTable;
        private DataTable myInventoryListsDataTable;
        private DataTable myWishlistFabricsDataTable;
        private DataTable myWishlistListsDataTable;

        /// <summary>
        /// The bar and label stay null with the first constructor, and the progress methods then
        /// skip them.
        /// </summary>
        private ProgressBar progressBar;
        private Label labelCurrentProcess;

        public string errorMessage;
        /// <summary>
        /// Characters passed to Split for each row. getDelimiter replaces them as a side effect,
        /// which is why Import_FromFile resets them.
        /// </summary>
        private char[] charDelimiter;
        public string[] infoArray;

        private readonly string DEFAULT_CATEGORYITEMNAME = "Imported Fabrics";
        /// <summary>
        /// These names are resolved to IDs through GetCategoryID, so they must match the names
        /// stored in the categories table.
        /// </summary>
        private readonly string CATEGORYNAME_FABRICS = "Fabrics";
        private readonly string CATEGORYNAME_MEASUREMENTS = "MEASUREMENTS";
        private readonly string CATEGORYNAME_PRECUTS = "PRECUTS";

        private SuiteLogger.ErrorLogger errorLogger = new SuiteLogger.ErrorLogger();
        /// <summary>
        /// getHeaderRow places this between the header names, so a header line matches only when it
        /// uses this delimiter. Import_FromFile sets it to a comma.
        /// </summary>
        private string delimiter = ",";
        public bool displayColumnHeadings = true;
        /// <summary>
        /// Directory of the data pack. unzipFile sets it to the archive's folder, and setFabricData
        /// loads fabric images from it.
        /// </summary>
        public string folderPath = "";
        public string manufacturerName = "";
        /// <summary>
        /// Each LINE row of a data pack sets this, and AddFabric reads it for the rows that follow,
        /// so a fabric is filed under the parent line of the latest LINE row. An empty value means
        /// the line hangs straight under its maker.
        /// </summary>
        public string parentLineName = "";
        /// <summary>
        /// Receives each image that isValidImage can decode and add.
        /// </summary>
        public ImageList currentImageList = new ImageList();

        #endregion

        #region Constructors

        /// <summary>
        /// With no progress bar or label, each progress update only pumps Windows messages, and
        /// currentModuleID stays 0.
        /// </summary>
        public ImportManager(easyModule currentmodule)
        {
            currentModule = currentmodule;
        }

        public ImportManager(ProgressBar progressbar, Label labelcurrentprocess, easyModule currentmodule)
        {
            progressBar = progressbar;
            labelCurrentProcess = labelcurrentprocess;
            currentModule = currentmodule;
        }

        /// <summary>
        /// The only constructor that sets currentModuleID, which the module-level loads, new links
        /// and new lists use.
        /// </summary>
        public ImportManager(ProgressBar progressbar, Label labelcurrentprocess, int currentmoduleid, easyModule currentmodule)
        {
            progressBar = progressbar;
            labelCurrentProcess = labelcurrentprocess;
            currentModuleID = currentmoduleid;
            currentModule = currentmodule;
        }

        #endregion

        #region Import

        /// <summary>
        /// Returns false when the path is empty or the file is missing, and otherwise the result of
        /// the last step run. For a data pack the steps are: unzip, read the extracted text file,
        /// decrypt it, save the plain text over it, import it and, on success, delete the extracted
        /// text file and folder. Other sources are imported straight from filePath. fileType is
        /// passed on to Import_FromFile, which does not read it.
        /// </summary>
        public bool Import(string filePath, FileType fileType, SourceType sourceType)
        {
            bool returnValue = false;
            if (((!string.IsNullOrEmpty(filePath)) && (IsExistingFile(filePath))))
            {
                // Kept because filePath is renamed to the text file below; the extracted folder's
                // name is derived from the archive path.
                string saveFilePath = filePath;
                InitializeProgressBar("Importing Fabrics ...", 0, 100 , 1);

                // Must run before setDataTables, which loads the items of currentCategoryID.
                currentCategoryID = GetCategoryID(CATEGORYNAME_FABRICS);
                setDataTables();
                // Only a data pack needs preparation; other files are read as they are.
                if (sourceType == SourceType.FabricDataPack)
                {
                    returnValue = unzipFile(filePath);
                    if(returnValue)
                    {
                        // The unzip step is expected to leave a text file named like the archive
                        // beside it. Replace changes every "zip" in the path, so packs/spring.zip
                        // becomes packs/spring.txt.
                        filePath = filePath.Replace("zip", "txt");
                        string fileText = openFile(filePath);
                        string newFileText = "";
                        // An empty or missing text file fails the import before any decryption.
                        if (!string.IsNullOrEmpty(fileText))
                        {
                            newFileText = Decrypt(fileText);
                        }
                        else
                            returnValue = false;
                        if (returnValue)
                        {
                            // The decrypted text is written back over the same file unencrypted,
                            // so Import_FromFile can read it as plain rows.
                            returnValue = saveFile(filePath, newFileText, false);
                        }
                    }
                }
                else
                    returnValue = true;

                // Every source type reaches this import, a data pack only once its text file has
                // been prepared.
                if(returnValue)
                    returnValue = Import_FromFile(filePath, fileType, sourceType);
                if (returnValue)
                {
                    if (sourceType == SourceType.FabricDataPack)
                    {
                        returnValue = deleteFile(filePath);
                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(saveFilePath);
                        string directoryPath = fileInfo.DirectoryName;
                        // Removes the folder beside the archive that has the archive's name
                        // without .zip; for example, spring.zip gives the folder spring.
                        returnValue = DeleteFolder(directoryPath + "/" + fileInfo.Name.Replace(".zip", ""));
                    }
                }
                // Runs whether or not the import succeeded, leaving the bar full and the label
                // empty.
                TerminateProgressBar();
            }
            return returnValue;
        }

        /// <summary>
        /// Parses one plain-text file. Escaped tabs in each non-empty line become commas, and the
        /// line is split. A line equal to the source's header is replaced by the line after it.
        /// Each data row goes to setData, and the caches are saved after every 102 rows and once at
        /// the end. The result is that of the latest row, batch save or final save.
        /// </summary>
        public bool Import_FromFile(string filePath, FileType fileType, SourceType sourceType)
        {
            bool returnValue = false;
            if (((!string.IsNullOrEmpty(filePath)) && (IsExistingFile(filePath))))
            {
                // GetFileType calls getDelimiter, which can leave charDelimiter set to the TXT
                // delimiter, so both are reset to a comma for every file.
                delimiter = ",";

                charDelimiter = delimiter.ToCharArray();
                int numberOfRecords = 0;
                System.IO.FileInfo fi = new System.IO.FileInfo(filePath);
                
                // The finally block closes the reader even if a row throws. The exception still
                // propagates, so the final save is skipped.
                System.IO.StreamReader objFileStreamReader = fi.OpenText();
                try
                {
                while (!objFileStreamReader.EndOfStream)
                {
                    string textLine = objFileStreamReader.ReadLine();

                    // Empty lines are skipped and leave the result unchanged.
                    if (textLine != "")
                    {
                        // The two-backslash form is replaced before the one-backslash form. In the
                        // other order, the characters a, backslash, backslash, t, b would become
                        // a, backslash, comma, b instead of a, comma, b.
                        textLine = textLine.Replace("\\\\t", delimiter);
                        textLine = textLine.Replace("\\t", delimiter);
                        string[] textArray = textLine.Split(charDelimiter);

                        // The split above is discarded, because the header test compares the whole
                        // converted line. Setting the result to true lets a file with a header and
                        // no rows still reach the final save.
                        if (isHeaderRow(textLine, sourceType))
                        {
                            returnValue = true;
                            // The line after a header is read without the empty-line test at the
                            // top of the loop. IsNullOrEmpty below catches a null at the end of
                            // the file or an empty line.
                            textLine = objFileStreamReader.ReadLine();
                        }

                        if (!string.IsNullOrEmpty(textLine))
                        {
                            textLine = textLine.Replace("\\\\t", delimiter);
                            textLine = textLine.Replace("\\t", delimiter);
                            textArray = textLine.Split(charDelimiter);
                            // Rejoins a quoted field that held commas (see
                            // replaceSpecialCharacters) before the row is mapped by column
                            // position.
                            textArray = replaceSpecialCharacters(textArray, textLine);
                            returnValue = setData(textArray, sourceType);
                            // numberOfRecords counts from 0 to 101 before a save, so the first
                            // save follows the 102nd row and each later save follows the next 102
                            // rows.
                            if (numberOfRecords > 100)
                            {
                                returnValue = saveData(sourceType);
                                numberOfRecords = 0;
                            }
                            else
                                numberOfRecords++;
                        }
                    }
                }
                }
                finally
                {
                objFileStreamReader.Close();
                }
                objFileStreamReader = null;

                // Runs only if the latest row or batch save succeeded. It writes the rows added
                // since the last batch save.
                if(returnValue)
                {
                    UpdateProgressBar("Saving data ... ");
                    returnValue = saveData(sourceType);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Exact, case-sensitive comparison with the header built for the source type. Extra
        /// spaces, another column order or another delimiter make the line count as data.
        /// </summary>
        private bool isHeaderRow(string textLine, SourceType sourceType)
        {
            bool returnValue = false;

            string headerRowText = getHeaderRow(sourceType);
            if (textLine == headerRowText)
                returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Builds the header with the delimiter field between names. Inventory and wishlist files
        /// share one ten-column header, and a data pack has eight columns. SourceType.None yields
        /// an empty string, which no processed line equals, because empty lines are skipped.
        /// </summary>
        private string getHeaderRow(SourceType sourceType)
        {
            string returnValue = "";
            switch (sourceType)
            {
                case SourceType.MyInventoryFabrics:
                    returnValue += "MANUFACTURER" + delimiter;
                    returnValue += "LINE" + delimiter;
                    returnValue += "FABRIC" + delimiter;
                    returnValue += "AMOUNT" + delimiter;
                    returnValue += "MEASUREMENT" + delimiter;
                    returnValue += "PRECUT" + delimiter;
                    returnValue += "RATING" + delimiter;
                    returnValue += "LIST" + delimiter;
                    returnValue += "DESCRIPTION" + delimiter;
                    returnValue += "LASTUPDATED";
                    break;
                case SourceType.MyWishlistFabrics:
                    returnValue += "MANUFACTURER" + delimiter;
                    returnValue += "LINE" + delimiter;
                    returnValue += "FABRIC" + delimiter;
                    returnValue += "AMOUNT" + delimiter;
                    returnValue += "MEASUREMENT" + delimiter;
                    returnValue += "PRECUT" + delimiter;
                    returnValue += "RATING" + delimiter;
                    returnValue += "LIST" + delimiter;
                    returnValue += "DESCRIPTION" + delimiter;
                    returnValue += "LASTUPDATED";
                    break;
                // Data-pack rows are not read by these headings: setFabricData picks each row's
                // layout from its first column.
                case SourceType.FabricDataPack:
                    returnValue += "MANUFACTURER" + delimiter;
                    returnValue += "LINE" + delimiter;
                    returnValue += "NAME" + delimiter;
                    returnValue += "URL" + delimiter;
                    returnValue += "DESCRIPTION" + delimiter;
                    returnValue += "COLORFAMILY" + delimiter;
                    returnValue += "IMAGEFILENAME" + delimiter;
                    returnValue += "EMBEDDEDIMAGE";
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Routes one split row to the setter for the source type. SourceType.None leaves the
        /// result false.
        /// </summary>
        private bool setData(string[] textArray, SourceType sourceType)
        {
            bool returnValue = false;

            switch (sourceType)
            {
                case SourceType.MyInventoryFabrics:
                    returnValue = setMyInventoryFabricData(textArray);
                    break;
                case SourceType.MyWishlistFabrics:
                    returnValue = setMyWishlistFabricData(textArray);
                    break;
                case SourceType.FabricDataPack:
                    returnValue = setFabricData(textArray);
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Writes the caches in a set order and returns the last result. For data packs each save
        /// runs only if the one before it succeeded: fabrics, manufacturers, lines, category items,
        /// then item-to-folder links. Inventory and wishlist saves run their own chains in
        /// SaveMyInventoryFabricData and SaveMyWishlistFabricData.
        /// </summary>
        private bool saveData(SourceType sourceType)
        {
            bool returnValue = false;

            switch (sourceType)
            {
                case SourceType.MyInventoryFabrics:
                    returnValue = SaveMyInventoryFabricData();
                    break;
                case SourceType.MyWishlistFabrics:
                    returnValue = SaveMyWishlistFabricData();
                    returnValue = SaveMyWishlistLists();
                    break;
                case SourceType.FabricDataPack:
                    returnValue = SaveFabricData();
                    if (returnValue)
                    {
                        returnValue = SaveManufacturers();
                        if (returnValue)
                        {
                            returnValue = SaveLines();
                            if (returnValue)
                            {
                                returnValue = SaveCategoryItems();
                                if (returnValue)
                                {
                                    returnValue = SaveModuleItemCategoryItems();
                                }
                            }
                        }
                    }
                    break;
            }

            return returnValue;
        }

        #endregion

        #region FileFunctions

        /// <summary>
        /// Reads the whole file into one string. A missing file gives an empty string, which Import
        /// treats as a failure.
        /// </summary>
        private string openFile(string filePath)
        {
            string returnValue = "";

            if (IsExistingFile(filePath))
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
                System.IO.StreamReader objFileStreamReader = fileInfo.OpenText();

                returnValue = objFileStreamReader.ReadToEnd();
                objFileStreamReader.Close();
                objFileStreamReader = null;
            }

            return returnValue;
        }

        /// <summary>
        /// The encrypt flag goes straight to the suite's file helper; Import passes false to store
        /// the decrypted text.
        /// </summary>
        private bool saveFile(string filePath, string fileText, bool encrypt)
        {
            bool returnValue = true;

            SuiteIOFunctions.FileFunctions fileFunctions = new SuiteIOFunctions.FileFunctions();
            returnValue = fileFunctions.SaveFile(filePath, fileText, encrypt);
            fileFunctions = null;

            return returnValue;
        }

        public bool IsExistingFile(string filePath)
        {
            bool returnValue = false;
            SuiteIOFunctions.FileFunctions fileFunctions = new SuiteIOFunctions.FileFunctions();
            returnValue = fileFunctions.IsExistingFile(filePath);
            fileFunctions = null;

            return returnValue;
        }

        public bool IsExistingFolder(string filePath)
        {
            bool returnValue = false;
            SuiteIOFunctions.FolderFunctions folderFunctions = new SuiteIOFunctions.FolderFunctions();
            returnValue = folderFunctions.IsExistingDirectory(filePath);
            folderFunctions = null;

            return returnValue;
        }

        /// <summary>
        /// GetExtension lowercases the extension and this method upper-cases it again, so it can be
        /// compared with the enum names. For example, data.Csv gives csv, then CSV, which matches
        /// FileType.CSV. Encrypted and None are never accepted.
        /// </summary>
        public bool IsLegalFileType(string filePath)
        {
            bool returnValue = false;
            string extension = GetExtension(filePath).ToUpper();
            string csv_extension = Enum.GetName(typeof(FileType), FileType.CSV);
            string txt_extension = Enum.GetName(typeof(FileType), FileType.TXT);
            string zip_extension = Enum.GetName(typeof(FileType), FileType.ZIP);
            if ((extension == csv_extension) || (extension == txt_extension) || (extension == zip_extension))
                returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Takes the text after the last forward slash, and uses the last backslash only when there
        /// is no forward slash. A path with no separator gives an empty string, so
        /// folder\fabrics.csv gives fabrics.csv and fabrics.csv alone gives nothing.
        /// </summary>
        public string GetFileName(string filePath)
        {
            string returnValue = "";
            if (!string.IsNullOrEmpty(filePath))
            {
                int pos = filePath.LastIndexOf("/");
                if (pos == -1)
                    pos = filePath.LastIndexOf("\\");
                if (pos >= 0)
                {
                    returnValue = filePath.Substring(pos + 1);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Reads a configured file name by its key, as unzipFile does for its program. An unknown
        /// key gives an empty string.
        /// </summary>
        public string GetFileNameFromTable(string valueName)
        {
            string returnValue = "";
            SuiteConfigDAO.FileNames fileNames = new SuiteConfigDAO.FileNames();
            DataRow fileName = fileNames.Find(valueName);
            if (fileName != null)
                returnValue = fileName[fileNames.FIELD_FILENAMEVALUE].ToString();

            fileNames = null;
            fileName = null;

            return returnValue;
        }

        /// <summary>
        /// Returns the lowercased text after the last dot, or an empty string when there is none;
        /// for example, pack.v2.ZIP gives zip.
        /// </summary>
        public string GetExtension(string filePath)
        {
            string extension = "";
            if (filePath != "")
            {
                int pos = filePath.LastIndexOf(".");
                if (pos >= 0)
                {
                    extension = filePath.Substring(pos + 1).ToLower();
                }
            }
            return extension;
        }

        /// <summary>
        /// Chooses CSV or TXT from the extension and the file's text. A csv file without any comma
        /// counts as TXT, and a txt file without the TXT delimiter counts as CSV. A missing or
        /// empty file, or any other extension, gives TXT. Calling this changes charDelimiter
        /// through getDelimiter.
        /// </summary>
        public FileType GetFileType(string filePath, string extension)
        {
            FileType returnValue = FileType.TXT;
            // The TXT delimiter is the two characters backslash and t as written in the files, not
            // a tab character; Import_FromFile turns it into a comma.
            string delimiter = getDelimiter(returnValue);
            string fileText = openFile(filePath);

            if (fileText != "")
            {
                // For example, a .csv file whose only separators are backslash-t sequences has no
                // comma and is reported as TXT.
                if (extension.ToLower() == "csv")
                {
                    returnValue = FileType.CSV;
                    delimiter = getDelimiter(returnValue);
                    if (fileText.IndexOf(delimiter) == -1)
                        returnValue = FileType.TXT;
                }
                else if (extension.ToLower() == "txt")
                {
                    // delimiter still holds the TXT value here, so a txt file with no backslash-t
                    // sequence is reported as CSV.
                    if (fileText.IndexOf(delimiter) == -1)
                        returnValue = FileType.CSV;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Swaps the extension for the one matching fileType; for example, list.txt with CSV gives
        /// list.csv. For types without an extension, the dot and the old extension are dropped. The
        /// path must contain a dot.
        /// </summary>
        private string formatFilePath(string filePath, FileType fileType)
        {
            string returnValue = "";

            int pos = filePath.LastIndexOf(".");
            string newExtension = getNewExtension(fileType);
            returnValue = filePath.Substring(0, pos) + newExtension;

            return returnValue;
        }

        private string getNewExtension(FileType fileType)
        {
            string extension = "";
            switch (fileType)
            {
                case FileType.CSV:
                    extension = ".csv";
                    break;
                case FileType.TXT:
                    extension = ".txt";
                    break;
            }

            return extension;
        }

        /// <summary>
        /// Counts lines by reading the whole file; an empty file gives 0.
        /// </summary>
        private int getNumberOfRowsInFile(string filePath)
        {
            int returnValue = 0;
            System.IO.FileInfo fi = new System.IO.FileInfo(filePath);
            System.IO.StreamReader objStreamReader = fi.OpenText();
            while (!objStreamReader.EndOfStream)
            {
                string textLine = objStreamReader.ReadLine();
                returnValue++;
            }
            objStreamReader.Close();
            objStreamReader = null;

            return returnValue;
        }

        #endregion

        #region GeneralFunctions

        /// <summary>
        /// Loads category items for the current category (with the measurements and pre-cuts an entry
        /// names), the module's item-category links and all fabrics. Later lookups and additions
        /// work on these cached tables until they are saved.
        /// </summary>
        private bool setDataTables()
        {
            bool returnValue = false;
            SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
            SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItems = new SystemUserDAO.ModuleItemCategoryItems();
            SystemUserDAO.Fabrics fabrics = new SystemUserDAO.Fabrics();

            // The current category's items come first and the measurement and pre-cut items are
            // merged in, so each name lookup on this cache searches all three categories together.
            categoryItemsDataTable = categoryItems.LoadByCategory(currentCategoryID);
            categoryItemsDataTable.Merge(categoryItems.LoadByCategory(GetCategoryID(CATEGORYNAME_MEASUREMENTS)));
            categoryItemsDataTable.Merge(categoryItems.LoadByCategory(GetCategoryID(CATEGORYNAME_PRECUTS)));
            // Links are loaded for currentModuleID, so with a constructor that leaves it at 0 they
            // are loaded for module 0.
            moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModule(currentModuleID);
            fabricsDataTable = fabrics.Load();

            categoryItems = null;
            moduleItemCategoryItems = null;
            fabrics = null;

            // Every path returns true.
            returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Returns the text delimiter for a file type and, as a side effect, stores its characters
        /// in charDelimiter. Any other type yields an empty string and an empty charDelimiter.
        /// </summary>
        private string getDelimiter(FileType fileType)
        {
            string returnValue = "";
            switch (fileType)
            {
                case FileType.CSV:
                    returnValue = ",";
                    break;
                case FileType.TXT:
                    returnValue = @"\t";
                    break;
            }

            charDelimiter = returnValue.ToCharArray();

            return returnValue;
        }

        /// <summary>
        /// Resets the bar to its minimum with the given range and step, and shows the description.
        /// Either control may be null.
        /// </summary>
        private void InitializeProgressBar(string description, int minimum, int maximum, int step)
        {
            if (progressBar != null)
            {
                progressBar.Minimum = minimum;
                progressBar.Maximum = maximum;
                progressBar.Value = minimum;
                progressBar.Step = step;
                progressBar.BringToFront();
            }
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = description;
            }
        }

        /// <summary>
        /// Advances the bar one step and repaints it, its label and their parents. At the maximum
        /// it first wraps to the minimum, so long imports cycle the bar. With the 0 to 100 range
        /// and step 1 that Import sets, the 101st update brings the bar back to 1.
        /// </summary>
        private void UpdateProgressBar(string description)
        {
            if (progressBar != null)
            {
                if (progressBar.Value == progressBar.Maximum)
                    progressBar.Value = progressBar.Minimum;
                progressBar.PerformStep();
                progressBar.Refresh();
                if (progressBar.Parent != null)
                {
                    progressBar.Parent.Refresh();
                }
                // Here the label is updated only while a bar is present; InitializeProgressBar and
                // TerminateProgressBar set it either way.
                if (labelCurrentProcess != null)
                {
                    labelCurrentProcess.Text = description;
                    labelCurrentProcess.Refresh();
                    if (labelCurrentProcess.Parent != null)
                    {
                        labelCurrentProcess.Parent.Refresh();
                    }
                }
            }
            // Runs with or without a bar, so queued UI events such as clicks are handled here in
            // the middle of the import.
            System.Windows.Forms.Application.DoEvents();
        }

        private void TerminateProgressBar()
        {
            if (progressBar != null)
            {
                progressBar.Value = progressBar.Maximum;
            }
            if (labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "";
            }
        }

        /// <summary>
        /// Loads an image through the suite's image manager for the current module.
        /// </summary>
        public Image GetImage(string filePath)
        {
            Image returnValue = null;
            SuiteImageController.ImageManager imageManager = new SuiteImageController.ImageManager(currentModule);
            returnValue = imageManager.GetImage(filePath);

            imageManager = null;

            return returnValue;
        }

        private string getEmbeddedImage(Bitmap image)
        {
            string returnValue = "";

            return returnValue;
        }

        /// <summary>
        /// Encodes an image as text by saving it to a temporary file and passing that file to
        /// EncodeResource. A null image gives an empty string.
        /// </summary>
        private string getEmbeddedImage(Image image)
        {
            string returnValue = "";
            if (image != null)
            {
                SuiteCommonFunctions.CommonFormFunctions commonFormFunctions = new SuiteCommonFunctions.CommonFormFunctions();

                // Let's create a temporary file
                Random rndm = new Random();
                // The file name gets a random number below 100000, so repeated calls usually write
                // different files. The folder must exist for Save to succeed.
                int filenumber = rndm.Next(100000);
                rndm = null;
                string temporaryFilePath = "C:\\temp\\tempimage" + filenumber + ".gif";
                // Save the file to the temporary file path
                image.Save(temporaryFilePath);

                // Encode the file
                returnValue = commonFormFunctions.EncodeResource(temporaryFilePath, "System.Image");

                commonFormFunctions = null;
            }

            return returnValue;
        }

        /// <summary>
        /// Accepts values that Convert.ToDecimal can parse, as the amount is then converted, so
        /// an amount such as "2.5" passes and one that is no number is stored as 0.
        /// </summary>
        private bool isNumber(string strNumber)
        {
            // Convert.ToDecimal returns 0 for a null string, so null counts as a number. An empty
            // string throws and counts as not a number. Both end as an amount of 0.
            try
            {
                decimal num = Convert.ToDecimal(strNumber);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Categories

        /// <summary>
        /// Finds a category by name in the categories cache, loading the cache on the first call.
        /// An unknown name gives 0, which AddCategoryItem then stores as the new item's category.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            int returnValue = 0;
            SystemUserDAO.Categories categoriesDAO = new SystemUserDAO.Categories();
            DataRow dataRow;
            if (categoriesDataTable == null)
                categoriesDataTable = categoriesDAO.Load();
            dataRow = categoriesDAO.Find(categoriesDataTable, categoryName);
            if(dataRow != null)
            {
                returnValue = Convert.ToInt32(dataRow[categoriesDAO.FIELD_CATEGORYID].ToString());
            }

            dataRow = null;
            categoriesDAO = null;

            return returnValue;
        }

        /// <summary>
        /// Adds a folder under the parent folder of the given name, for makers and lines. An empty
        /// name adds nothing and counts as success, and a name already present under that parent is
        /// left as it is. The parent is resolved by name in the whole cache; an empty or unknown
        /// parent puts the item at the top level (parent 0). The new row goes into the cache only
        /// and reaches the database with the next category-item save.
        /// </summary>
        public bool AddCategoryItem(string name, string parentName, string categoryName)
        {
            bool returnValue = false;

            if(!string.IsNullOrEmpty(name))
            { 
                if (!CategoryItemExists(name, parentName))
                {
                    int categoryID = GetCategoryID(categoryName);

                    string description = "";
                    int parentID = 0;
                    if (!string.IsNullOrEmpty(parentName))
                    {
                        parentID = GetCategoryItem(categoryID, parentName);
                    }

                    string imageFileName = "";
                    string embeddedImage = "";
                    SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
                    // Add's own result is not checked; the method reports true once the row is
                    // handed over.
                    categoryItems.Add(categoryItemsDataTable, categoryID, name, description, parentID, System.DateTime.Now, imageFileName, embeddedImage);
                    categoryItems = null;
                    returnValue = true;
                }
                else
                    returnValue = true;
            }
            else
                returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Adds a top-level item of the named category, as done for measurements, pre-cuts, color
        /// families and the default folder. The existence test is by name over the whole cache, so
        /// a name already used in any loaded category is not added again. Every path returns true,
        /// empty names included.
        /// </summary>
        public bool AddCategoryItem(string name, string description, string imageFileName, string embeddedImage, string categoryName)
        {
            bool returnValue = false;

            if (!string.IsNullOrEmpty(name))
            {
                if (!CategoryItemExists(name))
                {
                    int categoryID = GetCategoryID(categoryName);
                    
                    int parentID = 0;
                    SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
                    categoryItems.Add(categoryItemsDataTable, categoryID, name, description, parentID, System.DateTime.Now, imageFileName, embeddedImage);
                    categoryItems = null;
                    returnValue = true;
                }
                else
                    returnValue = true;
            }
            else
                returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// True when a lookup by name alone finds an item; the category ID passed along is not part
        /// of the match.
        /// </summary>
        public bool CategoryItemExists(string name)
        {
            bool returnValue = false;
            int categoryItemID = 0;
            categoryItemID = GetCategoryItem(currentCategoryID, name);
            if (categoryItemID > 0)
                returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Resolves the parent by name first, then looks for a live item of this name under that
        /// parent ID. An unknown parent resolves to 0, so the top level is tested.
        /// </summary>
        public bool CategoryItemExists(string name, string parentName)
        {
            bool returnValue = false;
            int categoryItemID = 0;
            int parentID = GetCategoryItem(currentCategoryID, parentName);
            categoryItemID = GetCategoryItem(currentCategoryID, name, parentID);
            if (categoryItemID > 0)
                returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Returns the ID of the item that the DAO's Find matches by name in the cache, or 0. The
        /// categoryID argument is not part of the match. If the cache is still null, the module's
        /// items are loaded instead of a category's.
        /// </summary>
        public int GetCategoryItem(int categoryID, string categoryItemName)
        {
            int returnValue = 0;

            SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
            DataRow categoryItem;
            if (categoryItemsDataTable == null)
                categoryItemsDataTable = categoryItems.LoadByModule(currentModuleID);

            categoryItem = categoryItems.Find(categoryItemsDataTable, categoryItemName);
            if (categoryItem != null)
            {
                returnValue = Convert.ToInt32(categoryItem[categoryItems.FIELD_CATEGORYITEMID].ToString());
            }

            categoryItem = null;
            categoryItems = null;

            return returnValue;
        }

        public int GetCategoryItem(int categoryID, string categoryItemName, int parentCategoryItemID)
        {
            int returnValue = 0;

            SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
            DataRow[] categoryItem;
            if (categoryItemsDataTable == null)
                categoryItemsDataTable = categoryItems.LoadByModule(currentModuleID);

            // Single quotes are doubled so that names like "Grandma's" stay valid in the filter
            // expression. The parent ID column is converted to int so it compares with the number.
            // A deleted folder (a deleted line's) is passed over.
            categoryItem = categoryItemsDataTable.Select(categoryItems.FIELD_CATEGORYITEMNAME + " = '" + (categoryItemName ?? "").Replace("'", "''") + "' AND Convert(" + categoryItems.FIELD_CATEGORYITEMPARENTID + ", 'System.Int32') = " + parentCategoryItemID
                + " AND Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false");
            // With several matches, the first row that Select returns is used.
            if ((categoryItem != null) && (categoryItem.Length > 0))
            {
                returnValue = Convert.ToInt32(categoryItem[0][categoryItems.FIELD_CATEGORYITEMID].ToString());
            }

            categoryItem = null;
            categoryItems = null;

            return returnValue;
        }
 
        /// <summary>
        /// Reads columns 0, 2, 4, 5 and 6 and passes them in that order to the five-argument
        /// AddCategoryItem. Columns 1 and 3 are not read, and a row needs at least seven columns.
        /// </summary>
        private bool setCategoryItemData(string[] textArray)
        {
            bool returnValue = false;

            string categoryItemName = textArray[0];
            string categoryItemParentName = textArray[2];
            string categoryItemCategoryName = textArray[4];
            string categoryItemImageFileName = textArray[5];
            string categoryItemEmbeddedImage = textArray[6];
            UpdateProgressBar("Adding " + categoryItemName + " ... ");
            returnValue = AddCategoryItem(categoryItemName, categoryItemParentName, categoryItemImageFileName, categoryItemEmbeddedImage, categoryItemCategoryName);
            
            return returnValue;
        }
        #endregion

        #region MyInventory

        /// <summary>
        /// Replaces the inventory cache with a fresh load, so rows added but not yet saved are
        /// dropped from it.
        /// </summary>
        public bool LoadMyInventoryFabrics()
        {
            bool returnValue = false;
            SystemUserDAO.MyInventoryFabrics myInventoryFabrics = new SystemUserDAO.MyInventoryFabrics();
            myInventoryFabricsDataTable = myInventoryFabrics.Load();
            myInventoryFabrics = null;

            returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Maps the ten columns of an inventory row in header order; a row with fewer columns
        /// throws.
        /// </summary>
        public bool setMyInventoryFabricData(string[] textArray)
        {
            bool returnValue = false;

            string manufacturerName = textArray[0];
            string lineName = textArray[1];
            string fabricName = textArray[2];
            string amount = textArray[3];
            string measurementName = textArray[4];
            string preCutName = textArray[5];
            string ratingName = textArray[6];
            string listName = textArray[7];
            string description = textArray[8];
            string lastUpdated = textArray[9];

            UpdateProgressBar("Adding " + fabricName + " ... ");
            returnValue = AddMyInventoryFabric(manufacturerName, lineName, fabricName, amount, measurementName, preCutName, ratingName, listName, description, lastUpdated);

            return returnValue;
        }

        /// <summary>
        /// The fabric (with its maker and line) and the list are resolved or created before the
        /// duplicate test, so a new fabric or list reaches the caches either way. Measurement,
        /// pre-cut and rating are resolved only for a new entry, and an existing entry counts as
        /// success.
        /// </summary>
        public bool AddMyInventoryFabric(string manufacturerName, string lineName, string fabricName, string amount, string measurementName, string preCutName, string ratingName, string listName, string description, string lastUpdated)
        {
            bool returnValue = false;
            // Gives 0 when the line or fabric name is empty; the fabric is matched by name only.
            int fabricID = AddFabric(manufacturerName, lineName, fabricName);
            int listID = AddMyInventoryList(listName);

            // An entry is identified by its fabric ID and list ID. The same fabric in two lists
            // gives two entries, while a second row for it in one list adds nothing.
            if (!MyInventoryFabricExists(fabricID, listID))
            {
                int measurementID = AddMeasurement(measurementName);
                int preCutID = AddPreCut(preCutName);
                int ratingID = AddRating(ratingName);
                decimal fabricAmount = 0.0M;
                // An amount that is not a number is stored as 0 rather than failing the row.
                if (isNumber(amount))
                {
                    fabricAmount = Convert.ToDecimal(amount);
                }
                returnValue = AddMyInventoryFabric(fabricID, fabricAmount, measurementID, preCutID, ratingID, listID, description);
            }
            else
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Adds one row to the inventory cache, loading the cache first if needed; the row is
        /// written by the next inventory save.
        /// </summary>
        public bool AddMyInventoryFabric(int fabricID, decimal amount, int measurementID, int preCutID, int ratingID, int listID, string description)
        {
            bool returnValue = false;
            SystemUserDAO.MyInventoryFabrics myLibraryFabrics = new SystemUserDAO.MyInventoryFabrics();
            if (myInventoryFabricsDataTable == null)
                myInventoryFabricsDataTable = myLibraryFabrics.Load();
            returnValue = myLibraryFabrics.Add(myInventoryFabricsDataTable, fabricID, amount, measurementID, preCutID, ratingID, listID, description);
            myLibraryFabrics = null;

            return returnValue;
        }

        /// <summary>
        /// An entry counts as present only if at least one matching row is not flagged deleted, so
        /// a fabric whose only entry in the list was deleted is added again as a new row. The
        /// deleted flag is read as text and parsed with Convert.ToBoolean.
        /// </summary>
        public bool MyInventoryFabricExists(int fabricID, int listID)
        {
            bool returnValue = false;
            SystemUserDAO.MyInventoryFabrics myLibraryFabrics = new SystemUserDAO.MyInventoryFabrics();
            DataRow[] dataRows = myLibraryFabrics.FindByMyInventoryList(myInventoryFabricsDataTable, listID, fabricID);
            if ((dataRows != null) && Array.Exists(dataRows, row => !Convert.ToBoolean(row[myLibraryFabrics.FIELD_MYINVENTORYFABRICISDELETED].ToString())))
                returnValue = true;

            myLibraryFabrics = null;

            return returnValue;
        }

        /// <summary>
        /// Saves inventory rows, category items, item-to-folder links, ratings, lists, makers with
        /// their module links, lines and fabrics in that order, stopping at the first failure. The
        /// result is that of the last save run. Caches that were never loaded are skipped as
        /// successful.
        /// </summary>
        public bool SaveMyInventoryFabricData()
        {
            bool returnValue = false;
            returnValue = saveMyInventoryFabrics();
            if (returnValue)
            {
                returnValue = saveCategoryItems();
                if (returnValue)
                {
                    returnValue = saveModuleItemCategoryItems();
                    if (returnValue)
                    {
                        returnValue = saveRatings();
                        if (returnValue)
                        {
                            returnValue = saveMyInventoryLists();
                            if (returnValue)
                            {
                                returnValue = saveManufacturers();
                                if (returnValue)
                                {
                                    returnValue = saveLines();
                                    if (returnValue)
                                    {
                                        returnValue = saveFabrics();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// In this and the other lower-case save helpers, a null cache counts as success. The
        /// upper-case Save methods hand the cache to the DAO even when it is null.
        /// </summary>
        private bool saveMyInventoryFabrics()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving My Inventory Fabrics ... ");
            SystemUserDAO.MyInventoryFabrics myInventoryFabrics = new SystemUserDAO.MyInventoryFabrics();
            if (myInventoryFabricsDataTable != null)
            {
                returnValue = myInventoryFabrics.Save(myInventoryFabricsDataTable);
            }
            else
                returnValue = true;
            myInventoryFabrics = null;

            return returnValue;
        }

        private bool saveCategoryItems()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving Categories ... ");
            SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
            if (categoryItemsDataTable != null)
            {
                returnValue = categoryItems.Save(categoryItemsDataTable);
            }
            else
                returnValue = true;
            categoryItems = null;

            return returnValue;
        }

        private bool saveModuleItemCategoryItems()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving Categories ... ");
            SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItems = new SystemUserDAO.ModuleItemCategoryItems();
            if (moduleItemCategoryItemsDataTable != null)
            {
                returnValue = moduleItemCategoryItems.Save(moduleItemCategoryItemsDataTable);
            }
            else
                returnValue = true;
            moduleItemCategoryItems = null;

            return returnValue;
        }

        private bool saveRatings()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving Ratings ... ");
            SystemUserDAO.Ratings ratings = new SystemUserDAO.Ratings();
            if (ratingsDataTable != null)
            {
                returnValue = ratings.Save(ratingsDataTable);
            }
            else
                returnValue = true;
            ratings = null;

            return returnValue;
        }

        private bool saveMyInventoryLists()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving MyInventoryLists ... ");
            SystemUserDAO.MyInventoryLists myInventoryLists = new SystemUserDAO.MyInventoryLists();
            if (myInventoryListsDataTable != null)
            {
                returnValue = myInventoryLists.Save(myInventoryListsDataTable);
            }
            else
                returnValue = true;
            myInventoryLists = null;

            return returnValue;
        }

        private bool saveManufacturers()
        {
            bool returnValue = false;

            UpdateProgressBar("Saving Manufacturers ... ");
            SystemUserDAO.Manufacturers manufacturersDAO = new SystemUserDAO.Manufacturers();
            if (manufacturersDataTable != null)
            {
                returnValue = manufacturersDAO.Save(manufacturersDataTable);
            }
            else
                returnValue = true;
            // The new manufacturers' links to this module are saved with them.
            if (returnValue && moduleManufacturersDataTable != null)
                returnValue = moduleManufacturers.Save(moduleManufacturersDataTable);

            manufacturersDAO = null;

            return returnValue;
        }

        private bool saveLines()
        {
            bool returnValue = false;

            UpdateProgressBar("Saving Lines ... ");
            // Save lines
            SystemUserDAO.Lines linesDAO = new SystemUserDAO.Lines();
            if (linesDataTable != null)
            {
                returnValue = linesDAO.Save(linesDataTable);
            }
            else
                returnValue = true;

            linesDAO = null;

            return returnValue;
        }

        private bool saveFabrics()
        {
            bool returnValue = false;

            UpdateProgressBar("Saving Fabrics ... ");
            // Save fabrics
            SystemUserDAO.Fabrics fabricsDAO = new SystemUserDAO.Fabrics();
            if (fabricsDataTable != null)
            {
                returnValue = fabricsDAO.Save(fabricsDataTable);
            }
            else
                returnValue = true;

            fabricsDAO = null;

            return returnValue;
        }

        #endregion

        #region MyWishlist

        /// <summary>
        /// Replaces the wishlist cache with a fresh load, dropping unsaved rows from it.
        /// </summary>
        public bool LoadMyWishlistFabrics()
        {
            bool returnValue = false;
            SystemUserDAO.MyWishListFabrics myWishlistFabrics = new SystemUserDAO.MyWishListFabrics();
            myWishlistFabricsDataTable = myWishlistFabrics.Load();
            myWishlistFabrics = null;

            returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Uses the same ten-column layout as an inventory row; a row with fewer columns throws.
        /// </summary>
        public bool setMyWishlistFabricData(string[] textArray)
        {
            bool returnValue = false;

            string manufacturerName = textArray[0];
            string lineName = textArray[1];
            string fabricName = textArray[2];
            string amount = textArray[3];
            string measurementName = textArray[4];
            string preCutName = textArray[5];
            string ratingName = textArray[6];
            string listName = textArray[7];
            string description = textArray[8];
            string lastUpdated = textArray[9];

            UpdateProgressBar("Adding " + fabricName + " ... ");
            returnValue = AddMyWishlistFabric(manufacturerName, lineName, fabricName, amount, measurementName, preCutName, ratingName, listName, description, lastUpdated);

            return returnValue;
        }

        /// <summary>
        /// Follows AddMyInventoryFabric step by step against the wishlist caches. Fabric and list
        /// come first, then the duplicate test by fabric and list IDs, then measurement, pre-cut,
        /// rating, and an amount of 0 when the amount is not a number.
        /// </summary>
        public bool AddMyWishlistFabric(string manufacturerName, string lineName, string fabricName, string amount, string measurementName, string preCutName, string ratingName, string listName, string description, string lastUpdated)
        {
            bool returnValue = false;
            int fabricID = AddFabric(manufacturerName, lineName, fabricName);
            int listID = AddMyWishlistList(listName);
            if (!MyWishlistFabricExists(fabricID, listID))
            {
                int measurementID = AddMeasurement(measurementName);
                int preCutID = AddPreCut(preCutName);
                int ratingID = AddRating(ratingName);
                decimal fabricAmount = 0.0M;
                if (isNumber(amount))
                {
                    fabricAmount = Convert.ToDecimal(amount);
                }
                returnValue = AddMyWishlistFabric(fabricID, fabricAmount, measurementID, preCutID, ratingID, listID, description);
            }
            else
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Adds one row to the wishlist cache, loading the cache first if needed.
        /// </summary>
        public bool AddMyWishlistFabric(int fabricID, decimal amount, int measurementID, int preCutID, int ratingID, int listID, string description)
        {
            bool returnValue = false;
            SystemUserDAO.MyWishListFabrics myLibraryFabrics = new SystemUserDAO.MyWishListFabrics();
            if (myWishlistFabricsDataTable == null)
                myWishlistFabricsDataTable = myLibraryFabrics.Load();
            returnValue = myLibraryFabrics.Add(myWishlistFabricsDataTable, fabricID, amount, measurementID, preCutID, ratingID, listID, description);
            myLibraryFabrics = null;

            return returnValue;
        }

        /// <summary>
        /// An entry is present when any matching row is not flagged deleted. If every matching row
        /// is deleted, the fabric can be added again.
        /// </summary>
        public bool MyWishlistFabricExists(int fabricID, int listID)
        {
            bool returnValue = false;
            SystemUserDAO.MyWishListFabrics myLibraryFabrics = new SystemUserDAO.MyWishListFabrics();
            DataRow[] dataRows = myLibraryFabrics.FindByMyWishListList(myWishlistFabricsDataTable, listID, fabricID);
            if ((dataRows != null) && Array.Exists(dataRows, row => !Convert.ToBoolean(row[myLibraryFabrics.FIELD_MYWISHLISTFABRICISDELETED].ToString())))
                returnValue = true;

            myLibraryFabrics = null;

            return returnValue;
        }

        /// <summary>
        /// Same order and stop-at-first-failure rule as SaveMyInventoryFabricData, with the
        /// wishlist fabrics and lists in place of the inventory ones.
        /// </summary>
        public bool SaveMyWishlistFabricData()
        {
            bool returnValue = false;
            returnValue = saveMyWishlistFabrics();
            if (returnValue)
            {
                returnValue = saveCategoryItems();
                if (returnValue)
                {
                    returnValue = saveModuleItemCategoryItems();
                    if (returnValue)
                    {
                        returnValue = saveRatings();
                        if (returnValue)
                        {
                            returnValue = saveMyWishlistLists();
                            if (returnValue)
                            {
                                returnValue = saveManufacturers();
                                if (returnValue)
                                {
                                    returnValue = saveLines();
                                    if (returnValue)
                                    {
                                        returnValue = saveFabrics();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return returnValue;
        }

        private bool saveMyWishlistFabrics()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving My Wishlist Fabrics ... ");
            SystemUserDAO.MyWishListFabrics myWishlistFabrics = new SystemUserDAO.MyWishListFabrics();
            if (myWishlistFabricsDataTable != null)
            {
                returnValue = myWishlistFabrics.Save(myWishlistFabricsDataTable);
            }
            else
                returnValue = true;
            myWishlistFabrics = null;

            return returnValue;
        }

        /// <summary>
        /// A null wishlist-list cache counts as success.
        /// </summary>
        private bool saveMyWishlistLists()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving MyWishlistLists ... ");
            SystemUserDAO.MyWishListLists myWishlistLists = new SystemUserDAO.MyWishListLists();
            if (myWishlistListsDataTable != null)
            {
                returnValue = myWishlistLists.Save(myWishlistListsDataTable);
            }
            else
                returnValue = true;
            myWishlistLists = null;

            return returnValue;
        }

        #endregion

        #region ModuleItemCategoryItems

        /// <summary>
        /// Links an item (a fabric ID from AddFabric) to a folder for currentModuleID, adding
        /// nothing when the link is already cached. Both paths return true, and a new row reaches
        /// the database with the next link save.
        /// </summary>
        public bool AddModuleItemCategoryItem(int moduleItemID, int categoryItemID)
        {
            bool returnValue = false;
            if (!ModuleItemCategoryItemExists(moduleItemID, categoryItemID))
            {
                SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItems = new SystemUserDAO.ModuleItemCategoryItems();
                // The DAO takes the folder ID, module ID and item ID in that order, which differs
                // from this method's parameter order.
                moduleItemCategoryItems.Add(moduleItemCategoryItemsDataTable, categoryItemID, currentModuleID, moduleItemID);
                moduleItemCategoryItems = null;

                returnValue = true;
            }
            else
                returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Returns the link's ID, or 0, from the cache that setDataTables fills.
        /// </summary>
        public int FindModuleItemCategoryItem(int moduleItemID, int categoryItemID)
        {
            int returnValue = 0;
            SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItemsDAO = new SystemUserDAO.ModuleItemCategoryItems();
            DataRow moduleItemCategoryItem = moduleItemCategoryItemsDAO.Find(moduleItemCategoryItemsDataTable, moduleItemID, categoryItemID);
            if (moduleItemCategoryItem != null)
                returnValue = Convert.ToInt32(moduleItemCategoryItem[moduleItemCategoryItemsDAO.FIELD_MODULEITEMCATEGORYITEMID].ToString());

            moduleItemCategoryItem = null;
            moduleItemCategoryItemsDAO = null;

            return returnValue;
        }

        public bool ModuleItemCategoryItemExists(int moduleItemID, int categoryItemID)
        {
            bool returnValue = false;
            int moduleItemCategoryItemID = 0;
            moduleItemCategoryItemID = FindModuleItemCategoryItem(moduleItemID, categoryItemID);
            if (moduleItemCategoryItemID > 0)
                returnValue = true;

            return returnValue;
        }

        #endregion

        #region Manufacturers

        /// <summary>
        /// Adds a maker with an empty URL and description.
        /// </summary>
        public bool AddManufacturer(string manufacturerName)
        {
            bool returnValue = false;
            string manufacturerURL = "";
            string manufacturerDescription = "";
            returnValue = AddManufacturer(manufacturerName, manufacturerURL, manufacturerDescription);
            return returnValue;
        }

        /// <summary>
        /// An empty name returns false and adds nothing, unlike the category-item adds. For a new
        /// name, the maker row, its top-level folder in the fabrics category and its link to the
        /// current module are added in turn, each only if the step before succeeded. A name the
        /// cache already holds returns true without adding a folder or link.
        /// </summary>
        public bool AddManufacturer(string manufacturerName, string manufacturerURL, string manufacturerDescription)
        {
            bool returnValue = false;
            if (!string.IsNullOrEmpty(manufacturerName))
            {
                SystemUserDAO.Manufacturers manufacturersDAO = new SystemUserDAO.Manufacturers();
                if (manufacturersDataTable == null)
                    manufacturersDataTable = manufacturersDAO.Load();

                if (!isExistingManufacturer(manufacturerName))
                {
                    returnValue = manufacturersDAO.Add(manufacturersDataTable, manufacturerName, manufacturerURL, manufacturerDescription);
                    if (returnValue)
                    {
                        string manufacturerImageName = "";
                        // The empty string is passed as the parent name, so the maker's folder
                        // sits at the top level.
                        returnValue = AddCategoryItem(manufacturerName, manufacturerImageName, CATEGORYNAME_FABRICS);
                        if (returnValue)
                        {
                            returnValue = AddModuleManufacturer(manufacturerName);
                        }
                    }
                }
                else
                    returnValue = true;

                manufacturersDAO = null;
            }
            
            return returnValue;
        }

        /// <summary>
        /// True when the DAO's Find matches the name in the maker cache, which is loaded on first
        /// use.
        /// </summary>
        private bool isExistingManufacturer(string manufacturerName)
        {
            bool returnValue = false;
            SystemUserDAO.Manufacturers manufacturersDAO = new SystemUserDAO.Manufacturers();
            DataRow manufacturer;
            if (manufacturersDataTable == null)
                manufacturersDataTable = manufacturersDAO.Load();

            manufacturer = manufacturersDAO.Find(manufacturersDataTable, manufacturerName);
            if (manufacturer != null)
            {
                returnValue = true;
            }

            manufacturer = null;
            manufacturersDAO = null;

            return returnValue;
        }

        private string getManufacturerName(int manufacturerID)
        {
            string returnValue = "";

            SystemUserDAO.Manufacturers manufacturersDAO = new SystemUserDAO.Manufacturers();
            DataRow manufacturer;
            if (manufacturersDataTable == null)
                manufacturersDataTable = manufacturersDAO.Load();

            manufacturer = manufacturersDAO.Find(manufacturersDataTable, returnValue);
            if (manufacturer != null)
            {
                returnValue = manufacturer[manufacturersDAO.FIELD_MANUFACTURERNAME].ToString();
            }

            manufacturer = null;
            manufacturersDAO = null;

            return returnValue;
        }

        /// <summary>
        /// Returns 0 when no maker of the name is cached, which AddFabric takes as its cue to add
        /// one.
        /// </summary>
        private int getManufacturerID(string manufacturerName)
        {
            int returnValue = 0;
            SystemUserDAO.Manufacturers manufacturersDAO = new SystemUserDAO.Manufacturers();
            DataRow manufacturer;
            if (manufacturersDataTable == null)
                manufacturersDataTable = manufacturersDAO.Load();

            // A maker of the name not deleted is taken before a deleted one (a maker deleted and
            // added again under its name).
            manufacturer = manufacturersDAO.Find(new DataView(manufacturersDataTable, "Convert(" + manufacturersDAO.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), manufacturerName)
                ?? manufacturersDAO.Find(manufacturersDataTable, manufacturerName);
            if (manufacturer != null)
            {
                returnValue = Convert.ToInt32(manufacturer[manufacturersDAO.FIELD_MANUFACTURERID].ToString());
            }

            manufacturer = null;
            manufacturersDAO = null;

            return returnValue;
        }

        /// <summary>
        /// Reads the maker ID stored on a cached line, or 0 when the line ID is not found.
        /// </summary>
        private int getManufacturerIDFromLine(int lineID)
        {
            int returnValue = 0;
            SystemUserDAO.Lines lines = new SystemUserDAO.Lines();
            DataRow line;
           if (linesDataTable == null)
                linesDataTable = lines.Load();

            line = lines.Find(linesDataTable, lineID);
            if (line != null)
            {
                returnValue = Convert.ToInt32(line[lines.FIELD_LINEMANUFACTURERID].ToString());
            }

            line = null;
            lines = null;

            return returnValue;
        }

        /// <summary>
        /// Writes only the maker cache. Unlike saveManufacturers, it does not write
        /// moduleManufacturersDataTable.
        /// </summary>
        public bool SaveManufacturers()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving Manufacturers ... ");
            SystemUserDAO.Manufacturers manufacturersDAO = new SystemUserDAO.Manufacturers();
            returnValue = manufacturersDAO.Save(manufacturersDataTable);

            manufacturersDAO = null;

            return returnValue;
        }

        #endregion

        #region ModuleManufacturers

        /// <summary>
        /// Resolves the maker's ID by name and links the maker to the current module; an empty name
        /// returns false.
        /// </summary>
        public bool AddModuleManufacturer(string manufacturerName)
        {
            bool returnValue = false;
            if (!string.IsNullOrEmpty(manufacturerName))
            {
                int manufacturerID = 0;
                manufacturerID = getManufacturerID(manufacturerName);
                returnValue = AddModuleManufacturer(manufacturerID);
            }
            return returnValue;
        }

        /// <summary>
        /// Uses currentModuleID, so with a constructor that leaves it at 0 the link is made for
        /// module 0.
        /// </summary>
        public bool AddModuleManufacturer(int manufacturerID)
        {
            bool returnValue = false;
            returnValue = AddModuleManufacturer(currentModuleID, manufacturerID);
            return returnValue;
        }

        /// <summary>
        /// A maker ID of 0 adds nothing and returns false; an existing link returns true.
        /// </summary>
        public bool AddModuleManufacturer(int moduleID, int manufacturerID)
        {
            bool returnValue = false;
            
            if(manufacturerID != 0)
            { 
                // The cache is loaded for the module of the first call and reused for later calls
                // with any module ID.
                if (moduleManufacturersDataTable == null)
                    moduleManufacturersDataTable = moduleManufacturers.LoadByModule(moduleID);

                if (moduleManufacturers.Find(moduleManufacturersDataTable, moduleID, manufacturerID) == null)
                {
                    returnValue = moduleManufacturers.Add(moduleManufacturersDataTable, moduleID, manufacturerID);
                }
                else
                    returnValue = true;
            }

            return returnValue;
        }

        #endregion

        #region Lines

        /// <summary>
        /// Adds a line under its maker and optional parent line, plus the folders that mirror it:
        /// the maker's top-level folder if missing, and the line's folder under the parent line's
        /// folder, or under the maker's folder when there is no parent. For example, maker North
        /// with line Spring and no parent gives folder Spring under folder North; with parent
        /// Basics, Spring goes under Basics. Both names must be non-empty, or the result is false.
        /// An existing live line under the same maker and parent returns true.
        /// </summary>
        public bool AddLine(string manufacturerName, string lineName, string parentLineName)
        {
            bool returnValue = false;

            if ((!string.IsNullOrEmpty(manufacturerName)) && (!string.IsNullOrEmpty(lineName)))
            {
                SystemUserDAO.Lines lineDAO = new SystemUserDAO.Lines();
                if (linesDataTable == null)
                    linesDataTable = lineDAO.Load();

                if (!isExistingLine(manufacturerName, lineName, parentLineName))
                {
                    // A maker that is not cached gives 0, and the line is added with maker ID 0.
                    int manufacturerID = getManufacturerID(manufacturerName);
                    string lineImageName = "";
                    
                    // An empty or unknown parent line name gives 0, which makes a top-level line.
                    int lineParentID = getLineID(manufacturerName, parentLineName);

                    returnValue = lineDAO.Add(linesDataTable, manufacturerID, lineName, lineImageName, lineParentID);
                    if (returnValue)
                    {
                        string imageFileName = "";
                        returnValue = AddCategoryItem(manufacturerName, imageFileName, CATEGORYNAME_FABRICS);
                        if (returnValue)
                        {
                            // This assignment changes only the parameter, which hides the field of
                            // the same name; the field keeps the value set by the latest LINE row.
                            if (string.IsNullOrEmpty(parentLineName))
                                parentLineName = manufacturerName;
                            returnValue = AddCategoryItem(lineName, parentLineName, CATEGORYNAME_FABRICS);
                        }
                    }
                }
                else
                    returnValue = true;

                lineDAO = null;
            }

            return returnValue;
        }

        /// <summary>
        /// Tests the name alone against the line cache, using the DAO's Find.
        /// </summary>
        private bool isExistingLine(string lineName)
        {
            bool returnValue = false;
            SystemUserDAO.Lines linesDAO = new SystemUserDAO.Lines();
            DataRow line;
            if (linesDataTable == null)
                linesDataTable = linesDAO.Load();

            line = linesDAO.Find(linesDataTable, lineName);
            if (line != null)
            {
                returnValue = true;
            }

            line = null;
            linesDAO = null;

            return returnValue;
        }

        /// <summary>
        /// The parent is resolved by name first. An unknown parent becomes 0, so the check then
        /// looks for a top-level line of the maker with this name, among the lines not deleted.
        /// </summary>
        private bool isExistingLine(string manufacturerName, string lineName, string parentLineName)
        {
            bool returnValue = false;
            SystemUserDAO.Lines linesDAO = new SystemUserDAO.Lines();
            int parentLineID;
            DataRow[] lines;
            if (linesDataTable == null)
                linesDataTable = linesDAO.Load();

            parentLineID = getLineID(manufacturerName, parentLineName);
            // Maker, parent and name must all match, so the same line name can exist under two
            // makers or two parents. An unknown maker resolves to 0 and matches lines stored with
            // maker ID 0.
            lines = linesDataTable.Select(linesDAO.FIELD_LINENAME + " = '" + (lineName ?? "").Replace("'", "''") + "' AND Convert(" + linesDAO.FIELD_LINEPARENTID + ", 'System.Int32') = " + parentLineID
                + " AND Convert(" + linesDAO.FIELD_LINEMANUFACTURERID + ", 'System.Int32') = " + getManufacturerID(manufacturerName) + " AND Convert(" + linesDAO.FIELD_LINEISDELETED + ", 'System.Boolean') = false");
            if((lines != null) && (lines.Length > 0))
            {
                returnValue = true;
            }

            lines = null;
            linesDAO = null;

            return returnValue;
        }

        /// <summary>
        /// Finds the maker's line of this name among the lines not deleted (a data pack's fabric row
        /// names no maker: its line is found by name). When two lines share a name under different
        /// parents, the one returned is whichever the DAO's Find picks.
        /// </summary>
        private int getLineID(string manufacturerName, string lineName)
        {
            int returnValue = 0;
            SystemUserDAO.Lines linesDAO = new SystemUserDAO.Lines();
            DataRow dataRow;

            if (linesDataTable == null)
                linesDataTable = linesDAO.Load();

            // By name alone, the first line of the name would be taken, a deleted or undone one or another maker's.
            DataTable lines = new DataView(linesDataTable, "Convert(" + linesDAO.FIELD_LINEISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable();
            dataRow = string.IsNullOrEmpty(manufacturerName) ? linesDAO.Find(lines, lineName) : linesDAO.Find(lines, getManufacturerID(manufacturerName), lineName);
            if (dataRow != null)
            {
                returnValue = Convert.ToInt32(dataRow[linesDAO.FIELD_LINEID].ToString());
            }

            dataRow = null;
            linesDAO = null;

            return returnValue;
        }

        /// <summary>
        /// Writes the line cache as it stands, handing it to the DAO even if it was never loaded.
        /// </summary>
        public bool SaveLines()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving Lines ... ");
            SystemUserDAO.Lines linesDAO = new SystemUserDAO.Lines();
            returnValue = linesDAO.Save(linesDataTable);

            linesDAO = null;

            return returnValue;
        }

        #endregion

        #region Fabrics

        /// <summary>
        /// Handles one data-pack row whose first column names its kind. MANUFACTURER rows give
        /// name, URL and description. LINE rows give maker, line and parent line, and set the
        /// shared parentLineName. FABRIC rows give line, name, URL, description, color family,
        /// rating and image file name. Row order therefore matters: a LINE row must come before the
        /// fabrics filed under it. Any other first column returns false.
        /// </summary>
        public bool setFabricData(string[] textArray)
        {
            bool returnValue = false;

            string itemName = textArray[0];
            switch (itemName)
            {
                case "MANUFACTURER":
                    manufacturerName = textArray[1];
                    string manufacturerURL = textArray[2];
                    string manufacturerDescription = textArray[3];
                    UpdateProgressBar("Adding " + manufacturerName + " ... ");
                    returnValue = AddManufacturer(manufacturerName, manufacturerURL, manufacturerDescription);
                    break;
                case "LINE":
                    string lineManufacturerName = textArray[1];
                    string lineName = textArray[2];
                    // Kept in the field so the following FABRIC rows, through AddFabric, are filed
                    // under this parent; an empty column resets it.
                    parentLineName = textArray[3];
                    UpdateProgressBar("Adding " + lineName + " ... ");
                    returnValue = AddLine(lineManufacturerName, lineName, parentLineName);
                    break;
                case "FABRIC":
                    // Fabric rows name no maker. With an empty maker name, the line is found by
                    // name alone (see getLineID).
                    string fabricManufacturerName = "";
                    string fabricLineName = textArray[1];
                    string fabricName = textArray[2];
                    string fabricURL = textArray[3];
                    string fabricDescription = textArray[4];
                    string fabricColor = textArray[5];
                    string fabricRatingName = textArray[6];
                    string fabricImageName = textArray[7];
                    // The image is read from the folder the pack was unzipped into and embedded as
                    // encoded text alongside its file name.
                    Image image = GetImage(this.folderPath + "/" + fabricImageName);
                    string fabricEmbeddedImage = getEmbeddedImage(image);
                    UpdateProgressBar("Adding to " + fabricLineName + "\nAdding the " + fabricName + " fabric ... ");
                    returnValue = AddFabric(fabricManufacturerName, fabricLineName, fabricName, fabricURL, fabricDescription, fabricColor, fabricRatingName, fabricImageName, fabricEmbeddedImage);
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Adds the fabric with empty details when it is missing and returns its ID by name, or 0
        /// when the line or fabric name is empty. An existing fabric of the name is returned as it
        /// is, whatever line or maker the row names.
        /// </summary>
        public int AddFabric(string manufacturerName, string lineName, string fabricName)
        {
            int fabricID = 0;

            if ((!string.IsNullOrEmpty(lineName)) && (!string.IsNullOrEmpty(fabricName)))
            {
                string url = "";
                string description = "";
                string colorFamilyName = "";
                string ratingName = "";
                string imageFileName = "";
                string embeddedImage = "";
                bool returnValue;

                returnValue = AddFabric(manufacturerName, lineName, fabricName, url, description, colorFamilyName, ratingName, imageFileName, embeddedImage);
                if (returnValue)
                {
                    fabricID = getFabricID(fabricName);
                }
            }

            return fabricID;
        }

        /// <summary>
        /// Adds a fabric unless one of the same name is already cached, in which case nothing
        /// changes. Before the fabric row it ensures, in order, the maker (added when unknown), the
        /// maker's link to the module, the line (added when unknown, under the shared
        /// parentLineName), the color family and the rating. After the row, the fabric is linked to
        /// its line's folder. Every path returns true, because the final link step returns true
        /// both when it adds a link and when the link exists.
        /// </summary>
        public bool AddFabric(string manufacturerName, string lineName, string name, string url, string description, string colorFamilyName, string ratingName, string imageFileName, string embeddedImage)
        {
            bool returnValue = false;
            if (!string.IsNullOrEmpty(name))
            {
                if (!isExistingFabric(name))
                {
                    SystemUserDAO.Fabrics fabrics = new SystemUserDAO.Fabrics();

                    // 0 means no maker of the name is cached. An empty name cannot be added, so
                    // the ID stays 0.
                    int manufacturerID = getManufacturerID(manufacturerName);
                    if (manufacturerID == 0)
                    {
                        returnValue = AddManufacturer(manufacturerName);
                        if (returnValue)
                        {
                            manufacturerID = getManufacturerID(manufacturerName);
                        }
                    }
                    // A maker the database holds for another module only is linked to this one too.
                    returnValue = AddModuleManufacturer(manufacturerID);

                    // The line is looked up under the maker when a maker name is given, and
                    // otherwise by name alone.
                    int lineID = getLineID(manufacturerName, lineName);
                    if (lineID == 0)
                    {
                        returnValue = AddLine(manufacturerName, lineName, parentLineName);
                        if (returnValue)
                        {
                            lineID = getLineID(manufacturerName, lineName);
                        }
                    }

                    // Color families are items of the COLORFAMILY category; an empty name adds
                    // nothing.
                    int colorFamilyID = getColorFamilyID(colorFamilyName);
                    if (colorFamilyID == 0)
                    {
                        colorFamilyID = AddColorFamily(colorFamilyName);
                    }

                    // 0 means the rating is not cached. For an empty name, AddRating adds nothing
                    // and only looks the name up.
                    int ratingID = getRatingID(ratingName);
                    if (ratingID == 0)
                    {
                        ratingID = AddRating(ratingName);
                    }

                    // The row goes into the fabrics cache with the IDs found above, using 0 for
                    // any that could not be found or added.
                    returnValue = fabrics.Add(fabricsDataTable, lineID, name, url, description, colorFamilyID, ratingID, imageFileName, embeddedImage);
                    int fabricID = 0;
                    if (returnValue)
                    {
                        fabricID = getFabricID(name);
                    }

                    // The line's folder is sought under its parent: the parent line's folder when
                    // parentLineName is set, otherwise the maker's folder, each found by name.
                    int categoryID = GetCategoryID(CATEGORYNAME_FABRICS);
                    int lineCategoryItemID = 0;
                    if (!string.IsNullOrEmpty(parentLineName))
                    {
                        lineCategoryItemID = GetCategoryItem(categoryID, parentLineName);
                    }
                    else
                        lineCategoryItemID = GetCategoryItem(categoryID, manufacturerName);

                    int fabricCategoryItemID = GetCategoryItem(categoryID, lineName, lineCategoryItemID);
                    // A line added on the Lines chart while its maker had no folder has its folder at
                    // the top of the tree (LineDatagridController.Add).
                    if (fabricCategoryItemID == 0)
                        fabricCategoryItemID = GetCategoryItem(categoryID, lineName, 0);
                    // A shipped line has no folder: it gets its maker's and its own, as AddLine gives a new line.
                    if (fabricCategoryItemID == 0)
                    {
                        string lineParentName = string.IsNullOrEmpty(parentLineName) ? manufacturerName : parentLineName;
                        AddCategoryItem(manufacturerName, "", CATEGORYNAME_FABRICS);
                        AddCategoryItem(lineName, lineParentName, CATEGORYNAME_FABRICS);
                        fabricCategoryItemID = GetCategoryItem(categoryID, lineName, GetCategoryItem(categoryID, lineParentName));
                    }
                    returnValue = AddModuleItemCategoryItem(fabricID, fabricCategoryItemID);

                    fabrics = null;
                }
                else
                    returnValue = true;
            }
            else
                returnValue = true;

            return returnValue;
        }

        private bool AddFabricToCategoryItem(string categoryItemName, int fabricID)
        {
            bool returnValue = false;
            if (!CategoryItemExists(categoryItemName))
            {
                string description = "";
                string imageFileName = "";
                string embeddedImage = "";
                string categoryName = CATEGORYNAME_FABRICS;
                returnValue = AddCategoryItem(DEFAULT_CATEGORYITEMNAME, description, imageFileName, embeddedImage, categoryName);
            }
            int categoryID = GetCategoryID(CATEGORYNAME_FABRICS);
            int categoryItemID = GetCategoryItem(categoryID, categoryItemName);
            returnValue = AddModuleItemCategoryItem(fabricID, categoryItemID);

            return returnValue;
        }

        /// <summary>
        /// Fabric names are treated as unique across all lines and makers: the test is by name in
        /// the fabrics cache.
        /// </summary>
        private bool isExistingFabric(string fabricName)
        {
            bool returnValue = false;
            SystemUserDAO.Fabrics fabricsDAO = new SystemUserDAO.Fabrics();
            DataRow fabric;
            if (fabricsDataTable == null)
                fabricsDataTable = fabricsDAO.Load();

            fabric = fabricsDAO.Find(fabricsDataTable, fabricName);
            if (fabric != null)
            {
                returnValue = true;
            }

            fabric = null;
            fabricsDAO = null;

            return returnValue;
        }

        /// <summary>
        /// Finds a fabric by name only, which matches the name-only uniqueness used by AddFabric. A
        /// live fabric of the name is taken before a deleted one; a deleted one only when no live one
        /// has the name.
        /// </summary>
        private int getFabricID(string fabricName)
        {
            int returnValue = 0;
            SystemUserDAO.Fabrics fabricsDAO = new SystemUserDAO.Fabrics();
            DataRow fabric;
            if (fabricsDataTable == null)
                fabricsDataTable = fabricsDAO.Load();

            fabric = fabricsDAO.Find(new DataView(fabricsDataTable, "Convert(" + fabricsDAO.FIELD_FABRICISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), fabricName)
                ?? fabricsDAO.Find(fabricsDataTable, fabricName);
            if (fabric != null)
            {
                returnValue = Convert.ToInt32(fabric[fabricsDAO.FIELD_FABRICID].ToString());
            }

            fabric = null;
            fabricsDAO = null;

            return returnValue;
        }

        /// <summary>
        /// Writes the fabrics cache as it stands.
        /// </summary>
        public bool SaveFabricData()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving Fabrics ... ");
            SystemUserDAO.Fabrics fabricsDAO = new SystemUserDAO.Fabrics();
            
            returnValue = fabricsDAO.Save(fabricsDataTable);

            fabricsDAO = null;

            return returnValue;
        }

        #endregion

        #region Measurements

        /// <summary>
        /// Adds the measurement as a top-level item when its name is not cached yet and returns its
        /// ID from a name lookup. AddCategoryItem returns true on every path, so the ID always
        /// comes from the lookup; an empty name adds nothing.
        /// </summary>
        public int AddMeasurement(string measurementName)
        {
            int categoryItemID = 0;

            string description = "";
            string imageFileName = "";
            string embeddedImage = "";

            string categoryName = CATEGORYNAME_MEASUREMENTS;

            bool returnValue = AddCategoryItem(measurementName, description, imageFileName, embeddedImage, categoryName);
            if(returnValue)
            {
                int categoryID = GetCategoryID(CATEGORYNAME_MEASUREMENTS);
                categoryItemID = GetCategoryItem(categoryID, measurementName);
            }

            return categoryItemID;
        }

        #endregion

        #region PreCuts

        /// <summary>
        /// Same steps as AddMeasurement, for the PRECUTS category.
        /// </summary>
        public int AddPreCut(string preCutName)
        {
            int categoryItemID = 0;

            string description = "";
            string imageFileName = "";
            string embeddedImage = "";

            string categoryName = CATEGORYNAME_PRECUTS;

            bool returnValue = AddCategoryItem(preCutName, description, imageFileName, embeddedImage, categoryName);
            if (returnValue)
            {
                int categoryID = GetCategoryID(CATEGORYNAME_PRECUTS);
                categoryItemID = GetCategoryItem(categoryID, preCutName);
            }
            else
                categoryItemID = getPreCutID(preCutName);

            return categoryItemID;
        }

        /// <summary>
        /// Repeats AddPreCut's add-then-look-up; a name already cached is not added twice.
        /// </summary>
        private int getPreCutID(string preCutName)
        {
            int categoryItemID = 0;
            
            string description = "";
            string imageFileName = "";
            string embeddedImage = "";

            string categoryName = CATEGORYNAME_PRECUTS;

            bool returnValue = AddCategoryItem(preCutName, description, imageFileName, embeddedImage, categoryName);
            if (returnValue)
            {
                int categoryID = GetCategoryID(CATEGORYNAME_PRECUTS);
                categoryItemID = GetCategoryItem(categoryID, preCutName);
            }

            return categoryItemID;
        }

        #endregion

        #region Ratings

        public int AddRating(string ratingName)
        {
            int returnValue = 0;
            SystemUserDAO.Ratings ratingsDAO = new SystemUserDAO.Ratings();
            if (ratingsDataTable == null)
                ratingsDataTable = ratingsDAO.Load();
            // As with the category items, a row without a rating adds none.
            if (!string.IsNullOrEmpty(ratingName) && !isExistingRating(ratingName))
            {
                string order = "";
                string colorName = "";
                string imageFileName = "";
                // A new rating gets an empty order, color and image, and the current time.
                bool addSucceeded = ratingsDAO.Add(ratingsDataTable, ratingName, order, colorName, imageFileName, System.DateTime.Now);
                if (addSucceeded)
                {
                    returnValue = getRatingID(ratingName);
                }
            }
            else
            {
                returnValue = getRatingID(ratingName);
            }

            ratingsDAO = null;

            return returnValue;
        }

        /// <summary>
        /// Returns the ID of the rating that the DAO's Find matches by name, or 0.
        /// </summary>
        private int getRatingID(string ratingName)
        {
            int returnValue = 0;

            SystemUserDAO.Ratings ratingsDAO = new SystemUserDAO.Ratings();
            DataRow rating;
            if (ratingsDataTable == null)
                ratingsDataTable = ratingsDAO.Load();

            rating = ratingsDAO.Find(ratingsDataTable, ratingName);
            if (rating != null)
            {
                returnValue = Convert.ToInt32(rating[ratingsDAO.FIELD_RATINGID].ToString());
            }

            rating = null;
            ratingsDAO = null;

            return returnValue;
        }

        /// <summary>
        /// True when Find matches the name in the ratings cache, which is loaded on first use.
        /// </summary>
        private bool isExistingRating(string ratingName)
        {
            bool returnValue = false;
            SystemUserDAO.Ratings ratingsDAO = new SystemUserDAO.Ratings();
            DataRow rating;
            if (ratingsDataTable == null)
                ratingsDataTable = ratingsDAO.Load();

            rating = ratingsDAO.Find(ratingsDataTable, ratingName);
            if (rating != null)
            {
                returnValue = true;
            }

            rating = null;
            ratingsDAO = null;

            return returnValue;
        }

        /// <summary>
        /// Writes the ratings cache, handing it to the DAO even if it was never loaded.
        /// </summary>
        public bool SaveRatings()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving Ratings ... ");
            SystemUserDAO.Ratings ratings = new SystemUserDAO.Ratings();
            returnValue = ratings.Save(ratingsDataTable);

            ratings = null;

            return returnValue;
        }

        #endregion

        #region ColorFamilies

        /// <summary>
        /// Adds a color family as a top-level item of the COLORFAMILY category when its name is not
        /// cached, then looks up its ID by name.
        /// </summary>
        public int AddColorFamily(string colorFamilyName)
        {
            int categoryItemID = 0;
            
            string description = "";
            string imageFileName = "";
            string embeddedImage = "";

            bool returnValue = AddCategoryItem(colorFamilyName, description, imageFileName, embeddedImage, "COLORFAMILY");
            if (returnValue)
            {
                int categoryID = GetCategoryID("COLORFAMILY");
                categoryItemID = GetCategoryItem(categoryID, colorFamilyName);
            }

            return categoryItemID;
        }

        /// <summary>
        /// Looks the name up among the cached category items; 0 means none, which AddFabric takes
        /// as its cue to add it.
        /// </summary>
        private int getColorFamilyID(string colorFamilyName)
        {
            int returnValue = 0;
            
            int categoryID = GetCategoryID("COLORFAMILY");
            returnValue = GetCategoryItem(categoryID, colorFamilyName);

            return returnValue;
        }

        #endregion

        #region MyInventoryLists

        /// <summary>
        /// Returns the ID of the inventory list of this name. When no list of the name is cached,
        /// the list is first added for currentModuleID with the current time and an empty
        /// description, maker name, category-item name and rating name. An empty name gives 0 and
        /// adds nothing, and a failed add also gives 0.
        /// </summary>
        public int AddMyInventoryList(string myInventoryListName)
        {
            bool addSucceeded = false;
            int returnValue = 0;
            if (!string.IsNullOrEmpty(myInventoryListName))
            {
                SystemUserDAO.MyInventoryLists myInventoryListsDAO = new SystemUserDAO.MyInventoryLists();
                if (myInventoryListsDataTable == null)
                    myInventoryListsDataTable = myInventoryListsDAO.Load();
                if (!isExistingMyInventoryList(myInventoryListName))
                {
                    string description = "";
                    string manufacturerName = "";
                    string categoryItemName = "";
                    string ratingName = "";
                    addSucceeded = myInventoryListsDAO.Add(myInventoryListsDataTable, myInventoryListName, currentModuleID, description, manufacturerName, DateTime.Now, categoryItemName, ratingName);
                    if (addSucceeded)
                    {
                        returnValue = getMyInventoryListID(myInventoryListName);
                    }
                }
                else
                {
                    returnValue = getMyInventoryListID(myInventoryListName);
                }

                myInventoryListsDAO = null;
            }
            return returnValue;
        }

        /// <summary>
        /// Tests the name alone against the inventory-list cache, which is loaded on first use.
        /// </summary>
        private bool isExistingMyInventoryList(string myInventoryListName)
        {
            bool returnValue = false;
            SystemUserDAO.MyInventoryLists myInventoryListsDAO = new SystemUserDAO.MyInventoryLists();
            DataRow myInventoryList;
            if (myInventoryListsDataTable == null)
                myInventoryListsDataTable = myInventoryListsDAO.Load();

            myInventoryList = myInventoryListsDAO.Find(myInventoryListsDataTable, myInventoryListName);
            if (myInventoryList != null)
            {
                returnValue = true;
            }

            myInventoryList = null;
            myInventoryListsDAO = null;

            return returnValue;
        }

        /// <summary>
        /// Returns the ID of the cached list that the DAO's Find matches by name, or 0.
        /// </summary>
        private int getMyInventoryListID(string myInventoryListName)
        {
            int returnValue = 0;
            SystemUserDAO.MyInventoryLists myInventoryListsDAO = new SystemUserDAO.MyInventoryLists();
            DataRow list;
            if (myInventoryListsDataTable == null)
                myInventoryListsDataTable = myInventoryListsDAO.Load();

            list = myInventoryListsDAO.Find(myInventoryListsDataTable, myInventoryListName);
            if (list != null)
            {
                returnValue = Convert.ToInt32(list[myInventoryListsDAO.FIELD_MYINVENTORYLISTID].ToString());
            }

            list = null;
            myInventoryListsDAO = null;

            return returnValue;
        }

        /// <summary>
        /// Writes the inventory-list cache even if it was never loaded.
        /// </summary>
        public bool SaveMyInventoryLists()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving MyInventoryLists ... ");
            SystemUserDAO.MyInventoryLists myInventoryLists = new SystemUserDAO.MyInventoryLists();
            returnValue = myInventoryLists.Save(myInventoryListsDataTable);

            myInventoryLists = null;

            return returnValue;
        }

        #endregion

        #region MyWishlistLists

        /// <summary>
        /// Wishlist counterpart of AddMyInventoryList with the same rules: an empty name gives 0,
        /// an existing name gives its ID, and a new list is created for currentModuleID.
        /// </summary>
        public int AddMyWishlistList(string myWishlistListName)
        {
            bool addSucceeded = false;
            int returnValue = 0;
            if (!string.IsNullOrEmpty(myWishlistListName))
            {
                SystemUserDAO.MyWishListLists myWishlistListsDAO = new SystemUserDAO.MyWishListLists();
                if (myWishlistListsDataTable == null)
                    myWishlistListsDataTable = myWishlistListsDAO.Load();
                if (!isExistingMyWishlistList(myWishlistListName))
                {
                    string description = "";
                    string manufacturerName = "";
                    string categoryItemName = "";
                    string ratingName = "";
                    addSucceeded = myWishlistListsDAO.Add(myWishlistListsDataTable, myWishlistListName, currentModuleID, description, manufacturerName, DateTime.Now, categoryItemName, ratingName);
                    if (addSucceeded)
                    {
                        returnValue = getMyWishlistListID(myWishlistListName);
                    }
                }
                else
                {
                    returnValue = getMyWishlistListID(myWishlistListName);
                }

                myWishlistListsDAO = null;
            }
            return returnValue;
        }

        /// <summary>
        /// Tests the name alone against the wishlist-list cache.
        /// </summary>
        private bool isExistingMyWishlistList(string myWishlistListName)
        {
            bool returnValue = false;
            SystemUserDAO.MyWishListLists myWishlistListsDAO = new SystemUserDAO.MyWishListLists();
            DataRow myWishlistList;
            if (myWishlistListsDataTable == null)
                myWishlistListsDataTable = myWishlistListsDAO.Load();

            myWishlistList = myWishlistListsDAO.Find(myWishlistListsDataTable, myWishlistListName);
            if (myWishlistList != null)
            {
                returnValue = true;
            }

            myWishlistList = null;
            myWishlistListsDAO = null;

            return returnValue;
        }

        /// <summary>
        /// Returns the matched wishlist list's ID, or 0.
        /// </summary>
        private int getMyWishlistListID(string myWishlistListName)
        {
            int returnValue = 0;
            SystemUserDAO.MyWishListLists myWishlistListsDAO = new SystemUserDAO.MyWishListLists();
            DataRow list;
            if (myWishlistListsDataTable == null)
                myWishlistListsDataTable = myWishlistListsDAO.Load();

            list = myWishlistListsDAO.Find(myWishlistListsDataTable, myWishlistListName);
            if (list != null)
            {
                returnValue = Convert.ToInt32(list[myWishlistListsDAO.FIELD_MYWISHLISTLISTID].ToString());
            }

            list = null;
            myWishlistListsDAO = null;

            return returnValue;
        }

        /// <summary>
        /// Writes the wishlist-list cache as it stands.
        /// </summary>
        public bool SaveMyWishlistLists()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving MyWishlistLists ... ");
            SystemUserDAO.MyWishListLists myWishlistLists = new SystemUserDAO.MyWishListLists();
            returnValue = myWishlistLists.Save(myWishlistListsDataTable);

            myWishlistLists = null;

            return returnValue;
        }

        #endregion

        #region SaveData

        /// <summary>
        /// Runs all three saves whatever each returns; the result is that of the fabrics save
        /// alone.
        /// </summary>
        public bool Save()
        {
            bool returnValue = false;
            returnValue = SaveCategoryItems();
            returnValue = SaveModuleItemCategoryItems();
            returnValue = SaveFabrics();
            return returnValue;
        }

        /// <summary>
        /// Writes the category-item cache as it stands, new folders and entries included.
        /// </summary>
        public bool SaveCategoryItems()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving Categories ... ");
            SystemUserDAO.CategoryItems categoryItems = new SystemUserDAO.CategoryItems();
            returnValue = categoryItems.Save(categoryItemsDataTable);
            categoryItems = null;

            return returnValue;
        }
 
        public bool SaveModuleItemCategoryItems()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving Fabric Categories ... ");
            SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItems = new SystemUserDAO.ModuleItemCategoryItems();
            returnValue = moduleItemCategoryItems.Save(moduleItemCategoryItemsDataTable);
            moduleItemCategoryItems = null;

            return returnValue;
        }
 
        public bool SaveFabrics()
        {
            bool returnValue = false;
            UpdateProgressBar("Saving Fabrics ... ");
            SystemUserDAO.Fabrics fabricsDAO = new SystemUserDAO.Fabrics();

            returnValue = fabricsDAO.Save(fabricsDataTable);
            fabricsDAO = null;

            return returnValue;
        }

        /// <summary>
        /// An empty string gives false at once. Otherwise the text is decoded and the image added
        /// to currentImageList, and any exception while adding gives false. A true result therefore
        /// also leaves the image in the list.
        /// </summary>
        private bool isValidImage(string embeddedImage)
        {
            bool returnValue = false;
            if(embeddedImage == "")
                return false;
            else
            { 
                SuiteCommonFunctions.CommonFormFunctions commonFunctions = new SuiteCommonFunctions.CommonFormFunctions();
                System.Drawing.Image resizedImage = commonFunctions.GetDecodedImage(embeddedImage);
                try
                {
                    currentImageList.Images.Add(resizedImage);
                    returnValue = true;
                }
                catch(Exception e)
                {
                    string message = e.Message;
                    string stackTrace = e.StackTrace;
                    returnValue = false;
                }
                commonFunctions = null;
                return returnValue;
            }
        }

        /// <summary>
        /// Rejoins the first quoted field only. The text between the first two double quotes loses
        /// its quotes, its commas become the marker x;x, the line is split again, and the markers
        /// turn back into commas. For example, A,"Red, Blue",C gives three fields: A, then Red,
        /// Blue as one field, then C. With one quote or none, the original split is returned.
        /// </summary>
        private string[] replaceSpecialCharacters(string[] textArray, string text)
        {
            string[] returnValue = textArray;
            if (text.IndexOf("\"") != -1)
            {
                string fileText = text;
                int pos = fileText.IndexOf("\"");
                int pos2 = fileText.IndexOf("\"", pos + 1);
                if (pos2 != -1)
                {
                    string text2 = fileText.Substring(pos, pos2 - pos + 1);
                    // Replace swaps every copy of the quoted text in the line, not only the first.
                    fileText = fileText.Replace(text2, text2.Replace("\"", "").Replace(",", "x;x"));
                    returnValue = fileText.Split(charDelimiter);
                    for (int i = 0; i < returnValue.Length; i++)
                    {
                        if (returnValue[i].IndexOf("x;x") != -1)
                        {
                            returnValue[i] = returnValue[i].Replace("x;x", ",");
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Joins the fields with the delimiter, adding one after the last field too, strips double
        /// quotes, and turns a backslash-escaped comma into the marker x;x. For example, the fields
        /// a and b give a,b followed by a trailing comma.
        /// </summary>
        private string getTextFromArray(string[] textArray)
        {
            string returnValue = "";
            foreach(string text in textArray)
            {
                returnValue += text.Replace("\"", "").Replace(@"\,", "x;x") + delimiter;
            }
            return returnValue;
        }

        #endregion

        #region GlobalFolders

        /// <summary>
        /// Empty when there is no module or system preference.
        /// </summary>
        public virtual string GetDefaultDirectory()
        {
            string defaultDirectory = "";
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    defaultDirectory = currentModule.systemPreference.DefaultDirectory;
                }
            }
            return defaultDirectory;
        }

        /// <summary>
        /// Last folder used for import or export, taken from the module preference; empty when
        /// there is none.
        /// </summary>
        public string GetLastDirectory()
        {
            string defaultDirectory = "";
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    defaultDirectory = currentModule.modulePreference.LastDirectory_ImportExport;
                }
            }
            return defaultDirectory;
        }

        /// <summary>
        /// Stores a folder derived from the text as the last import-export folder and saves the
        /// preference. A comma-joined list keeps only its first entry, and the folder is everything
        /// before that entry's last backslash; for example, data\a.csv,data\b.csv stores data.
        /// Without a module or its preference, nothing happens.
        /// </summary>
        public void SetLastDirectory(string newDirectoryName)
        {
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    string newDirectoryText = newDirectoryName;
                    string delimiter = ",";
                    if (newDirectoryName.IndexOf(delimiter) != -1)
                    {
                        char[] cDelimiter = delimiter.ToCharArray();
                        string[] newDirectoryNameArray = newDirectoryName.Split(cDelimiter);
                        newDirectoryText = newDirectoryNameArray[0];
                    }
                    newDirectoryText = GetDirectoryFromFileName(newDirectoryText);
                    
                    currentModule.modulePreference.LastDirectory_ImportExport = newDirectoryText;
                    currentModule.modulePreference.Save();
                }
            }
        }

        /// <summary>
        /// Cuts at the last backslash only. A path with none, or with only forward slashes, gives
        /// an empty string; data\a.csv gives data.
        /// </summary>
        public string GetDirectoryFromFileName(string filePath)
        {
            string returnValue = "";
            if (filePath != "")
            {
                int pos = filePath.LastIndexOf(@"\");
                if (pos >= 0)
                {
                    returnValue = filePath.Substring(0, pos);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Deletes the file when it exists and returns true either way.
        /// </summary>
        private bool deleteFile(string filePath)
        {
            bool returnValue = false;
            SuiteIOFunctions.FileFunctions fileFunctions = new SuiteIOFunctions.FileFunctions();
            if (fileFunctions.IsExistingFile(filePath))
            {
                fileFunctions.DeleteFile(filePath);
            }
            returnValue = true;

            fileFunctions = null;

            return returnValue;
        }

        #endregion

        #region CommonDialog

        /// <summary>
        /// Shows the suite's open dialog with csv as the default extension, starting in the last
        /// import-export folder and checking that the file exists. The first comma-separated entry
        /// of the chosen name decides the folder passed to SetLastDirectory, and the full dialog
        /// text is returned.
        /// </summary>
        public string OpenFileDialog(string title, string filter)
        {
            SuiteCommonDialogFunctions.CommonOpenDialogFunctions dialogFunctions = new SuiteCommonDialogFunctions.CommonOpenDialogFunctions(currentModule);
            SuiteCommonDialogFunctions.DialogHelper dialogHelper = new SuiteCommonDialogFunctions.DialogHelper(currentModule);
            string extension = "csv";
            string defaultDirectory = GetLastDirectory();
            bool checkIfExists = true;
            string openFileName = dialogFunctions.OpenAFileDialog(title, extension, defaultDirectory, filter, checkIfExists);

            string fileDelimiter = ",";
            char[] charFileArray = fileDelimiter.ToCharArray();
            string[] fileArray = openFileName.Split(charFileArray);
            string newDirectory = dialogHelper.GetDirectoryFromFileName(fileArray[0]);
            SetLastDirectory(newDirectory);

            dialogFunctions = null;
            dialogHelper = null;

            return openFileName;
        }

        #endregion

        #region MessageBox

        /// <summary>
        /// Writes month, day and year without zero padding; month 7 and day 3 start the text with
        /// 7/3/, followed by the year.
        /// </summary>
        public string formatDate(DateTime dateTime)
        {
            string month = dateTime.Month.ToString();
            string day = dateTime.Day.ToString();
            string year = dateTime.Year.ToString();

            string returnText = month + "/" + day + "/" + year;

            return returnText;
        }

        /// <summary>
        /// An empty message shows nothing and returns Cancel; otherwise the message box's result is
        /// returned.
        /// </summary>
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
        {
            DialogResult returnValue = DialogResult.Cancel;
            if (message != "")
            {

                SuiteCommonFunctions.CommonFormFunctions commonFunctions = new SuiteCommonFunctions.CommonFormFunctions();
                returnValue = commonFunctions.MsgBox(null, message, "", messageBoxButtons);
                commonFunctions = null;

            }
            return returnValue;
        }

        /// <summary>
        /// Shows the message with an OK button, even when the text is empty.
        /// </summary>
        public void MsgBox(string message)
        {
            SuiteCommonFunctions.CommonFormFunctions commonFunctions = new SuiteCommonFunctions.CommonFormFunctions(); 
            commonFunctions.MsgBox(null, message, "", MessageBoxButtons.OK);
            commonFunctions = null;
        }

        #endregion

        #region GetModuleInformation
        /// <summary>
        /// Empty when the module or its module configuration is missing.
        /// </summary>
        public string GetProgramName()
        {
            string returnValue = "";

            if (currentModule != null)
            {
                if (currentModule.moduleConfig_Module != null)
                {
                    returnValue = currentModule.moduleConfig_Module.ProgramName;
                }
            }

            return returnValue;
        }

        public DataRow GetModuleDataRow(int moduleID)
        {
            SuiteConfigDAO.Modules modules = new SuiteConfigDAO.Modules();
            DataRow returnValue = modules.Find(moduleID);
            modules = null;

            return returnValue;
        }

        /// <summary>
        /// Empty when the module ID is not found in the configuration.
        /// </summary>
        public string GetModuleName(int moduleID)
        {
            string moduleName = "";
            SuiteConfigDAO.Modules modules = new SuiteConfigDAO.Modules();
            DataRow module = modules.Find(moduleID);
            if (module != null)
                moduleName = module[modules.FIELD_MODULENAME].ToString();
            modules = null;

            return moduleName;
        }

        public string GetModuleDescription(int moduleID)
        {
            string moduleDescription = "";
            SuiteConfigDAO.Modules modules = new SuiteConfigDAO.Modules();
            DataRow module = modules.Find(moduleID);
            if (module != null)
                moduleDescription = module[modules.FIELD_MODULEDESCRIPTION].ToString();
            modules = null;

            return moduleDescription;
        }

        #endregion

        #region unzipfile

        /// <summary>
        /// Runs the configured unzip program from the application folder on the archive, with the
        /// archive's folder as the second argument, and waits for it to exit. It also sets
        /// folderPath, which later fabric rows use for images, then spends about a minute filling
        /// the bar. The result is true on every path.
        /// </summary>
        private bool unzipFile(string fileName)
        {
            bool success = false;
            // Program file name read from the configuration under the Unzip key.
            string unzipFileName = GetFileNameFromTable("Unzip");

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileName);
            folderPath = fileInfo.DirectoryName;
            // In Windows command-line parsing, a backslash just before a closing quote would
            // escape the quote, so a folder that ends in a backslash, such as a drive root, is
            // passed with that backslash doubled.
            string quotedFolderPath = (folderPath != null && folderPath.EndsWith("\\")) ? folderPath + "\\" : folderPath;
            System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
            myProcess.StartInfo.FileName =System.AppDomain.CurrentDomain.BaseDirectory + unzipFileName;
            myProcess.StartInfo.Arguments = "\"" + fileName + "\" \"" + quotedFolderPath + "\"";
            myProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            myProcess.Start();
            // WaitForExit blocks the UI thread until the program ends, and no messages are pumped
            // meanwhile.
            myProcess.WaitForExit();

            // Once the program has exited, the bar fills over about max seconds. percent moves on
            // only when the clock's second equals currentSecond plus percent, so each passing
            // second gives one step and the loop spins between steps.
            int max = 60;
            InitializeProgressBar("Unzipping the file ...", 0, max, 1);
            DateTime startTime = System.DateTime.Now;
            int currentSecond = System.DateTime.Now.Second;

            int percent = 0;
            while(percent < max)
            {
                if (currentSecond + percent == System.DateTime.Now.Second)
                {
                    UpdateProgressBar(percent + "% complete");
                }
                else
                {
                    // Re-aligns currentSecond when the seconds counter has wrapped to 0 or moved
                    // away from the expected value, so the next pass matches the current second.
                    // For example, at second 0 with percent 45, currentSecond becomes -45, and
                    // currentSecond plus percent is 0.
                    if (System.DateTime.Now.Second == 0)
                    {
                        currentSecond = System.DateTime.Now.Second - percent;
                    }
                    else if (currentSecond > System.DateTime.Now.Second)
                    {
                        currentSecond = System.DateTime.Now.Second - percent - 1;
                    }
                    else if (currentSecond < System.DateTime.Now.Second)
                    {
                        currentSecond = System.DateTime.Now.Second - percent + 1;
                    }
                    // Cancels the increment at the end of the loop, so a pass that does not match
                    // leaves percent unchanged.
                    percent--;
                }
                System.Windows.Forms.Application.DoEvents();
                percent++;
            }

            TerminateProgressBar();

            success = true;

            return success;
        }

        /// <summary>
        /// The decrypted text is read from the "Text" entry of SecureFileText viewed as a
        /// NameValueCollection; a missing entry gives null.
        /// </summary>
        private string Decrypt(string strEncodedText)
        {
            SuiteEncryption.SecureFileText secureFileText = new SuiteEncryption.SecureFileText(strEncodedText);
            string returnValue = ((System.Collections.Specialized.NameValueCollection)secureFileText)["Text"];
            secureFileText = null;
            return returnValue;
        }

        #endregion

        #region deleteFolder

        /// <summary>
        /// Hands the path to the suite's folder helper and returns true on every path.
        /// </summary>
        private bool DeleteFolder(string folderPath)
        {
            bool returnValue = false;

            SuiteIOFunctions.FolderFunctions folderFunctions = new SuiteIOFunctions.FolderFunctions();
            folderFunctions.DeleteFolder(folderPath);
            folderFunctions = null;

            returnValue = true;

            return returnValue;
        }

        #endregion

        #region Enums

        /// <summary>
        /// IsLegalFileType accepts CSV, TXT and ZIP by comparing these names with upper-cased
        /// extensions, so renaming a member changes which files are accepted.
        /// </summary>
        public enum FileType
        {
            None = 0,
            CSV = 1,
            TXT = 2,
            Encrypted = 3,
            ZIP = 4,
        }

        /// <summary>
        /// Selects the header, the row layout and the save chain. None matches no header, and
        /// neither sets nor saves data.
        /// </summary>
        public enum SourceType
        {
            None = 0,
            MyInventoryFabrics = 1,
            MyWishlistFabrics = 2,
            FabricDataPack = 3,
        }

        #endregion
    }
}
