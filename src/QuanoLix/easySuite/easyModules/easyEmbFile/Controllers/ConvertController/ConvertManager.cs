/*
 * Converts embroidery design files into other embroidery formats and records design, category-item
 * and keyword rows for a module in in-memory DataTables, which are later written back. A
 * conversion call first resolves the "Designs" category ID and then loads the working tables with
 * setDataTables. It converts each chosen file once per target format through a lazily created
 * EmbroideryDesignForm, and finally persists the tables with Save. The tables, the target-format
 * arrays and the delimiter fields are instance state shared by all these methods, so each call
 * depends on what earlier calls on the same instance left behind. Progress goes to an optional
 * ProgressBar and Label; the remaining members are file, folder, dialog, preference,
 * image-encoding and extension helpers used around that flow.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;

using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;


using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.EmbroideryDesignView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ConvertController
{
    public class ConvertManager
    {
        /// <summary>
        /// Module name passed to ErrorLogger.LogError so that logged errors can be traced to this
        /// class.
        /// </summary>
        private const string MODULENAME = "ConvertManager.cs";

        #region Global Variables

        /// <summary>
        /// Supplies the converter, the preferences and the system configuration that the
        /// conversion, directory and extension helpers read; most of those helpers check it for
        /// null and then fall back to empty results.
        /// </summary>
        public easyModule currentModule;

        /// <summary>
        /// Stays 0 unless the four-argument constructor sets it or a caller assigns it;
        /// setDataTables loads module-item links for this ID, and every new link row is tagged with
        /// it.
        /// </summary>
        public int currentModuleID;
        /// <summary>
        /// Resolved from the "Designs" category before setDataTables runs, because the
        /// category-item table is loaded for this ID; AddCategoryItem resolves it again when it is
        /// still 0.
        /// </summary>
        public int currentCategoryID;

        /// <summary>
        /// Loaded once by GetCategoryID on first use and then reused for every later category-name
        /// lookup.
        /// </summary>
        DataTable categoriesDataTable;
        /// <summary>
        /// Working table of category items for currentCategoryID; AddCategoryItem appends to it and
        /// SaveCategoryItems writes it back, so rows added before a reload by setDataTables are no
        /// longer held here.
        /// </summary>
        DataTable categoryItemsDataTable;
        /// <summary>
        /// Working table linking module items to category items for currentModuleID; filled by
        /// setDataTables, extended by AddModuleItemCategoryItem and persisted by
        /// SaveModuleItemCategoryItems.
        /// </summary>
        DataTable moduleItemCategoryItemsDataTable;
        /// <summary>
        /// Keyword lookup table, loaded on the first GetKeywordID call and then cached for later
        /// lookups.
        /// </summary>
        DataTable keywordsDataTable;
        /// <summary>
        /// Keyword-link table that the keyword methods search and append to; setDataTables does not
        /// load it, and it is only assigned when AddModuleItemKeyword adopts the helper's table.
        /// </summary>
        DataTable moduleItemKeywordsDataTable;
        /// <summary>
        /// Working table of all designs; design lookups by file location or category item search
        /// it, and SaveDesigns writes it back.
        /// </summary>
        DataTable designsDataTable;
        /// <summary>
        /// Rating lookup table, loaded on the first GetRatingID call and then cached for later
        /// lookups.
        /// </summary>
        DataTable ratingsDataTable;

        /// <summary>
        /// Set by the SourceType overload of ConvertEmbroideryDesigns; it decides both the branch
        /// taken and whether Save runs after the conversion.
        /// </summary>
        private SourceType currentSourceType;

        ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Both stay null with the single-argument constructor; the progress methods then skip the
        /// control updates.
        /// </summary>
        ProgressBar progressBar;
        Label labelCurrentProcess;

        /// <summary>
        /// Public display flag; nothing in this class reads it.
        /// </summary>
        public bool displayColumnHeadings = true;
        /// <summary>
        /// Collects every image that isValidImage decodes successfully, so the list grows by one
        /// for each successful check.
        /// </summary>
        public ImageList currentImageList = new ImageList();

        /// <summary>
        /// Filled with a user-facing message when a conversion in ConvertEmbroideryDesign throws;
        /// it is not cleared on success, so it can still hold text from an earlier failure.
        /// </summary>
        public string errorMessage;
        /// <summary>
        /// Holds the converter's result text from the last file and format converted, copied from
        /// the form's convertFileResults.
        /// </summary>
        public string convertFileResults = "";

        /// <summary>
        /// Shared separator state: getDelimiter sets charDelimiter as a side effect,
        /// getTextFromArray appends delimiter after each field, and replaceSpecialCharacters splits
        /// on charDelimiter, so the last method that set them decides how text is joined or split.
        /// </summary>
        string delimiter;
        char[] charDelimiter;

        /// <summary>
        /// Source formats recorded by the FileInfo overload of ConvertEmbroideryDesigns; the
        /// conversion steps do not read this array.
        /// </summary>
        public EmbroideryDesignFormat[] embroideryDesignFormats_FROM;
        /// <summary>
        /// Target formats that ConvertEmbroideryDesign_FromFile_EmbroideryDesign loops over; it
        /// must be set before any single-file conversion, because enumerating a null array throws
        /// NullReferenceException.
        /// </summary>
        public EmbroideryDesignFormat[] embroideryDesignFormats_TO;

        public string[] infoArray;

        /// <summary>
        /// Created on the first single-file conversion and reused for every later file on this
        /// instance, so its convertFileResults reflects the most recent conversion.
        /// </summary>
        public EmbroideryDesignForm embroideryDesignForm;

        /// <summary>
        /// Creates a manager without progress controls; progress calls then only pump Windows
        /// messages, and currentModuleID stays 0.
        /// </summary>
        public ConvertManager(easyModule currentmodule)
        {
            currentModule = currentmodule;
        }

        /// <summary>
        /// Sets both progress controls together, which UpdateProgressBar relies on because it
        /// writes to the label whenever the progress bar is present.
        /// </summary>
        public ConvertManager(ProgressBar progressbar, Label labelcurrentprocess, easyModule currentmodule)
        {
            progressBar = progressbar;
            labelCurrentProcess = labelcurrentprocess;
            currentModule = currentmodule;
        }

        /// <summary>
        /// The only constructor that sets currentModuleID, which scopes the loaded module-item
        /// links and tags new link rows.
        /// </summary>
        public ConvertManager(ProgressBar progressbar, Label labelcurrentprocess, int currentmoduleid, easyModule currentmodule)
        {
            progressBar = progressbar;
            labelCurrentProcess = labelcurrentprocess;
            currentModuleID = currentmoduleid;
            currentModule = currentmodule;
        }

        #endregion

        /// <summary>
        /// Converts one file to every chosen target format and then saves the tables. The formats
        /// are copied into the fields first because the per-file step reads
        /// embroideryDesignFormats_TO from the instance rather than from a parameter. GetCategoryID
        /// must run before setDataTables, since the category-item table is loaded for
        /// currentCategoryID. The full path is handed over as a one-entry comma-separated list, so
        /// a path that contains a comma is split into pieces. ConvertEmbroideryDesign_FromFile
        /// already calls Save, so on success the tables are saved a second time here.
        /// </summary>
        public bool ConvertEmbroideryDesigns(System.IO.FileInfo objFile, EmbroideryDesignFormat[] embroiderydesignformats_FROM, EmbroideryDesignFormat[] embroiderydesignformats_TO)
        {

            bool success = false;

            // Sets the bar to the range 0 to 100 with step 1 and shows the file name in the label.
            InitializeProgressBar("Converting the " + objFile.Name + " Embroidery Design ...", 0, 100, 1);

            this.embroideryDesignFormats_FROM = embroiderydesignformats_FROM;
            this.embroideryDesignFormats_TO = embroiderydesignformats_TO;

            currentCategoryID = GetCategoryID("Designs");
            setDataTables();

            success = ConvertEmbroideryDesign_FromFile(objFile.FullName);
            if (success)
            {
                // Runs only when the last converted file reported success; the result of the save
                // then becomes the returned value.
                success = Save();
            }

            // Fills the bar and clears the label whether or not the conversion succeeded.
            TerminateProgressBar();

            return success;
        }

        /// <summary>
        /// The format parameters have the same names as the fields and shadow them, and this
        /// overload does not copy them into the fields. The FromFile branch therefore converts to
        /// whatever embroideryDesignFormats_TO already holds, while the FromFolder branch uses the
        /// arguments. Tables are saved here only for FromFolder, because the file branch saves
        /// inside ConvertEmbroideryDesign_FromFile.
        /// </summary>
        public bool ConvertEmbroideryDesigns(SourceType sourceType, string folderPath, string fileNamesList, EmbroideryDesignFormat[] embroideryDesignFormats_FROM, EmbroideryDesignFormat[] embroideryDesignFormats_TO)
        {

            bool success = false;

            InitializeProgressBar("Converting Embroidery Designs ...", 0, 100, 1);

            // Resolves the category before loading the tables, for the same ordering reason as the
            // FileInfo overload.
            currentCategoryID = GetCategoryID("Designs");
            setDataTables();


            currentSourceType = sourceType;
            // A sourceType other than the two listed values matches no case and leaves success
            // false.
            switch (currentSourceType)
            {
                case SourceType.FromFolder:
                    // Walks the subfolders of folderPath; the folder's own files are not passed to
                    // the file branch.
                    success = ConvertEmbroideryDesign_FromFolder(folderPath, embroideryDesignFormats_FROM, embroideryDesignFormats_TO);

                    break;
                case SourceType.FromFile:
                    // For this branch, folderPath is ignored and fileNamesList is read as a
                    // comma-separated list of paths.
                    success = ConvertEmbroideryDesign_FromFile(fileNamesList);
                    break;
            }

            // The folder branch saves here because, unlike the file branch, it does not save on
            // its own.
            if (currentSourceType == SourceType.FromFolder)
            {
                if (success)
                {
                    success = Save();
                }
            }

            TerminateProgressBar();

            return success;
        }

        /// <summary>
        /// Reloads the working tables before walking the folder tree; the success from that load is
        /// overwritten by the folder result, so the returned value is that of the last top-level
        /// subfolder processed.
        /// </summary>
        public bool ConvertEmbroideryDesign_FromFolder(string folderPath, EmbroideryDesignFormat[] embroideryDesignFormats_FROM, EmbroideryDesignFormat[] embroideryDesignFormats_TO)
        {
            bool success = false;
            DirectoryInfo directoryInfo = new DirectoryInfo(folderPath);
            success = setDataTables();

            success = ConvertEmbroideryDesignsFromFolder(directoryInfo, embroideryDesignFormats_FROM, embroideryDesignFormats_TO);
            return success;
        }

        /// <summary>
        /// Splits the list on commas and converts each entry that exists and has an embroidery
        /// extension; other entries are skipped silently. The result is that of the last converted
        /// file, so for "a.pes,b.txt" only a.pes is converted and its outcome is returned, and a
        /// list with no convertible entry returns false. Save runs whenever the list is non-empty,
        /// even when nothing was converted. An empty or null list returns false without saving.
        /// </summary>
        public bool ConvertEmbroideryDesign_FromFile(string fileNamesList)
        {
            bool success = false;

            if (!string.IsNullOrEmpty(fileNamesList))
            {
                // Overwrites the shared delimiter fields, so later methods that read them see a
                // comma.
                delimiter = ",";
                charDelimiter = delimiter.ToCharArray();
                string[] fileNameArray = fileNamesList.Split(charDelimiter);
                foreach (string fileName in fileNameArray)
                {
                    // Entries are not trimmed, so " b.pes" after a comma with a space is checked
                    // with its leading space and is likely to fail the existence test.
                    if (IsExistingFile(fileName))
                    {
                        string extension = GetExtension(fileName);
                        if (IsEmbroideryDesign(extension))
                        {
                            success = ConvertEmbroideryDesign_FromFile_EmbroideryDesign(fileName);
                        }
                    }
                }
                Save();
            }
            return success;
        }

        /// <summary>
        /// Converts one existing file to each target format in embroideryDesignFormats_TO, skipping
        /// NONE entries. success is set to true before the loop, and an empty name returned by
        /// ConvertFile does not change it; only the form's convertFileResults text is copied, so
        /// callers read convertFileResults to learn what happened with a format. Returns false only
        /// for an empty or missing file name.
        /// </summary>
        public bool ConvertEmbroideryDesign_FromFile_EmbroideryDesign(string fileName)
        {
            bool success = false;

            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            if (!string.IsNullOrEmpty(fileName))
            {
                if (IsExistingFile(fileName))
                {
                    // The form is built once and kept on the instance, so converting many files
                    // reuses the same converter.
                    if (embroideryDesignForm == null)
                    {
                        embroideryDesignForm = new EmbroideryDesignForm(currentModule, currentModule.embroideryDesignConverter);
                    }
                    success = true;
                    foreach (EmbroideryDesignFormat embroiderydesignformat_TO in embroideryDesignFormats_TO)
                    {
                        if (embroiderydesignformat_TO != EmbroideryDesignFormat.NONE)
                        {
                            // After the first format, this test decides whether the next format is
                            // attempted; since success is only ever set to true inside the loop,
                            // every non-NONE format is attempted.
                            if (success)
                            {

                                // The enum name, for example "PES", is the extension string the
                                // form converts to.
                                string extension_TO = embroiderydesignformat_TO.ToString();

                                string newFileName = embroideryDesignForm.ConvertFile(fileName, extension_TO);


                                if (!string.IsNullOrEmpty(newFileName))
                                {
                                    success = true;
                                }
                                else
                                {
                                    convertFileResults = embroideryDesignForm.convertFileResults;
                                }

                            }
                        }
                    }
                }
            }

            return success;
        }
        /// <summary>
        /// Guesses the delimiter of a text file from its extension and content, starting from
        /// TabDelimited. A ".csv" file that contains no comma is treated as tab-delimited, and a
        /// ".txt" file that contains no tab is treated as CSV. Any other extension, an empty file
        /// or a missing file stays TabDelimited. As a side effect the getDelimiter calls leave
        /// charDelimiter set to a comma for "csv" and to a tab otherwise.
        /// </summary>
        public FileType GetFileType(string filePath, string extension)
        {
            FileType tempFileType = FileType.TabDelimited;
            string tempDelimiter = getDelimiter(tempFileType);

            // Reads the whole file into memory only to test whether the delimiter character occurs
            // anywhere in it.
            string tempString = openFile(filePath);
            if (tempString != "")
            {
                // The extension is compared in lower case, so "CSV" and "csv" are handled alike; a
                // null extension would throw here when the file has content.
                if (extension.ToLower() == "csv")
                {
                    tempFileType = FileType.CSV;
                    tempDelimiter = getDelimiter(tempFileType);
                    if (tempString.IndexOf(tempDelimiter) == -1)
                    {
                        tempFileType = FileType.TabDelimited;
                    }
                }
                else if (extension.ToLower() == "txt")
                {
                    // tempDelimiter is still the tab from the initial call, so a ".txt" file
                    // without any tab is taken as CSV.
                    if (tempString.IndexOf(tempDelimiter) == -1)
                    {
                        tempFileType = FileType.CSV;
                    }
                }
            }

            return tempFileType;
        }


        #region File Opening/Saving

        /// <summary>
        /// Open the file and return its text.
        /// </summary>
        private string openFile(string filePath)
        {

            // A missing file yields an empty string rather than an exception, which GetFileType
            // treats as "keep the default type".
            string fileText = "";

            if (IsExistingFile(filePath))
            {
                FileInfo fileObj = new FileInfo(filePath);
                // OpenText reads the file as UTF-8 text.
                StreamReader sr = fileObj.OpenText();
                fileText = sr.ReadToEnd();
                // The reader is closed only when ReadToEnd returns normally; a read error
                // propagates to the caller.
                sr.Close();
                sr = null;
            }
            return fileText;
        }

        /// <summary>
        /// Placeholder for saving a file; always reports success.
        /// </summary>
        private bool saveFile(string filePath, string fileText, bool encrypt)
        {
            bool success = true;
            return success;
        }

        #endregion

        /// <summary>
        /// Wrapper around FileFunctions.IsExistingFile; every existence check in this class goes
        /// through it or through FileFunctions directly.
        /// </summary>
        public bool IsExistingFile(string filePath)
        {
            bool success = false;
            FileFunctions fileFunctions = new FileFunctions();
            success = fileFunctions.IsExistingFile(filePath);
            fileFunctions = null;
            return success;
        }

        /// <summary>
        /// Same check as IsExistingDirectory, delegated to FolderFunctions.IsExistingDirectory.
        /// </summary>
        public bool IsExistingFolder(string filePath)
        {
            bool success = false;
            FolderFunctions folderFunctions = new FolderFunctions();
            success = folderFunctions.IsExistingDirectory(filePath);
            folderFunctions = null;
            return success;
        }

        /// <summary>
        /// Accepts only CSV and TXT by comparing the upper-cased extension with the FileExtension
        /// enum names; for example "data.Csv" becomes "csv", then "CSV", and matches. A path
        /// without a dot yields an empty extension and returns false.
        /// </summary>
        public bool IsLegalFileExtension(string filePath)
        {
            bool success = false;

            string extension = GetExtension(filePath).ToUpper();

            string CSVString = System.Enum.GetName(typeof(FileExtension), FileExtension.CSV);
            string TXTString = System.Enum.GetName(typeof(FileExtension), FileExtension.TXT);

            if ((extension == CSVString) || (extension == TXTString))
            {
                success = true;
            }

            return success;
        }


        /// <summary>
        /// Takes the text after the last forward slash, and looks for a backslash only when there
        /// is no forward slash at all. For "C:\designs\rose.pes" the result is "rose.pes"; a bare
        /// name such as "rose.pes" has no separator and returns an empty string.
        /// </summary>
        public string GetFileName(string filePath)
        {
            string fileName = "";

            if (filePath != "")
            {
                int lastIndexOf = filePath.LastIndexOf("/");
                if (lastIndexOf == -1)
                {
                    lastIndexOf = filePath.LastIndexOf("\\");
                }
                if (lastIndexOf >= 0)
                {
                    fileName = filePath.Substring(lastIndexOf + 1);
                }
            }

            return fileName;
        }
        /// <summary>
        /// Returns the lower-cased text after the last dot without the dot, so "Rose.PES" gives
        /// "pes"; a path without a dot gives an empty string.
        /// </summary>
        public string GetExtension(string filePath)
        {
            string extension = "";

            if (filePath != "")
            {
                int lastIndexOf = filePath.LastIndexOf(".");
                if (lastIndexOf >= 0)
                {
                    extension = filePath.Substring(lastIndexOf + 1).ToLower();
                }
            }

            return extension;
        }

        /// <summary>
        /// Replaces everything from the last dot onward with the extension for fileType, so
        /// "list.txt" with FileType.CSV becomes "list.csv". The path must contain a dot; otherwise
        /// lastIndexOf is -1 and Substring throws ArgumentOutOfRangeException.
        /// </summary>
        private string formatFilePath(string filePath, FileType fileType)
        {
            string formattedFilePath = "";
            int lastIndexOf = filePath.LastIndexOf(".");
            string extension = getNewExtension(fileType);

            formattedFilePath = filePath.Substring(0, lastIndexOf) + extension;

            return formattedFilePath;
        }

        /// <summary>
        /// Maps each FileType to its dotted extension; an unlisted value yields an empty string,
        /// which would strip the extension in formatFilePath.
        /// </summary>
        private string getNewExtension(FileType fileType)
        {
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

        /// <summary>
        /// Counts lines with ReadLine until the end of the stream; an empty file gives 0, and a
        /// final line ending does not add an extra empty row. A missing file makes OpenText throw.
        /// </summary>
        private int getNumberOfRowsInFile(string filePath)
        {
            int count = 0;
            FileInfo fileObj = new FileInfo(filePath);
            StreamReader sr = fileObj.OpenText();
            while (!sr.EndOfStream)
            {
                string text = sr.ReadLine();
                count++;
            }
            sr.Close();
            sr = null;

            return count;
        }

        /// <summary>
        /// Replaces three working tables with fresh loads: category items for currentCategoryID,
        /// module-item links for currentModuleID and all designs. Any rows added to the previous
        /// tables and not yet saved are no longer referenced afterwards, so this must run before
        /// rows are added, not between adding and saving. It always returns true.
        /// </summary>
        private bool setDataTables()
        {
            bool success = false;

            CategoryItems categoryItems = new CategoryItems();
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            Designs designs = new Designs();

            categoryItemsDataTable = categoryItems.LoadByCategory(currentCategoryID);
            moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModule(currentModuleID);
            designsDataTable = designs.Load();

            categoryItems = null;
            moduleItemCategoryItems = null;
            designs = null;

            success = true;

            return success;

        }
        /// <summary>
        /// Maps CSV to a comma and TabDelimited to a tab; an unlisted value gives an empty string.
        /// Besides returning the delimiter, it overwrites the shared charDelimiter field, which
        /// later splits in replaceSpecialCharacters use.
        /// </summary>
        private string getDelimiter(FileType fileType)
        {
            string tempDelimiter = "";
            switch (fileType)
            {
                case FileType.CSV:
                    tempDelimiter = ",";
                    break;
                case FileType.TabDelimited:
                    tempDelimiter = "\t";
                    break;
            }
            charDelimiter = tempDelimiter.ToCharArray();
            return tempDelimiter;
        }

        /// <summary>
        /// Resets the bar to its minimum and brings it to the front; each control is updated only
        /// when it was supplied to the constructor.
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
        /// Advances the bar one step and wraps it back to the minimum when it is already full, so
        /// with the 0 to 100 range it restarts after every hundred updates instead of stopping. The
        /// label is written whenever the bar exists, which relies on both being set together.
        /// Application.DoEvents runs even without controls, so pending window messages, including
        /// user input, are handled in the middle of a conversion.
        /// </summary>
        public void UpdateProgressBar(string description)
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
            System.Windows.Forms.Application.DoEvents();
        }


        /// <summary>
        /// Leaves the bar full and clears the label, marking the end of a run.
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


        /// <summary>
        /// Uses Convert.ToInt32 and treats any exception as "not a number": "12" is true, while
        /// "12.5", "" and values beyond the Int32 range are false. A null string converts to 0 and
        /// so counts as a number.
        /// </summary>
        private bool isNumber(string strNumber)
        {
            try
            {
                int number = System.Convert.ToInt32(strNumber);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs ProcessFolder on each immediate subfolder and keeps only the last result, so for
        /// three subfolders the return value is that of the third; a folder with no subfolders
        /// returns false. GetDirectories throws when the folder does not exist.
        /// </summary>
        public bool ConvertEmbroideryDesignsFromFolder(DirectoryInfo directoryInfo, EmbroideryDesignFormat[] embroideryDesignFormats_FROM, EmbroideryDesignFormat[] embroideryDesignFormats_TO)
        {
            bool success = false;
            DirectoryInfo objFolder;
            DirectoryInfo[] objFolders = directoryInfo.GetDirectories();
            foreach (DirectoryInfo directoryInfo2 in objFolders)
            {
                objFolder = directoryInfo2;
                success = ProcessFolder(objFolder, embroideryDesignFormats_FROM, embroideryDesignFormats_TO);
            }

            return success;
        }

        /// <summary>
        /// Returns false for any input without reading the path or the format arrays.
        /// </summary>
        public bool ConvertEmbroideryDesignsFromPath(string path, EmbroideryDesignFormat[] embroideryDesignFormats_FROM, EmbroideryDesignFormat[] embroideryDesignFormats_TO)
        {
            bool success = false;

            return success;
        }

        /// <summary>
        /// Builds a new form on every call. Each target format other than NONE is converted in
        /// turn. An exception is logged, sets errorMessage and makes the result false, so the
        /// remaining formats are skipped. Otherwise the result is true for any existing file when
        /// currentModule is set. The FROM list is not consulted.
        /// </summary>
        public bool ConvertEmbroideryDesign(string filePath, EmbroideryDesignFormat[] embroiderydesignformats_FROM, EmbroideryDesignFormat[] embroiderydesignformats_TO)
        {
            // The file must be non-empty, exist, and have a module whose converter can back the
            // form; otherwise false is returned without converting.
            bool success = false;

            if (!string.IsNullOrEmpty(filePath))
            {
                if (IsExistingFile(filePath))
                {
                    if (currentModule != null)
                    {
                        // A fresh form is created on each call, unlike the shared
                        // embroideryDesignForm used by the per-file conversion path.
                        EmbroideryDesignForm testForm = new EmbroideryDesignForm(currentModule, currentModule.embroideryDesignConverter);

                        success = true;
                        foreach (EmbroideryDesignFormat embroiderydesignformat_TO in embroiderydesignformats_TO)
                        {
                            if (embroiderydesignformat_TO != EmbroideryDesignFormat.NONE)
                            {
                                if (success)
                                {

                                    string extension_TO = embroiderydesignformat_TO.ToString();
                                    string newFilePath = "";

                                    try
                                    {
                                        newFilePath = testForm.ConvertFile(filePath, extension_TO);
                                        // Overwritten after every format, so after the loop it
                                        // holds the result text of the last format converted.
                                        convertFileResults = testForm.convertFileResults;
                                    }
                                    catch (Exception ex)
                                    {
                                        errorLogger.LogError(MODULENAME, "ConvertEmbroideryDesign(string filePath, EmbroideryDesignFormat[] embroiderydesignformats_FROM, EmbroideryDesignFormat[] embroiderydesignformats_TO)", ex.Message, ex.StackTrace, ex);
                                        // The message names the file and the target format in
                                        // upper case, for example "PES", and stays in errorMessage
                                        // until another failure replaces it.
                                        errorMessage = "There was a problem converting the file (" + filePath + ") to the " + extension_TO.ToUpper() + " embroidery format.";
                                        success = false;
                                    }

                                    if (!string.IsNullOrEmpty(newFilePath))
                                    {
                                        success = true;
                                    }
                                }
                            }
                        }
                        testForm = null;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Returns true for any non-null folder that has a parent and false otherwise, whatever
        /// happens below it. success is still false at the first test, so the path step there does
        /// not run. When the folder has subfolders, they are walked recursively through
        /// ConvertEmbroideryDesignsFromFolder, which calls back into this method, so the recursion
        /// descends the whole tree; the results of those calls are discarded.
        /// </summary>
        public bool ProcessFolder(DirectoryInfo directoryInfo, EmbroideryDesignFormat[] embroideryDesignFormats_FROM, EmbroideryDesignFormat[] embroideryDesignFormats_TO)
        {
            bool success = false;
            DirectoryInfo objFolder = directoryInfo;
            if (objFolder != null)
            {
                string name = objFolder.Name;
                string fullName = objFolder.FullName;
                DirectoryInfo objParent = objFolder.Parent;

                if (objParent != null)
                {
                    string parentName = objParent.Name;

                    if (success)
                    {
                        ConvertEmbroideryDesignsFromPath(fullName, embroideryDesignFormats_FROM, embroideryDesignFormats_TO);
                    }

                    // Each level lists its subfolders twice, once here and once inside
                    // ConvertEmbroideryDesignsFromFolder.
                    if (objFolder.GetDirectories().Length > 0)
                    {
                        ConvertEmbroideryDesignsFromFolder(objFolder, embroideryDesignFormats_FROM, embroideryDesignFormats_TO);
                        ConvertEmbroideryDesignsFromPath(fullName, embroideryDesignFormats_FROM, embroideryDesignFormats_TO);
                    }

                    success = true;

                }
            }

            return success;
        }

        #region ConvertManager Categories

        /// <summary>
        /// Looks up a category by name in the cached categories table and returns its ID, or 0 when
        /// no row is found. The table is loaded only on the first call, so categories added to the
        /// store afterwards are not seen by this instance.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            int tempCategoryID = 0;
            Categories categories = new Categories();
            DataRow dataRow = null;

            if (categoriesDataTable == null)
            {
                categoriesDataTable = categories.Load();
            }

            dataRow = categories.Find(categoriesDataTable, categoryName);
            if (dataRow != null)
            {
                // The ID column value goes through ToString and Convert.ToInt32, so a non-numeric
                // value would throw FormatException.
                tempCategoryID = System.Convert.ToInt32(dataRow[categories.FIELD_CATEGORYID].ToString());
            }
            dataRow = null;
            categories = null;

            return tempCategoryID;
        }

        /// <summary>
        /// Adds a category item under the current category unless an item with that name already
        /// exists; both cases return true, so the result does not tell which happened. The parent
        /// is resolved by name, and a missing parent gives a parent ID of 0.
        /// </summary>
        public bool AddCategoryItem(string name, string description, string imageFileName, string embeddedImage, string parentName)
        {
            bool success = false;


            if (!CategoryItemExists(name))
            {
                // Covers callers that add items before any conversion call has resolved the
                // category ID.
                if (currentCategoryID == 0)
                {
                    currentCategoryID = GetCategoryID("Designs");
                }

                CategoryItems categoryItems = new CategoryItems();
                int tempParentCategoryItemID = GetCategoryItem(currentCategoryID, parentName);
                categoryItems.Add(categoryItemsDataTable, currentCategoryID, name, description, tempParentCategoryItemID, System.DateTime.Now, imageFileName, embeddedImage);
                // When the shared table was still null, the table the CategoryItems instance holds
                // after Add is adopted, so later lookups and SaveCategoryItems work on it.
                if (categoryItemsDataTable == null)
                {
                    categoryItemsDataTable = categoryItems.currentDataTable;
                }
                categoryItems = null;

                success = true;
            }
            else
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Searches the loaded category-item table by name and returns the item ID, or 0 when not
        /// found.
        /// </summary>
        public int FindCategoryItem(string categoryItemName)
        {
            int tempCategoryItemID = 0;

            CategoryItems categoryItems = new CategoryItems();
            DataRow dataRow = categoryItems.Find(categoryItemsDataTable, categoryItemName);
            if (dataRow != null)
            {
                tempCategoryItemID = System.Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
            }
            categoryItems = null;

            return tempCategoryItemID;
        }

        /// <summary>
        /// An item counts as existing when its looked-up ID is greater than 0, so an item whose
        /// stored ID is 0 or less is treated as absent.
        /// </summary>
        public bool CategoryItemExists(string name)
        {
            bool categoryItemExists = false;
            int categoryItemID = 0;

            categoryItemID = GetCategoryItem(currentCategoryID, name);
            if (categoryItemID > 0)
            {
                categoryItemExists = true;
            }

            return categoryItemExists;
        }

        /// <summary>
        /// Looks the name up in categoryItemsDataTable, which holds the items of the category
        /// loaded by setDataTables; the result is the item ID or 0.
        /// </summary>
        public int GetCategoryItem(int categoryID, string categoryItemName)
        {
            int tempCategoryItemID = 0;

            CategoryItems categoryItems = new CategoryItems();
            DataRow dataRow = categoryItems.Find(categoryItemsDataTable, categoryItemName);
            if (dataRow != null)
            {
                tempCategoryItemID = System.Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
            }
            dataRow = null;
            categoryItems = null;

            return tempCategoryItemID;
        }

        /// <summary>
        /// Reads a category row laid out as name at index 0, description at 2, parent name at 4,
        /// image file name at 5 and embedded image at 6; indexes 1 and 3 are skipped. An array
        /// shorter than seven entries throws IndexOutOfRangeException.
        /// </summary>
        public bool SetCategoryItemData(string[] textArray)
        {
            bool success = false;

            string name = textArray[0];
            string description = textArray[2];
            string parentName = textArray[4];
            string imageFileName = textArray[5];
            string embeddedImage = textArray[6];

            UpdateProgressBar("Adding the " + name + " category ... ");
            success = AddCategoryItem(name, description, imageFileName, embeddedImage, parentName);

            return success;
        }
        #endregion

        #region Designs

        /// <summary>
        /// Returns the ID of the named keyword from the cached keywords table, or 0 when the
        /// keyword is unknown; the table is loaded on the first call only.
        /// </summary>
        public int GetKeywordID(string keywordName)
        {
            int tempKeywordID = 0;
            Keywords keywords = new Keywords();
            DataRow dataRow = null;

            if (keywordsDataTable == null)
            {
                keywordsDataTable = keywords.Load();
            }

            dataRow = keywords.Find(keywordsDataTable, keywordName);
            if (dataRow != null)
            {
                tempKeywordID = System.Convert.ToInt32(dataRow[keywords.FIELD_KEYWORDID].ToString());
            }
            dataRow = null;
            keywords = null;

            return tempKeywordID;
        }

        /// <summary>
        /// Adapts a design model to the detailed overload, passing an empty designer and
        /// description, rating 0 and "not to be imported" because the model fields used here do not
        /// supply them.
        /// </summary>
        public bool AddEmbroideryDesign(QuanoLix.easySuite.ConfigDAO.EmbroideryDesignModel embroideryDesign)
        {
            string designedBy = "";
            int ratingID = 0;
            string description = "";
            bool needsToBeImported = false;

            bool success = AddEmbroideryDesign(embroideryDesign.EmbroideryDesignName, embroideryDesign.EmbroideryDesignFileLocation, embroideryDesign.EmbroideryDesignStitchCount
            , embroideryDesign.EmbroideryDesignDesignSize_Width, embroideryDesign.EmbroideryDesignDesignSize_Height, embroideryDesign.EmbroideryDesignDesignSize_Measurement, designedBy
            , embroideryDesign.EmbroideryDesignCompanyName, ratingID, embroideryDesign.EmbroideryDesignEmbeddedImage, description, needsToBeImported);

            return success;
        }

        /// <summary>
        /// Adds a design row unless a design with the same file location is already in the table;
        /// duplicates are detected by location alone, not by name, and both paths return true.
        /// </summary>
        public bool AddEmbroideryDesign(string name, string filelocation, int stitchCount, decimal designSize_Width, decimal designSize_Height, string designSize_Measurement, string designedBy, string companyName, int ratingID, string embeddedImage, string description, bool needsToBeImported)
        {
            bool success = false;

            if (!EmbroideryDesignExists(filelocation))
            {
                Designs designs = new Designs();
                designs.Add(designsDataTable, name, filelocation, stitchCount, designSize_Width, designSize_Height, designSize_Measurement, designedBy, companyName, ratingID, embeddedImage, description, needsToBeImported);
                // Adopts the helper's table when none was loaded, so later lookups by file
                // location and SaveDesigns see the new row.
                if (designsDataTable == null)
                {
                    designsDataTable = designs.currentDataTable;
                }
                designs = null;

                success = true;
            }
            else
            {
                success = true;
            }

            return success;
        }


        /// <summary>
        /// Matches on file location and returns the design ID, or 0 when no design has that
        /// location.
        /// </summary>
        public int FindEmbroideryDesign(string embroideryDesignFileLocation)
        {
            int tempEmbroideryDesignID = 0;

            Designs designs = new Designs();
            DataRow dataRow = designs.FindByFileLocation(designsDataTable, embroideryDesignFileLocation);
            if (dataRow != null)
            {
                tempEmbroideryDesignID = System.Convert.ToInt32(dataRow[designs.FIELD_DESIGNID].ToString());
            }
            designs = null;

            return tempEmbroideryDesignID;
        }

        /// <summary>
        /// Takes the designs attached to the category item and returns the ID of the first one
        /// whose name matches exactly, case included; 0 when none match or the list is empty or
        /// null.
        /// </summary>
        public int FindEmbroideryDesign(int categoryItemID, string embroideryDesignName)
        {
            int tempEmbroideryDesignID = 0;

            Designs designs = new Designs();
            //Get a list of all the designs based on the selected category.
            DataRow[] dataRows = designs.FindByCategoryItem(designsDataTable, categoryItemID);

            string designName;
            //Take each member in the list and check to see if the designName matches the one selected by the user.
            if (dataRows != null)
            {
                if (dataRows.Length > 0)
                {
                    foreach (DataRow row in dataRows)
                    {
                        designName = row[designs.FIELD_DESIGNNAME].ToString();
                        //If it matches, set the tempEmbroideryDesignID.
                        if (designName == embroideryDesignName)
                        {
                            tempEmbroideryDesignID = System.Convert.ToInt32(row[designs.FIELD_DESIGNID].ToString());
                            break;
                        }
                    }
                }
            }
            designs = null;

            return tempEmbroideryDesignID;
        }

        public bool EmbroideryDesignExists(string embroideryDesignFileLocation)
        {
            bool embroideryDesignExists = false;
            int embroideryDesignID = 0;

            embroideryDesignID = FindEmbroideryDesign(embroideryDesignFileLocation);
            if (embroideryDesignID > 0)
            {
                embroideryDesignExists = true;
            }

            return embroideryDesignExists;
        }
        /// <summary>
        /// Tests existence by file location only, exactly like the single-argument overload;
        /// categoryItemID does not narrow the search.
        /// </summary>
        public bool EmbroideryDesignExists(int categoryItemID, string embroideryDesignFileLocation)
        {
            bool embroideryDesignExists = false;
            int embroideryDesignID = 0;

            embroideryDesignID = FindEmbroideryDesign(embroideryDesignFileLocation);
            if (embroideryDesignID > 0)
            {
                embroideryDesignExists = true;
            }

            return embroideryDesignExists;
        }
        /// <summary>
        /// Reads a design row by position: 0 name, 1 file location, 2 stitch count, 3 width, 4
        /// height, 5 measurement, 6 designer, 7 company, 8 description, 9 rating name, 10 embedded
        /// image, 11 comma-separated keywords, 12 import flag. Missing trailing entries keep their
        /// defaults, so {"Rose", "rose.pes", "abc"} gives a stitch count of 0 because "abc" is not
        /// a number. The returned value is the result of the keyword step alone; the outcomes of
        /// adding the design and the category link are overwritten.
        /// </summary>
        public bool SetEmbroideryDesignData(int categoryItemID, string[] textArray)
        {
            bool success = false;

            string name = "";
            string filelocation = "";
            int stitchCount = 0;
            int designSize_Width = 0;
            int designSize_Height = 0;
            string designSize_Measurement = "";
            string designedBy = "";
            string companyName = "";
            int ratingID = 0;
            string embeddedImage = "";
            string keywordString = "";
            string description = "";
            bool needsToBeImported = false;
            string strNeedsToBeImported;

            if (textArray.Length > 0)
            {
                name = textArray[0];
            }
            if (textArray.Length > 1)
            {
                filelocation = textArray[1];
            }
            if (textArray.Length > 2)
            {
                // Non-numeric counts and sizes fall back to 0 instead of throwing, through the
                // isNumber check.
                if (isNumber(textArray[2]))
                {
                    stitchCount = System.Convert.ToInt32(textArray[2]);
                }
            }
            if (textArray.Length > 3)
            {
                if (isNumber(textArray[3]))
                {
                    // Width and height are parsed as whole numbers here and widen implicitly to
                    // the decimal parameters of AddEmbroideryDesign, so "4.5" becomes 0.
                    designSize_Width = System.Convert.ToInt32(textArray[3]);
                }
            }

            if (textArray.Length > 4)
            {
                if (isNumber(textArray[4]))
                {
                    designSize_Height = System.Convert.ToInt32(textArray[4]);
                }
            }

            if (textArray.Length > 5)
            {
                designSize_Measurement = textArray[5];
            }

            if (textArray.Length > 6)
            {
                designedBy = textArray[6];
            }

            if (textArray.Length > 7)
            {
                companyName = textArray[7];
            }

            if (textArray.Length > 8)
            {
                description = textArray[8];
            }

            if (textArray.Length > 9)
            {
                string ratingName = textArray[9];
                // An unknown rating name gives ratingID 0.
                ratingID = GetRatingID(ratingName);
            }

            if (textArray.Length > 10)
            {
                embeddedImage = textArray[10];
            }
            if (textArray.Length > 11)
            {
                keywordString = textArray[11];
            }
            if (textArray.Length > 12)
            {
                needsToBeImported = false;
                strNeedsToBeImported = textArray[12];
                if (!string.IsNullOrEmpty(strNeedsToBeImported))
                {
                    // The case-insensitive text "true" or the exact text "1" turns the flag on;
                    // any other value, such as "yes", leaves it false.
                    if ((strNeedsToBeImported.ToLower() == "true") || (strNeedsToBeImported == "1"))
                    {
                        needsToBeImported = true;
                    }
                }
            }

            success = false;



            UpdateProgressBar("Adding " + name + " ... ");
            // The design is added or found by file location before it is linked, because the link
            // step needs its ID.
            success = AddEmbroideryDesign(name, filelocation, stitchCount, designSize_Width, designSize_Height, designSize_Measurement, designedBy, companyName, ratingID, embeddedImage, description, needsToBeImported);



            //AddModuleItemCategoryItem
            int moduleItemID = FindEmbroideryDesign(filelocation);
            success = AddModuleItemCategoryItem(moduleItemID, categoryItemID);

            success = AddModuleItemKeywords(moduleItemID, keywordString);


            return success;
        }

        #endregion

        #region ConvertManager ModuleItems

        /// <summary>
        /// Links a design to a category item for currentModuleID unless that pair is already
        /// linked; both paths return true.
        /// </summary>
        public bool AddModuleItemCategoryItem(int moduleItemID, int categoryItemID)
        {
            bool success = false;
            if (!ModuleItemCategoryItemExists(moduleItemID, categoryItemID))
            {
                ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
                moduleItemCategoryItems.Add(moduleItemCategoryItemsDataTable, categoryItemID, currentModuleID, moduleItemID);
                // Adopts the helper's table when none was loaded, so later duplicate checks and
                // SaveModuleItemCategoryItems see the new link.
                if (moduleItemCategoryItemsDataTable == null)
                {
                    moduleItemCategoryItemsDataTable = moduleItemCategoryItems.currentDataTable;
                }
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
        /// Finds the link row for the design and category-item pair and returns its ID, or 0 when
        /// the pair is not linked.
        /// </summary>
        public int FindModuleItemCategoryItem(int moduleItemID, int categoryItemID)
        {
            int tempModuleItemCategoryItemID = 0;

            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            DataRow dataRow = moduleItemCategoryItems.Find(moduleItemCategoryItemsDataTable, moduleItemID, categoryItemID);
            if (dataRow != null)
            {
                tempModuleItemCategoryItemID = System.Convert.ToInt32(dataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMID].ToString());
            }
            moduleItemCategoryItems = null;

            return tempModuleItemCategoryItemID;
        }

        /// <summary>
        /// A pair counts as linked only when the found link ID is greater than 0.
        /// </summary>
        public bool ModuleItemCategoryItemExists(int moduleItemID, int categoryItemID)
        {
            bool exists = false;
            int tempModuleItemCategoryItemID = 0;

            tempModuleItemCategoryItemID = FindModuleItemCategoryItem(moduleItemID, categoryItemID);
            if (tempModuleItemCategoryItemID > 0)
            {
                exists = true;
            }

            return exists;

        }

        /// <summary>
        /// Splits the list on commas and links each keyword whose link does not exist yet. Unknown
        /// keywords resolve to ID 0, and entries are not trimmed, so "red, blue" looks up " blue"
        /// with its leading space. The result is true when at least one link was added or the list
        /// is empty, and false when every keyword was already linked. This path does not adopt the
        /// helper's table when moduleItemKeywordsDataTable is null.
        /// </summary>
        public bool AddModuleItemKeywords(int moduleItemID, string keywordsList)
        {
            bool success = false;

            if (!string.IsNullOrEmpty(keywordsList))
            {
                // getDelimiter also sets charDelimiter, and this method overwrites the shared
                // delimiter field with a comma for any later caller.
                delimiter = getDelimiter(FileType.CSV);
                charDelimiter = delimiter.ToCharArray();

                string[] keywordsArray = keywordsList.Split(charDelimiter);

                int keywordID = 0;
                foreach (string keyword in keywordsArray)
                {
                    keywordID = GetKeywordID(keyword);
                    if (!ModuleItemKeywordExists(moduleItemID, keywordID))
                    {
                        ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
                        moduleItemKeywords.Add(moduleItemKeywordsDataTable, keywordID, currentModuleID, moduleItemID);
                        moduleItemKeywords = null;
                        success = true;
                    }
                }
            }
            else
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Single-keyword form of the link step; unlike the list version it adopts the helper's
        /// table when none was loaded, and it returns true whether or not a link was added.
        /// </summary>
        public bool AddModuleItemKeyword(int moduleItemID, int keywordID)
        {
            bool success = false;
            if (!ModuleItemKeywordExists(moduleItemID, keywordID))
            {
                ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
                moduleItemKeywords.Add(moduleItemKeywordsDataTable, keywordID, currentModuleID, moduleItemID);
                if (moduleItemKeywordsDataTable == null)
                {
                    moduleItemKeywordsDataTable = moduleItemKeywords.currentDataTable;
                }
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
        /// Returns the ID of the link between the design and the keyword, or 0 when they are not
        /// linked.
        /// </summary>
        public int FindModuleItemKeyword(int moduleItemID, int keywordID)
        {
            int tempModuleItemKeywordID = 0;

            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            DataRow dataRow = moduleItemKeywords.Find(moduleItemKeywordsDataTable, moduleItemID, keywordID);
            if (dataRow != null)
            {
                tempModuleItemKeywordID = System.Convert.ToInt32(dataRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDID].ToString());
            }
            moduleItemKeywords = null;

            return tempModuleItemKeywordID;
        }

        /// <summary>
        /// A keyword link counts as existing only when its found ID is greater than 0.
        /// </summary>
        public bool ModuleItemKeywordExists(int moduleItemID, int keywordID)
        {
            bool exists = false;
            int tempModuleItemKeywordID = 0;

            tempModuleItemKeywordID = FindModuleItemKeyword(moduleItemID, keywordID);
            if (tempModuleItemKeywordID > 0)
            {
                exists = true;
            }

            return exists;

        }
        #endregion

        #region ConvertManager Ratings

        /// <summary>
        /// Returns the ID of the named rating from the cached ratings table, or 0 when the name is
        /// unknown; the table is loaded on the first call only.
        /// </summary>
        public int GetRatingID(string ratingName)
        {
            int tempRatingID = 0;
            Ratings ratings = new Ratings();
            DataRow dataRow = null;

            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.Load();
            }

            dataRow = ratings.Find(ratingsDataTable, ratingName);
            if (dataRow != null)
            {
                tempRatingID = System.Convert.ToInt32(dataRow[ratings.FIELD_RATINGID].ToString());
            }
            dataRow = null;
            ratings = null;

            return tempRatingID;
        }
        #endregion

        #region Saving

        /// <summary>
        /// Writes the category items, then the design category links, then the designs. Every step
        /// runs even when an earlier one fails, and each result overwrites the last, so the
        /// returned value reflects only SaveDesigns. Keyword links are not written by this method.
        /// </summary>
        public bool Save()
        {
            bool success = false;
            success = SaveCategoryItems();
            success = SaveModuleItemCategoryItems();

            success = SaveDesigns();

            return success;
        }

        /// <summary>
        /// Reports progress before saving, so the label shows the step that is running.
        /// </summary>
        public bool SaveCategoryItems()
        {
            bool success = false;
            UpdateProgressBar("Saving Categories ... ");
            CategoryItems categoryItems = new CategoryItems();
            success = categoryItems.Save(categoryItemsDataTable);
            categoryItems = null;

            return success;
        }

        public bool SaveModuleItemCategoryItems()
        {
            bool success = false;
            UpdateProgressBar("Saving EmbroideryDesign Categories ... ");
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            success = moduleItemCategoryItems.Save(moduleItemCategoryItemsDataTable);
            moduleItemCategoryItems = null;

            return success;
        }


        public bool SaveDesigns()
        {
            bool success = false;
            UpdateProgressBar("Saving Designs ... ");
            Designs designs = new Designs();
            success = designs.Save(designsDataTable);
            designs = null;

            return success;
        }

        #endregion

        #region Misc Formatting

        /// <summary>
        /// Treats an embedded image as valid when it decodes and can be added to currentImageList;
        /// an empty string is rejected before decoding. Any exception while adding, including one
        /// caused by a failed decode, gives false.
        /// </summary>
        private bool isValidImage(string embeddedImage)
        {
            bool isValid = false;

            if (embeddedImage == "")
            {
                return false;
            }

            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            Image tempImage = commonFormFunctions.GetDecodedImage(embeddedImage);
            try
            {

                currentImageList.Images.Add(tempImage);

                isValid = true;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                string stackTrace = ex.StackTrace;
                isValid = false;
            }

            commonFormFunctions = null;
            return isValid;
        }

        /// <summary>
        /// Joins the members with the current delimiter after removing double quotes and turning
        /// each backslash-escaped comma into the marker "x;x". The delimiter is also appended after
        /// the last member, so {"a", "b"} with a comma gives "a,b,". It depends on the delimiter
        /// field having been set by an earlier call.
        /// </summary>
        private string getTextFromArray(string[] textArray)
        {
            string theText = "";

            foreach (string member in textArray)
            {
                theText += member.Replace("\"", "").Replace(@"\,", "x;x") + delimiter;
            }
            return theText;
        }

        /// <summary>
        /// Re-splits a line so that commas inside the first quoted section are kept as data. For
        /// the text Rose,"red, pink",5 the quoted part loses its quotes and its comma becomes
        /// "x;x", the text is split on charDelimiter into three fields, and the marker is turned
        /// back into a comma, giving Rose / red, pink / 5. Only the first quoted pair is handled.
        /// When the text has no quote, the passed array is returned as it is.
        /// </summary>
        public string[] replaceSpecialCharacters(string[] textArray, string text)
        {
            string[] copyOfTextArray = textArray;

            if (text.IndexOf("\"") != -1)
            {
                string tempText = text;
                int m1 = tempText.IndexOf("\"");
                // A missing closing quote makes m2 equal to -1, and the Substring below then
                // throws ArgumentOutOfRangeException.
                int m2 = tempText.IndexOf("\"", m1 + 1);
                string tempComment = tempText.Substring(m1, m2 - m1 + 1);

                // Replace acts on every occurrence of the quoted text, so an identical quoted
                // value later in the line is also unquoted.
                tempText = tempText.Replace(tempComment, tempComment.Replace("\"", "").Replace(",", "x;x"));
                // Splits on the shared charDelimiter, so the separator is whatever getDelimiter or
                // another method last set, not necessarily a comma.
                copyOfTextArray = tempText.Split(charDelimiter);

                int counter = 0;
                while (counter < copyOfTextArray.Length)
                {
                    if (copyOfTextArray[counter].IndexOf("x;x") != -1)
                    {
                        copyOfTextArray[counter] = copyOfTextArray[counter].Replace("x;x", ",");
                    }
                    counter++;
                }
            }
            return copyOfTextArray;
        }
        #endregion

        #region Default Directory

        /// <summary>
        /// GetDefaultDirectory - Returns the Default Directory for the File Dialog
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
        /// GetLastDirectory - Returns the Module's Last Directory
        /// </summary>
        public string GetLastDirectory()
        {
            string lastDirectoryName = "";
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    lastDirectoryName = currentModule.modulePreference.LastDirectory_ThreadCharts;
                }
            }
            return lastDirectoryName;
        }
        /// <summary>
        /// SetLastDirectory - Sets the Module's Last Directory Preference
        /// </summary>
        public void SetLastDirectory(string newDirectoryName)
        {
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    string tempFileName = newDirectoryName;

                    string delimiter = @",";

                    if (newDirectoryName.IndexOf(delimiter) != -1)
                    {
                        char[] charDelimiter = delimiter.ToCharArray();
                        string[] fileNameArray = newDirectoryName.Split(charDelimiter);
                        tempFileName = fileNameArray[0];
                    }

                    string tempDirectoryName = GetDirectoryFromFileName(tempFileName);
                    currentModule.modulePreference.LastDirectory_ThreadCharts = tempDirectoryName;
                    currentModule.modulePreference.Save();
                }
            }
        }

        /// <summary>
        /// Returns the text before the last backslash; forward slashes are not recognised, and a
        /// name without a backslash, such as "x.pes", gives an empty string.
        /// </summary>
        public string GetDirectoryFromFileName(string filePath)
        {
            string directory = "";

            if (filePath != "")
            {
                int lastIndexOf = filePath.LastIndexOf(@"\");
                if (lastIndexOf >= 0)
                {
                    directory = filePath.Substring(0, lastIndexOf);
                }
            }

            return directory;
        }

        /// <summary>
        /// Returns true whether or not the file existed; when FileFunctions.DeleteFile throws, the
        /// exception reaches the caller.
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

        #endregion

        #region Search

        /// <summary>
        /// Shows a multi-select open dialog that starts in the last directory and defaults to the
        /// "csv" extension. The returned text is split on commas and the first entry becomes the
        /// new last directory, so an empty result stores an empty last directory. The full dialog
        /// text is returned unchanged for the caller to split.
        /// </summary>
        public string OpenFileDialog(string title, string filter)
        {
            CommonOpenDialogFunctions commonOpenDialogFunctions = new CommonOpenDialogFunctions(currentModule);
            DialogHelper dialogHelper = new DialogHelper(currentModule);

            string defaultExtension = "csv";
            string defaultFolder = GetLastDirectory();
            bool multiSelect = true;

            string tempInventoryScanResultsDataFile = commonOpenDialogFunctions.OpenAFileDialog(title, defaultExtension, defaultFolder, filter, multiSelect);

            string delimiter = @",";
            char[] charDelimiter = delimiter.ToCharArray();
            string[] fileNameArray = tempInventoryScanResultsDataFile.Split(charDelimiter);
            string directoryName = dialogHelper.GetDirectoryFromFileName(fileNameArray[0]);

            SetLastDirectory(fileNameArray[0]);

            commonOpenDialogFunctions = null;
            dialogHelper = null;
            return tempInventoryScanResultsDataFile;

        }

        /// <summary>
        /// Opens the folder picker at the last directory and then stores the chosen path; because
        /// SetLastDirectory keeps only the part before the last backslash, the next dialog opens in
        /// the parent of the chosen folder.
        /// </summary>
        public string OpenFolderDialog(string title)
        {
            CommonOpenDialogFunctions commonOpenDialogFunctions = new CommonOpenDialogFunctions(currentModule);

            string folderPath = commonOpenDialogFunctions.OpenFolderDialog(this.GetLastDirectory(), title);

            commonOpenDialogFunctions = null;


            SetLastDirectory(folderPath);
            return folderPath;
        }

        /// <summary>
        /// Returns true for any source type without loading anything; the tables themselves are
        /// loaded by the private setDataTables.
        /// </summary>
        public bool SetDataTables(SourceType sourceType)
        {
            bool success = false;

            switch (sourceType)
            {
                case SourceType.FromFolder:
                    break;
                case SourceType.FromFile:
                    break;
            }
            success = true;

            return success;
        }

        /// <summary>
        /// Gives the same fixed name for every source type.
        /// </summary>
        private string getNewName(SourceType sourceType)
        {
            return "New Converted Embroidery Designs";
        }

        /// <summary>
        /// Checks a name against the designs store for FromFolder and the category-items store for
        /// FromFile; the name is unique when no row is found. Any other source type returns false.
        /// </summary>
        private bool isUniqueName(SourceType sourceType, string name)
        {
            bool success = false;

            switch (sourceType)
            {
                case SourceType.FromFolder:
                    Designs designs = new Designs();
                    DataRow dataRow = designs.Find(name);
                    if (dataRow == null)
                    {
                        success = true;
                    }
                    designs = null;
                    break;
                case SourceType.FromFile:
                    CategoryItems categoryItems = new CategoryItems();
                    DataRow dataRow2 = categoryItems.Find(name);
                    if (dataRow2 == null)
                    {
                        success = true;
                    }
                    categoryItems = null;
                    break;
            }


            return success;
        }

        #endregion
        #region Datetime

        /// <summary>
        /// Builds month/day/year from the numeric parts without zero padding, so month 3 and day 7
        /// give "3/7/" followed by the year, regardless of the current culture.
        /// </summary>
        public string formatDate(DateTime dateTime)
        {
            string month = dateTime.Month.ToString();
            string day = dateTime.Day.ToString();
            string year = dateTime.Year.ToString();

            string formattedDate = month + "/" + day + "/" + year;
            return formattedDate;

        }
        #endregion

        #region Message Display

        /// <summary>
        /// An empty message shows nothing and returns Cancel; otherwise the dialog's result is
        /// returned for the caller to act on.
        /// </summary>
        public DialogResult DisplayMessage(string message, System.Windows.Forms.MessageBoxButtons messageBoxButtons)
        {
            DialogResult dialogResult = DialogResult.Cancel;

            if (message != "")
            {
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

                dialogResult = commonFormFunctions.MsgBox(null, message, "", messageBoxButtons);

                commonFormFunctions = null;
            }

            return dialogResult;
        }

        /// <summary>
        /// Always shows the message with an OK button and discards the result, even for an empty
        /// message.
        /// </summary>
        public void MsgBox(string message)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            DialogResult dialogResult = commonFormFunctions.MsgBox(null, message, "", MessageBoxButtons.OK);

            commonFormFunctions = null;
        }

        #endregion

        /// <summary>
        /// Returns the configured program name, or an empty string when the module or its
        /// configuration is missing.
        /// </summary>
        public string GetProgramName()
        {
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

        /// <summary>
        /// Returns the module row as found, which can be null for an unknown ID.
        /// </summary>
        public DataRow GetModuleDataRow(int moduleID)
        {
            Modules modules = new Modules();
            DataRow dataRow = modules.Find(moduleID);
            modules = null;
            return dataRow;
        }
        /// <summary>
        /// Returns the module's name column, or an empty string when no module has that ID.
        /// </summary>
        public string GetModuleName(int moduleID)
        {
            string moduleName = "";


            Modules modules = new Modules();
            DataRow dataRow = modules.Find(moduleID);
            if (dataRow != null)
            {
                moduleName = dataRow[modules.FIELD_MODULENAME].ToString();
            }
            modules = null;
            return moduleName;
        }

        /// <summary>
        /// Returns the module's description column, or an empty string when no module has that ID.
        /// </summary>
        public string GetModuleDescription(int moduleID)
        {
            string moduleDescription = "";


            Modules modules = new Modules();
            DataRow dataRow = modules.Find(moduleID);
            if (dataRow != null)
            {
                moduleDescription = dataRow[modules.FIELD_MODULEDESCRIPTION].ToString();
            }
            modules = null;
            return moduleDescription;
        }

        /// <summary>
        /// Returns a value from 0 to 99999 inclusive; a new Random is created on every call.
        /// </summary>
        public int GetRandomNumber()
        {
            Random r = new Random();
            int randomNumber = r.Next(100000);
            r = null;
            return randomNumber;
        }
        /// <summary>
        /// Returns null for an empty or null string; otherwise the decoded result of
        /// CommonFormFunctions.GetDecodedImage.
        /// </summary>
        public Image GetImageFromEmbeddedImage(string embeddedImage)
        {
            Image tempImage = null;

            if (!string.IsNullOrEmpty(embeddedImage))
            {
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                tempImage = commonFormFunctions.GetDecodedImage(embeddedImage);
                commonFormFunctions = null;
            }
            return tempImage;
        }

        /// <summary>
        /// Same check as IsExistingFolder, delegated to FolderFunctions.IsExistingDirectory.
        /// </summary>
        public bool IsExistingDirectory(string filePath)
        {
            bool success = false;
            FolderFunctions folderFunctions = new FolderFunctions();
            success = folderFunctions.IsExistingDirectory(filePath);
            folderFunctions = null;
            return success;
        }

        /// <summary>
        /// Reports success when FolderFunctions returns a DirectoryInfo for the new folder and
        /// failure when it returns null.
        /// </summary>
        public bool CreateDirectory(string filePath)
        {
            bool success = false;
            FolderFunctions folderFunctions = new FolderFunctions();
            DirectoryInfo dirObj = folderFunctions.CreateDirectory(filePath);
            if (dirObj != null)
            {
                success = true;
            }
            folderFunctions = null;
            return success;
        }

        /// <summary>
        /// Turns the configured comma list into a file-dialog pattern list, so "pes,jef" becomes
        /// "*.pes;*.jef", with the trailing semicolon removed. Entries are not trimmed. With no
        /// module or configuration the list is empty, splits into one empty entry, and the result
        /// is "*.".
        /// </summary>
        public string GetEmbroideryExtensionList()
        {
            string extensionList = "";
            string embroideryExtensionList = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    embroideryExtensionList = currentModule.systemConfig_System.Extension_EmbroideryFiles;
                }
            }

            string delimiter = ",";
            char[] charDelimiter = delimiter.ToCharArray();
            string[] embroideryExtensionArray = embroideryExtensionList.Split(charDelimiter);
            foreach (string member in embroideryExtensionArray)
            {
                extensionList += "*." + member + ";";
            }
            // Safe to shorten by one here because the loop always runs at least once, since Split
            // never returns an empty array.
            extensionList = extensionList.Substring(0, extensionList.Length - 1);
            return extensionList;
        }

        /// <summary>
        /// Same conversion as the embroidery list, applied to the configured image extensions.
        /// </summary>
        public string GetImageExtensionList()
        {
            string extensionList = "";
            string imageExtensionList = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    imageExtensionList = currentModule.systemConfig_System.Extension_ImageFiles;
                }
            }

            string delimiter = ",";
            char[] charDelimiter = delimiter.ToCharArray();
            string[] imageExtensionArray = imageExtensionList.Split(charDelimiter);
            foreach (string member in imageExtensionArray)
            {
                extensionList += "*." + member + ";";
            }
            extensionList = extensionList.Substring(0, extensionList.Length - 1);
            return extensionList;
        }

        /// <summary>
        /// Builds the configured patterns plus "*.hus", "*.vip" and "*.art", then looks for an
        /// exact match of "*." and the lower-cased extension, so "PES" matches only when "pes" is
        /// configured in lower case and without spaces. The extension is passed without its dot, as
        /// GetExtension returns it.
        /// </summary>
        public bool IsEmbroideryDesign(string extension)
        {
            bool success = false;

            string embroideryExtensionList = GetEmbroideryExtensionList();
            embroideryExtensionList += ";*.hus;*.vip;*.art";
            string[] embroideryExtensionArray = embroideryExtensionList.Split(';');
            if (Array.IndexOf(embroideryExtensionArray, "*." + extension.ToLower()) != -1)
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Returns false for every extension.
        /// </summary>
        public bool IsSelectedExtension(string extension)
        {
            bool success = false;
            return success;
        }


        #region EmbeddedImage

        /// <summary>
        /// A Bitmap argument binds to this overload rather than the Image one. The image is written
        /// to a randomly numbered file in a fixed temp folder, which must already exist, and the
        /// saved file is then encoded with the "System.Image" resource type; errors are not caught
        /// here.
        /// </summary>
        public string GetEmbeddedImage(Bitmap image)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            int randomNumber = GetRandomNumber();
            string tempFileName = @"C:\temp\tempimage" + randomNumber + ".jpg";
            image.Save(tempFileName);

            string embeddedString = commonFormFunctions.EncodeResource(tempFileName, "System.Image");
            commonFormFunctions = null;

            return embeddedString;
        }

        /// <summary>
        /// Saves the image to a free temp file name and encodes that file. An ExternalException,
        /// which GDI+ raises for save failures, is logged and the whole step is retried with a
        /// newly drawn file name. Any other exception is logged and leaves the result as an empty
        /// string; a null image also returns an empty string.
        /// </summary>
        public string GetEmbeddedImage(Image image)
        {
            string embeddedString = "";
            string fileName = "";
            if (image != null)
            {
                try
                {
                    CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

                    fileName = getTempImageFileName();

                    image.Save(fileName);

                    string mimeType = "System.Image";
                    embeddedString = commonFormFunctions.EncodeResource(fileName, mimeType);
                    commonFormFunctions = null;
                }
                catch (System.Runtime.InteropServices.ExternalException ex)
                {
                    string message = "First attempt to get embedded image string failed.  Trying again.";
                    errorLogger.LogError(MODULENAME, "GetEmbeddedImage(Image image)", message + Environment.NewLine + "File Name: " + fileName + Environment.NewLine + ex.Message, ex.StackTrace, ex);

                    // The retry's result replaces the failed attempt's value, so a later success
                    // is returned to the caller.
                    embeddedString = GetEmbeddedImage(image);
                }
                catch (Exception ex)
                {
                    errorLogger.LogError(MODULENAME, "GetEmbeddedImage(Image image)", ex.Message + Environment.NewLine + "File Name: " + fileName, ex.StackTrace, ex);

                }
            }
            return embeddedString;
        }

        /// <summary>
        /// Draws random names of the form tempImage plus a number plus ".gif" in the fixed temp
        /// folder until one does not exist. The do-while always draws at least once, so the name
        /// built before it is always replaced. Only 100000 numbers are possible, so the loop keeps
        /// drawing while those names are taken.
        /// </summary>
        private string getTempImageFileName()
        {
            string tempFileName = "";

            string tempDirectory = @"C:\temp\";

            string defaultName = "tempImage";
            string extension = ".gif";
            int randomNumber = GetRandomNumber();

            tempFileName = tempDirectory + defaultName + randomNumber + extension;

            FileFunctions fileFunctions = new FileFunctions();
            do
            {
                randomNumber = GetRandomNumber();
                tempFileName = tempDirectory + defaultName + randomNumber + extension;
            } while (fileFunctions.IsExistingFile(tempFileName));

            return tempFileName;
        }
        #endregion

        #region Selections

        /// <summary>
        /// Maps a file's extension to the format enum by removing the dot and upper-casing, so
        /// "rose.pes" gives PES. A missing extension or an unknown name makes Enum.Parse throw and
        /// gives NONE. Enum.Parse also accepts numeric text, so a file ending in ".3" gives PES.
        /// </summary>
        public EmbroideryDesignFormat GetSelectedFileEmbroideryDesignFormat(string filePath)
        {
            EmbroideryDesignFormat tempEmbroideryDesignFormat = EmbroideryDesignFormat.NONE;
            if (!string.IsNullOrEmpty(filePath))
            {
                string extension = Path.GetExtension(filePath);
                try
                {
                    tempEmbroideryDesignFormat = (EmbroideryDesignFormat)Enum.Parse(typeof(EmbroideryDesignFormat), extension.Replace(".", "").ToUpper());
                }
                catch (Exception ex)
                {
                    tempEmbroideryDesignFormat = EmbroideryDesignFormat.NONE;
                    string message = ex.Message;
                    string stackTrace = ex.StackTrace;
                }
            }
            return tempEmbroideryDesignFormat;
        }

        /// <summary>
        /// Parses the extension as a format, falling back to NONE when it is unknown, then tests
        /// whether the array contains that format. An unknown extension therefore counts as
        /// selected when the array holds NONE, and an empty extension always returns false.
        /// </summary>
        public bool IsSelectedEmbroideryDesignFormat(EmbroideryDesignFormat[] embroideryDesignFormats, string extension)
        {
            bool success = false;

            if (!string.IsNullOrEmpty(extension))
            {
                EmbroideryDesignFormat tempEmbroideryDesignFormat = EmbroideryDesignFormat.NONE;

                try
                {
                    tempEmbroideryDesignFormat = (EmbroideryDesignFormat)Enum.Parse(typeof(EmbroideryDesignFormat), extension.Replace(".", "").ToUpper());
                }
                catch (Exception ex)
                {
                    tempEmbroideryDesignFormat = EmbroideryDesignFormat.NONE;
                    string message = ex.Message;
                    string stackTrace = ex.StackTrace;
                }

                foreach (EmbroideryDesignFormat embroideryDesignFormat in embroideryDesignFormats)
                {
                    if (tempEmbroideryDesignFormat == embroideryDesignFormat)
                    {
                        success = true;
                        break;
                    }
                }
            }
            return success;
        }
        #endregion

        #region Enumerations

        /// <summary>
        /// The numeric values are explicit, so stored or compared values stay stable if members are
        /// reordered.
        /// </summary>
        public enum ConvertFileType
        {
            Unknown = 0,
            MTB = 1
        }

        /// <summary>
        /// Each member's name doubles as the target extension passed to the converter through
        /// ToString, and the parsers above read extensions back into these members; NONE marks "no
        /// format" and is skipped during conversion.
        /// </summary>
        public enum EmbroideryDesignFormat
        {
            NONE = 0,
            JEF = 1,
            PCS = 2,
            PES = 3,
            SEW = 4,
            XXX = 5,
            DST = 6
        }

        /// <summary>
        /// Member names are compared against upper-cased extensions by IsLegalFileExtension, so
        /// they must stay upper case.
        /// </summary>
        public enum FileExtension
        {
            CSV = 0,
            TXT = 1
        }

        /// <summary>
        /// Selects the delimiter in getDelimiter and the extension in getNewExtension; GetFileType
        /// returns TabDelimited by default.
        /// </summary>
        public enum FileType
        {
            CSV = 0,
            TabDelimited = 1
        }

        /// <summary>
        /// Chooses the branch in ConvertEmbroideryDesigns and isUniqueName, and whether the folder
        /// path or the file list is used.
        /// </summary>
        public enum SourceType
        {
            FromFolder = 0,
            FromFile = 1
        }

        #endregion

    }
}
