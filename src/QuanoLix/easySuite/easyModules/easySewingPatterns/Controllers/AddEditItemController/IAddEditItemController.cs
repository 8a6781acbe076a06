/*
 * Serves as the shared controller behind the add and edit item forms of the sewing pattern module.
 * It fills WinForms combo boxes, list boxes and a rating image list from DataTables, turns names
 * into IDs and back, saves new category items and keywords, writes the checked-list links of the
 * current item, and sets which menu items the host module enables. Most lookups keep their
 * DataTable in a field: they load it on first need and reuse it after that, so later calls see the
 * rows as they were at that first load unless the field is set to null or replaced. The
 * link-saving methods work on the item given by currentModuleID and currentID, so both must be set
 * before they run. Many virtual members here return their argument, null or false unless a derived
 * class overrides them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.easyModules.easySewingPatterns.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController
{
    /// <summary>
    /// Base controller for the add/edit item forms.
    /// </summary>
    public class IAddEditItemController
    {
        private const string MODULENAME = "IAddEditItemController.cs";

        ///<summary>
        /// Enumeration for the current mode.
        ///</summary>
        public enum Mode { Add, Edit };

        ///<summary>
        ///easyModule instance.
        ///</summary>
        public easyModule currentModule;

        ///<summary>
        /// The current data row
        ///</summary>
        public System.Data.DataRow currentDataRow;

        ///<summary>
        /// The Categories DataTable
        ///</summary>
        public System.Data.DataTable categoriesDataTable;

        ///<summary>
        /// The CategoryItems DataTable
        ///</summary>
        public System.Data.DataTable categoryItemsDataTable;

        ///<summary>
        /// The Keywords DataTable
        ///</summary>
        public System.Data.DataTable keywordsDataTable;

        ///<summary>
        /// The Ratings DataTable
        ///</summary>
        public System.Data.DataTable ratingsDataTable;

        ///<summary>
        /// The Manufacturers DataTable
        ///</summary>
        public System.Data.DataTable manufacturersDataTable;

        ///<summary>
        /// The SewingPatterns DataTable
        ///</summary>
        public System.Data.DataTable sewingPatternsDataTable;

        ///<summary>
        /// The ModuleItemKeywords DataTable
        ///</summary>
        public System.Data.DataTable moduleItemKeywordsDataTable;

        ///<summary>
        /// The ModuleItemCategoryItems DataTable
        ///</summary>
        public System.Data.DataTable moduleItemCategoryItemsDataTable;

        ///<summary>
        /// The Sewing Sizes DataTable
        ///</summary>
        public System.Data.DataTable sewingSizesDataTable;

        ///<summary>
        /// Current data rows from a data table.
        ///</summary>
        public DataRow[] currentCategoryItemsDataRows;

        ///<summary>
        /// Current keyword data rows from a data table.
        ///</summary>
        public DataRow[] currentKeywordsDataRows;

        ///<summary>
        /// Indicates whether focus should be set on this form.
        ///</summary>
        public bool setFocus;

        ///<summary>
        /// The current mode of the form.
        ///</summary>
        public Mode currentMode;

        ///<summary>
        /// Indicates whether the data has been modified.
        ///</summary>
        private bool isDirty = false;

        ///<summary>
        /// The name of the current table/collection.
        ///</summary>
        private string tableName;

        ///<summary>
        /// Setter/Getter for the name of the current table/collection.
        ///</summary>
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

        ///<summary>
        /// Indicates whether the data has been modified since the last save.
        ///</summary>
        public bool IsDirty
        {
            // Read by the parameterless EnableMenuItems, where it decides whether Save As is
            // enabled.
            get { return isDirty; }
            set { isDirty = value; }
        }

        ///<summary>
        /// Instance of a CommonFormatFunctions object.
        ///</summary>
        public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

        ///<summary>
        /// Instance of a CommonFormFunctions object.
        ///</summary>
        public CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

        ///<summary>
        /// Instance of an ErrorLogger object.
        ///</summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Zero means no item has been chosen yet. The link-saving methods use it as the item whose
        /// links are written.
        /// </summary>
        public int currentID = 0;
        /// <summary>
        /// Not set by LoadComboBox, which declares a local of the same name while it scans the
        /// rows.
        /// </summary>
        public int currentCategoryItemID;

        /// <summary>
        /// Module key for keyword loads and link saves; the keyword cache is loaded with whatever
        /// value this holds on first use and is not reloaded when it changes later.
        /// </summary>
        public int currentModuleID = 0;
        public int currentKeywordID;
        /// <summary>
        /// LoadComboBox(ComboBox, string) preselects the row whose category item ID equals this; at
        /// the default 0 no row matches unless one has ID 0, and then the first item is selected.
        /// </summary>
        public int parentID = 0;
        public int margin = 8;
        /// <summary>
        /// Compared with currentModule.currentModeNumber; EnableMenuItems_Tools_SystemTables turns
        /// on the system table menu items only when the two are equal.
        /// </summary>
        public int mode_Pro = 2;

        public int currentRatingID;
        public string currentRatingName;
        public string currentRatingValue;

        public string currentSewingPatternNumber;
        public string currentSewingPatternName;
        public string currentSewingPatternDescription;
        public string currentSewingPatternRating;
        public int[] currentSewingPatternCategoryItems;
        public int currentSewingPatternKeywords;
        public string currentLastUpdated;
        public string currentImageFileName;
        public string currentEmbeddedImage;

        public System.Windows.Forms.Form mdiParent;

        /// <summary>
        /// Leaves currentModule null; the methods that read it then skip the menu updates and use
        /// empty program and image directories.
        /// </summary>
        public IAddEditItemController()
        {
        }

        /// <summary>
        /// Binds the controller to the module whose menus and configured program directory it uses.
        /// </summary>
        public IAddEditItemController(easyModule currentmodule)
        {
            currentModule = currentmodule;
        }

        /// <summary>
        /// A null box is ignored, so a form can pass controls it may not have.
        /// </summary>
        public virtual void ClearComboBox(System.Windows.Forms.ComboBox comboBox)
        {
            if (comboBox != null)
            {
                comboBox.Items.Clear();
            }

        }

        /// <summary>
        /// Lists the live items of one category. For categoryID 7 the filter compares the category
        /// ID field, converted to Int32, with 7 and the deleted field, converted to Boolean, with
        /// false. The string overload then adds the matching items to the box without clearing it,
        /// and the same box is returned.
        /// </summary>
        public virtual System.Windows.Forms.ComboBox LoadComboBox(System.Windows.Forms.ComboBox comboBox, int categoryID)
        {
            CategoryItems categoryItems = new CategoryItems();
            string rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + " and " +
                "Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
            LoadComboBox(comboBox, rowFilter);
            categoryItems = null;

            return comboBox;

        }

        /// <summary>
        /// Fills the box from the cached category items through a view that applies rowFilter and
        /// sorts by name. It formats each name for display and selects the one whose ID equals
        /// parentID; items already in the box stay, so clear it first to avoid repeats.
        /// </summary>
        public virtual void LoadComboBox(System.Windows.Forms.ComboBox comboBox, string rowFilter)
        {
            int comboBoxIndex = 0;
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems categoryItems = new QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.CategoryItems();

            string tableName;
            string fieldName_NAME;
            System.Data.DataView dataView;
            int i;
            int currentCategoryItemID;
            // Loads all category items once; later calls filter the same cached table.
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.Load();
            }

            tableName = categoryItems.TABLE_NAME;
            fieldName_NAME = categoryItems.FIELD_CATEGORYITEMNAME;
            // CurrentRows keeps the current version of unchanged, added and modified rows and
            // leaves out rows deleted from the DataTable; the deleted flag column is handled by
            // rowFilter.
            dataView = new System.Data.DataView(categoryItemsDataTable, rowFilter, fieldName_NAME, System.Data.DataViewRowState.CurrentRows);
            if (dataView != null)
            {
                for (i = 0; i < dataView.Count; i++)
                {
                    if (comboBox != null)
                    {
                        comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[categoryItems.FIELD_CATEGORYITEMNAME].ToString()));

                        // The ID is read through its string form, so a row whose ID is empty or
                        // not numeric makes Convert.ToInt32 throw here.
                        currentCategoryItemID = System.Convert.ToInt32(dataView[i].Row[categoryItems.FIELD_CATEGORYITEMID].ToString());
                        if (currentCategoryItemID == parentID)
                        {
                            // Count - 1 is the position the item just took; if parentID matches
                            // the third row added to a box that started empty, comboBoxIndex
                            // becomes 2.
                            comboBoxIndex = comboBox.Items.Count - 1;
                        }
                    }
                }
            }
            dataView = null;
            if (comboBox != null)
            {
                comboBox.Sorted = true;
                // Guards the empty case: with no items Count is 0, so 0 < 0 fails and no selection
                // is set; otherwise the matched item or the first one is selected.
                if (comboBoxIndex < comboBox.Items.Count)
                {
                    comboBox.SelectedIndex = comboBoxIndex;
                }
            }

            categoryItems = null;
            commonFormatFunctions = null;
        }

        /// <summary>
        /// Has no null checks, so comboBox and dataView must be supplied, and nameFieldName must
        /// name a column of the view's table or the row indexer throws.
        /// </summary>
        public virtual void LoadComboBox(System.Windows.Forms.ComboBox comboBox, System.Data.DataView dataView, string nameFieldName)
        {
            // Rebuilds the shared formatter if the field was set to null.
            if (commonFormatFunctions == null)
            {
                commonFormatFunctions = new CommonFormatFunctions();
            }

            for (int i = 0; i < dataView.Count; i++)
            {
                comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[nameFieldName].ToString()));
            }
            // Only the local parameter is cleared; the caller's view is not affected.
            dataView = null;
            comboBox.Sorted = true;
        }

        /// <summary>
        /// Unless overridden, this method and the other load methods down to
        /// LoadSewingPatternSizesComboBox add nothing to the box. They return either the box, null
        /// or nothing, so callers of the null-returning ones get null back.
        /// </summary>
        public virtual System.Windows.Forms.ComboBox LoadSewingPatternComboBox(System.Windows.Forms.ComboBox comboBox)
        {
            return null;
        }

        public virtual System.Windows.Forms.ComboBox LoadSewingPatternComboBox(System.Windows.Forms.ComboBox comboBox, int lineID)
        {
            return comboBox;
        }

        public virtual System.Windows.Forms.ComboBox LoadSewingPatternComboBox(System.Windows.Forms.ComboBox comboBox, int lineID, bool showDeleted)
        {
            return null;
        }

        public virtual System.Windows.Forms.ComboBox LoadSewingPatternManufacturerComboBox(System.Windows.Forms.ComboBox comboBox)
        {
            return comboBox;
        }

        public virtual System.Windows.Forms.ComboBox LoadParentLineComboBox(System.Windows.Forms.ComboBox comboBox)
        {
            return comboBox;
        }

        public virtual System.Windows.Forms.ComboBox LoadSewingPatternLineComboBox(System.Windows.Forms.ComboBox comboBox)
        {
            return comboBox;
        }

        public virtual System.Windows.Forms.ComboBox LoadSewingPatternLineComboBox(System.Windows.Forms.ComboBox comboBox, int manufacturerID)
        {
            return comboBox;
        }

        public virtual System.Windows.Forms.ComboBox LoadSewingPatternColorFamilyComboBox(System.Windows.Forms.ComboBox comboBoxSewingPatternColorFamily)
        {
            return comboBoxSewingPatternColorFamily;
        }

        public virtual System.Windows.Forms.ComboBox LoadSewingPatternRatingComboBox(System.Windows.Forms.ComboBox comboBoxSewingPatternRating)
        {
            return comboBoxSewingPatternRating;
        }

        public virtual void LoadCategoryParentComboBox(System.Windows.Forms.ComboBox comboBoxParent)
        {
        }

        public virtual void LoadCategoryItemParentComboBox(System.Windows.Forms.ComboBox comboBoxParent)
        {
        }

        public virtual void LoadColumnAlignmentComboBox(System.Windows.Forms.ComboBox comboBoxParent)
        {
        }

        public virtual System.Windows.Forms.ComboBox LoadSewingPatternSizesComboBox(System.Windows.Forms.ComboBox comboBox)
        {
            return null;
        }

        /// <summary>
        /// Uses the cached ratings table, loading it on first use, and builds the list through the
        /// overload, which stores that same table back in the field.
        /// </summary>
        public virtual System.Windows.Forms.ImageList LoadRatingsImageList()
        {
            Ratings ratings = new Ratings();

            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.Load();
            }
            System.Windows.Forms.ImageList imageList = LoadRatingsImageList(ratingsDataTable);
            ratings = null;

            return imageList;
        }

        /// <summary>
        /// Builds one image per live rating, highest rating value first. An embedded image wins;
        /// failing that, a file name starting with "/" is loaded from under the program directory;
        /// otherwise a clear pixel placeholder from the images directory is used. The list's
        /// ImageSize grows when a scaled size is larger than the current one.
        /// </summary>
        public virtual System.Windows.Forms.ImageList LoadRatingsImageList(System.Data.DataTable dataTable)
        {
            System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
            Ratings ratings;
            string tableName;
            string sortField;
            string rowFilter;
            System.Data.DataView dataView;
            string currentImageFileName;
            string embeddedImage;

            string embeddedImageDirectory;
            string imagesDirectory;
            System.Drawing.Size maxImageSize;
            System.Drawing.Size baseImageSize;
            int i;
            System.Drawing.Image image;

            if (commonFormFunctions == null)
            {
                commonFormFunctions = new CommonFormFunctions();
            }
            ratings = new Ratings();

            // The argument replaces the cached table; passing null forces a fresh Ratings load
            // even when a table was cached.
            ratingsDataTable = dataTable;
            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.Load();
            }
            embeddedImageDirectory = "";
            imagesDirectory = "";
            // Without a module or system config both directories stay empty, which turns off the
            // placeholder and the file images and leaves only embedded images.
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    embeddedImageDirectory = currentModule.systemConfig_System.Directory_Program;
                    imagesDirectory = currentModule.systemConfig_System.Directory_Program + "images/";
                }
            }
            tableName = ratings.TABLE_NAME;
            // Sorting by value descending sets the image order, so when every row yields an image,
            // index 0 holds the image of the highest-rated row.
            sortField = ratings.FIELD_RATINGVALUE + " DESC";
            rowFilter = "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";
            dataView = new System.Data.DataView(ratingsDataTable, rowFilter, sortField, System.Data.DataViewRowState.CurrentRows);
            baseImageSize = new Size(0, 0);

            for (i = 0; i < dataView.Count; i++)
            {
                image = null;
                // The clear pixel is the default image for a row, so a row with no image of its
                // own still takes a slot; FromFile throws if the file is missing from the images
                // directory.
                if (!string.IsNullOrEmpty(imagesDirectory))
                {
                    image = System.Drawing.Image.FromFile(imagesDirectory + "clearpixel.gif");
                }
                embeddedImage = dataView[i].Row[ratings.FIELD_RATINGEMBEDDEDIMAGE].ToString();
                currentImageFileName = replacePathCharacters(dataView[i].Row[ratings.FIELD_RATINGIMAGEFILENAME].ToString());
                // An embedded image takes precedence over a file name; the placeholder is disposed
                // before it is replaced so that the file opened by FromFile is released.
                if (embeddedImage != "")
                {
                    if (image != null)
                    {
                        image.Dispose();
                    }
                    image = commonFormFunctions.GetDecodedImage(embeddedImage);
                }
                else if (currentImageFileName.Trim() != "")
                {
                    string filepath;
                    filepath = "";
                    // Only names starting with "/" are loaded from disk; any other non-blank name
                    // leaves the placeholder in place.
                    if (currentImageFileName.StartsWith("/"))
                    {
                        //The path usually needs to be in the program directory (e.g. \Program Files\easyDocumentor 2006 Professional\)
                        //but the variable does not, so the last backslash has to be removed.
                        if (!string.IsNullOrEmpty(embeddedImageDirectory))
                        {
                            // Drops the last character of the program directory, so "C:\App\" plus
                            // "/img/star.gif" gives "C:\App/img/star.gif".
                            filepath = embeddedImageDirectory.Substring(0, embeddedImageDirectory.Length - 1);
                        }
                    }
                    if (!string.IsNullOrEmpty(filepath))
                    {
                        if (image != null)
                        {
                            image.Dispose();
                        }
                        image = System.Drawing.Image.FromFile(filepath + currentImageFileName);
                    }
                }
                // When the images directory is unknown and the row has neither an embedded image
                // nor a loadable file, nothing is added, so list positions stop lining up with
                // rating rows.
                if (image != null)
                {
                    imageList.Images.Add(image);
                    maxImageSize = imageList.ImageSize;
                    baseImageSize = image.Size;
                    // Runs only for an image taller than the list's current height, which starts
                    // at 16 pixels; the image is added unscaled, and only the computed size feeds
                    // ImageSize.
                    if (imageList.ImageSize.Height < image.Size.Height)
                    {
                        int maxHeight = 16;
                        int newWidth = image.Size.Width;
                        int newHeight = image.Size.Height;
                        decimal resizeRatio = (decimal).1;
                        if (newHeight > maxHeight)
                        {
                            // Worked case: a 100 by 20 image gives ratio 16/20 = 0.8, so newHeight
                            // is 16 and newWidth is 80. The width 80 exceeds the current 16, so
                            // ImageSize becomes 80 by 16, and the list then draws every image at
                            // that size.
                            resizeRatio = (decimal)maxHeight / (decimal)newHeight;
                            newHeight = (int)(newHeight * resizeRatio);
                            newWidth = (int)(newWidth * resizeRatio);
                        }
                        else if (newWidth > maxHeight)
                        {
                            // Reached when the height is already 16 or less but the width is
                            // larger; the width is brought to 16 and the height is scaled by the
                            // same ratio. When neither branch runs, the 0.1 ratio is not applied
                            // and the image's own size is used.
                            resizeRatio = (decimal)maxHeight / (decimal)newWidth;
                            newWidth = (int)(newWidth * resizeRatio);
                            newHeight = (int)(newHeight * resizeRatio);
                        }

                        System.Drawing.Size newImageSize = new Size(newWidth, newHeight);


                        // ImageSize changes only when the new size is larger in height or in
                        // width.
                        if (newImageSize.Height > maxImageSize.Height || newImageSize.Width > maxImageSize.Width)
                        {
                            maxImageSize = newImageSize;
                        }
                        imageList.ImageSize = maxImageSize;

                    }
                }
            }

            dataView = null;
            ratings = null;

            return imageList;
        }

        /// <summary>
        /// Applies three replacements in order, each to the previous result: backslash-slash,
        /// double slash and double backslash each become one backslash, so "img//star.gif" becomes
        /// "img\star.gif". A single leading slash survives, which the "/" check in
        /// LoadRatingsImageList depends on; a leading double slash becomes a backslash and so fails
        /// that check.
        /// </summary>
        private string replacePathCharacters(string filePath)
        {
            string currentValue;
            currentValue = filePath;
            currentValue = currentValue.Replace("\\/", "\\");
            currentValue = currentValue.Replace("//", "\\");
            currentValue = currentValue.Replace("\\\\", "\\");

            return currentValue;
        }

        /// <summary>
        /// Removes the first item until none remain; a null box is ignored.
        /// </summary>
        public virtual void ClearListBox(System.Windows.Forms.ListBox listBox)
        {
            if (listBox != null)
            {
                while (listBox.Items.Count > 0)
                {
                    listBox.Items.Remove(listBox.Items[0]);
                }
            }
        }

        /// <summary>
        /// Shows the live items of one category, sorted by name, from the cached category items
        /// table, which is loaded on first use; items are added to the box, not replacing what is
        /// there.
        /// </summary>
        public virtual void LoadCategoryItemListBox(System.Windows.Forms.ListBox listBox, int categoryID)
        {
            CategoryItems categoryItems = new CategoryItems();

            string rowFilter;
            string tableName;
            string fieldName_NAME;
            System.Data.DataView dataView;
            rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + " and " +
                "Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.Load();
            }

            tableName = categoryItems.TABLE_NAME;
            fieldName_NAME = categoryItems.FIELD_CATEGORYITEMNAME;
            dataView = new System.Data.DataView(categoryItemsDataTable, rowFilter, fieldName_NAME, System.Data.DataViewRowState.CurrentRows);
            LoadListBox(listBox, dataView, rowFilter, categoryItems.FIELD_CATEGORYITEMNAME);
            dataView = null;

            categoryItems = null;
        }

        /// <summary>
        /// Shows the live keywords sorted by name; the cached keywords are those of the
        /// currentModuleID in force at first load.
        /// </summary>
        public virtual void LoadKeywordListBox(System.Windows.Forms.ListBox listBox)
        {
            Keywords keywords = new Keywords();

            string rowFilter;
            string tableName;
            string fieldName_NAME;
            System.Data.DataView dataView;
            rowFilter = "Convert(" + keywords.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";
            if (keywordsDataTable == null)
            {
                keywordsDataTable = keywords.LoadByModule(currentModuleID);
            }

            tableName = keywords.TABLE_NAME;
            fieldName_NAME = keywords.FIELD_KEYWORDNAME;
            dataView = new System.Data.DataView(keywordsDataTable, rowFilter, fieldName_NAME, System.Data.DataViewRowState.CurrentRows);
            LoadListBox(listBox, dataView, rowFilter, keywords.FIELD_KEYWORDNAME);
            dataView = null;
            keywords = null;
        }

        /// <summary>
        /// Adds each row's value, formatted for display, in view order, then turns on Sorted so the
        /// box keeps its own order; a null box does nothing and a null view adds nothing.
        /// </summary>
        public virtual void LoadListBox(System.Windows.Forms.ListBox listBox, System.Data.DataView dataView, string rowFilter, string fieldName_NAME)
        {
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            int i;
            if (listBox != null)
            {
                if (dataView != null)
                {
                    for (i = 0; i < dataView.Count; i++)
                    {
                        listBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[fieldName_NAME].ToString()));
                    }
                }
                listBox.Sorted = true;
            }
            commonFormatFunctions = null;
        }

        public virtual void LoadSewingPatternCategoryItemsListBox(System.Windows.Forms.ListBox listBoxSewingPatternCategoryItems)
        {
        }

        public virtual void LoadSewingPatternCategoryItemsListBox(System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternCategoryItems)
        {
        }

        public virtual void SetCategoryItemsData()
        {
        }

        public virtual void SetCategoryItemsData(System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternCategoryItems)
        {
        }

        public virtual void LoadSewingPatternKeywordsListBox(System.Windows.Forms.ListBox listBoxSewingPatternKeywords)
        {
        }

        public virtual void LoadSewingPatternKeywordsListBox(System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternKeywords)
        {
        }

        public virtual void SetKeywordsData(System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternKeywords)
        {
        }

        public virtual void LoadSewingPatternsListBox(System.Windows.Forms.ListBox listBoxSewingPatterns)
        {
        }

        /// <summary>
        /// Checks for a live item of the same name in the given category by searching the cached
        /// category items table, which is loaded on first use; returns false when no table is
        /// available.
        /// </summary>
        public bool IsDuplicateName(int categoryID, string categoryName)
        {
            bool isDuplicate = false;

            CategoryItems categoryItems = new CategoryItems();
            string rowFilter;
            System.Data.DataRow[] duplicateNameDataRows;
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.Load();
            }
            // Single quotes are doubled for the filter syntax and null counts as an empty name, so
            // "Kid's" in category 3 filters on the name 'Kid''s'; here the deleted flag is
            // compared without Convert.
            rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + " and " + categoryItems.FIELD_CATEGORYITEMNAME + " = '" + (categoryName ?? "").Replace("'", "''") + "' and " + categoryItems.FIELD_CATEGORYITEMISDELETED + "=false";
            if (categoryItemsDataTable != null)
            {
                // Select compares names by the table's CaseSensitive setting, so whether "Dress"
                // matches "dress" depends on that table.
                duplicateNameDataRows = categoryItemsDataTable.Select(rowFilter);
                if (duplicateNameDataRows != null)
                {
                    if (duplicateNameDataRows.Length > 0)
                    {
                        isDuplicate = true;
                    }
                    else
                    {
                        isDuplicate = false;
                    }
                }
            }

            categoryItems = null;

            return isDuplicate;
        }

        /// <summary>
        /// The base version reports no duplicate.
        /// </summary>
        public virtual bool IsDuplicateName(string newName)
        {
            return false;
        }

        /// <summary>
        /// Loads the default data as read from the correct tables
        /// in the current database.
        /// </summary>
        public virtual bool LoadSewingPatternData(int id)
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

        /// <summary>
        /// Saves the data, using the data as read from the correct tables
        /// in the current database.
        /// </summary>
        /// <returns>True is data was saved, false otherwise.</returns>
        public virtual bool Save(string sewingPatternName, decimal amount, string sewingSizeName, string ratingName,
            string description,
            System.Windows.Forms.CheckedListBox categoryItemsCheckedListBox, System.Windows.Forms.CheckedListBox keywordCheckedListBox,
            System.Windows.Forms.ComboBox comboBoxSewingPattern, System.Windows.Forms.ComboBox comboBoxSewingPatternSize, System.Windows.Forms.ComboBox comboBoxSewingPatternRating)
        {
            return false;
        }

        public virtual bool Save(string sewingPatternName, decimal amount, string sewingSizeName, string ratingName,
            int mylistid,
            string description,
            System.Windows.Forms.CheckedListBox categoryItemsCheckedListBox, System.Windows.Forms.CheckedListBox keywordCheckedListBox,
            System.Windows.Forms.ComboBox comboBoxSewingPattern, System.Windows.Forms.ComboBox comboBoxSewingPatternSize, System.Windows.Forms.ComboBox comboBoxSewingPatternRating)
        {
            return false;
        }

        /// <summary>
        /// Saves the data, using the data as read from the correct tables
        /// in the current database.
        /// </summary>
        /// <returns>True is data was saved, false otherwise.</returns>
        public bool SaveCategoryItem(string parentName, string name, string description, string imageFileName, string embeddedImage)
        {
            bool retVal = false;
            // Category items saved here go under the category named "SewingPatterns"; if none is
            // found the ID is 0.
            int categoryID = GetCategoryID("SewingPatterns");

            CategoryItems categoryItems = new CategoryItems();
            int parentid = 0;
            // The parent is looked up by name with categoryID as the category ID. If no parent
            // matches, parentid is 0.
            parentid = GetCategoryItemID(categoryID, parentName);
            // The new row is passed the cached table, which is loaded here if no earlier lookup
            // has loaded it.
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.Load();
            }
            retVal = categoryItems.Add(categoryItemsDataTable, categoryID, name, description, parentid, DateTime.Now, imageFileName, embeddedImage);
            retVal = categoryItems.Save();
            categoryItems = null;

            return retVal;
        }

        /// <summary>
        /// Saves the data, using the data as read from the correct tables
        /// in the current database.
        /// </summary>
        /// <returns>True is data was saved, false otherwise.</returns>
        public bool SaveKeyword(string name)
        {
            bool retVal = false;

            Keywords keywords = new Keywords();

            // The keyword goes into the table of the current module, loaded here on first use; the
            // method returns the result of Save.
            if (keywordsDataTable == null)
            {
                keywordsDataTable = keywords.LoadByModule(currentModuleID);
            }
            retVal = keywords.Add(keywordsDataTable, currentModuleID, name);
            retVal = keywords.Save();
            keywords = null;

            return retVal;
        }

        /// <summary>
        /// Gets the delete message for the sewingPattern being deleted.
        /// </summary>
        /// <param name="sewingPatternName">The name of the sewingPattern being deleted.</param>
        /// <returns>A User alert message about the sewingPattern being deleted.</returns>
        public virtual string GetDeleteMessage(string sewingPatternName)
        {
            // With "Apron" the text is "Are you sure you want to delete the Apron sewingPattern?";
            // the name is inserted as given, with no formatting.
            string deleteMessage = "Are you sure you want to delete the " + sewingPatternName + " sewingPattern?";

            return deleteMessage;
        }

        /// <summary>
        /// Finds a category by name in the cached categories table, loading it on first use; 0
        /// means no match, and callers such as SaveModuleItemCategoryItems pass that 0 on.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            int categoryID = 0;

            Categories categories = new Categories();
            System.Data.DataRow dataRow;

            if (categoriesDataTable == null)
            {
                categoriesDataTable = categories.Load();
            }
            dataRow = categories.Find(categoriesDataTable, categoryName);

            if (dataRow != null)
            {
                categoryID = System.Convert.ToInt32(dataRow[categories.FIELD_CATEGORYID].ToString());
            }
            categories = null;

            return categoryID;
        }

        /// <summary>
        /// Returns the category name formatted for display, or an empty string when the ID is not
        /// found.
        /// </summary>
        public string GetCategoryName(int categoryID)
        {
            string name = "";

            Categories categories = new Categories();
            System.Data.DataRow dataRow;

            if (categoriesDataTable == null)
            {
                categoriesDataTable = categories.Load();
            }
            dataRow = categories.Find(categoriesDataTable, categoryID);

            if (dataRow != null)
            {
                name = FormatStringForDisplay(dataRow[categories.FIELD_CATEGORYNAME].ToString());
            }
            categories = null;

            return name;
        }

        /// <summary>
        /// Searches the whole cached table rather than one category; returns 0 when nothing
        /// matches.
        /// </summary>
        public int GetCategoryItemID(string categoryItemName)
        {
            int categoryItemID = 0;

            CategoryItems categoryItems = new CategoryItems();
            System.Data.DataRow dataRow;

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.Load();
            }
            dataRow = categoryItems.Find(categoryItemsDataTable, categoryItemName);

            if (dataRow != null)
            {
                categoryItemID = System.Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
            }
            categoryItems = null;

            return categoryItemID;
        }

        /// <summary>
        /// Uses the cached table when it is set, and then categoryID has no effect. Otherwise it
        /// searches only that category's items and does not store them in the cache.
        /// </summary>
        public int GetCategoryItemID(int categoryID, string categoryItemName)
        {
            int categoryItemID = 0;

            CategoryItems categoryItems = new CategoryItems();
            System.Data.DataRow dataRow;

            System.Data.DataTable searchDataTable = categoryItemsDataTable;
            if (searchDataTable == null)
            {
                searchDataTable = categoryItems.LoadByCategory(categoryID);
            }
            dataRow = categoryItems.Find(searchDataTable, categoryItemName);

            if (dataRow != null)
            {
                categoryItemID = System.Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
            }
            categoryItems = null;

            return categoryItemID;
        }

        /// <summary>
        /// Returns the formatted name or an empty string; GetSewingPatternSizeName relies on this
        /// for size IDs.
        /// </summary>
        public string GetCategoryItemName(int categoryItemID)
        {
            string name = "";

            CategoryItems categoryItems = new CategoryItems();
            System.Data.DataRow dataRow;

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.Load();
            }
            dataRow = categoryItems.Find(categoryItemsDataTable, categoryItemID);

            if (dataRow != null)
            {
                name = FormatStringForDisplay(dataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString());
            }
            categoryItems = null;

            return name;
        }

        /// <summary>
        /// Brings the links between the current item and the category items in line with the
        /// checked list box, changing only the rows that differ and saving once at the end.
        /// </summary>
        public virtual bool SaveModuleItemCategoryItems(string categoryName, System.Windows.Forms.CheckedListBox categoryItemsCheckedListBox)
        {
            bool retVal = false;
            bool original_IsDeleted = false;
            int original_ID = 0;

            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            // Loads the link rows of this one item, so currentModuleID and currentID must name the
            // item being saved.
            System.Data.DataTable dataTable = moduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);

            int categoryID = GetCategoryID(categoryName);
            CategoryItems categoryItems = new CategoryItems();
            // This local table of the category's items hides the cached field of the same name,
            // which stays untouched.
            System.Data.DataTable categoryItemsDataTable = categoryItems.LoadByCategory(categoryID);

            if (categoryItemsCheckedListBox != null)
            {
                for (int i = 0; i < categoryItemsCheckedListBox.Items.Count; i++)
                {
                    // Reset for each row so that a deleted flag read on an earlier row does not
                    // carry over.
                    original_IsDeleted = false;

                    //Find out if the CategoryItem is checked.
                    bool isChecked = categoryItemsCheckedListBox.GetItemChecked(i);

                    //Find the ID of the category item.
                    int categoryItemID = 0;

                    // Items are matched by their displayed text; a text with no matching row
                    // leaves the ID at 0, and such rows change nothing.
                    System.Data.DataRow dataRow = categoryItems.Find(categoryItemsCheckedListBox.Items[i].ToString());
                    if (dataRow != null)
                    {
                        categoryItemID = System.Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
                    }
                    //Find out if the category item is already a part of this sewing pattern by searching through the ModuleItemCategoryItems table.
                    bool found = false;
                    System.Data.DataRow moduleItemDataRow = null;
                    if (categoryItemID != 0)
                    {
                        moduleItemDataRow = moduleItemCategoryItems.Find(currentModuleID, currentID, categoryItemID);
                        if (moduleItemDataRow != null)
                        {
                            found = true;
                            original_ID = System.Convert.ToInt32(moduleItemDataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMID].ToString());
                            original_IsDeleted = System.Convert.ToBoolean(moduleItemDataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());
                        }
                    }
                    //If the item is checked and it's not already there, add it.
                    if (isChecked == true && found == false && categoryItemID != 0)
                    {
                        // Checked and not linked adds a link; checked and linked but flagged
                        // deleted restores it; unchecked and linked removes it unless it is
                        // already removed; every other case leaves the row as it is. For example,
                        // unchecking an item that was linked and live leads to Remove.
                        moduleItemCategoryItems.Add(dataTable, categoryItemID, currentModuleID, currentID);
                    }
                    else if ((isChecked == true) && (found != false) && (original_IsDeleted == true))
                    {
                        moduleItemCategoryItems.Unremove(dataTable, original_ID);
                    }
                    //If the item is unchecked and it's there, delete it.
                    else if (((isChecked == false) && (found == true)))
                    {
                        if (original_IsDeleted == false)
                        {
                            moduleItemCategoryItems.Remove(dataTable, original_ID);
                        }
                    }
                }
            }
            // All adds, restores and removes are written by this one Save, whose result is
            // returned.
            retVal = moduleItemCategoryItems.Save();
            moduleItemCategoryItems = null;

            return retVal;
        }

        /// <summary>
        /// Looks the name up in the module's cached keywords, loaded on first use, then requires an
        /// exact name match through the row overload.
        /// </summary>
        public int GetKeywordID(string keywordName)
        {
            int keywordID = 0;

            Keywords keywords = new Keywords();
            if (keywordsDataTable == null)
            {
                keywordsDataTable = keywords.LoadByModule(currentModuleID);
            }
            System.Data.DataRow dataRow = keywords.Find(keywordsDataTable, keywordName);
            keywordID = GetKeywordID(dataRow, keywordName);
            keywords = null;

            return keywordID;
        }

        /// <summary>
        /// Returns the row's ID only when its stored name equals keywordName under case-sensitive
        /// ordinal comparison; a null row or any difference gives 0.
        /// </summary>
        public int GetKeywordID(System.Data.DataRow dataRow, string keywordName)
        {
            int keywordID = 0;

            Keywords keywords = new Keywords();
            string oldKeywordName;

            if (dataRow != null)
            {
                oldKeywordName = dataRow[keywords.FIELD_KEYWORDNAME].ToString();
                // For example, a row stored as "Vintage" and a request for "vintage" give 0 even
                // when Find returned that row.
                if (oldKeywordName == keywordName)
                {
                    keywordID = System.Convert.ToInt32(dataRow[keywords.FIELD_KEYWORDID].ToString());
                }
            }
            keywords = null;

            return keywordID;
        }

        /// <summary>
        /// Returns the keyword name formatted for display, or an empty string when the ID is not in
        /// the cached keywords.
        /// </summary>
        public string GetKeywordName(int keywordID)
        {
            string name = "";

            Keywords keywords = new Keywords();
            System.Data.DataRow dataRow;

            if (keywordsDataTable == null)
            {
                keywordsDataTable = keywords.LoadByModule(currentModuleID);
            }
            dataRow = keywords.Find(keywordsDataTable, keywordID);

            if (dataRow != null)
            {
                name = FormatStringForDisplay(dataRow[keywords.FIELD_KEYWORDNAME].ToString());
            }
            keywords = null;

            return name;
        }

        /// <summary>
        /// Works like SaveModuleItemCategoryItems but for keywords: it loads the link rows of the
        /// whole module and uses the first row Find returns for this item and keyword.
        /// </summary>
        public virtual bool SaveModuleItemKeywords(System.Windows.Forms.CheckedListBox keywordsCheckedListBox)
        {
            bool retVal = false;
            bool original_IsDeleted = false;
            int original_ID = 0;

            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            System.Data.DataTable dataTable = moduleItemKeywords.LoadByModule(currentModuleID);

            Keywords keywords = new Keywords();
            // This local table hides the keywordsDataTable field, which this method leaves as it
            // was.
            System.Data.DataTable keywordsDataTable = keywords.LoadByModule(currentModuleID);

            if (keywordsCheckedListBox != null)
            {
                for (int i = 0; i < keywordsCheckedListBox.Items.Count; i++)
                {
                    //Find out if the Keyword is checked.
                    bool isChecked = keywordsCheckedListBox.GetItemChecked(i);

                    //Find the ID of the Keyword.
                    int keywordID = 0;

                    System.Data.DataRow dataRow = keywords.Find(keywordsCheckedListBox.Items[i].ToString());
                    if (dataRow != null)
                    {
                        keywordID = System.Convert.ToInt32(dataRow[keywords.FIELD_KEYWORDID].ToString());
                    }
                    //Find out if the Keyword is already a part of this sewing pattern by searching through the ModuleItemKeywords table.
                    bool found = false;
                    System.Data.DataRow[] dataRows = null;
                    if (keywordID != 0)
                    {
                        dataRows = moduleItemKeywords.Find(currentModuleID, currentID, keywordID);
                        if (dataRows != null && dataRows.Length > 0)
                        {
                            found = true;
                            // Only the first matching link row is used; the deleted flag read here
                            // decides between restoring and removing.
                            original_ID = System.Convert.ToInt32(dataRows[0][moduleItemKeywords.FIELD_MODULEITEMKEYWORDID].ToString());
                            original_IsDeleted = System.Convert.ToBoolean(dataRows[0][moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED].ToString());
                        }
                    }
                    //If the item is checked and it's not already there, add it.
                    if (isChecked == true && found == false && keywordID != 0)
                    {
                        moduleItemKeywords.Add(dataTable, keywordID, currentModuleID, currentID);
                    }
                    else if ((isChecked == true) && (found != false) && (original_IsDeleted == true))
                    {
                        moduleItemKeywords.Unremove(dataTable, original_ID);
                    }
                    //If the item is unchecked and it's there, delete it.
                    else if (((isChecked == false) && (found == true)))
                    {
                        if (original_IsDeleted == false)
                        {
                            moduleItemKeywords.Remove(dataTable, original_ID);
                        }
                    }
                }
            }
            moduleItemKeywords.Save();
            moduleItemKeywords = null;
            retVal = true;

            return retVal;
        }

        public int GetRatingID(string ratingName)
        {
            int ratingID = 0;

            Ratings ratings = new Ratings();
            System.Data.DataRow dataRow;

            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.Load();
            }
            // The rating is found among those not deleted, the ones the list shows: a deleted rating of the
            // same name came first.
            dataRow = ratings.Find(new System.Data.DataView(ratingsDataTable, "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false", "", System.Data.DataViewRowState.CurrentRows).ToTable(), ratingName);

            // The row comes from a copy made by ToTable, so only its values are read; changes to
            // it would not reach ratingsDataTable.
            if (dataRow != null)
            {
                ratingID = System.Convert.ToInt32(dataRow[ratings.FIELD_RATINGID].ToString());
            }
            ratings = null;

            return ratingID;
        }

        /// <summary>
        /// Passes the full ratings table, deleted ratings included, to the search.
        /// </summary>
        public string GetRatingName(int ratingID)
        {
            string name = "";

            Ratings ratings = new Ratings();
            System.Data.DataRow dataRow;

            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.Load();
            }
            dataRow = ratings.Find(ratingsDataTable, ratingID);

            if (dataRow != null)
            {
                name = FormatStringForDisplay(dataRow[ratings.FIELD_RATINGNAME].ToString());
            }
            ratings = null;

            return name;
        }

        /// <summary>
        /// Returns 0 when the name is not found; the manufacturers table is cached on first use.
        /// </summary>
        public int GetManufacturerID(string manufacturerName)
        {
            int manufacturerID = 0;

            Manufacturers manufacturers = new Manufacturers();
            System.Data.DataRow dataRow;

            if (manufacturersDataTable == null)
            {
                manufacturersDataTable = manufacturers.Load();
            }
            dataRow = manufacturers.Find(manufacturersDataTable, manufacturerName);

            if (dataRow != null)
            {
                manufacturerID = System.Convert.ToInt32(dataRow[manufacturers.FIELD_MANUFACTURERID].ToString());
            }
            manufacturers = null;

            return manufacturerID;
        }

        /// <summary>
        /// Returns the formatted name, or an empty string when the ID is not found.
        /// </summary>
        public string GetManufacturerName(int manufacturerID)
        {
            string name = "";

            Manufacturers manufacturers = new Manufacturers();
            System.Data.DataRow dataRow;

            if (manufacturersDataTable == null)
            {
                manufacturersDataTable = manufacturers.Load();
            }
            dataRow = manufacturers.Find(manufacturersDataTable, manufacturerID);

            if (dataRow != null)
            {
                name = FormatStringForDisplay(dataRow[manufacturers.FIELD_MANUFACTURERNAME].ToString());
            }
            manufacturers = null;

            return name;
        }

        /// <summary>
        /// Reads the manufacturer ID stored on the pattern row; returns 0 if the pattern is not
        /// found, and the stored value must be numeric or Convert throws.
        /// </summary>
        public int GetManufacturerFromSewingPattern(int sewingPatternID)
        {
            int manufacturerID = 0;
            SewingPatterns sewingPatterns = new SewingPatterns();
            System.Data.DataRow dataRow;

            if (sewingPatternsDataTable == null)
            {
                sewingPatternsDataTable = sewingPatterns.Load();
            }
            dataRow = sewingPatterns.Find(sewingPatternsDataTable, sewingPatternID);

            if (dataRow != null)
            {
                manufacturerID = System.Convert.ToInt32(dataRow[sewingPatterns.FIELD_SEWINGPATTERNMANUFACTURERID].ToString());
            }
            sewingPatterns = null;

            return manufacturerID;
        }

        /// <summary>
        /// Returns 0 when no live sewing pattern has the name; a deleted one of the same name is
        /// passed over.
        /// </summary>
        public int GetSewingPatternID(string sewingPatternName)
        {
            int sewingPatternID = 0;

            SewingPatterns sewingPatterns = new SewingPatterns();
            System.Data.DataRow dataRow;

            if (sewingPatternsDataTable == null)
            {
                sewingPatternsDataTable = sewingPatterns.Load();
            }
            dataRow = sewingPatterns.Find(new DataView(sewingPatternsDataTable, "Convert(" + sewingPatterns.FIELD_SEWINGPATTERNISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), sewingPatternName);

            // As in GetRatingID, the row belongs to a filtered copy, so only its ID is read.
            if (dataRow != null)
            {
                sewingPatternID = System.Convert.ToInt32(dataRow[sewingPatterns.FIELD_SEWINGPATTERNID].ToString());
            }
            sewingPatterns = null;

            return sewingPatternID;
        }

        /// <summary>
        /// Passes the full pattern table, deleted rows included, to the search.
        /// </summary>
        public string GetSewingPatternName(int sewingPatternID)
        {
            string name = "";

            SewingPatterns sewingPatterns = new SewingPatterns();
            System.Data.DataRow dataRow;

            if (sewingPatternsDataTable == null)
            {
                sewingPatternsDataTable = sewingPatterns.Load();
            }
            dataRow = sewingPatterns.Find(sewingPatternsDataTable, sewingPatternID);

            if (dataRow != null)
            {
                name = FormatStringForDisplay(dataRow[sewingPatterns.FIELD_SEWINGPATTERNNAME].ToString());
            }
            sewingPatterns = null;

            return name;
        }

        /// <summary>
        /// Returns null when the pattern is not found or has neither an embedded image nor a file
        /// name.
        /// </summary>
        public Image GetSewingPatternImage(int sewingPatternID)
        {
            QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns sewingPatterns = new SewingPatterns();
            System.Data.DataRow dataRow;
            Image image = null;

            if (sewingPatternsDataTable == null)
            {
                sewingPatternsDataTable = sewingPatterns.Load();
            }
            dataRow = sewingPatterns.Find(sewingPatternsDataTable, sewingPatternID);

            if (dataRow != null)
            {
                // Follows the same embedded-first rule as GetImage, including its handling of file
                // names that start with "/".
                image = GetImage(dataRow[sewingPatterns.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString(), dataRow[sewingPatterns.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString());
            }
            sewingPatterns = null;

            return image;
        }

        /// <summary>
        /// Sizes are category items of the category named "SEWINGPATTERNSIZES", so a size ID is a
        /// category item ID and 0 means not found.
        /// </summary>
        public int GetSewingPatternSizeID(string sewingSizeName)
        {
            int sewingSizeID = 0;

            int sewingCategoryID = GetCategoryID("SEWINGPATTERNSIZES");
            // When the category item cache is set, this search uses that cached table rather than
            // the size category alone.
            sewingSizeID = GetCategoryItemID(sewingCategoryID, sewingSizeName);

            return sewingSizeID;
        }

        /// <summary>
        /// Delegates to GetCategoryItemName, so the name comes back formatted for display.
        /// </summary>
        public string GetSewingPatternSizeName(int sewingSizeID)
        {
            string name = "";

            name = GetCategoryItemName(sewingSizeID);

            return name;
        }

        /// <summary>
        /// Returns an empty string when there is no module or system config; otherwise the
        /// directory is returned as configured.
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
        /// Appends "images/" to the program directory, so "C:\App\" gives "C:\App\images/"; returns
        /// an empty string without a module or config.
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
        /// Uses the controller's IsDirty flag, while the overload takes the flag from the caller;
        /// both set File, Edit and Tools in that order.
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

        public virtual void EnableMenuItems_File(bool isdirty)
        {
            bool save = true;
            // Save is always on, while Save As follows the dirty flag.
            bool saveAs = isdirty;
            bool refresh = true;
            bool print = true;
            bool printPreview = true;
            bool printSetup = true;
            bool sendTo = true;
            bool sendMail = true;
            bool properties = true;

            if (currentModule != null)
            {
                currentModule.EnableMenuItems_File(save, saveAs, refresh, print, printPreview, printSetup, sendTo, sendMail, properties);
            }
        }

        /// <summary>
        /// Copy chart and the line, page and outline rebuild items are always off here; the rest
        /// start on.
        /// </summary>
        public virtual void EnableMenuItems_Edit()
        {
            bool undo = true;
            bool cut = true;
            bool copy = true;
            bool paste = true;
            bool pasteSpecial = true;
            bool clear = true;
            bool copyChart = false;
            bool selectAll = true;
            bool rebuildLineNumbering = false;
            bool rebuildPageNumbering = false;
            bool find = true;
            bool replace = true;
            bool findInFiles = true;
            bool rebuildOutline = false;

            if (currentModule != null)
            {
                // Replace and find in files turn off when the module reports no eligible open
                // charts; find stays on.
                if (currentModule.findReplaceEligibleOpenCharts() == false)
                {
                    replace = false;
                    findInFiles = false;
                }
                currentModule.EnableMenuItems_Edit(undo, cut, copy, paste, pasteSpecial, clear, copyChart, selectAll, rebuildLineNumbering, rebuildPageNumbering, find, replace, findInFiles, rebuildOutline);
            }
        }

        /// <summary>
        /// Access rights, options, export, import, find duplicates and read-only mode are always
        /// off here; activate, deactivate, defaults, register and add-in are on.
        /// </summary>
        public virtual void EnableMenuItems_Tools()
        {
            // The system table items are set first, then the general tools items through a second
            // EnableMenuItems_Tools overload.
            EnableMenuItems_Tools_SystemTables();
            bool accessRights = false;
            bool options = false;
            bool export = false;
            bool import = false;
            bool findDuplicates = false;
            bool activate = true;
            bool deactivate = true;
            bool defaults = true;
            bool registerAgency = true;
            bool readOnlyMode = false;
            bool addIn = true;

            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(accessRights, options, export, import, findDuplicates, activate, deactivate, defaults, registerAgency, readOnlyMode, addIn);
            }
        }

        public virtual void EnableMenuItems_Tools_SystemTables()
        {
            bool finish = false;
            bool structure = false;
            bool table = false;

            if (currentModule != null)
            {
                // Finish, structure and table are enabled only when the mode number equals
                // mode_Pro.
                if (currentModule.currentModeNumber == mode_Pro)
                {
                    finish = true;
                    structure = true;
                    table = true;
                }
                currentModule.EnableMenuItems_Tools(finish, structure, table);
            }
        }

        /// <summary>
        /// Looks the chart name up through a new ChartTypes instance on each call, with no cache;
        /// returns 0 when not found.
        /// </summary>
        public int GetChartTypeID(string chartName)
        {
            int chartTypeID = 0;

            QuanoLix.easySuite.UpdateDAO.ChartTypes chartTypes = new QuanoLix.easySuite.UpdateDAO.ChartTypes();
            DataRow dataRow = chartTypes.Find(chartName);

            if (dataRow != null)
            {
                chartTypeID = System.Convert.ToInt32(dataRow[chartTypes.FIELD_CHARTTYPEID].ToString());
            }
            chartTypes = null;
            dataRow = null;
            return chartTypeID;
        }

        /// <summary>
        /// Any name other than "add", compared after ToLower, gives Edit, so "ADD" maps to Add
        /// while "", "edit" or "view" map to Edit; a null name throws at ToLower.
        /// </summary>
        public Mode GetMode(string modeName)
        {
            Mode mode = Mode.Add;

            if (modeName.ToLower() == "add")
            {
                mode = Mode.Add;
            }
            else
            {
                mode = Mode.Edit;
            }

            return mode;
        }

        /// <summary>
        /// An embedded image wins; otherwise a non-blank file name is loaded from disk. Returns
        /// null when both are empty.
        /// </summary>
        public Image GetImage(string embeddedImage, string imageFileName)
        {
            Image image = null;

            if (!string.IsNullOrEmpty(embeddedImage))
            {
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                image = commonFormFunctions.GetDecodedImage(embeddedImage);
                commonFormFunctions = null;
            }
            else
            {
                if (!string.IsNullOrEmpty(imageFileName) && imageFileName.Trim() != "")
                {
                    string filepath;
                    filepath = "";
                    // A full path to an existing file (as on Unix) is used as it is.
                    if (imageFileName.StartsWith("/") && !System.IO.File.Exists(imageFileName))
                    {
                        // A name starting with "/" that does not exist as given is taken as
                        // relative to the program directory, so "C:\App\" plus "/img/a.png" gives
                        // "C:\App\/img/a.png". Other names are loaded as given, and FromFile
                        // throws if the file is missing.
                        filepath = GetProgramDirectory();
                    }
                    image = System.Drawing.Image.FromFile(filepath + imageFileName);
                }
            }

            return image;
        }

        /// <summary>
        /// Uses a fresh CommonFormFunctions instance rather than the field.
        /// </summary>
        public virtual Image GetDecodedImage(string embeddedImage)
        {
            Image image = null;

            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            image = commonFormFunctions.GetDecodedImage(embeddedImage);
            commonFormFunctions = null;

            return image;
        }

        /// <summary>
        /// Uses a fresh formatter on each call, so it works even when the commonFormatFunctions
        /// field is null.
        /// </summary>
        public string FormatStringForDisplay(string text)
        {
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            string newText = commonFormatFunctions.FormatStringForDisplay(text);
            commonFormatFunctions = null;

            return newText;
        }

        /// <summary>
        /// Delegates to FileFunctions through a fresh instance on each call.
        /// </summary>
        public bool IsExistingFile(string filePath)
        {
            bool isExistingFile = false;

            FileFunctions fileFunctions = new FileFunctions();
            isExistingFile = fileFunctions.IsExistingFile(filePath);
            fileFunctions = null;

            return isExistingFile;
        }

        /// <summary>
        /// Tries an Int32 first, then a decimal, so "12" and "1.5" are true, "99999999999"
        /// overflows Int32 but passes as a decimal, and "abc" is false; both conversions follow the
        /// current culture's number format.
        /// </summary>
        public bool isNumber(String strNumber)
        {
            try
            {
                int myNum = System.Convert.ToInt32(strNumber);
                return true;
            }
            catch
            {
                try
                {
                    decimal myNum = System.Convert.ToDecimal(strNumber);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
    }
}
