/*
 * Shared logic for the quilt patterns add/edit dialogs, passing names and ids between WinForms
 * controls and the module's data classes. Names go through FormatStringForDisplay on their way
 * from a table into a control, and through FormatStringForSave on their way from a control back
 * into a lookup. A lookup therefore only finds a row when both forms agree. currentModuleID, taken
 * from the module given to the constructor, scopes the keyword, rating, manufacturer and link
 * queries. currentID names the item whose links the two save methods change. Failures while
 * reading an image are caught, logged through errorLogger, and give a null image.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.AddEditItemController
{
    /// <summary>
    /// Base of the controllers behind the module's add/edit dialogs. It fills their combo and list
    /// boxes from the module's tables, turns names into ids and back, and keeps a quilt pattern's
    /// category item and keyword links in step with the checked lists. The lookup tables are read
    /// on first use and kept for the life of the controller; the virtual members that depend on
    /// the kind of item do nothing here and are overridden by each dialog's controller.
    /// </summary>
    public class IAddEditItemController
    {
        /// <summary>
        /// Passed to the error logger as the source name when GetImage catches a failure.
        /// </summary>
        private const string MODULENAME = "IAddEditItemController.cs";

        /// <summary>
        /// A dialog either creates a new item or edits an existing one; currentMode starts as Add.
        /// </summary>
        public enum Mode
        {
            Add,
            Edit
        }

        #region members
        /// <summary>
        /// May be null. GetProgramDirectory then returns "" and EnableMenuItems does nothing.
        /// </summary>
        public easyModule currentModule;
        public ErrorLogger errorLogger = new ErrorLogger();
        public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

        public DataRow currentDataRow;
        /// <summary>
        /// Each of these tables stays null until the first method that needs it reads it. After
        /// that, every call works on the same copy, so rows changed in the store later are not seen
        /// here.
        /// </summary>
        public DataTable categoriesDataTable;
        public DataTable categoryItemsDataTable;
        public DataTable keywordsDataTable;
        public DataTable ratingsDataTable;
        public DataTable manufacturersDataTable;
        public DataTable quiltPatternsDataTable;
        /// <summary>
        /// Unlike the lookup tables, these two are replaced on every call to LoadKeywordData or
        /// LoadCategoryItemData, so they always describe the last id passed.
        /// </summary>
        public DataTable moduleItemKeywordsDataTable;
        public DataTable moduleItemCategoryItemsDataTable;

        public Mode currentMode = Mode.Add;
        /// <summary>
        /// The id of the item that SaveModuleItemCategoryItems and SaveModuleItemKeywords link to.
        /// It stays 0 until a caller sets it.
        /// </summary>
        public int currentID = 0;
        /// <summary>
        /// Stays 0 when the parameterless constructor is used. In that case the module-scoped loads
        /// run with module id 0.
        /// </summary>
        public int currentModuleID = 0;
        /// <summary>
        /// The category item id that LoadComboBox selects when it finds that id among the rows it
        /// lists.
        /// </summary>
        public int parentID = 0;
        public Form mdiParent;

        private bool isDirty = false;
        #endregion

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        public IAddEditItemController()
        {
        }

        public IAddEditItemController(easyModule currentmodule)
        {
            currentModule = currentmodule;
            // A null module leaves currentModuleID at 0 and currentModule null.
            if (currentmodule != null)
            {
                currentModuleID = currentmodule.currentModuleID;
            }
        }

        #region combo boxes
        public virtual void ClearComboBox(ComboBox comboBox)
        {
            if (comboBox != null)
            {
                comboBox.Items.Clear();
            }
        }

        /// <summary>
        /// Fills the combo box with the names of the category's items that are not deleted, sorted
        /// by name; the item whose id is parentID is selected, else the first one.
        /// </summary>
        public virtual ComboBox LoadComboBox(ComboBox comboBox, int categoryID)
        {
            CategoryItems categoryItems = new CategoryItems();
            // Convert makes the comparisons numeric and boolean whatever type the columns hold.
            // With categoryID 3 the filter keeps the rows whose category id converts to 3 and
            // whose deleted flag converts to false.
            string rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + " and Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";

            if (categoryItemsDataTable == null)
            {
                // All category items are read, not just this category's. The row filter narrows
                // them, so the cached table also serves GetCategoryItemID and GetCategoryItemName.
                categoryItemsDataTable = categoryItems.Load();
            }

            if ((comboBox != null) && (categoryItemsDataTable != null))
            {
                int comboBoxIndex = 0;
                DataView dataView = new DataView(categoryItemsDataTable, rowFilter, categoryItems.FIELD_CATEGORYITEMNAME, DataViewRowState.CurrentRows);

                // Items already in the box are kept. ClearComboBox empties it.
                for (int i = 0; i < dataView.Count; i++)
                {
                    comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[categoryItems.FIELD_CATEGORYITEMNAME].ToString()));
                    // Records the position of the row whose id equals parentID. When no row
                    // matches, comboBoxIndex stays 0 and the first item is chosen.
                    if (Convert.ToInt32(dataView[i].Row[categoryItems.FIELD_CATEGORYITEMID].ToString()) == parentID)
                    {
                        comboBoxIndex = comboBox.Items.Count - 1;
                    }
                }

                comboBox.Sorted = true;
                // This guard covers an empty box. With no rows, Count is 0 and index 0 fails the
                // test, so no selection is made; setting SelectedIndex to 0 on an empty box would
                // throw.
                if (comboBoxIndex < comboBox.Items.Count)
                {
                    comboBox.SelectedIndex = comboBoxIndex;
                }
            }

            categoryItems = null;

            return comboBox;
        }

        /// <summary>
        /// Adds the name column of every row of the view, formatted for display; the items already
        /// in the combo box are kept.
        /// </summary>
        public virtual void LoadComboBox(ComboBox comboBox, DataView dataView, string nameFieldName)
        {
            if ((comboBox != null) && (dataView != null))
            {
                for (int i = 0; i < dataView.Count; i++)
                {
                    // The box is not cleared first. Unlike the category overload, this one selects
                    // nothing.
                    comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[nameFieldName].ToString()));
                }

                comboBox.Sorted = true;
            }
        }

        /// <summary>
        /// The base versions of these loaders leave the box untouched and return it as given.
        /// </summary>
        public virtual ComboBox LoadQuiltPatternComboBox(ComboBox comboBox, int manufacturerID)
        {
            return comboBox;
        }

        public virtual ComboBox LoadQuiltPatternComboBox(ComboBox comboBox, int manufacturerID, bool showDeleted)
        {
            return comboBox;
        }

        public virtual ComboBox LoadQuiltPatternManufacturerComboBox(ComboBox comboBox)
        {
            return comboBox;
        }

        public virtual ComboBox LoadQuiltPatternRatingComboBox(ComboBox comboBoxQuiltPatternRating)
        {
            return comboBoxQuiltPatternRating;
        }

        public virtual ComboBox LoadQuiltSizesComboBox(ComboBox comboBox)
        {
            return comboBox;
        }
        #endregion

        #region list boxes
        public virtual void ClearListBox(ListBox listBox)
        {
            if (listBox != null)
            {
                listBox.Items.Clear();
            }
        }

        /// <summary>
        /// Lists the module's keywords that are not deleted, sorted by name.
        /// </summary>
        public virtual void LoadKeywordListBox(ListBox listBox)
        {
            Keywords keywords = new Keywords();

            // Deleted keywords are left out of the list. The table itself holds the module's rows
            // as LoadByModule returned them.
            string rowFilter = "Convert(" + keywords.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";

            if (keywordsDataTable == null)
            {
                keywordsDataTable = keywords.LoadByModule(currentModuleID);
            }

            if (keywordsDataTable != null)
            {
                DataView dataView = new DataView(keywordsDataTable, rowFilter, keywords.FIELD_KEYWORDNAME, DataViewRowState.CurrentRows);
                LoadListBox(listBox, dataView, rowFilter, keywords.FIELD_KEYWORDNAME);
            }

            keywords = null;
        }

        /// <summary>
        /// The view passed in must already be filtered; rowFilter only documents it. Setting
        /// Sorted orders the items by their displayed text.
        /// </summary>
        public virtual void LoadListBox(ListBox listBox, DataView dataView, string rowFilter, string fieldName_NAME)
        {
            if (listBox != null)
            {
                if (dataView != null)
                {
                    for (int i = 0; i < dataView.Count; i++)
                    {
                        listBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[fieldName_NAME].ToString()));
                    }
                }

                // Sorted is set even when the view is null, so the items already in the list are
                // still ordered.
                listBox.Sorted = true;
            }
        }

        /// <summary>
        /// These four do nothing in the base class.
        /// </summary>
        public virtual void LoadQuiltPatternCategoryItemsListBox(CheckedListBox checkedListBoxQuiltPatternCategoryItems)
        {
        }

        public virtual void SetCategoryItemsData(CheckedListBox checkedListBoxQuiltPatternCategoryItems)
        {
        }

        public virtual void LoadQuiltPatternKeywordsListBox(CheckedListBox checkedListBoxQuiltPatternKeywords)
        {
        }

        public virtual void SetKeywordsData(CheckedListBox checkedListBoxQuiltPatternKeywords)
        {
        }
        #endregion

        #region data
        /// <summary>
        /// The base class never reports a duplicate.
        /// </summary>
        public virtual bool IsDuplicateName(string newName)
        {
            return false;
        }

        public virtual bool LoadQuiltPatternData(int id)
        {
            return false;
        }

        /// <summary>
        /// Reads the category items the item is filed under.
        /// </summary>
        public virtual bool LoadCategoryItemData(int id)
        {
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            // A null result from the data class leaves the field null and makes the method return
            // false.
            moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModuleItem(currentModuleID, id);
            moduleItemCategoryItems = null;

            return (moduleItemCategoryItemsDataTable != null);
        }

        /// <summary>
        /// Reads the keywords the item is given.
        /// </summary>
        public virtual bool LoadKeywordData(int id)
        {
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModuleItem(currentModuleID, id);
            moduleItemKeywords = null;

            return (moduleItemKeywordsDataTable != null);
        }

        /// <summary>
        /// The base Save writes nothing and reports failure.
        /// </summary>
        public virtual bool Save(string quiltPatternName, decimal amount, string quiltSizeName, string ratingName, int mylistid, string description, CheckedListBox categoryItemsCheckedListBox, CheckedListBox keywordCheckedListBox, ComboBox comboBoxQuiltPattern, ComboBox comboBoxQuiltSize, ComboBox comboBoxQuiltPatternRating)
        {
            return false;
        }

        public virtual string GetDeleteMessage(string quiltPatternName)
        {
            // The name is inserted as given. For example, "Log Cabin" gives "Are you sure you want
            // to delete the Log Cabin quilt pattern?"
            return "Are you sure you want to delete the " + quiltPatternName + " quilt pattern?";
        }

        /// <summary>
        /// Makes the stored links between the current item and the category items of the named
        /// category match the checked list: checked with no link adds one, checked with a deleted
        /// link undeletes it, unchecked with a live link deletes it. One Save writes them all.
        /// </summary>
        public virtual bool SaveModuleItemCategoryItems(string categoryName, CheckedListBox categoryItemsCheckedListBox)
        {
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            // The link rows are read again here rather than taken from
            // moduleItemCategoryItemsDataTable. Add, Unremove and Remove below change this table.
            DataTable moduleItemCategoryItemsTable = moduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);

            CategoryItems categoryItems = new CategoryItems();
            // An unknown category name gives id 0 here, and the items are loaded for that id.
            categoryItems.LoadByCategory(GetCategoryID(categoryName));

            if ((categoryItemsCheckedListBox != null) && (moduleItemCategoryItemsTable != null))
            {
                for (int i = 0; i < categoryItemsCheckedListBox.Items.Count; i++)
                {
                    bool isChecked = categoryItemsCheckedListBox.GetItemChecked(i);
                    int categoryItemID = 0;

                    // The list text is turned back into its stored form before the lookup. A text
                    // with no matching category item leaves the id at 0, and the continue skips
                    // it.
                    DataRow categoryItemRow = categoryItems.Find(commonFormatFunctions.FormatStringForSave(categoryItemsCheckedListBox.Items[i].ToString()));
                    if (categoryItemRow != null)
                    {
                        categoryItemID = Convert.ToInt32(categoryItemRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
                    }

                    if (categoryItemID == 0)
                    {
                        continue;
                    }

                    // The link is looked up whatever its deleted flag, so a deleted link is reused
                    // instead of a second one being added.
                    DataRow linkRow = moduleItemCategoryItems.Find(currentModuleID, currentID, categoryItemID);
                    if (linkRow == null)
                    {
                        if (isChecked)
                        {
                            // An unchecked item with no link needs nothing.
                            moduleItemCategoryItems.Add(moduleItemCategoryItemsTable, categoryItemID, currentModuleID, currentID);
                        }
                    }
                    else
                    {
                        int linkID = Convert.ToInt32(linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMID].ToString());
                        bool isDeleted = Convert.ToBoolean(linkRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());

                        // Checked with a deleted link leads to Unremove, and unchecked with a live
                        // link leads to Remove. Checked with a live link, or unchecked with a
                        // deleted one, already matches the box and is left alone.
                        if (isChecked && isDeleted)
                        {
                            moduleItemCategoryItems.Unremove(moduleItemCategoryItemsTable, linkID);
                        }
                        else if (!isChecked && !isDeleted)
                        {
                            moduleItemCategoryItems.Remove(moduleItemCategoryItemsTable, linkID);
                        }
                    }
                }
            }

            // Save runs even when the box or the link table was null. In that case nothing was
            // changed and the result comes from Save alone.
            bool recordSaved = moduleItemCategoryItems.Save();

            moduleItemCategoryItems = null;
            categoryItems = null;

            return recordSaved;
        }

        /// <summary>
        /// Same add, undelete and delete rules as SaveModuleItemCategoryItems, for the keyword
        /// links of the current item.
        /// </summary>
        public virtual bool SaveModuleItemKeywords(CheckedListBox keywordsCheckedListBox)
        {
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            DataTable moduleItemKeywordsTable = moduleItemKeywords.LoadByModuleItem(currentModuleID, currentID);

            Keywords keywords = new Keywords();
            keywords.LoadByModule(currentModuleID);

            if ((keywordsCheckedListBox != null) && (moduleItemKeywordsTable != null))
            {
                for (int i = 0; i < keywordsCheckedListBox.Items.Count; i++)
                {
                    bool isChecked = keywordsCheckedListBox.GetItemChecked(i);
                    int keywordID = 0;

                    // Same round trip as for category items: display text to stored form, then to
                    // an id. An unmatched keyword is skipped.
                    DataRow keywordRow = keywords.Find(commonFormatFunctions.FormatStringForSave(keywordsCheckedListBox.Items[i].ToString()));
                    if (keywordRow != null)
                    {
                        keywordID = Convert.ToInt32(keywordRow[keywords.FIELD_KEYWORDID].ToString());
                    }

                    if (keywordID == 0)
                    {
                        continue;
                    }

                    // Find returns an array here. When several links exist, only the first is read
                    // and changed.
                    DataRow[] linkRows = moduleItemKeywords.Find(currentModuleID, currentID, keywordID);
                    if ((linkRows == null) || (linkRows.Length == 0))
                    {
                        if (isChecked)
                        {
                            moduleItemKeywords.Add(moduleItemKeywordsTable, keywordID, currentModuleID, currentID);
                        }
                    }
                    else
                    {
                        // The first link row's id and deleted flag decide the action, by the same
                        // four cases as the category items.
                        int linkID = Convert.ToInt32(linkRows[0][moduleItemKeywords.FIELD_MODULEITEMKEYWORDID].ToString());
                        bool isDeleted = Convert.ToBoolean(linkRows[0][moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED].ToString());

                        if (isChecked && isDeleted)
                        {
                            moduleItemKeywords.Unremove(moduleItemKeywordsTable, linkID);
                        }
                        else if (!isChecked && !isDeleted)
                        {
                            moduleItemKeywords.Remove(moduleItemKeywordsTable, linkID);
                        }
                    }
                }
            }

            // As with the category links, Save is called even when the loop did not run.
            bool recordSaved = moduleItemKeywords.Save();

            moduleItemKeywords = null;
            keywords = null;

            return recordSaved;
        }
        #endregion

        #region lookups
        /// <summary>
        /// Returns 0 when no category has the given name. The other lookups below also return 0 or
        /// an empty string when nothing matches.
        /// </summary>
        public int GetCategoryID(string categoryName)
        {
            int categoryID = 0;
            Categories categories = new Categories();

            if (categoriesDataTable == null)
            {
                // All categories are read once, and this table is searched on every later call.
                categoriesDataTable = categories.Load();
            }

            DataRow categoryDataRow = categories.Find(categoriesDataTable, categoryName);
            if (categoryDataRow != null)
            {
                categoryID = Convert.ToInt32(categoryDataRow[categories.FIELD_CATEGORYID].ToString());
            }

            categories = null;

            return categoryID;
        }

        /// <summary>
        /// Looks the item up among the named category's items only.
        /// </summary>
        public int GetCategoryItemID(int categoryID, string categoryItemName)
        {
            int categoryItemID = 0;
            CategoryItems categoryItems = new CategoryItems();

            if (categoryItemsDataTable == null)
            {
                // Shares the cached table with LoadComboBox and GetCategoryItemName.
                categoryItemsDataTable = categoryItems.Load();
            }

            if (categoryItemsDataTable != null)
            {
                // Single quotes are doubled so the name stays inside the filter's string literal.
                // For example, "Baby's Quilt" becomes 'Baby''s Quilt' rather than ending the
                // literal after "Baby".
                string rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID
                    + " and " + categoryItems.FIELD_CATEGORYITEMNAME + " = '" + commonFormatFunctions.FormatStringForSave(categoryItemName).Replace("'", "''") + "'";
                DataRow[] dataRows = categoryItemsDataTable.Select(rowFilter);
                // When several items of the category share the name, the first row Select returns
                // is used.
                if (dataRows.Length > 0)
                {
                    categoryItemID = Convert.ToInt32(dataRows[0][categoryItems.FIELD_CATEGORYITEMID].ToString());
                }
            }

            categoryItems = null;

            return categoryItemID;
        }

        public string GetCategoryItemName(int categoryItemID)
        {
            string categoryItemName = "";
            CategoryItems categoryItems = new CategoryItems();

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.Load();
            }

            // The search is by id across all categories, so any category item id gives its name.
            DataRow categoryItemDataRow = categoryItems.Find(categoryItemsDataTable, categoryItemID);
            if (categoryItemDataRow != null)
            {
                categoryItemName = commonFormatFunctions.FormatStringForDisplay(categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString());
            }

            categoryItems = null;

            return categoryItemName;
        }

        public int GetRatingID(string ratingName)
        {
            int ratingID = 0;
            Ratings ratings = new Ratings();

            if (ratingsDataTable == null)
            {
                // The table holds this module's ratings as LoadByModule returns them.
                ratingsDataTable = ratings.LoadByModule(currentModuleID);
            }

            // The rating is found among those not deleted, the ones the list shows: a deleted rating of the
            // same name came first.
            DataRow ratingDataRow = ratings.Find(new DataView(ratingsDataTable, "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), commonFormatFunctions.FormatStringForSave(ratingName));
            if (ratingDataRow != null)
            {
                ratingID = Convert.ToInt32(ratingDataRow[ratings.FIELD_RATINGID].ToString());
            }

            ratings = null;

            return ratingID;
        }

        public string GetRatingName(int ratingID)
        {
            string ratingName = "";
            Ratings ratings = new Ratings();

            if (ratingsDataTable == null)
            {
                ratingsDataTable = ratings.LoadByModule(currentModuleID);
            }

            // The name is found in the full table, so a deleted rating's id still gives its name.
            DataRow ratingDataRow = ratings.Find(ratingsDataTable, ratingID);
            if (ratingDataRow != null)
            {
                ratingName = commonFormatFunctions.FormatStringForDisplay(ratingDataRow[ratings.FIELD_RATINGNAME].ToString());
            }

            ratings = null;

            return ratingName;
        }

        public int GetManufacturerID(string manufacturerName)
        {
            int manufacturerID = 0;
            Manufacturers manufacturers = new Manufacturers();

            if (manufacturersDataTable == null)
            {
                manufacturersDataTable = manufacturers.LoadByModule(currentModuleID);
            }

            // The whole manufacturer table is searched, including deleted rows, in the order Find
            // checks them.
            DataRow manufacturerDataRow = manufacturers.Find(manufacturersDataTable, commonFormatFunctions.FormatStringForSave(manufacturerName));
            if (manufacturerDataRow != null)
            {
                manufacturerID = Convert.ToInt32(manufacturerDataRow[manufacturers.FIELD_MANUFACTURERID].ToString());
            }

            manufacturers = null;

            return manufacturerID;
        }

        public string GetManufacturerName(int manufacturerID)
        {
            string manufacturerName = "";
            Manufacturers manufacturers = new Manufacturers();

            if (manufacturersDataTable == null)
            {
                manufacturersDataTable = manufacturers.LoadByModule(currentModuleID);
            }

            // Any id in the cached table gives a name, whether or not the row is deleted.
            DataRow manufacturerDataRow = manufacturers.Find(manufacturersDataTable, manufacturerID);
            if (manufacturerDataRow != null)
            {
                manufacturerName = commonFormatFunctions.FormatStringForDisplay(manufacturerDataRow[manufacturers.FIELD_MANUFACTURERNAME].ToString());
            }

            manufacturers = null;

            return manufacturerName;
        }

        /// <summary>
        /// The quilt pattern row by id, from the table read on first use.
        /// </summary>
        private DataRow findQuiltPattern(int quiltPatternID)
        {
            // Shares quiltPatternsDataTable with GetQuiltPatternID, so the table is read once for
            // all quilt pattern lookups.
            QuiltPatterns quiltPatterns = new QuiltPatterns();

            if (quiltPatternsDataTable == null)
            {
                quiltPatternsDataTable = quiltPatterns.Load();
            }

            DataRow dataRow = quiltPatterns.Find(quiltPatternsDataTable, quiltPatternID);
            quiltPatterns = null;

            return dataRow;
        }

        /// <summary>
        /// A live quilt pattern of the name is taken before a deleted one of the same name; a
        /// deleted one only when no live one has the name. Returns 0 when none has it.
        /// </summary>
        public int GetQuiltPatternID(string quiltPatternName)
        {
            int quiltPatternID = 0;
            QuiltPatterns quiltPatterns = new QuiltPatterns();

            if (quiltPatternsDataTable == null)
            {
                quiltPatternsDataTable = quiltPatterns.Load();
            }

            // ToTable copies the rows that are not deleted into a new table for the first Find.
            // Only the id is read from whichever row comes back.
            DataRow dataRow = quiltPatterns.Find(new DataView(quiltPatternsDataTable, "Convert(" + quiltPatterns.FIELD_QUILTPATTERNISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), commonFormatFunctions.FormatStringForSave(quiltPatternName))
                ?? quiltPatterns.Find(quiltPatternsDataTable, commonFormatFunctions.FormatStringForSave(quiltPatternName));
            if (dataRow != null)
            {
                quiltPatternID = Convert.ToInt32(dataRow[quiltPatterns.FIELD_QUILTPATTERNID].ToString());
            }

            quiltPatterns = null;

            return quiltPatternID;
        }

        public string GetQuiltPatternName(int quiltPatternID)
        {
            string quiltPatternName = "";
            // This instance is used only for its field name constants; the row comes from
            // findQuiltPattern.
            QuiltPatterns quiltPatterns = new QuiltPatterns();

            DataRow dataRow = findQuiltPattern(quiltPatternID);
            if (dataRow != null)
            {
                quiltPatternName = commonFormatFunctions.FormatStringForDisplay(dataRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString());
            }

            quiltPatterns = null;

            return quiltPatternName;
        }

        public int GetManufacturerFromQuiltPattern(int quiltPatternID)
        {
            int manufacturerID = 0;
            QuiltPatterns quiltPatterns = new QuiltPatterns();

            DataRow dataRow = findQuiltPattern(quiltPatternID);
            if (dataRow != null)
            {
                // An empty manufacturer cell gives "", which isNumber rejects, so the result stays
                // 0.
                string text = dataRow[quiltPatterns.FIELD_QUILTPATTERNMANUFACTURERID].ToString();
                if (isNumber(text))
                {
                    manufacturerID = Convert.ToInt32(text);
                }
            }

            quiltPatterns = null;

            return manufacturerID;
        }

        /// <summary>
        /// The pattern's picture: its embedded image when it has one, else the image file it names;
        /// null when it has neither or they cannot be read.
        /// </summary>
        public Image GetQuiltPatternImage(int quiltPatternID)
        {
            Image image = null;
            QuiltPatterns quiltPatterns = new QuiltPatterns();

            DataRow dataRow = findQuiltPattern(quiltPatternID);
            if (dataRow != null)
            {
                // Both columns are passed as text. A DBNull cell becomes "", which GetImage treats
                // as absent.
                image = GetImage(dataRow[quiltPatterns.FIELD_QUILTPATTERNEMBEDDEDIMAGE].ToString(), dataRow[quiltPatterns.FIELD_QUILTPATTERNIMAGEFILENAME].ToString());
            }

            quiltPatterns = null;

            return image;
        }

        /// <summary>
        /// Quilt sizes are the category items of the category QUILTSIZES; a size id is its category
        /// item id.
        /// </summary>
        public int GetQuiltSizeID(string quiltSizeName)
        {
            // Two cached lookups: the category id of QUILTSIZES, then the item of that name within
            // it. If that category is missing, the search runs under category id 0.
            return GetCategoryItemID(GetCategoryID("QUILTSIZES"), quiltSizeName);
        }

        public string GetQuiltSizeName(int quiltSizeID)
        {
            // The id is not checked against the QUILTSIZES category; any category item id gives
            // its name.
            return GetCategoryItemName(quiltSizeID);
        }

        public int GetChartTypeID(string chartName)
        {
            int chartTypeID = 0;
            // Chart types are not cached; each call makes a new data object and looks the name up
            // through it.
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.ConfigDAO.ChartTypes chartTypes = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.ConfigDAO.ChartTypes();

            DataRow dataRow = chartTypes.Find(chartName);
            if (dataRow != null)
            {
                chartTypeID = Convert.ToInt32(dataRow[chartTypes.FIELD_CHARTTYPEID].ToString());
            }

            chartTypes = null;

            return chartTypeID;
        }
        #endregion

        #region helpers
        /// <summary>
        /// Decodes a base64 embedded image; failing that, reads the image file (relative names are
        /// taken from the program's images folder). Returns null when neither gives an image.
        /// </summary>
        public Image GetImage(string embeddedImage, string imageFileName)
        {
            Image image = null;

            // The embedded image is tried first. The file is only used when the embedded text is
            // empty or fails to give an image.
            if (!string.IsNullOrEmpty(embeddedImage))
            {
                try
                {
                    // Text that is not valid base64 throws here. The catch logs it and leaves
                    // image null, so the file is tried next.
                    byte[] bytes = Convert.FromBase64String(embeddedImage);
                    using (MemoryStream memoryStream = new MemoryStream(bytes))
                    {
                        // The image is copied into a new Bitmap because an image made by
                        // FromStream needs its stream to stay open. The copy stays usable after
                        // the using block disposes the stream.
                        image = new Bitmap(Image.FromStream(memoryStream));
                    }
                }
                catch (Exception imageEx)
                {
                    errorLogger.LogError(MODULENAME, "GetImage()", imageEx.Message, "HANDLED ERROR - " + imageEx.StackTrace, imageEx);
                    image = null;
                }
            }

            if ((image == null) && !string.IsNullOrEmpty(imageFileName))
            {
                // The XML apostrophe entity is turned back into the character. For example,
                // "Baby&apos;s.jpg" becomes "Baby's.jpg".
                string filePath = imageFileName.Replace("&apos;", "'");
                if (!Path.IsPathRooted(filePath))
                {
                    // The three parts are joined with no separator added between the directory and
                    // "images/". With no module the directory is "", leaving a path relative to
                    // the working directory.
                    filePath = GetProgramDirectory() + "images/" + filePath;
                }

                // A missing file gives null without logging anything.
                if (File.Exists(filePath))
                {
                    try
                    {
                        // FromFile keeps the file locked until the image is disposed. Copying it
                        // into a Bitmap and disposing the original releases the file.
                        using (Image fileImage = Image.FromFile(filePath))
                        {
                            image = new Bitmap(fileImage);
                        }
                    }
                    catch (Exception fileEx)
                    {
                        errorLogger.LogError(MODULENAME, "GetImage()", fileEx.Message, "HANDLED ERROR - " + fileEx.StackTrace, fileEx);
                        image = null;
                    }
                }
            }

            return image;
        }

        public string GetProgramDirectory()
        {
            string programDirectory = "";

            if ((currentModule != null) && (currentModule.systemConfig_System != null))
            {
                // Returns whatever Directory_Program holds, unchanged.
                programDirectory = currentModule.systemConfig_System.Directory_Program;
            }

            return programDirectory;
        }

        public bool isNumber(string numberText)
        {
            try
            {
                // Convert.ToInt32 of a null string returns 0, so null counts as a number. "" and
                // "12.5" throw FormatException, and "99999999999" throws OverflowException, so
                // those give false.
                Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Has the module set its menus for the item in front.
        /// </summary>
        public virtual void EnableMenuItems()
        {
            if (currentModule != null)
            {
                // Forwards to the module; with no module nothing changes.
                currentModule.EnableMenuItems();
            }
        }
        #endregion
    }
}
