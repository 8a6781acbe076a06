/*
 * Loads lookup tables through DAO objects for forms that add or edit a sewing pattern, fills combo
 * boxes, list boxes and a ratings image list from them, converts between names and IDs, and saves
 * the links between the current item and its ticked category items, keywords and images. Lookups
 * share DataTable fields that are loaded on first use and then reused, so what a lookup sees
 * depends on which method filled a cache first. The save methods read each CheckedListBox entry by
 * its text and resolve its ID. They then add, change, restore or remove link rows before one DAO
 * Save. Menu state goes to currentModule, and many virtual members are empty hooks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Data.SqlClient;
using System.Data;

using QuanoLix.easySuite;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditFormController
{
    /// <summary>
    /// Holds the state of one add or edit session: the current module and item keys, the cached
    /// lookup tables and the dirty flag. Its virtual members let a derived controller replace
    /// loading, saving and menu behaviour.
    /// </summary>
    public class IAddEditFormController
    {
        const string MODULENAME = "IAddEditFormController.cs";

        public QuanoLix.easySuite.Controllers.Logger.ErrorLogger errorLogger = new QuanoLix.easySuite.Controllers.Logger.ErrorLogger();
        /// <summary>
        /// These helpers are public and can be replaced, so several methods below build a new one
        /// when the field has been set to null.
        /// </summary>
        public QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions commonFormFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();
        public QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

        /// <summary>
        /// Optional: every member here that uses currentModule checks it for null first. Without
        /// it, the menu updates and the image directory lookups are skipped.
        /// </summary>
        public easyModule currentModule;
        /// <summary>
        /// Keys of the item being edited. currentModuleID together with currentID selects the
        /// item's category-item and keyword links. currentModuleID alone also filters keywords and
        /// image rows.
        /// </summary>
        public int currentID = 0;
        public int currentModuleID = 0;
        /// <summary>
        /// Filled by SetCategoryItemsData with the link rows of the current item.
        /// </summary>
        public DataTable moduleItemCategoryItemsDataTable;
        public DataTable moduleItemKeywordsDataTable;
        public DataTable sewingSizesDataTable;
        public DataTable sewingPatternsDataTable;
        public DataRow currentDataRow;
        public DataRow[] currentCategoryItemsDataRows;
        public DataRow[] currentKeywordsDataRows;

        /// <summary>
        /// Lookup caches. Each is loaded only while it is null and then reused, and no method here
        /// refreshes one. LoadRatingsImageList is the only place that replaces ratingsDataTable
        /// even when it is already set.
        /// </summary>
        public DataTable categoriesDataTable;
        public DataTable categoryItemsDataTable;
        public DataTable manufacturersDataTable;
        public DataTable colorFamiliesDataTable;
        public DataTable ratingsDataTable;
        public DataTable keywordsDataTable;

        public int margin = 8;

        public bool setFocus = false;

        public enum Mode { Add, Edit };
        public Mode currentMode = Mode.Add;

        string tableName; 
        public string TableName
        {
            get
            {
                return tableName;
            }
            set
            {
                tableName = value;
            }
        }

        public int currentCategoryItemID = 0;
        public string currentSewingPatternNumber;
        public string currentSewingPatternName;
        public string currentSewingPatternDescription;
        public string currentSewingPatternRating;
        public int[] currentSewingPatternCategoryItems;
        public int currentSewingPatternKeywords;

        public decimal currentMySewingPatternAmount = decimal.Zero;
        public int currentMySewingPatternSewingSizeID = 0;
        public int[] currentMySewingPatternCategoryItems;
        public int currentMySewingPatternKeywords;
        public string currentMySewingPatternRating;
        public string currentMySewingPatternDescription;

        /// <summary>
        /// Compared with currentModule.currentModeNumber in EnableMenuItems_Tools_SystemTables;
        /// only a match enables the system-table tools.
        /// </summary>
        public int mode_Pro = 2;

        public System.Windows.Forms.Form mdiParent;

        int currentChartTypeID = 0;
        public int CurrentChartTypeID
        {
            get
            {
                return currentChartTypeID;
            }
            set
            {
                currentChartTypeID = value;
            }
        }

        string currentParentDisplayName;
        public string CurrentParentDisplayName
        {
            get
            {
                return currentParentDisplayName;
            }
            set
            {
                currentParentDisplayName = value;
            }
        }

        /// <summary>
        /// Read by the parameterless EnableMenuItems, where it decides whether File New is enabled;
        /// nothing in this class sets it.
        /// </summary>
        bool isDirty = false;
        public bool IsDirty
        {
            get
            {
                return isDirty;
            }
            set
            {
                isDirty = value;
            }
        }

        /// <summary>
        /// Separate from the local variable of the same name in isDuplicateName, which never writes
        /// to this field.
        /// </summary>
        public bool isDuplicate = false;

        public IAddEditFormController()
        {

        }

        /// <summary>
        /// Stores the module used for menu updates and for the program directory when rating images
        /// are loaded.
        /// </summary>
        public IAddEditFormController(easyModule currentmodule)
        {
            currentModule = currentmodule;
        }

        /// <summary>
        /// Returns the index of the first item whose text equals itemName exactly. When nothing
        /// matches, the loop runs out and Items.Count is returned, and a null box gives 0. For
        /// items A and B and a search for C, the result is 2, one past the last index.
        /// </summary>
        public int getCheckedListBoxIndex(System.Windows.Forms.CheckedListBox checkedListBox, string itemName)
        {
            int index = 0;
            if (checkedListBox != null)
            {
                for (index = 0; index < checkedListBox.Items.Count; index++)
                {
                    if (checkedListBox.Items[index].ToString() == itemName)
                    {
                        break;
                    }
                }
            }
            return index;
        }

        #region Save Module Item Data
        /// <summary>
        /// The base version stores nothing and reports success; it is virtual so a derived
        /// controller can supply the work.
        /// </summary>
        public virtual bool SetData()
        {
            bool result = true;

            return result;
        }

        public virtual void SetKeywordsData(System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternKeywords)
        {

        }
        #endregion

        #region Load Module Item Data
        /// <summary>
        /// The base loaders find nothing and return false until a derived controller overrides
        /// them.
        /// </summary>
        public virtual bool LoadSewingPatternData(int id)
        {
            bool result = false;


            return result;
        }

        public virtual bool LoadCategoryItemData(int id)
        {
            bool result = false;


            return result;
        }

        public virtual bool LoadKeywordData(int id)
        {
            bool result = false;


            return result;
        }
        #endregion

        #region Load Combo Box
        /// <summary>
        /// Removes items from the last index down, so the indexes still to visit stay valid while
        /// the collection shrinks; a null box is ignored.
        /// </summary>
        public virtual void ClearComboBox(System.Windows.Forms.ComboBox comboBox)
        {
            if (comboBox != null)
            {
                for (int index = comboBox.Items.Count - 1; index >= 0; index--)
                {
                    comboBox.Items.Remove(comboBox.Items[index]);
                }
            }
        }

        /// <summary>
        /// Builds a filter for the non-deleted items of one category and hands it to the filter
        /// overload. Convert makes the comparison numeric and boolean whatever the column types.
        /// For categoryID 5 the filter reads Convert(the category column, 'System.Int32') = 5 and
        /// Convert(the deleted column, 'System.Boolean') = false.
        /// </summary>
        public virtual void LoadComboBox(System.Windows.Forms.ComboBox comboBox, int categoryID)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems categoryItemsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();

            string rowFilter = "Convert(" + categoryItemsDAO.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID +
                " and Convert(" + categoryItemsDAO.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";

            LoadComboBox(comboBox, rowFilter);

            categoryItemsDAO = null;
        }

        /// <summary>
        /// Fills the box from the whole category-item table, loaded once into
        /// categoryItemsDataTable and narrowed by rowFilter. Items are added after whatever the box
        /// already holds, so ClearComboBox empties it first when a reload is wanted. The box must
        /// not be null here.
        /// </summary>
        public virtual void LoadComboBox(System.Windows.Forms.ComboBox comboBox, string rowFilter)
        {
            if (commonFormatFunctions == null)
            {
                commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
            }

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems categoryItemsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();
            if(categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItemsDAO.Load();
            }
            
            #region Get Combo box
            string tableName = categoryItemsDAO.TABLE_NAME;
            string fieldName_NAME = categoryItemsDAO.FIELD_CATEGORYITEMNAME;

            // Only current row versions pass, so rows deleted in the table but not yet saved are
            // left out; the view is sorted by the raw name.
            System.Data.DataView dataView = new System.Data.DataView(categoryItemsDataTable, rowFilter, fieldName_NAME, System.Data.DataViewRowState.CurrentRows);

            for (int i = 0; i < dataView.Count; i++)
            {
                comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString()));
            }

            dataView = null;

            // Turning Sorted on orders the box by the formatted text, which can differ from the
            // view's order on the raw names.
            comboBox.Sorted = true;

            categoryItemsDAO = null;
            #endregion
        }

        /// <summary>
        /// Adds one formatted entry per view row from the named column. A null view adds nothing
        /// but the box is still set to sort, and a null box is ignored.
        /// </summary>
        public virtual void LoadComboBox(System.Windows.Forms.ComboBox comboBox, System.Data.DataView dataView, string nameFieldName)
        {
            if (comboBox != null)
            {
                if (commonFormatFunctions == null)
                {
                    commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
                }

                if (dataView != null)
                {
                    for (int i = 0; i < dataView.Count; i++)
                    {
                        comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[nameFieldName].ToString()));
                    }
                }
                
                comboBox.Sorted = true;
            }
        }

        /// <summary>
        /// Makes sure the ratings cache is loaded, then builds the image list from it through the
        /// overload below.
        /// </summary>
        public virtual System.Windows.Forms.ImageList LoadRatingsImageList()
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Ratings ratingsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Ratings();
            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratingsDAO.Load();
            }
            System.Windows.Forms.ImageList imageList = LoadRatingsImageList(ratingsDataTable);
            ratingsDAO = null;
            return imageList;
        }

        /// <summary>
        /// Builds one image per non-deleted rating, ordered by rating value from highest to lowest,
        /// so index 0 belongs to the highest-valued rating that produced an image. An image comes
        /// from the embedded text when present, else from a file, else from the clearpixel.gif
        /// default. A row that yields no image takes no index, so the images of later ratings sit
        /// one place earlier.
        /// </summary>
        public virtual System.Windows.Forms.ImageList LoadRatingsImageList(System.Data.DataTable dataTable)
        {
            System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();

            if (commonFormFunctions == null)
            {
                commonFormFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();
            }

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Ratings ratingsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Ratings();

            // The argument replaces the cache; passing null makes the method load the ratings
            // table afresh.
            ratingsDataTable = dataTable;
            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratingsDAO.Load();
            }

            // Both paths stay empty without a module or its system config. In that case neither
            // the default image nor any file-based image is loaded, and only embedded images
            // appear.
            string programPath = "";
            string imagesPath = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    programPath = currentModule.systemConfig_System.Directory_Program;
                    imagesPath = currentModule.systemConfig_System.Directory_Program + "images/";
                }
            }

            #region Get Entry Types
            string tableName = ratingsDAO.TABLE_NAME;
            string sortName = ratingsDAO.FIELD_RATINGVALUE + " DESC";
            string rowFilter = "Convert(" + ratingsDAO.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";

            System.Data.DataView dataView = new System.Data.DataView(ratingsDataTable, rowFilter, sortName, System.Data.DataViewRowState.CurrentRows);

            Size bigImageSize = new Size(0,0);
            for (int index = 0; index < dataView.Count; index++)
            {
                System.Drawing.Image image = null;
                //set default image for when an error occurs
                if (!string.IsNullOrEmpty(imagesPath))
                {
                    // Loaded again for each row and kept when neither source below replaces it;
                    // Image.FromFile throws if this file is missing.
                    image = Image.FromFile(imagesPath + "clearpixel.gif");
                }

                // The file name is normalised by replacePathCharacters before the leading-slash
                // test below.
                string rawImage = dataView[index].Row[ratingsDAO.FIELD_RATINGEMBEDDEDIMAGE].ToString();
                string rawImageFileName = replacePathCharacters(dataView[index].Row[ratingsDAO.FIELD_RATINGIMAGEFILENAME].ToString());

                if (rawImage != "")
                {
                    // Embedded text takes precedence; the file name is consulted only when the
                    // embedded column is empty.
                    image = commonFormFunctions.GetDecodedImage(rawImage);
                }
                else //look in the file system next
                {
                    if (rawImageFileName.Trim() != "")
                    {
                        string imageFileName = "";

                        // Only names starting with a slash are resolved against the program
                        // directory. Any other name leaves imageFileName empty and keeps the
                        // default image.
                        if (rawImageFileName.StartsWith("/"))
                        {
                            if (!string.IsNullOrEmpty(programPath))
                            {
                                // The program path's last character is dropped so that the name's
                                // own leading slash joins the two. For a program path prog/ and
                                // the name /images/star.gif, the file read is
                                // prog/images/star.gif.
                                imageFileName = programPath.Substring(0, programPath.Length - 1);
                            }
                        }

                        if (!string.IsNullOrEmpty(imageFileName))
                        {
                            image = Image.FromFile(imageFileName + rawImageFileName);
                        }
                    }
                }

                if (image != null)
                {
                    imageList.Images.Add(image);

                    //set the image list size
                    Size oldImageSize = imageList.ImageSize;
                    Size currentImageSize = image.Size;
                    // The size work runs only for an image taller than the list's current height,
                    // which starts at the ImageList default of 16 by 16.
                    if (imageList.ImageSize.Height < image.Size.Height)
                    {
                        int maxImageHeight = 16;

                        int imageWidth = image.Size.Width;
                        int imageHeight = image.Size.Height;
                        decimal scaleImageSizeCalc = 0.0m;

                        // Height over 16 is checked first, then width over 16, and both sides are
                        // scaled by the same factor. A 32 by 24 image uses 16/24 and truncates to
                        // 21 by 16. A 20 by 10 image uses 16/20 and gives 16 by 8.
                        if (imageHeight > maxImageHeight)
                        {
                            scaleImageSizeCalc = (decimal)maxImageHeight / (decimal)imageHeight;
                            imageHeight = (int)((decimal)imageHeight * scaleImageSizeCalc);
                            imageWidth = (int)((decimal)imageWidth * scaleImageSizeCalc);
                        }
                        else if (imageWidth > maxImageHeight)
                        {
                            scaleImageSizeCalc = (decimal)maxImageHeight / (decimal)imageWidth;
                            imageWidth = (int)((decimal)imageWidth * scaleImageSizeCalc);
                            imageHeight = (int)((decimal)imageHeight * scaleImageSizeCalc);
                        }

                        //use this to scale the images to fit the largest w x h
                        Size newImageSize = new Size(imageWidth, imageHeight);

                        // The list keeps the largest scaled size seen so far. It grows when either
                        // side is bigger, and the new size replaces the old one whole.
                        if (newImageSize.Height > bigImageSize.Height || newImageSize.Width > bigImageSize.Width)
                        {
                            bigImageSize = newImageSize;
                        }

                        // An ImageList holds one size for all of its images, so every entry is
                        // drawn at this size.
                        imageList.ImageSize = bigImageSize;
                    }//end Size Setting
                }
            }

            dataView = null;

            ratingsDAO = null;
            #endregion
            return imageList;
        }

        /// <summary>
        /// Normalises separators in three passes, each turning a pair into one backslash:
        /// backslash-slash, then double slash, then double backslash. Single slashes are kept, so
        /// /images//star.gif becomes /images\star.gif and still starts with a slash. By contrast,
        /// //images/star.gif becomes \images/star.gif and no longer does.
        /// </summary>
        private string replacePathCharacters(string filePath)
        {
            string newFilePath = filePath;

            newFilePath = newFilePath.Replace("\\/", "\\");
            newFilePath = newFilePath.Replace("//", "\\");
            newFilePath = newFilePath.Replace("\\\\", "\\");

            return newFilePath;
        }
        #endregion

        #region Load List Box
        /// <summary>
        /// Uses the same back-to-front removal as ClearComboBox; a null box is ignored.
        /// </summary>
        public virtual void ClearListBox(System.Windows.Forms.ListBox listBox)
        {
            if (listBox != null)
            {
                for (int index = listBox.Items.Count - 1; index >= 0; index--)
                {
                    listBox.Items.Remove(listBox.Items[index]);
                }
            }
        }

        /// <summary>
        /// When the cache is empty, it is filled with this category's rows only; an existing cache
        /// is reused whatever category loaded it. The filter then keeps the non-deleted items of
        /// categoryID, so a cache filled for a different category yields an empty list.
        /// </summary>
        public virtual void LoadCategoryItemListBox(System.Windows.Forms.ListBox listBox, int categoryID)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems categoryItemsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();

            string rowFilter = "Convert(" + categoryItemsDAO.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID +
                " and Convert(" + categoryItemsDAO.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItemsDAO.LoadByCategory(categoryID);
            }

            #region Get Combo box
            string tableName = categoryItemsDAO.TABLE_NAME;
            string fieldName_NAME = categoryItemsDAO.FIELD_CATEGORYITEMNAME;

            System.Data.DataView dataView = new System.Data.DataView(categoryItemsDataTable, rowFilter, fieldName_NAME, System.Data.DataViewRowState.CurrentRows);
            #endregion

            // The view already carries the filter and the name sort; LoadListBox formats the texts
            // and sorts the box.
            LoadListBox(listBox, dataView, rowFilter, categoryItemsDAO.FIELD_CATEGORYITEMNAME);

            dataView = null;
            categoryItemsDAO = null;
        }

        /// <summary>
        /// Ticks the entries for the current item's linked category items. Each link's category
        /// item is looked up by ID in the cached categoryItemsDataTable, which a loading method
        /// fills beforehand. Its stored name is then matched exactly against the entry texts. Only
        /// the first equal entry is ticked, and no entry is ever unticked here.
        /// </summary>
        public virtual void SetCategoryItemsData(System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternCategoryItems)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems categoryItemsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItemsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemCategoryItems();

            //load the common for both add and edit
            moduleItemCategoryItemsDataTable = moduleItemCategoryItemsDAO.LoadByModuleItem(currentModuleID, currentID);

            if (moduleItemCategoryItemsDataTable != null)
            {
                foreach (DataRow dataRow in moduleItemCategoryItemsDataTable.Rows)
                {
                    // The link's category-item ID is read as text and converted, so a non-numeric
                    // value throws.
                    int categoryItemID = Convert.ToInt32(dataRow[moduleItemCategoryItemsDAO.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
                    DataRow categoryItemDataRow = categoryItemsDAO.Find(categoryItemsDataTable, categoryItemID);
                    string categoryItemName = categoryItemDataRow[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString();

                    if (checkedListBoxSewingPatternCategoryItems != null)
                    {
                        for (int index = 0; index < checkedListBoxSewingPatternCategoryItems.Items.Count; index++)
                        {
                            if (checkedListBoxSewingPatternCategoryItems.Items[index].ToString() == categoryItemName)
                            {
                                checkedListBoxSewingPatternCategoryItems.SetItemChecked(index, true);
                                break;
                            }
                        }
                    }
                }
            }

            categoryItemsDAO = null;
            moduleItemCategoryItemsDAO = null;
        }

        /// <summary>
        /// Lists the current module's non-deleted keywords. The cache is loaded for currentModuleID
        /// when empty and reused otherwise, with the filter narrowing it to that module.
        /// </summary>
        public virtual void LoadKeywordListBox(System.Windows.Forms.ListBox listBox)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Keywords keywordsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Keywords();

            string rowFilter = "Convert(" + keywordsDAO.FIELD_MODULEKEYWORDMODULEID + ", 'System.Int32') = " + currentModuleID +
                " and Convert(" + keywordsDAO.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";

            if (keywordsDataTable == null)
            {
                keywordsDataTable = keywordsDAO.LoadByModule(currentModuleID);
            }

            #region Get Combo box
            string tableName = keywordsDAO.TABLE_NAME;
            string fieldName_NAME = keywordsDAO.FIELD_KEYWORDNAME;

            System.Data.DataView dataView = new System.Data.DataView(keywordsDataTable, rowFilter, fieldName_NAME, System.Data.DataViewRowState.CurrentRows);
            #endregion

            LoadListBox(listBox, dataView, rowFilter, keywordsDAO.FIELD_KEYWORDNAME);
            dataView = null;
            keywordsDAO = null;
        }

        /// <summary>
        /// Needs a non-null dataView whenever a box is given. Sorting is off while the rows are
        /// added and switched on at the end, which sorts the whole box once by formatted text. A
        /// null box is ignored.
        /// </summary>
        public virtual void LoadListBox(System.Windows.Forms.ListBox listBox, System.Data.DataView dataView, string rowFilter, string fieldName_NAME)
        {
            if (listBox != null)
            {
                listBox.Sorted = false;
                if (commonFormatFunctions == null)
                {
                    commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
                }

                for (int i = 0; i < dataView.Count; i++)
                {
                    listBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[fieldName_NAME].ToString()));
                }

                listBox.Sorted = true;
            }
        }

        /// <summary>
        /// These are empty hooks in the base class; a derived controller supplies list filling and
        /// the restoring of ticked entries.
        /// </summary>
        public virtual void LoadSewingPatternCategoryItemsListBox(System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternCategoryItems)
        {

        }

        public virtual void SetCategoryItemsData()
        {

        }

        public virtual void LoadSewingPatternKeywordsListBox(System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternKeywords)
        {

        }

        public virtual void SetKeywordsData()
        {

        }
        #endregion

        #region Entry Methods

        #region Checkers
        /// <summary>
        /// Reports whether a non-deleted category item with exactly this name already exists in
        /// categoryID. It searches the cached categoryItemsDataTable, which is loaded in full when
        /// empty. The local result hides the isDuplicate field, which stays unchanged.
        /// </summary>
        public bool isDuplicateName(int categoryID, string categoryName)
        {
            bool isDuplicate = false;

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems categoryItemsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItemsDAO.Load();
            }

            #region Filters
            // Single quotes are doubled for the Select expression syntax, and a null name counts
            // as empty, so Baby's becomes 'Baby''s'. Here the deleted column is compared directly,
            // without Convert.
            string criteria = "Convert(" + categoryItemsDAO.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID +
                " and " + categoryItemsDAO.FIELD_CATEGORYITEMNAME + " = '" + (categoryName ?? "").Replace("'", "''") + "'" +
                " and " + categoryItemsDAO.FIELD_CATEGORYITEMISDELETED + " = false";
            System.Data.DataRow[] dataRows = categoryItemsDataTable.Select(criteria);
            #endregion

            if (dataRows.Length > 0)
            {
                isDuplicate = true;
            }
            else
            {
                isDuplicate = false;
            }

            categoryItemsDAO = null;

            return isDuplicate;
        }
        #endregion

        #region Save Record
        /// <summary>
        /// The base Save overloads store nothing and report success; each is virtual so a derived
        /// controller can carry out the save.
        /// </summary>
        public virtual bool Save(string number, string name, string manufacturerName, string ratingName, string description, System.Windows.Forms.ComboBox comboBoxSewingPatternManufacturer, System.Windows.Forms.CheckedListBox categoryItemsCheckedListBox, System.Windows.Forms.CheckedListBox keywordCheckedListBox, System.Windows.Forms.ComboBox comboBoxSewingPatternRating)
        {
            bool result = true;

            return result;
        }

        public virtual bool Save(string sewingPatternName, decimal amount, string sewingSizeName, string ratingName, string description, System.Windows.Forms.CheckedListBox categoryItemsCheckedListBox, System.Windows.Forms.CheckedListBox keywordCheckedListBox, System.Windows.Forms.ComboBox comboBoxSewingPattern, System.Windows.Forms.ComboBox comboBoxSewingSize, System.Windows.Forms.ComboBox comboBoxSewingPatternRating)
        {
            bool result = true;

            return result;
        }

        public virtual bool Save(string sewingPatternName, decimal amount, string sewingSizeName, string ratingName, int mylistid, string description, System.Windows.Forms.CheckedListBox categoryItemsCheckedListBox, System.Windows.Forms.CheckedListBox keywordCheckedListBox, System.Windows.Forms.ComboBox comboBoxSewingPattern, System.Windows.Forms.ComboBox comboBoxSewingSize, System.Windows.Forms.ComboBox comboBoxSewingPatternRating)
        {
            bool result = true;

            return result;
        }
        #endregion

        #region Save Category ItemIDs
        ///<Summary>Update the following info into ModuleItemCategoryItems;
        ///Module, ModuleItemID, categories, categoryItems
        ///'ModuleID', 'ModuleItemID', 'CategoryID', 'CategoryItemID'
        ///</Summary>
        ///
        public virtual bool SaveModuleItemCategoryItems(string categoryName, System.Windows.Forms.CheckedListBox categoryItemsCheckedListBox)
        {
            // Brings the item's category-item links into line with the ticks. A ticked entry gets
            // a new link, or its stored link is changed and, if it was deleted, restored. An
            // unticked entry loses its live links. All changes go to the link table loaded for
            // currentModuleID and currentID, and one Save writes them and gives the result.
            bool result = false;
            bool b_isdeleted = false;

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemCategoryItems moduleItemCategoryItemsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemCategoryItems();
            DataTable dataTable = moduleItemCategoryItemsDAO.LoadByModuleItem(currentModuleID, currentID);

            int categoryID = GetCategoryID(categoryName);
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems categoryItemsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();
            DataTable dataTable2 = categoryItemsDAO.LoadByCategory(categoryID);

            if (categoryItemsCheckedListBox != null)
            {
                for (int index = 0; index < categoryItemsCheckedListBox.Items.Count; index++)
                {
                    int id = 0;
                    // Reset for each entry so that a deleted state found for one entry cannot
                    // carry over to the next.
                    b_isdeleted = false;
                    bool checkListBoxItemchecked = categoryItemsCheckedListBox.GetItemChecked(index);
                    //
                    //Get ModuleItemID
                    //
                    int categoryItemID = 0;
                    // The entry text is the lookup key. An entry whose text matches no category
                    // item gives ID 0 and skips the link search below.
                    DataRow categoryItemDataRow = categoryItemsDAO.Find(categoryItemsCheckedListBox.Items[index].ToString());
                    if (categoryItemDataRow != null)
                    {
                        categoryItemID = Convert.ToInt32(categoryItemDataRow[categoryItemsDAO.FIELD_CATEGORYITEMID].ToString());
                    }

                    DataRow dataRow = null;
                    if (categoryItemID != 0)
                    {
                        dataRow = moduleItemCategoryItemsDAO.Find(currentModuleID, currentID, categoryItemID);
                        if (dataRow != null)
                        {
                            id = Convert.ToInt32(dataRow[moduleItemCategoryItemsDAO.FIELD_MODULEITEMCATEGORYITEMID].ToString());
                            b_isdeleted = Convert.ToBoolean(dataRow[moduleItemCategoryItemsDAO.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
                        }
                    }

                    if (checkListBoxItemchecked)
                    {
                        // With no stored link, id stays 0 and a new link row is added; an existing
                        // link is changed in place. When that link was marked deleted, Unremove
                        // brings it back. For a deleted link with id 17, a tick calls Change and
                        // then Unremove on row 17.
                        if (id == 0)
                        {
                            moduleItemCategoryItemsDAO.Add(dataTable, categoryItemID, currentModuleID, currentID);
                        }
                        else
                        {
                            moduleItemCategoryItemsDAO.Change(dataTable, id, categoryItemID, currentModuleID, currentID);
                        }

                        if (b_isdeleted)
                        {
                            moduleItemCategoryItemsDAO.Unremove(dataTable, id);
                        }
                    }
                    else
                    {
                        // Every live link of the pattern to the category item is removed (a second
                        // one a chart stored beside the form's too); a deleted link is skipped.
                        foreach (DataRow linkRow in dataTable.Select("Convert(" + moduleItemCategoryItemsDAO.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + ", 'System.Int32') = " + categoryItemID
                            + " and Convert(" + moduleItemCategoryItemsDAO.FIELD_MODULEITEMCATEGORYITEMISDELETED + ", 'System.Boolean') = false"))
                        {
                            moduleItemCategoryItemsDAO.Remove(dataTable, Convert.ToInt32(linkRow[moduleItemCategoryItemsDAO.FIELD_MODULEITEMCATEGORYITEMID].ToString()));
                        }
                    }
                }
            }

            // Writes every add, change, restore and removal made above in one call, and its result
            // becomes the method's result.
            result = moduleItemCategoryItemsDAO.Save();
            
            moduleItemCategoryItemsDAO = null;

            return result;
        }
        #endregion

        #region Save Keywords
        ///<Summary>Update the following info into ModuleItemKeywords;
        ///Module, ModuleItemID, keywords
        ///'ModuleID', 'ModuleItemID', 'KeywordID'
        ///</Summary>
        ///
        public virtual bool SaveModuleItemKeywords(System.Windows.Forms.CheckedListBox keywordsCheckedListBox)
        {
            // Applies the same tick-to-link matching as SaveModuleItemCategoryItems, for keywords.
            // The link table holds the rows of the whole module, and Find is asked only for this
            // item and keyword.
            bool result = false;
            bool b_isdeleted = false;

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemKeywords moduleItemKeywordsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemKeywords();
            DataTable dataTable = moduleItemKeywordsDAO.LoadByModule(currentModuleID);

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Keywords keywordsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Keywords();
            DataTable dataTable2 = keywordsDAO.LoadByModule(currentModuleID);

            if (keywordsCheckedListBox != null)
            {
                for (int index = 0; index < keywordsCheckedListBox.Items.Count; index++)
                {
                    int id = 0;
                    b_isdeleted = false;
                    bool checkListBoxItemchecked = keywordsCheckedListBox.GetItemChecked(index);
                    //
                    //Get ModuleItemID
                    //
                    int keywordID = 0;
                    // Looked up by the entry text. No match gives keyword ID 0, so no links are
                    // searched and an unticked entry changes nothing.
                    DataRow keywordDataRow = keywordsDAO.Find(keywordsCheckedListBox.Items[index].ToString());
                    if (keywordDataRow != null)
                    {
                        keywordID = Convert.ToInt32(keywordDataRow[keywordsDAO.FIELD_KEYWORDID].ToString());
                    }

                    DataRow[] dataRows = null;
                    if (keywordID != 0)
                    {
                        dataRows = moduleItemKeywordsDAO.Find(currentModuleID, currentID, keywordID);
                        if (dataRows != null && dataRows.Length > 0)
                        {
                            // The first matching link row gives the id and state; an untick below
                            // takes away every live one.
                            id = Convert.ToInt32(dataRows[0][moduleItemKeywordsDAO.FIELD_MODULEITEMKEYWORDID].ToString());
                            b_isdeleted = Convert.ToBoolean(dataRows[0][moduleItemKeywordsDAO.FIELD_MODULEITEMKEYWORDISDELETED].ToString());
                        }
                    }

                    if (checkListBoxItemchecked)
                    {
                        // Add is called for every checked keyword; a keyword already linked
                        // gets its stored link back instead of a second one.
                        moduleItemKeywordsDAO.Add(dataTable, keywordID, currentModuleID, currentID);
                        // Restoring uses the id of the first matching link read above.
                        if (b_isdeleted)
                        {
                            moduleItemKeywordsDAO.Unremove(dataTable, id);
                        }
                    }
                    else if (dataRows != null)
                    {
                        // Every live link of the pattern to the keyword is removed (a second one a
                        // chart stored beside the form's too); a deleted link is skipped.
                        foreach (DataRow linkRow in dataRows)
                        {
                            if (!Convert.ToBoolean(linkRow[moduleItemKeywordsDAO.FIELD_MODULEITEMKEYWORDISDELETED].ToString()))
                            {
                                moduleItemKeywordsDAO.Remove(dataTable, Convert.ToInt32(linkRow[moduleItemKeywordsDAO.FIELD_MODULEITEMKEYWORDID].ToString()));
                            }
                        }
                    }
                }
            }

            // The save result is not kept; the method returns true once Save has run.
            moduleItemKeywordsDAO.Save();

            moduleItemKeywordsDAO = null;
            result = true;

            return result;
        }
        #endregion

        #region Save Images
        ///<Summary>Update the following info into ..;
        ///Module, ModuleItemID
        ///'ModuleID', 'ModuleItemID'
        ///</Summary>
        ///
        public virtual bool SaveModuleItemImages(System.Data.DataRow dataRow, string embeddedImage, string imageFileName)
        {
            // Adds one image row, with both the file name and the embedded text, for the item
            // whose ID is read from the sewing-pattern ID column of dataRow. Save runs even when
            // dataRow is null, and the method returns true in either case.
            bool result = false;

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemImages moduleItemImagesDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.ModuleItemImages();
            DataTable dataTable = moduleItemImagesDAO.LoadByModule(currentModuleID);

            int id = 0, itemID =0;
            if (dataRow != null)
            {                
                QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns sewingPatternsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns();
                itemID = Convert.ToInt32(dataRow[sewingPatternsDAO.FIELD_SEWINGPATTERNID].ToString());
                
                DataRow[] dataRows = null;

                moduleItemImagesDAO.Add(dataTable, currentModuleID, itemID, imageFileName, embeddedImage);
            }

            moduleItemImagesDAO.Save();

            moduleItemImagesDAO = null;
            result = true;

            return result;
        }
        #endregion

        #region Get/Set ID/Name
        #region Categories
        /// <summary>
        /// Returns the ID of the named category from the cached categories table, loaded in full on
        /// first use, or 0 when the name is not found.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            int result = 0;

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Categories categoriesDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Categories();
            if (categoriesDataTable == null)
            {
                categoriesDataTable = categoriesDAO.Load();
            }
            DataRow dataRow = categoriesDAO.Find(categoriesDataTable, categoryName);

            if (dataRow != null)
            {
                result = Convert.ToInt32(dataRow[categoriesDAO.FIELD_CATEGORYID].ToString());
            }

            categoriesDAO = null;

            return result;
        }

        /// <summary>
        /// Does the reverse of GetCategoryID on the same cache; an unknown ID gives an empty
        /// string.
        /// </summary>
        public string GetCategoryName(int categoryID)
        {
            string result = "";

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Categories categoriesDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Categories();
            if (categoriesDataTable == null)
            {
                categoriesDataTable = categoriesDAO.Load();
            }
            DataRow dataRow = categoriesDAO.Find(categoriesDataTable, categoryID);

            if (dataRow != null)
            {
                result = dataRow[categoriesDAO.FIELD_CATEGORYNAME].ToString(); ;
            }

            categoriesDAO = null;

            return result;
        }
        #endregion

        #region CategoryItems
        /// <summary>
        /// An empty cache is filled with only categoryID's rows, and later calls search whatever
        /// the cache holds, whatever category they pass. An unknown name gives 0.
        /// </summary>
        public int GetCategoryItemID(int categoryID, string categoryItemName)
        {
            int result = 0;

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems categoryItemsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItemsDAO.LoadByCategory(categoryID);
            }
            DataRow dataRow = categoryItemsDAO.Find(categoryItemsDataTable, categoryItemName);

            if (dataRow != null)
            {
                result = Convert.ToInt32(dataRow[categoryItemsDAO.FIELD_CATEGORYITEMID].ToString());
            }

            categoryItemsDAO = null;

            return result;
        }

        /// <summary>
        /// Searches the cached category items, loading the whole table when the cache is empty; an
        /// unknown ID gives an empty string. The name is returned as stored, not formatted for
        /// display.
        /// </summary>
        public string GetCategoryItemName(int categoryItemID)
        {
            string result = "";

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems categoryItemsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItemsDAO.Load();
            }
            DataRow dataRow = categoryItemsDAO.Find(categoryItemsDataTable, categoryItemID);

            if (dataRow != null)
            {
                result = dataRow[categoryItemsDAO.FIELD_CATEGORYITEMNAME].ToString(); ;
            }

            categoryItemsDAO = null;

            return result;
        }

        /// <summary>
        /// Fills an empty cache with the items of the category named SewingPatterns; a cache that
        /// is already present is returned as it is.
        /// </summary>
        public DataTable GetCategoryItemsDataTable()
        {
            if (categoryItemsDataTable == null)
            {
                int categoryID = GetCategoryID("SewingPatterns");

                QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems categoryItemsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();
                categoryItemsDataTable = categoryItemsDAO.LoadByCategory(categoryID);
                categoryItemsDAO = null;
            }

            return categoryItemsDataTable;
        }

        /// <summary>
        /// The new item is placed in the "SewingPatterns" category. The parent is looked up in that
        /// category, and an unknown parent gives parentCategoryItemID 0.
        /// </summary>
        public bool SaveCategoryItem(string parentName, string name, string description, string imageFileName, string embeddedImage)
        {
            // The parent lookup runs first and may fill categoryItemsDataTable with one category's
            // rows, so the full load below happens only if the cache is still empty. The result of
            // Add is overwritten, so the method returns what Save reports.
            bool result = false;

            int categoryID = GetCategoryID("SewingPatterns");

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems categoryItemsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();

            int parentCategoryItemID = GetCategoryItemID(categoryID, parentName);

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItemsDAO.Load();
            }

            result = categoryItemsDAO.Add(categoryItemsDataTable, categoryID, name, description, parentCategoryItemID
                , DateTime.Now //creationDateTime
                , imageFileName, embeddedImage);

            result = categoryItemsDAO.Save();

            categoryItemsDAO = null;

            return result;
        }
        #endregion

        #region Keywords
        /// <summary>
        /// Adds the name as a keyword of currentModuleID to the cached keywords table, loading the
        /// module's keywords when the cache is empty, and returns the result of Save.
        /// </summary>
        public bool SaveKeyword(string name)
        {
            bool result = false;

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Keywords keywordsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Keywords();

            if (keywordsDataTable == null)
            {
                keywordsDataTable = keywordsDAO.LoadByModule(currentModuleID);
            }

            result = keywordsDAO.Add(keywordsDataTable, currentModuleID, name);

            result = keywordsDAO.Save();

            keywordsDAO = null;

            return result;
        }

        /// <summary>
        /// Unlike the keyword list methods, this fills an empty cache from the full keyword table
        /// rather than from one module's keywords. An unknown name gives 0.
        /// </summary>
        public int GetKeywordID(string keywordName)
        {
            int result = 0;

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Keywords keywordsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Keywords();
            if (keywordsDataTable == null)
            {
                keywordsDataTable = keywordsDAO.Load();
            }
            DataRow dataRow = keywordsDAO.Find(keywordsDataTable, keywordName);

            if (dataRow != null)
            {
                result = Convert.ToInt32(dataRow[keywordsDAO.FIELD_KEYWORDID].ToString());
            }

            keywordsDAO = null;

            return result;
        }
        #endregion

        #region Manufacturers
        /// <summary>
        /// Returns the manufacturer's ID from the cached table, loaded in full when empty, or 0
        /// when the name is not found.
        /// </summary>
        public int GetManufacturerID(string manufacturerName)
        {
            int result = 0;

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Manufacturers manufacturersDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Manufacturers();
            if (manufacturersDataTable == null)
            {
                manufacturersDataTable = manufacturersDAO.Load();
            }
            DataRow dataRow = manufacturersDAO.Find(manufacturersDataTable, manufacturerName);

            if (dataRow != null)
            {
                result = Convert.ToInt32(dataRow[manufacturersDAO.FIELD_MANUFACTURERID].ToString());
            }

            manufacturersDAO = null;

            return result;
        }

        /// <summary>
        /// Uses a local formatting helper rather than the field. It returns the stored name
        /// formatted for display, or an empty string for an unknown ID.
        /// </summary>
        public string GetManufacturerName(int manufacturerID)
        {
            string result = "";

            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Manufacturers manufacturersDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Manufacturers();
            if (manufacturersDataTable == null)
            {
                manufacturersDataTable = manufacturersDAO.Load();
            }
            DataRow dataRow = manufacturersDAO.Find(manufacturersDataTable, manufacturerID);

            if (dataRow != null)
            {
                result = commonFormatFunctions.FormatStringForDisplay(dataRow[manufacturersDAO.FIELD_MANUFACTURERNAME].ToString());
            }

            manufacturersDAO = null;
            commonFormatFunctions = null;

            return result;
        }
        #endregion

        #region Sewing Patterns
        /// <summary>
        /// Reads the manufacturer ID held on the pattern's row; an unknown pattern gives 0.
        /// </summary>
        public int GetManufacturerIDFromSewingPatternID(int sewingPatternID)
        {
            int result = 0;

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns sewingPatternsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns();
            if (sewingPatternsDataTable == null)
            {
                sewingPatternsDataTable = sewingPatternsDAO.Load();
            }
            DataRow dataRow = sewingPatternsDAO.Find(sewingPatternsDataTable, sewingPatternID);

            if (dataRow != null)
            {
                result = Convert.ToInt32(dataRow[sewingPatternsDAO.FIELD_SEWINGPATTERNMANUFACTURERID].ToString());
            }

            sewingPatternsDAO = null;

            return result;
        }

        /// <summary>
        /// Looks the name up in the cached patterns table, loaded in full on first use; an unknown
        /// name gives 0.
        /// </summary>
        public int GetSewingPatternID(string sewingPatternName)
        {
            int result = 0;

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns sewingPatternsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns();
            if (sewingPatternsDataTable == null)
            {
                sewingPatternsDataTable = sewingPatternsDAO.Load();
            }
            DataRow dataRow = sewingPatternsDAO.Find(sewingPatternsDataTable, sewingPatternName);

            if (dataRow != null)
            {
                result = Convert.ToInt32(dataRow[sewingPatternsDAO.FIELD_SEWINGPATTERNID].ToString());
            }

            sewingPatternsDAO = null;

            return result;
        }

        /// <summary>
        /// Returns the stored name unformatted, or an empty string when the ID is unknown.
        /// </summary>
        public string GetSewingPatternName(int sewingPatternID)
        {
            string result = "";

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns sewingPatternsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns();
            if (sewingPatternsDataTable == null)
            {
                sewingPatternsDataTable = sewingPatternsDAO.Load();
            }
            DataRow dataRow = sewingPatternsDAO.Find(sewingPatternsDataTable, sewingPatternID);

            if (dataRow != null)
            {
                result = dataRow[sewingPatternsDAO.FIELD_SEWINGPATTERNNAME].ToString();
            }

            sewingPatternsDAO = null;

            return result;
        }
        #endregion

        #region Ratings
        /// <summary>
        /// Returns 0 when no non-deleted rating has this name.
        /// </summary>
        public int GetRatingID(string ratingName)
        {
            int result = 0;

            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Ratings ratingsDAO = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.Ratings();
            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratingsDAO.Load();
            }
            // The rating is found among those not deleted, the ones the list shows: a deleted rating of the
            // same name came first.
            DataRow dataRow = ratingsDAO.Find(new DataView(ratingsDataTable, "Convert(" + ratingsDAO.FIELD_RATINGISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), ratingName);

            if (dataRow != null)
            {
                result = Convert.ToInt32(dataRow[ratingsDAO.FIELD_RATINGID].ToString());
            }

            ratingsDAO = null;

            return result;
        }
        #endregion

        #region Sewing Sizes
        /// <summary>
        /// Sizes are items of the category named SEWINGPATTERNSIZES, found through
        /// GetCategoryItemID, so the shared category-item cache rules apply. A cache already filled
        /// for another category can give 0.
        /// </summary>
        public int GetSewingSizeID(string sewingSizeName)
        {
            int result = 0;

            int categoryID = GetCategoryID("SEWINGPATTERNSIZES");
            result = GetCategoryItemID(categoryID, sewingSizeName);

            return result;
        }

        public string GetSewingSizeName(int sewingSizeID)
        {
            string result = "";

            // Any category-item ID resolves here, because this lookup does not check which
            // category the item belongs to.
            result = GetCategoryItemName(sewingSizeID);

            return result;
        }
        #endregion
        #endregion

        #region Load Combo Box Methods
        ///<Summary>
        ///Load the Manufacturers
        ///</Summary>
        public virtual System.Windows.Forms.ComboBox LoadManufacturersComboBox(System.Windows.Forms.ComboBox comboBox)
        {
            //nothing
            return comboBox;
        }

        ///<Summary>
        ///Load the SewingPatterns
        ///</Summary>
        public virtual System.Windows.Forms.ComboBox LoadSewingPatternsComboBox(System.Windows.Forms.ComboBox comboBox)
        {
            //nothing
            return comboBox;
        }

        ///<Summary>
        ///Load the SewingSizes
        ///</Summary>
        public virtual System.Windows.Forms.ComboBox LoadSewingSizesComboBox(System.Windows.Forms.ComboBox comboBox)
        {
            //nothing
            return comboBox;
        }
        #endregion

        #region Get Name/ID
        #region Modules/ModuleItems
        /// <summary>
        /// Looks the module name up directly through the configuration DAO, with no cache; 0 when
        /// not found.
        /// </summary>
        public int GetModuleID(string moduleName)
        {
            int moduleID = 0;

            QuanoLix.easySuite.ConfigDAO.Modules modulesDAO = new QuanoLix.easySuite.ConfigDAO.Modules();
            DataRow dataRow = modulesDAO.Find(moduleName);

            if (dataRow != null)
            {
                moduleID = Convert.ToInt32(dataRow[modulesDAO.FIELD_MODULEID].ToString());
            }

            modulesDAO = null;

            return moduleID;
        }

        /// <summary>
        /// An unknown module ID gives an empty string.
        /// </summary>
        public string GetModuleName(int moduleID)
        {
            string moduleName = "";

            QuanoLix.easySuite.ConfigDAO.Modules modulesDAO = new QuanoLix.easySuite.ConfigDAO.Modules();
            DataRow dataRow = modulesDAO.Find(moduleID);

            if (dataRow != null)
            {
                moduleName = dataRow[modulesDAO.FIELD_MODULENAME].ToString();
            }

            modulesDAO = null;

            return moduleName;
        }
        #endregion
        #endregion

        #region Enable Menu Items
        /// <summary>
        /// Uses the stored IsDirty flag, while the overload below takes the flag from the caller.
        /// Both refresh File, Edit and Tools in that order.
        /// </summary>
        public virtual void EnableMenuItems()
        {
            EnableMenuItems_File(IsDirty);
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
        /// Every File item is enabled except New, which follows the dirty flag. The flags reach the
        /// menus only through currentModule.
        /// </summary>
        public virtual void EnableMenuItems_File(bool isdirty)
        {
            bool fileButton = true;
            bool fileNew = isdirty;
            bool fileOpen = true;
            bool fileClose = true;
            bool fileSave = true;
            bool fileSaveAs = true;
            bool fileExport = true;
            bool filePreview = true;
            bool filePrint = true;

            if (currentModule != null)
            {
                currentModule.EnableMenuItems_File(fileButton, fileNew, fileOpen, fileClose, fileSave, fileSaveAs, fileExport, filePreview, filePrint);
            }
        }

        /// <summary>
        /// All flags are fixed, except that Find and Replace and Delete are switched off when the
        /// module reports no eligible open charts.
        /// </summary>
        public virtual void EnableMenuItems_Edit()
        {
            bool isEditButtonEnabled = true;     
            bool editUndo = true;
            bool editCut = true;
            bool editClear = true;     
            
            bool editSelectSimilarColors = true;
            bool editUnselectSimilarColors = true;

            bool editFindContains = false;
            bool editFindIs = true;
            bool editFindWhole = false;

            bool editGotoLine = false;
            bool editFormat = true;

            bool editFindAndReplace = true;
            bool editDelete = true;

            bool editStitch = false;

            if (currentModule != null)
            {
                if (!currentModule.findReplaceEligibleOpenCharts())
                {
                    editFindAndReplace = false;
                    editDelete = false;
                }

                currentModule.EnableMenuItems_Edit(isEditButtonEnabled, editUndo, editCut, editClear
                    , editSelectSimilarColors, editUnselectSimilarColors
                    , editFindContains, editFindIs, editFindWhole
                    , editGotoLine, editFormat
                    , editFindAndReplace
                    , editDelete
                    , editStitch);
            }
        }

        public virtual void EnableMenuItems_Tools()
        {
            // The system-table tools are sent in a separate call first. The fixed flags below then
            // go through the module's other EnableMenuItems_Tools overload.
            EnableMenuItems_Tools_SystemTables();

            bool toolsMyLists = false;
            bool toolsMyThreads = false;
            bool toolsMySewingPatterns = false;
            bool toolsSettings = false;
            bool toolsOptions = false;

            bool settingsConfigDAO = true;
            bool settingsUserDAO = true;
            bool settingsPalettes = true;
            bool settingsConfigXMLFiles = true;
            bool settingsUserXMLFiles = false;

            bool toolsMyDownloads = true;

            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(
                    toolsMyLists, toolsMyThreads, toolsMySewingPatterns, toolsSettings, toolsOptions
                    , settingsConfigDAO, settingsUserDAO, settingsPalettes, settingsConfigXMLFiles, settingsUserXMLFiles
                    , toolsMyDownloads
                    );
            }
        }

        /// <summary>
        /// The Manufacturers, Categories and Keywords tools are enabled only when the module's mode
        /// number equals mode_Pro. Without a module, nothing is sent.
        /// </summary>
        public virtual void EnableMenuItems_Tools_SystemTables()
        {
            bool toolsManufacturers = false;
            bool toolsCategories = false;
            bool toolsKeywords = false;

            if (currentModule != null)
            {
                if (currentModule.currentModeNumber == mode_Pro)
                {
                    toolsManufacturers = true;
                    toolsCategories = true;
                    toolsKeywords = true;
                }

                currentModule.EnableMenuItems_Tools(
                    toolsManufacturers, toolsCategories, toolsKeywords
                    );
            }
        }
        #endregion

        #region Get Name/ID
        #region ChartType
        /// <summary>
        /// Finds the chart type by name through the update DAO, returning 0 when not found.
        /// </summary>
        int GetChartTypeID(string chartName)
        {
            int result = 0;

            QuanoLix.easySuite.UpdateDAO.ChartTypes chartTypesDAO = new QuanoLix.easySuite.UpdateDAO.ChartTypes();
            DataRow dataRow = chartTypesDAO.Find(chartName);

            if (dataRow != null)
            {
                result = Convert.ToInt32(dataRow[chartTypesDAO.FIELD_CHARTTYPEID].ToString());
            }

            chartTypesDAO = null;
            dataRow = null;

            return result;
        }
        #endregion
        #endregion

        #region Delete
        /// <summary>
        /// The base version returns an empty message.
        /// </summary>
        public virtual string GetDeleteMessage(string sewingPatternName)
        {
            string result = "";

            return result;
        }
        #endregion

        #region Validators
        /// <summary>
        /// Returns true when the text converts to an int. Convert.ToInt32 turns null into 0, so
        /// null counts as a number. Empty text, decimals such as 12.5 and values beyond the int
        /// range throw and give false. Surrounding spaces and a sign, as in -42, are accepted.
        /// </summary>
        public bool isNumber(string strNumber)
        {
            try
            {
                int result = Convert.ToInt32(strNumber);

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Printing
        /// <summary>
        /// This is an empty printing hook; a derived controller draws the page footer.
        /// </summary>
        public virtual void writeFooter(int pageNumber, System.Drawing.Printing.PrintPageEventArgs e)
        {

        }

        #region Display Messages
        /// <summary>
        /// Shows the message with an empty caption.
        /// </summary>
        public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
        {
            string caption = "";
            DialogResult results = DisplayMessage(message, caption, messageBoxButtons);

            return results;
        }

        /// <summary>
        /// A null or empty message shows nothing and returns Cancel. Otherwise the message is shown
        /// through MsgBox with no owner, using a new helper rather than the field, and its answer
        /// is returned.
        /// </summary>
        public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            DialogResult dialogResults = DialogResult.Cancel;

            if (!String.IsNullOrEmpty(message))
            {
                QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions commonFormFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();
                dialogResults = commonFormFunctions.MsgBox(null, message, caption, messageBoxButtons);

                commonFormFunctions = null;
            }

            return dialogResults;
        }
        #endregion
        #endregion
        #endregion
    }
}
