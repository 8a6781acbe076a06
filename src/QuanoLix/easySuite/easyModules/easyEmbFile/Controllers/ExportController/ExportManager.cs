/*
 * Exports a tree of category-item and design rows to a delimited text file, and also supplies
 * lookup, dialog, directory-preference and formatting helpers to the export screen. ExportFile
 * picks the delimiter, swaps the target path's extension and writes the heading line. It then
 * walks the tree depth-first, building one line per node from the DataRow in its Tag and appending
 * each line to the file as soon as it is built. Category, category-item and rating tables are
 * loaded on first use and cached in fields for the life of the instance. The delimiter and
 * currentCategoryID fields must be set before any row text is built, which ExportFile and
 * ConvertNodesToText do in that order.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.IO;


using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ExportController
{
	/// <summary>
	/// Holds per-export state (delimiter, category ID, cached lookup tables), so one instance
	/// should not run two exports at once.
	/// </summary>
	public class ExportManager
	{
		//Variable name definitions
		private const String MODULENAME = "ExportManager.cs";
		
		//Enumerators
		public enum FileType {CSV,TabDelimited};
		
		//Private Variables
		private ErrorLogger errorLogger = new ErrorLogger();
		public easyModule currentModule;
		/// <summary>
		/// Set by ExportFile; addColumnHeadings and the row builders read it, so calling them first
		/// would join fields with a null delimiter.
		/// </summary>
		private string delimiter;
		/// <summary>
		/// Set by ConvertNodesToText to the ID of the "Designs" category; it chooses which
		/// category's items GetCategoryItem loads into its cache.
		/// </summary>
		public int currentCategoryID;
		
		/// <summary>
		/// Lookup caches filled on first use and never cleared, so data changed after the first
		/// lookup is not seen by this instance.
		/// </summary>
		private DataTable ratingsDataTable;
		private DataTable categoriesDataTable;
		private DataTable categoryItemsDataTable;
		
		public ExportManager(easyModule currentmodule)
		{
			this.currentModule = currentmodule;
		}
		
		/// <summary>
		/// Returns only the result of writing the heading line; the per-node appends report no
		/// failure.
		/// </summary>
		public bool ExportFile(TreeNodeCollection nodes, string filePath, FileType fileType)
		{
			bool saveFile = false;
			
			this.delimiter = getDelimiter(fileType);
			bool shouldEncryptFile = false;
			
			// If the path has no dot at all, formatFilePath returns an empty string, and the save
			// and appends receive that empty path.
			string formattedFilePath = formatFilePath(filePath,fileType);
			string fileText = this.addColumnHeadings();
			// The heading line goes through SaveFile first, and every data row after it goes
			// through AppendToFile, so the headings come first in the file.
			saveFile = this.saveFile(formattedFilePath, fileText, false);
			// Rows reach the file inside the tree walk; the text returned here is not written.
			fileText = this.ConvertNodesToText(nodes, formattedFilePath, shouldEncryptFile);
			
			return saveFile;
		}
		#region ConvertEmbToCsv Methods
		/// <summary>
		/// Builds a headings-plus-rows string, but the rows themselves are appended to filePath
		/// during the walk, so the returned string holds little beyond the headings.
		/// </summary>
		private string ConvertNodesToText(TreeNodeCollection nodes, string filePath, bool shouldEncryptFile)
		{
			string fileText = "";
						
			// Must run before getTextFromNodes, because GetCategoryItem loads its cached item
			// table from this field on its first call. It is 0 if no category named "Designs" is
			// found.
			this.currentCategoryID = this.GetCategoryID("Designs");
			fileText += addColumnHeadings();
			fileText += this.getTextFromNodes(nodes, filePath, shouldEncryptFile);
			
			return fileText;
		}
		
		/// <summary>
		/// Twelve column names joined by the current delimiter, with no delimiter after the last
		/// and a newline at the end; with CSV the line begins "NAME,FILELOCATION,".
		/// </summary>
		private string addColumnHeadings()
		{
			string columnHeadingsText = "";
						
			columnHeadingsText += "NAME" + delimiter;
			columnHeadingsText += "FILELOCATION" + delimiter;
			columnHeadingsText += "STITCHCOUNT" + delimiter;
			columnHeadingsText += "DESIGNSIZE_WIDTH" + delimiter;
			columnHeadingsText += "DESIGNSIZE_HEIGHT" + delimiter;
			columnHeadingsText += "DESIGNEDBY" + delimiter;
			columnHeadingsText += "COMPANYNAME" + delimiter;
			columnHeadingsText += "DESCRIPTION" + delimiter;
			columnHeadingsText += "RATING" + delimiter;
			columnHeadingsText += "EMBEDDEDIMAGE" + delimiter;
			columnHeadingsText += "LASTUPDATED" + delimiter;
			columnHeadingsText += "ISDELETED";
			columnHeadingsText += Environment.NewLine;
			
			return columnHeadingsText;
		}
		
		/// <summary>
		/// Pre-order depth-first walk: a node's line is appended before its children are visited,
		/// so a category item with two designs below it gives the item line, then design one, then
		/// design two.
		/// </summary>
		private string getTextFromNodes(TreeNodeCollection nodes, string filePath, bool shouldEncryptFile)
		{
			string fileText = "";
			
			if (nodes != null)
			{
				foreach (TreeNode node in nodes)
				{
					fileText += this.getTextFromNode(node);
					// appendToFile always returns true, so the buffer is cleared after every node
					// and each line is written on its own.
					bool saveFile = this.appendToFile(filePath, fileText, shouldEncryptFile);
					if (saveFile)
					{
						fileText = "";
					}
					
					// The text returned by the recursive call has already been appended inside
					// that call, so in practice an empty string is added here.
					if (node.Nodes != null)
					{
						fileText += this.getTextFromNodes(node.Nodes, filePath, shouldEncryptFile);
					}
				}
			}
			
			return fileText;			
		}
		
		/// <summary>
		/// Returns an empty string for a null node, a null Tag, or a row from a table other than
		/// the two handled below.
		/// </summary>
		private string getTextFromNode(TreeNode node)
		{
			string fileText = "";
			
			if (node != null)
			{
				CommonFormatFunctions commonUtilities = new CommonFormatFunctions();
				// A Tag holding anything other than a DataRow throws InvalidCastException here; a
				// null Tag gives a null row.
				DataRow dataRow = (DataRow)node.Tag;
				
				if (dataRow != null)
				{
					// Row type is picked by a case-insensitive comparison of the source table
					// name: "CategoryItem" or "Design".
					string tableName = dataRow.Table.TableName;
					if (tableName.ToLower() == "categoryitem")
					{
						fileText += this.setCategoryItemData(dataRow);
					}
					else if (tableName.ToLower() == "design")
					{
						fileText += this.setEmbroideryDesignData(dataRow);
					}
				}
				
				commonUtilities = null;
			}
			
			return fileText;

		}
		
		#endregion

		#region File Access Methods
		private bool saveFile(string filePath, string fileText, bool encrypt)
		{
			bool savedFile = true;
			FileFunctions fileFunctions = new FileFunctions();
			
			savedFile = fileFunctions.SaveFile(filePath, fileText, encrypt);
			
			fileFunctions = null;
			return savedFile;
		}
		
		/// <summary>
		/// AppendToFile's own result is not checked, and this method returns true in every case.
		/// </summary>
		private bool appendToFile(string filePath, string fileText, bool encrypt)
		{
			bool savedFile = true;
			
			FileFunctions fileFunctions = new FileFunctions();
			fileFunctions.AppendToFile(filePath, fileText, encrypt);
			savedFile = true;
			fileFunctions = null;
			
			return savedFile;
		}
		
		
		/// <summary>
		/// Replaces everything from the last dot onward: "C:\out\list.emb" with CSV becomes
		/// "C:\out\list.csv".
		/// </summary>
		private string formatFilePath(string filePath, FileType fileType)
		{
			string formattedFilePath = "";
			
			int totalCharactersInFilePath = filePath.LastIndexOf(".");
			string newExtension = getNewExtension(fileType);
			
			if (totalCharactersInFilePath != -1)
			{
				formattedFilePath = filePath.Substring(0,totalCharactersInFilePath) + newExtension;
			}
			
			return formattedFilePath;
		}
		
		
		/// <summary>
		/// Maps CSV to ".csv" and TabDelimited to ".txt"; any other value gives an empty extension.
		/// </summary>
		private string getNewExtension(FileType fileType)
		{
			string newExtension = "";
			
			switch (fileType)
			{
				case FileType.CSV:
					newExtension = ".csv";
					break;
				case FileType.TabDelimited:
					newExtension = ".txt";
					break;
			}
			
			return newExtension;
		}
		
		#endregion

		#region Delimited Methods
		/// <summary>
		/// Comma for CSV, tab character for TabDelimited, empty for any other value.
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
					delimiter = "\t";
					break;
			}
			
			return delimiter;			
		}
		#endregion
		
		#region File Type
		/// <summary>
		/// Text after the last dot, lowercased: "Designs.CSV" gives "csv"; an empty path or one
		/// with no dot gives "".
		/// </summary>
		public string GetExtension(string filePath)
		{
			string extension = "";
			if (filePath.Length > 0)
			{
				int lastIndex = filePath.LastIndexOf(".");
				if (lastIndex >= 0)
				{
					extension = filePath.Substring(lastIndex + 1).ToLower();
				}
			}
			return extension;			
		}
		
		/// <summary>
		/// filePath is not read; only an extension of "csv" (any case) selects CSV, and everything
		/// else falls back to TabDelimited.
		/// </summary>
		private FileType GetFileType(string filePath, string extension)
		{
			FileType fileType = FileType.TabDelimited;
			
			string delimiter = getDelimiter(fileType); //Tab is default
			if (extension.ToLower() == "csv")
			{
				fileType = FileType.CSV;
			}
			
			return fileType;
		}
		#endregion
		
		#region Category Management
		/// <summary>
		/// Looks a category up by name in the cached table and returns its ID, or 0 when no row
		/// matches.
		/// </summary>
		public int GetCategoryID(string categoryName)
		{
			int categoryID = 0;
			Categories categories = new Categories();
			DataRow dataRow;
			
			if (this.categoriesDataTable == null)
			{
				this.categoriesDataTable = categories.Load();
			}
			dataRow = categories.Find(this.categoriesDataTable, categoryName);
			if (dataRow != null)
			{
				categoryID = Convert.ToInt32(dataRow[categories.FIELD_CATEGORYID].ToString());
			}
			
			dataRow = null;
			categories = null;
			return categoryID;
		}
		
		/// <summary>
		/// Emits seven fields: name, an empty field, description, another empty field, parent item
		/// name, image file name and embedded image, followed by a newline.
		/// </summary>
		private string setCategoryItemData(DataRow dataRow)
		{
			string dataRowText = "";
			
			if (dataRow != null)
			{
				CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
				CategoryItems categoryItems = new CategoryItems();

				// The parent ID is converted with Convert.ToInt32, so a non-numeric parent value
				// throws before any text is built.
				string categoryItemParentName = GetCategoryItem(this.currentCategoryID, Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMPARENTID].ToString()));

				dataRowText += replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString()) ) + delimiter;
				dataRowText += delimiter; //FileLocation					
				dataRowText += replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[categoryItems.FIELD_CATEGORYITEMDESCRIPTION].ToString())) + delimiter;
				dataRowText += delimiter;
				dataRowText += replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(categoryItemParentName)) + delimiter;
				dataRowText += dataRow[categoryItems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString() + delimiter;	//Catagory Item FileName				
				dataRowText += dataRow[categoryItems.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
				dataRowText += Environment.NewLine;
				
				categoryItems = null;
				commonFormatFunctions = null;
			}
						
			return dataRowText;			
		}
		
		/// <summary>
		/// On the first call the table is loaded for the currentCategoryID field, not the
		/// categoryID argument, and later calls reuse it. Returns "" when the ID is not found.
		/// </summary>
		public string GetCategoryItem(int categoryID, int categoryItemID)
		{
			string categoryItemName = "";
			CategoryItems categoryItems = new CategoryItems();
			DataRow dataRow;
			
			if (this.categoryItemsDataTable == null)
			{
				this.categoryItemsDataTable = categoryItems.LoadByCategory(currentCategoryID);
			}
			dataRow = categoryItems.Find(this.categoryItemsDataTable, categoryItemID);

			if (dataRow != null)
			{
				categoryItemName = dataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
			}
			
			dataRow = null;
			categoryItems = null;
			return categoryItemName;
		}
		
		/// <summary>
		/// Searches the cached item table without loading it, so it depends on the other overload
		/// having run first in this instance; returns 0 when no name matches.
		/// </summary>
		public int GetCategoryItem(int categoryID, string categoryItemName)
		{
			int categoryItemID = 0;
			CategoryItems categoryItems = new CategoryItems();
			DataRow dataRow = categoryItems.Find(this.categoryItemsDataTable, categoryItemName);
			
			if (dataRow != null)
			{
				categoryItemID = Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
			}
			
			dataRow = null;
			categoryItems = null;
			return categoryItemID;
		}
		
		#endregion
		
		#region Design Management
		/// <summary>
		/// Emits eleven fields in heading order from NAME to LASTUPDATED; ISDELETED gets no value,
		/// so a design line has one field fewer than the heading line.
		/// </summary>
		private string setEmbroideryDesignData(DataRow dataRow)
		{
			
			string dataRowText = "";
			
			if (dataRow != null)
			{
				CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
				Designs designs = new Designs();

				// The rating name comes from the cached ratings table; an ID with no match gives
				// an empty RATING field.
				string rating = GetRatingName(Convert.ToInt32(dataRow[designs.FIELD_DESIGNRATINGID].ToString()));
				string categoryItem = GetCategoryItem(this.currentCategoryID, Convert.ToInt32(dataRow[designs.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString()));
				

				dataRowText += replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[designs.FIELD_DESIGNNAME].ToString())) + delimiter;
				dataRowText += replaceSpecialCharacters(dataRow[designs.FIELD_DESIGNFILELOCATION].ToString()) + delimiter;
				// Numeric, image and timestamp fields are written as the row's ToString() text
				// without quoting.
				dataRowText += dataRow[designs.FIELD_DESIGNSTITCHCOUNT].ToString() + delimiter;
				dataRowText += dataRow[designs.FIELD_DESIGNDESIGNSIZE_WIDTH].ToString() + delimiter;
				dataRowText += dataRow[designs.FIELD_DESIGNDESIGNSIZE_HEIGHT].ToString() + delimiter;
				dataRowText += replaceSpecialCharacters(dataRow[designs.FIELD_DESIGNDESIGNEDBY].ToString()) + delimiter;
				dataRowText += replaceSpecialCharacters(dataRow[designs.FIELD_DESIGNCOMPANYNAME].ToString()) + delimiter;
				dataRowText += replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[designs.FIELD_DESIGNDESCRIPTION].ToString())) + delimiter;
				dataRowText += replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(rating)) + delimiter;
				dataRowText += dataRow[designs.FIELD_DESIGNEMBEDDEDIMAGE].ToString() + delimiter;
				dataRowText += dataRow[designs.FIELD_DESIGNLASTUPDATED].ToString();
				dataRowText += Environment.NewLine;
				
				designs = null;
				commonFormatFunctions = null;
			}
						
			return dataRowText;
		}
		
		public string GetRatingName(int ratingID)
		{
			string ratingName = "";
			Ratings ratings = new Ratings();
			DataRow dataRow;
			
			if (this.ratingsDataTable == null)
			{
				this.ratingsDataTable = ratings.Load();
			}
			dataRow = ratings.Find(this.ratingsDataTable, ratingID);
			if (dataRow != null)
			{
				ratingName = dataRow[ratings.FIELD_RATINGNAME].ToString();
			}
			
			ratings = null;
			return ratingName;
		}

		#endregion
		
		#region Common Functions
		/// <summary>
		/// Wraps the whole value in double quotes only when it contains a comma, whatever the file
		/// type: "Smith, J" becomes "\"Smith, J\"", and text with no comma is returned unchanged.
		/// </summary>
		private string replaceSpecialCharacters(string text)
		{
			string formattedText = text;
			
			if (formattedText.IndexOf(",") != -1)
			{
				formattedText = "\"" + formattedText + "\"";
			}
			
			return formattedText;
		}
		#endregion
		
		#region Module Access
		/// <summary>
		/// Returns whatever Modules.Find returns, without checking for null.
		/// </summary>
		public DataRow GetModuleDataRow(int moduleID)
		{
			Modules modules = new Modules();
			DataRow dataRow = modules.Find(moduleID);
			
			modules = null;
			return dataRow;
		}
		
		/// <summary>
		/// The two lookups below return an empty string when no module row matches the ID.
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
		#endregion

		#region Directory Access
		/// <summary>
		/// The dialog suggests a "csv" extension and opens in the last import/export directory
		/// saved in module preferences.
		/// </summary>
		public string OpenSaveFileDialog(string title, string filter, string fileName)
		{
			CommonSaveDialogFunctions saveDialog = new CommonSaveDialogFunctions(this.currentModule);
						
			string defaultExtension = "csv";
			string defaultPath = GetLastDirectory();
						
			string returnValue;
			returnValue = saveDialog.SaveFileDialog(title, defaultExtension, defaultPath, filter, fileName);
			
			saveDialog = null;
			return returnValue;
		}
		public string OpenFolderDialog(string title)
		{
			CommonOpenDialogFunctions openDialog = new CommonOpenDialogFunctions(this.currentModule);
			
			string returnValue  = openDialog.OpenFolderDialog(GetLastDirectory(), title);
			
			openDialog = null;
			return returnValue;
		}
		/// <summary>
		/// Any extension other than "csv", including "txt" or none at all, is treated as
		/// TabDelimited, so "designs" gives TabDelimited.
		/// </summary>
		public FileType GetFileType(string filePath)
		{
			FileType returnValue = FileType.TabDelimited;
			string extension = GetExtension(filePath);
			switch (extension.ToLower())
			{
				case "csv":
					returnValue = FileType.CSV;
					break;
				case "txt":
					returnValue = FileType.TabDelimited;
					break;
				default:
					returnValue = FileType.TabDelimited;
					break;
			}
			return returnValue;
		}
		/// <summary>
		/// Month, day and year joined by slashes with no zero padding and no culture formatting, so
		/// month 3 and day 7 start the text with "3/7/".
		/// </summary>
		public string FormatDate(DateTime dateTime)
		{
			string month = dateTime.Month.ToString();
			string day = dateTime.Day.ToString();
			string year = dateTime.Year.ToString();
			
			string returnValue;
			
			returnValue = month + "/" + day + "/" + year;
			
			return returnValue;
		}
		/// <summary>
		/// True when Convert.ToInt32 succeeds; "12" gives true, while "1.5", "" or a value beyond
		/// the Int32 range throws and gives false.
		/// </summary>
		public bool isNumber(string strNumber)
		{
			try
			{
				int number = Convert.ToInt32(strNumber);
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// An empty message shows nothing and returns Cancel.
		/// </summary>
		public DialogResult DisplayMessage(Form window, string message, MessageBoxButtons messageBoxButtons)
		{
			DialogResult result = DialogResult.Cancel;

			if (message != "")
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
				result = commonFormFunctions.MsgBox(window, message, "", messageBoxButtons);
				commonFormFunctions = null;
			}
			
			return result;
		}
		/// <summary>
		/// Empty when the module or its system preference object is null; virtual so a subclass can
		/// supply another directory.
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
		/// Saves only the directory part of the path into module preferences, and does nothing when
		/// the module or its preference object is null.
		/// </summary>
		public void SetLastDirectory(string newDirectoryName)
		{
			if (this.currentModule != null)
			{
				if (this.currentModule.modulePreference != null)
				{
					string directoryName = newDirectoryName;
					string delimiter = ",";
					// For a comma-separated list only the first entry counts:
					// "C:\a\b.csv,C:\a\c.csv" keeps "C:\a\b.csv", which then reduces to "C:\a\".
					if (newDirectoryName.IndexOf(delimiter) != -1)
					{
						char[] delimiters = delimiter.ToCharArray();
						string[] theseDirectoryNames = newDirectoryName.Split(delimiters);
						directoryName = theseDirectoryNames[0];
					}

					directoryName = GetDirectoryFromFileName(directoryName);

					this.currentModule.modulePreference.LastDirectory_ImportExport = directoryName;
					this.currentModule.modulePreference.Save();
				}
			}
		}
		/// <summary>
		/// Keeps everything up to and including the last backslash: "C:\x\y.csv" gives "C:\x\".
		/// </summary>
		public string GetDirectoryFromFileName(string filePath)
		{
			string directoryFilePath = "";
			if (filePath != "")
			{
				int charactersFromFront = filePath.LastIndexOf("\\");
				
				// A backslash at index 0, or none at all, gives an empty result, so "\y.csv" gives
				// "".
				if (charactersFromFront > 0)
				{
					directoryFilePath = filePath.Substring(0,charactersFromFront + 1);
				}
			}
			
			return directoryFilePath;
		}
		#endregion
		
		#region Config Values
		/// <summary>
		/// Empty when the module or its config object is null.
		/// </summary>
		public string GetProgramName()
		{
			string programName = "";
			if (this.currentModule != null)
			{
				if (this.currentModule.moduleConfig_Module != null)
				{
					programName = this.currentModule.moduleConfig_Module.ProgramName;
				}
			}
			
			return programName;
		}
		#endregion
	}
}
