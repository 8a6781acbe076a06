using System;
using System.Collections.Generic;

//easyDataSuite
using QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController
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

        public DataTable currentDataTable;
        public DataRow currentDataRow;
        public DataTable parentDataTable;

        public int currentID;
        public int widthMargin = 10;
        public int heightMargin = 2;
        public int currentChartIndex;
        public int currentChartNumber;
        public int currentModuleID = 0;

        public easyModule currentModule;
        public int panelToolBarHeight = 30;
        public int projectChartTypeID;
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
            DialogResult button = commonFormFunctions.MsgBox(null, message, caption, MessageBoxButtons.OK);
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

            // The cache is filled with the items of the first categoryID passed. Later calls reuse
            // it even when they pass a different category.
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.LoadByCategory(categoryID);
            }
            currentRow = categoryItems.Find(categoryItemsDataTable, categoryItemName);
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
            // returns no row, the table is reloaded with the "Projects" category items and the
            // cache is replaced.
            DataRow currentRow = categoryItems.Find(categoryItemsDataTable, categoryItemName);
            if (currentRow != null)
            {
                categoryItemID = Convert.ToInt32(currentRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
            }
            else
            {                
                int categoryID = GetCategoryID("Projects");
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
        /// Saves a new or existing project Keyword.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        public bool SaveKeyword(int id, string name)
        {
            bool saveSuccess = false;
            Keywords keywords = new Keywords();

            // The table is loaded only on first use. If the first call loaded one keyword by id,
            // later adds and changes work against that partial table.
            if (keywordsDataTable == null)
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
        /// Returns the rating id of specified rating name.
        /// </summary>
        /// <param name="ratingName"></param>
        /// <returns>int</returns>
        public int GetRatingID(string ratingName)
        {
            int ratingID = 0;

            Ratings ratings = new Ratings();
            DataRow currentRow;

            ratingsDataTable = ratings.LoadByModule(currentModule.currentModuleID);
            // The rating is found among those not deleted, the ones the list shows: a deleted rating of the
            // same name came first.
            currentRow = ratings.Find(new DataView(ratingsDataTable, "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), ratingName);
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
                    // Directory_Program is used with "images\\" appended directly, so it must
                    // already end in a separator.
                    imagesdirectory = currentModule.systemConfig_System.Directory_Program + "images/";
                }
            }
            return imagesdirectory;
        }

        /// <summary>
        /// Edit Project Picture.
        /// </summary>
        public virtual Image EditPicture(string projectName, string imageFileName, string embeddedImage)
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
        /// <param name="keywordID"></param>
        /// <param name="projectID"></param>
        /// <returns></returns>
        public virtual bool Add(int keywordID, int projectID)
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
        public virtual bool Add(string name, string description, string imageFileName, string embeddedImage)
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
        /// <param name="ratingID"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <returns></returns>
        public virtual bool Add(string name, string description, int ratingID, string imageFileName, string embeddedImage)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Adds a new list.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <param name="notes"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public virtual bool Add(string name, string imageFileName, string embeddedImage, string notes, string sort)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Edits an instance of the list.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <returns></returns>
        public virtual bool Edit(int id, string name, string description, string imageFileName, string embeddedImage)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Edits an instance of the list.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="ratingID"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public virtual bool Edit(int id, string name, int ratingID, string imageFileName, string embeddedImage, string description)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Edits a list.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="imageFileName"></param>
        /// <param name="embeddedImage"></param>
        /// <param name="notes"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public virtual bool Edit(int id, string name, string imageFileName, string embeddedImage, string notes, string sort)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Adds a new category item to the list.
        /// </summary>
        /// <returns></returns>
        public virtual bool Add(int categoryID, string name, string description, int parentID, string imageFileName, string embeddedImage)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Edits a category item of the list.
        /// </summary>
        /// <returns></returns>
        public virtual bool Edit(int categoryItemID, int categoryID, string name, string description, int parentID, string imageFileName, string embeddedImage)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Deletes the current instance.
        /// </summary>
        /// <returns></returns>
        public virtual bool Delete()
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Deletes an instance from the list.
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
        /// Deletes a project from the list.
        /// </summary>
        /// <param name="keywordID"></param>
        /// <param name="projectID"></param>
        /// <returns></returns>
        public virtual bool Delete(int keywordID, int projectID)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }
    }
}
