/*
 * Imports embroidery designs into in-memory DataTables that the DAO classes load, and writes them
 * back through the same DAOs. The folder route walks subfolders recursively. Each folder becomes a
 * category item under the "Designs" category, and its files in the selected formats become design
 * rows linked to that item. The file route takes a comma-separated list of files: each is either a
 * design file or a delimited text listing of category and design rows. The tables,
 * currentCategoryID, currentModuleID, delimiter/charDelimiter and the progress controls are shared
 * by every step. currentCategoryID must be set before setDataTables, and
 * selectedEmbroideryDesignFormats must be set before any design is loaded. Save writes category
 * items, then category links, then designs.
 */
#region using

using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

using QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.CommonDialogFunctions;
#endregion

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController
{
	public class ImportManager
	{
		#region Members

		/// <summary>
		/// Module identifier that GetEmbeddedImage passes to the error logger with each logged
		/// failure.
		/// </summary>
		private const string MODULENAME = "ImportManager.cs";
		private ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Counts designs newly added by LoadEmbroideryDesign and is shown in the progress text;
        /// nothing in this class resets it, so it keeps growing across imports on the same
        /// instance.
        /// </summary>
        public int embroideryDesignCount = 0;

		// from current easyModule
		public bool displayColumnHeadings = true;
		/// <summary>
		/// Source of preferences, system configuration and the MDI parent; many methods check it
		/// for null, but SaveModuleItemCategoryItems and AddToAvailablePanel dereference it
		/// directly.
		/// </summary>
		public easyModule currentModule;
		/// <summary>
		/// Module whose category links are loaded and written; it stays 0 when a constructor
		/// without a module ID is used.
		/// </summary>
		public int currentModuleID;

		// for import
		public int currentCategoryID;
		/// <summary>
		/// Cached on first use by GetChartTypeID and never reloaded.
		/// </summary>
		private DataTable chartTypesDataTable;
		/// <summary>
		/// Cached on first use by GetCategoryID, so later calls search the same table.
		/// </summary>
		private DataTable categoriesDataTable;
		public DataTable categoryItemsDataTable;
		/// <summary>
		/// The user* tables are taken from each DAO's userDataTable after a load, find or add, and
		/// stay null until then.
		/// </summary>
		private DataTable userCategoryItemsDataTable = null;
		public DataTable moduleItemCategoryItemsDataTable;
		public DataTable userModuleItemCategoryItemsDataTable = null;
		private DataTable keywordsDataTable;
		/// <summary>
		/// Not filled by setDataTables; AddModuleItemKeyword adopts the DAO's currentDataTable when
		/// it is still null.
		/// </summary>
		private DataTable moduleItemKeywordsDataTable;
		public DataTable designsDataTable;
		private DataTable userDesignsDataTable = null;
		private DataTable ratingsDataTable;

		/// <summary>
		/// Set by ImportEmbroideryDesigns before it chooses the folder or file route.
		/// </summary>
		private SourceType currentSourceType;
		/// <summary>
		/// Null when the single-argument constructor is used; InitializeProgressBar and
		/// TerminateProgressBar check both controls for null.
		/// </summary>
		private ProgressBar progressBar;
		private Label labelCurrentProcess;

		public string errorMessage;

		/// <summary>
		/// Shared text delimiter: ImportEmbroideryDesign_FromFile and AddModuleItemKeywords set it
		/// to a comma, and the text parsing and getTextFromArray read it.
		/// </summary>
		private string delimiter;
		/// <summary>
		/// Characters used by every Split on parsed text; getDelimiter overwrites it as a side
		/// effect, so the most recent delimiter choice applies everywhere.
		/// </summary>
		private char[] charDelimiter;
		public string[] infoArray;

		/// <summary>
		/// Fallback configuration read by GetEmbroideryExtensionList when the module has no system
		/// configuration.
		/// </summary>
		public QuanoLix.easySuite.UpdateDAO.Config_System config_System;
		/// <summary>
		/// Formats accepted by IsSelectedExtension; it must be non-null before LoadEmbroideryDesign
		/// runs, because the check iterates over it.
		/// </summary>
		public EmbroideryDesignFormat[] selectedEmbroideryDesignFormats;
        /// <summary>
        /// isValidImage adds each decoded image here as its validity test, so every valid image
        /// stays in this list.
        /// </summary>
        public System.Windows.Forms.ImageList currentImageList = new ImageList();

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a manager without progress controls and with module ID 0, suitable for lookups
		/// and dialogs.
		/// </summary>
		public ImportManager(easyModule currentmodule)
		{
			this.currentModule = currentmodule;
		}

		public ImportManager(ProgressBar progressbar, Label labelcurrentprocess, easyModule currentmodule)
		{
			this.progressBar = progressbar;
			this.labelCurrentProcess = labelcurrentprocess;
			this.currentModule = currentmodule;
		}

		/// <summary>
		/// Same as the previous constructor, plus the module ID whose category links are loaded and
		/// written.
		/// </summary>
		public ImportManager(ProgressBar progressbar, Label labelcurrentprocess, int currentmoduleid, easyModule currentmodule)
		{
			this.progressBar = progressbar;
			this.labelCurrentProcess = labelcurrentprocess;
			this.currentModuleID = currentmoduleid;
			this.currentModule = currentmodule;
		}

		/// <summary>
		/// Accepts preloaded design and link tables; ImportEmbroideryDesigns replaces them when it
		/// calls setDataTables.
		/// </summary>
		public ImportManager(ProgressBar progressbar, Label labelcurrentprocess, int currentmoduleid, easyModule currentmodule,
			 DataTable designsdatatable, DataTable moduleitemcategoryitemsdatatable)
		{
			this.progressBar = progressbar;
			this.labelCurrentProcess = labelcurrentprocess;
			this.currentModuleID = currentmoduleid;
			this.currentModule = currentmodule;
			this.designsDataTable = designsdatatable;
			this.moduleItemCategoryItemsDataTable = moduleitemcategoryitemsdatatable;
		}

		#endregion

		#region Import Embroidery Designs

		/// <summary>
		/// Runs a full import and returns whether it succeeded. The bar is reset to 0..100 and the
		/// "Designs" category ID is resolved before setDataTables, because LoadByCategory filters
		/// on currentCategoryID. It then dispatches to the folder or file route. The folder route
		/// saves only on success; the file route saves itself. The database is compacted and the
		/// bar filled whatever the result.
		/// </summary>
		public bool ImportEmbroideryDesigns(SourceType sourceType, string folderPath, string fileNamesList, EmbroideryDesignFormat[] embroideryDesignFormats)
		{
			bool successful = false;

			InitializeProgressBar("Importing Embroidery Designs ...", 0, 100, 1);

			currentCategoryID = GetCategoryID("Designs");
			this.setDataTables();

			this.selectedEmbroideryDesignFormats = embroideryDesignFormats;
			this.currentSourceType = sourceType;
			// No default case, so any other SourceType value leaves successful false and nothing
			// is imported.
			switch (currentSourceType)
			{
				case SourceType.FromFolder:
					successful = ImportEmbroideryDesign_FromFolder(folderPath, embroideryDesignFormats);
					break;
				case SourceType.FromFile:
					successful = ImportEmbroideryDesign_FromFile(fileNamesList);
					break;
			}
			// Only the folder route saves here; ImportEmbroideryDesign_FromFile already calls Save
			// after its loop.
			if (currentSourceType == SourceType.FromFolder)
			{
				if (successful)
				{
					successful = Save();
				}
			}

			// Compaction runs even when the import failed.
			this.CompactDatabase();
			this.TerminateProgressBar();

			return successful;
		}

		/// <summary>
		/// Reloads the tables and then processes only the subfolders of folderPath, each through
		/// ProcessFolder; files lying directly in folderPath are not read by this route. The result
		/// is that of the last subfolder processed.
		/// </summary>
		public bool ImportEmbroideryDesign_FromFolder(string folderPath, EmbroideryDesignFormat[] embroideryDesignFormats)
		{
			bool successful = false;

			DirectoryInfo directoryInfo = new DirectoryInfo(folderPath);

			successful = setDataTables();
			successful = LoadEmbroideryDesignsFromFolder(directoryInfo);

			return successful;
		}

		/// <summary>
		/// Splits the list on commas, so a path that contains a comma becomes two names. Each
		/// existing file is imported as a design if its extension is an embroidery format, and
		/// otherwise parsed as a text listing. Names that don't exist are skipped. The result is
		/// that of the last imported file, and Save runs once after the loop. Setting delimiter
		/// here is what the text parser relies on. Example: "a.pes,b.txt" imports a.pes as a
		/// design, then parses b.txt.
		/// </summary>
		public bool ImportEmbroideryDesign_FromFile(string fileNamesList)
		{
			bool successful = false;
			if (fileNamesList != null && fileNamesList != "")
			{
				delimiter = ",";
				charDelimiter = delimiter.ToCharArray();
				string[] fileNameArray = fileNamesList.Split(charDelimiter);
				foreach (string fileName in fileNameArray)
				{
					if (IsExistingFile(fileName))
					{
						string extension = this.GetExtension(fileName);
						if (IsEmbroideryDesign(extension))
						{
							successful = ImportEmbroideryDesign_FromFile_EmbroideryDesign(fileName);
						}
						else
						{
							successful = ImportEmbroideryDesign_FromFile_TXT(fileName);
						}
					}
				}

				Save();
			}

			return successful;
		}

		/// <summary>
		/// The file's name (with extension) becomes a category item found or created from the
		/// file's full path, and the design is then loaded under it. GetFileName returns "" for a
		/// path with no separator, so such a file gets an empty-named category item.
		/// LoadEmbroideryDesign still skips files whose format isn't selected.
		/// </summary>
		public bool ImportEmbroideryDesign_FromFile_EmbroideryDesign(string fileName)
		{
			bool successful = false;
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			if (fileName != null && fileName != "")
			{
				if (IsExistingFile(fileName))
				{
					string embroideryDesignName = this.GetFileName(fileName);
					int categoryItemID = this.SetCategoryItems(embroideryDesignName, fileName);
					successful = this.LoadEmbroideryDesign(fileName, categoryItemID);
				}
			}
			return successful;
		}

		/// <summary>
		/// Parses a text listing line by line. Exactly 11 fields makes a design row, attached to
		/// the category item of the most recent non-design row; any other count makes a category
		/// row. Designs before any category row get categoryItemID 0. It relies on delimiter and
		/// charDelimiter already being set, as ImportEmbroideryDesign_FromFile does. Example:
		/// "Flowers,,Floral" adds category Flowers, and a following 11-field line adds a design
		/// linked to it.
		/// </summary>
		public bool ImportEmbroideryDesign_FromFile_TXT(string fileName)
		{
			bool successful = false;
			int categoryItemID = 0;
			if (fileName != null && fileName != "")
			{
				if (IsExistingFile(fileName))
				{
					FileInfo fileInfo = new FileInfo(fileName);
					StreamReader streamReader = fileInfo.OpenText();
					while (!streamReader.EndOfStream)
					{
						string text = streamReader.ReadLine();
						if (text != "")
						{
							// The double-backslash form is replaced first; otherwise the
							// single-backslash replacement would match its tail and leave a stray
							// backslash.
							text = text.Replace("\\\\t", delimiter);
							text = text.Replace("\\t", delimiter);
							string[] textArray = text.Split(charDelimiter);
							// The header row is recognised only in its comma form; when it
							// matches, the next line is read and parsed in its place.
							if (text == "TYPE,NAME,FILELOCATION,STITCHCOUNT,DESIGNSIZE_WIDTH,DESIGNSIZE_HEIGHT,DESIGNEDBY,COMPANYNAME,DESCRIPTION,EMBEDDEDIMAGE,CATEGORY,KEYWORDS")
							{
								text = streamReader.ReadLine();
							}
							// Guards against the null that ReadLine returns when the header was
							// the last line.
							if (!string.IsNullOrEmpty(text))
							{
								text = text.Replace("\\\\t", delimiter);
								text = text.Replace("\\t", delimiter);
								textArray = text.Split(charDelimiter);
								// Rejoins a quoted field that contains commas before the field
								// count is checked.
								textArray = this.replaceSpecialCharacters(textArray, text);
								if (textArray.Length == 11)
								{
									successful = this.SetEmbroideryDesignData(categoryItemID, textArray);
								}
								else
								{
									successful = this.SetCategoryItemData(textArray);
									// The new category item is looked up by name alone within the
									// category, and later design rows are linked to whichever row
									// that lookup returns.
									categoryItemID = this.GetCategoryItem(currentCategoryID, textArray[0]);
								}
							}
						}
					}
					streamReader.Close();
					streamReader = null;
				}
			}
			return successful;
		}

		/// <summary>
		/// Returns the whole text of an existing file, or "" when the file does not exist.
		/// </summary>
		private string openFile(string filePath)
		{
			string fileText = "";
			if (IsExistingFile(filePath))
			{
				FileInfo fileInfo = new FileInfo(filePath);
				StreamReader streamReader = fileInfo.OpenText();
				fileText = streamReader.ReadToEnd();
				streamReader.Close();
				streamReader = null;

			}
			return fileText;
		}

		private bool saveFile(string filePath, string fileText, bool encrypt)
		{
			bool successful = true;
			return successful;
		}

		public bool IsExistingFile(string filePath)
		{
			bool isExistingFile = false;
			FileFunctions fileFunctions = new FileFunctions();
			isExistingFile = fileFunctions.IsExistingFile(filePath);
			fileFunctions = null;
			return isExistingFile;
		}

		public bool IsExistingFolder(string filePath)
		{
			bool isExistingFolder = false;
			FolderFunctions folderFunctions = new FolderFunctions();
			isExistingFolder = folderFunctions.IsExistingDirectory(filePath);
			folderFunctions = null;
			return isExistingFolder;
		}

		/// <summary>
		/// GetExtension lower-cases the extension, and it is upper-cased again to compare with the
		/// enum names; for example "list.Txt" gives "txt", then "TXT", which matches.
		/// </summary>
		public bool IsLegalFileExtension(string filePath)
		{
			bool isLegalFileExtension = false;

			string extension = GetExtension(filePath).ToUpper();
			string csvExtension = System.Enum.GetName(typeof(FileExtension), FileExtension.CSV);
			string txtExtension = System.Enum.GetName(typeof(FileExtension), FileExtension.TXT);

			if (extension == csvExtension || extension == txtExtension)
			{
				isLegalFileExtension = true;
			}

			return isLegalFileExtension;
		}

		/// <summary>
		/// Returns the text after the last "/" or, only when there is none, after the last "\". For
		/// example "C:\a\b.pes" gives "b.pes", and a bare "b.pes" gives "".
		/// </summary>
		public string GetFileName(string filePath)
		{
			string fileName = "";
			if (filePath != "")
			{
				int protocolPosition = filePath.LastIndexOf("/");
				if (protocolPosition == -1)
				{
					protocolPosition = filePath.LastIndexOf(@"\");
				}
				if (protocolPosition >= 0)
				{
					fileName = filePath.Substring(protocolPosition+1);
				}
			}
			return fileName;
		}

		/// <summary>
		/// Returns the lower-cased text after the last dot, without the dot. For example "A.B.PES"
		/// gives "pes", and a name with no dot gives "".
		/// </summary>
		public string GetExtension(string filePath)
		{
			string extension = "";
			if (filePath != "")
			{
				int extPosition = filePath.LastIndexOf(".");
				if (extPosition >= 0)
				{
					extension = filePath.Substring(extPosition+1).ToLower();
				}
			}
			return extension;
		}

		/// <summary>
		/// Chooses the parser type from the extension and the file's content, defaulting to
		/// TabDelimited; a missing or empty file also gives TabDelimited. Here the tab delimiter is
		/// the two-character text backslash-t, not a tab character. A .csv file with no comma
		/// becomes TabDelimited, and a .txt file without that text becomes CSV. Example: a .txt
		/// file containing only "x,y" gives CSV. Each getDelimiter call also resets charDelimiter.
		/// </summary>
		public FileType GetFileType(string filePath, string extension)
		{
			FileType fileType = FileType.TabDelimited;
			string delimiter = getDelimiter(fileType);
			string fileText = openFile(filePath);
			if (fileText != "")
			{
				if (extension.ToLower() == "csv")
				{
					fileType = FileType.CSV;
					delimiter = this.getDelimiter(fileType);
					if (fileText.IndexOf(delimiter) == -1)
					{
						fileType = FileType.TabDelimited;
					}
				}
				else if (extension.ToLower() == "txt")
				{
					if (fileText.IndexOf(delimiter) == -1)
					{
						fileType = FileType.CSV;
					}
				}
			}
			return fileType;
		}

		/// <summary>
		/// Replaces the extension with the one for fileType; for example "C:\d\list.csv" with
		/// TabDelimited gives "C:\d\list.txt". The path must contain a dot, since Substring with an
		/// end of -1 throws ArgumentOutOfRangeException.
		/// </summary>
		private string formatFilePath(string filePath, FileType fileType)
		{
			string newFilePath = "";
			int extPosition = filePath.LastIndexOf(".");
			string newExt = getNewExtension(fileType);

			newFilePath = filePath.Substring(0, extPosition) + newExt;

			return newFilePath;
		}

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
		/// Counts every line, empty ones included.
		/// </summary>
		private int getNumberOfRowsInFile(string filePath)
		{
			int numberOfRows = 0;

			FileInfo fileInfo = new FileInfo(filePath);
			StreamReader streamReader = fileInfo.OpenText();
			while (!streamReader.EndOfStream)
			{
				string text = streamReader.ReadLine();
				numberOfRows++;
			}
			streamReader.Close();
			streamReader = null;

			return numberOfRows;
		}

		/// <summary>
		/// Loads category items for currentCategoryID, category links for currentModuleID and
		/// designs through LoadWithoutPics, and keeps each DAO's userDataTable. Tables passed to
		/// the constructor are replaced. It returns true whenever the DAO calls return.
		/// </summary>
		private bool setDataTables()
		{
			bool successful = false;

			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems categoryItemsDAO =
				 new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems();
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItemsDAO =
				 new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems();
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs designsDAO =
				 new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();

			categoryItemsDataTable = categoryItemsDAO.LoadByCategory(currentCategoryID);
			userCategoryItemsDataTable = categoryItemsDAO.userDataTable;
			moduleItemCategoryItemsDataTable = moduleItemCategoryItemsDAO.LoadByModule(currentModuleID);
			userModuleItemCategoryItemsDataTable = moduleItemCategoryItemsDAO.userDataTable;
			designsDataTable = designsDAO.LoadWithoutPics();
			userDesignsDataTable = designsDAO.userDataTable;

			categoryItemsDAO = null;
			moduleItemCategoryItemsDAO = null;
			designsDAO = null;

			successful = true;

			return successful;
		}

		/// <summary>
		/// Returns a comma for CSV or the two-character text backslash-t for TabDelimited. It also
		/// overwrites the charDelimiter field with the characters of the returned string, which
		/// changes how later Splits divide text.
		/// </summary>
		private string getDelimiter(FileType fileType)
		{
			string delimiter = "";
			switch (fileType)
			{
				case FileType.CSV:
					delimiter = ",";
					break;
				case FileType.TabDelimited:
					delimiter = @"\t";
					break;
			}
			charDelimiter = delimiter.ToCharArray();
			return delimiter;
		}

		/// <summary>
		/// Resets the bar to its minimum with the given range and step, and shows the description;
		/// either control may be null.
		/// </summary>
		private void InitializeProgressBar(string description, Int32 minimum, Int32 maximum, Int32 step)
		{
			if (progressBar != null)
			{
				progressBar.Minimum = minimum;
				progressBar.Maximum = maximum;
				progressBar.Value	= minimum;
				progressBar.Step	= step;
				progressBar.BringToFront();
			}
			if (labelCurrentProcess != null)
			{
				labelCurrentProcess.Text = description;
			}
		}

		/// <summary>
		/// Advances one step and shows the description. When the bar is full it first drops back to
		/// its minimum, so long imports cycle the bar rather than stall; with 0..100 and step 1,
		/// the 101st call shows 1. Once a bar is set, labelCurrentProcess is used without a null
		/// check. DoEvents runs even without a bar: it pumps the message loop so the UI repaints
		/// during an import on the UI thread, and it also lets user input be handled mid-import.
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
		/// Fills the bar and clears the label at the end of ImportEmbroideryDesigns.
		/// </summary>
		private void TerminateProgressBar()
		{
			if (progressBar != null)
			{
				progressBar.Value	= progressBar.Maximum;
			}
			if (labelCurrentProcess != null)
			{
				labelCurrentProcess.Text = "";
			}
		}

		/// <summary>
		/// True when Convert.ToInt32 accepts the text. Null counts as a number (it converts to 0),
		/// while "", "12.5" and values outside the int range throw and give false.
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

		#endregion

		#region Embroidery Designs

		/// <summary>
		/// Runs ProcessFolder on each immediate subfolder and returns the last result, so a folder
		/// with no subfolders gives false.
		/// </summary>
		public bool LoadEmbroideryDesignsFromFolder(DirectoryInfo directoryInfo)
		{
			bool successful = false;
			foreach (DirectoryInfo existingDirectoryInfo in directoryInfo.GetDirectories())
			{
				successful = this.ProcessFolder(existingDirectoryInfo);
			}
			return successful;
		}

		/// <summary>
		/// Loads only the files directly in path, with the bar resized to their count. Each file
		/// goes through LoadEmbroideryDesign, which skips unselected formats, so the returned value
		/// is that of the last file. Save runs even when the folder does not exist.
		/// </summary>
		public bool LoadEmbroideryDesignsFromPath(string path, int categoryItemID)
		{
			bool successful = false;

			if (IsExistingFolder(path))
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(path);
				int totalFiles = directoryInfo.GetFiles("*.*").Length;
				this.InitializeProgressBar("Importing Embroidery Designs from " + path + "...", 0, totalFiles, 1);
				foreach (FileInfo fileInfo in directoryInfo.GetFiles("*.*"))
				{
					successful = LoadEmbroideryDesign(fileInfo.FullName, categoryItemID);
				}
			}
			this.Save();
			return successful;
		}

		/// <summary>
		/// Adds one design row for a file in a selected format, with zero sizes and
		/// needsToBeImported set, and links it to categoryItemID. Measurement comes from the module
		/// preference, lower-cased. A file already present by location is not re-added or linked
		/// here; its needs-to-be-imported field is set to 1 only when its embedded image is empty.
		/// It returns true only for a newly added design; existing or unselected files give false.
		/// </summary>
		public bool LoadEmbroideryDesign(string filePath, int categoryItemID)
		{
			bool successful = false;

			string name = Path.GetFileNameWithoutExtension(filePath);
			string fileLocation = filePath;
			int stitchCount = 0;
			decimal designSize_Width = 0;
			decimal designSize_Height = 0;
			string designSize_Measurement = "";
			string designedBy = "";
			string companyName = "";
			int ratingID = 0;
			string embeddedImage = "";
			string description = "";
			bool needsToBeImported = true;
			string fileImagePath = "";
			string fileExtension = Path.GetExtension(filePath);
			bool isSelectedExtension = IsSelectedExtension(fileExtension);
			if (isSelectedExtension)
			{
				if (currentModule != null)
				{
					if (currentModule.modulePreference != null)
					{
						designSize_Measurement = currentModule.modulePreference.Measurement.ToString().ToLower();
					}
				}

				if (!this.isValidImage(embeddedImage))
				{
					fileImagePath = "";
					embeddedImage = "";
				}

				// Duplicate detection is by exact file location in designsDataTable.
				DataRow embroideryDesignRow = GetEmbroideryDesign(filePath);
				if (embroideryDesignRow == null)
				{
					this.embroideryDesignCount++;
					UpdateProgressBar("Adding " + name + " from " + fileLocation + " ... " + Environment.NewLine + "Embroidery Design #" + this.embroideryDesignCount);
					successful = AddEmbroideryDesign(name, fileLocation, stitchCount, designSize_Width,
						designSize_Height, designSize_Measurement, designedBy, companyName, ratingID, embeddedImage,
						description, needsToBeImported);

					if (successful)
					{
						// The ID is read back from the table just updated; 0 means no row was
						// found, and then no link is added.
						int designID = FindEmbroideryDesign(fileLocation);
						if (designID != 0)
						{
							successful = AddModuleItemCategoryItem(designID, categoryItemID);
						}
					}
					// Saving after each new design writes it, its link and any new category items
					// immediately, rather than at the end of the import.
					this.Save();
				}
				else
				{
					Designs embroideryDesigns = new Designs();
					string embeddedImage1 = embroideryDesignRow[embroideryDesigns.FIELD_DESIGNEMBEDDEDIMAGE].ToString();
					if (string.IsNullOrEmpty(embeddedImage1))
					{
						embroideryDesignRow[embroideryDesigns.FIELD_DESIGNNEEDSTOBEIMPORTED] = 1;
						this.Save();
					}
				}
			}
			return successful;
		}

		/// <summary>
		/// Finds or creates the folder's category item from its full path and loads the folder's
		/// own files. If it has subfolders, it recurses into them and then loads its own files a
		/// second time; that pass finds the rows already present, so it adds nothing and can only
		/// set the needs-to-be-imported flag. Example for Root\A\B: item A, files of A, item B
		/// under A, files of B, then files of A again. It returns true for any non-null folder.
		/// </summary>
		public bool ProcessFolder(DirectoryInfo directoryInfo)
		{
			bool successful = false;
			DirectoryInfo newDirectoryInfo = directoryInfo;
			if (newDirectoryInfo != null)
			{
				string name = directoryInfo.Name;
				string fullPath = directoryInfo.FullName;
				int categoryItemID = SetCategoryItems(name, fullPath);

				successful = LoadEmbroideryDesignsFromPath(fullPath, categoryItemID);
				if (directoryInfo.GetDirectories().Length > 0)
				{
					LoadEmbroideryDesignsFromFolder(directoryInfo);
					LoadEmbroideryDesignsFromPath(fullPath, categoryItemID);
				}
				successful = true;
			}
			this.Save();
			return successful;
		}

		/// <summary>
		/// Resolves the category item for the last path segment, creating it when needed. If that
		/// segment already has an ID, that ID is returned. Otherwise an item named name is added
		/// under the ID of the second-to-last segment (0, meaning top level, when missing), and the
		/// path is resolved again. Example: "C:\Root\A\B" with A known as 7 and B missing adds B
		/// under 7 and returns B's new ID. It returns 0 for an empty path, a failed add or a failed
		/// re-lookup.
		/// </summary>
		public int SetCategoryItems(string name, string fullPath)
		{
			int categoryItemID = 0;

			if (!string.IsNullOrEmpty(fullPath))
			{
				string[,] categoryItemFamilyIDs = GetCategoryItemFamilyIDs(currentCategoryID, fullPath);
				int parentCategoryItemID = 0;
				if (categoryItemFamilyIDs.GetLength(0) >= 1)
				{
					parentCategoryItemID = System.Convert.ToInt32(categoryItemFamilyIDs[categoryItemFamilyIDs.GetLength(0) - 1,1]);
				}
				int grandParentCategoryItemID = 0;
				if (categoryItemFamilyIDs.GetLength(0) >= 2)
				{
					grandParentCategoryItemID = System.Convert.ToInt32(categoryItemFamilyIDs[categoryItemFamilyIDs.GetLength(0) - 2,1]);
				}
				if (parentCategoryItemID == 0)
				{
					UpdateProgressBar("Adding " + name + " ... ");
					string description = "";
					string imageFileName = "";
					string embeddedImage = "";
					bool successful = AddCategoryItem(name, description, imageFileName, embeddedImage, grandParentCategoryItemID);
					if (successful)
					{
						string[,] newCategoryItemFamilyIDs = GetCategoryItemFamilyIDs(currentCategoryID, fullPath);
						categoryItemID = 0;
						if (newCategoryItemFamilyIDs.GetLength(0) >= 1)
						{
							categoryItemID = System.Convert.ToInt32(newCategoryItemFamilyIDs[newCategoryItemFamilyIDs.GetLength(0) - 1,1]);
						}
					}
				}
				else
				{
					categoryItemID = parentCategoryItemID;
				}
			}
			return categoryItemID;
		}

		#endregion

		#region Categories / Category Items

		/// <summary>
		/// Returns the ID of the category with this name, or 0; the categories table is loaded once
		/// and reused.
		/// </summary>
		public int GetCategoryID(string categoryName)
		{
			int categoryID = 0;
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Categories categoriesDAO = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Categories();
			if (categoriesDataTable == null)
			{
				categoriesDataTable = categoriesDAO.Load();
			}
			DataRow rowCategory = categoriesDAO.Find(categoriesDataTable, categoryName);
			if (rowCategory != null)
			{
				categoryID = System.Convert.ToInt32(rowCategory[categoriesDAO.FIELD_CATEGORYID].ToString());
			}

			rowCategory = null;
			categoriesDAO = null;

			return categoryID;
		}

		/// <summary>
		/// Looks up the parent by name within currentCategoryID, whatever that parent's own parent
		/// is; an unknown or empty name gives 0, so the item goes to the top level.
		/// </summary>
		public bool AddCategoryItem(string name, string description, string imageFileName, string embeddedImage,
			string parentName)
		{
			bool successful = false;
			int categoryItemParentID = this.GetCategoryItem(currentCategoryID, parentName);

			successful = this.AddCategoryItem(name, description, imageFileName, embeddedImage, categoryItemParentID);

			return successful;
		}

		/// <summary>
		/// Adds the item under categoryItemParentID unless that parent already holds one of this
		/// name, and returns true in every path. The existence check runs before currentCategoryID
		/// is re-resolved from "Designs", so with a zero category the first check searches category
		/// 0. FindByParent then checks again against the resolved category before adding.
		/// </summary>
		public bool AddCategoryItem(string name, string description, string imageFileName, string embeddedImage,
			int categoryItemParentID)
		{
			bool successful = false;
			if (!this.CategoryItemExists(categoryItemParentID, name))
			{
				if (currentCategoryID == 0)
				{
					currentCategoryID = this.GetCategoryID("Designs");
				}

				CategoryItems categoryItemsDAO = new CategoryItems();
				DataRow rowCategoryItem = categoryItemsDAO.FindByParent(this.categoryItemsDataTable,
					currentCategoryID, categoryItemParentID, name);
				if (rowCategoryItem == null)
				{
					categoryItemsDAO.Add(this.categoryItemsDataTable, currentCategoryID, name, description,
						categoryItemParentID, DateTime.Now, imageFileName, embeddedImage);
					if (categoryItemsDataTable == null)
					{
						categoryItemsDataTable = categoryItemsDAO.currentDataTable;
					}
					if (userCategoryItemsDataTable == null)
					{
						userCategoryItemsDataTable = categoryItemsDAO.userDataTable;
					}
				}

				categoryItemsDAO = null;
				successful = true;
			}
			else
			{
				successful = true;
			}

			return successful;
		}

		/// <summary>
		/// Returns the name for the ID, or "" when not found.
		/// </summary>
		public string FindCategoryItem(int categoryItemID)
		{
			string categoryItemName = "";
			CategoryItems categoryItemsDAO = new CategoryItems();
			DataRow rowCategoryItem = categoryItemsDAO.Find(categoryItemsDataTable, categoryItemID);
			if (rowCategoryItem != null)
			{
				categoryItemName = rowCategoryItem[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString();
			}
			if (categoryItemsDataTable == null)
			{
				categoryItemsDataTable = categoryItemsDAO.currentDataTable;
			}
			if (userCategoryItemsDataTable == null)
			{
				userCategoryItemsDataTable = categoryItemsDAO.userDataTable;
			}

			categoryItemsDAO = null;

			return categoryItemName;
		}

		/// <summary>
		/// Returns the ID for the name, or 0 when not found.
		/// </summary>
		public int FindCategoryItem(string categoryItemName)
		{
			int categoryItemID = 0;
			CategoryItems categoryItemsDAO = new CategoryItems();
			DataRow rowCategoryItem = categoryItemsDAO.Find(categoryItemsDataTable, categoryItemName);
			if (rowCategoryItem != null)
			{
				categoryItemID = System.Convert.ToInt32(rowCategoryItem[categoryItemsDAO.FIELD_CATEGORYITEMID].ToString());
			}
			if (categoryItemsDataTable == null)
			{
				categoryItemsDataTable = categoryItemsDAO.currentDataTable;
			}
			if (userCategoryItemsDataTable == null)
			{
				userCategoryItemsDataTable = categoryItemsDAO.userDataTable;
			}

			categoryItemsDAO = null;

			return categoryItemID;
		}

		/// <summary>
		/// True when an item of this name exists anywhere in the current category.
		/// </summary>
		public bool CategoryItemExists(string name)
		{
			bool bResult = false;

			int categoryItemID = 0;
			categoryItemID = GetCategoryItem(currentCategoryID, name);
			if (categoryItemID > 0)
			{
				bResult = true;
			}

			return bResult;
		}

		/// <summary>
		/// True only when the name exists directly under the given parent.
		/// </summary>
		public bool CategoryItemExists(int categoryItemParentID, string name)
		{
			bool bResult = false;

			int categoryItemID = 0;
			categoryItemID = GetCategoryItem(currentCategoryID, categoryItemParentID, name);
			if (categoryItemID > 0)
			{
				bResult = true;
			}

			return bResult;
		}

		/// <summary>
		/// Matches by name within the category, whatever the parent; when the name occurs under
		/// several parents, the DAO's Find decides which row is returned.
		/// </summary>
		public int GetCategoryItem(int categoryID, string categoryItemName)
		{
			int categoryID1 = 0;
			CategoryItems categoryItemsDAO = new CategoryItems();
			DataRow rowCategoryItem = categoryItemsDAO.Find(categoryItemsDataTable, categoryID, categoryItemName);
			if (rowCategoryItem != null)
			{
				categoryID1 = System.Convert.ToInt32(rowCategoryItem[categoryItemsDAO.FIELD_CATEGORYITEMID].ToString());
			}

			rowCategoryItem = null;
			categoryItemsDAO = null;

			return categoryID1;
		}

		/// <summary>
		/// Resolves three levels in turn; a missing level yields parent ID 0, so the next name is
		/// then searched at the top level.
		/// </summary>
		public int GetCategoryItem(int categoryID, string categoryItemGrandParentName,
			string categoryItemParentName, string categoryItemName)
		{
			int categoryItemID = 0;

			int categoryItemGrandParentID = GetCategoryItem(categoryID, categoryItemGrandParentName);
			int categoryItemParentID = GetCategoryItem(categoryID, categoryItemGrandParentID, categoryItemParentName);
			categoryItemID = GetCategoryItem(categoryID, categoryItemParentID, categoryItemName);

			return categoryItemID;
		}

		/// <summary>
		/// Resolves the parent by name, then the child under it.
		/// </summary>
		public int GetCategoryItem(int categoryID, string categoryItemParentName, string categoryItemName)
		{
			int categoryItemID = 0;

			int categoryItemParentID = GetCategoryItem(categoryID, categoryItemParentName);
			categoryItemID = GetCategoryItem(categoryID, categoryItemParentID, categoryItemName);

			return categoryItemID;

		}

		/// <summary>
		/// Matches name and direct parent; returns 0 when no row exists.
		/// </summary>
		public int GetCategoryItem(int categoryID, int categoryItemParentID, string categoryItemName)
		{
			int categoryItemID = 0;
			CategoryItems categoryItemsDAO = new CategoryItems();
			DataRow rowCategoryItem = categoryItemsDAO.FindByParent(categoryItemsDataTable, categoryID, categoryItemParentID, categoryItemName);
			if (rowCategoryItem != null)
			{
				categoryItemID = System.Convert.ToInt32(rowCategoryItem[categoryItemsDAO.FIELD_CATEGORYITEMID].ToString());
			}

			rowCategoryItem = null;
			categoryItemsDAO = null;

			return categoryItemID;
		}

		/// <summary>
		/// Returns the ID of the second-to-last path segment, or 0 when that segment is unknown or
		/// the path has fewer than two segments; for "C:\Root\A" that is Root's ID.
		/// </summary>
		public int GetCategoryItemParentID(int categoryID, string fullPath)
		{
			int parentID = 0;
			string[,] categoryItemFamilyIDs = GetCategoryItemFamilyIDs(categoryID, fullPath);
			if (categoryItemFamilyIDs.GetLength(0) >= 2)
			{
				parentID = System.Convert.ToInt32(categoryItemFamilyIDs[categoryItemFamilyIDs.GetLength(0) - 2,1]);
			}
			return parentID;
		}

		/// <summary>
		/// Splits the path on backslashes only and returns one row per segment: [i,0] holds the
		/// name and [i,1] its category item ID as text, with "0" when unknown. Each known segment
		/// becomes the parent for the next lookup, an unknown one leaves the parent unchanged, and
		/// segments containing ":" (drive letters) are not looked up. An empty path gives a 0-by-0
		/// array. Example: "C:\Root\A" with only A known at the top level gives C: "0", Root "0", A
		/// its ID.
		/// </summary>
		public string[,] GetCategoryItemFamilyIDs(int categoryID, string fullPath)
		{
			string[,] categoryItemFamilyIDs = new string[0,0];
			if (string.IsNullOrEmpty(fullPath)) return categoryItemFamilyIDs;
			CategoryItems categoryItemsDAO = new CategoryItems();
			string[] stringArray = fullPath.Split('\\');
			categoryItemFamilyIDs = new string[stringArray.Length, 2];
			int parentID = 0;
			int stringArrayCtr = 0;
			foreach (string value in stringArray)
			{
				categoryItemFamilyIDs[stringArrayCtr, 0] = value;
				categoryItemFamilyIDs[stringArrayCtr, 1] = "0";
				if (!value.Contains(":"))
				{
					DataRow rowCategoryItem = categoryItemsDAO.FindByParent(categoryItemsDataTable, categoryID, parentID, value);
					if (rowCategoryItem != null)
					{
						categoryItemFamilyIDs[stringArrayCtr, 1] = rowCategoryItem[categoryItemsDAO.FIELD_CATEGORYITEMID].ToString();
						parentID = System.Convert.ToInt32(rowCategoryItem[categoryItemsDAO.FIELD_CATEGORYITEMID].ToString());
					}
				}
				stringArrayCtr++;
			}

			categoryItemsDAO = null;
			return categoryItemFamilyIDs;
		}

		/// <summary>
		/// Column layout of a category row: 0 name, 2 description, 4 parent name, 5 image file
		/// name, 6 embedded image; columns 1 and 3 are not read, and missing columns stay "".
		/// </summary>
		public bool SetCategoryItemData(string[] textArray)
		{
			bool successful = false;

			string name = "";
			if (textArray.Length > 0)
			{
				name = textArray[0];
			}
			string description = "";
			if (textArray.Length > 2)
			{
				description = textArray[2];
			}
			string categoryTreeID = "";
			if (textArray.Length > 4)
			{
				categoryTreeID = textArray[4];
			}
			string imageFileName = "";
			if (textArray.Length > 5)
			{
				imageFileName = textArray[5];
			}
			string embeddedImage = "";
			if (textArray.Length > 6)
			{
				embeddedImage = textArray[6];
			}

			UpdateProgressBar("Adding the " + name + " category ... ");
			successful = this.AddCategoryItem(name, description, imageFileName, embeddedImage, categoryTreeID);

			return successful;
		}

		#endregion

		#region Chart Types

		/// <summary>
		/// Returns the chart type's ID, or 0; the table is loaded once and cached.
		/// </summary>
		public int GetChartTypeID(string chartTypeName)
		{
			int chartTypeID = 0;
			QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO.ChartTypes chartTypesDAO = new QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO.ChartTypes();
			if (chartTypesDataTable == null)
			{
				chartTypesDataTable = chartTypesDAO.Load();
			}
			DataRow rowChartType = chartTypesDAO.Find(chartTypesDataTable, chartTypeName);
			if (rowChartType != null)
			{
				chartTypeID = System.Convert.ToInt32(rowChartType[chartTypesDAO.FIELD_CHARTTYPEID].ToString());
			}

			rowChartType = null;
			chartTypesDAO = null;

			return chartTypeID;
		}

		#endregion

		#region Keywords

		/// <summary>
		/// Returns the keyword's ID, or 0 for an unknown keyword; the table is loaded once and
		/// cached.
		/// </summary>
		public int GetKeywordID(string keywordName)
		{
			int keywordID = 0;
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Keywords keywordsDAO = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Keywords();
			if (keywordsDataTable == null)
			{
				keywordsDataTable = keywordsDAO.Load();
			}
			DataRow rowKeyword = keywordsDAO.Find(keywordsDataTable, keywordName);
			if (rowKeyword != null)
			{
				keywordID = System.Convert.ToInt32(rowKeyword[keywordsDAO.FIELD_KEYWORDID].ToString());
			}

			rowKeyword = null;
			keywordsDAO = null;

			return keywordID;
		}

		#endregion

		#region Embroidery Design

		/// <summary>
		/// Copies the model's name, location, stitch count, size, measurement, company and image;
		/// designer, rating and description are fixed as empty or 0, and the design is flagged to
		/// be imported.
		/// </summary>
		public bool AddEmbroideryDesign(QuanoLix.easySuite.ConfigDAO.EmbroideryDesignModel embroideryDesign)
		{
			string designedBy = "";
			int ratingID = 0;
			string description = "";
			bool needsToBeImported = true;
			bool successful = AddEmbroideryDesign(embroideryDesign.EmbroideryDesignName,
				embroideryDesign.EmbroideryDesignFileLocation, embroideryDesign.EmbroideryDesignStitchCount,
				embroideryDesign.EmbroideryDesignDesignSize_Width, embroideryDesign.EmbroideryDesignDesignSize_Height,
				embroideryDesign.EmbroideryDesignDesignSize_Measurement, designedBy,
				embroideryDesign.EmbroideryDesignCompanyName, ratingID,
				embroideryDesign.EmbroideryDesignEmbeddedImage, description, needsToBeImported);
			return successful;
		}

		/// <summary>
		/// The name comes from removing every occurrence of the extension text, so "rose.pes.pes"
		/// gives "rose". Sizes and counts are zero and the design is flagged to be imported.
		/// </summary>
		public bool AddEmbroideryDesign(FileInfo embroideryDesignFile)
		{
			string name = embroideryDesignFile.Name.Replace(embroideryDesignFile.Extension, "");
			string fileLocation = embroideryDesignFile.FullName;
			int stitchCount = 0;
			decimal designSize_Width = 0;
			decimal designSize_Height = 0;
			string designSize_Measurement = "";
			string designedBy = "";
			string companyName = "";
			int ratingID = 0;
			string embeddedImage = "";
			string description = "";
			bool needsToBeImported = true;

			bool successful = AddEmbroideryDesign(name, fileLocation, stitchCount, designSize_Width, designSize_Height,
				designSize_Measurement, designedBy, companyName, ratingID, embeddedImage, description, needsToBeImported);
			return successful;
		}

		/// <summary>
		/// Adds a row unless one with the same file location is already in designsDataTable, then
		/// adopts the DAO's currentDataTable as the designs table. It returns true whether or not a
		/// row was added.
		/// </summary>
		public bool AddEmbroideryDesign(string name, string filelocation, int stitchCount, decimal designSize_Width, decimal designSize_Height,
			string designSize_Measurement, string designedBy, string companyName, int ratingID, string embeddedImage,
			string description, bool needsToBeImported)
		{
			bool successful = false;
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs embroideryDesignsDAO = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
			DataRow embroideryDesignRow = this.GetEmbroideryDesign(filelocation);
			if (embroideryDesignRow == null)
			{
				successful = embroideryDesignsDAO.Add(this.designsDataTable, name, filelocation, stitchCount,
					designSize_Width, designSize_Height, designSize_Measurement, designedBy, companyName,
					ratingID, embeddedImage, description, needsToBeImported);
				this.designsDataTable = embroideryDesignsDAO.currentDataTable;
				successful = true;
			}
			else
			{
				successful = true;
			}

			embroideryDesignsDAO = null;

			return successful;
		}

		/// <summary>
		/// Uses the DAO's one-argument FindByFileLocation rather than the cached designsDataTable;
		/// returns 0 when not found.
		/// </summary>
		public int GetDesignID(string designFileLocation)
		{
			int designID = 0;
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs designsDAO = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
			DataRow designRow = designsDAO.FindByFileLocation(designFileLocation);
			if (designRow != null)
			{
				designID = System.Convert.ToInt32(designRow[designsDAO.FIELD_DESIGNID].ToString());
			}

			designRow = null;
			designsDAO = null;

			return designID;
		}

		/// <summary>
		/// When the found row's embedded image is empty, the design is loaded again through
		/// Load(designID) and the image is read from that row. If the reload returns no rows, the
		/// original (empty) value is returned, and an unknown ID gives "".
		/// </summary>
		public string GetEmbeddedImage(int designID)
		{
			string embeddedImage = "";
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs designsDAO = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
			DataRow designRow = designsDAO.Find(designID);
			if (designRow != null)
			{
				if (designRow[designsDAO.FIELD_DESIGNEMBEDDEDIMAGE].ToString() == "")
				{
					DataTable designsDataTable = designsDAO.Load(designID);
					if (designsDataTable != null && designsDataTable.Rows.Count > 0)
					{
						designRow = designsDataTable.Rows[0];
					}
				}
				embeddedImage = designRow[designsDAO.FIELD_DESIGNEMBEDDEDIMAGE].ToString();
			}
			designRow = null;
			designsDAO = null;
			return embeddedImage;
		}

		/// <summary>
		/// Returns the ID of the row at this file location, or 0, and adopts the row's table when
		/// none is cached.
		/// </summary>
		public int FindEmbroideryDesign(string embroideryDesignFileLocation)
		{
			int embroideryDesignID = 0;
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs embroideryDesignsDAO = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
			DataRow embroideryDesignRow = embroideryDesignsDAO.FindByFileLocation(designsDataTable, embroideryDesignFileLocation);
			if (embroideryDesignRow != null)
			{
				embroideryDesignID = System.Convert.ToInt32(embroideryDesignRow[embroideryDesignsDAO.FIELD_DESIGNID].ToString());
				if (designsDataTable == null)
				{
					designsDataTable = embroideryDesignRow.Table;
				}
				if (userDesignsDataTable == null)
				{
					userDesignsDataTable = embroideryDesignsDAO.userDataTable;
				}
			}

			embroideryDesignsDAO = null;

			return embroideryDesignID;
		}

		/// <summary>
		/// Returns the ID of the first design linked to the category item whose name matches
		/// exactly, case included, or 0.
		/// </summary>
		public int FindEmbroideryDesign(int categoryItemID, string embroideryDesignName)
		{
			int embroideryDesignID = 0;
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs embroideryDesignsDAO = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
			DataRow[] moduleItemRows = embroideryDesignsDAO.FindByCategoryItem(designsDataTable, categoryItemID);
			if (moduleItemRows != null)
			{
				if (moduleItemRows.Length > 0)
				{
					foreach (DataRow rowEmbroideryDesign in moduleItemRows)
					{
						string currentEmbroideryDesignName = rowEmbroideryDesign[embroideryDesignsDAO.FIELD_DESIGNNAME].ToString();
						if (currentEmbroideryDesignName == embroideryDesignName)
						{
							embroideryDesignID = System.Convert.ToInt32(rowEmbroideryDesign[embroideryDesignsDAO.FIELD_DESIGNID].ToString());
							break;
						}
					}
				}
			}
			embroideryDesignsDAO = null;

			return embroideryDesignID;
		}

		/// <summary>
		/// Returns the row at this file location, or null.
		/// </summary>
		public DataRow GetEmbroideryDesign(string embroideryDesignFileLocation)
		{
			DataRow embroideryDesignRow = null;
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs embroideryDesignsDAO = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
			embroideryDesignRow = embroideryDesignsDAO.FindByFileLocation(designsDataTable, embroideryDesignFileLocation);
			if (embroideryDesignRow != null)
			{
				if (designsDataTable == null)
				{
					designsDataTable = embroideryDesignRow.Table;
				}
				if (userDesignsDataTable == null)
				{
					userDesignsDataTable = embroideryDesignsDAO.userDataTable;
				}
			}

			embroideryDesignsDAO = null;

			return embroideryDesignRow;
		}

		/// <summary>
		/// Among rows at this location, returns the first whose linked category item field parses
		/// as an integer equal to categoryItemID. A DBNull field gives "", which fails isNumber and
		/// is skipped.
		/// </summary>
		public DataRow GetEmbroideryDesign(int categoryItemID, string embroideryDesignFileLocation)
		{
			DataRow embroideryDesignRow = null;
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs embroideryDesignsDAO = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
			DataRow[] embroideryDesignRows = embroideryDesignsDAO.FindAllByFileLocation(designsDataTable, embroideryDesignFileLocation);
			if (embroideryDesignRows != null && embroideryDesignRows.Length > 0)
			{
				if (designsDataTable == null)
				{
					designsDataTable = embroideryDesignRows[0].Table;
				}
				if (userDesignsDataTable == null)
				{
					userDesignsDataTable = embroideryDesignsDAO.userDataTable;
				}
				foreach (DataRow tempEmbroideryDesignRow in embroideryDesignRows)
				{
					if (this.isNumber(tempEmbroideryDesignRow[embroideryDesignsDAO.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString()))
					{
						if (System.Convert.ToInt32(tempEmbroideryDesignRow[embroideryDesignsDAO.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString()) == categoryItemID)
						{
							embroideryDesignRow = tempEmbroideryDesignRow;
							break;
						}
					}
				}
			}

			embroideryDesignsDAO = null;

			return embroideryDesignRow;
		}

		/// <summary>
		/// True when a design with this file location is in designsDataTable.
		/// </summary>
		public bool EmbroideryDesignExists(string embroideryDesignFileLocation)
		{
			bool bResult = false;

			int embroideryDesignID = 0;
			embroideryDesignID = FindEmbroideryDesign(embroideryDesignFileLocation);
			if (embroideryDesignID > 0)
			{
				bResult = true;
			}

			return bResult;
		}

		public bool EmbroideryDesignExists(int categoryItemID, string embroideryDesignFileLocation)
		{
			bool bResult = false;

			int embroideryDesignID = 0;
			embroideryDesignID = FindEmbroideryDesign(embroideryDesignFileLocation);
			if (embroideryDesignID > 0)
			{
				bResult = true;
			}

			return bResult;
		}

		/// <summary>
		/// Column layout of a design row: 0 name, 1 file location, 2 stitch count, 3 width, 4
		/// height, 5 measurement, 6 designer, 7 company, 8 description, 9 rating name, 10 embedded
		/// image, 11 keywords. Numeric columns that fail isNumber stay 0, and the measurement is
		/// kept only when it parses as an integer. The design is added if new, then linked to
		/// categoryItemID and given keywords. The returned value is that of the keyword step.
		/// </summary>
		public bool SetEmbroideryDesignData(int categoryItemID, string[] textArray)
		{
			bool successful = false;

			string embroideryDesignName = "";
			string embroideryDesignFileLocation = "";
			int embroideryDesignStitchCount = 0;
			int embroideryDesignDesignSize_Width = 0;
			int embroideryDesignDesignSize_Height = 0;
			string embroideryDesignDesignSize_Measurement = "";
			string embroideryDesignDesignedBy = "";
			string embroideryDesignCompanyName = "";
			string currentRatingName = "";
			int currentRatingID = 0;
			string embroideryDesignEmbeddedImage = "";
			string embroideryDesignKeywords = "";
			string embroideryDesignKeywordsColumn = "";
			string description = "";
			bool needsToBeImported = false;

			if (textArray.Length > 0)
			{
				embroideryDesignName = textArray[0];
			}
			if (textArray.Length > 1)
			{
				embroideryDesignFileLocation = textArray[1];
			}
			if (textArray.Length > 2)
			{
				if (isNumber(textArray[2]))
				{
					embroideryDesignStitchCount = System.Convert.ToInt32(textArray[2]);
				}
			}
			if (textArray.Length > 3)
			{
				if (isNumber(textArray[3]))
				{
					embroideryDesignDesignSize_Width = System.Convert.ToInt32(textArray[3]);
				}
			}
			if (textArray.Length > 4)
			{
				if (isNumber(textArray[4]))
				{
					embroideryDesignDesignSize_Height = System.Convert.ToInt32(textArray[4]);
				}
			}
			if (textArray.Length > 5)
			{
				if (isNumber(textArray[5]))
				{
					embroideryDesignDesignSize_Measurement = textArray[5];
				}
			}
			if (textArray.Length > 6)
			{
				embroideryDesignDesignedBy = textArray[6];
			}
			if (textArray.Length > 7)
			{
				embroideryDesignCompanyName = textArray[7];
			}
			if (textArray.Length > 8)
			{
				description = textArray[8];
			}
			if (textArray.Length > 9)
			{
				currentRatingName = textArray[9];
				// An unknown rating name gives rating ID 0.
				currentRatingID = GetRatingID(currentRatingName);
			}
			if (textArray.Length > 10)
			{
				embroideryDesignEmbeddedImage = textArray[10];
			}
			if (textArray.Length > 11)
			{
				embroideryDesignKeywordsColumn = textArray[11];
			}

			needsToBeImported = true;

			UpdateProgressBar("Adding " + embroideryDesignName + " ... ");
			successful = this.AddEmbroideryDesign(embroideryDesignName, embroideryDesignFileLocation,
				embroideryDesignStitchCount, embroideryDesignDesignSize_Width, embroideryDesignDesignSize_Height,
				embroideryDesignDesignSize_Measurement, embroideryDesignDesignedBy, embroideryDesignCompanyName,
				currentRatingID, embroideryDesignEmbeddedImage, description, needsToBeImported);

			int embroideryDesignID = this.FindEmbroideryDesign(embroideryDesignFileLocation);

			successful = this.AddModuleItemCategoryItem(embroideryDesignID, categoryItemID);
			successful = this.AddModuleItemKeywords(embroideryDesignID, embroideryDesignKeywords);

			return successful;
		}

		/// <summary>
		/// Writes designsDataTable through the DAO's one-argument Save, where SaveDesigns uses the
		/// two-argument form.
		/// </summary>
		public bool SaveEmbroideryDesigns()
		{
			bool successful = false;
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs embroideryDesignsDAO = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
			embroideryDesignsDAO.Save(this.designsDataTable);
			embroideryDesignsDAO = null;
			return successful;
		}

		#endregion

		#region Module Item Category Items

		/// <summary>
		/// Adds a link between a design and a category item for currentModuleID unless one exists,
		/// and returns true in both cases.
		/// </summary>
		public bool AddModuleItemCategoryItem(int moduleItemID, int categoryItemID)
		{
			bool successful = false;
			if (!this.ModuleItemCategoryItemExists(moduleItemID, categoryItemID))
			{
				ModuleItemCategoryItems moduleItemCategoryItemsDAO = new ModuleItemCategoryItems();
				successful = moduleItemCategoryItemsDAO.Add(this.moduleItemCategoryItemsDataTable, categoryItemID, currentModuleID, moduleItemID);
				if (moduleItemCategoryItemsDataTable == null)
				{
					moduleItemCategoryItemsDataTable = moduleItemCategoryItemsDAO.currentDataTable;
				}
				if (userModuleItemCategoryItemsDataTable == null)
				{
					userModuleItemCategoryItemsDataTable = moduleItemCategoryItemsDAO.userDataTable;
				}

				moduleItemCategoryItemsDAO = null;
				successful = true;
			}
			else
			{
				successful = true;
			}

			return successful;
		}

		/// <summary>
		/// Returns the link's ID, or 0 when the design is not linked to that category item.
		/// </summary>
		public int FindModuleItemCategoryItem(int moduleItemID, int categoryItemID)
		{
			int moduleItemCategoryItemID = 0;
			ModuleItemCategoryItems moduleItemCategoryItemsDAO = new ModuleItemCategoryItems();
			DataRow rowModuleItemCategoryItem = moduleItemCategoryItemsDAO.Find(moduleItemCategoryItemsDataTable, moduleItemID, categoryItemID);
			if (rowModuleItemCategoryItem != null)
			{
				moduleItemCategoryItemID = System.Convert.ToInt32(rowModuleItemCategoryItem[moduleItemCategoryItemsDAO.FIELD_MODULEITEMCATEGORYITEMID].ToString());
			}
			if (moduleItemCategoryItemsDataTable == null)
			{
				moduleItemCategoryItemsDataTable = moduleItemCategoryItemsDAO.currentDataTable;
			}
			if (userModuleItemCategoryItemsDataTable == null)
			{
				userModuleItemCategoryItemsDataTable = moduleItemCategoryItemsDAO.userDataTable;
			}

			moduleItemCategoryItemsDAO = null;

			return moduleItemCategoryItemID;
		}

		public bool ModuleItemCategoryItemExists(int moduleItemID, int categoryItemID)
		{
			bool bResult = false;

			int moduleItemCategoryItemID = 0;
			moduleItemCategoryItemID = FindModuleItemCategoryItem(moduleItemID, categoryItemID);
			if (moduleItemCategoryItemID > 0)
			{
				bResult = true;
			}

			return bResult;
		}

		#endregion

		#region Module Item Keywords

		/// <summary>
		/// Splits the list on commas and links each keyword the design doesn't already have.
		/// getDelimiter(CSV) also resets the shared delimiter fields to a comma. It returns true
		/// for an empty list or when at least one link was added; if every keyword was already
		/// linked it returns false.
		/// </summary>
		public bool AddModuleItemKeywords(int moduleItemID, string keywordsList)
		{
			bool successful = false;
			if (!string.IsNullOrEmpty(keywordsList))
			{
				delimiter = this.getDelimiter(FileType.CSV);
				charDelimiter = delimiter.ToCharArray();
				string[] keywordArray = keywordsList.Split(charDelimiter);
				foreach (string keywordName in keywordArray)
				{
					int keywordID = this.GetKeywordID(keywordName);
					if (!ModuleItemKeywordExists(moduleItemID, keywordID))
					{
						ModuleItemKeywords moduleItemKeywordsDAO = new ModuleItemKeywords();
						moduleItemKeywordsDAO.Add(this.moduleItemKeywordsDataTable, keywordID, currentModuleID, moduleItemID);
						moduleItemKeywordsDAO = null;
						successful = true;
					}
				}
			}
			else
			{
				successful = true;
			}

			return successful;
		}

		/// <summary>
		/// Links one keyword unless already linked, and returns true in both cases.
		/// </summary>
		public bool AddModuleItemKeyword(int moduleItemID, int keywordID)
		{
			bool successful = false;
			if (!ModuleItemKeywordExists(moduleItemID, keywordID))
			{
				ModuleItemKeywords moduleItemKeywordsDAO = new ModuleItemKeywords();
				moduleItemKeywordsDAO.Add(this.moduleItemKeywordsDataTable, keywordID, currentModuleID, moduleItemID);
				if (moduleItemKeywordsDataTable == null)
				{
					moduleItemKeywordsDataTable = moduleItemKeywordsDAO.currentDataTable;
				}
				moduleItemKeywordsDAO = null;
				successful = true;
			}
			else
			{
				successful = true;
			}

			return successful;
		}

		/// <summary>
		/// Returns the link's ID, or 0 when not found.
		/// </summary>
		public int FindModuleItemKeyword(int moduleItemID, int keywordID)
		{
			int moduleItemKeywordID = 0;
			ModuleItemKeywords moduleItemKeywordsDAO = new ModuleItemKeywords();
			DataRow rowModuleItemKeyword = moduleItemKeywordsDAO.Find(this.moduleItemKeywordsDataTable, moduleItemID, keywordID);
			if (rowModuleItemKeyword != null)
			{
				moduleItemKeywordID = System.Convert.ToInt32(rowModuleItemKeyword[moduleItemKeywordsDAO.FIELD_MODULEITEMKEYWORDID].ToString());
			}
			moduleItemKeywordsDAO = null;

			return moduleItemKeywordID;
		}

		public bool ModuleItemKeywordExists(int moduleItemID, int keywordID)
		{
			bool bResult = false;

			int embroideryDesignKeywordID = 0;
			embroideryDesignKeywordID = FindModuleItemKeyword(moduleItemID, keywordID);
			if (embroideryDesignKeywordID > 0)
			{
				bResult = true;
			}

			return bResult;
		}

		#endregion

		#region Ratings

		/// <summary>
		/// Returns the rating's ID, or 0; the table is loaded once and cached.
		/// </summary>
		public int GetRatingID(string ratingName)
		{
			int ratingID = 0;
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Ratings ratingsDAO = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Ratings();
			if (ratingsDataTable == null)
			{
				ratingsDataTable = ratingsDAO.Load();
			}
			DataRow rowRating = ratingsDAO.Find(ratingsDataTable, ratingName);
			if (rowRating != null)
			{
				ratingID = System.Convert.ToInt32(rowRating[ratingsDAO.FIELD_RATINGID].ToString());
			}

			rowRating = null;
			ratingsDAO = null;

			return ratingID;
		}

		#endregion

		#region Generic Database Operations

		/// <summary>
		/// Writes category items, then category links, then designs; the returned value reflects
		/// only the designs save, as the earlier results are overwritten.
		/// </summary>
		public bool Save()
		{
			bool successful = false;

			successful = this.SaveCategoryItems();
			successful = this.SaveModuleItemCategoryItems();
			successful = this.SaveDesigns();
			return successful;
		}

		/// <summary>
		/// Appends a saving note to the current label text, saves, then restores the text; each
		/// call advances the bar two steps. Its result is the DAO's Save result.
		/// </summary>
		public bool SaveCategoryItems()
		{
			bool successful = false;

			string parentProgressBarDescription = "";
			if (labelCurrentProcess != null)
			{
				parentProgressBarDescription = labelCurrentProcess.Text;
			}
			UpdateProgressBar(parentProgressBarDescription + " - Saving Categories ... ");
			CategoryItems categoryItemsDAO = new CategoryItems();

			successful = categoryItemsDAO.Save(categoryItemsDataTable, null);
			if (categoryItemsDataTable == null)
			{
				categoryItemsDataTable = categoryItemsDAO.currentDataTable;
			}
			if (userCategoryItemsDataTable == null)
			{
				userCategoryItemsDataTable = categoryItemsDAO.userDataTable;
			}

			categoryItemsDAO = null;

			UpdateProgressBar(parentProgressBarDescription);

			return successful;
		}

		/// <summary>
		/// Saves the category links and then passes the changes captured before the save to the
		/// chart view. GetChanges returns null when nothing changed, and the table may itself be
		/// null.
		/// </summary>
		public bool SaveModuleItemCategoryItems()
		{
			bool successful = false;

			string parentProgressBarDescription = "";
			if (labelCurrentProcess != null)
			{
				parentProgressBarDescription = labelCurrentProcess.Text;
			}
			UpdateProgressBar(parentProgressBarDescription + " - Saving EmbroideryDesign Categories ... ");
			ModuleItemCategoryItems moduleItemCategoryItemsDAO = new ModuleItemCategoryItems();
			// The links stored here are ticked in the open forms of their designs, as a category
			// chart's Save ticks its own, so a form's Save does not take them away again.
			DataTable changedLinks = (moduleItemCategoryItemsDataTable != null) ? moduleItemCategoryItemsDataTable.GetChanges() : null;

			successful = moduleItemCategoryItemsDAO.Save(moduleItemCategoryItemsDataTable, null);
			if (userModuleItemCategoryItemsDataTable == null)
			{
				userModuleItemCategoryItemsDataTable = moduleItemCategoryItemsDAO.userDataTable;
			}
			// currentModule must be non-null here, since its MDI parent is read directly.
			Views.ChartView.CategoryItemDesignsChartView.tickStoredLinksInOpenForms(currentModule.mdiParent, changedLinks);

			moduleItemCategoryItemsDAO = null;

			UpdateProgressBar(parentProgressBarDescription);

			return successful;
		}

		/// <summary>
		/// Saves designsDataTable and keeps the DAO's userDataTable when none is cached; it returns
		/// the DAO's Save result.
		/// </summary>
		public bool SaveDesigns()
		{
			bool successful = false;

			string parentProgressBarDescription = "";
			if (labelCurrentProcess != null)
			{
				parentProgressBarDescription = labelCurrentProcess.Text;
			}
			UpdateProgressBar(parentProgressBarDescription + " - Saving Designs ... ");
			Designs designsDAO = new Designs();

			successful = designsDAO.Save(designsDataTable, null);
			if (userDesignsDataTable == null)
			{
				userDesignsDataTable = designsDAO.userDataTable;
			}

			designsDAO = null;

			UpdateProgressBar(parentProgressBarDescription);

			return successful;
		}

		/// <summary>
		/// An empty string is rejected without decoding. Otherwise the image is decoded and added
		/// to currentImageList, and any exception from adding counts as invalid. Exceptions from
		/// the decoding call itself are outside the try and propagate.
		/// </summary>
		private bool isValidImage(string embeddedImage)
		{
			bool isValidImage = false;

			if (embeddedImage == "")
			{
				return false;
			}

			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			Image image = commonFormFunctions.GetDecodedImage(embeddedImage);

			try
			{
				currentImageList.Images.Add(image);
				isValidImage = true;
			}
			catch (System.Exception ex)
			{
				string message = ex.Message;
				string stackTrace = ex.StackTrace;
				isValidImage = false;
			}

			commonFormFunctions = null;
			return isValidImage;
		}

		/// <summary>
		/// Rejoins only the first quoted phrase of the line. Its commas become the marker "x;x" and
		/// its quotes are dropped; the line is split again on charDelimiter, and the markers turn
		/// back into commas. Example: a,"b,c",d gives a, bx;xc, d, then "b,c". Without a closing
		/// quote the array passed in is returned unchanged, and any field already containing "x;x"
		/// also gets a comma.
		/// </summary>
		public string[] replaceSpecialCharacters(string[] textArray, string text)
		{
			string[] newTextArray = textArray;
			if (text.IndexOf("\"") != -1)
			{
				string tempText = text;
				int quoteBegin = tempText.IndexOf("\"");
				int quoteEnd = tempText.IndexOf("\"", quoteBegin + 1);
				if (quoteEnd != -1)
				{
					string phraseToConvert = tempText.Substring(quoteBegin, quoteEnd - quoteBegin + 1);
					tempText = tempText.Replace(phraseToConvert,
						phraseToConvert.Replace("\"", "").Replace(",", "x;x"));
					newTextArray = tempText.Split(charDelimiter);
					for (int textArrayCounter = 0; textArrayCounter < newTextArray.Length; textArrayCounter++)
					{
						if (newTextArray[textArrayCounter].IndexOf("x;x") != -1)
						{
							newTextArray[textArrayCounter] = newTextArray[textArrayCounter].Replace("x;x", ",");
						}
					}
				}
			}

			return newTextArray;
		}

		/// <summary>
		/// Joins the values with delimiter after each one, trailing delimiter included; quotes are
		/// removed and escaped commas become the marker. Example: ["a","b"] with "," gives "a,b,".
		/// </summary>
		private string getTextFromArray(string[] textArray)
		{
			string text = "";
			foreach (string value in textArray)
			{
				text += value.Replace("\"", "").Replace("\\,", "x;x") + delimiter;
			}
			return text;
		}

		/// <summary>
		/// Returns the system preference's default directory, or "" without a module or preference.
		/// </summary>
		public virtual string GetDefaultDirectory()
		{
			string defaultDirectory = "";
			if (this.currentModule != null)
			{
				if (this.currentModule.systemPreference != null)
				{
					defaultDirectory = this.currentModule.systemPreference.DefaultDirectory;
				}
			}
			return defaultDirectory;
		}

		/// <summary>
		/// Returns the module preference's last import/export directory, or "" without a module or
		/// preference.
		/// </summary>
		public string GetLastDirectory()
		{
			string lastDirectory = "";
			if (this.currentModule != null)
			{
				if (this.currentModule.modulePreference != null)
				{
					lastDirectory = this.currentModule.modulePreference.LastDirectory_ImportExport;
				}
			}
			return lastDirectory;
		}

		/// <summary>
		/// Takes the first entry of a comma list, strips it back to the text before its last
		/// backslash, and saves that as the module's last directory. A folder path therefore stores
		/// its parent: "C:\d\e" is stored as "C:\d".
		/// </summary>
		public void SetLastDirectory(string newDirectoryName)
		{
			if (this.currentModule != null)
			{
				if (this.currentModule.modulePreference != null)
				{
					string delimiter = ",";
					string fileName = newDirectoryName;
					if (newDirectoryName.IndexOf(delimiter) != -1)
					{
						char[] charDelimiter = delimiter.ToCharArray();
						string[] stringArray = newDirectoryName.Split(charDelimiter);
						fileName = stringArray[0];
					}
					fileName = GetDirectoryFromFileName(fileName);
					this.currentModule.modulePreference.LastDirectory_ImportExport = fileName;
					this.currentModule.modulePreference.Save();
				}
			}
		}

		/// <summary>
		/// Returns the text before the last backslash, or "" when there is none; for example
		/// "C:\a\b.csv" gives "C:\a".
		/// </summary>
		public string GetDirectoryFromFileName(string filePath)
		{
			string newFilePath = "";
			if (filePath != "")
			{
				int protocolPosition = filePath.LastIndexOf(@"\");
				if (protocolPosition != -1)
				{
					newFilePath = filePath.Substring(0, protocolPosition);
				}
			}
			return newFilePath;
		}

		/// <summary>
		/// Deletes the file if it exists and returns true either way.
		/// </summary>
		private bool deleteFile(string filePath)
		{
			bool bReturn = false;
			QuanoLix.easySuite.Controllers.IOFunctions.FileFunctions fileFunctions =
				new QuanoLix.easySuite.Controllers.IOFunctions.FileFunctions();
			if (fileFunctions.IsExistingFile(filePath))
			{
				fileFunctions.DeleteFile(filePath);
			}
			bReturn = true;
			fileFunctions = null;
			return bReturn;
		}

		/// <summary>
		/// Opens a multi-select file dialog starting at the last directory, remembers a directory
		/// derived from the first selected name, and returns the dialog's comma-separated result
		/// unchanged.
		/// </summary>
		public string OpenFileDialog(string title, string filter)
		{
			CommonOpenDialogFunctions commonOpenDialogFunctions = new CommonOpenDialogFunctions(this.currentModule);
			DialogHelper dialogHelper = new DialogHelper(this.currentModule);
			string defaultFileExtension = "csv";
			string initialFolderPath = GetLastDirectory();
			bool multiselect = true;
			string dialogFilter = commonOpenDialogFunctions.OpenAFileDialog(title, defaultFileExtension, initialFolderPath, filter, multiselect);
			string delimiter = ",";
			char[] charDelimiter = delimiter.ToCharArray();
			string[] stringArray = dialogFilter.Split(charDelimiter);
			string newFolderPath = dialogHelper.GetDirectoryFromFileName(stringArray[0]);
			SetLastDirectory(newFolderPath);
			commonOpenDialogFunctions = null;
			dialogHelper = null;
			return dialogFilter;
		}

		/// <summary>
		/// Opens a folder dialog at the last directory and returns its result; SetLastDirectory
		/// then stores that folder's parent.
		/// </summary>
		public string OpenFolderDialog(string title)
		{
			CommonOpenDialogFunctions commonOpenDialogFunctions = new CommonOpenDialogFunctions(this.currentModule);
			string initialFolderPath = GetLastDirectory();
			string dialogFilter = commonOpenDialogFunctions.OpenFolderDialog(initialFolderPath, title);
			commonOpenDialogFunctions = null;
			SetLastDirectory(dialogFilter);
			return dialogFilter;
		}

		public bool SetDataTables(SourceType sourceType)
		{
			bool successful = false;

			switch (sourceType)
			{
				case SourceType.FromFolder:
					break;
				case SourceType.FromFile:
					break;
			}

			successful = true;

			return successful;
		}

		private string getNewName(SourceType sourceType)
		{
			string dataName = "New Imported Embroidery Designs";
			return dataName;
		}

		/// <summary>
		/// For folders, true when no design has this name; for files, true when no category item
		/// has it.
		/// </summary>
		private bool isUniqueName(SourceType sourceType, string name)
		{
			bool isUniqueName = false;
			switch (sourceType)
			{
				case SourceType.FromFolder:
					QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs designsDAO = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
					DataRow rowInfoMTB = designsDAO.Find(name);
					if (rowInfoMTB == null)
					{
						isUniqueName = true;
					}

					designsDAO = null;
					break;
				case SourceType.FromFile:
					CategoryItems categoryItemsDAO = new CategoryItems();
					DataRow rowDesign = categoryItemsDAO.Find(name);
					if (rowDesign == null)
					{
						isUniqueName = true;
					}

					categoryItemsDAO = null;
					break;
			}

			return isUniqueName;
		}

		/// <summary>
		/// Formats as month/day/year without zero padding, so single-digit months and days stay one
		/// digit.
		/// </summary>
		public string formatDate(DateTime dateTime)
		{
			string month = dateTime.Month.ToString();
			string day = dateTime.Day.ToString();
			string year = dateTime.Year.ToString();
			string strDate = month + "/" + day + "/" + year;
			return strDate;
		}

		/// <summary>
		/// An empty message returns Cancel without showing anything; otherwise it returns the
		/// button the user chose.
		/// </summary>
		public System.Windows.Forms.DialogResult DisplayMessage(string message, System.Windows.Forms.MessageBoxButtons messageBoxButtons)
		{
			System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.Cancel;
			if (message != "")
			{
				easySuite.Controllers.CommonFunctions.CommonFormFunctions commonFormFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();
				result = commonFormFunctions.MsgBox(null, message, "", messageBoxButtons);

				commonFormFunctions = null;
			}
			return result;
		}

		public void MsgBox(string message)
		{
			easySuite.Controllers.CommonFunctions.CommonFormFunctions commonFormFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();
			commonFormFunctions.MsgBox(null, message, "", System.Windows.Forms.MessageBoxButtons.OK);
			commonFormFunctions = null;
		}

		/// <summary>
		/// Returns the module configuration's program name, or "" when the module or its
		/// configuration is missing.
		/// </summary>
		public string GetProgramName()
		{
			string programName = "";

			if (this.currentModule != null)
			{
				if (this.currentModule.moduleConfig_Module != null)
				{
					programName = currentModule.moduleConfig_Module.ProgramName;
				}
			}
			return programName;
		}

		/// <summary>
		/// Returns the module's row from the configuration DAO, or whatever Find returns when the
		/// ID is unknown.
		/// </summary>
		public DataRow GetModuleDataRow(int moduleID)
		{
			easySuite.ConfigDAO.Modules modulesDAO = new easySuite.ConfigDAO.Modules();
			DataRow rowModule = modulesDAO.Find(moduleID);

			modulesDAO = null;

			return rowModule;
		}

		/// <summary>
		/// Returns the module's name, or "" when not found.
		/// </summary>
		public string GetModuleName(int moduleID)
		{
			string moduleName = "";

			easySuite.ConfigDAO.Modules modulesDAO = new easySuite.ConfigDAO.Modules();
			DataRow rowModule = modulesDAO.Find(moduleID);
			if (rowModule != null)
			{
				moduleName = rowModule[modulesDAO.FIELD_MODULENAME].ToString();
			}

			modulesDAO = null;

			return moduleName;
		}

		/// <summary>
		/// Returns the module's description, or "" when not found.
		/// </summary>
		public string GetModuleDescription(int moduleID)
		{
			string moduleDescription = "";

			easySuite.ConfigDAO.Modules modulesDAO = new easySuite.ConfigDAO.Modules();
			DataRow rowModule = modulesDAO.Find(moduleID);
			if (rowModule != null)
			{
				moduleDescription = rowModule[modulesDAO.FIELD_MODULEDESCRIPTION].ToString();
			}

			modulesDAO = null;

			return moduleDescription;
		}

		/// <summary>
		/// Returns 0 to 99999 from a new Random each call; getTempImageFileName redraws until the
		/// name is free.
		/// </summary>
		public int GetRandomNumber()
		{
			Random random = new Random();
			int randomNumber = random.Next(100000);
			random = null;
			return randomNumber;
		}

		/// <summary>
		/// Returns null for an empty or null string; otherwise returns the decoded image.
		/// </summary>
		public Image GetImageFromEmbeddedImage(string embeddedImage)
		{
			Image image = null;

			if (!string.IsNullOrEmpty(embeddedImage))
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
				image = commonFormFunctions.GetDecodedImage(embeddedImage);
				commonFormFunctions = null;
			}

			return image;
		}

		public bool IsExistingDirectory(string filePath)
		{
			bool isExistingDirectory = false;
			FolderFunctions folderFunctions = new FolderFunctions();
			isExistingDirectory = folderFunctions.IsExistingDirectory(filePath);
			folderFunctions = null;
			return isExistingDirectory;
		}

		/// <summary>
		/// True when the folder helper returns a DirectoryInfo.
		/// </summary>
		public bool CreateDirectory(string filePath)
		{
			bool successful = false;
			FolderFunctions folderFunctions = new FolderFunctions();
			DirectoryInfo directoryInfo = folderFunctions.CreateDirectory(filePath);
			if (directoryInfo != null)
			{
				successful = true;
			}
			folderFunctions = null;
			return successful;
		}

		/// <summary>
		/// Reads the comma list from the module's system configuration, falling back to
		/// config_System, and builds a dialog-style pattern; for example "pes,dst" gives
		/// "*.pes;*.dst". An empty setting splits into one empty entry and gives "*.".
		/// </summary>
		public string GetEmbroideryExtensionList()
		{
			string extensionList = "";
			string extensions = "";

			if (this.currentModule != null)
			{
				if (this.currentModule.systemConfig_System != null)
				{
					extensions = this.currentModule.systemConfig_System.Extension_EmbroideryFiles;
				}
				else
				{
					if (this.config_System != null)
					{
						extensions = this.config_System.Extension_EmbroideryFiles;
					}
				}
			}
			else
			{
				if (this.config_System != null)
				{
					extensions = this.config_System.Extension_EmbroideryFiles;
				}
			}

			string delimiter = ",";
			char[] charDelimiter = delimiter.ToCharArray();
			string[] extensionArray = extensions.Split(charDelimiter);
			foreach (string extension in extensionArray)
			{
				extensionList += "*." + extension + ";";
			}
			if (extensionList.Length > 0)
			{
				extensionList = extensionList.Substring(0, extensionList.Length-1);
			}
			return extensionList;
		}

		/// <summary>
		/// Builds the same pattern from the module's image extensions only, with no config_System
		/// fallback; an empty setting gives "*.".
		/// </summary>
		public string GetImageExtensionList()
		{
			string extensionList = "";
			string extensions = "";

			if (this.currentModule != null)
			{
				if (this.currentModule.systemConfig_System != null)
				{
					extensions = this.currentModule.systemConfig_System.Extension_ImageFiles;
				}
			}

			string delimiter = ",";
			char[] charDelimiter = delimiter.ToCharArray();
			string[] extensionArray = extensions.Split(charDelimiter);
			foreach (string extension in extensionArray)
			{
				extensionList += "*." + extension + ";";
			}
			if (extensionList.Length > 0)
			{
				extensionList = extensionList.Substring(0, extensionList.Length-1);
			}
			return extensionList;
		}

		/// <summary>
		/// Expects an extension without its dot (as GetExtension gives), lower-cases it, and looks
		/// for "*." plus it in the configured list extended with hus, vip and art.
		/// </summary>
		public bool IsEmbroideryDesign(string extension)
		{
			bool isEmbroideryDesign = false;

			string extList = this.GetEmbroideryExtensionList();
			extList = extList + ";*.hus;*.vip;*.art";

			if (extList.Contains("*." + extension.ToLower()))
			{
				isEmbroideryDesign = true;
			}

			return isEmbroideryDesign;
		}

		/// <summary>
		/// Maps the extension to a format and checks it against selectedEmbroideryDesignFormats,
		/// which must not be null. Unknown extensions map to NONE, so they pass only if NONE is
		/// selected; this includes hus, vip and art, which IsEmbroideryDesign accepts.
		/// </summary>
		public bool IsSelectedExtension(string extension)
		{
			bool extensionIsSelected = false;

			EmbroideryDesignFormat embroideryDesignFormat = GetEmbroideryDesignFormat(extension);
			foreach (EmbroideryDesignFormat selectedEmbroideryDesignFormat in this.selectedEmbroideryDesignFormats)
			{
				if (embroideryDesignFormat == selectedEmbroideryDesignFormat)
				{
					extensionIsSelected = true;
					break;
				}
			}

			return extensionIsSelected;
		}

		/// <summary>
		/// Saves the bitmap to a fixed C:\temp prefix plus a random number with a .jpg name and
		/// encodes that file; the folder must already exist.
		/// </summary>
		public string GetEmbeddedImage(Bitmap image)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			int tempFileNameID = GetRandomNumber();
			const string STR_TEMPIMAGEPATH = @"C:\temp\tempimage";
			image.Save(STR_TEMPIMAGEPATH + tempFileNameID + ".jpg");
			string embeddedImage = commonFormFunctions.EncodeResource(STR_TEMPIMAGEPATH + tempFileNameID + ".jpg", "System.Image");
			commonFormFunctions = null;
			return embeddedImage;
		}

		/// <summary>
		/// Saves the image to a fresh temporary name and encodes the file. A GDI+ ExternalException
		/// is logged and the method calls itself again, which picks a new name. Any other exception
		/// is logged and the result stays "".
		/// </summary>
		public string GetEmbeddedImage(Image image)
		{
			string embeddedImage = "";
			string embeddedImageFileName = "";

			if (image != null)
			{
				try
				{
					CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
					embeddedImageFileName = this.getTempImageFileName();
					image.Save(embeddedImageFileName);
					embeddedImage = commonFormFunctions.EncodeResource(embeddedImageFileName, "System.Image");
					commonFormFunctions = null;
				}
				catch (System.Runtime.InteropServices.ExternalException ex)
				{
					string displayMessage = "First attempt to get embedded image string failed.  Trying again.";
					errorLogger.LogError(MODULENAME, "GetEmbeddedImage(Image image)", displayMessage + Environment.NewLine + "File Name: " + embeddedImageFileName + Environment.NewLine + ex.Message, ex.StackTrace, ex);
					embeddedImage = this.GetEmbeddedImage(image);
				}
				catch (System.Exception ex)
				{
					errorLogger.LogError(MODULENAME, "GetEmbeddedImage(Image image)", ex.Message + Environment.NewLine + "File Name: " + embeddedImageFileName, ex.StackTrace, ex);
				}
			}
			return embeddedImage;
		}

		/// <summary>
		/// Builds C:\temp\tempImage plus a random number plus .gif, redrawing the number while a
		/// file with that name exists; the file itself is not created here.
		/// </summary>
		private string getTempImageFileName()
		{
			string tempImageFileName = "";
			string pathBeginning = @"C:\temp\";
			string filenameBeginning = "tempImage";
			string filenameEnding = ".gif";
			int tempFileNameID = this.GetRandomNumber();
			tempImageFileName = pathBeginning + filenameBeginning + tempFileNameID + filenameEnding;
			QuanoLix.easySuite.Controllers.IOFunctions.FileFunctions fileFunctions = new QuanoLix.easySuite.Controllers.IOFunctions.FileFunctions();
			while (fileFunctions.IsExistingFile(tempImageFileName))
			{
				tempFileNameID = this.GetRandomNumber();
				tempImageFileName = pathBeginning + filenameBeginning + tempFileNameID + filenameEnding;
			}
			return tempImageFileName;
		}

		/// <summary>
		/// Delegates to the current module, which must be non-null.
		/// </summary>
		public bool AddToAvailablePanel(DataRow dataRow, int chartTypeID, int id)
		{
			bool successful = false;

			successful = currentModule.AddToAvailablePanel(dataRow, chartTypeID, id);

			return successful;
		}

		/// <summary>
		/// Compacts the configuration database through its handler; ImportEmbroideryDesigns calls
		/// it after every import.
		/// </summary>
		public void CompactDatabase()
		{
			QuanoLix.easySuite.ConfigDAO.easySuiteConfigDAO_Handler easySuiteConfigDAO_Handler = new QuanoLix.easySuite.ConfigDAO.easySuiteConfigDAO_Handler();
			easySuiteConfigDAO_Handler.CompactDatabase();
			easySuiteConfigDAO_Handler = null;
		}

		/// <summary>
		/// Formats that can be selected for import; NONE stands for any extension
		/// GetEmbroideryDesignFormat doesn't recognise.
		/// </summary>
		public enum EmbroideryDesignFormat
		{
			NONE,
			EXP,
			JEF,
			PCS,
			PES,
			SEW,
			XXX,
			DST
		}

		/// <summary>
		/// Accepts the extension with or without a leading dot, in any case; for example ".PES"
		/// gives PES, and "hus" gives NONE.
		/// </summary>
		public EmbroideryDesignFormat GetEmbroideryDesignFormat(string extension)
		{
			EmbroideryDesignFormat embroideryDesignFormat = EmbroideryDesignFormat.NONE;

			if (extension.StartsWith("."))
			{
				extension = extension.Substring(1);
			}
			switch(extension.ToLower())
			{
				case "exp":
					embroideryDesignFormat = EmbroideryDesignFormat.EXP;
					break;
				case "jef":
					embroideryDesignFormat = EmbroideryDesignFormat.JEF;
					break;
				case "pcs":
					embroideryDesignFormat = EmbroideryDesignFormat.PCS;
					break;
				case "pes":
					embroideryDesignFormat = EmbroideryDesignFormat.PES;
					break;
				case "sew":
					embroideryDesignFormat = EmbroideryDesignFormat.SEW;
					break;
				case "xxx":
					embroideryDesignFormat = EmbroideryDesignFormat.XXX;
					break;
				case "dst":
					embroideryDesignFormat = EmbroideryDesignFormat.DST;
					break;
			}

			return embroideryDesignFormat;
		}

		#endregion

		#region ENUM

		public enum ImportFileType
		{
			Unknown,
			MTB
		}

		/// <summary>
		/// Chooses the route in ImportEmbroideryDesigns: a folder walk or a comma-separated file
		/// list.
		/// </summary>
		public enum SourceType 
		{
			FromFolder,
			FromFile
		};
		/// <summary>
		/// Used by GetFileType, getDelimiter and getNewExtension to choose a comma or the
		/// backslash-t text and a .csv or .txt extension.
		/// </summary>
		public enum FileType 
		{
			CSV, 
			TabDelimited
		};
		/// <summary>
		/// Enum names compared, upper-case, by IsLegalFileExtension.
		/// </summary>
		public enum FileExtension 
		{
			CSV, 
			TXT
		};

		#endregion
	}
}
