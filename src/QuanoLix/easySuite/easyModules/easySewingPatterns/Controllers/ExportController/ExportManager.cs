/*
 * Exports the current module's sewing pattern inventory or wish list to a comma- or tab-delimited
 * text file. ExportFile sets the delimiter and extension, writes the heading row with saveFile,
 * and hands off to one of two data methods. Each data method walks the list entries, gathers every
 * entry's pattern, manufacturer, ratings, size, list, keywords and categories through the
 * Get...Array helpers, and appends one or more rows per entry. Rating, size, list and category
 * details are written only where a name first appears, tracked in strings that last as long as the
 * instance. Lookup tables are loaded on first use and then cached, and the remaining members serve
 * dialogs, the remembered folder, module details and an optional progress bar with its label.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers;
using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;


namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ExportController
{
    /// <summary>
    /// Writes one export file from either the inventory or the wish list. An instance keeps the
    /// names already written, so a second export on the same instance writes fewer detail columns.
    /// </summary>
    public class ExportManager
    {
        private const string MODULENAME = "ExportManager.cs";

        /// <summary>
        /// The module whose ID scopes every load of list entries, keywords and category links, and
        /// whose preferences supply the remembered folder. The data methods read
        /// currentModule.currentModuleID directly, so an export needs a non-null module.
        /// </summary>
        public easyModule currentModule = null;

        /// <summary>
        /// One value decides both the separator and the extension. CSV gives a comma and ".csv",
        /// and TabDelimited gives a tab and ".txt", through getDelimiter and getNewExtension.
        /// </summary>
        public enum FileType
        {
            CSV = 0,
            TabDelimited = 1
        } ;

        /// <summary>
        /// Selects which list-entry table is read and which heading set is used. It also selects
        /// which list table is used and which list-name tracking string records the lists already
        /// written.
        /// </summary>
        public enum SourceType
        {
            MyInventorySewingPatterns = 0,
            MyWishListSewingPatterns = 1
        };

        /// <summary>
        /// Null until ExportFile assigns it. Concatenating null adds nothing in C#, so a row or
        /// heading built before ExportFile runs would have no separators at all. Every
        /// name-tracking entry is also stored with this value appended.
        /// </summary>
        private string delimiter;
        /// <summary>
        /// Category whose items GetCategoryItem loads into categoryItemsDataTable on its first
        /// call. Nothing in this class assigns it, so it stays 0 unless a caller sets the public
        /// field before exporting.
        /// </summary>
        public int currentCategoryID = 0;
        
        /// <summary>
        /// These five tables are each filled on the first call that needs them and reused for the
        /// rest of the instance's life. Rows added or changed in storage after that first load are
        /// not seen by later lookups on the same instance.
        /// </summary>
        private DataTable manufacturersDataTable = null;
        private DataTable sewingPatternsDataTable = null;
        private DataTable ratingsDataTable = null;
        private DataTable categoriesDataTable = null;
        /// <summary>
        /// Filled only by GetCategoryItem(int, int). The name-based overload searches it without
        /// loading it, so that overload depends on an earlier call to the ID-based one.
        /// </summary>
        private DataTable categoryItemsDataTable = null;

        /// <summary>
        /// Category name handed to GetCategoryID while category columns are built. The match is
        /// made by Categories.Find against the cached categories table.
        /// </summary>
        private readonly string CATEGORYNAME_SEWINGPATTERNS = "SewingPatterns";
        private readonly string CATEGORYNAME_SEWINGPATTERNSIZES = "SEWINGPATTERNSIZES";

        /// <summary>
        /// Slots of the nine-element array from GetListSewingPatternArray. The inventory and wish
        /// list branches fill the same slots, so both row writers can read an entry without knowing
        /// its source.
        /// </summary>
        private readonly int LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNID = 0;
        private readonly int LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNSEWINGPATTERNID = 1;
        /// <summary>
        /// Index constants give the slot of each field in the arrays built by the Get...Array
        /// methods. Each array is sized by its last index plus one.
        /// </summary>
        private readonly int LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNAMOUNT = 2;
        /// <summary>
        /// The size, rating and list IDs stay as text in these slots. The row writers convert them
        /// with Convert.ToInt32 and pass them to GetCategoryItemArray, GetRatingArray and
        /// GetListArray.
        /// </summary>
        private readonly int LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNSIZEID = 3;
        private readonly int LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNRATINGID = 4;
        private readonly int LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNLISTID = 5;
        private readonly int LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNDESCRIPTION = 6;
        private readonly int LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNLASTUPDATED = 7;
        /// <summary>
        /// As the last slot it also sets the array length: index 8 plus one gives nine strings.
        /// </summary>
        private readonly int LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNISDELETED = 8;

        /// <summary>
        /// Slots of GetSewingPatternArray's array. The first five are written to the file as they
        /// are, and the last two hold the IDs used to fetch the manufacturer and the pattern's own
        /// rating. RATINGID at 6 sizes the array to seven.
        /// </summary>
        private readonly int SEWINGPATTERNINDEX_SEWINGPATTERNNUMBER = 0;
        private readonly int SEWINGPATTERNINDEX_SEWINGPATTERNNAME = 1;
        private readonly int SEWINGPATTERNINDEX_SEWINGPATTERNDESCRIPTION = 2;
        private readonly int SEWINGPATTERNINDEX_MODULEITEMIMAGEIMAGEFILENAME = 3;
        private readonly int SEWINGPATTERNINDEX_MODULEITEMIMAGEEMBEDDEDIMAGE = 4;
        private readonly int SEWINGPATTERNINDEX_SEWINGPATTERNMANUFACTURERID = 5;
        private readonly int SEWINGPATTERNINDEX_SEWINGPATTERNRATINGID = 6;

        /// <summary>
        /// Slots of GetManufacturerArray's three-element array, written in this order right after
        /// the pattern columns.
        /// </summary>
        private readonly int MANUFACTURERINDEX_MANUFACTURERNAME = 0;
        private readonly int MANUFACTURERINDEX_MANUFACTURERDESCRIPTION = 1;
        private readonly int MANUFACTURERINDEX_MANUFACTURERURL = 2;

        /// <summary>
        /// Slots of GetRatingArray's four-element array. The pattern's rating and the entry's own
        /// rating both use this layout, which lets one tracking string serve both.
        /// </summary>
        private readonly int RATINGINDEX_RATINGNAME = 0;
        private readonly int RATINGINDEX_RATINGVALUE = 1;
        private readonly int RATINGINDEX_RATINGIMAGEFILENAME = 2;
        private readonly int RATINGINDEX_RATINGEMBEDDEDIMAGE = 3;

        /// <summary>
        /// Category item layout, used as the index of the one-dimensional size array and as the
        /// second index of the two-dimensional category array. PARENTNAME at 5 gives six columns.
        /// Only GetModuleItemCategoryItemArray fills the LINK slot, so it stays null in size
        /// arrays.
        /// </summary>
        private readonly int CATEGORYITEMINDEX_CATEGORYITEMNAME = 0;
        private readonly int CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION = 1;
        private readonly int CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME = 2;
        private readonly int CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE = 3;
        private readonly int CATEGORYITEMINDEX_CATEGORYITEMLINK = 4;
        private readonly int CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME = 5;

        /// <summary>
        /// Slots of GetListArray's five-element array, filled from either the inventory list table
        /// or the wish list list table.
        /// </summary>
        private readonly int LISTINDEX_LISTNAME = 0;
        private readonly int LISTINDEX_LISTNOTES = 1;
        private readonly int LISTINDEX_LISTSORT = 2;
        private readonly int LISTINDEX_LISTIMAGEFILENAME = 3;
        private readonly int LISTINDEX_LISTEMBEDDEDIMAGE = 4;

        /// <summary>
        /// Both stay null when the one-argument constructor is used. UpdateProgressBar then skips
        /// all drawing but still calls Application.DoEvents.
        /// </summary>
        private ProgressBar progressBar = null;
        private Label labelCurrentProcess = null;

        public string errorMessage;

        private ErrorLogger errorLogger = new ErrorLogger();


        /// <summary>
        /// These lists are kept per instance and are never cleared here. Names written by an
        /// earlier export on the same instance count as already written.
        /// </summary>
        private string includedSewingSizeNames = "";
        /// <summary>
        /// Category names are recorded by both data methods. A category whose details were written
        /// in an inventory export therefore comes out blank in a later wish list export on the same
        /// instance.
        /// </summary>
        private string includedCategoryItemNames = "";
        /// <summary>
        /// One string serves the pattern rating column and the entry rating column in both kinds of
        /// export.
        /// </summary>
        private string includedRatingNames = "";
        /// <summary>
        /// Wish list list names and inventory list names are kept in separate strings, so a list
        /// name in one table never blanks the details of a same-named list in the other.
        /// </summary>
        private string includedWishlistListNames = "";
        private string includedInventoryListNames = "";


        /************************************************
        * CONSTRUCTOR 
        * 
        ************************************************/
        public ExportManager(easyModule currentmodule)
        {
            // Without a progress bar or label, nothing is drawn during an export, but each
            // progress update still pumps the message loop.
            this.currentModule = currentmodule;
        }


        /************************************************
        * CONSTRUCTOR #2
        * 
        ************************************************/
        public ExportManager(ProgressBar progressbar, Label labelcurrentprocess, easyModule currentmodule)
        {
            // The bar and label are WinForms controls and are updated directly from ExportFile's
            // thread. The export must therefore run on the thread that owns them.
            this.progressBar = progressbar;
            this.labelCurrentProcess = labelcurrentprocess;
            this.currentModule = currentmodule;
        }

        /************************************************
        * ExportFile()
        * 
        ************************************************/
        public bool ExportFile(string filePath, FileType fileType, SourceType sourceType)
        {
            bool done = false;
            
            // The delimiter must be set before the headings are built, because every heading and
            // every field is joined with this field.
            delimiter = getDelimiter(fileType);

            // The extension is replaced to match the file type. For example,
            // "C:\Exports\patterns.dat" with CSV becomes "C:\Exports\patterns.csv". A path without
            // a dot gives an empty path.
            string newFilePath = formatFilePath(filePath, fileType);

            // The headings are picked by the same sourceType that picks the data method below, so
            // the heading set and the rows always describe the same source.
            string headersText = addColumnHeadings(sourceType);

            // Each call moves the bar one step and shows the message. With no bar, it only lets
            // the form process pending events.
            UpdateProgressBar("Creating file ... ");

            // The header is written first, and this call creates the file or overwrites it. The
            // data rows are then appended, so the header must be saved before the data methods
            // run. The returned value reflects only this header write.
            done = saveFile(newFilePath, headersText, false);

            // The data methods append each row to the file themselves. The returned string holds
            // only text that was not appended.
            if (sourceType == SourceType.MyInventorySewingPatterns)
            {
                headersText += getMyInventorySewingPatternsData(newFilePath);
            }
            else
            {
                headersText += getMyWishListSewingPatternsData(newFilePath);
            }

            return done;
        }


        /************************************************
        * addColumnHeadings()
        * 
        ************************************************/
        private string addColumnHeadings(SourceType sourceType)
        {
            // Only builds text and writes nothing. The chosen heading set already ends with a
            // newline, so the first appended data row starts on its own line.
            string headersText = "";
            if (sourceType == SourceType.MyInventorySewingPatterns)
            {
                headersText += addColumnHeadings_MyInventorySewingPatterns();
            }
            else
            {
                headersText += addColumnHeadings_MyWishListSewingPatterns();
            }
            return headersText;
        }


        /************************************************
        * addColumnHeadings_MyInventorySewingPatterns()
        * 
        ************************************************/
        private string addColumnHeadings_MyInventorySewingPatterns()
        {
            string headersText = "";

            // The headings must match the field order written by getMyInventorySewingPatternsData,
            // column for column.
            headersText += "AMOUNT" + delimiter;
            headersText += "DESCRIPTION" + delimiter;
            headersText += "LASTUPDATED" + delimiter;

            // Pattern number, name, description and the two image columns, filled from the first
            // five slots of GetSewingPatternArray.
            headersText += "SEWINGPATTERNNUMBER" + delimiter;
            headersText += "SEWINGPATTERNNAME" + delimiter;
            headersText += "SEWINGPATTERNDESCRIPTION" + delimiter;
            headersText += "MODULEITEMIMAGEIMAGEFILENAME" + delimiter;
            headersText += "MODULEITEMIMAGEEMBEDDEDIMAGE" + delimiter;

            // The manufacturer of the pattern, looked up from the manufacturer ID stored on the
            // pattern row.
            headersText += "MANUFACTURERNAME" + delimiter;
            headersText += "MANUFACTURERDESCRIPTION" + delimiter;
            headersText += "MANUFACTURERWEBSITEURL" + delimiter;

            // The pattern's own rating comes first and the rating stored on the inventory entry
            // second. Each has name, value, image file and embedded image.
            headersText += "SEWINGPATTERNRATINGNAME" + delimiter;
            headersText += "SEWINGPATTERNRATINGVALUE" + delimiter;
            headersText += "SEWINGPATTERNRATINGIMAGEFILENAME" + delimiter;
            headersText += "SEWINGPATTERNRATINGEMBEDDEDIMAGE" + delimiter;

            headersText += "MYINVENTORYSEWINGPATTERNRATINGNAME" + delimiter;
            headersText += "MYINVENTORYSEWINGPATTERNRATINGVALUE" + delimiter;
            headersText += "MYINVENTORYSEWINGPATTERNRATINGIMAGEFILENAME" + delimiter;
            headersText += "MYINVENTORYSEWINGPATTERNRATINGEMBEDDEDIMAGE" + delimiter;

            // Size columns, filled from the category item that the entry's size ID points to.
            headersText += "SEWINGPATTERNSIZENAME" + delimiter;
            headersText += "SEWINGPATTERNSIZEDESCRIPTION" + delimiter;
            headersText += "SEWINGPATTERNSIZEIMAGEFILENAME" + delimiter;
            headersText += "SEWINGPATTERNSIZEEMBEDDEDIMAGE" + delimiter;
            headersText += "SEWINGPATTERNSIZEPARENTNAME" + delimiter;

            headersText += "SEWINGPATTERNSIZEPARENTDESCRIPTION" + delimiter;
            headersText += "SEWINGPATTERNSIZEPARENTIMAGEFILENAME" + delimiter;
            headersText += "SEWINGPATTERNSIZEPARENTEMBEDDEDIMAGE" + delimiter;
            headersText += "SEWINGPATTERNSIZEPARENTPARENTNAME" + delimiter;

            // Details of the inventory list the entry belongs to, found through the list ID slot.
            headersText += "MYINVENTORYLISTNAME" + delimiter;
            headersText += "MYINVENTORYLISTNOTES" + delimiter;
            headersText += "MYINVENTORYLISTSORT" + delimiter;
            headersText += "MYINVENTORYLISTIMAGEFILENAME" + delimiter;
            headersText += "MYINVENTORYLISTEMBEDDEDIMAGE" + delimiter;

            // A single keyword column. A pattern with several keywords spreads them over several
            // rows, one per row.
            headersText += "KEYWORDNAME" + delimiter;

            // Category columns. LINK holds TRUE or FALSE as set by GetModuleItemCategoryItemArray.
            headersText += "CATEGORYITEMNAME" + delimiter;
            headersText += "CATEGORYITEMDESCRIPTION" + delimiter;
            headersText += "CATEGORYITEMIMAGEFILENAME" + delimiter;
            headersText += "CATEGORYITEMEMBEDDEDIMAGE" + delimiter;
            headersText += "CATEGORYITEMLINK" + delimiter;
            headersText += "CATEGORYITEMPARENTNAME" + delimiter;
            
            // The heading line ends with Environment.NewLine, the same line break each data row
            // ends with.
            headersText += System.Environment.NewLine;

            return headersText;
        }


        /************************************************
        * addColumnHeadings_MyWishListSewingPatterns()
        * 
        ************************************************/
        private string addColumnHeadings_MyWishListSewingPatterns()
        {
            string headersText = "";

            // These are the same headings as the inventory layout, with a MYWISHLIST prefix on the
            // user rating and list columns.
            headersText += "AMOUNT" + delimiter;
            headersText += "DESCRIPTION" + delimiter;
            headersText += "LASTUPDATED" + delimiter;

            headersText += "SEWINGPATTERNNUMBER" + delimiter;
            headersText += "SEWINGPATTERNNAME" + delimiter;
            headersText += "SEWINGPATTERNDESCRIPTION" + delimiter;
            headersText += "MODULEITEMIMAGEIMAGEFILENAME" + delimiter;
            headersText += "MODULEITEMIMAGEEMBEDDEDIMAGE" + delimiter;

            headersText += "MANUFACTURERNAME" + delimiter;
            headersText += "MANUFACTURERDESCRIPTION" + delimiter;
            headersText += "MANUFACTURERWEBSITEURL" + delimiter;

            headersText += "SEWINGPATTERNRATINGNAME" + delimiter;
            headersText += "SEWINGPATTERNRATINGVALUE" + delimiter;
            headersText += "SEWINGPATTERNRATINGIMAGEFILENAME" + delimiter;
            headersText += "SEWINGPATTERNRATINGEMBEDDEDIMAGE" + delimiter;

            headersText += "MYWISHLISTSEWINGPATTERNRATINGNAME" + delimiter;
            headersText += "MYWISHLISTSEWINGPATTERNRATINGVALUE" + delimiter;
            headersText += "MYWISHLISTSEWINGPATTERNRATINGIMAGEFILENAME" + delimiter;
            headersText += "MYWISHLISTSEWINGPATTERNRATINGEMBEDDEDIMAGE" + delimiter;

            headersText += "SEWINGPATTERNSIZENAME" + delimiter;
            headersText += "SEWINGPATTERNSIZEDESCRIPTION" + delimiter;
            headersText += "SEWINGPATTERNSIZEIMAGEFILENAME" + delimiter;
            headersText += "SEWINGPATTERNSIZEEMBEDDEDIMAGE" + delimiter;
            headersText += "SEWINGPATTERNSIZEPARENTNAME" + delimiter;

            headersText += "SEWINGPATTERNSIZEPARENTDESCRIPTION" + delimiter;
            headersText += "SEWINGPATTERNSIZEPARENTIMAGEFILENAME" + delimiter;
            headersText += "SEWINGPATTERNSIZEPARENTEMBEDDEDIMAGE" + delimiter;
            headersText += "SEWINGPATTERNSIZEPARENTPARENTNAME" + delimiter;

            headersText += "MYWISHLISTLISTNAME" + delimiter;
            headersText += "MYWISHLISTLISTNOTES" + delimiter;
            headersText += "MYWISHLISTLISTSORT" + delimiter;
            headersText += "MYWISHLISTLISTIMAGEFILENAME" + delimiter;
            headersText += "MYWISHLISTLISTEMBEDDEDIMAGE" + delimiter;

            headersText += "KEYWORDNAME" + delimiter;

            headersText += "CATEGORYITEMNAME" + delimiter;
            headersText += "CATEGORYITEMDESCRIPTION" + delimiter;
            headersText += "CATEGORYITEMIMAGEFILENAME" + delimiter;
            headersText += "CATEGORYITEMEMBEDDEDIMAGE" + delimiter;
            headersText += "CATEGORYITEMLINK" + delimiter;
            headersText += "CATEGORYITEMPARENTNAME" + delimiter;
            
            headersText += System.Environment.NewLine;

            return headersText;
        }


        /************************************************
	    * appendToFile()
	    * 
	    ************************************************/
	    private bool appendToFile(string filePath, string fileText, bool encrypt)
        {
            // The result is set to true whatever FileFunctions.AppendToFile does, so the callers'
            // check on it always passes and the row buffer is always cleared. An exception thrown
            // by the write is not caught here and ends the export.
            bool success = true;
            FileFunctions fileFunctions = new FileFunctions();
            
            fileFunctions.AppendToFile(filePath, fileText, encrypt);
            fileFunctions = null;

            success = true;
            return success;
        }

        /************************************************
        * saveFile()
	    * 
	    ************************************************/
	    private bool saveFile(string filePath, string fileText, bool encrypt)
        {
            // Unlike appendToFile, the result comes from FileFunctions.SaveFile itself. ExportFile
            // calls this with encryption off to create the file from the heading text.
            bool success = true;
            FileFunctions fileFunctions = new FileFunctions();

            success = fileFunctions.SaveFile(filePath, fileText, encrypt);
            fileFunctions = null;

            return success;
        }

        /************************************************
	    * formatFilePath()
	    * 
	    ************************************************/
	    private string formatFilePath(string filePath, FileType fileType)
        {
            string newFilePath = "";
            // Only the last dot counts, so "my.patterns.txt" keeps "my.patterns" and gets the new
            // extension.
            int lastIndexOfDot = filePath.LastIndexOf(".");
            // The new extension carries its own leading dot. It replaces everything from the last
            // dot onward rather than being appended after it.
            string newExtension = getNewExtension(fileType);

            // When there is no dot, newFilePath stays empty and no extension is added.
            if (lastIndexOfDot != -1)
            {
                newFilePath = filePath.Substring(0, lastIndexOfDot) + newExtension;
            }
            return newFilePath;
        }

        /************************************************
        * getNewExtension()
        * 
        ************************************************/
	    private string getNewExtension(FileType fileType)
        {
            // A value outside the enum matches neither case and yields an empty extension, so the
            // path would lose its extension entirely.
            string extension = "";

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

        /************************************************
        * getDelimiter()
        * 
        ************************************************/
	    private string getDelimiter(FileType fileType)
        {
            // This local shadows the delimiter field. A value outside the enum returns an empty
            // string, which would run all fields together.
            string delimiter = "";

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

        /************************************************
        * GetExtension()
        * 
        ************************************************/
        public string GetExtension(string filePath)
        {
            // Returns the text after the last dot, in lower case and without the dot. For example,
            // "Patterns.CSV" gives "csv", while an empty path or one with no dot gives an empty
            // string. A null path throws on the Length check.
            string extension = "";

            if (filePath.Length > 0)
            {
                int dotIndex = filePath.LastIndexOf(".");
                if (dotIndex >= 0)
                {
                    extension = filePath.Substring(dotIndex + 1).ToLower();
                }
            }
            return extension;

        }

        /************************************************
        * GetFileType()
        * 
        ************************************************/
        private FileType GetFileType(string filePath, string extension)
        {
            // Defaults to tab-delimited, and only the extension "csv" in any letter case switches
            // it to CSV. The filePath argument is not read. The public GetFileType(string)
            // defaults the other way, to CSV.
            FileType fileType = FileType.TabDelimited;
            string delimiter = getDelimiter(fileType);

            if (extension.ToLower() == "csv")
            {
                fileType = FileType.CSV;
            }

            return fileType;
        }


        /************************************************
        * GetCategoryID()
        * 
        ************************************************/
        public int GetCategoryID(string categoryName)
        {
            // Looks the name up in the cached categories table and returns its ID, or 0 when no
            // category has that name. The first call fills categoriesDataTable.
            int categoryID = 0;
            Categories categoriesDAO = new Categories();
            DataRow foundRow = null;

            if (categoriesDataTable == null)
            {
                categoriesDataTable = categoriesDAO.Load();
            }

            foundRow = categoriesDAO.Find(categoriesDataTable, categoryName);
            if (foundRow != null)
            {
                categoryID = Convert.ToInt32(foundRow[categoriesDAO.FIELD_CATEGORYID].ToString());
            }

            foundRow = null;
            categoriesDAO = null;

            return categoryID;
        }

        /************************************************
        * setCategoryItemData()
        * 
        ************************************************/
        private string setCategoryItemData(DataRow dataRow)
        {
            // Builds one line for a category item, or an empty string when the row is null. The
            // fields are name, an empty column, description, another empty column, the parent
            // name, the image file name and the embedded image, with no delimiter after the last
            // field and a newline at the end.
            string fieldsText = "";
            if (dataRow != null)
            {
                CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                CategoryItems categoryitemsDAO = new CategoryItems();
                
                // The parent is resolved within currentCategoryID, not within a category passed
                // in.
                string parentCategoryItemName = GetCategoryItem(currentCategoryID, Convert.ToInt32(dataRow[categoryitemsDAO.FIELD_CATEGORYITEMPARENTID].ToString()));
                
                // Name, description and parent name are display-formatted and quoted when they
                // hold a comma. The image file name and the embedded image are written exactly as
                // stored.
                fieldsText = fieldsText +   replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[categoryitemsDAO.FIELD_CATEGORYITEMNAME].ToString())) + delimiter;
                fieldsText += delimiter;
                fieldsText = fieldsText +   replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[categoryitemsDAO.FIELD_CATEGORYITEMDESCRIPTION].ToString())) + delimiter;
                fieldsText += delimiter;
                fieldsText = fieldsText +   replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(parentCategoryItemName)) + delimiter;
                fieldsText = fieldsText +   dataRow[categoryitemsDAO.FIELD_CATEGORYITEMIMAGEFILENAME].ToString() + delimiter;
                fieldsText += dataRow[categoryitemsDAO.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();

                fieldsText += System.Environment.NewLine;

                categoryitemsDAO = null;
                commonFormatFunctions = null;
            }

            return fieldsText;
        }


        /************************************************
        * GetCategoryItem()
        * 
        ************************************************/
        public string GetCategoryItem(int categoryID, int categoryItemID)
        {
            // Returns the name of the item with the given ID, or an empty string when the cached
            // table has no such row.
            string categoryItemName = "";
            CategoryItems categoryItemsDAO = new CategoryItems();
            DataRow foundRow = null;

            if (categoryItemsDataTable == null)
            {
                // The items are loaded once, using currentCategoryID rather than the categoryID
                // parameter. Later calls reuse that table whatever ID they pass.
                categoryItemsDataTable = categoryItemsDAO.LoadByCategory(currentCategoryID);
            }

            foundRow = categoryItemsDAO.Find(categoryItemsDataTable, categoryItemID);
            if (foundRow != null)
            {
                categoryItemName = foundRow[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString();
            }

            foundRow = null;
            categoryItemsDAO = null;

            return categoryItemName;
        }

        /************************************************
        * GetCategoryItem()
        * 
        ************************************************/
        public int GetCategoryItem(int categoryID, string categoryItemName)
        {
            // Searches categoryItemsDataTable by name and returns the item's ID, or 0 when no item
            // has that name. It never loads the table itself.
            int categoryItemID = 0;
            DataRow foundRow = null;
            CategoryItems categoryItemsDAO = new CategoryItems();

            foundRow = categoryItemsDAO.Find(categoryItemsDataTable, categoryItemName);
            if (foundRow != null)
            {
                categoryItemID = Convert.ToInt32(foundRow[categoryItemsDAO.FIELD_CATEGORYITEMID].ToString());
            }

            foundRow = null;
            categoryItemsDAO = null;

            return categoryItemID;
        }

        /************************************************
        * getMyInventorySewingPatternsData()
        * 
        ************************************************/
        private string getMyInventorySewingPatternsData(string filePath)
        {
            // Loads every inventory entry and builds each entry's related arrays. Entries flagged
            // as deleted are skipped, and the rest get one appended line per row index. The
            // returned text is only what remains when the last append reported failure.
            string recordsText = "";
            DataRow dataRow = null;            
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            UpdateProgressBar("Exporting My Sewing Patterns Inventory data ... ");
            
            MyInventorySewingPatterns myInventorySewingPatternsDAO = new MyInventorySewingPatterns();
            // Load() returns the whole entry table. Each entry's full row is then fetched again by
            // ID inside GetListSewingPatternArray.
            DataTable dataTable = myInventorySewingPatternsDAO.Load();

            // The module ID and SetForeignKeys are applied to this DAO after Load has already
            // returned its table. From the loaded rows the loop reads only the entry ID and the
            // pattern name.
            myInventorySewingPatternsDAO.currentModuleID = currentModule.currentModuleID;
            myInventorySewingPatternsDAO.SetForeignKeys();

            foreach (DataRow dataRow_loopVariable in dataTable.Rows)
            {
                dataRow = dataRow_loopVariable;
                // Each call moves the bar one step. The message uses the pattern name column of
                // the loaded entry row.
                UpdateProgressBar("Exporting the " + commonFormatFunctions.FormatStringForDisplay(dataRow[myInventorySewingPatternsDAO.FIELD_SEWINGPATTERNNAME].ToString()) + " Sewing Pattern ... ");
                
                // Everything else hangs off this array. If the entry cannot be reloaded by ID, its
                // slots stay null and the ToString call on slot 1 then throws a
                // NullReferenceException.
                string[] listsewingpatternArray = this.GetListSewingPatternArray(SourceType.MyInventorySewingPatterns, Convert.ToInt32(dataRow[myInventorySewingPatternsDAO.FIELD_MYINVENTORYSEWINGPATTERNID].ToString()));
                string[] sewingpatternArray = this.GetSewingPatternArray(Convert.ToInt32(listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNSEWINGPATTERNID].ToString()));
                // The manufacturer and the pattern rating come from IDs stored on the pattern row,
                // not on the list entry.
                string[] manufacturerArray = this.GetManufacturerArray(Convert.ToInt32(sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNMANUFACTURERID].ToString()));
                string[] ratingArray = this.GetRatingArray(Convert.ToInt32(sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNRATINGID].ToString()));
                // One row per live category link of the pattern. Each row has already been
                // replaced by its top-level ancestor, so the names here are top-level category
                // names.
                string[,] sewingpatterndescriptionArray = this.GetModuleItemCategoryItemArray(Convert.ToInt32(listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNSEWINGPATTERNID].ToString()));
                string[] keywordArray = this.GetKeywordArray(Convert.ToInt32(listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNSEWINGPATTERNID].ToString()));

                // One row is written per category or keyword, whichever count is larger. For
                // example, 3 categories and 1 keyword give 3 rows, and only the first row has a
                // keyword. With no categories and no keywords (a pattern taken out of its only
                // category), the entry still writes its one row.
                int maxElements = sewingpatterndescriptionArray.GetLength(0);
                if (maxElements < keywordArray.Length)
                {
                    maxElements = keywordArray.Length;
                }
                if (maxElements == 0)
                {
                    maxElements = 1;
                }

                // The entry's own rating, size and list come from slots 4, 3 and 5. These are
                // fetched before the deleted check, so deleted entries are still read even though
                // none of their rows are written.
                string[] myInventoryratingArray = this.GetRatingArray(Convert.ToInt32(listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNRATINGID].ToString()));
                string[] sewingpatternsizeArray = this.GetCategoryItemArray(Convert.ToInt32(listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNSIZEID].ToString()));
                string[] listArray = this.GetListArray(SourceType.MyInventorySewingPatterns, Convert.ToInt32(listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNLISTID].ToString()));

                // Entries flagged as deleted are skipped. Convert.ToBoolean expects "True" or
                // "False" here.
                if (!Convert.ToBoolean(listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNISDELETED].ToString()))
                {
                    // Each row repeats the list entry, pattern, manufacturer, rating, size and
                    // list columns. The keyword and category columns move through the arrays by
                    // loopCounter.
                    for (int loopCounter = 0; loopCounter < maxElements; loopCounter++)
                    {
                            // Slots 2, 6 and 7 fill the amount, description and last-updated
                            // columns. Description and last updated were already formatted and
                            // comma-quoted when the array was built.
                            recordsText += listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNAMOUNT] + delimiter;
                            recordsText += listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNDESCRIPTION] + delimiter;
                            recordsText += listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNLASTUPDATED] + delimiter;

                            // Pattern values were formatted and comma-quoted in
                            // GetSewingPatternArray, so they are copied into the row unchanged.
                            recordsText += sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNNUMBER] + delimiter;
                            recordsText += sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNNAME] + delimiter;
                            recordsText += sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNDESCRIPTION] + delimiter;
                            recordsText += sewingpatternArray[SEWINGPATTERNINDEX_MODULEITEMIMAGEIMAGEFILENAME] + delimiter;
                            recordsText += sewingpatternArray[SEWINGPATTERNINDEX_MODULEITEMIMAGEEMBEDDEDIMAGE] + delimiter;

                            // If the manufacturer was not found, these slots are null, and each
                            // adds nothing but its delimiter, leaving three empty columns.
                            recordsText += manufacturerArray[MANUFACTURERINDEX_MANUFACTURERNAME] + delimiter;
                            recordsText += manufacturerArray[MANUFACTURERINDEX_MANUFACTURERDESCRIPTION] + delimiter;
                            recordsText += manufacturerArray[MANUFACTURERINDEX_MANUFACTURERURL] + delimiter;

                            // The tracking strings are updated inside the row loop. So an entry
                            // spanning three rows shows its rating details only on the first row,
                            // and rows two and three carry the name followed by three blank
                            // fields.
                            recordsText += ratingArray[RATINGINDEX_RATINGNAME] + delimiter;
                            // Rating details are written only the first time a rating name
                            // appears. Later rows keep the name but get three empty columns. For
                            // example, after "Good" has been written once, the next "Good" row
                            // holds Good followed by three empty fields.
                            if (!includedRatingNames.Contains(ratingArray[RATINGINDEX_RATINGNAME] + delimiter))
                            {
                                recordsText += ratingArray[RATINGINDEX_RATINGVALUE] + delimiter;
                                recordsText += ratingArray[RATINGINDEX_RATINGIMAGEFILENAME] + delimiter;
                                recordsText += ratingArray[RATINGINDEX_RATINGEMBEDDEDIMAGE] + delimiter;

                                // Each name is stored with a trailing delimiter, for example
                                // "Good,Great,". The Contains check above matches a name together
                                // with its delimiter.
                                includedRatingNames += ratingArray[RATINGINDEX_RATINGNAME] + delimiter;
                            }
                            else
                            {
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                            }

                            recordsText += myInventoryratingArray[RATINGINDEX_RATINGNAME] + delimiter;
                            // The pattern rating and the user's own rating share
                            // includedRatingNames. A name written under one is left blank under
                            // the other.
                            if (!includedRatingNames.Contains(myInventoryratingArray[RATINGINDEX_RATINGNAME] + delimiter))
                            {
                                recordsText += myInventoryratingArray[RATINGINDEX_RATINGVALUE] + delimiter;
                                recordsText += myInventoryratingArray[RATINGINDEX_RATINGIMAGEFILENAME] + delimiter;
                                recordsText += myInventoryratingArray[RATINGINDEX_RATINGEMBEDDEDIMAGE] + delimiter;

                                includedRatingNames += myInventoryratingArray[RATINGINDEX_RATINGNAME] + delimiter;
                            }
                            else
                            {
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                            }

                            // Size details follow the same write-once rule as ratings, with their
                            // own name list.
                            recordsText += sewingpatternsizeArray[CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;
                            if (!includedSewingSizeNames.Contains(sewingpatternsizeArray[CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter))
                            {
                                recordsText += sewingpatternsizeArray[CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION] + delimiter;
                                recordsText += sewingpatternsizeArray[CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME] + delimiter;
                                recordsText += sewingpatternsizeArray[CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE] + delimiter;

                                includedSewingSizeNames += sewingpatternsizeArray[CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;
                            }
                            else
                            {
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                            }

                            // The parent name is written on every row, even when the size details
                            // are blank.
                            recordsText += sewingpatternsizeArray[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] + delimiter;

                            recordsText += listArray[LISTINDEX_LISTNAME] + delimiter;
                            // Inventory list names and wish list names are tracked separately, so
                            // each kind of export writes its list details once.
                            if (!includedInventoryListNames.Contains(listArray[LISTINDEX_LISTNAME] + delimiter))
                            {
                                recordsText += listArray[LISTINDEX_LISTNOTES] + delimiter;
                                recordsText += listArray[LISTINDEX_LISTSORT] + delimiter;
                                recordsText += listArray[LISTINDEX_LISTIMAGEFILENAME] + delimiter;
                                recordsText += listArray[LISTINDEX_LISTEMBEDDEDIMAGE] + delimiter;

                                includedInventoryListNames += listArray[LISTINDEX_LISTNAME] + delimiter;
                            }
                            else
                            {
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                            }

                            // Keyword slots past the end of the array get an empty column to keep
                            // the columns aligned.
                            if (keywordArray.Length > loopCounter)
                            {
                                // A null slot, left by GetKeywordArray when a linked keyword row
                                // is missing, also produces an empty keyword column.
                                recordsText += keywordArray[loopCounter] + delimiter;
                            }
                            else
                            {
                                recordsText += delimiter;
                            }

                            // The category name, link and parent are written on every row. The
                            // description, image file name and embedded image are written only the
                            // first time the name appears.
                            if (sewingpatterndescriptionArray.GetLength(0) > loopCounter)
                            {
                                // loopCounter picks the category row. The name is that of the
                                // top-level ancestor chosen in GetModuleItemCategoryItemArray.
                                recordsText += sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;

                                if (!includedCategoryItemNames.Contains(sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter))
                                {
                                    recordsText += sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION] + delimiter;
                                    recordsText += sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME] + delimiter;
                                    recordsText += sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE] + delimiter;

                                    includedCategoryItemNames += sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;
                                }
                                else
                                {
                                    recordsText += delimiter;
                                    recordsText += delimiter;
                                    recordsText += delimiter;
                                }

                                // LINK is TRUE when the linked category had no parent and FALSE
                                // after the parent walk. The stored parent name is that of the
                                // final ancestor, which is empty or null for a top-level item.
                                recordsText += sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMLINK] + delimiter;
                                recordsText += sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] + delimiter;
                            }
                            else
                            {
                                // This padding stands in for the category columns of a row that
                                // has a keyword but no category.
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                            }

                            // Every field, the last one included, is followed by the delimiter
                            // before the newline.
                            recordsText += System.Environment.NewLine;

                            // The bar advances once per row written, on top of the step taken per
                            // entry, so an entry with many categories or keywords moves it
                            // further.
                            UpdateProgressBar("Adding the " + dataRow[myInventorySewingPatternsDAO.FIELD_SEWINGPATTERNNAME].ToString() + " Sewing Pattern to the file ... ");
                            // Each row is appended as soon as it is built, so a long export does
                            // not hold the whole file in memory. The text is cleared only when the
                            // append reports success.
                            bool done = appendToFile(filePath, recordsText, false);
                            if (done)
                            {
                                // After a successful append the buffer is emptied, so the next row
                                // does not write this one again.
                                recordsText = "";
                            }
                    }
                }
            }

            myInventorySewingPatternsDAO = null;
            commonFormatFunctions = null;

            // The buffer is cleared after each successful append, so this holds text only when the
            // final append reported failure.
            return recordsText;
        }



        /************************************************
        * getMyWishListSewingPatternsData()
        * 
        ************************************************/
        private string getMyWishListSewingPatternsData(string filePath)
        {
            // Follows the same steps as the inventory export but reads the wish list entry table,
            // the wish list lists and includedWishlistListNames. The rating, size and category
            // tracking strings are shared with the inventory export.
            string recordsText = "";
            DataRow dataRow = null;
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            UpdateProgressBar("Exporting My Sewing Patterns Wishlist data ... ");

            MyWishListSewingPatterns myWishListSewingPatternsDAO = new MyWishListSewingPatterns();
            DataTable dataTable = myWishListSewingPatternsDAO.Load();
            myWishListSewingPatternsDAO.currentModuleID = currentModule.currentModuleID;
            myWishListSewingPatternsDAO.SetForeignKeys();
            foreach (DataRow dataRow_loopVariable in dataTable.Rows)
            {
                dataRow = dataRow_loopVariable;
                UpdateProgressBar("Exporting the " + commonFormatFunctions.FormatStringForDisplay(dataRow[myWishListSewingPatternsDAO.FIELD_SEWINGPATTERNNAME].ToString()) + " Sewing Pattern ... ");

                string[] listsewingpatternArray = this.GetListSewingPatternArray(SourceType.MyWishListSewingPatterns, Convert.ToInt32(dataRow[myWishListSewingPatternsDAO.FIELD_MYWISHLISTSEWINGPATTERNID].ToString()));
                string[] sewingpatternArray = this.GetSewingPatternArray(Convert.ToInt32(listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNSEWINGPATTERNID].ToString()));
                string[] manufacturerArray = this.GetManufacturerArray(Convert.ToInt32(sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNMANUFACTURERID].ToString()));
                string[] ratingArray = this.GetRatingArray(Convert.ToInt32(sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNRATINGID].ToString()));
                string[,] sewingpatterndescriptionArray = this.GetModuleItemCategoryItemArray(Convert.ToInt32(listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNSEWINGPATTERNID].ToString()));
                string[] keywordArray = this.GetKeywordArray(Convert.ToInt32(listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNSEWINGPATTERNID].ToString()));

                // Row count follows the same rule as the inventory export: the larger of the
                // category and keyword counts, and never less than one.
                int maxElements = sewingpatterndescriptionArray.GetLength(0);
                if (maxElements < keywordArray.Length)
                {
                    maxElements = keywordArray.Length;
                }
                if (maxElements == 0)
                {
                    maxElements = 1;
                }

                // The wish list entry's own rating, size and list come from slots 4, 3 and 5 of
                // its array.
                string[] myWishListratingArray = this.GetRatingArray(Convert.ToInt32(listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNRATINGID].ToString()));
                string[] sewingpatternsizeArray = this.GetCategoryItemArray(Convert.ToInt32(listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNSIZEID].ToString()));
                string[] listArray = this.GetListArray(SourceType.MyWishListSewingPatterns, Convert.ToInt32(listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNLISTID].ToString()));

                // Deleted wish list entries are skipped, the same as in the inventory export.
                if (!Convert.ToBoolean(listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNISDELETED].ToString()))
                {
                    for (int loopCounter = 0; loopCounter < maxElements; loopCounter++)
                    {
                            recordsText += listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNAMOUNT] + delimiter;
                            recordsText += listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNDESCRIPTION] + delimiter;
                            recordsText += listsewingpatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNLASTUPDATED] + delimiter;

                            recordsText += sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNNUMBER] + delimiter;
                            recordsText += sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNNAME] + delimiter;
                            recordsText += sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNDESCRIPTION] + delimiter;
                            recordsText += sewingpatternArray[SEWINGPATTERNINDEX_MODULEITEMIMAGEIMAGEFILENAME] + delimiter;
                            recordsText += sewingpatternArray[SEWINGPATTERNINDEX_MODULEITEMIMAGEEMBEDDEDIMAGE] + delimiter;

                            recordsText += manufacturerArray[MANUFACTURERINDEX_MANUFACTURERNAME] + delimiter;
                            recordsText += manufacturerArray[MANUFACTURERINDEX_MANUFACTURERDESCRIPTION] + delimiter;
                            recordsText += manufacturerArray[MANUFACTURERINDEX_MANUFACTURERURL] + delimiter;

                            // The pattern rating and the wish list rating share
                            // includedRatingNames. A name written in either column, in this export
                            // or an earlier one on the same instance, is left blank afterward.
                            recordsText += ratingArray[RATINGINDEX_RATINGNAME] + delimiter;
                            if (!includedRatingNames.Contains(ratingArray[RATINGINDEX_RATINGNAME] + delimiter))
                            {
                                recordsText += ratingArray[RATINGINDEX_RATINGVALUE] + delimiter;
                                recordsText += ratingArray[RATINGINDEX_RATINGIMAGEFILENAME] + delimiter;
                                recordsText += ratingArray[RATINGINDEX_RATINGEMBEDDEDIMAGE] + delimiter;

                                includedRatingNames += ratingArray[RATINGINDEX_RATINGNAME] + delimiter;
                            }
                            else
                            {
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                            }

                            recordsText += myWishListratingArray[RATINGINDEX_RATINGNAME] + delimiter;
                            if (!includedRatingNames.Contains(myWishListratingArray[RATINGINDEX_RATINGNAME] + delimiter))
                            {
                                recordsText += myWishListratingArray[RATINGINDEX_RATINGVALUE] + delimiter;
                                recordsText += myWishListratingArray[RATINGINDEX_RATINGIMAGEFILENAME] + delimiter;
                                recordsText += myWishListratingArray[RATINGINDEX_RATINGEMBEDDEDIMAGE] + delimiter;

                                includedRatingNames += myWishListratingArray[RATINGINDEX_RATINGNAME] + delimiter;
                            }
                            else
                            {
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                            }

                            // Size details are written once per size name across both kinds of
                            // export. The name itself appears on every row.
                            recordsText += sewingpatternsizeArray[CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;
                            if (!includedSewingSizeNames.Contains(sewingpatternsizeArray[CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter))
                            {
                                recordsText += sewingpatternsizeArray[CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION] + delimiter;
                                recordsText += sewingpatternsizeArray[CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME] + delimiter;
                                recordsText += sewingpatternsizeArray[CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE] + delimiter;

                                includedSewingSizeNames += sewingpatternsizeArray[CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;
                            }
                            else
                            {
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                            }

                            recordsText += sewingpatternsizeArray[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] + delimiter;

                            recordsText += listArray[LISTINDEX_LISTNAME] + delimiter;
                            // The wish list uses its own list-name tracking, separate from the
                            // inventory list names.
                            if (!includedWishlistListNames.Contains(listArray[LISTINDEX_LISTNAME] + delimiter))
                            {
                                recordsText += listArray[LISTINDEX_LISTNOTES] + delimiter;
                                recordsText += listArray[LISTINDEX_LISTSORT] + delimiter;
                                recordsText += listArray[LISTINDEX_LISTIMAGEFILENAME] + delimiter;
                                recordsText += listArray[LISTINDEX_LISTEMBEDDEDIMAGE] + delimiter;

                                includedWishlistListNames += listArray[LISTINDEX_LISTNAME] + delimiter;
                            }
                            else
                            {
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                            }

                            // Keywords fill the rows from the top, and later rows, or slots left
                            // null, get an empty column.
                            if (keywordArray.Length > loopCounter)
                            {
                                recordsText += keywordArray[loopCounter] + delimiter;
                            }
                            else
                            {
                                recordsText += delimiter;
                            }


                            // Category names, links and parents are written on every row that has
                            // a category, and the three detail columns only where the name first
                            // appears.
                            if (sewingpatterndescriptionArray.GetLength(0) > loopCounter)
                            {
                                recordsText += sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;

                                if (!includedCategoryItemNames.Contains(sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter))
                                {
                                    recordsText += sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION] + delimiter;
                                    recordsText += sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME] + delimiter;
                                    recordsText += sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE] + delimiter;

                                    includedCategoryItemNames += sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMNAME] + delimiter;
                                }
                                else
                                {
                                    recordsText += delimiter;
                                    recordsText += delimiter;
                                    recordsText += delimiter;
                                }

                                recordsText += sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMLINK] + delimiter;
                                recordsText += sewingpatterndescriptionArray[loopCounter, CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] + delimiter;
                            }
                            else
                            {
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                                recordsText += delimiter;
                            }

                            // As in the inventory export, every field ends with the delimiter
                            // before the newline.
                            recordsText += System.Environment.NewLine;

                            UpdateProgressBar("Adding the " + dataRow[myWishListSewingPatternsDAO.FIELD_SEWINGPATTERNNAME].ToString() + " Sewing Pattern to the file ... ");
                            // Each row is appended as soon as it is built, and the buffer is
                            // cleared once the append reports success.
                            bool done = appendToFile(filePath, recordsText, false);
                            if (done)
                            {
                                recordsText = "";
                            }
                    }
                }
            }

            myWishListSewingPatternsDAO = null;
            commonFormatFunctions = null;

            // Holds text only when the final append reported failure.
            return recordsText;
        }

        /************************************************
        * GetListSewingPatternArray()
        * 
        ************************************************/
        private string[] GetListSewingPatternArray(SourceType sourceType, int listSewingPatternID)
        {
            // The array size is the last index plus one. A new field needs a new index and a
            // change to this size.
            string[] listSewingPatternArray = new string[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNISDELETED + 1];
            // Only the description and last-updated fields go through display formatting and comma
            // quoting. IDs, amount and the deleted flag are kept as raw text.
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            DataRow dataRow = null;
            DataTable dataTable = null;
            // Never advanced, so only the first row of the loaded table is used.
            int index = 0;

            switch (sourceType)
            {
                case SourceType.MyInventorySewingPatterns:
                    MyInventorySewingPatterns myInventorySewingPatternsDAO = new MyInventorySewingPatterns();

                    // Loads the entry by its ID. When nothing comes back, the array is returned
                    // with all nine slots null.
                    dataTable = myInventorySewingPatternsDAO.Load(listSewingPatternID);

                    myInventorySewingPatternsDAO.currentModuleID = currentModule.currentModuleID;
                    myInventorySewingPatternsDAO.SetForeignKeys();

                    if ((dataTable != null) && (dataTable.Rows.Count > 0))
                    {
                        dataRow = dataTable.Rows[index];
                        // IDs and the amount are copied as their raw ToString text so the callers
                        // can convert the IDs back with Convert.ToInt32.
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNID] = dataRow[myInventorySewingPatternsDAO.FIELD_MYINVENTORYSEWINGPATTERNID].ToString();
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNSEWINGPATTERNID] = dataRow[myInventorySewingPatternsDAO.FIELD_MYINVENTORYSEWINGPATTERNSEWINGPATTERNID].ToString();
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNAMOUNT] = dataRow[myInventorySewingPatternsDAO.FIELD_MYINVENTORYSEWINGPATTERNAMOUNT].ToString();
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNSIZEID] = dataRow[myInventorySewingPatternsDAO.FIELD_MYINVENTORYSEWINGPATTERNSIZEID].ToString();
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNRATINGID] = dataRow[myInventorySewingPatternsDAO.FIELD_MYINVENTORYSEWINGPATTERNRATINGID].ToString();
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNLISTID] = dataRow[myInventorySewingPatternsDAO.FIELD_MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID].ToString();
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNDESCRIPTION] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[myInventorySewingPatternsDAO.FIELD_MYINVENTORYSEWINGPATTERNDESCRIPTION].ToString()));
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNLASTUPDATED] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[myInventorySewingPatternsDAO.FIELD_MYINVENTORYSEWINGPATTERNLASTUPDATED].ToString()));
                        // The deleted flag is kept as text. The caller converts it with
                        // Convert.ToBoolean.
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNISDELETED] = dataRow[myInventorySewingPatternsDAO.FIELD_MYINVENTORYSEWINGPATTERNISDELETED].ToString();
                    }
                    break;

                case SourceType.MyWishListSewingPatterns:
                    MyWishListSewingPatterns myWishListSewingPatternsDAO = new MyWishListSewingPatterns();

                    // Fills the same nine slots from the wish list columns, so the row writers
                    // read both sources through the same indexes.
                    dataTable = myWishListSewingPatternsDAO.Load(listSewingPatternID);

                    myWishListSewingPatternsDAO.currentModuleID = currentModule.currentModuleID;
                    myWishListSewingPatternsDAO.SetForeignKeys();

                    if ((dataTable != null) && (dataTable.Rows.Count > 0))
                    {
                        dataRow = dataTable.Rows[index];
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNID] = dataRow[myWishListSewingPatternsDAO.FIELD_MYWISHLISTSEWINGPATTERNID].ToString();
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNSEWINGPATTERNID] = dataRow[myWishListSewingPatternsDAO.FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID].ToString();
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNAMOUNT] = dataRow[myWishListSewingPatternsDAO.FIELD_MYWISHLISTSEWINGPATTERNAMOUNT].ToString();
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNSIZEID] = dataRow[myWishListSewingPatternsDAO.FIELD_MYWISHLISTSEWINGPATTERNSIZEID].ToString();
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNRATINGID] = dataRow[myWishListSewingPatternsDAO.FIELD_MYWISHLISTSEWINGPATTERNRATINGID].ToString();
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNLISTID] = dataRow[myWishListSewingPatternsDAO.FIELD_MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID].ToString();
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNDESCRIPTION] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[myWishListSewingPatternsDAO.FIELD_MYWISHLISTSEWINGPATTERNDESCRIPTION].ToString()));
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNLASTUPDATED] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[myWishListSewingPatternsDAO.FIELD_MYWISHLISTSEWINGPATTERNLASTUPDATED].ToString()));
                        listSewingPatternArray[LISTSEWINGPATTERNINDEX_LISTSEWINGPATTERNISDELETED] = dataRow[myWishListSewingPatternsDAO.FIELD_MYWISHLISTSEWINGPATTERNISDELETED].ToString();
                    }
                    break;

            }
            // With no default branch, a source value outside the enum returns an array of nulls.
            return listSewingPatternArray;
        }


        /************************************************
         * GetSewingPatternArray()
         * 
         ************************************************/
        private string[] GetSewingPatternArray(int sewingPatternID)
        {
            // Seven slots, up to the rating ID index.
            string[] sewingpatternArray = new string[SEWINGPATTERNINDEX_SEWINGPATTERNRATINGID + 1];
            SewingPatterns sewingPatternsDAO = new SewingPatterns();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            // The row must exist. Reading a column of a null result throws a
            // NullReferenceException, which ends the whole export.
            DataRow dataRow = sewingPatternsDAO.Find(sewingPatternID);

            sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNNUMBER] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[sewingPatternsDAO.FIELD_SEWINGPATTERNNUMBER].ToString()));
            sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNNAME] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[sewingPatternsDAO.FIELD_SEWINGPATTERNNAME].ToString()));
            sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNDESCRIPTION] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[sewingPatternsDAO.FIELD_SEWINGPATTERNDESCRIPTION].ToString()));
            sewingpatternArray[SEWINGPATTERNINDEX_MODULEITEMIMAGEIMAGEFILENAME] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[sewingPatternsDAO.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString()));
            sewingpatternArray[SEWINGPATTERNINDEX_MODULEITEMIMAGEEMBEDDEDIMAGE] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[sewingPatternsDAO.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString()));
            // The two ID columns are kept raw because the callers convert them with
            // Convert.ToInt32. An empty text, such as a DBNull column gives, would make that
            // conversion throw a FormatException.
            sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNMANUFACTURERID] = dataRow[sewingPatternsDAO.FIELD_SEWINGPATTERNMANUFACTURERID].ToString();
            sewingpatternArray[SEWINGPATTERNINDEX_SEWINGPATTERNRATINGID] = dataRow[sewingPatternsDAO.FIELD_SEWINGPATTERNRATINGID].ToString();

            return sewingpatternArray;
        }


        /************************************************
        * GetManufacturerArray()
        * 
        ************************************************/
        private string[] GetManufacturerArray(int manufacturerID)
        {
            // Three slots up to the URL index, all left null when the manufacturer is not found.
            string[] manufacturerArray = new string[MANUFACTURERINDEX_MANUFACTURERURL + 1];
            Manufacturers manufacturersDAO = new Manufacturers();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            DataRow dataRow = manufacturersDAO.Find(manufacturerID);

            // A pattern with no maker leaves the maker's columns empty, as GetRatingArray does for no rating.
            if (dataRow != null)
            {
                manufacturerArray[MANUFACTURERINDEX_MANUFACTURERNAME] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[manufacturersDAO.FIELD_MANUFACTURERNAME].ToString()));
                manufacturerArray[MANUFACTURERINDEX_MANUFACTURERDESCRIPTION] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[manufacturersDAO.FIELD_MANUFACTURERDESCRIPTION].ToString()));
                manufacturerArray[MANUFACTURERINDEX_MANUFACTURERURL] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[manufacturersDAO.FIELD_MANUFACTURERWEBSITEURL].ToString()));
            }

            return manufacturerArray;
        }


        /************************************************
        * GetRatingArray()
        * 
        ************************************************/
        private string[] GetRatingArray(int ratingID)
        {
            // Four slots up to the embedded-image index. When the rating is not found they all
            // stay null, and the row writers turn null into empty columns.
            string[] ratingArray = new string[RATINGINDEX_RATINGEMBEDDEDIMAGE + 1];
            Ratings ratingsDAO = new Ratings();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            // Looks up by ID through the DAO directly. GetRatingName, by contrast, searches the
            // cached ratingsDataTable.
            DataRow dataRow = ratingsDAO.Find(ratingID);

            if (dataRow != null)
            {
                ratingArray[RATINGINDEX_RATINGNAME] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[ratingsDAO.FIELD_RATINGNAME].ToString()));
                ratingArray[RATINGINDEX_RATINGVALUE] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[ratingsDAO.FIELD_RATINGVALUE].ToString()));
                ratingArray[RATINGINDEX_RATINGIMAGEFILENAME] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[ratingsDAO.FIELD_RATINGIMAGEFILENAME].ToString()));
                // Unlike the other fields, the embedded image is not passed through
                // replaceSpecialCharacters.
                ratingArray[RATINGINDEX_RATINGEMBEDDEDIMAGE] = dataRow[ratingsDAO.FIELD_RATINGEMBEDDEDIMAGE].ToString();
            }
            return ratingArray;
        }

        /************************************************
        * GetModuleItemCategoryItemArray()
        * 
        ************************************************/
        private string[,] GetModuleItemCategoryItemArray(int sewingPatternID)
        {
            // Starts as an empty 0 by 0 array and is replaced once the number of live links is
            // known. A pattern with no links therefore returns a zero-row array.
            string[,] moduleItemCategoryItemArray = new string[0, 0];
            // Row counter into the result, advanced once per live link.
            int index = 0;

            ModuleItemCategoryItems moduleitemcategoryitemsDAO = new ModuleItemCategoryItems();
            CategoryItems categoryItemsDAO = new CategoryItems();

            // The category ID is looked up through a cached table. The categories are loaded only
            // once per instance.
            int categoryID = GetCategoryID(CATEGORYNAME_SEWINGPATTERNS);

            // Loads this pattern's category links in the current module. The Select below filters
            // again on the module item ID as well as the deleted flag.
            DataTable dataTable = moduleitemcategoryitemsDAO.LoadByModuleItem(currentModule.currentModuleID, sewingPatternID);

            // Only the live links: a category taken off the pattern is stored as a deleted link.
            DataRow[] loopVariables = dataTable.Select("Convert(" + moduleitemcategoryitemsDAO.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + ", 'System.Int32') = " + sewingPatternID
                + " and Convert(" + moduleitemcategoryitemsDAO.FIELD_MODULEITEMCATEGORYITEMISDELETED + ", 'System.Boolean') = false");
            
            // The array has one row per linked category, and the columns run up to the parent-name
            // index.
            moduleItemCategoryItemArray = new string[loopVariables.Length, CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME + 1];
            foreach (DataRow dataRow in loopVariables)
            {
                // Each link's category item is fetched one row at a time by ID. The item's name,
                // details and parent name come back in the six-slot layout.
                string[] categoryItemArray = GetCategoryItemArray(Convert.ToInt32(dataRow[moduleitemcategoryitemsDAO.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString()));

                moduleItemCategoryItemArray[index, CATEGORYITEMINDEX_CATEGORYITEMNAME] = categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMNAME];
                moduleItemCategoryItemArray[index, CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION] = categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION];
                moduleItemCategoryItemArray[index, CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME] = categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME];
                moduleItemCategoryItemArray[index, CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE] = categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE];
                // "TRUE" marks a category linked directly to the pattern.
                moduleItemCategoryItemArray[index, CATEGORYITEMINDEX_CATEGORYITEMLINK] = "TRUE";
                // The parent name is kept so the walk below can climb from it.
                moduleItemCategoryItemArray[index, CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] = categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME];

                // The walk starts from the linked item's parent. An empty or null name means the
                // item is already top level.
                string categoryItemParentName = categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME];

                // This walks up the parent chain and overwrites the same row with each ancestor in
                // turn. The row ends as the top-level ancestor with link "FALSE". For example,
                // "Summer" under "Dresses" ends as "Dresses" with link FALSE. Without a parent,
                // the row keeps the linked item with link TRUE.
                while (!string.IsNullOrEmpty(categoryItemParentName))
                {
                    // This lookup relies on categoryItemsDataTable, which the overload taking an
                    // item ID loads.
                    int index_2 = GetCategoryItem(categoryID, categoryItemParentName);
                    // The parent name is turned back into an ID through the cached category items,
                    // and the full item is then fetched again by that ID.
                    categoryItemArray = GetCategoryItemArray(index_2);

                    moduleItemCategoryItemArray[index, CATEGORYITEMINDEX_CATEGORYITEMNAME] = categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMNAME];
                    moduleItemCategoryItemArray[index, CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION] = categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION];
                    moduleItemCategoryItemArray[index, CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME] = categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME];
                    moduleItemCategoryItemArray[index, CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE] = categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE];
                    moduleItemCategoryItemArray[index, CATEGORYITEMINDEX_CATEGORYITEMLINK] = "FALSE";
                    moduleItemCategoryItemArray[index, CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] = categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME];

                    // Moves one level up. For the chain Summer under Dresses under Clothing, the
                    // row holds Dresses after the first pass and Clothing after the second, with
                    // LINK FALSE, and the walk stops when Clothing's parent name is empty.
                    categoryItemParentName = categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME];
                }

                // Advanced after the walk, so each live link fills exactly one row however many
                // ancestors it has.
                index++;
            }

            return moduleItemCategoryItemArray;
        }



        /************************************************
        * GetCategoryItemArray()
        * 
        ************************************************/
        private string[] GetCategoryItemArray(int categoryItemID)
        {
            // Six slots up to the parent-name index. The LINK slot is never set here and stays
            // null.
            string[] categoryItemArray = new string[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME + 1];
            // Never exceeds 0 before the row is read, so only the first loaded row is used.
            int index = 0;
            CategoryItems categoryItemsDAO = new CategoryItems();

            // Loads the item by ID. An empty result leaves every slot null, and a null parent name
            // ends the parent walk as though the item were top level.
            DataTable dataTable = categoryItemsDAO.Load(categoryItemID);

            if ((dataTable != null) && (dataTable.Rows.Count > 0))
            {
                DataRow dataRow = dataTable.Rows[index];
                // Values are kept as stored, without the display formatting or comma quoting the
                // other Get...Array methods apply.
                categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMNAME] = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString();
                categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMDESCRIPTION] = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMDESCRIPTION].ToString();
                categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMIMAGEFILENAME] = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();
                categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMEMBEDDEDIMAGE] = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();

                // The parent ID column must hold numeric text. An empty value makes
                // Convert.ToInt32 throw a FormatException.
                int parentID = Convert.ToInt32(dataRow[categoryItemsDAO.FIELD_CATEGORYITEMPARENTID].ToString());
                // A parent ID of 0 marks a top-level item, whose parent name is the empty string.
                // That empty string ends the parent walk in GetModuleItemCategoryItemArray.
                if (parentID != 0)
                {
                    // get the parent Category Item name
                    DataRow categoryItemDataRow = categoryItemsDAO.Find(parentID);
                    // When the parent ID points to a missing row, the parent name stays null.
                    // string.IsNullOrEmpty treats that as the top of the chain.
                    if (categoryItemDataRow != null)
                    {
                        // Only the parent's name is kept. GetModuleItemCategoryItemArray resolves
                        // it back to an ID by name.
                        categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] = categoryItemDataRow[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString();
                    }
                }
                else
                {
                    categoryItemArray[CATEGORYITEMINDEX_CATEGORYITEMPARENTNAME] = "";
                }
                index++;
            }
            return categoryItemArray;
        }

        /************************************************
        * GetKeywordArray()
        * 
        ************************************************/
        private string[] GetKeywordArray(int sewingPatternID)
        {
            string[] keywordArray = new string[0];
            int index = 0;

            ModuleItemKeywords moduleitemkeywordsDAO = new ModuleItemKeywords();
            Keywords keywordsDAO = new Keywords();

            DataTable allKeywordsTable = keywordsDAO.LoadByModule(currentModule.currentModuleID);
            // Loads this pattern's keyword links in the current module, deleted ones included. The
            // Select below keeps only the live links.
            DataTable dataTable = moduleitemkeywordsDAO.LoadByModuleItem(currentModule.currentModuleID, sewingPatternID);

            // The array is sized from the live link rows, so its length always matches the number
            // of links; a keyword taken off the pattern is stored as a deleted link.
            DataRow[] liveRows = dataTable.Select("Convert(" + moduleitemkeywordsDAO.FIELD_MODULEITEMKEYWORDISDELETED + ", 'System.Boolean') = false");
            keywordArray = new string[liveRows.Length];
            foreach (DataRow dataRow in liveRows)
            {
                // Each keyword is fetched by ID. A link whose keyword row is missing leaves its
                // slot null, and the row writers turn that into an empty column.
                DataRow keywordDataRow = keywordsDAO.Find(Convert.ToInt32(dataRow[moduleitemkeywordsDAO.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString()));
                if (keywordDataRow != null)
                {
                    keywordArray[index] = keywordDataRow[keywordsDAO.FIELD_KEYWORDNAME].ToString();
                }
                // Advanced even when the keyword is missing, so each slot stays paired with its
                // link row.
                index++;
            }

            return keywordArray;
        }

        /************************************************
        * GetListArray()
        * 
        ************************************************/
        private string[] GetListArray(SourceType sourceType, int listID)
        {
            // Five slots, filled from the inventory list table or the wish list list table
            // depending on the source.
            string[] listArray = new string[LISTINDEX_LISTEMBEDDEDIMAGE + 1];
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            switch (sourceType)
            {
                case SourceType.MyInventorySewingPatterns:
                    MyInventoryLists myInventoryListsDAO = new MyInventoryLists();
                    
                    // The list row must exist. A list ID with no row yields null, and reading its
                    // columns throws a NullReferenceException.
                    DataRow dataRow = myInventoryListsDAO.Find(listID);

                    listArray[LISTINDEX_LISTNAME] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[myInventoryListsDAO.FIELD_MYINVENTORYLISTNAME].ToString()));
                    listArray[LISTINDEX_LISTNOTES] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[myInventoryListsDAO.FIELD_MYINVENTORYLISTNOTES].ToString()));
                    listArray[LISTINDEX_LISTSORT] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[myInventoryListsDAO.FIELD_MYINVENTORYLISTSORT].ToString()));
                    listArray[LISTINDEX_LISTIMAGEFILENAME] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[myInventoryListsDAO.FIELD_MYINVENTORYLISTIMAGEFILENAME].ToString()));
                    listArray[LISTINDEX_LISTEMBEDDEDIMAGE] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[myInventoryListsDAO.FIELD_MYINVENTORYLISTEMBEDDEDIMAGE].ToString()));

                    break;

                case SourceType.MyWishListSewingPatterns:
                    MyWishListLists myWishListListsDAO = new MyWishListLists();

                    // Same rule as the inventory branch: a missing wish list list makes the column
                    // reads throw.
                    DataRow dataRow2 = myWishListListsDAO.Find(listID);
                    
                    listArray[LISTINDEX_LISTNAME] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow2[myWishListListsDAO.FIELD_MYWISHLISTLISTNAME].ToString()));
                    listArray[LISTINDEX_LISTNOTES] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow2[myWishListListsDAO.FIELD_MYWISHLISTLISTNOTES].ToString()));
                    listArray[LISTINDEX_LISTSORT] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow2[myWishListListsDAO.FIELD_MYWISHLISTLISTSORT].ToString()));
                    listArray[LISTINDEX_LISTIMAGEFILENAME] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow2[myWishListListsDAO.FIELD_MYWISHLISTLISTIMAGEFILENAME].ToString()));
                    listArray[LISTINDEX_LISTEMBEDDEDIMAGE] = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow2[myWishListListsDAO.FIELD_MYWISHLISTLISTEMBEDDEDIMAGE].ToString()));

                    break;

            }
            // With no default branch, a source outside the enum returns five null slots.
            return listArray;
        }

        /************************************************
        * GetRatingName()
        * 
        ************************************************/
        public string GetRatingName(int ratingID)
        {
            // Returns the rating's name, or an empty string when no rating has that ID. The first
            // call loads all ratings into ratingsDataTable, and later calls reuse it.
            string ratingName = "";
            Ratings ratingsDAO = new Ratings();

            DataRow foundRow = null;

            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratingsDAO.Load();
            }

            foundRow = ratingsDAO.Find(ratingsDataTable, ratingID);
            if (foundRow != null)
            {
                ratingName = foundRow[ratingsDAO.FIELD_RATINGNAME].ToString();
            }

            ratingsDAO = null;
            return ratingName;
        }


        /************************************************
        * GetManufacturerNameFromSewingPatternID()
        * 
        ************************************************/
        public string GetManufacturerNameFromSewingPatternID(int sewingPatternID)
        {
            // Returns the manufacturer name for a pattern, or an empty string when either the
            // pattern or its manufacturer is not found in the cached tables.
            string manufacturerName = "";
            SewingPatterns sewingPatternsDAO = new SewingPatterns();

            DataRow foundRow = null;
            // Patterns and manufacturers are each loaded once per instance and reused on later
            // calls.
            if (sewingPatternsDataTable == null)
            {
                sewingPatternsDataTable = sewingPatternsDAO.Load();
            }

            DataRow dataRow = sewingPatternsDAO.Find(sewingPatternsDataTable, sewingPatternID);
            // Stays 0 when the pattern is missing or its manufacturer column is not a whole
            // number. The manufacturer lookup then runs with 0.
            int manufacturerID = 0;
            if (dataRow != null)
            {
                // The isNumber check keeps an empty or non-numeric manufacturer column from
                // throwing in Convert.ToInt32.
                if (isNumber(dataRow[sewingPatternsDAO.FIELD_SEWINGPATTERNMANUFACTURERID].ToString()))
                {
                    manufacturerID = Convert.ToInt32(dataRow[sewingPatternsDAO.FIELD_SEWINGPATTERNMANUFACTURERID].ToString());
                }
            }

            Manufacturers manufacturersDAO = new Manufacturers();
            if (manufacturersDataTable == null)
            {
                manufacturersDataTable = manufacturersDAO.Load();
            }

            foundRow = manufacturersDAO.Find(manufacturersDataTable, manufacturerID);
            if (foundRow != null)
            {
                manufacturerName = foundRow[manufacturersDAO.FIELD_MANUFACTURERNAME].ToString();
            }

            manufacturersDAO = null;
            sewingPatternsDAO = null;

            return manufacturerName;
        }


        /************************************************
        * replaceSpecialCharacters()
        * 
        ************************************************/
        private string replaceSpecialCharacters(string text)
        {
            // Only a comma triggers quoting, and it applies to tab-delimited exports as well. For
            // example, Tops, Skirts becomes "Tops, Skirts", while text holding quotes or tabs
            // passes through unchanged. A null text throws on IndexOf.
            string newText = text;
            // Text without a comma is returned unchanged.
            if (newText.IndexOf(",") != -1)
            {
                newText = "\"" + newText + "\"";
            }
            return newText;
        }


        /************************************************
        * GetModuleDataRow()
        * 
        ************************************************/
        public DataRow GetModuleDataRow(int moduleID)
        {
            // The row is returned exactly as Find gives it, so callers check it for null
            // themselves, as GetModuleName and GetModuleDescription do.
            Modules modulesDAO = new Modules();
            DataRow dataRow = modulesDAO.Find(moduleID);
            modulesDAO = null;

            return dataRow;
        }


        /************************************************
        * GetModuleName()
        * 
        ************************************************/
        public string GetModuleName(int moduleID)
        {
            // Returns an empty string when the module is not found.
            string moduleName = "";
            Modules modulesDAO = new Modules();
            DataRow dataRow = modulesDAO.Find(moduleID);

            if (dataRow != null)
            {
                moduleName = dataRow[modulesDAO.FIELD_MODULENAME].ToString();
            }
            modulesDAO = null;

            return moduleName;
        }


        /************************************************
        * GetModuleDescription()
        * 
        ************************************************/
        public string GetModuleDescription(int moduleID)
        {
            // Returns an empty string when the module is not found, the same as GetModuleName.
            string moduleDescription = "";
            Modules modulesDAO = new Modules();
            DataRow dataRow = modulesDAO.Find(moduleID);

            if (dataRow != null)
            {
                moduleDescription = dataRow[modulesDAO.FIELD_MODULEDESCRIPTION].ToString();
            }
            modulesDAO = null;

            return moduleDescription;
        }



        /************************************************
        * OpenSaveFileDialog()
        * 
        ************************************************/
        public string OpenSaveFileDialog(string title, string filter, string fileName)
        {
            CommonSaveDialogFunctions saveDialog = new CommonSaveDialogFunctions(currentModule);
            // The save dialog defaults to the csv extension and opens in the last folder used for
            // import or export.
            string extension = "csv";
            string initialDirectory = this.GetLastDirectory();
            // The chosen path is passed through unchanged. This method does not store the folder;
            // SetLastDirectory does that.
            string filePath = saveDialog.SaveFileDialog(title, extension, initialDirectory, filter, fileName);
            saveDialog = null;

            return filePath;
        }


        /************************************************
        * OpenFolderDialog()
        * 
        ************************************************/
        public string OpenFolderDialog(string title)
        {
            CommonOpenDialogFunctions openDialog = new CommonOpenDialogFunctions(currentModule);
            // The folder dialog starts in the last folder used for import or export.
            string folderPath = openDialog.OpenFolderDialog(GetLastDirectory(), title);
            openDialog = null;

            return folderPath;
        }

        /************************************************
        * GetFileType()
        * 
        ************************************************/
        public FileType GetFileType(string filePath)
        {
            // CSV is both the default and the result for any extension other than txt. For
            // example, "list.TXT" gives TabDelimited, while "list.dat" and a path with no dot give
            // CSV.
            FileType fileType = FileType.CSV;

            string extension = GetExtension(filePath);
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

        /************************************************
        * FormatDate()
        * 
        ************************************************/
        public string FormatDate(DateTime dateTime)
        {
            // Month and day are written without leading zeros, in month/day/year order, whatever
            // the current culture is.
            string currentMonth = dateTime.Month.ToString();

            string currentDay = dateTime.Day.ToString();

            string currentYear = dateTime.Year.ToString();

            string todayDate = currentMonth + "/" + currentDay + "/" + currentYear;
            return todayDate;
        }


        /*****************************************************
         * isNumber()
         *
         *****************************************************/
        public bool isNumber(string strNumber)
        {
            // Returns true when Convert.ToInt32 accepts the text. For example, "42" and " -7 "
            // pass, while "", "4.5" and values beyond the Int32 range fail. A null string converts
            // to 0, so it also returns true.
            try
            {
                int newNumber = Convert.ToInt32(strNumber);
                return true;
            }
            catch
            {
                return false;
            }
        }


        /*****************************************************
       * DisplayMessage()
       * 
       *****************************************************/
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
        {
            DialogResult result = DialogResult.Cancel;
            // An empty message shows no box and returns Cancel.
            if (message != "")
            {
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                // The box gets an empty caption and no owner window.
                result = commonFormFunctions.MsgBox(null, message, "", messageBoxButtons);
                commonFormFunctions = null;
            }
            
            return result;
        }

        /*****************************************************
         * DisplayMessage()
         * 
         *****************************************************/
        public DialogResult DisplayMessage(Form window, string message, MessageBoxButtons messageBoxButtons)
        {
            DialogResult result = DialogResult.Cancel;
            // The same as the overload above, but the box is owned by the given window.
            if (message != "")
            {
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                result = commonFormFunctions.MsgBox(window, message, "", messageBoxButtons);
                
                commonFormFunctions = null;
            }
            
            return result;
        }


        /************************************************
         * GetDefaultDirectory()
         * 
         ************************************************/
        public virtual string GetDefaultDirectory()
        {
            // Returns an empty string unless both the module and its system preference exist.
            // Being virtual, it can be overridden by a subclass to supply a different folder.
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


        /************************************************
        * GetLastDirectory()
        * 
        ************************************************/
        public string GetLastDirectory()
        {
            // Returns an empty string when there is no module or no module preference.
            string lastDirectory = "";

            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    lastDirectory = currentModule.modulePreference.LastDirectory_ImportExport;
                }
            }

            return lastDirectory;
        }


        /************************************************
        * SetLastDirectory()
        * 
        ************************************************/
        public void SetLastDirectory(string newDirectoryName)
        {
            // Nothing is stored when the module or its preference is missing.
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    // A comma-separated selection keeps only its first entry. For example,
                    // "C:\Exports\a.csv,b.csv" becomes "C:\Exports\a.csv" and is then stored as
                    // "C:\Exports\".
                    string filename = newDirectoryName;
                    // This local is always a comma and shadows the export delimiter field, so a
                    // tab-delimited export still splits on commas here.
                    string delimiter = ",";
                    if (newDirectoryName.IndexOf(delimiter) != -1)
                    {
                        char[] splitChar = delimiter.ToCharArray();
                        string[] filenameArray = newDirectoryName.Split(splitChar);
                        filename = filenameArray[0];
                    }
                    // Keeps only the folder part, with its trailing backslash. A bare file name
                    // with no backslash gives an empty string, and that empty string then replaces
                    // the stored folder.
                    filename = GetDirectoryFromFileName(filename);


                    currentModule.modulePreference.LastDirectory_ImportExport = filename;
                    // The preference is saved at once, so the folder is remembered for the next
                    // dialog.
                    currentModule.modulePreference.Save();
                }
            }
        }


        /************************************************
        * GetDirectoryFromFileName()
        * 
        ************************************************/
        public string GetDirectoryFromFileName(string filePath)
        {
            // Keeps everything up to and including the last backslash, so "C:\Exports\a.csv" gives
            // "C:\Exports\". No backslash, or one only at the very start, gives an empty string.
            // Forward slashes are not treated as separators.
            string directory = "";

            if (filePath != "")
            {

                int directoryEndIndex = filePath.LastIndexOf("\\");

                if (directoryEndIndex > 0)
                {
                    directory = filePath.Substring(0, directoryEndIndex + 1);
                }
            }

            return directory;
        }



        /************************************************
        * GetProgramName()
        * 
        ************************************************/
        public string GetProgramName()
        {
            // Returns an empty string unless both the module and its module config exist.
            string programName = "";

            if (currentModule != null)
            {
                if (currentModule.moduleConfig_Module != null)
                {
                    programName = currentModule.moduleConfig_Module.ProgramName;
                }
            }

            return programName;
        }

        
        /************************************************
        * InitializeProgressBar()
        * 
        ************************************************/
        private void InitializeProgressBar(string description, int minimum, int maximum, int step)
        {
            // Initialize the ProgressBar
            if (this.progressBar != null)
            {
                // Value is assigned only after both limits are set, because a ProgressBar rejects
                // a Value outside Minimum to Maximum with an ArgumentOutOfRangeException.
                progressBar.Minimum = minimum;

                progressBar.Maximum = maximum;

                // Set the initial value of the ProgressBar.
                progressBar.Value = minimum;

                // This is the amount each PerformStep in UpdateProgressBar adds.
                progressBar.Step = step;


                // Bring the ProgressBar to the front of the Form.
                progressBar.BringToFront();
            }

            // The label is updated whether or not a bar exists.
            if (this.labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = description;
            }
        }


        /************************************************
        * UpdateProgressBar()
        * 
        ************************************************/
        private void UpdateProgressBar(string description)
        {
            if (this.progressBar != null)
            {
                // Display the progress in the ProgressBar control
                if (progressBar.Value == progressBar.Maximum)
                {
                    // The bar wraps around instead of stopping when full. On a bar running from 0
                    // to 100 with Step 10, an update at 100 resets it to 0 and then steps to 10.
                    progressBar.Value = progressBar.Minimum;
                }
                // Increment the ProgressBar A step amount
                progressBar.PerformStep();
                // Refresh repaints the bar and its parent at once, so progress shows while the
                // export loop keeps the thread busy.
                progressBar.Refresh();

                if (progressBar.Parent != null)
                {
                    progressBar.Parent.Refresh();
                }

                if (this.labelCurrentProcess != null)
                {
                    // The label text is replaced on every update and repainted along with its
                    // parent.
                    labelCurrentProcess.Text = description;
                    labelCurrentProcess.Refresh();

                    if (labelCurrentProcess.Parent != null)
                    {
                        labelCurrentProcess.Parent.Refresh();
                    }
                }

            }
            // DoEvents lets the form repaint during the long export loop. It runs even when no
            // progress bar was given.
            Application.DoEvents();
            
            
        }


        /************************************************
        * TerminateProgressBar()
        * 
        ************************************************/
        private void TerminateProgressBar()
        {
            // Update the progress bar and current process label
            if (this.progressBar != null)
            {
                // A finished run shows the bar full and clears the label.
                progressBar.Value = progressBar.Maximum;
            }

            // Reset the current process label
            if (this.labelCurrentProcess != null)
            {
                labelCurrentProcess.Text = "";
            }
        }

    }
}
