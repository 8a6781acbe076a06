/*
 * Base info-panel controller. Its public fields hold the state that callers and subclasses share:
 * module, grid views, cached brand and manufacturer tables, current row and ID, status bar, MDI
 * parent and image data. Subclasses override the virtual hooks; the Add, Edit, Delete and
 * inventory defaults report false and Save reports true. The brand and manufacturer lookups load
 * their tables on first use and keep them cached, and two brand lookups reload once on a miss. The
 * menu methods build sets of enable flags from the grid's chart type and the module's mode, then
 * hand them to the module's menu utilities. currentDataRow must be chosen before SetCurrentID or
 * GetEmbeddedImage reads it.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Imaging;

using System;
using System.Collections.Generic;
using System.Data;

using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController
{
    public class IInfoPanelController
    {
        #region "variables"
        //module constants
        private const string MODULENAME = "IInfoPanelController.cs";

        //menu variables
        public string COLUMNNAME_SORT = "SORT";
        /// <summary>
        /// This is a field, not a constant, so a subclass can point SetCurrentID at a different ID
        /// column by reassigning it.
        /// </summary>
        public string COLUMNNAME_ID = "DESIGNCHARTID";
        //misc
        public int widthMargin = 10;
        public int heightMargin = 2;

        /// <summary>
        /// GetFindEnabled reads this module, while the menu methods use
        /// currentDatagridView.currentModule instead.
        /// </summary>
        public easyModule currentModule;

        #region "data collections"
        /// <summary>
        /// IsManufacturerDeleted fills this on its first call and then reuses it without reloading.
        /// </summary>
        public DataTable manufacturersDataTable;
        /// <summary>
        /// InitializeData and IsBrandIncluded(int) fill this when it is null. The two reverse brand
        /// lookups replace it with a fresh load when a search misses.
        /// </summary>
        public DataTable brandsDataTable;
        public DataTable categoryItemsDataTable;
        #endregion "data collections"

        //local variables
        public IDatagridView currentDatagridView;
        public IDatagridView currentChildDatagridView;
        /// <summary>
        /// SetCurrentDataRow takes its first row from this table.
        /// </summary>
        public DataTable currentDataTable;
        /// <summary>
        /// InitializeCurrentDataRow sets this from the grid's table, and SetCurrentDataRow sets it
        /// from currentDataTable. SetCurrentID and GetEmbeddedImage read it.
        /// </summary>
        public DataRow currentDataRow;
        public DataTable parentDataTable;
        /// <summary>
        /// SetCurrentID keeps the previous value here when it cannot read a new one.
        /// </summary>
        public int currentID;
        public int previousID;
        public int currentModuleID = 0;

        //panel controller
        public int panelToolBarHeight = 30;
        //chart view controller
        public int currentChartIndex;
        public int currentChartViewNumber;
        public IDatagridView currentChartViewsDataGrid;
        public string currentFilePath;

        //variables used to exit
        public SuiteStatusBar suiteStatusBar;
        /// <summary>
        /// Both SetCursor overloads use this window first. Only the two-argument overload falls
        /// back to the grid's own mdiParent.
        /// </summary>
        public Form mdiParent;

        //Image function variables
        public Bitmap bitmappedImage;
        public ColorPalette currentColorPalette;
        /// <summary>
        /// This backs IsDirty. EnableMenuItems() passes it to the File menu as its dirty flag.
        /// </summary>
        public bool isDirty = false;
        #endregion "variables"

        #region "properties"

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }
        #endregion "properties"

        #region "constructors"
        /// <summary>
        /// The constructors only store references. Unlike the derived controller, they call neither
        /// InitializeVariables nor InitializeData, so nothing is loaded until a caller asks.
        /// </summary>
        public IInfoPanelController()
        {
        }

        public IInfoPanelController(easyModule currentmodule)
        {
            currentModule = currentmodule;
        }

        /// <summary>
        /// Here the status bar comes before the grid, the reverse of the derived controller's
        /// constructor order.
        /// </summary>
        public IInfoPanelController(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
        {
            currentDatagridView = currentdatagrid;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
        }

        public IInfoPanelController(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, Form mdiparent, easyModule currentmodule)
        {
            currentDatagridView = currentdatagrid;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        #endregion "constructors"

        /// <summary>
        /// This is an empty hook. The derived constructors call it before InitializeData.
        /// </summary>
        public virtual void InitializeVariables()
        {
        }

        #region "data initialization and set functions"
        /// <summary>
        /// Loads brands with Load() only while the cache is null. GetBrandID and
        /// GetBrandDisplayName call this virtually, so a subclass override decides how brands are
        /// loaded for them.
        /// </summary>
        public virtual void InitializeData()
        {
            if (brandsDataTable == null)
            {
                Brands brands = new Brands();
                brandsDataTable = brands.Load();
            }

        }

        /// <summary>
        /// Reads currentDatagridView.dataTable rather than currentDataTable. currentDataRow is left
        /// unchanged when the grid or its table is null or has no rows.
        /// </summary>
        public virtual void InitializeCurrentDataRow()
        {
            if (currentDatagridView != null)
            {
                if (currentDatagridView.dataTable != null)
                {
                    if (currentDatagridView.dataTable.Rows.Count > 0)
                    {
                        currentDataRow = currentDatagridView.dataTable.Rows[0];
                    }

                    // An empty filter makes Select return the table's rows. When it returns any,
                    // its first element replaces the row taken just above, so that element is the
                    // final choice.
                    DataRow[] dr = currentDatagridView.dataTable.Select("");
                    if (dr.Length > 0)
                    {
                        currentDataRow = dr[0];
                    }
                }
            }
        }

        public virtual void InitializeCurrentDataRow(string name)
        {
        }


        public virtual void InitializeCurrentID()
        {
        }

        /// <summary>
        /// Always overwrites currentDataRow, with null when currentDataTable is null or empty.
        /// Callers that use the row afterwards must allow for null.
        /// </summary>
        public virtual DataRow SetCurrentDataRow()
        {
            DataRow dataRow = null;

            if (currentDataTable != null)
            {
                if (currentDataTable.Rows.Count > 0)
                {
                    dataRow = currentDataTable.Rows[0];
                }
            }

            currentDataRow = dataRow;
            return currentDataRow;
        }

        /// <summary>
        /// The base version ignores name and returns the current row unchanged. Subclasses override
        /// it to pick a row by name.
        /// </summary>
        public virtual DataRow SetCurrentDataRow(string name)
        {
            return currentDataRow;
        }

        /// <summary>
        /// The row must be chosen first, because SetCurrentID() reads whatever currentDataRow
        /// holds. In the base class the row is unchanged, so this returns the ID of the row already
        /// selected.
        /// </summary>
        public virtual int SetCurrentID(string name)
        {
            SetCurrentDataRow(name);
            SetCurrentID();

            return currentID;
        }

        /// <summary>
        /// The ID is read as text and parsed only when IsNumber accepts it. For example, "12" sets
        /// currentID to 12. A null row, a missing column, or text such as "" or "4.5" leaves
        /// currentID at its old value.
        /// </summary>
        public virtual int SetCurrentID()
        {
            if (currentDataRow != null)
            {
                if (currentDataRow.Table.Columns.Contains(COLUMNNAME_ID))
                {
                    if (IsNumber(currentDataRow[COLUMNNAME_ID].ToString()))
                    {
                        currentID = Convert.ToInt32(currentDataRow[COLUMNNAME_ID].ToString());
                    }
                }
            }

            return currentID;
        }

        /// <summary>
        /// Returns null when there is no combo box or no selection; otherwise returns the selected
        /// item's ToString text.
        /// </summary>
        public virtual string GetSelectedItem(ComboBox combobox)
        {
            string selectedItem = null;

            if (combobox != null)
            {
                if (combobox.SelectedItem != null)
                {
                    selectedItem = combobox.SelectedItem.ToString();
                }
            }

            return selectedItem;
        }

        public virtual void SetSelectedItem(ComboBox combobox, string selectedItem)
        {
            if (combobox != null)
            {
                combobox.SelectedItem = selectedItem;
            }
        }
        #endregion "data initialization and set functions"

        #region "database maintenance/processing functions"
        /// <summary>
        /// Each Add, Edit and Delete overload is a default that reports failure. A subclass
        /// overrides only the overload matching its own table, so calling any other overload on it
        /// returns false.
        /// </summary>
        public virtual bool Add(int manufacturerID, string brandName, string brandDisplayName, int typeID, int weightID, int spoolSizeID, string brandDescription, bool isIncluded)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Add(string categoryName, string categoryDescription, int parentID)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Add(int categoryID, string categoryItemName, string categoryItemDescription, int parentID, string imageFileName, string embeddedImage)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Add(int chartTypeID, string mappingName, string columnName, int width, string alignment)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Add(string name, string patternName, string designedBy, string company, string copyRight, string imageFileName, string embeddedImage, string notes, string sort, string filePath)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Add(String name, String imageFileName, String embeddedImage, String notes, String sort)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Add(String manufacturerName, String websiteUrl, String manufacturerDescription)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Add(int variegatedID, int brandID, int colorFamilyID, String threadName, String threadColor, int red, int green, int blue, bool isVariegated, String swatch)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Add(int brandID, String name, String displayName, String description)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        /// <summary>
        /// The Edit overloads mirror the Add overloads with a leading record ID, and the base
        /// version of each returns false.
        /// </summary>
        public virtual bool Edit(int brandID, int manufacturerID, string brandName, string brandDisplayName, int typeID, int weightID, int spoolSizeID, string brandDescription, bool isIncluded)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Edit(int categoryID, string categoryName, string categoryDescription, int parentID)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Edit(int categoryItemID, int categoryID, string categoryItemName, string categoryItemDescription, int parentID, string imageFileName, string embeddedImage)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Edit(int columnID, int chartTypeID, string mappingName, string columnName, int width, string alignment)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Edit(int designChartID, string name, string patternName, string designedBy, string company, string copyRight, string imageFileName, string embeddedImage, string notes, string sort, string filePath)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Edit(int favoritesID, String name, String imageFileName, String embeddedImage, String notes, String sort)
        {
            bool isSuccess = false;
            return isSuccess;
        }


        public virtual bool Edit(int manufacturerID, String manufacturerName, String websiteUrl, String manufacturerDescription)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Edit(int variegatedID, int threadID, int brandID, int colorFamilyID, String threadName, String threadColor, int red, int green, int blue, bool isVariegated, String swatch)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool Edit(int threadSetID, int brandID, String name, String displayName, String description)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        /// <summary>
        /// By default no delete happens and false is returned.
        /// </summary>
        public virtual bool Delete(int brandID)
        {
            bool isSuccess = false;
            return isSuccess;
        }
        #endregion "database maintenance/processing functions"

        #region "system status/UI libraries"
        #region "status bar functions"
        /// <summary>
        /// Passing an empty string clears the parent panel's text.
        /// </summary>
        public virtual void SetStatusBar()
        {
            SetStatusBar("");
        }

        /// <summary>
        /// Does nothing when no status bar was supplied.
        /// </summary>
        public virtual void SetStatusBar(string description)
        {
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentParentPanel(description);
            }
        }

        /// <summary>
        /// This writes an empty string to the process panel, not the parent panel.
        /// </summary>
        public virtual void SetStatusBar_Process()
        {
            SetStatusBar_Process("");
        }

        /// <summary>
        /// Like SetStatusBar, this is a no-op without a status bar, but it writes to the process
        /// panel.
        /// </summary>
        public virtual void SetStatusBar_Process(string description)
        {
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentProcessPanel(description);
            }
        }
        #endregion "status bar functions"

        #region "cursor functions"

        /// <summary>
        /// Changes only this controller's own mdiParent; there is no fallback to the grid's window.
        /// </summary>
        public void SetCursor(Cursor cursor)
        {
            if (mdiParent != null)
            {
                mdiParent.Cursor = cursor;
            }
        }

        /// <summary>
        /// Picks the first cursor target it finds: its own mdiParent, then the grid's mdiParent.
        /// The process text is written even when neither window exists.
        /// </summary>
        public void SetCursor(Cursor cursor, string currentProcessText)
        {
            if (mdiParent != null)
            {
                mdiParent.Cursor = cursor;
            }
            else if (currentDatagridView != null)
            {
                if (currentDatagridView.mdiParent != null)
                {
                    currentDatagridView.mdiParent.Cursor = cursor;
                }
            }

            //update status bar to indicate that we are still in process			
            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
            }

        }
        #endregion "cursor functions"

        #region "get data values"
        /// <summary>
        /// Returns false when the manufacturer is not found. Stored text that Convert.ToBoolean
        /// does not read as True or False makes it throw.
        /// </summary>
        public bool IsManufacturerDeleted(int manufacturerID)
        {
            bool isManufacturerDeleted = false;

            Manufacturers manufacturers = new Manufacturers();
            if (manufacturersDataTable == null)
            {
                manufacturersDataTable = manufacturers.Load();
            }

            DataRow manufacturerRow = manufacturers.Find(manufacturersDataTable, manufacturerID);
            if (manufacturerRow != null)
            {
                isManufacturerDeleted = Convert.ToBoolean(manufacturerRow[manufacturers.FIELD_MANUFACTURERISDELETED].ToString());
            }

            manufacturers = null;

            return isManufacturerDeleted;
        }

        /// <summary>
        /// Fills the cache through the virtual InitializeData, then returns the matching row's ID.
        /// It returns 0 when no row matches.
        /// </summary>
        public int GetBrandID(string name)
        {
            int brandID = 0;

            if (brandsDataTable == null)
            {
                InitializeData();
            }

            Brands brands = new Brands();
            DataRow brandRow = brands.Find(brandsDataTable, name);
            if (brandRow != null)
            {
                brandID = Convert.ToInt32(brandRow[brands.FIELD_BRANDID].ToString());
            }
            brands = null;

            return brandID;
        }

        /// <summary>
        /// The display name passes through FormatStringForDisplay. The result is "" when the ID is
        /// not found.
        /// </summary>
        public string GetBrandDisplayName(int brandID)
        {
            string brandDisplayName = "";

            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            if (brandsDataTable == null)
            {
                InitializeData();
            }

            Brands brands = new Brands();
            DataRow brandRow = brands.Find(brandsDataTable, brandID);
            if (brandRow != null)
            {
                brandDisplayName = commonFormatFunctions.FormatStringForDisplay(brandRow[brands.FIELD_BRANDDISPLAYNAME].ToString());
            }
            brands = null;
            commonFormatFunctions = null;

            return brandDisplayName;
        }

        /// <summary>
        /// Unlike GetBrandID, this does not fill the cache first. On a miss it reloads with
        /// Load(true), keeps the new table for every later lookup, and searches once more,
        /// returning 0 if that search also fails.
        /// </summary>
        public int GetBrandIDFromBrandDisplayName(string brandDisplayName)
        {
            int brandID = 0;

            Brands brands = new Brands();
            DataRow brandRow = brands.Find(brandsDataTable, brandDisplayName);
            if (brandRow != null)
            {
                brandID = Convert.ToInt32(brandRow[brands.FIELD_BRANDID].ToString());
            }
            else
            {
                //refresh the brands data and try again - chances are there was an addition to the table
                brandsDataTable = brands.Load(true);

                brandRow = brands.Find(brandsDataTable, brandDisplayName);
                if (brandRow != null)
                {
                    brandID = Convert.ToInt32(brandRow[brands.FIELD_BRANDID].ToString());
                }
            }

            brands = null;

            return brandID;
        }

        /// <summary>
        /// Same reload-once pattern as GetBrandIDFromBrandDisplayName, but the name is returned
        /// raw, without the formatting that GetBrandDisplayName applies.
        /// </summary>
        public string GetBrandDisplayNameFromBrandID(int brandID)
        {
            string name = "";

            Brands brands = new Brands();
            DataRow brandRow = brands.Find(brandsDataTable, brandID);
            if (brandRow != null)
            {
                name = brandRow[brands.FIELD_BRANDDISPLAYNAME].ToString();
            }
            else
            {
                //refresh the brands data and try again - chances are there was an addition to the table
                brandsDataTable = brands.Load(true);

                brandRow = brands.Find(brandsDataTable, brandID);
                if (brandRow != null)
                {
                    name = brandRow[brands.FIELD_BRANDDISPLAYNAME].ToString();
                }
            }

            brands = null;

            return name;
        }

        /// <summary>
        /// An unknown name maps to ID 0 via GetBrandID, and the result then depends on whether ID 0
        /// is found.
        /// </summary>
        public bool IsBrandIncluded(string brandName)
        {
            bool isBrandIncluded = false;

            int brandID = this.GetBrandID(brandName);

            isBrandIncluded = this.IsBrandIncluded(brandID);

            return isBrandIncluded;
        }

        /// <summary>
        /// Fills the cache with Load() directly, bypassing any InitializeData override. A missing
        /// brand counts as not included.
        /// </summary>
        public bool IsBrandIncluded(int brandID)
        {
            bool isBrandIncluded = false;

            Brands brands = new Brands();
            if (brandsDataTable == null)
            {
                brandsDataTable = brands.Load();
            }

            DataRow brandRow = brands.Find(brandsDataTable, brandID);
            if (brandRow != null)
            {
                isBrandIncluded = Convert.ToBoolean(brandRow[brands.FIELD_BRANDISINCLUDED].ToString());
            }
            brands = null;

            return isBrandIncluded;
        }

        /// <summary>
        /// Searches the grid's current table, so currentDatagridView must be set. When several rows
        /// match, the first one's ID is used; with none, the result is 0.
        /// </summary>
        public int GetThreadID(int brandid, string threadName)
        {
            int threadID = 0;

            Threads threads = new Threads();
            DataRow[] threadRows = threads.FindByBrandAndName(currentDatagridView.dataTable, brandid, threadName);
            if ((threadRows != null) && (threadRows.Length > 0))
            {
                threadID = Convert.ToInt32(threadRows[0][threads.FIELD_THREADID].ToString());
            }
            threads = null;

            return threadID;
        }

        #region "inventory id functions"
        /// <summary>
        /// Both inventory hooks report failure unless a subclass overrides them.
        /// </summary>
        public virtual bool AddToInventory(int brandID, int threadID, string amount, string location, string description)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        public virtual bool RemoveFromInventory(int threadID)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        /// <summary>
        /// Loads the inventory lists on every call without caching. It returns the first row's ID,
        /// or 0 when there are none.
        /// </summary>
        public int GetFirstInventoryListID()
        {
            int inventoryListID = 0;

            Inventories inventories = new Inventories();
            DataTable inventoryListsTable = inventories.Load();
            if ((inventoryListsTable != null) && inventoryListsTable.Rows.Count > 0)
            {
                inventoryListID = Convert.ToInt32(inventoryListsTable.Rows[0][inventories.FIELD_INVENTORYID].ToString());
            }
            inventories = null;

            return inventoryListID;
        }
        #endregion "inventory id functions"

        #region "get meta data"
        /// <summary>
        /// Unlike the brand lookups, Find is given only the name, and the result is 0 when nothing
        /// matches.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            int categoryID = 0;

            Categories categories = new Categories();
            DataRow categoryDataRow = categories.Find(categoryName);
            if (categoryDataRow != null)
            {
                categoryID = Convert.ToInt32(categoryDataRow[categories.FIELD_CATEGORYID].ToString());
            }
            categories = null;

            return categoryID;
        }

        /// <summary>
        /// The category ID narrows the search. Any miss returns 0.
        /// </summary>
        public int GetCategoryItemID(int categoryID, string categoryItemName)
        {
            int categoryItemID = 0;

            CategoryItems categoryItems = new CategoryItems();
            DataRow categoryItemDataRow = categoryItems.Find(categoryID, categoryItemName);
            if (categoryItemDataRow != null)
            {
                categoryItemID = Convert.ToInt32(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
            }
            categoryItems = null;

            return categoryItemID;
        }

        /// <summary>
        /// Builds a new ChartTypes object and searches on each call. EnableMenuItems_Tools makes up
        /// to 16 calls for every refresh.
        /// </summary>
        public int GetChartTypeID(string chartTypeName)
        {
            int chartTypeID = 0;

            ChartTypes chartTypes = new ChartTypes();
            DataRow chartTypeDataRow = chartTypes.Find(chartTypeName);
            if (chartTypeDataRow != null)
            {
                chartTypeID = Convert.ToInt32(chartTypeDataRow[chartTypes.FIELD_CHARTTYPEID].ToString());
            }
            chartTypes = null;

            return chartTypeID;
        }

        #endregion "get meta data"
        #endregion "get data values"

        #region "set UI elements"

        #region "menu items/toolbar"
        /// <summary>
        /// The default reports success without saving anything.
        /// </summary>
        public virtual bool Save()
        {
            return true;
        }

        /// <summary>
        /// The first overload passes the IsDirty property to the File menu; the second passes its
        /// isDirty parameter.
        /// </summary>
        public virtual void EnableMenuItems()
        {
            this.EnableMenuItems_File(IsDirty);
            this.EnableMenuItems_Edit(0, false);
            this.EnableMenuItems_Tools();
        }

        public virtual void EnableMenuItems(bool isDirty)
        {
            this.EnableMenuItems_File(isDirty);
            this.EnableMenuItems_Edit(0, false);
            this.EnableMenuItems_Tools();
        }

        /// <summary>
        /// Only the dirty flag and the two pro-mode items vary; every other File item is enabled.
        /// Config and preferences stay off when the grid or its module is missing.
        /// </summary>
        public virtual void EnableMenuItems_File(bool isDirty)
        {
            bool addClick = true;
            bool isDirtyClick = isDirty;
            bool getModuleVersionClick = true;
            bool getModuleChangeLogClick = true;
            bool exitClick = true;
            bool isModuleClick = true;
            bool isSystemTablesClick = true;
            bool isConfigClick = false;
            bool isPreferencesClick = false;

            if (currentDatagridView != null)
            {
                if (currentDatagridView.currentModule != null)
                {
                    if (currentDatagridView.currentModule.currentModeNumber == currentDatagridView.mode_Pro)
                    {
                        isConfigClick = true;
                        isPreferencesClick = true;
                    }
                    else
                    {
                        //user mode is set to something other than pro, so disable config and preferences display
                        isConfigClick = false;
                        isPreferencesClick = false;
                    }
                }


                // The File menu is updated only when the grid has a module.
                if (currentDatagridView.currentModule != null && currentDatagridView.currentModule.fileMenuUtility != null)
                {
                    currentDatagridView.currentModule.fileMenuUtility.EnableMenuItems(addClick, isDirtyClick, getModuleVersionClick, getModuleChangeLogClick, exitClick, isModuleClick, isSystemTablesClick, isConfigClick, isPreferencesClick);
                }
            }
        }

        /// <summary>
        /// Cut and copy need a find-box selection longer than 0. Paste is enabled only when
        /// clipboardContainsText is true. Repair and open-charts are always off. EnableMenuItems
        /// passes (0, false), which turns cut, copy and paste off.
        /// </summary>
        public virtual void EnableMenuItems_Edit(int findBoxSelectionLength, bool clipboardContainsText)
        {
            bool findClick = true;
            bool findNextClick = true;
            bool findPreviousClick = true;

            bool cutClick = false;
            bool copyClick = false;
            bool pasteClick = false;
            bool repairClick = false;

            bool setDefaultColor = true;
            bool setDefaultInfoPanelSize = true;
            bool setDefaultTabFontSize = true;
            bool setDefaultWorkspaceArea = true;
            bool setDefaultColumnLayout = true;
            bool setDefaultColumWidths = true;

            bool isOpenChartsClick = false;

            if (findBoxSelectionLength > 0)
            {
                cutClick = true;
                copyClick = true;
            }
            if (clipboardContainsText)
            {
                pasteClick = true;
            }
            else if (currentDatagridView != null)
            {
                if (currentDatagridView.currentModule != null)
                {
                    if (currentDatagridView.currentModule.editMenuUtility != null)
                    {
                        if (currentDatagridView.currentModule.editMenuUtility.clipboardDataRows == null)
                        {
                            pasteClick = false;
                        }
                        else if (currentDatagridView.currentModule.editMenuUtility.clipboardDataRows.Length == 0)
                        {
                            pasteClick = false;
                        }
                    }
                }
            }


            if (currentDatagridView != null)
            {
                if (currentDatagridView.currentModule != null)
                {
                    // Find next and find previous are disabled when the module reports no open
                    // charts eligible for find or replace.
                    if (!(currentDatagridView.currentModule.findReplaceEligibleOpenCharts()))
                    {
                        findNextClick = false;
                        findPreviousClick = false;
                    }

                    if (currentDatagridView.currentModule.editMenuUtility != null)
                    {
                        currentDatagridView.currentModule.editMenuUtility.EnableMenuItems(findClick, setDefaultColor, setDefaultInfoPanelSize, cutClick, copyClick, pasteClick, repairClick, setDefaultTabFontSize, setDefaultWorkspaceArea, setDefaultColumnLayout, setDefaultColumWidths, findNextClick, findPreviousClick, isOpenChartsClick);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the system-tables flags first, then sends this eleven-flag set, so this set is the
        /// last one applied. For example, an empty DesignChart view first turns most items off, but
        /// the chart-type checks below turn them back on, leaving only color charts off.
        /// Remove-from-favorites and manage-current-threads always stay on.
        /// </summary>
        public virtual void EnableMenuItems_Tools()
        {
            EnableMenuItems_Tools_SystemTables();

            bool assignThreadSetsClick = true;
            bool associateThreadWithThreadSetsClick = true;
            bool assignBrandsClick = true;
            bool associateBrandsClick = true;
            bool loadFavoritesClick = true;
            bool displaytNumbersClick = true;
            bool refreshFavoritesClick = true;
            bool addToFavoritesClick = true;
            bool removeFromFavoritesClick = true;
            bool manageCurrentThreadsClick = true;
            bool displayColorChartsClickEnabled = true;

            if (currentDatagridView != null)
            {
                // An empty view disables every item in the list except remove-from-favorites and
                // manage-current-threads. The chart-type checks that follow may turn items back
                // on.
                if (currentDatagridView.CurrentDataView != null)
                {
                    if (currentDatagridView.CurrentDataView.Table.Rows.Count == 0)
                    {
                        assignThreadSetsClick = false;
                        associateThreadWithThreadSetsClick = false;
                        assignBrandsClick = false;
                        associateBrandsClick = false;
                        loadFavoritesClick = false;
                        displaytNumbersClick = false;
                        refreshFavoritesClick = false;
                        addToFavoritesClick = false;
                        displayColorChartsClickEnabled = false;
                    }
                }

                if ((currentDatagridView.CurrentChartTypeID == GetChartTypeID("DesignChart")) || (currentDatagridView.CurrentChartTypeID == GetChartTypeID("Favorites")))
                {
                    assignThreadSetsClick = true;
                    loadFavoritesClick = true;
                }
                else
                {
                    assignThreadSetsClick = false;
                    loadFavoritesClick = false;
                }

                // Assign-brands is on for these four chart types and for MatchingThread.
                // Associate-thread-with-thread-sets is on only for these four.
                if ((currentDatagridView.CurrentChartTypeID == GetChartTypeID("AvailableThreads")) || (currentDatagridView.CurrentChartTypeID == GetChartTypeID("Favorites")) || (currentDatagridView.CurrentChartTypeID == GetChartTypeID("Inventory")) || (currentDatagridView.CurrentChartTypeID == GetChartTypeID("DesignChart")))
                {
                    associateThreadWithThreadSetsClick = true;
                    assignBrandsClick = true;
                }
                else
                {
                    associateThreadWithThreadSetsClick = false;

                    if (currentDatagridView.CurrentChartTypeID == GetChartTypeID("MatchingThread"))
                    {
                        assignBrandsClick = true;
                    }
                    else
                    {
                        assignBrandsClick = false;
                    }

                }

                if (currentDatagridView.CurrentChartTypeID == GetChartTypeID("MatchingThread"))
                {
                    associateBrandsClick = true;
                }
                else
                {
                    associateBrandsClick = false;
                }

                // Thread numbers are hidden only for the AvailableThreads and MatchingThread
                // charts.
                if ((currentDatagridView.CurrentChartTypeID == GetChartTypeID("AvailableThreads")) || (currentDatagridView.CurrentChartTypeID == GetChartTypeID("MatchingThread")))
                {
                    displaytNumbersClick = false;
                }
                else
                {
                    displaytNumbersClick = true;
                }

                if ((currentDatagridView.CurrentChartTypeID == GetChartTypeID("Favorites")) || (currentDatagridView.CurrentChartTypeID == GetChartTypeID("Inventory")) || (currentDatagridView.CurrentChartTypeID == GetChartTypeID("DesignChart")))
                {
                    refreshFavoritesClick = true;
                    addToFavoritesClick = true;
                }
                else
                {
                    refreshFavoritesClick = false;
                    addToFavoritesClick = false;
                }

                if (currentDatagridView.currentModule != null)
                {
                    if (currentDatagridView.currentModule.toolsMenuUtility != null)
                    {
                        currentDatagridView.currentModule.toolsMenuUtility.EnableMenuItems(assignThreadSetsClick, associateThreadWithThreadSetsClick, assignBrandsClick, associateBrandsClick, loadFavoritesClick, displaytNumbersClick, refreshFavoritesClick, addToFavoritesClick, removeFromFavoritesClick, manageCurrentThreadsClick, displayColorChartsClickEnabled);
                    }
                }
            }
        }

        /// <summary>
        /// All seven flags are true only in pro mode. Otherwise they are still sent, all false,
        /// whenever the module has a tools menu utility.
        /// </summary>
        public virtual void EnableMenuItems_Tools_SystemTables()
        {
            bool assignThreadSetsClick = false;
            bool associateThreadWithThreadSetsClick = false;
            bool assignBrandsClick = false;
            bool associateBrandsClick = false;
            bool loadFavoritesClick = false;
            bool displaytNumbersClick = false;
            bool refreshFavoritesClick = false;

            if (currentDatagridView != null)
            {
                if (currentDatagridView.currentModule != null)
                {
                    if (currentDatagridView.currentModule.currentModeNumber == currentDatagridView.mode_Pro)
                    {
                        assignThreadSetsClick = true;
                        associateThreadWithThreadSetsClick = true;
                        assignBrandsClick = true;
                        associateBrandsClick = true;
                        loadFavoritesClick = true;
                        displaytNumbersClick = true;
                        refreshFavoritesClick = true;
                    }
                    if (currentDatagridView.currentModule.toolsMenuUtility != null)
                    {
                        currentDatagridView.currentModule.toolsMenuUtility.EnableMenuItems(assignThreadSetsClick, associateThreadWithThreadSetsClick, assignBrandsClick, associateBrandsClick, loadFavoritesClick, displaytNumbersClick, refreshFavoritesClick);
                    }
                }
            }
        }
        #endregion "menu items/toolbar"

        #region "message functions"
        /// <summary>
        /// Shows a message with an OK button only and no owner window, and returns the button the
        /// user chose.
        /// </summary>
        public DialogResult DisplayMessage(string message, string caption)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            DialogResult dialogResult = commonFormFunctions.MsgBox(null, message, caption, MessageBoxButtons.OK);

            commonFormFunctions = null;

            return dialogResult;
        }

        public virtual void ResetLastUpdated()
        {
        }

        /// <summary>
        /// For example, names "Favorites" gives "Are you sure you want to delete the Favorites
        /// List?".
        /// </summary>
        public virtual string GetDeleteMessage(string names)
        {
            string listName = " List";

            string message = "Are you sure you want to delete the " + names + listName + "?";

            return message;
        }
        #endregion "message functions"

        #region "image functions"
        /// <summary>
        /// Scales by one ratio so the aspect ratio is kept. A portrait image uses the smaller side
        /// ratio; a landscape image picks the ratio by which destination side is longer.
        /// For example, 400x200 into 100x300 uses 100/400=0.25 and gives 100x50. A
        /// current width or height of 0 leads to division by zero.
        /// </summary>
        public Size GenerateImageDimensions(int currW, int currH, int destW, int destH)
        {
            double ration = 0;
            // Equal width and height count as landscape.
            string type = (currH > currW) ? "portrait" : "landscape";
            switch (type.ToLower())
            {
                case "portrait":
                    if (destH > destW)
                    {
                        // For example, 200x400 into 100x300 takes min(0.5, 0.75) = 0.5 and gives
                        // 100x200.
                        ration = Math.Min((double)destW / currW, (double)destH / currH);
                    }
                    else
                    {
                        // For example, 200x400 into 300x100 uses 100/400 = 0.25 and gives 50x100.
                        ration = (double)destH / currH;
                    }
                    break;
                case "landscape":

                    if (destH > destW)
                    {
                        ration = (double)destW / currW;
                    }
                    else
                    {
                        // For example, 400x200 into 300x100 uses 100/200 = 0.5 and gives 200x100.
                        ration = (double)destH / currH;
                    }

                    break;
            }
            // The cast truncates, so a scaled size such as 66.7 becomes 66.
            return new Size((int)(currW * ration), (int)(currH * ration));
        }

        public void SetImage(PictureBox pb)
        {
        }

        /// <summary>
        /// Returns "" when there is no grid or the chart type is none of the three checked. The
        /// third check looks up the chart type named "Inventories".
        /// </summary>
        public string GetEmbeddedImageFieldName()
        {
            string fieldName = "";

            if (currentDatagridView != null)
            {
                if (currentDatagridView.CurrentChartTypeID == GetChartTypeID("DesignChart"))
                {
                    DesignCharts designCharts = new DesignCharts();
                    fieldName = designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE;
                    designCharts = null;
                }
                else if (currentDatagridView.CurrentChartTypeID == GetChartTypeID("Favorites"))
                {
                    Favorites favorites = new Favorites();
                    fieldName = favorites.FIELD_FAVORITEEMBEDDEDIMAGE;
                    favorites = null;
                }
                else if (currentDatagridView.CurrentChartTypeID == GetChartTypeID("Inventories"))
                {
                    Inventories inventories = new Inventories();
                    fieldName = inventories.FIELD_INVENTORYEMBEDDEDIMAGE;
                    inventories = null;
                }
            }

            return fieldName;
        }

        /// <summary>
        /// When a field name is found, currentDataRow must be set and must contain that column, or
        /// the indexer throws. A stored value whose text is empty yields "".
        /// </summary>
        public string GetEmbeddedImage()
        {
            string embeddedImage = "";

            string fieldName = GetEmbeddedImageFieldName();

            if (fieldName != "")
            {
                if (currentDataRow[fieldName] != null)
                {
                    if (currentDataRow[fieldName].ToString() != "")
                    {
                        embeddedImage = currentDataRow[fieldName].ToString();
                    }
                }
            }

            return embeddedImage;
        }
        #endregion "image functions"

        #region "find functions"

        /// <summary>
        /// Uses this controller's currentModule and returns false when the module or its preference
        /// is missing.
        /// </summary>
        public bool GetFindEnabled()
        {
            bool findEnabled = false;
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    findEnabled = currentModule.modulePreference.FindThreadsEnabled;
                }
            }
            return findEnabled;
        }
        #endregion "find functions"

        #endregion "set UI elements"
        #endregion "system status/UI libraries"

        #region "object functions"
        /// <summary>
        /// True only for text that Convert.ToInt32 accepts. For example, "42", "-7" and " 42 "
        /// pass, while "4.2", "" and "3000000000" (overflow) fail. A null string passes, because
        /// Convert.ToInt32 returns 0 for it.
        /// </summary>
        public bool IsNumber(string numberText)
        {
            try
            {
                int outNumber = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion object functions
    }
}
