/*
 * Supplies shared logic for add/edit item forms: it fills combo boxes, list boxes and a ratings
 * image list from cached DataTables, maps names to ids and back, and saves category items and
 * keywords. It also saves the links between the current module item and its checked category items
 * and keywords, and sets menu enablement through the owning module. Each lookup loads its table
 * into a public field on first use and reuses it after that. Methods that share a table
 * (categories, category items, keywords, ratings, projects) therefore see one snapshot until that
 * field is set back to null. currentModuleID and currentID name the item being edited and must be
 * set before the keyword and link-saving calls. Many virtual members here are empty or return null
 * or false, leaving the real loading and saving to overrides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using zalteRexSystemUserDAO = QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using zalteRexConfigDAO = QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController
{
    /// <summary>
    /// State lives in public fields that callers and overrides read and write directly, so the
    /// order in which they are set matters for the lookups below.
    /// </summary>
    public class IAddEditItemController
    {
        private const string MODULENAME = "IAddEditItemController.cs";

        /// <summary>
        /// Owning module; every use is null-checked, and when it is null the image directories come
        /// back empty and the menu methods change nothing.
        /// </summary>
        public easyModule currentModule;
        public ErrorLogger errorLogger = new ErrorLogger();
        public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
        public CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

        public DataRow currentDataRow;
        /// <summary>
        /// Lazily filled caches: each is loaded on first need by the method that uses it and reused
        /// afterward; set one back to null to force a reload from its DAO.
        /// </summary>
        public DataTable categoriesDataTable;
        /// <summary>
        /// Shared by the combo and list loaders, IsDuplicateName, the category item id and name
        /// lookups and SaveCategoryItem, so a row added by SaveCategoryItem lands in the same table
        /// those readers use.
        /// </summary>
        public DataTable categoryItemsDataTable;
        /// <summary>
        /// Loaded with LoadByModule(currentModuleID) on first use, so it keeps the rows of whatever
        /// module id was set at that moment even if currentModuleID changes later.
        /// </summary>
        public DataTable keywordsDataTable;
        public DataTable ratingsDataTable;
        public DataTable projectsDataTable;

        public DataTable moduleItemKeywordsDataTable;
        public DataTable moduleItemCategoryItemsDataTable;

        public DataTable projectSizesDataTable;

        public DataRow[] currentCategoryItemsDataRows;
        public DataRow[] currentKeywordsDataRows;

        public bool setFocus;

        public Mode currentMode;

        private string tableName;
        /// <summary>
        /// currentID and currentModuleID together pick the module item whose category item and
        /// keyword links SaveModuleItemCategoryItems and SaveModuleItemKeywords read and change.
        /// </summary>
        public int currentID = 0;
        public int currentCategoryItemID;
        public int currentKeywordID;
        public int currentRatingID;
        public string currentRatingName;
        public string currentRatingValue;
        public int currentModuleID = 0;

        public string currentProjectName;
        public string currentProjectDescription;
        public string currentProjectRating;
        public int[] currentProjectCategoryItems;
        public int currentProjectKeywords;
        public string currentLastUpdated;
        public string currentImageFileName;
        public string currentEmbeddedImage;

        /// <summary>
        /// Category item id that LoadComboBox preselects when it appears among the loaded rows;
        /// with no match the first item stays selected.
        /// </summary>
        public int parentID = 0;

        public int margin = 8;
        public Form mdiParent;
        /// <summary>
        /// Compared with currentModule.currentModeNumber to decide whether the system table menu
        /// items are enabled.
        /// </summary>
        public int mode_Pro = 2;


        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        /// <summary>
        /// Read by the parameterless EnableMenuItems to enable File &gt; Save; the overload taking
        /// a flag does not write it back.
        /// </summary>
        private bool isDirty = false;

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        /// <summary>
        /// Without a module, image directories stay empty and menu updates are skipped.
        /// </summary>
        public IAddEditItemController()
        {
        }

        public IAddEditItemController(easyModule currentmodule)
        {
            currentModule = currentmodule;
        }

        public virtual void ClearComboBox(ComboBox comboBox)
        {
            if (comboBox != null)
            {
                comboBox.Items.Clear();
            }
        }

        /// <summary>
        /// Builds a row filter for the category's live items and delegates; items are appended, so
        /// call ClearComboBox first when reloading. Example: categoryID 5 gives
        /// Convert(&lt;category id field&gt;, 'System.Int32') = 5 and Convert(&lt;deleted
        /// field&gt;, 'System.Boolean') = false, where Convert makes the comparisons numeric and
        /// boolean whatever type the columns hold.
        /// </summary>
        public virtual ComboBox LoadComboBox(ComboBox comboBox, int categoryID)
        {
            zalteRexSystemUserDAO.CategoryItems dAO_CategoryItems = new zalteRexSystemUserDAO.CategoryItems();
            string rowFilter = "Convert(" + dAO_CategoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + " and Convert(" + dAO_CategoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
            LoadComboBox(comboBox, rowFilter);
            dAO_CategoryItems = null;

            return comboBox;
        }

        /// <summary>
        /// Fills the box with the names of the category item rows matching rowFilter, ordered by
        /// name, and preselects the item whose id equals parentID.
        /// </summary>
        public virtual void LoadComboBox(ComboBox comboBox, string rowFilter)
        {
            // Stays 0 unless a row's id matches parentID, so with no match the first item ends up
            // selected.
            int comboBoxIndex = 0;
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            zalteRexSystemUserDAO.CategoryItems dAO_CategoryItems = new zalteRexSystemUserDAO.CategoryItems();

            string tableName = dAO_CategoryItems.TABLE_NAME;
            string sort = dAO_CategoryItems.FIELD_CATEGORYITEMNAME;

            // Loads every category item once; the filter then narrows the cached table in memory.
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = dAO_CategoryItems.Load();
            }

            DataView dataView;
            // CurrentRows leaves out rows deleted in the cached table but keeps added and modified
            // ones.
            dataView = new DataView(categoryItemsDataTable, rowFilter, sort, DataViewRowState.CurrentRows);

            if (dataView != null)
            {

                int i;

                for (i = 0; i < dataView.Count; i++)
                {
                    if (comboBox != null)
                    {
                        comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[dAO_CategoryItems.FIELD_CATEGORYITEMNAME].ToString()));
                        // The box holds only names, so the row's id is compared with parentID
                        // here, while the row is still at hand.
                        int id = Convert.ToInt32(dataView[i].Row[dAO_CategoryItems.FIELD_CATEGORYITEMID].ToString());
                        if (id == parentID)
                        {
                            comboBoxIndex = comboBox.Items.Count - 1;
                        }
                    }

                }
            }

            dataView = null;

            if (comboBox != null)
            {
                comboBox.Sorted = true;
                // Guards the empty case: with no items comboBoxIndex 0 is not below Count 0, so
                // SelectedIndex is left unset instead of throwing.
                if (comboBoxIndex < comboBox.Items.Count)
                {
                    comboBox.SelectedIndex = comboBoxIndex;
                }
            }

            dAO_CategoryItems = null;
            commonFormatFunctions = null;
        }

        /// <summary>
        /// Appends the view's names, formatted for display, and sorts the box; unlike the filter
        /// overload it has no null checks, so both the box and the view must be non-null.
        /// </summary>
        public virtual void LoadComboBox(ComboBox comboBox, DataView dataView, string nameFieldName)
        {
            int i;
            // Recreates the shared formatter if a caller has nulled the public field.
            if (commonFormatFunctions == null)
            {
                commonFormatFunctions = new CommonFormatFunctions();
            }

            for (i = 0; i < dataView.Count; i++)
            {
                comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[nameFieldName].ToString()));
            }

            dataView = null;
            comboBox.Sorted = true;

        }

        /// <summary>
        /// The project, rating, parent and size loaders below are empty in this class: they return
        /// null, return the box unchanged or do nothing until an override fills them.
        /// </summary>
        public virtual ComboBox LoadProjectComboBox(ComboBox comboBox)
        {
            return null;
        }

        public virtual ComboBox LoadProjectComboBox(ComboBox comboBox, bool showDeleted)
        {
            return null;
        }

        public virtual ComboBox LoadProjectRatingComboBox(ComboBox comboBoxProjectRating)
        {
            return comboBoxProjectRating;
        }

        public virtual void LoadCategoryParentComboBox(ComboBox comboBoxParent)
        {

        }

        public virtual void LoadCategoryItemParentComboBox(ComboBox comboBoxParent)
        {

        }

        public virtual void LoadColumnAlignmentComboBox(ComboBox comboBoxParent)
        {

        }

        public virtual ComboBox LoadProjectSizesComboBox(ComboBox comboBox)
        {
            return null;
        }

        /// <summary>
        /// Uses the cached ratings table, loading it on first call, and builds the image list from
        /// it.
        /// </summary>
        public virtual ImageList LoadRatingsImageList()
        {
            zalteRexSystemUserDAO.Ratings dAO_Ratings = new zalteRexSystemUserDAO.Ratings();

            if (ratingsDataTable == null)
            {
                ratingsDataTable = dAO_Ratings.Load();
            }

            ImageList imageList = LoadRatingsImageList(ratingsDataTable);
            dAO_Ratings = null;

            return imageList;
        }

        /// <summary>
        /// For each live rating, in descending rating value order, picks an image: the embedded one
        /// if present, else a file whose name starts with '/', resolved under the program
        /// directory, else a clear pixel from the images directory, else none. Ratings with no
        /// image are skipped, so list positions need not match the view's row positions.
        /// </summary>
        public virtual ImageList LoadRatingsImageList(DataTable dataTable)
        {
            ImageList imageList = new ImageList();

            if (commonFormFunctions == null)
            {
                commonFormFunctions = new CommonFormFunctions();
            }

            zalteRexSystemUserDAO.Ratings dAO_Ratings = new zalteRexSystemUserDAO.Ratings();

            // The argument replaces the cached ratings table; passing null reloads it from the
            // DAO.
            ratingsDataTable = dataTable;
            if (ratingsDataTable == null)
            {
                ratingsDataTable = dAO_Ratings.Load();
            }

            string programDirectory = "";
            string imagesDirectory = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    programDirectory = currentModule.systemConfig_System.Directory_Program;
                    // Same value GetImagesDirectory returns; both stay empty without a module or
                    // its system config, which turns off the clear pixel and file-based images.
                    imagesDirectory = currentModule.systemConfig_System.Directory_Program + "images/";
                }
            }

            string tableName = dAO_Ratings.TABLE_NAME;

            // Highest rating value first, so index 0 of the list holds the top rating's image when
            // every rating yields one.
            string sort = dAO_Ratings.FIELD_RATINGVALUE + " DESC";
            string rowFilter = "Convert(" + dAO_Ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";

            DataView dataView;
            dataView = new DataView(ratingsDataTable, rowFilter, sort, DataViewRowState.CurrentRows);
            Size maxHWSize = new Size(0, 0);
            int j;
            for (j = 0; j < dataView.Count; j++)
            {

                Image image = null;
                if (!string.IsNullOrEmpty(imagesDirectory))
                {
                    // Placeholder image; it is disposed whenever an embedded or file image
                    // replaces it, so only one image per row is kept.
                    image = Image.FromFile(imagesDirectory + "clearpixel.gif");
                }
                string embeddedImage = dataView[j].Row[dAO_Ratings.FIELD_RATINGEMBEDDEDIMAGE].ToString();
                // The name is normalized first, so the '/' test below sees the rewritten name:
                // '//x.gif' becomes '\x.gif' and no longer counts as starting with '/'.
                string imageFileName = replacePathCharacters(dataView[j].Row[dAO_Ratings.FIELD_RATINGIMAGEFILENAME].ToString());
                if (embeddedImage != "")
                {
                    if (image != null)
                    {
                        image.Dispose();
                    }
                    image = commonFormFunctions.GetDecodedImage(embeddedImage);
                }
                else if (imageFileName.Trim() != "")
                {
                    string parentPath = "";
                    // Only names starting with '/' are loaded from disk; the program directory's
                    // last character is cut off so the name's leading '/' supplies the separator.
                    // Example: program directory 'app\' and name '/images/a.gif' give
                    // 'app/images/a.gif'. Other names leave the clear pixel in place.
                    if (imageFileName.StartsWith("/"))
                    {
                        if (!string.IsNullOrEmpty(programDirectory))
                        {
                            parentPath = programDirectory.Substring(0, programDirectory.Length - 1);
                        }
                    }

                    if (!string.IsNullOrEmpty(parentPath))
                    {
                        if (image != null)
                        {
                            image.Dispose();
                        }
                        // Image.FromFile throws when the file is missing or not a valid image;
                        // nothing here catches it.
                        image = Image.FromFile(parentPath + imageFileName);
                    }
                }

                if (image != null)
                {
                    imageList.Images.Add(image);

                    Size iconSize = imageList.ImageSize;
                    Size imageSize = image.Size;

                    // The ImageList starts at the WinForms default of 16x16; resizing is
                    // considered only when this image is taller than the current list size.
                    if (imageList.ImageSize.Height < image.Size.Height)
                    {
                        // Scales so the height, or failing that the width, fits in 16 pixels while
                        // keeping the aspect ratio; the int casts truncate. Example: a 32x24 image
                        // gives factor 16/24, height 16 and width (int)21.33 = 21.
                        int maxIconHW = 16;
                        int pWidth = image.Size.Width;
                        int pHeight = image.Size.Height;
                        decimal shrinkFactor = 0.0M;
                        if (pHeight > maxIconHW)
                        {
                            shrinkFactor = (decimal)maxIconHW / (decimal)pHeight;
                            pHeight = (int)(pHeight * shrinkFactor);
                            pWidth = (int)(pWidth * shrinkFactor);
                        }
                        else if (pWidth > maxIconHW)
                        {
                            shrinkFactor = (decimal)maxIconHW / (decimal)pWidth;
                            pWidth = (int)(pWidth * shrinkFactor);
                            pHeight = (int)(pHeight * shrinkFactor);
                        }
                        Size newSize = new Size(pWidth, pHeight);
                        // The new size replaces the stored one whole when either side is larger,
                        // then becomes the size every image in the list is drawn at. Example:
                        // 21x16 after 0x0 gives 21x16.
                        if (newSize.Height > maxHWSize.Height || newSize.Width > maxHWSize.Width)
                        {
                            maxHWSize = newSize;
                        }

                        imageList.ImageSize = maxHWSize;
                    }
                }
            }

            dataView = null;
            dAO_Ratings = null;

            return imageList;
        }

        /// <summary>
        /// Rewrites backslash-slash, double slash and double backslash to one backslash, in that
        /// order. Example: 'images//a.gif' becomes 'images\a.gif'; a single leading '/' is left
        /// alone.
        /// </summary>
        private string replacePathCharacters(string filePath)
        {
            string newFilePath = filePath;
            newFilePath = newFilePath.Replace("\\/", "\\");
            newFilePath = newFilePath.Replace("//", "\\");
            newFilePath = newFilePath.Replace("\\\\", "\\");
            return newFilePath;
        }


        //Category Item Categories
        public virtual void ClearListBox(ListBox listBox)
        {
            // Removes items one at a time from the front until the box is empty; a null box is
            // ignored.
            if (listBox != null)
            {
                while (listBox.Items.Count > 0)
                {
                    listBox.Items.Remove(listBox.Items[0]);
                }
            }

        }

        /// <summary>
        /// Lists the category's live items by name from the cached category items table; like the
        /// combo loader it appends without clearing.
        /// </summary>
        public virtual void LoadCategoryItemListBox(ListBox listBox, int categoryID)
        {
            zalteRexSystemUserDAO.CategoryItems dAO_CategoryItems = new zalteRexSystemUserDAO.CategoryItems();

            string rowFilter = "Convert(" + dAO_CategoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + " and Convert(" + dAO_CategoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = dAO_CategoryItems.Load();
            }

            string tableName = dAO_CategoryItems.TABLE_NAME;
            string sort = dAO_CategoryItems.FIELD_CATEGORYITEMNAME;

            DataView dataView;
            dataView = new DataView(categoryItemsDataTable, rowFilter, sort, DataViewRowState.CurrentRows);

            LoadListBox(listBox, dataView, rowFilter, dAO_CategoryItems.FIELD_CATEGORYITEMNAME);

            dataView = null;
            dAO_CategoryItems = null;
        }

        //Keywords
        public virtual void LoadKeywordListBox(ListBox listBox)
        {
            zalteRexSystemUserDAO.Keywords dAO_Keywords = new zalteRexSystemUserDAO.Keywords();

            string rowFilter = "Convert(" + dAO_Keywords.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";

            if (keywordsDataTable == null)
            {
                keywordsDataTable = dAO_Keywords.LoadByModule(currentModuleID);
            }

            string tableName = dAO_Keywords.TABLE_NAME;
            string sort = dAO_Keywords.FIELD_KEYWORDNAME;



            DataView dataView;
            dataView = new DataView(keywordsDataTable, rowFilter, sort, DataViewRowState.CurrentRows);

            LoadListBox(listBox, dataView, rowFilter, dAO_Keywords.FIELD_KEYWORDNAME);

            dataView = null;
            dAO_Keywords = null;
        }

        /// <summary>
        /// Adds each row's name, formatted for display, then sorts the box; with a null box nothing
        /// happens, and with a null view the box is only switched to sorted.
        /// </summary>
        public virtual void LoadListBox(ListBox listBox, DataView dataView, string rowFilter, string fieldName_NAME)
        {
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            if (listBox != null)
            {
                if (dataView != null)
                {
                    int i;

                    for (i = 0; i < dataView.Count; i++)
                    {
                        listBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[fieldName_NAME].ToString()));
                    }
                }

                listBox.Sorted = true;
            }
            commonFormatFunctions = null;
        }

        /// <summary>
        /// The project category item, keyword and project list members down to IsDuplicateName are
        /// empty hooks in this class.
        /// </summary>
        public virtual void LoadProjectCategoryItemsListBox(ListBox listBoxProjectCategoryItems)
        {

        }

        public virtual void LoadProjectCategoryItemsListBox(CheckedListBox checkedListBoxProjectCategoryItems)
        {

        }

        public virtual void SetCategoryItemsData()
        {

        }

        public virtual void SetCategoryItemsData(CheckedListBox checkedListBoxProjectCategoryItems)
        {

        }

        public virtual void LoadProjectKeywordsListBox(ListBox listBoxProjectKeywords)
        {

        }

        public virtual void LoadProjectKeywordsListBox(CheckedListBox checkedListBoxProjectKeywords)
        {

        }


        public virtual void SetKeywordsData(CheckedListBox checkedListBoxProjectKeywords)
        {

        }

        public virtual void LoadProjectsListBox(ListBox listBoxProjects)
        {

        }

        /// <summary>
        /// True when a live category item in the given category already has this exact name. Single
        /// quotes are doubled so the name stays one filter literal, e.g. Kid's Room becomes 'Kid''s
        /// Room'; a null name is searched as empty. DataTable.Select compares strings using the
        /// table's CaseSensitive setting, which is false by default.
        /// </summary>
        public bool IsDuplicateName(int categoryID, string categoryName)
        {
            bool isDuplicateName = false;
            zalteRexSystemUserDAO.CategoryItems dAO_CategoryItems = new zalteRexSystemUserDAO.CategoryItems();


            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = dAO_CategoryItems.Load();
            }

            string rowFilter = "Convert(" + dAO_CategoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + " and " + dAO_CategoryItems.FIELD_CATEGORYITEMNAME + " = '" + (categoryName ?? "").Replace("'", "''") + "' and " + dAO_CategoryItems.FIELD_CATEGORYITEMISDELETED + "=false";
            if (categoryItemsDataTable != null)
            {
                DataRow[] dataRows = categoryItemsDataTable.Select(rowFilter);
                if (dataRows != null)
                {
                    if (dataRows.Length > 0)
                    {
                        isDuplicateName = true;
                    }
                    else
                    {
                        isDuplicateName = false;
                    }
                }
            }
            dAO_CategoryItems = null;
            return isDuplicateName;

        }

        /// <summary>
        /// Base version reports no duplicate; the load and save methods that follow likewise return
        /// false until overridden.
        /// </summary>
        public virtual bool IsDuplicateName(string newName)
        {
            return false;
        }

        public virtual bool LoadProjectData(int id)
        {
            return false;
        }

        public virtual bool LoadCategoryItemData(int id)
        {
            return false;
        }

        public virtual bool LoadKeywordData(int id)
        {
            return false;
        }

        public virtual bool Save(string projectName, decimal amount, string projectSizeName, string ratingName, string description, CheckedListBox categoryItemsCheckedListBox, CheckedListBox keywordCheckedListBox, ComboBox comboBoxProject, ComboBox comboBoxProjectSize, ComboBox comboBoxProjectRating)
        {
            return false;
        }
        public virtual bool Save(string projectName, decimal amount, string projectSizeName, string ratingName, int mylistid, string description, CheckedListBox categoryItemsCheckedListBox, CheckedListBox keywordCheckedListBox, ComboBox comboBoxProject, ComboBox comboBoxProjectSize, ComboBox comboBoxProjectRating)
        {
            return false;
        }

        /// <summary>
        /// New items always go under the category named "Projects". The parent id is found by name,
        /// with that category's id passed as the category id. A parent name that is not found gives
        /// parent id 0.
        /// </summary>
        public bool SaveCategoryItem(string parentName, string name, string description, string imageFileName, string embeddedImage)
        {
            bool recordSaved = false;
            int categoryID = GetCategoryID("Projects");

            zalteRexSystemUserDAO.CategoryItems dAO_CategoryItems = new zalteRexSystemUserDAO.CategoryItems();

            // GetCategoryItemID searches the cached table if it is already loaded, else a
            // per-category load, which is why the cache is filled only after this lookup.
            int parentID = GetCategoryItemID(categoryID, parentName);
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = dAO_CategoryItems.Load();
            }

            // The method returns Save's result; Add's return value is replaced by it.
            recordSaved = dAO_CategoryItems.Add(categoryItemsDataTable, categoryID, name, description, parentID, DateTime.Now, imageFileName, embeddedImage);
            recordSaved = dAO_CategoryItems.Save();
            dAO_CategoryItems = null;

            return recordSaved;
        }

        /// <summary>
        /// Adds the keyword to the cached table for currentModuleID, loading that table first if
        /// needed, then saves; the result is Save's.
        /// </summary>
        public bool SaveKeyword(string name)
        {
            bool recordSaved = false;

            zalteRexSystemUserDAO.Keywords dAO_Keywords = new zalteRexSystemUserDAO.Keywords();
            if (keywordsDataTable == null)
            {
                keywordsDataTable = dAO_Keywords.LoadByModule(currentModuleID);
            }

            recordSaved = dAO_Keywords.Add(keywordsDataTable, currentModuleID, name);

            recordSaved = dAO_Keywords.Save();

            dAO_Keywords = null;

            return recordSaved;
        }

        /// <summary>
        /// The name goes into the prompt as given, without display formatting.
        /// </summary>
        public virtual string GetDeleteMessage(string projectName)
        {
            string MESSAGE_DELETE = "Are you sure you want to delete the " + projectName + " project?";
            return MESSAGE_DELETE;
        }

        /// <summary>
        /// Looks the category up by name in the cached categories table; 0 means not found.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            int categoryID = 0;

            zalteRexSystemUserDAO.Categories dAO_Categories = new zalteRexSystemUserDAO.Categories();

            if (categoriesDataTable == null)
            {
                categoriesDataTable = dAO_Categories.Load();
            }

            DataRow categoryDataRow = dAO_Categories.Find(categoriesDataTable, categoryName);
            if (categoryDataRow != null)
            {
                categoryID = Convert.ToInt32(categoryDataRow[dAO_Categories.FIELD_CATEGORYID].ToString());
            }

            dAO_Categories = null;

            return categoryID;
        }

        /// <summary>
        /// Returns the display-formatted name, or empty when the id is not found.
        /// </summary>
        public string GetCategoryName(int categoryID)
        {
            string categoryName = "";

            zalteRexSystemUserDAO.Categories dAO_Categories = new zalteRexSystemUserDAO.Categories();

            if (categoriesDataTable == null)
            {
                categoriesDataTable = dAO_Categories.Load();
            }

            DataRow categoryDataRow = dAO_Categories.Find(categoriesDataTable, categoryID);
            if (categoryDataRow != null)
            {
                categoryName = FormatStringForDisplay(categoryDataRow[dAO_Categories.FIELD_CATEGORYNAME].ToString());
            }

            dAO_Categories = null;

            return categoryName;
        }

        /// <summary>
        /// Searches every cached category item by name regardless of category; 0 when none matches.
        /// </summary>
        public int GetCategoryItemID(string categoryItemName)
        {
            int categoryItemID = 0;

            zalteRexSystemUserDAO.CategoryItems dAO_CategoryItems = new zalteRexSystemUserDAO.CategoryItems();

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = dAO_CategoryItems.Load();
            }


            DataRow categoryItemDataRow = dAO_CategoryItems.Find(categoryItemsDataTable, categoryItemName);
            if (categoryItemDataRow != null)
            {
                categoryItemID = Convert.ToInt32(categoryItemDataRow[dAO_CategoryItems.FIELD_CATEGORYITEMID].ToString());
            }

            dAO_CategoryItems = null;

            return categoryItemID;
        }

        /// <summary>
        /// If the cache is empty, only this category's items are loaded for this lookup, and the
        /// cache stays empty.
        /// </summary>
        public int GetCategoryItemID(int categoryID, string categoryItemName)
        {
            int categoryItemID = 0;

            zalteRexSystemUserDAO.CategoryItems dAO_CategoryItems = new zalteRexSystemUserDAO.CategoryItems();

            DataTable searchDataTable = categoryItemsDataTable;
            if (searchDataTable == null)
            {
                searchDataTable = dAO_CategoryItems.LoadByCategory(categoryID);
            }


            DataRow categoryItemDataRow = dAO_CategoryItems.Find(searchDataTable, categoryItemName);
            if (categoryItemDataRow != null)
            {
                categoryItemID = Convert.ToInt32(categoryItemDataRow[dAO_CategoryItems.FIELD_CATEGORYITEMID].ToString());
            }

            dAO_CategoryItems = null;

            return categoryItemID;
        }

        public string GetCategoryItemName(int categoryItemID)
        {
            string categoryItemName = "";

            zalteRexSystemUserDAO.CategoryItems dAO_CategoryItems = new zalteRexSystemUserDAO.CategoryItems();

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = dAO_CategoryItems.Load();
            }


            DataRow categoryItemDataRow = dAO_CategoryItems.Find(categoryItemsDataTable, categoryItemID);
            if (categoryItemDataRow != null)
            {
                categoryItemName = FormatStringForDisplay(categoryItemDataRow[dAO_CategoryItems.FIELD_CATEGORYITEMNAME].ToString());
            }

            dAO_CategoryItems = null;

            return categoryItemName;
        }

        /// <summary>
        /// Matches each box entry to a category item in the named category by its text, then syncs
        /// the item's links with the entry's checked state. The existing link's deleted flag
        /// decides the action: checked with no link adds one, checked with a deleted link restores
        /// it, unchecked with a live link removes it, and every other combination leaves it alone.
        /// All changes are staged on the loaded link table and written by one Save at the end.
        /// </summary>
        public virtual bool SaveModuleItemCategoryItems(string categoryName, CheckedListBox categoryItemsCheckedListBox)
        {
            bool recordSaved = false;

            bool isChecked2 = false;

            int moduleItemCategoryItemID = 0;
            zalteRexSystemUserDAO.ModuleItemCategoryItems dAO_ModuleItemCategoryItems = new zalteRexSystemUserDAO.ModuleItemCategoryItems();
            DataTable dataTable_ModuleItemCategoryItems = dAO_ModuleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);

            int categoryID = GetCategoryID(categoryName);
            zalteRexSystemUserDAO.CategoryItems dAO_CategoryItems = new zalteRexSystemUserDAO.CategoryItems();
            DataTable dataTable_CategoryItems = dAO_CategoryItems.LoadByCategory(categoryID);

            if (categoryItemsCheckedListBox != null)
            {
                int i;
                for (i = 0; i < categoryItemsCheckedListBox.Items.Count; i++)
                {
                    // isChecked2 holds the existing link's deleted flag, reset per entry so a
                    // previous entry's flag does not carry over.
                    isChecked2 = false;
                    bool isChecked = categoryItemsCheckedListBox.GetItemChecked(i);
                    int categoryItemID = 0;
                    DataRow dataRow_CategoryItem = dAO_CategoryItems.Find(categoryItemsCheckedListBox.Items[i].ToString());
                    if (dataRow_CategoryItem != null)
                    {
                        categoryItemID = Convert.ToInt32(dataRow_CategoryItem[dAO_CategoryItems.FIELD_CATEGORYITEMID].ToString());
                    }


                    bool moduleItemCategoryItemRecordFound = false;
                    DataRow dataRow_ModuleItemCategoryItem = null;
                    // An entry whose text matches no category item keeps id 0 and skips the link
                    // search, so it counts as having no link.
                    if (categoryItemID != 0)
                    {
                        dataRow_ModuleItemCategoryItem = dAO_ModuleItemCategoryItems.Find(currentModuleID, currentID, categoryItemID);
                        if (dataRow_ModuleItemCategoryItem != null)
                        {
                            moduleItemCategoryItemRecordFound = true;
                            moduleItemCategoryItemID = Convert.ToInt32(dataRow_ModuleItemCategoryItem[dAO_ModuleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMID].ToString());
                            isChecked2 = Convert.ToBoolean(dataRow_ModuleItemCategoryItem[dAO_ModuleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
                        }
                    }

                    if (isChecked && !moduleItemCategoryItemRecordFound)
                    {
                        dAO_ModuleItemCategoryItems.Add(dataTable_ModuleItemCategoryItems, categoryItemID, currentModuleID, currentID);
                    }
                    else if (isChecked && moduleItemCategoryItemRecordFound == true && isChecked2)
                    {
                        dAO_ModuleItemCategoryItems.Unremove(dataTable_ModuleItemCategoryItems, moduleItemCategoryItemID);
                    }
                    else if (isChecked == false && moduleItemCategoryItemRecordFound)
                    {
                        if (isChecked2 == false)
                        {
                            dAO_ModuleItemCategoryItems.Remove(dataTable_ModuleItemCategoryItems, moduleItemCategoryItemID);
                        }
                    }
                }

            }

            recordSaved = dAO_ModuleItemCategoryItems.Save();

            dAO_ModuleItemCategoryItems = null;

            return recordSaved;

        }


        /// <summary>
        /// Finds the keyword row by name in the module's cached keywords and accepts it only
        /// through the exact-match check below.
        /// </summary>
        public int GetKeywordID(string keywordName)
        {
            int keywordID = 0;

            zalteRexSystemUserDAO.Keywords dAO_Keywords = new zalteRexSystemUserDAO.Keywords();

            if (keywordsDataTable == null)
            {
                keywordsDataTable = dAO_Keywords.LoadByModule(currentModuleID);
            }


            DataRow keywordDataRow = dAO_Keywords.Find(keywordsDataTable, keywordName);
            keywordID = GetKeywordID(keywordDataRow, keywordName);

            dAO_Keywords = null;

            return keywordID;
        }

        /// <summary>
        /// Returns the row's id only when its stored name equals keywordName exactly, using
        /// case-sensitive ordinal string equality; a null row or any difference gives 0.
        /// </summary>
        public int GetKeywordID(DataRow dataRow, string keywordName)
        {
            int keywordID = 0;

            zalteRexSystemUserDAO.Keywords dAO_Keywords = new zalteRexSystemUserDAO.Keywords();


            if (dataRow != null)
            {
                string newName = dataRow[dAO_Keywords.FIELD_KEYWORDNAME].ToString();
                if (newName == keywordName)
                {
                    keywordID = Convert.ToInt32(dataRow[dAO_Keywords.FIELD_KEYWORDID].ToString());
                }
            }

            dAO_Keywords = null;

            return keywordID;
        }

        public string GetKeywordName(int keywordID)
        {
            string keywordName = "";

            zalteRexSystemUserDAO.Keywords dAO_Keywords = new zalteRexSystemUserDAO.Keywords();

            if (keywordsDataTable == null)
            {
                keywordsDataTable = dAO_Keywords.LoadByModule(currentModuleID);
            }


            DataRow keywordDataRow = dAO_Keywords.Find(keywordsDataTable, keywordID);
            if (keywordDataRow != null)
            {
                keywordName = FormatStringForDisplay(keywordDataRow[dAO_Keywords.FIELD_KEYWORDNAME].ToString());
            }

            dAO_Keywords = null;

            return keywordName;
        }

        /// <summary>
        /// Same add, restore and remove rules as SaveModuleItemCategoryItems, but keywords are
        /// matched across the whole module and, when several link rows match, the first one
        /// decides.
        /// </summary>
        public virtual bool SaveModuleItemKeywords(CheckedListBox keywordsCheckedListBox)
        {
            bool recordSaved = false;

            bool isChecked2 = false;

            int moduleItemKeywordID = 0;
            zalteRexSystemUserDAO.ModuleItemKeywords dAO_ModuleItemKeywords = new zalteRexSystemUserDAO.ModuleItemKeywords();
            // Loads the link rows of every item in the module; the Find call below narrows them to
            // the current item.
            DataTable dataTable_ModuleItemKeywords = dAO_ModuleItemKeywords.LoadByModule(currentModuleID);

            zalteRexSystemUserDAO.Keywords dAO_Keywords = new zalteRexSystemUserDAO.Keywords();
            DataTable dataTable_Keywords = dAO_Keywords.LoadByModule(currentModuleID);

            if (keywordsCheckedListBox != null)
            {
                int i;
                for (i = 0; i < keywordsCheckedListBox.Items.Count; i++)
                {
                    bool isChecked = keywordsCheckedListBox.GetItemChecked(i);
                    int keywordID = 0;
                    DataRow dataRow_Keyword = dAO_Keywords.Find(keywordsCheckedListBox.Items[i].ToString());
                    if (dataRow_Keyword != null)
                    {
                        keywordID = Convert.ToInt32(dataRow_Keyword[dAO_Keywords.FIELD_KEYWORDID].ToString());
                    }

                    bool moduleItemKeywordRecordFound = false;
                    DataRow[] dataRows_ModuleItemKeywords = null;
                    if (keywordID != 0)
                    {
                        dataRows_ModuleItemKeywords = dAO_ModuleItemKeywords.Find(currentModuleID, currentID, keywordID);
                        if (dataRows_ModuleItemKeywords != null)
                        {
                            if (dataRows_ModuleItemKeywords.Length > 0)
                            {
                                moduleItemKeywordRecordFound = true;
                                moduleItemKeywordID = Convert.ToInt32(dataRows_ModuleItemKeywords[0][dAO_ModuleItemKeywords.FIELD_MODULEITEMKEYWORDID].ToString());
                                isChecked2 = Convert.ToBoolean(dataRows_ModuleItemKeywords[0][dAO_ModuleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED].ToString());
                            }
                        }
                    }

                    if (isChecked && !moduleItemKeywordRecordFound)
                    {
                        dAO_ModuleItemKeywords.Add(dataTable_ModuleItemKeywords, keywordID, currentModuleID, currentID);
                    }
                    else if (isChecked && moduleItemKeywordRecordFound == true && isChecked2)
                    {
                        dAO_ModuleItemKeywords.Unremove(dataTable_ModuleItemKeywords, moduleItemKeywordID);
                    }
                    else if (isChecked == false && moduleItemKeywordRecordFound)
                    {
                        if (isChecked2 == false)
                        {
                            dAO_ModuleItemKeywords.Remove(dataTable_ModuleItemKeywords, moduleItemKeywordID);
                        }
                    }
                }

            }

            recordSaved = dAO_ModuleItemKeywords.Save();

            dAO_ModuleItemKeywords = null;
            return recordSaved;

        }

        /// <summary>
        /// Rating and project lookups follow the same pattern: cached table loaded once, 0 or an
        /// empty string when nothing matches, display formatting on returned names.
        /// </summary>
        public int GetRatingID(string ratingName)
        {
            int ratingID = 0;

            zalteRexSystemUserDAO.Ratings dAO_Ratings = new zalteRexSystemUserDAO.Ratings();

            if (ratingsDataTable == null)
            {
                ratingsDataTable = dAO_Ratings.Load();
            }


            DataRow ratingDataRow = dAO_Ratings.Find(ratingsDataTable, ratingName);
            if (ratingDataRow != null)
            {
                ratingID = Convert.ToInt32(ratingDataRow[dAO_Ratings.FIELD_RATINGID].ToString());
            }

            dAO_Ratings = null;

            return ratingID;
        }

        public string GetRatingName(int ratingID)
        {
            string ratingName = "";

            zalteRexSystemUserDAO.Ratings dAO_Ratings = new zalteRexSystemUserDAO.Ratings();

            if (ratingsDataTable == null)
            {
                ratingsDataTable = dAO_Ratings.Load();
            }

            DataRow ratingDataRow = dAO_Ratings.Find(ratingsDataTable, ratingID);
            if (ratingDataRow != null)
            {
                ratingName = FormatStringForDisplay(ratingDataRow[dAO_Ratings.FIELD_RATINGNAME].ToString());
            }

            dAO_Ratings = null;

            return ratingName;
        }

        public int GetProjectID(string projectName)
        {
            int projectID = 0;

            zalteRexSystemUserDAO.Projects dAO_Projects = new zalteRexSystemUserDAO.Projects();

            if (projectsDataTable == null)
            {
                projectsDataTable = dAO_Projects.Load();
            }


            DataRow ratingDataRow = dAO_Projects.Find(projectsDataTable, projectName);
            if (ratingDataRow != null)
            {
                projectID = Convert.ToInt32(ratingDataRow[dAO_Projects.FIELD_PROJECTID].ToString());
            }

            dAO_Projects = null;

            return projectID;
        }

        public string GetProjectName(int projectID)
        {
            string projectName = "";

            zalteRexSystemUserDAO.Projects dAO_Projects = new zalteRexSystemUserDAO.Projects();

            if (projectsDataTable == null)
            {
                projectsDataTable = dAO_Projects.Load();
            }

            DataRow projectDataRow = dAO_Projects.Find(projectsDataTable, projectID);
            if (projectDataRow != null)
            {
                projectName = FormatStringForDisplay(projectDataRow[dAO_Projects.FIELD_PROJECTNAME].ToString());
            }


            dAO_Projects = null;

            return projectName;
        }

        /// <summary>
        /// Returns the project's image via GetImage, or null when the project is not found or both
        /// image fields are empty.
        /// </summary>
        public Image GetProjectImage(int projectID)
        {
            Image projectImage = null;
            zalteRexSystemUserDAO.Projects dAO_Projects = new zalteRexSystemUserDAO.Projects();

            if (projectsDataTable == null)
            {
                projectsDataTable = dAO_Projects.Load();
            }

            DataRow projectDataRow = dAO_Projects.Find(projectsDataTable, projectID);
            if (projectDataRow != null)
            {
                projectImage = GetImage(projectDataRow[dAO_Projects.FIELD_PROJECTEMBEDDEDIMAGE].ToString(), projectDataRow[dAO_Projects.FIELD_PROJECTIMAGEFILENAME].ToString());
            }

            dAO_Projects = null;

            return projectImage;
        }

        /// <summary>
        /// Resolves the PROJECTSIZES category first, then the named item within it; either miss
        /// yields 0.
        /// </summary>
        public int GetProjectSizeID(string projectSizeName)
        {
            int projectSizeID = 0;

            int categoryID = GetCategoryID("PROJECTSIZES");
            projectSizeID = GetCategoryItemID(categoryID, projectSizeName);

            return projectSizeID;
        }

        /// <summary>
        /// Reads the name from the shared category items table, so any category item id resolves,
        /// not only sizes.
        /// </summary>
        public string GetProjectSizeName(int projectSizeID)
        {
            string projectSizeName = "";

            projectSizeName = GetCategoryItemName(projectSizeID);

            return projectSizeName;
        }

        /// <summary>
        /// Empty when there is no module or system config; GetImage prefixes this to names starting
        /// with '/'.
        /// </summary>
        public string GetProgramDirectory()
        {
            string programDirectory = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    programDirectory = currentModule.systemConfig_System.Directory_Program;
                }
            }

            return programDirectory;
        }

        /// <summary>
        /// 'images/' is appended directly, so the program directory setting must end in a separator
        /// for the path to point inside it.
        /// </summary>
        public string GetImagesDirectory()
        {
            string imagesDirectory = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    imagesDirectory = currentModule.systemConfig_System.Directory_Program + "images/";
                }
            }

            return imagesDirectory;
        }

        /// <summary>
        /// Uses the isDirty field for File &gt; Save; the overload below takes the flag from the
        /// caller and leaves the field unchanged.
        /// </summary>
        public virtual void EnableMenuItems()
        {
            EnableMenuItems_File(isDirty);
            EnableMenuItems_Edit();
            EnableMenuItems_Tools();
        }

        public virtual void EnableMenuItems(bool isDirty)
        {
            EnableMenuItems_File(isDirty);
            EnableMenuItems_Edit();
            EnableMenuItems_Tools();
        }

        /// <summary>
        /// Only Save varies, following the dirty flag; the other File items are always on. The
        /// arguments are passed by position, so their order must match the module's
        /// EnableMenuItems_File.
        /// </summary>
        public virtual void EnableMenuItems_File(bool isdirty)
        {
            bool enableMenuItems_File_New = true;
            bool enableMenuItems_File_Save = isdirty;
            bool enableMenuItems_File_Print = true;
            bool enableMenuItems_File_PrintDataSource = true;
            bool enableMenuItems_File_ExportToJPG = true;
            bool enableMenuItems_File_SendEmail = true;
            bool enableMenuItems_File_Website = true;
            bool enableMenuItems_File_Contact = true;
            bool enableMenuItems_File_SoftwareRegistration = true;

            if (currentModule != null)
            {
                currentModule.EnableMenuItems_File(enableMenuItems_File_New, enableMenuItems_File_Save, enableMenuItems_File_Print, enableMenuItems_File_PrintDataSource, enableMenuItems_File_ExportToJPG, enableMenuItems_File_SendEmail, enableMenuItems_File_Website, enableMenuItems_File_Contact, enableMenuItems_File_SoftwareRegistration);
            }
        }

        public virtual void EnableMenuItems_Edit()
        {
            bool enableMenuItems_Edit_Undo = true;
            bool enableMenuItems_Edit_Redo = true;
            bool enableMenuItems_Edit_Copy = true;
            bool enableMenuItems_Edit_Cut = true;
            bool enableMenuItems_Edit_Paste = true;
            bool enableMenuItems_Edit_Delete = true;
            // Find/Replace Open, Find Next, Find Previous and Go To Chart are always passed as off
            // from here.
            bool enableMenuItems_Edit_FindReplace_Open = false;
            bool enableMenuItems_Edit_FindReplace = true;
            bool enableMenuItems_Edit_FindReplace_FindNext = false;
            bool enableMenuItems_Edit_FindReplace_FindPrevious = false;
            bool enableMenuItems_Edit_Options = true;
            bool enableMenuItems_Edit_FindReplace_Find = true;
            bool enableMenuItems_Edit_FindReplace_Replace = true;
            bool enableMenuItems_Edit_FindReplace_GoToChart = false;


            if (currentModule != null)
            {
                // Find and Replace are turned off when the module reports no open chart that find
                // and replace can work on.
                if (currentModule.findReplaceEligibleOpenCharts() == false)
                {
                    enableMenuItems_Edit_FindReplace_Find = false;
                    enableMenuItems_Edit_FindReplace_Replace = false;
                }
                currentModule.EnableMenuItems_Edit(enableMenuItems_Edit_Undo, enableMenuItems_Edit_Redo, enableMenuItems_Edit_Copy, enableMenuItems_Edit_Cut, enableMenuItems_Edit_Paste, enableMenuItems_Edit_Delete, enableMenuItems_Edit_FindReplace_Open, enableMenuItems_Edit_FindReplace, enableMenuItems_Edit_FindReplace_FindNext, enableMenuItems_Edit_FindReplace_FindPrevious, enableMenuItems_Edit_Options, enableMenuItems_Edit_FindReplace_Find, enableMenuItems_Edit_FindReplace_Replace, enableMenuItems_Edit_FindReplace_GoToChart);
            }
        }

        public virtual void EnableMenuItems_Tools()
        {
            // The system table items are set first; the module then sets the other Tools items for
            // the chart in front (on the inventory and wish-list tiles there are no rows to sort).
            EnableMenuItems_Tools_SystemTables();

            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools();
            }
        }

        public virtual void EnableMenuItems_Tools_SystemTables()
        {
            bool enableMenuItems_Tools_SystemTables_Colors = false;
            bool enableMenuItems_Tools_SystemTables_Fonts = false;
            bool enableMenuItems_Tools_SystemTables_Configuration = false;

            if (currentModule != null)
            {
                // All three system table items are enabled only in the mode whose number equals
                // mode_Pro; otherwise they are passed as false.
                if (currentModule.currentModeNumber == mode_Pro)
                {
                    enableMenuItems_Tools_SystemTables_Colors = true;
                    enableMenuItems_Tools_SystemTables_Fonts = true;
                    enableMenuItems_Tools_SystemTables_Configuration = true;
                }
                currentModule.EnableMenuItems_Tools(enableMenuItems_Tools_SystemTables_Colors, enableMenuItems_Tools_SystemTables_Fonts, enableMenuItems_Tools_SystemTables_Configuration);
            }
        }

        /// <summary>
        /// Looks the chart type up through the config DAO on every call, with no cached table; 0
        /// when not found.
        /// </summary>
        public int GetChartTypeID(string chartName)
        {
            int chartTypeID = 0;

            zalteRexConfigDAO.ChartTypes dAO_ChartTypes = new zalteRexConfigDAO.ChartTypes();

            DataRow dataRow_ChartType = dAO_ChartTypes.Find(chartName);
            if (dataRow_ChartType != null)
            {
                chartTypeID = Convert.ToInt32(dataRow_ChartType[dAO_ChartTypes.FIELD_CHARTTYPEID].ToString());
            }
            dAO_ChartTypes = null;
            dataRow_ChartType = null;

            return chartTypeID;
        }

        /// <summary>
        /// Case-insensitive: 'ADD' gives Add, and every other name, including empty, gives Edit; a
        /// null name throws NullReferenceException on ToLower.
        /// </summary>
        public Mode GetMode(string modeName)
        {
            Mode theMode = Mode.Add;

            if (modeName.ToLower() == "add")
            {
                theMode = Mode.Add;
            }
            else
            {
                theMode = Mode.Edit;
            }

            return theMode;
        }

        /// <summary>
        /// An embedded image wins over a file name. A name starting with '/' is prefixed with the
        /// program directory, any other name goes to Image.FromFile as is, and a missing file
        /// throws from FromFile. With neither value set the result is null.
        /// </summary>
        public Image GetImage(string embeddedImage, string imageFileName)
        {
            Image image = null;
            if (string.IsNullOrEmpty(embeddedImage) == false)
            {
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                image = commonFormFunctions.GetDecodedImage(embeddedImage);
                commonFormFunctions = null;
            }
            else
            {
                if (string.IsNullOrEmpty(imageFileName) == false)
                {
                    // Whitespace-only names are treated like empty ones and give null.
                    if (imageFileName.Trim() != "")
                    {

                        string parentPath = "";
                        if (imageFileName.StartsWith("/"))
                        {
                            parentPath = GetProgramDirectory();
                        }
                        image = Image.FromFile(parentPath + imageFileName);
                    }
                }
            }
            return image;
        }

        /// <summary>
        /// Decodes only the embedded image, with none of GetImage's file fallback.
        /// </summary>
        public virtual System.Drawing.Image GetDecodedImage(string embeddedImage)
        {
            System.Drawing.Image routineImage = null;

            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            routineImage = commonFormFunctions.GetDecodedImage(embeddedImage);
            commonFormFunctions = null;

            return routineImage;
        }

        /// <summary>
        /// Creates its own formatter per call rather than using the commonFormatFunctions field, so
        /// nulling that field does not affect it.
        /// </summary>
        public string FormatStringForDisplay(string text)
        {
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            string formattedText = commonFormatFunctions.FormatStringForDisplay(text);
            commonFormatFunctions = null;

            return formattedText;
        }

        public bool IsExistingFile(string filePath)
        {
            bool isExistingFile = false;

            FileFunctions fileFunctions = new FileFunctions();

            isExistingFile = fileFunctions.IsExistingFile(filePath);

            fileFunctions = null;

            return isExistingFile;
        }

        /// <summary>
        /// Tries Int32 first, then decimal, both with the current culture. Example: '42' passes the
        /// first, '1.5' the second in a culture using '.' as decimal separator, 'abc' fails both.
        /// Convert returns 0 for a null string, so null counts as a number.
        /// </summary>
        public bool isNumber(string strNumber)
        {
            try
            {
                int x = Convert.ToInt32(strNumber);
                return true;
            }
            catch
            {
                try
                {
                    decimal x = Convert.ToDecimal(strNumber);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Add is also the value GetMode starts from before checking the name.
        /// </summary>
        public enum Mode
        {
            Add = 0,
            Edit = 1
        }

    }
}
