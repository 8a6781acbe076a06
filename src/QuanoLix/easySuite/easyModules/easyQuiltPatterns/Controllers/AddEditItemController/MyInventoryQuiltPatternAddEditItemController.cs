namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.AddEditItemController
{
    using System;
    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    /// Controller for adding or editing one inventory quilt pattern. currentID 0 means a new item;
    /// any other value is the record being edited. The lookup tables are cached in fields on first
    /// use and reused for the life of the controller.
    /// </summary>
    public class MyInventoryQuiltPatternAddEditItemController : IAddEditItemController
    {
        private const string MODULENAME = "MyInventoryQuiltPatternAddEditItemController.cs";
        public string delimStr = ",";

        /// <summary>
        /// This method creates the MyInventoryQuiltPatternAddEditItemController.
        /// </summary>
        /// <param name="currentid">
        /// The <see cref="int"/>.
        /// - CurrentID
        /// - The current MyInventoryQuiltPattern ID.
        /// - Is Required
        /// </param>
        /// <param name="mdiparent">
        /// The <see cref="Form"/>.
        /// - MdiParent
        /// - The main mdi parent form.
        /// - Is Required
        /// </param>
        /// <param name="currentmodule">
        /// The <see cref="easyModule"/>.
        /// - CurrentModule
        /// - The current CurrentModule.
        /// - Is Required
        /// </param>

        public MyInventoryQuiltPatternAddEditItemController(int currentid, Form mdiparent, easyModule currentmodule)
        {
            this.mdiParent = mdiparent;
            if ((currentmodule != null))
            {
                this.currentModule = currentmodule;
                this.currentModuleID = currentmodule.currentModuleID;
            }

            this.currentMode = Mode.Add;
            this.currentID = currentid;
            // An id of 0 means Add mode, so the constructor returns before any data is read. A
            // non-zero id loads the item row, its category links and its keywords, and only then
            // switches to Edit.
            if ((this.currentID == 0))
            {
                this.currentMode = Mode.Add;
                return;
            }

            this.LoadQuiltPatternData(this.currentID);
            this.LoadCategoryItemData(this.currentID);
            this.LoadKeywordData(this.currentID);
            // This is set after the three loads so the controller is in Edit mode even if
            // LoadQuiltPatternData found no row.
            this.currentMode = Mode.Edit;
        }



        // << Edit Controller Actions Region Starts Here >>

        #region "Edit Controller Actions"


        /// <summary>
        /// This function loads the QuiltPatternCategoryItemsListBox.
        /// </summary>
        /// <param name="checkedListBoxQuiltPatternCategoryItems">
        /// The <see cref="CheckedListBox"/>.
        /// - CheckedListBoxQuiltPatternCategoryItems
        /// - The CheckedListBoxQuiltPatternCategoryItems.
        /// - Is Required
        /// </param>
        public override void LoadQuiltPatternCategoryItemsListBox(CheckedListBox checkedListBoxQuiltPatternCategoryItems)
        {
            // The list is cleared before loading so that repeated calls do not add the same
            // entries twice.
            this.ClearListBox(checkedListBoxQuiltPatternCategoryItems);
            //  Load the CategoryItems List
            int categoryID = this.GetCategoryID("QUILTPATTERNS");
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.CategoryItems categoryitems = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.CategoryItems();
            // Keeps the rows of this category that are not deleted. Both columns are converted in
            // the filter so the comparison works whatever type the stored value has. For
            // categoryID 7 the filter reads Convert(<category id column>, 'System.Int32') = 7 and
            // Convert(<deleted column>, 'System.Boolean') = false.
            string rowFilter = ("Convert(" + categoryitems.FIELD_CATEGORYITEMCATEGORYID + ", \'System.Int32\') = " + categoryID) + " and Convert(" + categoryitems.FIELD_CATEGORYITEMISDELETED + ", \'System.Boolean\') = false";
            // The full category item table is loaded once and then cached. SetCategoryItemsData
            // looks up names in this same table, so it has to be filled before ticking starts.
            if (this.categoryItemsDataTable == null)
            {
                this.categoryItemsDataTable = categoryitems.Load();
            }

            string tableName = categoryitems.TABLE_NAME;
            string sort = categoryitems.FIELD_CATEGORYITEMNAME;

            // The view is sorted by item name, so the list shows its entries in alphabetical
            // order.
            DataView categoryitemsDataView = new DataView(this.categoryItemsDataTable, rowFilter, categoryitems.FIELD_CATEGORYITEMNAME, DataViewRowState.CurrentRows);
            this.LoadListBox(checkedListBoxQuiltPatternCategoryItems, categoryitemsDataView, rowFilter, categoryitems.FIELD_CATEGORYITEMNAME);
            // Now set data
            this.SetCategoryItemsData(checkedListBoxQuiltPatternCategoryItems);
        }


        /// <summary>
        /// This function sets the CategoryItemsData.
        /// </summary>
        /// <param name="checkedListBoxQuiltPatternCategoryItems">
        /// The <see cref="CheckedListBox"/>.
        /// - CheckedListBoxQuiltPatternCategoryItems
        /// - The CheckedListBoxQuiltPatternCategoryItems.
        /// - Is Required
        /// </param>
        public override void SetCategoryItemsData(CheckedListBox checkedListBoxQuiltPatternCategoryItems)
        {
            // Set data
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.CategoryItems categoryitems = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.CategoryItems();
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.ModuleItemCategoryItems moduleitemcategoryitems = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.ModuleItemCategoryItems();
            // The links are read again on every call, using the module id and the current item id.
            // For a new item the id is 0.
            this.moduleItemCategoryItemsDataTable = moduleitemcategoryitems.LoadByModuleItem(this.currentModuleID, this.currentID);
            // Loop through each category item checked
            if ((this.moduleItemCategoryItemsDataTable != null))
            {
                foreach (DataRow tempModuleItemCategoryItemRow in this.moduleItemCategoryItemsDataTable.Rows)
                {
                    // The id is read through ToString. A DBNull or non-numeric value makes
                    // Convert.ToInt32 throw.
                    int categoryItemID = Convert.ToInt32(tempModuleItemCategoryItemRow[moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
                    // Every linked id must exist in the cached category table. A missing row gives
                    // null, and indexing it on the next line throws.
                    DataRow categoryitemsDataRow = categoryitems.Find(this.categoryItemsDataTable, categoryItemID);
                    string categoryItemName = categoryitemsDataRow[categoryitems.FIELD_CATEGORYITEMNAME].ToString();
                    if ((checkedListBoxQuiltPatternCategoryItems != null))
                    {
                        for (int i = 0; (i < checkedListBoxQuiltPatternCategoryItems.Items.Count); i++)
                        {
                            // Items are matched by their displayed text, not by id. Only the first
                            // entry with that name is ticked, and entries that are already ticked
                            // stay ticked.
                            if ((checkedListBoxQuiltPatternCategoryItems.Items[i].ToString() == categoryItemName))
                            {
                                checkedListBoxQuiltPatternCategoryItems.SetItemChecked(i, true);
                                break;
                            }
                        }
                    }
                }
            }

            categoryitems = null;
            moduleitemcategoryitems = null;
        }


        /// <summary>
        /// This function loads the QuiltPatternKeywordsListBox.
        /// </summary>
        /// <param name="checkedListBoxQuiltPatternKeywords">
        /// The <see cref="CheckedListBox"/>.
        /// - CheckedListBoxQuiltPatternKeywords
        /// - The CheckedListBoxQuiltPatternKeywords.
        /// - Is Required
        /// </param>
        public override void LoadQuiltPatternKeywordsListBox(CheckedListBox checkedListBoxQuiltPatternKeywords)
        {
            // The list is cleared first so that reloading does not duplicate keywords.
            this.ClearListBox(checkedListBoxQuiltPatternKeywords);
            //  Load the Keywords List
            int categoryID = this.GetCategoryID("QuiltPatterns");
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.Keywords keywords = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.Keywords();
            // Only keywords that are not marked deleted are kept. Example: Convert(<deleted
            // column>, 'System.Boolean') = false.
            string rowFilter = ("Convert(" + keywords.FIELD_KEYWORDISDELETED + ", \'System.Boolean\') = false");
            // Keywords for this module are loaded once and cached. SetKeywordsData resolves
            // keyword names against this table.
            if (this.keywordsDataTable == null)
            {
                this.keywordsDataTable = keywords.LoadByModule(this.currentModuleID);
            }

            string tableName = keywords.TABLE_NAME;
            string sort = keywords.FIELD_KEYWORDNAME;

            DataView keywordsDataView = new DataView(this.keywordsDataTable, rowFilter, keywords.FIELD_KEYWORDNAME, DataViewRowState.CurrentRows);
            // The list box is filled by LoadKeywordListBox, not from the local view.
            // LoadKeywordData then runs before the ticking so that the item's keywords are
            // current.
            this.LoadKeywordListBox(checkedListBoxQuiltPatternKeywords);
            this.LoadKeywordData(this.currentID);
            // Now set data
            this.SetKeywordsData(checkedListBoxQuiltPatternKeywords);
        }


        /// <summary>
        /// This function sets the KeywordsData.
        /// </summary>
        /// <param name="checkedListBoxQuiltPatternKeywords">
        /// The <see cref="CheckedListBox"/>.
        /// - CheckedListBoxQuiltPatternKeywords
        /// - The CheckedListBoxQuiltPatternKeywords.
        /// - Is Required
        /// </param>
        public override void SetKeywordsData(CheckedListBox checkedListBoxQuiltPatternKeywords)
        {
            // Set data
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.Keywords keywords = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.Keywords();
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.ModuleItemKeywords moduleitemkeywords = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.ModuleItemKeywords();
            // The keyword links are reloaded on every call for the current module and item id.
            this.moduleItemKeywordsDataTable = moduleitemkeywords.LoadByModuleItem(this.currentModuleID, this.currentID);
            // Loop through each keyword checked
            if ((this.moduleItemKeywordsDataTable != null))
            {
                foreach (DataRow tempModuleItemKeywordRow in this.moduleItemKeywordsDataTable.Rows)
                {
                    // A DBNull or non-numeric keyword id makes Convert.ToInt32 throw.
                    int keywordID = Convert.ToInt32(tempModuleItemKeywordRow[moduleitemkeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
                    // The linked keyword must be in the cached table. If Find returns null,
                    // reading the name on the next line throws.
                    DataRow keywordsDataRow = keywords.Find(this.keywordsDataTable, keywordID);
                    string keywordName = keywordsDataRow[keywords.FIELD_KEYWORDNAME].ToString();
                    if ((checkedListBoxQuiltPatternKeywords != null))
                    {
                        for (int i = 0; (i < checkedListBoxQuiltPatternKeywords.Items.Count); i++)
                        {
                            // Keywords are matched by their displayed name. Only the first
                            // matching entry is ticked.
                            if ((checkedListBoxQuiltPatternKeywords.Items[i].ToString() == keywordName))
                            {
                                checkedListBoxQuiltPatternKeywords.SetItemChecked(i, true);
                                break;
                            }
                        }
                    }
                }
            }

            keywords = null;
            moduleitemkeywords = null;
        }


        /// <summary>
        /// This function loads the QuiltPatternManufacturerComboBox.
        /// </summary>
        /// <param name="comboBox">
        /// The <see cref="ComboBox"/>.
        /// - ComboBox
        /// - The ComboBox.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="ComboBox"/>.
        /// - Combobox.
        /// </returns>
        public override ComboBox LoadQuiltPatternManufacturerComboBox(ComboBox comboBox)
        {
            // Manufacturers are not cached. They are read again on every call, and only rows not
            // marked deleted are shown, sorted by name.
            this.ClearComboBox(comboBox);
            //  Load the Manufacturers List
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.Manufacturers manufacturers = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.Manufacturers();
            DataTable manufacturersDataTable = manufacturers.LoadByModule(this.currentModuleID);

            string rowFilter = ("Convert(" + manufacturers.FIELD_MANUFACTURERISDELETED + ", \'System.Boolean\') = false");
            string tableName = manufacturers.TABLE_NAME;
            string sort = manufacturers.FIELD_MANUFACTURERNAME;

            DataView manufacturersDataView = new DataView(manufacturersDataTable, rowFilter, manufacturers.FIELD_MANUFACTURERNAME, DataViewRowState.CurrentRows);
            this.LoadComboBox(comboBox, manufacturersDataView, manufacturers.FIELD_MANUFACTURERNAME);
            return comboBox;
        }


        /// <summary>
        /// This function loads the QuiltPatternComboBox.
        /// </summary>
        /// <param name="comboBox">
        /// The <see cref="ComboBox"/>.
        /// - ComboBox
        /// - The ComboBox.
        /// - Is Required
        /// </param>
        /// <param name="manufacturerID">
        /// The <see cref="int"/>.
        /// - ManufacturerID
        /// - The ManufacturerID.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="ComboBox"/>.
        /// - Combobox.
        /// </returns>
        public override ComboBox LoadQuiltPatternComboBox(ComboBox comboBox, int manufacturerID)
        {
            bool showDeleted = false;
            // This overload always hides deleted patterns.
            comboBox = this.LoadQuiltPatternComboBox(comboBox, manufacturerID, showDeleted);
            return comboBox;
        }


        /// <summary>
        /// This function loads the QuiltPatternComboBox.
        /// </summary>
        /// <param name="comboBox">
        /// The <see cref="ComboBox"/>.
        /// - ComboBox
        /// - The ComboBox.
        /// - Is Required
        /// </param>
        /// <param name="manufacturerID">
        /// The <see cref="int"/>.
        /// - ManufacturerID
        /// - The ManufacturerID.
        /// - Is Required
        /// </param>
        /// <param name="showDeleted">
        /// The <see cref="bool"/>.
        /// - ShowDeleted
        /// - The ShowDeleted.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="ComboBox"/>.
        /// - Combobox.
        /// </returns>
        public override ComboBox LoadQuiltPatternComboBox(ComboBox comboBox, int manufacturerID, bool showDeleted)
        {
            // The combo is cleared first. The pattern table itself is cached after the first load,
            // so later calls only change the filter.
            this.ClearComboBox(comboBox);

            //  Load the QuiltPatterns List
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.QuiltPatterns quiltpattern = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.QuiltPatterns();
            if ((this.quiltPatternsDataTable == null))
            {
                this.quiltPatternsDataTable = quiltpattern.Load();
            }

            // An empty filter keeps every row. With showDeleted true and manufacturerID 0, every
            // pattern is shown, including deleted ones.
            string rowFilter = "";
            if (!showDeleted)
            {
                rowFilter = ("Convert(" + quiltpattern.FIELD_QUILTPATTERNISDELETED + ", \'System.Boolean\') = false");
            }

            // A manufacturerID of 0 means no manufacturer filter. Any other value limits the list
            // to that maker's patterns.
            if ((manufacturerID
                        != 0))
            {
                // " AND " is added only when the deleted filter is already present, so that the
                // filter never starts with AND.
                if (!string.IsNullOrEmpty(rowFilter))
                {
                    rowFilter += " AND ";
                }

                // For example, showDeleted false and manufacturerID 3 give Convert(<deleted
                // column>, 'System.Boolean') = false AND Convert(<manufacturer id column>,
                // 'System.Int32') = 3.
                rowFilter = (rowFilter 
                            + ("Convert(" 
                                + (quiltpattern.FIELD_QUILTPATTERNMANUFACTURERID + (", \'System.Int32\') = " + manufacturerID))));
            }

            string tableName = quiltpattern.TABLE_NAME;
            string sort = quiltpattern.FIELD_QUILTPATTERNNAME;

            DataView quiltpatternsDataView = new DataView(this.quiltPatternsDataTable, rowFilter, quiltpattern.FIELD_QUILTPATTERNNAME, DataViewRowState.CurrentRows);
            this.LoadComboBox(comboBox, quiltpatternsDataView, quiltpattern.FIELD_QUILTPATTERNNAME);
            return comboBox;
        }


        /// <summary>
        /// This function loads the QuiltSizesComboBox.
        /// </summary>
        /// <param name="comboBox">
        /// The <see cref="ComboBox"/>.
        /// - ComboBox
        /// - The ComboBox.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="ComboBox"/>.
        /// - Combobox.
        /// </returns>
        public override ComboBox LoadQuiltSizesComboBox(ComboBox comboBox)
        {
            this.ClearComboBox(comboBox);
            // "-- None --" is added as an explicit choice. On save, its text is passed to
            // GetQuiltSizeID like any other size.
            comboBox.Items.Add("-- None --");
            //  Load the Categories List
            int categoryID = this.GetCategoryID("QUILTSIZES");
            this.LoadComboBox(comboBox, categoryID);
            return comboBox;
        }


        /// <summary>
        /// This function loads the QuiltPatternRatingComboBox.
        /// </summary>
        /// <param name="comboBoxQuiltPatternRating">
        /// The <see cref="ComboBox"/>.
        /// - ComboBoxQuiltPatternRating
        /// - The ComboBoxQuiltPatternRating.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="ComboBox"/>.
        /// - Combobox.
        /// </returns>
        public override ComboBox LoadQuiltPatternRatingComboBox(ComboBox comboBoxQuiltPatternRating)
        {
            this.ClearComboBox(comboBoxQuiltPatternRating);
            //  Load the Ratings List
            int categoryID = this.GetCategoryID("RATINGS");
            // The loaded combo is returned and replaces the reference passed in.
            comboBoxQuiltPatternRating = this.LoadComboBox(comboBoxQuiltPatternRating, categoryID);
            return comboBoxQuiltPatternRating;
        }


        /// <summary>
        /// This function loads the QuiltPatternData.
        /// </summary>
        /// <param name="myInventoryQuiltPatternID">
        /// The <see cref="int"/>.
        /// - MyInventoryQuiltPatternID
        /// - The MyInventoryQuiltPatternID.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// - True if loaded, otherwise false.
        /// </returns>
        public override bool LoadQuiltPatternData(int myInventoryQuiltPatternID)
        {
            // The method returns true whether or not a row was found. When nothing matches,
            // currentDataRow and currentMode are left as they were.
            bool isLoaded = false;
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.MyInventoryQuiltPatterns myinventoryquiltpatterns = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.MyInventoryQuiltPatterns();
            DataTable searchMyInventoryQuiltPatternsDataTable = myinventoryquiltpatterns.Load(myInventoryQuiltPatternID);
            if ((searchMyInventoryQuiltPatternsDataTable != null))
            {
                if ((searchMyInventoryQuiltPatternsDataTable.Rows.Count > 0))
                {
                    // Only the first returned row is kept as the current record.
                    this.currentDataRow = searchMyInventoryQuiltPatternsDataTable.Rows[0];
                    this.currentMode = Mode.Edit;
                }
            }

            myinventoryquiltpatterns = null;
            isLoaded = true;
            return isLoaded;
        }


        /// <summary>
        /// This function saves the data.
        /// </summary>
        /// <param name="quiltPatternName">
        /// The <see cref="string"/>.
        /// - QuiltPatternName
        /// - The QuiltPatternName.
        /// - Is Required
        /// </param>
        /// <param name="amount">
        /// The <see cref="decimal"/>.
        /// - Amount
        /// - The Amount.
        /// - Is Required
        /// </param>
        /// <param name="quiltSizeName">
        /// The <see cref="string"/>.
        /// - QuiltSizeName
        /// - The QuiltSizeName.
        /// - Is Required
        /// </param>
        /// <param name="ratingName">
        /// The <see cref="string"/>.
        /// - RatingName
        /// - The RatingName.
        /// - Is Required
        /// </param>
        /// <param name="myinventorylistid">
        /// The <see cref="int"/>.
        /// - MyInventoryListID
        /// - The MyInventoryListID.
        /// - Is Required
        /// </param>
        /// <param name="description">
        /// The <see cref="string"/>.
        /// - Description
        /// - The Description.
        /// - Is Required
        /// </param>
        /// <param name="categoryItemsCheckedListBox">
        /// The <see cref="CheckedListBox"/>.
        /// - CategoryItemsCheckedListBox
        /// - The CategoryItemsCheckedListBox.
        /// - Is Required
        /// </param>
        /// <param name="keywordCheckedListBox">
        /// The <see cref="CheckedListBox"/>.
        /// - KeywordCheckedListBox
        /// - The KeywordCheckedListBox.
        /// - Is Required
        /// </param>
        /// <param name="comboBoxQuiltPattern">
        /// The <see cref="ComboBox"/>.
        /// - ComboBoxQuiltPattern
        /// - The ComboBoxQuiltPattern.
        /// - Is Required
        /// </param>
        /// <param name="comboBoxQuiltSize">
        /// The <see cref="ComboBox"/>.
        /// - ComboBoxQuiltSize
        /// - The ComboBoxQuiltSize.
        /// - Is Required
        /// </param>
        /// <param name="comboBoxQuiltPatternRating">
        /// The <see cref="ComboBox"/>.
        /// - ComboBoxQuiltPatternRating
        /// - The ComboBoxQuiltPatternRating.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// - True if saved, otherwise false.
        /// </returns>
        public override bool Save(string quiltPatternName, decimal amount, string quiltSizeName, string ratingName, int myinventorylistid, string description, CheckedListBox categoryItemsCheckedListBox, CheckedListBox keywordCheckedListBox, ComboBox comboBoxQuiltPattern, ComboBox comboBoxQuiltSize, ComboBox comboBoxQuiltPatternRating)
        {
            bool isSaved = false;
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.MyInventoryQuiltPatterns myinventoryquiltpatterns = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.MyInventoryQuiltPatterns();
            DataTable saveMyInventoryQuiltPatternsDataTable;

            //  Update the Record Values
            int quiltpatternID = 0;
            // A selected combo entry overrides the name passed in. With no combo, or no selection,
            // the id stays 0 and is saved as 0.
            if ((comboBoxQuiltPattern != null))
            {
                if ((comboBoxQuiltPattern.SelectedItem != null))
                {
                    quiltPatternName = comboBoxQuiltPattern.SelectedItem.ToString();
                    quiltpatternID = this.GetQuiltPatternID(quiltPatternName);
                }
            }

            int quiltsizeID = 0;
            if ((comboBoxQuiltSize != null))
            {
                if ((comboBoxQuiltSize.SelectedItem != null))
                {
                    quiltSizeName = comboBoxQuiltSize.SelectedItem.ToString();
                    quiltsizeID = this.GetQuiltSizeID(quiltSizeName);
                }
            }

            int qpratingsID = 0;
            if ((comboBoxQuiltPatternRating != null))
            {
                if ((comboBoxQuiltPatternRating.SelectedItem != null))
                {
                    ratingName = comboBoxQuiltPatternRating.SelectedItem.ToString();
                    qpratingsID = this.GetRatingID(ratingName);
                }
            }

            // currentID 0 adds a new record; any other value changes the existing one.
            if ((this.currentID == 0))
            {
                // Load comes before Add because Add is given the DAO's currentDataTable. Keep
                // these two steps in this order.
                saveMyInventoryQuiltPatternsDataTable = myinventoryquiltpatterns.Load();
                isSaved = myinventoryquiltpatterns.Add(myinventoryquiltpatterns.currentDataTable, quiltpatternID, amount, quiltsizeID, qpratingsID, myinventorylistid, description);
            }
            else
            {
                saveMyInventoryQuiltPatternsDataTable = myinventoryquiltpatterns.Load(this.currentID);
                isSaved = myinventoryquiltpatterns.Change(this.currentID, quiltpatternID, amount, quiltsizeID, qpratingsID, myinventorylistid, description);
            }

            // The DAO is saved only if Add or Change succeeded. A false result at any step skips
            // all the steps after it.
            if (isSaved)
            {
                isSaved = myinventoryquiltpatterns.Save();
            }

            if (isSaved)
            {
                // A new entry is the last row added to the table; an existing one is found by its
                // currentID. currentID takes the row's id column, and the category and keyword links
                // below use that value.
                DataRow updateMyInventoryQuiltPatternsDataRow = (this.currentID == 0)
                    ? myinventoryquiltpatterns.currentDataTable.Rows[myinventoryquiltpatterns.currentDataTable.Rows.Count - 1]
                    : myinventoryquiltpatterns.Find(this.currentID);
                if ((updateMyInventoryQuiltPatternsDataRow != null))
                {
                    this.currentID = Convert.ToInt32(updateMyInventoryQuiltPatternsDataRow[myinventoryquiltpatterns.FIELD_MYINVENTORYQUILTPATTERNID].ToString());
                }

                // Categories are saved before keywords. Keywords are saved only if the categories
                // succeeded, so the return value is true only when every step succeeded.
                isSaved = this.SaveModuleItemCategoryItems("QuiltPatterns", categoryItemsCheckedListBox);
                if (isSaved)
                {
                    isSaved = this.SaveModuleItemKeywords(keywordCheckedListBox);
                }
            }

            myinventoryquiltpatterns = null;
            return isSaved;
        }


        /// <summary>
        /// This function returns the delete message.
        /// </summary>
        /// <param name="quiltPatternName">
        /// The <see cref="string"/>.
        /// - QuiltPatternName
        /// - The QuiltPatternName.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// - Delete message.
        /// </returns>
        public override string GetDeleteMessage(string quiltPatternName)
        {
            // For "Rose Star" this produces "Are you sure you want to delete the Rose Star
            // quiltPattern?"
            string deleteMessage = ("Are you sure you want to delete the " + (quiltPatternName + " quiltPattern?"));
            return deleteMessage;
        }
        #endregion



    }

    /// <summary>
    /// Wish-list counterpart of the inventory controller. It follows the same rules: currentID 0
    /// means add, and the lookup tables are cached on first use.
    /// </summary>
    public class MyWishListQuiltPatternAddEditItemController : IAddEditItemController
    {
        private const string MODULENAME = "MyWishListQuiltPatternAddEditItemController.cs";
        public string delimStr = ",";

        /// <summary>
        /// This method creates the MyWishListQuiltPatternAddEditItemController.
        /// </summary>
        /// <param name="currentid">
        /// The <see cref="int"/>.
        /// - CurrentID
        /// - The current MyWishListQuiltPattern ID.
        /// - Is Required
        /// </param>
        /// <param name="mdiparent">
        /// The <see cref="Form"/>.
        /// - MdiParent
        /// - The main mdi parent form.
        /// - Is Required
        /// </param>
        /// <param name="currentmodule">
        /// The <see cref="easyModule"/>.
        /// - CurrentModule
        /// - The current CurrentModule.
        /// - Is Required
        /// </param>

        public MyWishListQuiltPatternAddEditItemController(int currentid, Form mdiparent, easyModule currentmodule)
        {
            this.mdiParent = mdiparent;
            if ((currentmodule != null))
            {
                this.currentModule = currentmodule;
                this.currentModuleID = currentmodule.currentModuleID;
            }

            this.currentMode = Mode.Add;
            this.currentID = currentid;
            // An id of 0 means Add mode, and the constructor returns before any loading. Otherwise
            // the item, its category links and its keywords are loaded before the mode becomes
            // Edit.
            if ((this.currentID == 0))
            {
                this.currentMode = Mode.Add;
                return;
            }

            this.LoadQuiltPatternData(this.currentID);
            this.LoadCategoryItemData(this.currentID);
            this.LoadKeywordData(this.currentID);
            // This is set after the loads so Edit holds even when no row was found.
            this.currentMode = Mode.Edit;
        }



        // << Edit Controller Actions Region Starts Here >>

        #region "Edit Controller Actions"


        /// <summary>
        /// This function loads the QuiltPatternCategoryItemsListBox.
        /// </summary>
        /// <param name="checkedListBoxQuiltPatternCategoryItems">
        /// The <see cref="CheckedListBox"/>.
        /// - CheckedListBoxQuiltPatternCategoryItems
        /// - The CheckedListBoxQuiltPatternCategoryItems.
        /// - Is Required
        /// </param>
        public override void LoadQuiltPatternCategoryItemsListBox(CheckedListBox checkedListBoxQuiltPatternCategoryItems)
        {
            // Clearing first keeps repeated loads from duplicating entries.
            this.ClearListBox(checkedListBoxQuiltPatternCategoryItems);
            //  Load the CategoryItems List
            int categoryID = this.GetCategoryID("QUILTPATTERNS");
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.CategoryItems categoryitems = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.CategoryItems();
            // Keeps the category's items that are not deleted. For categoryID 7: Convert(<category
            // id column>, 'System.Int32') = 7 and Convert(<deleted column>, 'System.Boolean') =
            // false.
            string rowFilter = ("Convert(" + categoryitems.FIELD_CATEGORYITEMCATEGORYID + ", \'System.Int32\') = " + categoryID) + " and Convert(" + categoryitems.FIELD_CATEGORYITEMISDELETED + ", \'System.Boolean\') = false";
            // The cached category table is also the one used to resolve names when ticking, so it
            // must be loaded first.
            if (this.categoryItemsDataTable == null)
            {
                this.categoryItemsDataTable = categoryitems.Load();
            }

            string tableName = categoryitems.TABLE_NAME;
            string sort = categoryitems.FIELD_CATEGORYITEMNAME;

            DataView categoryitemsDataView = new DataView(this.categoryItemsDataTable, rowFilter, categoryitems.FIELD_CATEGORYITEMNAME, DataViewRowState.CurrentRows);
            this.LoadListBox(checkedListBoxQuiltPatternCategoryItems, categoryitemsDataView, rowFilter, categoryitems.FIELD_CATEGORYITEMNAME);
            // Now set data
            this.SetCategoryItemsData(checkedListBoxQuiltPatternCategoryItems);
        }


        /// <summary>
        /// This function sets the CategoryItemsData.
        /// </summary>
        /// <param name="checkedListBoxQuiltPatternCategoryItems">
        /// The <see cref="CheckedListBox"/>.
        /// - CheckedListBoxQuiltPatternCategoryItems
        /// - The CheckedListBoxQuiltPatternCategoryItems.
        /// - Is Required
        /// </param>
        public override void SetCategoryItemsData(CheckedListBox checkedListBoxQuiltPatternCategoryItems)
        {
            // Set data
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.CategoryItems categoryitems = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.CategoryItems();
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.ModuleItemCategoryItems moduleitemcategoryitems = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.ModuleItemCategoryItems();
            // The links are reloaded on every call for the current module and item. For a new item
            // the id is 0.
            this.moduleItemCategoryItemsDataTable = moduleitemcategoryitems.LoadByModuleItem(this.currentModuleID, this.currentID);
            // Loop through each category item checked
            if ((this.moduleItemCategoryItemsDataTable != null))
            {
                foreach (DataRow tempModuleItemCategoryItemRow in this.moduleItemCategoryItemsDataTable.Rows)
                {
                    // A DBNull or non-numeric id makes Convert.ToInt32 throw.
                    int categoryItemID = Convert.ToInt32(tempModuleItemCategoryItemRow[moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
                    // Every linked id must exist in the cached table. A null row throws on the
                    // next line.
                    DataRow categoryitemsDataRow = categoryitems.Find(this.categoryItemsDataTable, categoryItemID);
                    string categoryItemName = categoryitemsDataRow[categoryitems.FIELD_CATEGORYITEMNAME].ToString();
                    if ((checkedListBoxQuiltPatternCategoryItems != null))
                    {
                        for (int i = 0; (i < checkedListBoxQuiltPatternCategoryItems.Items.Count); i++)
                        {
                            // Items are matched by their displayed name, and only the first match
                            // is ticked.
                            if ((checkedListBoxQuiltPatternCategoryItems.Items[i].ToString() == categoryItemName))
                            {
                                checkedListBoxQuiltPatternCategoryItems.SetItemChecked(i, true);
                                break;
                            }
                        }
                    }
                }
            }

            categoryitems = null;
            moduleitemcategoryitems = null;
        }


        /// <summary>
        /// This function loads the QuiltPatternKeywordsListBox.
        /// </summary>
        /// <param name="checkedListBoxQuiltPatternKeywords">
        /// The <see cref="CheckedListBox"/>.
        /// - CheckedListBoxQuiltPatternKeywords
        /// - The CheckedListBoxQuiltPatternKeywords.
        /// - Is Required
        /// </param>
        public override void LoadQuiltPatternKeywordsListBox(CheckedListBox checkedListBoxQuiltPatternKeywords)
        {
            // Clearing first prevents duplicate keywords when the list is reloaded.
            this.ClearListBox(checkedListBoxQuiltPatternKeywords);
            //  Load the Keywords List
            int categoryID = this.GetCategoryID("QuiltPatterns");
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.Keywords keywords = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.Keywords();
            string rowFilter = ("Convert(" + keywords.FIELD_KEYWORDISDELETED + ", \'System.Boolean\') = false");
            // Keywords for the module are cached after the first load and used to resolve names in
            // SetKeywordsData.
            if (this.keywordsDataTable == null)
            {
                this.keywordsDataTable = keywords.LoadByModule(this.currentModuleID);
            }

            string tableName = keywords.TABLE_NAME;
            string sort = keywords.FIELD_KEYWORDNAME;

            DataView keywordsDataView = new DataView(this.keywordsDataTable, rowFilter, keywords.FIELD_KEYWORDNAME, DataViewRowState.CurrentRows);
            // LoadKeywordListBox fills the list box. LoadKeywordData then refreshes the item's
            // keywords before ticking.
            this.LoadKeywordListBox(checkedListBoxQuiltPatternKeywords);
            this.LoadKeywordData(this.currentID);
            // Now set data
            this.SetKeywordsData(checkedListBoxQuiltPatternKeywords);
        }


        /// <summary>
        /// This function sets the KeywordsData.
        /// </summary>
        /// <param name="checkedListBoxQuiltPatternKeywords">
        /// The <see cref="CheckedListBox"/>.
        /// - CheckedListBoxQuiltPatternKeywords
        /// - The CheckedListBoxQuiltPatternKeywords.
        /// - Is Required
        /// </param>
        public override void SetKeywordsData(CheckedListBox checkedListBoxQuiltPatternKeywords)
        {
            // Set data
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.Keywords keywords = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.Keywords();
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.ModuleItemKeywords moduleitemkeywords = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.ModuleItemKeywords();
            // The keyword links are reloaded each time for the current module and item id.
            this.moduleItemKeywordsDataTable = moduleitemkeywords.LoadByModuleItem(this.currentModuleID, this.currentID);
            // Loop through each keyword checked
            if ((this.moduleItemKeywordsDataTable != null))
            {
                foreach (DataRow tempModuleItemKeywordRow in this.moduleItemKeywordsDataTable.Rows)
                {
                    int keywordID = Convert.ToInt32(tempModuleItemKeywordRow[moduleitemkeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
                    // If a linked keyword is missing from the cached table, reading its name
                    // throws.
                    DataRow keywordsDataRow = keywords.Find(this.keywordsDataTable, keywordID);
                    string keywordName = keywordsDataRow[keywords.FIELD_KEYWORDNAME].ToString();
                    if ((checkedListBoxQuiltPatternKeywords != null))
                    {
                        for (int i = 0; (i < checkedListBoxQuiltPatternKeywords.Items.Count); i++)
                        {
                            // Keywords are matched by displayed name, and only the first match is
                            // ticked.
                            if ((checkedListBoxQuiltPatternKeywords.Items[i].ToString() == keywordName))
                            {
                                checkedListBoxQuiltPatternKeywords.SetItemChecked(i, true);
                                break;
                            }
                        }
                    }
                }
            }

            keywords = null;
            moduleitemkeywords = null;
        }


        /// <summary>
        /// This function loads the QuiltPatternManufacturerComboBox.
        /// </summary>
        /// <param name="comboBox">
        /// The <see cref="ComboBox"/>.
        /// - ComboBox
        /// - The ComboBox.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="ComboBox"/>.
        /// - Combobox.
        /// </returns>
        public override ComboBox LoadQuiltPatternManufacturerComboBox(ComboBox comboBox)
        {
            // Manufacturers are read on every call and not cached. Deleted rows are hidden, and
            // the rest are sorted by name.
            this.ClearComboBox(comboBox);
            //  Load the Manufacturers List
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.Manufacturers manufacturers = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.Manufacturers();
            DataTable manufacturersDataTable = manufacturers.LoadByModule(this.currentModuleID);

            string rowFilter = ("Convert(" + manufacturers.FIELD_MANUFACTURERISDELETED + ", \'System.Boolean\') = false");
            string tableName = manufacturers.TABLE_NAME;
            string sort = manufacturers.FIELD_MANUFACTURERNAME;

            DataView manufacturersDataView = new DataView(manufacturersDataTable, rowFilter, manufacturers.FIELD_MANUFACTURERNAME, DataViewRowState.CurrentRows);
            this.LoadComboBox(comboBox, manufacturersDataView, manufacturers.FIELD_MANUFACTURERNAME);
            return comboBox;
        }


        /// <summary>
        /// This function loads the QuiltPatternComboBox.
        /// </summary>
        /// <param name="comboBox">
        /// The <see cref="ComboBox"/>.
        /// - ComboBox
        /// - The ComboBox.
        /// - Is Required
        /// </param>
        /// <param name="manufacturerID">
        /// The <see cref="int"/>.
        /// - ManufacturerID
        /// - The ManufacturerID.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="ComboBox"/>.
        /// - Combobox.
        /// </returns>
        public override ComboBox LoadQuiltPatternComboBox(ComboBox comboBox, int manufacturerID)
        {
            bool showDeleted = false;
            // This overload always hides deleted patterns.
            comboBox = this.LoadQuiltPatternComboBox(comboBox, manufacturerID, showDeleted);
            return comboBox;
        }


        /// <summary>
        /// This function loads the QuiltPatternComboBox.
        /// </summary>
        /// <param name="comboBox">
        /// The <see cref="ComboBox"/>.
        /// - ComboBox
        /// - The ComboBox.
        /// - Is Required
        /// </param>
        /// <param name="manufacturerID">
        /// The <see cref="int"/>.
        /// - ManufacturerID
        /// - The ManufacturerID.
        /// - Is Required
        /// </param>
        /// <param name="showDeleted">
        /// The <see cref="bool"/>.
        /// - ShowDeleted
        /// - The ShowDeleted.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="ComboBox"/>.
        /// - Combobox.
        /// </returns>
        public override ComboBox LoadQuiltPatternComboBox(ComboBox comboBox, int manufacturerID, bool showDeleted)
        {
            this.ClearComboBox(comboBox);

            //  Load the QuiltPatterns List
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.QuiltPatterns quiltpattern = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.QuiltPatterns();
            // The pattern table is cached after the first load. Later calls only rebuild the
            // filter.
            if ((this.quiltPatternsDataTable == null))
            {
                this.quiltPatternsDataTable = quiltpattern.Load();
            }

            // An empty filter shows all rows. That happens only when showDeleted is true and
            // manufacturerID is 0.
            string rowFilter = "";
            if (!showDeleted)
            {
                rowFilter = ("Convert(" + quiltpattern.FIELD_QUILTPATTERNISDELETED + ", \'System.Boolean\') = false");
            }

            // 0 means all manufacturers. Any other value limits the list to that maker.
            if ((manufacturerID
                        != 0))
            {
                // The joining " AND " is added only when a deleted filter already exists.
                if (!string.IsNullOrEmpty(rowFilter))
                {
                    rowFilter += " AND ";
                }

                // For example, showDeleted false and manufacturerID 3 give Convert(<deleted
                // column>, 'System.Boolean') = false AND Convert(<manufacturer id column>,
                // 'System.Int32') = 3.
                rowFilter = (rowFilter 
                            + ("Convert(" 
                                + (quiltpattern.FIELD_QUILTPATTERNMANUFACTURERID + (", \'System.Int32\') = " + manufacturerID))));
            }

            string tableName = quiltpattern.TABLE_NAME;
            string sort = quiltpattern.FIELD_QUILTPATTERNNAME;

            DataView quiltpatternsDataView = new DataView(this.quiltPatternsDataTable, rowFilter, quiltpattern.FIELD_QUILTPATTERNNAME, DataViewRowState.CurrentRows);
            this.LoadComboBox(comboBox, quiltpatternsDataView, quiltpattern.FIELD_QUILTPATTERNNAME);
            return comboBox;
        }


        /// <summary>
        /// This function loads the QuiltSizesComboBox.
        /// </summary>
        /// <param name="comboBox">
        /// The <see cref="ComboBox"/>.
        /// - ComboBox
        /// - The ComboBox.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="ComboBox"/>.
        /// - Combobox.
        /// </returns>
        public override ComboBox LoadQuiltSizesComboBox(ComboBox comboBox)
        {
            this.ClearComboBox(comboBox);
            // "-- None --" is added as an explicit choice. Its text goes through GetQuiltSizeID on
            // save.
            comboBox.Items.Add("-- None --");
            //  Load the Categories List
            int categoryID = this.GetCategoryID("QUILTSIZES");
            this.LoadComboBox(comboBox, categoryID);
            return comboBox;
        }


        /// <summary>
        /// This function loads the QuiltPatternRatingComboBox.
        /// </summary>
        /// <param name="comboBoxQuiltPatternRating">
        /// The <see cref="ComboBox"/>.
        /// - ComboBoxQuiltPatternRating
        /// - The ComboBoxQuiltPatternRating.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="ComboBox"/>.
        /// - Combobox.
        /// </returns>
        public override ComboBox LoadQuiltPatternRatingComboBox(ComboBox comboBoxQuiltPatternRating)
        {
            this.ClearComboBox(comboBoxQuiltPatternRating);
            //  Load the Ratings List
            int categoryID = this.GetCategoryID("RATINGS");
            comboBoxQuiltPatternRating = this.LoadComboBox(comboBoxQuiltPatternRating, categoryID);
            return comboBoxQuiltPatternRating;
        }


        /// <summary>
        /// This function loads the QuiltPatternData.
        /// </summary>
        /// <param name="myWishListQuiltPatternID">
        /// The <see cref="int"/>.
        /// - MyWishListQuiltPatternID
        /// - The MyWishListQuiltPatternID.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// - True if loaded, otherwise false.
        /// </returns>
        public override bool LoadQuiltPatternData(int myWishListQuiltPatternID)
        {
            // The method returns true even when no row matched. In that case currentDataRow and
            // currentMode are not changed.
            bool isLoaded = false;
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.MyWishListQuiltPatterns mywishlistquiltpatterns = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.MyWishListQuiltPatterns();
            DataTable searchMyWishListQuiltPatternsDataTable = mywishlistquiltpatterns.Load(myWishListQuiltPatternID);
            if ((searchMyWishListQuiltPatternsDataTable != null))
            {
                if ((searchMyWishListQuiltPatternsDataTable.Rows.Count > 0))
                {
                    // Only the first returned row becomes the current record.
                    this.currentDataRow = searchMyWishListQuiltPatternsDataTable.Rows[0];
                    this.currentMode = Mode.Edit;
                }
            }

            mywishlistquiltpatterns = null;
            isLoaded = true;
            return isLoaded;
        }


        /// <summary>
        /// This function saves the data.
        /// </summary>
        /// <param name="quiltPatternName">
        /// The <see cref="string"/>.
        /// - QuiltPatternName
        /// - The QuiltPatternName.
        /// - Is Required
        /// </param>
        /// <param name="amount">
        /// The <see cref="decimal"/>.
        /// - Amount
        /// - The Amount.
        /// - Is Required
        /// </param>
        /// <param name="quiltSizeName">
        /// The <see cref="string"/>.
        /// - QuiltSizeName
        /// - The QuiltSizeName.
        /// - Is Required
        /// </param>
        /// <param name="ratingName">
        /// The <see cref="string"/>.
        /// - RatingName
        /// - The RatingName.
        /// - Is Required
        /// </param>
        /// <param name="mywishListlistid">
        /// The <see cref="int"/>.
        /// - MyWishListID
        /// - The MyWishListID.
        /// - Is Required
        /// </param>
        /// <param name="description">
        /// The <see cref="string"/>.
        /// - Description
        /// - The Description.
        /// - Is Required
        /// </param>
        /// <param name="categoryItemsCheckedListBox">
        /// The <see cref="CheckedListBox"/>.
        /// - CategoryItemsCheckedListBox
        /// - The CategoryItemsCheckedListBox.
        /// - Is Required
        /// </param>
        /// <param name="keywordCheckedListBox">
        /// The <see cref="CheckedListBox"/>.
        /// - KeywordCheckedListBox
        /// - The KeywordCheckedListBox.
        /// - Is Required
        /// </param>
        /// <param name="comboBoxQuiltPattern">
        /// The <see cref="ComboBox"/>.
        /// - ComboBoxQuiltPattern
        /// - The ComboBoxQuiltPattern.
        /// - Is Required
        /// </param>
        /// <param name="comboBoxQuiltSize">
        /// The <see cref="ComboBox"/>.
        /// - ComboBoxQuiltSize
        /// - The ComboBoxQuiltSize.
        /// - Is Required
        /// </param>
        /// <param name="comboBoxQuiltPatternRating">
        /// The <see cref="ComboBox"/>.
        /// - ComboBoxQuiltPatternRating
        /// - The ComboBoxQuiltPatternRating.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// - True if saved, otherwise false.
        /// </returns>
        public override bool Save(string quiltPatternName, decimal amount, string quiltSizeName, string ratingName, int mywishListlistid, string description, CheckedListBox categoryItemsCheckedListBox, CheckedListBox keywordCheckedListBox, ComboBox comboBoxQuiltPattern, ComboBox comboBoxQuiltSize, ComboBox comboBoxQuiltPatternRating)
        {
            bool isSaved = false;
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.MyWishListQuiltPatterns mywishlistquiltpatterns = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.MyWishListQuiltPatterns();
            DataTable saveMyWishListQuiltPatternsDataTable;

            //  Update the Record Values
            int quiltpatternID = 0;
            // A selected combo entry replaces the name passed in. Without a selection, the id
            // stays 0.
            if ((comboBoxQuiltPattern != null))
            {
                if ((comboBoxQuiltPattern.SelectedItem != null))
                {
                    quiltPatternName = comboBoxQuiltPattern.SelectedItem.ToString();
                    quiltpatternID = this.GetQuiltPatternID(quiltPatternName);
                }
            }

            int quiltsizeID = 0;
            if ((comboBoxQuiltSize != null))
            {
                if ((comboBoxQuiltSize.SelectedItem != null))
                {
                    quiltSizeName = comboBoxQuiltSize.SelectedItem.ToString();
                    quiltsizeID = this.GetQuiltSizeID(quiltSizeName);
                }
            }

            int qpratingsID = 0;
            if ((comboBoxQuiltPatternRating != null))
            {
                if ((comboBoxQuiltPatternRating.SelectedItem != null))
                {
                    ratingName = comboBoxQuiltPatternRating.SelectedItem.ToString();
                    qpratingsID = this.GetRatingID(ratingName);
                }
            }

            // currentID 0 adds a new record; any other value changes the existing one.
            if ((this.currentID == 0))
            {
                // Load must run before Add, because Add is given the DAO's currentDataTable.
                saveMyWishListQuiltPatternsDataTable = mywishlistquiltpatterns.Load();
                isSaved = mywishlistquiltpatterns.Add(mywishlistquiltpatterns.currentDataTable, quiltpatternID, amount, quiltsizeID, qpratingsID, mywishListlistid, description);
            }
            else
            {
                saveMyWishListQuiltPatternsDataTable = mywishlistquiltpatterns.Load(this.currentID);
                isSaved = mywishlistquiltpatterns.Change(this.currentID, quiltpatternID, amount, quiltsizeID, qpratingsID, mywishListlistid, description);
            }

            // The DAO is saved only if Add or Change succeeded. A false result at any step skips
            // the rest.
            if (isSaved)
            {
                isSaved = mywishlistquiltpatterns.Save();
            }

            if (isSaved)
            {
                // A new entry is the last row added to the table; an existing one is found by its
                // currentID. The row supplies the id that the link saves below use.
                DataRow updateMyWishListQuiltPatternsDataRow = (this.currentID == 0)
                    ? mywishlistquiltpatterns.currentDataTable.Rows[mywishlistquiltpatterns.currentDataTable.Rows.Count - 1]
                    : mywishlistquiltpatterns.Find(this.currentID);
                if ((updateMyWishListQuiltPatternsDataRow != null))
                {
                    this.currentID = Convert.ToInt32(updateMyWishListQuiltPatternsDataRow[mywishlistquiltpatterns.FIELD_MYWISHLISTQUILTPATTERNID].ToString());
                }

                // Categories are saved first. Keywords are saved only if the categories succeeded,
                // so the result is true only when every step succeeded.
                isSaved = this.SaveModuleItemCategoryItems("QuiltPatterns", categoryItemsCheckedListBox);
                if (isSaved)
                {
                    isSaved = this.SaveModuleItemKeywords(keywordCheckedListBox);
                }
            }

            mywishlistquiltpatterns = null;
            return isSaved;
        }


        /// <summary>
        /// This function returns the delete message.
        /// </summary>
        /// <param name="quiltPatternName">
        /// The <see cref="string"/>.
        /// - QuiltPatternName
        /// - The QuiltPatternName.
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// - Delete message.
        /// </returns>
        public override string GetDeleteMessage(string quiltPatternName)
        {
            // For "Rose Star" this produces "Are you sure you want to delete the Rose Star
            // quiltPattern?"
            string deleteMessage = ("Are you sure you want to delete the " + (quiltPatternName + " quiltPattern?"));
            return deleteMessage;
        }
        #endregion



    }

    /// <summary>
    /// Controller for naming an inventory list. It keeps the passed row, parent form and module;
    /// the mode argument is not stored.
    /// </summary>
    public class MyInventoryListAddEditItemController : IAddEditItemController
    {
        private const string MODULENAME = "MyInventoryListAddEditItemController.cs";

        /// <summary>
        /// This method creates the MyInventoryListAddEditItemController.
        /// </summary>
        /// <param name="datarow">
        /// The <see cref="DataRow"/>.
        /// - DataRow
        /// - The current DataRow.
        /// - Is Required
        /// </param>
        /// <param name="mode">
        /// The <see cref="string"/>.
        /// - Mode
        /// - The mode.
        /// - Is Required
        /// </param>
        /// <param name="mdiparent">
        /// The <see cref="Form"/>.
        /// - MdiParent
        /// - The main mdi parent form.
        /// - Is Required
        /// </param>
        /// <param name="currentmodule">
        /// The <see cref="easyModule"/>.
        /// - CurrentModule
        /// - The current CurrentModule.
        /// - Is Required
        /// </param>

        public MyInventoryListAddEditItemController(DataRow datarow, string mode, Form mdiparent, easyModule currentmodule)
        {
            this.currentDataRow = datarow;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }



        // << Edit Controller Actions Region Starts Here >>

        #region "Edit Controller Actions"


        /// <summary>
        /// This Function checks to see if a new MyInventoryList Name already exists.
        /// </summary>
        /// <param name="newName">
        /// The <see cref="string"/>.
        /// - NewName
        /// - The New Name
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// - True if duplicated, otherwise false.
        /// </returns>
        public override bool IsDuplicateName(string newName)
        {
            bool isDuplicate = false;
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.MyInventoryLists myinventorylists = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.MyInventoryLists();
            // newName is passed to Find unchanged. The result is true only when Find returns a
            // row.
            DataRow searchMyInventoryListsDataRow = myinventorylists.Find(newName);
            if ((searchMyInventoryListsDataRow != null))
            {
                isDuplicate = true;
            }

            myinventorylists = null;
            return isDuplicate;
        }
        #endregion



    }

    /// <summary>
    /// Controller for naming a wish list. It keeps the passed row, parent form and module; the mode
    /// argument is not stored.
    /// </summary>
    public class MyWishListListAddEditItemController : IAddEditItemController
    {
        private const string MODULENAME = "MyWishListListAddEditItemController.cs";

        /// <summary>
        /// This method creates the MyWishListListAddEditItemController.
        /// </summary>
        /// <param name="datarow">
        /// The <see cref="DataRow"/>.
        /// - DataRow
        /// - The current DataRow.
        /// - Is Required
        /// </param>
        /// <param name="mode">
        /// The <see cref="string"/>.
        /// - Mode
        /// - The mode.
        /// - Is Required
        /// </param>
        /// <param name="mdiparent">
        /// The <see cref="Form"/>.
        /// - MdiParent
        /// - The main mdi parent form.
        /// - Is Required
        /// </param>
        /// <param name="currentmodule">
        /// The <see cref="easyModule"/>.
        /// - CurrentModule
        /// - The current CurrentModule.
        /// - Is Required
        /// </param>

        public MyWishListListAddEditItemController(DataRow datarow, string mode, Form mdiparent, easyModule currentmodule)
        {
            this.currentDataRow = datarow;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }



        // << Edit Controller Actions Region Starts Here >>

        #region "Edit Controller Actions"


        /// <summary>
        /// This Function checks to see if a new MyWishListList Name already exists.
        /// </summary>
        /// <param name="newName">
        /// The <see cref="string"/>.
        /// - NewName
        /// - The New Name
        /// - Is Required
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// - True if duplicated, otherwise false.
        /// </returns>
        public override bool IsDuplicateName(string newName)
        {
            bool isDuplicate = false;
            QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.MyWishListLists mywishlistlists = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.MyWishListLists();
            // newName is passed to Find unchanged. The result is true only when a row comes back.
            DataRow searchMyWishListsDataRow = mywishlistlists.Find(newName);
            if ((searchMyWishListsDataRow != null))
            {
                isDuplicate = true;
            }

            mywishlistlists = null;
            return isDuplicate;
        }
        #endregion



    }
}
