/*
 * Imports bookmarks as websites into the easyWebsites module, grouping them under category items
 * and linking each website to a category item. The public entry ImportBrowserFavorites looks up
 * the "Websites" category ID, loads the working DataTables through setDataTables and then picks
 * one of three sources by BrowserType: a walk of the user's Favorites special folder, a query on a
 * bookmarks SQLite database, or a comma-separated file. Every Add, Find and Exists helper works on
 * those shared in-memory DataTables, matching rows by name. currentCategoryID and currentModuleID
 * must therefore be set before the tables are loaded, because they filter the loads and are
 * stamped on new rows. The rows reach storage only when the Save methods hand each table to its
 * data-access class. The optional progress bar and label report each item, and helpers for file
 * paths, dialogs and module preferences support the import screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Drawing;

using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyWebsites;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.CommonDialogFunctions;

using ConfigDAO = QuanoLix.easySuite.ConfigDAO;
using IWSUDAO = QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using MCDAO = QuanoLix.easySuite.ConfigDAO;
using MCCDAO = QuanoLix.easySuite.ConfigDAO;
using System.Data.SQLite;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ImportController
{
    public class ImportManager
    {
        #region Declarations

        /// <summary>
        /// Source name passed to errorLogger.LogError so that logged entries can be traced to this
        /// class.
        /// </summary>
        private const string MODULENAME = "ImportManager.cs";
        /// <summary>
        /// Used only by the SQLite branch, which logs a failed query together with the database
        /// path.
        /// </summary>
        private ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Supplies the preferences and configuration read by the directory, dialog and
        /// program-name helpers, each of which returns an empty string when the module or the
        /// preference object is null.
        /// </summary>
        public easyModule currentModule;
        /// <summary>
        /// Filters the link and rating loads and is written into every new link row; only the
        /// four-argument constructor sets it, so otherwise it stays 0 unless assigned directly.
        /// </summary>
        public int currentModuleID = 0;
        /// <summary>
        /// Set by ImportBrowserFavorites from the "Websites" category and left at 0 when that
        /// category is missing; setDataTables loads category items for it and AddCategoryItem
        /// stamps it on new rows.
        /// </summary>
        public int currentCategoryID = 0;

        /// <summary>
        /// Loaded lazily on the first GetCategoryID call and then reused, so later changes to the
        /// categories in storage are not seen by this instance.
        /// </summary>
        private DataTable categoriesDataTable;
        /// <summary>
        /// Category items of currentCategoryID plus the rows added during the import;
        /// GetCategoryItem searches it by name, and SaveCategoryItems writes it back.
        /// </summary>
        private DataTable categoryItemsDataTable;
        /// <summary>
        /// Website-to-category-item links of currentModuleID plus the links added during the
        /// import; AddModuleItemCategoryItem uses it to avoid duplicate pairs.
        /// </summary>
        private DataTable moduleItemCategoryItemsDataTable;
        /// <summary>
        /// All websites from Websites.Load plus the ones added during the import, searched by name
        /// so that a name is added only once.
        /// </summary>
        private DataTable websitesDataTable;
        /// <summary>
        /// Ratings of currentModuleID, loaded lazily by GetRatingID and kept even if
        /// currentModuleID changes afterwards.
        /// </summary>
        private DataTable ratingsDataTable;

        #region Export UI
        public bool displayColumnHeadings = true;
        #endregion

        #region Enums
        /// <summary>
        /// Chooses the branch taken by ImportBrowserFavorites; FromFile saves its own tables, so
        /// the shared Save runs only for the other members.
        /// </summary>
        public enum BrowserType
        {
            InternetExplorer,
            Firefox,
            Safari,
            Chrome,
            FromFile
        }

        /// <summary>
        /// Returned by GetFileType and mapped by getDelimiter to a comma or to the two-character
        /// text backslash-t.
        /// </summary>
        public enum FileType
        {
            CSV,
            TabDelimited
        }

        /// <summary>
        /// The member names "CSV" and "TXT" are what IsLegalFileExtension compares the upper-cased
        /// extension against.
        /// </summary>
        public enum FileExtension
        {
            CSV,
            TXT
        }

        public enum ImportSourceType
        {
            Unknown,
            MTB
        }

        #endregion

        #region UI Management
        /// <summary>
        /// Optional; when null the progress helpers only pump messages. UpdateProgressBar writes to
        /// the label whenever the bar is set, so both are expected to be given together.
        /// </summary>
        private ProgressBar progressBar;
        private Label labelCurrentProcess;
        #endregion

        #region Images
        /// <summary>
        /// isValidImage adds every icon it can decode to this list as its test, so the list keeps
        /// growing with each valid icon.
        /// </summary>
        public ImageList currentImageList = new ImageList();
        #endregion

        #region Error Messages
        /// <summary>
        /// Holds the message of the last SQLite failure; nothing here clears it between imports.
        /// </summary>
        public string errorMessage;
        #endregion

        #region Import
        private BrowserType currentBrowserType;
        /// <summary>
        /// Set to a comma by the file import; getDelimiter also overwrites charDelimiter, and
        /// replaceSpecialCharacters splits on charDelimiter, so the last of these calls decides how
        /// quoted lines are split.
        /// </summary>
        private string delimiter = "";
        private char[] charDelimiter;
        #endregion

        #region InfoArray
        public string[] infoArray;
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Without UI controls, so progress updates reduce to Application.DoEvents and
        /// currentModuleID stays 0.
        /// </summary>
        public ImportManager(easyModule currentmodule)
            {
            this.currentModule = currentmodule;
            }

        /// <summary>
        /// currentModuleID stays 0 here, so links are loaded and stamped with module 0 unless the
        /// field is assigned afterwards.
        /// </summary>
        public ImportManager(ProgressBar progressbar, Label labelcurrentprocess, easyModule currentmodule)
            {
            this.progressBar = progressbar;
            this.labelCurrentProcess = labelcurrentprocess;
            this.currentModule = currentmodule;
            }

        public ImportManager(ProgressBar progressbar, Label labelcurrentprocess, int currentmoduleid, easyModule currentmodule)
            {
            this.progressBar = progressbar;
            this.labelCurrentProcess = labelcurrentprocess;
            this.currentModuleID = currentmoduleid;
            this.currentModule = currentmodule;
            }
        #endregion

        #region Import functions

        #region ImportBrowserFavorites
        /// <summary>
        /// Returns the source branch's result, replaced by the save result for non-file sources;
        /// the bar runs 0 to 100 in steps of 1 and wraps when full.
        /// </summary>
        public bool ImportBrowserFavorites(BrowserType browserType, string filePath, FileType fileType)
            {
            bool bolResult = false;

            InitializeProgressBar("Importing Favorites ...", 0, 100, 1);

            // Must precede setDataTables because category items are loaded by this ID; a missing
            // "Websites" row leaves 0, and new category items are then added under category 0.
            this.currentCategoryID = GetCategoryID("Websites");

            // Several branches call setDataTables again, which reloads the tables before anything
            // has been added, so no import rows are lost by it.
            this.setDataTables();

            this.currentBrowserType = browserType;

            switch (currentBrowserType)
                {
                case BrowserType.InternetExplorer:
                    bolResult = this.ImportBrowserFavorites_InternetExplorer();
                    break;

                case BrowserType.Firefox:
                    bolResult = this.ImportBrowserFavorites_Firefox();
                    break;

                case BrowserType.Safari:
                    bolResult = this.ImportBrowserFavorites_Safari();
                    break;

                case BrowserType.Chrome:
                    bolResult = this.ImportBrowserFavorites_Chrome();
                    break;

                case BrowserType.FromFile:
                    bolResult = this.ImportBrowserFavorites_FromFile(filePath, fileType);
                    break;
                }

            // The file branch saves its tables inside ImportBrowserFavorites_FromFile, so only the
            // other sources are saved here, and only when their import reported success.
            if (currentBrowserType != BrowserType.FromFile)
                {
                if (bolResult)
                    {
                    //  Update the Websites and the WebsiteCategories
                    bolResult = this.Save();
                    }
                }

            // Fills the bar and clears the label whether the import succeeded or not, as long as
            // no exception escaped.
            TerminateProgressBar();

            return bolResult;
            }

        /// <summary>
        /// Walks the Favorites special folder: LoadFavoritesFromFolder handles each subfolder, then
        /// ProcessFolder handles the root itself so that shortcuts lying directly in it are
        /// imported too. Only the last call's result is returned.
        /// </summary>
        public bool ImportBrowserFavorites_InternetExplorer()
            {
            bool bolResult = false;

            string strProgramName = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
            DirectoryInfo infoDirectory = new DirectoryInfo(strProgramName);

            bolResult = this.setDataTables();
            bolResult = LoadFavoritesFromFolder(infoDirectory);
            // The root folder becomes a category item under its own name, its parent looked up by
            // the parent folder's name, which yields 0 when that name is not a category item.
            bolResult = ProcessFolder(infoDirectory);

            return bolResult;
            }

        /// <summary>
        /// Reads bookmarks from a places.sqlite database and, for each row, adds the website, two
        /// category items and the link between them. Returns the result of the last add, or false
        /// when the query fails or yields no rows.
        /// </summary>
        public bool ImportBrowserFavorites_Firefox()
            {
            bool bolResult = false;

            this.setDataTables();

            CommonFormFunctions commonFunctions = new CommonFormFunctions();
            
            string strFileName = "places.sqlite";
            // The path is the roaming ApplicationData folder joined with a fixed profile folder
            // and the database file name.
            string strFullPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Mozilla/Firefox/Profiles/mtwecq3e.default/" + strFileName;
            
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + strFullPath);
            SQLiteCommand command = connection.CreateCommand();

            try
                {
                connection.Open();

                // Each bookmark row b is matched to its place p in the WHERE clause (b.fk = p.id),
                // to its favicon through p.favicon_id, and to the row b1 its parent column points
                // to. Rows whose title equals the text 'null' or whose URL lacks "http" are
                // dropped.
                string strQuerySelect = @"SELECT p.title,p.url,b.title as categoryitemname, f.url as iconfile, b1.title as categoryitemparentname FROM moz_bookmarks b LEFT JOIN moz_places p LEFT JOIN moz_favicons f ON p.favicon_id = f.id INNER JOIN moz_bookmarks b1 ON b.parent = b1.id WHERE b.fk = p.id AND b.title != 'null' AND p.url LIKE '%http%';";

                command.CommandText = strQuerySelect;
                // The using disposes the reader once the if block and its loop finish.
                using (SQLiteDataReader dataReader = command.ExecuteReader())

                if (dataReader != null)
                    {
                    while (dataReader.Read())
                        {
                        string strTitle = dataReader["title"].ToString();
                        string strUrl = dataReader["url"].ToString();
                        string strDescription = "";
                        int intRatingID = 0;

                        string strImageFileName = dataReader["iconfile"].ToString();
                        string strEmbeddedImage = commonFunctions.EncodeResource(strImageFileName,"System.Image");

                        // The category item name is the bookmark row's own title, and the parent
                        // name is the title of the row it points to. A bookmark "News" in folder
                        // "Daily" gives a category item "Daily", a child "News" under it, and a
                        // link from the website to "News".
                        string strCategoryItemName = dataReader["categoryitemname"].ToString();
                        string strCategoryItemParentName = dataReader["categoryitemparentname"].ToString();

                        // AddWebsite skips names already in the table, so a second bookmark with
                        // the same title is linked through the first website's ID.
                        bolResult = AddWebsite(strTitle, strUrl, strDescription, intRatingID, strImageFileName, strEmbeddedImage);

                        int intWebsiteID = FindWebsite(strTitle);

                        // The parent is added first so that the child's parent lookup by name can
                        // find it; the parent's own parent is looked up under the empty name.
                        bolResult = AddCategoryItem(strCategoryItemParentName, "", "", "", "");
                        bolResult = AddCategoryItem(strCategoryItemName, "", "", "", strCategoryItemParentName);

                        int intCategoryItemID = GetCategoryItem(currentCategoryID, strCategoryItemName);

                        bolResult = AddModuleItemCategoryItem(intWebsiteID, intCategoryItemID);

                        }

                    }

                }
            catch (SQLiteException sqle)
                {
                // The path is appended so that the log shows which database failed; the message is
                // also kept in errorMessage for the caller.
                errorLogger.LogError(MODULENAME, "ImportBrowserFavorites_Firefox", sqle.Message + Environment.NewLine + "FILE NAME = " + strFullPath, sqle.StackTrace, sqle);
                errorMessage = sqle.Message;
                }
            finally
                {
                // Runs after success or failure, so the command and connection are released in
                // both cases.
                command.Dispose();
                connection.Close();

                commonFunctions = null;

                }

            return bolResult;
            }

        /// <summary>
        /// Imports subfolders of the Favorites special folder into the tables already loaded;
        /// unlike the InternetExplorer branch it neither reloads tables nor processes the root, so
        /// shortcuts lying directly in the root are not imported.
        /// </summary>
        public bool ImportBrowserFavorites_Safari()
            {
            bool bolResult = false;

            string strProgramName = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
            DirectoryInfo infoDirectory = new DirectoryInfo(strProgramName);

            bolResult = LoadFavoritesFromFolder(infoDirectory);

            return bolResult;
            }

        /// <summary>
        /// Same subfolder walk as the Safari branch, after reloading the tables.
        /// </summary>
        public bool ImportBrowserFavorites_Chrome()
            {
            bool bolResult = false;

            string strProgramName = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
            DirectoryInfo infoDirectory = new DirectoryInfo(strProgramName);

            bolResult = this.setDataTables();
            bolResult = LoadFavoritesFromFolder(infoDirectory);

            return bolResult;
            }

        /// <summary>
        /// Reads a comma-separated file line by line and saves all three tables at the end. Each
        /// data row needs at least seven fields, since setWebsiteData and setCategoryItemData read
        /// index 6, and a shorter row throws before anything is saved. Returns the result of the
        /// last row processed, or false when the file does not exist.
        /// </summary>
        public bool ImportBrowserFavorites_FromFile(string filePath, FileType fileType)
            {
            bool bolResult = false;

            if (IsExistingFile(filePath))
                {
                // Fields are always split on a comma in this branch, so tab-style separators must
                // first be rewritten into commas.
                delimiter = ",";
                charDelimiter = delimiter.ToCharArray();

                Websites moduleItemData = new Websites();
                CategoryItems categoryItemData = new CategoryItems();
                ModuleItemCategoryItems moduleItemCategoryItemData = new ModuleItemCategoryItems();

                FileInfo fileinfo = new FileInfo(filePath);
                // Closed in the finally block, so the reader stays open through the saves and is
                // released even when parsing throws.
                StreamReader reader = fileinfo.OpenText();

                try
                {
                while(!reader.EndOfStream)
                    { 
                    String line = reader.ReadLine();

                    // Blank lines are skipped; ReadLine does not return null here because the loop
                    // checks EndOfStream first.
                    if (line != "")
                        {
                        // The three-character form backslash-backslash-t is replaced first so that
                        // the two-character form does not then leave a stray backslash. For
                        // example, a\\tb becomes a,b and not a\,b.
                        line = line.Replace(@"\\t", delimiter);
                        line = line.Replace(@"\t", delimiter);

                        String[] array = line.Split(charDelimiter);

                        // The header row is matched exactly and replaced by the next line; if the
                        // file ends there, ReadLine returns null and the check below skips it.
                        if (line == "NAME,URL,DESCRIPTION,CATEGORY,IMAGEFILENAME,EMBEDDEDIMAGE")
                            {
                            line = reader.ReadLine();
                            }

                        if (line != null && line != "")
                            {
                            line = line.Replace(@"\\t", delimiter);
                            line = line.Replace(@"\t", delimiter);

                            array = line.Split(charDelimiter);
                            // Rejoins a single quoted field that holds commas, so that its commas
                            // do not shift the indexes of the later fields.
                            array = replaceSpecialCharacters(array, line);

                             // A second field beginning with "http" marks a website, and anything
                             // else a category item. Category rows must come before the websites
                             // and child categories that name them, because each lookup sees only
                             // the rows added so far and yields 0 otherwise.
                             if (array[1].StartsWith("http"))
                                 {
                                 bolResult = setWebsiteData(array);
                                 }

                                 else
                                 {
                                 bolResult = setCategoryItemData(array);
                                 }
                            }
                        }
                    }

                // Saves websites, then category items, then links; their results are not checked,
                // and the method still returns the last row's result.
                UpdateProgressBar("Saving Websites ... ");
                moduleItemData.Save(websitesDataTable);

                UpdateProgressBar("Saving Categories ... ");
                categoryItemData.Save(categoryItemsDataTable);

                UpdateProgressBar("Saving Website Categories ... ");
                moduleItemCategoryItemData.Save(moduleItemCategoryItemsDataTable);

                moduleItemData = null;
                categoryItemData = null;
                moduleItemCategoryItemData = null;
                }
                finally
                {
                reader.Close();
                reader = null;
                }
                }

            return bolResult;
            }

        #endregion

        #region File functions

        #region openFile
        /// <summary>
        /// Returns the whole file text, or an empty string when the file does not exist.
        /// </summary>
        private string openFile(string filePath)
            {
            string strResult = "";

            if (IsExistingFile(filePath))
                {
                FileInfo fileinfo = new FileInfo(filePath);
                StreamReader reader = fileinfo.OpenText();

                strResult = reader.ReadToEnd();

                reader.Close();
                reader = null;
                }

            return strResult;
            }
        #endregion

        #region saveFile
        private bool saveFile(string filePath, string fileText, bool encrypt)
            {
            bool bolResult = true;

            return bolResult;
            }
        #endregion

        #region File functions

        #region IsExistingFile
        public bool IsExistingFile(string filePath)
            {
            bool bolResult = false;

            FileFunctions fileFunctions = new FileFunctions();
            bolResult = fileFunctions.IsExistingFile(filePath);

            fileFunctions = null;

            return bolResult;
            }
        #endregion

        #region IsExistingFolder
        public bool IsExistingFolder(string filePath)
            {
            bool bolResult = false;

            FolderFunctions folderFunctions  = new FolderFunctions();
            bolResult = folderFunctions.IsExistingDirectory(filePath);

            folderFunctions = null;

            return bolResult;
            }
        #endregion

        #region IsLegalFileExtension
        /// <summary>
        /// GetExtension lower-cases the extension and this method upper-cases it to match the enum
        /// names: "list.Csv" gives "CSV" and passes, while "notes.doc" or a path without a dot
        /// gives false.
        /// </summary>
        public bool IsLegalFileExtension(string filePath)
            {
            bool bolResult = false;

            string strExtensionPassed = GetExtension(filePath).ToUpper();
            string strCSV = System.Enum.GetName(typeof(FileExtension), FileExtension.CSV);
            string strTXT = System.Enum.GetName(typeof(FileExtension), FileExtension.TXT);

            if ((strExtensionPassed == strCSV) || (strExtensionPassed == strTXT))
                {
                bolResult = true;
                }

            return bolResult;
            }
        #endregion

        #region GetFileName
        /// <summary>
        /// Cuts at the last forward slash and uses backslashes only when no forward slash exists.
        /// "C:\a\b.csv" gives "b.csv", "dir/x\y.csv" gives "x\y.csv", and a path without a
        /// separator gives an empty string.
        /// </summary>
        public string GetFileName(string filePath)
            {
            string strResult = "";

            if (filePath != "")
                {
                int intPos = filePath.LastIndexOf("/");

                if (intPos == -1)
                    {
                    intPos = filePath.LastIndexOf("\\");
                    }

                if (intPos >= 0)
                    {
                    strResult = filePath.Substring(intPos + 1);
                    }

                }

            return strResult;
            }
        #endregion

        #region GetExtension
        /// <summary>
        /// Returns the text after the last dot in lower case, so "Report.CSV" gives "csv"; a path
        /// without a dot or an empty path gives an empty string.
        /// </summary>
        public string GetExtension(string filePath)
            {
            string strResult = "";

            if (filePath != "")
                {
                int intPos = filePath.LastIndexOf(".");

                if (intPos >= 0)
                    {
                    strResult = filePath.Substring(intPos + 1).ToLower();
                    }

                }

            return strResult;
            }
        #endregion

        #region GetFileType
        /// <summary>
        /// Guesses the format from the extension and the content, starting from TabDelimited and
        /// its two-character marker backslash-t. A "csv" file stays CSV only if it contains a
        /// comma; a "txt" file becomes CSV when the marker is absent. An empty or missing file, or
        /// any other extension, gives TabDelimited. Each getDelimiter call also resets
        /// charDelimiter.
        /// </summary>
        public FileType GetFileType(string filePath, string extension)
            {
            FileType fileType = FileType.TabDelimited;
            string strDelimiter = getDelimiter(fileType);

            string strText = openFile(filePath);

            if (strText != "")
                {
                if (extension.ToLower() == "csv")
                    {
                    fileType = FileType.CSV;
                    strDelimiter = getDelimiter(fileType);

                    if (strText.IndexOf(strDelimiter) == -1)
                        {
                        fileType = FileType.TabDelimited;
                        }
                    }

                else if (extension.ToLower() == "txt")
                    {
                    if (strText.IndexOf(strDelimiter) == -1)
                        {
                        fileType = FileType.CSV;
                        }
                    }

                }
 
            return fileType;
            }
        #endregion

        #region formatFilePath
        /// <summary>
        /// Swaps the extension for the one of the given type: "C:\x\list.txt" with CSV gives
        /// "C:\x\list.csv". A path without a dot makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        private string formatFilePath(string filePath, FileType fileType)
            {
            string strResult = "";

            int intPos = filePath.LastIndexOf(".");
            string strExtension = getNewExtension(fileType);

            strResult = filePath.Substring(0, intPos) + strExtension;

            return strResult;
            }
        #endregion

        #region getNewExtension
        private string getNewExtension(FileType fileType)
            {
            string strResult = "";

            switch (fileType)
                {
                case FileType.CSV:
                    strResult = ".csv";
                    break;

                case FileType.TabDelimited:
                    strResult = ".txt";
                    break;
                }

            return strResult;
            }
        #endregion

        #region getNumberOfRowsInFile
        /// <summary>
        /// Counts the lines ReadLine returns, so an empty file gives 0 and a final line break adds
        /// no extra row.
        /// </summary>
        private int getNumberOfRowsInFile(string filePath)
            {
            int intRows = 0;

            FileInfo info = new FileInfo(filePath);
            StreamReader reader = info.OpenText();

            while (!reader.EndOfStream)
                { 
                string strLine = reader.ReadLine();
                intRows++;
                }

            reader.Close();
            reader = null;

            return intRows;
            }
        #endregion

        #endregion

        #region setDataTables
        /// <summary>
        /// Replaces all three working tables with fresh loads, discarding any rows added but not
        /// yet saved. Category items are limited to currentCategoryID and links to currentModuleID,
        /// while websites are loaded unfiltered. Always returns true.
        /// </summary>
        private bool setDataTables()
            {
            bool bolResult = false;

            CategoryItems categoryItemData = new CategoryItems();
            ModuleItemCategoryItems moduleItemCategoryItemData = new ModuleItemCategoryItems();
            Websites moduleItemData = new Websites();

            this.categoryItemsDataTable = categoryItemData.LoadByCategory(currentCategoryID);
            this.moduleItemCategoryItemsDataTable = moduleItemCategoryItemData.LoadByModule(currentModuleID);
            this.websitesDataTable = moduleItemData.Load();

            categoryItemData = null;
            moduleItemCategoryItemData = null;
            moduleItemData = null;

            bolResult = true;

            return bolResult;
            }
        #endregion

        #region getDelimiter
        /// <summary>
        /// Also sets charDelimiter; for TabDelimited that array holds the backslash and the letter
        /// t, and Split then breaks on either character.
        /// </summary>
        private string getDelimiter(FileType fileType)
            {
            string strResult = "";

            switch (fileType)
                {
                case FileType.CSV:
                    strResult = ",";
                    break;

                case FileType.TabDelimited:
                    strResult = @"\t";
                    break;
                }

            charDelimiter = strResult.ToCharArray();

            return strResult;
            }
        #endregion

        #region InitializeProgressBar
        /// <summary>
        /// Resets the bar to its minimum and brings it to the front so that a new run starts from
        /// empty.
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
        #endregion

        #region UpdateProgressBar
        /// <summary>
        /// Wraps to the minimum when full, so a long import keeps the bar moving: with 0 to 100 in
        /// steps of 1, the update after the value reaches 100 sets it to 0 and then steps to 1.
        /// Application.DoEvents lets the repaint show while the import holds the UI thread, which
        /// also lets other UI handlers run in the middle of an import.
        /// </summary>
        private void UpdateProgressBar(string description)
            {
            if (progressBar != null)
                {
                if (progressBar.Value == progressBar.Maximum)
                    {
                    progressBar.Value = progressBar.Minimum;
                    }

                progressBar.PerformStep();
                labelCurrentProcess.Text = description;

                progressBar.Refresh();
                labelCurrentProcess.Refresh();
                labelCurrentProcess.Parent.Refresh();
                progressBar.Parent.Refresh();
                }

            Application.DoEvents();
            }
        #endregion

        #region TerminateProgressBar
        /// <summary>
        /// Leaves the bar full and the label empty once an import ends.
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

        #region getEmbeddedImage
        private string getEmbeddedImage(Bitmap image)
            {
            string strResult = "";

            return strResult;
            }
        #endregion

        #region getEmbeddedImage
        /// <summary>
        /// Writes the image to a file under C:\temp whose name carries a random number from 0 to
        /// 99999, then encodes that file through EncodeResource. Image.Save throws if that folder
        /// does not exist; a null image gives an empty string.
        /// </summary>
        private string getEmbeddedImage(Image image)
            {
            string strResult = "";

            if (image != null)
                {
                CommonFormFunctions commonFunctions = new CommonFormFunctions();

                Random rnd = new Random();
                int intRnd = rnd.Next(100000);
                rnd = null;

                string strFileName = @"C:\temp\tempimage" + intRnd + ".gif"; 
                image.Save(strFileName);

                strResult = commonFunctions.EncodeResource(strFileName, "System.Image");
                commonFunctions = null;
                }

            return strResult;
            }
        #endregion

        #region isNumber
        /// <summary>
        /// Reports whether Convert.ToInt32 accepts the text: "42" is true, while "4.2" and
        /// "3000000000" are false because they throw format and overflow errors.
        /// </summary>
        private bool isNumber(string strNumber)
            {
            try
                {
                int intNumber = Convert.ToInt32(strNumber);
                return true;
                }
            catch
                {
                return false;
                }
            }
        #endregion

        #region LoadFavoritesFromFolder
        /// <summary>
        /// Runs ProcessFolder on each immediate subfolder; ProcessFolder calls back here for deeper
        /// levels, so the whole tree is covered. Returns the last subfolder's result, or false when
        /// there are no subfolders.
        /// </summary>
        public bool LoadFavoritesFromFolder(DirectoryInfo directoryInfo)
            {
            bool bolResult = false;

            DirectoryInfo[] infoDirectoriesArray = directoryInfo.GetDirectories();
            foreach(DirectoryInfo infoDirectory in infoDirectoriesArray)
                {
                bolResult = ProcessFolder(infoDirectory);
                }

            return bolResult;
            }
        #endregion

        #region LoadFavoritesFromPath
        /// <summary>
        /// Imports the .url shortcut files of one folder, without recursion, as websites linked to
        /// categoryItemID. Each file name without its extension becomes the website name:
        /// "Weather.url" is added as "Weather" with the URL read from its InternetShortcut section.
        /// Returns the last add or link result, and false when the folder is missing or nothing new
        /// is added.
        /// </summary>
        public bool LoadFavoritesFromPath(string path, int categoryItemID)
            {
            bool bolResult = false;

            if (this.IsExistingFolder(path))
                {
                CommonFormFunctions commonFunctions = new CommonFormFunctions();

                DirectoryInfo infoDirectory = new DirectoryInfo(path);

                FileInfo[] infoFilesArray = infoDirectory.GetFiles("*.url");

                foreach(FileInfo infoFile in infoFilesArray)
                    {
                        string strName = Path.GetFileNameWithoutExtension(infoFile.Name);

                        IniFile ini = new IniFile(infoFile.FullName);
                        string strUrl = ini.IniReadValue("InternetShortcut", "URL");
                        string strDescription = "";
                        int intRatingID = 0;

                        string strImageFileName = ini.IniReadValue("InternetShortcut", "IconFile");
                        string strEmbeddedImage = commonFunctions.EncodeResource(strImageFileName,"System.Image");

                        // An icon that cannot be decoded is dropped, and both its file name and
                        // its encoded text are cleared so that the website is stored without an
                        // image.
                        bool bolIsValidImage = isValidImage(strEmbeddedImage);

                        if (!bolIsValidImage)
                            {
                            strImageFileName = "";
                            strEmbeddedImage = "";
                            }

                        // This overload checks the name across all websites, so a name already
                        // present anywhere is neither added nor linked to this category item
                        // again.
                        if (!this.WebsiteExists(categoryItemID, strName))
                            {
                            UpdateProgressBar("Adding " + strName + " ... ");

                            bolResult = this.AddWebsite(strName, strUrl, strDescription, intRatingID, strImageFileName, strEmbeddedImage);

                            if (bolResult)
                                {
                                // The new website's ID is read back by name; the link is made only
                                // when a non-zero ID is found.
                                int websiteID = this.FindWebsite(strName);

                                if (websiteID != 0)
                                    {
                                    bolResult = this.AddModuleItemCategoryItem(websiteID, categoryItemID);
                                    }
                                }
                            }
                    }

                commonFunctions = null;
                }

            return bolResult;
            }

        #endregion

        #endregion

        #region ProcessFolder
        /// <summary>
        /// Turns one folder into a category item, reusing an existing item of the same name,
        /// imports its shortcuts and then recurses into its subfolders. Folders are matched by name
        /// only, so two folders with the same name anywhere share one category item. A null folder
        /// or one without a parent, such as a drive root, returns false; otherwise the method
        /// returns true.
        /// </summary>
        public bool ProcessFolder(DirectoryInfo directoryInfo)
            {
            bool bolResult = false;
            int intCategoryItemID = 0;

            DirectoryInfo infoDirectory = directoryInfo;
            if (infoDirectory != null)
                {
                string strName = infoDirectory.Name;
                string strPath = infoDirectory.FullName;
                DirectoryInfo infoParentDirectory = infoDirectory.Parent;

                if (infoParentDirectory != null)
                    {
                    string strParentName = infoParentDirectory.Name;

                    int intCategoryItemCatID = this.GetCategoryItem(currentCategoryID, strName);

                    if (intCategoryItemCatID == 0)
                        {
                        UpdateProgressBar("Adding " + strName + " ... ");

                        string strDescription = "";
                        string strImageFileName = "";
                        string strEmbeddedImage = "";

                        // The parent is looked up by the parent folder's name; for
                        // Favorites\Work\Tools, "Work" is added before "Tools", so "Tools"
                        // receives the ID of "Work" as its parent.
                        bolResult = AddCategoryItem(strName, strDescription, strImageFileName, strEmbeddedImage, strParentName);

                        if (bolResult)
                            {
                            intCategoryItemID = GetCategoryItem(currentCategoryID, strName);
                            }
                        }

                    else
                        {
                        intCategoryItemID = intCategoryItemCatID;
                        bolResult  = true;
                        }

                    if (bolResult)
                        {
                        LoadFavoritesFromPath(strPath, intCategoryItemID);
                        }

                    // The second LoadFavoritesFromPath call after the recursion adds nothing for
                    // names already imported, because existing website names are skipped.
                    if (infoDirectory.GetDirectories().Length > 0)
                        {
                        LoadFavoritesFromFolder(infoDirectory);
                        LoadFavoritesFromPath(strPath, intCategoryItemID);
                        }

                    bolResult = true;
                    }

                }

            return bolResult;
            }
        #endregion

        #region GetCategoryID
        /// <summary>
        /// Looks the category up by name in the cached categories table and returns its ID, or 0
        /// when no row matches.
        /// </summary>
        public int GetCategoryID(string categoryName)
            {
            int intResult = 0;

            Categories categoryInfo = new Categories();

            if (categoriesDataTable == null)
                {
                categoriesDataTable = categoryInfo.Load();
                }

            DataRow row = categoryInfo.Find(categoriesDataTable, categoryName);

            if (row != null)
                {
                intResult = Convert.ToInt32(row[categoryInfo.FIELD_CATEGORYID].ToString());
                }

            row = null;
            categoryInfo = null;

            return intResult;
            }
        #endregion

        #region AddCategoryItem
        /// <summary>
        /// Adds a category item under currentCategoryID unless one with the same name is already in
        /// the table; returns true in both cases. The parent is resolved by name at this moment, so
        /// a parent not yet added gives parent ID 0. The row stays in memory until
        /// SaveCategoryItems.
        /// </summary>
        public bool AddCategoryItem(string name, string description, string imageFileName, string embeddedImage, string parentName)
            {
            bool bolResult = false;

            if (!this.CategoryItemExists(name))
                {
                int intCategoryItemParentID = GetCategoryItem(currentCategoryID, parentName);

                CategoryItems categoryItemInfo = new CategoryItems();
                categoryItemInfo.Add(categoryItemsDataTable, currentCategoryID, name, description, intCategoryItemParentID, DateTime.Now, imageFileName, embeddedImage);
                categoryItemInfo = null;

                bolResult = true;
                }

            else
                {
                bolResult = true;
                }

            return bolResult;
            }
        #endregion

        #region CategoryItemExists
        public bool CategoryItemExists(string name)
            {
            bool bolResult = false;
            int intCategoryItemID = 0;

            intCategoryItemID = this.GetCategoryItem(currentCategoryID, name);

            if (intCategoryItemID > 0)
                {
                bolResult = true;
                }

            return bolResult;
            }
        #endregion

        #region GetCategoryItem
        /// <summary>
        /// Searches only categoryItemsDataTable, which holds the rows loaded for currentCategoryID
        /// plus the rows added since, and returns the matching ID or 0 when no row has that name.
        /// </summary>
        public int GetCategoryItem(int categoryID, string categoryItemName)
            {
            int intResult = 0;

            CategoryItems categoryItemInfo = new CategoryItems();
            DataRow row = categoryItemInfo.Find(categoryItemsDataTable, categoryItemName);

            if (row != null)
                {
                intResult = Convert.ToInt32(row[categoryItemInfo.FIELD_CATEGORYITEMID].ToString());
                }

            row = null;
            categoryItemInfo = null;

            return intResult;
            }
        #endregion

        #region setCategoryItemData
        /// <summary>
        /// Reads the name from index 0, the description from 2, the parent name from 4 and the
        /// image fields from 5 and 6; indexes 1 and 3 are not used for category items.
        /// </summary>
        private bool setCategoryItemData(string[] textArray)
            {
            bool bolResult = false;

            string strName = textArray[0];
            string strDescription = textArray[2];
            string strParentName = textArray[4];
            string strImageFileName = textArray[5];
            string strEmbeddedImage = textArray[6];

            UpdateProgressBar("Adding " + strName + " ... ");

            bolResult = this.AddCategoryItem(strName, strDescription, strImageFileName, strEmbeddedImage, strParentName);

            return bolResult;
            }
        #endregion

        #region AddWebsite
        /// <summary>
        /// Adds a website unless its name is already in websitesDataTable; returns true in both
        /// cases. Websites.Add takes the description as its last argument.
        /// </summary>
        public bool AddWebsite(string name, string url, string description, int ratingID, string imageFileName, string embeddedImage)
            {
            bool bolResult = false;

            if (!this.WebsiteExists(name))
                {
                Websites websiteInfo = new Websites();
                websiteInfo.Add(websitesDataTable, name, url, ratingID, imageFileName, embeddedImage, description);
                websiteInfo = null;

                bolResult = true;
                }

            else
                {
                bolResult = true;
                }

            return bolResult;
            }
        #endregion

        #region FindWebsite
        public int FindWebsite(string websiteName)
            {
            int intResult = 0;

            Websites websiteInfo = new Websites();
            DataRow row = websiteInfo.Find(websitesDataTable, websiteName);

            if (row != null)
                {
                intResult = Convert.ToInt32(row[websiteInfo.FIELD_WEBSITEID].ToString());
                }

            websiteInfo = null;

            return intResult;
            }

        /// <summary>
        /// Takes the websites of one category item and returns the ID of the first whose name
        /// matches exactly and with the same case; no rows or no match gives 0.
        /// </summary>
        public int FindWebsite(int categoryItemID, string websiteName)
        {
            int intResult = 0;

            Websites websiteInfo = new Websites();
            DataRow[] rowArray = websiteInfo.FindByCategoryItem(websitesDataTable, categoryItemID);

            if (rowArray != null)
                {
                if (rowArray.Length > 0)
                    {
                    foreach (DataRow row in rowArray)
                        {
                    
                        string strWebsiteName = row[websiteInfo.FIELD_WEBSITENAME].ToString();
                        if (strWebsiteName == websiteName)
                            {
                            intResult = Convert.ToInt32(row[websiteInfo.FIELD_WEBSITEID].ToString());
                                break;
                            }

                        }
                    }
                }

            websiteInfo = null;

            return intResult;
        }
        #endregion

        #region WebsiteExists
        public bool WebsiteExists(string websiteName)
            {
            bool bolResult = false;
            int intWebsiteID = 0;

            intWebsiteID = this.FindWebsite(websiteName);

            if (intWebsiteID > 0)
                {
                bolResult = true;
                }

            return bolResult;
            }

        /// <summary>
        /// Looks up by name alone through FindWebsite, so it gives the same answer as the
        /// one-argument form.
        /// </summary>
        public bool WebsiteExists(int categoryItemID, string websiteName)
            {
            bool bolResult = false;
            int intWebsiteID = 0;

            intWebsiteID = this.FindWebsite(websiteName);

            if (intWebsiteID > 0)
                {
                bolResult = true;
                }

            return bolResult;
            }
        #endregion

        #region setWebsiteData
        /// <summary>
        /// Field layout: name, URL, description, rating name, category item name, image file name,
        /// embedded image. An unknown rating gives rating ID 0, and a category name not yet in the
        /// table makes the link with category item ID 0.
        /// </summary>
        public bool setWebsiteData(String[] textArray)
            {
            bool bolResult = false;

            string strName = textArray[0];
            string strUrl = textArray[1];
            string strDescription = textArray[2];
            string strRatingName = textArray[3];
            int intRatingID = GetRatingID(strRatingName);
            string strCategoryItemName = textArray[4];
            string strImageFileName = textArray[5];
            string strEmbeddedImage = textArray[6];

            UpdateProgressBar("Adding " + strName + " ... ");

            bolResult = this.AddWebsite(strName, strUrl, strDescription, intRatingID, strImageFileName, strEmbeddedImage);

            int intCategoryItemID = this.GetCategoryItem(currentCategoryID, strCategoryItemName);
            int intWebsiteID = this.FindWebsite(strName);

            bolResult = this.AddModuleItemCategoryItem(intWebsiteID, intCategoryItemID);

            return bolResult;
            }
        #endregion

        #region AddModuleItemCategoryItem
        /// <summary>
        /// Adds a link row for the pair unless it already exists, and returns true either way.
        /// ModuleItemCategoryItems.Add takes the category item ID before the module and website
        /// IDs.
        /// </summary>
        public bool AddModuleItemCategoryItem(int moduleItemID, int categoryItemID)
            {
            bool bolResult = false;

            if (!this.ModuleItemCategoryItemExists(moduleItemID, categoryItemID))
                {
                ModuleItemCategoryItems moduleItemCategoryItemInfo = new ModuleItemCategoryItems();
                moduleItemCategoryItemInfo.Add(moduleItemCategoryItemsDataTable, categoryItemID, currentModuleID, moduleItemID);
                moduleItemCategoryItemInfo = null;

                bolResult = true;
                }

            else
                {
                bolResult = true;
                }

            return bolResult;
            }
        #endregion

        #region FindModuleItemCategoryItem
        /// <summary>
        /// Returns the link row's ID for the exact website and category item pair, or 0 when there
        /// is none.
        /// </summary>
        public int FindModuleItemCategoryItem(int moduleItemID, int categoryItemID)
            {
            int intResult = 0;

            ModuleItemCategoryItems moduleItemCategoryInfo = new ModuleItemCategoryItems();
            DataRow row = moduleItemCategoryInfo.Find(moduleItemCategoryItemsDataTable, moduleItemID, categoryItemID);

            if (row != null)
                {
                intResult = Convert.ToInt32(row[moduleItemCategoryInfo.FIELD_MODULEITEMCATEGORYITEMID].ToString());
                }

            moduleItemCategoryInfo = null;

            return intResult;
            }
        #endregion

        #region ModuleItemCategoryItemExists
        public bool ModuleItemCategoryItemExists(int moduleItemID, int categoryItemID)
            {
            bool bolResult = false;
            int intModuleItemCategoryItemID = 0;

            intModuleItemCategoryItemID = this.FindModuleItemCategoryItem(moduleItemID, categoryItemID);

            if (intModuleItemCategoryItemID > 0)
                {
                bolResult = true;
                }

            return bolResult;
            }
        #endregion

        #region GetRatingID
        /// <summary>
        /// Resolves a rating name to its ID using a table cached on first use; an unknown name
        /// gives 0.
        /// </summary>
        public int GetRatingID(string ratingName)
            {
            int intResult = 0;

            Ratings ratingInfo = new Ratings();

            if (ratingsDataTable == null)
                {
                ratingsDataTable = ratingInfo.LoadByModule(currentModuleID);
                }

            DataRow row = ratingInfo.Find(ratingsDataTable, ratingName);

            if (row !=  null)
                {
                intResult = Convert.ToInt32(row[ratingInfo.FIELD_RATINGID].ToString());
                }

            row = null;
            ratingInfo = null;

            return intResult;
            }
        #endregion

        #region Save
        /// <summary>
        /// Writes category items, then links, then websites. The first two results are overwritten
        /// because their methods return false whatever happens, so Save returns only what
        /// Websites.Save reports.
        /// </summary>
        public bool Save()
            {
            bool bolResult = false;

            bolResult = this.SaveCategoryItems();
            bolResult = this.SaveModuleItemCategoryItems();
            bolResult = this.SaveWebsites();

            return bolResult;
            }

        public bool SaveCategoryItems()
            {
            bool bolResult = false;

            UpdateProgressBar("Saving Categories ... ");

            CategoryItems categoryItemInfo = new CategoryItems();
            categoryItemInfo.Save(categoryItemsDataTable);
            categoryItemInfo = null;

            return bolResult;
            }

        public bool SaveModuleItemCategoryItems()
            {
            bool bolResult = false;

            UpdateProgressBar("Saving Website Categories ... ");

            ModuleItemCategoryItems moduleItemCategoryItemInfo = new ModuleItemCategoryItems();
            moduleItemCategoryItemInfo.Save(moduleItemCategoryItemsDataTable);
            moduleItemCategoryItemInfo = null;

            return bolResult;
            }

        public bool SaveWebsites()
            {
            bool bolResult = false;

            UpdateProgressBar("Saving Websites ... ");

            Websites websiteInfo = new Websites();
            bolResult = websiteInfo.Save(websitesDataTable);
            websiteInfo = null;

            return bolResult;
            }
        #endregion

        #region isValidImage
        /// <summary>
        /// Decodes the text into an image and tries to add it to currentImageList; an image the
        /// list accepts counts as valid, and an empty string counts as invalid.
        /// </summary>
        private bool isValidImage(string embeddedImage)
            {
            bool bolResult = false;

            if (embeddedImage != "")
                {
                CommonFormFunctions commonFunctions = new CommonFormFunctions();
                Image image = commonFunctions.GetDecodedImage(embeddedImage);

                try
                    {
                    currentImageList.Images.Add(image);
                    bolResult = true;
                    }
                catch (Exception ex)
                    {
                    string msg = ex.Message;
                    string stackTrace = ex.StackTrace;

                    bolResult = false;
                    }

                commonFunctions = null;
                }

            else
                {
                bolResult = false;
                }

            return bolResult;
            }
        #endregion

        #region replaceSpecialCharacters
        /// <summary>
        /// Rejoins the first pair of double quotes only. For Docs,"Tools, misc",x the quoted part
        /// becomes Toolsx;x misc, the split gives Docs, Toolsx;x misc and x, and the marker is
        /// turned back into ", ". A line with fewer than two quotes returns the array unchanged;
        /// later quoted fields stay split.
        /// </summary>
        private string[] replaceSpecialCharacters(string[] textArray, string text)
            {
            string[] strResult = textArray;

            if (text.IndexOf("\"") != -1 && text.IndexOf("\"", text.IndexOf("\"") + 1) != -1)
                {
                string strText = text;
                int intStart = strText.IndexOf("\"");
                int intEnd = strText.IndexOf("\"", intStart + 1);

                string strSubString = strText.Substring(intStart, (intEnd - intStart) + 1);

                strText = strText.Replace(strSubString, strSubString.Replace("\"", "").Replace(",", "x;x"));
                strResult = strText.Split(charDelimiter);

                for (int i = 0; i < strResult.Length; i++)
                    {
                    if (strResult[i].IndexOf("x;x") != -1)
                        {
                        strResult[i] = strResult[i].Replace("x;x", ",");
                        }
                    }

                }

            return strResult;
            }
        #endregion

        #region getTextFromArray
        /// <summary>
        /// Strips quotes, marks backslash-comma pairs with x;x, and appends the delimiter after
        /// each field, so "a" and "b" joined with a comma give "a,b," with a trailing delimiter.
        /// </summary>
        private string getTextFromArray(string[] textArray)
            {
            string strResult = "";

            foreach (string str in textArray)
                {
                strResult += str.Replace("\"","").Replace(@"\,","x;x") + delimiter;
                }

            return strResult;
            }
        #endregion

        #region GetDefaultDirectory
        /// <summary>
        /// Virtual, so derived managers can supply another default; returns an empty string when no
        /// system preference is available.
        /// </summary>
        public virtual string GetDefaultDirectory()
            {
            string strResult = "";

            if (this.currentModule != null)
                {
                if (this.currentModule.systemPreference != null)
                    {
                    strResult = this.currentModule.systemPreference.DefaultDirectory;
                    }
                }

            return strResult;
            }
        #endregion

        #region GetLastDirectory
        public string GetLastDirectory()
            {
            string strResult = "";

            if (this.currentModule != null)
                {
                if (this.currentModule.modulePreference != null)
                    {
                    strResult = this.currentModule.modulePreference.LastDirectory_ImportExport;
                    }
                }

            return strResult;
            }

        #endregion

        #region SetLastDirectory
        /// <summary>
        /// Accepts a multi-select result separated by commas and keeps only the first path, then
        /// cuts it at the last backslash: "C:\a\x.csv,C:\a\y.csv" gives "C:\a", which is saved at
        /// once to the module preferences. A null argument makes IndexOf throw.
        /// </summary>
        public void SetLastDirectory(string newDirectoryName)
            {
            if (this.currentModule != null)
                {
                if (this.currentModule.modulePreference != null)
                    {
                    string strNewDirectoryName = newDirectoryName;
                    string strDelimiter = ",";

                    if (newDirectoryName.IndexOf(strDelimiter) != -1)
                        {
                        char[] delimiter = strDelimiter.ToCharArray();
                        string[] array = newDirectoryName.Split(delimiter);
                        strNewDirectoryName = array[0];
                        }

                    strNewDirectoryName = this.GetDirectoryFromFileName(strNewDirectoryName);

                    this.currentModule.modulePreference.LastDirectory_ImportExport = strNewDirectoryName;
                    this.currentModule.modulePreference.Save();
                    }

                }

            }
        #endregion

        #region GetDirectoryFromFileName
        /// <summary>
        /// Cuts at the last backslash only, so "C:\data\list.csv" gives "C:\data", while a path
        /// with forward slashes or no separator gives an empty string.
        /// </summary>
        public string GetDirectoryFromFileName(string filePath)
            {
            string strResult = "";

            if (filePath != "")
                {
                int intPos = filePath.LastIndexOf("\\");

                if (intPos >= 0)
                    {
                    strResult = filePath.Substring(0, intPos);
                    }

                }

            return strResult;
            }
        #endregion

        #region deleteFile
        /// <summary>
        /// Deletes the file if it exists and returns true whether or not there was anything to
        /// delete.
        /// </summary>
        private bool deleteFile(string filePath)
            {
            bool bolResult = false;

            FileFunctions fileFunctions = new FileFunctions();

            if (fileFunctions.IsExistingFile(filePath))
                {
                fileFunctions.DeleteFile(filePath);
                }

            bolResult = true;

            fileFunctions = null;

            return bolResult;
            }
        #endregion

        #region OpenFileDialog
        /// <summary>
        /// Opens a multi-select dialog with "csv" as the default extension and the saved
        /// import/export directory, and returns the selected paths joined by commas. With
        /// "C:\data\a.csv,C:\data\b.csv", DialogHelper takes the folder of the first file, and
        /// SetLastDirectory then keeps the text before that folder's last backslash.
        /// </summary>
        public string OpenFileDialog(string title, string filter)
            {
            CommonOpenDialogFunctions functions = new CommonOpenDialogFunctions(currentModule);
            DialogHelper helper = new DialogHelper(this.currentModule);

            string strFileExtension = "csv";
            string strFileFilter = GetLastDirectory(); //get directory from prefs
            bool bolMultiSelect = true;

            string strFiles = functions.OpenAFileDialog(title, strFileExtension, strFileFilter, filter, bolMultiSelect);
            
            string strDelimiter = ",";
            char[] delimiter = strDelimiter.ToCharArray();
            string[] files = strFiles.Split(delimiter);

            string strFolder = helper.GetDirectoryFromFileName(files[0]);
            SetLastDirectory(strFolder);

            functions = null;
            helper = null;

            return strFiles;
            }
        #endregion

        #region SetDataTables
        public bool SetDataTables(BrowserType browserType)
            {
            bool bolResult = false;

            switch (browserType)
                {
                case BrowserType.InternetExplorer:
                    break;

                case BrowserType.Safari:
                    break;

                case BrowserType.Firefox:
                    break;

                case BrowserType.Chrome:
                    break;
                }

            bolResult = true;

            return bolResult;
            }
        #endregion

        #region getNewName
        /// <summary>
        /// Builds "New Imported " plus a list label and, if that name is taken, tries suffixes 1 to
        /// 999 in order: when the base name and " 1" exist, " 2" is returned. If all are taken the
        /// base name is returned, and types other than Firefox and Safari get "New Imported "
        /// alone.
        /// </summary>
        private string getNewName(BrowserType browserType)
            {
            string strResult = "New Imported ";
            bool bolUnique = false;

            switch (browserType)
                {
                case BrowserType.Firefox:
                    {
                    strResult += "Inventory List";
                    bolUnique = isUniqueName(browserType, strResult);

                    if (!bolUnique)
                        {
                        for (int intX = 1; intX < 1000; intX++)
                            {
                            string strTemp = strResult + " " + intX.ToString();
                            bolUnique = isUniqueName(browserType, strTemp);

                            if (bolUnique)
                                {
                                strResult = strTemp;
                                break;
                                }
                            }
                        }
                    }
                    break;

                case BrowserType.Safari:
                    {
                    strResult += "Favorites List";
                    bolUnique = isUniqueName(browserType, strResult);

                    if (!bolUnique)
                        {
                        for (int intX = 1; intX < 1000; intX++)
                            {
                            string strTemp = strResult + " " + intX.ToString();
                            bolUnique = isUniqueName(browserType, strTemp);

                            if (bolUnique)
                                {
                                strResult = strTemp;
                                break;
                                }
                            }
                        }
                    }
                    break;
                }

            return strResult;
            }
        #endregion

        #region isUniqueName
        /// <summary>
        /// Checks the name with the one-argument Find overloads, which take no DataTable: website
        /// names for Firefox and category item names for Safari. Any other type gives false.
        /// </summary>
        private bool isUniqueName(BrowserType browserType, string name)
            {
            bool bolResult = false;

            switch (browserType)
                {
                case BrowserType.Firefox:
                    {
                    Websites moduleItemInfo = new Websites();
                    DataRow row = moduleItemInfo.Find(name);

                    if (row == null)
                        {
                        bolResult = true;
                        }

                    moduleItemInfo = null;
                    }
                    break;

                case BrowserType.Safari:
                    {
                    CategoryItems categoryItemInfo = new CategoryItems();
                    DataRow row = categoryItemInfo.Find(name);

                    if (row == null)
                        {
                        bolResult = true;
                        }

                    categoryItemInfo = null;
                    }
                    break;
                }

            return bolResult;
            }
        #endregion

        #region formatDate
        /// <summary>
        /// Builds month/day/year without zero padding, so month 7 and day 3 give "7/3/" followed by
        /// the year.
        /// </summary>
        public string formatDate(DateTime dateTime)
            {
            string strMonth = dateTime.Month.ToString();
            string strDay = dateTime.Day.ToString();
            string strYear = dateTime.Year.ToString();

            string strDate = strMonth + "/" + strDay + "/" + strYear;

            return strDate;
            }

        #endregion

        #region DisplayMessage
        /// <summary>
        /// Shows the message through CommonFormFunctions.MsgBox with an empty caption; an empty
        /// message shows nothing and returns Cancel.
        /// </summary>
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
            {
            DialogResult dlgResult = DialogResult.Cancel;

            if (message != "")
                {
                CommonFormFunctions functions = new CommonFormFunctions();
                dlgResult = functions.MsgBox(null, message, "", messageBoxButtons);
                functions = null;
                }

            return dlgResult;
            }
        #endregion

        #region MsgBox
        public void MsgBox(string message)
            {
            CommonFormFunctions functions = new CommonFormFunctions();
            functions.MsgBox(null, message, "", MessageBoxButtons.OK);
            functions = null;
            }
        #endregion

        #region GetProgramName
        public string GetProgramName()
            {
            string strProgramName = "";

            if (this.currentModule != null)
                {
                if (this.currentModule.moduleConfig_Module != null)
                    {
                    strProgramName = this.currentModule.moduleConfig_Module.ProgramName;
                    }
                }

            return strProgramName;
            }
        #endregion

        #region GetModuleDataRow
        /// <summary>
        /// Returns whatever Modules.Find gives for the ID, without checking it.
        /// </summary>
        public DataRow GetModuleDataRow(int moduleID)
            {
            MCDAO.Modules moduleConfigInfo = new MCDAO.Modules();
            DataRow row =  moduleConfigInfo.Find(moduleID);

            moduleConfigInfo = null;

            return row;
            }

        #endregion

        #region GetModuleName
        /// <summary>
        /// Returns the configured module name, or an empty string when no module row matches the
        /// ID.
        /// </summary>
        public string GetModuleName(int moduleID)
            {
            string strResult = "";

            MCDAO.Modules moduleConfigInfo = new MCDAO.Modules();
            DataRow row =  moduleConfigInfo.Find(moduleID);

            if (row != null)
                {
                strResult = row[moduleConfigInfo.FIELD_MODULENAME].ToString();
                }

            moduleConfigInfo = null;

            return strResult;
            }

        #endregion

        #region GetModuleDescription
        /// <summary>
        /// Returns the configured module description, or an empty string when no module row matches
        /// the ID.
        /// </summary>
        public string GetModuleDescription(int moduleID)
            {
            string strResult = "";

            MCDAO.Modules moduleConfigInfo = new MCDAO.Modules();
            DataRow row =  moduleConfigInfo.Find(moduleID);

            if (row != null)
                {
                strResult = row[moduleConfigInfo.FIELD_MODULEDESCRIPTION].ToString();
                }

            moduleConfigInfo = null;

            return strResult;
            }
        #endregion

        #endregion

        }
    }
