/*
 * Serves as the shared base of the info panel controllers. It holds the state they share as public
 * fields: the status bar, parent form, current module and id, the working currentDataTable and
 * currentDataRow, and the cached parentDataTable. Its virtual defaults for loading combo boxes,
 * adding, editing, deleting and saving are meant to be overridden. Each default Add, Edit and
 * Delete returns false and Save returns true without touching data. It also lazily caches
 * categories, category items and ratings for name and id lookups, and saves keywords and ratings
 * together with their module links.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
//suite objects
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;


using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.InfoPanelController
{
    /// <summary>
    /// Summary description for IInfoPanelController.
    /// </summary>
    public class IInfoPanelController
    {
        private const string MODULENAME = "IInfoPanelController.cs";

        //private variables
        private ErrorLogger errorLogger = new ErrorLogger();

        //public variables
        public string COLUMNNAME_SORT = "SORT";
        /// <summary>
        /// Module that subclasses file link rows under; it stays 0 unless a subclass constructor
        /// copies it from currentModule.
        /// </summary>
        public int currentModuleID = 0;
        /// <summary>
        /// Lazy caches filled on first use by the lookups and by SaveKeyword and SaveRating; null
        /// means load on next use, so setting one to null forces a reload.
        /// </summary>
        public DataTable categoriesDataTable = null;
        public DataTable categoryItemsDataTable = null;
        public DataTable keywordsDataTable = null;
        public DataTable ratingsDataTable = null;
        /// <summary>
        /// Working table that subclass Add, Edit and Delete change in memory and Save writes;
        /// nothing in this class assigns it.
        /// </summary>
        public DataTable currentDataTable = null;
        public DataRow currentDataRow = null;
        /// <summary>
        /// Subclasses cache the rows listed in their combo box here, loading once and reusing the
        /// result until it is set to null.
        /// </summary>
        public DataTable parentDataTable = null;
        public int currentID = 0;
        public int previousID = 0;
        public int currentChartIndex = 0;
        public int currentChartNumber = 0;
        public easyModule currentModule = null;
        public int websiteChartTypeID = 0;
        public int panelToolBarHeight = 30;
        public int mode_Pro = 2;
        public string currentFilePath = "";



        //public winfrom objects
        public SuiteStatusBar suiteStatusBar = null;
        public Form mdiParent = null;

        public int widthMargin = 10;
        public int heightMargin = 2;

        public IInfoPanelController()
        {
        }

        public IInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
        }

        public IInfoPanelController(SuiteStatusBar suitestatusbar, Form mdiparent)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
        }


        //function to initialize all datatables to null
        public virtual void InitializeVariables() { 

        }
        public virtual void InitializeCurrentID()
        { }

        /// <summary>
        /// Removes the first item until none remain; a null box is ignored.
        /// </summary>
        public void ClearComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                while (combobox.Items.Count > 0)
                {
                    combobox.Items.Remove(combobox.Items[0]);
                }
            }
        }

        public virtual void LoadComboBox()
        {
        }

        public virtual void LoadComboBox(ComboBox combobox)
        {

        }

        public virtual void LoadComboBox(bool reload)
        {

        }

        public virtual void SetCurrentDataRow(string name)
        {

        }

        /// <summary>
        /// Blanks the parent panel text and does nothing when there is no status bar.
        /// </summary>
        public virtual void SetStatusBar()
        {
            if (suiteStatusBar != null)
            {
                string strTempText = "";

                suiteStatusBar.UpdateCurrentParentPanel(strTempText);
            }
        }

        public virtual void SetStatusBar(string description)
        {
            suiteStatusBar.UpdateCurrentParentPanel(description);
        }

        /// <summary>
        /// Shows the selected item's text; with no box or no selection the panel keeps its current
        /// text.
        /// </summary>
        public virtual void SetStatusBar(System.Windows.Forms.ComboBox combobox)
        {

            if (combobox != null)
            {
                if (combobox.SelectedItem != null)
                {

                    string display_TEXT = combobox.SelectedItem.ToString();
                    suiteStatusBar.UpdateCurrentParentPanel(display_TEXT);

                }
            }

        }

        /// <summary>
        /// Queries ChartTypes.Find directly, without a cache, and returns 0 when no chart type has
        /// that name; the id is parsed from the field's text.
        /// </summary>
        public int GetChartTypeID(string chartTypeName)
        {
            int chartTypeID = 0;
            ChartTypes chartTypeDAO = new ChartTypes();
            DataRow chartTypeDataRow = chartTypeDAO.Find(chartTypeName);
            if (chartTypeDataRow != null)
            {
                chartTypeID = Convert.ToInt32(chartTypeDataRow[chartTypeDAO.FIELD_CHARTTYPEID].ToString());
            }
            chartTypeDAO = null;
            return chartTypeID;
        }

        /// <summary>
        /// The default reports success without writing anything; subclasses that hold pending
        /// changes override it.
        /// </summary>
        public virtual bool Save()
        {
            return true;
        }

        /// <summary>
        /// Shows an OK-only message box with no owner form and returns the result MsgBox reports.
        /// </summary>
        public DialogResult DisplayMessage(string message, string caption)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            DialogResult dialogresult = commonFormFunctions.MsgBox(null, message, caption,
                                                                MessageBoxButtons.OK);

            commonFormFunctions = null;
            return dialogresult;
        }

        public virtual void ResetLastUpdated() { 
        
        }

        /// <summary>
        /// Builds the question from the selected item's text plus " List". With 'News' selected it
        /// reads "Are you sure you want to delete the News List?"; with no selection the name part
        /// is empty.
        /// </summary>
        public virtual string GetDeleteMessage(ComboBox combobox)
        {
            string display_TEXT = "";
            string list_TEXT = " List";
            string deleteMessage = "";

            if (combobox != null)
            {
                if (combobox.SelectedItem != null)
                {
                    display_TEXT = combobox.SelectedItem.ToString();
                }
            }

            deleteMessage = "Are you sure you want to delete the " + display_TEXT + list_TEXT + "?";

            return deleteMessage;
        }

        /// <summary>
        /// Searches the cached category table, loading all categories on first use, and returns 0
        /// when the name is not found. A miss does not refresh the cache, so a category added after
        /// loading keeps returning 0 until categoriesDataTable is reset.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            int intCategoryID = 0;

            Categories categoriesDAO = new Categories();

            if (categoriesDataTable == null)
            {
                categoriesDataTable = categoriesDAO.Load();
            }

            DataRow dataRow = categoriesDAO.Find(categoriesDataTable,categoryName);

            if (dataRow != null)
            {
                intCategoryID = Convert.ToInt32(dataRow[categoriesDAO.FIELD_CATEGORYID].ToString());
            }

            categoriesDAO = null;

            return intCategoryID;
        }

        /// <summary>
        /// Reverse of GetCategoryID over the same cache; an unknown id gives an empty string.
        /// </summary>
        public string GetCategoryName(int categoryID)
        {
            string categoryName = "";

            Categories categoriesDAO = new Categories();

            if (categoriesDataTable == null)
            {
                categoriesDataTable = categoriesDAO.Load();
            }

            DataRow dataRow = categoriesDAO.Find(categoriesDataTable, categoryID);

            if (dataRow != null)
            {
                categoryName = dataRow[categoriesDAO.FIELD_CATEGORYNAME].ToString();
            }

            categoriesDAO = null;

            return categoryName;
        }

        /// <summary>
        /// The cache is filled from categoryID when empty; on a miss it is replaced with the items
        /// of categoryID and searched once more.
        /// </summary>
        public int GetCategoryItemID(int categoryID, string categoryItemName)
        {
            int intCategoryItemID = 0;

            CategoryItems categoryItemsDAO = new CategoryItems();

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItemsDAO.LoadByCategory(categoryID);
            }

            DataRow dataRow = categoryItemsDAO.Find(categoryItemsDataTable,categoryItemName);

            // A miss may mean the cache holds another category's items or is stale, so it is
            // reloaded for categoryID and searched once more; afterwards the shared cache holds
            // only this category's items.
            if (dataRow == null)
            {
                categoryItemsDataTable = categoryItemsDAO.LoadByCategory(categoryID);
                dataRow = categoryItemsDAO.Find(categoryItemsDataTable, categoryItemName);
            }

            if (dataRow != null)
            {
                intCategoryItemID = Convert.ToInt32(dataRow[categoryItemsDAO.FIELD_CATEGORYITEMID].ToString());
            }

            categoryItemsDAO = null;

            return intCategoryItemID;
        }

        /// <summary>
        /// Loads all items when the cache is empty. A cache already filled by a category-specific
        /// lookup holds one category only, so ids from other categories give an empty string here.
        /// </summary>
        public string GetCategoryItemName(int categoryItemID)
        {
            string categoryItemName = "";

            CategoryItems categoryItemsDAO = new CategoryItems();

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItemsDAO.Load();
            }

            DataRow dataRow = categoryItemsDAO.Find(categoryItemsDataTable, categoryItemID);

            if (dataRow != null)
            {
                categoryItemName = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString();
            }

            categoryItemsDAO = null;

            return categoryItemName;
        }

        /// <summary>
        /// Searches the cache as it stands without loading it first. On a miss it replaces the
        /// cache with the Websites category's items and searches again, returning 0 if the name is
        /// still absent.
        /// </summary>
        public int GetCategoryItemIDFromCategoryItemName(string categoryItemName)
        {
            int intCategoryItemID = 0;

            CategoryItems categoryItemsDAO = new CategoryItems();

            DataRow dataRow = categoryItemsDAO.Find(categoryItemsDataTable, categoryItemName);

            if (dataRow != null)
            {
                intCategoryItemID = Convert.ToInt32(dataRow[categoryItemsDAO.FIELD_CATEGORYITEMID].ToString());
            }
            else
            {
                int intCategoryID = GetCategoryID("Websites");
                categoryItemsDataTable = categoryItemsDAO.LoadByCategory(intCategoryID);
                dataRow = categoryItemsDAO.Find(categoryItemsDataTable, categoryItemName);
                if (dataRow != null)
                {
                    intCategoryItemID = Convert.ToInt32(dataRow[categoryItemsDAO.FIELD_CATEGORYITEMID].ToString());
                }
            }

            categoryItemsDAO = null;

            return intCategoryItemID;
        }

        /// <summary>
        /// Uses the same two-step search as GetCategoryItemIDFromCategoryItemName, but by id; the
        /// retry leaves the Websites items in categoryItemsDataTable for later lookups.
        /// </summary>
        public string GetCategoryItemDisplayNameFromCategoryItemID(int categoryItemID)
        {
            string categoryItemName = "";

            CategoryItems categoryItemsDAO = new CategoryItems();

            DataRow dataRow = categoryItemsDAO.Find(categoryItemsDataTable, categoryItemID);

            if (dataRow != null)
            {
                categoryItemName = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString();
            }
            else
            {
                int intCategoryID = GetCategoryID("Websites");
                categoryItemsDataTable = categoryItemsDAO.LoadByCategory(intCategoryID);
                dataRow = categoryItemsDAO.Find(categoryItemsDataTable, categoryItemID);
                if (dataRow != null)
                {
                    categoryItemName = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString();
                }
            }

            categoryItemsDAO = null;

            return categoryItemName;
        }

        /// <summary>
        /// Uses CategoryItems.Find by name rather than the cached table, so the result does not
        /// depend on categoryItemsDataTable.
        /// </summary>
        public bool IsExistingCategoryItem(string name)
        {
            bool existing = false;

            CategoryItems categoryItemsDAO = new CategoryItems();

            DataRow dataRow = categoryItemsDAO.Find(name);

            if (dataRow != null)
            {
                existing = true;
            }

            categoryItemsDAO = null;
            dataRow = null;

            return existing;
        }

        /// <summary>
        /// An id of 0 adds a keyword and any other id changes that keyword, both under the current
        /// module. The table is loaded whole for an add, or for the single id for a change, but
        /// only while keywordsDataTable is still null; otherwise the table cached by an earlier
        /// call is reused.
        /// </summary>
        public bool SaveKeyword(int id, string name)
        {
            bool keywordSaved = false;

            Keywords keywordsDAO = new Keywords();

            if (keywordsDataTable == null)
            {
                if (id == 0)
                {
                    keywordsDataTable = keywordsDAO.Load();
                }
                else
                {
                    keywordsDataTable = keywordsDAO.Load(id);
                }
            }

            // Without a module nothing is added or changed, and false is returned without saving.
            if (currentModule != null)
            {
                if (id == 0)
                {
                    keywordSaved = keywordsDAO.Add(keywordsDataTable, currentModule.currentModuleID, name);
                }
                else
                {
                    keywordSaved = keywordsDAO.Change(keywordsDataTable, id, currentModule.currentModuleID, name);
                }
            }

            // Save runs only after a successful add or change, and its result becomes the return
            // value.
            if (keywordSaved)
            {
                keywordSaved = keywordsDAO.Save();
            }

            keywordsDAO = null;


            return keywordSaved;
        }

        /// <summary>
        /// Checks by module and name through Keywords.Find rather than the cached table.
        /// </summary>
        public bool IsExistingKeyword(int moduleid, string name)
        {
            bool existing = false;

            Keywords keywordsDAO = new Keywords();

            DataRow dataRow = keywordsDAO.Find(moduleid, name);

            if (dataRow != null)
            {
                existing = true;
            }

            keywordsDAO = null;
            dataRow = null;

            return existing;
        }

        /// <summary>
        /// Name-to-id lookup over the lazily loaded ratings cache; returns 0 when the name is
        /// absent.
        /// </summary>
        public int GetRatingID(string ratingName)
        {
            int intRatingID = 0;

            Ratings ratingsDAO = new Ratings();

            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratingsDAO.Load();
            }

            DataRow dataRow = ratingsDAO.Find(ratingsDataTable, ratingName);

            if (dataRow != null)
            {
                intRatingID = Convert.ToInt32(dataRow[ratingsDAO.FIELD_RATINGID].ToString());
            }

            ratingsDAO = null;

            return intRatingID;
        }

        /// <summary>
        /// Id-to-name lookup over the same cache; returns an empty string when the id is absent.
        /// </summary>
        public string GetRatingName(int ratingID)
        {
            string ratingName = "";

            Ratings ratingsDAO = new Ratings();

            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratingsDAO.Load();
            }

            DataRow dataRow = ratingsDAO.Find(ratingsDataTable,ratingID);

            if (dataRow != null)
            {
                ratingName = dataRow[ratingsDAO.FIELD_RATINGNAME].ToString();
            }

            ratingsDAO = null;

            return ratingName;
        }

        /// <summary>
        /// An id of 0 creates a rating and links it to the current module; any other id changes the
        /// rating and, if this module already has a link to it, rewrites that link. ratingStored
        /// follows the rating write and ratingSaved the overall result.
        /// </summary>
        public bool SaveRating(int id, string name, string value, string imageFileName, string embeddedImage)
        {
            bool ratingSaved = false;
            bool ratingStored = false;

            Ratings ratingsDAO = new Ratings();
            ModuleRatings moduleRatingsDAO = new ModuleRatings();

            if (ratingsDataTable == null)
            {
                if (id == 0)
                {
                    ratingsDataTable = ratingsDAO.Load();
                }
                else
                {
                    ratingsDataTable = ratingsDAO.Load(id);
                }
            }

            if (id == 0)
            {
                ratingSaved = ratingStored = ratingsDAO.Add(ratingsDataTable, name, value, imageFileName, embeddedImage, System.DateTime.Now);
                // The new id is read back by name; if no row is found the id stays 0, no module
                // link is added and ratingSaved keeps the add result.
                DataRow dataRow = ratingsDAO.Find(name);
                if (dataRow != null)
                {
                    id = Convert.ToInt32(dataRow[ratingsDAO.FIELD_RATINGID].ToString());
                }
                if (id != 0)
                {
                    if (currentModule != null)
                    {
                        ratingSaved = moduleRatingsDAO.Add(currentModule.currentModuleID, id);
                    }
                }
            }
            else
            {
                ratingSaved = ratingStored = ratingsDAO.Change(ratingsDataTable, id, name, value, imageFileName, embeddedImage, System.DateTime.Now);
                // With no module, or no existing link, moduleratingid stays 0, so only the rating
                // itself changes and no new link is created.
                int moduleratingid = 0;
                DataRow moduleRatingsDataRow = null;
                if (currentModule != null)
                {
                    moduleRatingsDataRow = moduleRatingsDAO.Find(currentModule.currentModuleID, id);
                }
                if (moduleRatingsDataRow != null)
                {
                    moduleratingid = Convert.ToInt32(moduleRatingsDataRow[moduleRatingsDAO.FIELD_MODULERATINGID].ToString());
                }
                if (moduleratingid != 0)
                {
                    if (currentModule != null)
                    {
                        ratingSaved = moduleRatingsDAO.Change(moduleratingid, currentModule.currentModuleID, id);
                    }
                }
            }

            // Both saves always run whatever the add or change returned; the value returned
            // reflects the rating add or change, the ratings save and the module ratings save.
            ratingStored = ratingsDAO.Save() && ratingStored;
            // For example, a successful add whose ratings save fails makes ratingStored false, so
            // ratingSaved is false even when the module ratings save succeeds.
            ratingSaved = moduleRatingsDAO.Save() && ratingStored;

            ratingsDAO = null;
            moduleRatingsDAO = null;


            return ratingSaved;
        }

        /// <summary>
        /// Checks by name through Ratings.Find rather than the cached table.
        /// </summary>
        public bool IsExistingRating(int moduleid, string name)
        {
            bool existing = false;

            Ratings ratingsDAO = new Ratings();

            DataRow dataRow = ratingsDAO.Find(name);

            if (dataRow != null)
            {
                existing = true;
            }

            ratingsDAO = null;
            dataRow = null;

            return existing;
        }

        /// <summary>
        /// Empty when no module or system config is set.
        /// </summary>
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
        /// Directory_Program plus "images/"; empty when no module or system config is set.
        /// </summary>
        public string GetImagesDirectory()
        {
            string programdirectory = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    programdirectory = currentModule.systemConfig_System.Directory_Program + @"images/";
                }
            }
            return programdirectory;
        }

        /// <summary>
        /// The default loads clearPixel.gif from the images directory. With no module the path
        /// becomes "/clearPixel.gif", and Image.FromFile throws if the file is missing.
        /// </summary>
        public virtual Image EditPicture(string websiteName, string imageFileName, string embeddedImage)
        {
            string programImagesDirectory = GetImagesDirectory();
            Image newImage = Image.FromFile(programImagesDirectory + "/clearPixel.gif");

            return newImage;
        }

        /// <summary>
        /// The default Add, Edit and Delete below change nothing and return false, so a call on a
        /// subclass that does not override them reads as failure.
        /// </summary>
        public virtual bool Add(int categoryItemID, int websiteID)
        {
            bool saved = false;
            return saved;
        }

        public virtual bool Add(string name, string description, string imageFileName, string embeddedImage)
        {
            bool saved = false;
            return saved;
        }

        public virtual bool Add(int categoryID, string name, string description, int parentID, string imageFileName, string embeddedImage)
        {
            bool saved = false;
            return saved;
        }

        public virtual bool Edit(int id, string name, string description, string imageFileName, string embeddedImage)
        {
            bool saved = false;
            return saved;
        }

        public virtual bool Edit(int id, string name, string url, int ratingID, string imageFileName, string embeddedImage, string description)
        {
            bool saved = false;
            return saved;
        }

        public virtual bool Edit(int categoryItemID, int categoryID, string name, string description, int parentID, string imageFileName, string embeddedImage)
        {
            bool saved = false;
            return saved;
        }

        public virtual bool Delete()
        {
            bool removed = false;
            return removed;
        }

        public virtual bool Delete(int categoryItemID, int websiteID)
        {
            bool removed = false;
            return removed;
        }
    }

}
