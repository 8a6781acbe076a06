/*
 * Imports project records from a delimited text file into in-memory DataTables, then writes those
 * tables back through data-access classes in batches. Import is the entry point. For a data pack
 * it runs an external unzip program, decrypts the inner text file in place, and removes the
 * extracted files after a successful import. Import_FromFile reads the file line by line and skips
 * a header that matches getHeaderRow exactly. It splits each line on commas, with one quoted field
 * protected, and hands the fields through setData to a per-source setter. That setter adds
 * ratings, sizes, lists, projects, keywords, category items and links, looking each up first in
 * the cached tables. All tables are instance fields, filled by setDataTables or loaded lazily on
 * first lookup, so one instance carries state across a whole import, and saveData writes them in a
 * chain that stops at the first failure.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.Drawing;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.IOFunctions.EncryptDecrypt;
using QuanoLix.easySuite.Controllers.ImageController;
using QuanoLix.easySuite.CommonDialogFunctions;

using QuanoLix.easySuite.ConfigDAO;

using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.ImportController
{
    /// <summary>
    /// Summary description for ImportManager.
    /// </summary>
    public class ImportManager
    {
        #region Enumerators
        /// <summary>
        /// GetFileType only ever returns CSV or TXT, and getNewExtension and getDelimiter map only
        /// those two, giving an empty string for None, Encrypted and ZIP. IsLegalFileType compares
        /// the names of CSV, TXT and ZIP against upper-cased extensions, so renaming one of those
        /// members changes which files it accepts.
        /// </summary>
        public enum FileType
        {
            None = 0,
            CSV = 1,
            TXT = 2,
            Encrypted = 3,
            ZIP = 4
        }

        /// <summary>
        /// SourceType selects the header string, the row setter and the save chain in getHeaderRow,
        /// setData and saveData. None matches no case in any of them, so its header is empty and
        /// every row and save for it returns false.
        /// </summary>
        public enum SourceType
        {
            None = 0,
            MyInventoryProjects = 1,
            MyWishlistProjects = 2,
            ProjectDataPack = 3
        }
        #endregion


        #region Private Variables
        private const string MODULENAME = "ImportManager.cs";

        /// <summary>
        /// currentModule supplies the preferences and configuration read by the helper methods, and
        /// it is handed to ImageManager and the dialog helpers. Each getter that reads it checks it
        /// for null first and falls back to an empty string.
        /// </summary>
        public easyModule currentModule = null;
        /// <summary>
        /// currentModuleID scopes every LoadByModule call, and it is stored on each keyword, list,
        /// link and module rating that is added. The first two constructors leave it at 0, so those
        /// instances load and tag data for module 0.
        /// </summary>
        public int currentModuleID = 0;

        /// <summary>
        /// currentCategoryID is shared state rather than a parameter. Import sets it to the
        /// Projects category, and the description-taking AddCategoryItem overloads overwrite it
        /// with their own category before checking for an existing item.
        /// </summary>
        public int currentCategoryID = 0;

        /// <summary>
        /// GetCategoryID fills this once and never reloads it, so categories added elsewhere during
        /// the lifetime of this instance are not seen.
        /// </summary>
        private DataTable categoriesDataTable = null;
        /// <summary>
        /// Items of both the Projects and PROJECTSIZES categories live in this one table.
        /// setDataTables loads it for currentModuleID, and the GetCategoryItem overloads load it
        /// lazily while it is still null. Every AddCategoryItem overload adds rows here until a
        /// save writes them.
        /// </summary>
        private DataTable categoryItemsDataTable = null;
        /// <summary>
        /// GetKeyword loads this lazily. KeywordExists calls GetKeyword before AddKeyword adds a
        /// row, so the table is never null when Keywords.Add receives it.
        /// </summary>
        private DataTable keywordsDataTable = null;
        /// <summary>
        /// Only setDataTables assigns this table, so the link lookups and adds work on whatever it
        /// loaded for currentModuleID.
        /// </summary>
        private DataTable moduleItemCategoryItemsDataTable = null;
        /// <summary>
        /// Only setDataTables assigns this table as well. AddModuleItemKeyword adds links to it,
        /// and saveKeywords writes it when it is not null.
        /// </summary>
        private DataTable moduleItemKeywordsDataTable = null;
        /// <summary>
        /// This holds projects of all modules. setDataTables loads it, or isExistingProject and
        /// getProjectID load it lazily, and project names are matched against every row in it.
        /// </summary>
        private DataTable projectsDataTable = null;
        /// <summary>
        /// Whichever rating method runs first decides how this is filled. The four-argument
        /// AddRating loads it by module, and every other rating method loads all ratings.
        /// </summary>
        private DataTable ratingsDataTable = null;
        /// <summary>
        /// AddModuleRating loads this for the module it is given. If isExistingModuleRating runs
        /// first, it loads all module ratings instead.
        /// </summary>
        private DataTable moduleRatingsDataTable = null;

        /// <summary>
        /// The list-project tables are loaded lazily by the ID-based AddMyInventoryProject and
        /// AddMyWishlistProject overloads, or replaced outright by the Load methods.
        /// </summary>
        private DataTable myInventoryProjectsDataTable = null;
        /// <summary>
        /// Any of the inventory list methods loads this lazily, and saveMyInventoryLists or
        /// SaveMyInventoryLists writes it.
        /// </summary>
        private DataTable myInventoryListsDataTable = null;

        /// <summary>
        /// These are the wishlist counterparts of the two inventory tables above. The wishlist
        /// methods fill and save them the same way.
        /// </summary>
        private DataTable myWishListProjectsDataTable = null;
        private DataTable myWishListListsDataTable = null;

        /// <summary>
        /// Both UI controls are optional. With no progress bar, UpdateProgressBar changes neither
        /// control but still calls DoEvents. InitializeProgressBar and TerminateProgressBar still
        /// update a label that is present even without a bar.
        /// </summary>
        private ProgressBar progressBar = null;
        private Label labelCurrentProcess = null;

        /// <summary>
        /// Only AddProjectToCategoryItem uses this, as the item it creates when the named category
        /// item is missing.
        /// </summary>
        private readonly string DEFAULT_CATEGORYITEMNAME = "Imported Projects";
        /// <summary>
        /// GetCategoryID looks these names up in the categories table. A name not found there gives
        /// category ID 0, which is then stored on the items added under it.
        /// </summary>
        private readonly string CATEGORYNAME_PROJECTS = "Projects";
        private readonly string CATEGORYNAME_PROJECTSIZES = "PROJECTSIZES";

        private ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// delimiter is both the character rows are split on and the separator placed between
        /// header names, so changing it changes which header line isHeaderRow accepts. GetFileType
        /// and SetLastDirectory declare locals of the same name and leave this field alone.
        /// </summary>
        private string delimiter = ",";

        public string errorMessage = "";
        /// <summary>
        /// isValidImage adds every image it decodes successfully to this list, so the list grows
        /// with each check that passes.
        /// </summary>
        public ImageList currentImageList = new ImageList();

        /// <summary>
        /// charDelimiter is what rows are actually split on. Import_FromFile and getDelimiter write
        /// it, and replaceSpecialCharacters reads it. A GetFileType call changes how the next split
        /// behaves until Import_FromFile resets it.
        /// </summary>
        private char[] charDelimiter = null;

        public bool displayColumnHeadings = true;

        public string[] infoArray = null;

        /// <summary>
        /// unzipFile sets this to the archive's directory, and Import then sets it to the extracted
        /// folder. setProjectData builds image paths from it, so it must be set before pack rows
        /// are read.
        /// </summary>
        public string folderPath = "";
        #endregion


        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ImportManager(easyModule currentmodule)
        {
            // This constructor sets no progress controls and leaves currentModuleID at 0.
            currentModule = currentmodule;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ImportManager(ProgressBar progressbar,
                                    Label labelcurrentprocess,
                                    easyModule currentmodule)
        {
            // currentModuleID stays 0 here as well; only the four-argument constructor sets it.
            progressBar = progressbar;
            labelCurrentProcess = labelcurrentprocess;

            currentModule = currentmodule;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ImportManager(ProgressBar progressbar,
                                    Label labelcurrentprocess,
                                    int currentmoduleid,
                                    easyModule currentmodule)
        {
            progressBar = progressbar;
            labelCurrentProcess = labelcurrentprocess;

            // The module ID given here scopes every load by module and is stored on every keyword,
            // list, link and module rating that is added.
            currentModuleID = currentmoduleid;

            currentModule = currentmodule;
        }
        #endregion


        #region importProjectData from file
        /// <summary>
        /// An empty or missing path returns false at once, without touching the progress bar or any
        /// table. Otherwise the method prepares the tables, turns a data pack into a plain text
        /// file when needed, and hands the file to Import_FromFile. For packs, the extracted text
        /// file and folder are removed only after an import that succeeded.
        /// </summary>
        public bool Import(string filePath, FileType fileType, SourceType sourceType)
        {
            bool success = false;

            if (!string.IsNullOrEmpty(filePath) && IsExistingFile(filePath))
            {
                // filePath is reassigned to the extracted text file below, so the archive path is
                // kept here to work out which extracted folder to delete afterwards.
                string temporaryFilePath = filePath;

                // For a data pack, unzipFile re-initializes the bar to the range 0 to 60, and that
                // range then stays in effect for the rest of this import.
                InitializeProgressBar("Importing Projects ...", 0, 100, 1);

                // This first GetCategoryID call also fills the categories cache, so every later
                // category lookup in the import reuses it.
                currentCategoryID = GetCategoryID(CATEGORYNAME_PROJECTS);
                // setDataTables reassigns the category item, link and project tables on each call.
                // The rating, keyword and list tables keep whatever an earlier import on the same
                // instance cached.
                setDataTables();

                // Data packs are unzipped next to the archive, then the inner text file is
                // decrypted and written back over itself as plain text. Only after that can the
                // shared line importer below read it.
                if (sourceType == SourceType.ProjectDataPack)
                {
                    // unzipFile waits for the external program and then returns true. A failed
                    // extraction therefore only shows up when the text file below cannot be read.
                    success = unzipFile(filePath);

                    if (success)
                    {
                        // Only the extension is swapped. For example "C:\packs\a.zip" becomes
                        // "C:\packs\a.txt".
                        filePath = Path.ChangeExtension(filePath, "txt");
                        // Image file names in the pack are resolved against this folder. It is the
                        // text file path minus ".txt", plus a trailing backslash.
                        folderPath = filePath.Replace(".txt", "") + "\\";

                        // openFile returns an empty string when the extracted text file is
                        // missing. That sets success to false below and skips both the import and
                        // the clean-up.
                        string fileText = openFile(filePath);

                        string decryptedFileText = "";
                        if (!string.IsNullOrEmpty(fileText))
                        {
                            decryptedFileText = Decrypt(fileText);
                        }
                        else
                        {
                            success = false;
                        }

                        if (success)
                        {
                            // The decrypted text replaces the encrypted file on disk. The plain
                            // file is deleted again after a successful import.
                            success = saveFile(filePath, decryptedFileText, false);
                        }
                    }
                }
                else
                {
                    // Plain CSV and TXT files need no preparation and are read where they are.
                    success = true;
                }

                if (success)
                {
                    // Import_FromFile checks again that the file exists, so a pack whose text file
                    // is gone after decryption also ends here with false.
                    success = Import_FromFile(filePath, fileType, sourceType);
                }

                if (success)
                {
                    if (sourceType == SourceType.ProjectDataPack)
                    {
                        // The return value of deleteFile is overwritten by DeleteFolder, so only
                        // the folder removal decides the result.
                        success = deleteFile(filePath);

                        // This FileInfo is built from the original archive path, not from the text
                        // path that filePath now holds.
                        FileInfo fi = new FileInfo(temporaryFilePath);
                        string directoryPath = fi.DirectoryName;
                        // The extracted folder is assumed to share the archive's name without
                        // ".zip".
                        success = DeleteFolder(directoryPath + "/" + fi.Name.Replace(".zip", ""));
                    }
                }

                // The bar is filled and the label cleared whether the import succeeded or not, but
                // this step is skipped when an exception leaves the method earlier.
                TerminateProgressBar();
            }

            // The result is false when the path is empty or missing, when a pack step fails, or
            // when Import_FromFile fails.
            return success;
        }

        /// <summary>
        /// Reads one file and saves the rows it yields, in batches and again at the end. When it is
        /// called directly rather than through Import, setDataTables has not run, so only the
        /// tables that the lookup methods load lazily get filled for this pass.
        /// </summary>
        public bool Import_FromFile(string filePath, FileType fileType, SourceType sourceType)
        {
            bool success = false;

            if (!string.IsNullOrEmpty(filePath) && IsExistingFile(filePath))
            {
                // Both delimiter fields are reset here. GetFileType, through getDelimiter, may
                // have left charDelimiter holding the backslash and t characters from an earlier
                // call.
                delimiter = ",";
                charDelimiter = delimiter.ToCharArray();

                // currentCount counts rows added since the last batch save and goes back to 0
                // after each one.
                int currentCount = 0;

                FileInfo fileInfo = new FileInfo(filePath);
                // FileInfo.OpenText reads the file through a UTF-8 StreamReader.
                StreamReader fileStreamReader = fileInfo.OpenText();
                // success is overwritten by every row and every batch save, so allRowsSet carries
                // forward whether any single row's setData returned false.
                bool allRowsSet = true;

                // Each non-empty line is read, expanded and passed to setData. A header row is
                // recognised only by an exact string match, and the line after it is read in the
                // same pass.
                try
                {
                while (!fileStreamReader.EndOfStream)
                {
                    string textLine = fileStreamReader.ReadLine();

                    // Only a truly empty line is skipped. A line of spaces is not empty, so it is
                    // split and set as a row.
                    if (textLine != "")
                    {
                        // Literal backslash-t sequences in the text become the delimiter. The
                        // double-backslash form is replaced first so that its single-backslash
                        // tail is not left behind.
                        textLine = textLine.Replace("\\\\t", delimiter);
                        textLine = textLine.Replace("\\t", delimiter);

                        string[] textArray = textLine.Split(charDelimiter);

                        if (isHeaderRow(textLine, sourceType))
                        {
                            // success is set when the header is seen, so a file holding only a
                            // header still reaches the final save below, with nothing pending.
                            success = true;
                            // The header is skipped by reading the following line at once. If that
                            // line is null or empty, nothing is processed for this pass.
                            textLine = fileStreamReader.ReadLine();
                        }

                        // This test covers both a normal line and the line read after a header. A
                        // header that is the last line of the file yields null here, and the loop
                        // then ends.
                        if (!string.IsNullOrEmpty(textLine))
                        {
                            textLine = textLine.Replace("\\\\t", delimiter);
                            textLine = textLine.Replace("\\t", delimiter);

                            textArray = textLine.Split(charDelimiter);

                            // This must run after the split because it re-splits the raw line,
                            // with quoted commas protected.
                            textArray = replaceSpecialCharacters(textArray, textLine);

                            // setData indexes fixed positions in the row, so a row with too few
                            // fields throws. The exception leaves the loop, the finally block
                            // still closes the reader, and rows added since the last batch save
                            // are not written.
                            success = setData(textArray, sourceType);
                            allRowsSet = allRowsSet && success;

                            // A batch is written once more than 100 rows are pending. currentCount
                            // reaches 101 after 101 rows, so the save happens on the 102nd row,
                            // after that row's setData, and each batch holds 102 rows.
                            if (currentCount > 100)
                            {
                                // After a batch save, success holds the save's result rather than
                                // the last row's.
                                success = saveData(sourceType);
                                currentCount = 0;
                            }
                            else
                            {
                                currentCount++;
                            }
                        }
                    }
                }

                }
                finally
                {
                    // The reader is closed even when a row throws.
                    fileStreamReader.Close();
                }
                fileStreamReader = null;

                // The final save runs when the last value of success is true or rows are still
                // pending. Any failing row makes the result false.
                if (success || currentCount > 0)
                {
                    UpdateProgressBar("Saving data ... ");
                    // allRowsSet turns the overall result false when any single row failed, even
                    // if this last save succeeds.
                    success = saveData(sourceType) && allRowsSet;
                }
            }

            // An empty file leaves success false and currentCount at 0, so nothing is saved and
            // false is returned.
            return success;
        }

        private bool isHeaderRow(string textLine, SourceType sourceType)
        {
            bool isHeaderRow = false;

            // The header is built from the current delimiter field, which Import_FromFile has just
            // set to a comma.
            string headerRow = getHeaderRow(sourceType);

            // This is an exact, case-sensitive comparison with the string built by getHeaderRow,
            // including any trailing delimiter. Extra spaces or a missing final comma make the
            // header be treated as data.
            if (textLine == headerRow)
            {
                isHeaderRow = true;
            }

            return isHeaderRow;
        }

        private string getHeaderRow(SourceType sourceType)
        {
            string headerRow = "";

            switch (sourceType)
            {
                // These 36 names follow the order in which setMyInventoryProjectData reads indices
                // 0 to 35. Each name is followed by the delimiter, so the matching header line
                // ends with a comma.
                case SourceType.MyInventoryProjects:
                {
                    // Every list-type header ends with a trailing delimiter. The pack header below
                    // does not.
                    headerRow = headerRow + "AMOUNT" + delimiter;
                    headerRow = headerRow + "DESCRIPTION" + delimiter;
                    headerRow = headerRow + "LASTUPDATED" + delimiter;
                    headerRow = headerRow + "PROJECTNAME" + delimiter;
                    headerRow = headerRow + "PROJECTDESCRIPTION" + delimiter;
                    headerRow = headerRow + "PROJECTIMAGEFILENAME" + delimiter;
                    headerRow = headerRow + "PROJECTEMBEDDEDIMAGE" + delimiter;
                    headerRow = headerRow + "PROJECTRATINGNAME" + delimiter;
                    headerRow = headerRow + "PROJECTRATINGVALUE" + delimiter;
                    headerRow = headerRow + "PROJECTRATINGIMAGEFILENAME" + delimiter;
                    headerRow = headerRow + "PROJECTRATINGEMBEDDEDIMAGE" + delimiter;
                    headerRow = headerRow + "MYINVENTORYPROJECTRATINGNAME" + delimiter;
                    headerRow = headerRow + "MYINVENTORYPROJECTRATINGVALUE" + delimiter;
                    headerRow = headerRow + "MYINVENTORYPROJECTRATINGIMAGEFILENAME" + delimiter;
                    headerRow = headerRow + "MYINVENTORYPROJECTRATINGEMBEDDEDIMAGE" + delimiter;
                    headerRow = headerRow + "PROJECTSIZENAME" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEDESCRIPTION" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEIMAGEFILENAME" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEEMBEDDEDIMAGE" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEPARENTNAME" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEPARENTDESCRIPTION" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEPARENTIMAGEFILENAME" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEPARENTEMBEDDEDIMAGE" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEPARENTPARENTNAME" + delimiter;
                    headerRow = headerRow + "MYINVENTORYLISTNAME" + delimiter;
                    headerRow = headerRow + "MYINVENTORYLISTNOTES" + delimiter;
                    headerRow = headerRow + "MYINVENTORYLISTSORT" + delimiter;
                    headerRow = headerRow + "MYINVENTORYLISTIMAGEFILENAME" + delimiter;
                    headerRow = headerRow + "MYINVENTORYLISTEMBEDDEDIMAGE" + delimiter;
                    headerRow = headerRow + "KEYWORDNAME" + delimiter;
                    headerRow = headerRow + "CATEGORYITEMNAME" + delimiter;
                    headerRow = headerRow + "CATEGORYITEMDESCRIPTION" + delimiter;
                    headerRow = headerRow + "CATEGORYITEMIMAGEFILENAME" + delimiter;
                    headerRow = headerRow + "CATEGORYITEMEMBEDDEDIMAGE" + delimiter;
                    headerRow = headerRow + "CATEGORYITEMLINK" + delimiter;
                    headerRow = headerRow + "CATEGORYITEMPARENTNAME" + delimiter;
                    break;
                }

                // The positions are the same 36 as in the inventory header, with the wishlist
                // names at indices 11 to 14 and 24 to 28.
                case SourceType.MyWishlistProjects:
                {
                    headerRow = headerRow + "AMOUNT" + delimiter;
                    headerRow = headerRow + "DESCRIPTION" + delimiter;
                    headerRow = headerRow + "LASTUPDATED" + delimiter;
                    headerRow = headerRow + "PROJECTNAME" + delimiter;
                    headerRow = headerRow + "PROJECTDESCRIPTION" + delimiter;
                    headerRow = headerRow + "PROJECTIMAGEFILENAME" + delimiter;
                    headerRow = headerRow + "PROJECTEMBEDDEDIMAGE" + delimiter;
                    headerRow = headerRow + "PROJECTRATINGNAME" + delimiter;
                    headerRow = headerRow + "PROJECTRATINGVALUE" + delimiter;
                    headerRow = headerRow + "PROJECTRATINGIMAGEFILENAME" + delimiter;
                    headerRow = headerRow + "PROJECTRATINGEMBEDDEDIMAGE" + delimiter;
                    headerRow = headerRow + "MYWISHLISTPROJECTRATINGNAME" + delimiter;
                    headerRow = headerRow + "MYWISHLISTPROJECTRATINGVALUE" + delimiter;
                    headerRow = headerRow + "MYWISHLISTPROJECTRATINGIMAGEFILENAME" + delimiter;
                    headerRow = headerRow + "MYWISHLISTPROJECTRATINGEMBEDDEDIMAGE" + delimiter;
                    headerRow = headerRow + "PROJECTSIZENAME" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEDESCRIPTION" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEIMAGEFILENAME" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEEMBEDDEDIMAGE" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEPARENTNAME" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEPARENTDESCRIPTION" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEPARENTIMAGEFILENAME" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEPARENTEMBEDDEDIMAGE" + delimiter;
                    headerRow = headerRow + "PROJECTSIZEPARENTPARENTNAME" + delimiter;
                    headerRow = headerRow + "MYWISHLISTLISTNAME" + delimiter;
                    headerRow = headerRow + "MYWISHLISTLISTNOTES" + delimiter;
                    headerRow = headerRow + "MYWISHLISTLISTSORT" + delimiter;
                    headerRow = headerRow + "MYWISHLISTLISTIMAGEFILENAME" + delimiter;
                    headerRow = headerRow + "MYWISHLISTLISTEMBEDDEDIMAGE" + delimiter;
                    headerRow = headerRow + "KEYWORDNAME" + delimiter;
                    headerRow = headerRow + "CATEGORYITEMNAME" + delimiter;
                    headerRow = headerRow + "CATEGORYITEMDESCRIPTION" + delimiter;
                    headerRow = headerRow + "CATEGORYITEMIMAGEFILENAME" + delimiter;
                    headerRow = headerRow + "CATEGORYITEMEMBEDDEDIMAGE" + delimiter;
                    headerRow = headerRow + "CATEGORYITEMLINK" + delimiter;
                    headerRow = headerRow + "CATEGORYITEMPARENTNAME" + delimiter;
                    break;
                }

                // The pack header holds four column names only.
                case SourceType.ProjectDataPack:
                {
                    headerRow = headerRow + "NAME" + delimiter;
                    headerRow = headerRow + "DESCRIPTION" + delimiter;
                    headerRow = headerRow + "IMAGEFILENAME" + delimiter;
                    // The last pack column is appended without a delimiter, so the header line
                    // must not end with a comma.
                    headerRow += "EMBEDDEDIMAGE";
                    break;
                }
            }

            return headerRow;
        }

        /// <summary>
        /// Routes one split row to the setter for its source type and returns that setter's result.
        /// None matches no case and returns false.
        /// </summary>
        private bool setData(string[] textArray, SourceType sourceType)
        {
            bool success = false;

            switch (sourceType)
            {
                case SourceType.MyInventoryProjects:
                {
                    success = setMyInventoryProjectData(textArray);
                    break;
                }

                case SourceType.MyWishlistProjects:
                {
                    success = setMyWishlistProjectData(textArray);
                    break;
                }

                case SourceType.ProjectDataPack:
                {
                    success = setProjectData(textArray);
                    break;
                }
            }

            return success;
        }

        /// <summary>
        /// Writes the cached tables for one source type. Import_FromFile calls this for each batch
        /// and once at the end, so each call writes whatever the tables hold by then. None returns
        /// false.
        /// </summary>
        private bool saveData(SourceType sourceType)
        {
            bool success = false;

            switch (sourceType)
            {
                case SourceType.MyInventoryProjects:
                {
                    // The inventory chain writes list projects, category items, links, keywords,
                    // ratings, lists and projects in its own fixed order.
                    success = SaveMyInventoryProjectData();
                    break;
                }

                case SourceType.MyWishlistProjects:
                {
                    // The wishlist chain writes its own tables, the wishlist lists among them,
                    // before this further list save runs.
                    success = SaveMyWishlistProjectData();
                    // The wishlist lists are saved only after SaveMyWishlistProjectData succeeds.
                    if (success)
                    {
                        success = SaveMyWishListLists();
                    }
                    break;
                }

                case SourceType.ProjectDataPack:
                {
                    // These save steps are chained. Category items are only saved after projects
                    // succeed, and links only after category items succeed.
                    success = saveRatings() && SaveProjectData();

                    if (success)
                    {
                        success = SaveCategoryItems();

                        if (success)
                        {
                            // The pack chain writes no keyword, list or list-project tables,
                            // because setProjectData only adds projects and the ratings they name.
                            success = SaveModuleItemCategoryItems();
                        }
                    }
                    break;
                }
            }

            return success;
        }

        /// <summary>
        /// Returns the whole file as one string, or an empty string when the file does not exist.
        /// </summary>
        private string openFile(string filePath)
        {
            string fileText = "";

            if (IsExistingFile(filePath))
            {
                FileInfo fileInfo = new FileInfo(filePath);
                StreamReader fileStreamReader = fileInfo.OpenText();

                fileText = fileStreamReader.ReadToEnd();
                fileStreamReader.Close();
                fileStreamReader = null;
            }

            return fileText;
        }

        /// <summary>
        /// Delegates to FileFunctions.SaveFile, which receives the encrypt flag. Import passes
        /// false so the decrypted text is written as plain text. The initial true is always
        /// replaced by the result of that call.
        /// </summary>
        private bool saveFile(string filePath, string fileText, bool encrypt)
        {
            bool success = true;

            FileFunctions fileFunctions = new FileFunctions();
            success = fileFunctions.SaveFile(filePath, fileText, encrypt);
            fileFunctions = null;

            return success;
        }

        /// <summary>
        /// Import, Import_FromFile and openFile all check existence through this wrapper, so every
        /// existence check goes through FileFunctions.
        /// </summary>
        public bool IsExistingFile(string filePath)
        {
            bool isExistingFile = false;

            FileFunctions fileFunctions = new FileFunctions();
            isExistingFile = fileFunctions.IsExistingFile(filePath);
            fileFunctions = null;

            return isExistingFile;
        }

        /// <summary>
        /// The check is on a directory, made through FolderFunctions.IsExistingDirectory.
        /// </summary>
        public bool IsExistingFolder(string filePath)
        {
            bool isExistingFile = false;

            FolderFunctions folderFunctions = new FolderFunctions();
            isExistingFile = folderFunctions.IsExistingDirectory(filePath);
            folderFunctions = null;

            return isExistingFile;
        }

        /// <summary>
        /// "list.Csv" gives "csv", then "CSV", and passes. "data.xlsx" gives "XLSX" and fails. A
        /// name with no dot gives an empty extension and fails.
        /// </summary>
        public bool IsLegalFileType(string filePath)
        {
            bool isLegalFileType = false;

            string fileType = GetExtension(filePath).ToUpper();

            // GetExtension returns lower case, so it is upper-cased here to compare against the
            // enum names "CSV", "TXT" and "ZIP".
            string csv = Enum.GetName(typeof(FileType), FileType.CSV);
            string txt = Enum.GetName(typeof(FileType), FileType.TXT);
            string zip = Enum.GetName(typeof(FileType), FileType.ZIP);
            if (fileType == csv || fileType == txt || fileType == zip)
            {
                isLegalFileType = true;
            }

            return isLegalFileType;
        }

        public string GetFileName(string filePath)
        {
            string fileName = "";

            if (!string.IsNullOrEmpty(filePath))
            {
                // A forward slash takes priority; a backslash is only searched when no forward
                // slash exists. A path with no separator yields an empty name.
                int strHolder = filePath.LastIndexOf("/");

                if (strHolder == -1)
                {
                    strHolder = filePath.LastIndexOf("\\");
                }

                if (strHolder >= 0)
                {
                    // "C:\data\list.csv" has no forward slash, so the last backslash is used and
                    // the result is "list.csv".
                    fileName = filePath.Substring(strHolder + 1);
                }
            }

            return fileName;
        }

        /// <summary>
        /// Looks up a stored file name by its value name in FileNames, and returns an empty string
        /// when no row matches. unzipFile uses this to find the unzip program under the name
        /// "Unzip".
        /// </summary>
        public string GetFileNameFromTable(string valueName)
        {
            string fileName = "";

            FileNames fileNames = new FileNames();
            DataRow fileRow = fileNames.Find(valueName);

            if (fileRow != null)
            {
                fileName = fileRow[fileNames.FIELD_FILENAMEVALUE].ToString();
            }

            fileNames = null;
            fileRow = null;

            return fileName;
        }

        public string GetExtension(string filePath)
        {
            string extension = "";

            if (filePath != "")
            {
                // Text after the last dot, lower-cased, for example "pack.v2.zip" gives "zip". No
                // dot gives an empty string.
                int strHolder = filePath.LastIndexOf(".");

                if (strHolder >= 0)
                {
                    extension = filePath.Substring(strHolder + 1).ToLower();
                }
            }

            return extension;
        }

        /// <summary>
        /// "a.csv" containing a comma stays CSV. "a.txt" with no backslash-t pair becomes CSV. An
        /// empty or missing file, or any other extension, stays TXT.
        /// </summary>
        public FileType GetFileType(string filePath, string extension)
        {
            // The default is TXT. The file's contents then decide: a .csv file without a comma is
            // treated as TXT, and a .txt file without the tab marker is treated as CSV.
            FileType fileType = FileType.TXT;

            // getDelimiter also overwrites the charDelimiter field as a side effect.
            string delimiter = getDelimiter(fileType);
            // openFile returns an empty string for a missing file, so the type stays TXT in that
            // case.
            string fileText = openFile(filePath);

            if (fileText != "")
            {
                if (extension.ToLower() == "csv")
                {
                    fileType = FileType.CSV;
                    delimiter = getDelimiter(fileType);

                    if (fileText.IndexOf(delimiter) == -1)
                    {
                        fileType = FileType.TXT;
                    }
                }
                else if (extension.ToLower() == "txt")
                {
                    // delimiter still holds the TXT marker here, a backslash followed by t as two
                    // characters.
                    if (fileText.IndexOf(delimiter) == -1)
                    {
                        fileType = FileType.CSV;
                    }
                }
            }

            return fileType;
        }

        /// <summary>
        /// Swaps the extension for the one getNewExtension gives, so "C:\a\list.txt" with CSV
        /// becomes "C:\a\list.csv". For any type other than CSV and TXT the new extension is empty,
        /// so "list.txt" becomes "list".
        /// </summary>
        private string formatFilePath(string filePath, FileType fileType)
        {
            string formatedFilePath = "";

            // With no dot in the path, LastIndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            int strHolder = filePath.LastIndexOf(".");
            string extension = getNewExtension(fileType);

            formatedFilePath = filePath.Substring(0, strHolder) +
                               extension;

            return formatedFilePath;
        }

        /// <summary>
        /// Returns the extension with its leading dot, or an empty string for a type without one.
        /// </summary>
        private string getNewExtension(FileType fileType)
        {
            string newExtension = "";

            switch (fileType)
            {
                case FileType.CSV:
                {
                    newExtension = ".csv";
                    break;
                }

                case FileType.TXT:
                {
                    newExtension = ".txt";
                    break;
                }
            }

            return newExtension;
        }

        /// <summary>
        /// Counts every line, blank lines and any header row included, by reading the whole file
        /// once.
        /// </summary>
        private int getNumberOfRowsInFile(string filePath)
        {
            int numberOfRows = 0;

            FileInfo fileInfo = new FileInfo(filePath);
            StreamReader fileStreamReader = fileInfo.OpenText();

            while (!fileStreamReader.EndOfStream)
            {
                string textLine = fileStreamReader.ReadLine();
                numberOfRows++;
            }

            fileStreamReader.Close();
            fileStreamReader = null;

            return numberOfRows;
        }
        #endregion


        #region Access Database Functions
        /// <summary>
        /// This loads the category items and links for currentModuleID and all projects into
        /// memory. Later existence checks and Add calls work on these tables until a save writes
        /// them.
        /// </summary>
        private bool setDataTables()
        {
            bool success = false;

            CategoryItems categoryItems = new CategoryItems();
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            Projects projects = new Projects();

            // Category items and links are scoped to currentModuleID, so the name lookups do not
            // see items that belong to other modules.
            categoryItemsDataTable = categoryItems.LoadByModule(currentModuleID);
            moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModule(currentModuleID);
            moduleItemKeywordsDataTable = new ModuleItemKeywords().LoadByModule(currentModuleID);
            // Projects are loaded without a module filter, unlike the three tables above.
            projectsDataTable = projects.Load();

            categoryItems = null;
            moduleItemCategoryItems = null;
            projects = null;

            success = true;

            return success;
        }
        #endregion


        #region Helper Functions
        /// <summary>
        /// Maps a file type to its delimiter and, as a side effect, stores it in charDelimiter. For
        /// types other than CSV and TXT the delimiter is empty, and String.Split with an empty
        /// separator array splits on white space instead.
        /// </summary>
        private string getDelimiter(FileType fileType)
        {
            string delimiter = "";

            switch (fileType)
            {
                case FileType.CSV:
                {
                    delimiter = ",";
                    break;
                }

                case FileType.TXT:
                {
                    // This is a verbatim two-character string. ToCharArray below makes Split break
                    // on either the backslash or the letter t.
                    delimiter = @"\t";
                    break;
                }
            }

            // This changes the shared charDelimiter used by Import_FromFile and
            // replaceSpecialCharacters.
            charDelimiter = delimiter.ToCharArray();

            return delimiter;
        }

        #region ProgressBar Functions
        /// <summary>
        /// Sets the range and step and moves the bar back to the minimum. BringToFront raises the
        /// bar above sibling controls that overlap it. The label is updated even when there is no
        /// progress bar.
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
        /// Advances the bar one step and repaints the bar, its parent and the label, so the change
        /// shows during a long synchronous import. The label is only updated when a progress bar
        /// exists.
        /// </summary>
        private void UpdateProgressBar(string description)
        {
            if (progressBar != null)
            {
                // When the bar is full it wraps back to the minimum, so the bar cycles instead of
                // stopping for imports longer than Maximum steps.
                if (progressBar.Value == progressBar.Maximum)
                {
                    progressBar.Value = progressBar.Minimum;
                }

                // PerformStep adds Step to Value, so with the range 0 to 100 and step 1 a full
                // cycle takes 100 calls before the wrap above.
                progressBar.PerformStep();
                progressBar.Refresh();

                if (progressBar.Parent != null)
                {
                    progressBar.Parent.Refresh();
                }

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
            // This pumps the message loop so the UI repaints during the synchronous import. It
            // also runs even when no progress bar is attached.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Fills the bar and clears the label; the bar's range stays as it was.
        /// </summary>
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
        #endregion
        #endregion


        #region Process Import/Export Data Functions
        #region process ProgramImages
        /// <summary>
        /// Delegates to ImageManager with the current module. The caller owns the returned image,
        /// and setProjectData disposes it once it has been encoded.
        /// </summary>
        public Image GetImage(string filePath)
        {
            Image currentImage = null;

            ImageManager imageManager = new ImageManager(currentModule);

            currentImage = imageManager.GetImage(filePath);

            imageManager = null;

            return currentImage;
        }

        private string getEmbeddedImage(System.Drawing.Bitmap image)
        {
            string embeddedImage = "";

            return embeddedImage;
        }

        /// <summary>
        /// A null image gives an empty string, so a project whose image file could not be read is
        /// stored with no embedded image.
        /// </summary>
        private string getEmbeddedImage(System.Drawing.Image image)
        {
            string embeddedImage = "";

            if (image != null)
            {
                CommonFormFunctions commonLib = new CommonFormFunctions();

                // The random suffix keeps one run from reusing a previous temp file name.
                // Collisions within 0 to 99999 are still possible. The file is removed after
                // encoding.
                Random rndNumber = new Random();
                int i = rndNumber.Next(100000);
                rndNumber = null;

                string filePath = Path.Combine(Path.GetTempPath(), "tempimage" + i + ".gif");
                // The image is written to disk because EncodeResource takes a file path, not an
                // Image.
                image.Save(filePath);

                // EncodeResource reads the temporary file back, and "System.Image" is passed
                // through as the resource type.
                embeddedImage = commonLib.EncodeResource(filePath, "System.Image");
                File.Delete(filePath);

                commonLib = null;
            }

            return embeddedImage;
        }

        /// <summary>
        /// Convert.ToInt32 returns 0 for a null string, so null counts as a number here, and
        /// Convert.ToDecimal then gives 0 as well.
        /// </summary>
        private bool isNumber(string strNumber)
        {
            try
            {
                // This only accepts whole numbers in Int32 range. For example "1.5" or "" give
                // false, so the callers fall back to an amount of 0.
                int i = Convert.ToInt32(strNumber);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion


        #region process CategoryItems
        /// <summary>
        /// Returns 0 when the name is not in the categories table. The local variable shadows the
        /// currentCategoryID field, so this lookup never changes the shared category.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            int currentCategoryID = 0;

            Categories categories = new Categories();
            DataRow currentDataRow = null;

            // Categories are loaded once and cached for the lifetime of this instance.
            if (categoriesDataTable == null)
            {
                categoriesDataTable = categories.Load();
            }

            currentDataRow = categories.Find(categoriesDataTable, categoryName);

            if (currentDataRow != null)
            {
                currentCategoryID = Convert.ToInt32(currentDataRow[categories.FIELD_CATEGORYID].ToString());
            }

            currentDataRow = null;

            categories = null;

            return currentCategoryID;
        }

        /// <summary>
        /// Adds an item with no description or image, either at the top level or under a parent.
        /// Every path returns true, including an empty name and an item that already exists. The
        /// six-argument overload uses this to create a missing parent.
        /// </summary>
        public bool AddCategoryItem(string name, string parentName, string categoryName)
        {
            bool success = false;

            if (!string.IsNullOrEmpty(name))
            {
                // The existence check uses currentCategoryID, not the categoryName argument. The
                // result depends on which category was last set.
                if (!CategoryItemExists(name, parentName))
                {
                    // An unknown category name gives 0, and the item is then added with category
                    // ID 0.
                    int categoryID = GetCategoryID(categoryName);

                    string description = "";
                    int parentCategoryItemID = 0;
                    if (!string.IsNullOrEmpty(parentName))
                    {
                        // An empty parent name leaves the parent ID at 0, which is the top level.
                        parentCategoryItemID = GetCategoryItem(categoryID, parentName);
                    }

                    string imageFileName = "";
                    string embeddedImage = "";

                    CategoryItems categoryItems = new CategoryItems();
                    categoryItems.Add(categoryItemsDataTable, categoryID, name, description, parentCategoryItemID,
                                      System.DateTime.Now, imageFileName, embeddedImage);
                    categoryItems = null;

                    success = true;
                }
                else
                {
                    success = true;
                }
            }
            else
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Adds a top-level item with its description and images unless an item of that name
        /// already exists. Every path returns true. AddProjectSize and the inventory row setter use
        /// it for project sizes.
        /// </summary>
        public bool AddCategoryItem(string name, string description,
                                    string imageFileName, string embeddedImage,
                                    string categoryName)
        {
            bool success = false;

            if (!string.IsNullOrEmpty(name))
            {
                int categoryID = GetCategoryID(categoryName);
                // This must be set before CategoryItemExists, which looks items up under
                // currentCategoryID.
                currentCategoryID = categoryID;

                if (!CategoryItemExists(name))
                {
                    int parentCategoryItemID = 0;

                    CategoryItems categoryItems = new CategoryItems();
                    categoryItems.Add(categoryItemsDataTable, categoryID, name, description, parentCategoryItemID,
                                      System.DateTime.Now, imageFileName, embeddedImage);
                    categoryItems = null;

                    success = true;
                }
                else
                {
                    success = true;
                }
            }
            else
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Adds an item under a parent, creating the parent first when it is missing. Every path
        /// returns true, including an empty name.
        /// </summary>
        public bool AddCategoryItem(string name, string description, string parentName,
                                    string imageFileName, string embeddedImage,
                                    string categoryName)
        {
            bool success = false;

            if (!string.IsNullOrEmpty(name))
            {
                int categoryID = GetCategoryID(categoryName);
                currentCategoryID = categoryID;

                // Existence is checked by name alone, so an item with the same name under another
                // parent counts as existing and is skipped.
                if (!CategoryItemExists(name))
                {
                    CategoryItems categoryItems = new CategoryItems();
                    // If the parent is missing, it is created first (through the three-argument
                    // overload) and then looked up again. An empty parentName adds nothing and
                    // leaves the ID at 0.
                    int parentCategoryItemID = GetCategoryItem(categoryID, parentName);

                    if (parentCategoryItemID == 0)
                    {
                        success = this.AddCategoryItem(parentName, "", categoryName);
                        if (success)
                        {
                            // An item "Blocks" with parent "Quilts" is a worked case. When
                            // "Quilts" is missing it is added at the top level, then looked up
                            // again so "Blocks" is stored with that ID as its parent.
                            parentCategoryItemID = GetCategoryItem(categoryID, parentName);
                        }
                    }

                    categoryItems.Add(categoryItemsDataTable, categoryID, name, description, parentCategoryItemID,
                                      System.DateTime.Now, imageFileName, embeddedImage);
                    categoryItems = null;

                    success = true;
                }
                else
                {
                    success = true;
                }
            }
            else
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// An item counts as existing only when its ID is above 0, so a row whose ID is 0 or below
        /// is treated as missing.
        /// </summary>
        public bool CategoryItemExists(string name)
        {
            bool isExisting = false;
            int categoryItemID = 0;

            categoryItemID = GetCategoryItem(currentCategoryID, name);

            if (categoryItemID > 0)
            {
                isExisting = true;
            }

            return isExisting;
        }

        public bool CategoryItemExists(string name, string parentName)
        {
            bool isExisting = false;
            int categoryItemID = 0;

            // Both lookups use currentCategoryID. A missing parent gives 0, which then matches
            // top-level items of that name.
            int parentCategoryItemID = GetCategoryItem(currentCategoryID, parentName);
            categoryItemID = GetCategoryItem(currentCategoryID, name, parentCategoryItemID);

            if (categoryItemID > 0)
            {
                isExisting = true;
            }

            return isExisting;

        }

        /// <summary>
        /// Loads the item table for currentModuleID if it is still null, then returns the ID of the
        /// row Find returns, or 0 when there is none.
        /// </summary>
        public int GetCategoryItem(int categoryID, string categoryItemName)
        {
            int currentCategoryItemID = 0;

            CategoryItems categoryItems = new CategoryItems();
            DataRow currentDataRow = null;

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.LoadByModule(currentModuleID);
            }

            // This matches by name only; the categoryID argument is not used in the lookup.
            currentDataRow = categoryItems.Find(categoryItemsDataTable, categoryItemName);

            if (currentDataRow != null)
            {
                currentCategoryItemID = Convert.ToInt32(currentDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
            }

            currentDataRow = null;

            categoryItems = null;

            return currentCategoryItemID;
        }

        /// <summary>
        /// Finds an item by name and parent ID in the cached table, loading the table for
        /// currentModuleID first when needed.
        /// </summary>
        public int GetCategoryItem(int categoryID, string categoryItemName, int parentCategoryItemID)
        {
            int currentCategoryItemID = 0;

            CategoryItems categoryItems = new CategoryItems();
            DataRow[] currentDataRow = null;

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.LoadByModule(currentModuleID);
            }

            // Single quotes are doubled to keep the DataTable filter expression valid, for example
            // O'Neil becomes 'O''Neil'. The parent column is converted to Int32 so it compares
            // numerically with the ID.
            currentDataRow = categoryItemsDataTable.Select(categoryItems.FIELD_CATEGORYITEMNAME +
                                                           " = '" + (categoryItemName ?? "").Replace("'", "''") + "'" +
                                                           " AND Convert(" +
                                                           categoryItems.FIELD_CATEGORYITEMPARENTID +
                                                           ", 'System.Int32') = " +
                                                           parentCategoryItemID);

            if (currentDataRow != null && currentDataRow.Length > 0)
            {
                // When several rows match, the first one Select returns is used.
                currentCategoryItemID = Convert.ToInt32(currentDataRow[0][categoryItems.FIELD_CATEGORYITEMID].ToString());
            }

            currentDataRow = null;

            categoryItems = null;

            return currentCategoryItemID;
        }

        private bool setCategoryItemData(string[] textArray)
        {
            bool success = false;

            // Reads fields 0, 2, 4, 5 and 6, so the row needs at least seven fields. Fields 1 and
            // 3 are ignored.
            string name = textArray[0];
            string description = textArray[2];
            string categoryName = textArray[4];
            string imageFileName = textArray[5];
            string embeddedImage = textArray[6];

            UpdateProgressBar("Adding " + name + " ... ");

            success = AddCategoryItem(name, description,
                                               imageFileName, embeddedImage,
                                               categoryName);

            return success;
        }
        #endregion


        #region process Keywords
        /// <summary>
        /// An empty name or a keyword that already exists returns true. Otherwise the result of
        /// Keywords.Add is returned, and the new keyword is tagged with currentModuleID.
        /// </summary>
        public bool AddKeyword(string keywordName)
        {
            bool success = false;

            if (!string.IsNullOrEmpty(keywordName))
            {
                if (!KeywordExists(keywordName))
                {
                    Keywords keywords = new Keywords();
                    success = keywords.Add(keywordsDataTable,
                                           currentModuleID, keywordName);

                    keywords = null;
                }
                else
                {
                    success = true;
                }
            }
            else
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// A keyword counts as existing only when GetKeyword finds an ID above 0.
        /// </summary>
        public bool KeywordExists(string keywordName)
        {
            bool isExisting = false;
            int keywordID = 0;

            keywordID = GetKeyword(keywordName);

            if (keywordID > 0)
            {
                isExisting = true;
            }

            return isExisting;
        }

        /// <summary>
        /// Returns the keyword's ID in the cached table, or 0 when no row matches.
        /// </summary>
        public int GetKeyword(string keywordName)
        {
            int currentKeywordID = 0;

            Keywords keywords = new Keywords();
            DataRow currentDataRow = null;

            if (keywordsDataTable == null)
            {
                // Keywords are scoped to currentModuleID, both when loading and when finding.
                keywordsDataTable = keywords.LoadByModule(currentModuleID);
            }

            currentDataRow = keywords.Find(keywordsDataTable, currentModuleID, keywordName);

            if (currentDataRow != null)
            {
                currentKeywordID = Convert.ToInt32(currentDataRow[keywords.FIELD_KEYWORDID].ToString());
            }

            currentDataRow = null;

            keywords = null;

            return currentKeywordID;
        }
        #endregion


        #region process MyInventoryProject Data
        /// <summary>
        /// Replaces the cached table with a fresh load of all list projects, so rows added to the
        /// old table but not yet saved are dropped. Always returns true.
        /// </summary>
        public bool LoadMyInventoryProjects()
        {
            bool success = false;

            MyInventoryProjects myInventoryProjects = new MyInventoryProjects();
            myInventoryProjectsDataTable = myInventoryProjects.Load();
            myInventoryProjects = null;

            success = true;

            return success;
        }

        /// <summary>
        /// The row must have at least 36 fields, or indexing throws IndexOutOfRangeException.
        /// Fields 4, 8, 9 and 10 are not read.
        /// </summary>
        public bool setMyInventoryProjectData(string[] textArray)
        {
            // One inventory row is built in a fixed order: ratings, project size, list, project,
            // keyword and its link, category items and their links, and last the list-project row.
            // The IDs from the earlier steps feed the later ones.
            bool success = false;

            string amount = textArray[0];
            decimal myInventoryProjectsAmount = 0;
            if (!string.IsNullOrEmpty(amount))
            {
                // Convert.ToDecimal uses the current culture and throws FormatException on text
                // that is not a number. An empty field means 0.
                myInventoryProjectsAmount = Convert.ToDecimal(amount);
            }

            // Index 1 is the description stored on the list-project row, not on the project.
            string description = textArray[1];
            string lastUpdated = textArray[2];
            string projectName = textArray[3];
            // The fields sit where the file's header row (getHeaderRow) names them.
            string projectDescription = textArray[4];
            // Index 6 is the column the header names PROJECTEMBEDDEDIMAGE, and it is passed to
            // AddProject as the embedded image.
            string projectImageFileName = textArray[5];
            string projectImageLocation = textArray[6];
            string projectRatingName = textArray[7];
            string projectRatingValue = textArray[8];
            string projectRatingImageFileName = textArray[9];
            // Index 10 likewise carries the embedded rating image that goes to AddRating.
            string projectRatingImageLocation = textArray[10];
            string myInventoryProjectRatingName = textArray[11];
            string myInventoryProjectRatingValue = textArray[12];
            string myInventoryProjectRatingImageFileName = textArray[13];
            string myInventoryProjectRatingImageLocation = textArray[14];
            // Indices 15 to 19 describe the project size. Indices 20 to 23, the size's own parent
            // chain, are not read into variables.
            string projectSizeName = textArray[15];
            string projectSizeDescription = textArray[16];
            string projectSizeImageFileName = textArray[17];
            string projectSizeImageLocation = textArray[18];
            string projectSizeParentName = textArray[19];
            // Indices 24 to 28 describe the inventory list that the project is put in.
            string myInventoryListName = textArray[24];
            string myInventoryListNotes = textArray[25];
            string myInventoryListSort = textArray[26];
            string myInventoryListImageFileName = textArray[27];
            string myInventoryListImageLocation = textArray[28];
            // Index 29 holds a single keyword. Indices 30 to 35 hold the first category item, its
            // link flag and its parent name.
            string keywordName = textArray[29];
            string categoryItemName = textArray[30];
            string categoryItemDescription = textArray[31];
            string categoryItemImageFileName = textArray[32];
            string categoryItemImageLocation = textArray[33];
            string categoryItemLink = textArray[34];
            string categoryItemParentName = textArray[35];

            // The label shows the project name, and the bar advances one step per row.
            UpdateProgressBar("Adding " + projectName + " ... ");

            // Add the Project Ratings
            int projectRatingID = AddRating(projectRatingName,
                                            projectRatingValue,
                                            projectRatingImageFileName,
                                            projectRatingImageLocation);

            // The rating overload with value and image also registers a module rating for
            // currentModuleID.
            int myInventoryProjectRatingID = AddRating(myInventoryProjectRatingName,
                                                       myInventoryProjectRatingValue,
                                                       myInventoryProjectRatingImageFileName,
                                                       myInventoryProjectRatingImageLocation);

            // Add the Project Size
            success = AddCategoryItem(projectSizeName,
                                      projectSizeDescription,
                                      projectSizeImageFileName,
                                      projectSizeImageLocation,
                                      CATEGORYNAME_PROJECTSIZES);

            // The ID is looked up after adding, so it also resolves when the size already existed.
            // An empty name gives 0.
            int projectSizeCategoryID = GetCategoryID(CATEGORYNAME_PROJECTSIZES);
            // The size's parent field at index 19 is not passed to the add above, so inventory
            // sizes go in at the top level. The wishlist setter does pass it.
            int projectSizeCategoryItemID = GetCategoryItem(projectSizeCategoryID, projectSizeName);

            // Add the My Inventory List
            int myInventoryListID = AddMyInventoryList(myInventoryListName,
                                                       myInventoryListNotes,
                                                       myInventoryListSort,
                                                       myInventoryListImageFileName,
                                                       myInventoryListImageLocation);

            // Add the Project
            success = AddProject(projectName,
                                 projectDescription,
                                 projectRatingID,
                                 projectImageFileName,
                                 projectImageLocation);

            // The ID is read back by name because Add only reports success. A project with an
            // empty name gives 0.
            int projectID = getProjectID(projectName);

            // Add the Keywords
            success = AddKeyword(keywordName);

            // An empty keyword field gives keyword ID 0 here, and AddModuleItemKeyword then adds
            // no link for the project.
            int keywordID = GetKeyword(keywordName);

            success = AddModuleItemKeyword(projectID,
                                           keywordID);

            // process the ProjectCategoryItems
            int projectCategoryID = GetCategoryID(CATEGORYNAME_PROJECTS);

            // Add the ProjectCategoryItem
            success = AddCategoryItem(categoryItemName,
                                               categoryItemDescription,
                                               categoryItemParentName,
                                               categoryItemImageFileName,
                                               categoryItemImageLocation,
                                               CATEGORYNAME_PROJECTS);

            // Add the ModuleItemProjectCategoryItem
            string addToCategory = categoryItemLink;
            // This is a case-sensitive match, so only the exact text "TRUE" links the project to
            // the category item.
            if (addToCategory == "TRUE")
            {
                // The item's ID is read back by name after the add, so it resolves whether the
                // item was just added or already existed.
                int categoryItemID = GetCategoryItem(projectCategoryID, categoryItemName);
                success = AddModuleItemCategoryItem(projectID,
                                                    categoryItemID);
            }

            // Parent category items follow in groups of six fields starting at index 40: name,
            // description, image file name, embedded image, link flag and parent name. Fields 36
            // to 39 are skipped.
            int i = 40;
            categoryItemName = categoryItemParentName;
            // The chain continues while the previous group named a parent. Each group must be
            // complete, or indexing throws.
            while (!string.IsNullOrEmpty(categoryItemName))
            {
                // With a parent named at index 35, the first group uses indices 40 to 45, so the
                // row needs 46 fields. Each further parent needs six more, so two parents need 52.
                categoryItemName = textArray[i];
                categoryItemDescription = textArray[i + 1];
                categoryItemImageFileName = textArray[i + 2];
                categoryItemImageLocation = textArray[i + 3];
                categoryItemLink = textArray[i + 4];
                categoryItemParentName = textArray[i + 5];

                // Add the ProjectCategoryItem
                success = AddCategoryItem(categoryItemName,
                                                   categoryItemDescription,
                                                   categoryItemParentName,
                                                   categoryItemImageFileName,
                                                   categoryItemImageLocation,
                                                   CATEGORYNAME_PROJECTS);

                // Add the ModuleItemProjectCategoryItem
                addToCategory = categoryItemLink;
                // Each parent in the chain is linked to the project only when its own flag field
                // is exactly "TRUE".
                if (addToCategory == "TRUE")
                {
                    int categoryItemID = GetCategoryItem(projectCategoryID, categoryItemName);
                    success = AddModuleItemCategoryItem(projectID,
                                                        categoryItemID);
                }

                i = i + 6;
                categoryItemName = categoryItemParentName;
            }

            // Add the MyInventoryProjects for each
            //   MyInventoryList and ProjectName
            success = AddMyInventoryProject(projectID,
                                            myInventoryProjectsAmount,
                                            projectSizeCategoryItemID,
                                            myInventoryProjectRatingID,
                                            myInventoryListID,
                                            description);

            // The result is that of AddMyInventoryProject; each earlier success value has been
            // overwritten by this point.
            return success;
        }

        /// <summary>
        /// This is the name-based variant. It creates any missing project, list, size and rating by
        /// name before adding the link.
        /// </summary>
        public bool AddMyInventoryProject(string projectName,
                                          string amount,
                                          string projectSizeName,
                                          string ratingName,
                                          string listName,
                                          string description,
                                          string lastUpdated)
        {
            bool success = false;

            // AddProject returns 0 for an empty project name, and AddMyInventoryList returns 0 for
            // an empty list name. The existence check below then runs with those zeros.
            int projectID = AddProject(projectName);

            int listID = AddMyInventoryList(listName);

            // Add the MyInventoryProjects for each MyInventoryList
            if (!MyInventoryProjectExists(projectID, listID))
            {
                // The size and the rating are created only when the project is not already in the
                // list.
                int projectSizeID = AddProjectSize(projectSizeName);

                // This one-argument AddRating stores an empty value and image. Unlike the
                // four-argument overload, it links nothing to the module.
                int ratingID = AddRating(ratingName);

                decimal projectAmount = 0;
                if (isNumber(amount))
                {
                    // Only whole numbers reach Convert.ToDecimal, so "2" gives 2, while "2.5" is
                    // rejected by isNumber and leaves the amount at 0.
                    projectAmount = Convert.ToDecimal(amount);
                }

                success = AddMyInventoryProject(projectID,
                                                projectAmount,
                                                projectSizeID,
                                                ratingID,
                                                listID,
                                                description);
            }
            else
            {
                success = true;
            }

            return success;
        }

        public bool AddMyInventoryProject(int projectID,
                                          decimal amount,
                                          int projectSizeID,
                                          int ratingID,
                                          int listID,
                                          string description)
        {
            // Adds one project-to-list row unless a live one already exists, loading the table
            // first when it is still null.
            bool success = false;

            MyInventoryProjects myInventoryProjects = new MyInventoryProjects();

            // The table is loaded lazily here. MyInventoryProjectExists alone does not load it.
            if (myInventoryProjectsDataTable == null)
            {
                myInventoryProjectsDataTable = myInventoryProjects.Load();
            }

            // Add the MyInventoryProjects for each MyInventoryList
            if (!MyInventoryProjectExists(projectID, listID))
            {
                // A new pairing returns the result of the Add call. An existing pairing that is
                // not deleted returns true without adding.
                success = myInventoryProjects.Add(myInventoryProjectsDataTable,
                                                  projectID,
                                                  amount,
                                                  projectSizeID,
                                                  ratingID,
                                                  listID,
                                                  description);
            }
            else
            {
                success = true;
            }

            myInventoryProjects = null;

            return success;
        }

        /// <summary>
        /// A pairing counts as existing only when at least one matching row is not flagged as
        /// deleted, so a project removed from a list can be added to it again. Convert.ToBoolean
        /// parses the flag's text, such as True or False.
        /// </summary>
        public bool MyInventoryProjectExists(int projectID, int listID)
        {
            bool success = false;

            MyInventoryProjects myInventoryProjects = new MyInventoryProjects();

            // This runs against the cached table. If the table is still null, the result depends
            // on FindByMyInventoryList.
            DataRow[] currentDataRows = myInventoryProjects.FindByMyInventoryList(myInventoryProjectsDataTable,
                                                                                  listID, projectID);

            if (currentDataRows != null && Array.Exists(currentDataRows, row => !Convert.ToBoolean(row[myInventoryProjects.FIELD_MYINVENTORYPROJECTISDELETED].ToString())))
            {
                success = true;
            }

            myInventoryProjects = null;

            return success;
        }

        public bool SaveMyInventoryProjectData()
        {
            bool success = false;

            // Save order: project links, category items, category links, ratings (then module
            // ratings), lists, projects. Any failure stops the steps after it.
            success = saveMyInventoryProjects();
            if (success)
            {
                success = saveCategoryItems();

                if (success)
                {
                    // The && stops at the first failure, so keywords are not saved when the
                    // category links fail.
                    success = saveModuleItemCategoryItems() && saveKeywords();

                    if (success)
                    {
                        success = saveRatings();

                        if (success)
                        {
                            success = saveMyInventoryLists();

                            if (success)
                            {
                                success = saveProjects();
                            }
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// A table that was never loaded means nothing was added to it, so this step counts as
        /// saved.
        /// </summary>
        private bool saveMyInventoryProjects()
        {
            bool success = false;

            UpdateProgressBar("Saving My Inventory Projects ... ");
            MyInventoryProjects myInventoryProjects = new MyInventoryProjects();

            if (myInventoryProjectsDataTable != null)
            {
                success = myInventoryProjects.Save(myInventoryProjectsDataTable);
            }
            else
            {
                success = true;
            }

            myInventoryProjects = null;

            return success;
        }

        /// <summary>
        /// Project categories and project sizes are written together here, because they share the
        /// one item table.
        /// </summary>
        private bool saveCategoryItems()
        {
            bool success = false;

            UpdateProgressBar("Saving Categories ... ");
            CategoryItems categories = new CategoryItems();

            if (categoryItemsDataTable != null)
            {
                success = categories.Save(categoryItemsDataTable);
            }
            else
            {
                success = true;
            }

            categories = null;

            return success;
        }

        /// <summary>
        /// This uses the same label text as saveCategoryItems, so the label does not change between
        /// the two steps.
        /// </summary>
        private bool saveModuleItemCategoryItems()
        {
            bool success = false;

            UpdateProgressBar("Saving Categories ... ");

            ModuleItemCategoryItems modulesItemCategoryItems = new ModuleItemCategoryItems();

            if (moduleItemCategoryItemsDataTable != null)
            {
                success = modulesItemCategoryItems.Save(moduleItemCategoryItemsDataTable);
            }
            else
            {
                success = true;
            }

            modulesItemCategoryItems = null;

            return success;
        }

        /// <summary>
        /// The keywords the rows name (linked to the module as they are added), then the links of the
        /// rows' projects to them, as easyQuiltPatterns' import saves them.
        /// </summary>
        private bool saveKeywords()
        {
            UpdateProgressBar("Saving Keywords ... ");

            // Because of the &&, keyword links are written only after the keywords themselves
            // save. Either table is skipped when it is null.
            return ((keywordsDataTable == null) || new Keywords().Save(keywordsDataTable))
                && ((moduleItemKeywordsDataTable == null) || new ModuleItemKeywords().Save(moduleItemKeywordsDataTable));
        }

        private bool saveRatings()
        {
            bool success = false;

            UpdateProgressBar("Saving Ratings ... ");
            Ratings ratings = new Ratings();

            if (ratingsDataTable != null)
            {
                success = ratings.Save(ratingsDataTable);
            }
            else
            {
                success = true;
            }

            ratings = null;

            if (success)
            {
                // The module rating result is ignored; success reflects only the ratings save.
                saveModuleRatings();
            }

            return success;
        }

        /// <summary>
        /// Module ratings follow the same pattern, where a null table counts as saved.
        /// </summary>
        private bool saveModuleRatings()
        {
            bool success = false;

            UpdateProgressBar("Saving Module Item Ratings ... ");
            ModuleRatings moduleRatings = new ModuleRatings();

            if (moduleRatingsDataTable != null)
            {
                success = moduleRatings.Save(moduleRatingsDataTable);
            }
            else
            {
                success = true;
            }

            moduleRatings = null;

            return success;
        }

        /// <summary>
        /// Writes the inventory list table, or counts it as saved when it was never loaded.
        /// </summary>
        private bool saveMyInventoryLists()
        {
            bool success = false;

            UpdateProgressBar("Saving MyInventoryLists ... ");
            MyInventoryLists myInventoryLists = new MyInventoryLists();

            if (myInventoryListsDataTable != null)
            {
                success = myInventoryLists.Save(myInventoryListsDataTable);
            }
            else
            {
                success = true;
            }

            myInventoryLists = null;

            return success;
        }

        /// <summary>
        /// Writes the projects table, including the projects added by the row setters.
        /// </summary>
        private bool saveProjects()
        {
            bool success = false;

            UpdateProgressBar("Saving Projects ... ");
            Projects projects = new Projects();

            if (projectsDataTable != null)
            {
                success = projects.Save(projectsDataTable);
            }
            else
            {
                success = true;
            }

            projects = null;

            return success;
        }
        #endregion


        #region process MyWishlistProject Data
        /// <summary>
        /// Replaces the cached wishlist list-project table with a fresh load, dropping rows not yet
        /// saved in the old one. Always returns true.
        /// </summary>
        public bool LoadMyWishListProjects()
        {
            bool success = false;

            MyWishListProjects myWishListProjects = new MyWishListProjects();
            myWishListProjectsDataTable = myWishListProjects.Load();
            myWishListProjects = null;

            success = true;

            return success;
        }

        public bool setMyWishlistProjectData(string[] textArray)
        {
            // The field layout and step order are the same as in the inventory setter, using the
            // wishlist list and rating fields. A row shorter than 36 fields throws
            // IndexOutOfRangeException.
            bool success = false;

            string amount = textArray[0];
            decimal myWishListProjectsAmount = 0;
            // An empty amount field stays 0. Any other text goes to Convert.ToDecimal, which
            // throws FormatException for text that is not a number.
            if (!string.IsNullOrEmpty(amount))
            {
                myWishListProjectsAmount = Convert.ToDecimal(amount);
            }

            string description = textArray[1];
            string lastUpdated = textArray[2];
            string projectName = textArray[3];
            // The fields sit where the file's header row (getHeaderRow) names them.
            string projectDescription = textArray[4];
            string projectImageFileName = textArray[5];
            string projectImageLocation = textArray[6];
            string projectRatingName = textArray[7];
            string projectRatingValue = textArray[8];
            string projectRatingImageFileName = textArray[9];
            string projectRatingImageLocation = textArray[10];
            string myWishListProjectRatingName = textArray[11];
            string myWishListProjectRatingValue = textArray[12];
            string myWishListProjectRatingImageFileName = textArray[13];
            string myWishListProjectRatingImageLocation = textArray[14];
            string projectSizeName = textArray[15];
            string projectSizeDescription = textArray[16];
            string projectSizeImageFileName = textArray[17];
            string projectSizeImageLocation = textArray[18];
            string projectSizeParentName = textArray[19];
            string myWishListListName = textArray[24];
            string myWishListListNotes = textArray[25];
            string myWishListListSort = textArray[26];
            string myWishListListImageFileName = textArray[27];
            string myWishListListImageLocation = textArray[28];
            string keywordName = textArray[29];
            string categoryItemName = textArray[30];
            string categoryItemDescription = textArray[31];
            string categoryItemImageFileName = textArray[32];
            string categoryItemImageLocation = textArray[33];
            string categoryItemLink = textArray[34];
            string categoryItemParentName = textArray[35];

            UpdateProgressBar("Adding " + projectName + " ... ");

            // Add the Project Ratings
            int projectRatingID = AddRating(projectRatingName,
                                            projectRatingValue,
                                            projectRatingImageFileName,
                                            projectRatingImageLocation);

            // As in the inventory setter, the four-argument AddRating also links this rating to
            // the module.
            int myWishListProjectRatingID = AddRating(myWishListProjectRatingName,
                                                      myWishListProjectRatingValue,
                                                      myWishListProjectRatingImageFileName,
                                                      myWishListProjectRatingImageLocation);

            // Add the Project Size
            success = AddCategoryItem(projectSizeName,
                                      projectSizeDescription,
                                      projectSizeParentName,
                                      projectSizeImageFileName,
                                      projectSizeImageLocation,
                                      CATEGORYNAME_PROJECTSIZES);

            // Like the inventory path, the ID is looked up after adding so existing sizes resolve
            // too.
            int projectSizeCategoryID = GetCategoryID(CATEGORYNAME_PROJECTSIZES);
            // Unlike the inventory setter, the parent name from index 19 is passed to the size add
            // above, so a missing parent size is created first.
            int projectSizeCategoryItemID = GetCategoryItem(projectSizeCategoryID, projectSizeName);

            // Add the My Wishlist List
            int myWishListListID = AddMyWishlistList(myWishListListName,
                                                     myWishListListNotes,
                                                     myWishListListSort,
                                                     myWishListListImageFileName,
                                                     myWishListListImageLocation);

            // Add the Project
            success = AddProject(projectName,
                                 projectDescription,
                                 projectRatingID,
                                 projectImageFileName,
                                 projectImageLocation);

            // The ID is read back by name because the add only reports success; an empty project
            // name gives 0.
            int projectID = getProjectID(projectName);

            // Add the Keywords
            success = AddKeyword(keywordName);

            // An empty keyword gives 0, and then no link is added below.
            int keywordID = GetKeyword(keywordName);

            success = AddModuleItemKeyword(projectID,
                                           keywordID);

            // process the ProjectCategoryItems
            int projectCategoryID = GetCategoryID(CATEGORYNAME_PROJECTS);

            // Add the ProjectCategoryItem
            success = AddCategoryItem(categoryItemName,
                                               categoryItemDescription,
                                               categoryItemParentName,
                                               categoryItemImageFileName,
                                               categoryItemImageLocation,
                                               CATEGORYNAME_PROJECTS);

            // Add the ModuleItemProjectCategoryItem
            string addToCategory = categoryItemLink;
            if (addToCategory == "TRUE")
            {
                // The item ID is read back by name after the add, whether the item was new or
                // already there.
                int categoryItemID = GetCategoryItem(projectCategoryID, categoryItemName);
                success = AddModuleItemCategoryItem(projectID,
                                                    categoryItemID);
            }

            // Same six-field parent chain from index 40 as the inventory import.
            int i = 40;
            categoryItemName = categoryItemParentName;
            while (!string.IsNullOrEmpty(categoryItemName))
            {
                // As in the inventory setter, one parent group needs 46 fields and two need 52.
                categoryItemName = textArray[i];
                categoryItemDescription = textArray[i + 1];
                categoryItemImageFileName = textArray[i + 2];
                categoryItemImageLocation = textArray[i + 3];
                categoryItemLink = textArray[i + 4];
                categoryItemParentName = textArray[i + 5];

                // Add the ProjectCategoryItem
                success = AddCategoryItem(categoryItemName,
                                                   categoryItemDescription,
                                                   categoryItemParentName,
                                                   categoryItemImageFileName,
                                                   categoryItemImageLocation,
                                                   CATEGORYNAME_PROJECTS);

                // Add the ModuleItemProjectCategoryItem
                addToCategory = categoryItemLink;
                if (addToCategory == "TRUE")
                {
                    int categoryItemID = GetCategoryItem(projectCategoryID, categoryItemName);
                    success = AddModuleItemCategoryItem(projectID,
                                                        categoryItemID);
                }

                i = i + 6;
                categoryItemName = categoryItemParentName;
            }

            // Add the MyWishlistProjects for each
            //   MyWishlistList and ProjectName
            success = AddMyWishlistProject(projectID,
                                           myWishListProjectsAmount,
                                           projectSizeCategoryItemID,
                                           myWishListProjectRatingID,
                                           myWishListListID,
                                           description);

            // Only the result of AddMyWishlistProject is returned; the results of the earlier
            // steps are overwritten.
            return success;
        }

        public bool AddMyWishlistProject(string projectName,
                                  string amount,
                                  string projectSizeName,
                                  string ratingName,
                                  string listName,
                                  string description,
                                  string lastUpdated)
        {
            bool success = false;

            // Missing projects and lists are created by name before the duplicate check.
            int projectID = AddProject(projectName);

            // An empty list name gives list ID 0.
            int listID = AddMyWishlistList(listName);

            // Add the MyWishlistProjects for each MyWishlistList
            if (!MyWishlistProjectExists(projectID, listID))
            {
                // The size and the rating are created only for a pairing that does not already
                // exist.
                int projectSizeID = AddProjectSize(projectSizeName);

                int ratingID = AddRating(ratingName);

                decimal projectAmount = 0;
                if (isNumber(amount))
                {
                    // Only whole-number text reaches this line, so "3" gives 3, while "3.5" leaves
                    // the amount at 0.
                    projectAmount = Convert.ToDecimal(amount);
                }

                success = AddMyWishlistProject(projectID,
                                               projectAmount,
                                               projectSizeID,
                                               ratingID,
                                               listID,
                                               description);
            }
            else
            {
                success = true;
            }

            return success;
        }

        public bool AddMyWishlistProject(int projectID,
                                         decimal amount,
                                         int projectSizeID,
                                         int ratingID,
                                         int listID,
                                         string description)
        {
            // Adds one project-to-wishlist row unless a live one exists, loading the table first
            // when it is still null.
            bool success = false;

            MyWishListProjects myWishListProjects = new MyWishListProjects();

            if (myWishListProjectsDataTable == null)
            {
                myWishListProjectsDataTable = myWishListProjects.Load();
            }

            // Add the MyWishlistProjects for each MyWishlistList
            if (!MyWishlistProjectExists(projectID, listID))
            {
                success = myWishListProjects.Add(myWishListProjectsDataTable,
                                                 projectID,
                                                 amount,
                                                 projectSizeID,
                                                 ratingID,
                                                 listID,
                                                 description);
            }
            else
            {
                success = true;
            }

            myWishListProjects = null;

            return success;
        }

        /// <summary>
        /// Rows flagged as deleted do not count, so a removed pairing can be added again.
        /// </summary>
        public bool MyWishlistProjectExists(int projectID, int listID)
        {
            bool success = false;

            MyWishListProjects myWishListProjects = new MyWishListProjects();

            DataRow[] currentDataRows = myWishListProjects.FindByMyWishListList(myWishListProjectsDataTable,
                                                                                listID, projectID);

            if (currentDataRows != null && Array.Exists(currentDataRows, row => !Convert.ToBoolean(row[myWishListProjects.FIELD_MYWISHLISTPROJECTISDELETED].ToString())))
            {
                success = true;
            }

            myWishListProjects = null;

            return success;
        }

        public bool SaveMyWishlistProjectData()
        {
            bool success = false;

            // Same chained order as the inventory save, using the wishlist tables.
            success = saveMyWishListProjects();
            if (success)
            {
                success = saveCategoryItems();

                if (success)
                {
                    success = saveModuleItemCategoryItems() && saveKeywords();

                    if (success)
                    {
                        success = saveRatings();

                        if (success)
                        {
                            success = saveMyWishListLists();

                            if (success)
                            {
                                success = saveProjects();
                            }
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// A null table means nothing was added, so it counts as saved.
        /// </summary>
        private bool saveMyWishListProjects()
        {
            bool success = false;

            UpdateProgressBar("Saving My Wishlist Projects ... ");
            MyWishListProjects myWishListProjects = new MyWishListProjects();

            if (myWishListProjectsDataTable != null)
            {
                success = myWishListProjects.Save(myWishListProjectsDataTable);
            }
            else
            {
                success = true;
            }

            myWishListProjects = null;

            return success;
        }

        /// <summary>
        /// As with the other private save helpers, a null table counts as saved.
        /// </summary>
        private bool saveMyWishListLists()
        {
            bool success = false;

            UpdateProgressBar("Saving MyWishListLists ... ");
            MyWishListLists myWishListLists = new MyWishListLists();

            if (myWishListListsDataTable != null)
            {
                success = myWishListLists.Save(myWishListListsDataTable);
            }
            else
            {
                success = true;
            }

            myWishListLists = null;

            return success;
        }
        #endregion


        #region process ModuleItemCategoryItem Data
        public bool AddModuleItemCategoryItem(int moduleItemID, int categoryItemID)
        {
            bool success = false;

            // Duplicate links are skipped. Both the new-link and skip cases return true.
            if (!ModuleItemCategoryItemExists(moduleItemID, categoryItemID))
            {
                ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();

                // The argument order is category item, module, then module item.
                moduleItemCategoryItems.Add(moduleItemCategoryItemsDataTable,
                                            categoryItemID, currentModuleID, moduleItemID);

                moduleItemCategoryItems = null;

                success = true;
            }
            else
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Returns the ID of the link between the module item and the category item in the table
        /// that setDataTables loaded, or 0 when there is none.
        /// </summary>
        public int FindModuleItemCategoryItem(int moduleItemID, int categoryItemID)
        {
            int currentModuleItemCategoryItemID = 0;

            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();

            DataRow currentDataRow = moduleItemCategoryItems.Find(moduleItemCategoryItemsDataTable,
                                                                  moduleItemID, categoryItemID);

            if (currentDataRow != null)
            {
                currentModuleItemCategoryItemID = Convert.ToInt32(currentDataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMID].ToString());
            }

            moduleItemCategoryItems = null;

            return currentModuleItemCategoryItemID;
        }

        /// <summary>
        /// A link counts as existing only when its ID is above 0.
        /// </summary>
        public bool ModuleItemCategoryItemExists(int moduleItemID, int categoryItemID)
        {
            bool isExisting = false;
            int moduleItemCategoryItemID = 0;

            moduleItemCategoryItemID = FindModuleItemCategoryItem(moduleItemID,
                                                                  categoryItemID);

            if (moduleItemCategoryItemID > 0)
            {
                isExisting = true;
            }

            return isExisting;
        }
        #endregion


        #region process ModuleItemKeyword Data
        /// <summary>
        /// Every path returns true, whether a link was added, already existed, or was skipped
        /// because the keyword ID is 0.
        /// </summary>
        public bool AddModuleItemKeyword(int moduleItemID, int keywordID)
        {
            bool success = false;

            // A keyword ID of 0 (a row with no keyword) gives no link.
            if ((keywordID > 0) && !ModuleItemKeywordExists(moduleItemID, keywordID))
            {
                ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();

                // Add takes the keyword ID first, then the module and the module item, while Find
                // takes the module item first.
                moduleItemKeywords.Add(moduleItemKeywordsDataTable,
                                       keywordID,
                                       currentModuleID, moduleItemID);

                moduleItemKeywords = null;

                success = true;
            }
            else
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Returns the link's ID, or 0 when the project has no link to that keyword in the cached
        /// table.
        /// </summary>
        public int FindModuleItemKeyword(int moduleItemID, int keywordID)
        {
            int currentModuleItemKeywordID = 0;

            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();

            DataRow currentDataRow = moduleItemKeywords.Find(moduleItemKeywordsDataTable,
                                                             moduleItemID, keywordID);

            if (currentDataRow != null)
            {
                currentModuleItemKeywordID = Convert.ToInt32(currentDataRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDID].ToString());
            }

            moduleItemKeywords = null;

            return currentModuleItemKeywordID;
        }

        public bool ModuleItemKeywordExists(int moduleItemID, int keywordID)
        {
            bool isExisting = false;
            int moduleItemKeywordID = 0;

            moduleItemKeywordID = FindModuleItemKeyword(moduleItemID,
                                                        keywordID);

            if (moduleItemKeywordID > 0)
            {
                isExisting = true;
            }

            return isExisting;
        }
        #endregion


        #region process Project Data
        /// <summary>
        /// Indices 0, 2, 4, 5 and 6 are read, so a pack row needs at least seven fields; fields 1
        /// and 3 are not read.
        /// </summary>
        public bool setProjectData(string[] textArray)
        {
            bool success = false;

            // Only rows whose first field is "PROJECT" are imported. Any other type returns false.
            string typeName = textArray[0];

            switch (typeName)
            {
                case "PROJECT":
                {
                    string name = textArray[2];
                    string description = textArray[4];
                    // The rating name goes to the AddProject overload that creates a missing
                    // rating by name.
                    string ratingName = textArray[5];
                    string imageFileName = textArray[6];

                    // Images come from the folder the pack was extracted to.
                    Image currentImage = GetImage(folderPath + "/" + imageFileName);
                    string embeddedImage = getEmbeddedImage(currentImage);
                    if (currentImage != null)
                    {
                        // The image is disposed once it has been encoded, because only the
                        // embedded text is kept.
                        currentImage.Dispose();
                    }

                    UpdateProgressBar("Adding the " + name + " project ... ");
                    // The image file name is stored alongside the encoded image.
                    success = AddProject(name, description, ratingName,
                                         imageFileName, embeddedImage);

                    break;
                }
            }

            return success;
        }

        /// <summary>
        /// An empty name returns 0. Otherwise the project is added with no description, rating name
        /// or image, and its ID is read back.
        /// </summary>
        public int AddProject(string projectName)
        {
            int currentProjectID = 0;

            if (!string.IsNullOrEmpty(projectName))
            {
                string description = "";
                string rating = "";
                string imageFileName = "";
                string embeddedImage = "";

                bool success = AddProject(projectName,
                                          description, rating,
                                          imageFileName, embeddedImage);

                // The ID is read back after adding. If the project already existed, its existing
                // ID is returned.
                if (success)
                {
                    currentProjectID = getProjectID(projectName);
                }
            }

            return currentProjectID;
        }

        /// <summary>
        /// Adds a project by rating name. An empty name or a name already in the table returns
        /// true; otherwise the result of Projects.Add is returned.
        /// </summary>
        public bool AddProject(string name, string description, string ratingName,
                               string imageFileName, string embeddedImage)
        {
            bool success = false;

            if (!string.IsNullOrEmpty(name))
            {
                if (!isExistingProject(name))
                {
                    Projects projects = new Projects();

                    // A rating name that is not found is created first, so the project always
                    // refers to a rating row. An empty name is passed through as well.
                    int ratingID = getRatingID(ratingName);

                    if (ratingID == 0)
                    {
                        ratingID = AddRating(ratingName);
                    }

                    // isExistingProject above has loaded projectsDataTable if it was still null,
                    // so Add always receives a loaded table here.
                    success = projects.Add(projectsDataTable,
                                           name, description, ratingID,
                                           imageFileName, embeddedImage);

                    int currentProjectID = 0;
                    if (success)
                    {
                        currentProjectID = getProjectID(name);
                    }

                    projects = null;
                }
                else
                {
                    success = true;
                }
            }
            else
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Works like the overload above, but takes a rating ID that the caller has already
        /// resolved.
        /// </summary>
        public bool AddProject(string name, string description, int ratingID,
                               string imageFileName, string embeddedImage)
        {
            bool success = false;

            if (!string.IsNullOrEmpty(name))
            {
                if (!isExistingProject(name))
                {
                    Projects projects = new Projects();

                    success = projects.Add(projectsDataTable,
                                           name, description, ratingID,
                                           imageFileName, embeddedImage);

                    int currentProjectID = 0;
                    if (success)
                    {
                        currentProjectID = getProjectID(name);
                    }

                    projects = null;
                }
                else
                {
                    success = true;
                }
            }
            else
            {
                success = true;
            }

            return success;
        }

        private bool AddProjectToCategoryItem(string categoryItemName, int projectID)
        {
            bool success = false;

            // If the named item is missing, the default "Imported Projects" item is created
            // instead. The lookup below still uses categoryItemName.
            if (!CategoryItemExists(categoryItemName))
            {
                string description = "";
                string imageFileName = "";
                string embeddedImage = "";
                string categoryName = CATEGORYNAME_PROJECTS;

                success = AddCategoryItem(DEFAULT_CATEGORYITEMNAME,
                                                   description, imageFileName, embeddedImage, categoryName);
            }

            int categoryID = GetCategoryID(CATEGORYNAME_PROJECTS);
            int categoryItemID = GetCategoryItem(categoryID, categoryItemName);

            success = AddModuleItemCategoryItem(projectID, categoryItemID);

            return success;
        }

        /// <summary>
        /// Rows flagged as deleted match here too. A name held only by a deleted project is
        /// therefore not added again, and getProjectID then returns that deleted project's ID.
        /// </summary>
        private bool isExistingProject(string projectName)
        {
            bool isExisting = false;

            Projects projects = new Projects();
            DataRow currentDataRow = null;

            if (projectsDataTable == null)
            {
                projectsDataTable = projects.Load();
            }

            // Projects are matched by name only, so rows with the same name are treated as one
            // project.
            currentDataRow = projects.Find(projectsDataTable, projectName);

            if (currentDataRow != null)
            {
                isExisting = true;
            }

            currentDataRow = null;

            projects = null;

            return isExisting;
        }

        /// <summary>
        /// Returns 0 when no row has the name.
        /// </summary>
        private int getProjectID(string projectName)
        {
            int projectID = 0;

            Projects projects = new Projects();
            DataRow currentDataRow = null;

            if (projectsDataTable == null)
            {
                projectsDataTable = projects.Load();
            }

            // A live project of the name is taken before a deleted one of the same name; a deleted one
            // only when no live one has the name.
            currentDataRow = projects.Find(new DataView(projectsDataTable, "Convert(" + projects.FIELD_PROJECTISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), projectName)
                ?? projects.Find(projectsDataTable, projectName);

            if (currentDataRow != null)
            {
                projectID = Convert.ToInt32(currentDataRow[projects.FIELD_PROJECTID].ToString());
            }

            currentDataRow = null;

            projects = null;

            return projectID;
        }

        /// <summary>
        /// The pack save chain uses this. It writes the table as it stands, which setDataTables or
        /// a project lookup has loaded by then.
        /// </summary>
        public bool SaveProjectData()
        {
            bool success = false;

            UpdateProgressBar("Saving Projects ... ");
            Projects projects = new Projects();

            success = projects.Save(projectsDataTable);

            projects = null;

            return success;
        }
        #endregion


        #region process ProjectSize Data
        /// <summary>
        /// Process ProjectSizeData
        /// </summary>
        public int AddProjectSize(string projectSizeName)
        {
            // Adds a size as a top-level item of the PROJECTSIZES category and returns its ID. A
            // size that already exists returns its existing ID.
            int currentProjectSizeID = 0;

            string description = "";
            string imageFileName = "";
            string embeddedImage = "";

            bool success = AddCategoryItem(projectSizeName,
                                                    description, imageFileName, embeddedImage,
                                                    CATEGORYNAME_PROJECTSIZES);

            if (success)
            {
                int categoryID = GetCategoryID(CATEGORYNAME_PROJECTSIZES);
                currentProjectSizeID = GetCategoryItem(categoryID, projectSizeName);
            }

            return currentProjectSizeID;
        }
        #endregion


        #region process Rating Data
        /// <summary>
        /// A new name is added as a rating with an empty value and image, and its ID is returned.
        /// No module rating is added.
        /// </summary>
        public int AddRating(string ratingName)
        {
            int currentRatingID = 0;

            Ratings ratings = new Ratings();

            // A plain Load is used when this overload runs first. The four-argument overload loads
            // by module instead, and whichever runs first fixes the cached table.
            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.Load();
            }
            if (!isExistingRating(ratingName))
            {
                string ratingValue = "";
                string ratingImageFileName = "";
                string ratingImageLocation = "";

                bool success = ratings.Add(ratingsDataTable, ratingName,
                                           ratingValue, ratingImageFileName, ratingImageLocation,
                                           System.DateTime.Now);

                if (success)
                {
                    currentRatingID = getRatingID(ratingName);
                }
            }
            else
            {
                currentRatingID = getRatingID(ratingName);
            }

            ratings = null;

            return currentRatingID;
        }

        public int AddRating(string ratingName, string ratingValue,
                             string ratingImageFileName, string ratingEmbeddedImage)
        {
            int currentRatingID = 0;
            bool success = false;

            Ratings ratings = new Ratings();

            if (ratingsDataTable == null)
            {
                // The module-scoped load applies only if ratings were not already cached.
                ratingsDataTable = ratings.LoadByModule(currentModuleID);
            }
            if (!isExistingRating(ratingName))
            {
                success = ratings.Add(ratingsDataTable, ratingName,
                                      ratingValue,
                                      ratingImageFileName, ratingEmbeddedImage,
                                      System.DateTime.Now);

                if (success)
                {
                    currentRatingID = getRatingID(ratingName);
                }
            }
            else
            {
                currentRatingID = getRatingID(ratingName);
            }

            // Every resolved rating is also linked to currentModuleID, whether it was new or
            // already existed.
            if (currentRatingID != 0)
            {
                success = AddModuleRating(currentRatingID);
            }

            ratings = null;

            return currentRatingID;
        }

        /// <summary>
        /// Returns the ID of the rating that Find returns for the name, or 0 when none matches.
        /// </summary>
        private int getRatingID(string ratingName)
        {
            int currentRatingID = 0;

            Ratings ratings = new Ratings();
            DataRow currentDataRow = null;

            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.Load();
            }

            currentDataRow = ratings.Find(ratingsDataTable, ratingName);

            if (currentDataRow != null)
            {
                currentRatingID = Convert.ToInt32(currentDataRow[ratings.FIELD_RATINGID].ToString());
            }

            currentDataRow = null;

            ratings = null;

            return currentRatingID;
        }

        /// <summary>
        /// Loads all ratings if nothing is cached yet, then looks the name up.
        /// </summary>
        private bool isExistingRating(string ratingName)
        {
            bool isExisting = false;

            Ratings ratings = new Ratings();
            DataRow currentDataRow = null;

            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.Load();
            }

            currentDataRow = ratings.Find(ratingsDataTable, ratingName);

            if (currentDataRow != null)
            {
                isExisting = true;
            }

            currentDataRow = null;

            ratings = null;

            return isExisting;
        }

        private bool isExistingRating(int ratingID)
        {
            bool isExisting = false;

            Ratings ratings = new Ratings();
            DataRow currentDataRow = null;

            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.Load();
            }

            currentDataRow = ratings.Find(ratingsDataTable, ratingID);

            if (currentDataRow != null)
            {
                isExisting = true;
            }

            currentDataRow = null;

            ratings = null;

            return isExisting;
        }

        /// <summary>
        /// This public save writes only the ratings table, unlike saveRatings, which also writes
        /// module ratings.
        /// </summary>
        public bool SaveRatings()
        {
            bool success = false;

            UpdateProgressBar("Saving Ratings ... ");

            Ratings ratings = new Ratings();

            success = ratings.Save(ratingsDataTable);

            ratings = null;

            return success;
        }
        #endregion


        #region process ModuleRating Data
        /// <summary>
        /// Links a rating to currentModuleID.
        /// </summary>
        public bool AddModuleRating(int ratingID)
        {
            bool success = false;

            success = AddModuleRating(currentModuleID, ratingID);

            return success;
        }

        public bool AddModuleRating(int moduleID, int ratingID)
        {
            bool success = false;

            // A rating ID of 0 is ignored, and false is returned.
            if (ratingID != 0)
            {
                ModuleRatings moduleRatings = new ModuleRatings();

                if (moduleRatingsDataTable == null)
                {
                    // The table is loaded for moduleID on first use. Later calls reuse it even for
                    // another moduleID.
                    moduleRatingsDataTable = moduleRatings.LoadByModule(moduleID);
                }
                if (!isExistingModuleRating(ratingID))
                {
                    // A new link returns the result of ModuleRatings.Add, and an existing one
                    // returns true.
                    success = moduleRatings.Add(moduleRatingsDataTable, moduleID, ratingID);
                }
                else
                {
                    success = true;
                }

                moduleRatings = null;
            }

            return success;
        }

        private bool isExistingModuleRating(int moduleRatingID)
        {
            bool isExisting = false;

            ModuleRatings moduleRatings = new ModuleRatings();
            DataRow currentDataRow = null;

            if (moduleRatingsDataTable == null)
            {
                moduleRatingsDataTable = moduleRatings.Load();
            }

            // The lookup passes the rating ID.
            currentDataRow = moduleRatings.Find(moduleRatingsDataTable, moduleRatingID);

            if (currentDataRow != null)
            {
                isExisting = true;
            }

            currentDataRow = null;

            moduleRatings = null;

            return isExisting;
        }
        #endregion


        #region process MyInventoryList Data
        /// <summary>
        /// Returns the list's ID, or 0 for an empty name or a failed add. A new list is tagged with
        /// currentModuleID and gets empty notes, sort and images.
        /// </summary>
        public int AddMyInventoryList(string myInventoryListName)
        {
            bool success = false;

            int myInventoryListID = 0;

            if (!string.IsNullOrEmpty(myInventoryListName))
            {
                MyInventoryLists myInventoryLists = new MyInventoryLists();

                if (myInventoryListsDataTable == null)
                {
                    myInventoryListsDataTable = myInventoryLists.Load();
                }
                if (!isExistingMyInventoryList(myInventoryListName))
                {
                    string notes = "";
                    string sort = "";
                    string imageFileName = "";
                    string embeddedImage = "";

                    // This call passes notes and sort before the date, and the images after it.
                    success = myInventoryLists.Add(myInventoryListsDataTable,
                                                   myInventoryListName, currentModuleID, notes, sort,
                                                   System.DateTime.Now, imageFileName, embeddedImage);

                    if (success)
                    {
                        myInventoryListID = getMyInventoryListID(myInventoryListName);
                    }
                }
                else
                {
                    myInventoryListID = getMyInventoryListID(myInventoryListName);
                }

                myInventoryLists = null;
            }

            return myInventoryListID;
        }

        public int AddMyInventoryList(string myInventoryListName,
                               string myInventoryListNotes, string myInventoryListSort,
                               string myInventoryListImageFileName, string myInventoryListEmbeddedImage)
        {
            bool success = false;

            int myInventoryListID = 0;

            if (!string.IsNullOrEmpty(myInventoryListName))
            {
                MyInventoryLists myInventoryLists = new MyInventoryLists();

                if (myInventoryListsDataTable == null)
                {
                    myInventoryListsDataTable = myInventoryLists.Load();
                }
                if (!isExistingMyInventoryList(myInventoryListName))
                {
                    // This overload's argument order differs from the one above: image file name
                    // and embedded image come before the date, and notes and sort come after it.
                    success = myInventoryLists.Add(myInventoryListsDataTable,
                                                   myInventoryListName,
                                                   currentModuleID,
                                                   myInventoryListImageFileName,
                                                   myInventoryListEmbeddedImage,
                                                   System.DateTime.Now,
                                                   myInventoryListNotes,
                                                   myInventoryListSort);
                    if (success)
                    {
                        myInventoryListID = getMyInventoryListID(myInventoryListName);
                    }
                }
                else
                {
                    myInventoryListID = getMyInventoryListID(myInventoryListName);
                }

                myInventoryLists = null;
            }

            return myInventoryListID;
        }

        /// <summary>
        /// Lists are matched by name in a table loaded for all modules.
        /// </summary>
        private bool isExistingMyInventoryList(string myInventoryListName)
        {
            bool isExisting = false;

            MyInventoryLists MyInventoryLists = new MyInventoryLists();
            DataRow currentDataRow = null;

            if (myInventoryListsDataTable == null)
            {
                myInventoryListsDataTable = MyInventoryLists.Load();
            }

            currentDataRow = MyInventoryLists.Find(myInventoryListsDataTable, myInventoryListName);

            if (currentDataRow != null)
            {
                isExisting = true;
            }

            currentDataRow = null;

            MyInventoryLists = null;

            return isExisting;
        }

        /// <summary>
        /// Returns 0 when no list has the name.
        /// </summary>
        private int getMyInventoryListID(string myInventoryListName)
        {
            int myInventoryListID = 0;

            MyInventoryLists MyInventoryLists = new MyInventoryLists();
            DataRow currentDataRow = null;

            if (myInventoryListsDataTable == null)
            {
                myInventoryListsDataTable = MyInventoryLists.Load();
            }

            currentDataRow = MyInventoryLists.Find(myInventoryListsDataTable, myInventoryListName);

            if (currentDataRow != null)
            {
                myInventoryListID = Convert.ToInt32(currentDataRow[MyInventoryLists.FIELD_MYINVENTORYLISTID].ToString());
            }

            currentDataRow = null;

            MyInventoryLists = null;

            return myInventoryListID;
        }

        /// <summary>
        /// This is the public save of the list table; the import chains use saveMyInventoryLists
        /// instead.
        /// </summary>
        public bool SaveMyInventoryLists()
        {
            bool success = false;

            UpdateProgressBar("Saving MyInventoryLists ... ");

            MyInventoryLists myInventoryLists = new MyInventoryLists();

            success = myInventoryLists.Save(myInventoryListsDataTable);

            myInventoryLists = null;

            return success;
        }
        #endregion


        #region process MyWishlistList Data
        /// <summary>
        /// Works like AddMyInventoryList for wishlists: an empty name gives 0, a known name gives
        /// its existing ID, and otherwise a new list is added with empty notes, sort and images.
        /// </summary>
        public int AddMyWishlistList(string myWishlistListName)
        {
            bool success = false;

            int myWishlistListID = 0;

            if (!string.IsNullOrEmpty(myWishlistListName))
            {
                MyWishListLists myWishlistLists = new MyWishListLists();

                if (myWishListListsDataTable == null)
                {
                    myWishListListsDataTable = myWishlistLists.Load();
                }
                if (!isExistingMyWishlistList(myWishlistListName))
                {
                    string notes = "";
                    string sort = "";
                    string imageFileName = "";
                    string embeddedImage = "";

                    success = myWishlistLists.Add(myWishListListsDataTable,
                                                  myWishlistListName, currentModuleID, notes, sort,
                                                  System.DateTime.Now, imageFileName, embeddedImage);

                    if (success)
                    {
                        myWishlistListID = getMyWishlistListID(myWishlistListName);
                    }
                }
                else
                {
                    myWishlistListID = getMyWishlistListID(myWishlistListName);
                }

                myWishlistLists = null;
            }

            return myWishlistListID;
        }

        /// <summary>
        /// Adds a list with its notes, sort and images, or returns the ID of an existing list of
        /// that name.
        /// </summary>
        public int AddMyWishlistList(string myWishlistListName,
                                       string myWishlistListNotes, string myWishlistListSort,
                                       string myWishlistListImageFileName, string myWishlistListEmbeddedImage)
        {
            bool success = false;

            int myWishlistListID = 0;

            if (!string.IsNullOrEmpty(myWishlistListName))
            {
                MyWishListLists myWishlistLists = new MyWishListLists();

                if (myWishListListsDataTable == null)
                {
                    myWishListListsDataTable = myWishlistLists.Load();
                }
                if (!isExistingMyWishlistList(myWishlistListName))
                {
                    // Same argument order as the inventory overload with notes and sort after the
                    // date.
                    success = myWishlistLists.Add(myWishListListsDataTable,
                                                  myWishlistListName, currentModuleID,
                                                  myWishlistListImageFileName, myWishlistListEmbeddedImage,
                                                  System.DateTime.Now,
                                                  myWishlistListNotes, myWishlistListSort);

                    if (success)
                    {
                        myWishlistListID = getMyWishlistListID(myWishlistListName);
                    }
                }
                else
                {
                    myWishlistListID = getMyWishlistListID(myWishlistListName);
                }

                myWishlistLists = null;
            }

            return myWishlistListID;
        }

        /// <summary>
        /// Lists are matched by name in the cached table.
        /// </summary>
        private bool isExistingMyWishlistList(string myWishlistListName)
        {
            bool isExisting = false;

            MyWishListLists myWishlistLists = new MyWishListLists();
            DataRow currentDataRow = null;

            if (myWishListListsDataTable == null)
            {
                myWishListListsDataTable = myWishlistLists.Load();
            }

            currentDataRow = myWishlistLists.Find(myWishListListsDataTable, myWishlistListName);

            if (currentDataRow != null)
            {
                isExisting = true;
            }

            currentDataRow = null;

            myWishlistLists = null;

            return isExisting;
        }

        /// <summary>
        /// Returns 0 when no wishlist list has the name.
        /// </summary>
        private int getMyWishlistListID(string myWishlistListName)
        {
            int myWishlistListID = 0;

            MyWishListLists myWishlistLists = new MyWishListLists();
            DataRow currentDataRow = null;

            if (myWishListListsDataTable == null)
            {
                myWishListListsDataTable = myWishlistLists.Load();
            }

            currentDataRow = myWishlistLists.Find(myWishListListsDataTable, myWishlistListName);

            if (currentDataRow != null)
            {
                myWishlistListID = Convert.ToInt32(currentDataRow[myWishlistLists.FIELD_MYWISHLISTLISTID].ToString());
            }

            currentDataRow = null;

            myWishlistLists = null;

            return myWishlistListID;
        }

        /// <summary>
        /// saveData calls this after the wishlist chain.
        /// </summary>
        public bool SaveMyWishListLists()
        {
            bool success = false;

            UpdateProgressBar("Saving MyWishListLists ... ");

            MyWishListLists myWishlistLists = new MyWishListLists();

            success = myWishlistLists.Save(myWishListListsDataTable);

            myWishlistLists = null;

            return success;
        }
        #endregion


        #region process Data
        public bool Save()
        {
            bool success = false;

            // Each result overwrites the previous one, so only the project save decides the return
            // value.
            success = SaveCategoryItems();

            success = SaveModuleItemCategoryItems();

            success = SaveProjects();

            return success;
        }

        /// <summary>
        /// Writes the category item table; the pack chain and Save use it.
        /// </summary>
        public bool SaveCategoryItems()
        {
            bool success = false;

            UpdateProgressBar("Saving Categories ... ");

            CategoryItems categories = new CategoryItems();

            success = categories.Save(categoryItemsDataTable);

            categories = null;

            return success;
        }

        public bool SaveModuleItemCategoryItems()
        {
            bool success = false;

            UpdateProgressBar("Saving Project Categories ... ");

            ModuleItemCategoryItems modulesItemCategoryItems = new ModuleItemCategoryItems();

            success = modulesItemCategoryItems.Save(moduleItemCategoryItemsDataTable);

            modulesItemCategoryItems = null;

            return success;
        }

        public bool SaveProjects()
        {
            bool success = false;

            UpdateProgressBar("Saving Projects ... ");

            Projects projects = new Projects();

            success = projects.Save(projectsDataTable);

            projects = null;

            return success;
        }
        #endregion


        #region Validation Functions
        private bool isValidImage(string embeddedImage)
        {
            bool isValidImage = false;

            if (embeddedImage == "")
            {
                return false;
            }
            else
            {
                CommonFormFunctions commonLib = new CommonFormFunctions();

                Image currentImage = commonLib.GetDecodedImage(embeddedImage);

                try
                {
                    currentImageList.Images.Add(currentImage);
                    isValidImage = true;
                }
                catch (Exception excErr)
                {
                    string errMsg = excErr.Message;
                    string stkMsg = excErr.StackTrace;
                    isValidImage = false;
                }
                commonLib = null;

                return isValidImage;
            }
        }
        #endregion
        #endregion


        #region Helper Functions
        /// <summary>
        /// Returns the system preference's default directory, or an empty string when the module or
        /// its preference is missing.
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

        private string[] replaceSpecialCharacters(string[] textArray, string text)
        {
            string[] newTextArray = textArray;

            // Only the first pair of double quotes is handled. Commas inside it become the
            // placeholder "x;x", the line is split again, and the placeholder is restored. For
            // example a,"b,c",d gives a | b,c | d.
            if (text.IndexOf("\"") != -1 && text.IndexOf("\"", text.IndexOf("\"") + 1) != -1)
            {
                string strHolder = text;
                int strStart = strHolder.IndexOf("\"");
                int strEnd = strHolder.IndexOf("\"", strStart + 1);
                // The substring runs from the opening quote to the closing one, quotes included,
                // so both quotes are gone when it is put back.
                string substring = strHolder.Substring(strStart, ((strEnd - strStart) + 1));
                strHolder = strHolder.Replace(substring, substring.Replace("\"", "").Replace(",", "x;x"));

                // A quoted field with no comma only loses its quotes, so a,"b",c gives a | b | c.
                newTextArray = strHolder.Split(charDelimiter);

                for (int i = 0; i < newTextArray.Length; i++)
                {
                    if (newTextArray[i].IndexOf("x;x") != -1)
                    {
                        newTextArray[i] = newTextArray[i].Replace("x;x", ",");
                    }
                }
            }

            return newTextArray;
        }

        private string getTextFromArray(string[] textArray)
        {
            string strLine = "";

            foreach (string strValue in textArray)
            {
                // Quotes are dropped and escaped commas become the placeholder. Each value is
                // followed by a delimiter, so the line ends with one.
                strLine = strLine + strValue.Replace("\"", "").Replace("\\,", "x;x") + delimiter;
            }

            return strLine;
        }
        #endregion

        /// <summary>
        /// Returns an empty string when the module or its preference is missing.
        /// </summary>
        public string GetLastDirectory()
        {
            string filePath = "";

            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    filePath = currentModule.modulePreference.LastDirectory_ImportExport;
                }
            }

            return filePath;
        }

        /// <summary>
        /// Stores the folder of the given file path and saves the preference at once.
        /// </summary>
        public void SetLastDirectory(string newDirectoryName)
        {
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    string directoryName = newDirectoryName;

                    string delimiter = ",";
                    // A multi-select dialog result is a comma-separated list, so only the first
                    // path is kept.
                    if (newDirectoryName.IndexOf(delimiter) != -1)
                    {
                        char[] charDelimiter = delimiter.ToCharArray();
                        string[] directoryNameArray = newDirectoryName.Split(charDelimiter);
                        directoryName = directoryNameArray[0];
                    }

                    // For example, "C:\imports\list.csv" is stored as "C:\imports".
                    directoryName = GetDirectoryFromFileName(directoryName);

                    currentModule.modulePreference.LastDirectory_ImportExport = directoryName;
                    currentModule.modulePreference.Save();
                }
            }
        }

        public string GetDirectoryFromFileName(string filePath)
        {
            string directoryName = "";

            if (filePath != "")
            {
                // Only a backslash is treated as a separator. A path with none gives an empty
                // directory.
                int strHolder = filePath.LastIndexOf("\\");

                if (strHolder >= 0)
                {
                    directoryName = filePath.Substring(0, strHolder);
                }
            }

            return directoryName;
        }

        /// <summary>
        /// Returns true whether or not the file existed; only an exception from DeleteFile stops
        /// it.
        /// </summary>
        private bool deleteFile(string filePath)
        {
            bool success = false;

            FileFunctions fileFunctions = new FileFunctions();

            if (fileFunctions.IsExistingFile(filePath))
            {
                fileFunctions.DeleteFile(filePath);
            }

            success = true;

            fileFunctions = null;

            return success;
        }

        /// <summary>
        /// Shows an open dialog that starts in the last import directory with csv as the default
        /// extension. It remembers the folder of the first chosen file and returns the raw
        /// selection.
        /// </summary>
        public string OpenFileDialog(string title,
                                     string filter)
        {
            CommonOpenDialogFunctions dialog = new CommonOpenDialogFunctions(currentModule);

            DialogHelper dialogHelper = new DialogHelper(currentModule);

            string defaultExt = "csv";
            string initialDirectory = GetLastDirectory();
            bool restoreDirectory = true;

            string fileName = dialog.OpenAFileDialog(title,
                                                     defaultExt,
                                                     initialDirectory,
                                                     filter,
                                                     restoreDirectory);

            string delimiter = ",";
            char[] charDelimiter = delimiter.ToCharArray();
            // Only the first selected file decides the remembered directory. The full
            // comma-separated selection is returned.
            string[] fileNames = fileName.Split(charDelimiter);
            
            string dirName = dialogHelper.GetDirectoryFromFileName(fileNames[0]);

            // If the dialog returns an empty string, the remembered directory is set to an empty
            // string.
            SetLastDirectory(fileNames[0]);

            dialog = null;
            dialogHelper = null;

            return fileName;
        }

        public string formatDate(System.DateTime dateTime)
        {
            string month = dateTime.Month.ToString();
            string day = dateTime.Day.ToString();
            string year = dateTime.Year.ToString();
            // Month, day and year with no zero padding and a "/" separator, whatever the current
            // culture.
            string date = month + "/" + day + "/" + year;

            return date;
        }

        /// <summary>
        /// Display message with specified message value and buttons
        /// </summary>
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
        {
            DialogResult dialogResult = DialogResult.Cancel;

            // An empty message shows nothing and returns Cancel.
            if (message != "")
            {
                CommonFormFunctions commonLib = new CommonFormFunctions();

                // The message box has no owner window and an empty title.
                dialogResult = commonLib.MsgBox(null, message, "",
                                                messageBoxButtons);

                commonLib = null;
            }

            return dialogResult;
        }

        /// <summary>
        /// Shows an OK-only message box with an empty title and discards its result.
        /// </summary>
        public void MsgBox(string message)
        {
            CommonFormFunctions commonLib = new CommonFormFunctions();

            commonLib.MsgBox(null,
                             message, "",
                             MessageBoxButtons.OK);

            commonLib = null;
        }

        /// <summary>
        /// Returns an empty string when the module or its configuration is missing.
        /// </summary>
        public string GetProgramName()
        {
            string name = "";

            if (currentModule != null)
            {
                if (currentModule.moduleConfig_Module != null)
                {
                    name = currentModule.moduleConfig_Module.ProgramName;
                }
            }

            return name;
        }

        public System.Data.DataRow GetModuleDataRow(int moduleID)
        {
            Modules modules = new Modules();

            DataRow nameDataRow = modules.Find(moduleID);

            modules = null;

            return nameDataRow;
        }

        /// <summary>
        /// Returns an empty string when no module has that ID.
        /// </summary>
        public string GetModuleName(int moduleID)
        {
            string moduleName = "";

            Modules modules = new Modules();

            DataRow nameDataRow = modules.Find(moduleID);

            if (nameDataRow != null)
            {
                moduleName = nameDataRow[modules.FIELD_MODULENAME].ToString();
            }

            modules = null;

            return moduleName;
        }

        /// <summary>
        /// Returns an empty string when no module has that ID.
        /// </summary>
        public string GetModuleDescription(int moduleID)
        {
            string moduleDescription = "";

            Modules modules = new Modules();

            DataRow nameDataRow = modules.Find(moduleID);

            if (nameDataRow != null)
            {
                moduleDescription = nameDataRow[modules.FIELD_MODULEDESCRIPTION].ToString();
            }

            modules = null;

            return moduleDescription;
        }

        private bool unzipFile(string fileName)
        {
            bool success = false;

            string unzipFileName = GetFileNameFromTable("Unzip");

            FileInfo fi = new FileInfo(fileName);
            // folderPath is the archive's own directory at this point; Import replaces it with the
            // extracted folder once this method returns.
            folderPath = fi.DirectoryName;

            Process removeProcess = new Process();
            // The unzip program is resolved relative to the application folder by the name stored
            // under "Unzip". The archive path and target folder are quoted so paths with spaces
            // pass as single arguments.
            removeProcess.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + unzipFileName;
            // For example, the archive C:\packs\a.zip gives the arguments "C:\packs\a.zip"
            // "C:\packs".
            removeProcess.StartInfo.Arguments = "\"" + fileName + "\" \"" + folderPath + "\"";
            removeProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // Start throws a Win32Exception when the program cannot be run, and that exception
            // leaves Import.
            removeProcess.Start();
            // The import blocks until the unzip process exits.
            removeProcess.WaitForExit();
            removeProcess.Dispose();

            // After extraction, this loop advances one step per change of the clock's seconds. It
            // takes about 60 seconds while keeping the UI responsive through DoEvents.
            int timer = 60;
            this.InitializeProgressBar("Unzipping the file ...", 0, timer, 1);

            System.DateTime currentTime = System.DateTime.Now;
            int second = System.DateTime.Now.Second;
            // Starting at second 10, i=0 matches at once and i=1 waits for second 11. When the
            // clock reaches 0 at i=50, second becomes -50, so that -50+50 matches 0. The label
            // counts 0 to 59.
            for (int i = 0; i < timer; i++)
            {
                if ((second + i) == System.DateTime.Now.Second)
                {
                    this.UpdateProgressBar(i + "% complete");
                }
                else
                {
                    // These branches re-base second so the expected value stays in step when the
                    // clock wraps past 59 or differs by one.
                    if (System.DateTime.Now.Second == 0)
                    {
                        second = System.DateTime.Now.Second - i;
                    }
                    else if (second > System.DateTime.Now.Second)
                    {
                        second = System.DateTime.Now.Second - i - 1;
                    }
                    else if (second < System.DateTime.Now.Second)
                    {
                        second = System.DateTime.Now.Second - i + 1;
                    }

                    // The counter is held back until the expected second arrives, so the loop
                    // busy-waits.
                    i = i - 1;
                }
                System.Windows.Forms.Application.DoEvents();
            }

            this.TerminateProgressBar();

            // Once the wait loop ends, this always returns true.
            success = true;

            return success;
        }

        private string Decrypt(string strEncodedText)
        {
            SecureFileText secureFileText = new SecureFileText(strEncodedText);
            // The decrypted content is read from the "Text" entry of SecureFileText.
            string decryptedText = secureFileText["Text"];
            secureFileText = null;

            return decryptedText;
        }

        /// <summary>
        /// Returns true whenever FolderFunctions.DeleteFolder returns without throwing.
        /// </summary>
        private bool DeleteFolder(string folderPath)
        {
            bool success = false;

            FolderFunctions folderFunctions = new FolderFunctions();
            folderFunctions.DeleteFolder(folderPath);
            folderFunctions = null;

            success = true;

            return success;
        }
    }
}
