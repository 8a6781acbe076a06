/*
 * Runs an add/edit form for a fabric entry on a wish list. The behaviour matches the inventory
 * fabric controller, but it reads and writes MyWishListFabrics. A nonzero id given to the
 * constructor loads that entry's row, category links and keywords and ends in Edit mode. An id of
 * 0 stays in Add mode. The category item, keyword and fabric tables are cached in fields on first
 * use, and the Set methods match names against them. Each list box therefore has to be filled
 * before its entries are ticked. Save resolves the selected combo box texts to ids, adds or
 * changes the row and saves it. It then refreshes currentID and saves category items and keywords,
 * and the first failure ends the chain.
 */
using System;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController
{
    /// <summary>
    /// Works on state inherited from IAddEditItemController, such as currentID, currentMode,
    /// currentModuleID and the cached tables, and overrides its members.
    /// </summary>
    public class MyWishListFabricAddEditItemController : IAddEditItemController
    {
        private const string MODULENAME = "MyWishListFabricAddEditItemController.cs";
        public string delimStr = ",";

        /// <summary>
        /// An id of 0 is a new wish list entry. When currentmodule is null, currentModuleID is not
        /// set here, and the module-filtered loads below still use it.
        /// </summary>
        public MyWishListFabricAddEditItemController(int currentid, Form mdiparent, easyModule currentmodule)
        {
            mdiParent = mdiparent;
            if (currentmodule != null)
            {
                currentModule = currentmodule;
                currentModuleID = currentmodule.currentModuleID;
            }
            // Add is the default. Only the else branch below sets Edit.
            currentMode = Mode.Add;

            currentID = currentid;

            if (currentID == 0)
            {
                currentMode = Mode.Add;
            }
            else
            {
                // LoadFabricData can already set Edit when it finds the row. The assignment after
                // these loads makes Edit final for every nonzero id.
                LoadFabricData(currentID);
                LoadCategoryItemData(currentID);
                LoadKeywordData(currentID);
                currentMode = Mode.Edit;
            }
        }


        public override void LoadFabricCategoryItemsListBox(CheckedListBox checkedListBoxFabricCategoryItems)
        {
            ClearListBox(checkedListBoxFabricCategoryItems);

            // The category is chosen by the uppercase text "FABRICS", and its items fill the list
            // box.
            int fabricsId = GetCategoryID("FABRICS");

            CategoryItems catItems = new CategoryItems();

            // With a category id of 7, the filter keeps rows whose category id converts to 7 and
            // whose deleted flag converts to false.
            string displayFilter = "Convert(" + catItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + fabricsId + " and Convert(" + catItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
            // Loaded once per controller. SetCategoryItemsData later searches this same table.
            if (categoryItemsDataTable == null)
                categoryItemsDataTable = catItems.Load();
            string tableName = catItems.TABLE_NAME;
            string sortColumn = catItems.FIELD_CATEGORYITEMNAME;
            // The view keeps current rows that pass the filter and sorts them by item name.
            DataView categoryItemView = new DataView(categoryItemsDataTable, displayFilter, sortColumn, DataViewRowState.CurrentRows);

            LoadListBox(checkedListBoxFabricCategoryItems, categoryItemView, displayFilter, catItems.FIELD_CATEGORYITEMNAME);
            // Ticking happens after filling, through the parameterless overload.
            SetCategoryItemsData();
        }

        /// <summary>
        /// For every link row of this module and entry, the category item id is looked up in
        /// categoryItemsDataTable and the matching list text is ticked. Existing checks stay as
        /// they are. A null list box or a null link table ticks nothing.
        /// </summary>
        public override void SetCategoryItemsData(CheckedListBox checkedListBoxFabricCategoryItems)
        {
            CategoryItems catItems = new CategoryItems();
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);

            if (moduleItemCategoryItemsDataTable != null)
            {
                foreach (DataRow currentrow in moduleItemCategoryItemsDataTable.Rows)
                {
                    int catItemId = System.Convert.ToInt32(currentrow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());

                    // Searches the cached table, so LoadFabricCategoryItemsListBox has to run
                    // first.
                    DataRow categoryItemRow = catItems.Find(categoryItemsDataTable, catItemId);
                    string categoryItemName = categoryItemRow[catItems.FIELD_CATEGORYITEMNAME].ToString();

                    if (checkedListBoxFabricCategoryItems != null)
                    {
                        for (int i = 0; i < checkedListBoxFabricCategoryItems.Items.Count; i++)
                        {
                            // Only the first item whose text equals the name is ticked, because of
                            // the break.
                            if (checkedListBoxFabricCategoryItems.Items[i].ToString() == categoryItemName)
                            {
                                checkedListBoxFabricCategoryItems.SetItemChecked(i, true);
                                break;
                            }
                        }
                    }
                }
            }
            catItems = null;
            moduleItemCategoryItems = null;
        }

        public override void LoadFabricKeywordsListBox(CheckedListBox checkedListBoxFabricKeywords)
        {
            ClearListBox(checkedListBoxFabricKeywords);

            int fabricsId = GetCategoryID("Fabrics");

            Keywords keywords = new Keywords();
            string displayFilter = "Convert(" + keywords.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";
            // Loaded for the current module on the first call and reused after that.
            if (keywordsDataTable == null)
                keywordsDataTable = keywords.LoadByModule(currentModuleID);
            string tableName = keywords.TABLE_NAME;
            string sortColumn = keywords.FIELD_KEYWORDNAME;
            DataView keywordsView = new DataView(keywordsDataTable, displayFilter, sortColumn, DataViewRowState.CurrentRows);

            // Filling comes before SetKeywordsData, which ticks only items already in the list.
            LoadKeywordListBox(checkedListBoxFabricKeywords);
            LoadKeywordData(currentID);
            SetKeywordsData(checkedListBoxFabricKeywords);
        }

        /// <summary>
        /// Keyword links for this entry are turned into names through keywordsDataTable, and
        /// matching list texts are ticked. Nothing is unticked.
        /// </summary>
        public override void SetKeywordsData(CheckedListBox checkedListBoxFabricKeywords)
        {
            Keywords keywords = new Keywords();
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModuleItem(currentModuleID, currentID);

            if (moduleItemKeywordsDataTable != null)
            {
                foreach (DataRow currentrow in moduleItemKeywordsDataTable.Rows)
                {
                    int keywordId = Convert.ToInt32(currentrow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
                    // Relies on keywordsDataTable having been loaded by LoadFabricKeywordsListBox.
                    DataRow keywordRow = keywords.Find(keywordsDataTable, keywordId);
                    string keywordName = keywordRow[keywords.FIELD_KEYWORDNAME].ToString();

                    if (checkedListBoxFabricKeywords != null)
                    {
                        for (int i = 0; i < checkedListBoxFabricKeywords.Items.Count; i++)
                        {
                            if (checkedListBoxFabricKeywords.Items[i].ToString() == keywordName)
                            {
                                checkedListBoxFabricKeywords.SetItemChecked(i, true);
                                break;
                            }
                        }
                    }
                }
            }
            keywords = null;
            moduleItemKeywords = null;
        }

        public override ComboBox LoadFabricManufacturerComboBox(ComboBox comboBox)
        {
            ClearComboBox(comboBox);

            Manufacturers manufacturers = new Manufacturers();
            // Load combo box with Manufacturers Data ...

            DataTable tempTable = manufacturers.LoadByModule(currentModuleID);
            // Manufacturers are read fresh for the module on every call. Deleted ones are filtered
            // out and the rest are sorted by name.
            string displayFilter = "Convert(" + manufacturers.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false";
            string tableName = manufacturers.TABLE_NAME;
            string sortColumn = manufacturers.FIELD_MANUFACTURERNAME;
            DataView manufacturersView = new DataView(tempTable, displayFilter, sortColumn, DataViewRowState.CurrentRows);
            LoadComboBox(comboBox, manufacturersView, manufacturers.FIELD_MANUFACTURERNAME);

            return comboBox;
        }

        /// <summary>
        /// Lists the lines that are not marked deleted for the given manufacturer, read fresh on
        /// every call.
        /// </summary>
        public override ComboBox LoadFabricLineComboBox(ComboBox comboBox, int manufacturerID)
        {
            ClearComboBox(comboBox);

            Lines lines = new Lines();

            // Load combo box with Line Data  From the selected manufacturer...

            DataTable tempTable = lines.LoadByManufacturer(manufacturerID);
            string displayFilter = "Convert(" + lines.FIELD_LINEISDELETED + ", 'System.Boolean') = false";
            string tableName = lines.TABLE_NAME;
            string sortColumn = lines.FIELD_LINENAME;
            DataView linesView = new DataView(tempTable, displayFilter, sortColumn, DataViewRowState.CurrentRows);

            LoadComboBox(comboBox, linesView, lines.FIELD_LINENAME);

            return comboBox;
        }
        /// <summary>
        /// Wraps the three-argument overload with deleted fabrics hidden.
        /// </summary>
        public override ComboBox LoadFabricComboBox(ComboBox comboBox, int lineID)
        {
            bool showDeleted = false;
            comboBox = LoadFabricComboBox(comboBox, lineID, showDeleted);

            return comboBox;
        }
        public override ComboBox LoadFabricComboBox(ComboBox comboBox, int lineID, bool showDeleted)
        {
            ClearComboBox(comboBox);

            Fabrics fabrics = new Fabrics();
            // Load combo box with Fabric Data  From the selected line...
            if (fabricsDataTable == null)
                fabricsDataTable = fabrics.Load();

            // With showDeleted false and lineID 3, the filter becomes "<deleted> = false AND
            // <lineid> = 3". With showDeleted true and lineID 0, it is empty and every current row
            // is shown.
            string displayFilter = "";
            if (showDeleted == false)
                displayFilter = "Convert(" + fabrics.FIELD_FABRICISDELETED + ", 'System.Boolean') = false";
            if (lineID != 0)
            {
                // Adds the joining " AND " only when a first condition exists.
                if (!String.IsNullOrEmpty(displayFilter))
                    displayFilter += " AND ";
                displayFilter += "Convert(" + fabrics.FIELD_FABRICLINEID + ", 'System.Int32') = " + lineID;
            }
            string tableName = fabrics.TABLE_NAME;
            string sortColumn = fabrics.FIELD_FABRICNAME;
            DataView fabricsView = new DataView(fabricsDataTable, displayFilter, sortColumn, DataViewRowState.CurrentRows);

            LoadComboBox(comboBox, fabricsView, fabrics.FIELD_FABRICNAME);

            return comboBox;
        }

        public override ComboBox LoadMeasurementsComboBox(ComboBox comboBox)
        {
            ClearComboBox(comboBox);

            // The "-- None --" entry is inserted ahead of the measurement items.
            comboBox.Items.Add("-- None --");
            int categoryId = GetCategoryID("MEASUREMENTS");
            LoadComboBox(comboBox, categoryId);

            return comboBox;
        }

        public override ComboBox LoadPreCutsComboBox(ComboBox comboBox)
        {
            ClearComboBox(comboBox);

            // The precut box gets the same leading placeholder as measurements.
            comboBox.Items.Add("-- None --");
            int categoryId = GetCategoryID("PRECUTS");
            LoadComboBox(comboBox, categoryId);

            return comboBox;
        }

        public override ComboBox LoadFabricRatingComboBox(ComboBox comboBoxFabricRating)
        {
            ClearComboBox(comboBoxFabricRating);

            // The rating box is filled without a placeholder entry.
            int categoryId = GetCategoryID("RATINGS");
            comboBoxFabricRating = LoadComboBox(comboBoxFabricRating, categoryId);

            return comboBoxFabricRating;
        }

        /// <summary>
        /// Loads the fabric data.
        /// </summary>
        /// <param name="myWishListFabricID">The my WishList fabric ID.</param>
        /// <returns></returns>
        public override bool LoadFabricData(int myWishListFabricID)
        {
            // Sets currentDataRow to the first row found and switches to Edit. The return value is
            // true even when nothing is found.
            bool result = false;
            MyWishListFabrics myWishListFabrics = new MyWishListFabrics();
            DataTable fabricDataTable = myWishListFabrics.Load(myWishListFabricID);
            if (fabricDataTable != null)
            {
                if (fabricDataTable.Rows.Count > 0)
                {
                    currentDataRow = fabricDataTable.Rows[0];
                    currentMode = Mode.Edit;
                }
            }

            myWishListFabrics = null;

            result = true;
            return result;
        }

        /// <summary>
        /// Saves the specified fabric data.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="categoryItemsCheckedListBox">The category items checked list box.</param>
        /// <param name="keywordCheckedListBox">The keyword checked list box.</param>
        /// <returns></returns>
        public override bool Save(string fabricName, decimal amount, string measurementName, string preCutName, string ratingName, int mywishListlistid,
                                    string description, CheckedListBox categoryItemsCheckedListBox, CheckedListBox keywordCheckedListBox,
                                    ComboBox comboBoxFabric, ComboBox comboBoxMeasurement, ComboBox comboBoxPreCut, ComboBox comboBoxFabricRating)
        {
            bool result = false;
            MyWishListFabrics myWishListFabrics = new MyWishListFabrics();

            // Get ID for fabrics name
            DataTable currentDataTable;

            int fabricId = 0;
            // When a fabric is selected, its text replaces fabricName and is resolved to an id.
            // Otherwise the id stays 0. The measurement, precut and rating boxes below follow the
            // same rule.
            if (comboBoxFabric != null)
            {
                if (comboBoxFabric.SelectedItem != null)
                {
                    fabricName = comboBoxFabric.SelectedItem.ToString();
                    fabricId = GetFabricID(fabricName);
                }
            }

            int measurementId = 0;
            if (comboBoxMeasurement != null)
            {
                if (comboBoxMeasurement.SelectedItem != null)
                {
                    measurementName = comboBoxMeasurement.SelectedItem.ToString();
                    measurementId = GetMeasurementID(measurementName);
                }
            }

            int preCutId = 0;
            if (comboBoxPreCut != null)
            {
                if (comboBoxPreCut.SelectedItem != null)
                {
                    preCutName = comboBoxPreCut.SelectedItem.ToString();
                    preCutId = GetPreCutID(preCutName);
                }
            }

            int ratingId = 0;
            if (comboBoxFabricRating != null)
            {
                if (comboBoxFabricRating.SelectedItem != null)
                {
                    ratingName = comboBoxFabricRating.SelectedItem.ToString();
                    ratingId = GetRatingID(ratingName);
                }
            }

            // A zero currentID adds a new row to the loaded table. Any other value changes the
            // stored row.
            if (currentID == 0)
            {
                currentDataTable = myWishListFabrics.Load();
                result = myWishListFabrics.Add(myWishListFabrics.currentDataTable, fabricId, amount, measurementId, preCutId, ratingId, mywishListlistid, description);
            }
            else
            {
                currentDataTable = myWishListFabrics.Load(currentID);
                result = myWishListFabrics.Change(currentID, fabricId, amount, measurementId, preCutId, ratingId, mywishListlistid, description);
            }

            // Saving runs only after a successful add or change.
            if (result == true)
                result = myWishListFabrics.Save();

            // The category items and keywords are saved only when the row saved. The keyword save
            // also needs the category save to succeed.
            if (result == true)
            {
                // The id is read back from the saved row (a new entry is the last row added) so that
                // the category items and keywords below are linked to it.
                DataRow savedRow = (currentID == 0)
                    ? myWishListFabrics.currentDataTable.Rows[myWishListFabrics.currentDataTable.Rows.Count - 1]
                    : myWishListFabrics.Find(currentID);
                if (savedRow != null)
                    currentID = Convert.ToInt32(savedRow[myWishListFabrics.FIELD_MYWISHLISTFABRICID].ToString());
            
                // Save Category Items for this type.
                result = SaveModuleItemCategoryItems("Fabrics", categoryItemsCheckedListBox);

                // Save Keywords for this type
                if (result == true)
                    result = SaveModuleItemKeywords(keywordCheckedListBox);
            }

            // The result is true only if the row, the category items and the keywords all saved.
            myWishListFabrics = null;
            return result;
        }

        public override string GetDeleteMessage(string fabricName)
        {
            // For "Linen" the message is "Are you sure you want to delete the Linen fabric?".
            string result = "Are you sure you want to delete the " + fabricName + " fabric?";
            return result;
        }
    }
}
