/*
 * Backs the add and edit form for one sewing pattern entry stored through
 * MyInventorySewingPatterns, holding a pattern, amount, size, rating, list id and description. It
 * fills the form's checked lists and combo boxes from data tables and checks the category items
 * and keywords already linked to the entry. The category item, keyword and pattern tables are
 * loaded once into inherited fields and reused by later fills. Save turns combo selections into
 * ids, adds or changes the row, refreshes currentID, and only then saves the linked category items
 * and keywords.
 */
using System;
using System.Windows.Forms;
using System.Data; 
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easySewingPatterns;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using IO = QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditItemController
{
    public class MyInventorySewPatternAddEditItemController : IAddEditItemController
    {
        #region Member Variables
        private const string MODULENAME = "MyInventorySewPatternAddEditItemController.cs";
        public string delimStr = ",";
        #endregion
        #region Constructors
        /// <summary>
        /// An id of 0 starts a new entry in Add mode with nothing loaded. Any other id loads the
        /// stored row, the linked category items and the keywords, and ends in Edit even if no
        /// stored row came back. A null currentmodule leaves currentModule and currentModuleID at
        /// their inherited values, and later module-based loads use that id.
        /// </summary>
        public MyInventorySewPatternAddEditItemController ( int currentid, Form mdiparent,  easyModule currentmodule)
        {
            mdiParent = mdiparent;
            if (currentmodule != null)
            {
                currentModule = currentmodule;
                currentModuleID = currentmodule.currentModuleID;
            }
            currentMode = IAddEditItemController.Mode.Add;
            currentID = currentid;

            if (currentID == 0)
            {
                currentMode = IAddEditItemController.Mode.Add;
            }
            else
            {
                LoadSewingPatternData(currentID);
                LoadCategoryItemData(currentID);
                LoadKeywordData(currentID);
                currentMode = IAddEditItemController.Mode.Edit;
            }
        }
        #endregion
        #region Class Methods    

        /// <summary>
        /// Clears the list, fills it with the SEWINGPATTERNS category's non-deleted items sorted by
        /// name, then checks the items linked to this entry. With a category id of 5 the filter
        /// reads Convert(&lt;category id field&gt;, 'System.Int32') = 5 and Convert(&lt;deleted
        /// field&gt;, 'System.Boolean') = false, so it compares converted column values.
        /// </summary>
        public override void LoadSewingPatternCategoryItemsListBox( System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternCategoryItems)
        {
            ClearListBox(checkedListBoxSewingPatternCategoryItems);
            int categoryID = GetCategoryID("SEWINGPATTERNS");
            /// populate default categoryitem.
            CategoryItems sewingPatternsCategoryItems = new CategoryItems();
            string filter = "Convert(" + sewingPatternsCategoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + " and Convert(" + sewingPatternsCategoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
            // Loaded in full only while the inherited field is null. SetCategoryItemsData resolves
            // names in this same table, so it must be filled before that call.
            if (categoryItemsDataTable == null)
                categoryItemsDataTable = sewingPatternsCategoryItems.Load();
            string tableName = sewingPatternsCategoryItems.TABLE_NAME;
            string fieldName = sewingPatternsCategoryItems.FIELD_CATEGORYITEMNAME;
            // CurrentRows leaves out rows that were deleted in the table but not yet saved.
            DataView sewingPatternsCategoryItemsView = new DataView(
                          categoryItemsDataTable,
                          filter,
                          fieldName,
                          DataViewRowState.CurrentRows
                   );
            LoadListBox(checkedListBoxSewingPatternCategoryItems, sewingPatternsCategoryItemsView, filter, sewingPatternsCategoryItems.FIELD_CATEGORYITEMNAME);
            /// check if any categoryitems got saved.
            SetCategoryItemsData(checkedListBoxSewingPatternCategoryItems);
        }// end method LoadSewingPatternCategoryItemsListBox

        /// <summary>
        /// Checks the list entries for category items linked to the current module and entry. Each
        /// link row's category item id is resolved to a name in the cached categoryItemsDataTable,
        /// and the first entry with that text is checked: a link to id 12 named Blouse checks the
        /// entry Blouse. Entries are only checked here, never unchecked, and the links stay in
        /// moduleItemCategoryItemsDataTable.
        /// </summary>
        public override void SetCategoryItemsData(System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternCategoryItems)
        {            
            /// fill class data with data as needed.
            CategoryItems categoryitems = new CategoryItems();
            ModuleItemCategoryItems sewingPatternCategoryItems = new ModuleItemCategoryItems();
            moduleItemCategoryItemsDataTable = sewingPatternCategoryItems.LoadByModuleItem(this.currentModuleID, this.currentID);
            if (moduleItemCategoryItemsDataTable != null)
            {
                foreach (DataRow row in moduleItemCategoryItemsDataTable.Rows)
                {
                    // The id goes through ToString before Convert.ToInt32, so any column type
                    // whose text is a whole number converts.
                    int categoryItemID = Convert.ToInt32(row[sewingPatternCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
                    DataRow categoryrow = categoryitems.Find(categoryItemsDataTable, categoryItemID);
                    string categoryitem = categoryrow[categoryitems.FIELD_CATEGORYITEMNAME].ToString();
                    if (checkedListBoxSewingPatternCategoryItems != null)
                    {
                        for (int i = 0; i < checkedListBoxSewingPatternCategoryItems.Items.Count; i++)
                        {
                            // This is an ordinal, case-sensitive text match against each entry's
                            // ToString. Because of the break, a name listed twice checks only its
                            // first entry.
                            if (checkedListBoxSewingPatternCategoryItems.Items[i].ToString() == categoryitem)
                            {
                                checkedListBoxSewingPatternCategoryItems.SetItemChecked(i, true);
                                /// no need to go on when found a match.
                                break;
                            }
                        } /// end loop through checkboxList values
                    } /// end checkedlistbox has data
                }  /// end loop through sewingPatternCategoryItems table collection
            } /// end valid data
            categoryitems = null;
            sewingPatternCategoryItems = null;
        } /// end method SetCategoryItemsData

        /// <summary>
        /// Clears the list, caches the module's keyword table on first use, fills the list through
        /// LoadKeywordListBox, reloads this entry's keyword data, and then checks its linked
        /// keywords. SetKeywordsData resolves names in keywordsDataTable, so the cache step must
        /// come before it.
        /// </summary>
        public override void LoadSewingPatternKeywordsListBox( System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternKeywords)
        {
            ClearListBox(checkedListBoxSewingPatternKeywords);
            int categoryID = GetCategoryID("SewingPatterns");
            /// populate default keyword.
            Keywords keywords = new Keywords();
            string filter = "Convert(" + keywords.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";
            if (keywordsDataTable == null)
                keywordsDataTable = keywords.LoadByModule(currentModuleID );
            string tableName = keywords.TABLE_NAME;
            string fieldName = keywords.FIELD_KEYWORDNAME;
            DataView keywordView = new DataView(
                          keywordsDataTable,
                          filter,
                          fieldName,
                          DataViewRowState.CurrentRows
                   );
            LoadKeywordListBox(checkedListBoxSewingPatternKeywords);
            LoadKeywordData(this.currentID);
            SetKeywordsData(checkedListBoxSewingPatternKeywords);
        }

        /// <summary>
        /// Follows the same steps as SetCategoryItemsData, but for keywords. Each link row's
        /// keyword id is resolved to a name in the cached keywordsDataTable, and the first list
        /// entry with that exact text is checked. The links are kept in
        /// moduleItemKeywordsDataTable.
        /// </summary>
        public override void SetKeywordsData(System.Windows.Forms.CheckedListBox checkedListBoxSewingPatternKeywords)
        {
            /// fill class data with data as needed.
            Keywords keywords = new Keywords ();
            ModuleItemKeywords SewingPatternKeywords = new ModuleItemKeywords();
            moduleItemKeywordsDataTable = SewingPatternKeywords.LoadByModuleItem(this.currentModuleID, this.currentID);
            if (moduleItemKeywordsDataTable != null)
            {
                foreach (DataRow row in moduleItemKeywordsDataTable.Rows)
                {
                    int keywordID = Convert.ToInt32(row[SewingPatternKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
                    DataRow keyrow = keywords.Find(keywordsDataTable, keywordID);
                    String keyword = keyrow[keywords.FIELD_KEYWORDNAME].ToString();
                    if (checkedListBoxSewingPatternKeywords != null)
                    {
                        for (int i = 0; i < checkedListBoxSewingPatternKeywords.Items.Count; i++)
                        {
                            if (checkedListBoxSewingPatternKeywords.Items[i].ToString() == keyword)
                            {
                                checkedListBoxSewingPatternKeywords.SetItemChecked(i, true);
                                /// no need to go on when found a match.
                                break;
                            }
                        } /// end loop through checkboxList values
                    } /// end checkedlistbox has data
                }  /// end loop through SewingPatternKeywords table collection
            } /// end valid data
            keywords = null;
            SewingPatternKeywords = null;
        } /// end method SetKeywordsData

        /// <summary>
        /// Fills the combo with the module's non-deleted manufacturers sorted by name and returns
        /// the same instance. This table is loaded fresh on each call and is not cached.
        /// </summary>
        public override ComboBox LoadSewingPatternManufacturerComboBox(ComboBox comboBox)
        {
            ClearComboBox(comboBox);
            /// populate default sewingPattern manufacturer.
            Manufacturers sewingPatternManufacturers = new Manufacturers();
            DataTable sewingPatternManufacturersDataTable = sewingPatternManufacturers.LoadByModule(currentModuleID);
            string filter = "Convert(" + sewingPatternManufacturers.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false";
            string tableName = sewingPatternManufacturers.TABLE_NAME;
            string fieldName = sewingPatternManufacturers.FIELD_MANUFACTURERNAME;
            DataView sewingPatternManufacturersView = new DataView(
                          sewingPatternManufacturersDataTable,
                          filter,
                          fieldName,
                          DataViewRowState.CurrentRows
                   );
            LoadComboBox(comboBox, sewingPatternManufacturersView, sewingPatternManufacturers.FIELD_MANUFACTURERNAME);
            return comboBox;
        }

        public override ComboBox LoadSewingPatternComboBox(ComboBox comboBox, int manufacturerID)
        {
            bool showDeleted = false;
            comboBox = LoadSewingPatternComboBox(comboBox, manufacturerID , showDeleted);
            return comboBox;
        }

        /// <summary>
        /// Fills the combo with pattern names sorted by name, built from a filter assembled in
        /// parts. showDeleted false and manufacturerID 3 give Convert(&lt;deleted&gt;,
        /// 'System.Boolean') = false AND Convert(&lt;manufacturer id&gt;, 'System.Int32') = 3.
        /// showDeleted true and manufacturerID 0 leave the filter empty, so every current row
        /// shows.
        /// </summary>
        public override ComboBox LoadSewingPatternComboBox(ComboBox comboBox, int manufacturerID, bool showDeleted)
        {
            ClearComboBox(comboBox);
            SewingPatterns sewingPatterns = new SewingPatterns();
            
            // The pattern table is loaded once, and later calls only re-filter the cached rows.
            if (sewingPatternsDataTable == null)
                sewingPatternsDataTable = sewingPatterns.Load();
            string filter = "";
            if (showDeleted == false )
                filter = "Convert(" + sewingPatterns.FIELD_SEWINGPATTERNISDELETED  + ", 'System.Boolean') = false";
            if (manufacturerID != 0)
            {
                // The joiner is added only after an existing clause, so a manufacturer-only filter
                // does not start with AND.
                if (!string.IsNullOrEmpty(filter))
                    filter += " AND ";
                filter = filter + "Convert(" + sewingPatterns.FIELD_SEWINGPATTERNMANUFACTURERID + ", 'System.Int32') = " + manufacturerID;
            }
            string tableName = sewingPatterns.TABLE_NAME;
            string fieldName = sewingPatterns.FIELD_SEWINGPATTERNNAME;
            DataView sewingPatternsView = new DataView(
                          sewingPatternsDataTable,
                          filter,
                          fieldName,
                          DataViewRowState.CurrentRows
                   );
            LoadComboBox(comboBox, sewingPatternsView, sewingPatterns.FIELD_SEWINGPATTERNNAME);
            return comboBox;
        }

        /// <summary>
        /// The '-- None --' entry is added before the size category entries. If it is selected,
        /// Save passes its text to GetSewingPatternSizeID like any other size.
        /// </summary>
        public override ComboBox LoadSewingPatternSizesComboBox(ComboBox comboBox)
        {
            ClearComboBox(comboBox);
            comboBox.Items.Add("-- None --");

            int categoryID = GetCategoryID("SEWINGPATTERNSIZES");
            LoadComboBox(comboBox, categoryID);
            return comboBox;
        }


        /// <summary>
        /// There is no none entry here, so in Save a rating id of 0 comes only from a null box or
        /// no selection.
        /// </summary>
        public override ComboBox LoadSewingPatternRatingComboBox(ComboBox comboBoxSewingPatternRating )
        {
            ClearComboBox(comboBoxSewingPatternRating);
            int categoryID = GetCategoryID("RATINGS");
            comboBoxSewingPatternRating = LoadComboBox(comboBoxSewingPatternRating, categoryID);
            return comboBoxSewingPatternRating;
        }

        /// <summary>
        /// Keeps the first row found for the id in currentDataRow and switches to Edit. The result
        /// is true on every path, so whether a row was found shows only in currentDataRow and
        /// currentMode.
        /// </summary>
        public override bool LoadSewingPatternData(int  myInventorySewingPatternID)
        {
            /// populates currentDataRow with selected myInventorySewingPatternID.
            bool success = false;
            MyInventorySewingPatterns myInventorySewingPatterns = new MyInventorySewingPatterns();
            DataTable datatable = myInventorySewingPatterns.Load(myInventorySewingPatternID);
            if (datatable != null)
            {
                if (datatable.Rows.Count > 0)
                {
                    currentDataRow = datatable.Rows[0];
                    this.currentMode = IAddEditItemController.Mode.Edit;
                }
            }
            myInventorySewingPatterns = null;
            success = true;
            return success;
        } // end LoadSewingPatternData

      
        /// <summary>
        /// Resolves the combo selections to ids, adds or changes the row and saves it. It then
        /// saves the linked category items and then the keywords, and each later step runs only if
        /// the one before it succeeded. A combo with a selection replaces the matching name
        /// parameter with the selected text; a null box or no selection leaves that id at 0.
        /// </summary>
        public override bool Save(string sewingPatternName, decimal amount, string  sewingSizeName, string ratingName, int myinventorylistid, string description, System.Windows.Forms.CheckedListBox categoryItemsCheckedListBox, System.Windows.Forms.CheckedListBox keywordCheckedListBox, System.Windows.Forms.ComboBox comboBoxSewingPattern, System.Windows.Forms.ComboBox comboBoxSewingPatternSize, System.Windows.Forms.ComboBox comboBoxSewingPatternRating)
        {
            bool success = false;
            MyInventorySewingPatterns myInventorySewingPatterns = new MyInventorySewingPatterns ();
            DataTable datatable;
            int sewingPatternid = 0;
            int sizeid;
            int ratingid;
            
            
            if (comboBoxSewingPattern != null)
            {
                if (comboBoxSewingPattern .SelectedItem != null)
                {
                    sewingPatternName = comboBoxSewingPattern.SelectedItem.ToString();
                    sewingPatternid = this.GetSewingPatternID(sewingPatternName);
                }
            } // end if comboBoxSewingPattern is not null

            sizeid = 0;
            if (comboBoxSewingPatternSize != null)
            {
                if (comboBoxSewingPatternSize.SelectedItem != null)
                {
                    sewingSizeName = comboBoxSewingPatternSize.SelectedItem.ToString();
                    sizeid = GetSewingPatternSizeID(sewingSizeName);
                }
            } // end if comboBoxSewingPatternSize is not null

            ratingid = 0;
            if (comboBoxSewingPatternRating != null)
            {
                if (comboBoxSewingPatternRating.SelectedItem != null)
                {
                    ratingName = comboBoxSewingPatternRating.SelectedItem.ToString();
                    ratingid = GetRatingID(ratingName);
                }
            } // end if comboBoxSewingPatternRating is not null
      
            // currentID 0 means a new entry, so the whole table is loaded and Add receives
            // currentDataTable to append to. Otherwise only the row for currentID is loaded before
            // Change.
            if (this.currentID == 0)
            {
                datatable = myInventorySewingPatterns.Load();
                success = myInventorySewingPatterns.Add(myInventorySewingPatterns.currentDataTable, sewingPatternid ,amount,  sizeid, ratingid, myinventorylistid , description);
            }
            else
            {
                datatable = myInventorySewingPatterns.Load(this.currentID);
                success = myInventorySewingPatterns.Change(this.currentID, sewingPatternid , amount,  sizeid, ratingid, myinventorylistid, description );
            }

            if (success == true)
                success = myInventorySewingPatterns.Save();
            
            /// if save is successful,
            /// get id and update this.currentID
            if (success == true )
            {
                // A new entry is the last row added to the table; an existing one is found by id.
                DataRow row = (this.currentID == 0)
                    ? myInventorySewingPatterns.currentDataTable.Rows[myInventorySewingPatterns.currentDataTable.Rows.Count - 1]
                    : myInventorySewingPatterns.Find(this.currentID);
                // The saved row's id becomes currentID, so a new entry's 0 is replaced by its
                // stored id before the category item and keyword saves run. If no row is found,
                // currentID is left unchanged.
                if (row != null)
                {
                    this.currentID = Convert.ToInt32 (row[myInventorySewingPatterns.FIELD_MYINVENTORYSEWINGPATTERNID].ToString());
                }

                /// save module itemcategoryitems.
                success = SaveModuleItemCategoryItems("SewingPatterns", categoryItemsCheckedListBox);

                /// save module itemkeywords.
                if ( success == true)
                    success = SaveModuleItemKeywords(keywordCheckedListBox);
                
            } // end save is successful

            myInventorySewingPatterns = null;
            return success;

        } // end Save

        /// <summary>
        /// For example, Summer Dress gives 'Are you sure you want to delete the Summer Dress
        /// sewingPattern?'.
        /// </summary>
        public override string GetDeleteMessage (string sewingPatternName)
        {
            string message = "Are you sure you want to delete the " + sewingPatternName + " sewingPattern?";
            return message;
        } // end GetDeleteMessage
      
        #endregion
    }
}
