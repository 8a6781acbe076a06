/*
 * Writes inventory or wish-list project entries to a comma- or tab-separated text file: one
 * heading row, then data rows. ExportFile picks the delimiter and the output path, saves the
 * heading row, then walks the entries loaded for the chosen source. For each entry it gathers the
 * project, its ratings, its size, its list, its keywords and its category items through lookup
 * methods, each returning a string array indexed by the constants below. Each data row is appended
 * to the file as soon as it is built. Ratings, sizes, lists and category items write their full
 * details only the first time a name appears, and instance strings remember which names are
 * already written. The remaining public methods are dialog, preference, message and progress
 * helpers for the calling form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.ExportController
{
    /// <summary>
    /// Holds per-export state: the delimiter, the strings of names already written, and the lazily
    /// loaded lookup tables. The class never clears the name strings or the cached tables. A second
    /// ExportFile call on the same instance therefore treats names written by an earlier export as
    /// already written.
    /// </summary>
    public class ExportManager
    {
        #region Constants

        /// <summary>
        /// Chooses both the separator (comma or tab) and the output extension (.csv or .txt).
        /// getDelimiter and getNewExtension each map the two values.
        /// </summary>
        public enum FileType
        {
            CSV,
            TabDelimited
        }

        /// <summary>
        /// Picks which entry table, heading row and list table an export uses. ExportFile and
        /// addColumnHeadings send any value other than MyInventoryProjects down the wish-list
        /// branch.
        /// </summary>
        public enum SourceType
        {
            MyInventoryProjects,
            MyWishListProjects
        }

        #endregion

        #region Controller Level Variables

        /// <summary>
        /// Category name that GetModuleItemCategoryItemArray resolves to an id before walking
        /// category item parents.
        /// </summary>
        private readonly string CATEGORYNAME_PROJECTS = "Projects";

        #region MyInventoryProjects/MyWishListProjects/ListProject Fields

        /// <summary>
        /// Slots of the string array built by GetListProjectArray. The array length is the
        /// ISDELETED index plus one, so that index must stay the highest; a new field placed after
        /// it also needs the sizing there changed.
        /// </summary>
        private readonly int LISTPROJECTINDEX_LISTPROJECTID = 0;
        private readonly int LISTPROJECTINDEX_LISTPROJECTPROJECTID = 1;
        private readonly int LISTPROJECTINDEX_LISTPROJECTAMOUNT = 2;
        private readonly int LISTPROJECTINDEX_LISTPROJECTPROJECTSIZEID = 3;
        private readonly int LISTPROJECTINDEX_LISTPROJECTRATINGID = 4;
        private readonly int LISTPROJECTINDEX_LISTPROJECTLISTID = 5;
        private readonly int LISTPROJECTINDEX_LISTPROJECTDESCRIPTION = 6;
        private readonly int LISTPROJECTINDEX_LISTPROJECTLASTUPDATED = 7;
        private readonly int LISTPROJECTINDEX_LISTPROJECTISDELETED = 8;

        #endregion

        #region Projects Fields

        /// <summary>
        /// Slots of GetProjectArray's result. Slots 1 and 5 are never filled and stay null. The
        /// array length is the rating-id index plus one, so that index must stay the last.
        /// </summary>
        private readonly int PROJECTINDEX_PROJECTNAME = 0;
        private readonly int PROJECTINDEX_PROJECTDESCRIPTION = 2;
        private readonly int PROJECTINDEX_PROJECTIMAGEFILENAME = 3;
        private readonly int PROJECTINDEX_PROJECTEMBEDDEDIMAGE = 4;
        private readonly int PROJECTINDEX_PROJECTRATINGID = 6;

        #endregion

        #region Ratings Fields

        /// <summary>
        /// Slots of GetRatingArray's result, sized by the embedded-image index plus one. All four
        /// stay null when the rating id finds no row.
        /// </summary>
        private readonly int RATINGINDEX_RATINGNAME = 0;
        private readonly int RATINGINDEX_RATINGVALUE = 1;
        private readonly int RATINGINDEX_RATINGIMAGEFILENAME = 2;
        private readonly int RATINGINDEX_RATINGEMBEDDEDIMAGE = 3;

        #endregion

        #region CategoryItems Fields

        /// <summary>
        /// Slots used by the single-item array from GetCategoryItemArray and by the second
        /// dimension of GetModuleItemCategoryItemArray's table. Both are sized by the parent-name
        /// index plus one. Only the table writes the link slot; in the single-item array it stays
        /// null.
        /// </summary>
        private readonly int CATEGORYITEMINDEX_CATEGORYITEMNAME = 0;
        private readonly int CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION = 1;
        private readonly int CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME = 2;
        private readonly int CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE = 3;
        private readonly int CATEGORYITEMINDEX_CATEGORYITEMLINK = 4;
        private readonly int CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME = 5;

        #endregion

        #region Lists Fields

        /// <summary>
        /// Slots of GetListArray's result, sized by the embedded-image index plus one.
        /// </summary>
        private readonly int LISTINDEX_LISTNAME = 0;
        private readonly int LISTINDEX_LISTNOTES = 1;
        private readonly int LISTINDEX_LISTSORT = 2;
        private readonly int LISTINDEX_LISTIMAGEFILENAME = 3;
        private readonly int LISTINDEX_LISTEMBEDDEDIMAGE = 4;

        #endregion

        private const string MODULENAME = "ExportManager.cs";
        private readonly ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// Must be set before ExportFile, because the data methods read its module id directly to
        /// load entries, links and keywords. The preference and program-name helpers check it for
        /// null and return empty strings without it.
        /// </summary>
        public easyModule currentModule;
        /// <summary>
        /// Set by ExportFile before any heading or row is built. Every column separator and every
        /// key in the name strings below uses it, so it must stay the same for the whole export.
        /// </summary>
        private string delimiter;
        /// <summary>
        /// Running list of size names already written with full details, each name followed by the
        /// delimiter; after the sizes Small and Large it reads Small,Large, for a CSV export. A
        /// later row whose name plus delimiter is found in the string writes the name but leaves
        /// the detail cells empty.
        /// </summary>
        private string includedProjectSizeNames = "";
        private string includedCategoryItemNames = "";
        /// <summary>
        /// Shared by the project's own rating and the entry's rating. A rating whose details were
        /// written in either column is written without details in both afterwards.
        /// </summary>
        private string includedRatingNames = "";
        /// <summary>
        /// The wish-list and inventory list names are kept in separate strings; an export reads
        /// only the one for its source.
        /// </summary>
        private string includedWishlistListNames = "";
        private string includedInventoryListNames = "";
        /// <summary>
        /// Category whose items GetCategoryItem loads on its first call. It starts at 0 and must be
        /// set before that call: the loaded table is cached and is not reloaded when this value
        /// changes later.
        /// </summary>
        public int currentCategoryID;
        /// <summary>
        /// Caches filled on first use by GetRatingName, GetCategoryID and GetCategoryItem, then
        /// reused for the life of the instance.
        /// </summary>
        private DataTable ratingsDataTable;
        private DataTable categoriesDataTable;
        private DataTable categoryItemsDataTable;
        /// <summary>
        /// Both controls stay null when the one-argument constructor is used. The progress methods
        /// check for null, so the export then runs without visible progress.
        /// </summary>
        private readonly ProgressBar progressBar;
        private readonly Label labelCurrentProcess;
        public string errorMessage;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds a manager without progress controls. UpdateProgressBar then only processes
        /// pending window messages.
        /// </summary>
        public ExportManager(easyModule currentmodule) => currentModule = currentmodule;

        /// <summary>
        /// Builds a manager that reports progress to the given bar and label. The manager only
        /// reads and sets their properties.
        /// </summary>
        public ExportManager(ProgressBar progressbar, Label labelcurrentprocess, easyModule currentmodule)
        {
            progressBar = progressbar;
            labelCurrentProcess = labelcurrentprocess;
            currentModule = currentmodule;
        }

        #endregion

        #region Public Methods

        #region Export File Methods

        /// <summary>
        /// The order of steps matters. The delimiter is set first because the heading and data
        /// methods read it. The heading row is saved before any data so that the later appends
        /// follow it. The returned flag comes from the heading save alone.
        /// </summary>
        public bool ExportFile(string filePath, FileType fileType, SourceType sourceType)
        {
            var success = false;

            delimiter = getDelimiter(fileType);

            // The chosen path with its extension swapped for .csv or .txt. The result is an empty
            // string when the path has no dot.
            var newFilePath = formatFilePath(filePath, fileType);

            var fileText = addColumnHeadings(sourceType);

            UpdateProgressBar("Creating file ... ");

            // Writes the heading row, unencrypted, so the data methods can append after it.
            success = saveFile(newFilePath, fileText, false);

            // The data methods append each row to newFilePath themselves, so the file holds the
            // exported rows by the time they return.
            if (sourceType == SourceType.MyInventoryProjects)
                fileText += getMyInventoryProjectsData(newFilePath);
            else
                fileText += getMyWishListProjectsData(newFilePath);

            return success;
        }

        #region Add Column Headings Methods

        /// <summary>
        /// Returns one heading line ending in a newline. The two variants differ only in the names
        /// of the entry-rating and list columns.
        /// </summary>
        private string addColumnHeadings(SourceType sourceType)
        {
            var fileText = "";

            if (sourceType == SourceType.MyInventoryProjects)
                fileText += addColumnHeadings_MyInventoryProjects();
            else
                fileText += addColumnHeadings_MyWishListProjects();

            return fileText;
        }

        /// <summary>
        /// The heading order here must match the order in which getMyInventoryProjectsData appends
        /// cells. Every heading, the last one included, is followed by the delimiter before the
        /// newline.
        /// </summary>
        private string addColumnHeadings_MyInventoryProjects()
        {
            var fileText = "";

            fileText += "AMOUNT" + delimiter;
            fileText += "DESCRIPTION" + delimiter;
            fileText += "LASTUPDATED" + delimiter;
            fileText += "PROJECTNAME" + delimiter;
            fileText += "PROJECTDESCRIPTION" + delimiter;
            fileText += "PROJECTIMAGEFILENAME" + delimiter;
            fileText += "PROJECTEMBEDDEDIMAGE" + delimiter;
            fileText += "PROJECTRATINGNAME" + delimiter;
            fileText += "PROJECTRATINGVALUE" + delimiter;
            fileText += "PROJECTRATINGIMAGEFILENAME" + delimiter;
            fileText += "PROJECTRATINGEMBEDDEDIMAGE" + delimiter;
            fileText += "MYINVENTORYPROJECTRATINGNAME" + delimiter;
            fileText += "MYINVENTORYPROJECTRATINGVALUE" + delimiter;
            fileText += "MYINVENTORYPROJECTRATINGIMAGEFILENAME" + delimiter;
            fileText += "MYINVENTORYPROJECTRATINGEMBEDDEDIMAGE" + delimiter;
            fileText += "PROJECTSIZENAME" + delimiter;
            fileText += "PROJECTSIZEDESCRIPTION" + delimiter;
            fileText += "PROJECTSIZEIMAGEFILENAME" + delimiter;
            fileText += "PROJECTSIZEEMBEDDEDIMAGE" + delimiter;
            fileText += "PROJECTSIZEPARENTNAME" + delimiter;
            fileText += "PROJECTSIZEPARENTDESCRIPTION" + delimiter;
            fileText += "PROJECTSIZEPARENTIMAGEFILENAME" + delimiter;
            fileText += "PROJECTSIZEPARENTEMBEDDEDIMAGE" + delimiter;
            fileText += "PROJECTSIZEPARENTPARENTNAME" + delimiter;
            fileText += "MYINVENTORYLISTNAME" + delimiter;
            fileText += "MYINVENTORYLISTNOTES" + delimiter;
            fileText += "MYINVENTORYLISTSORT" + delimiter;
            fileText += "MYINVENTORYLISTIMAGEFILENAME" + delimiter;
            fileText += "MYINVENTORYLISTEMBEDDEDIMAGE" + delimiter;
            fileText += "KEYWORDNAME" + delimiter;
            fileText += "CATEGORYITEMNAME" + delimiter;
            fileText += "CATEGORYITEMDESCRIPTION" + delimiter;
            fileText += "CATEGORYITEMIMAGEFILENAME" + delimiter;
            fileText += "CATEGORYITEMEMBEDDEDIMAGE" + delimiter;
            fileText += "CATEGORYITEMLINK" + delimiter;
            fileText += "CATEGORYITEMPARENTNAME" + delimiter;
            fileText += Environment.NewLine;

            return fileText;
        }

        /// <summary>
        /// Same layout as the inventory headings but with wish-list column names. Keep it in step
        /// with the cell order in getMyWishListProjectsData.
        /// </summary>
        private string addColumnHeadings_MyWishListProjects()
        {
            var fileText = "";

            fileText += "AMOUNT" + delimiter;
            fileText += "DESCRIPTION" + delimiter;
            fileText += "LASTUPDATED" + delimiter;
            fileText += "PROJECTNAME" + delimiter;
            fileText += "PROJECTDESCRIPTION" + delimiter;
            fileText += "PROJECTIMAGEFILENAME" + delimiter;
            fileText += "PROJECTEMBEDDEDIMAGE" + delimiter;
            fileText += "PROJECTRATINGNAME" + delimiter;
            fileText += "PROJECTRATINGVALUE" + delimiter;
            fileText += "PROJECTRATINGIMAGEFILENAME" + delimiter;
            fileText += "PROJECTRATINGEMBEDDEDIMAGE" + delimiter;
            fileText += "MYWISHLISTPROJECTRATINGNAME" + delimiter;
            fileText += "MYWISHLISTPROJECTRATINGVALUE" + delimiter;
            fileText += "MYWISHLISTPROJECTRATINGIMAGEFILENAME" + delimiter;
            fileText += "MYWISHLISTPROJECTRATINGEMBEDDEDIMAGE" + delimiter;
            fileText += "PROJECTSIZENAME" + delimiter;
            fileText += "PROJECTSIZEDESCRIPTION" + delimiter;
            fileText += "PROJECTSIZEIMAGEFILENAME" + delimiter;
            fileText += "PROJECTSIZEEMBEDDEDIMAGE" + delimiter;
            fileText += "PROJECTSIZEPARENTNAME" + delimiter;
            fileText += "PROJECTSIZEPARENTDESCRIPTION" + delimiter;
            fileText += "PROJECTSIZEPARENTIMAGEFILENAME" + delimiter;
            fileText += "PROJECTSIZEPARENTEMBEDDEDIMAGE" + delimiter;
            fileText += "PROJECTSIZEPARENTPARENTNAME" + delimiter;
            fileText += "MYWISHLISTLISTNAME" + delimiter;
            fileText += "MYWISHLISTLISTNOTES" + delimiter;
            fileText += "MYWISHLISTLISTSORT" + delimiter;
            fileText += "MYWISHLISTLISTIMAGEFILENAME" + delimiter;
            fileText += "MYWISHLISTLISTEMBEDDEDIMAGE" + delimiter;
            fileText += "KEYWORDNAME" + delimiter;
            fileText += "CATEGORYITEMNAME" + delimiter;
            fileText += "CATEGORYITEMDESCRIPTION" + delimiter;
            fileText += "CATEGORYITEMIMAGEFILENAME" + delimiter;
            fileText += "CATEGORYITEMEMBEDDEDIMAGE" + delimiter;
            fileText += "CATEGORYITEMLINK" + delimiter;
            fileText += "CATEGORYITEMPARENTNAME" + delimiter;
            fileText += Environment.NewLine;

            return fileText;
        }

        #endregion

        #region IO Methods

        /// <summary>
        /// Appends the text through FileFunctions and reports true once that call returns. An
        /// exception from AppendToFile reaches the caller instead of producing false.
        /// </summary>
        private bool appendToFile(string filePath, string fileText, bool encrypt)
        {
            var success = true;

            var fileFunctions = new FileFunctions();
            fileFunctions.AppendToFile(filePath, fileText, encrypt);
            fileFunctions = null;

            success = true;
            return success;
        }

        /// <summary>
        /// Returns whatever FileFunctions.SaveFile reports. ExportFile passes encrypt as false, so
        /// the heading row is written as plain text.
        /// </summary>
        private bool saveFile(string filePath, string fileText, bool encrypt)
        {
            var success = true;

            var fileFunctions = new FileFunctions();
            success = fileFunctions.SaveFile(filePath, fileText, encrypt);
            fileFunctions = null;

            return success;
        }

        #endregion

        #region Format Methods

        /// <summary>
        /// Cuts the path at its last dot and adds the new extension; for example,
        /// C:\Exports\list.dat with CSV becomes C:\Exports\list.csv. When the path has no dot, the
        /// result is an empty string.
        /// </summary>
        private string formatFilePath(string filePath, FileType fileType)
        {
            var newFilePath = "";
            var indexOf = filePath.LastIndexOf(".");
            var newExtension = getNewExtension(fileType);
            if (indexOf != -1) newFilePath = filePath.Substring(0, indexOf) + newExtension;

            return newFilePath;
        }

        /// <summary>
        /// Returns an empty string for a FileType value outside the two named cases.
        /// </summary>
        private string getNewExtension(FileType fileType)
        {
            var extension = "";

            switch (fileType)
            {
                case FileType.CSV:
                    extension = ".csv";
                    break;
                case FileType.TabDelimited:
                    extension = ".txt";
                    break;
            }

            return extension;
        }

        /// <summary>
        /// The local variable shadows the delimiter field; ExportFile stores the returned value in
        /// the field. A value outside the two cases yields an empty string.
        /// </summary>
        private string getDelimiter(FileType fileType)
        {
            var delimiter = "";

            switch (fileType)
            {
                case FileType.CSV:
                    delimiter = ",";
                    break;
                case FileType.TabDelimited:
                    delimiter = "\t";
                    break;
            }

            return delimiter;
        }

        #endregion

        #region Get File Type Methods

        /// <summary>
        /// Returns the text after the last dot, lower-cased; for example, Report.CSV gives csv. An
        /// empty path, or a name without a dot, gives an empty string.
        /// </summary>
        public string GetExtension(string filePath)
        {
            var extension = "";
            int indexOf;

            if (filePath.Length > 0)
            {
                indexOf = filePath.LastIndexOf(".");
                if (indexOf >= 0)
                    extension = filePath.Substring(indexOf + 1).ToLower();
            }

            return extension;
        }

        /// <summary>
        /// Defaults to TabDelimited and switches to CSV only when the extension is csv in any case.
        /// The public one-argument overload below defaults the other way.
        /// </summary>
        private FileType GetFileType(string filePath, string extension)
        {
            FileType fileType = FileType.TabDelimited;

            // ReSharper disable once UnusedVariable
            var delimiter = getDelimiter(fileType);

            if (extension.ToLower() == "csv")
                fileType = FileType.CSV;

            return fileType;
        }

        #endregion

        #region Category Methods

        /// <summary>
        /// Looks the name up in the categories table, which the first call loads into
        /// categoriesDataTable and later calls reuse. The result is 0 when no category matches.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            var categoryID = 0;
            var categoriesDAO = new Categories();
            DataRow dataRow;

            if (categoriesDataTable == null)
                categoriesDataTable = categoriesDAO.Load();

            dataRow = categoriesDAO.Find(categoriesDataTable, categoryName);
            if (dataRow != null)
                categoryID = Convert.ToInt32(dataRow[categoriesDAO.FIELD_CATEGORYID].ToString());

            dataRow = null;
            categoriesDAO = null;

            return categoryID;
        }

        /// <summary>
        /// Formats one category item as name, an empty cell, description, an empty cell, parent
        /// name, image file name and embedded image, then a newline. A null row gives an empty
        /// string. The parent name comes from GetCategoryItem, so currentCategoryID must already be
        /// set.
        /// </summary>
        private string setCategoryItemData(DataRow dataRow)
        {
            var categoryItemData = "";

            if (dataRow != null)
            {
                var formatCommon = new CommonFormatFunctions();
                var categoryItemsDAO = new CategoryItems();
                var categoryItemParentName = GetCategoryItem(currentCategoryID, Convert.ToInt32(dataRow[categoryItemsDAO.FIELD_CATEGORYITEMPARENTID].ToString()));

                // Text cells go through FormatStringForDisplay and then replaceSpecialCharacters,
                // which quotes them when they contain a comma. The two image cells are written as
                // they are.
                categoryItemData += replaceSpecialCharacters(formatCommon.FormatStringForDisplay(dataRow[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString())) + delimiter;
                categoryItemData += delimiter;
                categoryItemData += replaceSpecialCharacters(formatCommon.FormatStringForDisplay(dataRow[categoryItemsDAO.FIELD_CATEGORYITEMDESCRIPTION].ToString())) + delimiter;
                categoryItemData += delimiter;
                categoryItemData += replaceSpecialCharacters(formatCommon.FormatStringForDisplay(categoryItemParentName)) + delimiter;
                categoryItemData += dataRow[categoryItemsDAO.FIELD_CATEGORYITEMIMAGEFILENAME] + delimiter;
                categoryItemData += dataRow[categoryItemsDAO.FIELD_CATEGORYITEMEMBEDDEDIMAGE];
                categoryItemData += Environment.NewLine;

                categoryItemsDAO = null;
                formatCommon = null;
            }

            return categoryItemData;
        }

        /// <summary>
        /// Finds a category item's name by id in categoryItemsDataTable. The table is loaded for
        /// currentCategoryID on the first call and reused afterwards. The result is an empty string
        /// when the id is not found.
        /// </summary>
        public string GetCategoryItem(int categoryID, int categoryItemID)
        {
            var categoryItemName = "";
            var categoryItemDAO = new CategoryItems();
            DataRow dataRow;

            if (categoryItemsDataTable == null)
                categoryItemsDataTable = categoryItemDAO.LoadByCategory(currentCategoryID);

            dataRow = categoryItemDAO.Find(categoryItemsDataTable, categoryItemID);
            if (dataRow != null)
                categoryItemName = dataRow[categoryItemDAO.FIELD_CATEGORYITEMNAME].ToString();

            dataRow = null;
            categoryItemDAO = null;

            return categoryItemName;
        }

        /// <summary>
        /// Reverse lookup: returns the id of the item with this name in categoryItemsDataTable, or
        /// 0 when none matches. It does not load the table, so the id overload must have filled it
        /// first.
        /// </summary>
        public int GetCategoryItem(int categoryID, string categoryItemName)
        {
            var categoryItemID = 0;
            var categoryItemsDAO = new CategoryItems();
            var dataRow = categoryItemsDAO.Find(categoryItemsDataTable, categoryItemName);

            if (dataRow != null)
                categoryItemID = Convert.ToInt32(dataRow[categoryItemsDAO.FIELD_CATEGORYITEMID].ToString());

            dataRow = null;
            categoryItemsDAO = null;

            return categoryItemID;
        }

        #endregion

        #region Get Project Data Methods

        /// <summary>
        /// Loads the inventory entries, then for each entry reloads it by id and gathers its
        /// project, ratings, size, list, keywords and category items before writing its rows.
        /// Entries flagged as deleted are still looked up but write no rows. Each row is appended
        /// to filePath as soon as it is built and the buffer is then cleared, so the returned
        /// string holds only text left over from an append that reported failure.
        /// </summary>
        private string getMyInventoryProjectsData(string filePath)
        {
            var fileText = "";

            UpdateProgressBar("Exporting My Projects Inventory data ... ");

            var myprojectInventoryProjectsDAO = new MyInventoryProjects();
            var dataTable = myprojectInventoryProjectsDAO.Load();

            myprojectInventoryProjectsDAO.currentModuleID = currentModule.currentModuleID;
            myprojectInventoryProjectsDAO.SetForeignKeys();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                UpdateProgressBar("Exporting the " + dataRow[myprojectInventoryProjectsDAO.FIELD_PROJECTNAME] + " Project ... ");

                // Reloading the entry by id yields all its fields as strings in fixed slots; the
                // later lookups convert those strings back to integers.
                var listProjectArray = GetListProjectArray(SourceType.MyInventoryProjects, Convert.ToInt32(dataRow[myprojectInventoryProjectsDAO.FIELD_MYINVENTORYPROJECTID].ToString()));
                var projectArray = GetProjectArray(Convert.ToInt32(listProjectArray[LISTPROJECTINDEX_LISTPROJECTPROJECTID].ToString()));
                // The project's own rating; the entry's separate rating is fetched below from the
                // entry's rating id.
                var ratingArray = GetRatingArray(Convert.ToInt32(projectArray[PROJECTINDEX_PROJECTRATINGID].ToString()));
                // Keywords and category items are read by project id, so entries of the same
                // project export the same keyword and category item cells.
                var moduleItemCategoryItemsArray = GetModuleItemCategoryItemArray(Convert.ToInt32(listProjectArray[LISTPROJECTINDEX_LISTPROJECTPROJECTID].ToString()));
                var keywordsArray = GetKeywordArray(Convert.ToInt32(listProjectArray[LISTPROJECTINDEX_LISTPROJECTPROJECTID].ToString()));
                // Each project gives max(category item count, keyword count) rows, so a project
                // with 3 category items and 5 keywords gives 5 rows. A project with neither (taken
                // out of its only category) still gives its one row.
                var maxCount = moduleItemCategoryItemsArray.GetLength(0);
                if (maxCount < keywordsArray.Length)
                    maxCount = keywordsArray.Length;
                if (maxCount == 0)
                    maxCount = 1;
                var myInventoryProjectRatingArray = GetRatingArray(Convert.ToInt32(listProjectArray[LISTPROJECTINDEX_LISTPROJECTRATINGID].ToString()));
                // The size is a category item found by the entry's size id; that lookup also
                // supplies the size's parent name.
                var projectSizeArray = GetCategoryItemArray(Convert.ToInt32(listProjectArray[LISTPROJECTINDEX_LISTPROJECTPROJECTSIZEID].ToString()));
                var myInventoryListArray = GetListArray(SourceType.MyInventoryProjects, Convert.ToInt32(listProjectArray[LISTPROJECTINDEX_LISTPROJECTLISTID].ToString()));

                // The deleted flag is parsed from its string form. Convert.ToBoolean accepts True
                // or False in any case, and throws FormatException on other text.
                if (!Convert.ToBoolean(listProjectArray[LISTPROJECTINDEX_LISTPROJECTISDELETED].ToString()))
                {
                    // One pass per output row. The entry, project, rating, size and list names
                    // repeat on each row, while their details appear only where a name is first
                    // written. The keyword and category item cells take the i-th entry, or stay
                    // empty.
                    for (var i = 0; i < maxCount; i++)
                    {
                        fileText += listProjectArray[LISTPROJECTINDEX_LISTPROJECTAMOUNT] + delimiter;
                        fileText += listProjectArray[LISTPROJECTINDEX_LISTPROJECTDESCRIPTION] + delimiter;
                        fileText += listProjectArray[LISTPROJECTINDEX_LISTPROJECTLASTUPDATED] + delimiter;
                        fileText += projectArray[PROJECTINDEX_PROJECTNAME] + delimiter;
                        fileText += projectArray[PROJECTINDEX_PROJECTDESCRIPTION] + delimiter;
                        fileText += projectArray[PROJECTINDEX_PROJECTIMAGEFILENAME] + delimiter;
                        fileText += projectArray[PROJECTINDEX_PROJECTEMBEDDEDIMAGE] + delimiter;
                        fileText += ratingArray[RATINGINDEX_RATINGNAME] + delimiter;

                        // Full rating details go out only the first time a rating name is written
                        // by this instance, so even the second row of the same project shows the
                        // name followed by three empty cells. A rating that was not found has a
                        // null name, so its key is the delimiter alone.
                        if (!includedRatingNames.Contains(ratingArray[RATINGINDEX_RATINGNAME] + delimiter))
                        {
                            fileText += ratingArray[RATINGINDEX_RATINGVALUE] + delimiter;
                            fileText += ratingArray[RATINGINDEX_RATINGIMAGEFILENAME] + delimiter;
                            fileText += ratingArray[RATINGINDEX_RATINGEMBEDDEDIMAGE] + delimiter;
                            includedRatingNames += ratingArray[RATINGINDEX_RATINGNAME] + delimiter;
                        }
                        else
                        {
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                        }

                        fileText += myInventoryProjectRatingArray[RATINGINDEX_RATINGNAME] + delimiter;

                        // Checked after the project's rating was recorded. When the entry's rating
                        // equals the project's rating, this column shows the name with its detail
                        // cells empty on the same row.
                        if (!includedRatingNames.Contains(myInventoryProjectRatingArray[RATINGINDEX_RATINGNAME] + delimiter))
                        {
                            fileText += myInventoryProjectRatingArray[RATINGINDEX_RATINGVALUE] + delimiter;
                            fileText += myInventoryProjectRatingArray[RATINGINDEX_RATINGIMAGEFILENAME] + delimiter;
                            fileText += myInventoryProjectRatingArray[RATINGINDEX_RATINGEMBEDDEDIMAGE] + delimiter;
                            includedRatingNames += myInventoryProjectRatingArray[RATINGINDEX_RATINGNAME] + delimiter;
                        }
                        else
                        {
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                        }

                        fileText += projectSizeArray[CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;

                        // Sizes follow the same first-time rule: a size's description and pictures
                        // appear only on the first row that names it.
                        if (!includedProjectSizeNames.Contains(projectSizeArray[CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter))
                        {
                            fileText += projectSizeArray[CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION] + delimiter;
                            fileText += projectSizeArray[CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME] + delimiter;
                            fileText += projectSizeArray[CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE] + delimiter;
                            includedProjectSizeNames += projectSizeArray[CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;
                        }
                        else
                        {
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                        }

                        // Name of the size's parent, resolved from the size's parent id by
                        // GetCategoryItemArray.
                        fileText += projectSizeArray[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] + delimiter;
                        // The size parent's description, pictures and parent, which the heading
                        // row names, are not kept: their cells stay empty.
                        fileText += delimiter + delimiter + delimiter + delimiter;
                        fileText += myInventoryListArray[LISTINDEX_LISTNAME] + delimiter;

                        // List notes, sort order and pictures appear only on the first row naming
                        // the list. Later rows keep four empty cells in their place so the columns
                        // stay aligned.
                        if (!includedInventoryListNames.Contains(myInventoryListArray[LISTINDEX_LISTNAME] + delimiter))
                        {
                            fileText += myInventoryListArray[LISTINDEX_LISTNOTES] + delimiter;
                            fileText += myInventoryListArray[LISTINDEX_LISTSORT] + delimiter;
                            fileText += myInventoryListArray[LISTINDEX_LISTIMAGEFILENAME] + delimiter;
                            fileText += myInventoryListArray[LISTINDEX_LISTEMBEDDEDIMAGE] + delimiter;
                            includedInventoryListNames += myInventoryListArray[LISTINDEX_LISTNAME] + delimiter;
                        }
                        else
                        {
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                        }

                        // Keyword i fills this cell while i is within the keyword array; past its
                        // end the cell stays empty.
                        if (keywordsArray.Length > i)
                            fileText += keywordsArray[i] + delimiter;
                        else
                            fileText += delimiter;

                        // Category item i fills the item cells while i is within the table's row
                        // count. Its link cell holds TRUE or FALSE as set in
                        // GetModuleItemCategoryItemArray.
                        if (moduleItemCategoryItemsArray.GetLength(0) > i)
                        {
                            fileText += moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;

                            // Category item details follow the same first-time rule as ratings.
                            // They are tracked in includedCategoryItemNames across all projects of
                            // the export.
                            if (!includedCategoryItemNames.Contains(moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter))
                            {
                                fileText += moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION] + delimiter;
                                fileText += moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME] + delimiter;
                                fileText += moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE] + delimiter;
                                includedCategoryItemNames += moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;
                            }
                            else
                            {
                                fileText += delimiter;
                                fileText += delimiter;
                                fileText += delimiter;
                            }

                            fileText += moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMLINK] + delimiter;
                            fileText += moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] + delimiter;
                        }
                        else
                        {
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                        }

                        fileText += Environment.NewLine;

                        UpdateProgressBar("Adding the " + dataRow[myprojectInventoryProjectsDAO.FIELD_PROJECTNAME] + " Project to the file ... ");

                        // Each row is written to the file as soon as it is built. The buffer is
                        // cleared only when the append reports success; otherwise its text is sent
                        // again with the next row's append.
                        var success = appendToFile(filePath, fileText, false);
                        if (success) fileText = "";
                    }
                }
            }

            myprojectInventoryProjectsDAO = null;

            return fileText;
        }

        /// <summary>
        /// Mirror of getMyInventoryProjectsData for wish-list entries: the same lookups, row layout
        /// and first-time rules, with wish-list ids and includedWishlistListNames in place of the
        /// inventory ones. A change to the cell order in either method needs the same change in the
        /// other method and in the matching heading method.
        /// </summary>
        private string getMyWishListProjectsData(string filePath)
        {
            var fileText = "";

            UpdateProgressBar("Exporting My Projects Wishlist data ... ");

            var myprojectInventoryProjectsDAO = new MyWishListProjects();
            var dataTable = myprojectInventoryProjectsDAO.Load();

            myprojectInventoryProjectsDAO.currentModuleID = currentModule.currentModuleID;
            myprojectInventoryProjectsDAO.SetForeignKeys();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                UpdateProgressBar("Exporting the " + dataRow[myprojectInventoryProjectsDAO.FIELD_PROJECTNAME] + " Project ... ");

                var listProjectArray = GetListProjectArray(SourceType.MyWishListProjects, Convert.ToInt32(dataRow[myprojectInventoryProjectsDAO.FIELD_MYWISHLISTPROJECTID].ToString()));
                var projectArray = GetProjectArray(Convert.ToInt32(listProjectArray[LISTPROJECTINDEX_LISTPROJECTPROJECTID].ToString()));
                var ratingArray = GetRatingArray(Convert.ToInt32(projectArray[PROJECTINDEX_PROJECTRATINGID].ToString()));
                var moduleItemCategoryItemsArray = GetModuleItemCategoryItemArray(Convert.ToInt32(listProjectArray[LISTPROJECTINDEX_LISTPROJECTPROJECTID].ToString()));
                var keywordsArray = GetKeywordArray(Convert.ToInt32(listProjectArray[LISTPROJECTINDEX_LISTPROJECTPROJECTID].ToString()));
                var maxCount = moduleItemCategoryItemsArray.GetLength(0);
                if (maxCount < keywordsArray.Length)
                    maxCount = keywordsArray.Length;
                if (maxCount == 0)
                    maxCount = 1;
                var myWishListProjectRatingArray = GetRatingArray(Convert.ToInt32(listProjectArray[LISTPROJECTINDEX_LISTPROJECTRATINGID].ToString()));
                var projectSizeArray = GetCategoryItemArray(Convert.ToInt32(listProjectArray[LISTPROJECTINDEX_LISTPROJECTPROJECTSIZEID].ToString()));
                var myWishListArray = GetListArray(SourceType.MyWishListProjects, Convert.ToInt32(listProjectArray[LISTPROJECTINDEX_LISTPROJECTLISTID].ToString()));

                // Wish-list entries flagged as deleted are looked up but write no rows.
                if (!Convert.ToBoolean(listProjectArray[LISTPROJECTINDEX_LISTPROJECTISDELETED].ToString()))
                {
                    for (var i = 0; i < maxCount; i++)
                    {
                        fileText += listProjectArray[LISTPROJECTINDEX_LISTPROJECTAMOUNT] + delimiter;
                        fileText += listProjectArray[LISTPROJECTINDEX_LISTPROJECTDESCRIPTION] + delimiter;
                        fileText += listProjectArray[LISTPROJECTINDEX_LISTPROJECTLASTUPDATED] + delimiter;
                        fileText += projectArray[PROJECTINDEX_PROJECTNAME] + delimiter;
                        fileText += projectArray[PROJECTINDEX_PROJECTDESCRIPTION] + delimiter;
                        fileText += projectArray[PROJECTINDEX_PROJECTIMAGEFILENAME] + delimiter;
                        fileText += projectArray[PROJECTINDEX_PROJECTEMBEDDEDIMAGE] + delimiter;
                        fileText += ratingArray[RATINGINDEX_RATINGNAME] + delimiter;

                        if (!includedRatingNames.Contains(ratingArray[RATINGINDEX_RATINGNAME] + delimiter))
                        {
                            fileText += ratingArray[RATINGINDEX_RATINGVALUE] + delimiter;
                            fileText += ratingArray[RATINGINDEX_RATINGIMAGEFILENAME] + delimiter;
                            fileText += ratingArray[RATINGINDEX_RATINGEMBEDDEDIMAGE] + delimiter;
                            includedRatingNames += ratingArray[RATINGINDEX_RATINGNAME] + delimiter;
                        }
                        else
                        {
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                        }

                        fileText += myWishListProjectRatingArray[RATINGINDEX_RATINGNAME] + delimiter;

                        if (!includedRatingNames.Contains(myWishListProjectRatingArray[RATINGINDEX_RATINGNAME] + delimiter))
                        {
                            fileText += myWishListProjectRatingArray[RATINGINDEX_RATINGVALUE] + delimiter;
                            fileText += myWishListProjectRatingArray[RATINGINDEX_RATINGIMAGEFILENAME] + delimiter;
                            fileText += myWishListProjectRatingArray[RATINGINDEX_RATINGEMBEDDEDIMAGE] + delimiter;
                            includedRatingNames += myWishListProjectRatingArray[RATINGINDEX_RATINGNAME] + delimiter;
                        }
                        else
                        {
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                        }

                        fileText += projectSizeArray[CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;

                        if (!includedProjectSizeNames.Contains(projectSizeArray[CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter))
                        {
                            fileText += projectSizeArray[CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION] + delimiter;
                            fileText += projectSizeArray[CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME] + delimiter;
                            fileText += projectSizeArray[CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE] + delimiter;
                            includedProjectSizeNames += projectSizeArray[CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;
                        }
                        else
                        {
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                        }

                        fileText += projectSizeArray[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] + delimiter;
                        // The size parent's description, pictures and parent, which the heading
                        // row names, are not kept: their cells stay empty.
                        fileText += delimiter + delimiter + delimiter + delimiter;
                        fileText += myWishListArray[LISTINDEX_LISTNAME] + delimiter;

                        // Wish-list names are tracked in their own string, separate from the
                        // inventory list names.
                        if (!includedWishlistListNames.Contains(myWishListArray[LISTINDEX_LISTNAME] + delimiter))
                        {
                            fileText += myWishListArray[LISTINDEX_LISTNOTES] + delimiter;
                            fileText += myWishListArray[LISTINDEX_LISTSORT] + delimiter;
                            fileText += myWishListArray[LISTINDEX_LISTIMAGEFILENAME] + delimiter;
                            fileText += myWishListArray[LISTINDEX_LISTEMBEDDEDIMAGE] + delimiter;
                            includedWishlistListNames += myWishListArray[LISTINDEX_LISTNAME] + delimiter;
                        }
                        else
                        {
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                        }

                        if (keywordsArray.Length > i)
                            fileText += keywordsArray[i] + delimiter;
                        else
                            fileText += delimiter;

                        if (moduleItemCategoryItemsArray.GetLength(0) > i)
                        {
                            fileText += moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;

                            if (!includedCategoryItemNames.Contains(moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter))
                            {
                                fileText += moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION] + delimiter;
                                fileText += moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME] + delimiter;
                                fileText += moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE] + delimiter;
                                includedCategoryItemNames += moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;
                            }
                            else
                            {
                                fileText += delimiter;
                                fileText += delimiter;
                                fileText += delimiter;
                            }

                            fileText += moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMLINK] + delimiter;
                            fileText += moduleItemCategoryItemsArray[i, CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] + delimiter;
                        }
                        else
                        {
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                            fileText += delimiter;
                        }

                        fileText += Environment.NewLine;

                        UpdateProgressBar("Adding the " + dataRow[myprojectInventoryProjectsDAO.FIELD_PROJECTNAME] + " Project to the file ... ");

                        var success = appendToFile(filePath, fileText, false);
                        if (success) fileText = "";
                    }
                }
            }

            myprojectInventoryProjectsDAO = null;

            return fileText;
        }

        #region Gets ListProject Array Methods

        /// <summary>
        /// Reloads one entry by id and copies its fields into the LISTPROJECTINDEX slots as
        /// strings; only the first loaded row is used. When no row loads, every slot stays null.
        /// Description and last-updated are display-formatted and comma-quoted; the ids, the amount
        /// and the deleted flag are copied as plain ToString output.
        /// </summary>
        private string[] GetListProjectArray(SourceType sourceType, int listProjectID)
        {
            var listProjectArray = new string[LISTPROJECTINDEX_LISTPROJECTISDELETED + 1];
            var commonFormat = new CommonFormatFunctions();

            DataTable dataTable = null;
            switch (sourceType)
            {
                case SourceType.MyInventoryProjects:
                    var myInventoryProjectsDAO = new MyInventoryProjects();
                    dataTable = myInventoryProjectsDAO.Load(listProjectID);
                    myInventoryProjectsDAO.currentModuleID = currentModule.currentModuleID;
                    myInventoryProjectsDAO.SetForeignKeys();
                    if (dataTable != null && dataTable.Rows.Count > 0)
                    {
                        var dataRow = dataTable.Rows[0];
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTID] = dataRow[myInventoryProjectsDAO.FIELD_MYINVENTORYPROJECTID].ToString();
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTPROJECTID] = dataRow[myInventoryProjectsDAO.FIELD_MYINVENTORYPROJECTPROJECTID].ToString();
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTAMOUNT] = dataRow[myInventoryProjectsDAO.FIELD_MYINVENTORYPROJECTAMOUNT].ToString();
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTPROJECTSIZEID] = dataRow[myInventoryProjectsDAO.FIELD_MYINVENTORYPROJECTPROJECTSIZEID].ToString();
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTRATINGID] = dataRow[myInventoryProjectsDAO.FIELD_MYINVENTORYPROJECTRATINGID].ToString();
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTLISTID] = dataRow[myInventoryProjectsDAO.FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID].ToString();
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTDESCRIPTION] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[myInventoryProjectsDAO.FIELD_MYINVENTORYPROJECTDESCRIPTION].ToString()));
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTLASTUPDATED] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[myInventoryProjectsDAO.FIELD_MYINVENTORYPROJECTLASTUPDATED].ToString()));
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTISDELETED] = dataRow[myInventoryProjectsDAO.FIELD_MYINVENTORYPROJECTISDELETED].ToString();
                    }

                    break;
                case SourceType.MyWishListProjects:
                    var myWishListProjectsDAO = new MyWishListProjects();
                    dataTable = myWishListProjectsDAO.Load(listProjectID);
                    myWishListProjectsDAO.currentModuleID = currentModule.currentModuleID;
                    myWishListProjectsDAO.SetForeignKeys();
                    if (dataTable != null && dataTable.Rows.Count > 0)
                    {
                        var dataRow = dataTable.Rows[0];
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTID] = dataRow[myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTID].ToString();
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTPROJECTID] = dataRow[myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTPROJECTID].ToString();
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTAMOUNT] = dataRow[myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTAMOUNT].ToString();
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTPROJECTSIZEID] = dataRow[myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTPROJECTSIZEID].ToString();
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTRATINGID] = dataRow[myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTRATINGID].ToString();
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTLISTID] = dataRow[myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID].ToString();
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTDESCRIPTION] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTDESCRIPTION].ToString()));
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTLASTUPDATED] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTLASTUPDATED].ToString()));
                        listProjectArray[LISTPROJECTINDEX_LISTPROJECTISDELETED] = dataRow[myWishListProjectsDAO.FIELD_MYWISHLISTPROJECTISDELETED].ToString();
                    }

                    break;
            }

            return listProjectArray;
        }

        #endregion

        #region Get Project Array Methods

        /// <summary>
        /// Fetches the project by id. Name, description and the two picture fields become
        /// display-formatted, comma-quoted text, and the rating id is copied as plain text. Find
        /// must return a row, because indexing a null row throws NullReferenceException.
        /// </summary>
        private string[] GetProjectArray(int projectID)
        {
            var projectArray = new string[PROJECTINDEX_PROJECTRATINGID + 1];

            var projectsDAO = new Projects();
            var commonFormat = new CommonFormatFunctions();
            var dataRow = projectsDAO.Find(projectID);

            projectArray[PROJECTINDEX_PROJECTNAME] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[projectsDAO.FIELD_PROJECTNAME].ToString()));
            projectArray[PROJECTINDEX_PROJECTDESCRIPTION] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[projectsDAO.FIELD_PROJECTDESCRIPTION].ToString()));
            projectArray[PROJECTINDEX_PROJECTIMAGEFILENAME] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[projectsDAO.FIELD_PROJECTIMAGEFILENAME].ToString()));
            projectArray[PROJECTINDEX_PROJECTEMBEDDEDIMAGE] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[projectsDAO.FIELD_PROJECTEMBEDDEDIMAGE].ToString()));
            projectArray[PROJECTINDEX_PROJECTRATINGID] = dataRow[projectsDAO.FIELD_PROJECTRATINGID].ToString();

            return projectArray;
        }

        #endregion

        #region Get Rating Array Methods

        /// <summary>
        /// Looks the rating up by id. The name, value and image file name are display-formatted and
        /// comma-quoted; the embedded image is copied as it is.
        /// </summary>
        private string[] GetRatingArray(int ratingID)
        {
            var ratingArray = new string[RATINGINDEX_RATINGEMBEDDEDIMAGE + 1];

            var ratingsDAO = new Ratings();
            var commonFormat = new CommonFormatFunctions();
            var dataRow = ratingsDAO.Find(ratingID);

            // An entry given no rating (id 0) finds none: its rating cells stay empty.
            if (dataRow != null)
            {
                ratingArray[RATINGINDEX_RATINGNAME] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[ratingsDAO.FIELD_RATINGNAME].ToString()));
                ratingArray[RATINGINDEX_RATINGVALUE] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[ratingsDAO.FIELD_RATINGVALUE].ToString()));
                ratingArray[RATINGINDEX_RATINGIMAGEFILENAME] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[ratingsDAO.FIELD_RATINGIMAGEFILENAME].ToString()));
                ratingArray[RATINGINDEX_RATINGEMBEDDEDIMAGE] = dataRow[ratingsDAO.FIELD_RATINGEMBEDDEDIMAGE].ToString();
            }

            return ratingArray;
        }

        #endregion

        #region Get CategoryItem Array Methods

        /// <summary>
        /// Builds a table with one row per live category link of the project. Each row starts as
        /// the linked item with link TRUE. If the item has a parent, the loop climbs by name and
        /// overwrites the row with each ancestor, setting link to FALSE, until it reaches an item
        /// without a parent. For example, Oak under Wood, with Wood at the top, ends as the row
        /// Wood, FALSE, with an empty parent.
        /// </summary>
        private string[,] GetModuleItemCategoryItemArray(int projectID)
        {
            var categoryItemArray = new string[0, 0];
            var categoryItemCount = 0;

            var moduleItemCategoryItemsDAO = new ModuleItemCategoryItems();
            var categoryItemsDAO = new CategoryItems();
            // Id passed to the name-based lookup inside the loop. GetCategoryID caches the
            // categories table, so each call here is only a search.
            var projectCategoryID = GetCategoryID(CATEGORYNAME_PROJECTS);

            var dataTable = moduleItemCategoryItemsDAO.LoadByModuleItem(currentModule.currentModuleID, projectID);

            // Only the live links are exported: a category taken off the project is stored as a
            // deleted link.
            var dataRows = dataTable.Select("Convert(" + moduleItemCategoryItemsDAO.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + ", 'System.Int32') = " + projectID
                + " and Convert(" + moduleItemCategoryItemsDAO.FIELD_MODULEITEMCATEGORYITEMISDELETED + ", 'System.Boolean') = false");

            // The first dimension equals the number of live links, and the callers use it as one
            // of the counts that set the number of rows per entry.
            categoryItemArray = new string[dataRows.Length, CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME + 1];

            foreach (DataRow dataRow in dataRows)
            {
                var categoryItemArrayTemp = GetCategoryItemArray(Convert.ToInt32(dataRow[moduleItemCategoryItemsDAO.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString()));
                categoryItemArray[categoryItemCount, CATEGORYITEMINDEX_CATEGORYITEMNAME] = categoryItemArrayTemp[CATEGORYITEMINDEX_CATEGORYITEMNAME];
                categoryItemArray[categoryItemCount, CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION] = categoryItemArrayTemp[CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION];
                categoryItemArray[categoryItemCount, CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME] = categoryItemArrayTemp[CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME];
                categoryItemArray[categoryItemCount, CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE] = categoryItemArrayTemp[CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE];
                categoryItemArray[categoryItemCount, CATEGORYITEMINDEX_CATEGORYITEMLINK] = "TRUE";

                categoryItemArray[categoryItemCount, CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] = categoryItemArrayTemp[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME];
                var categoryItemParentName = categoryItemArrayTemp[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME];
                // The climb stops at a null or empty parent name. GetCategoryItemArray gives an
                // empty parent name for a top item, and leaves it null when the item id or the
                // parent id finds no row, so an unresolved name also ends the climb.
                while (!string.IsNullOrEmpty(categoryItemParentName))
                {
                    var categoryItemParentID = GetCategoryItem(projectCategoryID, categoryItemParentName);
                    categoryItemArrayTemp = GetCategoryItemArray(categoryItemParentID);
                    categoryItemArray[categoryItemCount, CATEGORYITEMINDEX_CATEGORYITEMNAME] = categoryItemArrayTemp[CATEGORYITEMINDEX_CATEGORYITEMNAME];
                    categoryItemArray[categoryItemCount, CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION] = categoryItemArrayTemp[CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION];
                    categoryItemArray[categoryItemCount, CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME] = categoryItemArrayTemp[CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME];
                    categoryItemArray[categoryItemCount, CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE] = categoryItemArrayTemp[CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE];
                    categoryItemArray[categoryItemCount, CATEGORYITEMINDEX_CATEGORYITEMLINK] = "FALSE";
                    categoryItemArray[categoryItemCount, CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] = categoryItemArrayTemp[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME];
                    categoryItemParentName = categoryItemArrayTemp[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME];
                }

                categoryItemCount += 1;
            }

            return categoryItemArray;
        }

        /// <summary>
        /// Loads one category item by id and copies its name, description and pictures without
        /// formatting, then turns its parent id into the parent's name. A parent id of 0 gives an
        /// empty string; a parent id that Find does not match leaves the slot null. When no row
        /// loads, every slot stays null.
        /// </summary>
        private string[] GetCategoryItemArray(int categoryItemID)
        {
            var categoryItemArray = new string[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME + 1];

            var categoryItemCount = 0;
            var categoryItemsDAO = new CategoryItems();
            var dataTable = categoryItemsDAO.Load(categoryItemID);
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                var dataRow = dataTable.Rows[0];
                categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMNAME] = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString();
                categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION] = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMDESCRIPTION].ToString();
                categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME] = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
                categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE] = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
                var projectRatingCategoryItemParentID = Convert.ToInt32(dataRow[categoryItemsDAO.FIELD_CATEGORYITEMPARENTID].ToString());
                if (projectRatingCategoryItemParentID != 0)
                {
                    var dataRow2 = categoryItemsDAO.Find(projectRatingCategoryItemParentID);
                    if (dataRow2 != null)
                    {
                        categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] = dataRow2[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString();
                    }
                }
                else
                {
                    categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] = "";
                }

                categoryItemCount += 1;
            }

            return categoryItemArray;
        }

        #endregion

        /// <summary>
        /// The array has one slot per live link. A keyword ID that is not found leaves a null slot,
        /// which still counts as a row and writes an empty cell. Keyword names are not quoted.
        /// </summary>
        private string[] GetKeywordArray(int projectID)
        {
            var keywordArray = new string[0];
            var keywordCount = 0;

            var moduleItemKeywordsDAO = new ModuleItemKeywords();
            var keywordsDAO = new Keywords();

            var allKeywordsDataTable = keywordsDAO.LoadByModule(currentModule.currentModuleID);
            var moduleItemKeywordDataTable = moduleItemKeywordsDAO.LoadByModuleItem(currentModule.currentModuleID, projectID);

            // Only the live links: a keyword taken off the project is stored as a deleted link.
            var liveRows = moduleItemKeywordDataTable.Select("Convert(" + moduleItemKeywordsDAO.FIELD_MODULEITEMKEYWORDISDELETED + ", 'System.Boolean') = false");
            keywordArray = new string[liveRows.Length];

            foreach (DataRow dataRow in liveRows)
            {
                var dataRow2 = keywordsDAO.Find(Convert.ToInt32(dataRow[moduleItemKeywordsDAO.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString()));
                if (dataRow2 != null)
                {
                    keywordArray[keywordCount] = dataRow2[keywordsDAO.FIELD_KEYWORDNAME].ToString();
                }

                keywordCount += 1;
            }

            return keywordArray;
        }

        #region Get List Array Methods

        /// <summary>
        /// Finds the entry's list by id in the inventory or wish-list table and copies its name,
        /// notes, sort order, image file name and embedded image, each display-formatted and
        /// comma-quoted. A null row from Find makes the indexer throw NullReferenceException. A
        /// SourceType outside the two cases leaves every slot null.
        /// </summary>
        private string[] GetListArray(SourceType sourceType, int listID)
        {
            var listArray = new string[LISTINDEX_LISTEMBEDDEDIMAGE + 1];
            var commonFormat = new CommonFormatFunctions();
            switch (sourceType)
            {
                case SourceType.MyInventoryProjects:
                    var myInventoryListsDAO = new MyInventoryLists();
                    var dataRow = myInventoryListsDAO.Find(listID);
                    listArray[LISTINDEX_LISTNAME] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[myInventoryListsDAO.FIELD_MYINVENTORYLISTNAME].ToString()));
                    listArray[LISTINDEX_LISTNOTES] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[myInventoryListsDAO.FIELD_MYINVENTORYLISTNOTES].ToString()));
                    listArray[LISTINDEX_LISTSORT] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[myInventoryListsDAO.FIELD_MYINVENTORYLISTSORT].ToString()));
                    listArray[LISTINDEX_LISTIMAGEFILENAME] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[myInventoryListsDAO.FIELD_MYINVENTORYLISTIMAGEFILENAME].ToString()));
                    listArray[LISTINDEX_LISTEMBEDDEDIMAGE] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow[myInventoryListsDAO.FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString()));
                    break;
                case SourceType.MyWishListProjects:
                    var myWishListListsDAO = new MyWishListLists();
                    var dataRow2 = myWishListListsDAO.Find(listID);
                    listArray[LISTINDEX_LISTNAME] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow2[myWishListListsDAO.FIELD_MYWISHLISTLISTNAME].ToString()));
                    listArray[LISTINDEX_LISTNOTES] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow2[myWishListListsDAO.FIELD_MYWISHLISTLISTNOTES].ToString()));
                    listArray[LISTINDEX_LISTSORT] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow2[myWishListListsDAO.FIELD_MYWISHLISTLISTSORT].ToString()));
                    listArray[LISTINDEX_LISTIMAGEFILENAME] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow2[myWishListListsDAO.FIELD_MYWISHLISTLISTIMAGEFILENAME].ToString()));
                    listArray[LISTINDEX_LISTEMBEDDEDIMAGE] = replaceSpecialCharacters(commonFormat.FormatStringForDisplay(dataRow2[myWishListListsDAO.FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString()));
                    break;
            }

            return listArray;
        }

        #endregion

        #endregion

        #region Get Project Methods

        /// <summary>
        /// Returns the name of the rating with this id from ratingsDataTable, which the first call
        /// loads and later calls reuse. The result is empty when no rating matches.
        /// </summary>
        public string GetRatingName(int ratingID)
        {
            var ratingName = "";
            var ratingDAO = new Ratings();
            DataRow dataRow;

            if (ratingsDataTable == null)
                ratingsDataTable = ratingDAO.Load();

            dataRow = ratingDAO.Find(ratingsDataTable, ratingID);
            if (dataRow != null)
            {
                ratingName = dataRow[ratingDAO.FIELD_RATINGNAME].ToString();
            }

            ratingDAO = null;

            return ratingName;
        }

        #endregion

        #region Data Formatting Methods

        /// <summary>
        /// Wraps the text in double quotes when it contains a comma, so a CSV reader keeps it as
        /// one cell; for example, Red, large becomes "Red, large". Text without a comma comes back
        /// unchanged. The same quoting also applies in tab-delimited exports.
        /// </summary>
        private string replaceSpecialCharacters(string text)
        {
            var newText = text;
            if (newText.IndexOf(",") != -1)
                newText = "\"" + newText + "\"";

            return newText;
        }

        #endregion

        #endregion

        #region Get Module Methods

        /// <summary>
        /// Returns the Modules row for this id exactly as Find gives it, so the caller must handle
        /// a missing row.
        /// </summary>
        public DataRow GetModuleDataRow(int moduleID)
        {
            var modulesDAO = new Modules();
            var dataRow = modulesDAO.Find(moduleID);

            modulesDAO = null;

            return dataRow;
        }

        /// <summary>
        /// Returns the module name for the id, or an empty string when Find returns no row.
        /// </summary>
        public string GetModuleName(int moduleID)
        {
            var moduleName = "";
            var modulesDAO = new Modules();
            var dataRow = modulesDAO.Find(moduleID);
            if (dataRow != null)
                moduleName = dataRow[modulesDAO.FIELD_MODULENAME].ToString();

            modulesDAO = null;

            return moduleName;
        }

        /// <summary>
        /// Returns the module description for the id, or an empty string when Find returns no row.
        /// </summary>
        public string GetModuleDescription(int moduleID)
        {
            var moduleDescription = "";
            var modulesDAO = new Modules();
            var dataRow = modulesDAO.Find(moduleID);
            if (dataRow != null)
                moduleDescription = dataRow[modulesDAO.FIELD_MODULEDESCRIPTION].ToString();

            modulesDAO = null;

            return moduleDescription;
        }

        #endregion

        #region Open Dialog Methods

        /// <summary>
        /// Opens the save dialog in the last import/export folder from the module preferences,
        /// passing csv as the filter index argument. Returns the path the dialog function hands
        /// back.
        /// </summary>
        public string OpenSaveFileDialog(string title, string filter, string fileName)
        {
            var filePath = "";
            var commonSaveDialog = new CommonSaveDialogFunctions(currentModule);
            var filterIndex = "csv";
            var initialDirectory = GetLastDirectory();

            filePath = commonSaveDialog.SaveFileDialog(title, filterIndex, initialDirectory, filter, fileName);
            commonSaveDialog = null;

            return filePath;
        }

        /// <summary>
        /// Opens a folder picker that starts in the last import/export folder and returns the path
        /// the dialog function gives.
        /// </summary>
        public string OpenFolderDialog(string title)
        {
            var folderPath = "";
            var commonOpenDialog = new CommonOpenDialogFunctions(currentModule);
            var initialDirectory = GetLastDirectory();

            folderPath = commonOpenDialog.OpenFolderDialog(initialDirectory, title);
            commonOpenDialog = null;

            return folderPath;
        }

        #endregion

        #region File Methods

        /// <summary>
        /// Maps the extension to a file type: txt gives TabDelimited, while csv, any other
        /// extension, and a path without an extension all give CSV.
        /// </summary>
        public FileType GetFileType(string filePath)
        {
            var fileType = FileType.CSV;
            var extension = GetExtension(filePath);

            switch (extension.ToLower())
            {
                case "csv":
                    fileType = FileType.CSV;
                    break;
                case "txt":
                    fileType = FileType.TabDelimited;
                    break;
                default:
                    fileType = FileType.CSV;
                    break;
            }

            return fileType;
        }


        #endregion

        #region Format Methods

        /// <summary>
        /// Joins month, day and year with slashes in that order, without zero padding, so
        /// single-digit months and days stay one digit.
        /// </summary>
        public string FormatDate(DateTime dateTime)
        {
            var month = dateTime.Month.ToString();
            var day = dateTime.Day.ToString();
            var year = dateTime.Year.ToString();
            var fileNameSafeDate = month + "/" + day + "/" + year;

            return fileNameSafeDate;
        }

        #endregion

        #region Is Methods

        /// <summary>
        /// Returns true when the text converts to a 32-bit integer. Decimals such as 12.5, empty
        /// text, and values beyond the int range such as 99999999999 raise an exception and give
        /// false. A null string converts to 0 and gives true.
        /// </summary>
        public bool isNumber(string strNumber)
        {
            try
            {
                // ReSharper disable once UnusedVariable
                var integer = Convert.ToInt32(strNumber);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Display Message Methods

        /// <summary>
        /// Shows the message through CommonFormFunctions.MsgBox with no owner window and an empty
        /// caption. An empty message shows nothing and returns Cancel.
        /// </summary>
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
        {
            var messageBoxResult = DialogResult.Cancel;
            if (message != "")
            {
                var formCommon = new CommonFormFunctions();
                messageBoxResult = formCommon.MsgBox(null, message, "", messageBoxButtons);
                formCommon = null;
            }

            return messageBoxResult;
        }

        /// <summary>
        /// Same as the overload above, but the message box is owned by the given window.
        /// </summary>
        public DialogResult DisplayMessage(Form window, string message, MessageBoxButtons messageBoxButtons)
        {
            var messageBoxResult = DialogResult.Cancel;
            if (message != "")
            {
                var formCommon = new CommonFormFunctions();
                messageBoxResult = formCommon.MsgBox(window, message, "", messageBoxButtons);
                formCommon = null;
            }

            return messageBoxResult;
        }

        #endregion

        #region Preference Methods

        /// <summary>
        /// Returns the default folder from the system preferences, or an empty string when the
        /// module or its system preference is missing. The method is virtual, so a subclass can
        /// override it.
        /// </summary>
        public virtual string GetDefaultDirectory()
        {
            var defaultDirectory = "";

            if (currentModule != null && currentModule.systemPreference != null)
            {
                defaultDirectory = currentModule.systemPreference.DefaultDirectory;
            }

            return defaultDirectory;
        }

        /// <summary>
        /// Returns the import/export folder remembered in the module preferences, or an empty
        /// string when none is available. Both dialog methods start in this folder.
        /// </summary>
        public string GetLastDirectory()
        {
            var lastDirectory = "";

            if (currentModule != null && currentModule.modulePreference != null)
            {
                lastDirectory = currentModule.modulePreference.LastDirectory_ImportExport;
            }

            return lastDirectory;
        }

        /// <summary>
        /// Stores the folder of the first path in newDirectoryName. A comma-separated list keeps
        /// only its first entry, which is then cut back to its folder including the trailing
        /// backslash; for example, C:\Data\a.csv,C:\Data\b.csv stores C:\Data\. The preference is
        /// saved at once, and nothing happens without a module preference.
        /// </summary>
        public void SetLastDirectory(string newDirectoryName)
        {
            if (currentModule != null && currentModule.modulePreference != null)
            {
                var filePath = newDirectoryName;
                // Separator for a multi-path string. It is local to this method and independent of
                // the export delimiter field.
                var delimiter = ",";

                if (newDirectoryName.IndexOf(delimiter) != -1)
                {
                    var chararray = delimiter.ToCharArray();
                    var strarray = newDirectoryName.Split(chararray);
                    filePath = strarray[0];
                }

                filePath = GetDirectoryFromFileName(filePath);
                currentModule.modulePreference.LastDirectory_ImportExport = filePath;
                currentModule.modulePreference.Save();
            }
        }

        /// <summary>
        /// Keeps everything up to and including the last backslash; for example, C:\Data\a.csv
        /// gives C:\Data\. A path without a backslash, or with one only as its first character,
        /// gives an empty string.
        /// </summary>
        public string GetDirectoryFromFileName(string filePath)
        {
            var directoryName = "";
            if (filePath != "")
            {
                var indexOf = filePath.LastIndexOf(@"\");
                if (indexOf > 0)
                {
                    directoryName = filePath.Substring(0, indexOf + 1);
                }
            }

            return directoryName;
        }

        /// <summary>
        /// Returns the program name from the module config, or an empty string when the module or
        /// its config is missing.
        /// </summary>
        public string GetProgramName()
        {
            var programName = "";

            if (currentModule != null && currentModule.moduleConfig_Module != null)
                programName = currentModule.moduleConfig_Module.ProgramName;

            return programName;
        }

        #endregion

        #region Progress Bar Methods

        /// <summary>
        /// Sets the bar's range and step, rewinds it to the minimum and brings it to the front; the
        /// label takes the description. A null control is skipped.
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
        /// Advances the bar one step, rewinding to the minimum when it is full, so the bar cycles
        /// as an activity indicator. For example, with minimum 0, maximum 100 and step 10, the
        /// eleventh call finds the bar at 100, rewinds it to 0 and steps to 10.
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
                progressBar.Refresh();
                if (progressBar.Parent != null)
                {
                    progressBar.Parent.Refresh();
                }

                // The label is updated only inside the bar's null check, so a label without a bar
                // never changes its text here.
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

            // Runs whether or not a bar exists. It processes pending window messages, so the form
            // repaints and responds while the export runs on the calling thread.
            Application.DoEvents();
        }

        /// <summary>
        /// Fills the bar to its maximum and clears the label; a null control is skipped.
        /// </summary>
        private void TerminateProgressBar()
        {
            if (progressBar != null)
                progressBar.Value = progressBar.Maximum;

            if (labelCurrentProcess != null)
                labelCurrentProcess.Text = "";
        }

        #endregion

        #endregion
    }
}
