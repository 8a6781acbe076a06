/*
 * Exports the module's inventory or wish-list fabric records as a delimited text file, and offers
 * helpers for name lookups, dialogs, messages and the remembered import/export directory.
 * ExportFile picks a delimiter from the FileType and stores it in the delimiter field. It then
 * builds a heading row and one row per record not flagged as deleted, swaps the path's extension
 * and passes the text to FileFunctions. The row builders resolve line, manufacturer and rating
 * names through lookup methods that load their tables on first use and keep them in fields for the
 * life of the instance. The row builders read the delimiter field, so they must run after
 * ExportFile has set it.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ExportController
{
	/// <summary>
	/// Each instance keeps its own lookup tables, so a new ExportManager starts with none loaded
	/// and loads them again as lookups need them.
	/// </summary>
	public class ExportManager
	{
		private const string MODULENAME = "ExportManager.cs";

		public easyModule currentModule;
		/// <summary>
		/// Set at the start of each ExportFile call from getDelimiter, then read by
		/// addColumnHeadings, setCategoryItemData and both fabric row builders.
		/// </summary>
		private string delimiter;
		private ErrorLogger errorLogger = new ErrorLogger();
		/// <summary>
		/// Passed to LoadByCategory the first time GetCategoryItem(int, int) fills
		/// categoryItemsDataTable, and used by setCategoryItemData for its parent lookups.
		/// </summary>
		public int currentCategoryID;

		// Internal data tables
		DataTable manufacturersDataTable;
		/// <summary>
		/// Together with manufacturersDataTable, these tables are each loaded by the first lookup
		/// that needs them and reused afterwards; nothing in this class reloads or clears them.
		/// </summary>
		DataTable linesDataTable;
		DataTable fabricsDataTable;
		DataTable ratingsDataTable;
		DataTable categoriesDataTable;
		DataTable categoryItemsDataTable;

		/// <summary>
		/// One value chooses both the delimiter (comma or tab) and the extension (.csv or .txt)
		/// used by ExportFile.
		/// </summary>
		public enum FileType
		{
			CSV,
			TabDelimited
		}

		public enum SourceType
		{
			MyInventoryFabrics,
			MyWishListFabrics
		}
	
		/// <summary>
		/// The module is stored as given; the directory and program-name helpers check it for null,
		/// but the fabric row builders read currentModule.currentModuleID directly.
		/// </summary>
		public ExportManager(easyModule currentmodule)
		{
			this.currentModule = currentmodule;
		}

		/// <summary>
		/// Returns whatever FileFunctions.SaveFile reports. For example, "C:\Export\fabrics.dat"
		/// with TabDelimited is written as "C:\Export\fabrics.txt" with tab-separated fields. A
		/// path with no dot makes formatFilePath return an empty string, which is then passed on as
		/// the save path.
		/// </summary>
		public bool ExportFile(string filePath, FileType fileType, SourceType sourceType)
		{
			bool bResult = false;

			// Setup Delimiter
			delimiter = getDelimiter(fileType);

			// Add File Text
			string fileText = addColumnHeadings();
			// SourceType has two values, so anything other than MyInventoryFabrics takes the
			// wish-list branch.
			if (sourceType == SourceType.MyInventoryFabrics)
			{
				fileText = fileText + getMyInventoryFabricsData();
			}
			else
			{
				fileText = fileText + getMyWishListFabricsData();
			}

			// Save File
			string saveFilePath = formatFilePath(filePath, fileType);
			// The export is always saved with encryption turned off.
			bResult = saveFile(saveFilePath, fileText, false);

			return bResult;
		}

		/// <summary>
		/// Writes the ten headings in the same order the row builders use, with a delimiter between
		/// names, none after LASTUPDATED, and a closing Environment.NewLine.
		/// </summary>
		private string addColumnHeadings()
		{
			string fileText = "";

			// MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED
			fileText = fileText + "MANUFACTURER" + delimiter;
			fileText = fileText + "LINE" + delimiter;
			fileText = fileText + "FABRIC" + delimiter;
			fileText = fileText + "AMOUNT" + delimiter;
			fileText = fileText + "MEASUREMENT" + delimiter;
			fileText = fileText + "PRECUT" + delimiter;
			fileText = fileText + "RATING" + delimiter;
			fileText = fileText + "LIST" + delimiter;
			fileText = fileText + "DESCRIPTION" + delimiter;
			fileText = fileText + "LASTUPDATED";
			fileText = fileText + Environment.NewLine;

			return fileText;
		}
	
		private bool saveFile(string filePath, string fileText, bool encrypt)
		{
			bool bResult = true;

			// Save file to System
			FileFunctions fileFunctions = new FileFunctions();
			bResult = fileFunctions.SaveFile(filePath, fileText, encrypt);
			fileFunctions = null;

			return bResult;
		}

		/// <summary>
		/// Cuts the path at its last dot and appends the new extension, so "list.backup.csv" with
		/// TabDelimited becomes "list.backup.txt". With no dot at all, the result is an empty
		/// string.
		/// </summary>
		private string formatFilePath(string filePath, FileType fileType)
		{
			string newfilePath = "";

			int dotPosition = filePath.LastIndexOf(".");

			string newExtension = getNewExtension(fileType);
			if (dotPosition != (-1))
			{
				newfilePath = filePath.Substring(0, (dotPosition)) + newExtension;
			}
			return newfilePath;
		}

		/// <summary>
		/// An enum value outside the two named cases, such as a cast integer, leaves the extension
		/// empty.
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

		/// <summary>
		/// The local variable hides the delimiter field; the caller stores the result in the field.
		/// A value outside the two cases yields an empty delimiter.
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

		/// <summary>
		/// Returns the lowercased text after the last dot, without the dot, so "Report.CSV" gives
		/// "csv". An empty path or one with no dot gives "". A null path throws when Length is
		/// read.
		/// </summary>
		public string GetExtension(string filePath)
		{
			string extension = "";

			if (filePath.Length > 0)
			{
				int dotPosition = filePath.LastIndexOf(".");
				if (dotPosition >= 0)
				{
					extension = filePath.Substring(dotPosition + 1).ToLower();
				}
			}

			return extension;
		}
	
		/// <summary>
		/// Only a case-insensitive "csv" extension gives CSV; every other extension falls back to
		/// TabDelimited, the reverse of the public overload's default.
		/// </summary>
		private FileType GetFileType(string filePath, string extension)
		{
			FileType filetype = FileType.TabDelimited;

			string delimiter = getDelimiter(filetype);

			if (extension.ToLower() == "csv")
			{
				filetype = FileType.CSV;
			}
			return filetype;
		}

		/// <summary>
		/// The categories table is loaded once and cached. A name with no matching row returns 0,
		/// and a non-numeric ID in a matched row makes Convert.ToInt32 throw.
		/// </summary>
		public int GetCategoryID(string categoryName)
		{
			int categoryID = 0;

			Categories _Categories = new Categories();
			DataRow foundRow;
			if (categoriesDataTable == null)
			{
				categoriesDataTable = _Categories.Load();
			}
			foundRow = _Categories.Find(categoriesDataTable, categoryName);
			if (foundRow != null)
			{
				categoryID = Convert.ToInt32(foundRow[_Categories.FIELD_CATEGORYID].ToString());
			}
			foundRow = null;
			_Categories = null;

			return categoryID;
		}

		/// <summary>
		/// Builds one seven-field row for a category item. The second and fourth fields are left
		/// empty, and the two image fields are written without passing through
		/// replaceSpecialCharacters. A null row returns an empty string.
		/// </summary>
		private string setCategoryItemData(DataRow dataRow)
		{
			string sData = "";

			if (dataRow != null)
			{
				CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
				CategoryItems _CategoryItems = new CategoryItems();
				// The parent ID column must hold an integer or Convert.ToInt32 throws. A parent ID
				// with no match in the cached table gives an empty parent name.
				string parentName = GetCategoryItem(currentCategoryID, Convert.ToInt32(dataRow[_CategoryItems.FIELD_CATEGORYITEMPARENTID].ToString()));

				// CATEGORYITEMNAME,CATEGORYTYPE,DESCRIPTION,PARENT,MANUFACTURER,IMAGEFILENAME,IMAGEFILEDATA
				sData = sData + replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[_CategoryItems.FIELD_CATEGORYITEMNAME].ToString())) + delimiter;
				sData = sData + delimiter;
				sData = sData + replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(dataRow[_CategoryItems.FIELD_CATEGORYITEMDESCRIPTION].ToString())) + delimiter;
				sData = sData + delimiter;
				sData = sData + replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(parentName)) + delimiter;
				sData = sData + dataRow[_CategoryItems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString() + delimiter;
				sData = sData + dataRow[_CategoryItems.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
				sData = sData + Environment.NewLine;

				_CategoryItems = null;
				commonFormatFunctions = null;

			}
			return sData;
		}

		/// <summary>
		/// On the first call the category-item table is loaded with currentCategoryID and cached.
		/// An ID with no matching row returns "".
		/// </summary>
		public string GetCategoryItem(int categoryID, int categoryItemID)
		{
			string categoryItemName = "";

			CategoryItems _CategoryItems = new CategoryItems();
			DataRow foundRow;
			if (categoryItemsDataTable == null)
			{
				categoryItemsDataTable = _CategoryItems.LoadByCategory(currentCategoryID);
			}
			foundRow = _CategoryItems.Find(categoryItemsDataTable, categoryItemID);
			if (foundRow != null)
			{
				categoryItemName = foundRow[_CategoryItems.FIELD_CATEGORYITEMNAME].ToString();
			}
			foundRow = null;
			_CategoryItems = null;

			return categoryItemName;
		}

		/// <summary>
		/// Searches categoryItemsDataTable without loading it, so a prior call to the other
		/// overload (or setCategoryItemData) must have filled it. A name with no match returns 0.
		/// </summary>
		public int GetCategoryItem(int categoryID, string categoryItemName)
		{
			int categoryItemID = 0;

			CategoryItems _CategoryItems = new CategoryItems();
			DataRow foundRow = _CategoryItems.Find(categoryItemsDataTable, categoryItemName);
			if (foundRow != null)
			{
				categoryItemID = Convert.ToInt32(foundRow[_CategoryItems.FIELD_CATEGORYITEMID].ToString());
			}
			foundRow = null;
			_CategoryItems = null;

			return categoryItemID;
		}

		/// <summary>
		/// Loads every inventory row and converts all of its columns before checking the deleted
		/// flag. Because of this order, a malformed value in a deleted row still throws and stops
		/// the export. Only rows whose flag is false are appended.
		/// </summary>
		private string getMyInventoryFabricsData()
		{
			string fileText = "";
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			MyInventoryFabrics _MyInventoryFabrics = new MyInventoryFabrics();
			DataTable dataTable = _MyInventoryFabrics.Load();
			_MyInventoryFabrics.currentModuleID = currentModule.currentModuleID;
			_MyInventoryFabrics.SetForeignKeys();

			foreach(DataRow foundRow in dataTable.Rows)
			{
				// Get MyInventoryFabric Data
				int myInventoryFabricID = Convert.ToInt32(foundRow[_MyInventoryFabrics.FIELD_MYINVENTORYFABRICID].ToString());
				int myInventoryFabricFabricID = Convert.ToInt32(foundRow[_MyInventoryFabrics.FIELD_MYINVENTORYFABRICFABRICID].ToString());
				// The line name comes from the fabric and line tables through the fabric ID rather
				// than from this row. The manufacturer is then matched by that line's name, not by
				// its ID.
				string lineName = GetLineNameFromFabricID(myInventoryFabricFabricID);
				string manufacturerName = GetManufacturerFromLineName(lineName);
				string fabricName = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(foundRow[_MyInventoryFabrics.FIELD_FABRICNAME].ToString()));
				// The amount is appended with decimal's default culture-dependent formatting and
				// is not passed through replaceSpecialCharacters.
				decimal myInventoryFabricAmount = Convert.ToDecimal(foundRow[_MyInventoryFabrics.FIELD_MYINVENTORYFABRICAMOUNT].ToString());
				int myInventoryFabricMeasurementID = Convert.ToInt32(foundRow[_MyInventoryFabrics.FIELD_MYINVENTORYFABRICMEASUREMENTID].ToString());
				string myInventoryFabricMeasurementName = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(foundRow[_MyInventoryFabrics.FIELD_MEASUREMENTNAME].ToString()));
				int myInventoryFabricPreCutID = Convert.ToInt32(foundRow[_MyInventoryFabrics.FIELD_MYINVENTORYFABRICPRECUTID].ToString());
				string myInventoryFabricPreCutName = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(foundRow[_MyInventoryFabrics.FIELD_PRECUTNAME].ToString()));
				int myInventoryFabricRatingID = Convert.ToInt32(foundRow[_MyInventoryFabrics.FIELD_MYINVENTORYFABRICRATINGID].ToString());
				string myInventoryFabricRatingName = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(foundRow[_MyInventoryFabrics.FIELD_RATINGNAME].ToString()));
				int myInventoryFabricMyInventoryListID = Convert.ToInt32(foundRow[_MyInventoryFabrics.FIELD_MYINVENTORYFABRICMYINVENTORYLISTID].ToString());
				string myInventoryFabricMyInventoryListName = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(foundRow[_MyInventoryFabrics.FIELD_MYINVENTORYLISTNAME].ToString()));
				string myInventoryFabricDescription = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(foundRow[_MyInventoryFabrics.FIELD_MYINVENTORYFABRICDESCRIPTION].ToString()));
				string myInventoryFabricLastUpdated = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(foundRow[_MyInventoryFabrics.FIELD_MYINVENTORYFABRICLASTUPDATED].ToString()));

				// Convert.ToBoolean accepts "True" or "False" in any letter case; any other text,
				// including an empty string, throws FormatException.
				bool myInventoryFabricIsDeleted = Convert.ToBoolean(foundRow[_MyInventoryFabrics.FIELD_MYINVENTORYFABRICISDELETED].ToString());
				if (myInventoryFabricIsDeleted == false)
				{

					// MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED
					fileText = fileText + manufacturerName + delimiter;
					fileText = fileText + lineName + delimiter;
					fileText = fileText + fabricName + delimiter;
					fileText = fileText + myInventoryFabricAmount + delimiter;
					fileText = fileText + myInventoryFabricMeasurementName + delimiter;
					fileText = fileText + myInventoryFabricPreCutName + delimiter;
					fileText = fileText + myInventoryFabricRatingName + delimiter;
					fileText = fileText + myInventoryFabricMyInventoryListName + delimiter;
					fileText = fileText + myInventoryFabricDescription + delimiter;
					fileText = fileText + myInventoryFabricLastUpdated + delimiter;
					fileText = fileText + Environment.NewLine;

				}
			}
			_MyInventoryFabrics = null;
			commonFormatFunctions = null;
			return fileText;		
		}

		/// <summary>
		/// Follows the same steps as getMyInventoryFabricsData. The differences: the rating name is
		/// looked up by ID through GetRatingName instead of read from a row column, and the last
		/// field has no delimiter after it.
		/// </summary>
		private string getMyWishListFabricsData()
		{
			string fileText = "";
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			MyWishListFabrics _MyWishListFabrics = new MyWishListFabrics();
			DataTable dataTable = _MyWishListFabrics.Load();
			_MyWishListFabrics.currentModuleID = currentModule.currentModuleID;
			_MyWishListFabrics.SetForeignKeys();

			foreach(DataRow foundRow in dataTable.Rows)
			{
				// Get MyWishListFabric Data
				int myWishListFabricID = Convert.ToInt32(foundRow[_MyWishListFabrics.FIELD_MYWISHLISTFABRICID].ToString());
				int myWishListFabricFabricID = Convert.ToInt32(foundRow[_MyWishListFabrics.FIELD_MYWISHLISTFABRICFABRICID].ToString());
				string lineName = GetLineNameFromFabricID(myWishListFabricFabricID);
				string manufacturerName = GetManufacturerFromLineName(lineName);
				string fabricName = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(foundRow[_MyWishListFabrics.FIELD_FABRICNAME].ToString()));
				decimal myWishListFabricAmount = Convert.ToDecimal(foundRow[_MyWishListFabrics.FIELD_MYWISHLISTFABRICAMOUNT].ToString());
				int myWishListFabricMeasurementID = Convert.ToInt32(foundRow[_MyWishListFabrics.FIELD_MYWISHLISTFABRICMEASUREMENTID].ToString());
				string myWishListFabricMeasurementName = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(foundRow[_MyWishListFabrics.FIELD_MEASUREMENTNAME].ToString()));
				int myWishListFabricPreCutID = Convert.ToInt32(foundRow[_MyWishListFabrics.FIELD_MYWISHLISTFABRICPRECUTID].ToString());
				string myWishListFabricPreCutName = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(foundRow[_MyWishListFabrics.FIELD_PRECUTNAME].ToString()));
				int myWishListFabricRatingID = Convert.ToInt32(foundRow[_MyWishListFabrics.FIELD_MYWISHLISTFABRICRATINGID].ToString());
				// A rating ID missing from the cached ratings table yields an empty rating name,
				// which is written as an empty field.
				string myWishListFabricRatingName = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(GetRatingName(myWishListFabricRatingID)));
				int myWishListFabricMyWishListID = Convert.ToInt32(foundRow[_MyWishListFabrics.FIELD_MYWISHLISTFABRICMYWISHLISTLISTID].ToString());
				string myWishListFabricMyWishListName = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(foundRow[_MyWishListFabrics.FIELD_MYWISHLISTLISTNAME].ToString()));
				string myWishListFabricDescription = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(foundRow[_MyWishListFabrics.FIELD_MYWISHLISTFABRICDESCRIPTION].ToString()));
				string myWishListFabricLastUpdated = replaceSpecialCharacters(commonFormatFunctions.FormatStringForDisplay(foundRow[_MyWishListFabrics.FIELD_MYWISHLISTFABRICLASTUPDATED].ToString()));

				bool myWishListFabricIsDeleted = Convert.ToBoolean(foundRow[_MyWishListFabrics.FIELD_MYWISHLISTFABRICISDELETED].ToString());
				if (myWishListFabricIsDeleted == false)
				{
					// MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED
					fileText = fileText + manufacturerName + delimiter;
					fileText = fileText + lineName + delimiter;
					fileText = fileText + fabricName + delimiter;
					fileText = fileText + myWishListFabricAmount + delimiter;
					fileText = fileText + myWishListFabricMeasurementName + delimiter;
					fileText = fileText + myWishListFabricPreCutName + delimiter;
					fileText = fileText + myWishListFabricRatingName + delimiter;
					fileText = fileText + myWishListFabricMyWishListName + delimiter;
					fileText = fileText + myWishListFabricDescription + delimiter;
					fileText = fileText + myWishListFabricLastUpdated;
					fileText = fileText + Environment.NewLine;
					
				}

			}
			_MyWishListFabrics = null;
			commonFormatFunctions = null;
			return fileText;		
		}

		/// <summary>
		/// The ratings table is loaded on first use and reused by later calls. An ID with no
		/// matching row returns "".
		/// </summary>
		public string GetRatingName(int ratingID)
		{
			string ratingName = "";
			

			Ratings _Ratings = new Ratings();
			DataRow foundRow;
			if (ratingsDataTable == null)
			{
				ratingsDataTable = _Ratings.Load();
			}
			foundRow = _Ratings.Find(ratingsDataTable, ratingID);
			if (foundRow != null)
			{
				ratingName = foundRow[_Ratings.FIELD_RATINGNAME].ToString();
			}
			_Ratings = null;

			return ratingName;
		}
	
		/// <summary>
		/// Both tables are loaded once. A line name with no match leaves manufacturerID at 0, which
		/// is still looked up in the manufacturers table. So an unknown line returns "" unless a
		/// manufacturer row with ID 0 exists.
		/// </summary>
		public string GetManufacturerFromLineName(string lineName)
		{
			string manufacturerName = "";
			Manufacturers _Manufacturers = new Manufacturers();
			if (manufacturersDataTable == null)
			{
				manufacturersDataTable = _Manufacturers.Load();
			}
			Lines _Lines = new Lines();
			if (linesDataTable == null)
			{
				linesDataTable = _Lines.Load();
			}
			DataRow foundRow;
			foundRow = _Lines.Find(linesDataTable, lineName);
			int manufacturerID = 0;
			if (foundRow != null)
			{
				manufacturerID = Convert.ToInt32(foundRow[_Lines.FIELD_LINEMANUFACTURERID].ToString());
			}
			DataRow foundRow2;
			foundRow2 = _Manufacturers.Find(manufacturersDataTable, manufacturerID);
			if (foundRow2 != null)
			{
				manufacturerName = foundRow2[_Manufacturers.FIELD_MANUFACTURERNAME].ToString();
			}
			_Manufacturers = null;
			_Lines = null;

			return manufacturerName;
		}

		/// <summary>
		/// A missing fabric, or a fabric whose line ID is not an integer, leaves lineID at 0. The
		/// line table is then searched for ID 0 and normally returns "".
		/// </summary>
		public string GetLineNameFromFabricID(int fabricID)
		{
			string lineName = "";

			// Retrieve _Fabric Data
			Fabrics _Fabrics = new Fabrics();
			if (fabricsDataTable == null)
			{
				fabricsDataTable = _Fabrics.Load();
			}
			DataRow foundRow = _Fabrics.Find(fabricsDataTable, fabricID);
			int lineID = 0;
			if (foundRow != null)
			{
				// Guards the conversion because an empty or DBNull line ID turns into "" through
				// ToString, and Convert.ToInt32 would throw on that.
				if (isNumber(foundRow[_Fabrics.FIELD_FABRICLINEID].ToString()))
				{
					lineID = Convert.ToInt32(foundRow[_Fabrics.FIELD_FABRICLINEID].ToString());
				}
			}

			Lines _Lines = new Lines();
			if (linesDataTable == null)
			{
				linesDataTable = _Lines.Load();
			}
			DataRow foundRow2 = _Lines.Find(linesDataTable, lineID);
			if (foundRow2 != null)
			{
				lineName = foundRow2[_Lines.FIELD_LINENAME].ToString();
			}
			_Lines = null;
			_Fabrics = null;

			return lineName;
		}

		/// <summary>
		/// Wraps text containing a comma in double quotes, so Red, White becomes "Red, White". The
		/// check looks only for commas, whichever delimiter the export uses, so tab-delimited files
		/// get the same quoting. A null argument throws at IndexOf.
		/// </summary>
		private string replaceSpecialCharacters(string text)
		{
			string replText = text;
			if (replText.IndexOf(",") != -1)
			{
				replText = "\"" + replText + "\"";
			}
			return replText;
		}

		/// <summary>
		/// Returns the row from Modules.Find unchanged; the name and description getters below
		/// treat a null row as not found and return "".
		/// </summary>
		public DataRow GetModuleDataRow(int moduleID)
		{
			Modules _Modules = new Modules();
			DataRow foundRow = _Modules.Find(moduleID);
			_Modules = null;

			return foundRow;
		}

		public string GetModuleName(int moduleID)
		{
			string moduleName = "";

			Modules _Modules = new Modules();
			DataRow foundRow = _Modules.Find(moduleID);
			if (foundRow != null)
			{
				moduleName = foundRow[_Modules.FIELD_MODULENAME].ToString();
			}
			_Modules = null;

			return moduleName;
		}

		public string GetModuleDescription(int moduleID)
		{
			string description = "";

			Modules _Modules = new Modules();
			DataRow foundRow = _Modules.Find(moduleID);
			if (foundRow != null)
			{
				description = foundRow[_Modules.FIELD_MODULEDESCRIPTION].ToString();
			}
			_Modules = null;

			return description;
		}
	
		/// <summary>
		/// The dialog opens in the remembered import/export directory with csv as its default
		/// extension. The returned path is whatever the dialog helper gives back.
		/// </summary>
		public string OpenSaveFileDialog(string title, string filter, string fileName)
		{
			CommonSaveDialogFunctions commonSaveDialogFunctions = new CommonSaveDialogFunctions(currentModule);
			string defaultExtension = "csv";
			string defaultDirectory = GetLastDirectory();
			string filePath = commonSaveDialogFunctions.SaveFileDialog(title, defaultExtension, defaultDirectory, filter, fileName);
			commonSaveDialogFunctions = null;
			return filePath;
		}

		public string OpenFolderDialog(string title)
		{
			CommonOpenDialogFunctions commonOpenDialogFunctions = new CommonOpenDialogFunctions(currentModule);
			string defaultDirectory = GetLastDirectory();
			string selectedPath = commonOpenDialogFunctions.OpenFolderDialog(defaultDirectory, title);
			commonOpenDialogFunctions = null;
			return selectedPath;
		}
	
		/// <summary>
		/// "txt" in any case maps to TabDelimited; every other extension, including none, maps to
		/// CSV.
		/// </summary>
		public FileType GetFileType(string filePath)
		{
			string extension = GetExtension(filePath);
			FileType fileType = FileType.CSV;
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
	
		/// <summary>
		/// Builds month/day/year with no zero padding, so month 3 and day 5 give "3/5/" followed by
		/// the four-digit year.
		/// </summary>
		public string FormatDate(DateTime dateTime)
		{
			string month = dateTime.Month.ToString();
			string day = dateTime.Day.ToString();
			string year = dateTime.Year.ToString();
			string dateString = month + "/" + day + "/" + year;
			return dateString;
		}

		/// <summary>
		/// Returns true when Convert.ToInt32 succeeds: "12" is true; "", "abc" and an out-of-range
		/// "99999999999" are false. A null string converts to 0 and so is true.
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
		/// An empty message skips the dialog and returns Cancel without showing anything; the box
		/// is shown with an empty caption and no owner window.
		/// </summary>
		public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
		{
			DialogResult messageBoxResult = DialogResult.Cancel;

			if (message != "")
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
				messageBoxResult = commonFormFunctions.MsgBox(null, message, "", messageBoxButtons);
				commonFormFunctions = null;
			}
			return messageBoxResult;
		}

		/// <summary>
		/// Same as the overload above, except the given window is passed to MsgBox as the owner.
		/// </summary>
		public DialogResult DisplayMessage(System.Windows.Forms.Form window, string message, MessageBoxButtons messageBoxButtons)
		{
			DialogResult messageBoxResult = DialogResult.Cancel;

			if (message != "")
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
				messageBoxResult = commonFormFunctions.MsgBox(window, message, "", messageBoxButtons);
				commonFormFunctions = null;
			}
			return messageBoxResult;

		}

		/// <summary>
		/// Returns "" when the module or its system preference is missing. Being virtual, a
		/// subclass can supply another default.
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
		/// Returns "" when the module or its module preference is missing.
		/// </summary>
		public string GetLastDirectory()
		{
			string lastDirectoryName = "";
			if (currentModule != null)
			{
				if (currentModule.modulePreference != null)
				{
					lastDirectoryName = currentModule.modulePreference.LastDirectory_ImportExport;
				}
			}
			return lastDirectoryName;
		}

		/// <summary>
		/// When the text holds commas, as with a list of file paths, only the part before the first
		/// comma is kept. That part is cut to its directory and saved to the preferences at once.
		/// For example, "C:\Data\a.csv,C:\Data\b.csv" stores "C:\Data\". A name with no backslash
		/// stores "".
		/// </summary>
		public void SetLastDirectory(string newDirectoryName)
		{
			if (currentModule != null)
			{
				if (currentModule.modulePreference != null)
				{
					string testFile = newDirectoryName;
					string delimiter = ",";
					if (newDirectoryName.IndexOf(delimiter) != -1)
					{
						char[] delimitArray = delimiter.ToCharArray();
						string[] tempArray = newDirectoryName.Split(delimitArray);
						testFile = tempArray[0];
					}
					testFile = GetDirectoryFromFileName(testFile);
					currentModule.modulePreference.LastDirectory_ImportExport = testFile;
					currentModule.modulePreference.Save();
				}
			}
		}

		/// <summary>
		/// Keeps everything up to and including the last backslash, so "C:\Data\a.csv" gives
		/// "C:\Data\". A path whose only backslash is the first character, or that has no
		/// backslash, gives "".
		/// </summary>
		public string GetDirectoryFromFileName(string filePath)
		{
			string sDirectory = "";
			if (filePath != "")
			{
				int pos = filePath.LastIndexOf("\\");
				if (pos > 0)
				{
					sDirectory = filePath.Substring(0, (pos + 1));
				}
			}
			return sDirectory;
		}

		/// <summary>
		/// Returns "" when the module or its config is missing.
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
	}

}
