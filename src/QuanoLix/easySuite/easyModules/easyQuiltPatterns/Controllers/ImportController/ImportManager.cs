/*
 * Imports quilt-pattern records from delimited text into in-memory DataTables and writes them back
 * through the data-access classes. Import prepares a run by setting up the progress bar, resolving
 * the QuiltPatterns category id and loading tables with setDataTables. For a data pack it also
 * runs an external unzip program, decrypts the unpacked text file and rewrites it in plain text.
 * Import_FromFile then reads the file line by line, skips the header that matches the SourceType,
 * and hands each row to setData. The row parsers find or add manufacturers, ratings, category
 * items, lists, keywords and patterns, each through a lookup that loads its shared table on first
 * use. saveData writes those tables in a fixed chain every 102 rows and once at the end, after
 * which a data pack's temporary text file and folder are deleted.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Collections.Specialized;

using System.Data;

using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.ImageController;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;

using QuanoLix.easySuite.IOFunctions.EncryptDecrypt;

using QuanoLix.easySuite.ConfigDAO;

using QuanoLix.easySuite.CommonDialogFunctions;

using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;


namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ImportController
{
	/// <summary>
	/// One instance holds the cached tables for one import. The Add calls receive the same tables
	/// that the Find lookups search, so the lookups for later rows search the tables the earlier
	/// rows were added to, before anything is saved.
	/// </summary>
	public class ImportManager
	{
		private const string MODULENAME = "ImportManager.cs";
		/// <summary>
		/// Name of the item that AddQuiltPatternToCategoryItem creates in the QuiltPatterns
		/// category when the named item is not found.
		/// </summary>
		private readonly string DEFAULT_CATEGORYITEMNAME = "Imported QuiltPatterns";
		/// <summary>
		/// Category that holds the manufacturer items and the pattern category items. Import stores
		/// its id in currentCategoryID before any row is read.
		/// </summary>
		private readonly string CATEGORYNAME_QUILTPATTERNS = "QuiltPatterns";
		/// <summary>
		/// Category for quilt sizes. The list importers add each row's size here and use the item's
		/// id as the size of the inventory or wishlist entry.
		/// </summary>
		private readonly string CATEGORYNAME_QUILTSIZES = "QUILTSIZES";

		private ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// Field delimiter shared with getHeaderRow and getTextFromArray. Import_FromFile sets it
		/// to a comma before reading, so headers built during an import are comma-separated.
		/// </summary>
		private string delimiter = ",";

		/// <summary>
		/// Cached tables. Each is filled on first use, either by a lookup or by setDataTables,
		/// receives new rows from the Add methods and is written by the matching save method. They
		/// stay loaded for the life of the instance.
		/// </summary>
		private DataTable categoriesDataTable;
		private DataTable categoryItemsDataTable;
		private DataTable keywordsDataTable;
		/// <summary>
		/// Only setDataTables fills this table and moduleItemKeywordsDataTable. Import_FromFile
		/// therefore needs Import, or setDataTables, to have run before it processes rows that add
		/// category or keyword links.
		/// </summary>
		private DataTable moduleItemCategoryItemsDataTable;
		private DataTable moduleItemKeywordsDataTable;
		private DataTable quiltPatternsDataTable;
		private DataTable manufacturersDataTable;
		private DataTable moduleManufacturersDataTable;
		private DataTable ratingsDataTable;
		private DataTable moduleRatingsDataTable;
		private DataTable myInventoryQuiltPatternsDataTable;
		private DataTable myInventoryListsDataTable;
		private DataTable myWishListQuiltPatternsDataTable;
		private DataTable myWishListListsDataTable;

		public bool displayColumnHeadings = true;

		/// <summary>
		/// Module whose preferences, config and image manager the helpers use. The preference
		/// getters check it for null.
		/// </summary>
		public easyModule currentModule;
		/// <summary>
		/// Module id passed to LoadByModule and stored on added keywords, lists and links. Only the
		/// third constructor sets it; otherwise it stays 0 unless assigned from outside.
		/// </summary>
		public int currentModuleID = 0;
		/// <summary>
		/// Category id that CategoryItemExists passes to GetCategoryItem. Import sets it to the
		/// QuiltPatterns category. The five- and six-argument AddCategoryItem overloads then
		/// overwrite it with their own category, so it follows the category added to last.
		/// </summary>
		public int currentCategoryID = 0;

		/// <summary>
		/// Both controls are null with the first constructor. The progress methods then set
		/// nothing, and UpdateProgressBar only pumps messages.
		/// </summary>
		private ProgressBar progressBar;
		private Label labelCurrentProcess;
		public string errorMessage = "";

		/// <summary>
		/// Split characters for each row. Import_FromFile sets them from delimiter, and
		/// getDelimiter also sets them, so calling GetFileType changes them as a side effect.
		/// </summary>
		private char[] charDelimiter;
		public string[] infoArray;

		/// <summary>
		/// Folder the data-pack images are read from. unzipFile sets it to the archive's folder,
		/// and Import then replaces it with the unpacked folder path, in that order.
		/// </summary>
		public string folderPath = "";


		/// <summary>
		/// Set by each MANUFACTURER line of a data pack. The QUILTPATTERN branch uses its own local
		/// variable of the same name instead.
		/// </summary>
		public string manufacturerName = "";
		/// <summary>
		/// When not empty, both AddQuiltPattern overloads use this item as the parent when choosing
		/// which category item to link a new pattern to. It is set by the caller.
		/// </summary>
		public string parentManufacturerName = "";

		/// <summary>
		/// Collects each image that isValidImage decodes and adds without an exception.
		/// </summary>
		public ImageList currentImageList = new ImageList();
		
		/// <summary>
		/// IsLegalFileType compares upper-cased extensions with the names CSV, TXT and ZIP.
		/// GetFileType returns only CSV or TXT.
		/// </summary>
		public enum FileType
		{
			None,
			CSV,
			TXT,
			Encrypted,
			ZIP
		}

		/// <summary>
		/// Chooses the expected header, the row parser in setData and the save sequence in
		/// saveData. None matches no case, so setData and saveData return false and the header is
		/// empty.
		/// </summary>
		public enum SourceType
		{
			None,
			MyInventoryQuiltPatterns,
			MyWishlistQuiltPatterns,
			QuiltPatternDataPack
		}


		/// <summary>
		/// Creates a manager without progress controls; currentModuleID stays 0.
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
		/// The only constructor that sets currentModuleID, which the module-filtered loads and
		/// every added link use.
		/// </summary>
		public ImportManager(ProgressBar progressbar, Label labelcurrentprocess, int currentmoduleid, easyModule currentmodule)
		{
			progressBar = progressbar;
			labelCurrentProcess = labelcurrentprocess;
			currentModuleID = currentmoduleid;
			currentModule = currentmodule;
		}

		/// <summary>
		/// Returns false when the path is empty or the file is missing, and then leaves the
		/// progress bar untouched. Other source types read the given file as it is. A data pack is
		/// first unpacked, its text file decrypted and rewritten in plain text, and afterwards that
		/// file and its folder are removed.
		/// </summary>
		public bool Import(string filePath, FileType fileType, SourceType sourceType)
		{
			bool valid = false;

			if (!String.IsNullOrEmpty(filePath) && IsExistingFile(filePath))
			{
				string oldFilePath = filePath;

				// Range 0 to 100 with step 1. UpdateProgressBar wraps back to the minimum when the
				// bar is full, so a long import cycles the bar.
				InitializeProgressBar("Importing QuiltPatterns ...", 0, 100, 1);

				// Resolved before any row is read, so CategoryItemExists has a category to pass
				// from the first row on.
				currentCategoryID = GetCategoryID(CATEGORYNAME_QUILTPATTERNS);

				// Reloads the category item, link and pattern tables for this run. Import_FromFile
				// depends on the link tables, which only this call fills.
				setDataTables();

				if (sourceType == SourceType.QuiltPatternDataPack)
				{
					// unzipFile returns true once the program exits. If no text file was produced,
					// openFile below returns empty text and valid turns false.
					valid = unzipFile(filePath);
					if (valid)
					{
						// Example: packs\fall.zip becomes packs\fall.txt, and folderPath becomes
						// packs\fall\ for the images.
						filePath = filePath.Replace("zip", "txt");
						folderPath = filePath.Replace(".txt", "") + "\\";

						// The unpacked file holds encoded text. It is decrypted and written back
						// over the same path so that Import_FromFile can read it line by line.
						string strEncodedText = openFile(filePath);
						string text = "";
						if (!String.IsNullOrEmpty(strEncodedText))
						{
							text = Decrypt(strEncodedText);
						}
						else
						{
							valid = false;
						}

						if (valid)
						{
							// Saved with encrypt false, so the plain text replaces the encoded
							// content on disk until deleteFile removes it below.
							valid = saveFile(filePath, text, false);
						}
					}
				}
				else
				{
					valid = true;
				}
				if (valid)
				{
					// Reads the path just rewritten for a data pack, or the given file for the
					// other source types.
					valid = Import_FromFile(filePath, fileType, sourceType);
				}
				if (valid)
				{
					if (sourceType == SourceType.QuiltPatternDataPack)
					{
						// deleteFile's result is replaced by DeleteFolder's. The folder removed is
						// the one named after the archive, e.g. packs/fall for packs\fall.zip.
						valid = deleteFile(filePath);
						FileInfo fileInfo = new FileInfo(oldFilePath);
						string directoryName = fileInfo.DirectoryName;
						valid = DeleteFolder(directoryName + "/" + fileInfo.Name.Replace(".zip", ""));
					}
				}

				// Runs whether or not the import worked, but only inside the existence check, so a
				// missing file leaves the bar as it was.
				TerminateProgressBar();
			}

			return valid;
		}

		/// <summary>
		/// Empty lines are skipped. A line equal to the expected header is consumed and the next
		/// line parsed in its place. Each data line is split, resplit around quoted commas and
		/// passed to setData. Tables are saved every 102 rows, and once more at the end if the last
		/// step returned true. An empty or missing path returns false.
		/// </summary>
		public bool Import_FromFile(string filePath, FileType fileType, SourceType sourceType)
		{
			bool valid = false;

			if(!String.IsNullOrEmpty(filePath) && IsExistingFile(filePath))
			{
				// Reset here because GetFileType may have left charDelimiter set from another
				// delimiter.
				delimiter = ",";
				charDelimiter = delimiter.ToCharArray();

				// Rows handled since the last save; see the batch check below.
				int rowCounter = 0;

				FileInfo fileInfo = new FileInfo(filePath);

				StreamReader streamReader = fileInfo.OpenText();

				try
				{
				while (!streamReader.EndOfStream)
				{
					string textLine = streamReader.ReadLine();
					if(textLine != "")
					{
						// The text of an escaped tab becomes a comma, so tab-separated exports
						// split like CSV. The form with a doubled backslash is replaced first; in
						// the other order its single-backslash tail would be replaced and leave a
						// stray backslash before the comma.
						textLine = textLine.Replace("\\\\t", delimiter);
						textLine = textLine.Replace("\\t", delimiter);
						string[] textArray = textLine.Split(charDelimiter);

						// Compared after the tab replacement, so a header must equal getHeaderRow
						// exactly. That includes the case of every name and the trailing comma of
						// the two list formats.
						if (isHeaderRow(textLine, sourceType))
						{
							valid = true;

							// Consumes the header and parses the following line in the same pass.
							// At end of file ReadLine gives null, the check below skips it, and
							// valid stays true so the final save still runs.
							textLine = streamReader.ReadLine();
						}
						if (!String.IsNullOrEmpty(textLine))
						{
							textLine = textLine.Replace("\\\\t", delimiter);
							textLine = textLine.Replace("\\t", delimiter);

							textArray = textLine.Split(charDelimiter);
							// Only lines with at least two double quotes are resplit; other lines
							// keep the plain split from the line above.
							textArray = replaceSpecialCharacters(textArray, textLine);

							// Each row's result overwrites the previous one, so a failing row only
							// decides the outcome when it is the last step.
							valid = setData(textArray, sourceType);

							// rowCounter reaches 101 on the 102nd row since the last save. That
							// triggers a save and a reset to 0, and the next batch again saves on
							// its 102nd row.
							if (rowCounter > 100)
							{
								valid = saveData(sourceType);

								rowCounter = 0;
							}
							else
							{
								rowCounter++;
							}
						}
					}
				}
				}
				finally
				{
				// The reader is closed on every path, including when parsing a row throws.
				streamReader.Close();
				streamReader = null;
				}

				// When the last row or batch save returned false, nothing is saved here, and rows
				// added since the last batch stay only in memory.
				if (valid)
				{
					UpdateProgressBar("Saving data ... ");
					valid = saveData(sourceType);
				}
			}

			return valid;
		}

		/// <summary>
		/// Exact, case-sensitive comparison. For SourceType.None the header is empty, so no
		/// non-empty line matches.
		/// </summary>
		private bool isHeaderRow(string textLine, SourceType sourceType)
		{
			bool valid = false;

			string headerRow = getHeaderRow(sourceType);

			if (textLine == headerRow)
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Builds the header from the current delimiter. The two list formats give 40 names, each
		/// followed by the delimiter, so the line ends in a trailing comma. The data-pack header
		/// has 6 names with no trailing delimiter. Any other source type gives an empty string.
		/// </summary>
		private string getHeaderRow(SourceType sourceType)
		{
			string headerRow = "";

			switch (sourceType)
			{
				case SourceType.MyInventoryQuiltPatterns:
				{
					headerRow = headerRow + "AMOUNT" + delimiter;
					headerRow = headerRow + "DESCRIPTION" + delimiter;
					headerRow = headerRow + "LASTUPDATED" + delimiter;
					headerRow = headerRow + "QUILTPATTERNNAME" + delimiter;
					headerRow = headerRow + "QUILTPATTERNURL" + delimiter;
					headerRow = headerRow + "QUILTPATTERNDESCRIPTION" + delimiter;
					headerRow = headerRow + "QUILTPATTERNIMAGEFILENAME" + delimiter;
					headerRow = headerRow + "QUILTPATTERNEMBEDDEDIMAGE" + delimiter;
					headerRow = headerRow + "MANUFACTURERNAME" + delimiter;
					headerRow = headerRow + "MANUFACTURERDESCRIPTION" + delimiter;
					headerRow = headerRow + "MANUFACTURERWEBSITEURL" + delimiter;
					headerRow = headerRow + "QUILTPATTERNRATINGNAME" + delimiter;
					headerRow = headerRow + "QUILTPATTERNRATINGVALUE" + delimiter;
					headerRow = headerRow + "QUILTPATTERNRATINGIMAGEFILENAME" + delimiter;
					headerRow = headerRow + "QUILTPATTERNRATINGEMBEDDEDIMAGE" + delimiter;
					headerRow = headerRow + "MYINVENTORYQUILTPATTERNRATINGNAME" + delimiter;
					headerRow = headerRow + "MYINVENTORYQUILTPATTERNRATINGVALUE" + delimiter;
					headerRow = headerRow + "MYINVENTORYQUILTPATTERNRATINGIMAGEFILENAME" + delimiter;
					headerRow = headerRow + "MYINVENTORYQUILTPATTERNRATINGEMBEDDEDIMAGE" + delimiter;
					headerRow = headerRow + "QUILTSIZENAME" + delimiter;
					headerRow = headerRow + "QUILTSIZEDESCRIPTION" + delimiter;
					headerRow = headerRow + "QUILTSIZEIMAGEFILENAME" + delimiter;
					headerRow = headerRow + "QUILTSIZEEMBEDDEDIMAGE" + delimiter;
					headerRow = headerRow + "QUILTSIZEPARENTNAME" + delimiter;
					headerRow = headerRow + "QUILTSIZEPARENTDESCRIPTION" + delimiter;
					headerRow = headerRow + "QUILTSIZEPARENTIMAGEFILENAME" + delimiter;
					headerRow = headerRow + "QUILTSIZEPARENTEMBEDDEDIMAGE" + delimiter;
					headerRow = headerRow + "QUILTSIZEPARENTPARENTNAME" + delimiter;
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
				case SourceType.MyWishlistQuiltPatterns:
				{
					headerRow = headerRow + "AMOUNT" + delimiter;
					headerRow = headerRow + "DESCRIPTION" + delimiter;
					headerRow = headerRow + "LASTUPDATED" + delimiter;
					headerRow = headerRow + "QUILTPATTERNNAME" + delimiter;
					headerRow = headerRow + "QUILTPATTERNURL" + delimiter;
					headerRow = headerRow + "QUILTPATTERNDESCRIPTION" + delimiter;
					headerRow = headerRow + "QUILTPATTERNIMAGEFILENAME" + delimiter;
					headerRow = headerRow + "QUILTPATTERNEMBEDDEDIMAGE" + delimiter;
					headerRow = headerRow + "MANUFACTURERNAME" + delimiter;
					headerRow = headerRow + "MANUFACTURERDESCRIPTION" + delimiter;
					headerRow = headerRow + "MANUFACTURERWEBSITEURL" + delimiter;
					headerRow = headerRow + "QUILTPATTERNRATINGNAME" + delimiter;
					headerRow = headerRow + "QUILTPATTERNRATINGVALUE" + delimiter;
					headerRow = headerRow + "QUILTPATTERNRATINGIMAGEFILENAME" + delimiter;
					headerRow = headerRow + "QUILTPATTERNRATINGEMBEDDEDIMAGE" + delimiter;
					headerRow = headerRow + "MYWISHLISTQUILTPATTERNRATINGNAME" + delimiter;
					headerRow = headerRow + "MYWISHLISTQUILTPATTERNRATINGVALUE" + delimiter;
					headerRow = headerRow + "MYWISHLISTQUILTPATTERNRATINGIMAGEFILENAME" + delimiter;
					headerRow = headerRow + "MYWISHLISTQUILTPATTERNRATINGEMBEDDEDIMAGE" + delimiter;
					headerRow = headerRow + "QUILTSIZENAME" + delimiter;
					headerRow = headerRow + "QUILTSIZEDESCRIPTION" + delimiter;
					headerRow = headerRow + "QUILTSIZEIMAGEFILENAME" + delimiter;
					headerRow = headerRow + "QUILTSIZEEMBEDDEDIMAGE" + delimiter;
					headerRow = headerRow + "QUILTSIZEPARENTNAME" + delimiter;
					headerRow = headerRow + "QUILTSIZEPARENTDESCRIPTION" + delimiter;
					headerRow = headerRow + "QUILTSIZEPARENTIMAGEFILENAME" + delimiter;
					headerRow = headerRow + "QUILTSIZEPARENTEMBEDDEDIMAGE" + delimiter;
					headerRow = headerRow + "QUILTSIZEPARENTPARENTNAME" + delimiter;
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
				case SourceType.QuiltPatternDataPack:
				{
					// In a data pack, each line after this header starts with a line type, which
					// setQuiltPatternData reads from field 0.
					headerRow = headerRow + "MANUFACTURER" + delimiter;
					headerRow = headerRow + "NAME" + delimiter;
					headerRow = headerRow + "URL" + delimiter;
					headerRow = headerRow + "DESCRIPTION" + delimiter;
					headerRow = headerRow + "IMAGEFILENAME" + delimiter;
					headerRow = headerRow + "EMBEDDEDIMAGE";

					break;
				}
			}

			return headerRow;
		}

		/// <summary>
		/// Dispatches one split row to the parser for the source type; None returns false.
		/// </summary>
		private bool setData(string[] textArray, SourceType sourceType)
		{
			bool valid = false;

			switch (sourceType)
			{
				case SourceType.MyInventoryQuiltPatterns:
				{
					valid = setMyInventoryQuiltPatternData(textArray);

					break;
				}
				case SourceType.MyWishlistQuiltPatterns:
				{
					valid = setMyWishlistQuiltPatternData(textArray);

					break;
				}
				case SourceType.QuiltPatternDataPack:
				{
					valid = setQuiltPatternData(textArray);

					break;
				}
			}

			return valid;
		}

		/// <summary>
		/// The data-pack branch stops at the first failing save, in the order patterns,
		/// manufacturers, category items, item links, ratings. The wishlist branch fails if either
		/// of its saves fails.
		/// </summary>
		private bool saveData(SourceType sourceType)
		{
			bool valid = false;

			switch (sourceType)
			{
				// The whole inventory chain runs inside SaveMyInventoryQuiltPatternData.
				case SourceType.MyInventoryQuiltPatterns:
				{
					valid = SaveMyInventoryQuiltPatternData();

					break;
				}
				case SourceType.MyWishlistQuiltPatterns:
				{
					valid = SaveMyWishlistQuiltPatternData();
					// The call sits left of &&, so the lists are saved even after the first save
					// has failed. The result is true only when both succeed.
					valid = SaveMyWishListLists() && valid;

					break;
				}
				case SourceType.QuiltPatternDataPack:
				{
					valid = SaveQuiltPatternData();
					if (valid)
					{
						valid = SaveManufacturers();
						if (valid)
						{
							valid = SaveCategoryItems();
							if (valid)
							{
								valid = SaveModuleItemCategoryItems();
								if (valid)
								{
									valid = saveRatings();
								}
							}
						}
					}

					break;
				}
			}

			return valid;
		}

		/// <summary>
		/// Reads the whole file as one string, or returns an empty string when the file does not
		/// exist.
		/// </summary>
		private string openFile(string filePath)
		{
			string text = "";

			if(IsExistingFile(filePath))
			{
				FileInfo fileInfo = new FileInfo(filePath);

				StreamReader streamReader = fileInfo.OpenText();

				text = streamReader.ReadToEnd();

				streamReader.Close();
				streamReader = null;
			}

			return text;
		}

		private bool saveFile(string filePath, string fileText, bool encrypt)
		{
			bool valid = true;

			FileFunctions fileFunctions = new FileFunctions();
			valid = fileFunctions.SaveFile(filePath, fileText, encrypt);
			fileFunctions = null;

			return valid;
		}

		public bool IsExistingFile(string filePath)
		{
			bool valid = false;

			FileFunctions fileFunctions = new FileFunctions();
			valid = fileFunctions.IsExistingFile(filePath);

			fileFunctions = null;

			return valid;
		}

		public bool IsExistingFolder(string filePath)
		{
			bool valid = false;

			FolderFunctions fileFunctions = new FolderFunctions();
			valid = fileFunctions.IsExistingDirectory(filePath);

			fileFunctions = null;

			return valid;
		}

		/// <summary>
		/// GetExtension lower-cases and this method upper-cases, so case does not matter: a.Zip
		/// gives ZIP and passes. A path with no dot gives an empty extension and fails.
		/// </summary>
		public bool IsLegalFileType(string filePath)
		{
			bool valid = false;

			string extension = GetExtension(filePath).ToUpper();

			string csv = Enum.GetName(typeof(FileType), FileType.CSV);
			string txt = Enum.GetName(typeof(FileType), FileType.TXT);
			string zip = Enum.GetName(typeof(FileType), FileType.ZIP);

			if (extension == csv || extension == txt || extension == zip)
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Takes the text after the last forward slash, or after the last backslash only when there
		/// is no forward slash. A path with neither gives an empty string. Example: C:\q\a.csv
		/// gives a.csv.
		/// </summary>
		public string GetFileName(string filePath)
		{
			string fileName = "";

			if (!String.IsNullOrEmpty(filePath))
			{
				int startLocation = filePath.LastIndexOf("/");
				if (startLocation == -1)
				{
					startLocation = filePath.LastIndexOf("\\");
				}
				if (startLocation >= 0)
				{
					fileName = filePath.Substring(startLocation + 1);
				}
			}

			return fileName;
		}

		/// <summary>
		/// Looks the value name up in FileNames and returns its file-name column, or an empty
		/// string when no row matches. unzipFile uses it to find the unzip program.
		/// </summary>
		public string GetFileNameFromTable(string valueName)
		{
			string fileName = "";

			FileNames fileNames = new FileNames();
			DataRow dataRow = fileNames.Find(valueName);
			if (dataRow != null)
			{
				fileName = dataRow[fileNames.FIELD_FILENAMEVALUE].ToString();
			}

			fileNames = null;
			dataRow = null;

			return fileName;
		}

		/// <summary>
		/// Text after the last dot, lower-cased: a.b.CSV gives csv. A path with no dot gives an
		/// empty string.
		/// </summary>
		public string GetExtension(string filePath)
		{
			string extension = "";
			if(filePath != "")
			{
			
				int startLocation = filePath.LastIndexOf(".");
				if(startLocation >= 0)
				{
					extension = filePath.Substring(startLocation + 1).ToLower();
				}
			}

			return extension;
		}

		/// <summary>
		/// Starts from TXT, whose delimiter is the two-character text backslash-t. A csv file stays
		/// CSV only if it contains a comma. A txt file stays TXT only if it contains that text, and
		/// otherwise becomes CSV. An empty or missing file, or any other extension, gives TXT.
		/// </summary>
		public FileType GetFileType(string filePath, string extension)
		{
			FileType fileType = FileType.TXT;

			// This local hides the field of the same name. Only charDelimiter changes on the
			// instance, through getDelimiter.
			string delimiter = getDelimiter(fileType);

			string fileText = openFile(filePath);
				
			if(fileText != "")
			{
				if(extension.ToLower() == "csv")
				{
					fileType = FileType.CSV;
					delimiter = getDelimiter(fileType);
					if(fileText.IndexOf(delimiter) == -1)
					{
						fileType = FileType.TXT;
					}
				}
				else if(extension.ToLower() == "txt")
				{
					if(fileText.IndexOf(delimiter) == -1)
					{
						fileType = FileType.CSV;
					}
				}
			}

			return fileType;
		}

		/// <summary>
		/// Swaps the extension for the one of fileType: a.csv with TXT gives a.txt. ZIP, Encrypted
		/// and None map to an empty extension, which strips it. The path must contain a dot;
		/// otherwise Substring receives -1 and throws.
		/// </summary>
		private string formatFilePath(string filePath, FileType fileType)
		{
			string newFilePath = "";

			int startLocation = filePath.LastIndexOf(".");
			string extension = getNewExtension(fileType);

			newFilePath = filePath.Substring(0, startLocation) + extension;

			return newFilePath;	
		}

		private string getNewExtension(FileType fileType)
		{
			string extension = "";

			switch (fileType)
			{
				case FileType.CSV:
				{
					extension = ".csv";

					break;
				}
				case FileType.TXT:
				{
					extension = ".txt";

					break;
				}
			}

			return extension;
		}

		/// <summary>
		/// Counts every line, empty ones included.
		/// </summary>
		private int getNumberOfRowsInFile(string filePath)
		{
			int rows = 0;

			FileInfo fileInfo = new FileInfo(filePath);

			StreamReader streamReader = fileInfo.OpenText();

			while (!streamReader.EndOfStream)
			{
				string textLine = streamReader.ReadLine();
				rows++;
			}

			streamReader.Close();
			streamReader = null;

			return rows;
		}

		/// <summary>
		/// Loads four tables afresh: category items, item links and keyword links for
		/// currentModuleID, and all patterns. Returns true in every case. The other tables are
		/// loaded later by the lookups on first use.
		/// </summary>
		private bool setDataTables()
		{
			bool valid = false;

			CategoryItems categoryItems = new CategoryItems();
			ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
			ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
			QuiltPatterns quiltPatterns = new QuiltPatterns();

			categoryItemsDataTable = categoryItems.LoadByModule(currentModuleID);
			moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModule(currentModuleID);
			moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModule(currentModuleID);
			quiltPatternsDataTable = quiltPatterns.Load();

			categoryItems = null;
			moduleItemCategoryItems = null;
			moduleItemKeywords = null;
			quiltPatterns = null;

			valid = true;

			return valid;
		}

		/// <summary>
		/// CSV gives a comma, and TXT gives the two-character text backslash-t rather than a tab
		/// character. The other types give an empty delimiter. charDelimiter is set from the result
		/// as a side effect.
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
					delimiter = "\\t";

					break;
				}
			}

			charDelimiter = delimiter.ToCharArray();

			return delimiter;
		}

		/// <summary>
		/// Either control may be null; each is set only when present.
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

			if(labelCurrentProcess != null)
			{
				labelCurrentProcess.Text = description;
			}
		}

		/// <summary>
		/// Advances one step, first wrapping to the minimum when the bar is full. With range 0 to
		/// 100 and step 1, the 101st update after an initialize shows 1. Application.DoEvents runs
		/// even without a bar, so the window keeps handling messages during a long import.
		/// </summary>
		private void UpdateProgressBar(string description)
		{
			if(progressBar != null)
			{
				if(progressBar.Value == progressBar.Maximum)
				{
					progressBar.Value = progressBar.Minimum;
				}
				progressBar.PerformStep();
				progressBar.Refresh();
				if (progressBar.Parent != null)
				{
					progressBar.Parent.Refresh();
				}
	
				if(labelCurrentProcess != null)
				{
					labelCurrentProcess.Text = description;
					labelCurrentProcess.Refresh();
					if (labelCurrentProcess.Parent != null)
					{
						labelCurrentProcess.Parent.Refresh();
					}
				}
			}
			Application.DoEvents();
		}

		/// <summary>
		/// Fills the bar and clears the label; either control may be null.
		/// </summary>
		private void TerminateProgressBar()
		{
			if (progressBar != null)
			{
				progressBar.Value = progressBar.Maximum;
			}

			if(labelCurrentProcess != null)
			{
				labelCurrentProcess.Text = "";
			}
		}

		/// <summary>
		/// Delegates to an ImageManager built for the current module.
		/// </summary>
		public Image GetImage(string filePath)
		{
			Image image = null;

			ImageManager imageManager = new ImageManager(currentModule);
			image = imageManager.GetImage(filePath);

			imageManager = null;

			return image;
		}

		/// <summary>
		/// Returns an empty string. Overloads are chosen by static type, so a variable typed Image,
		/// as in setQuiltPatternData, goes to the overload below.
		/// </summary>
		private string getEmbeddedImage(System.Drawing.Bitmap image)
		{
			string embeddedImage = "";

			return embeddedImage;
		}

		/// <summary>
		/// Saves the image to a file with a .gif name and a random number from 0 to 99999 in a
		/// temporary folder. EncodeResource then turns that file into the embedded-image string. A
		/// null image gives an empty string.
		/// </summary>
		private string getEmbeddedImage(Image image)
		{
			string embeddedImage = "";

			if (image != null)
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

				Random randomNumber = new Random();
				int number = randomNumber.Next(100000);
				randomNumber = null;

				string tempFile = @"C:\temp\tempimage" + number + ".gif";

				image.Save(tempFile);

				embeddedImage = commonFormFunctions.EncodeResource(tempFile, "System.Image");

				commonFormFunctions = null;
			}

			return embeddedImage;
		}

		/// <summary>
		/// True only for text that Convert.ToInt32 accepts. So 12.5 counts as false, and the string
		/// overloads store an amount of 0 for it. A null string converts to 0 and counts as a
		/// number.
		/// </summary>
		private bool isNumber(string strNumber)
		{
			try
			{	
				Convert.ToInt32(strNumber);
				return true;
			}
			catch(Exception ex)
			{
				return false;
			}
		}

		/// <summary>
		/// Loads the categories table once per instance. Returns the id of the category found by
		/// name, or 0 when none matches.
		/// </summary>
		public int GetCategoryID(string categoryName)
		{
			int categoryID = 0;

			Categories categories = new Categories();
			DataRow dataRow;

			if (categoriesDataTable == null)
			{
				categoriesDataTable = categories.Load();
			}
			dataRow = categories.Find(categoriesDataTable, categoryName);
			if (dataRow != null)
			{
				categoryID = Convert.ToInt32(dataRow[categories.FIELD_CATEGORYID].ToString());
			}

			dataRow = null;
			categories = null;

			return categoryID;
		}

		/// <summary>
		/// Adds an item with no description or image, placed under the parent found by name. An
		/// unknown or empty parent gives parent 0, a top-level item. The duplicate check uses
		/// currentCategoryID. Returns true on every path, and Add's result is not checked.
		/// </summary>
		public bool AddCategoryItem(string name, string parentName, string categoryName)
		{
			bool valid = false;

			if (!String.IsNullOrEmpty(name))
			{
				if (!CategoryItemExists(name, parentName))
				{
					int categoryID = GetCategoryID(categoryName);

					string description = "";
					int parentID = 0;

					if (!String.IsNullOrEmpty(parentName))
					{
						parentID = GetCategoryItem(categoryID, parentName);
					}

					string imageFileName = "";
					string embeddedImage = "";

					CategoryItems categoryItems = new CategoryItems();
					categoryItems.Add(categoryItemsDataTable, categoryID, name, description, parentID, System.DateTime.Now, imageFileName, embeddedImage);
					categoryItems = null;
				}

				valid = true;
			}
			else
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Sets currentCategoryID to the given category, then adds a top-level item unless an item
		/// of that name is found. Used for sizes, color families and category rows. Returns true on
		/// every path, including for an empty name.
		/// </summary>
		public bool AddCategoryItem(string name, string description, string imageFileName, string embeddedImage, string categoryName)
		{
			bool valid = false;

			if (!String.IsNullOrEmpty(name))
			{
				int categoryID = GetCategoryID(categoryName);

                currentCategoryID = categoryID;

				if (!CategoryItemExists(name))
				{
					int parentID = 0;

					CategoryItems categoryItems = new CategoryItems();
					categoryItems.Add(categoryItemsDataTable, categoryID, name, description, parentID, System.DateTime.Now, imageFileName, embeddedImage);
					categoryItems = null;
				}

				valid = true;
			}
			else
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Places the item under parentName, first creating the parent as a top-level item when it
		/// is not found. Example: Baby with parent Small, when Small is missing, adds Small and
		/// looks it up again to place Baby under its id. Returns true on every path.
		/// </summary>
		public bool AddCategoryItem(string name, string description, string parentName, string imageFileName, string embeddedImage, string categoryName)
		{
			bool valid = false;

			if (!String.IsNullOrEmpty(name))
			{
				int categoryID = GetCategoryID(categoryName);

                currentCategoryID = categoryID;

                if (!CategoryItemExists(name))
				{
					CategoryItems categoryItems = new CategoryItems();

					int parentID = GetCategoryItem(categoryID, parentName);
					if (parentID == 0)
					{
						// The three-argument overload gives the parent no description or image,
						// and it stays at the top because no parent name is passed.
						valid = AddCategoryItem(parentName, "", categoryName);
						if (valid)
						{
							parentID = GetCategoryItem(categoryID, parentName);
						}
					}

					categoryItems.Add(categoryItemsDataTable, categoryID, name, description, parentID, System.DateTime.Now, imageFileName, embeddedImage);
					categoryItems = null;
				}

				valid = true;
			}
			else
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// True when GetCategoryItem returns an id above 0 for the name, with currentCategoryID
		/// passed as the category.
		/// </summary>
		public bool CategoryItemExists(string name)
		{
			bool valid = false;

			int categoryItemID = 0;

			categoryItemID = GetCategoryItem(currentCategoryID, name);

			if (categoryItemID > 0)
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Looks up the parent by name first. An unknown parent gives 0, so the name is then
		/// checked among the top-level items.
		/// </summary>
		public bool CategoryItemExists(string name, string parentName)
		{
			bool valid = false;

			int categoryItemID = 0;

			int parentID = GetCategoryItem(currentCategoryID, parentName);
			categoryItemID = GetCategoryItem(currentCategoryID, name, parentID);

			if (categoryItemID > 0)
			{
				valid = true;
			}

			return valid;
		}


		/// <summary>
		/// Loads the module's category items on first use. Returns the id of the row that Find
		/// returns for the name, or 0.
		/// </summary>
		public int GetCategoryItem(int categoryID, string categoryItemName)
		{
			int categoryItemID = 0;

			CategoryItems categoryItems = new CategoryItems();
			DataRow dataRow;

			if (categoryItemsDataTable == null)
			{
				categoryItemsDataTable = categoryItems.LoadByModule(currentModuleID);
			}
			dataRow = categoryItems.Find(categoryItemsDataTable, categoryItemName);
			if (dataRow != null)
			{
				categoryItemID = Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
			}
			dataRow = null;
			categoryItems = null;

			return categoryItemID;
		}

		/// <summary>
		/// Filters by name and parent id. Apostrophes are doubled for the filter syntax, so
		/// Grandma's Star becomes 'Grandma''s Star', and a null name is treated as empty. The
		/// parent column is converted to Int32 to compare with the number. Returns the first
		/// match's id, or 0.
		/// </summary>
		public int GetCategoryItem(int categoryID, string categoryItemName, int parentCategoryItemID)
		{
			int categoryItemID = 0;

			CategoryItems categoryItems = new CategoryItems();
			DataRow[] dataRows;

			if (categoryItemsDataTable == null)
			{
				categoryItemsDataTable = categoryItems.LoadByModule(currentModuleID);
			}
			dataRows = categoryItemsDataTable.Select(categoryItems.FIELD_CATEGORYITEMNAME + " = '" + (categoryItemName ?? "").Replace("'", "''") + "' AND Convert(" + categoryItems.FIELD_CATEGORYITEMPARENTID + ", 'System.Int32') = " + parentCategoryItemID);
			if (dataRows != null)
			{
				if (dataRows.Length > 0)
				{
					categoryItemID = Convert.ToInt32(dataRows[0][categoryItems.FIELD_CATEGORYITEMID].ToString());
				}
			}

			dataRows = null;
			categoryItems = null;

			return categoryItemID;
		}

		/// <summary>
		/// Reads name, description, category, image file and embedded image from fields 0, 2, 4, 5
		/// and 6, skipping 1 and 3, and adds a top-level item. A row with fewer than 7 fields
		/// throws IndexOutOfRangeException.
		/// </summary>
		private bool setCategoryItemData(string[] textArray)
		{
			bool valid = false;

			string name = textArray[0];
			string description = textArray[2];
			string categoryName = textArray[4];
			string imageFileName = textArray[5];
			string embeddedImage = textArray[6];

			UpdateProgressBar("Adding " + name + " ... ");

			valid = AddCategoryItem(name, description, imageFileName, embeddedImage, categoryName);

			return valid;
		}

		/// <summary>
		/// Returns Add's result for a new keyword, and true for an existing or empty one.
		/// KeywordExists runs first and, through GetKeyword, loads keywordsDataTable when it is
		/// still null, before Add receives it.
		/// </summary>
		public bool AddKeyword(string keywordName)
		{
			bool valid = false;

			if (!String.IsNullOrEmpty(keywordName))
			{
				if (!KeywordExists(keywordName))
				{
					Keywords keywords = new Keywords();
					valid = keywords.Add(keywordsDataTable, currentModuleID, keywordName);
					keywords = null;
				}
				else
				{
					valid = true;
				}
			}
			else
			{
				valid = true;
			}

			return valid;
		}

		public bool KeywordExists(string keywordName)
		{
			bool valid = false;

			int keywordID = 0;

			keywordID = GetKeyword(keywordName);

			if (keywordID > 0)
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Finds the keyword within currentModuleID; returns 0 when it is not found.
		/// </summary>
		public int GetKeyword(string keywordName)
		{
			int keywordID = 0;

			Keywords keywords = new Keywords();
			DataRow dataRow;

			if (keywordsDataTable == null)
			{
				keywordsDataTable = keywords.LoadByModule(currentModuleID);
			}
			dataRow = keywords.Find(keywordsDataTable, currentModuleID, keywordName);
			if (dataRow != null)
			{
				keywordID = Convert.ToInt32(dataRow[keywords.FIELD_KEYWORDID].ToString());
			}
			dataRow = null;
			keywords = null;

			return keywordID;
		}

		/// <summary>
		/// Replaces the cached inventory table with a fresh load, so later existence checks see the
		/// stored rows.
		/// </summary>
		public bool LoadMyInventoryQuiltPatterns()
		{
			bool valid = false;

			MyInventoryQuiltPatterns myInventoryQuiltPatterns = new MyInventoryQuiltPatterns();
			myInventoryQuiltPatternsDataTable = myInventoryQuiltPatterns.Load();

			myInventoryQuiltPatterns = null;

			valid = true;

			return valid;
		}

		/// <summary>
		/// Adds, in order, the manufacturer, two ratings (the pattern's and the entry's own), the
		/// size, the list, the pattern, its keyword link, its category items and links, and last
		/// the inventory entry. Each result overwrites the previous one, so the return value is the
		/// last add's. The row needs at least 36 fields.
		/// </summary>
		public bool setMyInventoryQuiltPatternData(string[] textArray)
		{
			bool valid = false;

			string strAmount = textArray[0];
			decimal amount = 0;
			if (!String.IsNullOrEmpty(strAmount))
			{
				// Convert.ToDecimal uses the current culture and throws on text that is not a
				// number. The exception leaves Import_FromFile once its reader is closed.
				amount = Convert.ToDecimal(strAmount);
			}
			string description = textArray[1];
			string lastUpdated = textArray[2];
			string quiltPatternName = textArray[3];
			string quiltPatternUrl = textArray[4];
			string quiltPatternDescription = textArray[5];
			string quiltPatternImageFileName = textArray[6];
			string quiltPatternEmbeddedImage = textArray[7];
			string manufacturerName = textArray[8];
			string manufacturerUrl = textArray[9];
			string manufacturerDescription = textArray[10];
			string quiltPatternRatingName = textArray[11];
			string quiltPatternRatingValue = textArray[12];
			string quiltPatternRatingImageFileName = textArray[13];
			string quiltPatternRatingEmbeddedImage = textArray[14];
			string myInventoryQuiltPatternRatingName = textArray[15];
			string myInventoryQuiltPatternRatingValue = textArray[16];
			string myInventoryQuiltPatternRatingImageFileName = textArray[17];
			string myInventoryQuiltPatternRatingEmbeddedImage = textArray[18];
			string quiltSizeName = textArray[19];
			string quiltSizeDescription = textArray[20];
			string quiltSizeImageFileName = textArray[21];
			string quiltSizeEmbeddedImage = textArray[22];
			string quiltSizeParentName = textArray[23];
			string myInventoryListName = textArray[24];
			string myInventoryListNotes = textArray[25];
			string myInventoryListSort = textArray[26];
			string myInventoryListImageFileName = textArray[27];
			string myInventoryListEmbeddedImage = textArray[28];
			string keywordName = textArray[29];
			string categoryItemName = textArray[30];
			string categoryItemDescription = textArray[31];
			string categoryItemImageFileName = textArray[32];
			string categoryItemEmbeddedImage = textArray[33];
			string categoryItemLink = textArray[34];
			string categoryItemParentName = textArray[35];

			UpdateProgressBar("Adding " + quiltPatternName + " ... ");

			valid = AddManufacturer(manufacturerName, manufacturerUrl, manufacturerDescription);
			// Read back by name after the add, so both a new and an existing manufacturer give an
			// id.
			int manufacturerID = getManufacturerID(manufacturerName);

			int ratingID = AddRating(quiltPatternRatingName, quiltPatternRatingValue, quiltPatternRatingImageFileName, quiltPatternRatingEmbeddedImage);
			// The entry's own rating comes from fields 15 to 18. AddRating also links each nonzero
			// rating id to the module.
			int myInventoryQuiltPatternRatingID = AddRating(myInventoryQuiltPatternRatingName, myInventoryQuiltPatternRatingValue, myInventoryQuiltPatternRatingImageFileName, myInventoryQuiltPatternRatingEmbeddedImage);

			// The size is a top-level item of QUILTSIZES. Its id is fetched by name right after.
			valid = AddCategoryItem(quiltSizeName, quiltSizeDescription, quiltSizeImageFileName, quiltSizeEmbeddedImage, CATEGORYNAME_QUILTSIZES);
			int quiltSizeCategoryID = GetCategoryID(CATEGORYNAME_QUILTSIZES);
			int quiltSizeID = GetCategoryItem(quiltSizeCategoryID, quiltSizeName);

			// Returns 0 when the list name is empty.
			int myInventoryListID = AddMyInventoryList(myInventoryListName, myInventoryListNotes, myInventoryListSort, myInventoryListImageFileName, myInventoryListEmbeddedImage);

			valid = AddQuiltPattern(manufacturerID, quiltPatternName, quiltPatternUrl, quiltPatternDescription, ratingID, quiltPatternImageFileName, quiltPatternEmbeddedImage);
			// Read back by name; getQuiltPatternID prefers a pattern that is not marked deleted.
			int quiltPatternID = getQuiltPatternID(quiltPatternName);

			valid = AddKeyword(keywordName);
			int keywordID = GetKeyword(keywordName);
			// AddModuleItemKeyword skips keyword id 0, so a row with no keyword adds no link.
			valid = AddModuleItemKeyword(quiltPatternID, keywordID);

			int categoryID = GetCategoryID(CATEGORYNAME_QUILTPATTERNS);

			valid = AddCategoryItem(categoryItemName, categoryItemDescription, categoryItemParentName, categoryItemImageFileName, categoryItemEmbeddedImage, CATEGORYNAME_QUILTPATTERNS);
			// Only the exact upper-case text TRUE links the pattern to the item; true or True does
			// not.
			if (categoryItemLink == "TRUE")
			{
				int categoryItemID = GetCategoryItem(categoryID, categoryItemName);
				valid = AddModuleItemCategoryItem(quiltPatternID, categoryItemID);
			}

			categoryItemName = categoryItemParentName;
			// Further category groups of 6 fields start after the 40 header columns. The loop
			// starts when field 35 is non-empty and stops after reading a group whose name is
			// empty, or when fewer than 6 fields remain.
			int i = 40;
			while(!String.IsNullOrEmpty(categoryItemName) && i + 5 < textArray.Length)
			{
				categoryItemName = textArray[i];
				string categoryItemDescription1 = textArray[i + 1];
				string categoryItemImageFileName1 = textArray[i + 2];
				string categoryItemEmbeddedImage1 = textArray[i + 3];
				string categoryItemLink1 = textArray[i + 4];
				string categoryItemParentName1 = textArray[i + 5];

				valid = AddCategoryItem(categoryItemName, categoryItemDescription1, categoryItemParentName1, categoryItemImageFileName1, categoryItemEmbeddedImage1, CATEGORYNAME_QUILTPATTERNS);
				if (categoryItemLink1 == "TRUE")
				{
					int categoryItemID1 = GetCategoryItem(categoryID, categoryItemName);
					valid = AddModuleItemCategoryItem(quiltPatternID, categoryItemID1);
				}
				i = i + 6;
			}

			// Added last so it can use every id gathered above. It is skipped, returning true,
			// when a live entry for the pattern already exists in that list.
			valid = AddMyInventoryQuiltPattern(quiltPatternID, amount, quiltSizeID, myInventoryQuiltPatternRatingID, myInventoryListID, description);

			return valid;
		}
	
		/// <summary>
		/// Builds an inventory entry from names alone. The pattern and its manufacturer, the list,
		/// the size and the rating are found or added and passed on as ids. An amount that is not
		/// an integer is stored as 0. Returns true without adding when the pattern is already in
		/// the list.
		/// </summary>
		public bool AddMyInventoryQuiltPattern(string manufacturerName, string quiltPatternName, string amount, string quiltSizeName, string ratingName, string listName, string description, string lastUpdated)
		{
			bool valid = false;

			int quiltPatternID = AddQuiltPattern(manufacturerName, quiltPatternName);

			int myInventoryListID = AddMyInventoryList(listName);

			if(!MyInventoryQuiltPatternExists(quiltPatternID, myInventoryListID))
			{
				int quiltSizeID = AddQuiltSize(quiltSizeName);

				int ratingID = AddRating(ratingName);

				decimal dAmount = 0;
				if (isNumber(amount))
				{
					dAmount = Convert.ToDecimal(amount);
				}

				valid = AddMyInventoryQuiltPattern(quiltPatternID, dAmount, quiltSizeID, ratingID, myInventoryListID, description);
			}
			else
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Loads the inventory table on first use, then adds the entry unless a live row for the
		/// same pattern and list exists.
		/// </summary>
		public bool AddMyInventoryQuiltPattern(int quiltPatternID, decimal amount, int quiltSizeID, int ratingID, int listID, string description)
		{
			bool valid = false;

			MyInventoryQuiltPatterns myInventoryQuiltPatterns = new MyInventoryQuiltPatterns();

			if (myInventoryQuiltPatternsDataTable == null)
			{
				myInventoryQuiltPatternsDataTable = myInventoryQuiltPatterns.Load();
			}
			if (!MyInventoryQuiltPatternExists(quiltPatternID, listID))
			{
				valid = myInventoryQuiltPatterns.Add(myInventoryQuiltPatternsDataTable, quiltPatternID, amount, quiltSizeID, ratingID, listID, description);
			}
			else
			{
				valid = true;
			}

			myInventoryQuiltPatterns = null;

			return valid;
		}

		/// <summary>
		/// A pair exists only when a matching row is not flagged deleted, so a deleted entry can be
		/// added again. The flag text goes through Convert.ToBoolean, so False marks a row as live.
		/// </summary>
		public bool MyInventoryQuiltPatternExists(int quiltPatternID, int listID)
		{
			bool valid = false;

			MyInventoryQuiltPatterns myInventoryQuiltPatterns = new MyInventoryQuiltPatterns();
			DataRow[] rows = myInventoryQuiltPatterns.FindByMyInventoryList(myInventoryQuiltPatternsDataTable, listID, quiltPatternID);
			if (rows != null && Array.Exists(rows, row => !Convert.ToBoolean(row[myInventoryQuiltPatterns.FIELD_MYINVENTORYQUILTPATTERNISDELETED].ToString())))
			{		
				valid = true;
			}
			myInventoryQuiltPatterns = null;

			return valid;
		}

		/// <summary>
		/// Writes the tables in a fixed chain and stops at the first failure: entries, category
		/// items, category links then keywords, ratings, lists, manufacturers and patterns. Tables
		/// after a failure are not written.
		/// </summary>
		public bool SaveMyInventoryQuiltPatternData()
		{
			bool valid = false;

			valid = saveMyInventoryQuiltPatterns();
			if (valid)
			{
				valid = saveCategoryItems();
				if (valid)
				{
					// && skips the keyword save when the link save fails.
					valid = saveModuleItemCategoryItems() && saveKeywords();
					if (valid)
					{
						valid = saveRatings();
						if (valid)
						{
							valid = saveMyInventoryLists();
							if (valid)
							{
								valid = saveManufacturers();
								if (valid)
								{
									valid = saveQuiltPatterns();
								}
							}
						}
					}
				}
			}

			return valid;
		}

		/// <summary>
		/// A null table means nothing was loaded or added, which counts as success; the other
		/// private save helpers follow the same rule.
		/// </summary>
		private bool saveMyInventoryQuiltPatterns()
		{
			bool valid = false;

			UpdateProgressBar("Saving My Inventory QuiltPatterns ... ");

			MyInventoryQuiltPatterns myInventoryQuiltPatterns = new MyInventoryQuiltPatterns();

			if (myInventoryQuiltPatternsDataTable != null)
			{			
				valid = myInventoryQuiltPatterns.Save(myInventoryQuiltPatternsDataTable);
			}
			else
			{
				valid = true;
			}

			myInventoryQuiltPatterns = null;

			return valid;
		}

		private bool saveCategoryItems()
		{
			bool valid = false;

			UpdateProgressBar("Saving Categories ... ");

			CategoryItems categoryItems = new CategoryItems();

			if (categoryItemsDataTable != null)
			{
				valid = categoryItems.Save(categoryItemsDataTable);
			}
			else
			{
				valid = true;
			}

			categoryItems = null;

			return valid;
		}

		private bool saveModuleItemCategoryItems()
		{
			bool valid = false;

			UpdateProgressBar("Saving Categories ... ");

			ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();

			if (moduleItemCategoryItemsDataTable != null)
			{
				valid = moduleItemCategoryItems.Save(moduleItemCategoryItemsDataTable);
			}
			else
			{
				valid = true;
			}

			moduleItemCategoryItems = null;

			return valid;
		}

		/// <summary>
		/// The keywords the rows name (linked to the module as they are stored), then the links of
		/// the rows' patterns to them.
		/// </summary>
		private bool saveKeywords()
		{
			bool valid = false;

			UpdateProgressBar("Saving Keywords ... ");

			Keywords keywords = new Keywords();
			ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();

			valid = ((keywordsDataTable == null) || keywords.Save(keywordsDataTable))
				&& ((moduleItemKeywordsDataTable == null) || moduleItemKeywords.Save(moduleItemKeywordsDataTable));

			keywords = null;
			moduleItemKeywords = null;

			return valid;
		}

		/// <summary>
		/// Module ratings are saved only after the ratings succeed, and their own result does not
		/// change the value returned.
		/// </summary>
		private bool saveRatings()
		{
			bool valid = false;

			UpdateProgressBar("Saving Ratings ... ");

			Ratings ratings = new Ratings();

			if (ratingsDataTable != null)
			{
				valid = ratings.Save(ratingsDataTable);
			}
			else
			{
				valid = true;
			}

			ratings = null;

			if (valid)
			{
				saveModuleRatings();
			}

			return valid;
		}

		private bool saveModuleRatings()
		{
			bool valid = false;

			UpdateProgressBar("Saving Module Item Ratings ... ");

			ModuleRatings moduleRatings = new ModuleRatings();

			if (moduleRatingsDataTable != null)
			{
				valid = moduleRatings.Save(moduleRatingsDataTable);
			}
			else
			{
				valid = true;
			}

			moduleRatings = null;

			return valid;
		}

		private bool saveMyInventoryLists()
		{
			bool valid = false;

			UpdateProgressBar("Saving MyInventoryLists ... ");

			MyInventoryLists myInventoryLists = new MyInventoryLists();

			if (myInventoryListsDataTable != null)
			{
				valid = myInventoryLists.Save(myInventoryListsDataTable);
			}
			else
			{
				valid = true;
			}

			myInventoryLists = null;

			return valid;
		}

		/// <summary>
		/// Same pattern as saveRatings: module links are written after the manufacturers, and only
		/// the manufacturer save decides the result.
		/// </summary>
		private bool saveManufacturers()
		{
			bool valid = false;

			UpdateProgressBar("Saving Manufacturers ... ");

			Manufacturers manufacturers = new Manufacturers();

			if (manufacturersDataTable != null)
			{
				valid = manufacturers.Save(manufacturersDataTable);
			}
			else
			{
				valid = true;
			}

			manufacturers = null;

			if (valid)
			{
				saveModuleManufacturers();
			}

			return valid;
		}

		private bool saveModuleManufacturers()
		{
			bool valid = false;

			UpdateProgressBar("Saving Module Manufacturers ... ");

			ModuleManufacturers moduleManufacturers = new ModuleManufacturers();

			if (moduleManufacturersDataTable != null)
			{
				valid = moduleManufacturers.Save(moduleManufacturersDataTable);
			}
			else
			{
				valid = true;
			}

			moduleManufacturers = null;

			return valid;
		}

		private bool saveQuiltPatterns()
		{
			bool valid = false;

			UpdateProgressBar("Saving QuiltPatterns ... ");

			QuiltPatterns quiltPatterns = new QuiltPatterns();

			if (quiltPatternsDataTable != null)
			{
				valid = quiltPatterns.Save(quiltPatternsDataTable);
			}
			else
			{
				valid = true;
			}

			quiltPatterns = null;

			return valid;
		}

		/// <summary>
		/// Replaces the cached wishlist table with a fresh load, so later existence checks see the
		/// stored rows.
		/// </summary>
		public bool LoadMyWishListQuiltPatterns()
		{
			bool valid = false;

			MyWishListQuiltPatterns myWishListQuiltPatterns = new MyWishListQuiltPatterns();
			myWishListQuiltPatternsDataTable = myWishListQuiltPatterns.Load();

			myWishListQuiltPatterns = null;

			valid = true;

			return valid;
		}

		/// <summary>
		/// Uses the same row layout and sequence as the inventory parser, ending in a wishlist
		/// entry. Here the size goes under its parent size from field 23, which is created at the
		/// top when missing. The inventory parser adds sizes without a parent.
		/// </summary>
		public bool setMyWishlistQuiltPatternData(string[] textArray)
		{
			bool valid = false;

			string strAmount = textArray[0];
			decimal amount = 0;
			if (!String.IsNullOrEmpty(strAmount))
			{
				amount = Convert.ToDecimal(strAmount);
			}
			string description = textArray[1];
			string lastUpdated = textArray[2];
			string quiltPatternName = textArray[3];
			string quiltPatternUrl = textArray[4];
			string quiltPatternDescription = textArray[5];
			string quiltPatternImageFileName = textArray[6];
			string quiltPatternEmbeddedImage = textArray[7];
			string manufacturerName = textArray[8];
			string manufacturerUrl = textArray[9];
			string manufacturerDescription = textArray[10];
			string quiltPatternRatingName = textArray[11];
			string quiltPatternRatingValue = textArray[12];
			string quiltPatternRatingImageFileName = textArray[13];
			string quiltPatternRatingEmbeddedImage = textArray[14];
			string myInventoryQuiltPatternRatingName = textArray[15];
			string myInventoryQuiltPatternRatingValue = textArray[16];
			string myInventoryQuiltPatternRatingImageFileName = textArray[17];
			string myInventoryQuiltPatternRatingEmbeddedImage = textArray[18];
			string quiltSizeName = textArray[19];
			string quiltSizeDescription = textArray[20];
			string quiltSizeImageFileName = textArray[21];
			string quiltSizeEmbeddedImage = textArray[22];
			string quiltSizeParentName = textArray[23];
			string myWishlistListName = textArray[24];
			string myWishlistListNotes = textArray[25];
			string myWishlistListSort = textArray[26];
			string myWishlistListImageFileName = textArray[27];
			string myWishlistListEmbeddedImage = textArray[28];
			string keywordName = textArray[29];
			string categoryItemName = textArray[30];
			string categoryItemDescription = textArray[31];
			string categoryItemImageFileName = textArray[32];
			string categoryItemEmbeddedImage = textArray[33];
			string categoryItemLink = textArray[34];
			string categoryItemParentName = textArray[35];

			UpdateProgressBar("Adding " + quiltPatternName + " ... ");

			valid = AddManufacturer(manufacturerName, manufacturerUrl, manufacturerDescription);
			int manufacturerID = getManufacturerID(manufacturerName);

			int ratingID = AddRating(quiltPatternRatingName, quiltPatternRatingValue, quiltPatternRatingImageFileName, quiltPatternRatingEmbeddedImage);
			// The wishlist entry's own rating is taken from fields 15 to 18.
			int myWishlistQuiltPatternRatingID = AddRating(myInventoryQuiltPatternRatingName, myInventoryQuiltPatternRatingValue, myInventoryQuiltPatternRatingImageFileName, myInventoryQuiltPatternRatingEmbeddedImage);

			valid = AddCategoryItem(quiltSizeName, quiltSizeDescription, quiltSizeParentName, quiltSizeImageFileName, quiltSizeEmbeddedImage, CATEGORYNAME_QUILTSIZES);
			int quiltSizeCategoryID = GetCategoryID(CATEGORYNAME_QUILTSIZES);
			int quiltSizeID = GetCategoryItem(quiltSizeCategoryID, quiltSizeName);

			int myWishlistListID = AddMyWishlistList(myWishlistListName, myWishlistListNotes, myWishlistListSort, myWishlistListImageFileName, myWishlistListEmbeddedImage);

			// Added by manufacturer id with the row's pattern rating. The id is then read back by
			// name.
			valid = AddQuiltPattern(manufacturerID, quiltPatternName, quiltPatternUrl, quiltPatternDescription, ratingID, quiltPatternImageFileName, quiltPatternEmbeddedImage);
			int quiltPatternID = getQuiltPatternID(quiltPatternName);

			valid = AddKeyword(keywordName);
			int keywordID = GetKeyword(keywordName);
			valid = AddModuleItemKeyword(quiltPatternID, keywordID);

			int categoryID = GetCategoryID(CATEGORYNAME_QUILTPATTERNS);

			valid = AddCategoryItem(categoryItemName, categoryItemDescription, categoryItemParentName, categoryItemImageFileName, categoryItemEmbeddedImage, CATEGORYNAME_QUILTPATTERNS);
			if (categoryItemLink == "TRUE")
			{
				int categoryItemID = GetCategoryItem(categoryID, categoryItemName);
				valid = AddModuleItemCategoryItem(quiltPatternID, categoryItemID);
			}

			categoryItemName = categoryItemParentName;
			int i = 40;
			// Same group loop as the inventory parser: groups of 6 fields from field 40 on. It
			// stops after a group with no name, or when fewer than 6 fields remain.
			while (!String.IsNullOrEmpty(categoryItemName) && i + 5 < textArray.Length)
			{
				categoryItemName = textArray[i];
				string categoryItemDescription1 = textArray[i + 1];
				string categoryItemImageFileName1 = textArray[i + 2];
				string categoryItemEmbeddedImage1 = textArray[i + 3];
				string categoryItemLink1 = textArray[i + 4];
				string categoryItemParentName1 = textArray[i + 5];

				valid = AddCategoryItem(categoryItemName, categoryItemDescription1, categoryItemParentName1, categoryItemImageFileName1, categoryItemEmbeddedImage1, CATEGORYNAME_QUILTPATTERNS);
				if (categoryItemLink1 == "TRUE")
				{
					int categoryItemID = GetCategoryItem(categoryID, categoryItemName);
					valid = AddModuleItemCategoryItem(quiltPatternID, categoryItemID);
				}
				i = i + 6;
			}

			valid = AddMyWishlistQuiltPattern(quiltPatternID, amount, quiltSizeID, myWishlistQuiltPatternRatingID, myWishlistListID, description);

			return valid;
		}

		/// <summary>
		/// Wishlist counterpart of the string inventory overload. Ids are found or added by name,
		/// and an amount that is not an integer becomes 0.
		/// </summary>
		public bool AddMyWishlistQuiltPattern(string manufacturerName, string quiltPatternName, string amount, string quiltSizeName, string ratingName, string listName, string description, string lastUpdated)
		{
			bool valid = false;

			int quiltPatternID = AddQuiltPattern(manufacturerName, quiltPatternName);

			int myWishlistListID = AddMyWishlistList(listName);

			if (!MyWishlistQuiltPatternExists(quiltPatternID, myWishlistListID))
			{
				int quiltSizeID = AddQuiltSize(quiltSizeName);

				int ratingID = AddRating(ratingName);

				decimal dAmount = 0;
				if (isNumber(amount))
				{
					dAmount = Convert.ToDecimal(amount);
				}

				valid = AddMyWishlistQuiltPattern(quiltPatternID, dAmount, quiltSizeID, ratingID, myWishlistListID, description);
			}
			else
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Loads the wishlist table on first use and adds the entry unless a live row for the
		/// pattern and list exists.
		/// </summary>
		public bool AddMyWishlistQuiltPattern(int quiltPatternID, decimal amount, int quiltSizeID, int ratingID, int listID, string description)
		{
			bool valid = false;

			MyWishListQuiltPatterns myWishListQuiltPatterns = new MyWishListQuiltPatterns();

			if (myWishListQuiltPatternsDataTable == null)
			{
				myWishListQuiltPatternsDataTable = myWishListQuiltPatterns.Load();
			}
			if (!MyWishlistQuiltPatternExists(quiltPatternID, listID))
			{
				valid = myWishListQuiltPatterns.Add(myWishListQuiltPatternsDataTable, quiltPatternID, amount, quiltSizeID, ratingID, listID, description);
			}
			else
			{
				valid = true;
			}

			myWishListQuiltPatterns = null;

			return valid;
		}

		/// <summary>
		/// Same rule as MyInventoryQuiltPatternExists: only rows not flagged deleted count.
		/// </summary>
		public bool MyWishlistQuiltPatternExists(int quiltPatternID, int listID)
		{
			bool valid = false;

			MyWishListQuiltPatterns myWishListQuiltPatterns = new MyWishListQuiltPatterns();
			DataRow[] rows = myWishListQuiltPatterns.FindByMyWishListList(myWishListQuiltPatternsDataTable, listID, quiltPatternID);
			if (rows != null && Array.Exists(rows, row => !Convert.ToBoolean(row[myWishListQuiltPatterns.FIELD_MYWISHLISTQUILTPATTERNISDELETED].ToString())))
			{
				valid = true;
			}

			myWishListQuiltPatterns = null;

			return valid;
		}

		/// <summary>
		/// Same chain as SaveMyInventoryQuiltPatternData, with wishlist entries and lists in place
		/// of the inventory ones; any failure ends it.
		/// </summary>
		public bool SaveMyWishlistQuiltPatternData()
		{
			bool valid = false;

			valid = saveMyWishListQuiltPatterns();
			if (valid)
			{
				valid = saveCategoryItems();
				if (valid)
				{
					valid = saveModuleItemCategoryItems() && saveKeywords();
					if (valid)
					{
						valid = saveRatings();
						if (valid)
						{
							valid = saveMyWishListLists();
							if (valid)
							{
								valid = saveManufacturers();
								if (valid)
								{
									valid = saveManufacturers();
									if (valid)
									{
										valid = saveQuiltPatterns();
									}
								}
							}
						}
					}
				}
			}

			return valid;
		}

		private bool saveMyWishListQuiltPatterns()
		{
			bool valid = false;

			UpdateProgressBar("Saving My Wishlist QuiltPatterns ... ");

			MyWishListQuiltPatterns myWishListQuiltPatterns = new MyWishListQuiltPatterns();

			if (myWishListQuiltPatternsDataTable != null)
			{
				valid = myWishListQuiltPatterns.Save(myWishListQuiltPatternsDataTable);
			}
			else
			{
				valid = true;
			}

			myWishListQuiltPatterns = null;

			return valid;
		}

		private bool saveMyWishListLists()
		{
			bool valid = false;

			UpdateProgressBar("Saving MyWishListLists ... ");

			MyWishListLists myWishListLists = new MyWishListLists();

			if (myWishListListsDataTable != null)
			{
				valid = myWishListLists.Save(myWishListListsDataTable);
			}
			else
			{
				valid = true;
			}

			myWishListLists = null;

			return valid;
		}

		/// <summary>
		/// Adds a link between the pattern and the category item under currentModuleID, unless the
		/// pair is already in the link table. Returns true whether or not a row is added.
		/// </summary>
		public bool AddModuleItemCategoryItem(int moduleItemID, int categoryItemID)
		{
			bool valid = false;

			if (!ModuleItemCategoryItemExists(moduleItemID, categoryItemID))
			{
				ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
				moduleItemCategoryItems.Add(moduleItemCategoryItemsDataTable, categoryItemID, currentModuleID, moduleItemID);
				moduleItemCategoryItems = null;

				valid = true;
			}
			else
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Returns the link id from the cached link table, or 0 when the pair is not found.
		/// </summary>
		public int FindModuleItemCategoryItem(int moduleItemID, int categoryItemID)
		{
			int moduleItemCategoryItemID = 0;

			ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
			DataRow dataRow = moduleItemCategoryItems.Find(moduleItemCategoryItemsDataTable, moduleItemID, categoryItemID);
			if (dataRow != null)
			{
				moduleItemCategoryItemID = Convert.ToInt32(dataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMID].ToString());
			}
			moduleItemCategoryItems = null;

			return moduleItemCategoryItemID;
		}

		public bool ModuleItemCategoryItemExists(int moduleItemID, int categoryItemID)
		{
			bool valid = false;

			int moduleItemCategoryItemID = 0;

			moduleItemCategoryItemID = FindModuleItemCategoryItem(moduleItemID, categoryItemID);

			if (moduleItemCategoryItemID > 0)
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Always returns true. An existing pattern and keyword pair is not added twice, nor a pair
		/// with no keyword (a row whose keyword is empty).
		/// </summary>
		public bool AddModuleItemKeyword(int moduleItemID, int keywordID)
		{
			bool valid = false;

			if ((keywordID > 0) && !ModuleItemKeywordExists(moduleItemID, keywordID))
			{
				ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
				moduleItemKeywords.Add(moduleItemKeywordsDataTable, keywordID, currentModuleID, moduleItemID);
				moduleItemKeywords = null;

				valid = true;
			}
			else
			{
				valid = true;
			}

			return valid;
		}

		public int FindModuleItemKeyword(int moduleItemID, int keywordID)
		{
			int moduleItemKeywordID = 0;

			ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
			DataRow dataRow = moduleItemKeywords.Find(moduleItemKeywordsDataTable, moduleItemID, keywordID);
			if (dataRow != null)
			{
				moduleItemKeywordID = Convert.ToInt32(dataRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDID].ToString());
			}
			moduleItemKeywords = null;

			return moduleItemKeywordID;
		}

		public bool ModuleItemKeywordExists(int moduleItemID, int keywordID)
		{
			bool valid = false;

			int moduleItemKeywordID = 0;

			moduleItemKeywordID = FindModuleItemKeyword(moduleItemID, keywordID);

			if (moduleItemKeywordID > 0)
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Adds a manufacturer with an empty URL and description.
		/// </summary>
		public bool AddManufacturer(string manufacturerName)
		{
			bool valid = false;

			string manufacturerURL = "";
			string manufacturerDescription = "";

			valid = AddManufacturer(manufacturerName, manufacturerURL, manufacturerDescription);

			return valid;
		}

		/// <summary>
		/// Adds the manufacturer when it is not in the table. It then makes sure a category item
		/// with its name exists in QuiltPatterns and links the manufacturer to the module. An empty
		/// name returns false, and each later step runs only if the one before succeeded.
		/// </summary>
		public bool AddManufacturer(string manufacturerName, string manufacturerURL, string manufacturerDescription)
		{
			bool valid = false;

			if (!String.IsNullOrEmpty(manufacturerName))
			{
				Manufacturers manufacturers = new Manufacturers();

				if (manufacturersDataTable == null)
				{
					manufacturersDataTable = manufacturers.LoadByModule(currentModuleID);
				}
				if (!isExistingManufacturer(manufacturerName))
				{
					valid = manufacturers.Add(manufacturersDataTable, manufacturerName, manufacturerURL, manufacturerDescription);
				}
				else
				{
					valid = true;
				}

				if (valid)
				{
					string imageFileName = "";
					// The second parameter of this overload is the parent name, so passing the
					// empty string makes the item top-level.
					valid = AddCategoryItem(manufacturerName, imageFileName, CATEGORYNAME_QUILTPATTERNS);
					if (valid)
					{
						valid = AddModuleManufacturer(manufacturerName);
					}
				}

				manufacturers = null;
			}

			return valid;
		}

		/// <summary>
		/// Whichever of this method, getManufacturerID, getManufacturerName or AddManufacturer runs
		/// first decides whether Load or LoadByModule fills the shared table.
		/// </summary>
		private bool isExistingManufacturer(string manufacturerName)
		{
			bool valid = false;

			Manufacturers manufacturers = new Manufacturers();
			DataRow dataRow;

			if (manufacturersDataTable == null)
			{
				manufacturersDataTable = manufacturers.Load();
			}
			dataRow = manufacturers.Find(manufacturersDataTable, manufacturerName);
			if (dataRow != null)
			{
				valid = true;
			}

			dataRow = null;
			manufacturers = null;

			return valid;
		}

		private string getManufacturerName(int manufacturerID)
		{
			string manufacturerName = "";

			Manufacturers manufacturers = new Manufacturers();
			DataRow dataRow;

			if (manufacturersDataTable == null)
			{
				manufacturersDataTable = manufacturers.Load();
			}
			dataRow = manufacturers.Find(manufacturersDataTable, manufacturerID);
			if (dataRow != null)
			{
				manufacturerName = dataRow[manufacturers.FIELD_MANUFACTURERNAME].ToString();
			}

			dataRow = null;
			manufacturers = null;

			return manufacturerName;
		}

		/// <summary>
		/// Returns 0 when the name is not found.
		/// </summary>
		private int getManufacturerID(string manufacturerName)
		{
			int manufacturerID = 0;

			Manufacturers manufacturers = new Manufacturers();
			DataRow dataRow;

			if (manufacturersDataTable == null)
			{
				manufacturersDataTable = manufacturers.Load();
			}
			dataRow = manufacturers.Find(manufacturersDataTable, manufacturerName);
			if (dataRow != null)
			{
				manufacturerID = Convert.ToInt32(dataRow[manufacturers.FIELD_MANUFACTURERID].ToString());
			}

			dataRow = null;
			manufacturers = null;

			return manufacturerID;
		}

		public bool SaveManufacturers()
		{
			bool valid = false;

			UpdateProgressBar("Saving Manufacturers ... ");

			Manufacturers manufacturers = new Manufacturers();
			valid = manufacturers.Save(manufacturersDataTable);
			manufacturers = null;

			return valid;
		}

		/// <summary>
		/// An empty name returns false. Otherwise the id is looked up by name and linked to
		/// currentModuleID.
		/// </summary>
		public bool AddModuleManufacturer(string manufacturerName)
		{
			bool valid = false;

			if (!string.IsNullOrEmpty(manufacturerName))
			{
				int manufacturerID = 0;
				manufacturerID = getManufacturerID(manufacturerName);
				valid = AddModuleManufacturer(manufacturerID);
			}

			return valid;
		}

		public bool AddModuleManufacturer(int manufacturerID)
		{
			bool valid = false;

			valid = AddModuleManufacturer(currentModuleID, manufacturerID);

			return valid;
		}

		/// <summary>
		/// An id of 0 returns false without loading anything. The module's link table is loaded for
		/// moduleID on first use.
		/// </summary>
		public bool AddModuleManufacturer(int moduleID, int manufacturerID)
		{
			bool valid = false;

			if (manufacturerID != 0)
			{
				ModuleManufacturers mms = new ModuleManufacturers();

				if (moduleManufacturersDataTable == null)
				{
					moduleManufacturersDataTable = mms.LoadByModule(moduleID);
				}
				if (!isExistingManufacturer(manufacturerName))
				{
					valid = mms.Add(moduleManufacturersDataTable, moduleID, manufacturerID);
				}
				else
				{
					valid = true;
				}

				mms = null;
			}

			return valid;
		}

		//QuiltPattern Methods

		public bool setQuiltPatternData(string[] textArray)
		{
			bool valid = false;

			// Field 0 names the line type. MANUFACTURER lines carry name, description and URL in
			// fields 1 to 3. QUILTPATTERN lines carry manufacturer, name, URL, description, rating
			// and image file in fields 1 to 6. Any other type returns false.
			string lineType = textArray[0];

			switch (lineType)
			{
				case "MANUFACTURER":
				{
					// Stored in the field, not in a local, so it keeps the last manufacturer name
					// for later lines.
					manufacturerName = textArray[1];
					string manufacturerDescription = textArray[2];
					string manufacturerUrl = textArray[3];

					UpdateProgressBar("Adding " + manufacturerName + " ... ");

					valid = AddManufacturer(manufacturerName, manufacturerUrl, manufacturerDescription);

					break;
				}
				case "QUILTPATTERN":
				{
					string manufacturerName = textArray[1];
					string quiltPatternName = textArray[2];
					string url = textArray[3];
					string description = textArray[4];
					string ratingName = textArray[5];
					string imageFileName = textArray[6];

					// Built by plain concatenation: folderPath packs\fall\ and image a.gif give
					// packs\fall\/a.gif.
					Image quiltPatternImage = GetImage(folderPath + "/" + imageFileName);
					string embeddedImage = getEmbeddedImage(quiltPatternImage);

					UpdateProgressBar("Adding to " + manufacturerName + "\nAdding the " + quiltPatternName + " quiltPattern ... ");

					valid = AddQuiltPattern(manufacturerName, quiltPatternName, url, description, ratingName, imageFileName, embeddedImage);

					break;
				}
			}

			return valid;
		}

		/// <summary>
		/// Returns the pattern's id, whether added or found, or 0 when either name is empty or the
		/// add fails.
		/// </summary>
		public int AddQuiltPattern(string manufacturerName, string quiltPatternName)
		{
			int quiltPatternID = 0;

			if (!string.IsNullOrEmpty(manufacturerName) && !string.IsNullOrEmpty(quiltPatternName))
			{
				string url = "";
				string description = "";
				string ratingName = "";
				string imageFileName = "";
				string embeddedImage = "";

				bool valid = AddQuiltPattern(manufacturerName, quiltPatternName, url, description, ratingName, imageFileName, embeddedImage);

				if (valid)
				{
					quiltPatternID = getQuiltPatternID(quiltPatternName);
				}
			}

			return quiltPatternID;
		}

		/// <summary>
		/// Adds a pattern by manufacturer and rating name, adding either one when missing. It then
		/// links the pattern to a category item chosen below. An existing or empty name returns
		/// true without changes.
		/// </summary>
		public bool AddQuiltPattern(string manufacturerName, string name, string url, string description, string ratingName, string imageFileName, string embeddedImage)
		{
			bool valid = false;

			if (!String.IsNullOrEmpty(name))
			{
				if (!isExistingQuiltPattern(name))
				{
					QuiltPatterns quiltPatterns = new QuiltPatterns();

					// A new manufacturer gets an empty URL and description, and its module link is
					// requested again after the add.
					int manufacturerID = getManufacturerID(manufacturerName);
					if (manufacturerID == 0)
					{
						valid = AddManufacturer(manufacturerName);
						if (valid)
						{
							manufacturerID = getManufacturerID(manufacturerName);
							valid = AddModuleManufacturer(manufacturerID);
						}
					}

					int ratingID = getRatingID(ratingName);
					if (ratingID == 0)
					{
						ratingID = AddRating(ratingName);
					}

					valid = quiltPatterns.Add(quiltPatternsDataTable, manufacturerID, name, url, description, ratingID, imageFileName, embeddedImage);

					int quiltPatternID = 0;
					if (valid)
					{
						quiltPatternID = getQuiltPatternID(name);
					}

					int categoryID = GetCategoryID(CATEGORYNAME_QUILTPATTERNS);

					// The link goes to parentManufacturerName's item when that is set, and
					// otherwise to the manufacturer's own item. The method returns this link's
					// result.
					int parentID = 0;
					if (!String.IsNullOrEmpty(parentManufacturerName))
					{
						parentID = GetCategoryItem(categoryID, parentManufacturerName);
					}
					else
					{
						parentID = GetCategoryItem(categoryID, manufacturerName);
					}
					
					valid = AddModuleItemCategoryItem(quiltPatternID, parentID);

					quiltPatterns = null;
				}
				else
				{
					valid = true;
				}
			}
			else
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Adds a pattern whose manufacturer and rating are already resolved to ids. It links the
		/// pattern to the manufacturer's item, found by name and parent in QuiltPatterns. An
		/// existing or empty name returns true without changes.
		/// </summary>
		public bool AddQuiltPattern(int manufacturerID, string name, string url, string description, int ratingID, string imageFileName, string embeddedImage)
		{
			bool valid = false;

			if (!String.IsNullOrEmpty(name))
			{
				if (!isExistingQuiltPattern(name))
				{
					QuiltPatterns quiltPatterns = new QuiltPatterns();

					valid = quiltPatterns.Add(quiltPatternsDataTable, manufacturerID, name, url, description, ratingID, imageFileName, embeddedImage);

					int quiltPatternID = 0;
					if (valid)
					{
						quiltPatternID = getQuiltPatternID(name);
					}

					int categoryID = GetCategoryID(CATEGORYNAME_QUILTPATTERNS);

					// The manufacturer's item sits under the parent manufacturer's item, or at the
					// top (parent 0) when there is none.
					int parentID = 0;
					if (!String.IsNullOrEmpty(parentManufacturerName))
					{
						parentID = GetCategoryItem(categoryID, parentManufacturerName);
					}

					// The pattern's own manufacturer, as the row gives it.
					int manufacturerCIID = GetCategoryItem(categoryID, getManufacturerName(manufacturerID), parentID);
					valid = AddModuleItemCategoryItem(quiltPatternID, manufacturerCIID);

					quiltPatterns = null;
				}
				else
				{
					valid = true;
				}
			}
			else
			{
				valid = true;
			}

			return valid;
		}


		/// <summary>
		/// When no item of the given name is found, the fixed default item is created. The link
		/// then goes to whatever item the given name finds.
		/// </summary>
		private bool AddQuiltPatternToCategoryItem(string categoryItemName, int quiltPatternID)
		{
			bool valid = false;

			if (!CategoryItemExists(categoryItemName))
			{
				string description = "";
				string imageFileName = "";
				string embeddedImage = "";
				string categoryName = CATEGORYNAME_QUILTPATTERNS;

				valid = AddCategoryItem(DEFAULT_CATEGORYITEMNAME, description, imageFileName, embeddedImage, categoryName);
			}

			int categoryID = GetCategoryID(CATEGORYNAME_QUILTPATTERNS);
			int categoryItemID = GetCategoryItem(categoryID, categoryItemName);
			valid = AddModuleItemCategoryItem(quiltPatternID, categoryItemID);

			return valid;
		}

		/// <summary>
		/// Loads all patterns on first use; true when Find returns a row for the name.
		/// </summary>
		private bool isExistingQuiltPattern(string quiltPatternName)
		{
			bool valid = false;

			QuiltPatterns quiltPatterns = new QuiltPatterns();
			DataRow dataRow;

			if (quiltPatternsDataTable == null)
			{
				quiltPatternsDataTable = quiltPatterns.Load();
			}
			dataRow = quiltPatterns.Find(quiltPatternsDataTable, quiltPatternName);
			if (dataRow != null)
			{
				valid = true;
			}

			dataRow = null;
			quiltPatterns = null;

			return valid;
		}

		/// <summary>
		/// A live quilt pattern of the name is taken before a deleted one of the same name; a deleted
		/// one only when no live one has the name.
		/// </summary>
		private int getQuiltPatternID(string quiltPatternName)
		{
			int quiltPatternID = 0;

			QuiltPatterns quiltPatterns = new QuiltPatterns();
			DataRow dataRow;

			if (quiltPatternsDataTable == null)
			{
				quiltPatternsDataTable = quiltPatterns.Load();
			}
			// The DataView keeps the rows whose deleted flag converts to false and copies them
			// into a table for Find. The full table is searched only when that finds nothing.
			dataRow = quiltPatterns.Find(new DataView(quiltPatternsDataTable, "Convert(" + quiltPatterns.FIELD_QUILTPATTERNISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), quiltPatternName)
				?? quiltPatterns.Find(quiltPatternsDataTable, quiltPatternName);
			if (dataRow != null)
			{
				quiltPatternID = Convert.ToInt32(dataRow[quiltPatterns.FIELD_QUILTPATTERNID].ToString());
			}

			dataRow = null;
			quiltPatterns = null;

			return quiltPatternID;
		}

		/// <summary>
		/// Saves the pattern table with no null check, so it relies on the table being loaded, as
		/// Import does through setDataTables.
		/// </summary>
		public bool SaveQuiltPatternData()
		{
			bool valid = false;

			UpdateProgressBar("Saving QuiltPatterns ... ");

			QuiltPatterns quiltPatterns = new QuiltPatterns();
			valid = quiltPatterns.Save(quiltPatternsDataTable);
			quiltPatterns = null;

			return valid;
		}

		/// <summary>
		/// Adds the size as a top-level QUILTSIZES item when it is missing, and returns the id
		/// found by name afterwards.
		/// </summary>
		public int AddQuiltSize(string quiltSizeName)
		{
			int quiltSizeID = 0;

			string description = "";
			string embeddedImage = "";
			string imageFileName = "";

			bool valid = AddCategoryItem(quiltSizeName, description, imageFileName, embeddedImage, CATEGORYNAME_QUILTSIZES);

			if (valid)
			{
				int quiltSizeCategoryID = GetCategoryID(CATEGORYNAME_QUILTSIZES);
				quiltSizeID = GetCategoryItem(quiltSizeCategoryID, quiltSizeName);
			}

			return quiltSizeID;
		}

		/// <summary>
		/// Adds a rating with only a name and returns its id, or returns the stored id when the
		/// name exists. It loads the table with Load and adds no module link.
		/// </summary>
		public int AddRating(string ratingName)
		{
			int ratingID = 0;

			Ratings ratings = new Ratings();

			if (ratingsDataTable == null)
			{
				ratingsDataTable = ratings.Load();
			}
			if (!isExistingRating(ratingName))
			{
				string ratingValue = "";
				string ratingImageFileName = "";
				string ratingEmbeddedImage = "";
				bool valid = ratings.Add(ratingsDataTable, ratingName, ratingValue, ratingImageFileName, ratingEmbeddedImage, System.DateTime.Now);
				if (valid)
				{
					ratingID = getRatingID(ratingName);
				}
			}
			else
			{
				ratingID = getRatingID(ratingName);
			}

			ratings = null;

			return ratingID;
		}

		/// <summary>
		/// Loads the module's ratings on first use, adds a new named rating with its value and
		/// images, and links any nonzero id to the current module.
		/// </summary>
		public int AddRating(string ratingName, string ratingValue, string ratingImageFileName, string ratingEmbeddedImage)
		{
			int ratingID = 0;

			Ratings ratings = new Ratings();

			if (ratingsDataTable == null)
			{
				ratingsDataTable = ratings.LoadByModule(currentModuleID);
			}
			// A row without a rating (empty fields) adds none, as an empty keyword adds none.
			if (!String.IsNullOrEmpty(ratingName) && !isExistingRating(ratingName))
			{
				bool valid = ratings.Add(ratingsDataTable, ratingName, ratingValue, ratingImageFileName, ratingEmbeddedImage, System.DateTime.Now);
				if (valid)
				{
					ratingID = getRatingID(ratingName);
				}
			}
			else
			{
				ratingID = getRatingID(ratingName);
			}

			if (ratingID != 0)
			{
				bool valid = AddModuleRating(ratingID);
			}

			ratings = null;

			return ratingID;
		}

		/// <summary>
		/// Returns 0 when the name is not found.
		/// </summary>
		private int getRatingID(string ratingName)
		{
			int ratingID = 0;

			Ratings ratings = new Ratings();

			DataRow dataRow;

			if (ratingsDataTable == null)
			{
				ratingsDataTable = ratings.Load();
			}
			dataRow = ratings.Find(ratingsDataTable, ratingName);
			if (dataRow != null)
			{
				ratingID = Convert.ToInt32(dataRow[ratings.FIELD_RATINGID].ToString());
			}

			dataRow = null;
			ratings = null;

			return ratingID;
		}

		private bool isExistingRating(string ratingName)
		{
			bool valid = false;

			Ratings ratings = new Ratings();
			DataRow dataRow;

			if (ratingsDataTable == null)
			{
				ratingsDataTable = ratings.Load();
			}
			dataRow = ratings.Find(ratingsDataTable, ratingName);
			if (dataRow != null)
			{
				valid = true;
			}

			dataRow = null;
			ratings = null;

			return valid;
		}

		private bool isExistingRating(int ratingID)
		{
			bool valid = false;

			Ratings ratings = new Ratings();
			DataRow dataRow;

			if (ratingsDataTable == null)
			{
				ratingsDataTable = ratings.Load();
			}
			dataRow = ratings.Find(ratingsDataTable, ratingID);
			if (dataRow != null)
			{
				valid = true;
			}

			dataRow = null;
			ratings = null;

			return valid;
		}

		public bool SaveRatings()
		{
			bool valid = false;

			UpdateProgressBar("Saving Ratings ... ");

			Ratings ratings = new Ratings();
			valid = ratings.Save(ratingsDataTable);
			ratings = null;

			return valid;
		}

		public bool AddModuleRating(int ratingID)
		{
			bool valid = false;

			valid = AddModuleRating(currentModuleID, ratingID);

			return valid;
		}

		/// <summary>
		/// An id of 0 returns false. Otherwise the module's rating links are loaded for moduleID,
		/// and a link is added unless isExistingModuleRating finds the id.
		/// </summary>
		public bool AddModuleRating(int moduleID, int ratingID)
		{
			bool valid = false;

			if (ratingID != 0)
			{
				ModuleRatings mmrs = new ModuleRatings();

				if (moduleRatingsDataTable == null)
				{
					moduleRatingsDataTable = mmrs.LoadByModule(moduleID);
				}
				if (!isExistingModuleRating(ratingID))
				{
					valid = mmrs.Add(moduleRatingsDataTable, moduleID, ratingID);
				}
				else
				{
					valid = true;
				}

				mmrs = null;
			}

			return valid;
		}

		/// <summary>
		/// Loads with Load when the table is still null; true when Find returns a row for the id.
		/// </summary>
		private bool isExistingModuleRating(int moduleRatingID)
		{
			bool valid = false;

			ModuleRatings moduleRatings = new ModuleRatings();
			DataRow dataRow;

			if (moduleRatingsDataTable == null)
			{
				moduleRatingsDataTable = moduleRatings.Load();
			}
			dataRow = moduleRatings.Find(moduleRatingsDataTable, moduleRatingID);
			if (dataRow != null)
			{
				valid = true;
			}

			dataRow = null;
			moduleRatings = null;

			return valid;
		}

		/// <summary>
		/// Works like AddQuiltSize, but for the COLORFAMILY category.
		/// </summary>
		public int AddColorFamily(string colorFamilyName)
		{
			int colorFamilyID = 0;

			string description = "";
			string embeddedImage = "";
			string imageFileName = "";

			bool valid = AddCategoryItem(colorFamilyName, description, imageFileName, embeddedImage, "COLORFAMILY");

			if (valid)
			{
				int colorFamilyCategoryID = GetCategoryID("COLORFAMILY");
				colorFamilyID = GetCategoryItem(colorFamilyCategoryID, colorFamilyName);
			}

			return colorFamilyID;
		}

		private int getColorFamilyID(string colorFamilyName)
		{
			int colorFamilyID = 0;

			int colorFamilyCategoryID = GetCategoryID("COLORFAMILY");
			colorFamilyID = GetCategoryItem(colorFamilyCategoryID, colorFamilyName);

			return colorFamilyID;
		}

		//My Inventory List Methods

		public int AddMyInventoryList(string myInventoryListName)
		{
			bool valid = false;
			int myInventoryListID = 0;

			// An empty name returns 0. An existing list returns its id unchanged. A new list is
			// added for currentModuleID with empty notes, sort and images, and its id is then read
			// back.
			if (!String.IsNullOrEmpty(myInventoryListName))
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

					valid = myInventoryLists.Add(myInventoryListsDataTable, myInventoryListName, currentModuleID, imageFileName, embeddedImage, System.DateTime.Now, notes, sort);
					if (valid)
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
		/// Like the one-argument overload, but a new list takes the given notes, sort and images;
		/// an existing list keeps its stored values.
		/// </summary>
		public int AddMyInventoryList(string myInventoryListName, string myInventoryListNotes, string myInventoryListSort, string myInventoryListImageFileName, string myInventoryListEmbeddedImage)
		{
			bool valid = false;
			int myInventoryListID = 0;

			if (!String.IsNullOrEmpty(myInventoryListName))
			{
				MyInventoryLists myInventoryLists = new MyInventoryLists();

				if (myInventoryListsDataTable == null)
				{
					myInventoryListsDataTable = myInventoryLists.Load();
				}
				if (!isExistingMyInventoryList(myInventoryListName))
				{
					valid = myInventoryLists.Add(myInventoryListsDataTable, myInventoryListName, currentModuleID, myInventoryListImageFileName, myInventoryListEmbeddedImage, System.DateTime.Now, myInventoryListNotes, myInventoryListSort);
					if (valid)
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
		/// True when Find returns a list for the name; loads the table on first use.
		/// </summary>
		private bool isExistingMyInventoryList(string myInventoryListName)
		{
			bool valid = false;

			MyInventoryLists myInventoryLists = new MyInventoryLists();
			DataRow dataRow;

			if (myInventoryListsDataTable == null)
			{
				myInventoryListsDataTable = myInventoryLists.Load();
			}
			dataRow = myInventoryLists.Find(myInventoryListsDataTable, myInventoryListName);
			if (dataRow != null)
			{
				valid = true;
			}

			dataRow = null;
			myInventoryLists = null;

			return valid;
		}

		private int getMyInventoryListID(string myInventoryListName)
		{
			int myInventoryListID = 0;

			MyInventoryLists myInventoryLists = new MyInventoryLists();
			DataRow dataRow;

			if(myInventoryListsDataTable == null)
			{
				myInventoryListsDataTable = myInventoryLists.Load();
			}
			dataRow = myInventoryLists.Find(myInventoryListsDataTable, myInventoryListName);
			if (dataRow != null)
			{
				myInventoryListID = Convert.ToInt32(dataRow[myInventoryLists.FIELD_MYINVENTORYLISTID].ToString());
			}

			dataRow = null;
			myInventoryLists = null;

			return myInventoryListID;
		}

		public bool SaveMyInventoryLists()
		{
			bool valid = false;

			UpdateProgressBar("Saving MyInventoryLists ... ");

			MyInventoryLists myInventoryLists = new MyInventoryLists();
			valid = myInventoryLists.Save(myInventoryListsDataTable);
			myInventoryLists = null;

			return valid;
		}

		//My Wishlist List Methods

		public int AddMyWishlistList(string myWishlistListName)
		{
			bool valid = false;
			int myWishlistListID = 0;

			// Wishlist counterpart of AddMyInventoryList. An empty name returns 0, an existing
			// list returns its stored id, and otherwise the list is added with empty extras and
			// its id read back.
			if (!String.IsNullOrEmpty(myWishlistListName))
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

					valid = myWishlistLists.Add(myWishListListsDataTable, myWishlistListName, currentModuleID, imageFileName, embeddedImage, System.DateTime.Now, notes, sort);
					if (valid)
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
		/// Like the one-argument overload, but a new list takes the given notes, sort and images;
		/// an existing list keeps its stored values.
		/// </summary>
		public int AddMyWishlistList(string myWishlistListName, string myWishlistListNotes, string myWishlistListSort, string myWishlistListImageFileName, string myWishlistListEmbeddedImage)
		{
			bool valid = false;
			int myWishlistListID = 0;

			if (!String.IsNullOrEmpty(myWishlistListName))
			{
				MyWishListLists myWishlistLists = new MyWishListLists();

				if (myWishListListsDataTable == null)
				{
					myWishListListsDataTable = myWishlistLists.Load();
				}
				if (!isExistingMyWishlistList(myWishlistListName))
				{
					valid = myWishlistLists.Add(myWishListListsDataTable, myWishlistListName, currentModuleID, myWishlistListImageFileName, myWishlistListEmbeddedImage, System.DateTime.Now, myWishlistListNotes, myWishlistListSort);
					if (valid)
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

		private bool isExistingMyWishlistList(string myWishlistListName)
		{
			bool valid = false;

			MyWishListLists myWishlistLists = new MyWishListLists();
			DataRow dataRow;

			if (myWishListListsDataTable == null)
			{
				myWishListListsDataTable = myWishlistLists.Load();
			}
			dataRow = myWishlistLists.Find(myWishListListsDataTable, myWishlistListName);
			if (dataRow != null)
			{
				valid = true;
			}

			dataRow = null;
			myWishlistLists = null;

			return valid;
		}

		private int getMyWishlistListID(string myWishlistListName)
		{
			int myWishlistListID = 0;

			MyWishListLists myWishlistLists = new MyWishListLists();
			DataRow dataRow;

			if (myWishListListsDataTable == null)
			{
				myWishListListsDataTable = myWishlistLists.Load();
			}
			dataRow = myWishlistLists.Find(myWishListListsDataTable, myWishlistListName);
			if (dataRow != null)
			{
				myWishlistListID = Convert.ToInt32(dataRow[myWishlistLists.FIELD_MYWISHLISTLISTID].ToString());
			}

			dataRow = null;
			myWishlistLists = null;

			return myWishlistListID;
		}

		public bool SaveMyWishListLists()
		{
			bool valid = false;

			UpdateProgressBar("Saving MyWishListLists ... ");

			MyWishListLists myWishlistLists = new MyWishListLists();
			valid = myWishlistLists.Save(myWishListListsDataTable);
			myWishlistLists = null;

			return valid;
		}

		/// <summary>
		/// Runs all three saves in order. Only SaveQuiltPatterns' result is returned.
		/// </summary>
		public bool Save()
		{
			bool valid = false;

			valid = SaveCategoryItems();
			valid = SaveModuleItemCategoryItems();
			valid = SaveQuiltPatterns();

			return valid;
		}

		public bool SaveCategoryItems()
		{
			bool valid = false;

			UpdateProgressBar("Saving Categories ... ");

			CategoryItems categoryItems = new CategoryItems();
			valid = categoryItems.Save(categoryItemsDataTable);
			categoryItems = null;

			return valid;
		}

		public bool SaveModuleItemCategoryItems()
		{
			bool valid = false;

			UpdateProgressBar("Saving QuiltPattern Categories ... ");

			ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
			valid = moduleItemCategoryItems.Save(moduleItemCategoryItemsDataTable);
			moduleItemCategoryItems = null;

			return valid;
		}

		public bool SaveQuiltPatterns()
		{
			bool valid = false;

			UpdateProgressBar("Saving QuiltPatterns ... ");

			QuiltPatterns quiltPatterns = new QuiltPatterns();
			valid = quiltPatterns.Save(quiltPatternsDataTable);
			quiltPatterns = null;

			return valid;
		}

		/// <summary>
		/// Empty text is invalid. Otherwise the decoded image is added to currentImageList, where a
		/// valid image stays; any exception from the add marks it invalid.
		/// </summary>
		private bool isValidImage(string embeddedImage)
		{
			bool valid = false;

			if (embeddedImage == "")
			{
				return false;
			}
			else
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
				System.Drawing.Image image = commonFormFunctions.GetDecodedImage(embeddedImage);
				try
				{
					currentImageList.Images.Add(image);
					valid = true;
				}
				catch (Exception ex)
				{
					string message = ex.Message;
					string stackTrace = ex.StackTrace;
					valid = false;
				}
				commonFormFunctions = null;

				return valid;
			}
		}

		/// <summary>
		/// Each pair of double quotes is handled in turn. Their commas are swapped for a marker,
		/// the text is split, and the commas are restored. Example: a,"b,c",d gives a | b,c | d. A
		/// line with one lone quote keeps its plain split.
		/// </summary>
		private string[] replaceSpecialCharacters(string[] textArray, string text)
		{
			string[] fixedTextArray = textArray;

			// Runs only when the line holds at least two double quotes.
			if (text.IndexOf("\"") != -1 && text.IndexOf("\"", text.IndexOf("\"") + 1) != -1)
			{
				string FixedText = text;

				int firstquote = FixedText.IndexOf("\"");
				do
				{
				int lastquote = FixedText.IndexOf("\"", firstquote + 1);
				string goodText = FixedText.Substring(firstquote, lastquote - firstquote + 1);
				// String.Replace changes every occurrence of the quoted segment, so a repeated
				// value is unquoted everywhere at once. Any x;x already in the line also becomes a
				// comma after the split.
				FixedText = FixedText.Replace(goodText, goodText.Replace("\"", "").Replace(",", "x;x"));
				firstquote = FixedText.IndexOf("\"");
				}
				while (firstquote != -1 && FixedText.IndexOf("\"", firstquote + 1) != -1);
				// Split with charDelimiter, which Import_FromFile sets to a comma.
				fixedTextArray = FixedText.Split(charDelimiter);

				for (int i = 0; i < fixedTextArray.Length; i++)
				{
					if (fixedTextArray[i].IndexOf("x;x") != -1)
					{
						fixedTextArray[i] = fixedTextArray[i].Replace("x;x", ",");
					}
				}
			}

			return fixedTextArray;
		}

		/// <summary>
		/// Appends the delimiter after each field, so [a, b] gives a,b, with a trailing delimiter.
		/// Double quotes are dropped, and backslash-comma becomes the x;x marker.
		/// </summary>
		private string getTextFromArray(string[] textArray)
		{
			string text = "";

			foreach (string textItem in textArray)
			{
				text = text + textItem.Replace("\"", "").Replace(@"\,", "x;x") + delimiter;
			}

			return text;
		}

		/// <summary>
		/// Virtual so a subclass can supply another directory. Returns empty when the module or its
		/// system preferences are missing.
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
		/// Last import or export folder from the module preferences, or empty when they are
		/// missing.
		/// </summary>
		public string GetLastDirectory()
		{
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

		/// <summary>
		/// A multi-select dialog returns names joined by commas. Only the first name is kept, cut
		/// to its directory and saved in the module preferences. Example: C:\q\a.csv,C:\q\b.csv
		/// stores C:\q. Nothing happens without a module or preferences.
		/// </summary>
		public void SetLastDirectory(string newDirectoryName)
		{
			if (currentModule != null)
			{
				if (currentModule.modulePreference != null)
				{
					string lastFileName = newDirectoryName;

					string delimeter = ",";
					if (newDirectoryName.IndexOf(delimeter) != -1)
					{
						char[] charDelimeter = delimeter.ToCharArray();

						string[] lastFileNameArray = newDirectoryName.Split(charDelimeter);
						lastFileName = lastFileNameArray[0];
					}

					lastFileName = GetDirectoryFromFileName(lastFileName);
					currentModule.modulePreference.LastDirectory_ImportExport = lastFileName;
					currentModule.modulePreference.Save();
				}
			}
		}

		/// <summary>
		/// Returns everything before the last backslash. A path with no backslash, or with only
		/// forward slashes, gives an empty string.
		/// </summary>
		public string GetDirectoryFromFileName(string filePath)
		{
			string directoryName = "";

			if (filePath != "")
			{
				int startLocation = filePath.LastIndexOf("\\");
				if (startLocation >= 0)
				{
					directoryName = filePath.Substring(0, startLocation);
				}
			}

			return directoryName;
		}

		/// <summary>
		/// Deletes the file when it exists; returns true either way.
		/// </summary>
		private bool deleteFile(string filePath)
		{
			bool valid = false;

			FileFunctions fileFunctions = new FileFunctions();
			if (fileFunctions.IsExistingFile(filePath))
			{
				fileFunctions.DeleteFile(filePath);
			}
			valid = true;
			fileFunctions = null;

			return valid;
		}

		/// <summary>
		/// Opens a multi-select dialog in the last import or export folder. It stores the first
		/// selected file's folder as the new last folder and returns the raw comma-joined
		/// selection.
		/// </summary>
		public string OpenFileDialog(string title, string filter)
		{
			CommonOpenDialogFunctions commonOpenDialog = new CommonOpenDialogFunctions(currentModule);
			DialogHelper dialogHelper = new DialogHelper(currentModule);

			string defaultExtension = "csv";

			string initialDirectory = GetLastDirectory();

			bool multiSelect = true;

			string selectedFileName = commonOpenDialog.OpenAFileDialog(title, defaultExtension, initialDirectory, filter, multiSelect);

			string delimeter = ",";
			char[] charDelimeter = delimeter.ToCharArray();

			string[] selectedFileNames = selectedFileName.Split(charDelimeter);

			string directoryName = dialogHelper.GetDirectoryFromFileName(selectedFileNames[0]);

			SetLastDirectory(selectedFileNames[0]);

			commonOpenDialog = null;
			dialogHelper = null;

			return selectedFileName;
		}

		/// <summary>
		/// Builds month/day/year with no zero padding.
		/// </summary>
		public string formatDate(System.DateTime dateTime)
		{
			string month = dateTime.Month.ToString();
			string day = dateTime.Day.ToString();
			string year = dateTime.Year.ToString();
			string updatedDate = month + "/" + day + "/" + year;

			return updatedDate;
		}

		/// <summary>
		/// An empty message shows nothing and returns Cancel.
		/// </summary>
		public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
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

		public void MsgBox(string message)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			commonFormFunctions.MsgBox(null, message, "", MessageBoxButtons.OK);
			commonFormFunctions = null;
		}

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
		/// Module row by id. The name and description getters below return empty strings when no
		/// row is found.
		/// </summary>
		public DataRow GetModuleDataRow(int moduleID)
		{
			Modules modules = new Modules();
			DataRow dataRow = modules.Find(moduleID);
			modules = null;
			return dataRow;
		}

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
		/// Runs the program named by the Unzip entry of FileNames, taken from the application
		/// folder. It starts hidden with the archive and its folder as quoted arguments, and the
		/// method waits for it to exit. Then a timed progress run follows, and true is returned
		/// whatever the program did.
		/// </summary>
		private bool unzipFile(string fileName)
		{
			bool valid = false;

			string unzip = GetFileNameFromTable("Unzip");

			FileInfo fileInfo = new FileInfo(fileName);
			// Also sets the folderPath field, which Import then overwrites.
			folderPath = fileInfo.DirectoryName;

			Process process = new Process();
			process.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + unzip;
			process.StartInfo.Arguments = "\"" + fileName + "\" \"" + folderPath + "\"";
			process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			process.Start();
			process.WaitForExit();

			int progressBarMaximum = 60;

			InitializeProgressBar("Unzipping the file ...", 0, progressBarMaximum, 1);

			System.DateTime currentTime = System.DateTime.Now;

			int second = System.DateTime.Now.Second;

			// Extraction has already finished here. Each pass waits until the clock's second
			// equals second + i, stepping the bar once per second. Otherwise second is realigned,
			// including across the minute wrap where Second returns to 0, and i is held back. The
			// 60 steps take about a minute.
			for(int i = 0; i <= progressBarMaximum - 1; i++)
			{
				if (second + i == System.DateTime.Now.Second)
				{
					UpdateProgressBar(i + "% complete");
				}
				else
				{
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
					i--;
				}
				Application.DoEvents();
			}

			TerminateProgressBar();

			valid = true;

			return valid;
		}

		/// <summary>
		/// Wraps the encoded text in SecureFileText and reads the Text entry of its
		/// NameValueCollection view.
		/// </summary>
		private string Decrypt(string strEncodedText)
		{
			SecureFileText secureFileText = new SecureFileText(strEncodedText);

			string decryptedText = ((NameValueCollection)secureFileText)["Text"];
			secureFileText = null;

			return decryptedText;
		}

		/// <summary>
		/// Returns true once FolderFunctions.DeleteFolder returns.
		/// </summary>
		private bool DeleteFolder(string folderPath)
		{
			bool valid = false;

			FolderFunctions folderFunctions = new FolderFunctions();
			folderFunctions.DeleteFolder(folderPath);
			folderFunctions = null;
			valid = true;

			return valid;
		}
		
	}
}
