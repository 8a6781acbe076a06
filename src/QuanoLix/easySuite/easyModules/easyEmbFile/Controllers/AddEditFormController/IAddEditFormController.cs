/*
 * Provides the shared base for the embroidery-design add/edit form controllers. It fills WinForms
 * list, checked-list and combo boxes from category, keyword and rating tables, turns checkbox
 * ticks back into link rows, sets menu states on the owning module, and handles the design file
 * dialog and the remembered folder. Its lookups keep four DataTables on the instance; each is
 * loaded the first time a method finds it null and is then reused by every other method, so
 * whichever method loads first decides whether a cache holds all rows or only one category's or
 * one module's. currentModuleID and currentID key every module-item link read and write. Several
 * virtual members have empty bodies or return fixed defaults (true, false or an empty string) in
 * this class.
 */
using System;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO;
using QuanoLix.easySuite.CommonDialogFunctions;
using System.Drawing.Printing;
using System.Drawing;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditFormController
{
    /// <summary>
    /// IAddEditFormController is the interface controller for all AddEditFormControllers. Contains shared code
    /// and the blueprint for all AddEditFormControllers.
    /// </summary>
    public class IAddEditFormController
    {
        #region Variables

        private const string MODULENAME = "IAddEditFormController.cs";
        public ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// These helper objects are public fields. LoadRatingsImageList recreates
        /// commonFormFunctions, and LoadComboBox and LoadListBox recreate commonFormatFunctions,
        /// when a caller has set them to null.
        /// </summary>
        public CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
        public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

        public enum Mode
        {
            Add = 0,
            Edit = 1
        }

        /// <summary>
        /// Null when the parameterless constructor is used. Every method that reaches into the
        /// module checks it first and then falls back to defaults: no menu changes, an empty rating
        /// ImageList, an empty last directory and an empty extension list.
        /// </summary>
        public easyModule currentModule;

        /// <summary>
        /// Both default to 0 and have to be set before the link methods run. SetCategoryItemsData
        /// and SaveModuleItemCategoryItems load links by (currentModuleID, currentID),
        /// SaveModuleItemKeywords looks links up with both, and LoadKeywordListBox and SaveKeyword
        /// filter or load keywords by currentModuleID.
        /// </summary>
        public int currentID = 0;
        public int currentModuleID = 0;
        /// <summary>
        /// Filled by SetCategoryItemsData, which replaces whatever it held.
        /// SaveModuleItemCategoryItems works on its own local table of the same name instead of
        /// this field.
        /// </summary>
        public DataTable moduleItemCategoryItemsDataTable;
        public DataTable moduleItemKeywordsDataTable;
        public DataRow currentDataRow;
        private string tableName;
        public DataRow[] currentCategoryItemsDataRows;
        public DataRow[] currentKeywordsDataRows;
        //Start Local Datatables
        public DataTable categoriesDataTable;
        /// <summary>
        /// Shared caches, together with categoriesDataTable above. Each is loaded only when null
        /// (GetCategoryID also reloads categoriesDataTable when it has no columns) and is never
        /// refreshed afterwards, so setting one to null forces a reload. For example, after
        /// LoadCategoryItemListBox(listBox, 3), categoryItemsDataTable holds only category 3's
        /// items, and later lookups such as GetCategoryItemName search only those rows.
        /// </summary>
        public DataTable categoryItemsDataTable;
        public DataTable ratingsDataTable;
        public DataTable keywordsDataTable;
        //End Local Datatables

        public bool setFocus;
        public IAddEditFormController.Mode currentMode;

        public int margin = 8;

        /// <summary>
        /// Compared with currentModule.currentModeNumber in EnableMenuItems_Tools_SystemTables;
        /// when the two match, the three system-table tools are enabled.
        /// </summary>
        public int mode_Pro = 2;

        //Start Local Variables

        public int currentCategoryItemID;

        public string currentEmbroideryDesignName;
        public string currentEmbroideryDesignFileLocation;
        public string currentEmbroideryDesignDescription;
        public string currentEmbroideryDesignRating;
        public int[] currentEmbroideryDesignCategoryItems;
        public int currentEmbroideryDesignKeywords;
        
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

        private int currentChartTypeID = 0;

        /// <summary>
        /// EnableMenuItems() passes this flag to EnableMenuItems_File, where it alone decides
        /// whether Save is enabled; it starts false.
        /// </summary>
        private bool isDirty = false;
        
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

        public Form mdiParent;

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

        private string currentParentDisplayName;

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
       
        #endregion

        #region Constructor

        /// <summary>
        /// IAddEditFormController constructor.
        /// </summary>
        public IAddEditFormController() { }

        /// <summary>
        /// IAddEditFormController constructor.
        /// </summary>
        public IAddEditFormController(easyModule currentmodule)
        {
            // Only stores the module; no tables are loaded here, since each one loads on first
            // use.
            this.currentModule = currentmodule;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the index of the checked listbox for a given item
        /// </summary>        
        public int getCheckedListBoxIndex(CheckedListBox checkedListBox, string itemName)
        {
            // Returns the first index whose text equals itemName exactly (case-sensitive string
            // ==). With no match the loop runs out and the result is Items.Count, one past the
            // last index, while a null box gives 0; so check the result against Items.Count before
            // using it. Example: with items "A" and "B", searching for "C" returns 2.
            int checkedListBoxIndex = 0;

            if (checkedListBox != null)
            {
                for (checkedListBoxIndex = 0; checkedListBoxIndex < checkedListBox.Items.Count; checkedListBoxIndex++)
                {
                    if (checkedListBox.Items[checkedListBoxIndex].ToString() == itemName)
                    {
                        break;
                    }
                }
            }
            return checkedListBoxIndex;
        }

        /// <summary>
        /// Selects the appropriate fields and rows and sets the grid's datasource.
        /// </summary>
        /// <returns>True if successful, false if unsuccessful.</returns>
        public virtual bool SetData()
        {
            // The default returns true without touching any data.
            bool isSuccess = true;

            return isSuccess;
        }

        /// <summary>
        /// Selects the appropriate fields and rows and sets the grid's datasource.
        /// </summary>
        public virtual void SetKeywordsData(CheckedListBox checkedListBoxEmbroideryDesignKeywords)
        {            
        }

        /// <summary>
        /// Loads a AddEditModuleItem from the database.
        /// </summary>
        /// <returns>True if successful, false if unsuccessful.</returns>
        public virtual bool LoadEmbroideryDesignData(int id)
        {
            // The default loader returns false without reading the database; LoadCategoryItemData
            // and LoadKeywordData below behave the same way.
            bool isSuccess = false;
            return isSuccess;
        }

        /// <summary>
        /// Loads a AddEditModuleItem from the database.
        /// </summary>
        /// <returns>True if successful, false if unsuccessful.</returns>
        public virtual bool LoadCategoryItemData(int id)
        {
            bool isSuccess = false;

            return isSuccess;
        }

        /// <summary>
        /// Loads a Keyword from the database.
        /// </summary>
        /// <returns>True if successful, false if unsuccessful.</returns>
        public virtual bool LoadKeywordData(int id)
        {
            bool isSuccess = false;
            return isSuccess;
        }

        /// <summary>
        /// Clears the combobox         
        /// </summary>
        public virtual void ClearComboBox(ComboBox comboBox)
        {
            if (comboBox != null)
            {
                // Removes items from the last index down. Items.Remove takes the object and drops
                // its first equal occurrence, so with duplicate texts a different copy may go
                // first, but the count still falls by one each pass and the box ends empty. A null
                // box is ignored.
                for (int i = comboBox.Items.Count - 1; i >= 0; i--)
                {
                    comboBox.Items.Remove(comboBox.Items[i]);
                }
            }                        
        }


        /// <summary>
        /// Loads the combobox for the specified categoryID          
        /// </summary> 
        public virtual void LoadComboBox(ComboBox comboBox, int categoryID)
        {
            // The DAO instance is created only to supply field names for the filter; the table
            // itself comes from the cache in the overload.
            CategoryItems categoryItems = new CategoryItems();
            // Convert(...) inside the DataView expression casts the stored value before comparing,
            // so the filter works whatever type the column holds. For categoryID 3 it reads
            // Convert(<category id field>, 'System.Int32') = 3 and Convert(<deleted field>,
            // 'System.Boolean') = false.
            string rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + " and Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED +", 'System.Boolean') = false";
            LoadComboBox(comboBox, rowFilter);
            categoryItems = null;
        }


        /// <summary>
        /// Loads the combobox for the given RowFilter        
        /// </summary>
        public virtual void LoadComboBox(ComboBox comboBox, string rowFilter)
        {
            if (commonFormatFunctions == null)
            {
                commonFormatFunctions = new CommonFormatFunctions();
            }

            CategoryItems categoryItems = new CategoryItems();
            // Loads every category item when nothing is cached. A table already cached by
            // LoadByCategory is reused as it is, so rowFilter can only pick from the rows it
            // holds.
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.Load();
            }
            string tableName = categoryItems.TABLE_NAME; 
            string sortExpression = categoryItems.FIELD_CATEGORYITEMNAME;
            // DataViewRowState.CurrentRows shows added, modified and unchanged rows and leaves out
            // rows deleted in the DataTable; the view is sorted by item name.
            DataView dataView = new DataView(categoryItemsDataTable, rowFilter, sortExpression, DataViewRowState.CurrentRows);

            // Items are appended, and the box is not cleared here; callers run ClearComboBox
            // first, or names appear twice.
            for (int i = 0; i < dataView.Count; i++)
            {
                comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[categoryItems.FIELD_CATEGORYITEMNAME].ToString()));
            }
            dataView = null;
            // Sorted reorders the box by the displayed, formatted text, which can differ from the
            // view's sort on raw names.
            comboBox.Sorted = true;

            categoryItems = null;
        }      


        public virtual ImageList LoadRatingsImageList()
        {
            // Loads the ratings table on first use and hands the cached table to the overload,
            // which builds the list.
            Ratings ratings = new Ratings();
            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.Load();
            }

            ImageList imgList = LoadRatingsImageList(ratingsDataTable);
            ratings = null;
            return imgList;
        }

        public virtual ImageList LoadRatingsImageList(DataTable dataTable)
        {
            
            ImageList imgList = new ImageList();
            if (commonFormFunctions == null)
            {
                commonFormFunctions = new CommonFormFunctions();
            }

            Ratings ratings = new Ratings();
            // The argument replaces the cached ratingsDataTable; passing null makes the method
            // reload all ratings.
            ratingsDataTable = dataTable;
            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.Load();
            }
            string programFolder = "";
            string imageFolder = "";
            // imageFolder is Directory_Program followed by "images/". It stays empty when there is
            // no module or no system config, and then the loop below skips every row and returns
            // an empty ImageList.
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    programFolder = currentModule.systemConfig_System.Directory_Program;
                    imageFolder = currentModule.systemConfig_System.Directory_Program + @"images/";
                }
            }
            string tableName = ratings.TABLE_NAME;
            // Sorts highest rating value first and leaves deleted ratings out. Each row adds
            // exactly one image, so image index i matches row i of this view.
            string sortExpression = ratings.FIELD_RATINGVALUE + " DESC";
            string rowFilter = "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";
            DataView dataView = new DataView(ratingsDataTable, rowFilter, sortExpression, DataViewRowState.CurrentRows);
            
            Size imageSize = new Size(0, 0);

            for (int i = 0; i < dataView.Count; i++)
            {
                if(!string.IsNullOrEmpty(imageFolder))
                {
                    // The clear pixel is the fallback image when a rating has neither an embedded
                    // image nor a file name.
                    Image img = Image.FromFile(imageFolder + "clearpixel.gif");
                    string base64String = dataView[i].Row[ratings.FIELD_RATINGEMBEDDEDIMAGE].ToString();
                    string ratingFileName = replacePathCharacters(dataView[i].Row[ratings.FIELD_RATINGIMAGEFILENAME].ToString());
                    // An embedded base64 image takes precedence; the file name is used only when
                    // the embedded field is empty.
                    if (base64String != "")
                    {
                        img = commonFormFunctions.GetDecodedImage(base64String);
                    }
                    else
                    {
                        if (ratingFileName.Trim() != "")
                        {
                            string fullFileName = "";
                            // A name starting with "/" is placed under the program folder with
                            // that folder's last character cut off. For example, "C:\App\" and
                            // "/img/star.gif" give "C:\App/img/star.gif". Any other name is opened
                            // as written.
                            if (ratingFileName.StartsWith("/"))
                            {
                                fullFileName = programFolder.Substring(0, programFolder.Length - 1);
                            }
                            img = System.Drawing.Image.FromFile(fullFileName + ratingFileName);
                        }
                    }                    
                    imgList.Images.Add(img);

                    Size currentImageSize = imgList.ImageSize;
                    Size imageFileSize = img.Size;

                    // Resizing happens only when this image is taller than the list's current
                    // ImageSize, which is 16x16 for a new ImageList.
                    if (imgList.ImageSize.Height < img.Size.Height)
                    {
                        // Fits the image into 16 pixels with one shared factor, checking height
                        // first and width only when the height already fits, so the aspect ratio
                        // is kept. Example: 32x24 has height 24 > 16, so the factor is 16/24,
                        // giving 21x16 after truncation to int.
                        int rightSideLimit = 16;
                        int tempWidth = img.Size.Width;
                        int tempHeight = img.Size.Height;
                        decimal percent = (decimal)0.0;
                        if (tempHeight > rightSideLimit)
                        {
                            percent = ((decimal)rightSideLimit / (decimal)(tempHeight));
                            tempHeight = (int)((decimal)(tempHeight) * (decimal)(percent));
                            tempWidth = (int)((decimal)(tempWidth) * (decimal)(percent));
                        }
                        else if (tempWidth > rightSideLimit)
                        {
                            percent = ((decimal)rightSideLimit / (decimal)(tempWidth));
                            tempWidth = (int)((decimal)(tempWidth) * (decimal)(percent));
                            tempHeight = (int)((decimal)(tempHeight) * (decimal)(percent));
                        }

                        Size tempSize = new Size(tempWidth, tempHeight);

                       
                        // imageSize only grows. It takes tempSize when tempSize is larger in
                        // either dimension, and the list's ImageSize is then set to it.
                        if (tempSize.Height > imageSize.Height || tempSize.Width > imageSize.Width)
                        {
                            imageSize = tempSize;
                        }
                        imgList.ImageSize = imageSize;
                    }
                }
            }

            dataView = null;
            ratings = null;
            return imgList;
        }

        /// <summary>
        /// Collapses mixed separators: "\/", "//" and "\\" each become one backslash, in that
        /// order, with one Replace pass each, and a single "/" is left alone. Example:
        /// "images//star.gif" becomes "images\star.gif", while four backslashes in a row become
        /// two.
        /// </summary>
        private string replacePathCharacters(string filePath)
        {
            string fileName = filePath;
            fileName = fileName.Replace(@"\/", @"\");
            fileName = fileName.Replace(@"//", @"\");
            fileName = fileName.Replace(@"\\", @"\");

            return fileName;
        }
       
        
        /// <summary>
        /// Clears the listbox          
        /// </summary>
        public virtual void ClearListBox(ListBox listBox)
        {
            if (listBox != null)
            {
                // Uses the same last-to-first removal as ClearComboBox; a null box is ignored.
                for (int i = listBox.Items.Count - 1; i >= 0; i--)
                {
                    listBox.Items.Remove(listBox.Items[i]);
                }
            }
        }


        /// <summary>
        /// Loads the listbox for the specified categoryID          
        /// </summary> 
        public virtual void LoadCategoryItemListBox(ListBox listBox, int categoryID)
        {
            CategoryItems categoryItems = new CategoryItems();

            string rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + " and Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
            // When the cache is empty, only category categoryID is loaded. A cache that is already
            // filled is reused whatever filled it, and the filter then shows only this category's
            // undeleted rows from it.
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.LoadByCategory(categoryID);
            }
            string tableName = categoryItems.TABLE_NAME;
            string sortExpression = categoryItems.FIELD_CATEGORYITEMNAME;
            DataView dataView = new DataView(categoryItemsDataTable, rowFilter, sortExpression, DataViewRowState.CurrentRows);

            // The view already carries the filter and the name sort; LoadListBox appends the
            // formatted names and then sorts the box.
            LoadListBox(listBox, dataView, rowFilter, categoryItems.FIELD_CATEGORYITEMNAME);
            dataView = null;
            categoryItems = null;
        }


        /// <summary>
        /// Checks the category items of the current module item in the given CheckedListBox.
        /// </summary>
        public virtual void SetCategoryItemsData(CheckedListBox checkedListBoxEmbroideryDesignCategoryItems)
        {
            // For each link row of the current item, ticks the entry whose text equals the linked
            // item's name. It never unticks anything, so the box needs freshly loaded entries
            // beforehand.
            int listItemIndex = 0;

            CategoryItems categoryItems = new CategoryItems();
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);

            DataRow categoryItemDataRow;
            int categoryItemID;
            DataRow currentCategoryItemsDataRow;
            string name_Value;

            if (moduleItemCategoryItemsDataTable != null)
            {
                foreach (DataRow moduleItemCategoryItemDataRow in moduleItemCategoryItemsDataTable.Rows)
                {
                    categoryItemDataRow = moduleItemCategoryItemDataRow;
                    categoryItemID = Convert.ToInt32(categoryItemDataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
                    // Resolves the name from the cached categoryItemsDataTable, so a load method
                    // has to have filled it first. The link's deleted flag is not read here, so
                    // every row that LoadByModuleItem returns ticks an entry.
                    currentCategoryItemsDataRow = categoryItems.Find(categoryItemsDataTable, categoryItemID);
                    name_Value = currentCategoryItemsDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();

                    if (checkedListBoxEmbroideryDesignCategoryItems != null)
                    {
                        for (listItemIndex = 0; listItemIndex < checkedListBoxEmbroideryDesignCategoryItems.Items.Count; listItemIndex++)
                        {
                            // Exact text match against the stored name; stops at the first equal
                            // entry.
                            if (checkedListBoxEmbroideryDesignCategoryItems.Items[listItemIndex].ToString() == name_Value)
                            {
                                checkedListBoxEmbroideryDesignCategoryItems.SetItemChecked(listItemIndex, true);
                                break;
                            }
                        }
                    }
                }
            }
            categoryItems = null;
            moduleItemCategoryItems = null;
        }


        /// <summary>
        /// Loads the listbox with the keywords of the current module          
        /// </summary> 
        public virtual void LoadKeywordListBox(ListBox listBox)
        {

            Keywords keywords = new Keywords();
            // Keeps the keywords of currentModuleID that are not deleted; when the cache is empty,
            // it is loaded for that module only.
            string rowFilter = "Convert(" + keywords.FIELD_MODULEKEYWORDMODULEID + ", 'System.Int32') = " + currentModuleID + " and Convert(" + keywords.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";
            if (keywordsDataTable == null)
            {
                keywordsDataTable = keywords.LoadByModule(currentModuleID); 
            }
            string tableName = keywords.TABLE_NAME; 
            string sortExpression = keywords.FIELD_KEYWORDNAME;
            DataView dataView = new DataView(keywordsDataTable, rowFilter, sortExpression, DataViewRowState.CurrentRows);

            LoadListBox(listBox, dataView, rowFilter, keywords.FIELD_KEYWORDNAME);
            dataView = null;
            keywords = null;
        }

        /// <summary>
        /// Loads the listbox for the given Dataview        
        /// </summary>
        public virtual void LoadListBox(ListBox listBox, DataView dataView, string rowFilter, string fieldName_NAME)
        {
            // Sorted is turned off while adding so each Add appends instead of inserting in order,
            // then turned back on to sort the whole box once. The box is not cleared first.
            listBox.Sorted = false;
            if (commonFormatFunctions == null)
            {
                commonFormatFunctions = new CommonFormatFunctions();
            }

            if (listBox != null)
            {
                for (int i = 0; i < dataView.Count; i++)
                {                    
                    listBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[fieldName_NAME].ToString()));  
                }
            }
            listBox.Sorted = true;
        }

        /// <summary>
        /// Loads the category items into the CheckedListBox on the AddEditForm.
        /// </summary>
        public virtual void LoadEmbroideryDesignCategoryItemsListBox(CheckedListBox checkedListBoxEmbroideryDesignCategoryItems)
        {
            
        }


        /// <summary>
        /// Sets the AddEditForms CheckedListBox for the ModuleItemCategoryItems in edit mode.
        /// </summary>
        public virtual void SetCategoryItemsData()
        {
        }

        /// <summary>
        /// Gets the Module's data and loads it into thethe CheckedListbox on the AddEditForm. The Module's data is loaded from the MenuFormView object by the Module.
        /// </summary>        
        public virtual void LoadEmbroideryDesignKeywordsListBox(CheckedListBox checkedListBoxEmbroideryDesignKeywords)
        {
           
        }

        /// <summary>
        /// Sets the AddEditForms CheckedListBox for the ModuleItemKeywords in edit mode.
        /// </summary>        
        public virtual void SetKeywordsData()
        {     
        }

        /// <summary>
        /// checks for a duplicate name for the given category. Used when the user wants to change
        /// the category name.
        /// </summary> 
        public bool isDuplicateName(int categoryID, string categoryName)
        {
            // Searches the cached category items for an undeleted item named categoryName in
            // category categoryID; any match returns true.
            bool isDuplicate = false;
            CategoryItems categoryItems = new CategoryItems();

            string rowFilter;
            DataRow[] foundRows;

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.Load();
            }
            // Single quotes are doubled for the expression literal, so Bob's becomes 'Bob''s', and
            // null counts as an empty name. The comparison follows the DataTable's CaseSensitive
            // setting, which is false unless changed.
            string escapedCategoryName = (categoryName ?? "").Replace("'", "''");
            rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + " and " + categoryItems.FIELD_CATEGORYITEMNAME + " = '" + escapedCategoryName + "' and " + categoryItems.FIELD_CATEGORYITEMISDELETED + " = false";

            foundRows = categoryItemsDataTable.Select(rowFilter);

            if (foundRows.Length > 0)
            {
                isDuplicate = true;   
            }
            else
            {
                isDuplicate = false;
            }
            categoryItems = null;
            return isDuplicate;
        }


        /// <summary>
        /// Saves the Moduleitem.
        /// </summary>
        /// <returns>True if successful, false if unsuccessful.</returns>
        public virtual bool Save(string name, string filelocation, int stitchCount, decimal designSize_Width, decimal designSize_Height, string designSize_Measurement,
            string designedBy, string companyName, string ratingName, string embeddedImage, string description, bool needsToBeImported,
            CheckedListBox categoryItemsCheckedListBox, CheckedListBox keywordCheckedListBox, ComboBox comboBoxEmbroideryDesignRating)
        {
            return false;
        }


        /// <summary>
        /// Brings the item's category links in line with the ticks of one category's list, then
        /// commits every change with one Save at the end.
        /// </summary>
        public virtual bool SaveModuleItemCategoryItems(string categoryName, CheckedListBox categoryItemsCheckedListBox)
        {
            bool isSuccess = false;
            bool itemDeleted = false;
            int moduleItemCategoryItemID = 0;
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            DataTable moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);

            // Looks the category up by name and loads that category's items into a local table,
            // leaving the cached categoryItemsDataTable untouched.
            int categoryID = GetCategoryID(categoryName);
            CategoryItems categoryItems = new CategoryItems();
            DataTable categoryItemsDataTable = categoryItems.LoadByCategory(categoryID);
                         
            if (categoryItemsCheckedListBox != null)
            {
                itemDeleted = false;
                for (int listItemIndex = 0; listItemIndex < categoryItemsCheckedListBox.Items.Count; listItemIndex++)
                {
                    bool isChecked = categoryItemsCheckedListBox.GetItemChecked(listItemIndex);

                    int currentCategoryItemID = 0;
                    // Looks the entry text up as an item name through the DAO. When nothing
                    // matches, the id stays 0 and no existing link is searched.
                    DataRow currentCategoryItemsDataRow = categoryItems.Find(categoryItemsCheckedListBox.Items[listItemIndex].ToString(), false);
                    if (currentCategoryItemsDataRow != null)
                    {
                        currentCategoryItemID = Convert.ToInt32(currentCategoryItemsDataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
                    }

                    bool isExistColorRangeAssociation = false;
                    DataRow moduleItemCategoryItemDataRow = null;                  
                    if (currentCategoryItemID != 0)
                    {
                        moduleItemCategoryItemDataRow = moduleItemCategoryItems.Find(currentModuleID, currentID, currentCategoryItemID);
                        if (moduleItemCategoryItemDataRow != null)
                        {
                          isExistColorRangeAssociation = true;                        
                            moduleItemCategoryItemID = Convert.ToInt32(moduleItemCategoryItemDataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMID].ToString());
                            itemDeleted = Convert.ToBoolean(moduleItemCategoryItemDataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
                        }
                    }


                    // Ticked with no link adds a link; ticked with a deleted link restores it;
                    // unticked with a link marks it removed, even if it is already removed; ticked
                    // with a live link changes nothing. itemDeleted is read only where a link was
                    // just found, so a value left over from an earlier entry never applies.
                    if (isChecked == true && isExistColorRangeAssociation == false)
                    {
                        moduleItemCategoryItems.Add(moduleItemCategoryItemsDataTable, currentCategoryItemID, currentModuleID, currentID);
                    }
                    else if (isChecked == true && isExistColorRangeAssociation != false && itemDeleted == true)
                    {
                        moduleItemCategoryItems.Unremove(moduleItemCategoryItemsDataTable, moduleItemCategoryItemID);
                    }
                    else if (isChecked == false && isExistColorRangeAssociation == true)
                    {
                        moduleItemCategoryItems.Remove(moduleItemCategoryItemsDataTable, moduleItemCategoryItemID);
                    }
                }
            }
            // One Save commits all Add, Unremove and Remove calls made above, and its result is
            // the method's result.
            isSuccess = moduleItemCategoryItems.Save();
            moduleItemCategoryItems = null;

            return isSuccess;
        }


        /// <summary>
        /// Runs the same reconciliation for keywords, but links are loaded for the whole module and
        /// every link row that matches the item and keyword is handled.
        /// </summary>
        public virtual bool SaveModuleItemKeywords(CheckedListBox keywordsCheckedListBox)
        {
            bool isSuccess = false;
            bool itemDeleted = false;
            int moduleItemKeywordID = 0;
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            DataTable moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModule(currentModuleID);

            
            Keywords keyword = new Keywords();
            DataTable keywordDataTable = keyword.LoadByModule(currentModuleID);

            if (keywordsCheckedListBox != null)
            {
                itemDeleted = false;
                for (int listItemIndex = 0; listItemIndex < keywordsCheckedListBox.Items.Count; listItemIndex++)
                {
                    bool isChecked = keywordsCheckedListBox.GetItemChecked(listItemIndex);

                    int currentKeywordID = 0;
                    DataRow currentKeywordsDataRow = keyword.Find(keywordsCheckedListBox.Items[listItemIndex].ToString());
                    if (currentKeywordsDataRow != null)
                    {
                        currentKeywordID = Convert.ToInt32(currentKeywordsDataRow[keyword.FIELD_KEYWORDID].ToString());
                    }

                    bool isExistColorRangeAssociation = false;
                    DataRow[] moduleItemKeywordDataRows = null;
                    if (currentKeywordID != 0)
                    {
                        moduleItemKeywordDataRows = moduleItemKeywords.Find(currentModuleID, currentID, currentKeywordID);
                        // Find returns an array; a null or empty array means the keyword has no
                        // link for this item.
                        if (moduleItemKeywordDataRows != null && moduleItemKeywordDataRows.Length > 0)
                        {
                            isExistColorRangeAssociation = true;
                        }
                    }
                    

                    // Ticked with no link adds a link. For existing links, a tick restores deleted
                    // rows and no tick removes live ones. Example: a ticked keyword with one
                    // deleted and one live link gets the deleted one restored and the live one
                    // left as is.
                    if (isChecked == true && isExistColorRangeAssociation == false)
                    {
                        moduleItemKeywords.Add(moduleItemKeywordsDataTable, currentKeywordID, currentModuleID, currentID);
                    }
                    else if (isExistColorRangeAssociation == true)
                    {
                        // Every stored link of the keyword follows the tick.
                        foreach (DataRow moduleItemKeywordDataRow in moduleItemKeywordDataRows)
                        {
                            moduleItemKeywordID = Convert.ToInt32(moduleItemKeywordDataRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDID].ToString());
                            itemDeleted = Convert.ToBoolean(moduleItemKeywordDataRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED].ToString());
                            if (isChecked == true && itemDeleted == true)
                            {
                                moduleItemKeywords.Unremove(moduleItemKeywordsDataTable, moduleItemKeywordID);
                            }
                            else if (isChecked == false && itemDeleted == false)
                            {
                                moduleItemKeywords.Remove(moduleItemKeywordsDataTable, moduleItemKeywordID);
                            }
                        }
                    }
                }
            }
            // One Save commits every keyword change, and its result is returned.
            isSuccess = moduleItemKeywords.Save();
            moduleItemKeywords = null;

            return isSuccess;
        }

        public int GetCategoryID(string categoryName)
        {
            int categoryID = 0;            
            Categories category = new Categories();
            // Reloads when the cache is missing or has no columns, such as a newly constructed
            // empty DataTable. Returns 0 when no category has that name.
            if (categoriesDataTable == null || categoriesDataTable.Columns.Count == 0)
            {
                categoriesDataTable = category.Load();
            } 
            DataRow currentCategoriesDataRow = category.Find(categoriesDataTable, categoryName);
            if (currentCategoriesDataRow != null)
            {
                categoryID = Convert.ToInt32(currentCategoriesDataRow[category.FIELD_CATEGORYID].ToString());
            }  
            category = null;

            return categoryID;
        }

        public string GetCategoryName(int categoryID)
        {
            string categoryName = "";
            Categories category = new Categories();
            // Only a null cache triggers a load here; returns "" when the id is not found.
            if (categoriesDataTable == null)
            {
                categoriesDataTable = category.Load();
            }
            DataRow currentCategoriesDataRow = category.Find(categoriesDataTable, categoryID);
            if (currentCategoriesDataRow != null)
            {
                categoryName = currentCategoriesDataRow[category.FIELD_CATEGORYNAME].ToString();
            }
            category = null;
            return categoryName;
        }

        public int GetCategoryItemID(int categoryID, string categoryItemName)
        {
            int categoryItemID = 0;
            CategoryItems categoryItem = new CategoryItems();

            // categoryID only shapes the first load. A table already cached is searched as it is,
            // not restricted to that category. Returns 0 when the name is not found.
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItem.LoadByCategory(categoryID);
            }

            DataRow currentCategoryItemsDataRow = categoryItem.Find(categoryItemsDataTable, categoryItemName);
            if (currentCategoryItemsDataRow != null)
            {
                categoryItemID = Convert.ToInt32(currentCategoryItemsDataRow[categoryItem.FIELD_CATEGORYITEMID].ToString());
            }

            categoryItem = null;
            return categoryItemID;
        }

        public string GetCategoryItemName(int categoryItemID)
        {
            string itemName = "";
            CategoryItems item = new CategoryItems();

            // Loads all category items when the cache is empty; returns "" when the id is absent.
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = item.Load();
            }

            DataRow currentItemDataRow = item.Find(categoryItemsDataTable, categoryItemID);
            if (currentItemDataRow != null)
            {
                itemName = currentItemDataRow[item.FIELD_CATEGORYITEMNAME].ToString();
            }

            item = null;
            return itemName;
        }

        public bool SaveCategoryItem(string parentName, string name, string description, string imageFileName, string embeddedImage)
        {
            // New items always go under the "Designs" category. The parent is looked up in that
            // category.
            bool isSuccess = false;

            int designsCategoryID = GetCategoryID("Designs");
            
            CategoryItems categoryItem = new CategoryItems();
            // An unknown parentName yields parentID 0, which is then stored as the parent.
            int parentID = GetCategoryItemID(designsCategoryID, parentName);

            // GetCategoryItemID above has already filled an empty cache, with the Designs items
            // only, so this load runs only if that call left it null.
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItem.Load();
            }

            // Add writes into the cached table before the Save below. Save sits to the left of &&
            // there, so it runs even when Add reported failure.
            isSuccess = categoryItem.Add(categoryItemsDataTable, designsCategoryID, name, description, parentID, DateTime.Now, imageFileName, embeddedImage);
            
            // Success needs both Add and Save to succeed.
            isSuccess = categoryItem.Save() && isSuccess;
                        
            categoryItem = null;
            return isSuccess;
        }


        public bool SaveKeyword(string name)
        {
            bool isSuccess = false;
            
            Keywords keyword = new Keywords();

            // Keywords are cached for currentModuleID; the new keyword is added to that table and
            // then saved, and the method returns what Save returns.
            if (keywordsDataTable == null)
            {
                keywordsDataTable = keyword.LoadByModule(currentModuleID);
            }

            isSuccess = keyword.Add(keywordsDataTable, currentModuleID, name);

            isSuccess = keyword.Save();

            keyword = null;
            return isSuccess;
        }

        public int GetKeywordID(string keywordName)
        {
            int keywordID = 0;
            Keywords keyword = new Keywords();

            // Unlike the module-scoped loaders, an empty cache is filled with all keywords here.
            // Returns 0 when the name is absent.
            if (keywordsDataTable == null)
            {
                keywordsDataTable = keyword.Load();
            }
            DataRow currentRatingDataRow = keyword.Find(keywordsDataTable, keywordName);
            if (currentRatingDataRow != null)
            {
                keywordID = Convert.ToInt32(currentRatingDataRow[keyword.FIELD_KEYWORDID].ToString());
            }
            keyword = null;
            return keywordID;
        }

        public int GetRatingID(string ratingName)
        {
            int ratingID = 0;
            Ratings rating = new Ratings();

            if (ratingsDataTable == null)
            {
                ratingsDataTable = rating.Load();
            }
            // The rating is found among those not deleted, the ones the list shows: a deleted rating of the
            // same name came first.
            DataRow currentRatingDataRow = rating.Find(new DataView(ratingsDataTable, "Convert(" + rating.FIELD_RATINGISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), ratingName);
            // ToTable copies the filtered, undeleted rows into a new table for Find to search.
            // Returns 0 when no undeleted rating has that name.
            if (currentRatingDataRow != null)
            {
                ratingID = Convert.ToInt32(currentRatingDataRow[rating.FIELD_RATINGID].ToString());
            }

            rating = null;
            return ratingID;
        }

        public int GetModuleID(String moduleName)
        {
            int moduleID = 0;
            // Looked up fresh on every call, with no cache; returns 0 when the module name is
            // unknown.
            QuanoLix.easySuite.ConfigDAO.Modules modules = new QuanoLix.easySuite.ConfigDAO.Modules();
            DataRow currentModuleDataRow = modules.Find(moduleName);
            if (currentModuleDataRow != null)
            {
                moduleID = Convert.ToInt32(currentModuleDataRow[modules.FIELD_MODULEID].ToString());
            }

            modules = null;
            return moduleID;
        }

        public string GetModuleName(int moduleID)
        {
            string moduleName = "";
            QuanoLix.easySuite.ConfigDAO.Modules modules = new QuanoLix.easySuite.ConfigDAO.Modules();
            // Fresh lookup by id, with no cache; returns "" when the id is unknown.
            DataRow currentModuleDataRow = modules.Find(moduleID);
            if (currentModuleDataRow != null)
            {
                moduleName = currentModuleDataRow[modules.FIELD_MODULENAME].ToString();
            }

            modules = null;
            return moduleName;
        }

        public virtual void EnableMenuItems()
        {
            // Uses the stored IsDirty. The overload below takes the flag from the caller without
            // storing it.
            EnableMenuItems_File(this.IsDirty);
            EnableMenuItems_Edit();
            EnableMenuItems_Tools();
        }


        public virtual void EnableMenuItems(bool isDirty)
        {
            EnableMenuItems_File(isDirty);
            EnableMenuItems_Edit();
            EnableMenuItems_Tools();
        }

        #region EnableMenuItems
        #region EnableMenuItems_File

        public virtual void EnableMenuItems_File(bool isdirty)
        {
            bool fileNew = true;
            // Save follows the dirty flag; the other flags passed here are fixed to true.
            bool fileSave = isdirty;
            bool fileSaveAs = true;
            bool fileSaveAll = true;
            bool fileClose = true;
            bool fileCloseAll = true;
            bool fileEmail = true;
            bool filePrint = true;
            bool filePrintPreview = true;

            if (currentModule != null)
            {
                // Arguments go in the order close, save, save all, save as, print preview, print,
                // then three literal values, following the module method's parameters rather than
                // the order declared above. With no module, nothing is sent.
                currentModule.EnableMenuItems_File(fileClose, fileSave, fileSaveAll, fileSaveAs, filePrintPreview, filePrint, true, false, false);
            }
        }
        #endregion

        #region EnableMenuItems_Edit
        public virtual void EnableMenuItems_Edit()
        {
            bool editCut = true;
            bool editCopy = true;
            bool editPaste = true;
            bool editDelete = true;
            bool editClearSelection = true;
            bool editSelectAll = true;
            bool editCopyToClipboardAsImage = false;
            bool editFind = true;
            bool editFindNext = false;
            bool editFindPrevious = false;
            bool editReplace = true;
            bool editGoTo = true;
            bool editGoToPageNumber = true;
            bool editGoToLastPage = false;
            if (currentModule != null)
            {
                // Find and Replace are disabled whenever the module reports no eligible open
                // chart; the other edit flags are fixed.
                if(!currentModule.findReplaceEligibleOpenCharts())
                {
                    editFind = false;
                    editReplace = false;
                }
                currentModule.EnableMenuItems_Edit(editCut, editCopy, editPaste, editDelete, editClearSelection, editSelectAll, editCopyToClipboardAsImage, editGoTo, editFindNext, editFindPrevious, editGoToPageNumber, editFind, editReplace, editGoToLastPage);
            }
        }
        #endregion

        #region EnableMenuItems_Tools
        public virtual void EnableMenuItems_Tools()
        {
            // SystemTables sends the three Pro-dependent flags first. The full call below then
            // passes its own false values for the same three names, and the module's handling of
            // the two calls decides what is shown.
            EnableMenuItems_Tools_SystemTables();
            bool toolsCreateUpdateCustomer = false;
            bool toolsCheckForCustomerUpdates = true;
            bool toolsFlipUpdateScheduling = true;
            bool toolsAppUpdates = true;
            bool toolsOptions = true;
            bool toolsDailyCheckList = true;
            bool toolsPerformanceEvaluationRatings = true;
            bool toolsSystemInformation = true;
            bool toolsRecordSets = false;
            bool toolsApplicationPreferenceSets = false;
            bool toolsColorTables = false;
            bool toolsGarmentKits = false;
            bool toolsBackupRestoreDatabase = false;
            bool toolsShortTroubleshooter = false;
            bool toolsProShortTroubleshooter = true;
            bool toolsTroubleshoot = true;
            bool toolsTipsAndSuggestions = true;
            bool toolsHelpAndSupport = true;
            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(toolsCreateUpdateCustomer, toolsCheckForCustomerUpdates, toolsFlipUpdateScheduling, toolsAppUpdates, toolsOptions, toolsDailyCheckList, toolsPerformanceEvaluationRatings, toolsSystemInformation, toolsRecordSets, toolsApplicationPreferenceSets, toolsColorTables, toolsGarmentKits, toolsBackupRestoreDatabase, toolsShortTroubleshooter, toolsProShortTroubleshooter, toolsTroubleshoot, toolsTipsAndSuggestions, toolsHelpAndSupport);
            }
        }

        public virtual void EnableMenuItems_Tools_SystemTables()
        {
            bool toolsRecordSets = false;
            bool toolsApplicationPreferenceSets = false;
            bool toolsColorTables = false;

            if (currentModule != null)
            {
                // Enabled only when the module's mode number equals mode_Pro (2); otherwise all
                // three are sent as false.
                if (currentModule.currentModeNumber == mode_Pro)
                {
                    toolsRecordSets = true;
                    toolsApplicationPreferenceSets = true;
                    toolsColorTables = true;
                }
                currentModule.EnableMenuItems_Tools(toolsRecordSets, toolsApplicationPreferenceSets, toolsColorTables);
            }
        }
        #endregion
        #endregion

        private int GetChartTypeID(string chartName)
        {
            // Fresh lookup by chart name; returns 0 when none matches.
            int chartTypeID = 0;
            QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO.ChartTypes chartType = new QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO.ChartTypes();
            DataRow currentChartTypeDataRow = chartType.Find(chartName);
            if (currentChartTypeDataRow != null)
            {
                chartTypeID = Convert.ToInt32(currentChartTypeDataRow[chartType.FIELD_CHARTTYPEID].ToString());
            }

            chartType = null;
            currentChartTypeDataRow = null;
            return chartTypeID;
        }



        public virtual string GetDeleteMessage(string embroideryDesignName)
        {
            // The default message is empty.
            string deleteMessage = "";
           
            return deleteMessage;
        }

        /// <summary>
        /// Tries Int32 first, then Decimal, under the current culture. "12" and "12.5" return true
        /// (where "." is the decimal separator). "3000000000" overflows Int32 but passes Decimal,
        /// so it is true. "" and "abc" are false. null gives true, because Convert.ToInt32 returns
        /// 0 for a null string.
        /// </summary>
        public bool isNumber(string strNumber)
        {
            try
            {
                int chkInt = Convert.ToInt32(strNumber);
                return true;
            }
            catch
            {
                try
                {
                    decimal chkDecimal = Convert.ToDecimal(strNumber);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// No footer is printed by default.
        /// </summary>
        public virtual void writeFooter(int pageNumber, PrintPageEventArgs e)
        {
        }

        public string GetFilePath()
        {
            string fileName = "";
            // The configured extensions are a comma-separated list. With "pes,dst", the filter
            // becomes "Embroidery Files (*.pes, *.dst)|*.pes;*.dst|All files (*.*)|*.*", and the
            // first entry, "pes", is passed as preferredDirectory.
            string extensionDelimeter = ",";
            char[] delimiters = extensionDelimeter.ToCharArray(); 

            CommonOpenDialogFunctions commonopendialog = new CommonOpenDialogFunctions(currentModule);
            DialogHelper dialogHelper = new DialogHelper(currentModule);
            FileFunctions fileFunctions = new FileFunctions();

            string extension_EmbroideryFiles = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    extension_EmbroideryFiles = currentModule.systemConfig_System.Extension_EmbroideryFiles;
                }
            }
            // Splitting an empty string still yields one empty element, so filesExtensions[0]
            // always exists.
            string[] filesExtensions = extension_EmbroideryFiles.Split(delimiters);
            
            string title = @"Open Embroidery Design";
            string lastDirectory = GetLastDirectory();
            string preferredDirectory = filesExtensions[0];
            string extensions = @"Embroidery Files (*." + extension_EmbroideryFiles.Replace(extensionDelimeter, ", *.") + ")|*." + extension_EmbroideryFiles.Replace(extensionDelimeter, ";*.") + "|All files (*.*)|*.*";
            bool isEmbroideryDesignFile = false;
            // Returns whatever the dialog returns; the chosen folder is not stored here, since
            // SetLastDirectory does that.
            fileName = commonopendialog.OpenAFileDialog(title, preferredDirectory, lastDirectory, extensions, isEmbroideryDesignFile);
            commonopendialog = null;
            dialogHelper = null;
            return fileName;
        }

        public string GetLastDirectory()
        {
            // Returns "" when there is no module or no module preference.
            string lastDirectory = "";
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    lastDirectory = currentModule.modulePreference.LastDirectory_Pictures; //starting folder is the last folder the user had open
                }
            }
            return lastDirectory;
        }

        public void SetLastDirectory(string newDirectoryName)
        {
            string directoryName = newDirectoryName;
            string delimiter = ",";
            // A comma-joined list of paths keeps only its first entry, then only that entry's
            // directory part is saved. Example: "C:\D\a.pes,C:\D\b.pes" gives "C:\D\a.pes", and
            // "C:\D" is saved. A single path that itself contains a comma is cut at it as well.
            if (newDirectoryName.IndexOf(delimiter) != -1)
            {
                char[] delimiters = delimiter.ToCharArray(); 
                string[] paths = newDirectoryName.Split(delimiters);
                directoryName = paths[0];
            }
               
            directoryName = GetDirectoryFromFileName(directoryName);

            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    currentModule.modulePreference.LastDirectory_Pictures = directoryName;
                    // The preference is saved straight away, so GetLastDirectory returns this
                    // folder from then on.
                    currentModule.modulePreference.Save();
                }
            }       
        }

        public string GetDirectoryFromFileName(string filePath)
        {
            string directory = "";

            if (filePath != "" && filePath != null)
            {                
                if (filePath.Length > 0)
                {
                    // Only backslashes count. "C:\D\a.pes" gives "C:\D", and "C:\a.pes" gives
                    // "C:". A name with no backslash, or with only forward slashes, gives "", as
                    // do null and "".
                    int lastIndex = filePath.LastIndexOf(@"\");
                    if (lastIndex >= 0)
                    {
                        directory = filePath.Substring(0, lastIndex);
                    }
                }
            }

            return directory;
        }

        #endregion
    }
}
