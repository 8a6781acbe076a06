using System;
using System.Collections.Generic;

//easyDataSuite
using QuanoLix.easySuite.easyModules.easyFabrics.ConfigDAO;
using ChartTypes = QuanoLix.easySuite.UpdateDAO.ChartTypes;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController
{
    /// <summary>
    /// Base controller for the info panels. It caches lookup tables on first use and provides
    /// overridable load, save, add, edit and delete hooks. The base versions return false or do
    /// nothing.
    /// </summary>
    public class IInfoPanelController
    {
        private const string MODULENAME = "IInfoPanelController.cs";

        ErrorLogger errorLogger = new ErrorLogger();
        
        public DataTable categoriesDataTable;
        public DataTable categoryItemsDataTable;
        public DataTable keywordsDataTable;
        public DataTable ratingsDataTable;
        public DataTable manufacturersDataTable;
        public DataTable linesDataTable;

        public DataTable currentDataTable;
        public DataRow currentDataRow;
        public DataTable parentDataTable;

        public string COLUMNNAME_SORT = "SORT";

        public int currentID;
        public int previousID;
        public int widthMargin = 10;
        public int heightMargin = 2;
        public int currentChartIndex;
        public int currentChartNumber;
        public int currentModuleID = 0;

        public easyModule currentModule;
        public int panelToolBarHeight = 30;
        public int fabricChartTypeID;
        public int mode_Pro = 2;

        public string currentFilePath;

        public SuiteStatusBar suiteStatusBar;

        public Form mdiParent;

        #region CONSTRUCTORS

        public IInfoPanelController()
        { }

        public IInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
        }

        public IInfoPanelController(SuiteStatusBar suitestatusbar, Form mdiparent)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
        }
        #endregion CONSTRUCTORS

        public virtual void InitializeVariables()
        { }

        /// <summary>
        /// Initializes the currentID
        /// </summary>
        public virtual void InitializeCurrentID()
        {

        }

        /// <summary>
        /// Clears the Combo Box menu items.
        /// </summary>
        public void ClearComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                // clear all previously loaded menu items

                while (combobox.Items.Count > 0)
                {
                    // Items are removed one at a time from the front until the list is empty.
                    // Items.Clear() would also empty the list.
                    combobox.Items.Remove(combobox.Items[0]);
                }
            }
        }

        /// <summary>
        /// Loads a combo box
        /// </summary>
        public virtual void LoadComboBox()
        { }

        /// <summary>
        /// Loads a combo box
        /// </summary>
        public virtual void LoadComboBox(ComboBox combobox)
        { }

        /// <summary>
        /// Loads a combo box
        /// </summary>
        public virtual void LoadComboBox(bool reload)
        { }

        /// <summary>
        /// Loads a combo box
        /// </summary>
        public virtual void LoadComboBox1()
        { }

        /// <summary>
        /// Loads a combo box
        /// </summary>
        public virtual void LoadComboBox1(bool reload)
        { 
        
        }

        /// <summary>
        /// Sets the Current DataRow by the name passed.
        /// </summary>
        public virtual void SetCurrentDataRow(string name)
        { }

        /// <summary>
        /// Sets the StatusBar's current parent panel.
        /// </summary>
        public virtual void SetStatusBar()
        {
            if (suiteStatusBar != null)
            {
                string name = "";
                suiteStatusBar.UpdateCurrentParentPanel(name);
            }
        }

        /// <summary>
        /// Sets the StatusBar's current parent panel.
        /// </summary>
        /// <param name="description"></param>
        public virtual void SetStatusBar(string description)
        {
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentParentPanel(description);
            }
        }

        /// <summary>
        /// Sets the StatusBar's current parent panel.
        /// </summary>
        /// <param name="combobox"></param>
        public virtual void SetStatusBar(ComboBox combobox)
        {
            // suiteStatusBar is not null-checked in this overload, unlike the other two.
            if (combobox != null)
            {
                if (combobox.SelectedItem != null)
                {
                    string name = combobox.SelectedItem.ToString();
                    suiteStatusBar.UpdateCurrentParentPanel(name);
                }
            }
        }

        /// <summary>
        /// Returns the chart type id based on the chart type name.
        /// </summary>
        /// <param name="chartTypeName"></param>
        public int GetChartTypeID(string chartTypeName)
        {
            // Returns 0 when no chart type has the given name. Callers should treat 0 as not
            // found.
            int chartTypeID = 0;

            //GET CHART TYPE INFORMATION FROM DATABASE
            ChartTypes chartTypes = new ChartTypes();
            DataRow chartTypeRow = chartTypes.Find(chartTypeName);

            if (chartTypeRow != null)
            {
                chartTypeID = Convert.ToInt32(chartTypeRow[chartTypes.FIELD_CHARTTYPEID].ToString());
            }
            chartTypes = null;
            return chartTypeID;
        }

        /// <summary>
        /// Performs the initial save or the edits to the items in the combo box
        /// </summary>
        public virtual bool Save()
        {
            return true;
        }

        /// <summary>
        /// Displays Information Message.
        /// If action passes the validations.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        public DialogResult DisplayMessage(string message, string caption)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            DialogResult button = commonFormFunctions.MsgBox((IWin32Window)null, message, caption, MessageBoxButtons.OK);
            commonFormFunctions = null;
            return button;
        }

        /// <summary>
        /// Resets the LastUpdated data entry fields in the active form, as well as the local
        /// variable used in holding the current id.
        /// </summary>
        public virtual void ResetLastUpdated()
        {

        }

        /// <summary>
        /// Gets the delete message based on the combobox passed.
        /// </summary>
        /// <param name="combobox"></param>
        public virtual string GetDeleteMessage(ComboBox combobox)
        {
            string name = "";
            string objectname = " List";
            if (combobox != null)
            {
                if (combobox.SelectedItem != null)
                {
                    name = combobox.SelectedItem.ToString();
                }
            }
            // With no selection the name is empty, giving "Are you sure you want to delete the
            // List?".
            string message = "Are you sure you want to delete the " + name + objectname + "?";
            return message;
        }

        /// <summary>
        /// Returns the category id of specified category name.
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns>int</returns>
        public int GetCategoryID(string categoryName)
        {
            // Returns 0 when the name is not found in the cached table.
            int categoryID = 0;

            Categories categories = new Categories();
            DataRow currentRow;

            // The categories table is loaded once and shared by the category id and name lookups
            // for the life of the controller.
            if (categoriesDataTable == null)
            {
                categoriesDataTable = categories.Load();
            }
            currentRow = categories.Find(categoriesDataTable, categoryName);
            if (currentRow != null)
            {
                categoryID = Convert.ToInt32(currentRow[categories.FIELD_CATEGORYID].ToString());
            }
            categories = null;
            return categoryID;
        }

        /// <summary>
        /// Returns the category name of specified category id.
        /// </summary>
        /// <param name="categoryID"></param>
        /// <returns>string</returns>
        public string GetCategoryName(int categoryID)
        {
            // Returns an empty string when the id is not found.
            string categoryName = "";

            Categories categories = new Categories();
            DataRow currentRow;

            if (categoriesDataTable == null)
            {
                categoriesDataTable = categories.Load();
            }
            currentRow = categories.Find(categoriesDataTable, categoryID);
            if (currentRow != null)
            {
                categoryName = currentRow[categories.FIELD_CATEGORYNAME].ToString();
            }
            categories = null;
            return categoryName;
        }

        /// <summary>
        /// Returns the category item id of specified category item name.
        /// </summary>
        /// <param name="categoryID"></param>
        /// <param name="categoryItemName"></param>
        /// <returns>int</returns>
        public int GetCategoryItemID(int categoryID, string categoryItemName)
        {
            int categoryItemID = 0;

            CategoryItems categoryItems = new CategoryItems();
            DataRow currentRow;

            // The items of the categoryID passed are loaded on each call. The shared cache is
            // not used here.
            DataTable categoryItemsByCategory = categoryItems.LoadByCategory(categoryID);
            currentRow = categoryItems.Find(categoryItemsByCategory, categoryItemName);
            if (currentRow != null)
            {
                categoryItemID = Convert.ToInt32(currentRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
            }
            categoryItems = null;
            return categoryItemID;
        }

        /// <summary>
        /// Returns the category item name of specified category item id.
        /// </summary>
        /// <param name="categoryItemID"></param>
        /// <returns>string</returns>
        public string GetCategoryItemName(int categoryItemID)
        {
            string categoryItemName = "";

            CategoryItems categoryItems = new CategoryItems();
            DataRow currentRow;

            // When this method fills the cache it loads all items, but if another lookup filled it
            // first, only one category is cached.
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.Load();
            }
            currentRow = categoryItems.Find(categoryItemsDataTable, categoryItemID);
            if (currentRow != null)
            {
                categoryItemName = currentRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
            }
            categoryItems = null;
            return categoryItemName;
        }

        /// <summary>
        /// Returns the category item id of specified category item name.
        /// </summary>
        /// <param name="categoryItemName"></param>
        /// <returns>int</returns>
        public int GetCategoryItemIDFromCategoryItemName(string categoryItemName)
        {
            int categoryItemID = 0;

            CategoryItems categoryItems = new CategoryItems();
            // The first Find runs on the cached table, which may still be null. If that Find
            // returns no row, the table is reloaded with the "Fabrics" category items and the
            // cache is replaced.
            DataRow currentRow = categoryItems.Find(categoryItemsDataTable, categoryItemName);
            if (currentRow != null)
            {
                categoryItemID = Convert.ToInt32(currentRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
            }
            else
            {                
                int categoryID = GetCategoryID("Fabrics");
                categoryItemsDataTable = categoryItems.LoadByCategory(categoryID);
                currentRow = categoryItems.Find(categoryItemsDataTable, categoryItemName);
                if (currentRow != null)
                {
                    categoryItemID = Convert.ToInt32(currentRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
                }
            }
            categoryItems = null;
            return categoryItemID;
        }

        /// <summary>
        /// Returns the category item name of specified category item id.
        /// </summary>
        /// <param name="categoryItemID"></param>
        /// <returns>string</returns>
        public string GetCategoryItemDisplayNameFromCategoryItemID(int categoryItemID)
        {
            string categoryItemName = "";

            CategoryItems categoryItems = new CategoryItems();
            // The same fallback applies here: on a miss the cache is reloaded and replaced with
            // the "Fabrics" items, then searched again.
            DataRow currentRow = categoryItems.Find(categoryItemsDataTable, categoryItemID);
            if (currentRow != null)
            {
                categoryItemName = currentRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
            }
            else
            {                
                int categoryID = GetCategoryID("Fabrics");
                categoryItemsDataTable = categoryItems.LoadByCategory(categoryID);
                currentRow = categoryItems.Find(categoryItemsDataTable, categoryItemID);
                if (currentRow != null)
                {
                    categoryItemName = currentRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();
                }
            }
            categoryItems = null;
            return categoryItemName;
        }

        /// <summary>
        /// Checks if the name passed is already an existing category item.
        /// </summary>
        /// <param name="name"></param>
        /// <returns>bool</returns>
        public bool IsExistingCategoryItem(string name)
        {
            bool isExisting = false;

            CategoryItems categoryItems = new CategoryItems();
            DataRow currentRow = categoryItems.Find(name);
            if (currentRow != null)
            {
                isExisting = true;
            }
            categoryItems = null;
            currentRow = null;
            return isExisting;
        }

        /// <summary>
        /// Saves a new or existing fabric Keyword.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        public bool SaveKeyword(int id, string name)
        {
            bool saveSuccess = false;
            Keywords keywords = new Keywords();

            // The table is loaded on first use and again for each change, so a change always
            // works against a table holding the keyword being changed.
            if (keywordsDataTable == null || id != 0)
            {
                if (id == 0)
                {
                    keywordsDataTable = keywords.Load();
                }
                else
                {
                    keywordsDataTable = keywords.Load(id);
                }
            }
            // Without a current module nothing is added or changed, saveSuccess stays false, and
            // Save is skipped.
            if (currentModule != null)
            {
                if (id == 0)
                {
                    saveSuccess = keywords.Add(keywordsDataTable, currentModule.currentModuleID, name);
                }
                else
                {
                    saveSuccess = keywords.Change(keywordsDataTable, id, currentModule.currentModuleID, name);
                }
            }
            // Save runs only after a successful Add or Change, so the return value is false if
            // either step fails.
            if (saveSuccess)
            {
                saveSuccess = keywords.Save();
            }
            keywords = null;
            return saveSuccess;
        }

        /// <summary>
        /// Checks if fabric Keyword already exists.
        /// </summary>
        /// <param name="moduleid"></param>
        /// <param name="name"></param>
        /// <returns>bool</returns>
        public bool IsExistingKeyword(int moduleid, string name)
        {
            bool isExisting = false;

            Keywords keywords = new Keywords();
            DataRow currentRow = keywords.Find(moduleid, name);
            if (currentRow != null)
            {
                isExisting = true;
            }
            keywords = null;
            currentRow = null;
            return isExisting;
        }

        /// <summary>
        /// Returns the rating id of specified rating name.
        /// </summary>
        /// <param name="ratingName"></param>
        /// <returns>int</returns>
        public int GetRatingID(string ratingName)
        {
            int ratingID = 0;

            Ratings ratings = new Ratings();
            DataRow currentRow;

            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.Load();
            }
            currentRow = ratings.Find(ratingsDataTable, ratingName);
            if (currentRow != null)
            {
                ratingID = Convert.ToInt32(currentRow[ratings.FIELD_RATINGID].ToString());
            }
            ratings = null;
            return ratingID;
        }

        /// <summary>
        /// Returns the rating name of specified rating id.
        /// </summary>
        /// <param name="ratingID"></param>
        /// <returns>string</returns>
        public string GetRatingName(int ratingID)
        {
            string ratingName = "";

            Ratings ratings = new Ratings();
            DataRow currentRow;

            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.Load();
            }
            currentRow = ratings.Find(ratingsDataTable, ratingID);
            if (currentRow != null)
            {
                ratingName = currentRow[ratings.FIELD_RATINGNAME].ToString();
            }
            ratings = null;
            return ratingName;
        }

        /// <summary>
        /// Saves a new or existing rating.
        /// </summary>
        /// <param name="name"></param>
        public bool SaveRating(int id, string name, string value, string imageFileName, string embeddedImage)
        {
            bool saveSuccess = false;
            Ratings ratings = new Ratings();
            ModuleRatings moduleRatings = new ModuleRatings();

            // The cached table is filled on first use, and reloaded when a change names an id
            // that it does not hold.
            if (ratingsDataTable == null || (id != 0 && ratings.Find(ratingsDataTable, id) == null))
            {
                if (id == 0)
                {
                    ratingsDataTable = ratings.Load();
                }
                else
                {
                    ratingsDataTable = ratings.Load(id);
                }
            }
            if (id == 0)
            {
                saveSuccess = ratings.Add(ratingsDataTable, name, value, imageFileName, embeddedImage, System.DateTime.Now);

                //Get the new saved ratingid
                DataRow currentRow = ratings.Find(name);
                if (currentRow != null)
                {
                    id = Convert.ToInt32(currentRow[ratings.FIELD_RATINGID].ToString());
                }
                // The module link is only added when the name lookup found a nonzero id. Otherwise
                // the rating is saved without a module link.
                if (id != 0) 
                {
                    if (currentModule != null)
                    {
                        saveSuccess = moduleRatings.Add(currentModule.currentModuleID, id);
                    }
                }
            }
            else
            {
                saveSuccess = ratings.Change(ratingsDataTable, id, name, value, imageFileName, embeddedImage, System.DateTime.Now);
    
                //Create Connection to ModuleRatings
                int moduleRatingID = 0;
                DataRow currentRow = null;
                if (currentModule != null)
                {
                    currentRow = moduleRatings.Find(currentModule.currentModuleID, id);
                }
                if (currentRow != null)
                {
                    moduleRatingID = Convert.ToInt32(currentRow[moduleRatings.FIELD_MODULERATINGID].ToString());
                }
                // An existing rating is re-linked only when a module link row already exists. No
                // link is created here for a rating that has none.
                if (moduleRatingID != 0)
                {
                    if (currentModule != null)
                    {
                        saveSuccess = moduleRatings.Change(moduleRatingID, currentModule.currentModuleID, id);
                    }
                }
            }
            // Both Save calls always run, whatever the Add or Change calls returned. Any earlier
            // failure or a failed save of either table is reported.
            saveSuccess = ratings.Save() && saveSuccess;
            saveSuccess = moduleRatings.Save() && saveSuccess;
            ratings = null;
            moduleRatings = null;
            return saveSuccess;
        }

        /// <summary>
        /// Checks if Rating already exists.
        /// </summary>
        /// <param name="name"></param>
        /// <returns>bool</returns>
        public bool IsExistingRating(int moduleid, string name)
        {
            bool isExisting = false;

            // moduleid is not used. The lookup is by name across all ratings.
            Ratings keywords = new Ratings();
            DataRow currentRow = keywords.Find(name);
            if (currentRow != null)
            {
                isExisting = true;
            }
            keywords = null;
            currentRow = null;
            return isExisting;
        }

        /// <summary>
        /// Returns the manufacturer id of specified manufacturer name for a specific module.
        /// </summary>
        /// <param name="manufacturerName"></param>
        /// <returns>int</returns>
        public int GetManufacturerID(string manufacturerName)
        {
            int manufacturerID = 0;

            Manufacturers manufacturers = new Manufacturers();
            DataRow currentRow;

            // The cache holds manufacturers for currentModuleID at first use. Changing the module
            // later does not reload it.
            if (manufacturersDataTable == null)
            {
                manufacturersDataTable = manufacturers.LoadByModule(currentModuleID);
            }
            // A maker of the name not deleted is taken before a deleted one (a maker deleted and
            // added again under its name).
            currentRow = manufacturers.Find(new DataView(manufacturersDataTable, "Convert(" + manufacturers.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), manufacturerName)
                ?? manufacturers.Find(manufacturersDataTable, manufacturerName);
            if (currentRow != null)
            {
                manufacturerID = Convert.ToInt32(currentRow[manufacturers.FIELD_MANUFACTURERID].ToString());
            }
            manufacturers = null;
            return manufacturerID;
        }

        /// <summary>
        /// Returns the line id of specified line name of specified manufacturer.
        /// </summary>
        /// <param name="manufacturerID"></param>
        /// <param name="lineName"></param>
        /// <returns>int</returns>
        public int GetLineID(int manufacturerID, string lineName)
        {
            int lineID = 0;

            Lines lines = new Lines();
            DataRow currentRow;

            // This overload loads the given manufacturer's lines on each call. The lines cache
            // is used by the name-only GetLineID overload.
            DataTable manufacturerLinesDataTable = lines.LoadByManufacturer(manufacturerID);
            currentRow = lines.Find(manufacturerLinesDataTable, lineName);
            if (currentRow != null)
            {
                lineID = Convert.ToInt32(currentRow[lines.FIELD_LINEID].ToString());
            }
            lines = null;
            return lineID;
        }

        /// <summary>
        /// Returns the line id of specified line name.
        /// </summary>
        /// <param name="lineName"></param>
        /// <returns>int</returns>
        public int GetLineID(string lineName)
        {
            int lineID = 0;

            Lines lines = new Lines();
            DataRow currentRow;

            if (linesDataTable == null)
            {
                linesDataTable = lines.Load();
            }
            currentRow = lines.Find(linesDataTable, lineName);
            if (currentRow != null)
            {
                lineID = Convert.ToInt32(currentRow[lines.FIELD_LINEID].ToString());
            }
            lines = null;
            return lineID;
        }

        /// <summary>
        /// Returns the program's directory.
        /// </summary>
        /// <returns>string</returns>
        public string GetProgramDirectory()
        {
            string programdirectory = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    programdirectory = currentModule.systemConfig_System.Directory_Program;
                }
            }
            return programdirectory;
        }

        /// <summary>
        /// Returns the program's image directory.
        /// </summary>
        /// <returns>string</returns>
        public string GetImagesDirectory()
        {
            string imagesdirectory = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    // Directory_Program is used with "images/" appended directly, so it must
                    // already end in a separator.
                    imagesdirectory = currentModule.systemConfig_System.Directory_Program + "images/";
                }
            }
            return imagesdirectory;
        }

        /// <summary>
        /// Edit Fabric Picture.
        /// </summary>
        public virtual Image EditPicture(string fabricName, string imageFileName, string embeddedImage)
        {
            Image img = null;
            
            string imagesDirectory = GetImagesDirectory();
            // Returns null when no images directory is known. Image.FromFile throws if the
            // clear-pixel file is missing.
            if (!string.IsNullOrEmpty(imagesDirectory))
            {
                img = Image.FromFile(imagesDirectory + "/clearPixel.gif");
            }
            return img;
        }

        /// <summary>
        /// Adds a new instance to the list.
        /// </summary>
        /// <param name="categoryItemID"></param>
        /// <param name="fabricID"></param>
        /// <returns></returns>
        public virtual bool Add(int categoryItemID, int fabricID)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Adds a new instance to the list.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <returns></returns>
        public virtual bool Add(string name, string description, 
            string imageFileName, string embeddedImage)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Adds a new instance to the list.
        /// </summary>
        /// <param name="categoryID"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="parentID"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <returns></returns>
        public virtual bool Add(int categoryID, string name, string description, 
            int parentID, string imageFileName, string embeddedImage)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }                

        /// <summary>
        /// Adds a new instance to the list.
        /// </summary>
        /// <returns></returns>
        public virtual bool Add(string manufacturerName, string websiteUrl, string manufacturerDescription)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Adds a new instance to the list.
        /// </summary>
        /// <returns></returns>
        public virtual bool Add(int manufacturerID, string lineName, string lineDescription, int parentID)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Adds a new instance to the list.
        /// </summary>
        /// <returns></returns>
        public virtual bool Add(int fabricID, decimal amount, int measurementid, int precutid, int ratingid, string description)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Adds a new instance to the list.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual bool Add(string name, string imageFileName, string embeddedImage, string notes, string sort)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Adds a new instance to the list.
        /// </summary>
        /// <returns></returns>
        public virtual bool Add(int lineID, 
            string name, string url, string description, int colorFamilyID, int ratingID, string imageFileName, string embeddedImage)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Edits an existing category instance of the list.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual bool Edit(int id, string name, string description, 
            string imageFileName, string embeddedImage)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Edits an existing category instance of the list.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="url"></param>
        /// <param name="lineID"></param>
        /// <param name="colorFamilyID"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public virtual bool Edit(int id, string name, string url, 
            int lineID, 
            int colorFamilyID, int ratingID, 
            string imageFileName, string embeddedImage, string description)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Edits an existing category instance of the list.
        /// </summary>
        /// <param name="categoryItemID"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual bool Edit(int categoryItemID, int categoryID, string name, string description, 
            int parentID, string imageFileName, string embeddedImage)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Edits an existing instance of the list.
        /// </summary>
        /// <returns></returns>
        public virtual bool Edit(int manufacturerID, string manufacturerName, string websiteUrl, 
            string manufacturerDescription)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Edits an existing instance of the list.
        /// </summary>
        /// <returns></returns>
        public virtual bool Edit(int lineID, int manufacturerID, string lineName, string lineDescription, int parentID)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Edits an existing instance of the list.
        /// </summary>
        /// <returns></returns>
        public virtual bool Edit(int id, int fabricID, 
            decimal amount, int measurementid, int precutid, int ratingid, string description)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Edits an existing instance of the list.
        /// </summary>
        /// <returns></returns>
        public virtual bool Edit(int id, string name, string imageFileName, string embeddedImage,
            string notes, string sort)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Deletes current category from the list.
        /// </summary>
        /// <returns></returns>
        public virtual bool Delete()
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Deletes fabric Category from the list.
        /// </summary>
        /// <param name="fabricID"></param>
        /// <param name="categoryItemID"></param>
        /// <returns>bool</returns>
        public virtual bool Delete(int categoryItemID, int fabricID)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Deletes current fabric from the list.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual bool Delete(int id)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Returns the resized dimensions destW x destH of a current picture C#.
        /// </summary>
        /// <param name="currW"></param>
        /// <param name="currH"></param>
        /// <param name="destW"></param>
        /// <param name="destH"></param>
        public Size GenerateImageDimensions(int currW, int currH, int destW, int destH)
        {
            // calculate aspect ratio
            double scale = 0;
            // Square and wider images count as landscape (currH <= currW), so a 100x100 picture
            // takes the landscape branch.
            string imageType = ((currH <= currW) ? "landscape" : "portrait");
            // Both branches use the same rule: scale by width when the target is relatively taller
            // than the image, otherwise by height. Example: 400x200 into 100x150 gives scale 0.25
            // and size 100x50.
            switch (imageType.ToLower())
            {
                case "portrait":
                    if ((long)destH * currW > (long)destW * currH)
                    {
                        scale = (double)destW / currW;
                    }
                    else
                    {
                        scale = (double)destH / currH;
                    }
                    break;
                case "landscape":
                    if ((long)destH * currW > (long)destW * currH)
                    {
                        scale = (double)destW / currW;
                    }
                    else
                    {
                        scale = (double)destH / currH;
                    }
                    break;
            }

            // The casts truncate toward zero, so 333.7 becomes 333. A zero currW or currH divides
            // to infinity or NaN, and the cast then yields an undefined size.
            return new Size((int)(currW * scale), (int)(currH * scale));
        }

        /// <summary>
        /// Sets the image.
        /// </summary>
        /// <param name="pb"></param>
        public void SetImage(PictureBox pb)
        {
        }

        /// <summary>
        /// Returns the boolean value of a string.
        /// </summary>
        /// <returns>bool</returns>
        public bool ConvertStringToBoolean(string booleanText)
        {
            // The parsing rules come from CommonConvertFunctions.ConvertStringToBoolean.
            bool convertedValue = false;

            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

            convertedValue = commonConvertFunctions.ConvertStringToBoolean(booleanText);
            commonConvertFunctions = null;
            return convertedValue;
        }
    }
}
